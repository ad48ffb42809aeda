namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 字符串比较方式
    /// </summary>
    public enum StringCompare
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Invalid,
        /// <summary>
        /// 等于
        /// </summary>
        Equal,
        /// <summary>
        /// 包含
        /// </summary>
        Contains,
        /// <summary>
        /// 不等于
        /// </summary>
        UnEqual,
        /// <summary>
        /// 以..开始
        /// </summary>
        StartsWith,
        /// <summary>
        /// 以..结束
        /// </summary>
        EndsWith,
        /// <summary>
        /// 为空
        /// </summary>
        IsNull,
        /// <summary>
        /// 不为空
        /// </summary>
        IsNotNull,
    }
}
