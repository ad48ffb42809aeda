namespace CalnoVia.MINEREX4.ClientUI.S0_SolutionMng
{
    /// <summary>
    /// 界面文字
    /// </summary>
    internal static class LanK
    {
        internal static class LVC
        {
            /// <summary>
            /// 配置窗口标题
            /// </summary>
            internal const string VCFm_Config = "课表配置";
        }
    }
}
