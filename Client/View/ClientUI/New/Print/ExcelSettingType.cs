namespace View.ClientUI.New.Print
{
    /// <summary>
    /// Excel print layouts by paper size and orientation. Value 5 places two tables side by side on
    /// landscape pages.
    /// </summary>
    public enum ExcelSettingType
    {
        /// <summary>
        /// 单A4横向
        /// </summary>
        单A4横向=1,
        /// <summary>
        /// 单A4纵向
        /// </summary>
        单A4纵向=2,
        /// <summary>
        /// 全A3横向
        /// </summary>
        全A3横向 = 3,
        /// <summary>
        /// 全A4横向
        /// </summary>
        全A4横向 = 4,
        /// <summary>
        /// 交叉
        /// </summary>
        横向双排=5
    }
}
