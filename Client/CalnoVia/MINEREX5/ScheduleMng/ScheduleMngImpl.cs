/*
 * Builds an editable timetable for one solution and answers queries about it. The constructor runs
 * a fixed chain of build steps, and the first failure stops it. The chain builds a lesson index,
 * then per-entity and per-lesson time rules, then balance data, then the original schedule from
 * provider data, and finally an edit copy with any transient changes applied. Queries such as
 * entity views, rule sources, fail lists and swap analysis read AtEditSchedule together with
 * RuleData. Edits such as drag-drop and locking change only AtEditSchedule and raise
 * ScheduleChanged on UiRoot. IsModified and GetScheduleTransient then compare that copy with
 * OriginalSchedule.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using System.Threading;
using CalnoVia.MINEREX.BizLogic;
using PRyNfW6mjuaTGj2S0j;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    using StringTable;

    /// <summary>
    /// Holds all schedule state for one solution. Every member other than the constructor assumes
    /// that the build chain finished, meaning InitScheduleResult.Key is true. If a step failed, the
    /// properties of the later steps are still null.
    /// </summary>
    public class ScheduleMngImpl
    {
        ////////////////////////////////////////////////////////////////////////////////
        //数据
        ////////////////////////////////////////////////////////////////////////////////

        internal IUIRoot UiRoot;

        /// <summary>
        /// Source of squads, subjects, teachers, classrooms and resources, both for enumeration and
        /// for lookup by id.
        /// </summary>
        internal DataProviderBaseData BaseDataProvider;
        /// <summary>
        /// Source of lessons, acts, entity locks, lesson categories, meetings and manager links.
        /// BuildLessonData and BuildOriginalSchedule read its Data lists.
        /// </summary>
        internal DataProviderLesson LessonDataProvider;
        /// <summary>
        /// This field is assigned in RebuildRuleData, not directly in the constructor. It supplies
        /// the time-axis rules per entity, the rule groups, and the matrix of allowed double-lesson
        /// start times.
        /// </summary>
        internal DataProviderRlnAndRule RlnAndRuleDataProvider;

        ////////////////////////////////////////////////////////////////////////////////
        //属性
        ////////////////////////////////////////////////////////////////////////////////


        public KeyText<bool> InitScheduleResult { get; private set; }

        /// <summary>
        /// Wraps the solution passed to the constructor. Every time matrix in this class is sized
        /// from it, and EachTime and TimeIsEnabled define which times exist and which are usable.
        /// </summary>
        internal VcSolution Solution { get; private set; }
        /// <summary>
        /// Filled by BuildLessonData. It holds bundles keyed by lesson id, a map from entity to
        /// lesson ids (GetEntityIdfSquads), and a map from entity to act ids (GetSquadEntityIdfs).
        /// </summary>
        internal LessonBundleIndex LessonData { get; private set; }
        /// <summary>
        /// Replaced as a whole by RebuildRuleData. It holds one EntityTimeState per member entity
        /// and one LessonPlan per lesson id, and each carries a rule matrix over Solution's times.
        /// </summary>
        internal RuleData RuleData { get; private set; }
        /// <summary>
        /// Rebuilt by RebuildFuzzyRule. It holds teacher grade-lesson groups, one SquadSchedule per
        /// lesson, and GradeSchedule totals keyed by class and balance group.
        /// </summary>
        internal FuzzyRule FuzzyRule { get; private set; }

        /// <summary>
        /// The acts stored here are the same objects as the provider's LessonActList entries, not
        /// copies. Build steps reset some of them in place to unplaced and unlocked.
        /// </summary>
        internal LessonActStore OriginalSchedule { get; private set; }
        /// <summary>
        /// The working copy that every edit changes. Its class matrices point at its own cloned
        /// acts, so the matrix cells and the act dictionary must be updated together, as
        /// ApplyOperation does.
        /// </summary>
        internal LessonActStore AtEditSchedule { get; private set; }

        /// <summary>
        /// Stays null when construction stops early. DragDropAct tolerates that by checking for
        /// null before it tracks an operation.
        /// </summary>
        internal EditTracker EditTracker { get; private set; }

        /// <summary>
        /// Returns true exactly when GetScheduleTransient would produce a non-empty lock list or
        /// act list, because both compare the same lock sets and the same three act fields.
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Any difference in the locked entity sets counts as a change, and so does any act
                // whose pre-schedule flag, lock or time differs.
                if (AtEditSchedule.GetEntityIdfs().Count != OriginalSchedule.GetEntityIdfs().Count)
                    return true;

                // With equal counts, finding every original entity in the edit set proves that the
                // two sets are equal, so no reverse check is needed.
                foreach (EntityIdf entity in (IEnumerable<EntityIdf>)OriginalSchedule.GetEntityIdfs())
                    if (!AtEditSchedule.GetEntityIdfs().Contains(entity))
                        return true;

                foreach (KeyValuePair<long, EnVCLessonAct> item in AtEditSchedule.GetLessonActs())
                {
                    // Both stores hold the same act ids because the edit copy is cloned from the
                    // original. This lookup therefore never misses.
                    EnVCLessonAct srcAct = OriginalSchedule.GetLessonActs()[item.Key];
                    // These are the same three fields that GetScheduleTransient compares. Keep
                    // them in step, or IsModified and the saved transient will disagree.
                    if (item.Value.IsPreSchedule != srcAct.IsPreSchedule
                        || item.Value.IsLocked != srcAct.IsLocked
                        || item.Value.Time != srcAct.Time)
                        return true;
                }

                return false;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////
        //方法
        ////////////////////////////////////////////////////////////////////////////////

        public ScheduleMngImpl(IUIRoot UI, EnVCSolution solution, DataProviderBaseData baseDataProvider,
            DataProviderLesson lessonProvider, DataProviderRlnAndRule rlnAndRuleProvider,
            EditTracker editTracker, DtScheduleTransient transient)
        {
            // UiRoot may be null. Every notify call in this class checks for that first.
            UiRoot = UI;
            // Solution has to exist before any build step, because each step sizes its matrices
            // from it.
            Solution = new VcSolution(solution);
            BaseDataProvider = baseDataProvider;
            LessonDataProvider = lessonProvider;

            // Build steps run in order and the first failure stops construction. Later steps
            // depend on the lesson index and on the original schedule.
            InitScheduleResult = BuildLessonData();
            // On failure InitScheduleResult keeps the failing step's result, including its
            // message. Callers must check Key before using the object.
            if (!InitScheduleResult.Key)
                return;

            // RebuildRuleData also stores the rule provider, which the later steps read through
            // RlnAndRuleDataProvider.
            InitScheduleResult = RebuildRuleData(rlnAndRuleProvider);
            if (!InitScheduleResult.Key)
                return;

            // The balance rules read RuleData's lesson time rules, so this step must come after
            // RebuildRuleData.
            InitScheduleResult = RebuildFuzzyRule();
            if (!InitScheduleResult.Key)
                return;

            // The original schedule must exist before the edit schedule, because BuildEditSchedule
            // clones its acts and copies its lock set and matrices.
            InitScheduleResult = BuildOriginalSchedule();
            if (!InitScheduleResult.Key)
                return;

            InitScheduleResult = BuildEditSchedule(transient);
            if (!InitScheduleResult.Key)
                return;

            // The tracker is created only after every build step has succeeded.
            this.EditTracker = new EditTracker();

            // In test runs the freshly built schedule is validated, and the first problem is
            // thrown.
            if (VCClientAppCommon.IsApplicationTesting)
            {
                // The validator checks AtEditSchedule as it stands, through a view that has no
                // pending operation.
                ScheduleValidator validator = new ScheduleValidator(this, new ScheduleActView(this, (DtOperation)null));
                IList<string> problems = validator.CollectProblems();
                if (problems.Count > 0)
                    throw new Exception(problems[0]);
            }
        }

        /// <summary>
        /// Replaces FuzzyRule with a new instance and always reports success. Grade-lesson groups
        /// are built before balance rules, and the two do not read each other's output.
        /// </summary>
        private KeyText<bool> RebuildFuzzyRule()
        {
            FuzzyRule = new FuzzyRule();

            BuildGradeLessonGroups();
            BuildBalanceRules();

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 按任课教师把同一年级课程的班级分组，只保留包含多个班级的分组
        /// </summary>
        private void BuildGradeLessonGroups()
        {
            // Builds a map from first-teacher id to grade lessons, each listing the classes it
            // covers. For example, if teacher 7 teaches grade lesson 3 in classes 11 and 12 and
            // grade lesson 4 only in class 11, then lesson 3 keeps [11, 12] and lesson 4 is pruned
            // below.
            foreach (LessonBundle bundle in LessonData.GetBundles().Values)
            {
                EnVCLesson lsn = bundle.GetLesson();
                // Only lessons that belong to a grade lesson, have a first teacher, and have more
                // than one act that is not a double are grouped.
                if (lsn.GradeLessonId > 0 && lsn.Teacher1Id > 0
                    && lsn.LessonActCount - lsn.DblLessonActCount > 1)
                {
                    IList<GradeLesson> groupLsnList;
                    // Creates the teacher's list the first time the teacher appears, so that later
                    // lessons of the same teacher append to it.
                    if (!FuzzyRule.GetTeacherGradeLessons().TryGetValue(lsn.Teacher1Id, out groupLsnList))
                    {
                        groupLsnList = new List<GradeLesson>();
                        FuzzyRule.GetTeacherGradeLessons().Add(lsn.Teacher1Id, groupLsnList);
                    }

                    // A linear search by grade lesson id. Each teacher's list holds at most one
                    // entry per grade lesson.
                    GradeLesson groupedLsn = TelriRio2.FirstOrDefault<GradeLesson>(groupLsnList,
                        x => x.GetGradeLessonId() == bundle.GetLesson().GradeLessonId);
                    if (groupedLsn == null)
                    {
                        groupedLsn = new GradeLesson();
                        groupedLsn.SetGradeLessonId(lsn.GradeLessonId);
                        groupedLsn.SetSquads(new List<long>());

                        groupLsnList.Add(groupedLsn);
                    }

                    // Adds the lesson's first class. Lessons of the same grade lesson under the
                    // same teacher each add their own class to one shared group.
                    groupedLsn.GetSquads().Add(lsn.Squad1Id);
                }
            }

            //删减分组
            BaseSet20<long> removeTeachers = new HashSet20<long>();
            // Removes groups that still hold a single class after all lessons are seen, and then
            // removes teachers that are left with no group.
            foreach (KeyValuePair<long, IList<GradeLesson>> item in FuzzyRule.GetTeacherGradeLessons())
            {
                // Iterates backwards so RemoveAt does not shift entries that have not been visited
                // yet. A group with a single class gives no cross-class rule.
                for (int index = item.Value.Count - 1; index >= 0; index--)
                    if (item.Value[index].GetSquads().Count == 1)
                        item.Value.RemoveAt(index);

                if (item.Value.Count == 0)
                    removeTeachers.Add(item.Key);
            }
            // Teachers are removed only after the enumeration ends, because removing while
            // enumerating the dictionary would throw.
            foreach (long e in removeTeachers)
                FuzzyRule.GetTeacherGradeLessons().Remove(e);
        }


        /// <summary>
        /// 生成课程的均衡规则，并按班级和均衡分组汇总
        /// </summary>
        private void BuildBalanceRules()
        {
            // Produces one SquadSchedule per lesson time rule. It then sums those schedules per
            // class and balance group, splits each group's acts over its usable days, and finally
            // marks the grouped lessons.
            SquadSchedule lsnRule;
            foreach (LessonPlan lessonPlan in RuleData.GetTimeRules().Values)
            {
                lsnRule = CreateSquadSchedule(lessonPlan);
                // Keyed by lesson AutoId, matching RuleData's time rules, so there is one entry
                // per lesson.
                FuzzyRule.GetSquadSchedules().Add(lsnRule.GetLesson().AutoId, lsnRule);

                lsnRule.SetHasLessons(lsnRule.GetLessonCount() > 0);
                // True only when the lesson has more than one act that is not a double. This is
                // the same test BuildGradeLessonGroups uses.
                lsnRule.SetIsFixed(lsnRule.GetLesson().LessonActCount - lsnRule.GetLesson().DblLessonActCount > 1);
            }

            //按均衡分组汇总
            BaseDoubleKeyDictionary<long, string, GradeSchedule> groupDict = FuzzyRule.GetGradeSchedules();
            long squadId;
            string key;
            GradeSchedule squadGroupLsns = null;
            // Lessons without a balance group take no part in the sums. Grouping is by the
            // lesson's first class together with its GroupForBalance text.
            foreach (SquadSchedule lessonRule in FuzzyRule.GetSquadSchedules().Values)
            {
                if (string.IsNullOrEmpty(lessonRule.GetLesson().GroupForBalance))
                    continue;

                squadId = lessonRule.GetLesson().Squad1Id;
                key = lessonRule.GetLesson().GroupForBalance;
                if (!groupDict.TryGetValue(squadId, key, out squadGroupLsns))
                {
                    squadGroupLsns = new GradeSchedule();
                    groupDict.Add(squadId, key, squadGroupLsns);
                }

                squadGroupLsns.GetLessons().Add(lessonRule.GetLesson());

                // Running sums: GradeIndex adds LessonActCount, MinSquads adds DblLessonActCount,
                // and MaxSquads adds the lesson's usable-time count. For example, two lessons with
                // 4 acts and 1 double each give GradeIndex 8 and MinSquads 2.
                squadGroupLsns.SetGradeIndex(squadGroupLsns.GetGradeIndex() + lessonRule.GetLesson().LessonActCount);
                squadGroupLsns.SetMinSquads(squadGroupLsns.GetMinSquads() + lessonRule.GetLesson().DblLessonActCount);
                squadGroupLsns.SetMaxSquads(squadGroupLsns.GetMaxSquads() + lessonRule.GetClassIndex());

                // The per-day arrays hold 30 entries, one per day index that VcTime.Day can take.
                for (int d = 0; d < 30; d++)
                    squadGroupLsns.GetSlotIndices()[d] += lessonRule.GetSlotIndices()[d];
            }


            //计算当前值
            foreach (GradeSchedule group in groupDict.Values)
            {
                // A day counts when any lesson of the group has at least one usable time on it,
                // because the per-day slot counts were summed above.
                int dayCount = TelriRio2.Count<int>(group.GetSlotIndices(), item => item > 0);
                // When no day has a usable slot, every one of the 30 days gets the preferred
                // fallback of 60/60/30, and the splitter is skipped.
                if (dayCount == 0)
                {
                    for (int day = 0; day < 30; day++)
                    {
                        group.GetPreferredLessons()[day].AllActTimes = 60;
                        group.GetPreferredLessons()[day].SglActNum = 60;
                        group.GetPreferredLessons()[day].DblActNum = 30;
                    }
                }
                else
                {
                    // The group totals are sums of LessonActCount and of DblLessonActCount.
                    // Subtracting them gives the number of acts that are not doubles.
                    int actCount = group.GetGradeIndex() - group.GetMinSquads();
                    // Uses integer division. With dayCount 5 and actCount 2, the result is
                    // ((5+1)/2+1)/2-1 = 0. An actCount of 0, meaning every act in the group is a
                    // double, throws DivideByZeroException.
                    group.SetPriority(((dayCount + 1) / 2 + 1) / actCount - 1);

                    // A group that reports no lessons has its priority forced back to 0, whatever
                    // the formula gave.
                    if (group.GetLessonCount() > 0)
                        group.SetHasLessons(true);
                    else
                        group.SetPriority(0);

                    //统一均衡分配
                    ActTimeSplitter splitter = new ActTimeSplitter(
                                group.GetGradeIndex() - group.GetMinSquads() * 2,
                                group.GetMinSquads(),
                                dayCount);

                    for (int weekday = 0; weekday < 30; weekday++)
                    {
                        // Only days with a usable slot receive the split values. The other days
                        // keep the values the GradeSchedule arrays already had.
                        if (group.GetSlotIndices()[weekday] > 0)
                        {
                            group.GetFixedLessons()[weekday].AllActTimes = splitter.minNum.AllActTimes;
                            group.GetFixedLessons()[weekday].SglActNum = splitter.minNum.SglActNum;
                            group.GetFixedLessons()[weekday].DblActNum = splitter.minNum.DblActNum;

                            group.GetPreferredLessons()[weekday].AllActTimes = splitter.maxNum.AllActTimes;
                            group.GetPreferredLessons()[weekday].SglActNum = splitter.maxNum.SglActNum;
                            group.GetPreferredLessons()[weekday].DblActNum = splitter.maxNum.DblActNum;
                        }
                    }
                }
            }

            // Each lesson with a balance group was added to its own group's lesson list above.
            // That list is therefore never empty here, and every such lesson ends with IsLocked
            // set.
            foreach (SquadSchedule lessonRule in FuzzyRule.GetSquadSchedules().Values)
            {
                if (string.IsNullOrEmpty(lessonRule.GetLesson().GroupForBalance))
                    continue;

                squadId = lessonRule.GetLesson().Squad1Id;
                key = lessonRule.GetLesson().GroupForBalance;
                // Every group lesson was added to groupDict in the loop above, so the indexer
                // always finds this key.
                squadGroupLsns = groupDict[squadId, key];

                if (squadGroupLsns.GetLessons().Count > 0)
                    lessonRule.SetIsLocked(true);
            }
        }

        /// <summary>
        /// Counts one lesson's usable times per day and over the whole week from its time rule,
        /// then derives its priority and a per-day minimum and preferred split. All per-day arrays
        /// hold 30 entries, indexed by VcTime.Day.
        /// </summary>
        private SquadSchedule CreateSquadSchedule(LessonPlan lessonPlan)
        {
            SquadSchedule lsnRule = new SquadSchedule();
            lsnRule.SetLesson(lessonPlan.GetLesson());
            lsnRule.SetLessonSlots(new LessonsNum[30]);
            lsnRule.SetLessonTotals(new LessonsNum[30]);
            lsnRule.SetSquadCounts(new int[30]);

            foreach (VcTime time in Solution.EachTime())
            {
                // Counts every time that is not forbidden, both in total and per day. These counts
                // become the capacity that the balance split uses.
                if (lessonPlan.GetTimeMatrix()[time].GetAbsRule() != AbsRule.Estop)
                {
                    lsnRule.SetClassIndex(lsnRule.GetClassIndex() + 1);
                    lsnRule.GetSlotIndices()[time.Day]++;
                }
            }

            // A day counts once it has any usable time. A lesson allowed only on two days gets
            // dayCount 2.
            int dayCount = TelriRio2.Count<int>(lsnRule.GetSlotIndices(), item => item > 0);
            // With no usable day there is nothing to split, so the fallback values are written for
            // all 30 days and the method returns early, with priority left untouched.
            if (dayCount == 0)
            {
                for (int day = 0; day < 30; day++)
                {
                    lsnRule.GetPreferredLessons()[day].AllActTimes = 60;
                    lsnRule.GetPreferredLessons()[day].SglActNum = 60;
                    lsnRule.GetPreferredLessons()[day].DblActNum = 30;
                }
                return lsnRule;
            }

            EnVCLesson lsn = lsnRule.GetLesson();
            // This is the number of acts that are not doubles. A priority is computed only when
            // there are at least two of them.
            int actCount = lsn.LessonActCount - lsn.DblLessonActCount;
            if (actCount > 1)
            {
                // Same integer formula as the group priority. The guard on actCount > 1 prevents a
                // division by zero.
                lsnRule.SetPriority(((dayCount + 1) / 2 + 1) / actCount - 1);
                if (lsnRule.GetLessonCount() < 0)
                    lsnRule.SetPriority(0);
            }

            // The splitter receives the single-period count (all acts minus two per double), the
            // double count, and the number of usable days.
            ActTimeSplitter splitter = new ActTimeSplitter(lsn.LessonActCount - lsn.DblLessonActCount * 2, lsn.DblLessonActCount, dayCount);
            for (int day = 0; day < 30; day++)
            {
                if (lsnRule.GetSlotIndices()[day] > 0)
                {
                    lsnRule.GetFixedLessons()[day].AllActTimes = splitter.minNum.AllActTimes;
                    lsnRule.GetFixedLessons()[day].SglActNum = splitter.minNum.SglActNum;
                    lsnRule.GetFixedLessons()[day].DblActNum = splitter.minNum.DblActNum;

                    lsnRule.GetPreferredLessons()[day].AllActTimes = splitter.maxNum.AllActTimes;
                    lsnRule.GetPreferredLessons()[day].SglActNum = splitter.maxNum.SglActNum;
                    lsnRule.GetPreferredLessons()[day].DblActNum = splitter.maxNum.DblActNum;
                }
            }
            return lsnRule;
        }


        //==============================================================================

        public ScheduleByEntity GetScheduleByEntity(IRootEntity entity, bool toMatrix)
        {
            // Returns null when the entity has no acts in the act index, so callers get nothing
            // for entities that teach or attend no lesson.
            EntityIdf entityIdf = new EntityIdf((ISlnEntity)entity);

            if (!LessonData.GetSquadEntityIdfs().ContainsKey(entityIdf))
                return null;

            // PreScheduleList is the provider's own list, assigned by reference.
            ScheduleByEntity ss = new ScheduleByEntity()
            {
                PreScheduleList = LessonDataProvider.Data.PreScheduleList,
            };

            ss.Entity = BaseDataProvider.GetEntity(entityIdf);
            // A teacher can manage several entities, and their names are joined with a full-width
            // comma. Any other entity shows at most one manager's name.
            if (entity is EnVCTeacher)
            {
                IList<EntityIdf> managers = LessonDataProvider.TryGetManagerOfList(entityIdf, BaseDataProvider);
                ss.ManagerInfo = (managers == null || managers.Count == 0) ? null
                    : string.Join("，", TelriRio2.ToArray<string>(TelriRio2.Select<EntityIdf, string>(managers, e => e.Name)));
            }
            else
            {
                EntityIdf manager = LessonDataProvider.TryGetManagerByEntity(entityIdf, BaseDataProvider);
                ss.ManagerInfo = (manager == null) ? null : manager.Name;
            }

            // The locked state of the viewed entity itself. Acts can still be marked locked
            // through another member, as shown below.
            ss.IsLocked = AtEditSchedule.GetEntityIdfs().Contains(entityIdf);
            ss.TaskActList = new List<EnVCLessonAct>();
            ss.ScheduleActList = new List<ISchActDt>();

            // Meetings are shown only for teachers and classrooms. Each meeting time inside the
            // solution becomes a separate grid item.
            if (ss.Entity is EnVCTeacher || ss.Entity is EnVCClassroom)
            {
                IList<EnVCMeetingEx> mtnList = LessonDataProvider.TryGetMeetingListByEntity(entityIdf);

                if (mtnList != null && mtnList.Count > 0)
                {
                    foreach (EnVCMeetingEx item in mtnList)
                    {
                        foreach (VcTime mtnTime in item.ExTimes)
                        {
                            if (!Solution.TimeIsEnabled(mtnTime, false))
                                continue;

                            ss.ScheduleActList.Add(new SchAtomDt_Meeting()
                            {
                                MtnAct = new EnVCMeetingAct()
                                {
                                    MeetingId = ((EnVCMeeting)item).AutoId,
                                    TimeValue = mtnTime.Value,
                                },
                            });
                        }
                    }
                }
            }

            EntityTimeState entityRule;
            // Only times whose rule cell has a name get a remark item. SetAbsRule names a cell
            // only for forbidden times that carry a remark.
            if (this.RuleData.GetEntityRules().TryGetValue(entityIdf, out entityRule))
            {
                foreach (VcTime time in Solution.EachTime())
                {
                    string remark = entityRule.GetTimeMatrix()[time].GetName();

                    if (string.IsNullOrEmpty(remark))
                        continue;

                    ss.ScheduleActList.Add(new SchAtomDt_EstopRemarks()
                    {
                        EstopRemarks = remark,
                        Time = time,
                    });
                }
            }

            // This indexer cannot miss, because the entity was checked against the same map at the
            // start of the method.
            IList<long> actIdList = LessonData.GetSquadEntityIdfs()[entityIdf];

            foreach (long actId in actIdList)
            {
                // A clone is placed in the result so that changes in the view cannot alter the
                // edit schedule.
                EnVCLessonAct act = AtEditSchedule.GetLessonActs()[actId].Clone();
                // Acts whose time is disabled, or unplaced, go to the task list instead of the
                // grid.
                if (!Solution.TimeIsEnabled(act.Time, act.IsDblAct))
                {
                    ss.TaskActList.Add(act);
                    continue;
                }

                ScheActDt_LsnAct ecd = new ScheActDt_LsnAct()
                {
                    LsnAct = act,
                    IsLockedByMember = ss.IsLocked,
                };

                // A double act covers two periods, so it needs two rule and clash cells.
                int availableCount = ecd.LsnAct.IsDblAct ? 2 : 1;
                ecd.RuleValues = new AbsRule[availableCount];
                ecd.IsClashValues = new bool[availableCount];
                // Lock inheritance is checked only when the viewed entity is not itself locked.
                // The category check runs first and short-circuits the member loop.
                if (!ecd.IsLockedByMember)
                {
                    // Uses the act's own lesson bundle, so the lock can come from an entity other
                    // than the one being viewed.
                    LessonBundle lsn = LessonData.GetBundles()[act.LessonId];
                    // An act counts as locked when its lesson category or any member entity is in
                    // the locked set, not only when the viewed entity is.
                    if (lsn.GetCategory() != null && AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf((ISlnEntity)lsn.GetCategory())))
                        ecd.IsLockedByMember = true;

                    if (!ecd.IsLockedByMember)
                    {
                        foreach (EntityIdf memberIdf in lsn.GetEntityidfs())
                        {
                            if (AtEditSchedule.GetEntityIdfs().Contains(memberIdf))
                            {
                                ecd.IsLockedByMember = true;
                                break;
                            }
                        }
                    }
                }

                ss.ScheduleActList.Add(ecd);
            }

            // A single unmodified view and one set of checkers are shared by all acts in this
            // entity's list.
            ScheduleActView actView = new ScheduleActView(this, (DtOperation)null);
            // Subjects are skipped for conflict checks. SetActRuleValues tolerates the null
            // checker.
            LessonConflictChecker clashRule = (ss.Entity is EnVCSubject) ? null : new LessonConflictChecker(this, actView);//不处理学科的冲突
            DoubleActRuleBuilder dblRule = new DoubleActRuleBuilder(this, actView);
            SquadConflictFinder squadRule = new SquadConflictFinder(this, actView);

            // Meeting and remark items carry no rule values, so only lesson-act items are scored.
            foreach (ISchActDt item in ss.ScheduleActList)
            {
                if (!(item is ScheActDt_LsnAct))
                    continue;

                SetActRuleValues(ss.Entity, item as ScheActDt_LsnAct, clashRule, dblRule, squadRule);
            }

            // When toMatrix is set, the flat item list is also laid out on the solution's time
            // grid before it is returned.
            if (toMatrix)
                ss.ActListToCellMatrix(this.Solution);

            return ss;
        }

        /// <summary>
        /// Rule values only ever go down, towards Estop. Clashes and double-lesson failures mark
        /// cells first, and the lesson's own time rule caps the rest.
        /// </summary>
        private void SetActRuleValues(IRootEntity entity, ScheActDt_LsnAct lsnCallData,
            LessonConflictChecker clashRule, DoubleActRuleBuilder dblRule, SquadConflictFinder squadRule)
        {
            VcTime atTime;

            // Clash sources are indexed per period of the act. A period without a source keeps its
            // current value, and an overflow lowers it only to Ill, not to Estop.
            if (!(entity is EnVCSubject) && clashRule != null)
            {
                DtActRuleSource[] sources = clashRule.GetLessonRules(lsnCallData.LsnAct.AutoId);
                if (sources != null)
                {
                    for (int index = 0; index < lsnCallData.LsnAct.Length; index++)
                    {
                        if (sources[index] == null)
                            continue;

                        if (sources[index].IsClash)
                        {
                            lsnCallData.IsClashValues[index] = true;
                            lsnCallData.RuleValues[index] = AbsRule.Estop;
                        }
                        else if (sources[index].IsOverflow)
                            lsnCallData.RuleValues[index] = AbsRule.Ill;
                    }
                }
            }

            // A failed double-lesson rule marks only the first cell of the pair.
            if (dblRule != null && lsnCallData.LsnAct.IsDblAct)
            {
                DtActRuleSource source = dblRule.BuildDblActRuleSource(lsnCallData.LsnAct.AutoId);
                if (source != null && source.RuleValue == AbsRule.Estop)
                    lsnCallData.RuleValues[0] = AbsRule.Estop;
            }

            // Runs only for teacher views. Each period is checked at its own time, stepping
            // forward with GetNext.
            if (squadRule != null && (entity is EnVCTeacher))
            {
                atTime = lsnCallData.LsnAct.Time;
                for (int index = 0; index < lsnCallData.LsnAct.Length; index++)
                {
                    DtActRuleSource source = squadRule.FindSquadConflict(entity.AutoId, atTime);
                    if (source != null && source.RuleValue == AbsRule.Estop)
                        lsnCallData.RuleValues[index] = AbsRule.Estop;

                    atTime = atTime.GetNext();
                }
            }

            // The time-rule lookup cannot miss, because RebuildLessonRuleData creates a LessonPlan
            // for every lesson in the provider's list.
            atTime = lsnCallData.LsnAct.Time;
            for (int index = 0; index < lsnCallData.LsnAct.Length; index++)
            {
                AbsRule rule = this.RuleData.GetTimeRules()[lsnCallData.LsnAct.LessonId]
                                    .GetTimeMatrix()[atTime].GetAbsRule();

                // Keeps the more restrictive of the value already set and the time rule, assuming
                // lower enum values are stricter.
                if (lsnCallData.RuleValues[index] > rule)
                    lsnCallData.RuleValues[index] = rule;

                atTime = atTime.GetNext();
            }
        }



        /// <summary>
        /// Returns only the qualities that are not Common at this time in the entity's rule matrix.
        /// The list is empty when the entity has no rule state.
        /// </summary>
        public IList<DtActRuleSource> GetCellRuleSource(IRootEntity scheduleEntity, VcTime time)
        {
            List<DtActRuleSource> sources = new List<DtActRuleSource>();

            EntityIdf scheduleEntityIdf = new EntityIdf((ISlnEntity)scheduleEntity);

            EntityTimeState entityRule;
            if (this.RuleData.GetEntityRules().TryGetValue(scheduleEntityIdf, out entityRule))
            {
                foreach (ActQuality item in entityRule.GetTimeMatrix()[time].GetQualities())
                {
                    if (item.GetAbsRule() == AbsRule.Common)
                        continue;

                    sources.Add(new DtActRuleSource(item));
                }
            }

            return sources;
        }


        /// <summary>
        /// Collects every reason that affects an act's cell, in this order: member clashes,
        /// double-lesson rule, class conflicts (class views only), lock sources, then time-rule
        /// qualities. The act id must exist in AtEditSchedule, or the first indexer throws.
        /// </summary>
        public IList<DtActRuleSource> GetCellRuleSource(IRootEntity scheduleEntity, long actId)
        {
            EnVCLessonAct act = AtEditSchedule.GetLessonActs()[actId];
            List<DtActRuleSource> sources = new List<DtActRuleSource>();
            LessonBundle lesson = LessonData.GetBundles()[act.LessonId];
            ScheduleActView actView = new ScheduleActView(this, (DtOperation)null);
            LessonConflictChecker clashRule = new LessonConflictChecker(this, actView);
            DoubleActRuleBuilder dblRule = new DoubleActRuleBuilder(this, actView);
            SquadConflictFinder squadRule = new SquadConflictFinder(this, actView);

            //处理师生间的相互影响
            Values<IList<DtActRuleSource>, IList<DtActRuleSource>> eai = clashRule.GetLessonRuleSourcePair(actId);
            if (eai != null)
            {
                if (eai.V0 != null)
                    foreach (DtActRuleSource source in eai.V0)
                        sources.Add(source);

                if (eai.V1 != null)
                    foreach (DtActRuleSource source in eai.V1)
                        sources.Add(source);
            }

            if (act.IsDblAct)
            {
                DtActRuleSource source = dblRule.BuildDblActRuleSource(actId);
                if (source != null)
                    sources.Add(source);
            }

            // Class conflicts apply only when the grid being viewed is a class. The conflicts are
            // looked up by that class's id, not by the act.
            if (scheduleEntity is EnVCSquad)
            {
                IList<DtActRuleSource> list = squadRule.FindSquadConflicts(scheduleEntity.AutoId);
                if (list != null && list.Count > 0)
                    foreach (DtActRuleSource source in list)
                        sources.Add(source);
            }

            if (lesson.GetCategory() != null)
            {
                EntityIdf categoryIdf = new EntityIdf((ISlnEntity)lesson.GetCategory());
                if (AtEditSchedule.GetEntityIdfs().Contains(categoryIdf))
                {
                    // Lock sources carry the Common value, so they explain why the act cannot move
                    // without changing its rule value.
                    DtActRuleSource source = new DtActRuleSource()
                    {
                        RuleSourceKind = RuleSourceKind.IsActMemberLocked,
                        RuleValue = AbsRule.Common,
                        AtEntity = categoryIdf,
                    };
                    sources.Add(source);
                }
            }

            foreach (EntityIdf idf in lesson.GetEntityidfs())
            {
                if (AtEditSchedule.GetEntityIdfs().Contains(idf))
                {
                    DtActRuleSource source = new DtActRuleSource()
                    {
                        RuleSourceKind = RuleSourceKind.IsActMemberLocked,
                        RuleValue = AbsRule.Common,
                        AtEntity = idf,
                    };
                    sources.Add(source);
                }
            }

            LessonPlan lsnRule = this.RuleData.GetTimeRules()[act.LessonId];
            // Every quality at the act's start time is added, including Common ones, unlike the
            // time-only overload above.
            IList<ActQuality> qualities = lsnRule.GetTimeMatrix()[act.Time].GetQualities();
            foreach (ActQuality quality in qualities)
                sources.Add(new DtActRuleSource(quality));

            if (act.IsDblAct)
            {
                // For a double act, qualities from the second period are added only where they
                // differ from the first. This relies on both periods' lists having the same order
                // and length.
                IList<ActQuality> qualities2nd = lsnRule.GetTimeMatrix()[act.Time.GetNext()].GetQualities();
                for (int index = 0; index < qualities2nd.Count; index++)
                    if (qualities2nd[index].GetAbsRule() != qualities[index].GetAbsRule())
                        sources.Add(new DtActRuleSource(qualities2nd[index]));
            }

            return sources;
        }

        /// <summary>
        /// Checks every act in the edit schedule and every class matrix. Unplaced acts, clashes,
        /// double-lesson failures, forbidden times and class conflicts all become separate items,
        /// so one act can appear several times.
        /// </summary>
        public IList<DtFailedAndWarnItem> GetDuty_Fail()
        {
            ScheduleActView actView = new ScheduleActView(this, (DtOperation)null);
            LessonConflictChecker clashRule = new LessonConflictChecker(this, actView);
            DoubleActRuleBuilder dblRule = new DoubleActRuleBuilder(this, actView);
            SquadConflictFinder squadRule = new SquadConflictFinder(this, actView);

            List<DtFailedAndWarnItem> items = new List<DtFailedAndWarnItem>();

            foreach (EnVCLessonAct srcAct in this.AtEditSchedule.GetLessonActs().Values)
                CollectFailedItems(srcAct, clashRule, dblRule, items);

            //班级禁排规则
            foreach (long sqdId in AtEditSchedule.GetMatrices().Keys)
            {
                IList<DtActRuleSource> sources = squadRule.FindSquadConflicts(sqdId);
                if (sources != null && sources.Count > 0)
                    foreach (DtActRuleSource source in sources)
                    {
                        DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                        {
                            Entity = source.AtEntity,
                            Act = actView.GetActAtTime(sqdId, source.AtTime),
                            Cause = source.FailedAndWarnCause,
                            Time = source.AtTime,
                        };

                        items.Add(item);
                    }
            }

            return items;
        }

        /// <summary>
        /// Appends one item per problem found for the act. Clash and double-lesson items hold the
        /// act from AtEditSchedule itself, while the unplaced and forbidden-time items hold clones.
        /// </summary>
        private void CollectFailedItems(EnVCLessonAct srcAct, LessonConflictChecker clashRule, DoubleActRuleBuilder dblRule, List<DtFailedAndWarnItem> items)
        {
            #region   原始未安排
            // An act with time value 0 is reported as unplaced, and no other check is run for it.
            if (srcAct.TimeValue == 0)
            {
                DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                {
                    Act = srcAct.Clone(),
                    Cause = FailedAndWarnCause.IsTimeVoid,
                };
                items.Add(item);
                return;
            }
            #endregion


            #region  冲突
            Values<IList<DtActRuleSource>, IList<DtActRuleSource>> eai = clashRule.GetLessonRuleSourcePair(srcAct.AutoId);
            if (eai != null)
            {
                if (eai.V0 != null)
                    foreach (DtActRuleSource source in eai.V0)
                    {
                        DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                        {
                            Entity = source.AtEntity,
                            Act = srcAct,
                            Time = srcAct.Time,
                            Cause = source.FailedAndWarnCause,
                        };
                        items.Add(item);
                    }

                if (eai.V1 != null)
                    foreach (DtActRuleSource source in eai.V1)
                    {
                        DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                        {
                            Entity = source.AtEntity,
                            Act = srcAct,
                            Time = srcAct.Time,
                            Cause = source.FailedAndWarnCause,
                        };
                        items.Add(item);
                    }
            }
            #endregion

            #region   双节课规则
            if (srcAct.IsDblAct)
            {
                DtActRuleSource source = dblRule.BuildDblActRuleSource(srcAct.AutoId);
                if (source != null)
                {
                    DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                    {
                        Entity = source.AtEntity,
                        Act = srcAct,
                        Cause = source.FailedAndWarnCause,
                        Time = source.AtTime,
                    };
                    items.Add(item);
                }
            }
            #endregion


            #region  时间规则导致的禁排
            // An Estop value here means BuildLessonRule recorded a deciding quality, since it sets
            // one for every value that is not Common. GetQuality therefore has a value to report.
            ActRecord record = this.RuleData.GetTimeRules()[srcAct.LessonId].GetTimeMatrix()[srcAct.Time];

            if (record.GetAbsRule() == AbsRule.Estop)
            {
                DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                {
                    Entity = record.GetQuality().GetEntity(),
                    Act = srcAct.Clone(),
                    Cause = FailedAndWarnCause.BreachAbsRule,
                    Time = srcAct.Time,
                };
                items.Add(item);
            }

            if (srcAct.IsDblAct)
            {
                // The second period of a double act is checked on its own against the time rule.
                record = this.RuleData.GetTimeRules()[srcAct.LessonId].GetTimeMatrix()[srcAct.Time.GetNext()];
                if (record.GetAbsRule() == AbsRule.Estop)
                {
                    DtFailedAndWarnItem item = new DtFailedAndWarnItem()
                    {
                        Entity = record.GetQuality().GetEntity(),
                        Act = srcAct.Clone(),
                        Cause = FailedAndWarnCause.BreachAbsRule,
                        Time = srcAct.Time.GetNext(),
                    };
                    items.Add(item);
                }
            }
            #endregion
        }




        /// <summary>
        /// Warnings come entirely from WeightedScoreCalculator, copied into a new list.
        /// </summary>
        public IList<DtFailedAndWarnItem> GetDuty_Warn()
        {
            List<DtFailedAndWarnItem> items = new List<DtFailedAndWarnItem>();

            WeightedScoreCalculator calculator = new WeightedScoreCalculator(this);
            foreach (DtFailedAndWarnItem item in calculator.GetFailedItems())
                items.Add(item);

            return items;
        }



        /// <summary>
        /// 生成各排课实体（班级、学科、教师、教室、资源）的时间规则
        /// </summary>
        private void RebuildEntityRuleData()
        {
            // Creates rule state only for entities that appear in at least one lesson. Quality
            // lists are filled in a fixed order per entity: its own rules, then grade or area
            // rules, then rule groups, and for teachers the grades of managed classes last.
            // GetEntityAbsRuleSource depends on this order being the same at every time.
            foreach (EnVCSquad squad in BaseDataProvider.EachSquad())
            {
                EntityIdf squadIdF = new EntityIdf((ISlnEntity)squad);
                if (LessonData.GetEntityIdfSquads().ContainsKey(squadIdF))
                {
                    EntityTimeState cacheBag = CreateEntityTimeState(squadIdF);

                    // SetAbsRule adds nothing when no time rules exist for the source. An entity
                    // without rules can therefore end with empty quality lists.
                    SetAbsRule(squadIdF, RuleSourceKind.RuleByEntity, cacheBag.GetTimeMatrix());

                    if (squad.GradeId > 0)
                    {
                        // Rules set on a class's grade reach each class of that grade as a group
                        // source.
                        EntityIdf gradeIdF = new EntityIdf(typeof(EnVCGrade), squad.GradeId);
                        SetAbsRule(gradeIdF, RuleSourceKind.RuleByGroup, cacheBag.GetTimeMatrix());
                    }

                    IList<EnVCGroupOfRule> groupOfRuleList = RlnAndRuleDataProvider.TryGetGroupOfRuleListByEntity(squadIdF);
                    if (groupOfRuleList != null && groupOfRuleList.Count > 0)
                        foreach (EnVCGroupOfRule groupOfRule in groupOfRuleList)
                            SetAbsRule(new EntityIdf((ISlnEntity)groupOfRule), RuleSourceKind.RuleByGroup, cacheBag.GetTimeMatrix());
                }
            }


            foreach (EnVCSubject subject in BaseDataProvider.EachSubject())
            {
                EntityIdf subjectIdF = new EntityIdf((ISlnEntity)subject);
                if (LessonData.GetEntityIdfSquads().ContainsKey(subjectIdF))
                {
                    EntityTimeState cacheBag = CreateEntityTimeState(subjectIdF);
                    SetAbsRule(subjectIdF, RuleSourceKind.RuleByEntity, cacheBag.GetTimeMatrix());
                    IList<EnVCGroupOfRule> groupOfRuleList = RlnAndRuleDataProvider.TryGetGroupOfRuleListByEntity(subjectIdF);
                    if (groupOfRuleList != null && groupOfRuleList.Count > 0)
                        foreach (EnVCGroupOfRule groupOfRule in groupOfRuleList)
                            SetAbsRule(new EntityIdf((ISlnEntity)groupOfRule), RuleSourceKind.RuleByGroup, cacheBag.GetTimeMatrix());
                }
            }

            foreach (EnVCTeacher teacher in BaseDataProvider.EachTeacher())
            {
                EntityIdf teacherIdF = new EntityIdf((ISlnEntity)teacher);
                if (LessonData.GetEntityIdfSquads().ContainsKey(teacherIdF))
                {
                    EntityTimeState cacheBag = CreateEntityTimeState(teacherIdF);
                    SetAbsRule(teacherIdF, RuleSourceKind.RuleByEntity, cacheBag.GetTimeMatrix());

                    IList<EnVCGroupOfRule> groupOfRuleList = RlnAndRuleDataProvider.TryGetGroupOfRuleListByEntity(teacherIdF);
                    if (groupOfRuleList != null && groupOfRuleList.Count > 0)
                        foreach (EnVCGroupOfRule groupOfRule in groupOfRuleList)
                            SetAbsRule(new EntityIdf((ISlnEntity)groupOfRule), RuleSourceKind.RuleByGroup, cacheBag.GetTimeMatrix());
                    // Grade rules reached through managed classes are added after the teacher's
                    // own rules and group rules.
                    SetRuleByTeacherGrades(teacher, cacheBag.GetTimeMatrix());
                }
            }

            foreach (EnVCClassroom classroom in BaseDataProvider.EachClassroom())
            {
                EntityIdf classroomIdF = new EntityIdf((ISlnEntity)classroom);
                if (LessonData.GetEntityIdfSquads().ContainsKey(classroomIdF))
                {
                    EntityTimeState cacheBag = CreateEntityTimeState(classroomIdF);
                    SetAbsRule(classroomIdF, RuleSourceKind.RuleByEntity, cacheBag.GetTimeMatrix());

                    if (classroom.AreaId > 0)
                    {
                        // Rules on a classroom's area reach each classroom in it as a group
                        // source.
                        EntityIdf areaIdF = new EntityIdf(typeof(EnVCArea), classroom.AreaId);
                        SetAbsRule(areaIdF, RuleSourceKind.RuleByGroup, cacheBag.GetTimeMatrix());
                    }
                }
            }

            // Resources receive only their own rules, with no group or area sources.
            foreach (EnVCResource resource in BaseDataProvider.EachResource())
            {
                EntityIdf resourceIdF = new EntityIdf((ISlnEntity)resource);
                if (LessonData.GetEntityIdfSquads().ContainsKey(resourceIdF))
                {
                    EntityTimeState cacheBag = CreateEntityTimeState(resourceIdF);
                    SetAbsRule(resourceIdF, RuleSourceKind.RuleByEntity, cacheBag.GetTimeMatrix());
                }
            }

            // Merges each entity's rule sources per time into one value. The number of
            // non-forbidden times is the entity's single-act capacity.
            foreach (EntityTimeState item in this.RuleData.GetEntityRules().Values)
            {
                foreach (VcTime time in Solution.EachTime())
                {
                    // The merged rule value depends only on ActScore's combination of all quality
                    // values at this time.
                    RuleEntry entry = item.GetTimeMatrix()[time];
                    ActScore actScore = new ActScore();
                    foreach (ActQuality quality in entry.GetQualities())
                        actScore.AddRule(quality.GetAbsRule());

                    entry.SetAbsRule(actScore.GetRuleType());
                    if (entry.GetAbsRule() != AbsRule.Estop)
                        item.LsnActCapacity = item.LsnActCapacity + 1;
                }

                // A time can start a double only if it is an allowed double start, the next period
                // lies inside the solution, and neither period is forbidden.
                foreach (VcTime time in Solution.EachTime())
                    item.GetTimeMatrix()[time].SetIsEnabled(RlnAndRuleDataProvider.DblLsnStartTimeMatrix[time] //是双节课安排的可用时间点
                        && Solution.TimeIsEnabled(time.GetNext(), false)
                        && item.GetTimeMatrix()[time].GetAbsRule() != AbsRule.Estop
                        && item.GetTimeMatrix()[time.GetNext()].GetAbsRule() != AbsRule.Estop);

                // The flags keep double capacity from counting overlapping pairs. For example,
                // usable starts at periods 1, 2 and 3 give two doubles (1-2 and 3-4), not three.
                VcTimeMatrix<bool> existsDbl = new VcTimeMatrixFlag(Solution);
                foreach (VcTime time in Solution.EachTime())
                {
                    if (item.GetTimeMatrix()[time].GetAbsRule() != AbsRule.Estop
                        && item.GetTimeMatrix()[time].GetIsEnabled()
                        && !existsDbl[time])
                    {
                        item.DblLsnActCapacity = item.DblLsnActCapacity + 1;
                        existsDbl[time] = true;
                        existsDbl[time.GetNext()] = true;
                    }
                }

                // Member entities of lessons can be loaded with TryGetLesson by id, because the
                // index lists lesson ids, not act ids.
                IList<long> lessonIds = LessonData.GetEntityIdfSquads()[item.Entity];
                List<EnVCLesson> lessons = TelriRio2.ToList<EnVCLesson>(
                    TelriRio2.Select<long, EnVCLesson>(lessonIds, lessonId => LessonDataProvider.TryGetLesson(lessonId)));

                //每周都上的课程
                IEnumerable<EnVCLesson> lessonsByDay1 = TelriRio2.Where<EnVCLesson>(lessons,
                    item1 => item1.OddEvenWeek == TimeOddEven.EveryWeek && item1.AssemblageId == 0);
                //单双周课程
                IEnumerable<EnVCLesson> lessonsByDay2 = TelriRio2.Where<EnVCLesson>(lessons,
                    item1 => item1.OddEvenWeek != TimeOddEven.EveryWeek && item1.AssemblageId == 0);

                // Odd-week and even-week lessons share slots, so only the larger of the two week
                // totals is added. For example, 3 on one and 2 on the other adds 3. Lessons with
                // an assemblage are left out.
                List<int> crslInDay = new List<int>()
                {
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(lessonsByDay2, item1 => item1.OddEvenWeek == TimeOddEven.EvenWeek),
                        item1 => item1.LessonActCount),
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(lessonsByDay2, item1 => item1.OddEvenWeek == TimeOddEven.OddWeek),
                        item1 => item1.LessonActCount),
                };

                // Doubles are merged the same way: only the larger of the even-week and odd-week
                // double totals is counted.
                List<int> lsnInDay = new List<int>()
                {
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(lessonsByDay2, item1 => item1.OddEvenWeek == TimeOddEven.EvenWeek),
                        item1 => item1.DblLessonActCount),
                    TelriRio2.Sum<EnVCLesson>(TelriRio2.Where<EnVCLesson>(lessonsByDay2, item1 => item1.OddEvenWeek == TimeOddEven.OddWeek),
                        item1 => item1.DblLessonActCount),
                };

                // For example, every-week lessons totalling 10 acts, plus odd-week 3 and even-week
                // 2, give LsnActCount 13.
                item.LsnActCount = TelriRio2.Sum<EnVCLesson>(lessonsByDay1, item1 => item1.LessonActCount)
                    + TelriRio2.Max((IEnumerable<int>)crslInDay);
                item.DblLsnActCount = TelriRio2.Sum<EnVCLesson>(lessonsByDay1, item1 => item1.DblLessonActCount)
                    + TelriRio2.Max((IEnumerable<int>)lsnInDay);

                // Runs once the capacities and counts of this entity are final.
                this.AnalysisData(item);
            }
        }


        /// <summary>
        /// Grades how well an entity's demand fits its capacity. Classes get the three-way result
        /// shown first. Other entities use the same scale as lesson rules, with integer ratios of
        /// capacity to count.
        /// </summary>
        private void AnalysisData(EntityTimeState absRule)
        {
            if (absRule.Entity.EntityTypeName == typeof(EnVCSquad).Name)
            {
                // Classes get a coarser analysis: too many acts, exactly full, or room to spare.
                if (absRule.LsnActCount > absRule.LsnActCapacity
                    || absRule.DblLsnActCount > absRule.DblLsnActCapacity)//定量分析班级时间规则与课程的匹配情况
                {
                    absRule.AnalysisResult = RuleAnalysisResult.Impossibly;
                    return;
                }

                // For a class, doubles decide only the Impossibly case. Otherwise only the
                // single-act count is compared to capacity.
                if (absRule.LsnActCount == absRule.LsnActCapacity)
                    absRule.AnalysisResult = RuleAnalysisResult.Common;
                else
                    absRule.AnalysisResult = RuleAnalysisResult.Free;
                return;
            }

            // With capacity 30, a count of 12 gives 30/12 = 2, which is Common, and 16 gives 1,
            // which is Difficult. A count of 7 gives 4, which is Flexible, provided the double
            // ratio is also at least 4. A count of 0 skips its ratio test.
            if (absRule.LsnActCount > absRule.LsnActCapacity
                || absRule.DblLsnActCount > absRule.DblLsnActCapacity)
                absRule.AnalysisResult = RuleAnalysisResult.Impossibly;
            else if (absRule.LsnActCount == absRule.LsnActCapacity
                && absRule.DblLsnActCount == absRule.DblLsnActCapacity)
                absRule.AnalysisResult = RuleAnalysisResult.Assured;
            else if (absRule.LsnActCount > 0 && absRule.LsnActCapacity / absRule.LsnActCount < 2
                || absRule.DblLsnActCount > 0 && absRule.DblLsnActCapacity / absRule.DblLsnActCount < 2)
                absRule.AnalysisResult = RuleAnalysisResult.Difficult;
            else if (absRule.LsnActCount > 0 && absRule.LsnActCapacity / absRule.LsnActCount < 4
                || absRule.DblLsnActCount > 0 && absRule.DblLsnActCapacity / absRule.DblLsnActCount < 4)
                absRule.AnalysisResult = RuleAnalysisResult.Common;
            else
                absRule.AnalysisResult = RuleAnalysisResult.Flexible;
        }

        /// <summary>
        /// Registers the new state in RuleData under the entity and gives every time an empty
        /// quality list, so that SetAbsRule can append to it.
        /// </summary>
        private EntityTimeState CreateEntityTimeState(EntityIdf entityIdf)
        {
            EntityTimeState cacheBag = new EntityTimeState();

            cacheBag.Entity = entityIdf;
            cacheBag.SetTimeMatrix(new VcTimeMatrix<RuleEntry>(Solution));
            cacheBag.AnalysisResult = RuleAnalysisResult.Unknown;

            foreach (VcTime time in Solution.EachTime())
            {
                RuleEntry entry = new RuleEntry();
                entry.SetQualities(new List<ActQuality>());
                cacheBag.GetTimeMatrix()[time] = entry;
            }

            this.RuleData.GetEntityRules().Add(entityIdf, cacheBag);
            return cacheBag;
        }

        /// <summary>
        /// 把教师所教班级所属年级的时间规则加到教师的规则中
        /// </summary>
        private void SetRuleByTeacherGrades(EnVCTeacher teacher, VcTimeMatrix<RuleEntry> matrix)
        {
            // The sorted set removes duplicate grades when several managed classes share a grade.
            BaseSet20<long> gradeSet = new RBTreeSet20<long>();

            //得到老师教的班级所属的年级集合
            EntityIdf entityIdf = new EntityIdf((ISlnEntity)teacher);
            IList<EntityIdf> listEntity = LessonDataProvider.TryGetManagerOfList(entityIdf, (DataProviderBaseData)null);

            if (listEntity != null && listEntity.Count > 0)
            {
                foreach (EntityIdf item in listEntity)
                    if (item.EntityType == typeof(EnVCSquad))
                    {
                        EnVCSquad squad = BaseDataProvider.TryGetSquad(item.EntityId);
                        // A teacher's grade rules come from every grade of the classes that
                        // teacher manages. Each grade is added once.
                        if (squad.GradeId > 0)
                            gradeSet.Add(squad.GradeId);
                    }
            }

            if (gradeSet.Count == 0)
                return;

            foreach (long gradeId in gradeSet)
            {
                EntityIdf gradeIdf = new EntityIdf();
                gradeIdf.EntityTypeName = typeof(EnVCGrade).Name;
                gradeIdf.EntityId = gradeId;

                SetAbsRule(gradeIdf, RuleSourceKind.RuleBySquadManager, matrix);
            }
        }

        /// <summary>
        /// Adds one quality per time for this rule source, defaulting to Common, then overwrites the
        /// times that have a rule. The last quality in each list is always the one just added here,
        /// which is what the index Count - 1 below depends on.
        /// </summary>
        private void SetAbsRule(EntityIdf entityIdf, RuleSourceKind ruleSourceKind, VcTimeMatrix<RuleEntry> matrix)
        {
            IList<VcTimeAbsRule> timeRuleList = RlnAndRuleDataProvider.TryGetAbsRulesListByEntity(entityIdf);

            // Without time rules for this source no quality is added at any time, so the source
            // does not appear in the entity's source listing.
            if (timeRuleList == null || timeRuleList.Count == 0)
                return;

            //先把SourceQualityList初始化，并且填充
            foreach (VcTime time in Solution.EachTime())
            {
                ICollection<ActQuality> qualities = matrix[time].GetQualities();

                ActQuality quality = new ActQuality();
                quality.SetEntity(entityIdf);
                quality.SetActTime(time);
                quality.SetRuleSourceKind(ruleSourceKind);
                quality.SetAbsRule(AbsRule.Common);

                qualities.Add(quality);
            }

            foreach (VcTimeAbsRule item in timeRuleList)
            {
                // Rules for times outside the solution are dropped. The quality that was added for
                // those times stays Common.
                if (!Solution.TimeIsEnabled(item.TimeValue, false))
                    continue;

                if (item.RuleValue == AbsRule.Common)
                    continue;

                // Rule values outside the range from Estop to 2 are skipped.
                if (item.RuleValue < AbsRule.Estop || item.RuleValue > AbsRule.Best)
                    continue;//此时间轴规则有错误！

                RuleEntry laar = matrix[item.Time];

                laar.GetQualities()[laar.GetQualities().Count - 1].SetAbsRule(item.RuleValue);
                laar.GetQualities()[laar.GetQualities().Count - 1].SetRemark(item.Remark);

                // Remarks for forbidden times are joined onto the cell name, newest first, using a
                // full-width comma.
                if (item.RuleValue == AbsRule.Estop && !string.IsNullOrEmpty(item.Remark))
                    laar.SetName(string.IsNullOrEmpty(laar.GetName()) ? item.Remark
                                            : item.Remark + "，" + laar.GetName());
            }
        }

        /// <summary>
        /// Builds one LessonPlan per lesson in the provider's order. Each one reads entity rules,
        /// so RebuildEntityRuleData must have run first.
        /// </summary>
        private void RebuildLessonRuleData()
        {
            foreach (EnVCLesson lsn in LessonDataProvider.Data.LessonList)
                BuildLessonRule(lsn);
        }

        /// <summary>
        /// Assembles a lesson's rule matrix from its member entities' qualities, its category's
        /// time set, and the time rules of the lesson or grade lesson and of its rule groups. It
        /// then merges them per time, marks valid double starts, and grades the fit.
        /// </summary>
        private void BuildLessonRule(EnVCLesson lsn)
        {
            EntityIdf lsnIdf = new EntityIdf((ISlnEntity)lsn);

            LessonPlan lsnRule = new LessonPlan();
            lsnRule.SetLesson(lsn);
            lsnRule.SetTimeMatrix(new VcTimeMatrix<ActRecord>(Solution));
            lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Unknown);

            foreach (VcTime time in Solution.EachTime())
            {
                ActRecord record = new ActRecord();
                record.SetScore(new ActScore());
                record.SetQualities(new List<ActQuality>());
                lsnRule.GetTimeMatrix()[time] = record;
            }

            // Registered before it is filled. A failure later in this method would leave a partly
            // built plan in RuleData.
            this.RuleData.GetTimeRules().Add(lsn.AutoId, lsnRule);

            //课程各成员带来的规则
            LessonBundle bundle = LessonData.GetBundles()[lsn.AutoId];
            // Member entity qualities are shared by reference with the entity rule, not copied.
            foreach (EntityIdf entityIdf in bundle.GetEntityidfs())
                if (this.RuleData.GetEntityRules().ContainsKey(entityIdf))
                {
                    EntityTimeState entityRule = this.RuleData.GetEntityRules()[entityIdf];
                    foreach (VcTime time in Solution.EachTime())
                    {
                        foreach (ActQuality quality in entityRule.GetTimeMatrix()[time].GetQualities())
                            lsnRule.GetTimeMatrix()[time].GetQualities().Add(quality);
                    }
                }

            //课程类别带来的规则
            if (lsn.LessonCategoryId > 0)
                SetCategoryRule(lsn, lsnRule.GetTimeMatrix());

            //时间轴规则
            if (lsn.GradeLessonId == 0)
                SetLessonAbsRule(lsnIdf, RuleSourceKind.RuleByLesson, lsnRule.GetTimeMatrix());
            else
            {
                // A lesson that belongs to a grade lesson takes the grade lesson's time rules
                // instead of its own.
                EntityIdf gradeLessonIdf = new EntityIdf();
                gradeLessonIdf.EntityTypeName = typeof(EnVCGradeLesson).Name;
                gradeLessonIdf.EntityId = lsn.GradeLessonId;

                SetLessonAbsRule(gradeLessonIdf, RuleSourceKind.RuleByLesson, lsnRule.GetTimeMatrix());
            }

            IList<EnVCGroupOfRule> groupOfRuleList = RlnAndRuleDataProvider.TryGetGroupOfRuleListByEntity(lsnIdf);
            if (groupOfRuleList != null && groupOfRuleList.Count > 0)
                foreach (EnVCGroupOfRule groupOfRule in groupOfRuleList)
                    SetLessonAbsRule(new EntityIdf((ISlnEntity)groupOfRule), RuleSourceKind.RuleByLesson, lsnRule.GetTimeMatrix());

            //汇总规则值，并记录决定规则值的来源
            foreach (VcTime time in Solution.EachTime())
            {
                // Each record has a fresh ActScore, so its value comes only from this lesson's
                // qualities.
                ActRecord record = lsnRule.GetTimeMatrix()[time];
                foreach (ActQuality quality in record.GetQualities())
                    record.GetScore().AddRule(quality.GetAbsRule());

                // When the merged value is not Common, the first quality carrying that value is
                // recorded as its source.
                record.SetAbsRule(record.GetScore().GetRuleType());
                if (record.GetAbsRule() != AbsRule.Common)
                    record.SetQuality(TelriRio2.First<ActQuality>(record.GetQualities(), item => item.GetAbsRule() == record.GetAbsRule()));
            }

            // Uses the same test as the entity rules: an allowed double start whose next time is
            // inside the solution and whose two periods are both not forbidden.
            foreach (VcTime time in Solution.EachTime())
                lsnRule.GetTimeMatrix()[time].SetIsValid(RlnAndRuleDataProvider.DblLsnStartTimeMatrix[time] //是双节课安排的可用时间点
                    && Solution.TimeIsEnabled(time.GetNext(), false) //是本方案管辖内的时间
                    && lsnRule.GetTimeMatrix()[time].GetAbsRule() != AbsRule.Estop
                    && lsnRule.GetTimeMatrix()[time.GetNext()].GetAbsRule() != AbsRule.Estop);

            AnalysisLessonRule(lsnRule);
        }

        /// <summary>
        /// Adds one quality per time for the lesson's category, but only when the category has a
        /// non-empty time set. Otherwise the category places no limit.
        /// </summary>
        private void SetCategoryRule(EnVCLesson lsn, VcTimeMatrix<ActRecord> matrix)
        {
            ISet20<VcTime> timeSet = LessonDataProvider.TryGetLsnCtgyTimeSet(lsn.LessonCategoryId);
            if (timeSet == null || timeSet.Count == 0)
                return;

            EnVCLessonCategory category = LessonDataProvider.TryGetLessonCategory(lsn.LessonCategoryId);
            EntityIdf categoryIdf = new EntityIdf((ISlnEntity)category);
            foreach (VcTime time in Solution.EachTime())
            {
                ActQuality quality = new ActQuality();
                quality.SetEntity(categoryIdf);
                quality.SetActTime(time);
                quality.SetRuleSourceKind(RuleSourceKind.RuleByLsnCategoryTime);
                // A lesson category with a time set allows only those times and forbids every
                // other time.
                quality.SetAbsRule(timeSet.Contains(time) ? AbsRule.Common : AbsRule.Estop);
                matrix[time].GetQualities().Add(quality);
            }
        }

        private void AnalysisLessonRule(LessonPlan lsnRule)
        {
            // The flags stop overlapping pairs from being counted twice, as in the entity capacity
            // count.
            VcTimeMatrix<bool> existsDbl = new VcTimeMatrixFlag(Solution);
            foreach (VcTime time in Solution.EachTime())
            {
                if (lsnRule.GetTimeMatrix()[time].GetAbsRule() == AbsRule.Estop)
                    continue;

                lsnRule.SetActCapacity(lsnRule.GetActCapacity() + 1);
                // A double is counted only at a start time that is itself not forbidden and is a
                // valid start. Both of its periods are then flagged.
                if (lsnRule.GetTimeMatrix()[time].GetIsValid() && !existsDbl[time])
                {
                    lsnRule.SetDblActCapacity(lsnRule.GetDblActCapacity() + 1);
                    existsDbl[time] = true;
                    existsDbl[time.GetNext()] = true;
                }
            }

            EnVCLesson lsn = lsnRule.GetLesson();
            // Too many acts or doubles for the capacity means no fit, and an exact match on both
            // means a precise fit. Otherwise integer ratios under 2 or under 4 give the weaker
            // results.
            if (lsn.LessonActCount > lsnRule.GetActCapacity() || lsn.DblLessonActCount > lsnRule.GetDblActCapacity())
                lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Impossibly);
            else if (lsn.LessonActCount == lsnRule.GetActCapacity() && lsn.DblLessonActCount == lsnRule.GetDblActCapacity())
                lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Assured);
            else if (lsn.LessonActCount > 0 && lsnRule.GetActCapacity() / lsn.LessonActCount < 2
                || lsn.DblLessonActCount > 0 && lsnRule.GetDblActCapacity() / lsn.DblLessonActCount < 2)
                lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Difficult);
            else if (lsn.LessonActCount > 0 && lsnRule.GetActCapacity() / lsn.LessonActCount < 4
                || lsn.DblLessonActCount > 0 && lsnRule.GetDblActCapacity() / lsn.DblLessonActCount < 4)
                lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Common);
            else
                lsnRule.SetRuleAnalysisResult(RuleAnalysisResult.Flexible);
        }

        /// <summary>
        /// Works like SetAbsRule but on lesson records, and it does not copy remarks onto a cell
        /// name. The last quality in each list is the one just added, which the Count - 1 index
        /// relies on.
        /// </summary>
        private void SetLessonAbsRule(EntityIdf entityIdf, RuleSourceKind ruleSourceKind, VcTimeMatrix<ActRecord> matrix)
        {
            IList<VcTimeAbsRule> timeRuleList = RlnAndRuleDataProvider.TryGetAbsRulesListByEntity(entityIdf);

            if (timeRuleList == null || timeRuleList.Count == 0)
                return;

            foreach (VcTime time in Solution.EachTime())
            {
                ICollection<ActQuality> qualities = matrix[time].GetQualities();

                ActQuality quality = new ActQuality();
                quality.SetEntity(entityIdf);
                quality.SetActTime(time);
                quality.SetRuleSourceKind(ruleSourceKind);
                quality.SetAbsRule(AbsRule.Common);

                qualities.Add(quality);
            }

            foreach (VcTimeAbsRule item in timeRuleList)
            {
                if (!Solution.TimeIsEnabled(item.TimeValue, false))
                    continue;

                if (item.RuleValue == AbsRule.Common)
                    continue;

                if (item.RuleValue < AbsRule.Estop || item.RuleValue > AbsRule.Best)
                    continue;//此时间轴规则有错误！

                ActRecord record = matrix[item.Time];
                record.GetQualities()[record.GetQualities().Count - 1].SetAbsRule(item.RuleValue);
                record.GetQualities()[record.GetQualities().Count - 1].SetRemark(item.Remark);
            }
        }

        //==============================================================================

        public DtActSwapAnalysis GetActSwapAnalysis(IRootEntity sourceEntity, long sourceActId)
        {
            // The act id must exist in AtEditSchedule, or the indexer throws before any check
            // runs.
            EnVCLessonAct sourceAct = AtEditSchedule.GetLessonActs()[sourceActId];
            // Pre-scheduled acts cannot be swapped. Neither can acts whose lesson category or any
            // member entity is locked; each of these checks throws.
            if (sourceAct.IsPreSchedule)
                throw new Exception(StringTable.x18ZyIKtY(624));

            LessonBundle bundle = LessonData.GetBundles()[sourceAct.LessonId];
            if (bundle.GetCategory() != null && AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf((ISlnEntity)bundle.GetCategory())))
                throw new Exception(StringTable.x18ZyIKtY(642));

            foreach (EntityIdf memberIdf in bundle.GetEntityidfs())
                if (AtEditSchedule.GetEntityIdfs().Contains(memberIdf))
                    throw new Exception(StringTable.x18ZyIKtY(664));

            // TargetMatrix marks the times the act can move to. SwapValueMatrix is replaced below
            // before it is filled.
            DtActSwapAnalysis analysis = new DtActSwapAnalysis()
            {
                SourceEntity = sourceEntity,
                SourceAct = sourceAct.Clone(),
                TargetMatrix = new VcTimeMatrix<bool>(Solution),
                SwapValueMatrix = new VcTimeMatrix<AbsRule>(Solution),
            };

            ScheduleActView actView = new ScheduleActView(this, (DtOperation)null);
            // The planner sees AtEditSchedule unchanged, through a view with no pending operation.
            DtOperationPlanner planner = new DtOperationPlanner(this, actView);
            // operationMatrix holds one planned operation per target time. A null entry means the
            // act cannot be moved to that time.
            VcTimeMatrix<DtOperation> operationMatrix = planner.BuildMatrixParallel(sourceActId);

            //涉及到的节次
            BaseSet20<long> actIdSet = new RBTreeSet20<long>();
            // The set starts with the source act so that its before-score exists even when no
            // operation moves any other act.
            actIdSet.Add(sourceAct.AutoId);
            foreach (int timeValue in Solution.EachTimeValue())
            {
                DtOperation operation = operationMatrix[timeValue];
                analysis.TargetMatrix[timeValue] = operation != null;
                // Details[0] is the source act itself. Only the extra acts that a swap also moves
                // are added, because the source is already in the set.
                if (operation != null && operation.Details.Count > 1)
                {
                    for (int index = 1; index < operation.Details.Count; index++)
                        actIdSet.Add(operation.Details[index].Act.AutoId);
                }
            }

            // The act's current time is marked as a target even though no operation is planned for
            // it.
            if (sourceAct.Time != default(VcTime))
                analysis.TargetMatrix[sourceAct.Time] = true;

            // Before-scores are computed once, up front, for every act any operation touches. The
            // parallel work items only read them.
            SortedDictionary<long, ActScore> scores = new SortedDictionary<long, ActScore>();
            // Scores are taken against the unmodified view. They are the baseline that each target
            // time's after-score is compared with.
            foreach (long actId in actIdSet)
            {
                ActScore score = CalculateActScore(actId, actView, true);
                scores.Add(actId, score);
            }

            //并行计算各目标时间的调换价值
            analysis.SwapValueMatrix = new VcTimeMatrix<AbsRule>(Solution);
            // The countdown starts at 1 so it cannot reach zero while work items are still being
            // queued. The call below releases that initial count once the loop is done, and
            // WaitOne then blocks until every queued work item has signalled.
            CalnoVia.MINEREX.Model.CountdownEvent countdown = new CalnoVia.MINEREX.Model.CountdownEvent();
            countdown.Reset(1);
            foreach (int timeValue in Solution.EachTimeValue())
            {
                DtOperation operation = operationMatrix[timeValue];
                // Times the act cannot reach get Estop directly and queue no work.
                if (operation == null)
                    analysis.SwapValueMatrix[timeValue] = AbsRule.Estop;
                else
                {
                    RuleWorkItem workItem = new RuleWorkItem()
                    {
                        Countdown = countdown,
                        SwapValues = analysis.SwapValueMatrix,
                        TimeValue = timeValue,
                        Scores = scores,
                        Operation = operation,
                    };
                    // Each queued item adds one to the count before it is queued, and
                    // CalculateSwapValue signals once when it has written its slot. A time that
                    // gets no item never touches the countdown.
                    countdown.AddCount();
                    // Each item writes only its own time's cell. The shared matrix is read only
                    // after WaitOne returns.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CalculateSwapValue), workItem);
                }
            }

            countdown.Signal();
            countdown.WaitOne();
            // All queued items have signalled at this point, so every cell of SwapValueMatrix is
            // written.
            return analysis;
        }

        /// <summary>
        /// This runs on a thread-pool thread. Each work item writes only its own TimeValue cell of
        /// SwapValues, so parallel items never write the same cell. The shared Scores dictionary is
        /// only read here.
        /// </summary>
        private void CalculateSwapValue(object state)
        {
            // The boxed struct is unboxed into a local copy. Its reference fields still point at
            // the shared dictionary, matrix and countdown.
            RuleWorkItem workItem = (RuleWorkItem)state;
            AbsRule value = CompareOperationScore(workItem.Scores, workItem.Operation);
            workItem.SwapValues[workItem.TimeValue] = value;
            if (workItem.Countdown != null)
                workItem.Countdown.Signal();
        }

        /// <summary>
        /// Sums the scores every act in the operation had before the move, then rescores the same
        /// acts with the operation applied. The result is the comparison of after against before.
        /// </summary>
        private AbsRule CompareOperationScore(IDictionary<long, ActScore> scores, DtOperation operation)
        {
            // A view built with the operation shows the acts at their target times without
            // changing AtEditSchedule.
            ScheduleActView actView = new ScheduleActView(this, operation);
            // Each act contributes its before and after score exactly once, so the comparison
            // covers every act the operation moves.
            ActScore beforeScore = new ActScore();
            ActScore afterScore = new ActScore();
            foreach (DtOperationItem item in operation.Details)
            {
                // Throws if an act in the operation has no before-score. GetActSwapAnalysis scores
                // the source and every other detail act up front so that this does not happen.
                beforeScore.Add(scores[item.Act.AutoId]);
                ActScore score = CalculateActScore(item.Act.AutoId, actView, true);
                afterScore.Add(score);
            }

            return afterScore.Compare(beforeScore);
        }

        /// <summary>
        /// Scores one act as it stands in the given view. Unplaced acts, double-lesson rule hits
        /// and class conflicts add to the stop value. V0 conflicts count as clashes and V1 sources
        /// count as ill values. The time-rule score of the slot is added as the base.
        /// </summary>
        internal ActScore CalculateActScore(long actId, ScheduleActView actView, bool toOneAct)
        {
            // The act is read from OriginalSchedule only to get its lesson and whether it is a
            // double act. Its current time comes from the view.
            EnVCLessonAct srcAct = OriginalSchedule.GetLessonActs()[actId];
            // The indexers throw for an act id or lesson id that is unknown.
            LessonBundle lesson = LessonData.GetBundles()[srcAct.LessonId];

            ActScore theStopScore = new ActScore();

            // The act's position comes from the view, so a view built with an operation scores the
            // act at its target time.
            EnVCLessonAct stepAct = actView.GetAct(actId);

            // An unplaced act (time value 0) scores a single stop and returns at once, so none of
            // the other checks run for it.
            if (stepAct.TimeValue == 0)
            {
                theStopScore.SetStopV(1);
                return theStopScore;
            }

            LessonPlan lsnRulesOfStep = this.RuleData.GetTimeRules()[lesson.GetLesson().AutoId];
            // The base score is the merged time-rule score of the lesson at the act's start time.
            theStopScore.Add(lsnRulesOfStep.GetTimeMatrix()[stepAct.Time].GetScore());

            if (srcAct.IsDblAct)
            {
                DoubleActRuleBuilder dblRule = new DoubleActRuleBuilder(this, actView);
                DtActRuleSource source = dblRule.BuildDblActRuleSource(actId);
                if (source != null)
                    theStopScore.SetStopV(theStopScore.GetStopV() + 1);
            }

            LessonConflictChecker clashRule = new LessonConflictChecker(this, actView);
            Values<IList<DtActRuleSource>, IList<DtActRuleSource>> eai = clashRule.GetLessonRuleSourcePair(actId);
            if (eai != null)
            {
                if (eai.V0 != null)
                    foreach (DtActRuleSource source in eai.V0)
                        theStopScore.SetClashNum(theStopScore.GetClashNum() + 1);

                if (eai.V1 != null)
                    foreach (DtActRuleSource source in eai.V1)
                        theStopScore.SetillV(theStopScore.GetillV() + 1);
            }

            SquadConflictFinder squadRule = new SquadConflictFinder(this, actView);
            // Conflicts are summed over every class of the lesson. Each source found adds one
            // stop, so a conflict can count once for each affected class.
            foreach (long squadId in lesson.GetLesson().EachSquadId())
            {
                IList<DtActRuleSource> list = squadRule.FindSquadConflicts(squadId);
                if (list != null && list.Count > 0)
                    foreach (DtActRuleSource source in list)
                        theStopScore.SetStopV(theStopScore.GetStopV() + 1);
            }

            return theStopScore;
        }

        public KeyText<bool> RebuildRuleData(DataProviderRlnAndRule rlnAndRuleProvider)
        {
            // The provider is replaced along with the rule data. FuzzyRule is built from RuleData
            // separately, in RebuildFuzzyRule.
            RlnAndRuleDataProvider = rlnAndRuleProvider;
            // Entity rules must be built before lesson rules, because BuildLessonRule copies
            // qualities from the entity rules.
            this.RuleData = new RuleData();

            RebuildEntityRuleData();
            RebuildLessonRuleData();

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Lists each lesson's capacity, fit grade and non-Common time rules. A null or empty class
        /// set means all lessons. Otherwise a lesson is kept when one of its classes is in the set.
        /// </summary>
        public IList<DtLessonAbsRule> GetLessonAbsRules(ISet20<long> squadIdSet)
        {
            List<DtLessonAbsRule> list = new List<DtLessonAbsRule>();
            foreach (EnVCLesson lsn in LessonDataProvider.Data.LessonList)
            {
                if (squadIdSet != null && squadIdSet.Count > 0)
                {
                    EnVCLesson bundleLesson = LessonData.GetBundles()[lsn.AutoId].GetLesson();
                    bool inSet = false;
                    // Standard and multi-resource lessons are matched on their first class only.
                    // Other kinds are matched on any of their classes.
                    if (bundleLesson.CombinedKind == LessonCombinedKind.Standard
                        || bundleLesson.CombinedKind == LessonCombinedKind.MultiResource)
                        inSet = squadIdSet.Contains(bundleLesson.Squad1Id);
                    else
                    {
                        foreach (long squadId in bundleLesson.EachSquadId())
                            if (squadIdSet.Contains(squadId))
                            {
                                inSet = true;
                                break;
                            }
                    }

                    if (!inSet)
                        continue;
                }

                LessonPlan lsnRule = this.RuleData.GetTimeRules()[lsn.AutoId];
                DtLessonAbsRule absRule = new DtLessonAbsRule()
                {
                    Lesson = lsn.Clone(),
                    DblLsnActCapacity = lsnRule.GetDblActCapacity(),
                    LsnActCapacity = lsnRule.GetActCapacity(),
                    AnalysisResult = lsnRule.GetRuleAnalysisResult(),
                    Items = new List<VcTimeAbsRule>(),
                };

                foreach (VcTime time in Solution.EachTime())
                {
                    ActRecord record = lsnRule.GetTimeMatrix()[time];
                    if (record.GetAbsRule() != AbsRule.Common)
                        absRule.Items.Add(new VcTimeAbsRule() { TimeValue = time.Value, RuleValue = record.GetAbsRule() });
                }

                list.Add(absRule);
            }

            return list;
        }

        /// <summary>
        /// Turns each lesson quality position into one source entry with one rule per time, Common
        /// ones included. Returns null when the solution has no times.
        /// </summary>
        public IList<DtLessonAbsRuleSource> GetLessonAbsRuleSource(EnVCLesson lesson)
        {
            List<DtLessonAbsRuleSource> list = null;
            LessonPlan lsnRule = this.RuleData.GetTimeRules()[lesson.AutoId];
            foreach (VcTime time in Solution.EachTime())
            {
                IList<ActQuality> qualities = lsnRule.GetTimeMatrix()[time].GetQualities();
                if (list == null)
                {
                    list = new List<DtLessonAbsRuleSource>();
                    for (int index = 0; index < qualities.Count; index++)
                    {
                        ActQuality quality = qualities[index];
                        list.Add(new DtLessonAbsRuleSource()
                        {
                            Entity = quality.GetEntity(),
                            RuleSourceKind = quality.GetRuleSourceKind(),
                            Rules = new List<VcTimeAbsRule>(),
                        });
                    }
                }

                // The source listing relies on every time holding the same sequence of qualities,
                // taken from the first time. Any difference in count or entity throws.
                if (list.Count != qualities.Count)
                    throw new Exception(StringTable.x18ZyIKtY(686));

                for (int index = 0; index < qualities.Count; index++)
                {
                    ActQuality quality = qualities[index];
                    if (list[index].Entity != quality.GetEntity() || list[index].RuleSourceKind != quality.GetRuleSourceKind())
                        throw new Exception(StringTable.x18ZyIKtY(686));

                    // For example, a lesson with two sources over 40 times yields two entries,
                    // each holding 40 rules.
                    list[index].Rules.Add(new VcTimeAbsRule() { TimeValue = time.Value, RuleValue = quality.GetAbsRule() });
                }
            }

            return list;
        }

        /// <summary>
        /// Lists the rule state of classes, teachers, classrooms and resources, skipping shared
        /// classrooms and resources. With a class set, an entity is included when any of its
        /// lessons touches a class in the set.
        /// </summary>
        public IList<DtEntityAbsRule> GetEntityAbsRules(ISet20<long> squadIdSet)
        {
            BaseSet20<EntityIdf> entitySet = new RBTreeSet20<EntityIdf>();
            foreach (KeyValuePair<EntityIdf, IList<long>> item in LessonData.GetEntityIdfSquads())
            {
                if (item.Key.EntityTypeName != typeof(EnVCSquad).Name
                    && item.Key.EntityTypeName != typeof(EnVCTeacher).Name
                    && item.Key.EntityTypeName != typeof(EnVCClassroom).Name
                    && item.Key.EntityTypeName != typeof(EnVCResource).Name)
                    continue;

                if (item.Key.EntityTypeName == typeof(EnVCClassroom).Name)
                {
                    EnVCClassroom classroom = BaseDataProvider.TryGetClassroom(item.Key.EntityId);
                    if (classroom.IsShare)
                        continue;
                }

                if (item.Key.EntityTypeName == typeof(EnVCResource).Name)
                {
                    EnVCResource resource = BaseDataProvider.TryGetResource(item.Key.EntityId);
                    if (resource.IsShare)
                        continue;
                }

                if (squadIdSet == null || squadIdSet.Count == 0)
                    entitySet.Add(item.Key);
                else
                {
                    // The sorted set removes repeats, so an entity matched by several lessons is
                    // listed once.
                    foreach (long lessonId in item.Value)
                    {
                        EnVCLesson lsn = LessonData.GetBundles()[lessonId].GetLesson();
                        bool inSet = false;
                        if (lsn.CombinedKind == LessonCombinedKind.Standard
                            || lsn.CombinedKind == LessonCombinedKind.MultiResource)
                            inSet = squadIdSet.Contains(lsn.Squad1Id);
                        else
                        {
                            foreach (long squadId in lsn.EachSquadId())
                                if (squadIdSet.Contains(squadId))
                                {
                                    inSet = true;
                                    break;
                                }
                        }

                        if (!inSet)
                            continue;

                        entitySet.Add(item.Key);
                    }
                }
            }

            List<DtEntityAbsRule> list = new List<DtEntityAbsRule>();
            foreach (EntityIdf entityIdf in entitySet)
            {
                // Entities in the index that have no rule state are skipped instead of failing.
                if (!this.RuleData.GetEntityRules().ContainsKey(entityIdf))
                    continue;

                EntityTimeState entityRule = this.RuleData.GetEntityRules()[entityIdf];
                DtEntityAbsRule absRule = new DtEntityAbsRule()
                {
                    entityIdf = entityIdf.Clone(),
                    DblLsnActCapacity = entityRule.DblLsnActCapacity,
                    LsnActCapacity = entityRule.LsnActCapacity,
                    DblLsnActCount = entityRule.DblLsnActCount,
                    LsnActCount = entityRule.LsnActCount,
                    AnalysisResult = entityRule.AnalysisResult,
                    Items = new List<VcTimeAbsRule>(),
                };

                foreach (VcTime time in Solution.EachTime())
                {
                    RuleEntry entry = entityRule.GetTimeMatrix()[time];
                    if (entry.GetAbsRule() != AbsRule.Common)
                        absRule.Items.Add(new VcTimeAbsRule() { TimeValue = time.Value, RuleValue = entry.GetAbsRule() });
                }

                list.Add(absRule);
            }

            return list;
        }

        /// <summary>
        /// Works the same way as GetLessonAbsRuleSource, but on an entity's rule matrix. The
        /// indexer throws for an entity without rule state.
        /// </summary>
        public IList<DtEntityAbsRuleSource> GetEntityAbsRuleSource(EntityIdf entity)
        {
            List<DtEntityAbsRuleSource> list = null;
            EntityTimeState entityRule = this.RuleData.GetEntityRules()[entity];
            foreach (VcTime time in Solution.EachTime())
            {
                IList<ActQuality> qualities = entityRule.GetTimeMatrix()[time].GetQualities();
                if (list == null)
                {
                    list = new List<DtEntityAbsRuleSource>();
                    for (int index = 0; index < qualities.Count; index++)
                    {
                        ActQuality quality = qualities[index];
                        list.Add(new DtEntityAbsRuleSource()
                        {
                            Entity = quality.GetEntity(),
                            RuleSourceKind = quality.GetRuleSourceKind(),
                            Rules = new List<VcTimeAbsRule>(),
                        });
                    }
                }

                if (list.Count != qualities.Count)
                    throw new Exception(StringTable.x18ZyIKtY(686));

                for (int index = 0; index < qualities.Count; index++)
                {
                    ActQuality quality = qualities[index];
                    if (list[index].Entity != quality.GetEntity() || list[index].RuleSourceKind != quality.GetRuleSourceKind())
                        throw new Exception(StringTable.x18ZyIKtY(686));

                    list[index].Rules.Add(new VcTimeAbsRule() { TimeValue = time.Value, RuleValue = quality.GetAbsRule() });
                }
            }

            return list;
        }

        #region 日程安排工具

        public KeyText<DtOperation> DragDropAct(object driver, EnVCLessonAct sourceAct, VcTime targetTime)
        {
            // Plans a move of one act to one time. If a plan exists, it applies the plan to
            // AtEditSchedule, tracks it, updates the caller's act and notifies the UI.
            ScheduleActView actView = new ScheduleActView(this, (DtOperation)null);
            DtOperationPlanner planner = new DtOperationPlanner(this, actView);

            // A target outside the solution becomes the default time, which asks the planner to
            // unplace the act.
            if (!Solution.TimeIsEnabled(targetTime, false))
                targetTime = default(VcTime);

            DtOperation operation = planner.ComputeOperation(sourceAct.AutoId, targetTime);
            // No state changes when the planner finds no operation. The caller gets a null
            // operation with a message.
            if (operation == null)
                return new KeyText<DtOperation>((DtOperation)null, StringTable.x18ZyIKtY(700));

            // Applied before tracking and before the caller's act is updated, so the tracker sees
            // an operation that has already taken effect.
            ApplyOperation(operation);

            if (this.EditTracker != null)
                this.EditTracker.Track(operation);

            // Copies the new time back onto the caller's act, because the operation was applied to
            // the edit copy.
            sourceAct.TimeValue = this.AtEditSchedule.GetLessonActs()[sourceAct.AutoId].TimeValue;
            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(driver, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return new KeyText<DtOperation>(operation);
        }

        /// <summary>
        /// Runs in two passes. All source cells are cleared before any target is written, so an
        /// operation where one act moves into another act's old slot is not overwritten by a late
        /// clear.
        /// </summary>
        internal void ApplyOperation(DtOperation operation)
        {
            if (VCClientAppCommon.IsApplicationTesting)
            {
                ScheduleValidator validator = new ScheduleValidator(this, new ScheduleActView(this, (DtOperation)null));
                IList<string> problems = validator.CollectProblems();
                if (problems.Count > 0)
                    throw new Exception(problems[0]);
            }

            //先从原位置移出
            foreach (DtOperationItem item in operation.Details)
            {
                if (item.Act.IsPreSchedule)
                    throw new Exception(StringTable.x18ZyIKtY(716));

                // An act coming from the default time occupies no cell, so there is nothing to
                // clear.
                if (item.From == default(VcTime))
                    continue;

                LessonBundle bundle = LessonData.GetBundles()[item.Act.LessonId];
                foreach (long squadId in bundle.GetLesson().EachSquadId())
                {
                    VcTimeMatrix<EnVCLessonAct> classMatrix = AtEditSchedule.GetMatrices()[squadId];
                    // Clears the act in every class of its lesson, and for a double also the
                    // following period.
                    classMatrix[item.From] = null;
                    if (item.Act.IsDblAct)
                        classMatrix[item.From.GetNext()] = null;
                }
            }

            //再放到新位置
            foreach (DtOperationItem item in operation.Details)
            {
                // Writes to the edit store's own act object. The item may carry a different
                // instance of the same act.
                EnVCLessonAct act = AtEditSchedule.GetLessonActs()[item.Act.AutoId];
                act.TimeValue = item.To.Value;
                // An act moved to unplaced loses its lock.
                if (act.IsLocked && act.TimeValue == 0)
                    act.IsLocked = false;

                // An act moved to the default time stays unplaced and occupies no matrix cell.
                if (item.To == default(VcTime))
                    continue;

                LessonBundle bundle = LessonData.GetBundles()[item.Act.LessonId];
                foreach (long squadId in bundle.GetLesson().EachSquadId())
                {
                    VcTimeMatrix<EnVCLessonAct> classMatrix = AtEditSchedule.GetMatrices()[squadId];
                    classMatrix[item.To] = act;
                    if (item.Act.IsDblAct)
                        classMatrix[item.To.GetNext()] = act;
                }
            }

            if (VCClientAppCommon.IsApplicationTesting)
            {
                ScheduleValidator validator = new ScheduleValidator(this, new ScheduleActView(this, (DtOperation)null));
                IList<string> problems = validator.CollectProblems();
                if (problems.Count > 0)
                    throw new Exception(problems[0]);
            }
        }

        /// <summary>
        /// Locks each listed act in AtEditSchedule by id and skips pre-scheduled acts. It always
        /// reports success and notifies the UI even when nothing changed.
        /// </summary>
        public KeyText<bool> LockActs(IList<EnVCLessonAct> values)
        {
            foreach (EnVCLessonAct act in values)
            {
                if (!act.IsPreSchedule)
                    AtEditSchedule.GetLessonActs()[act.AutoId].IsLocked = true;
            }

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Clears the lock of each listed act by id, then notifies the UI. An id not found in
        /// AtEditSchedule makes the indexer throw.
        /// </summary>
        public KeyText<bool> UnLockActs(IList<EnVCLessonAct> values)
        {
            foreach (EnVCLessonAct act in values)
            {
                AtEditSchedule.GetLessonActs()[act.AutoId].IsLocked = false;
            }

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Adds a clone or removes by value in the locked-entity set. Locking an entity that is
        /// already locked, or unlocking one that is not locked, leaves the set as it was.
        /// </summary>
        private KeyText<bool> PrimitiveChangeEntityLock(EntityIdf entityIdf, bool isFlag)
        {
            // Lock changes are refused for entities that no longer exist in the base data.
            if (!PreFixEntityInIsValid(entityIdf))
                return new KeyText<bool>(false, "锁定设备必须是进入管理树列表的设备！");

            if (isFlag)
                AtEditSchedule.GetEntityIdfs().Add(entityIdf.Clone());
            else
                AtEditSchedule.GetEntityIdfs().Remove(entityIdf);

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// The UI is notified even when the lock was refused.
        /// </summary>
        public KeyText<bool> LockEntity(EntityIdf entity)
        {
            KeyText<bool> result = PrimitiveChangeEntityLock(entity, true);

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return result;
        }

        public KeyText<bool> UnLockEntity(EntityIdf entity)
        {
            KeyText<bool> result = PrimitiveChangeEntityLock(entity, false);

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return result;
        }

        public KeyText<bool> LockEntityList(IList<EntityIdf> entityList)
        {
            // An empty list returns at once, without a UI event.
            if (entityList.Count == 0)
                return new KeyText<bool>(true);

            foreach (EntityIdf idf in entityList)
            {
                // Stops at the first failure. Entities before it stay changed and the UI is still
                // notified.
                KeyText<bool> lockResult = PrimitiveChangeEntityLock(idf, true);
                if (!lockResult.Key)
                {
                    if (this.UiRoot != null)
                        this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

                    return lockResult;
                }
            }

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Mirrors LockEntityList: it stops at the first refused entity, keeps the entities already
        /// changed, and still notifies the UI.
        /// </summary>
        public KeyText<bool> UnLockEntityList(IList<EntityIdf> entityList)
        {
            if (entityList.Count == 0)
                return new KeyText<bool>(true);

            foreach (EntityIdf idf in entityList)
            {
                KeyText<bool> lockResult = PrimitiveChangeEntityLock(idf, false);
                if (!lockResult.Key)
                {
                    if (this.UiRoot != null)
                        this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

                    return lockResult;
                }
            }

            if (this.UiRoot != null)
                this.UiRoot.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });

            return new KeyText<bool>(true);
        }
        #endregion

        /// <summary>
        /// Only lesson categories, classes, subjects, teachers, classrooms and resources can be
        /// locked. Any other type, such as a grade or area, returns false.
        /// </summary>
        private bool PreFixEntityInIsValid(EntityIdf entityIdf)
        {
            if (entityIdf.EntityTypeName == typeof(EnVCLessonCategory).Name)
                return LessonDataProvider.TryGetLessonCategory(entityIdf.EntityId) != null;
            else if (entityIdf.EntityTypeName == typeof(EnVCSquad).Name)
                return BaseDataProvider.TryGetSquad(entityIdf.EntityId) != null;
            else if (entityIdf.EntityTypeName == typeof(EnVCSubject).Name)
                return BaseDataProvider.TryGetSubject(entityIdf.EntityId) != null;
            else if (entityIdf.EntityTypeName == typeof(EnVCTeacher).Name)
                return BaseDataProvider.TryGetTeacher(entityIdf.EntityId) != null;
            else if (entityIdf.EntityTypeName == typeof(EnVCClassroom).Name)
            {
                EnVCClassroom classroom = BaseDataProvider.TryGetClassroom(entityIdf.EntityId);
                return classroom != null;
            }
            else if (entityIdf.EntityTypeName == typeof(EnVCResource).Name)
            {
                EnVCResource resource = BaseDataProvider.TryGetResource(entityIdf.EntityId);
                return resource != null;
            }
            else
                return false;
        }

        /// <summary>
        /// Indexes lessons by id and builds the entity maps. Acts are attached to their lesson's
        /// bundle in provider order.
        /// </summary>
        private KeyText<bool> BuildLessonData()
        {
            LessonData = new LessonBundleIndex();
            foreach (EnVCLesson lsn in LessonDataProvider.Data.LessonList)
            {
                LessonBundle bundle = CreateLessonBundle(lsn);
                // The act list starts empty, and the loop below fills it.
                bundle.SetLessonActs(new List<EnVCLessonAct>());
                LessonData.GetBundles().Add(lsn.AutoId, bundle);

                // Builds the entity index from entity to lesson ids, and below, from entity to act
                // ids, for every member entity.
                foreach (EntityIdf entityIdf in bundle.GetEntityidfs())
                {
                    IList<long> lessonIds;
                    if (!LessonData.GetEntityIdfSquads().TryGetValue(entityIdf, out lessonIds))
                    {
                        lessonIds = new List<long>();
                        LessonData.GetEntityIdfSquads().Add(entityIdf, lessonIds);
                    }
                    lessonIds.Add(lsn.AutoId);
                }
            }

            foreach (EnVCLessonAct act in LessonDataProvider.Data.LessonActList)
            {
                // The indexer throws for an act whose lesson id is not in the lesson list.
                LessonData.GetBundles()[act.LessonId].GetLessonActs().Add(act);
                foreach (EntityIdf entityIdf in LessonData.GetBundles()[act.LessonId].GetEntityidfs())
                {
                    IList<long> actIds;
                    if (!LessonData.GetSquadEntityIdfs().TryGetValue(entityIdf, out actIds))
                    {
                        actIds = new List<long>();
                        LessonData.GetSquadEntityIdfs().Add(entityIdf, actIds);
                    }
                    actIds.Add(act.AutoId);
                }
            }

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// Builds a lesson's member list. Every class, subject, teacher, room and resource goes
        /// into the entity list, but only entities that can block go into the exclusive list.
        /// Standard lessons use the slot-1 fields, and every other kind, including multi-resource,
        /// enumerates all ids.
        /// </summary>
        private LessonBundle CreateLessonBundle(EnVCLesson lsn)
        {
            LessonBundle bundle = new LessonBundle();
            bundle.SetLesson(lsn);
            bundle.SetEntityidfs(new List<EntityIdf>());
            bundle.Setentityexclusives(new List<EntityIdf_Exclusive>());

            if (lsn.GradeLessonId > 0)
                bundle.SetGradeLesson(LessonDataProvider.TryGetGradeLesson(lsn.GradeLessonId));
            if (lsn.LessonCategoryId > 0)
                bundle.SetCategory(LessonDataProvider.TryGetLessonCategory(lsn.LessonCategoryId));

            EntityIdf entityIdf;
            EntityIdf_Exclusive exclusive;
            if (lsn.CombinedKind == LessonCombinedKind.Standard)
            {
                entityIdf = new EntityIdf();
                entityIdf.EntityTypeName = typeof(EnVCSquad).Name;
                entityIdf.EntityId = lsn.Squad1Id;
                bundle.GetEntityidfs().Add(entityIdf);

                entityIdf = new EntityIdf();
                entityIdf.EntityTypeName = typeof(EnVCSubject).Name;
                entityIdf.EntityId = lsn.Subject1Id;
                bundle.GetEntityidfs().Add(entityIdf);

                if (lsn.Teacher1Id > 0)
                {
                    EnVCTeacher teacher = BaseDataProvider.TryGetTeacher(lsn.Teacher1Id);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCTeacher).Name;
                    exclusive.EntityId = teacher.AutoId;
                    // A teacher can serve only one class at a time, so the share count is fixed at
                    // 1.
                    exclusive.MaxShareSquadCount = 1;
                    exclusive.Name = teacher.Name;
                    exclusive.Sequence = teacher.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    bundle.Getentityexclusives().Add(exclusive);
                }

                if (lsn.Classroom1Id > 0)
                {
                    EnVCClassroom classroom = BaseDataProvider.TryGetClassroom(lsn.Classroom1Id);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCClassroom).Name;
                    exclusive.EntityId = classroom.AutoId;
                    // Rooms carry their own share settings into the exclusive entry.
                    exclusive.MaxShareSquadCount = classroom.MaxShareSquadCount;
                    exclusive.IsShare = classroom.IsShare;
                    exclusive.CountIsReference = classroom.CountIsReference;
                    exclusive.Name = classroom.Name;
                    exclusive.Sequence = classroom.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    // Shared rooms and resources with no share limit are left out of the exclusive
                    // list, so they never block each other.
                    if (!classroom.IsShare || classroom.MaxShareSquadCount > 0)
                        bundle.Getentityexclusives().Add(exclusive);
                }

                if (lsn.Resource1Id > 0)
                {
                    EnVCResource resource = BaseDataProvider.TryGetResource(lsn.Resource1Id);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCResource).Name;
                    exclusive.EntityId = resource.AutoId;
                    exclusive.MaxShareSquadCount = resource.MaxShareSquadCount;
                    exclusive.IsShare = resource.IsShare;
                    exclusive.CountIsReference = resource.CountIsReference;
                    exclusive.Name = resource.Name;
                    exclusive.Sequence = resource.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    if (!resource.IsShare || resource.MaxShareSquadCount > 0)
                        bundle.Getentityexclusives().Add(exclusive);
                }
            }
            else
            {
                foreach (long squadId in lsn.EachSquadId())
                {
                    entityIdf = new EntityIdf();
                    entityIdf.EntityTypeName = typeof(EnVCSquad).Name;
                    entityIdf.EntityId = squadId;
                    bundle.GetEntityidfs().Add(entityIdf);
                }

                foreach (long subjectId in lsn.EachSubjectId())
                {
                    entityIdf = new EntityIdf();
                    entityIdf.EntityTypeName = typeof(EnVCSubject).Name;
                    entityIdf.EntityId = subjectId;
                    bundle.GetEntityidfs().Add(entityIdf);
                }

                // The same teacher, room or resource listed twice in a lesson is added only once.
                // The set is cleared between kinds.
                BaseSet20<long> addedIds = new SortedSet20<long>();
                foreach (long teacherId in lsn.EachTeacherId())
                {
                    if (addedIds.Contains(teacherId))
                        continue;

                    addedIds.Add(teacherId);
                    EnVCTeacher teacher = BaseDataProvider.TryGetTeacher(teacherId);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCTeacher).Name;
                    exclusive.EntityId = teacher.AutoId;
                    exclusive.MaxShareSquadCount = 1;
                    exclusive.Name = teacher.Name;
                    exclusive.Sequence = teacher.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    bundle.Getentityexclusives().Add(exclusive);
                }

                addedIds.Clear();
                foreach (long classroomId in lsn.EachClassroomId())
                {
                    if (addedIds.Contains(classroomId))
                        continue;

                    addedIds.Add(classroomId);
                    EnVCClassroom classroom = BaseDataProvider.TryGetClassroom(classroomId);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCClassroom).Name;
                    exclusive.EntityId = classroom.AutoId;
                    exclusive.MaxShareSquadCount = classroom.MaxShareSquadCount;
                    exclusive.IsShare = classroom.IsShare;
                    exclusive.CountIsReference = classroom.CountIsReference;
                    exclusive.Name = classroom.Name;
                    exclusive.Sequence = classroom.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    if (!classroom.IsShare || classroom.MaxShareSquadCount > 0)
                        bundle.Getentityexclusives().Add(exclusive);
                }

                addedIds.Clear();
                foreach (long resourceId in lsn.EachResourceId())
                {
                    if (addedIds.Contains(resourceId))
                        continue;

                    addedIds.Add(resourceId);
                    EnVCResource resource = BaseDataProvider.TryGetResource(resourceId);
                    exclusive = new EntityIdf_Exclusive();
                    exclusive.EntityTypeName = typeof(EnVCResource).Name;
                    exclusive.EntityId = resource.AutoId;
                    exclusive.MaxShareSquadCount = resource.MaxShareSquadCount;
                    exclusive.IsShare = resource.IsShare;
                    exclusive.CountIsReference = resource.CountIsReference;
                    exclusive.Name = resource.Name;
                    exclusive.Sequence = resource.Sequence;
                    bundle.GetEntityidfs().Add(exclusive);
                    if (!resource.IsShare || resource.MaxShareSquadCount > 0)
                        bundle.Getentityexclusives().Add(exclusive);
                }
            }

            return bundle;
        }

        /// <summary>
        /// 由原始日程和暂存的修改生成编辑中的日程
        /// </summary>
        private KeyText<bool> BuildEditSchedule(DtScheduleTransient transient)
        {
            // Starts from clones of the original acts and lock set. It then applies the transient:
            // locks first, then act changes that keep their time, and last the acts that moved,
            // which are placed only if their slot is still free.
            LessonActStore editSchedule = new LessonActStore();
            editSchedule.SetLessonActs(new SortedList<long, EnVCLessonAct>());
            editSchedule.SetEntityIdfs(new SortedSet20<EntityIdf>());
            editSchedule.SetMatrices(new SortedList<long, VcTimeMatrix<EnVCLessonAct>>());
            // Assigned before filling, since the steps below read and write it through
            // AtEditSchedule.
            AtEditSchedule = editSchedule;

            // The edit schedule starts as clones of the original acts. Later edits never alter
            // OriginalSchedule, which IsModified compares against.
            foreach (KeyValuePair<long, EnVCLessonAct> item in OriginalSchedule.GetLessonActs())
                AtEditSchedule.GetLessonActs().Add(item.Key, item.Value.Clone());

            SortedDictionary<EntityIdf, EntityLock> entityLockIndex;
            // Lock entries are indexed by entity, so an original lock mentioned in the transient
            // is decided by the transient alone.
            if (transient != null && transient.EntityLockList != null && transient.EntityLockList.Count != 0)
                entityLockIndex = TelriRio2.ToSortedDictionary<EntityIdf, EntityLock>(transient.EntityLockList, item => item.Entity);
            else
                entityLockIndex = null;

            // Transient lock entries replace the original lock state. Unlocked entries are
            // dropped, and locked ones are added below.
            foreach (EntityIdf entity in (IEnumerable<EntityIdf>)OriginalSchedule.GetEntityIdfs())
            {
                if (entityLockIndex != null && entityLockIndex.ContainsKey(entity))
                    continue;

                AtEditSchedule.GetEntityIdfs().Add(entity.Clone());
            }

            if (entityLockIndex != null)
            {
                foreach (EntityLock item in transient.EntityLockList)
                {
                    if (!item.IsLocked)
                        continue;

                    AtEditSchedule.GetEntityIdfs().Add(item.Entity.Clone());
                }
            }


            SortedDictionary<long, EnVCLessonAct> changedActIndex;
            // When transient or its act list is null, only the original acts are used.
            if (transient != null && transient.ActList != null)
                changedActIndex = TelriRio2.TryToSortedDictionary<long, EnVCLessonAct>(transient.ActList, item => item.AutoId);
            else
                changedActIndex = null;

            // Each class matrix is rebuilt from the original, with cells pointing at the edit
            // clones. An act whose transient change moves it is left out of its old cell.
            foreach (KeyValuePair<long, VcTimeMatrix<EnVCLessonAct>> item in OriginalSchedule.GetMatrices())
            {
                VcTimeMatrix<EnVCLessonAct> lsnMatrix = new VcTimeMatrix<EnVCLessonAct>(Solution);
                foreach (VcTime time in Solution.EachTime())
                {
                    EnVCLessonAct srcAct = item.Value[time];
                    if (srcAct == null)
                        continue;

                    EnVCLessonAct act = AtEditSchedule.GetLessonActs()[srcAct.AutoId];

                    EnVCLessonAct changedAct = null;
                    if (changedActIndex != null)
                        changedActIndex.TryGetValue(srcAct.AutoId, out changedAct);
                    if (changedAct == null)
                        lsnMatrix[time] = act;
                    else
                    {
                        // A transient change with the same time only updates the lock state, and
                        // it is removed from the pending list. Changes that move the act are
                        // placed afterwards.
                        if (changedAct.TimeValue == act.TimeValue)
                        {
                            lsnMatrix[time] = act;
                            act.IsLocked = changedAct.IsLocked;
                            changedActIndex.Remove(changedAct.AutoId);
                        }
                    }
                }

                AtEditSchedule.GetMatrices().Add(item.Key, lsnMatrix);
            }

            if (changedActIndex != null && changedActIndex.Count > 0)
            {
                foreach (EnVCLessonAct item in changedActIndex.Values)
                {
                    // Changes for act ids unknown to the edit store are ignored.
                    if (AtEditSchedule.GetLessonActs().ContainsKey(item.AutoId))
                    {
                        EnVCLessonAct act = AtEditSchedule.GetLessonActs()[item.AutoId];
                        act.IsLocked = item.IsLocked;
                        act.TimeValue = item.TimeValue;

                        // A pending change that cannot be placed because the slot is taken resets
                        // the act to unplaced.
                        if (!Set_ScheduAct(act, AtEditSchedule.GetMatrices()))
                        {
                            act.IsPreSchedule = false;
                            act.IsLocked = false;
                            act.TimeValue = 0;
                        }
                    }
                }
            }

            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 由服务端数据生成原始日程
        /// </summary>
        private KeyText<bool> BuildOriginalSchedule()
        {
            // Builds the stored schedule from provider data. Only valid locked entities are kept,
            // acts at disabled times become unplaced, one matrix per class is created, and acts
            // are placed in priority order.
            LessonActStore originalSchedule = new LessonActStore();
            originalSchedule.SetLessonActs(new SortedList<long, EnVCLessonAct>());
            originalSchedule.SetEntityIdfs(new SortedSet20<EntityIdf>());
            originalSchedule.SetMatrices(new SortedList<long, VcTimeMatrix<EnVCLessonAct>>());
            OriginalSchedule = originalSchedule;

            // Lock entries that are unlocked, or that point at entities no longer present, are
            // left out.
            foreach (EntityLock item in LessonDataProvider.Data.EntityLockList)
            {
                if (!item.IsLocked)
                    continue;

                if (!PreFixEntityInIsValid(item.Entity))
                    continue;

                OriginalSchedule.GetEntityIdfs().Add(item.Entity);
            }

            foreach (EnVCLessonAct act in LessonDataProvider.Data.LessonActList)
            {
                // Acts whose time is disabled become unplaced. A pre-scheduled act in that state
                // fails the whole build.
                if (!Solution.TimeIsEnabled(act.Time, act.IsDblAct))
                {
                    if (act.IsPreSchedule)
                        return new KeyText<bool>(false, "锁定课表， 出现错误， 解锁无效的课程！");

                    act.IsLocked = false;
                    act.TimeValue = 0;
                }

                // The provider's act object itself is stored, not a copy.
                OriginalSchedule.GetLessonActs().Add(act.AutoId, act);

                // Matrices are created for every class that any act touches, even when the act is
                // unplaced, so later placements can always find their class matrix.
                EnVCLesson lsn = LessonData.GetBundles()[act.LessonId].GetLesson();
                if (lsn.CombinedKind == LessonCombinedKind.Standard
                    || lsn.CombinedKind == LessonCombinedKind.MultiResource)
                {
                    if (!OriginalSchedule.GetMatrices().ContainsKey(lsn.Squad1Id))
                    {
                        VcTimeMatrix<EnVCLessonAct> lsnMatrix = new VcTimeMatrix<EnVCLessonAct>(Solution);
                        OriginalSchedule.GetMatrices().Add(lsn.Squad1Id, lsnMatrix);
                    }
                }
                else
                {
                    foreach (long squadId in lsn.EachSquadId())
                    {
                        if (!OriginalSchedule.GetMatrices().ContainsKey(squadId))
                        {
                            VcTimeMatrix<EnVCLessonAct> lsnMatrix = new VcTimeMatrix<EnVCLessonAct>(Solution);
                            OriginalSchedule.GetMatrices().Add(squadId, lsnMatrix);
                        }
                    }
                }
            }


            List<EnVCLessonAct> ignoredPsActs = new List<EnVCLessonAct>();
            // Placement order sets priority when slots collide. Pre-scheduled acts go first and
            // must fit. Then locked acts, then free split lessons, not-split doubles, assemblage
            // singles, and finally not-split singles. Later acts that do not fit are dropped.
            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.IsPreSchedule)
                    if (!Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        return new KeyText<bool>(false, "锁定课表， 出现错误， 解锁无效的课程！");

            // Each later pass considers only placed acts. An act dropped in one pass is collected
            // and reset after all passes.
            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.TimeValue != 0)
                    if (item.IsLocked && !item.IsPreSchedule && !Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        ignoredPsActs.Add(item);

            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.TimeValue != 0)
                    if (item.IsFree && LessonData.GetBundles()[item.LessonId].GetLesson().CombinedKind != LessonCombinedKind.Standard
                        && (item.IsDblAct || LessonData.GetBundles()[item.LessonId].GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
                        && !Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        ignoredPsActs.Add(item);

            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.TimeValue != 0)
                    if (item.IsFree && LessonData.GetBundles()[item.LessonId].GetLesson().CombinedKind == LessonCombinedKind.Standard
                        && item.IsDblAct && !Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        ignoredPsActs.Add(item);

            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.TimeValue != 0)
                    if (item.IsFree && LessonData.GetBundles()[item.LessonId].GetLesson().CombinedKind == LessonCombinedKind.MultiResource
                        && !item.IsDblAct && !Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        ignoredPsActs.Add(item);

            foreach (EnVCLessonAct item in OriginalSchedule.GetLessonActs().Values)
                if (item.TimeValue != 0)
                    if (item.IsFree && LessonData.GetBundles()[item.LessonId].GetLesson().CombinedKind == LessonCombinedKind.Standard
                        && !item.IsDblAct && !Set_ScheduAct(item, OriginalSchedule.GetMatrices()))
                        ignoredPsActs.Add(item);

            // Acts that could not be placed are reset to unplaced and unlocked.
            if (ignoredPsActs.Count > 0)
            {
                foreach (EnVCLessonAct item in ignoredPsActs)
                {
                    item.IsPreSchedule = false;
                    item.IsLocked = false;
                    item.TimeValue = 0;
                }
            }

            return new KeyText<bool>(true);
        }




        /// <summary>
        /// 把节次放入班级课表，时间已被占用时返回 false
        /// </summary>
        private bool Set_ScheduAct(EnVCLessonAct enVCLessonAct,
            IDictionary<long, VcTimeMatrix<EnVCLessonAct>> scheduleMatrixDict)
        {
            // Places an act into the class matrices it occupies and changes nothing when a cell is
            // taken. Standard and multi-resource lessons use only their first class, and other
            // kinds use every class.
            EnVCLesson lsn = LessonData.GetBundles()[enVCLessonAct.LessonId].GetLesson();
            VcTime time = enVCLessonAct.Time;
            bool isDbl = enVCLessonAct.IsDblAct;
            if (lsn.CombinedKind == LessonCombinedKind.Standard
                || lsn.CombinedKind == LessonCombinedKind.MultiResource)
            {
                // The indexer throws when the class has no matrix. The build steps create one for
                // each class an act touches.
                VcTimeMatrix<EnVCLessonAct> classMatrix = scheduleMatrixDict[lsn.Squad1Id];

                // A time already taken, or for a double act the following period, refuses
                // placement without changing anything.
                if (classMatrix[time] != null || (isDbl && classMatrix[time.GetNext()] != null))
                    return false;

                classMatrix[time] = enVCLessonAct;
                if (isDbl)
                    classMatrix[time.GetNext()] = enVCLessonAct;
            }
            else
            {
                // Split lessons check every class before writing any of them, so a failed
                // placement leaves no partial entries.
                foreach (long squadId in lsn.EachSquadId())
                {
                    VcTimeMatrix<EnVCLessonAct> classMatrix = scheduleMatrixDict[squadId];

                    if (classMatrix[time] != null || (isDbl && classMatrix[time.GetNext()] != null))
                        return false;
                }
                foreach (long squadId in lsn.EachSquadId())
                {
                    VcTimeMatrix<EnVCLessonAct> classMatrix = scheduleMatrixDict[squadId];
                    classMatrix[time] = enVCLessonAct;
                    if (isDbl)
                        classMatrix[time.GetNext()] = enVCLessonAct;
                }
            }

            return true;
        }

        /// <summary>
        /// 取得编辑中日程相对原始日程的修改
        /// </summary>
        public DtScheduleTransient GetScheduleTransient()
        {
            // Lists lock changes in both directions, then the acts whose pre-schedule flag, lock
            // or time differ from the original. Passing the result back to the constructor
            // rebuilds the same edit state, subject to slot availability.
            DtScheduleTransient dxt = new DtScheduleTransient()
            {
                ActList = new List<EnVCLessonAct>(),
                EntityLockList = new List<EntityLock>(),
            };

            // Originally locked entities that are no longer locked are recorded as unlocks. Newly
            // locked ones are recorded as locks.
            foreach (EntityIdf item in (IEnumerable<EntityIdf>)OriginalSchedule.GetEntityIdfs())
            {
                if (AtEditSchedule.GetEntityIdfs().Contains(item))
                    continue;

                dxt.EntityLockList.Add(new EntityLock() { Entity = item.Clone(), IsLocked = false });
            }

            foreach (EntityIdf item in (IEnumerable<EntityIdf>)AtEditSchedule.GetEntityIdfs())
            {
                if (OriginalSchedule.GetEntityIdfs().Contains(item))
                    continue;

                dxt.EntityLockList.Add(new EntityLock() { Entity = item.Clone(), IsLocked = true });
            }

            foreach (KeyValuePair<long, EnVCLessonAct> item in AtEditSchedule.GetLessonActs())
            {
                // The lookup cannot miss, because the edit store holds exactly the original act
                // ids.
                EnVCLessonAct srcAct = OriginalSchedule.GetLessonActs()[item.Key];
                // Only acts that differ from the original are kept, as clones.
                if (item.Value.IsPreSchedule != srcAct.IsPreSchedule
                    || item.Value.IsLocked != srcAct.IsLocked
                    || item.Value.Time != srcAct.Time)

                    dxt.ActList.Add(item.Value.Clone());
            }

            return dxt;
        }

        /// <summary>
        /// 获取被锁定的实体和节次列表
        /// </summary>
        public IList<DtLockedEntityAndAct> GetLockedEntityAndActList()
        {
            // Lists every lesson category with its lock state, then every other locked entity,
            // then every locked act. Clones are returned so that callers cannot change the edit
            // state.
            List<DtLockedEntityAndAct> list = new List<DtLockedEntityAndAct>();
            foreach (EnVCLessonCategory entity in LessonDataProvider.Data.LessonCategoryList)
            {
                EntityIdf entityIdf = new EntityIdf((ISlnEntity)entity);
                DtLockedEntityAndAct da = new DtLockedEntityAndAct() { Entity = entityIdf };
                da.IsLocked = AtEditSchedule.GetEntityIdfs().Contains(entityIdf);
                list.Add(da);
            }
            foreach (EntityIdf entityIdf in (IEnumerable<EntityIdf>)AtEditSchedule.GetEntityIdfs())
            {
                if (entityIdf.EntityTypeName != typeof(EnVCLessonCategory).Name)
                    list.Add(new DtLockedEntityAndAct() { Entity = entityIdf.Clone(), IsLocked = true });
            }
            foreach (EnVCLessonAct act in AtEditSchedule.GetLessonActs().Values)
            {
                if (act.IsLocked)
                    list.Add(new DtLockedEntityAndAct() { Act = act.Clone(), IsLocked = true });
            }

            return list;
        }

        /// <summary>
        /// Returns null when the entity belongs to no lesson. Otherwise it returns the lessons in
        /// index order.
        /// </summary>
        public IList<EnVCLesson> TryGetLsnListByMember(EntityIdf entityIdf)
        {
            if (!LessonData.GetEntityIdfSquads().ContainsKey(entityIdf))
                return null;

            List<EnVCLesson> lsnList = new List<EnVCLesson>();
            foreach (long lsnId in LessonData.GetEntityIdfSquads()[entityIdf])
                lsnList.Add(LessonDataProvider.TryGetLesson(lsnId));

            return lsnList;
        }

        /// <summary>
        /// Carries one target time's inputs to a thread-pool callback. The struct is boxed when
        /// queued, but its reference fields are shared by all items.
        /// </summary>
        private struct RuleWorkItem
        {
            /// <summary>
            /// Before-scores keyed by act id. They are filled before any item is queued and only
            /// read afterwards.
            /// </summary>
            public SortedDictionary<long, ActScore> Scores;
            public DtOperation Operation;
            public CalnoVia.MINEREX.Model.CountdownEvent Countdown;
            /// <summary>
            /// The shared result matrix. Each item writes only the cell at its own TimeValue.
            /// </summary>
            public VcTimeMatrix<AbsRule> SwapValues;
            /// <summary>
            /// The solution time value this item scores. Each planned target time gets exactly one
            /// item.
            /// </summary>
            public int TimeValue;
        }
    }
}
