/*
 * Holds the data that rule analysis for a lesson schedule passes around, using plain classes that
 * keep private fields behind get/set method pairs. RuleEntry, ActRecord and ActQuality each tie an
 * AbsRule to ActQuality entries. LessonPlan groups a lesson with two capacities, a
 * RuleAnalysisResult and a time matrix of ActRecord cells. FuzzyRule owns three lookup tables of
 * grade lessons, squad schedules and grade schedules. GradeSchedule and SquadSchedule both expose
 * schedule data through ILessonScheduleInfo, and a few of their getters derive their result rather
 * than return a field.
 */
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

/// <summary>
/// Pairs a named rule with an enabled flag and the quality list it produces; nothing here links
/// isEnabled to absRule, so callers must check the flag themselves.
/// </summary>
internal class RuleEntry
{

    private AbsRule absRule;
    private string name;
    private bool isEnabled;
    /// <summary>
    /// Stays null until SetQualities is called, and GetQualities returns this same list instance,
    /// so anything a caller adds is seen by every holder of the entry.
    /// </summary>
    private IList<ActQuality> qualities;
    /// <summary>
    /// 关联规则
    /// </summary>
    public AbsRule GetAbsRule()
    {
        return this.absRule;
    }
    /// <summary>
    /// 设置关联规则
    /// </summary>
    public void SetAbsRule(AbsRule rule)
    {
        this.absRule = rule;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }
    /// <summary>
    /// 获取活动质量队列
    /// </summary>
    public IList<ActQuality> GetQualities()
    {
        return this.qualities;
    }

    public void SetQualities(IList<ActQuality> value)
    {
        this.qualities = value;
    }

}
/// <summary>
/// Collects per-lesson planning state; no field is set by a constructor, so each getter returns
/// null or zero until its setter has run.
/// </summary>
internal class LessonPlan
{

    private EnVCLesson lesson;
    /// <summary>
    /// Lsnactcapacity and dblLsnactcapacity are stored independently; no code here keeps any
    /// relation between them.
    /// </summary>
    private int Lsnactcapacity;
    private int dblLsnactcapacity;
    private RuleAnalysisResult ruleAnalysisResult;
    /// <summary>
    /// Each cell of the matrix holds an ActRecord, so the ActRecord setters below are how a cell's
    /// state changes.
    /// </summary>
    private VcTimeMatrix<ActRecord> timeMatrix;
    /// <summary>
    /// 获取本地课程
    /// </summary>
    public EnVCLesson GetLesson()
    {
        return this.lesson;
    }
    /// <summary>
    /// 设置本地课程
    /// </summary>
    public void SetLesson(EnVCLesson value)
    {
        this.lesson = value;
    }
    public int GetActCapacity()
    {
        return this.Lsnactcapacity;
    }

    public void SetActCapacity(int capacity)
    {
        this.Lsnactcapacity = capacity;
    }

    public int GetDblActCapacity()
    {
        return this.dblLsnactcapacity;
    }
    public void SetDblActCapacity(int capacity)
    {
        this.dblLsnactcapacity = capacity;
    }

    public RuleAnalysisResult GetRuleAnalysisResult()
    {
        return this.ruleAnalysisResult;
    }

    public void SetRuleAnalysisResult(RuleAnalysisResult value)
    {
        this.ruleAnalysisResult = value;
    }

    public VcTimeMatrix<ActRecord> GetTimeMatrix()
    {
        return this.timeMatrix;
    }

    public void SetTimeMatrix(VcTimeMatrix<ActRecord> value)
    {
        this.timeMatrix = value;
    }
}
/// <summary>
/// Holds the state of one time-matrix cell: a score, the rule involved, all collected qualities
/// plus one selected quality, and a validity flag.
/// </summary>
internal class ActRecord
{

    private ActScore ascore;
    private AbsRule absRule;
    private IList<ActQuality> qualities;
    /// <summary>
    /// Kept apart from the qualities list; nothing here requires this value to be one of that
    /// list's elements.
    /// </summary>
    private ActQuality quality;
    private bool isValid;
    public ActScore GetScore()
    {
        return this.ascore;
    }

    public void SetScore(ActScore ascore1)
    {
        this.ascore = ascore1;
    }
    /// <summary>
    /// 获取关联规则
    /// </summary>
    public AbsRule GetAbsRule()
    {
        return this.absRule;
    }
    /// <summary>
    /// 设置关联规则
    /// </summary>
    public void SetAbsRule(AbsRule rule)
    {
        this.absRule = rule;
    }
    /// <summary>
    /// 获取活动质量队列
    /// </summary>
    public IList<ActQuality> GetQualities()
    {
        return this.qualities;
    }

    public void SetQualities(IList<ActQuality> value)
    {
        this.qualities = value;
    }

    public ActQuality GetQuality()
    {
        return this.quality;
    }

    public void SetQuality(ActQuality value)
    {
        this.quality = value;
    }

    public bool GetIsValid()
    {
        return this.isValid;
    }

    public void SetIsValid(bool value)
    {
        this.isValid = value;
    }
}
/// <summary>
/// Records one quality finding: the entity it concerns, the time it applies to, where the rule came
/// from, the rule itself and a free-text remark.
/// </summary>
internal class ActQuality
{

    private CalnoVia.MINEREX.Model.EntityIdf entity;
    private VcTime acttime;
    private RuleSourceKind ruleSourceKind;
    private AbsRule absRule;
    private string remark;
    /// <summary>
    /// 获取所属实体
    /// </summary>
    public EntityIdf GetEntity()
    {
        return this.entity;
    }

    public void SetEntity(EntityIdf entityIdf)
    {
        this.entity = entityIdf;
    }
    /// <summary>
    /// 获取时间
    /// </summary>
    public VcTime ActTime()
    {
        return this.acttime;
    }

    public void SetActTime(VcTime vcTime)
    {
        this.acttime = vcTime;
    }
    /// <summary>
    /// 获取规则来源
    /// </summary>
    public RuleSourceKind GetRuleSourceKind()
    {
        return this.ruleSourceKind;
    }

    public void SetRuleSourceKind(RuleSourceKind sourceKind)
    {
        this.ruleSourceKind = sourceKind;
    }
    /// <summary>
    /// 获取关联规则
    /// </summary>
    public AbsRule GetAbsRule()
    {
        return this.absRule;
    }

    public void SetAbsRule(AbsRule rule)
    {
        this.absRule = rule;
    }
    /// <summary>
    /// 获取备注
    /// </summary>
    public string GetRemark()
    {
        return this.remark;
    }

    public void SetRemark(string value)
    {
        this.remark = value;
    }

}
/// <summary>
/// Holds the lookup tables shared during analysis; the constructor fills each with an empty
/// container so callers can add entries at once.
/// </summary>
internal class FuzzyRule
{

    private IDictionary<long, IList<GradeLesson>> teachergradelessons;
    private IDictionary<long, SquadSchedule> squadSchedules;
    /// <summary>
    /// Keyed by a long and a string together, per its generic arguments, which gives one
    /// GradeSchedule for each key pair.
    /// </summary>
    private DoubleKeyDictionary<long, string, GradeSchedule> gradeSchedules;


    /// <summary>
    /// Calls the setters rather than assigning fields, so later SetX calls swap a whole table and
    /// anyone still holding the old one keeps a stale copy.
    /// </summary>
    public FuzzyRule()
    {
        this.SetTeacherGradeLessons(new Dictionary<long, IList<GradeLesson>>());
        this.SetSquadSchedules(new Dictionary<long, SquadSchedule>());
        this.SetGradeSchedules(new DoubleKeyDictionary<long, string, GradeSchedule>());
    }
    internal IDictionary<long, IList<GradeLesson>> GetTeacherGradeLessons()
    {
        return this.teachergradelessons;
    }

    internal void SetTeacherGradeLessons(IDictionary<long, IList<GradeLesson>> value)
    {
        this.teachergradelessons = value;
    }

    internal IDictionary<long, SquadSchedule> GetSquadSchedules()
    {
        return this.squadSchedules;
    }

    internal void SetSquadSchedules(IDictionary<long, SquadSchedule> value)
    {
        this.squadSchedules = value;
    }

    internal DoubleKeyDictionary<long, string, GradeSchedule> GetGradeSchedules()
    {
        return this.gradeSchedules;
    }

    internal void SetGradeSchedules(DoubleKeyDictionary<long, string, GradeSchedule> value)
    {
        this.gradeSchedules = value;
    }

}
/// <summary>
/// Grade-level ILessonScheduleInfo; several getters read fields whose setter names differ, so mind
/// the pairing below when changing either side.
/// </summary>
internal class GradeSchedule : ILessonScheduleInfo
{

    private IList<EnVCLesson> lessons;
    private int gradeIndex;
    private int minSquads;
    private int maxSquads;
    private int[] squadCounts;
    private bool hasLessons;
    private int priority;
    private LessonsNum[] lessonSlots;
    private LessonsNum[] lessonTotals;
    /// <summary>
    /// 构造
    /// </summary>
    public GradeSchedule()
    {
        this.SetLessons(new List<EnVCLesson>());
        // All three arrays are fixed at 30 elements, so any index a caller uses must fall in 0 to
        // 29 or indexing throws IndexOutOfRangeException.
        this.SetSquadCounts(new int[30]);
        this.SetLessonSlots(new LessonsNum[30]);
        this.SetLessonTotals(new LessonsNum[30]);
    }
    /// <summary>
    /// 获取学年的课程队列
    /// </summary>
    public IList<EnVCLesson> GetLessons()
    {
        return this.lessons;
    }

    public void SetLessons(IList<EnVCLesson> value)
    {
        this.lessons = value;
    }

    public int GetGradeIndex()
    {
        return this.gradeIndex;
    }

    public void SetGradeIndex(int value)
    {
        this.gradeIndex = value;
    }

    public int GetMinSquads()
    {
        return this.minSquads;
    }

    public void SetMinSquads(int value)
    {
        this.minSquads = value;
    }

    public int GetMaxSquads()
    {
        return this.maxSquads;
    }

    public void SetMaxSquads(int value)
    {
        this.maxSquads = value;
    }

    /// <summary>
    /// Returns the array stored by SetSquadCounts, the same instance, so writing into it changes
    /// this schedule.
    /// </summary>
    public int[] GetSlotIndices()
    {
        return this.squadCounts;
    }

    public void SetSquadCounts(int[] value)
    {
        this.squadCounts = value;
    }

    /// <summary>
    /// Reports the flag set by SetHasLessons.
    /// </summary>
    public bool CanSwapLessons()
    {
        return this.hasLessons;
    }

    public void SetHasLessons(bool value)
    {
        this.hasLessons = value;
    }

    /// <summary>
    /// Derived as the opposite of CanSwapLessons, so a grade with hasLessons false counts as locked
    /// and one with true does not.
    /// </summary>
    public bool IsLocked()
    {
        return !this.CanSwapLessons();
    }

    /// <summary>
    /// Returns the value stored by SetPriority.
    /// </summary>
    public int GetLessonCount()
    {
        return this.priority;
    }

    public void SetPriority(int value)
    {
        this.priority = value;
    }

    /// <summary>
    /// GetFixedLessons reads the lessonSlots array and GetPreferredLessons reads lessonTotals, each
    /// set through the matching setter.
    /// </summary>
    public LessonsNum[] GetFixedLessons()
    {
        return this.lessonSlots;
    }

    public void SetLessonSlots(LessonsNum[] value)
    {
        this.lessonSlots = value;
    }

    public LessonsNum[] GetPreferredLessons()
    {
        return this.lessonTotals;
    }

    public void SetLessonTotals(LessonsNum[] value)
    {
        this.lessonTotals = value;
    }

    /// <summary>
    /// A grade reports a fixed limit of 1 whatever its lessons hold.
    /// </summary>
    public int GetMaxDailyLessons()
    {
        return 1;
    }
}
/// <summary>
/// Class-level ILessonScheduleInfo built around one EnVCLesson, whose SquadCount drives the daily
/// limit.
/// </summary>
internal class SquadSchedule : ILessonScheduleInfo
{

    private EnVCLesson lesson;
    private int classIndex;
    private int[] squadCounts;
    private bool hasLessons;
    private bool isFixed;
    private bool isLocked;
    private int priority;
    private LessonsNum[] lessonSlots;
    private LessonsNum[] lessonTotals;
    /// <summary>
    /// Only the 30-element squadCounts array is made here; lessonSlots and lessonTotals stay null
    /// until their setters run.
    /// </summary>
    public SquadSchedule()
    {
        this.SetSquadCounts(new int[30]);
    }
    /// <summary>
    /// 获取课程对象
    /// </summary>
    public EnVCLesson GetLesson()
    {
        return this.lesson;
    }
    /// <summary>
    /// 设置课程对象
    /// </summary>
    public void SetLesson(EnVCLesson value)
    {
        this.lesson = value;
    }

    public int GetClassIndex()
    {
        return this.classIndex;
    }

    public void SetClassIndex(int value)
    {
        this.classIndex = value;
    }

    public int[] GetSlotIndices()
    {
        return this.squadCounts;
    }

    public void SetSquadCounts(int[] value)
    {
        this.squadCounts = value;
    }

    public bool CanSwapLessons()
    {
        return this.hasLessons;
    }

    public void SetHasLessons(bool value)
    {
        this.hasLessons = value;
    }

    /// <summary>
    /// The interface's IsLocked answers from isFixed (SetIsFixed), while the separate GetIsLocked
    /// reads isLocked; they are two independent flags.
    /// </summary>
    public bool IsLocked()
    {
        return this.isFixed;
    }

    public void SetIsFixed(bool value)
    {
        this.isFixed = value;
    }

    public bool GetIsLocked()
    {
        return this.isLocked;
    }

    public void SetIsLocked(bool value)
    {
        this.isLocked = value;
    }

    public int GetLessonCount()
    {
        return this.priority;
    }

    public void SetPriority(int value)
    {
        this.priority = value;
    }

    public LessonsNum[] GetFixedLessons()
    {
        return this.lessonSlots;
    }

    public void SetLessonSlots(LessonsNum[] value)
    {
        this.lessonSlots = value;
    }

    public LessonsNum[] GetPreferredLessons()
    {
        return this.lessonTotals;
    }

    public void SetLessonTotals(LessonsNum[] value)
    {
        this.lessonTotals = value;
    }

    /// <summary>
    /// Caps the lesson's SquadCount at 3: SquadCount 2 gives 2, SquadCount 5 gives 3. A zero or
    /// negative count is returned as is. If SetLesson was never called, GetLesson returns null and
    /// this throws NullReferenceException.
    /// </summary>
    public int GetMaxDailyLessons()
    {
        if (this.GetLesson().SquadCount <= 3)
        {
            return this.GetLesson().SquadCount;
        }
        return 3;
    }
}
