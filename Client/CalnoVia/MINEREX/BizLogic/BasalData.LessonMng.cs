/*
 * Handles lesson-related data for a solution: computing preset time slots, adding, changing and
 * deleting lessons, managing lesson categories, and setting category times and exclusion groups.
 * AddLesson and ModifyLesson first run ValidateLessonSettings, then the validator for the lesson's
 * combined kind. After that they mark the lesson out of sync, save it through ThisModule.Business
 * and pass it to AddModify. DeleteLesson and DeleteLessonCategory work inside one transaction and
 * remove dependent acts, relations, rules and pre-schedules before the entity itself.
 * ComputeActTimeAssignments reads pre-schedule records and fits their times into each lesson's
 * period and double-period counts.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        #region 编排-课程-其他
        /// <summary>
        /// 可选关联时间
        /// </summary>
        IDictionary<long, IList<ActTime>> ComputeActTimeAssignments(VcSolution solution, IList<EnVCLesson> unSyncLessonList)
        {
            // A SortedDictionary keyed by lesson AutoId, so callers enumerate results in ascending
            // id order. Only lessons with at least one non-empty parsed pre-schedule list get an
            // entry.
            var Dic = new SortedDictionary<long, IList<ActTime>>();
            //获取预排数据
            IList<EnVCPreSchedule> preScheduleList = ThisModule.DbHelper.Query<EnVCPreSchedule>(
                new WhereList(new WhereNodeInt(nameof(EnVCPreSchedule.SolutionId), solution.AutoId))
                );

            // All pre-schedule records for the solution are loaded once above and searched in
            // memory for every lesson. The grade-level record is applied before the lesson's own
            // record.
            foreach (EnVCLesson item in unSyncLessonList)
            {
                // Stays null when neither pass finds a non-empty time list, and then the lesson is
                // left out of the result.
                IList<ActTime> recommandActTimes = null;
                // Marks the slots this lesson has already taken. It is shared by both passes
                // below, so the lesson-level pass cannot reuse a slot the grade-level pass filled.
                // A new matrix is made for each lesson.
                VcTimeMatrix<bool> preTimes = new VcTimeMatrix<bool>(solution);
                //预排时间
                int todoActCount = item.LessonActCount, todoDblActCount = item.DblLessonActCount;
                {
                    //年级课初始化
                    EnVCPreSchedule preSchedule = item.GradeLessonId != 0 ? preScheduleList.FirstOrDefault(x1 => x1.GradeLessonId == item.GradeLessonId) : null;
                    // The grade-level pass is skipped when GradeLessonId is 0. Only the first
                    // matching pre-schedule record is used.
                    if (preSchedule != null && !string.IsNullOrEmpty(preSchedule.ActTimeList))
                    {
                        IList<ActTime> ctList = ActTimesString.BuildActList(preSchedule.ActTimeList);
                        if (ctList != null && ctList.Count > 0)
                        {
                            // Created before any entry is checked, so a lesson whose entries are
                            // all rejected still maps to an empty list.
                            recommandActTimes = new List<ActTime>();
                            foreach (ActTime item1 in ctList)
                            {
                                // Skips times the solution does not enable for this kind of act,
                                // and slots already taken.
                                if (!solution.TimeIsEnabled(item1.Time, item1.IsDblAct) || preTimes[item1.Time]) continue;
                                // A double act occupies both Time and Time.GetNext(), so the
                                // following slot must also be free.
                                if (item1.IsDblAct && preTimes[item1.Time.GetNext()]) continue;
                                // A single is taken only while periods remain, and a double
                                // only while a double and two periods remain. For example, with
                                // 5 periods and 1 double, one double brings the counts to 3 and
                                // 0, and after that only three singles are accepted.
                                if (item1.IsDblAct ? todoDblActCount > 0 && todoActCount >= 2 : todoActCount > 0)
                                {
                                    recommandActTimes.Add(item1);
                                    preTimes[item1.Time] = true;
                                    if (item1.IsDblAct) preTimes[item1.Time.GetNext()] = true;
                                    // Example: 4 periods with 1 double. Accepting a double leaves
                                    // 2 and 0, two singles then leave 0, and any further entries
                                    // are rejected.
                                    todoActCount -= item1.IsDblAct ? 2 : 1;
                                    todoDblActCount -= item1.IsDblAct ? 1 : 0;
                                }
                            }
                        }
                    }
                }
                {
                    //课初始化
                    EnVCPreSchedule preSchedule = preScheduleList.FirstOrDefault(x2 => x2.LessonId == item.AutoId);
                    // Runs after the grade-level pass, so this pass only gets the counts and slots
                    // left over. Example: a 3-period lesson whose grade record already placed 2
                    // singles can take just 1 more here.
                    if (preSchedule != null && !string.IsNullOrEmpty(preSchedule.ActTimeList))
                    {
                        IList<ActTime> ctList = ActTimesString.BuildActList(preSchedule.ActTimeList);
                        if (ctList != null && ctList.Count > 0)
                        {
                            // Reuses the grade-level list when that pass created one, so both
                            // passes add to the same result.
                            if (recommandActTimes == null) recommandActTimes = new List<ActTime>();
                            foreach (ActTime item1 in ctList)
                            {
                                if (!solution.TimeIsEnabled(item1.Time, item1.IsDblAct) || preTimes[item1.Time]) continue;
                                if (item1.IsDblAct && preTimes[item1.Time.GetNext()]) continue;
                                if (item1.IsDblAct ? todoDblActCount > 0 && todoActCount >= 2 : todoActCount > 0)
                                {
                                    recommandActTimes.Add(item1);
                                    preTimes[item1.Time] = true;
                                    if (item1.IsDblAct) preTimes[item1.Time.GetNext()] = true;
                                    todoActCount -= item1.IsDblAct ? 2 : 1;
                                    todoDblActCount -= item1.IsDblAct ? 1 : 0;
                                }
                            }
                        }
                    }
                }
                // Dictionary.Add throws if unSyncLessonList holds the same AutoId twice.
                if (recommandActTimes != null)
                    Dic.Add(item.AutoId, recommandActTimes);
            }
            return Dic;
        }
        #endregion
        #region 课
        /// <summary>
        /// 新增课
        /// </summary>
        public KeyText<EnVCLesson> AddLesson(EnVCLesson value)
        {
            // A nonzero AutoId means the lesson already has an identity, so it is refused instead
            // of being inserted again.
            if (value.AutoId != 0)
                return new KeyText<EnVCLesson>(null, "非法调用");
            KeyText<bool> kt = ValidateLessonSettings(value);
            if (!kt.Key) return new KeyText<EnVCLesson>(null, kt.Text);
            EnVCSolution solution = ThisModule.DbHelper.Get<EnVCSolution>(value.SolutionId);
            // When RecycleMode is nonzero, OddEvenWeek lessons cannot be added.
            if (solution.RecycleMode != TimeRecycleMode.SingleWeek && value.CombinedKind == LessonCombinedKind.OddEvenWeek)
                return new KeyText<EnVCLesson>(null, "关闭【上课时间载入】功能时，不能增加【探究课】");
            // Picks the validator matching the lesson's combined kind. An unknown kind throws
            // instead of returning an error result.
            switch (value.CombinedKind)
            {
                case LessonCombinedKind.Standard: kt = ValidateIndependentLesson(value); break;
                case LessonCombinedKind.MultiResource: kt = ValidateLinkedLesson(value); break;
                case LessonCombinedKind.Assemblage: kt = ValidateSubjectAndSquad(value); break;
                case LessonCombinedKind.Selective: kt = ValidateGroupedLesson(value); break;
                case LessonCombinedKind.Delamination: kt = ValidateSharedLesson(value); break;
                case LessonCombinedKind.OddEvenWeek: kt = ValidateSpecialLesson(value); break;
                default: throw new Exception("未知组合类型");
            }
            if (!kt.Key) return new KeyText<EnVCLesson>(null, kt.Text);

            // New lessons are always saved as out of sync, with the creation time taken from
            // Data.TimeHelper.
            value.IsOutOfSync = true;
            value.cTime = Data.TimeHelper.GetTime();
            ThisModule.Business.Insert(value);
            AddModify(value);
            return new KeyText<EnVCLesson>(value);
        }
        /// <summary>
        /// 新增课前，参数验证
        /// </summary>
        KeyText<bool> ValidateLessonSettings(EnVCLesson enVCLesson)
        {
            // LessonActCount must be 1 to 60, and doubles may use at most all periods. Example: 5
            // periods allow up to 2 doubles (4 periods), while 3 doubles (6) are rejected.
            if (enVCLesson.LessonActCount <= 0 || enVCLesson.LessonActCount > 60 || enVCLesson.DblLessonActCount * 2 > enVCLesson.LessonActCount)
                return new KeyText<bool>(false, "课课时不正确");
            // A category id of 0 means no category. Otherwise the category must exist and belong
            // to the same solution as the lesson.
            if (enVCLesson.LessonCategoryId != 0)
            {
                EnVCLessonCategory category = ThisModule.DbHelper.Get<EnVCLessonCategory>(enVCLesson.LessonCategoryId);
                if (category == null || enVCLesson.SolutionId != category.SolutionId)
                    return new KeyText<bool>(false, "非法关联上课班级类型");
            }
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 单课参数验证
        /// </summary>
        KeyText<bool> ValidateIndependentLesson(EnVCLesson enVCLesson)
        {
            // Accepts every Standard lesson, so these lessons are only checked by
            // ValidateLessonSettings.
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 线形合班参数验证
        /// </summary>
        KeyText<bool> ValidateLinkedLesson(EnVCLesson enVCLesson)
        {

            // Accepts every MultiResource lesson without further checks.
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 科目与班级参数验证
        /// </summary>
        KeyText<bool> ValidateSubjectAndSquad(EnVCLesson enVCLesson)
        {
            // Assemblage lessons need a subject and at least one squad.
            if (enVCLesson.Subject1Id == 0)
                return new KeyText<bool>(false, StringTable.Strings.Get(3248));
            if (enVCLesson.SquadCount == 0)
                return new KeyText<bool>(false, StringTable.Strings.Get(3260));
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 组合课参数验证
        /// </summary>
        KeyText<bool> ValidateGroupedLesson(EnVCLesson enVCLesson)
        {
            // Accepts every Selective lesson without further checks.
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 共享课参数验证
        /// </summary>
        KeyText<bool> ValidateSharedLesson(EnVCLesson enVCLesson)
        {
            // Accepts every Delamination lesson without further checks.
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 探究课参数验证
        /// </summary>
        KeyText<bool> ValidateSpecialLesson(EnVCLesson enVCLesson)
        {

            // Accepts every OddEvenWeek lesson; the only extra rule for this kind is the solution
            // check in AddLesson.
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 删除课
        /// </summary>
        public KeyText<bool> DeleteLesson(EnVCLesson value)
        {
            EnVCLesson dbLesson = ThisModule.DbHelper.Get<EnVCLesson>(value.AutoId);
            using (ITransactionProvider itProvider = ThisModule.GetTransactionProvider())
            {
                // Removes the lesson's acts, then its relations and rules, then its pre-schedules,
                // then the lesson row, all in one transaction. Any exception rolls everything back
                // and is rethrown.
                itProvider.Begin();
                try
                {
                    //清除关联容器
                    ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(new WhereList(new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), value.SolutionId), new WhereNodeInt(nameof(EnVCLessonAct.LessonId), value.AutoId)));
                    ThisModule.RlnAndRuleMng.DeleteLessons(value);
                    //清除预排
                    ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(new WhereList(new WhereNodeInt(nameof(EnVCPreSchedule.SolutionId), value.SolutionId), new WhereNodeInt(nameof(EnVCPreSchedule.LessonId), value.AutoId)));
                    //自身
                    ThisModule.DbHelper.Delete(value);

                    // IsDel is set on the passed object before AddModify, so the change that is
                    // recorded carries the deleted flag.
                    value.IsDel = true;
                    AddModify(value);
                    // Commit comes after AddModify, so an exception from AddModify also rolls back
                    // the deletes.
                    itProvider.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex) { itProvider.Rollback(); throw ex; }
            }
        }
        /// <summary>
        /// 修改课
        /// </summary>
        public KeyText<bool> ModifyLesson(EnVCLesson value)
        {
            // A lesson without an AutoId has never been saved and cannot be modified.
            if (value.AutoId == 0) return new KeyText<bool>(false, "非法调用");
            KeyText<bool> kt = ValidateLessonSettings(value);
            if (!kt.Key) return new KeyText<bool>(false, kt.Text);

            // The stored lesson is read only to compare its combined kind with the new one.
            EnVCLesson oldLesson = ThisModule.DbHelper.Get<EnVCLesson>(value.AutoId);

            // MultiResource and Standard count as the same kind here, so a lesson may switch between them.
            // Any other change of kind is rejected.
            LessonCombinedKind valueCombinedKind = value.CombinedKind == LessonCombinedKind.MultiResource ? LessonCombinedKind.Standard : value.CombinedKind;
            // Example: stored MultiResource and new Standard both become Standard and pass, while
            // stored Standard and new Assemblage are refused.
            LessonCombinedKind oldCombinedKind = oldLesson.CombinedKind == LessonCombinedKind.MultiResource ? LessonCombinedKind.Standard : oldLesson.CombinedKind;
            if (valueCombinedKind != oldCombinedKind)
                return new KeyText<bool>(false, "变更组合类型功能已取消，需更改时请先删除旧组合后新增");

            // Switches on the unnormalized kind, so a MultiResource lesson is still checked by
            // ValidateLinkedLesson.
            switch (value.CombinedKind)
            {
                case LessonCombinedKind.Standard: kt = ValidateIndependentLesson(value); break;
                case LessonCombinedKind.MultiResource: kt = ValidateLinkedLesson(value); break;
                case LessonCombinedKind.Assemblage: kt = ValidateSubjectAndSquad(value); break;
                case LessonCombinedKind.Selective: kt = ValidateGroupedLesson(value); break;
                case LessonCombinedKind.Delamination: kt = ValidateSharedLesson(value); break;
                case LessonCombinedKind.OddEvenWeek: kt = ValidateSpecialLesson(value); break;
                default: throw new Exception("未知组合类型");
            }
            if (!kt.Key) return new KeyText<bool>(false, kt.Text);

            // Any accepted change marks the lesson out of sync again before it is saved and passed
            // to AddModify.
            value.IsOutOfSync = true;
            ThisModule.Business.Update(value);
            AddModify(value);
            return new KeyText<bool>(true);
        }
        /// <summary>
        /// 获取课数
        /// </summary>
        public int GetLessonCount(EnVCSolution solution)
        {
            // Counts only the lessons whose SolutionId equals the given solution's AutoId.
            return ThisModule.DbHelper.GetCount<EnVCLesson>(
                new WhereList(new WhereNodeInt(nameof(EnVCLesson.SolutionId), solution.AutoId))
                );
        }
        #endregion
        #region 课上班级类型
        /// <summary>
        /// 新增上课班级类型
        /// </summary>
        public KeyText<EnVCLessonCategory> AddLessonCategory(EnVCLessonCategory value)
        {
            // Names are trimmed and checked only when IsCheckName is on; otherwise the name is
            // saved as given.
            if (ThisModule.BaseData.IsCheckName)
            {
                value.Name = value.Name.SafeTrim();
                if (string.IsNullOrEmpty(value.Name))
                    return new KeyText<EnVCLessonCategory>(null, "班级类型名称不能为空");
                // Duplicate names are checked only within the same solution, and against the
                // trimmed name.
                if (ThisModule.DbHelper.GetCount<EnVCLessonCategory>(new WhereList(new WhereNodeInt(nameof(EnVCLessonCategory.SolutionId), value.SolutionId), new WhereNodeString(nameof(EnVCLessonCategory.Name), value.Name))) > 0)
                    return new KeyText<EnVCLessonCategory>(null, "班级类型的名称不可有重复");
            }

            value.cTime = Data.TimeHelper.GetTime();
            // The category is returned only when Insert reports success; the message from Insert
            // is passed through either way.
            KeyValuePair<bool, string> kvp = ThisModule.Business.Insert(value);
            return new KeyText<EnVCLessonCategory>(kvp.Key ? value : null, kvp.Value);
        }
        /// <summary>
        /// 修改上课班级类型
        /// </summary>
        public KeyText<bool> ModifyLessonCategory(EnVCLessonCategory value)
        {
            if (ThisModule.BaseData.IsCheckName)
            {
                value.Name = value.Name.SafeTrim();
                if (string.IsNullOrEmpty(value.Name))
                    return new KeyText<bool>(false, "班级类型名称不能为空");
                // Excludes the category's own AutoId, so saving a category under its current name
                // is not treated as a duplicate.
                if (ThisModule.DbHelper.GetCount<EnVCLessonCategory>(new WhereList(new WhereNodeInt(nameof(EnVCLessonCategory.SolutionId), value.SolutionId), new WhereNodeString(nameof(EnVCLessonCategory.Name), value.Name), new WhereNodeInt(nameof(EnVCLessonCategory.AutoId), value.AutoId) { Compare = ValueCompare.UnEqual })) > 0)
                    return new KeyText<bool>(false, "班级类型的名称不可有重复");
            }

            value.mTime = Data.TimeHelper.GetTime();
            KeyValuePair<bool, string> kvp = ThisModule.Business.Update(value);
            // The result and message come straight from Update's key/value pair.
            return new KeyText<bool>(kvp);
        }
        /// <summary>
        /// 删除上课班级类型
        /// </summary>
        public KeyText<bool> DeleteLessonCategory(EnVCLessonCategory value)
        {
            #region 检查开班数据是否被引用
            // Both queries run before the transaction starts; the lists drive the cascading
            // deletes below.
            IList<EnVCLesson> oldLessonz = ThisModule.DbHelper.Query<EnVCLesson>(
                new WhereList(new WhereNodeInt(nameof(EnVCLesson.SolutionId), value.SolutionId),
                new WhereNodeInt(nameof(EnVCLesson.LessonCategoryId), value.AutoId))
                );
            IList<EnVCGradeLesson> oldGradeLessonz = ThisModule.DbHelper.Query<EnVCGradeLesson>(
               new WhereList(new WhereNodeInt(nameof(EnVCGradeLesson.SolutionId), value.SolutionId),
               new WhereNodeInt(nameof(EnVCGradeLesson.LessonCategoryId), value.AutoId))
               );
            #endregion
            // Order inside the transaction: acts of the category's lessons, their relations, the
            // lessons, grade-lesson relations, the grade lessons, then the category's own
            // relations and row. Any exception rolls all of it back.
            using (ITransactionProvider itProvider = ThisModule.GetTransactionProvider())
            {
                itProvider.Begin();
                try
                {
                    //课 清除关联容器
                    ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
                        new WhereList()
                        {
                            new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), value.SolutionId),
                            new WhereNodeIntIn(nameof(EnVCLessonAct.LessonId), oldLessonz.Select(x => x.AutoId))
                        });
                    // Each lesson's relations are removed one by one, since DeleteLessons takes a
                    // single entity.
                    foreach (EnVCLesson item in oldLessonz)
                        ThisModule.RlnAndRuleMng.DeleteLessons(item);
                    // Uses the same filter as the earlier query, so it removes the same lessons
                    // whose relations were just cleared.
                    ThisModule.DbHelper.Delete_Where<EnVCLesson>(
                        new WhereList()
                        {
                            new WhereNodeInt(nameof(EnVCLesson.SolutionId), value.SolutionId),
                            new WhereNodeInt(nameof(EnVCLesson.LessonCategoryId), value.AutoId)
                        }
                        );

                    //年级课
                    foreach (EnVCGradeLesson item in oldGradeLessonz)
                        ThisModule.RlnAndRuleMng.DeleteLessons(item);
                    // Grade lessons linked to the category are removed after their relations,
                    // using the same filter as the earlier query.
                    ThisModule.DbHelper.Delete_Where<EnVCGradeLesson>(
                        new WhereList()
                        {
                            new WhereNodeInt(nameof(EnVCGradeLesson.SolutionId), value.SolutionId),
                            new WhereNodeInt(nameof(EnVCGradeLesson.LessonCategoryId), value.AutoId)
                        }
                        );

                    //自身
                    ThisModule.RlnAndRuleMng.DeleteLessons(value);
                    // The category's relations are cleared on the line above before its own row is
                    // deleted.
                    ThisModule.DbHelper.Delete(value);
                    itProvider.Commit();
                    return new KeyText<bool>(true);
                }
                catch (Exception ex) { itProvider.Rollback(); throw ex; }
            }
        }
        /// <summary>
        /// 设置上课班级类型的可上课时间（被限制的）
        /// </summary>
        public KeyText<bool> SetLessonCategoryTimeCell(EnVCLessonCategory LessonCategory, IList<VcTime> values)
        {
            // The times given are stored as the category's LsnCategoryTime cells.
            return ThisModule.TimeAndRlnMng.SetEntityTimeCell(new EntityIdf(LessonCategory), EntityTimeCellKind.LsnCategoryTime, values);
        }
        #endregion
        #region 关联关系
        #region 班级类型互斥
        /// <summary>
        /// 设置班级互斥组
        /// </summary>
        public KeyText<bool> SetSquadManger(EnVCSolution solution, IList<EntityRelation> values)
        {
            // The three Set...Manger methods make the same call. Nothing here tells squad,
            // classroom and resource groups apart, so the kind of group depends only on the values
            // passed in.
            return ThisModule.TimeAndRlnMng.SetEntityRelation(solution, values);
        }
        /// <summary>
        /// 设置教室互斥组
        /// </summary>
        public KeyText<bool> SetClassroomManger(EnVCSolution solution, IList<EntityRelation> values)
        {
            return ThisModule.TimeAndRlnMng.SetEntityRelation(solution, values);
        }
        /// <summary>
        /// 设置资源互斥组
        /// </summary>
        public KeyText<bool> SetResourceManger(EnVCSolution solution, IList<EntityRelation> values)
        {
            return ThisModule.TimeAndRlnMng.SetEntityRelation(solution, values);
        }
        #endregion
        #endregion
    }
}
