using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 课务类型
    /// </summary>
    public enum LessonCombinedKind
    {
        /// <summary>
        /// 标准课
        /// </summary>
        [EnumExtension(0)][Description("标准课")]
        Standard = 0,

        /// <summary>
        /// 班级多资源课

        /// </summary>
        [EnumExtension(1)][Description("班级多资源课")]
        MultiResource = 1,

        /// <summary>
        /// 合班课

        /// </summary>
        [EnumExtension(2)][Description("合班课")]
        Assemblage = 2,

        /// <summary>
        /// 选修课

        /// </summary>
        [EnumExtension(3)][Description("选修课")]
        Selective = 3,

        /// <summary>
        /// 分层课

        /// </summary>
        [EnumExtension(4)][Description("分层课")]
        Delamination = 4,

        /// <summary>
        /// 单双周课

        /// </summary>
        [EnumExtension(5)][Description("单双周课")]
        OddEvenWeek = 5,


        /// <summary>
        /// 拼合型单双周课
        /// </summary>
        [EnumExtension(6)][Description("拼合型单双周课")]
        SimulOddEvenWeek = 6,

        /// <summary>
        /// 游动辅导
        /// </summary>
        [EnumExtension(7)][Description("游动辅导")]
        Movement = 7
    }
}
