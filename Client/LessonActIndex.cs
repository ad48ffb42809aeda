/*
 * Indexes a schedule's lesson acts by id, by time, by class, by teacher, by shared classroom and
 * by subject, and also holds the class schedules. Its dictionaries are swapped in whole through
 * the internal setters, and the getters hand back those same instances, so callers share and can
 * change them. GetTeacherActs builds a teacher's per-day act sets as they would look after a
 * pending operation, without changing TeacherDayActs. ValidateSquads checks every class schedule
 * against a solution.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using Newtonsoft.Json;

/// <summary>
/// 方案数据集
/// </summary>
public class LessonActIndex
{
    /// <summary>
    /// 课时字典
    /// </summary>
    IDictionary<long, EnVCLessonActEgn> dictLessonAct = new Dictionary<long, EnVCLessonActEgn>();
    /// <summary>
    /// 班级上课安排方案
    /// </summary>
    IDictionary<long, ADtSquadSchedule> dictSqladsSchedule = new Dictionary<long, ADtSquadSchedule>();
    /// <summary>
    /// 时间上课安排方案
    /// </summary>
    IDictionary<int, IDictionary<long, EnVCLessonActEgn>> dictTimeAct = new Dictionary<int, IDictionary<long, EnVCLessonActEgn>>();

    /// <summary>
    /// 教师课时字典
    /// </summary>
    public Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>> TeacherDayActs { get; set; } = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
    /// <summary>
    /// 教师课时字典
    /// </summary>
    public Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>> TeacherTimeActs { get; set; } = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
    /// <summary>
    /// 共享教室课时字典
    /// </summary>
    public Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>> ShareClassroomActs { get; set; } = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
    /// <summary>
    /// 科目课时字典
    /// </summary>
    public Dictionary<long, HashSet20<EnVCLessonAct>> SubjectActs { get; set; } = new Dictionary<long, HashSet20<EnVCLessonAct>>();
    /// <summary>
    /// 一个课时的教师集合
    /// </summary>
    public Dictionary<int, HashSet20<long>> ActTeachers { get; set; } = new Dictionary<int, HashSet20<long>>();

    /// <summary>
    /// 班级时间课时字典
    /// </summary>
    public Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>> SquadTimeActs { get; set; } = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();

    /// <summary>
    /// 获得老师课时字典
    /// </summary>
    /// <param name="teachetId"></param>
    /// <param name="operation">操作</param>
    /// <returns></returns>
    public Dictionary<int, HashSet20<EnVCLessonAct>> GetTeacherActs(long teachetId, DtOperation operation)
    {
        //没有课时
        if (!TeacherDayActs.ContainsKey(teachetId))
            return null;
        // The JSON round trip builds a new dictionary and new sets from TeacherDayActs, so the
        // adds and removals below leave the stored index untouched. It returns null when the
        // teacher has no entry, and a null operation throws on the next line.
        Dictionary<int, HashSet20<EnVCLessonAct>> dictRet = JsonConvert.DeserializeObject<Dictionary<int, HashSet20<EnVCLessonAct>>>(JsonConvert.SerializeObject(TeacherDayActs[teachetId]));
        // Details run in order, and within one item its destination comes before its source. If
        // both map to the same key, the act is first added and then removed again.
        foreach (DtOperationItem item in operation.Details)
        {
            // Details whose act does not list this teacher are skipped.
            if (item.Act.Lesson.ExTeacherIdList.Contains(teachetId))
            {
                // A Value of 0 means there is no destination, so nothing is added.
                if (item.To.Value != 0)
                {
                    // Maps a slot to a bucket key. A ValueNoDay above 40 gives 300+Day, 21 to 40
                    // gives 200+Day, and below 20 gives 100+Day. For example, ValueNoDay 25 with
                    // Day 3 gives key 203. A ValueNoDay of exactly 20 matches no branch and is
                    // used as the key unchanged.
                    int day = item.To.ValueNoDay;
                    if (day > 40)
                        day = 300 + item.To.Day;
                    else if (day > 20)
                        day = 200 + item.To.Day;
                    else if (day < 20)
                        day = 100 + item.To.Day;
                    // A missing bucket is created empty before the act is added.
                    if (!dictRet.ContainsKey(day))
                        dictRet[day] = new HashSet20<EnVCLessonAct>();
                    // Matching is by AutoId, so an act already in the bucket is not added twice.
                    // The operation's own act instance is inserted, not a JSON copy.
                    if (!TelriRio2.Any<EnVCLessonAct>(dictRet[day], ii => ii.AutoId == item.Act.AutoId))
                        ((BaseSet20<EnVCLessonAct>)dictRet[day]).Add(item.Act);
                }
                // A Value of 0 means there is no source, so nothing is removed.
                if (item.From.Value != 0)
                {
                    // The source slot maps to a bucket key the same way as the destination above.
                    int day = item.From.ValueNoDay;
                    if (day > 40)
                        day = 300 + item.From.Day;
                    else if (day > 20)
                        day = 200 + item.From.Day;
                    else if (day < 20)
                        day = 100 + item.From.Day;
                    // An empty bucket can be created here even when there is nothing to remove.
                    if (!dictRet.ContainsKey(day))
                        dictRet[day] = new HashSet20<EnVCLessonAct>();
                    if (TelriRio2.Any<EnVCLessonAct>(dictRet[day], ii => ii.AutoId == item.Act.AutoId))
                    {
                        // The matches are copied into a list first, so the set is not changed
                        // while Where is still enumerating it.
                        List<EnVCLessonAct> list = TelriRio2.ToList<EnVCLessonAct>(TelriRio2.Where<EnVCLessonAct>(dictRet[day], ii => ii.AutoId == item.Act.AutoId));
                        // Removes every entry with that AutoId, including JSON copies that are
                        // different instances from item.Act.
                        foreach (EnVCLessonAct ii in list)
                            ((BaseSet20<EnVCLessonAct>)dictRet[day]).Remove(ii);
                    }
                }
            }
        }
        return dictRet;
    }
    /// <summary>
    /// 获得班级排课方案
    /// </summary>
    /// <returns></returns>
    public IDictionary<long, ADtSquadSchedule> GetSqladsSchedule()
    {
        // Returns the same dictionary as SquadSchedule().
        return dictSqladsSchedule;
    }

    /// <summary>
    /// 获得全部课时字典
    /// </summary>
    /// <returns></returns>
    public IDictionary<long, EnVCLessonActEgn> GetAllLessonActDict()
    {
        return dictLessonAct;
    }

    /// <summary>
    /// 设置全部课时字典
    /// </summary>
    /// <param name="dict"></param>
    internal void SetAllLessonActDict(IDictionary<long, EnVCLessonActEgn> dict)
    {
        // Replaces the dictionary reference. Earlier callers keep the old instance.
        dictLessonAct = dict;
    }

    /// <summary>
    /// 获得班级排课方案
    /// </summary>
    /// <returns></returns>
    public IDictionary<long, ADtSquadSchedule> SquadSchedule()
    {
        return dictSqladsSchedule;
    }

    /// <summary>
    /// 设置班级排课方案
    /// </summary>
    /// <param name="dict"></param>
    internal void SetSquadSchedules(IDictionary<long, ADtSquadSchedule> dict)
    {
        dictSqladsSchedule = dict;
    }

    /// <summary>
    /// 获得时间课时字典
    /// </summary>
    /// <returns></returns>
    internal IDictionary<int, IDictionary<long, EnVCLessonActEgn>> TimeActDict()
    {
        return dictTimeAct;
    }

    /// <summary>
    /// 设置时间课时字典
    /// </summary>
    /// <param name="dict"></param>
    internal void SetTimeActDict(IDictionary<int, IDictionary<long, EnVCLessonActEgn>> dict)
    {
        dictTimeAct = dict;
    }

    /// <summary>
    /// 校验全部班级排课方案
    /// </summary>
    /// <param name="solution"></param>
    /// <returns></returns>
    internal KeyText<bool> ValidateSquads(VcSolution solution)
    {
        // Stops at the first class whose check fails and returns that result unchanged.
        foreach (ADtSquadSchedule schedule in SquadSchedule().Values)
        {
            KeyText<bool> result = schedule.SchActEqualJustSolution(solution);
            if (!result.Key)
                return result;
        }
        // Also reached when there are no class schedules.
        return new KeyText<bool>(true);
    }
}
