/*
 * Plain holder that pairs an EntityIdf with two EnVCMeetingEx values and a VcTime; each property
 * only reads or writes its backing field, with no checks or defaults.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class MeetingClash
    {
        private EntityIdf _Enity;
        public EntityIdf Entity
        {
            get { return _Enity; }
            set { _Enity = value; }
        }
        /// <summary>
        /// Meeting1 and Meeting2 are stored independently: nothing orders them or stops both from
        /// referring to the same meeting.
        /// </summary>
        private EnVCMeetingEx _Meeting1;
        public EnVCMeetingEx Meeting1
        {
            get { return _Meeting1; }
            set { _Meeting1 = value; }
        }

        private EnVCMeetingEx _Meeting2;
        public EnVCMeetingEx Meeting2
        {
            get { return _Meeting2; }
            set { _Meeting2 = value; }
        }

        private VcTime _AtTime;
        public VcTime AtTime
        {
            get { return _AtTime; }
            set { _AtTime = value; }
        }
    }
}
