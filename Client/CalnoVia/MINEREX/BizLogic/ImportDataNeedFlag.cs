namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// Values are fixed integers; the trailing comments name the import modes, with 0 meaning
    /// import has not started.
    /// </summary>
    public enum ImportDataNeedFlag
    {
        /// <summary>
        /// NotStart=0,
        /// </summary>
        NotStart = 0, //未开始导入
        /// <summary>
        /// Combined = 1,
        /// </summary>
        Combined = 1, //导入模式：合并导入
        /// <summary>
        /// IgnoreOldDataCombined = 2,
        /// </summary>
        IgnoreOldDataCombined = 2, //导入模式：忽略旧数据模式合并
        /// <summary>
        /// ReplaceOldDataCombined = 3,
        /// </summary>
        ReplaceOldDataCombined = 3, //导入模式：替换旧数据模式合并
        /// <summary>
        /// NotCombined = 4,
        /// </summary>
        NotCombined = 4 //导入模式：非合并导入
    }
}
