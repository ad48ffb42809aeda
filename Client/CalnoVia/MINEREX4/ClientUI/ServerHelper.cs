namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 筛选下拉框公用文字
    /// </summary>
    internal static class ServerHelper
    {
        /// <summary>
        /// 下拉框首项"全部", 其 AutoId 为 0 表示不筛选
        /// </summary>
        internal const string CbShowAllStr = "全部";
    }
}
