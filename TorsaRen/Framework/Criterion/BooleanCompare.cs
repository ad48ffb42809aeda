namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 布尔比较方式（Invalid以上为可用）
    /// </summary>
    public enum BooleanCompare
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Invalid,
        /// <summary>
        /// 是
        /// </summary>
        IsTrue,
        /// <summary>
        /// 否
        /// </summary>
        IsFalse,
    }
}
