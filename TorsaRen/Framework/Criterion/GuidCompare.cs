namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// Guid比较方式（Invalid以上为可用）
    /// </summary>
    public enum GuidCompare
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
        /// 不等于
        /// </summary>
        UnEqual,
    }
}
