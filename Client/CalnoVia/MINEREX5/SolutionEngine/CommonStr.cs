namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 基础数据管理的提示信息
    /// </summary>
    internal static class CommonStr
    {
        public const string ArgumentException = "参数错误。";

        public const string AutoIDNotExist = "根据AutoId未找到数据。";

        public const string AreaNotExist = "地区不存在。";

        /// <summary>
        /// {0} is the number of items given, {1} the number saved.
        /// </summary>
        public const string ListOpSuccess = "共{0}项，成功{1}项。";

        public const string UnknowExceptionWithPleaseRestart = "未知错误，请重新启动程序。";
    }
}
