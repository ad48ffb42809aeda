using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using Xunit;

public class ScheduleTests
{
    [Fact]
    public void AutoSchedule_PlacesEveryAct_WithoutClashOrForbiddenCell()
    {
        var fx = new ScheduleFixture("t_schedule_ok", times => times.Where(t => t.Day == 0));
        SolutionEngine engine = fx.Schedule(60);

        List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.ToList();
        Assert.Equal(48, acts.Count);
        var solution = new VcSolution(engine.Solution);
        Assert.All(acts, a => Assert.True(a.IsInSchedule && solution.TimeIsEnabled(a.Time), a.LessonId + "@" + a.TimeValue));
        Assert.Empty(acts.GroupBy(a => fx.Lessons[a.LessonId].Teacher1Id + "@" + a.TimeValue).Where(g => g.Count() > 1).Select(g => g.Key));
        Assert.Empty(acts.GroupBy(a => fx.Lessons[a.LessonId].Squad1Id + "@" + a.TimeValue).Where(g => g.Count() > 1).Select(g => g.Key));
        Assert.DoesNotContain(acts, a => fx.Lessons[a.LessonId].Teacher1Id == fx.Teachers[0].AutoId && fx.Forbidden.Contains(a.TimeValue));
        Assert.Empty(engine.ScheduleMngImpl.GetFailedActList());
    }

    [Fact]
    public void AutoSchedule_ReportsFailedActs_WhenTeacherRuleLeavesTooFewCells()
    {
        // Teacher 0 has 12 acts but only the first two cells of the week.
        var fx = new ScheduleFixture("t_schedule_fail", times => times.Skip(2));
        SolutionEngine engine = fx.Schedule(10);

        IList<DtFailedAndWarnItem> failed = engine.ScheduleMngImpl.GetFailedActList();
        var failedIds = new HashSet<long>(failed.Select(f => f.Act.AutoId));
        List<EnVCLessonActEgn> acts0 = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => fx.Lessons[a.LessonId].Teacher1Id == fx.Teachers[0].AutoId).ToList();
        Assert.Equal(12, acts0.Count);
        Assert.True(acts0.Count(a => failedIds.Contains(a.AutoId)) >= 10, failed.Count + " failed");
        Assert.All(acts0, a => Assert.True(failedIds.Contains(a.AutoId) || (a.IsInSchedule && !fx.Forbidden.Contains(a.TimeValue)), a.AutoId + "@" + a.TimeValue));
    }

    [Fact]
    public void PreSchedule_TakesNoMoreTimesThanTheLessonHasPeriods()
    {
        // A lesson pre-scheduled at three singles becomes two periods as one double: the double goes to the first
        // listed time, not to the third, which the lesson no longer has periods for.
        var fx = new ScheduleFixture("t_schedule_pre", times => times.Where(t => t.Day == 0));
        var engine = new SolutionEngine(null, fx.Biz, fx.SolutionId, null);
        EnVCLesson lesson = engine.LessonMng.GetLesson(fx.Lessons.Keys.First());
        Assert.True(engine.LessonMng.SetPreSchedule(new List<EnVCPreSchedule> { new EnVCPreSchedule { SolutionId = fx.SolutionId, LessonId = lesson.AutoId, ActTimeList = "111;112;211" } }).Key);
        engine.LessonMng.ReLoadActList();
        Assert.Equal(new[] { 111, 112, 211 }, engine.LessonMng.GetLessonAct(lesson.AutoId).Select(a => a.TimeValue).OrderBy(v => v));

        lesson.LessonActCount = 2;
        lesson.DblLessonActCount = 1;
        Assert.True(engine.LessonMng.ModifyLesson(lesson).Key);
        engine.LessonMng.ReLoadActList();
        EnVCLessonAct act = Assert.Single(engine.LessonMng.GetLessonAct(lesson.AutoId));
        Assert.True(act.IsDblAct && act.IsPreSchedule);
        Assert.Equal(111, act.TimeValue);
    }
}
