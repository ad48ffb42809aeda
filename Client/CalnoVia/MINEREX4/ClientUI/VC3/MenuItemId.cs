namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    /// <summary>
    /// 输出页按钮组的功能号, 交给 HandleBaseHelper.ExecuteOpenForm.
    /// 这些功能号在 HandleBaseHelper 中登记, 但不打开窗口.
    /// </summary>
    internal static class MenuItemId
    {
        /// <summary>
        /// 向导-行政班
        /// </summary>
        internal const int WzXzb = 7001;

        /// <summary>
        /// 组织行政班
        /// </summary>
        internal const int XzbZz = 7002;

        /// <summary>
        /// 向导-会考班
        /// </summary>
        internal const int WzHkb = 7003;

        /// <summary>
        /// 组织会考班
        /// </summary>
        internal const int HkbZz = 7009;

        /// <summary>
        /// 会考班搬迁
        /// </summary>
        internal const int HkbBq = 6001;
    }
}
