using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 规则分析结果
    /// </summary>
    public enum RuleAnalysisResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        [Description("未知")][EnumExtension(0)]Unknown = 0,
        /// <summary>
        /// 不可能
        /// </summary>
        [Description("不可能")][EnumExtension(1)]Impossibly = 1,

        /// <summary>
        /// 确定地
        /// </summary>
        [Description("确定地")][EnumExtension(2)]Assured = 2,

        /// <summary>
        /// 灵活地
        /// </summary>
        [Description("灵活地")][EnumExtension(5)]Flexible = 5,

        /// <summary>
        /// 困难地
        /// </summary>
        [Description("困难")][EnumExtension(3)]Difficult = 3,

        /// <summary>
        /// 一般
        /// </summary>
        [Description("一般")][EnumExtension(4)]Common = 4,

        /// <summary>
        /// 有空课
        /// </summary>
        [Description("有空课")][EnumExtension(6)]Free = 6
    }
}
