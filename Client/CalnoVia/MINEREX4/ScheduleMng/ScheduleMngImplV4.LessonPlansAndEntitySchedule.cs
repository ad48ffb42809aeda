/*
 * Derives per-lesson and per-class scheduling limits from the lesson rules, and gathers the lesson
 * acts shown on one entity's timetable. BuildTeacherGradeLessons fills FuzzyRule's
 * teacher-to-grade-lesson map. BuildLessonSchedules uses CreateLessonSchedule to build one plan
 * per lesson rule, then uses AddToSquadGroup to merge the plans into groups keyed by squad and a
 * level string. Both fill 30 per-day slots of required and optional act counts from an
 * ActTimeSplitter. On the query side, GetScheduleByEntity takes cloned acts from
 * GetEntitySchedule, which uses CollectEntityLessonActs and AddLessonActs. It splits them into
 * placed and unplaced acts and adds rule and clash flags, meetings and blocked-time remarks.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using CalnoVia.MINEREX5.ScheduleMng;
namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        /// <summary>
        /// Maps each teacher to the grade lessons they teach in more than one squad. Only lessons
        /// with a grade lesson id, a first teacher and more than one single act count. A single act
        /// count is LessonActCount minus DblLessonActCount, so 4 and 2 gives 2 and qualifies, while
        /// 3 and 2 gives 1 and is skipped.
        /// </summary>
        private void BuildTeacherGradeLessons()
        {
            foreach (var manager in LessonData.Lessons())
            {
                if (manager.Lesson.GradeLessonId > 0 && manager.Lesson.Teacher1Id > 0 && (manager.Lesson.LessonActCount - manager.Lesson.DblLessonActCount) > 1)
                {
                    IList<GradeLesson> list;
                    // Gets the teacher's list, or creates and registers an empty one the first
                    // time this teacher is seen.
                    if (!FuzzyRule.GetTeacherGradelessons().TryGetValue(manager.Lesson.Teacher1Id, out list))
                    {
                        list = new List<GradeLesson>();
                        FuzzyRule.GetTeacherGradelessons().Add(manager.Lesson.Teacher1Id, list);
                    }
                    var gl = TorsaRen.Extend.TelriRio2.FirstOrDefault(list, item => item.GetGradeLessonId() == manager.Lesson.GradeLessonId);
                    if (gl == null)
                    {
                        gl = new GradeLesson();
                        gl.SetGradeLessonId(manager.Lesson.GradeLessonId);
                        gl.SetSquads(new List<long>());
                        list.Add(gl);
                    }
                    // The squad is added without a duplicate check, so two qualifying lessons of
                    // the same squad count as two entries.
                    gl.GetSquads().Add(manager.Lesson.Squad1Id);
                }
            }
            var allclearid = new HashSet20<long>();
            foreach (KeyValuePair<long, IList<GradeLesson>> pair in FuzzyRule.GetTeacherGradelessons())
            {
                // Walks backwards so that RemoveAt does not shift entries that have not been
                // visited yet. A grade lesson left with one squad entry is not shared and is
                // dropped.
                for (int index = pair.Value.Count - 1; index >= 0; index--)
                {
                    if (pair.Value[index].GetSquads().Count == 1)
                        pair.Value.RemoveAt(index);
                }
                if (pair.Value.Count == 0)
                    allclearid.Add(pair.Key);
            }
            // Teachers whose lists emptied are gathered during the loop and removed afterwards, so
            // the map is not changed while it is being enumerated.
            foreach (var teacherid in allclearid)
                FuzzyRule.GetTeacherGradelessons().Remove(teacherid);
        }

        /// <summary>
        /// Must run after the lesson rules are loaded. It fills FuzzyRule.GetLessonSetsByKey with
        /// one plan per rule, keyed by lesson AutoId, and then builds the squad groups in
        /// FuzzyRule.GetTwoKeyLookup. It also rebuilds DicSquadLessonAllNum from scratch.
        /// </summary>
        private void BuildLessonSchedules()
        {
            //创建教学班课次统计
            foreach (var item in RuleData.GetLessonRules().Values)
            {
                var rule2Item = CreateLessonSchedule(item);
                FuzzyRule.GetLessonSetsByKey().Add(rule2Item.GetLesson().AutoId, rule2Item);
                // A plan is ready only when its maximum daily lessons is positive. It is locked
                // when the lesson has more than one single act.
                rule2Item.SetReady(rule2Item.GetMaxDailyLessons() > 0);
                rule2Item.SetLocked((rule2Item.GetLesson().LessonActCount - rule2Item.GetLesson().DblLessonActCount) > 1);
            }
            foreach (var l2item in FuzzyRule.GetLessonSetsByKey().Values)
            {
                // Standard and multi-resource lessons join the group of their first squad, unless
                // they belong to an assemblage. Assemblage and delamination lessons join a group
                // for each squad in ExSquadIdList. The group's second key is GroupForBalance when
                // set, otherwise TeacherLevel.Level0 followed by the subject id.
                if (l2item.GetLesson().CombinedKind == LessonCombinedKind.Standard || l2item.GetLesson().CombinedKind == LessonCombinedKind.MultiResource)
                {
                    if (l2item.GetLesson().AssemblageId > 0)
                        continue;
                    var squadid = l2item.GetLesson().Squad1Id;
                    if (string.IsNullOrEmpty(l2item.GetLesson().GroupForBalance))
                    {
                        var teacherlevel = CalnoVia.MINEREX.Model.TeacherLevel.Level0 + l2item.GetLesson().Subject1Id.ToString();
                        AddToSquadGroup(l2item, squadid, teacherlevel);
                    }
                    else
                    {
                        var teacherlevel = l2item.GetLesson().GroupForBalance;
                        AddToSquadGroup(l2item, squadid, teacherlevel);
                    }
                }
                if (l2item.GetLesson().CombinedKind == LessonCombinedKind.Assemblage || l2item.GetLesson().CombinedKind == LessonCombinedKind.Delamination)
                {
                    foreach (var squadid in l2item.GetLesson().ExSquadIdList)
                        if (string.IsNullOrEmpty(l2item.GetLesson().GroupForBalance))
                        {
                            var teacherlevel = CalnoVia.MINEREX.Model.TeacherLevel.Level0 + l2item.GetLesson().Subject1Id.ToString();
                            AddToSquadGroup(l2item, squadid, teacherlevel);
                        }
                        else
                        {
                            var teacherlevel = l2item.GetLesson().GroupForBalance;
                            AddToSquadGroup(l2item, squadid, teacherlevel);
                        }
                }
            }

            foreach (var rulesquadLessonAllNumItem in FuzzyRule.GetTwoKeyLookup().Values)
            {
                var clashItemIndexes = rulesquadLessonAllNumItem.GetAllowedDays();
                // clashCount is the number of days on which the group has at least one usable time
                // summed from its lessons. Zero means no day has a usable time, and every day then
                // gets the fixed optional limits 60, 60 and 30.
                var clashCount = TorsaRen.Extend.TelriRio2.Count(clashItemIndexes, item => item > 0);
                if (clashCount == 0)//若资源完全充足
                {
                    for (var i = 0; i < 30; i++)
                    {
                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].AllActTimes = 60;
                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].SglActNum = 60;
                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].DblActNum = 30;
                    }
                }
                else
                {
                    //特殊设置：为了减少当天排同一班级不同课程的概率，若当天可排时槽数常规整体平均分配，还有剩余，可以延后
                    var lessonActCount = rulesquadLessonAllNumItem.GetLessonActCount() - rulesquadLessonAllNumItem.GetDblLessonActCount();
                    // The cycle index comes from integer arithmetic. For example, with 5 usable
                    // days and 2 single acts: (5+1)/2 = 3, plus 1 is 4, 4/2 = 2, minus 1 gives 1.
                    // With one single act or fewer it is 0.
                    rulesquadLessonAllNumItem.SetCycleIndex(lessonActCount - 1 > 0
                                                               ? (((clashCount + 1) / 2 + 1) / lessonActCount - 1)
                                                               : 0);
                    // A group whose maximum daily lessons is not positive has its cycle index
                    // reset to 0, while a positive maximum marks it ready.
                    if (rulesquadLessonAllNumItem.GetMaxDailyLessons() > 0)
                        rulesquadLessonAllNumItem.SetReady(true);
                    else
                        rulesquadLessonAllNumItem.SetCycleIndex(0);
                    // The first splitter argument is LessonActCount minus twice DblLessonActCount.
                    // The splitter spreads these over clashCount days, and its minNum and maxNum
                    // go into the required and optional slots.
                    var shedItem = new ActTimeSplitter(rulesquadLessonAllNumItem.GetLessonActCount() - rulesquadLessonAllNumItem.GetDblLessonActCount() * 2, rulesquadLessonAllNumItem.GetDblLessonActCount(), clashCount);
                    for (var i = 0; i < 30; i++)
                    {
                        // Days with no usable time keep whatever required and optional values the
                        // slots already hold.
                        if (rulesquadLessonAllNumItem.GetAllowedDays()[i] <= 0) continue;
                        rulesquadLessonAllNumItem.GetRequiredLessons()[i].AllActTimes = shedItem.minNum.AllActTimes;
                        rulesquadLessonAllNumItem.GetRequiredLessons()[i].SglActNum = shedItem.minNum.SglActNum;
                        rulesquadLessonAllNumItem.GetRequiredLessons()[i].DblActNum = shedItem.minNum.DblActNum;

                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].AllActTimes = shedItem.maxNum.AllActTimes;
                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].SglActNum = shedItem.maxNum.SglActNum;
                        rulesquadLessonAllNumItem.GetOptionalLessons()[i].DblActNum = shedItem.maxNum.DblActNum;
                    }
                }
            }
            // Every lesson in a group that holds more than one lesson is marked final on its own
            // plan. The plan is found by the lesson AutoId that CreateLessonSchedule keyed it
            // under.
            foreach (var dicitem in FuzzyRule.GetTwoKeyLookup().Values)
            {
                if (dicitem.GetLessons().Count <= 1)
                    continue;
                foreach (var rule2Item in dicitem.GetLessons())
                    FuzzyRule.GetLessonSetsByKey()[rule2Item.AutoId].SetFinal(true);
            }
            DicSquadLessonAllNum.Clear();
            foreach (var dick in FuzzyRule.GetTwoKeyLookup())
            {
                var classid = dick.Key0;
                var level = dick.Key1;
                var dallnum = dick.Value;

                // Key is the squad id, then TeacherLevel.Level1, then the group level. The value
                // puts the summed LessonActCount and the summed DblLessonActCount of the group's
                // lessons on either side of TeacherLevel.Level2.
                var classLevel = classid + TeacherLevel.Level1 + level;
                DicSquadLessonAllNum[classLevel] = TorsaRen.Extend.TelriRio2.Sum(dallnum.GetLessons(), item => item.LessonActCount) + TeacherLevel.Level2 + TorsaRen.Extend.TelriRio2.Sum(dallnum.GetLessons(), item => item.DblLessonActCount);
            }
        }

        /// <summary>
        /// Finds or creates the group for the squad and level string, then adds the lesson to it.
        /// The lesson's act counts, the plan's SquadCount and each of the 30 per-day usable-time
        /// counts are added onto the group's running totals. A lesson listed under several squads
        /// adds into each of those groups.
        /// </summary>
        private void AddToSquadGroup(LockableLessonPlan rule2Item, long squadid, string teacherlevel)
        {
            LessonActPlan rdailynumItem = null;
            if (!FuzzyRule.GetTwoKeyLookup().TryGetValue(squadid, teacherlevel, out rdailynumItem))
            {
                rdailynumItem = new LessonActPlan();
                FuzzyRule.GetTwoKeyLookup().Add(squadid, teacherlevel, rdailynumItem);
            }
            rdailynumItem.GetLessons().Add(rule2Item.GetLesson());
            rdailynumItem.SetLessonActCount(rdailynumItem.GetLessonActCount() + rule2Item.GetLesson().LessonActCount);
            rdailynumItem.SetDblLessonActCount(rdailynumItem.GetDblLessonActCount() + rule2Item.GetLesson().DblLessonActCount);
            rdailynumItem.SetSquadCount(rdailynumItem.GetSquadCount() + rule2Item.GetSquadCount());
            for (var i = 0; i < 30; i++)
                rdailynumItem.GetAllowedDays()[i] += rule2Item.GetAllowedDays()[i];
        }

        /// <summary>
        /// Builds a plan for one lesson rule. SquadCount becomes the number of times whose rule is
        /// not Estop, and each such time also adds one to the count for its day. Required and
        /// optional act limits are then set for each day that has a usable time.
        /// </summary>
        private LockableLessonPlan CreateLessonSchedule(LessonRule lessonRuleItem)
        {
            var rule2Item = new LockableLessonPlan();
            rule2Item.SetLesson(lessonRuleItem.GetLesson());
            // Fresh 30-element arrays, one element for each day index used by the per-day loops.
            rule2Item.SetFirstGroups(new LessonsNum[30]);
            rule2Item.SetSecondGroups(new LessonsNum[30]);
            rule2Item.SetActSlots(new int[30]);
            // Counts every time where the rule is not Estop, both in total and per day.
            foreach (var time in Solution.EachTime())
                if (lessonRuleItem.GetRuleMatrix()[time] != AbsRule.Estop)
                {
                    rule2Item.SetSquadCount(rule2Item.GetSquadCount() + 1);
                    rule2Item.GetAllowedDays()[time.Day]++;
                }
            var enableDays = TorsaRen.Extend.TelriRio2.Count(rule2Item.GetAllowedDays(), item => item > 0);
            // With no usable time at all, optional slots get the same fixed limits as an
            // unrestricted squad group.
            if (enableDays == 0)//循环时间片下无冲突
            {
                for (var i = 0; i < 30; i++)
                {
                    rule2Item.GetOptionalLessons()[i].AllActTimes = 60;
                    rule2Item.GetOptionalLessons()[i].SglActNum = 60;
                    rule2Item.GetOptionalLessons()[i].DblActNum = 30;
                }
                return rule2Item;
            }
            var lesson = rule2Item.GetLesson();
            // dnactcount is the number of single acts. For example, LessonActCount 5 with
            // DblLessonActCount 2 gives 3.
            var dnactcount = lesson.LessonActCount - lesson.DblLessonActCount;
            // 若从周期天优化总量到可排时槽资源优化总量时，可能增加排课冲突的概率，所以只在2次或2次以上的情况下才进行调整
            if (dnactcount > 1)
            {
                // Integer arithmetic, for example 7 usable days and 2 single acts: (7+1)/2 = 4,
                // plus 1 is 5, 5/2 = 2, minus 1 gives 1. A negative maximum daily lessons resets
                // it to 0.
                rule2Item.SetCycleIndex(((enableDays + 1) / 2 + 1) / dnactcount - 1);
                if (rule2Item.GetMaxDailyLessons() < 0)
                    rule2Item.SetCycleIndex(0);
            }
            // Same split as for squad groups, but over this lesson's own usable days instead of a
            // group's.
            var st2 = new ActTimeSplitter(lesson.LessonActCount - lesson.DblLessonActCount * 2, lesson.DblLessonActCount, enableDays);
            for (var i = 0; i < 30; i++)
            {
                if (rule2Item.GetAllowedDays()[i] > 0)
                {
                    rule2Item.GetRequiredLessons()[i].AllActTimes = st2.minNum.AllActTimes;
                    rule2Item.GetRequiredLessons()[i].SglActNum = st2.minNum.SglActNum;
                    rule2Item.GetRequiredLessons()[i].DblActNum = st2.minNum.DblActNum;

                    rule2Item.GetOptionalLessons()[i].AllActTimes = st2.maxNum.AllActTimes;
                    rule2Item.GetOptionalLessons()[i].SglActNum = st2.maxNum.SglActNum;
                    rule2Item.GetOptionalLessons()[i].DblActNum = st2.maxNum.DblActNum;
                }
            }
            return rule2Item;
        }

        /// <summary>
        /// Returns null when the entity has no acts. Otherwise it fills a ScheduleByEntity with
        /// cloned acts from GetEntitySchedule. Placed acts go to ScheduleActList with rule and
        /// clash flags, and unplaced acts go to TaskActList. Meeting times and blocked-time remarks
        /// are appended afterwards, and when toMatrix is true the list is laid onto the cell matrix
        /// of Solution.
        /// </summary>
        public CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity GetScheduleByEntity(IRootEntity entity, bool toMatrix)
        {
            var list = GetEntitySchedule(entity);
            if (list == null)
                return null;
            var entityIdf = new EntityIdf(entity);
            var result = new ScheduleByEntity()
            {
                Entity = dataProviderBaseData.GetEntity(entityIdf),
                TaskActList = new List<EnVCLessonAct>(),
                ScheduleActList = new List<ISchActDt>(),
                PreScheduleList = dataProviderLesson.Data.PreScheduleList,
                LessonProvider = dataProviderLesson,
                BaseDataProvider = dataProviderBaseData
            };
            if (entity is EnVCTeacher)
            {
                // Teachers can have several managers, whose names are joined with
                // TeacherLevel.Level1 as the separator. Other entities get the name of at most one
                // manager, and ManagerInfo stays null when none is found.
                var managerIdfs = dataProviderLesson.TryGetManagerOfList(entityIdf, dataProviderBaseData);
                result.ManagerInfo = managerIdfs != null && managerIdfs.Count > 0
                                         ? string.Join(TeacherLevel.Level1, TorsaRen.Extend.TelriRio2.ToArray(TorsaRen.Extend.TelriRio2.Select(managerIdfs, item => item.Name)))
                                         : null;
            }
            else
            {
                var managerIdf = dataProviderLesson.TryGetManagerByEntity(entityIdf, dataProviderBaseData);
                result.ManagerInfo = managerIdf == null ? null : managerIdf.Name;
            }
            foreach (var item in list)
            {
                if (item.IsInSchedule)
                {
                    var ln=new ScheActDt_LsnAct();
                    ln.LsnAct = item;
                    // Both arrays are sized by the act's length. Only element 0 is filled for a
                    // single act, and elements 0 and 1 are filled for a double act.
                    ln.IsClashValues = new bool[item.Length];
                    ln.RuleValues = new AbsRule[item.Length];
                    result.ScheduleActList.Add(ln);
                }
                    
                else
                    result.TaskActList.Add(item);
            }
            var absMatrix = GetAbsRuleMatrix(entity);
            var clashMatrix = GetClashMatrix(entity);
            // Only the ScheActDt_LsnAct entries added just above are in the list at this point, so
            // each gets its flags before meetings and remarks are appended.
            foreach (var atom in result.ScheduleActList)
            {
                if (atom is ScheActDt_LsnAct)
                {
                    var ln = atom as ScheActDt_LsnAct;
                    var time = ln.LsnAct.Time;
                    ln.RuleValues[0] = absMatrix[time];
                    ln.IsClashValues[0] = clashMatrix[time];
                    if (ln.LsnAct.IsDblAct)
                    {
                        // A double act covers its start time and the next time, so the second
                        // flags are read at time.GetNext().
                        time = time.GetNext();
                        ln.RuleValues[1] = absMatrix[time];
                        ln.IsClashValues[1] = clashMatrix[time];
                    }
                }
            }
            // Only teachers and classrooms show meetings. A meeting time is added only when
            // Solution reports that time as enabled.
            if (result.Entity is EnVCTeacher || result.Entity is EnVCClassroom)
            {
                var mtnList = dataProviderLesson.TryGetMeetingListByEntity(entityIdf);
                if (mtnList != null && mtnList.Count > 0)
                {
                    foreach (var mtn in mtnList)
                    {
                        foreach (var mtnTime in mtn.ExTimes)
                        {
                            if (Solution.TimeIsEnabled(mtnTime, false))
                                result.ScheduleActList.Add(new SchAtomDt_Meeting
                                {
                                    MtnAct = new EnVCMeetingAct { MeetingId = mtn.AutoId, TimeValue = mtnTime.Value }
                                });
                        }
                    }
                }
            }
            // Every time in the solution whose time-matrix cell has a non-empty label adds a
            // remark atom. Nothing is added when the entity has no entity rule.
            EntityRuleState rule2Item;
            if (RuleData.GetEntityRules().TryGetValue(entityIdf, out rule2Item))
            {
                foreach (var mtnTime in Solution.EachTime())
                {
                    var remarks = rule2Item.GetTimeMatrix()[mtnTime].GetLabel();
                    if (!string.IsNullOrEmpty(remarks))
                        result.ScheduleActList.Add(new SchAtomDt_EstopRemarks { EstopRemarks = remarks, Time = mtnTime });
                }
            }

            if (toMatrix)
                result.ActListToCellMatrix(Solution);
            return result;
        }
        /// <summary>
        /// Returns a new list holding Clone() of each collected act, or null when nothing was
        /// collected. CollectEntityLessonActs returns the act objects held by the edit schedule
        /// itself.
        /// </summary>
        public IList<EnVCLessonActEgn> GetEntitySchedule(ISlnEntity entity)
        {
            var list = CollectEntityLessonActs(entity);
            if (list == null)
                return null;
            var r = new List<EnVCLessonActEgn>();
            foreach (var eActEgn in list)
            {
                r.Add(eActEgn.Clone());
            }
            return r;
        }
        /// <summary>
        /// Collects the acts for a squad, teacher, classroom or subject, and throws for any other
        /// entity type. For teachers and classrooms, acts that a custom act assigns elsewhere are
        /// removed, and custom acts assigned to the entity are added. Returns null when the
        /// resulting list is empty.
        /// </summary>
        internal IList<EnVCLessonActEgn> CollectEntityLessonActs(ISlnEntity entity)
        {


            List<EnVCLessonActEgn> otherList = new List<EnVCLessonActEgn>();

            EntityIdf idf = new EntityIdf(entity);
            if (entity is EnVCSquad)
            {
                if (LessonData.GetEntityLessonsDict().ContainsKey(idf))
                {
                    // Squad acts come from the edit schedule's squad timetable, looked up by the
                    // squad's AutoId. The lookup happens only when the squad has an entry among
                    // the entity lessons.
                    ADtSquadSchedule squadAdt = AtEditSchedule.SquadSchedule()[entity.AutoId];
                    foreach (var actEgn in squadAdt.ActList)
                    {
                        // Delamination acts are shown on the class timetable only while
                        // DoHelper.IsSchdule is set.
                        if (DoHelper.IsSchdule || actEgn.Lesson.CombinedKind != LessonCombinedKind.Delamination)
                            otherList.Add(actEgn);
                    }
                }
            }
            else if (entity is EnVCTeacher)
            {
                if (LessonData.GetEntityLessonsDict().ContainsKey(idf))
                {
                    foreach (var id in LessonData.GetEntityLessonsDict()[idf])
                    {
                        var manager = LessonData.LessonsDict()[id];
                        AddLessonActs(manager, otherList);
                    }
                }
            }
            else if (entity is EnVCClassroom)
            {
                if (LessonData.GetEntityLessonsDict().ContainsKey(idf))
                {
                    foreach (var id in LessonData.GetEntityLessonsDict()[idf])
                    {
                        var manager = LessonData.LessonsDict()[id];
                        AddLessonActs(manager, otherList);
                    }
                }
            }
            else if (entity is EnVCSubject)
            {
                // A subject with no lessons returns null at once, so custom acts are never looked
                // at for it.
                bool isSubject = false;
                foreach (var lm in LessonData.Lessons())
                {
                    var lesson = lm.Lesson;
                    if (lesson.Subject1Id == entity.AutoId)
                    {
                        AddLessonActs(lm, otherList);
                        isSubject = true;
                    }
                }
                if (!isSubject)
                {
                    return null;
                }
            }
            else
                throw new Exception("ScheduleMngImplV4.GetEntitySchedule(ISlnEntity entity)传递了错误的实体");
            //获取自定义任务
            var allCustomAct = dataProviderLesson.Data.CustomActs;
            List<EnVCCustomAct> customList = null;
            var allCusId = TorsaRen.Extend.TelriRio2.ToList(TorsaRen.Extend.TelriRio2.Select(allCustomAct, item => item.ActId));
            // Lesson acts whose id appears among the custom acts. Each gets its Lesson re-attached
            // from its manager, and because these are the objects stored in LessonActDict, the
            // assignment changes them there too.
            var allLessonActs = TorsaRen.Extend.TelriRio2.ToList(TorsaRen.Extend.TelriRio2.Select(
                                    TorsaRen.Extend.TelriRio2.Where<KeyValuePair<long, EnVCLessonAct>>(LessonData.GetLessonActDict(), item => allCusId.Contains(item.Key)),
                                    item => item.Value));

            foreach (var lAct in allLessonActs)
                lAct.Lesson = LessonData.LessonsDict()[lAct.LessonId]?.Lesson;
            if (entity is EnVCTeacher)
            {
                customList = TorsaRen.Extend.TelriRio2.ToList(TorsaRen.Extend.TelriRio2.Where(allCustomAct, item => System.Linq.Enumerable.Contains(item.ExTeacherIdList, entity.AutoId)));
                // Acts that list this teacher and have exactly one teacher with entries among the
                // entity lessons. When a custom act for such an act does not list this teacher,
                // the act is removed from the teacher's list.
                var teaaddList = TorsaRen.Extend.TelriRio2.Where(allLessonActs, item => System.Linq.Enumerable.Contains(item.Lesson.EachTeacherId(), entity.AutoId) && TorsaRen.Extend.TelriRio2.Count(item.Lesson.EachTeacherId(), TeacherId1 => LessonData.GetEntityLessonsDict().ContainsKey(new EntityIdf(typeof(EnVCTeacher), TeacherId1))) == 1);
                foreach (var act in teaaddList)
                {
                    var custom = TorsaRen.Extend.TelriRio2.FirstOrDefault(allCustomAct, item => item.ActId == act.AutoId);
                    if (custom != null)
                    {
                        if (!custom.ExTeacherIdList.Contains(entity.AutoId))
                        {
                            var act1 = act;
                            var eVCActEgn = TorsaRen.Extend.TelriRio2.FirstOrDefault(otherList, item => item.AutoId == act1.AutoId);
                            if (eVCActEgn != null)
                                otherList.Remove(eVCActEgn);
                        }
                    }
                }
            }
            if (entity is EnVCClassroom)
            {
                customList = TorsaRen.Extend.TelriRio2.ToList(TorsaRen.Extend.TelriRio2.Where(allCustomAct, item => item.Classroom1Id == entity.AutoId));
                // Same rule for classrooms: an act whose custom record names another classroom in
                // Classroom1Id is taken off this classroom's list.
                var classroomddList = TorsaRen.Extend.TelriRio2.Where(allLessonActs, item => System.Linq.Enumerable.Contains(item.Lesson.EachClassroomId(), entity.AutoId) && TorsaRen.Extend.TelriRio2.Count(item.Lesson.EachClassroomId(), ClassroomId1 => LessonData.GetEntityLessonsDict().ContainsKey(new EntityIdf(typeof(EnVCClassroom), ClassroomId1))) == 1);
                foreach (var act in classroomddList)
                {
                    var custom = TorsaRen.Extend.TelriRio2.FirstOrDefault(allCustomAct, item => item.ActId == act.AutoId);
                    if (custom != null)
                    {
                        if (custom.Classroom1Id != entity.AutoId)
                        {
                            var act1 = act;
                            var eVCActEgn = TorsaRen.Extend.TelriRio2.FirstOrDefault(otherList, item => item.AutoId == act1.AutoId);
                            if (eVCActEgn != null)
                                otherList.Remove(eVCActEgn);
                        }
                    }
                }
            }
            // customList is set only for teachers and classrooms, so squads and subjects never
            // reach this step.
            if (customList != null && customList.Count > 0)
            {
                foreach (var item in customList)
                {
                    if (otherList == null)
                        otherList = new List<EnVCLessonActEgn>();
                    // A custom act already in the list is not added again. Otherwise its lesson is
                    // looked up and the act is skipped if there is no lesson. If there is, the
                    // stored act is wrapped and marked as placed.
                    if (!TorsaRen.Extend.TelriRio2.Any(otherList, a => a.AutoId == item.ActId))//若其他任务列表中还没有这个自定义任务
                    {
                        var lesson = dataProviderLesson.TryGetLesson(item.LessionId);
                        if (lesson == null)
                            continue;
                        otherList.Add(new EnVCLessonActEgn(dataProviderLesson.TryGetLessonAct(item.ActId)) { Lesson = lesson, IsInSchedule = true });
                    }
                }
            }
            return otherList.Count > 0 ? otherList : null;


        }
        /// <summary>
        /// Scans every lesson act in the edit schedule and appends those of this manager's lesson.
        /// The whole dictionary is scanned once for each lesson of the entity, and the appended
        /// acts are the stored objects, not copies.
        /// </summary>
        private void AddLessonActs(LessonManager manager, List<EnVCLessonActEgn> otherList)
        {

            foreach (var act in AtEditSchedule.GetAllLessonActDict().Values)
            {
                if (act.LessonId == manager.Lesson.AutoId)
                    otherList.Add(act);
            }
        }
    }

}
