namespace TorsaRen.Extend
{
    /// <summary>
    /// TorsaRen.Extend 中使用的文本常量
    /// </summary>
    internal static class ct
    {
        public const string NewLn = "\r\n";
        public const string Ln = "\n";
        public const string Point = ".";

        // 异常信息各行的标题
        public const string Message = "Message: ";
        public const string Source = "Source: ";
        public const string FlowingFirst = "StackTrace: ";
        public const string _The = " 的 ";
        public const string _Exception = " 内部异常";

        public const string Attention = "注意";
        public const string ImitateBegin = "模拟调用方法 ";
        public const string ImitateEnd = " ，是否返回成功？";

        public const string NotBeEnum = "不是枚举类型：";
        public const string EnumError = "枚举值无法解析。";

        // MS-DTC 不可用时异常信息中含有的文字
        public const string MSDTCException = "MSDTC";
        public const string MSDTCAvailability = "MSDTC";
    }
}
