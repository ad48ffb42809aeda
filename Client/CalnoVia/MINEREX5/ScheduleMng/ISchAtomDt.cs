/*
 * Defines the per-cell entries of a schedule cell: empty, lesson act and meeting implement
 * ISchAtomDt, while the stop-remarks type implements only ISchActDt. SchAtomDt_LsnAct is a view of
 * one cell of a ScheActDt_LsnAct that may span several cells, reading that cell's rule and clash
 * state from shared arrays by CellIdx.
 */
namespace CalnoVia.MINEREX5.ScheduleMng
{
    using CalnoVia.MINEREX.Model;

    public interface ISchAtomDt
    {}

    // 空排课数据
    public class SchAtomDt_Empty : ISchActDt, ISchAtomDt
    {}

    // 课程活动，这个课程活动可能是大班的一个课程活动组合
    public class SchAtomDt_LsnAct : ISchAtomDt
    {
        ScheActDt_LsnAct ScheduleAct { get; set; }

        /// <summary>
        /// Zero-based position within the act's cells, so for a double act 0 is the first cell and
        /// 1 the second.
        /// </summary>
        int CellIdx { get; set; }



        public EnVCLessonAct LsnAct
        {
            get { return ScheduleAct.LsnAct; }
        }

        public bool IsFirstCell
        {
            get { return CellIdx == 0; }
        }

        public bool IsLockedByMember
        {
            get { return ScheduleAct.IsLockedByMember; }
        }

        public AbsRule RuleValue
        {
            // Reads the same index in the parent's array, e.g. cellIdx 1 reads RuleValues[1]; an
            // index past the array's length throws.
            get { return ScheduleAct.RuleValues[CellIdx]; }
        }

        public bool IsClash
        {
            get { return ScheduleAct.IsClashValues[CellIdx]; }
        }
        


        public SchAtomDt_LsnAct(ScheActDt_LsnAct scheduleAct, int cellIdx)
        {
            this.ScheduleAct = scheduleAct;
            this.CellIdx = cellIdx;
        }
    }

    // 节点临时停课时，停课备注作为SAD显示在下层
    public class SchAtomDt_EstopRemarks : ISchActDt
    {
        public string EstopRemarks { get; set; }
        
        public VcTime Time { get; set; }
    }

    // 会议活动
    public class SchAtomDt_Meeting : ISchActDt, ISchAtomDt
    {
        public EnVCMeetingAct MtnAct { get; set; }

        public bool IsClash { get; set; }
    }
}
