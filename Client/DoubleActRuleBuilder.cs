/*
 * Turns a placed double lesson act into an Estop rule source when its start time is not marked
 * true in the manager's double-lesson start matrix. The act is looked up by id through the view,
 * and the rule is attached to the current solution at the act's time.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

internal class DoubleActRuleBuilder {
    private CalnoVia.MINEREX5.ScheduleMng.ScheduleMngImpl scheduleMng;
    private ScheduleActView actView;
    /// <summary>
    /// Takes the manager directly rather than from the view.
    /// </summary>
    public DoubleActRuleBuilder(ScheduleMngImpl scheduleMng, ScheduleActView actView) {
        this.scheduleMng = scheduleMng;
        SetActView(actView);
    }
    /// <summary>
    /// Takes the manager from the view's root, which holds it.
    /// </summary>
    public DoubleActRuleBuilder(ScheduleActView actView) {
        this.scheduleMng = actView.GetRootScheduleMng();
        SetActView(actView);
    }
    private ScheduleActView GetActView() => actView;
    private void SetActView(ScheduleActView value) => actView = value;
    internal DtActRuleSource BuildDblActRuleSource(long actId) {
        EnVCLessonAct act = GetActView().GetAct(actId);
        // Returns null for a single act, an unplaced act (TimeValue 0), or a start time the matrix
        // marks true.
        if (!act.IsDblAct || act.TimeValue == 0) return null; else if (scheduleMng.RlnAndRuleDataProvider.DblLsnStartTimeMatrix[act.Time]) return null; else {
            DtActRuleSource result;
            DtActRuleSource source = new DtActRuleSource();
            source.AtTime = act.Time;
            // The rule belongs to the solution as a whole, named by its type name and AutoId.
            source.AtEntity = new EntityIdf(typeof(EnVCSolution).Name, scheduleMng.Solution.AutoId);
            source.RuleValue = AbsRule.Estop;
            source.RuleSourceKind = RuleSourceKind.RuleByDblLsnStartTime;
            result = source;
            return result;
        }
    }
}
