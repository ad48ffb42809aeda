using Aspose.Cells;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    /// <summary>
    /// 单元格边框
    /// </summary>
    public static class ExcelCellBorder
    {
        /// <summary>
        /// A thin line on all four sides of the cell.
        /// </summary>
        public static void AddBorders(Cell cell)
        {
            cell.Style.IsBordered = true;
        }
    }
}
