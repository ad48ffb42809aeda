/*
 * Builds a timetable being edited (AtEditSchedule) from lesson and rule data, then changes it one
 * operation at a time. The constructors load lesson data and rules, recalculate the rules and
 * build the edited schedule from the transient data. Each edit goes through ClearAct. DragDropAct
 * validates a move, builds an operation and applies it with ClearAct. CancelLastHistory reverses
 * the newest recorded operation and replays it through ClearAct. ClearAct keeps three views in
 * step: the squad matrices, the act states with the time index, and the statistics that InitAll
 * seeds. In testing mode CollectScheduleErrors cross-checks these views before and after edits and
 * throws on the first error found.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX;//namespace root
using System.Collections;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.ScheduleMng;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        /// <summary>
        /// The init calls run in a fixed order: lesson data, then rule data, then absolute lesson
        /// rules and rule recalculation, and only then BuildSchedule from the transient data. This
        /// overload is the only one that sets IsAdjust.
        /// </summary>
        public ScheduleMngImplV4(IUIRoot UI, EnVCSolution solution,
            DataProviderBaseData baseDataProvider, DataProviderLesson lessonProvider,
            DataProviderRlnAndRule rlnAndRuleProvider, DtScheduleTransient transient, bool isAdjust)
        {
            this.IsAdjust = isAdjust;
            this.UI = UI;
            this.Solution = new VcSolution(solution);
            this.dataProviderBaseData = baseDataProvider;
            this.dataProviderLesson = lessonProvider;
            this.dataProviderRlnAndRule = rlnAndRuleProvider;
            this.LessonData = new VCLessonData();
            this.RuleData = new RuleIndex();
            this.FuzzyRule = new TeacherLookupCache();
            InitLessonData();
            InitRuleData();
            InitAbsRule_Lesson();
            //5.0 规则型对象按规则分配的内存
            RecalculateRules();
            //初始化转移数据
            BuildSchedule(transient);
            // In testing mode the freshly built schedule is validated, and construction fails on
            // the first inconsistency instead of returning a broken schedule.
            if (VCClientAppCommon.IsApplicationTesting)
            {
                var msgs = CollectScheduleErrors(AtEditSchedule);
                if (msgs.Count > 0) throw new Exception(msgs[0]);
            }
            // InitScheduleResult is set only after every step above has completed without
            // throwing.
            this.InitScheduleResult = new KeyText<bool>(true);
        }

        /// <summary>
        /// 构造函数1.5.5
        /// </summary>
        public ScheduleMngImplV4(IUIRoot UI, EnVCSolution solution,
            DataProviderBaseData baseDataProvider, DataProviderLesson lessonProvider,
            DataProviderRlnAndRule rlnAndRuleProvider, DtScheduleTransient transient)
        {
            // Same sequence as the other constructor, except that IsAdjust is not assigned here.
            this.UI = UI;
            this.Solution = new VcSolution(solution);
            this.dataProviderBaseData = baseDataProvider;
            this.dataProviderLesson = lessonProvider;
            this.dataProviderRlnAndRule = rlnAndRuleProvider;
            this.LessonData = new VCLessonData();
            this.RuleData = new RuleIndex();
            this.FuzzyRule = new TeacherLookupCache();
            InitLessonData();
            InitRuleData();
            InitAbsRule_Lesson();
            //5.0 规则型对象按规则分配的内存
            RecalculateRules();
            //始化转移数据
            BuildSchedule(transient);
            if (VCClientAppCommon.IsApplicationTesting)
            {
                var msgs = CollectScheduleErrors(AtEditSchedule);
                if (msgs.Count > 0) throw new Exception(msgs[0]);
            }
            this.InitScheduleResult = new KeyText<bool>(true);
        }
        /// <summary>
        /// 将所有数据工厂生产的实体转为键(公共因素区分类型)
        /// </summary>
        public string GetEntityKey(ISlnEntity entity)
        {
            // Key is the id and the runtime type name joined by "~". For example, a teacher with
            // AutoId 42 gives "42~EnVCTeacher", and GetEntityFromKey splits that format back
            // apart.
            return entity.AutoId + "~" + entity.GetType().Name;
        }

        public ISlnEntity GetEntityFromKey(string key)
        {
            // SafeCut returns the text before "~" and leaves the rest in key. "42~EnVCTeacher"
            // yields id 42 and key "EnVCTeacher", and a non-numeric id part becomes 0.
            var id = ExConvert.TryToInt64(ExString.SafeCut(ref key, "~"), 0);
            if (key == typeof(EnVCSquad).Name)
                return this.dataProviderBaseData.TryGetSquad(id);
            else if (key == typeof(EnVCTeacher).Name)
                return this.dataProviderBaseData.TryGetTeacher(id);
            else if (key == typeof(EnVCClassroom).Name)
                return this.dataProviderBaseData.TryGetClassroom(id);
            else if (key == typeof(EnVCSubject).Name)
                return this.dataProviderBaseData.TryGetSubject(id);
            else if (key == typeof(EnVCGrade).Name)
                return this.dataProviderBaseData.TryGetGrade(id);
            // Only the five base-data type names above are decoded. Any other type name, such as a
            // lesson key, returns null.
            return null;
        }
        /// <summary>
        /// 班级课时ListSquadLesson
        /// </summary>
        public IList<EnVCLesson> ListSquadLesson(ISlnEntity entity)
        {
            // Teachers, classrooms and squads are resolved through the per-entity lesson index
            // keyed by EntityIdf. Subjects are found by scanning every lesson.
            var lessons = new List<EnVCLesson>();
            var eidf = new EntityIdf(entity);
            if (entity is EnVCTeacher)
            {
                foreach (var lsnId in this.LessonData.GetEntityLessonsDict()[eidf])
                {
                    lessons.Add(this.LessonData.LessonsDict()[lsnId].Lesson);
                }
                return lessons;
            }
            else if (entity is EnVCClassroom)
            {
                foreach (var lsnId in this.LessonData.GetEntityLessonsDict()[eidf])
                {
                    lessons.Add(this.LessonData.LessonsDict()[lsnId].Lesson);
                }
                return lessons;
            }
            else if (entity is EnVCSubject)
            {
                // A subject matches only through Subject1Id. A lesson that uses the subject in
                // another slot is not listed.
                foreach (var l in this.LessonData.Lessons())
                {
                    if(l.Lesson.Subject1Id == entity.AutoId)
                        lessons.Add(l.Lesson);
                }
                return lessons;
            }
            else if (entity is EnVCSquad)
            {
                foreach (var lsnId in this.LessonData.GetEntityLessonsDict()[eidf])
                {
                    lessons.Add(this.LessonData.LessonsDict()[lsnId].Lesson);
                }
                return lessons;
            }
            else
            {
                // Any entity type other than the four above is rejected.
                throw new Exception("不支持的实体类型；分班数据必须来自于指定数据工厂");
            }
        }
        /// <summary>
        /// 获取包含指定对象的课时
        /// </summary>
        public IList<EnVCLesson> TryGetLsnListByMember(EntityIdf entityIdf)
        {
            var lsns = new List<EnVCLesson>();
            // A null identifier gives an empty list rather than an exception.
            if (entityIdf == null) return lsns;
            foreach (var lsnM in this.LessonData.Lessons())
            {
                // A member matches only when its id and exact runtime type both equal the
                // identifier's, so a subclass instance does not match. Lessons with no member list
                // are skipped.
                var result = lsnM.EachEntitys != null && lsnM.EachEntitys.Any(e => e.AutoId == entityIdf.EntityId && e.GetType() == entityIdf.EntityType);
                if (result)
                    lsns.Add(lsnM.Lesson);
            }
            return lsns;
        }
        public void Schedule(DtSchedulePara schedulePara)
        {
            // History is cleared before automatic scheduling, so undo cannot replay moves recorded
            // against the placements that scheduling replaces.
            ClearHistory();
            ScheduleMngHelper helper = new ScheduleMngHelper(this);

            // The statistics are rebuilt from the current edited schedule before the helper runs.
            InitAll();
            helper.Schedule(schedulePara);

        }
        public void Clean(DtSchedulePara schedulePara)
        {
            var helper = new ScheduleMngHelper(this);
            helper.Clear(schedulePara);
        }

        /// <summary>
        /// 校验编辑中的课表：班级矩阵、课时状态与时间索引是否一致
        /// </summary>
        internal IList<string> CollectScheduleErrors(LessonActIndex schedule)
        {
            // Three passes: every filled squad-matrix cell must point to a scheduled act at that
            // time, every scheduled act must sit in each of its squads' matrices, and every
            // time-index entry must match its act's time.
            var errors = new List<string>();
            //班级矩阵中的课时
            foreach (var squadSdl in schedule.SquadSchedule().Values)
            {
                foreach (var cell in squadSdl.Matrix)
                {
                    // Empty matrix cells are skipped.
                    if (cell.Value == null) continue;
                    var act = schedule.GetAllLessonActDict()[cell.Value.AutoId];
                    if (!act.IsInSchedule)
                        errors.Add("班级矩阵中存在未排课的课时：" + cell.Value.ToString());
                    if (act.Time != cell.Time)
                    {
                        // A double act fills its start cell and the following cell. A cell whose
                        // time equals act.Time.GetNext() is therefore accepted.
                        if (act.IsDblAct && act.Time.GetNext() == cell.Time) continue;
                        errors.Add("班级矩阵中课时时间不一致：" + cell.Value.ToString());
                    }
                }
            }
            //课时状态
            foreach (var act in schedule.GetAllLessonActDict().Values)
            {
                // An act with TimeValue 0, or one not in the schedule, must not be prescheduled or
                // locked.
                if ((act.TimeValue == 0 || !act.IsInSchedule) && (act.IsPreSchedule || act.IsLocked))
                    errors.Add("未排课的课时存在预排或锁定：" + act.ToString());
                if (!act.IsInSchedule) continue;
                // The act's start time must be enabled in the solution; for double acts the
                // IsDblAct flag is passed along with it.
                if (!Solution.TimeIsEnabled(act.Time, act.IsDblAct))
                    errors.Add("课时时间不可用：" + act.ToString());
                var lsnM = LessonData.LessonsDict()[act.LessonId];
                foreach (var squadId in lsnM.Lesson.EachSquadId())
                {
                    // Each squad of the lesson must hold this very object at act.Time.
                    // ReferenceEquals makes an equal but distinct copy count as an error.
                    var squadSdl = schedule.SquadSchedule()[squadId];//班级
                    var current = squadSdl.Matrix[act.Time];
                    if (!object.ReferenceEquals(current, act))
                        errors.Add("班级矩阵中未放置课时：" + act.ToString() + "，当前为：" + (current == null ? null : current.ToString()));
                    if (act.IsDblAct)
                    {
                        var next = act.Time.GetNext();
                        var nextAct = squadSdl.Matrix[next];
                        if (!object.ReferenceEquals(nextAct, act))
                            errors.Add("班级矩阵中未放置连堂课时：" + act.ToString() + "，当前为：" + (nextAct == null ? null : nextAct.ToString()));
                    }
                }
            }
            //时间维度索引
            foreach (var pair in AtEditSchedule.TimeActDict())
            {
                // Each act filed under a time key must be scheduled. It must also start at that
                // key, or, for a double act, occupy it as its second period.
                foreach (var act in pair.Value.Values)
                {
                    if (!act.IsInSchedule)
                        errors.Add("时间索引中课时不一致：" + act.ToString());
                    else if (act.TimeValue != pair.Key)
                    {
                        if (act.IsDblAct && act.Time.GetNext().Value == pair.Key) continue;
                        errors.Add("时间索引中课时不一致：" + act.ToString());
                    }
                }
            }
            return errors;
        }

        #region 为了安全把在内存中取到值的地方都分配固定不变的列
        public IList<DtLessonAbsRule> GetLessonAbsRules(ISet20<long> squadIdSet)
        {
            // The inner manager is created on first use from a clone of the solution and the same
            // data providers. Later rule queries reuse it.
            if (this.InnerScheduleMng == null)
                this.InnerScheduleMng = new ScheduleMngImpl(null, Solution.GetSelutionClone(), dataProviderBaseData, dataProviderLesson, dataProviderRlnAndRule, null, null);

            return InnerScheduleMng.GetLessonAbsRules(squadIdSet);
        }
        public IList<DtLessonAbsRuleSource> GetLessonAbsRuleSource(EnVCLesson lesson)
        {
            // Delegates to the inner manager that GetLessonAbsRules or GetEntityAbsRules creates.
            return InnerScheduleMng.GetLessonAbsRuleSource(lesson);
        }
        public IList<DtEntityAbsRule> GetEntityAbsRules(ISet20<long> squadIdSet)
        {
            if (this.InnerScheduleMng == null)
                this.InnerScheduleMng = new ScheduleMngImpl(null, Solution.GetSelutionClone(), dataProviderBaseData, dataProviderLesson, dataProviderRlnAndRule, null, null);
            return InnerScheduleMng.GetEntityAbsRules(squadIdSet);
        }
        public IList<DtEntityAbsRuleSource> GetEntityAbsRuleSource(EntityIdf entity)
        {
            // Delegates to the same lazily created inner manager.
            return InnerScheduleMng.GetEntityAbsRuleSource(entity);
        }
        public KeyText<DtOperation> DragDropAct(object driver, EnVCLessonAct sourceAct, VcTime targetTime, bool isHandEdit = false)
        {
            // A default VcTime target means "unschedule the act", so only real targets are checked
            // against enabled times.
            if (targetTime != default(VcTime) &&
              !this.Solution.TimeIsEnabled(targetTime))
                return new KeyText<DtOperation>(null, "违反了时间合法性");
            var act = this.AtEditSchedule.GetAllLessonActDict()[sourceAct.AutoId];
            // A prescheduled act can be moved only when isHandEdit is true.
            if (act.IsPreSchedule && !isHandEdit)
                return new KeyText<DtOperation>(null, "当前课时已经预排");
            var toact = this.AtEditSchedule.GetAllLessonActDict()[sourceAct.AutoId];
            // An act that is already unscheduled cannot be sent to the unscheduled state again.
            if (!toact.IsInSchedule && targetTime == default(VcTime))
                return new KeyText<DtOperation>(null, "从原始上，就是临时课时不能改为未排课状态");
            // GetDrawActOperation turns the move into an operation whose details list each act's
            // From and To times. A null result means the move is not allowed.
            var op = this.GetDrawActOperation(toact.AutoId, targetTime);
            if (op == null)
                return new KeyText<DtOperation>(null, "非法的操作");
            //编辑对象
            ClearAct(op);
            // The new TimeValue is copied back onto the caller's sourceAct, which can be a
            // different object from the edited dictionary's entry.
            sourceAct.TimeValue =
                this.AtEditSchedule.GetAllLessonActDict()[sourceAct.AutoId].TimeValue;
            // Listeners are told both that the schedule changed and that its modified state
            // changed.
            UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });
            UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleIsModifiedChanged });
            return new KeyText<DtOperation>(op);
        }

        /// <summary>
        /// 撤销上一步
        /// </summary>
        public void CancelLastHistory()
        {
            // The count is read before taking the lock; the removal and replay happen inside it.
            if (HistoryOptions.Count > 0)
            {
                lock (_historylock)
                {
                    var lastop = HistoryOptions[HistoryOptions.Count - 1];
                    HistoryOptions.Remove(lastop);
                    // Swapping From and To reverses each detail, so a move from time A to time B
                    // replays as B to A. The stored operation is mutated by the swap, but it has
                    // already been removed from the history list.
                    foreach (var detail in lastop.Details)
                    {
                        var tmp = detail.To;
                        detail.To = detail.From;
                        detail.From = tmp;
                    }
                    // noHistory is true, so the undo itself is not pushed back onto the history.
                    ClearAct(lastop, true);
                    UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleChanged });
                    UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.ScheduleIsModifiedChanged });
                }
            }
        }
        /// <summary>
        /// 撤销所有历程，退回到最开始编辑状态
        /// </summary>
        public void ResetAllHistory()
        {
            // Undoes one operation at a time until the history is empty, returning to the state at
            // the last ClearHistory.
            while (HistoryOptions.Count>0)
                CancelLastHistory();
        }

        /// <summary>
        /// 清除历程
        /// </summary>
        public void ClearHistory()
        {
            lock (_historylock)
                HistoryOptions.Clear();
        }

        /// <summary>
        /// 清除排课指定期间的课
        /// </summary>
        /// <param name="operation">需要被清除的课时操作，包括时间定义，班级定义，课时定义，ClearDrop,null代表全部</param>
        public void ClearAct(DtOperation operation, bool noHistory = false)
        {
            // In testing mode the schedule must be consistent before the edit starts.
            if (VCClientAppCommon.IsApplicationTesting)
            {
                var msgs = CollectScheduleErrors(AtEditSchedule);
                if (msgs.Count > 0) throw new Exception(msgs[0]);
            }

            lock (this.IsLoadTeacherActMsg)
            {
                // The statistics are seeded once, guarded by the boxed flag, before the first edit
                // when no run has seeded them.
                if (!(bool)this.IsLoadTeacherActMsg)//没加载过加载
                    InitAll();
            }
            // An operation is recorded only when history writing is on, the operation has details,
            // and the call is not an undo replay.
            if (WriteHistory && operation.Details.Count > 0 && noHistory == false)
            {
                lock (_historylock)
                    HistoryOptions.Add(operation);
            }

            //时间维度中删除操作
            foreach (var d in operation.Details)
            {
                // Every old cell is cleared before any act is placed. When acts A and B swap times
                // t1 and t2, placing A at t2 first and then clearing t2 for B would wipe A out.
                if (d.From != default(VcTime))//被操作的课从操作进行删除
                {
                    var lsnM = this.LessonData.LessonsDict()[d.Act.LessonId];
                    foreach (var squadId in lsnM.Lesson.EachSquadId())
                    {
                        var squadSdl = this.AtEditSchedule.SquadSchedule()[squadId];//班级
                        squadSdl.IsModified = true;
                        squadSdl.Matrix[d.From] = null;//当前时间点
                        if (d.Act.IsDblAct) squadSdl.Matrix[d.From.GetNext()] = null;
                    }
                }
            }
            //状态维度中删除操作Time，IsEnabled，IsLocked，IsPreSchedule属性变迁
            foreach (var d in operation.Details)
            {
                var toAct = this.AtEditSchedule.GetAllLessonActDict()[d.Act.AutoId];
                // IsInSchedule follows from whether the target is a real time, so a default To
                // unschedules the act.
                toAct.TimeValue = d.To.Value;
                toAct.IsInSchedule = d.To != default(VcTime);
                // The statistics are updated from the detail's From and To.
                InitStaticsAct(d);
                // An act that leaves the schedule loses its lock, matching the rule
                // CollectScheduleErrors checks.
                if (toAct.IsLocked && !toAct.IsInSchedule) toAct.IsLocked = false;
                if (d.To != default(VcTime))//被操作的课放置操作
                {
                    var lsnM = this.LessonData.LessonsDict()[d.Act.LessonId];
                    foreach (var squadId in lsnM.Lesson.EachSquadId())
                    {
                        var squadSdl = this.AtEditSchedule.SquadSchedule()[squadId];//班级
                        squadSdl.IsModified = true;
                        // The same act object is placed in every squad of the lesson, and in the
                        // next period too for a double act.
                        squadSdl.Matrix[d.To] = toAct;//当前时间点
                        if (d.Act.IsDblAct) squadSdl.Matrix[d.To.GetNext()] = toAct;
                    }
                }

                if (d.From != default(VcTime))//移动：时间维度索引中删除
                {
                    // The act's id is removed from the time index at its old start time and, for a
                    // double act, at the following period.
                    var dic = this.AtEditSchedule.TimeActDict()[d.From.Value];
                    dic.Remove(toAct.AutoId);
                    if (toAct.IsDblAct)
                    {
                        dic = this.AtEditSchedule.TimeActDict()[d.From.GetNext().Value];
                        dic.Remove(toAct.AutoId);
                    }
                }
                if (d.To != default(VcTime))//移动：时间维度索引中增加
                {
                    var dic = this.AtEditSchedule.TimeActDict()[d.To.Value];
                    // The index is keyed by act id, so re-adding the same act overwrites its entry
                    // instead of duplicating it.
                    dic[toAct.AutoId] = toAct;
                    if (toAct.IsDblAct)
                    {
                        dic = this.AtEditSchedule.TimeActDict()[d.To.GetNext().Value];
                        dic[toAct.AutoId] = toAct;
                    }
                }

            }
            //修改班级对应课时对应天中的课时cscheck
            foreach (var d in operation.Details)
                if (d.Act != null && d.Act.Lesson != null)
                {
                    // Each squad in the lesson's ExSquadIdList recomputes its modified state from
                    // the full lesson-act dictionary.
                    foreach (var squadid in d.Act.Lesson.ExSquadIdList)
                    {
                        var squadSdl = this.AtEditSchedule.SquadSchedule()[squadid];//班级
                        squadSdl.SetModified(this.LessonData.GetLessonActDict());
                    }
                }
            //异常检查 
            if (VCClientAppCommon.IsApplicationTesting)
            {
                // In testing mode the edited schedule must be consistent again after the edit.
                var msgs = CollectScheduleErrors(AtEditSchedule);
                if (msgs.Count > 0) throw new Exception(msgs[0]);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitAll()
        {
            // The statistics dictionaries are replaced with empty ones, so the InitStaticsAct
            // calls below count every act exactly once from a clean start.
            AtEditSchedule.SquadTimeActs = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
            AtEditSchedule.TeacherDayActs = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
            AtEditSchedule.TeacherTimeActs = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
            AtEditSchedule.ShareClassroomActs = new Dictionary<long, Dictionary<int, HashSet20<EnVCLessonAct>>>();
            AtEditSchedule.SubjectActs = new Dictionary<long, HashSet20<EnVCLessonAct>>();
            AtEditSchedule.ActTeachers = new Dictionary<int, HashSet20<long>>();
            var lstActsDict = LessonData.GetLessonActDict();
            var lstDict = LessonData.LessonsDict();
            foreach (var lstAct in lstActsDict.Values)
            {
                // Acts whose lesson is missing from the dictionary get a null Lesson.
                lstAct.Lesson = lstDict.ContainsKey(lstAct.LessonId) ? lstDict[lstAct.LessonId].Lesson : null;
            }
            // The statistics hold each placed act of the edited schedule once, the objects that
            // ClearAct's moves add and remove. An unplaced act adds nothing but its teachers',
            // rooms' and squads' entries.
            foreach (var act in AtEditSchedule.GetAllLessonActDict().Values)
                InitStaticsAct(new DtOperationItem { Act = act, From = new VcTime(), To = act.IsInSchedule ? act.Time : new VcTime() });
            // The flag makes ClearAct skip reseeding on later edits.
            this.IsLoadTeacherActMsg = true;
        }
        #endregion
    }
}
