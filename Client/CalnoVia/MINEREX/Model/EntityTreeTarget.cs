namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体树关联目标
    /// </summary>
    public enum EntityTreeTarget
    {
        /// <summary>
        /// 课表编辑
        /// </summary>
        [EnumExtension(0)] LessonEdit = 0,

        /// <summary>
        /// 规则详情
        /// </summary>
        [EnumExtension(1)] AbsRuleMngList = 1,

        /// <summary>
        /// 规则选择
        /// </summary>
        [EnumExtension(2)] AbsRuleMngSltMember = 2,

        /// <summary>
        /// 班级课表
        /// </summary>
        [EnumExtension(3)] Schedule = 3,

        /// <summary>
        /// 课表列表
        /// </summary>
        [EnumExtension(4)] ScheduleList = 4,

        /// <summary>
        /// 导出班级课表
        /// </summary>
        [EnumExtension(5)] Export = 5
    }
}
