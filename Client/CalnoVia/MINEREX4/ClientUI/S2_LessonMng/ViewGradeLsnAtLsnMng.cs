/*
 * Wraps one grade-lesson record as a grid row. The constructor that takes a record looks up the
 * grade and subject by the record's ids through the base data provider. It also copies the lesson
 * count, double-lesson count and balance group into settable properties. The name and sequence
 * columns are read through Grade and Subject, so they follow those objects. The three copied
 * values can be edited on the row without touching Value.
 */
using TorsaRen;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng 
{
    public class ViewGradeLsnAtLsnMng
    {
        public EnVCGradeLesson Value { get; set; }
        public EnVCGrade Grade { get; set; }
        public EnVCSubject Subject { get; set; }
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                // Grade is null after the parameterless constructor, so the column shows blank
                // there instead of throwing.
                if (Grade == null) return null;
                return Grade.Name;
            }
        }
        [GridBindColumn(Title = "年级序")]
        public string GradeSequence
        {
            get
            {
                if (Grade == null) return null;
                return Grade.Sequence;
            }
        }
        [GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                if (Subject == null) return null;
                return Subject.Name;
            }
        }
        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence
        {
            get
            {
                if (Subject == null) return null;
                return Subject.Sequence;
            }
        }

        [GridBindColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }
        public ViewGradeLsnAtLsnMng() { }
        /// <summary>
        /// value must be non-null, since its ids and counts are read directly with no check.
        /// </summary>
        public ViewGradeLsnAtLsnMng(EnVCGradeLesson value)
        {
            var grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(value.GradeId);
            var subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(value.SubjectId);
            this.Value = value;
            this.Grade = grade;
            this.Subject = subject;
            this.DblLessonActCount = value.DblLessonActCount;
            this.LessonActCount = value.LessonActCount;
            this.GroupForBalance = value.GroupForBalance;
        }

        /// <summary>
        /// Shallow copy: ints and string references are copied, so editing counts on the clone
        /// leaves this row alone, but Value, Grade and Subject are the same objects in both.
        /// </summary>
        public ViewGradeLsnAtLsnMng Clone()
        {
            return this.MemberwiseClone() as ViewGradeLsnAtLsnMng;
        }
    }
}
