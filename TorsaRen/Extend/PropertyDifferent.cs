namespace TorsaRen.Extend
{
    /// <summary>
    /// 属性不一致
    /// </summary>
    public class PropertyDifferent
    {

        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// 源的属性值
        /// </summary>
        public string SValue { get; set; }
        /// <summary>
        /// 目标的属性值
        /// </summary>
        public string TValue { get; set; }

    }
}
