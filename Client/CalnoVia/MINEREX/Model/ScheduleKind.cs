using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 排课类型
    /// </summary>
    public enum ScheduleKind
    {
        /// <summary>
        /// 强排
        /// </summary>
        [EnumExtension(0), Description("清除课表，重新排课")]ReSchedule = 0,
        /// <summary>
        /// 继续排. 非强排
        /// </summary>
        [EnumExtension(1), Description("继续排课")]ContinueSchedule = 1,

        /// <summary>
        /// 优化模式. 非强排
        /// </summary>
        [EnumExtension(2), Description("优化课表")]Perfect = 2
    }//end class;
}
