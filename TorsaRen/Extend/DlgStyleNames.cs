namespace TorsaRen.Extend
{
    /// <summary>
    /// 文件对话框的样式（过滤格式）
    /// </summary>
    public static class DlgStyleNames
    {
        /// <summary>
        /// 导出到Excel
        /// </summary>
        public const string ExportToExcel = ExFileDialog.FileFilter_ExcelXP;
    }
}
