/*
 * Carries the inputs and state of one scheduling run: a first-run flag, weighted matrix builders,
 * the acts to place, those that may and may not be cleared, and the operation log, last and
 * current operation and lessons. Every property just reads or writes its field, with no checks and
 * no copying, so the collections are shared with whoever set them. LessonsNum is the per-day
 * counter filled and compared by ScheduleTimeMatrixBuilder2, and its fields default to zero, so a
 * fresh array of them starts empty.
 */
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX.Model;

/// <summary> 
/// 排课参数，包括要排的课、可清除的课、不可清除的课等
/// </summary>
class SchedultContentPara
{
    private bool notFirstSchedule;
    /// <summary>
    /// Each entry pairs a matrix builder, such as ScheduleTimeMatrixBuilder2, with a float weight,
    /// and is exposed as CostWeights.
    /// </summary>
    private IList<KeyValue<IMatrixBuilder,float>> ruleLimitSetting;
    private IList<EnVCLessonActEgn> canClearActs;
    /// <summary>
    /// The id sets are set separately from CanClearActs, so keeping the act list and the id sets
    /// consistent is up to the caller.
    /// </summary>
    private ISet20<long> canClearActIds;
    private ISet20<long> canNotClearActIds;
    private IList<ScheduleOperationLog> scheduleHistory;
    private ScheduleOperationLog lastOperation;
    private ScheduleOperationLog currentOperation;
    private IList<EnVCLessonActEgn> needScheduleActs;
    private List<EnVCLesson> lessons;

    public bool NotFirstSchedule
    {
        get { return this.notFirstSchedule; }
        set { this.notFirstSchedule = value; }
    }

    public IList<KeyValue<IMatrixBuilder,float>> CostWeights
    {
        get { return ruleLimitSetting; }
        set { ruleLimitSetting = value; }
    }

    public IList<EnVCLessonActEgn> CanClearActs
    {
        get { return canClearActs; }
        set { canClearActs = value; }
    }

    public ISet20<long> CanClearActIds
    {
        get { return canClearActIds; }
        set { canClearActIds = value; }
    }

    public ISet20<long> CanNotClearActIds
    {
        get { return canNotClearActIds; }
        set { canNotClearActIds = value; }
    }

    public IList<ScheduleOperationLog> ScheduleHistory
    {
        get { return scheduleHistory; }
        set { scheduleHistory = value; }
    }

    public ScheduleOperationLog LastOperation
    {
        get { return lastOperation; }
        set { lastOperation = value; }
    }

    public ScheduleOperationLog CurrentOperation
    {
        get { return currentOperation; }
        set { currentOperation = value; }
    }

    public IList<EnVCLessonActEgn> NeedScheduleActs
    {
        get { return needScheduleActs; }
        set { needScheduleActs = value; }
    }

    public List<EnVCLesson> Lessons
    {
        get { return lessons; }
        set { lessons = value; }
    }
}

/// <summary> 用于检查跨年级组合选修课的结构.
/// </summary>
struct LessonsNum
{
    /// <summary> 总课时. 单课时得1分, 双课时得2分.
    /// </summary>
    public int AllActTimes;
    /// <summary> 单课时数
    /// </summary>
    public int SglActNum;
    /// <summary> 双课时数
    /// </summary>
    public int DblActNum;

    public override string ToString()
    {
        // Prints total, single and double with a trailing dash, so 2 singles and 1 double give
        // "4-2-1-".
        return AllActTimes.ToString() + "-" + SglActNum + "-" + DblActNum + "-";
    }
}
