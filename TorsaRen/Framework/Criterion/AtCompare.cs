namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 集合(In)比较方式（Disable以上为可用）
    /// </summary>
    public enum AtCompare
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Disable,
        /// <summary>
        /// 在集合中
        /// </summary>
        At,
        /// <summary>
        /// 不在集合中
        /// </summary>
        UnAt,
    }
}
