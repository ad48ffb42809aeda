/*
 * Checks that the view's acts and their time slots agree and returns a list of problem texts,
 * empty when nothing is found. The first pass walks every squad in the edited schedule and every
 * solution time, checking that the act found in a slot belongs there and is the same instance,
 * with the same time and lock, as the one stored under its id. The second pass walks every act: an
 * unplaced act must not be pre-scheduled or locked, and a placed act's time must be enabled and
 * the act must appear at that time for each squad of its lesson. Each problem is a short tag
 * followed by the act's text.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using System.Collections.Generic;

internal class ScheduleValidator {
    private ScheduleMngImpl scheduleMng;
    private ScheduleActView actView;
    public ScheduleValidator(ScheduleMngImpl scheduleMng, ScheduleActView actView) {
        this.scheduleMng = scheduleMng;
        SetActView(actView);
    }
    private ScheduleActView GetActView() => actView;
    private void SetActView(ScheduleActView value) => actView = value;
    internal IList<string> CollectProblems() {
        List<string> problems = new List<string>();
        foreach (long squadId in scheduleMng.AtEditSchedule.GetMatrices().Keys) {
            foreach (CalnoVia.MINEREX.Model.VcTime time in scheduleMng.Solution.EachTime()) {
                EnVCLessonAct act = GetActView().GetActAtTime(squadId, time);
                if (act != null) {
                    // A double act also fills the next slot, so meeting it at act.Time.GetNext()
                    // is not a problem.
                    if (act.Time != time) if (!act.IsDblAct || act.Time.GetNext() != time) problems.Add("时间" + act);
                    EnVCLessonAct stored = GetActView().GetAct(act.AutoId);
                    if (stored == null) problems.Add("空" + act); else {
                        if (!ReferenceEquals(act, stored)) problems.Add("指针" + act);
                        if (act.Time != stored.Time || act.IsLocked != stored.IsLocked) problems.Add("数据" + act);
                    }
                }
            }
        }
        // TimeValue 0 marks an act with no placed time.
        foreach (EnVCLessonAct act in GetActView().EnumerateActs()) if (act.TimeValue == 0) {
            if (act.IsPreSchedule || act.IsLocked) problems.Add("空锁" + act);
        } else {
            if (!scheduleMng.Solution.TimeIsEnabled(act.Time, act.IsDblAct)) problems.Add("抵触" + act);
            LessonBundle bundle = scheduleMng.LessonData.GetBundles()[act.LessonId];
            // Every squad taking the lesson must show this same act instance at its start time.
            foreach (long squadId in bundle.GetLesson().EachSquadId()) {
                EnVCLessonAct slotAct = GetActView().GetActAtTime(squadId, act.Time);
                if (slotAct == null) problems.Add("空段" + act); else {
                    if (!ReferenceEquals(slotAct, act)) problems.Add("指针" + slotAct);
                    if (slotAct.Time != act.Time || slotAct.IsLocked != act.IsLocked) problems.Add("数据" + slotAct);
                }
            }
        }
        return problems;
    }
}
