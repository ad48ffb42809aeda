/*
 * A grid row built around one EnVCGradeLesson. The constructor looks up its grade and subject by
 * id through the base-data provider. It then copies the lesson count, consecutive-lesson count and
 * balance group into the view's own settable properties, so edits made in the grid stay on the
 * view while Value keeps the stored values. The name and order columns return null when no grade
 * or subject is attached, and Clone gives a shallow copy for editing.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    /// <summary>
    /// 7.0新版中需要使用的Grade 信息   
    /// </summary>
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
                if (Grade != null)
                    return Grade.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "年级序")]
        public string GradeSequence
        {
            get
            {
                if (Grade != null)
                    return Grade.Sequence;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                if (Subject != null)
                    return Subject.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence
        {
            get
            {
                if (Subject != null)
                    return Subject.Sequence;
                else
                    return null;
            }
        }

        [GridBindColumn(Title = "课节数")]
        public int LessonActCount { get; set; }
        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }
        /// <summary>
        /// Leaves Value, Grade and Subject null; the guarded name and order getters still return
        /// null safely for such a row.
        /// </summary>
        public ViewGradeLsnAtLsnMng() { }
        /// <summary>
        /// Value must be non-null, since its ids and fields are read. Grade and Subject hold
        /// whatever TryGetGrade and TryGetSubject return for those ids.
        /// </summary>
        public ViewGradeLsnAtLsnMng(EnVCGradeLesson value)
        {
            var grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(value.GradeId);
            var subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(value.SubjectId);
            Value = value;
            Grade = grade;
            Subject = subject;
            // Copying these values means later changes to the view's properties never write back
            // into Value.
            DblLessonActCount = value.DblLessonActCount;
            LessonActCount = value.LessonActCount;
            GroupForBalance = value.GroupForBalance;
        }
        /// <summary>
        /// MemberwiseClone copies references, so the clone shares Value, Grade and Subject but has
        /// its own count and balance-group fields.
        /// </summary>
        public ViewGradeLsnAtLsnMng Clone()
        {
            return MemberwiseClone() as ViewGradeLsnAtLsnMng;
        }
    }
}
