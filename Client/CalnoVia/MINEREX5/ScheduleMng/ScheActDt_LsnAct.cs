/*
 * Holds a lesson act with its lock flag and per-cell rule and clash arrays, indexed by a
 * SchAtomDt_LsnAct's cell index.
 */
namespace CalnoVia.MINEREX5.ScheduleMng
{
    using CalnoVia.MINEREX.Model;

    public class ScheActDt_LsnAct : ISchActDt
    {
        // 课程活动
        public EnVCLessonAct LsnAct { get; set; }

        // 是否锁定
        public bool IsLockedByMember { get; set; }

        // 规则数据
        public AbsRule[] RuleValues { get; set; }

        // 是否进入了冲突状态
        public bool[] IsClashValues { get; set; }
    }
}
