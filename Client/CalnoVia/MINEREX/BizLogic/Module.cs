namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 配置与查询条件的模块名
    /// </summary>
    public static class Module
    {
        /// <summary>
        /// 用户环境设置
        /// </summary>
        public const string EnvironmentSettings = "EnvironmentSettings";
    }
}
