/*
 * Pairs a sheet name with the list of column-to-property maps kept for that sheet.
 */
using System.Collections.Generic;

namespace TorsaRen.Excel
{
    internal class ExcelColumnAndPropertyMapBufItem
    {
        public string SheetName { get; set; }
        public IList<ExcelColumnAndPropertyMap> ExcelColumnAndPropertyMapList { get; set; }
    }
}
