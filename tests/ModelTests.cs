using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using Data;
using Xunit;

public class ModelTests
{
    private static VcSolution FiveDaysFourAndThree()
    {
        return new VcSolution(new EnVCSolution { ActiveDays = 5, SectionSizeArrRv = "0,4,0,3,0" });
    }

    [Fact]
    public void PreScheduleTimes_ParseCheckAndPrintBack()
    {
        VcSolution solution = FiveDaysFourAndThree();
        IList<ActTime> acts = ActTimesString.BuildActList("112:2;;114:2;431;531");

        Assert.Equal(4, acts.Count);
        Assert.Equal(new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 2 }, acts[0].Time);
        Assert.True(acts[0].IsDblAct);
        Assert.Equal(new VcTime(113), acts[0].Time.GetNext());
        Assert.Equal(TimeDaysSection.Afternoon, acts[2].Time.Section);
        Assert.Equal(1, acts[2].Length);

        Assert.True(solution.TimeIsEnabled(acts[0].Time, acts[0].IsDblAct));
        Assert.True(solution.TimeIsEnabled(acts[1].Time));
        Assert.False(solution.TimeIsEnabled(acts[1].Time, acts[1].IsDblAct));
        Assert.True(solution.TimeIsEnabled(acts[2].Time));
        Assert.False(solution.TimeIsEnabled(acts[3].Time));

        Assert.Equal("112:2;114:2;431:1;531:1", ActTimesString.GetValues(acts));
    }

    [Fact]
    public void VcTimes_SortInTimetableOrder_AndDefaultMeansNoTime()
    {
        List<VcTime> times = FiveDaysFourAndThree().EachTime().ToList();
        List<VcTime> shuffled = times.OrderBy(t => t.Value * 7919 % 101).ToList();
        Assert.NotEqual(times, shuffled);

        Assert.Equal(times, new TorsaRen.Extend.RBTreeSet20<VcTime>(shuffled));
        shuffled.Sort();
        Assert.Equal(times, shuffled);
        Assert.True(new VcTime(131) > new VcTime(114));
        Assert.True(new VcTime(211) > new VcTime(143));

        Assert.True(new VcTime(0) == default(VcTime));
        Assert.True(default(VcTime) < times[0]);
        Assert.False(FiveDaysFourAndThree().TimeIsEnabled(default(VcTime)));
    }

    [Fact]
    public void VcTimes_PrintAsTheTimetableAndTempChangeListShowThem()
    {
        var change = new EnVCTempChangeAct { TimeOldValue = 112, TimeNewValue = 0, ActiveDays = 5, Act = new EnVCLessonAct { IsDblAct = true } };
        Assert.Equal(VcTime.DayToText(1, 5) + "/上午第2节,上午第3节", change.TimeOldStr);
        Assert.Equal("", change.TimeNewStr);

        Assert.Equal(7, Enumerable.Range(0, 7).Select(d => VcTime.DayToText(d, TimeRecycleMode.SingleWeek)).Distinct().Count());
        Assert.Equal(14, Enumerable.Range(0, 14).Select(d => VcTime.DayToText(d, TimeRecycleMode.DoubleWeeks)).Distinct().Count());
        Assert.Equal(30, Enumerable.Range(0, 30).Select(d => VcTime.DayToText(d, TimeRecycleMode.SingleWeek, 30)).Distinct().Count());
        Assert.Equal(30, Enumerable.Range(0, 30).Select(d => VcTime.DayToText(d, TimeRecycleMode.Flat, 30)).Distinct().Count());
    }

    [Fact]
    public void SquadTimeMatrix_AnEveryWeekLessonKeepsItsSlotFromAnOddWeekOne()
    {
        var matrix = new VcTimeMatrix<EnVCLessonAct>(FiveDaysFourAndThree());
        var time = new VcTime { Day = 1, Section = TimeDaysSection.Forenoon, SectionsOrder = 1 };
        var lesson = new EnVCLesson { CombinedKind = LessonCombinedKind.Standard };
        matrix.Make(new EnVCLessonAct { Lesson = lesson, OddEvenWeek = TimeOddEven.EveryWeek }, time, false);
        Assert.False(matrix.IsFree(time, false, TimeOddEven.OddWeek));

        matrix.Make(new EnVCLessonAct { Lesson = lesson, OddEvenWeek = TimeOddEven.EvenWeek }, time, false);
        Assert.False(matrix.IsFree(time, false, TimeOddEven.EveryWeek));
        Assert.True(matrix.IsFree(time, false, TimeOddEven.OddWeek));
    }

    [Fact]
    public void TimeRuleLists_CompareOnlyTheRulesThatTakeEffect()
    {
        var solution = new EnVCSolution { ActiveDays = 5, SectionSizeArrRv = "0,4,0,3,0" };
        var stored = new List<VcTimeAbsRule>
        {
            new VcTimeAbsRule { TimeValue = 131, RuleValue = AbsRule.Ill },
            new VcTimeAbsRule { TimeValue = 112, RuleValue = AbsRule.Estop },
        };
        var edited = new List<VcTimeAbsRule>
        {
            new VcTimeAbsRule { TimeValue = 112, RuleValue = AbsRule.Estop },
            new VcTimeAbsRule { TimeValue = 113, RuleValue = AbsRule.Common },
            new VcTimeAbsRule { TimeValue = 131, RuleValue = AbsRule.Ill },
        };
        Assert.True(VcAbsRuleLogic.TimeAbsRuleListEquals(stored, edited, solution));

        edited[2] = new VcTimeAbsRule { TimeValue = 131, RuleValue = AbsRule.Ill, Remark = "教研" };
        Assert.False(VcAbsRuleLogic.TimeAbsRuleListEquals(stored, edited, solution));
        edited[2] = new VcTimeAbsRule { TimeValue = 131, RuleValue = AbsRule.Best };
        Assert.False(VcAbsRuleLogic.TimeAbsRuleListEquals(stored, edited, solution));
        Assert.True(VcAbsRuleLogic.TimeAbsRuleListEquals(null, new[] { new VcTimeAbsRule { TimeValue = 111 } }, solution));

        stored.Sort();
        Assert.Equal(new[] { 112, 131 }, stored.Select(r => r.TimeValue));
    }

    [Fact]
    public void EntityIdf_IdentifiesAnEntityByTypeAndIdOnly()
    {
        var squad = new EnVCSquad { AutoId = 5, SolutionId = 1, Name = "一班" };
        var fromEntity = new EntityIdf(squad);
        var fromDb = new EntityIdf { SolutionId = 1, EntityTypeName = "EnVCSquad", EntityId = 5 };
        var teacher = new EntityIdf(typeof(EnVCTeacher), 5);

        Assert.True(fromEntity == fromDb);
        Assert.False(fromEntity == teacher);
        Assert.False(fromEntity == new EntityIdf(typeof(EnVCSquad), 6));
        Assert.True(new EntityIdf(new EnVCGroupOfRuleEx { AutoId = 3 }) == new EntityIdf(typeof(EnVCGroupOfRule), 3));

        var sorted = new SortedDictionary<EntityIdf, string> { { fromDb, "squad" }, { teacher, "teacher" } };
        Assert.Equal("squad", sorted[fromEntity]);
        Assert.Contains(fromEntity, new HashSet<EntityIdf> { fromDb });

        ISlnEntity rebuilt = fromDb.GetEntity();
        Assert.IsType<EnVCSquad>(rebuilt);
        Assert.Equal(5, rebuilt.AutoId);
        Assert.True(VcAbsRuleLogic.IsContainAbsRule(rebuilt));
    }

    [Fact]
    public void ExConvert_BaseOverloads_ReadHexText()
    {
        Assert.Equal(new long[] { 31, 31, 31, 31, 31, 31 }, new long[] {
            TorsaRen.Extend.ExConvert.TryToInt16("1F", 16, -1), TorsaRen.Extend.ExConvert.TryToInt32("1F", 16, -1),
            TorsaRen.Extend.ExConvert.TryToInt64("1F", 16, -1), TorsaRen.Extend.ExConvert.TryToSByte("1F", 16, -1),
            TorsaRen.Extend.ExConvert.TryToUInt16("1F", 16, 0), TorsaRen.Extend.ExConvert.TryToUInt32("1F", 16, 0) });
    }

    [Fact]
    public void HashSet20_ElementEquals_TakesARepeatedElementOnce()
    {
        Assert.True(TorsaRen.Extend.TelriRio2.ToHashSet(new[] { "甲", "乙" }).ElementEquals(new[] { "甲", "乙", "甲" }));
    }
}
