using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 教师集聚
    /// </summary>
    public enum ActCollectByTch
    {
        /// <summary>
        /// 不做要求
        /// </summary>
        [EnumExtension(0)][Description("不做要求")]None = 0,
        /// <summary>
        /// 半天内集中
        /// </summary>
        [EnumExtension(1)][Description("半天内集中")]ByDaysSection = 1,
        /// <summary>
        /// 一天内集中
        /// </summary>
        [EnumExtension(2)][Description("一天内集中")]ByDays = 2,
    }
}
