/*
 * Wraps one exam screening and its list of teachers as a single row that can be re-sequenced, with
 * properties that read through to the screening for its id and name and join the teacher names for
 * display.
 */
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using Data.Exam;

namespace View.ClientUI.Class
{
    public class ExamBanTeacher : IReSequenceEntity
    {
        List<CalnoVia.MINEREX.Model.EnVCTeacher> _teachers;
        EnVCExamScreening _screening;
        private int _reSequence;

        public long ScreeningId
        {
            get
            {
                // With no screening assigned the id reads as 0 instead of throwing.
                if (Screening == null) return 0;
                return Screening.AutoId;
            }
        }

        public string ScreeningName
        {
            get
            {
                // With no screening assigned the name reads as null.
                if (Screening == null) return null;
                return Screening.Name;
            }
        }

        public string TeacchersName
        {
            get
            {
                // Names are joined in list order with a bare comma, so teachers named A and B give
                // "A,B".
                return string.Join(",", TelriRio2.ToArray(TelriRio2.Select(Teachers, item => item.Name)));
            }
        }

        public List<EnVCTeacher> Teachers
        {
            get { return _teachers; }
            set { _teachers = value; }
        }

        public EnVCExamScreening Screening
        {
            get { return _screening; }
            set { _screening = value; }
        }

        /// <summary>
        /// Holds the ordering value that the IReSequenceEntity contract works with. It is a plain
        /// stored number with no range check.
        /// </summary>
        public int ReSequence
        {
            get { return _reSequence; }
            set { _reSequence = value; }
        }
    }
}
