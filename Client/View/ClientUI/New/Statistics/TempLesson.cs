/*
 * Plain data holder for one lesson slot, pairing its section number and period value with subject,
 * teacher and class ids.
 */
namespace View.ClientUI.New.Statistics
{
    internal class TempLesson
    {
        private int _section;
        private int _timeValue;
        private long _subjectId;
        private long _teacherId;
        private long _squadId;
        private bool _isDaiKe;
        private bool _isBeiDaiKe;
        private float _lessonDbl;

        /// <summary>
        /// 第几节课
        /// </summary>
        public int Section
        {
            get { return _section; }
            set { _section = value; }
        }
        /// <summary>
        /// Stored apart from Section; nothing here ties the two numbers together.
        /// </summary>
        public int TimeValue
        {
            get { return _timeValue; }
            set { _timeValue = value; }
        }
        public long SubjectId
        {
            get { return _subjectId; }
            set { _subjectId = value; }
        }
        public long TeacherId
        {
            get { return _teacherId; }
            set { _teacherId = value; }
        }
        public long SquadId
        {
            get { return _squadId; }
            set { _squadId = value; }
        }
        /// <summary>
        /// 是不是代课
        /// </summary>
        public bool IsSubstitute
        {
            get { return _isDaiKe; }
            set { _isDaiKe = value; }
        }
        /// <summary>
        /// Independent of IsSubstitute, so a lesson may carry both flags, either one or neither;
        /// this class does not keep them consistent.
        /// </summary>
        public bool IsSubstituted
        {
            get { return _isBeiDaiKe; }
            set { _isBeiDaiKe = value; }
        }
        /// <summary>
        /// A float, so fractional values fit; no range is enforced and it starts at 0.
        /// </summary>
        public float LessonDbl
        {
            get { return _lessonDbl; }
            set { _lessonDbl = value; }
        }
    }
}
