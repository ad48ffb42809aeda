/*
 * Defines the row type for the grade-wide unified-lesson sheet, mapping titled properties to its
 * columns and keeping Order and an EnVCLesson Value outside them. GroupForBalance also has no
 * ExcelColumn attribute here, so unlike in the squad special-lesson row it is not one of this
 * sheet's titled columns.
 */
using TorsaRen.Excel;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// 年级统一课
    /// </summary>
    [ExcelSheet(Name = "年级统一课资源安排")]
    public class EtpUnitaryLesson
    {
        /// <summary>
        /// Row position, held apart from the titled columns.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Linked model lesson; Clone shares this reference instead of copying it.
        /// </summary>
        public CalnoVia.MINEREX.Model.EnVCLesson Value { get; set; }

        /// <summary>
        /// 年级专业
        /// </summary>
        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        [ExcelColumn(Title = "班级全称")]
        public string SquadName { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 总节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连排次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 按每个班级设定的日课时均匀组
        /// </summary>
        public string GroupForBalance { get; set; }

        /// <summary>
        /// 老师名称,如果只有一个讲授老师，那么这里是名称，如果有多个讲授老师，那么为空
        /// </summary>
        [ExcelColumn(Title = "教师")]
        public string TeacherName { get; set; }

        /// <summary>
        /// 教学场所（教室）
        /// </summary>
        [ExcelColumn(Title = "教学场所")]
        public string ClassroomName { get; set; }

        /// <summary>
        /// 克隆一个实体对象
        /// </summary>
        /// <returns></returns>
        public EtpUnitaryLesson Clone()
        {
            // Shallow copy: counts and string references are copied, while the clone and the
            // original share one EnVCLesson in Value.
            return this.MemberwiseClone() as EtpUnitaryLesson;
        }
    }
}
