using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 方案状态
    /// </summary>
    public enum SolutionState
    {
        /// <summary>
        /// 无状态
        /// </summary>
        [Description("无效")][EnumExtension(0)] Invalid = 0,
        /// <summary>
        /// 正在编排
        /// </summary>
        [Description("编排中")][EnumExtension(1)] AtDesign = 1,
        /// <summary>
        /// 正在执行(使用)
        /// </summary>
        [Description("执行中")][EnumExtension(2)] AtExecute = 2,
        /// <summary>
        /// 存档(或历史记录)
        /// </summary>
        [Description("存档的")][EnumExtension(3)] Recorded = 3
    }
}
