/*
 * Holds the state of a schedule-editing session and builds a per-period rule matrix for every
 * class, subject, teacher, classroom and resource that has lessons, to judge how hard that entity
 * is to schedule. InitRuleData first creates one rule state per entity. It then stacks rule
 * assignments into each period cell from the entity itself, its grade, area or rule groups, the
 * grades of squads a teacher manages, and meetings, which block periods outright. A second pass
 * folds each cell into one rule, counts usable periods and non-overlapping double-period slots,
 * and totals the acts and double acts the entity's lessons need. ClassifyRuleResult then grades
 * the entity by comparing that demand with that supply. The editing members read the squad
 * schedules of AtEditSchedule to report changes and to move adjusted acts back to their original
 * times.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

using Data;
using Data.Rule;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        /// <summary>
        /// InitRuleData reads entities from the base-data provider, meetings and squad managers
        /// from the lesson provider, and rule lists from the rule provider. All three must be
        /// assigned before it runs, as must Solution, LessonData and RuleData.
        /// </summary>
        internal DataProviderBaseData dataProviderBaseData;
        internal DataProviderLesson dataProviderLesson;
        internal DataProviderRlnAndRule dataProviderRlnAndRule;

        private static PKFunc<int, bool> IntFilterFirst;
        private static PKFunc<int, bool> IntFilterSecond;
        private static PKFunc<EntityIdf, string> EntityIdfToKey;
        private static PKFunc<EnVCLessonAct, long> ActToLongSelector;

        private CalnoVia.MINEREX5.ScheduleMng.ScheduleMngImpl innerScheduleMng;
        private KeyText<bool> initScheduleResult;
        private VcSolution solution;
        private IUIRoot uiRoot;
        private VCLessonData lessonData;
        private RuleIndex ruleData;
        private TeacherLookupCache fuzzyRule;
        private LessonActIndex atEditSchedule;
        /// <summary>
        /// Starts as an empty act instead of null, so reading AtEditScheduleV5 before any drag has
        /// begun yields an object.
        /// </summary>
        private EnVCLessonAct atEditScheduleV5 = new EnVCLessonAct();
        private bool isAdjust;

        private CalnoVia.MINEREX5.ScheduleMng.ScheduleMngImpl InnerScheduleMng { get => this.innerScheduleMng; set => this.innerScheduleMng = value; }

        public KeyText<bool> InitScheduleResult { get => this.initScheduleResult; private set => this.initScheduleResult = value; }
        internal VcSolution Solution { get => this.solution; private set => this.solution = value; }
        internal IUIRoot UI { get => this.uiRoot; private set => this.uiRoot = value; }

        /// <summary>
        /// 课所有数据集合
        /// </summary>
        internal VCLessonData LessonData { get => this.lessonData; private set => this.lessonData = value; }

        public Dictionary<string, string> DicSquadLessonAllNum = new Dictionary<string, string>();

        internal RuleIndex RuleData { get => this.ruleData; private set => this.ruleData = value; }

        internal TeacherLookupCache FuzzyRule { get => this.fuzzyRule; private set => this.fuzzyRule = value; }

        public IList<EnVCTeacherSpecialRule> ListTeacherSpecialRule;//特殊时段

        public LessonActIndex AtEditSchedule { get => this.atEditSchedule; set => this.atEditSchedule = value; }

        /// <summary>
        /// 当前正在拖动编辑的课时活动
        /// </summary>
        internal EnVCLessonAct AtEditScheduleV5 { get => this.atEditScheduleV5; private set => this.atEditScheduleV5 = value; }

        /// <summary>
        /// Returns 0 while LessonData or its act dictionary is still null, so the count can be read
        /// before lesson data is loaded.
        /// </summary>
        public int ActCount
        {
            get
            {
                if (this.LessonData != null && this.LessonData.GetLessonActDict() != null)
                {
                    return this.LessonData.GetLessonActDict().Count;
                }
                return 0;
            }
        }

        public bool IsAdjust { get => this.isAdjust; set => this.isAdjust = value; }

        private object IsLoadTeacherActMsg = false;//加载教师课信息时锁
        /// <summary>
        /// Stops at the first modified squad schedule. AtEditSchedule is dereferenced directly, so
        /// it must be set before this is read.
        /// </summary>
        public bool IsModified
        {
            get
            {
                foreach (ADtSquadSchedule schedule in this.AtEditSchedule.SquadSchedule().Values)
                {
                    if (schedule.IsModified)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Builds a new list on every read by filtering the squad schedules with the
        /// IsSquadModified delegate; changes to the returned list do not affect the schedules.
        /// </summary>
        public List<ADtSquadSchedule> ModifiedList { get => TelriRio2.ToList<ADtSquadSchedule>(TelriRio2.Where<ADtSquadSchedule>(this.AtEditSchedule.SquadSchedule().Values, new PKFunc<ADtSquadSchedule, bool>(DelegateCache.Instance.IsSquadModified))); }

        public List<DtOperation> HistoryOptions = new List<DtOperation>();
        public bool WriteHistory;
        static object _historylock = new object();
        public object _lock = new object();

        /// <summary>
        /// 删除调整的班级课信息
        /// </summary>
        public bool DeleteAdjustChange(List<EnVCTempChangeAct> list)
        {
            // Every temporary change is checked against every squad schedule, so an act that
            // appears in several schedules is cleared once for each schedule that holds it.
            foreach (var adjustschedule in this.AtEditSchedule.SquadSchedule().Values)
            {
                foreach (EnVCTempChangeAct tempAct in list)
                {
                    // An edited act matches a temporary change when its AutoId equals the change's
                    // ActId; schedules that hold no such act are passed over.
                    EnVCLessonActEgn editact = adjustschedule.ActList.FirstOrDefault(item => item.AutoId == tempAct.ActId);
                    if (editact != null)
                    {
                        // The act's entry in the lesson dictionary gives the time it had before
                        // adjustment, which becomes the target of the clearing move.
                        EnVCLessonAct orignlact = this.LessonData.GetLessonActDict()[tempAct.ActId];
                        // Each match is wrapped as a single-item operation moving the act from its
                        // current time back to the original time, so ClearAct handles it like any
                        // other recorded move.
                        this.ClearAct(new DtOperation
                        {
                            Details = new List<DtOperationItem> {
                                    new DtOperationItem{ Act=editact, From=editact.Time,To=orignlact.Time }
                                }
                        }, false);
                    }
                }
            }

            // Returns true whenever the loops finish; the result does not reflect whether any act
            // was matched.
            return true;
        }

        public MathRuleDele MathRule;

        /// <summary>
        /// 初始化教师或班级或学科或功能教室或学段的规则数据
        /// </summary>
        void InitRuleData()
        {
            //第一次先初始化

            //班级
            foreach (EnVCSquad entity in dataProviderBaseData.EachSquad())
            {
                ISlnEntity slnEntity = entity;
                EntityIdf entityIdf = new EntityIdf(slnEntity);

                // Entities with no lessons get no rule state. The meeting pass and the second pass
                // both rely on RuleData holding only entities present in the entity-lessons
                // dictionary.
                if (!this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                {
                    continue;
                }

                EntityRuleState method;
                // CreateEntityRuleSet registers the new state in RuleData, and the squad's own
                // rules are stacked into its matrix as RuleByEntity.
                method = this.CreateEntityRuleSet(entityIdf);
                this.ApplyEntityRules(entityIdf, RuleSourceKind.RuleByEntity, method.GetTimeMatrix());

                // A grade id of 0 or less means no grade. Otherwise the grade's rules are stacked
                // onto this squad's own matrix as group rules.
                if (entity.GradeId > 0)//班级所属学段的规则
                {
                    EntityIdf entityIdfGrade = new EntityIdf(typeof(EnVCGrade), entity.GradeId);
                    this.ApplyEntityRules(entityIdfGrade, RuleSourceKind.RuleByGroup, method.GetTimeMatrix());
                }

                IList<EnVCGroupOfRule> list;
                // Each rule group the entity belongs to adds one more layer of assignments to the
                // same matrix.
                list = this.dataProviderRlnAndRule.TryGetGroupOfRuleListByEntity(entityIdf);
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        this.ApplyEntityRules(new EntityIdf((ISlnEntity)item), RuleSourceKind.RuleByGroup, method.GetTimeMatrix());
                    }
                }
            }

            //学科
            foreach (EnVCSubject entity in dataProviderBaseData.EachSubject())
            {
                ISlnEntity slnEntity = entity;
                EntityIdf entityIdf = new EntityIdf(slnEntity);

                // Subjects follow the squad path without the grade step.
                if (!this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                {
                    continue;
                }

                EntityRuleState method;
                method = this.CreateEntityRuleSet(entityIdf);
                this.ApplyEntityRules(entityIdf, RuleSourceKind.RuleByEntity, method.GetTimeMatrix());
                IList<EnVCGroupOfRule> list;
                list = this.dataProviderRlnAndRule.TryGetGroupOfRuleListByEntity(entityIdf);
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        this.ApplyEntityRules(new EntityIdf((ISlnEntity)item), RuleSourceKind.RuleByGroup, method.GetTimeMatrix());
                    }
                }
            }

            //教师
            foreach (EnVCTeacher entity in dataProviderBaseData.EachTeacher())
            {
                ISlnEntity slnEntity = entity;
                EntityIdf entityIdf = new EntityIdf(slnEntity);

                if (!this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                {
                    continue;
                }

                EntityRuleState method;
                method = this.CreateEntityRuleSet(entityIdf);
                this.ApplyEntityRules(entityIdf, RuleSourceKind.RuleByEntity, method.GetTimeMatrix());
                IList<EnVCGroupOfRule> list;
                list = this.dataProviderRlnAndRule.TryGetGroupOfRuleListByEntity(entityIdf);
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        this.ApplyEntityRules(new EntityIdf((ISlnEntity)item), RuleSourceKind.RuleByGroup, method.GetTimeMatrix());
                    }
                }
                // Teachers also inherit the rules of the grades of squads they manage, after their
                // own and group rules.
                this.AddTeacherGradeRules(entity, method.GetTimeMatrix());
            }

            //教室
            foreach (EnVCClassroom entity in dataProviderBaseData.EachClassroom())
            {
                ISlnEntity slnEntity = entity;
                EntityIdf entityIdf = new EntityIdf(slnEntity);

                if (!this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                {
                    continue;
                }

                EntityRuleState method;
                method = this.CreateEntityRuleSet(entityIdf);
                this.ApplyEntityRules(entityIdf, RuleSourceKind.RuleByEntity, method.GetTimeMatrix());

                // A classroom with an area id above 0 also takes the area's rules as group rules.
                if (entity.AreaId > 0)
                {
                    EntityIdf entityIdf4 = new EntityIdf(typeof(EnVCArea), entity.AreaId);
                    this.ApplyEntityRules(entityIdf4, RuleSourceKind.RuleByGroup, method.GetTimeMatrix());
                }
            }

            //资源
            foreach (EnVCResource entity in dataProviderBaseData.EachResource())
            {
                ISlnEntity slnEntity = entity;
                EntityIdf entityIdf = new EntityIdf(slnEntity);

                if (!this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                {
                    continue;
                }

                EntityRuleState method;
                method = this.CreateEntityRuleSet(entityIdf);
                // Resources take only their own rules; no group or area layer is applied.
                this.ApplyEntityRules(entityIdf, RuleSourceKind.RuleByEntity, method.GetTimeMatrix());
            }



            //会议：对教师、教室的影响值

            foreach (var item in this.dataProviderLesson.Data.MeetingList)
            {
                // Meetings with no times cannot block anything and are skipped.
                if (item.ExTimes == null || item.ExTimes.Count <= 0)
                {
                    continue;
                }

                //教师
                foreach (var teacherId in item.ExMembeies)
                {
                    // Each meeting member id is treated as a teacher id; members without lessons
                    // are ignored.
                    EntityIdf entityIdf = new EntityIdf(typeof(EnVCTeacher), teacherId);
                    if (this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                    {
                        EntityRuleState method;
                        // Reuses the state created in the teacher loop and creates one only if it
                        // is absent, since CreateEntityRuleSet adds a new key to RuleData.
                        if (!RuleData.GetEntityRules().TryGetValue(entityIdf, out method))
                        {
                            method = this.CreateEntityRuleSet(entityIdf);
                        }

                        foreach (var time in item.ExTimes)
                        {
                            // Meeting times that fall on disabled periods add nothing.
                            if (!Solution.TimeIsEnabled(time, false))
                            {
                                continue;
                            }
                            RuleAssignment baseActInfo = new RuleAssignment();
                            // The assignment records the meeting itself as its source, with kind
                            // RuleByMeeting and rule Estop, so the period is blocked for this
                            // teacher.
                            baseActInfo.SetEntity(new EntityIdf((ISlnEntity)item));
                            baseActInfo.SetActTime(time);
                            baseActInfo.SetRuleSourceKind(RuleSourceKind.RuleByMeeting);
                            baseActInfo.SetAbsRule(AbsRule.Estop);
                            method.GetTimeMatrix()[time].GetAssignments().Add(baseActInfo);
                        }
                    }
                }

                //教室
                if (item.ClassroomId > 0)
                {
                    // The meeting's classroom is blocked the same way as its members, but only
                    // when ClassroomId is above 0.
                    EntityIdf entityIdf = new EntityIdf(typeof(EnVCClassroom), item.ClassroomId);
                    if (this.LessonData.GetEntityLessonsDict().ContainsKey(entityIdf))
                    {
                        EntityRuleState method;
                        if (!RuleData.GetEntityRules().TryGetValue(entityIdf, out method))
                        {
                            method = this.CreateEntityRuleSet(entityIdf);
                        }

                        foreach (var time in item.ExTimes)
                        {
                            if (!Solution.TimeIsEnabled(time, false))
                            {
                                continue;
                            }
                            RuleAssignment baseActInfo = new RuleAssignment();
                            baseActInfo.SetEntity(new EntityIdf((ISlnEntity)item));
                            baseActInfo.SetActTime(time);
                            baseActInfo.SetRuleSourceKind(RuleSourceKind.RuleByMeeting);
                            baseActInfo.SetAbsRule(AbsRule.Estop);
                            method.GetTimeMatrix()[time].GetAssignments().Add(baseActInfo);
                        }
                    }
                }
            }


            //第二次分析对应的数据
            foreach (EntityRuleState value in RuleData.GetEntityRules().Values)
            {
                //分析集合整体情况

                foreach (var time in Solution.EachTime())
                {
                    // Each period cell may hold several assignments from different sources;
                    // ActScore combines their rules into the single rule stored on the cell.
                    RuleTimeCell timeRule = value.GetTimeMatrix()[time];
                    ActScore actScore = new ActScore();
                    foreach (var act in timeRule.GetAssignments())
                    {
                        actScore.IncreaseType(act.GetAbsRule());
                    }
                    timeRule.SetRule(actScore.GetRuleType());
                    // The conflict count ends up holding the number of periods whose combined rule
                    // is not Estop, i.e. the periods this entity can still use.
                    if (timeRule.GetRule() != AbsRule.Estop)
                    {
                        value.SetConflictCount(value.GetConflictCount() + 1);
                    }
                }

                //分析可连堂的起始时间
                foreach (var time in Solution.EachTime())
                {
                    // A start period qualifies for a double period only if the start matrix allows
                    // it, the next period is enabled, and neither period is held by an
                    // Estop rule.
                    value.GetTimeMatrix()[time].SetEnabled(dataProviderRlnAndRule.DblLsnStartTimeMatrix[time] && Solution.TimeIsEnabled(time.GetNext(), false) && value.GetTimeMatrix()[time].GetRule() != AbsRule.Estop && value.GetTimeMatrix()[time.GetNext()].GetRule() != AbsRule.Estop);
                }

                //统计可连堂的时段数
                VcTimeMatrixFlag flag = new VcTimeMatrixFlag(Solution);
                // Counts double-period slots without overlap: a counted start flags both its
                // period and the next. If EachTime yields periods 1 to 4 in order and all are
                // enabled starts, 1 is counted, 2 is skipped as flagged, and 3 is counted, giving
                // a rule count of 2.
                foreach (var time in Solution.EachTime())
                {
                    if (value.GetTimeMatrix()[time].GetRule() != AbsRule.Estop && value.GetTimeMatrix()[time].IsEnabled() && !flag[time])
                    {
                        value.SetRuleCount(value.GetRuleCount() + 1);
                        flag[time] = true;
                        flag[time.GetNext()] = true;
                    }
                }



                //分析课程
                IList<long> lessonIds = this.LessonData.GetEntityLessonsDict()[value.GetEntityId()];
                // Resolves the entity's lesson ids to lessons and splits them, with the named
                // delegates, into every-week lessons and odd/even-week lessons.
                List<EnVCLesson> openLessonList = TelriRio2.ToList<EnVCLesson>(TelriRio2.Select<long, EnVCLesson>(lessonIds, new PKFunc<long, EnVCLesson>(this.GetLessonById)));
                IEnumerable<EnVCLesson> everyWeekLessons = TelriRio2.Where<EnVCLesson>(openLessonList, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsEveryWeekStandalone));
                IEnumerable<EnVCLesson> oddEvenWeekLessons = TelriRio2.Where<EnVCLesson>(openLessonList, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsOddEvenWeekStandalone));
                // Two act totals are taken from the odd/even lessons, and only the larger one is
                // later added to the demand.
                List<int> lessonCounts = new List<int>() {
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(oddEvenWeekLessons, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsDoubleWeekLesson)), new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetLessonActCount)),
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(oddEvenWeekLessons, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsOddWeekLesson)), new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetLessonActTotal)),
                };
                // The same two-way split is made for double-lesson acts.
                List<int> dblLessonCounts = new List<int>() {
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(oddEvenWeekLessons, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsEvenWeekOnly)), new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetDblLessonActCount)),
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(oddEvenWeekLessons, new PKFunc<EnVCLesson, bool>(DelegateCache.Instance.IsOddWeekOnly)), new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetDblLessonActTotal)),
                };
                // Sort order holds the act demand. For example, every-week act sums of 10 and
                // odd/even totals of 2 and 3 give 10 + 3 = 13.
                value.SetSortOrder(TelriRio2.Sum<EnVCLesson>(everyWeekLessons, new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetLessonActSum)) + TelriRio2.Max(lessonCounts));
                // Lesson count holds the double-act demand, built the same way from the double-act
                // delegates.
                value.SetLessonCount(TelriRio2.Sum<EnVCLesson>(everyWeekLessons, new PKFunc<EnVCLesson, int>(DelegateCache.Instance.GetDblLessonActSum)) + TelriRio2.Max(dblLessonCounts));

                // Classification runs only after all four counts are set for this entity.
                this.ClassifyRuleResult(value);
            }
        }



        /// <summary>
        /// Compares demand with supply: sort order against usable periods (the conflict count) and
        /// lesson count against double-period slots (the rule count).
        /// </summary>
        private void ClassifyRuleResult(EntityRuleState entityRuleState)
        {
            // Squads get only three grades: Impossibly, Common when act demand exactly fills the
            // usable periods, or Free.
            if (entityRuleState.GetEntityId().EntityTypeName == typeof(EnVCSquad).Name)
            {
                // Demand above supply on either measure can never be met, so the squad is marked
                // Impossibly.
                if (entityRuleState.GetSortOrder() > entityRuleState.GetConflictCount() || entityRuleState.GetLessonCount() > entityRuleState.GetRuleCount())
                {
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Impossibly);
                }
                else
                {
                    entityRuleState.SetAnalysisResult(entityRuleState.GetSortOrder() == entityRuleState.GetConflictCount() ? RuleAnalysisResult.Common : RuleAnalysisResult.Free);
                }
            }
            else
            {
                // Other entities use the same impossibility test but return early so that the
                // finer grades below are reached only when demand fits.
                if ((entityRuleState.GetSortOrder() > entityRuleState.GetConflictCount()) || (entityRuleState.GetLessonCount() > entityRuleState.GetRuleCount()))
                {
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Impossibly);
                    return;
                }
                // Assured is chosen when both demands exactly equal their supplies, leaving no
                // spare period at all.
                if ((entityRuleState.GetSortOrder() == entityRuleState.GetConflictCount()) && entityRuleState.GetLessonCount() == entityRuleState.GetRuleCount())
                {
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Assured);
                    return;
                }

                // Ratios use integer division. With 7 usable periods and 4 acts, 7 / 4 = 1, which
                // is below 2, so the entity is Difficult. The > 0 guards keep a zero demand from
                // being used as a divisor.
                if ((entityRuleState.GetSortOrder() > 0 && (entityRuleState.GetConflictCount() / entityRuleState.GetSortOrder()) < 2) || (entityRuleState.GetLessonCount() > 0 && (entityRuleState.GetRuleCount() / entityRuleState.GetLessonCount()) < 2))
                {
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Difficult);
                    return;
                }

                // With 12 usable periods and 4 acts, 12 / 4 = 3, which is below 4, so the entity
                // is Common.
                if ((entityRuleState.GetSortOrder() > 0 && (entityRuleState.GetConflictCount() / entityRuleState.GetSortOrder()) < 4) || (entityRuleState.GetLessonCount() > 0 && (entityRuleState.GetRuleCount() / entityRuleState.GetLessonCount()) < 4))
                {
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Common);
                }
                else
                {
                    // Reached when every non-zero demand has at least four times its supply. An
                    // entity with zero demand on both measures but some supply also lands here.
                    entityRuleState.SetAnalysisResult(RuleAnalysisResult.Flexible);
                }
            }
        }

        /// <summary>
        /// Creates the rule state with one empty assignment list per period and an Unknown result,
        /// and adds it to RuleData under the entity key, so each entity must be created once only.
        /// </summary>
        private EntityRuleState CreateEntityRuleSet(EntityIdf entityIdf)
        {
            EntityRuleState method;
            method = new EntityRuleState();
            method.SetEntityId(entityIdf);
            method.SetTimeMatrix(new VcTimeMatrix<RuleTimeCell>(this.Solution));
            method.SetAnalysisResult(RuleAnalysisResult.Unknown);
            foreach (var time in this.Solution.EachTime())
            {
                RuleTimeCell cell = new RuleTimeCell();
                cell.SetAssignments(new List<RuleAssignment>());
                method.GetTimeMatrix()[time] = cell;
            }
            this.RuleData.GetEntityRules().Add(entityIdf, method);
            return method;
        }

        /// <summary>
        /// Gathers the grade ids of squads the teacher manages and stacks each grade's rules onto
        /// the teacher's matrix as RuleBySquadManager.
        /// </summary>
        private void AddTeacherGradeRules(EnVCTeacher teacher, VcTimeMatrix<RuleTimeCell> timeMatrix)
        {
            BaseSet20<long> set;
            EntityIdf entityIdf;
            set = new RBTreeSet20<long>();
            entityIdf = new EntityIdf(teacher);

            IList<EntityIdf> managers;
            // Only managers whose entity type is a squad are used; other manager types are passed
            // over.
            managers = this.dataProviderLesson.TryGetManagerOfList(entityIdf, null);
            if (managers != null && managers.Count > 0)
            {
                foreach (var managerlIdf in managers)
                {
                    if (managerlIdf.EntityType == typeof(EnVCSquad))
                    {
                        EnVCSquad enVCSquad;
                        enVCSquad = this.dataProviderBaseData.TryGetSquad(managerlIdf.EntityId);
                        // A grade id of 0 or less means the squad has no grade and adds nothing.
                        if (enVCSquad.GradeId > 0)
                        {
                            set.Add(enVCSquad.GradeId);
                        }
                    }
                }
            }

            // When the teacher manages no graded squad the set stays empty and no grade rules are
            // applied.
            if (set.Count != 0)
            {
                foreach (long gradeId in set)
                {
                    // The grade key is built from the type name and id, the same form the rule
                    // provider is queried with.
                    EntityIdf gradeIdf = new EntityIdf
                    {
                        EntityTypeName = typeof(EnVCGrade).Name,
                        EntityId = gradeId
                    };
                    this.ApplyEntityRules(gradeIdf, RuleSourceKind.RuleBySquadManager, timeMatrix);
                }
            }
        }

        /// <summary>
        /// Does nothing when the entity has no rules. Otherwise it appends one Common assignment to
        /// every period, then raises or lowers those cells that the entity's rules name.
        /// </summary>
        private void ApplyEntityRules(EntityIdf entityIdf, RuleSourceKind ruleSourceKind, VcTimeMatrix<RuleTimeCell> timeMatrix)
        {
            IList<VcTimeAbsRule> list = this.dataProviderRlnAndRule.TryGetAbsRulesListByEntity(entityIdf);
            if (list != null && list.Count != 0)
            {
                // The baseline Common assignment marks that this entity has a say in every period,
                // even where none of its rules names that period.
                foreach (VcTime time in this.Solution.EachTime())
                {
                    ICollection<RuleAssignment> collection = timeMatrix[time].GetAssignments();
                    RuleAssignment baseActInfo = new RuleAssignment();
                    baseActInfo.SetEntity(entityIdf);
                    baseActInfo.SetActTime(time);
                    baseActInfo.SetRuleSourceKind(ruleSourceKind);
                    baseActInfo.SetAbsRule(AbsRule.Common);
                    collection.Add(baseActInfo);
                }
                foreach (VcTimeAbsRule absRule in list)
                {
                    // Only rules at enabled periods with a value from -2 to 2 other than Common are
                    // applied; anything outside that range is ignored.
                    if (this.Solution.TimeIsEnabled(absRule.TimeValue, false) && absRule.RuleValue != AbsRule.Common && (absRule.RuleValue >= AbsRule.Estop && absRule.RuleValue <= AbsRule.Best))
                    {
                        RuleTimeCell timeRule = timeMatrix[absRule.Time];
                        // The last assignment in the cell is the one this call appended just
                        // above, so the rule value overwrites this entity's own entry without
                        // touching assignments from earlier sources.
                        timeRule.GetAssignments()[timeRule.GetAssignments().Count - 1].SetAbsRule(absRule.RuleValue);
                        timeRule.GetAssignments()[timeRule.GetAssignments().Count - 1].SetRemark(absRule.Remark);
                        if (absRule.RuleValue == AbsRule.Estop)
                        {
                            if (!string.IsNullOrEmpty(absRule.Remark))
                            {
                                // Blocking rules with a remark put the remark in front of any
                                // existing cell label, joined by a full-width comma, so the newest
                                // remark comes first.
                                timeRule.SetLabel(string.IsNullOrEmpty(timeRule.GetLabel()) ? absRule.Remark : absRule.Remark + "，" + timeRule.GetLabel());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the teacher grade lessons before the lesson schedules, in that order.
        /// </summary>
        private void RecalculateRules()
        {
            this.BuildTeacherGradeLessons();
            this.BuildLessonSchedules();
        }
    }
}
