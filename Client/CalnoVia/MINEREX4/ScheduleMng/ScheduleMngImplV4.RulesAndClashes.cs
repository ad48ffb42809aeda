/*
 * Derives per-time rule and clash information for the schedule being edited. InitAbsRule_Lesson
 * fills the lesson rule table in RuleData, keyed by lesson id, and GetAbsRuleMatrix indexes that
 * table, so the table has to be built first. To build it, InitAbsRule_Lesson gathers rule sources
 * from each lesson's subject, teachers, squads, grades, classrooms and grade lesson, plus their
 * rule groups, and folds them into one AbsRule per time. GetAbsRuleMatrix uses those lesson
 * matrices to build a matrix for a squad or teacher, and marks preset acts through IsEditPre.
 * GetClashMatrix and ListClashSource both rest on ListClashAct, which scans the acts at a time in
 * AtEditSchedule; CollectClashSources labels each clash it finds by cause.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using Data;
using Data.Rule;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        #region private method of interface IScheduleMngImpl

        /// <summary>
        /// Builds one AbsRule per time for a squad or a teacher. Any other entity kind gets the new
        /// matrix back with no cell set. Squads are judged from their act list, and teachers from
        /// the acts that CollectEntityLessonActs gathers, laid out by time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal VcTimeMatrix<AbsRule> GetAbsRuleMatrix(ISlnEntity entity)
        {
            VcTimeMatrix<AbsRule> absRuleMatrix = new VcTimeMatrix<AbsRule>(this.Solution);
            if (entity is EnVCSquad)
            {
                // For a squad, every act in its ActList is visited at every time, not only the act
                // placed there. A cell therefore ends with the rule of the last act visited,
                // unless a stop below ends the loop early.
                foreach (var time in this.Solution.EachTime())
                {
                    foreach (var act in AtEditSchedule.SquadSchedule()[entity.AutoId].ActList.Where(x => x != null))
                    {
                        // A double act may not start at a time that DblLsnStartTimeMatrix
                        // disallows, so the cell becomes Estop and no later act can overwrite it.
                        // This check only applies while time.ValueNoDay is below 40.
                        if (act.IsDblAct && time == act.Time && !this.dataProviderRlnAndRule.DblLsnStartTimeMatrix[time] && time.ValueNoDay < 40)
                        {
                            absRuleMatrix[time] = AbsRule.Estop;
                            break;
                        }
                        var matrix = RuleData.GetLessonRules()[act.LessonId].GetRuleMatrix();
                        AbsRule rule = matrix[time];

                        absRuleMatrix[time] = rule;

                        // Estop ends the scan for this time so that a later, milder rule cannot
                        // replace it.
                        if (rule == AbsRule.Estop)
                            break;
                        // IsEditPre looks at the act's own preset time, not at the time being
                        // filled. Once it returns true, the cell is PreEdit and the scan for this
                        // time stops.
                        if (IsEditPre(act))
                        {
                            absRuleMatrix[time] = AbsRule.PreEdit;
                            break;
                        }
                    }
                }
                return absRuleMatrix;
            }
            if (entity is EnVCTeacher)
            {
                // The teacher's acts are laid out by time, so each enabled time holds the list of
                // that teacher's acts there.
                var list = this.CollectEntityLessonActs(entity);
                var actMatrix = VcCommonLogic.ActListToSchedule(this.Solution, list);
                foreach (var item in actMatrix.EachEnabled())
                {
                    // Two or more acts at one time are marked Estop unless every nested condition
                    // below holds. Only then are the acts' lesson rules applied in turn, and the
                    // continue skips the Estop at the end.
                    if (item.Value.Count > 1)
                    {
                        if (item.Value.Count(x => x.LessonId == AtEditScheduleV5.LessonId) == 0 && item.Value.Count == 2)
                        {
                            if (item.Value.GroupBy(x => x.OddEvenWeek).Count() == 2)
                            {
                                if (item.Value.GroupBy(x => x.IsDblAct).Count == 1)
                                {
                                    if (item.Value.GroupBy(x => x.OddEvenWeek).Count == 1)
                                    {
                                        // This follows the same order as the squad branch: a
                                        // disallowed double start or an Estop rule stops the loop,
                                        // otherwise the later act's rule overwrites the earlier
                                        // one. No ValueNoDay limit and no PreEdit mark apply here.
                                        foreach (var act3 in item.Value)
                                        {
                                            if (act3 == null)
                                                continue;
                                            var time = item.Time;
                                            if (act3.IsDblAct && time == act3.Time && !this.dataProviderRlnAndRule.DblLsnStartTimeMatrix[time])
                                            { absRuleMatrix[time] = AbsRule.Estop; break; }
                                            var matrix = RuleData.GetLessonRules()[act3.LessonId].GetRuleMatrix();
                                            AbsRule rule2 = matrix[time];
                                            absRuleMatrix[time] = rule2;
                                            if (rule2 == AbsRule.Estop)
                                                break;
                                        }
                                        continue;
                                    }
                                }
                            }
                        }
                        absRuleMatrix[item.Time] = AbsRule.Estop;
                    }
                    else
                    {
                        // A single act gives Estop on a disallowed double start, otherwise its
                        // lesson rule at this time.
                        var act = item.Value[0];
                        var t = item.Time;
                        if (act.IsDblAct && t == act.Time && !this.dataProviderRlnAndRule.DblLsnStartTimeMatrix[t])
                            absRuleMatrix[t] = AbsRule.Estop;
                        else
                        {
                            var ruleList = RuleData.GetLessonRules()[item.Value[0].LessonId].GetRuleMatrix();
                            AbsRule rule = ruleList[item.Time];
                            absRuleMatrix[t] = rule;
                        }
                        // PreEdit is applied after the rule, so a preset act shows PreEdit even
                        // where the rule or the double-start check gave Estop.
                        if (IsEditPre(act))
                            absRuleMatrix[t] = AbsRule.PreEdit;
                    }
                }
                return absRuleMatrix;
            }
            return absRuleMatrix;
        }

        /// <summary>
        /// Tells whether the act's lesson is preset at the act's own time. For each squad of the
        /// lesson, it pools the preset entries of every lesson sharing that squad, each trimmed to
        /// that lesson's act counts. It then looks for an entry naming this lesson and time, and
        /// returns true on the first squad that yields a match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEditPre(EnVCLessonActEgn act)
        {
            var items = act.Lesson.ExSquadIdList;
            foreach (var squadid in items)
            {
                // The lessons are looked up again for every squad, so a lesson shared by several
                // squads is read once per squad.
                var nlist = this.dataProviderLesson.Data.LessonList.Where(x => x.ExSquadIdList.Contains(squadid));
                var dl = this.dataProviderLesson.Data.PreScheduleList;
                var preSList = new List<string>();
                foreach (var lesson in nlist)
                {
                    // Only the first preset entry for a lesson is used; lessons without one add
                    // nothing to the pool.
                    var preStr = dl.Where(z => z.LessonId == lesson.AutoId).Select(v => v.ActTimeList).FirstOrDefault();
                    if (preStr != null)
                    {
                        string[] arry = preStr.Split(';');
                        var l1 = arry.Where(k => k != "");
                        var l2 = arry.Where(k => k == "");
                        var l3 = new List<string>();
                        // Non-empty items are cut to DblLessonActCount, keeping the first ones.
                        // For example, with a count of 1 and items a and b, only a stays.
                        if (l1.Count() > lesson.DblLessonActCount)
                            l3.AddRange(l1.Take(lesson.DblLessonActCount).ToArray());
                        else
                            l3.AddRange(l1.ToArray());
                        // Empty items are cut to LessonActCount minus twice DblLessonActCount.
                        // With counts 4 and 1, up to 2 stay; if the difference is negative, Take
                        // keeps none.
                        if (l2.Count() > lesson.LessonActCount - lesson.DblLessonActCount * 2)
                            l3.AddRange(l2.Take(lesson.LessonActCount - lesson.DblLessonActCount * 2).ToArray());
                        else
                            l3.AddRange(l2.ToArray());

                        preStr = String.Join(";", l3.ToArray());
                        preSList.Add(preStr);
                    }
                }
                var preStrFinal = String.Join(";", preSList.ToArray());
                // An entry matches when its first '#' field is the act's lesson id and its third
                // is the act's TimeValue. The third field is only read once the first has matched.
                if (preStrFinal.Split(';').ToList().Any(x => x.Split('#')[0] == act.Lesson.AutoId.ToString() && x.Split('#')[2] == act.TimeValue.ToString()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Marks each time where the entity's act clashes with another act. For a squad, the act in
        /// each time slot is checked through ListClashAct, and empty slots stay false. For a
        /// teacher, the grouping from GetAbsRuleMatrix is reused: several acts at one time count as
        /// a clash unless the nested checks pass, and a single act goes through ListClashAct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VcTimeMatrix<bool> GetClashMatrix(ISlnEntity entity)
        {
            VcTimeMatrix<bool> clashMatrix = new VcTimeMatrix<bool>(this.Solution);
            if (entity is EnVCSquad)
            {
                foreach (var item in this.Solution.EachTimeValue())
                {
                    var act = this.AtEditSchedule.SquadSchedule()[entity.AutoId].Matrix[item];
                    if (act != null)
                    {
                        // ListClashAct may return an empty list rather than null, so both cases
                        // are tested.
                        var clashList = this.ListClashAct(act, (int)item, null);
                        clashMatrix[item] = clashList != null && clashList.Count > 0;
                    }
                }
            }
            if (entity is EnVCTeacher)
            {
                var list1 = this.CollectEntityLessonActs(entity);
                var matrix1 = VcCommonLogic.ActListToSchedule(this.Solution, list1);

                foreach (var listItem in matrix1.EachEnabled())
                {
                    if (listItem.Value.Count > 1)
                    {
                        if (listItem.Value.Count(x => x.LessonId == AtEditScheduleV5.LessonId) == 0 && listItem.Value.Count == 2)
                        {
                            if (listItem.Value.GroupBy(x => x.OddEvenWeek).Count() == 2)
                            {
                                if (listItem.Value.GroupBy(x => x.IsDblAct).Count == 1)
                                {
                                    if (listItem.Value.GroupBy(x => x.OddEvenWeek).Count == 1)
                                    {
                                        // Passing every nested check leaves the cell false,
                                        // matching the rule path in GetAbsRuleMatrix.
                                        continue;
                                    }
                                }
                            }
                        }
                        clashMatrix[listItem.Time] = true;
                    }
                    else
                    {
                        var act = listItem.Value[0];
                        var clashList = this.ListClashAct(act, listItem.Time.Value, null);
                        clashMatrix[listItem.Time] = clashList != null && clashList.Count > 0;
                    }
                }
            }
            return clashMatrix;
        }

        /// <summary>
        /// Returns the items from CollectClashSources with each non-null ClashAct replaced by the
        /// result of its Clone(). A null or empty result is passed through as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<VcLsnActClashSourceItem> ListClashSource(EnVCLessonAct enVCLessonAct)
        {
            var clashSourceList = this.CollectClashSources(enVCLessonAct);
            if (clashSourceList == null || clashSourceList.Count == 0)
                return clashSourceList;
            foreach (var item in clashSourceList)
                if (item.ClashAct != null)
                    item.ClashAct = item.ClashAct.Clone();
            return clashSourceList;
        }

        /// <summary>
        /// Lists why an act clashes, one item per clashing act, except that only the first
        /// subject-special item is kept. The checks run in a fixed order: subject special, then
        /// classroom, then teacher. The first one that reports decides the kind, and an act passing
        /// all three, such as one that only shares a squad, becomes a Mutex item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IList<VcLsnActClashSourceItem> CollectClashSources(EnVCLessonAct enVCLessonAct)
        {
            // A double act is checked at its start time and at the next slot, and the two results
            // are merged.
            var clashActList = enVCLessonAct.IsDblAct ?
                this.ListClashAct(enVCLessonAct, enVCLessonAct.TimeValue, enVCLessonAct.Time.GetNext().Value, null) :
                this.ListClashAct(enVCLessonAct, enVCLessonAct.TimeValue, null);

            // Returns null, not an empty list, when nothing clashes.
            if (clashActList == null || clashActList.Count == 0)
                return null;

            var clashSourceList = new List<VcLsnActClashSourceItem>();
            var lesson = LessonData.LessonsDict()[enVCLessonAct.LessonId];
            foreach (var clashAct in clashActList)
            {
                var clashLesson = LessonData.LessonsDict()[clashAct.LessonId];
                clashLesson.DataPower = this;
                var clashItem = new VcLsnActClashSourceItem() { ClashAct = clashAct };
                string x;

                //科目互斥检查
                IList<EnVCSubjectSpecialRule> ilist = null;
                // The subject special rule list is only passed when DoHelper.IsSchdule is false;
                // otherwise the checker gets null.
                if (!DoHelper.IsSchdule)
                    ilist = this.dataProviderRlnAndRule.Data.ListSubjectSpecialRule;
                x = lesson.GetChecker().SubjectSpecial(clashLesson, ilist);
                if (x != null)
                {
                    clashItem.ClashKind = ClashKind.SubjectSpecial;
                    if (!clashSourceList.Any(y => y.ClashKind == ClashKind.SubjectSpecial))
                        clashSourceList.Add(clashItem);
                    continue;
                }

                //机房检查
                x = lesson.GetChecker().CheckClassRoom(clashLesson);
                if (x != null)
                {
                    // The checker's non-null message is used as the key for GetEntityFromKey.
                    clashItem.ClashEntity = this.GetEntityFromKey(x) as IRootEntity;
                    clashItem.ClashKind = ClashKind.Classroom;
                    clashSourceList.Add(clashItem);
                    continue;
                }

                //教师检查
                IList<EnVCTeacherSpecialRule> ilist2 = null;
                if (!DoHelper.IsSchdule)
                    ilist2 = this.dataProviderRlnAndRule.Data.ListTeacherSpecialRule;
                x = lesson.GetChecker().CheckTeacher(clashLesson, ilist2);
                if (x != null)
                {
                    // Only this one fixed message yields TeacherSpecial with no entity. Any other
                    // message is resolved to an entity through GetEntityFromKey.
                    if (x == "老师倒休冲突")//此处将倒休规则作为一特例，其他老师规则不作处理
                    {
                        clashItem.ClashKind = ClashKind.TeacherSpecial;
                        clashSourceList.Add(clashItem);
                    }
                    else
                    {
                        clashItem.ClashEntity = this.GetEntityFromKey(x) as IRootEntity;
                        clashItem.ClashKind = ClashKind.Teacher;
                        clashSourceList.Add(clashItem);
                    }
                    continue;
                }
                clashItem.ClashKind = ClashKind.Mutex;
                clashSourceList.Add(clashItem);
            }
            return clashSourceList;
        }

        /// <summary>
        /// Handles both slots of a double act. Acts found at time2 are appended to the time1 list
        /// unless an act with the same AutoId is already there, and the time1 list itself is
        /// returned. If one list is null, the other is returned, and if both are null the result is
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IList<EnVCLessonActEgn> ListClashAct(EnVCLessonAct enVCLessonAct, int time1, int time2, ISet20<long> exceptActIdSet)
        {
            var clashList1 = this.ListClashAct(enVCLessonAct, time1, exceptActIdSet);
            var clashList2 = this.ListClashAct(enVCLessonAct, time2, exceptActIdSet);
            if (clashList1 == null)
                return clashList2;
            if (clashList2 == null)
                return clashList1;
            foreach (var clashAct in clashList2)
                if (!clashList1.Any(x => x.AutoId == clashAct.AutoId))
                    clashList1.Add(clashAct);
            return clashList1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IList<EnVCLessonActEgn> ListClashAct(EnVCLessonAct enVCLessonAct, int timeValue, ISet20<long> exceptActIdSet)
        {
            // A time value of 0 is never checked and gives null.
            if (timeValue == 0)
                return null;

            List<EnVCLessonActEgn> clashList = null;

            var curLessonAct = enVCLessonAct;
            var curLessonIds = enVCLessonAct.Lesson.ExSquadIdList;
            var curLesson = LessonData.LessonsDict()[curLessonAct.LessonId];
            // CurrentAct and DataPower are set on the shared lesson objects in LessonsDict that
            // the checkers below are called on. Nothing resets them, so they stay set after the
            // call.
            curLesson.CurrentAct = curLessonAct;
            curLesson.DataPower = this;

            // Candidates share a squad, teacher or classroom, or are an assemblage act at
            // exactly the same slot and kind. The checks below decide which candidates really
            // clash.
            var actList = this.AtEditSchedule.TimeActDict()[timeValue].Values.Where(x =>
                  x.Lesson.ExSquadIdList.Any(y => curLessonIds.Contains(y)) ||
                  x.Lesson.ExTeacherIdList.Any(y => curLesson.Lesson.ExTeacherIdList.Contains(y)) ||
                  x.Lesson.ExClassroomIdList.Any(y => curLesson.Lesson.ExClassroomIdList.Contains(y)) ||
                  (x.Lesson.CombinedKind == LessonCombinedKind.Assemblage && x.AutoId != enVCLessonAct.ParentId && enVCLessonAct.Time == x.Time && enVCLessonAct.IsDblAct == x.IsDblAct && x.TimeValue == enVCLessonAct.TimeValue)
                  ).ToList();

            // Holds the one alternate-week partner that is tolerated at this time.
            EnVCLessonActEgn clashLsnActFirst = null;

            // In scheduling mode the rule lists stay null and the checkers get null.
            IList<EnVCTeacherSpecialRule> ListTeachSpecialRuleTmp = null;
            if (!DoHelper.IsSchdule)
                ListTeachSpecialRuleTmp = this.dataProviderRlnAndRule.Data.ListTeacherSpecialRule;

            IList<EnVCSubjectSpecialRule> ListSubjSpecialRuleTmp = null;
            if (!DoHelper.IsSchdule)
                ListSubjSpecialRuleTmp = this.dataProviderRlnAndRule.Data.ListSubjectSpecialRule;

            foreach (var clashLsnActElement in actList)
            {
                // The act placed at this time is among the acts of the time, and is no clash of its own.
                if (clashLsnActElement.AutoId == enVCLessonAct.AutoId)
                    continue;
                if (exceptActIdSet != null && exceptActIdSet.Contains(clashLsnActElement.AutoId))
                    continue;

                var clashLesson = LessonData.LessonsDict()[clashLsnActElement.LessonId];
                clashLesson.CurrentAct = clashLsnActElement;
                clashLesson.DataPower = this;

                // A candidate clashes if it shares a squad or fails the teacher or subject special
                // check. It also clashes if it fails the classroom check, but that check runs only
                // when this lesson's ClassroomCount is above zero. Candidates that pass all of
                // these are dropped.
                if (curLessonIds.Intersect(clashLsnActElement.Lesson.ExSquadIdList).Count() > 0 ||
                    curLesson.GetChecker().CheckTeacher(clashLesson, ListTeachSpecialRuleTmp) != null ||
                    curLesson.GetChecker().SubjectSpecial(clashLesson, ListSubjSpecialRuleTmp) != null ||
                    (curLesson.Lesson.ClassroomCount > 0 && curLesson.GetChecker().CheckClassRoom(clashLesson) != null))
                {
                    // The list is created before the odd/even skip, so a time whose only clash is
                    // skipped returns an empty list, not null.
                    if (clashList == null)
                        clashList = new List<EnVCLessonActEgn>();
                    // When both lessons run on alternate weeks, the first clashing act with the
                    // other week parity, the same double-ness and the same TimeValue is taken as
                    // sharing the slot and is skipped. Later such acts are still reported. For
                    // example, an odd-week act meeting one even-week act gets no clash; meeting
                    // two, it gets the second.
                    if (curLessonAct.Lesson.OddEvenWeek != TimeOddEven.EveryWeek && clashLsnActElement.Lesson.OddEvenWeek != TimeOddEven.EveryWeek)
                    {
                        if (clashLsnActFirst == null && clashLsnActElement.OddEvenWeek != curLessonAct.OddEvenWeek && clashLsnActElement.IsDblAct == curLessonAct.IsDblAct && clashLsnActElement.TimeValue == curLessonAct.TimeValue)
                            clashLsnActFirst = clashLsnActElement;
                        if (clashLsnActFirst != null && clashLsnActFirst == clashLsnActElement)
                        {
                            continue;
                        }
                    }
                    // The parent act of an assemblage lesson is never reported as clashing
                    // with its own child.
                    if (!(clashLsnActElement.Lesson.CombinedKind == LessonCombinedKind.Assemblage && clashLsnActElement.AutoId == enVCLessonAct.ParentId))
                        clashList.Add(clashLsnActElement);
                }
            }
            return clashList;
        }
        #endregion

        #region initialize

        /// <summary>
        /// initialize abstract rule object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void InitAbsRule_Lesson()
        {
            // Rebuilds the lesson rule table from scratch, with one entry per lesson keyed by its
            // AutoId.
            RuleData.GetLessonRules().Clear();
            foreach (var lesson in this.LessonData.Lessons())
            {
                var itemRuleMatrix = new LessonRule(this.Solution);
                itemRuleMatrix.SetLesson(lesson.Lesson);

                // Every time starts with an empty source list so AddEntityRuleSources can append
                // to any cell.
                foreach (var time in this.Solution.EachTime())
                    itemRuleMatrix.GetRuleSourcesMatrix()[time] = new List<VcLsnActRuleSourceItem>();
                // Sources are appended in a fixed order: subject, teachers, squads, grades,
                // classrooms, and then the grade lesson or the lesson itself. This order fixes the
                // Sequence codes given below.
                if (lesson.Lesson.Subject1Id > 0)
                    this.AddRuleSourcesForEntity(this.dataProviderBaseData.TryGetSubject(lesson.Lesson.Subject1Id), itemRuleMatrix.GetRuleSourcesMatrix());
                foreach (var tchId in lesson.Lesson.EachTeacherId())
                    this.AddRuleSourcesForEntity(this.dataProviderBaseData.TryGetTeacher(tchId), itemRuleMatrix.GetRuleSourcesMatrix());
                // Grades are collected in a set so a grade shared by several squads is added once;
                // grade id 0 is skipped.
                var gradeIdSet = new SortedSet20<long>();
                foreach (var squadId in lesson.Lesson.EachSquadId())
                {
                    var tmpsquad = this.dataProviderBaseData.TryGetSquad(squadId);
                    this.AddRuleSourcesForEntity(tmpsquad, itemRuleMatrix.GetRuleSourcesMatrix());
                    gradeIdSet.Add(tmpsquad.GradeId);
                }
                foreach (var gradeId in gradeIdSet)
                    if (gradeId > 0)
                        this.AddRuleSourcesForEntity(this.dataProviderBaseData.TryGetGrade(gradeId), itemRuleMatrix.GetRuleSourcesMatrix());
                foreach (var clsId in lesson.Lesson.EachClassroomId())
                    this.AddRuleSourcesForEntity(this.dataProviderBaseData.TryGetClassroom(clsId), itemRuleMatrix.GetRuleSourcesMatrix());
                // A lesson linked to a grade lesson takes that grade lesson's rules instead of its
                // own.
                if (lesson.Lesson.GradeLessonId > 0)
                {
                    var gradeLesson = this.dataProviderLesson.TryGetGradeLesson(lesson.Lesson.GradeLessonId);
                    this.AddRuleSourcesForEntity(gradeLesson, itemRuleMatrix.GetRuleSourcesMatrix());
                }
                else
                    this.AddRuleSourcesForEntity(lesson.Lesson, itemRuleMatrix.GetRuleSourcesMatrix());

                foreach (var time in this.Solution.EachTime())
                {
                    var r1 = AbsRule.Common;
                    var r2 = AbsRule.Common;
                    var actScore = new ActScore();
                    string seqSource = null;
                    foreach (var item in itemRuleMatrix.GetRuleSourcesMatrix()[time])
                    {
                        // Each source at a time gets the code after the previous one, starting
                        // from null, so the codes follow insertion order.
                        seqSource = seqSource.GetNextStringCode("+-0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ");
                        item.Sequence = seqSource;
                        // r1 keeps the highest rule above Common and r2 the lowest below it, while
                        // ActScore counts each non-Common rule.
                        if (item.Rule != AbsRule.Common)
                        {
                            r1 = (item.Rule > AbsRule.Common && item.Rule > r1) ? item.Rule : r1;
                            r2 = (item.Rule < AbsRule.Common && item.Rule < r2) ? item.Rule : r2;
                            actScore.IncreaseType(item.Rule);
                        }
                    }
                    itemRuleMatrix.GetAllSourceScoreMatrix()[time] = actScore;
                    // A rule below Common wins over any rule above it. For example, sources that
                    // are Common, one above and one below give the one below; with only
                    // above-Common sources the highest is taken; with none the cell stays Common.
                    itemRuleMatrix.GetRuleMatrix()[time] = (r2 != AbsRule.Common) ? r2 : r1;
                }
                this.RuleData.GetLessonRules().Add(lesson.Lesson.AutoId, itemRuleMatrix);
            }
        }

        /// <summary>
        /// Appends the entity's own time rules. For subjects, squads, teachers, classrooms and
        /// lessons without a grade lesson, it then passes each entity from
        /// TryGetGroupOfRuleListByEntity back through this method. A group recurses further only if
        /// it is itself one of those kinds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRuleSourcesForEntity(ISlnEntity islnEntity, VcTimeMatrix<IList<VcLsnActRuleSourceItem>> vcTimeMatrix)
        {
            var ilist = this.dataProviderRlnAndRule.TryGetAbsRulesListByEntity(new EntityIdf(islnEntity));
            this.AddEntityRuleSources(islnEntity, ilist, vcTimeMatrix);

            if (islnEntity is EnVCSubject || islnEntity is EnVCSquad || islnEntity is EnVCTeacher || islnEntity is EnVCClassroom || (islnEntity is EnVCLesson && (islnEntity as EnVCLesson).GradeLessonId == 0))
            {
                var ilist2 = this.dataProviderRlnAndRule.TryGetGroupOfRuleListByEntity(new EntityIdf(islnEntity));
                if (ilist2 != null && ilist2.Count > 0)
                {
                    foreach (var item in ilist2)
                        this.AddRuleSourcesForEntity(item, vcTimeMatrix);
                }
            }
        }

        /// <summary>
        /// An entity with no rules adds nothing. Otherwise, each rule at an enabled time with a
        /// value from -2 to 2 becomes a source, and every time left without one gets a Common
        /// source from the same entity. For example, rules at two enabled times, one with value 3,
        /// give one real source and Common everywhere else, including that out-of-range time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEntityRuleSources(ISlnEntity islnEntity, IList<VcTimeAbsRule> ilist, VcTimeMatrix<IList<VcLsnActRuleSourceItem>> vcTimeMatrix)
        {
            if (ilist != null && ilist.Count > 0)
            {
                var tmp = new VcTimeMatrix<bool>(this.Solution);
                foreach (var item in ilist)
                    if (this.Solution.TimeIsEnabled(item.Time) && (int)item.RuleValue >= -2 && (int)item.RuleValue <= 2)
                    {
                        tmp[item.Time] = true;
                        vcTimeMatrix[item.Time].Add(new VcLsnActRuleSourceItem() { RuleEntity = islnEntity, Rule = item.RuleValue });
                    }
                foreach (var time in this.Solution.EachTime())
                    if (!tmp[time])
                        vcTimeMatrix[time].Add(new VcLsnActRuleSourceItem() { RuleEntity = islnEntity, Rule = AbsRule.Common });
            }
        }
        #endregion
    }
}
