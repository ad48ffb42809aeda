using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// UI状态
    /// </summary>
    public enum UIStatus
    {
        /// <summary>
        /// 课表执行状态
        /// </summary>
        [EnumExtension(0)][Description("排课状态")]ScheduleState = 0,

        /// <summary>
        /// 主页
        /// </summary>
        [EnumExtension(1)][Description("主页")]HomeState = 1,

        /// <summary>
        /// 基础数据
        /// </summary>
        [EnumExtension(2)][Description("基础数据")]BaseDataMng = 2,

        /// <summary>
        /// 课务安排
        /// </summary>
        [EnumExtension(3)][Description("课务安排")]LessonMng = 3,

        /// <summary>
        /// 规则
        /// </summary>
        [EnumExtension(4)][Description("规则定义")]RuleMng = 4,

        /// <summary>
        /// 手工调整
        /// </summary>
        [EnumExtension(5)][Description("手工调整")]ScheduleByHand = 5,
        /// <summary>
        /// 课表输出
        /// </summary>
        [EnumExtension(6)][Description("课表输出")]ScheduleOutput = 6
    }
}
