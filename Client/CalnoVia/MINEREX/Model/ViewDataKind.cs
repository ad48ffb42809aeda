using System.ComponentModel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 排课表. 主数据类型
    /// </summary>
    public enum ViewDataKind
    {
        /// <summary>
        /// 班级
        /// </summary>
        [EnumExtension(0)] [Description("班级")] Squad = 0,

        /// <summary>
        /// 科目

        /// </summary>
        [EnumExtension(1)] [Description("科目")] Subject = 1,

        /// <summary>
        /// 教师
        /// </summary>
        [EnumExtension(2)] [Description("教师")] Teacher = 2,

        /// <summary>
        /// 教学场所
        /// </summary>
        [EnumExtension(3)] [Description("教学场所")] Classroom = 3,

        /// <summary>
        /// 教学设备
        /// </summary>
        [EnumExtension(4)] [Description("设备")] Resource = 4,

        /// <summary>
        /// 时间
        /// </summary>
        [EnumExtension(5)] [Description("时间")] ClassTime = 5
    }//end enum;
}
