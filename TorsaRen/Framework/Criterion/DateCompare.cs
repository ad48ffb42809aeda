namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 日期比较方式（Invalid以上为可用）
    /// </summary>
    public enum DateCompare
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Invalid,
        /// <summary>
        /// 相对现在比较(见DateCompareByNow)
        /// </summary>
        CompareByNow,
        /// <summary>
        /// 等于
        /// </summary>
        Equal,
        /// <summary>
        /// 不小于下限
        /// </summary>
        StartsWith,
        /// <summary>
        /// 区间
        /// </summary>
        Contains,
        /// <summary>
        /// 不大于上限
        /// </summary>
        EndsWith,
        /// <summary>
        /// 不等于
        /// </summary>
        UnEqual,
    }
}
