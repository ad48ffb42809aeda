using CalnoVia.MINEREX4.Models;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX.Model;
using JY.Framework.Interface;
using JY.Framework;
using JY.Schedule.Framework.ExtendRule.RuleAction;
using JY.Framework.StaticHelper;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal class LessonRule
{
  private EnVCLesson lesson;

  private VcTimeMatrix<AbsRule> ruleMatrix;

  private VcTimeMatrix<IList<VcLsnActRuleSourceItem>> sourcesmatrix;

  private VcTimeMatrix<ActScore> allsourcecorematrix;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonRule(VcSolution solution)
  {
    // All three grids are built from the same solution so they share its time layout. The lesson
    // stays null until SetLesson is called.
    this.SetRuleMatrix(new VcTimeMatrix<AbsRule>(solution));
    this.SetSourcesMatrix(new VcTimeMatrix<IList<VcLsnActRuleSourceItem>>(solution));
    this.SetAllSourceScoreMatrix(new VcTimeMatrix<ActScore>(solution));
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public EnVCLesson GetLesson()
  {
    return this.lesson;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetLesson(EnVCLesson value)
  {
    this.lesson = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public VcTimeMatrix<AbsRule> GetRuleMatrix()
  {
    return this.ruleMatrix;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetRuleMatrix(VcTimeMatrix<AbsRule> matrix)
  {
    this.ruleMatrix = matrix;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public VcTimeMatrix<IList<VcLsnActRuleSourceItem>> GetRuleSourcesMatrix()
  {
    return this.sourcesmatrix;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSourcesMatrix(VcTimeMatrix<IList<VcLsnActRuleSourceItem>> matrix)
  {
    this.sourcesmatrix = matrix;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public VcTimeMatrix<ActScore> GetAllSourceScoreMatrix()
  {
    return this.allsourcecorematrix;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetAllSourceScoreMatrix(VcTimeMatrix<ActScore> sourscorematrix)
  {
    this.allsourcecorematrix = sourscorematrix;
  }
}

internal class ActTimeSplitter
{
  private int singleCount;

  private int doubleCount;

  private int partCount;

  public LessonsNum FirstGroup;

  public LessonsNum SecondGroup;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ActTimeSplitter(int singles, int doubles, int parts)
  {
    this.singleCount = singles;
    this.doubleCount = doubles;
    this.partCount = parts;
    // Pure cases are routed first so SplitMixed only ever sees both counts nonzero. With both
    // zero, SplitSingles runs and yields zero periods.
    if (this.doubleCount == 0)
    {
      this.SplitSingles();
    }
    else if (this.singleCount == 0)
    {
      this.SplitDoubles();
    }
    else
    {
      this.SplitMixed();
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void SplitSingles()
  {
    // partCount must be nonzero, or the integer division throws DivideByZeroException. Example: 7
    // singles over 2 parts gives 3 to FirstGroup and 4 to SecondGroup.
    int perPart = this.singleCount / this.partCount;
    int remainder = this.singleCount % this.partCount;
    this.FirstGroup.AllActTimes = perPart;
    // Any nonzero remainder adds exactly one period to SecondGroup only.
    this.SecondGroup.AllActTimes = perPart + (remainder > 0 ? 1 : 0);
    this.FirstGroup.SglActNum = this.FirstGroup.AllActTimes;
    this.SecondGroup.SglActNum = this.SecondGroup.AllActTimes;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void SplitDoubles()
  {
    // Each double counts as two periods in AllActTimes but one in DblActNum. Example: 5 doubles
    // over 2 parts gives 2 doubles (4 periods) and 3 doubles (6 periods).
    int perPart = this.doubleCount / this.partCount;
    int remainder = this.doubleCount % this.partCount;
    this.FirstGroup.AllActTimes = perPart * 2;
    this.SecondGroup.AllActTimes = perPart * 2 + (remainder > 0 ? 2 : 0);
    this.FirstGroup.DblActNum = perPart;
    this.SecondGroup.DblActNum = perPart + (remainder > 0 ? 1 : 0);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void SplitMixed()
  {
    // Mixed split fills only two groups, whatever partCount is. Each group gets the per-part
    // share, and the remainders then decide the extra periods for each group.
    int singlesPerPart = this.singleCount / this.partCount;
    int doublesPerPart = this.doubleCount / this.partCount;
    int singleRemainder = this.singleCount % this.partCount;
    int doubleRemainder = this.doubleCount % this.partCount;
    this.FirstGroup.AllActTimes = singlesPerPart + doublesPerPart * 2;
    this.SecondGroup.AllActTimes = singlesPerPart + doublesPerPart * 2;
    // Example with parts=3, 4 singles and 3 doubles: 1 single and 1 double per part, remainders 1
    // and 0. This branch adds 1 to SecondGroup, giving 3 and 4 periods.
    if (singleRemainder + doubleRemainder < this.partCount)
    {
      if (doubleRemainder > 0)
      {
        this.SecondGroup.AllActTimes = this.SecondGroup.AllActTimes + 2;
      }
      else if (singleRemainder > 0)
      {
        this.SecondGroup.AllActTimes = this.SecondGroup.AllActTimes + 1;
      }
    }
    else if (singleRemainder + doubleRemainder == this.partCount)
    {
      this.SecondGroup.AllActTimes = this.SecondGroup.AllActTimes + 2;
      this.FirstGroup.AllActTimes = this.FirstGroup.AllActTimes + 1;
    }
    else
    {
      // Remainders exceed partCount here, for example parts=3 with remainders 2 and 2. Second gets
      // +3 and first +1.
      this.SecondGroup.AllActTimes = this.SecondGroup.AllActTimes + 3;
      this.FirstGroup.AllActTimes = this.FirstGroup.AllActTimes + 1;
    }
    // Single and double counts only ever add 1 on SecondGroup. This holds whatever the size of the
    // remainder.
    this.FirstGroup.SglActNum = singlesPerPart;
    this.SecondGroup.SglActNum = singlesPerPart + (singleRemainder > 0 ? 1 : 0);
    this.FirstGroup.DblActNum = doublesPerPart;
    this.SecondGroup.DblActNum = doublesPerPart + (doubleRemainder > 0 ? 1 : 0);
  }
}

internal class LessonActPlan : IScheduleSource
{
  private IList<EnVCLesson> lessons;

  private int LessonActCount;

  private int DblLessonActCount;

  private int squadCount;

  private int[] actSlots;

  private bool ready;

  private int cycleIndex;

  private LessonsNum[] firstGroups;

  private LessonsNum[] secondGroups;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonActPlan()
  {
    this.SetLessons(new List<EnVCLesson>());
    // The slot array and both group arrays start with a fixed 30 entries. Callers indexing past
    // that need to supply their own arrays.
    this.SetActSlots(new int[30]);
    this.SetFirstGroups(new LessonsNum[30]);
    this.SetSecondGroups(new LessonsNum[30]);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public IList<EnVCLesson> GetLessons()
  {
    return this.lessons;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetLessons(IList<EnVCLesson> value)
  {
    this.lessons = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetLessonActCount()
  {
    return this.LessonActCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetLessonActCount(int value)
  {
    this.LessonActCount = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetDblLessonActCount()
  {
    return this.DblLessonActCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetDblLessonActCount(int value)
  {
    this.DblLessonActCount = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetSquadCount()
  {
    return this.squadCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSquadCount(int value)
  {
    this.squadCount = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int[] GetAllowedDays()
  {
    return this.actSlots;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetActSlots(int[] value)
  {
    this.actSlots = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsTeacherFixed()
  {
    return this.ready;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetReady(bool value)
  {
    this.ready = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsSplitAllowed()
  {
    // Splitting is allowed exactly when the ready flag is false. Setting ready through SetReady
    // therefore also forbids splitting.
    return !this.IsTeacherFixed();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetMaxDailyLessons()
  {
    return this.cycleIndex;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetCycleIndex(int value)
  {
    this.cycleIndex = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonsNum[] GetRequiredLessons()
  {
    return this.firstGroups;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetFirstGroups(LessonsNum[] value)
  {
    this.firstGroups = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonsNum[] GetOptionalLessons()
  {
    return this.secondGroups;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSecondGroups(LessonsNum[] value)
  {
    this.secondGroups = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetWeeklyQuota()
  {
    // This plan type always reports a quota of 1, whatever its lessons or squad count.
    return 1;
  }
}

internal class LockableLessonPlan : IScheduleSource
{
  private EnVCLesson lesson;

  private int squadCount;

  private int[] actSlots;

  private bool ready;

  private bool locked;

  private bool isFinal;

  private int cycleIndex;

  private LessonsNum[] firstGroups;

  private LessonsNum[] secondGroups;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LockableLessonPlan()
  {
    // Only the slot array is allocated, with 30 entries. Lesson and both group arrays stay null
    // until their setters run.
    this.SetActSlots(new int[30]);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public EnVCLesson GetLesson()
  {
    return this.lesson;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetLesson(EnVCLesson value)
  {
    this.lesson = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetSquadCount()
  {
    return this.squadCount;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSquadCount(int value)
  {
    this.squadCount = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int[] GetAllowedDays()
  {
    return this.actSlots;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetActSlots(int[] value)
  {
    this.actSlots = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsTeacherFixed()
  {
    return this.ready;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetReady(bool value)
  {
    this.ready = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsSplitAllowed()
  {
    // Here splitting follows the locked flag, not the ready flag as in LessonActPlan.
    return this.locked;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetLocked(bool value)
  {
    this.locked = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsFinal()
  {
    return this.isFinal;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetFinal(bool value)
  {
    this.isFinal = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetMaxDailyLessons()
  {
    return this.cycleIndex;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetCycleIndex(int value)
  {
    this.cycleIndex = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonsNum[] GetRequiredLessons()
  {
    return this.firstGroups;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetFirstGroups(LessonsNum[] value)
  {
    this.firstGroups = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonsNum[] GetOptionalLessons()
  {
    return this.secondGroups;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSecondGroups(LessonsNum[] value)
  {
    this.secondGroups = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetWeeklyQuota()
  {
    // Quota is the squad count capped at 3. For example, 5 squads give 3 and 2 squads give 2.
    // GetLesson must be set first, or this dereference fails.
    if (this.GetLesson().SquadCount > 3)
    {
      return 3;
    }
    else
    {
      return this.GetLesson().SquadCount;
    }
  }
}

internal class GradeLesson
{
  private long GradeLessonId;

  private IList<long> squads;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public long GetGradeLessonId()
  {
    return this.GradeLessonId;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetGradeLessonId(long value)
  {
    this.GradeLessonId = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public IList<long> GetSquads()
  {
    return this.squads;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetSquads(IList<long> value)
  {
    this.squads = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public GradeLesson()
  {
  }
}

public class ActScore
{
  private int clashNum;

  private int estopScore;

  private int IllScore;

  private int FineScore;

  private int BestScore;

  public int ClashNum
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
      return this.clashNum;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
      this.clashNum = value;
    }
  }

  public int EstopScore
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get
    {
      return this.estopScore;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    set
    {
      this.estopScore = value;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetIllScore()
  {
    return this.IllScore;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetIllScore(int value)
  {
    this.IllScore = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetFineScore()
  {
    return this.FineScore;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetFineScore(int value)
  {
    this.FineScore = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetBestScore()
  {
    return this.BestScore;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetBestScore(int value)
  {
    this.BestScore = value;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public AbsRule GetRuleType()
  {
    // Precedence is ESTOP, ILL, Best, then Fine. Best is checked before Fine, so a slot with both
    // counts is reported as Best. All counts zero or negative give DontCare. ClashNum is not
    // consulted.
    if (this.EstopScore <= 0)
    {
      if (this.GetIllScore() <= 0)
      {
        if (this.GetBestScore() <= 0)
        {
          if (this.GetFineScore() <= 0)
          {
            return AbsRule.DontCare;
          }
          else
          {
            return AbsRule.Fine;
          }
        }
        else
        {
          return AbsRule.Best;
        }
      }
      else
      {
        return AbsRule.ILL;
      }
    }
    else
    {
      return AbsRule.ESTOP;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public AbsRule Compare(ActScore other)
  {
    // The weight counts each clash as two ESTOP hits. For example, 1 clash and 3 ESTOP give 1*2 +
    // 3 = 5. Weight decides the result before any other score is looked at.
    int ownWeight = this.ClashNum * 2 + this.EstopScore;
    int otherWeight = other.ClashNum * 2 + other.EstopScore;
    // Result is from this score's side. A higher weight gives ESTOP and a lower weight gives Fine.
    // On equal weight, ILL, then Best, then Fine are compared in that order.
    if (ownWeight >= otherWeight)
    {
      if (ownWeight <= otherWeight)
      {
        // A higher ILL count here gives ILL and a lower one gives Fine.
        if (this.GetIllScore() >= other.GetIllScore())
        {
          if (this.GetIllScore() <= other.GetIllScore())
          {
            // A higher Best count gives Best and a lower one gives ILL.
            if (this.GetBestScore() <= other.GetBestScore())
            {
              if (this.GetBestScore() >= other.GetBestScore())
              {
                // A higher Fine count gives Fine and a lower one gives ILL. DontCare comes back
                // only when weight, ILL, Best and Fine are all equal. ClashNum plays no part
                // beyond the weight.
                if (this.GetFineScore() <= other.GetFineScore())
                {
                  if (this.GetFineScore() >= other.GetFineScore())
                  {
                    return AbsRule.DontCare;
                  }
                  else
                  {
                    return AbsRule.ILL;
                  }
                }
                else
                {
                  return AbsRule.Fine;
                }
              }
              else
              {
                return AbsRule.ILL;
              }
            }
            else
            {
              return AbsRule.Best;
            }
          }
          else
          {
            return AbsRule.ILL;
          }
        }
        else
        {
          return AbsRule.Fine;
        }
      }
      else
      {
        return AbsRule.ESTOP;
      }
    }
    else
    {
      return AbsRule.Fine;
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void AddScore(ActScore other)
  {
    // A null argument leaves this score unchanged. Otherwise each of the five counts is summed
    // field by field.
    if (other != null)
    {
      this.ClashNum = this.ClashNum + other.ClashNum;
      this.EstopScore = this.EstopScore + other.EstopScore;
      this.SetIllScore(this.GetIllScore() + other.GetIllScore());
      this.SetFineScore(this.GetFineScore() + other.GetFineScore());
      this.SetBestScore(this.GetBestScore() + other.GetBestScore());
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void IncreaseType(AbsRule ruleType)
  {
    // Only the four rule types move a count. DontCare and any other value are ignored, and
    // ClashNum is never changed here.
    if (ruleType == AbsRule.ESTOP)
    {
      this.EstopScore = this.EstopScore + 1;
    }
    else if (ruleType == AbsRule.ILL)
    {
      this.SetIllScore(this.GetIllScore() + 1);
    }
    else if (ruleType == AbsRule.Fine)
    {
      this.SetFineScore(this.GetFineScore() + 1);
    }
    else if (ruleType == AbsRule.Best)
    {
      this.SetBestScore(this.GetBestScore() + 1);
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetTypeScore(AbsRule ruleType)
  {
    if (ruleType == AbsRule.ESTOP)
    {
      return this.EstopScore;
    }
    else if (ruleType == AbsRule.ILL)
    {
      return this.GetIllScore();
    }
    else if (ruleType == AbsRule.Fine)
    {
      return this.GetFineScore();
    }
    else
    {
      // Rule types other than the four scored ones read as 0.
      if (ruleType != AbsRule.Best)
      {
        return 0;
      }
      else
      {
        return this.GetBestScore();
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ActScore Clone()
  {
    // Every field is an int, so the copy shares no state with this instance.
    return this.MemberwiseClone() as ActScore;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ActScore()
  {
  }
}
