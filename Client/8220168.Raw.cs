/*
 * Holds per-lesson scheduling data and per-slot rule scores. LessonRule ties a lesson to three
 * VcTimeMatrix grids built from one VcSolution: a rule per slot, a list of rule sources per slot
 * and an ActScore per slot. LessonActPlan and LockableLessonPlan implement IScheduleSource by
 * storing the values their setters receive and returning them through the interface getters, often
 * under different names. LockableLessonPlan also derives a weekly quota from its lesson. ActScore
 * counts hits of each AbsRule type, adds in the counts of other scores and reduces them to the
 * single AbsRule that GetRuleType reports.
 */
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX.Model;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// The lesson stays null until SetLesson is called, because the constructor fills only the three
/// matrices.
/// </summary>
internal class LessonRule
{
  private EnVCLesson lesson;

  private VcTimeMatrix<AbsRule> ruleMatrix;

  private VcTimeMatrix<IList<VcLsnActRuleSourceItem>> sourcesmatrix;

  /// <summary>
  /// Per-slot ActScore grid. Its getter and setter use the AllSourceScore name.
  /// </summary>
  private VcTimeMatrix<ActScore> allsourcecorematrix;

  /// <summary>
  /// All three matrices are created from the same solution, so they share whatever slot layout
  /// VcTimeMatrix derives from it. Each setter replaces the whole matrix reference, so callers
  /// holding the old one keep the old grid.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonRule(VcSolution solution)
  {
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

  /// <summary>
  /// The matrix is returned by reference, so changing its cells changes this rule's scores.
  /// </summary>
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

/// <summary>
/// Several getters read fields stored under other names: GetAllowedDays reads actSlots,
/// GetMaxDailyLessons reads cycleIndex, and GetRequiredLessons and GetOptionalLessons read
/// firstGroups and secondGroups.
/// </summary>
internal class LessonActPlan : IScheduleSource
{
  private IList<EnVCLesson> lessons;

  /// <summary>
  /// These counts are only stored. Nothing in this class derives them from the lesson list.
  /// </summary>
  private int LessonActCount;

  private int DblLessonActCount;

  private int squadCount;

  private int[] actSlots;

  private bool ready;

  private int cycleIndex;

  private LessonsNum[] firstGroups;

  private LessonsNum[] secondGroups;

  /// <summary>
  /// Gives each array 30 entries and the lesson list an empty List, so the getters return null only
  /// if a setter was passed null. The group arrays start with default-valued LessonsNum entries.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public LessonActPlan()
  {
    this.SetLessons(new List<EnVCLesson>());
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

  /// <summary>
  /// Returns the live array, not a copy, so a caller's writes change this plan.
  /// </summary>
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

  /// <summary>
  /// Split is allowed exactly when the ready flag is false. SetReady(true) turns IsTeacherFixed on
  /// and IsSplitAllowed off together.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsSplitAllowed()
  {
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

  /// <summary>
  /// Fixed at 1, whatever the lessons, counts or squad count hold.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetWeeklyQuota()
  {
    return 1;
  }
}

/// <summary>
/// Unlike LessonActPlan, this holds a single lesson, and its IsSplitAllowed reads its own locked
/// flag instead of negating ready.
/// </summary>
internal class LockableLessonPlan : IScheduleSource
{
  private EnVCLesson lesson;

  private int squadCount;

  private int[] actSlots;

  private bool ready;

  private bool locked;

  /// <summary>
  /// Only stored and returned here. Nothing in this class reads it.
  /// </summary>
  private bool isFinal;

  private int cycleIndex;

  private LessonsNum[] firstGroups;

  private LessonsNum[] secondGroups;

  /// <summary>
  /// Only actSlots is created here. The lesson and both group arrays stay null until their setters
  /// run, so GetRequiredLessons and GetOptionalLessons can return null.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public LockableLessonPlan()
  {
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

  /// <summary>
  /// Returns this plan's own field. It is separate from the lesson's SquadCount, which
  /// GetWeeklyQuota uses.
  /// </summary>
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

  /// <summary>
  /// Caps the lesson's SquadCount at 3: 5 gives 3, 2 gives 2 and 0 gives 0. SetLesson must have
  /// been called first, or the null lesson throws NullReferenceException.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetWeeklyQuota()
  {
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

public partial class ActScore
{
  /// <summary>
  /// Five independent counters, all 0 after the empty constructor.
  /// </summary>
  private int clashNum;

  private int estopScore;

  private int IllScore;

  private int FineScore;

  private int BestScore;

  /// <summary>
  /// AddScore sums ClashNum, but GetRuleType, IncreaseType and GetTypeScore never read it.
  /// </summary>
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
    // Precedence is Estop, Ill, Best, then Fine. Best is checked before Fine, so a slot with both
    // counts is reported as Best. All counts zero or negative give Common. ClashNum is not
    // consulted.
    if (this.EstopScore <= 0)
    {
      if (this.GetIllScore() <= 0)
      {
        if (this.GetBestScore() <= 0)
        {
          if (this.GetFineScore() <= 0)
          {
            return AbsRule.Common;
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
        return AbsRule.Ill;
      }
    }
    else
    {
      return AbsRule.Estop;
    }
  }

  /// <summary>
  /// Adds each of the five counts of other into this score, and a null other leaves it unchanged.
  /// For example, Ill 1 and Best 2 plus Best 3 and Fine 4 gives Ill 1, Best 5 and Fine 4, which
  /// GetRuleType reports as Ill. No overflow check is made.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void AddScore(ActScore other)
  {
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
    // Only the four rule types move a count. Common and any other value are ignored, and
    // ClashNum is never changed here.
    if (ruleType == AbsRule.Estop)
    {
      this.EstopScore = this.EstopScore + 1;
    }
    else if (ruleType == AbsRule.Ill)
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

  /// <summary>
  /// Reads back the count that IncreaseType raises for the same type. Calling
  /// IncreaseType(AbsRule.Fine) twice on a fresh score makes this return 2 for Fine. Common and any
  /// other value give 0.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public int GetTypeScore(AbsRule ruleType)
  {
    if (ruleType == AbsRule.Estop)
    {
      return this.EstopScore;
    }
    else if (ruleType == AbsRule.Ill)
    {
      return this.GetIllScore();
    }
    else if (ruleType == AbsRule.Fine)
    {
      return this.GetFineScore();
    }
    else
    {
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

  /// <summary>
  /// MemberwiseClone copies every field by value. The counters declared here are all ints, so the
  /// clone can change without touching this score. The as cast cannot yield null, because
  /// MemberwiseClone keeps the runtime type.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public ActScore Clone()
  {
    return this.MemberwiseClone() as ActScore;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public ActScore()
  {
  }
}
