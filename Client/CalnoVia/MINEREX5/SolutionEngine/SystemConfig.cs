namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public static class SystemConfig
    {
        /// <summary>
        /// 编号的首个值，其长度即编号宽度
        /// </summary>
        public const string KeyCodeWidth = "0001";
    }
}
