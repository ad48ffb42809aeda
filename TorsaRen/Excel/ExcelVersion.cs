namespace TorsaRen.Excel
{
    /// <summary>
    /// Excel文件格式
    /// </summary>
    public enum ExcelVersion
    {
        /// <summary>
        /// .xls
        /// </summary>
        HSSF,
        /// <summary>
        /// .xlsx
        /// </summary>
        XSSF
    }
}
