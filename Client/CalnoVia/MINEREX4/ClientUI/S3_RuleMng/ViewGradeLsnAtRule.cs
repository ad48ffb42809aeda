/*
 * Wraps one grade-lesson record as a grid row, with columns and titles declared by GridBindColumn.
 * The constructor looks up the grade and subject once and copies their names and the grade's
 * sequence into settable properties. Lesson count, double-lesson count and balance group are
 * instead read from the wrapped Value each time they are accessed.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S3_RuleMng
{
    /// <summary>
    /// 年级设定_课节规则设置——Grid展示
    /// </summary>
    public class ViewGradeLsnAtRule
    {
        /// <summary>
        /// 实际绑定的年级课节对象
        /// </summary>
        public EnVCGradeLesson Value { get; set; }

        /// <summary>
        /// 年级专业名称
        /// </summary>
        [GridBindColumn(Title = "年级专业", Width = 150)]
        public string GroupName { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [GridBindColumn(Title = "科目名称")]
        public string SubjectName { get; set; }
        /// <summary>
        /// 科目简称
        /// </summary>
        [GridBindColumn(Title = "科目简称")]
        public string SubjectShortName { get; set; }
        /// <summary>
        /// 课节数
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public int LessonActCount { get { return this.Value.LessonActCount; } }
        /// <summary>
        /// 连堂次数
        /// </summary>
        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount { get { return this.Value.DblLessonActCount; } }
        /// <summary>
        /// 日课时均匀组
        /// </summary>
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get { return this.Value.GroupForBalance; } }
        /// <summary>
        /// 排序
        /// </summary>
        [GridBindColumn(Title = "排序号")]
        public string Sequence { get; set; }



        /// <summary>
        /// The value argument must be non-null, because its GradeId and SubjectId are read
        /// directly.
        /// </summary>
        public ViewGradeLsnAtRule(EnVCGradeLesson value)
        {
            var v4Data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            // Value is replaced only by its setter. Doing so changes the three count and group
            // columns but not the names copied below.
            this.Value = value;
            var grade = v4Data.TryGetGrade(value.GradeId);
            // A grade lookup that returns null leaves both the name and the sequence as empty
            // strings, so the row still displays.
            this.GroupName = grade == null ? "" : grade.Name;
            this.Sequence = grade == null ? "" : grade.Sequence;
            var subj = v4Data.TryGetSubject(value.SubjectId);
            // A null subject likewise blanks both subject columns.
            this.SubjectName = subj == null ? "" : subj.Name;
            this.SubjectShortName = subj == null ? "" : subj.ShortName;
        }

    }
}
