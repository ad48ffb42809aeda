/*
 * Wraps a scheduled lesson act with clash, member-lock and rule state; Clone copies shallowly, so
 * Act and RuleValue stay shared.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class DtScheduleAct
    {
        public EnVCLessonAct Act { get; set; }

        public bool IsClash { get; set; }

        public bool IsLockedByMember { get; set; }

        public AbsRule RuleValue { get; set; }

        public DtScheduleAct Clone()
        {
            return MemberwiseClone() as DtScheduleAct;
        }
    }
}
