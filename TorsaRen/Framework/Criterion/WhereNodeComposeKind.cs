namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 条件组合方式
    /// </summary>
    public enum WhereNodeComposeKind
    {
        /// <summary>
        /// 全部满足
        /// </summary>
        And,
        /// <summary>
        /// 任一满足
        /// </summary>
        Or,
    }
}
