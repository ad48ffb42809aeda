using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 规则来源类型
    /// </summary>
    public enum RuleSourceKind
    {
        /// <summary>
        /// 无效值. 用于填充
        /// </summary>
        [EnumExtension(0)][Description("无效(填充用)")]Invalid = 0,
        /// <summary>
        /// 模型元素类型数据(99):TeacherGroup;SubjectGroup;ClassGroup
        /// </summary>
        [EnumExtension(1)][Description("课别与元素锁定")]IsActMemberLocked = 1,
        /// <summary>
        /// 规则
        /// </summary>
        [EnumExtension(2)][Description("元素规则")]RuleByEntity = 2,
        /// <summary>
        /// 规则组
        /// </summary>
        [EnumExtension(3)][Description("组规则")]RuleByGroup = 3,
        /// <summary>
        /// 规则相对
        /// </summary>
        [EnumExtension(4)][Description("相对规则")]RuleByRelative = 4,
        /// <summary>
        /// 课务
        /// </summary>
        [EnumExtension(5)][Description("课务规则")]RuleByLesson = 5,
        /// <summary>
        /// 班主任规则
        /// </summary>
        [EnumExtension(6)][Description("班主任规则")]RuleBySquadManager = 6,
        /// <summary>
        /// 课别时间
        /// </summary>
        [EnumExtension(7)][Description("课别时间")]RuleByLsnCategoryTime = 7,
        /// <summary>
        /// 连堂开始时间
        /// </summary>
        [EnumExtension(8)][Description("连堂开始时间")]RuleByDblLsnStartTime = 8,
        /// <summary>
        /// 班主任固定课
        /// </summary>
        [EnumExtension(9)][Description("班主任固定课")]RuleBySquadManagerFixed = 9,
        /// <summary>
        /// 教研活动
        /// </summary>
        [EnumExtension(10)][Description("教研活动")]RuleByMeeting = 10
    }
}
