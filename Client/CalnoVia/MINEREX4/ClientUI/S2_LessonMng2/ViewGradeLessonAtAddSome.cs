/*
 * A grid row that pairs a grade with a subject. It shows their names, the subject's short name and
 * its order as titled columns, and carries settable lesson count, consecutive-lesson count,
 * balance group and an error message.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    public class ViewGradeLessonAtAddSome
    {
        public EnVCGrade Grade { get; set; }
        public EnVCSubject Subject { get; set; }
        /// <summary>
        /// The name, short-name and order columns read Grade and Subject with no null check, so
        /// both must be assigned before the row is bound.
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        public string GradeName { get { return Grade.Name; } }
        [GridBindColumn(Title = "科目名称")]
        public string SubjectName { get { return Subject.Name; } }
        [GridBindColumn(Title = "科目简称")]
        public string SubjectShortName { get { return Subject.ShortName; } }
        [GridBindColumn(Title = "科目次序")]
        public string SubjectSequence { get { return Subject.Sequence; } }
        [GridBindColumn(Title = "课节数")]
        public int LessonActCount { get; set; }
        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }
        [GridBindColumn(Title = "错误信息")]
        public string ErrInfo { get; set; }
    }
}
