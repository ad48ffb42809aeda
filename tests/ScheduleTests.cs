using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.BizLogic;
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

    [Fact]
    public void AutoSchedule_RunsWithPrePlacedAlternateWeekLessons_WhenMoreArePlacedThanLeftOrNoPartnerActIsLeft()
    {
        // In one squad, pairs of 单周 and 双周 lessons pre-placed together: three doubles with two of them at 111
        // and 211, three singles with two at 311 and 312; and a one-period pair pre-placed apart at 411 and 412.
        var fx = new ScheduleFixture("t_schedule_oddeven", times => times.Where(t => t.Day == 0));
        EnVCLesson first = fx.Lessons.Values.First();
        var pre = new List<EnVCPreSchedule>();
        foreach (var p in new[] { (1, 6, 3, "111;211"), (2, 6, 3, "111;211"), (1, 3, 0, "311;312"), (2, 3, 0, "311;312"), (1, 1, 0, "411"), (2, 1, 0, "412") })
        {
            var lesson = new EnVCLesson { SolutionId = fx.SolutionId, CombinedKind = LessonCombinedKind.Standard, Squad1Id = first.Squad1Id, Subject1Id = first.Subject1Id, OddEvenWeek = (TimeOddEven)p.Item1, LessonActCount = p.Item2, DblLessonActCount = p.Item3 };
            lesson.InitDefaultGroupBalance();
            pre.Add(new EnVCPreSchedule { SolutionId = fx.SolutionId, LessonId = fx.Biz.LessonMng.AddLesson(lesson).Key.AutoId, ActTimeList = p.Item4 });
        }
        Assert.True(new SolutionEngine(null, fx.Biz, fx.SolutionId, null).LessonMng.SetPreSchedule(pre).Key);

        // The program runs without the test-only check of the built timetable, which allows one act per squad cell.
        VCClientAppCommon.IsApplicationTesting = false;
        SolutionEngine engine = fx.Schedule(10);
        // The run ends, and the act each 单周 lesson has left shares its time with the one its 双周 partner has left.
        List<EnVCLessonActEgn> left = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => !fx.Lessons.ContainsKey(a.LessonId) && !a.IsPreSchedule).OrderBy(a => a.LessonId).ToList();
        Assert.Equal(4, left.Count);
        Assert.All(left, a => Assert.True(a.IsInSchedule, a.ToString()));
        Assert.Equal(new[] { left[0].TimeValue, left[2].TimeValue }, new[] { left[1].TimeValue, left[3].TimeValue });
    }

    [Fact]
    public void AutoSchedule_PairsEachAlternateWeekLessonOnce_WhenARemarkMatchTakesTheEvenLessonOfTheSameRank()
    {
        // In one squad, 单周 lessons of 3 (remark "X") and 2 acts and 双周 lessons of 3 and 2 (remark "X") acts: the
        // first 单周 lesson takes the 2-act 双周 one by remark, which is also the second 单周 lesson's by rank.
        var fx = new ScheduleFixture("t_schedule_remark", times => times.Where(t => t.Day == 0));
        EnVCLesson first = fx.Lessons.Values.First();
        foreach (var p in new[] { (1, 3, "X"), (1, 2, ""), (2, 3, ""), (2, 2, "X") })
        {
            var lesson = new EnVCLesson { SolutionId = fx.SolutionId, CombinedKind = LessonCombinedKind.Standard, Squad1Id = first.Squad1Id, Subject1Id = first.Subject1Id, OddEvenWeek = (TimeOddEven)p.Item1, LessonActCount = p.Item2, Remark = p.Item3 };
            lesson.InitDefaultGroupBalance();
            Assert.NotNull(fx.Biz.LessonMng.AddLesson(lesson).Key);
        }

        VCClientAppCommon.IsApplicationTesting = false;
        SolutionEngine engine = fx.Schedule(10);
        // Every act is placed, each time beside exactly one act of the other week.
        List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => !fx.Lessons.ContainsKey(a.LessonId)).ToList();
        Assert.Equal(10, acts.Count);
        Assert.All(acts, a => Assert.True(a.IsInSchedule, a.ToString()));
        Assert.All(acts.GroupBy(a => a.TimeValue), g => Assert.True(g.Count() == 2 && g.Select(a => a.OddEvenWeek).Distinct().Count() == 2, g.Key + ": " + g.Count()));
    }

    [Fact]
    public void AutoSchedule_PlacesACombinedLessonWithoutBalanceGroup_AtMostOnceADay()
    {
        // A combined 2-act lesson of two squads with no balance group (so grouped by its subject), whose teacher likes
        // Monday best: the group's 2 acts over 5 days allow one act a day, so the acts go on two days.
        var fx = new ScheduleFixture("t_schedule_balance", times => times.Where(t => t.Day == 0));
        EnVCLesson first = fx.Lessons.Values.First();
        EnVCTeacher teacher = fx.Biz.BaseData.AddTeacher(new EnVCTeacher { SolutionId = fx.SolutionId, Name = "合班老师" }).Key;
        long squad2 = fx.Lessons.Values.First(l => l.Squad1Id != first.Squad1Id).Squad1Id;
        var lesson = new EnVCLesson { SolutionId = fx.SolutionId, CombinedKind = LessonCombinedKind.Assemblage, Squad1Id = first.Squad1Id, Squad2Id = squad2, Subject1Id = first.Subject1Id, Teacher1Id = teacher.AutoId, LessonActCount = 2 };
        long lessonId = fx.Biz.LessonMng.AddLesson(lesson).Key.AutoId;
        var solution = new VcSolution(fx.Biz.SolutionMng.GetSolution(fx.SolutionId));
        fx.Biz.RlnAndRuleMng.SetEntityRule(new EntityIdf(teacher), solution.EachTime().Where(t => t.Day == 0).Select(t => new VcTimeAbsRule { TimeValue = t.Value, RuleValue = AbsRule.Best }).ToList());

        SolutionEngine engine = fx.Schedule(10);
        List<EnVCLessonActEgn> acts = engine.ScheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(a => a.LessonId == lessonId).ToList();
        Assert.Equal(2, acts.Count);
        Assert.Equal(2, acts.Select(a => a.Time.Day).Distinct().Count());
    }
}
