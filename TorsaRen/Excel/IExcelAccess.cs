using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TorsaRen.Extend;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 读取Excel文件
    /// </summary>
    public interface IExcelAccess
    {
        KeyText<IList<ExcelSheetInfo>> TryListExcelSheets(string xlsFileName);

        KeyText<DataTable> TryLoadExcelData(string xlsFileName, string sheetName);

        KeyText<IList<IList>> ImportData(string fileName, IExcelColumnMng excelColumnMng, IList<Type> temples);
    }
}
