using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 规则时点类型
    /// </summary>
    public enum EntityTimeCellKind
    {
        /// <summary>
        /// "无效"
        /// </summary>
        [EnumExtension(0)][Description("无效")] Invalid = 0,
        /// <summary>
        /// 规则
        /// </summary>
        [EnumExtension(1)][Description("规则")] AbsRule = 1,

        /// <summary>
        /// 连堂课开始时间
        /// </summary>
        [EnumExtension(2)][Description("连堂课开始时间")] DblLsnStartTime = 2,

        /// <summary>
        /// 课别时点
        /// </summary>
        [EnumExtension(3)][Description("课别时点")] LsnCategoryTime = 3,

        /// <summary>
        /// 班主任固定课
        /// </summary>
        [EnumExtension(4)][Description("班主任固定课")] SquadManagerFixedTime = 4,

        /// <summary>
        /// 特殊组时点
        /// </summary>
        [EnumExtension(5)][Description("特殊组时点")] AtypicalGroupTime = 5,

        /// <summary>
        /// 班主任规则
        /// </summary>
        [EnumExtension(6)][Description("班主任规则")] SquadManagerAbsRule = 6
    }
}
