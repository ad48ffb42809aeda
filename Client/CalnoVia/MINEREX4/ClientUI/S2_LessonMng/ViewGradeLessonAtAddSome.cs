/*
 * Row model for a grid of grade and subject pairs. Each property tagged with GridBindColumn
 * becomes a titled column. Grade and Subject carry no tag and only feed the derived name,
 * short-name and sequence columns. The counts, balance group and error text are plain settable
 * values with no checks.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    public class ViewGradeLessonAtAddSome
    {
        #region Field
        private EnVCGrade _Grade;
        private EnVCSubject _Subject;
        private int _LessonActCount;
        private int _DblLessonActCount;
        private string _GroupForBalance;
        private string _ErrInfo;
        #endregion
        #region Construct
        public ViewGradeLessonAtAddSome()
        {

        }
        #endregion

        #region Property
        public EnVCGrade Grade
        {
            get { return _Grade; }
            set { _Grade = value; }
        }
        public EnVCSubject Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        /// <summary>
        /// These getters dereference Grade and Subject without a null check, so both must be set
        /// before the row is displayed or read.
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
        public int LessonActCount
        {
            get { return _LessonActCount; }
            set { _LessonActCount = value; }
        }
        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount
        {
            get { return _DblLessonActCount; }
            set { _DblLessonActCount = value; }
        }
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance
        {
            get { return _GroupForBalance; }
            set { _GroupForBalance = value; }
        }
        /// <summary>
        /// Holds a message for this row, shown in its own column. It is null until something sets
        /// it.
        /// </summary>
        [GridBindColumn(Title = "错误信息")]
        public string ErrInfo
        {
            get { return _ErrInfo; }
            set { _ErrInfo = value; }
        }
        #endregion
    }
}
