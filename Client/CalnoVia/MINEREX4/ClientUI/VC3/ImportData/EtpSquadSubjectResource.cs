using TorsaRen.Excel;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// 班级科目资源列
    /// </summary>
    [ExcelSheet(Name = "班级科目教师")]
    public class EtpSquadSubjectResource
    {
        /// <summary>
        /// 行号
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 班级科目资源
        /// </summary>
        public EnVCLesson Value { get; set; }

        /// <summary>
        /// 年级专业
        /// </summary>
        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        /// <summary>
        /// 班级全称
        /// </summary>
        [ExcelColumn(Title = "班级全称")]
        public string SquadName { get; set; }

        /// <summary>
        /// 科目
        /// </summary>
        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 课节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连堂次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 教师
        /// </summary>
        [ExcelColumn(Title = "教师")]
        public string TeacherName { get; set; }

        /// <summary>
        /// 教学场所
        /// </summary>
        [ExcelColumn(Title = "教学场所")]
        public string ClassroomName { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        public EtpSquadSubjectResource Clone()
        {
            // This copy is shallow. The Value reference is shared with the original, while Order,
            // the names and the counts are copied.
            return this.MemberwiseClone() as EtpSquadSubjectResource;
        }
    }
}
