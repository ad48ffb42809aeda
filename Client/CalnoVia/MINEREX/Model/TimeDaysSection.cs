using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 日时段
    /// </summary>
    public enum TimeDaysSection
    {
        /// <summary>
        /// 早自习
        /// </summary>
        [Description("早读"), EnumExtension(0)]Morn = 0,
        /// <summary>
        /// 上午
        /// </summary>
        [Description("上午"), EnumExtension(1)]Forenoon = 1,
        /// <summary>
        /// 中午
        /// </summary>
        [Description("中午"), EnumExtension(2)]Noon = 2,
        /// <summary>
        /// 下午
        /// </summary>
        [Description("下午"), EnumExtension(3)]Afternoon = 3,
        /// <summary>
        /// 晚自习
        /// </summary>
        [Description("晚自习"), EnumExtension(4)]Evening = 4
    }
}
