/*
 * Compares the lesson owned by one LessonManager with another manager's lesson to find a shared
 * classroom, a shared teacher, or a teacher or subject mutual-exclusion rule that both lessons
 * together break. Each check returns the clashing key or a resource text for a broken rule, and
 * null when there is no clash. When both lessons are Standard and DoHelper.IsSchdule is false, a
 * lesson whose CurrentAct points to a custom act (CustomId > 0) is checked with that act's
 * classroom, teachers or subject instead of the stored lists. For Standard pairs, a shared key is
 * not a clash when both lessons run on alternate weeks of different parity. The key lists are
 * filled by callers through the setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ScheduleMng;
using TorsaRen;

/// <summary>
/// 课程冲突检查
/// </summary>
class LessonChecker
{
    /// <summary>
    /// 创建对象，需要指定算法器
    /// </summary>
    /// <param name="manager">所属的算法器</param>
    public LessonChecker(LessonManager manager)
    {
        // Keeps the back reference so the checks can read this lesson's kind, week pattern and
        // current act.
        SetLessonMng(manager);
        // The key lists start empty, so the checks can read Count before any caller has set keys.
        SetClassrooms(new List<string>());
        SetSquads(new List<string>());
        SetTeachers(new List<string>());
    }

    /// <summary>
    /// 读取算法器的实例对象
    /// </summary>
    private LessonManager GetLessonMng() { return lessonmanager; }
    /// <summary>
    /// 设置算法器的实例
    /// </summary>
    /// <param name="manager">所属的算法器</param>
    private void SetLessonMng(LessonManager manager) { lessonmanager = manager; }
    /// <summary>
    /// 读取课程关联的班级键值列表
    /// </summary>
    public IList<string> GetClassrooms() { return classrooms; }
    /// <summary>
    /// 设置课程关联的班级键值列表
    /// </summary>
    /// <param name="keys">键值列表</param>
    public void SetClassrooms(IList<string> keys) { classrooms = keys; }
    /// <summary>
    /// 读取课程关联的行政班键值列表
    /// </summary>
    public IList<string> GetSquads() { return squads; }
    /// <summary>
    /// 设置课程关联的行政班键值列表
    /// </summary>
    /// <param name="keys">键值列表</param>
    public void SetSquads(IList<string> keys) { squads = keys; }
    /// <summary>
    /// 读取课程关联的教师键值列表
    /// </summary>
    public IList<string> GetTeachers() { return teachers; }
    /// <summary>
    /// 设置课程关联的教师键值列表
    /// </summary>
    /// <param name="keys">键值列表</param>
    public void SetTeachers(IList<string> keys) { teachers = keys; }

    /// <summary>
    /// 查找班级冲突
    /// </summary>
    /// <param name="other">对比的课程</param>
    /// <returns>冲突的班级键值，没有冲突时为 null</returns>
    public string CheckClassRoom(LessonManager other)
    {
        // A strict first-key match with week patterns applies only when both lessons are
        // Standard. Otherwise any shared classroom key is a clash and week
        // patterns are not checked.
        if (GetLessonMng().Lesson.CombinedKind == LessonCombinedKind.Standard && other.Lesson.CombinedKind == LessonCombinedKind.Standard)
        {
            var currentKeys = GetClassrooms();
            var otherKeys = other.GetChecker().GetClassrooms();
            // Keys are swapped for custom-act data only when DoHelper.IsSchdule is false. The
            // other manager's DataPower is used as the source for both lessons.
            if (!DoHelper.IsSchdule)
            {
                var list = TelriRio2.ToList(other.DataPower.dataProviderLesson.Data.CustomActs);
                var data = other.DataPower.dataProviderBaseData.ListClassroom();

                // A CustomId of 0 or less means no custom act. If no act in the list has a
                // matching AutoId, the stored keys are kept.
                if (lessonmanager.CurrentAct != null && lessonmanager.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == this.lessonmanager.CurrentAct.CustomId);
                    // Rebuilds the key list from the classroom whose AutoId equals the act's
                    // Classroom1Id. If no classroom matches, the list is empty and the count test
                    // below reports no clash.
                    if (custom != null)
                        currentKeys = TelriRio2.ToList(TelriRio2.Select(TelriRio2.Where(data, item => custom.Classroom1Id == item.AutoId), item => other.DataPower.GetEntityKey(item)));
                }
                if (other.CurrentAct != null && other.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == other.CurrentAct.CustomId);
                    if (custom != null)
                        otherKeys = TelriRio2.ToList(TelriRio2.Select(TelriRio2.Where(data, item => custom.Classroom1Id == item.AutoId), item => other.DataPower.GetEntityKey(item)));
                }
            }

            // An empty list on either side means there is nothing to clash with.
            if (currentKeys.Count == 0 || otherKeys.Count == 0)
                return null;
            // Only the first key of each side is compared. For example, current ["A","B"] and
            // other ["B"] give null, even though "B" is shared.
            if (currentKeys[0] != otherKeys[0])
                return null;
            var timeOddEven = GetLessonMng().Lesson.OddEvenWeek;
            var timeOddEven2 = other.Lesson.OddEvenWeek;
            // Odd against Even gives no clash. Odd against EveryWeek, or Odd against Odd, is a
            // clash.
            if (timeOddEven != TimeOddEven.EveryWeek && timeOddEven2 != TimeOddEven.EveryWeek && timeOddEven != timeOddEven2)
                return null;
            return currentKeys[0];
        }
        else
        {
            // For non-Standard pairs, any shared key is a clash. The first match in this lesson's
            // order is returned, whatever the week pattern.
            foreach (var str in GetClassrooms())
            {
                if (other.GetChecker().GetClassrooms().IndexOf(str) >= 0)
                    return str;
            }
            return null;
        }
    }
    /// <summary>
    /// 查找教师冲突
    /// </summary>
    /// <param name="other">对比的课程</param>
    /// <param name="special">教师特殊规则</param>
    /// <returns>冲突的教师键值或规则提示，没有冲突时为 null</returns>
    public string CheckTeacher(LessonManager other, IList<Data.Rule.EnVCTeacherSpecialRule> special = null)
    {
        string result = null;
        var currentKeys = GetTeachers();
        var otherKeys = other.GetChecker().GetTeachers();

        // Unlike the classroom check, the whole teacher sets are intersected, not just the first
        // keys.
        if (GetLessonMng().Lesson.CombinedKind == LessonCombinedKind.Standard && other.Lesson.CombinedKind == LessonCombinedKind.Standard)
        {
            if (!DoHelper.IsSchdule)
            {
                var list = TelriRio2.ToList(other.DataPower.dataProviderLesson.Data.CustomActs);
                var data = other.DataPower.dataProviderBaseData.ListTeacher();

                if (lessonmanager.CurrentAct != null && lessonmanager.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == this.lessonmanager.CurrentAct.CustomId);
                    if (custom != null)
                        currentKeys = TelriRio2.ToList(TelriRio2.Select(TelriRio2.Where(data, item => custom.ExTeacherIdList.Contains(item.AutoId)), item => other.DataPower.GetEntityKey(item)));
                }
                if (other.CurrentAct != null && other.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == other.CurrentAct.CustomId);
                    if (custom != null)
                        otherKeys = TelriRio2.ToList(TelriRio2.Select(TelriRio2.Where(data, item => custom.ExTeacherIdList.Contains(item.AutoId)), item => other.DataPower.GetEntityKey(item)));
                }
            }

            if (currentKeys.Count == 0 || otherKeys.Count == 0)
                result = null;
            else if (TelriRio2.Count(TelriRio2.Intersect(currentKeys, otherKeys)) > 0)
            {
                var timeOddEven = GetLessonMng().Lesson.OddEvenWeek;
                var timeOddEven2 = other.Lesson.OddEvenWeek;
                // On a clash, the reported key is this lesson's first teacher, which need not be
                // the shared one.
                if (timeOddEven != TimeOddEven.EveryWeek && timeOddEven2 != TimeOddEven.EveryWeek && timeOddEven != timeOddEven2)
                    result = null;
                else
                    result = currentKeys[0];
            }
        }
        else
        {
            // A shared teacher returns at once, so the special rules are only reached here when no
            // teacher is shared.
            foreach (var str in GetTeachers())
            {
                if (other.GetChecker().GetTeachers().IndexOf(str) >= 0)
                    return str;
            }
        }

        // Mutual-exclusion rules are consulted only when no direct teacher clash was found.
        if (result == null && special != null && special.Count > 0)
        {
            var rules = TelriRio2.Where(special, item => item.Type == Data.Rule.TeacherSpecialRuleType.教师互斥限制);
            foreach (var rule in rules)
            {
                // Merges both lessons' keys. The custom-act keys are used where they replaced the
                // stored lists.
                var keys = TelriRio2.ToList(currentKeys);
                foreach (var key in otherKeys)
                    keys.Add(key);
                // Each key's text before the first space is parsed as the teacher id, so "12 abc"
                // gives 12. A key without a numeric prefix makes long.Parse throw.
                var ids = TelriRio2.ToList(TelriRio2.Select(TelriRio2.Distinct(keys), key => long.Parse(key.Split(' ')[0])));
                var common = TelriRio2.Intersect(ids, rule.ExTeacherIds);
                // Two or more of the rule's teachers across both lessons break the rule. For
                // example, rule ids {3,5} with teacher 3 in one lesson and teacher 5 in the other
                // give 2 common ids and return text 270.
                if (common.Count > 1)
                    return ResourceText.StringTable.x18ZyIKtY(270);
            }
        }
        return result;
    }
    /// <summary>
    /// 判断科目特殊规则
    /// </summary>
    /// <param name="other">对比的课程</param>
    /// <param name="special">科目特殊规则</param>
    /// <returns>规则提示，没有冲突时为 null</returns>
    public string SubjectSpecial(LessonManager other, IList<Data.Rule.EnVCSubjectSpecialRule> special = null)
    {
        // Without rules there is nothing to check, so the subject lists are never read.
        if (special == null || special.Count == 0) return null;

        string result = null;
        var cur_subjs = lessonmanager.Lesson.ExSubjectIdList;
        var sub_subjs = other.Lesson.ExSubjectIdList;

        if (GetLessonMng().Lesson.CombinedKind == LessonCombinedKind.Standard && other.Lesson.CombinedKind == LessonCombinedKind.Standard)
        {
            if (!DoHelper.IsSchdule)
            {
                var list = TelriRio2.ToList(other.DataPower.dataProviderLesson.Data.CustomActs);
                var data = other.DataPower.dataProviderBaseData.ListTeacher();

                if (lessonmanager.CurrentAct != null && lessonmanager.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == this.lessonmanager.CurrentAct.CustomId);
                    // A custom act narrows the lesson to its single Subject1Id.
                    if (custom != null)
                        cur_subjs = new List<long>() { custom.Subject1Id };
                }
                if (other.CurrentAct != null && other.CurrentAct.CustomId > 0)
                {
                    var custom = TelriRio2.FirstOrDefault(list, item => item.AutoId == other.CurrentAct.CustomId);
                    if (custom != null)
                        sub_subjs = new List<long>() { custom.Subject1Id };
                }
            }
        }
        var subjs = TelriRio2.ToList(cur_subjs);
        foreach (var id in sub_subjs)
            subjs.Add(id);
        // Duplicates are removed so a subject present in both lessons counts once. With rule
        // {7,9}, subjects [7] and [9] give 2 matches and break the rule, while [7] and [7] give 1
        // and pass.
        subjs = TelriRio2.ToList(TelriRio2.Distinct(subjs));
        // Only rules of type 科目互斥限制 take part. Other subject rule types are ignored here.
        special = TelriRio2.ToList(TelriRio2.Where(special, item => item.Type == Data.Rule.SubjectSpecialRuleType.科目互斥限制));
        foreach (var cs in special)
        {
            var sjs = TelriRio2.Intersect(cs.ExSubjectIds, subjs);
            // The first broken rule returns text 282 without checking the rest.
            if (sjs.Count > 1)
                return ResourceText.StringTable.x18ZyIKtY(282);
        }
        // Reached when no rule matched. Result is still null at this point.
        return result;
    }

    // 属性关联的算法器
    private LessonManager lessonmanager;
    // 班级冲突的检查：使用与班级冲突检查的字符串列表
    private IList<string> classrooms;
    // 行政班冲突的检查：使用与行政班冲突检查的字符串列表
    private IList<string> squads;
    // 教师冲突的检查：使用与教师冲突检查的字符串列表
    private IList<string> teachers;
}
