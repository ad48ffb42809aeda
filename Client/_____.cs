/*
 * Lays out a schedule's lesson activities on time grids and checks each teacher's timetable for
 * warnings. ScheduleTimeMatrixBuilder reads activities from the ScheduleMngImplV4 edit schedule
 * and can override their times with the target values of a pending DtOperation. It then fills a
 * VcTimeMatrix for one squad, teacher or classroom. ScheduleConflictChecker groups in-schedule
 * activities by teacher once, at construction, and later scans those groups for long back-to-back
 * runs and for grade lessons whose squads do not line up. The groups are a snapshot, so schedule
 * edits made after construction are not seen by the checker.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

/// <summary>
/// Plain record pairing an operation with its kind and a matched flag; nothing in this file reads
/// or sets it.
/// </summary>
class DtOperationLog
{
    public DtOperationKind operationKind { get; set; }
    public DtOperation operation { get; set; }
    public bool IsMatched { get; set; }
}

/// <summary>
/// Plain record of one scheduling run: its type, question counters, begin and end times, and result
/// counts.
/// </summary>
class ScheduleOperationLog
{
    public int CanClearCount { get; set; }

    public ScheduleType ScheduleType { get; set; }
    public int CurrentQuestionNum { get; set; }
    public int LastQuestionNum { get; set; }

    public DateTime BeginTime { get; set; }
    public DateTime EndTime { get; set; }

    public int ScheduleNum { get; set; }
    public int PerfectNum { get; set; }
    public int StirNum { get; set; }

    /// <summary>
    /// Any ScheduleType other than the two tested here falls through to the last label.
    /// </summary>
    public string GetScheduleTypeStr()
    {
        if (ScheduleType == ScheduleType.优化)
            return "批量";
        if (ScheduleType == ScheduleType.排课并优化)
            return "排优";
        return "排课";
    }
    /// <summary>
    /// MemberwiseClone gives a shallow copy, so the copy's properties can be changed without
    /// touching the source log.
    /// </summary>
    public ScheduleOperationLog Clone()
    {
        return this.MemberwiseClone() as ScheduleOperationLog;
    }
}

class ScheduleTimeMatrixBuilder
{
    ScheduleMngImplV4 process;
    IDictionary<long, DtOperationItem> operationDict;

    public ScheduleTimeMatrixBuilder(ScheduleMngImplV4 process)
    {
        this.process = process;
    }
    /// <summary>
    /// The override map is created only when the operation has details. Otherwise operationDict
    /// stays null and GetLessonActAdjusted returns stored activities unchanged.
    /// </summary>
    public ScheduleTimeMatrixBuilder(ScheduleMngImplV4 process, DtOperation operation)
        :this(process)
    {
        if(operation!= null && operation.Details.Count > 0)
        {
            this.operationDict = operation.Details.ToSortedDictionary(r => r.Act.AutoId);
        }
    }

    internal ScheduleMngImplV4 GetScheduleMngImpl()
    {
        return process;
    }

    internal IDictionary<long, DtOperationItem> GetOperationItems()
    {
        return operationDict;
    }

    /// <summary>
    /// Returns the activity's effective placement, and a TimeValue of 0 means "not placed" to every
    /// caller. An activity outside the schedule gets 0 written onto the stored object itself. An
    /// activity that has an operation item is cloned first, so the override's To value never
    /// changes the stored schedule.
    /// </summary>
    public EnVCLessonActEgn GetLessonActAdjusted(long actId)
    {
        var result = process.AtEditSchedule.GetAllLessonActDict()[actId];
        if (!result.IsInSchedule)
        {
            result.TimeValue = 0;
        }

        if (operationDict != null && operationDict.ContainsKey(actId))
        {
            result = result.Clone();
            result.TimeValue = operationDict[actId].To.Value;
        }

        return result;
    }

    /// <summary>
    /// Returns null when the entity has no entry in the entity-lesson map, and an empty matrix for
    /// any other entity kind. Squads write every placed activity, so a later one overwrites an
    /// earlier one in the same slot. Teachers and classrooms go through SetLessonMatrix, where the
    /// first activity to claim a slot keeps it.
    /// </summary>
    internal VcTimeMatrix<EnVCLessonAct> BuildTimeMatrix(IRootEntity entity)
    {
        VcTimeMatrix<EnVCLessonAct> matrix = new VcTimeMatrix<EnVCLessonAct>(process.Solution);

        EntityIdf idf = new EntityIdf((ISlnEntity)entity);
        if (entity is EnVCSquad)
        {
            if (!process.LessonData.GetEntityLessonsDict().ContainsKey(idf))
                return null;
            var squadSchedule = process.AtEditSchedule.SquadSchedule()[entity.AutoId];
            foreach (var act in squadSchedule.ActList)
            {
                var nowAct = GetLessonActAdjusted(act.AutoId);
                if (nowAct.TimeValue == 0)
                    continue;
                matrix[nowAct.Time] = nowAct;
                //如果原活动是双节
                if (nowAct.IsDblAct)
                    matrix[nowAct.Time.GetNext()] = nowAct;
            }
        }
        else if (entity is EnVCTeacher)
        {
            if (!process.LessonData.GetEntityLessonsDict().ContainsKey(idf))
                return null;

            foreach (var lessonId in process.LessonData.GetEntityLessonsDict()[idf])
            {
                var lessonManager = process.LessonData.LessonsDict()[lessonId];
                SetLessonMatrix(lessonManager, matrix);
            }
        }
        else if (entity is EnVCClassroom)
        {
            if (!process.LessonData.GetEntityLessonsDict().ContainsKey(idf))
                return null;
            foreach (var lessonId in process.LessonData.GetEntityLessonsDict()[idf])
            {
                var lessonManager = process.LessonData.LessonsDict()[lessonId];
                SetLessonMatrix(lessonManager, matrix);
            }
        }
        return matrix;
    }

    /// <summary>
    /// Places activities first-come: an activity is skipped when its slot is already taken. A
    /// double activity is also skipped when the slot after it is taken. For example, a double at
    /// slot T with T.GetNext() occupied is left out entirely rather than placed as half.
    /// </summary>
    void SetLessonMatrix(LessonManager lessonManager, VcTimeMatrix<EnVCLessonAct> matrix)
    {
        foreach (var act in lessonManager.GetLessonActs())
        {
            var nowAct = GetLessonActAdjusted(act.AutoId);
            if (nowAct.TimeValue == 0)
                continue;
            if (matrix[nowAct.Time] != null)
                continue;
            //如果原活动是双节，那么它的后置时间不能被占用，否则无法放这个活动
            if (nowAct.IsDblAct && matrix[nowAct.Time.GetNext()] != null)
                continue;
            matrix[nowAct.Time] = nowAct;
            //如果原活动是双节
            if (nowAct.IsDblAct)
                matrix[nowAct.Time.GetNext()] = nowAct;
        }
    }
}

class ScheduleConflictChecker
{
    ScheduleMngImplV4 process;
    IDictionary<long, TeacherGroup> teacherGroups;

    public ScheduleConflictChecker(ScheduleMngImplV4 process)
    {
        this.process = process;
        InitOutDict();
    }

    internal ScheduleMngImplV4 GetScheduleMngImpl()
    {
        return process;
    }

    /// <summary>
    /// Orders activities by TimeValue and then re-sorts each teacher's list. Each group must end up
    /// in time order because CollectFailedAndWarnItems detects back-to-back runs by comparing
    /// neighbours.
    /// </summary>
    void InitOutDict()
    {
        teacherGroups = new SortedDictionary<long, TeacherGroup>();
        var alActs = process.AtEditSchedule.GetAllLessonActDict().Values;
        var orderedALlActs = alActs.OrderBy(act => act.TimeValue);
        foreach (var act in orderedALlActs)
        {
            if (act.IsInSchedule)
            {
                // A Standard lesson counts only for Teacher1Id, and only when that id is
                // positive; combined lessons count for every teacher they list.
                if (act.Lesson.CombinedKind == LessonCombinedKind.Standard)
                {
                    if (act.Lesson.Teacher1Id > 0)
                        TryAddAct(act, act.Lesson.Teacher1Id);
                }
                else
                {
                    foreach (var tchId in act.Lesson.EachTeacherId())
                    {
                        TryAddAct(act, tchId);
                    }
                }
            }
        }

        foreach (var item in teacherGroups.Values)
        {
            item.SetLessons(item.GetLessons().OrderBy(r => r.TimeValue).ToList());
        }
    }

    /// <summary>
    /// Creates a teacher's group the first time that teacher id is seen, then appends the activity.
    /// </summary>
    void TryAddAct(EnVCLessonActEgn act, long tchId)
    {
        TeacherGroup list;
        if (!teacherGroups.TryGetValue(tchId, out list))
        {
            list = new TeacherGroup(tchId);
            teacherGroups.Add(list.GetTeacherId(), list);
        }
        list.GetLessons().Add(act);
    }

    /// <summary>
    /// Public entry point that uses a run threshold of 3 and stops at the first finding per
    /// teacher. Each reported Act is a clone, so callers cannot change the activities held in
    /// teacherGroups.
    /// </summary>
    public IList<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> GetFailedAndWarnItems() 
    {
        List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> result = new List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem>();
        foreach (var item in CollectFailedAndWarnItems(3, true))
        {
            item.Act = item.Act.Clone();
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// Splits each teacher's time-ordered activities into runs. A run continues only when an
    /// activity starts exactly in the slot after the previous one ends, which is two slots on for a
    /// double. For example, a single at T, a double at T+1 and a single at T+3 form one run of size
    /// 4. With a threshold of 3, that run gets Level 4-3+1 = 2.
    /// </summary>
    internal IList<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> CollectFailedAndWarnItems(int perDayCountThreadhold, bool breakWhenFind)
    {
        List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> result = new List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem>();
        foreach (var dic in teacherGroups.Values)
        {
            List<EnVCLessonActEgn> lastActList = new List<EnVCLessonActEgn>();
            bool stopped = false;
            foreach (var enAct in dic.GetLessons())
            {
                if (lastActList.Count == 0)
                {
                    lastActList.Add(enAct);
                    continue;
                }
                var lastLessonAct = lastActList[lastActList.Count - 1];
                var lastTime = (lastLessonAct.IsDblAct ? lastLessonAct.Time.GetNext() : lastLessonAct.Time).GetNext();
                if (lastTime == enAct.Time)
                {
                    lastActList.Add(enAct);
                    continue;
                }

                // A run is judged only when it breaks. If something was found and breakWhenFind is
                // set, the rest of this teacher's activities are skipped.
                if (CountStuckInQueue(dic.GetTeacherId(), lastActList, perDayCountThreadhold, breakWhenFind, result))
                {
                    if (breakWhenFind)
                    {
                        stopped = true;
                        break;
                    }
                }
                lastActList.Clear();
                lastActList.Add(enAct);
            }
            // Judges the last run, which no later activity closed, unless this teacher's scan
            // already stopped.
            if (!stopped && lastActList.Count > 0)
                CountStuckInQueue(dic.GetTeacherId(), lastActList, perDayCountThreadhold, breakWhenFind, result);
        }

        #region 处理年级联排
        // Grade-lesson checks run for every teacher whatever breakWhenFind says, and they add to
        // the same result list.
        foreach (var dit in teacherGroups.Values)
        {
            if (process.FuzzyRule.GetTeacherGradelessons().ContainsKey(dit.GetTeacherId()))
            {
                foreach (var gl in process.FuzzyRule.GetTeacherGradelessons()[dit.GetTeacherId()])
                {
                    CheckGradeLessonSquads(dit.GetLessons(), gl, result);
                }
            }
        }
        #endregion

        return result;
    }


    /// <summary>
    /// Returns true when the run's size, counting doubles as 2, reaches the threshold and at least
    /// one warning item was added. When breakWhenFind is set, only the run's first activity is
    /// reported.
    /// </summary>
    bool CountStuckInQueue(long tchId, List<EnVCLessonActEgn> lastActList, int perDayCountThreadhold, bool breakWhenFind, List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> result)
    {
        bool isLucky = false;
        var count = lastActList.Sum(GetLessonSize);
        if (count >= perDayCountThreadhold)
        {
            //统计老师
            var teacher = process.dataProviderBaseData.TryGetTeacher(tchId);
            foreach (var act in lastActList)
            {
                result.Add(new CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem()
                {
                    Act = act,
                    Entity = new EntityIdf(teacher),
                    Cause = FailedAndWarnCause.Warn4TchTire,
                    Level = count - perDayCountThreadhold + 1,
                });
                if (breakWhenFind)
                    return true;
                isLucky = true;
            }
        }
        return isLucky;
    }

    static int GetLessonSize(EnVCLessonActEgn act)
    {
        return act.IsDblAct ? 2 : 1;
    }

    /// <summary>
    /// Walks the acts in their given order and keeps only those of this grade lesson, grouping them
    /// into rounds. A round starts with a fresh copy of gl's squads and the double flag of its
    /// first act. Each later act must have the same double flag and a squad still in the set, and a
    /// matching act removes its squad. Otherwise it counts as a mismatch with Level equal to the
    /// squads left. When the set empties, the next matching act starts a new round. result may be
    /// null when only the count is wanted.
    /// </summary>
    internal static int CheckGradeLessonSquads(IEnumerable<EnVCLessonActEgn> acts, GradeLesson gl, List<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> result)
    {
        int sumCount = 0;

        HashSet20<long> squadSetOfLesson = null;
        bool? currDblAct = null;
        foreach (var act in acts)
        {
            if (act.Lesson.GradeLessonId != gl.GetGradeLessonId())
                continue;

            if (currDblAct == null)
            {
                squadSetOfLesson = new HashSet20<long>(gl.GetSquads());
                currDblAct = act.IsDblAct;
            }

            // Example: with squads {A,B} and singles A, A, B, the first A leaves {B}. The second A
            // is a mismatch with Level 1. B then empties the set and ends the round.
            if (currDblAct != act.IsDblAct || !squadSetOfLesson.Contains(act.Lesson.Squad1Id))
            {
                sumCount++;
                if (result != null)
                    result.Add(new CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem
                    {
                        Act = act,
                        Cause = FailedAndWarnCause.Warn4MarchFail,
                        //统计计算错误数，SquadSet里的集合里的数量就是出错的老师数
                        Level = squadSetOfLesson.Count
                    });
            }
            else
                squadSetOfLesson.Remove(act.Lesson.Squad1Id);

            if (squadSetOfLesson.Count == 0)
                currDblAct = null;
        }
        return sumCount;
    }

    /// <summary>
    /// Holds one teacher's id and activity list. SetLessons replaces the whole list rather than
    /// copying into it.
    /// </summary>
    class TeacherGroup
    {
        long teacherId;
        IList<EnVCLessonActEgn> lessons;

        public TeacherGroup(long tchId)
        {
            this.teacherId = tchId;
            SetLessons(new List<EnVCLessonActEgn>());
        }

        public long GetTeacherId()
        {
            return teacherId;
        }

        public IList<EnVCLessonActEgn> GetLessons()
        {
            return lessons;
        }

        public void SetLessons(IList<EnVCLessonActEgn> lessons)
        {
            this.lessons = lessons;
        }
    }
}

/// <summary>
/// Starts with three empty maps. The getters hand out the live maps, so changes made by callers are
/// shared, and the setters swap in whole new maps.
/// </summary>
class TeacherLookupCache
{
    /// <summary>
    /// 教师、年级关联数据
    /// </summary>
    IDictionary<long, IList<GradeLesson>> teachergradelessons;
    IDictionary<long, LockableLessonPlan> lessonSetsByKey;
    DoubleKeyDictionary<long, string, LessonActPlan> twoKeyLookup;
    
    public TeacherLookupCache()
    {
        SetTeacherGradelessons(new Dictionary<long, IList<GradeLesson>>());
        SetLessonSetsByKey(new Dictionary<long, LockableLessonPlan>());
        SetTwoKeyLookup(new DoubleKeyDictionary<long, string, LessonActPlan>());
    }

    internal IDictionary<long, IList<GradeLesson>> GetTeacherGradelessons()
    {
        return teachergradelessons;
    }

    internal void SetTeacherGradelessons(IDictionary<long, IList<GradeLesson>> teachergradelessons)
    {
        this.teachergradelessons = teachergradelessons;
    }

    internal IDictionary<long, LockableLessonPlan> GetLessonSetsByKey()
    {
        return this.lessonSetsByKey;
    }

    internal void SetLessonSetsByKey(IDictionary<long, LockableLessonPlan> lessonSetsByKey)
    {
        this.lessonSetsByKey = lessonSetsByKey;
    }

    internal DoubleKeyDictionary<long, string, LessonActPlan> GetTwoKeyLookup()
    {
        return this.twoKeyLookup;
    }

    internal void SetTwoKeyLookup(DoubleKeyDictionary<long, string, LessonActPlan> twoKeyLookup)
    {
        this.twoKeyLookup = twoKeyLookup;
    }
}
