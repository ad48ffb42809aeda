/*
 * Brings the out-of-sync lessons of one scheduling solution back into line with their stored
 * period (act) records. SyncLessons clamps each flagged lesson's counts and deletes lessons with
 * no periods through DeleteLessonForSync. For each remaining lesson it reshapes the act list with
 * BalanceLessonActs and marks pre-planned periods with AssignPreScheduleTimes. It then writes the
 * inserts, updates and deletes, and builds child acts for odd/even-week combined lessons.
 * BalanceLessonActs and AssignPreScheduleTimes change only in-memory objects and report altered
 * ids through a set, so they must run before the write loop that persists them.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        /// <summary>
        /// 为排课引擎删除课程
        /// </summary>
        /// <param name="value"></param>
        public void DeleteLessonForSync(EnVCLesson value)
        {
            // Dependent rows go first: the lesson's acts, matched on both solution and lesson id,
            // then the relations and rules, then the pre-schedule rows, and the lesson row only
            // last.
            this.ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                new TorsaRen.Framework.Criterion.WhereList(
                    new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.SolutionId),
                        value.SolutionId),
                    new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.LessonId),
                        value.AutoId)));
            this.ThisModule.RlnAndRuleMng.DeleteLessons(value);
            // The pre-schedule table is filtered by the act entity's property names, so this
            // relies on EnVCPreSchedule having columns with the same names.
            this.ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
                new TorsaRen.Framework.Criterion.WhereList(
                    new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.SolutionId),
                        value.SolutionId),
                    new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.LessonId),
                        value.AutoId)));
            this.ThisModule.DbHelper.Delete<EnVCLesson>(value);
        }

        /// <summary>
        /// 把课程中的预排课时清理或者创建课时(用于让课程的课时数量与预排课时数量相同)
        /// </summary>
        /// <param name="solutionId"></param>
        /// <returns></returns>
        public TorsaRen.Extend.KeyText<bool> SyncLessons(long solutionId)
        {
            // Returns a (false, message) pair when the solution id is unknown. Otherwise the
            // result is always (true), because nothing below reports failure.
            var solution = this.ThisModule.DbHelper.Get<EnVCSolution>(solutionId);
            if (solution == null)
                return new TorsaRen.Extend.KeyText<bool>(false, "方案不存在");
            // 查询所有的教学班
            var lessonsQuery =
                this.ThisModule.DbHelper.Query<EnVCLesson>(
                    new TorsaRen.Framework.Criterion.WhereList(
                        new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLesson.SolutionId), solutionId)));
            // 查询需要排课的课程
            var lessons =
                this.ThisModule.DbHelper.Query<EnVCLesson>(
                    new TorsaRen.Framework.Criterion.WhereList(
                        new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLesson.SolutionId),
                            solutionId),
                        new TorsaRen.Framework.Criterion.WhereNodeBoolean(
                            nameof(EnVCLesson.IsOutOfSync), true)));
            // Lessons whose IsOutOfSync flag is false are never touched, so with none flagged this
            // is a no-op success.
            if (lessons.Count == 0)
                return new TorsaRen.Extend.KeyText<bool>(true);
            // 每门课程最多60课时, 双节课不能超过一半
            for (var i = lessons.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards so that RemoveAt on a deleted lesson does not shift the
                // elements still to be visited.
                var eachLesson = lessons[i];
                // A lesson with zero or negative periods is removed from the database and from
                // this run entirely.
                if (eachLesson.LessonActCount <= 0)
                {
                    DeleteLessonForSync(eachLesson);
                    lessons.RemoveAt(i);
                }
                else
                {
                    if (eachLesson.LessonActCount > 60)
                        eachLesson.LessonActCount = 60;
                    if (eachLesson.DblLessonActCount*2 > eachLesson.LessonActCount)
                        eachLesson.DblLessonActCount = eachLesson.LessonActCount/2;
                }
            }
            // The solution wrapper is passed through to the helpers; BalanceLessonActs reads its
            // AutoId when it creates new acts.
            var model = new VcSolution(solution);
            var actList0 = this.ThisModule.DbHelper.Query<EnVCLessonAct>(
                new TorsaRen.Framework.Criterion.WhereList(
                    new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.SolutionId), solutionId)));
            // Pre-planned times are computed once for all out-of-sync courses.
            // AssignPreScheduleTimes works on a copy, so a course's list stays whole for both its calls.
            var actTimes = ComputeActTimeAssignments(model, lessons);

            foreach (var group in lessons)
            {
                // Acts are re-read for every lesson so that inserts, deletes and parent links
                // written for earlier lessons in this loop are seen.
                actList0 =
                    this.ThisModule.DbHelper.Query<EnVCLessonAct>(
                        new TorsaRen.Framework.Criterion.WhereList(
                            new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.SolutionId), solutionId)));
                var lesson = group;
                // A lesson with AssemblageId set belongs to a combined parent lesson. Its own
                // top-level acts (ParentId <= 0) are deleted, because its periods must hang off
                // the parent's acts.
                if (group.AssemblageId > 0)
                {
                    var alist = TelriRio2.ToList(TelriRio2.Where(actList0, sa => sa.LessonId == group.AutoId && sa.ParentId <= 0));
                    if (alist.Count > 0)
                    {
                        this.ThisModule.DbHelper.Delete_List(alist);
                        foreach (var item in alist)
                            actList0.Remove(item);
                    }
                    // Only the child acts remain here. Each one is written back whether or not its
                    // pre-schedule flag changed, so the preActIds set is collected but not
                    // consulted.
                    var acts =
                        TelriRio2.ToList(TelriRio2.Where(actList0, sa => sa.LessonId == lesson.AutoId));
                    var preActIds = new HashSet20<long>();
                    AssignPreScheduleTimes(model, acts, actTimes.ContainsKey(lesson.AutoId) ? actTimes[lesson.AutoId] : null,
                        preActIds);
                    foreach (var act in acts)
                        ThisModule.Business.Update(act);
                    var ll =
                        TelriRio2.FirstOrDefault(lessonsQuery, sa => sa.AutoId == lesson.AssemblageId);
                    // Under an Assemblage-kind parent, the child lesson skips balancing and the
                    // rest of the loop body, which includes the IsOutOfSync reset at the end. For
                    // other parent kinds it falls through and is balanced like a plain lesson.
                    if (ll != null &&
                        ll.CombinedKind == LessonCombinedKind.Assemblage)
                    {
                        continue;
                    }
                }
                var actList =
                    TelriRio2.ToList(TelriRio2.Where(actList0, sa => sa.LessonId == lesson.AutoId));
                var neddDeleteActList =
                    new List<EnVCLessonAct>();
                var hashIds = new HashSet20<long>();
                BalanceLessonActs(model, lesson, actList, neddDeleteActList, hashIds);
                AssignPreScheduleTimes(model, actList, actTimes.ContainsKey(lesson.AutoId) ? actTimes[lesson.AutoId] : null,
                    hashIds);
                // Top-level acts are captured before the write loop below. Acts whose ParentId is
                // cleared there are therefore not in this list and get no children this pass.
                var notParent = TelriRio2.ToList(TelriRio2.Where(actList, sa => sa.ParentId <= 0));
                foreach (var act in actList)
                {
                    // An AutoId of 0 marks an act created by BalanceLessonActs that has never been
                    // stored.
                    if (act.AutoId == 0)
                    {
                        act.cTime = TimeHelper.GetTime();
                        ThisModule.Business.Insert(act);
                    }
                    else
                    {
                        // Existing acts are written only if a helper recorded their id as changed;
                        // each write gets a modification time.
                        if (hashIds.Contains(act.AutoId))
                        {
                            act.mTime = TimeHelper.GetTime();
                            ThisModule.Business.Update(act);
                        }
                        // A lesson that no longer belongs to a combined lesson detaches its acts
                        // from any former parent act.
                        if (act.ParentId > 0 && lesson.AssemblageId == 0)
                        {
                            act.ParentId = 0;
                            ThisModule.Business.Update(act);
                        }
                    }
                }
                // actList holds only this lesson's acts, so the grouping yields at most one group,
                // keyed by this lesson's id.
                var groups =
                   TelriRio2.GroupBy<long, EnVCLessonAct>(notParent, e => e.LessonId);
                foreach (var group2 in groups)
                {
                    var lesson3 =
                        TelriRio2.FirstOrDefault(lessonsQuery, sa => sa.AutoId == group2.Key);
                    // In odd/even-week combined lessons, each top-level act gets one child act per
                    // squad in the lesson's squad list. The children are drawn from the lessons
                    // whose AssemblageId points to this lesson.
                    if (lesson3.CombinedKind == LessonCombinedKind.SimulOddEvenWeek)
                    {
                        var count = lesson3.ExSquadIdList.Count;
                        // i is the rotating subject index. It advances once per squad and once
                        // more per act. With 2 squads, act 0 gives squads 0,1 subjects 0,1 and act
                        // 1 gives subjects 1,0, so the subjects swap from period to period.
                        var i = 0;
                        var lqu = TelriRio2.Where(lessonsQuery, sa => sa.AssemblageId == group2.Key);
                        foreach (var act in group2.Value)
                        {
                            act.HasChild = true;
                            ThisModule.Business.Update(act);
                            act.Lesson = lesson3;
                            for (var j = 0; j < count; j++)
                            {
                                if (i >= count)
                                    i = i % count;
                                // The squad index j stays in range, but the subject index relies
                                // on ExSubjectIdList having at least as many entries as there are
                                // squads.
                                var squad = lesson3.ExSquadIdList[j];
                                var subject = lesson3.ExSubjectIdList[i];
                                var lesson2 =
                                    TelriRio2.FirstOrDefault(lqu, sa => sa.ExSquadIdList.Contains(squad) && sa.Subject1Id == subject);
                                // An existing child for this parent act is reused, and a new child
                                // is inserted only when none is found in the snapshot read at the
                                // top of the loop.
                                var act2 = TelriRio2.FirstOrDefault(actList0, sa => sa.LessonId == lesson2.AutoId && sa.ParentId == act.AutoId);
                                if (act2 == null)
                                    ThisModule.Business.Insert(new EnVCLessonAct()
                                    {
                                        SolutionId = act.SolutionId,
                                        LessonId = lesson2.AutoId,
                                        IsDblAct = act.IsDblAct,
                                        ParentId = act.AutoId
                                    });
                                else
                                {
                                    act2.ParentId = act.AutoId;
                                    ThisModule.Business.Update(act2);
                                }
                                i += 1;
                            }
                            i += 1;
                        }
                    }
                }
                // Acts left over from balancing are deleted only after the inserts and updates
                // above have been written.
                if (neddDeleteActList.Count > 0)
                    ThisModule.DbHelper.Delete_List(neddDeleteActList);
                // 标记课程已同步
                lesson.IsOutOfSync = false;

                // Only the IsOutOfSync column is updated, so the in-memory clamps to the lesson's
                // counts are not stored.
                ThisModule.Business.Update(lesson, nameof(EnVCLesson.IsOutOfSync));
                // Every act of this lesson is stamped with its OddEvenWeek in one bulk update.
                // Child acts that belong to other lessons are not covered by this filter.
                this.ThisModule.Business.DbHelper.Update_Where<EnVCLessonAct>(
                    new TorsaRen.Framework.Criterion.WhereList(
                        new TorsaRen.Framework.Criterion.WhereNodeInt(nameof(EnVCLessonAct.LessonId), lesson.AutoId)),
                    new TorsaRen.Extend.KeyValue<string, object>(nameof(EnVCLessonAct.OddEvenWeek), lesson.OddEvenWeek));
            }
            return new TorsaRen.Extend.KeyText<bool>(true);
        }
        // 设置双节课次数
        void BalanceLessonActs(VcSolution solution, EnVCLesson lesson, IList<EnVCLessonAct> actList, IList<EnVCLessonAct> neddDeleteActList, HashSet20<long> hashIds)
        {
            // Target singles are the periods not used by doubles. Example: 7 periods with 3
            // doubles gives 7 - 6 = 1 single.
            var dblCount = lesson.DblLessonActCount;
            var normalCount = lesson.LessonActCount - dblCount * 2;
            var dblC = TelriRio2.Count(actList, a => a.IsDblAct);
            var normalC = TelriRio2.Count(actList, a => !a.IsDblAct);
            // The spare list exists only when there is a surplus of either kind. The refill loops
            // below check it for null, because with no surplus they must create fresh acts.
            var tmpActList = (dblC <= dblCount && normalC <= normalCount) ? null : new List<EnVCLessonAct>();
            if (dblC > dblCount)
            {
                for (var i = 0; i < dblC - dblCount; i++)
                {
                    // Surplus doubles are taken first from periods neither locked nor
                    // pre-scheduled, then unlocked, then not pre-scheduled, then any. The same
                    // order applies to singles.
                    var index = IndexOf(actList, a => a.IsDblAct && !a.IsLocked && !a.IsPreSchedule);
                    // Since dblC - i is still greater than dblCount, at least one double remains,
                    // so the last fallback always finds an index.
                    if (index < 0)
                        index = IndexOf(actList, a => a.IsDblAct && !a.IsLocked);
                    if (index < 0)
                        index = IndexOf(actList, a => a.IsDblAct && !a.IsPreSchedule);
                    if (index < 0)
                        index = IndexOf(actList, a => a.IsDblAct);
                    tmpActList.Add(actList[index]);
                    actList.RemoveAt(index);
                }
            }
            if (normalC > normalCount)
            {
                for (var i = 0; i < normalC - normalCount; i++)
                {
                    var index = IndexOf(actList, a => !a.IsDblAct && !a.IsLocked && !a.IsPreSchedule);
                    if (index < 0)
                        index = IndexOf(actList, a => !a.IsDblAct && !a.IsLocked);
                    if (index < 0)
                        index = IndexOf(actList, a => !a.IsDblAct && !a.IsPreSchedule);
                    if (index < 0)
                        index = IndexOf(actList, a => !a.IsDblAct);
                    tmpActList.Add(actList[index]);
                    actList.RemoveAt(index);
                }
            }
            // Removed surplus acts are recycled most-recent first. A recycled act is unlocked,
            // un-pre-scheduled and switched to the needed kind, and its id is recorded for update.
            // Example: 3 doubles and 4 singles, with a target of 1 double and 5 singles, frees two
            // doubles, turns one into a single and deletes the other.
            if (dblC < dblCount)
            {
                for (var i = 0; i < dblCount - dblC; i++)
                {
                    EnVCLessonAct item;
                    if (tmpActList != null && tmpActList.Count > 0)
                    {
                        item = tmpActList[tmpActList.Count - 1];
                        tmpActList.RemoveAt(tmpActList.Count - 1);
                        hashIds.Add(item.AutoId);
                        item.IsPreSchedule = false;
                        item.IsLocked = false;
                        item.IsDblAct = true;
                    }
                    else
                        item = new EnVCLessonAct() { SolutionId = solution.AutoId, LessonId = lesson.AutoId, IsDblAct = true };
                    actList.Add(item);
                }
            }
            if (normalC < normalCount)
            {
                for (var i = 0; i < normalCount - normalC; i++)
                {
                    EnVCLessonAct item;
                    if (tmpActList != null && tmpActList.Count > 0)
                    {
                        item = tmpActList[tmpActList.Count - 1];
                        tmpActList.RemoveAt(tmpActList.Count - 1);
                        hashIds.Add(item.AutoId);
                        item.IsPreSchedule = false;
                        item.IsLocked = false;
                        item.IsDblAct = false;
                    }
                    else
                        item = new EnVCLessonAct() { SolutionId = solution.AutoId, LessonId = lesson.AutoId };
                    actList.Add(item);
                }
            }
            // Whatever could not be recycled goes to the caller's delete list; it has already been
            // removed from actList.
            if (tmpActList != null && tmpActList.Count > 0)
            {
                foreach (var item in tmpActList)
                    neddDeleteActList.Add(item);
            }
        }

        // 按预排时间设置课时的预排标记
        void AssignPreScheduleTimes(VcSolution solution, IList<EnVCLessonAct> actList, IList<ActTime> times, HashSet20<long> changedIds)
        {
            // With no pre-planned times for the lesson, every pre-schedule flag is cleared.
            if (times == null || times.Count == 0)
            {
                foreach (var eachAct in actList)
                {
                    if (eachAct.IsPreSchedule)
                    {
                        eachAct.IsPreSchedule = false;
                        changedIds.Add(eachAct.AutoId);
                    }
                }
                return;
            }
            times = new List<ActTime>(times);
            var matchedActs = new HashSet20<EnVCLessonAct>();
            // The first pass claims acts whose current TimeValue already equals a pre-planned
            // time, so periods already in the right slot keep it. Each matched time is removed
            // from the local copy, and the loop runs backwards so those removals are safe.
            for (var i = times.Count - 1; i >= 0; i--)
            {
                var actTime = times[i];
                var data = TelriRio2.FirstOrDefault(actList, sa => sa.TimeValue == actTime.Time && !matchedActs.Contains(sa));
                if (data == null)
                    continue;
                if (data.IsPreSchedule == false)
                {
                    data.IsPreSchedule = true;
                    changedIds.Add(data.AutoId);
                }
                matchedActs.Add(data);
                times.RemoveAt(i);
            }
            // The remaining times go to unmatched acts in this order of preference: free acts
            // first, then unlocked ones, then any. A chosen act is unlocked and moved to that
            // time. Times beyond the number of acts are dropped.
            foreach (var actTime in times)
            {
                var data =
                    TelriRio2.FirstOrDefault(actList, sa => !matchedActs.Contains(sa) && !sa.IsPreSchedule && sa.IsLocked == false);
                if (data == null)
                    data =
                    TelriRio2.FirstOrDefault(actList, sa => !matchedActs.Contains(sa) && !sa.IsLocked);
                if (data == null)
                    data =
                    TelriRio2.FirstOrDefault(actList, sa => !matchedActs.Contains(sa));
                if (data == null) continue;
                data.IsLocked = false;
                data.IsPreSchedule = true;
                data.TimeValue = (int)actTime.Time;
                changedIds.Add(data.AutoId);
                matchedActs.Add(data);
            }
            // Acts still flagged as pre-scheduled but matched to no time lose the flag. As a
            // result, the flagged acts are exactly those matched in the two passes above.
            foreach (var item in actList)
            {
                if (item.IsPreSchedule && !matchedActs.Contains(item))
                {
                    item.IsPreSchedule = false;
                    changedIds.Add(item.AutoId);
                }
            }
        }
        /// <summary>
        /// 找指定的IList的集合中的某个元素的坐标
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static int IndexOf<TSource>(IList<TSource> source, PKFunc<TSource, bool> predicate)
        {
            // A linear scan from the front, returning the first matching position, or -1 when the
            // predicate never holds or the list is empty.
            for (var i = 0; i < source.Count; i++)
            {
                if (predicate.Invoke(source[i]))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
