using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 视图输出的目标
    /// </summary>
    public enum ScheduleViewTarget
    {
        /// <summary>
        /// UI显示
        /// </summary>
        [EnumExtension(0), Description("UI")]UI = 0,
        /// <summary>
        /// 打印
        /// </summary>
        [EnumExtension(1), Description("Print")]Print = 1,
        /// <summary>
        /// 导出
        /// </summary>
        [EnumExtension(2), Description("Export")]Export = 2,

        /// <summary>
        /// 发布
        /// </summary>
        [EnumExtension(3), Description("Publish")]Publish = 3
    }
}
