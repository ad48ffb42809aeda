namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 数值比较方式（Invalid以上为可用）
    /// </summary>
    public enum ValueCompare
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
        /// <summary>
        /// 大于(等于)下限
        /// </summary>
        StartsWith,
        /// <summary>
        /// 区间
        /// </summary>
        Contains,
        /// <summary>
        /// 小于(等于)上限
        /// </summary>
        EndsWith,
    }
}
