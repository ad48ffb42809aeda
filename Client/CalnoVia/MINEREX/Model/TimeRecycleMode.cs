using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 循环方式
    /// </summary>
    public enum TimeRecycleMode
    {
        /// <summary>
        /// 单周循环
        /// </summary>
        [Description("单周循环"), EnumExtension(0)]SingleWeek = 0,  
        /// <summary>
        /// 两周循环
        /// </summary>
        [Description("两周循环"), EnumExtension(1)]DoubleWeeks = 1,
        /// <summary>
        /// 单双周
        /// </summary>
        [Description("单双周循环"), EnumExtension(2)]OddAndEvenWeeks = 2,
        /// <summary>
        /// Fourth cycle mode. The "连续课表" label names a continuous timetable with no weekly cycle.
        /// Keep value 3 matching its EnumExtension code.
        /// </summary>
        [Description("连续课表"), EnumExtension(3)]Flat = 3
    }//end enum;
}
