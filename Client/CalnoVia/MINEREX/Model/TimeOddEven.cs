using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 单双周
    /// 作为时间选项
    /// </summary>
    public enum TimeOddEven
    {
        /// <summary>
        /// 每周
        /// </summary>
        [Description("全周")]EveryWeek = 0,
        /// <summary>
        /// 单周
        /// </summary>
        [Description("单周")]OddWeek = 1,
        /// <summary>
        /// 双周
        /// </summary>
        [Description("双周")]EvenWeek = 2
    }
}
