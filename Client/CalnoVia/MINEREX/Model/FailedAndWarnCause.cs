using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Values None through BreachDblLsnStartTime are causes that stop a lesson from being placed,
    /// and Warn4MarchFail onward are warnings only. The enum members have no explicit values, so
    /// declaration order fixes each underlying number. Keep that order matching the EnumExtension
    /// codes, 0 to 15, when inserting or moving members.
    /// </summary>
    public enum FailedAndWarnCause
    {
        #region 排课失败原因
        /// <summary>
        /// 无
        /// </summary>
        [EnumExtension(0), Description("")]
        None,
        /// <summary>
        /// 待排
        /// </summary>
        [EnumExtension(1), Description("待排")]
        IsTimeVoid,

        /// <summary>
        /// 教师冲突
        /// </summary>
        [EnumExtension(2), Description("教师冲突")]
        ClashByTeacher,

        /// <summary>
        /// 教学场所冲突
        /// </summary>
        [EnumExtension(3), Description("教学场所冲突")]
        ClashByClassroom,

        /// <summary>
        /// 设备冲突
        /// </summary>
        [EnumExtension(4), Description("设备冲突")]
        ClashByResource,

        /// <summary>
        /// 教研活动冲突
        /// </summary>
        [EnumExtension(5), Description("教研活动冲突")]
        ClashByMeeting,

        /// <summary>
        /// 场地管理员冲突
        /// </summary>
        [EnumExtension(6), Description("场地管理员冲突")]
        ClashByClassroomManager,

        /// <summary>
        /// 设备管理员冲突
        /// </summary>
        [EnumExtension(7), Description("设备管理员冲突")]
        ClashByResourceManager,

        /// <summary>
        /// 教学场所溢出
        /// </summary>
        [EnumExtension(8), Description("教学场所溢出")]
        OverflowByClassroom,

        /// <summary>
        /// 设备溢出
        /// </summary>
        [EnumExtension(9), Description("设备溢出")]
        OverflowByResource,

        /// <summary>
        /// 违反规则
        /// </summary>
        [EnumExtension(10), Description("违反规则")]
        BreachAbsRule,
        /// <summary>
        /// 连堂开始时间错误
        /// </summary>
        [EnumExtension(11), Description("连堂开始时间错误")]
        BreachDblLsnStartTime,
        #endregion

        #region 排课警告原因

        /// <summary>
        /// 进度不一致
        /// </summary>
        [EnumExtension(12), Description("进度不一致")]
        Warn4MarchFail,

        /// <summary>
        /// 课程上课时间分布不平均
        /// </summary>
        [EnumExtension(13), Description("课时不平均")]
        Warn4Bumpy,
        /// <summary>
        /// 课程连续上课严重
        /// </summary>
        [EnumExtension(14), Description("连续授课")]
        Warn4TchTire,
        /// <summary>
        /// 时间不合适
        /// </summary>
        [EnumExtension(15), Description("不合适")]
        Warn4AbsRule
        #endregion

    }
}
