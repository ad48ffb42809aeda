/*
 * Runs automatic timetable building and clearing on a schedule manager, and gives that manager a
 * rule filter for candidate moves. Schedule chooses the movable lesson acts, then runs batches in
 * which randomly drawn acts each get a move computed; moves that collide within a batch are
 * dropped and the rest go to ClearAct. Periodic phase checks advance from 排课 through 排课并优化 to 优化
 * and end the run when progress stalls. Odd-week and even-week acts are linked through RefActId
 * for one run. MathRule reads the rule lists stored by Schedule, so it needs Schedule to have run
 * first.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using Data.Rule;

/// <summary>
/// Each instance serves one manager for its lifetime. The constructor subscribes MathRule, and the
/// batch size, random generator and header flag keep their values between Schedule calls.
/// </summary>
internal class ScheduleMngHelper
{
    /// <summary>
    /// The manager whose edited schedule, lesson data and solution grid every method here reads and
    /// changes.
    /// </summary>
    internal ScheduleMngImplV4 scheduleMngImpl;
    /// <summary>
    /// Number of random draws per batch. GetNextOpration halves it in the 優化 phase but not below 1,
    /// and later Schedule calls do not restore it. At 1 the batch runs on the calling thread.
    /// </summary>
    internal int BatchSize = 20;

    /// <summary>
    /// Budget of draws between phase checks. Schedule calls CanNextSchedule once the batch count
    /// times BatchSize reaches it, so that is every 10 batches of 20 or every 40 batches of 5.
    /// GetNextOpration also derives its progress threshold from it: 200 × 6 / 100 = 12.
    /// </summary>
    private int roundLimit = 200;

    /// <summary>
    /// Created on the first Schedule call and then shared by the scheduling loop and the worker
    /// threads. Each draw takes a lock on it because the workers draw from it concurrently.
    /// </summary>
    private Random random1;

    /// <summary>
    /// Set by Schedule so that MathRule and the special-rule checks, which the manager calls back
    /// into, can read the teacher, subject and shared-classroom rules of the current run.
    /// </summary>
    private DtSchedulePara dtSchedulePara;

    /// <summary>
    /// Counts consecutive phase checks in which nothing was scheduled or improved while conflicts
    /// remained; PrintScheduleBodyMsg keeps the count. At 12, Schedule restarts its setup.
    /// </summary>
    private int prefactNum;
    /// <summary>
    /// Cleared before a restart so the restarted pass skips its begin message and swallows the
    /// first body report. PrintScheduleBodyMsg sets it back to true.
    /// </summary>
    private bool printHeader = true;

    public ScheduleMngHelper(ScheduleMngImplV4 scheduleMngImpl)
    {
        this.scheduleMngImpl = scheduleMngImpl;
        // From here the manager can call MathRule, which filters an operation against the rules of
        // the stored schedule parameters.
        this.scheduleMngImpl.MathRule += new ScheduleMngImplV4.MathRuleDele(MathRule);
    }

    /// <summary>
    /// Pairs each cost matrix builder with its weight: TeacherCostEvaluator 2, SquadCostEvaluator
    /// 1, ScheduleTimeMatrixBuilder2 3 and ScheduleCostCalculator 1. ExecuteOperation adds weight ×
    /// matrix value per time slot only when no move is accepted outright and the phase is not 排课.
    /// For example, matrix values 1, 0, 2 and 1 give 2 + 0 + 6 + 1 = 9.
    /// </summary>
    private List<KeyValue<IMatrixBuilder, float>> CreateCostWeights()
    {
        var list = new List<KeyValue<IMatrixBuilder, float>>();
        list.Add(new KeyValue<IMatrixBuilder, float>(new TeacherCostEvaluator(scheduleMngImpl), 2f));
        list.Add(new KeyValue<IMatrixBuilder, float>(new SquadCostEvaluator(scheduleMngImpl), 1f));
        list.Add(new KeyValue<IMatrixBuilder, float>(new ScheduleTimeMatrixBuilder2(scheduleMngImpl), 3f));
        list.Add(new KeyValue<IMatrixBuilder, float>(new ScheduleCostCalculator(scheduleMngImpl), 1f));
        return list;
    }

    /// <summary>
    /// Unplaces every act that the chosen scope does not protect, without running any scheduling.
    /// Unlike Schedule, it picks the protected set by squad, teacher or classroom according to
    /// CleanType.
    /// </summary>
    internal void Clear(DtSchedulePara dtSchedulePara)
    {
        #region 检测清除条件是否符合
        // Each check applies only to its own CleanType, so an empty teacher list is accepted when
        // clearing by squad.
        if (dtSchedulePara.CleanType == CleanType.班级 && (dtSchedulePara.SquadList == null || dtSchedulePara.SquadList.Count == 0))
            throw new Exception("要清除的班级不能为空！");
        if (dtSchedulePara.CleanType == CleanType.教师 && (dtSchedulePara.TeacherList == null || dtSchedulePara.TeacherList.Count == 0))
            throw new Exception("要清除的教师不能为空！");
        if (dtSchedulePara.CleanType == CleanType.教学场所 && (dtSchedulePara.ClassroomList == null || dtSchedulePara.ClassroomList.Count == 0))
            throw new Exception("要清除的教师不能为空！");
        #endregion
        // Each GetNotClearActIds variant protects acts that are not free. It also protects acts
        // whose lesson reaches outside the selected squads, teachers or classrooms, or outside
        // SubjectIdSet when that set is given.
        HashSet20<long> notClearIds = null;
        switch (dtSchedulePara.CleanType)
        {
            case CleanType.班级:
                notClearIds = GetNotClearActIdsBySquad(dtSchedulePara);
                break;
            case CleanType.教师:
                notClearIds = GetNotClearActIdsByTeacher(dtSchedulePara);
                break;
            case CleanType.教学场所:
                notClearIds = GetNotClearActIdsByClassroom(dtSchedulePara);
                break;
            default:
                break;
        }
        var contentPara = new SchedultContentPara { CanClearActs = new List<EnVCLessonActEgn>(), CanNotClearActIds = notClearIds };
        contentPara.CanClearActIds = new RBTreeSet20<long>();
        // Every act of the edited schedule that is not protected becomes clearable. The second
        // loop resolves those ids back to acts in the set's order.
        foreach (var item in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
        {
            if (!contentPara.CanNotClearActIds.Contains(item.AutoId))
                contentPara.CanClearActIds.Add(item.AutoId);
        }
        foreach (var id in contentPara.CanClearActIds)
        {
            contentPara.CanClearActs.Add(this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict()[id]);
        }
        // Only acts that are currently placed are passed on, so clearable acts that are already
        // unplaced cost nothing.
        ExecuteClear(contentPara);
        // The UI is told first that the schedule changed and then that its modified state changed,
        // in the same order used at the end of Schedule.
        scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleChanged });
        scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleIsModifiedChanged });
    }
    /// <summary>
    /// Each pass of the outer loop rebuilds the run from the current schedule; it repeats only when
    /// 12 idle phase checks force a restart. The inner loop runs batches until the phase sequence
    /// ends or EndSchedule is set, then asks TransAct whether to stop.
    /// </summary>
    public void Schedule(DtSchedulePara dtSchedulePara)
    {
        // Static flag that stays true while the run is being set up and is cleared just before
        // batches begin.
        ScheduleEventArgs.NotStart = true;
        if (this.random1 == null)
        {
            this.random1 = new Random(DateTime.Now.Millisecond);
        }
        SchedultContentPara contentPara;
        bool restart;
        bool transActDone;
        do
        {
            restart = false;
            transActDone = false;
            // The idle counter starts at zero on every pass, including after a restart.
            this.prefactNum = 0;
            this.dtSchedulePara = dtSchedulePara;
            // CanNotClearActIds is always computed by squad here, whatever CleanType holds. The
            // same list of lessons is handed to the odd and even week pairing.
            contentPara = new SchedultContentPara()
            {
                CostWeights = this.CreateCostWeights(),
                ScheduleHistory = new List<ScheduleOperationLog>(),
                CanClearActs = new List<EnVCLessonActEgn>(),
                CanClearActIds = new RBTreeSet20<long>(),
                CanNotClearActIds = this.GetNotClearActIdsBySquad(dtSchedulePara),//不可删除的课件
                Lessons = dtSchedulePara.Lessons
            };
            foreach (var item in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
            {
                if (!contentPara.CanNotClearActIds.Contains(item.AutoId))
                    contentPara.CanClearActIds.Add(item.AutoId);
            }
            foreach (var id in contentPara.CanClearActIds)
            {
                contentPara.CanClearActs.Add(this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict()[id]);
            }
            // A ReSchedule unplaces every clearable act before the first batch, so all of them are
            // placed anew. Other kinds start from their current positions.
            if (dtSchedulePara.Kind == ScheduleKind.ReSchedule)
                ExecuteClear(contentPara);//快速排课先清除课件
            ScheduleOperationLog item2 = new ScheduleOperationLog();
            // A Perfect run starts directly in the 优化 phase. Every other kind starts in 排课 and
            // advances through GetNextOpration.
            item2.ScheduleType = dtSchedulePara.Kind == ScheduleKind.Perfect ? ScheduleType.优化 : ScheduleType.排课;
            item2.BeginTime = DateTime.Now;
            item2.CanClearCount = contentPara.CanClearActs.Count;
            contentPara.LastOperation = item2;
            // A restart clears this flag, so the restarted pass skips the begin message.
            if (this.printHeader)
                this.PrintScheduleBeginAndEndMsg(dtSchedulePara, contentPara, false);

            ScheduleEventArgs.NotStart = false;
            // With nothing clearable, no batch can run. The end message is printed, and only a
            // ReSchedule raises the two UI events before returning.
            if (contentPara.LastOperation.CanClearCount == 0)
            {
                this.PrintScheduleBeginAndEndMsg(dtSchedulePara, contentPara, true);
                if (dtSchedulePara.Kind != ScheduleKind.ReSchedule)
                {
                    return;
                }
                scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleChanged });
                scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleIsModifiedChanged });
                return;
            }
            // Stays true for the whole batch loop and is set back to false after it.
            dtSchedulePara.AtSchedule = true;
            // Number of batches since the last phase check; it is reset whenever CanNextSchedule
            // runs.
            int num = 0;
            while (true)
            {
                bool noNextSchedule = false;
                // CurrentOperation is null before the first check, so the first batch always
                // follows a phase check, which also builds NeedScheduleActs. A null result from
                // GetNextOpration makes noNextSchedule true and sends control straight to the
                // TransAct test.
                if (num * this.BatchSize >= this.roundLimit || contentPara.CurrentOperation == null)
                {
                    num = 0;
                    noNextSchedule = !this.CanNextSchedule(dtSchedulePara, contentPara);
                }
                if (!noNextSchedule)
                {
                    // After 12 consecutive idle reports, the whole setup is rebuilt with the
                    // header suppressed. The batch loop is left without consulting TransAct.
                    if (this.prefactNum >= 12)
                    {
                        this.printHeader = false;
                        restart = true;
                        break;
                    }
                    // Sent with no text before every batch, so a listener sees each batch start.
                    dtSchedulePara.ScheduleEvent?.Invoke(this, new ScheduleEventArgs(null, false));
                    num++;
                    // One slot per draw index. A slot stays null when the draw repeats an act
                    // already drawn in this batch, or when no move was found.
                    DtOperationLog[] array = new DtOperationLog[this.BatchSize];
                    // Acts drawn twice in one batch are skipped, so 20 draws can yield fewer than
                    // 20 acts. This happens most when weighting repeats the same target acts in
                    // NeedScheduleActs.
                    RBTreeSet20<long> rbtreeSet = new RBTreeSet20<long>();
                    CountdownEvent countdownEvent = null;
                    // Only a batch of more than one draw uses the thread pool. The count starts at
                    // one, held by this loop, and each worker adds one before it is queued. The
                    // loop's own signal comes only after all workers are queued, so the wait
                    // cannot finish while queuing is still going on.
                    if (this.BatchSize > 1)
                    {
                        countdownEvent = new CountdownEvent();
                        countdownEvent.Reset(1);
                    }
                    for (int i = 0; i < this.BatchSize; i++)
                    {
                        EnVCLessonActEgn enVCLessonActEgn;
                        lock (this.random1)
                            enVCLessonActEgn = contentPara.NeedScheduleActs[this.random1.Next(contentPara.NeedScheduleActs.Count)];
                        if (!rbtreeSet.Contains(enVCLessonActEgn.AutoId))
                        {
                            rbtreeSet.Add(enVCLessonActEgn.AutoId);
                            var structParameter = new ScheduleActArgs
                            {
                                CountdownEvent = countdownEvent,
                                LessonActEgn = enVCLessonActEgn,
                                CanNotClearActIds = contentPara.CanNotClearActIds,
                                Operation = contentPara.CurrentOperation,
                                RuleWeights = contentPara.CostWeights,
                                index = i,
                                OperationLogs = array
                            };
                            if (countdownEvent == null)
                            {
                                // With BatchSize 1, the move is computed on this thread and no
                                // countdown is used.
                                this.ScheduleAct(structParameter);
                            }
                            else
                            {
                                countdownEvent.AddCount();
                                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.ScheduleAct), structParameter);
                            }
                        }
                    }
                    if (countdownEvent != null)
                    {
                        countdownEvent.Signal();
                        countdownEvent.WaitOne();
                    }
                    // Must run before any move is passed on. It drops moves that reuse an act, or
                    // a squad time slot, already claimed by an earlier slot of the same batch, so
                    // the moves handed on below do not collide with each other.
                    this.RemoveUnAlowOperation(array);
                    for (int j = 0; j < array.Length; j++)
                    {
                        var dtOperationLog = array[j];
                        if (dtOperationLog != null && dtOperationLog.operation != null)
                        {
                            // Each surviving operation goes to ClearAct, the same call
                            // ExecuteClear makes with an empty target time. The counters below
                            // feed GetNextOpration and PrintScheduleBodyMsg.
                            this.scheduleMngImpl.ClearAct(dtOperationLog.operation, false);
                            PrintScheduleDetailsMsg(dtSchedulePara, dtOperationLog.operationKind);
                            //更新方案中排课,优化，冲突数量
                            if (dtOperationLog.operationKind == DtOperationKind.IsSchedule)
                                contentPara.CurrentOperation.ScheduleNum += 1;
                            else if (dtOperationLog.operationKind == DtOperationKind.IsPerfect)
                                contentPara.CurrentOperation.PerfectNum += 1;
                            else if (dtOperationLog.operationKind == DtOperationKind.IsStir)
                                contentPara.CurrentOperation.StirNum += 1;
                        }
                    }
                    // EndSchedule is set outside this method. Until it is, the loop goes on to the
                    // next batch.
                    if (!dtSchedulePara.EndSchedule)
                    {
                        continue;
                    }
                }
                // Reached when EndSchedule is set or the phase sequence has ended. Without a
                // TransAct callback, or after a manual end, the run stops. If TransAct returns
                // false, EndSchedule is reset and batches resume; after an ended sequence, the
                // next phase check starts again from LastOperation because CurrentOperation is
                // then null.
                if (dtSchedulePara.TransAct == null || dtSchedulePara.HandEndSchedule)
                {
                    break;
                }
                if (dtSchedulePara.TransAct(dtSchedulePara))
                {
                    transActDone = true;
                    break;
                }
                dtSchedulePara.EndSchedule = false;
            }
        }
        while (restart);

        if (transActDone)
        {
            // Records that TransAct accepted the result of this run.
            dtSchedulePara.HasTransAct = true;

            var dtFailedAndWarnItemColl = this.scheduleMngImpl.GetFailedActList();

            if (dtSchedulePara.SubjectIdSet != null && dtSchedulePara.SubjectIdSet.Count() > 0)
            {
                dtFailedAndWarnItemColl = dtFailedAndWarnItemColl.Where(new PKFunc<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem, bool>(item => item.Act.Lesson.ExSubjectIdList.ContainsAny(dtSchedulePara.SubjectIdSet.ToArray()))).ToList();
            }
            if (dtSchedulePara.SquadList != null && dtSchedulePara.SquadList.Count() > 0)
            {
                dtFailedAndWarnItemColl = dtFailedAndWarnItemColl.Where(new PKFunc<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem, bool>(item => item.Act.Lesson.ExSquadIdList.ContainsAny(dtSchedulePara.SquadList.Select(s => s.AutoId).ToArray()))).ToList();
            }
        }

        // When EndSchedule is not set, a final body message is printed from a zeroed log, so it
        // reports zero counts and zero conflicts.
        if (!dtSchedulePara.EndSchedule)
        {
            this.PrintScheduleBodyMsg(dtSchedulePara, new SchedultContentPara()
            {
                CurrentOperation = new ScheduleOperationLog() { PerfectNum = 0, CurrentQuestionNum = 0, LastQuestionNum = 0 },
                ScheduleHistory = new List<ScheduleOperationLog>() { new ScheduleOperationLog() { PerfectNum = 0, CurrentQuestionNum = 0, LastQuestionNum = 0, ScheduleNum = 0 } }
            });
        }
        dtSchedulePara.AtSchedule = false;
        // The odd and even week links made by InitActRule last only for this run. Clearing
        // RefActId on every act keeps them from pairing moves in a later Schedule call.
        foreach (var item in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
        {
            item.RefActId = 0L;
        }
        // LastOperation belongs to the last outer pass, so after a restart the reported time
        // covers only that pass. TimeSpan.Minutes and Seconds are components, so 1 hour 2 minutes
        // 5 seconds is shown as 2分5秒.
        contentPara.LastOperation.EndTime = DateTime.Now;
        this.PrintScheduleBeginAndEndMsg(dtSchedulePara, contentPara, true);
        if (dtSchedulePara.ScheduleEvent != null)
        {
            string arg = "耗时:" + (contentPara.LastOperation.EndTime - contentPara.LastOperation.BeginTime).Minutes + "分" + (contentPara.LastOperation.EndTime - contentPara.LastOperation.BeginTime).Seconds + "秒";
            dtSchedulePara.ScheduleEvent(this, new ScheduleEventArgs(arg, false));
        }
        scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleChanged });
        scheduleMngImpl.UI.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.ScheduleIsModifiedChanged });
    }

    /// <summary>
    /// Closes the current phase round and prepares the next. It records the conflict count, picks
    /// the next ScheduleOperationLog, chooses the target acts and rebuilds the weighted draw list.
    /// It returns false when GetNextOpration returns null.
    /// </summary>
    private bool CanNextSchedule(DtSchedulePara schedulePara, SchedultContentPara schedultContentPara)
    {
        // Targets are failed acts that this run may move, so protected acts never become targets.
        IEnumerable<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> failedActList = this.scheduleMngImpl.GetFailedActList();
        //需要优化的课件必须是可被排过的课件
        RBTreeSet20<long> canScheduleTargetActIds = TelriRio2.ToRBTreeSet(failedActList, item => schedultContentPara.CanClearActIds.Contains(item.Act.AutoId), item => item.Act.AutoId);
        //优化当前方案
        if (schedultContentPara.CurrentOperation == null)
        {
            // On the first check of a pass, the starting conflict count goes onto LastOperation
            // and a clone of it becomes the running log.
            schedultContentPara.LastOperation.CurrentQuestionNum = canScheduleTargetActIds.Count;
            schedultContentPara.CurrentOperation = schedultContentPara.LastOperation.Clone();
        }
        else
        {
            // On later checks, the running log is closed with the conflicts now left, archived,
            // and replaced by a new log whose starting count is that same number.
            schedultContentPara.CurrentOperation.LastQuestionNum = canScheduleTargetActIds.Count;
            schedultContentPara.ScheduleHistory.Add(schedultContentPara.CurrentOperation);
            schedultContentPara.CurrentOperation = GetNextOpration(schedulePara, schedultContentPara.ScheduleHistory, schedultContentPara.CurrentOperation);
        }
        if (schedultContentPara.CurrentOperation == null)
        {
            return false;
        }
        // Outside the 排课 phase, acts returned by the conflict checker and by the failure collector
        // also become targets, again only if they are clearable.
        if (schedultContentPara.CurrentOperation.ScheduleType != ScheduleType.排课)
        {
            ScheduleConflictChecker conflictChecker = new ScheduleConflictChecker(this.scheduleMngImpl);
            IList<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> list = conflictChecker.CollectFailedAndWarnItems(3, false);
            foreach (CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem item in list)
            {
                if (schedultContentPara.CanClearActIds.Contains(item.Act.AutoId))
                    canScheduleTargetActIds.Add(item.Act.AutoId);
            }
            ScheduleFailureCollector failureCollector = new ScheduleFailureCollector(this.scheduleMngImpl);
            IList<CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem> list2 = failureCollector.CollectFailedItems(false);
            foreach (CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem item2 in list2)
            {
                if (schedultContentPara.CanClearActIds.Contains(item2.Act.AutoId))
                    canScheduleTargetActIds.Add(item2.Act.AutoId);
            }
        }
        // Every clearable act appears once; targets are then appended dimCount more times.
        schedultContentPara.NeedScheduleActs = new List<EnVCLessonActEgn>(schedultContentPara.CanClearActs);
        // Integer division: clearable count / target count / 4. With 400 clearable acts and 10
        // targets, each target gets 10 extra copies; with 30 targets, 400 / 30 = 13 and 13 / 4 =
        // 3. With more than 100 targets the result is 0, no copies are added and IsError keeps its
        // values from the previous check.
        var dimCount = canScheduleTargetActIds.Count == 0 ? 0 : schedultContentPara.CanClearActs.Count / canScheduleTargetActIds.Count / 4;
        if (dimCount > 0)
        {
            foreach (var current2 in schedultContentPara.CanClearActs)
            {
                if (canScheduleTargetActIds.Contains(current2.AutoId))
                {
                    for (int iii = 0; iii < dimCount; iii++)
                    {
                        // IsError marks only acts that GetFailedActList reports as failed.
                        // Conflict-only targets added for non-排课 rounds stay false here, which
                        // later decides whether ExecuteOperation may accept a Common single-item
                        // move.
                        current2.IsError = failedActList.Any(item => item.Act.AutoId == current2.AutoId);
                        schedultContentPara.NeedScheduleActs.Add(current2);
                    }
                }
                else
                {
                    // Non-targets are reset, so an act that failed earlier stops counting as an
                    // error.
                    current2.IsError = false;
                }
            }
        }
        // Updates the idle counter that Schedule watches, unless the header flag swallows this one
        // report.
        this.PrintScheduleBodyMsg(schedulePara, schedultContentPara);
        // Pairing runs once per context. A restart builds a new context, so it pairs again from
        // the current state.
        if (!schedultContentPara.NotFirstSchedule)
        {
            this.UnionOddEvenWeekLesson(schedultContentPara);
        }
        return true;
    }
    /// <summary>
    /// UnionOddEvenWeekLesson
    /// </summary>
    /// <param name="para"></param>
    private void UnionOddEvenWeekLesson(SchedultContentPara para)
    {
        // A squad appears once, even when many acts or combined lessons name it.
        var squadIdList = para.NeedScheduleActs.SelectAny(item => item.Lesson.ExSquadIdList).Distinct().ToList();
        foreach (var squadId in squadIdList)
        {
            List<long> successActIds = new List<long>();

            //奇偶周未预处理课件
            List<EnVCLessonActEgn> notPreLessons = para.NeedScheduleActs.Where(item => item.Lesson.ExSquadIdList.Contains(squadId) && item.OddEvenWeek != TimeOddEven.EveryWeek && !item.IsPreSchedule && !item.IsLocked).ToList();
            //奇偶周预处理课件
            List<EnVCLessonActEgn> preLessons = this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values.Where(item => item.Lesson.ExSquadIdList.Contains(squadId) && item.OddEvenWeek != TimeOddEven.EveryWeek && item.IsPreSchedule).ToList();

            // Only lessons of this squad are offered as partners in the second step of
            // UnionPreOddEvenWeekLesson.
            List<EnVCLesson> allLessons = para.Lessons == null ? null : para.Lessons.Where(item => item.ExSquadIdList.Contains(squadId)).ToList();
            this.UnionPreOddEvenWeekLesson(successActIds, notPreLessons, preLessons, allLessons);

            // Doubles are paired first and singles after, repeating while either kind still has
            // acts on both week sides.
            this.UnionNotPreOddEvenWeekLesson(notPreLessons, true, true);
        }
        // Marks the context so CanNextSchedule does not pair again in this pass.
        para.NotFirstSchedule = true;
    }


    /// <summary>
    /// 合并预处理课件
    /// </summary>
    /// <param name="successActIds">合并成功的课件Ids</param>
    /// <param name="notPreLessons">当前班级奇偶周未预处理课件</param>
    /// <param name="preLessons">当前班级奇偶周预处理课件</param>
    /// <param name="allLessons">当前班级所有课件</param>
    private void UnionPreOddEvenWeekLesson(List<long> successActIds, List<EnVCLessonActEgn> notPreLessons, List<EnVCLessonActEgn> preLessons, List<EnVCLesson> allLessons)
    {
        if (preLessons.Count > 0)
        {
            //得到每个预处理课件的课时数量
            var groupbyLessonTimeActs = preLessons.GroupBy(item => item.Time).Where(new PKFunc<KeyValuePair<VcTime, IList<EnVCLessonActEgn>>, bool>(item => item.Value.Select(new PKFunc<EnVCLessonActEgn, long>(r => r.LessonId)).Distinct().Count() == 2)).ToList();
            if (groupbyLessonTimeActs.Count > 0)
            {
                //第一个课件按照课时数量优先对应上
                foreach (var item3 in groupbyLessonTimeActs)
                {
                    var item = item3;
                    var lessons = item.Value.Select(new PKFunc<EnVCLessonActEgn, EnVCLesson>(item2 => item2.Lesson)).Distinct();
                    var ids = item.Value.Select(new PKFunc<EnVCLessonActEgn, long>(item2 => item2.Lesson.AutoId)).Distinct().ToList();
                    // ids follow the order in which the lessons first appear in the group. That
                    // order decides which lesson supplies link and which supplies lessonUndone.
                    var id1 = ids[0];
                    var id2 = ids[1];
                    var Lesson = lessons.First(item2 => item2.AutoId == id1);
                    var lesson2 = lessons.First(item2 => item2.AutoId == id2);
                    // The kind of the first act in the group decides whether double or single acts
                    // are paired for both lessons.
                    if (item.Value.First().IsDblAct)//第一个课件是双课件
                    {
                        var lesson1dlbNum = Lesson.DblLessonActCount;//确定第一个课件的双课件个数
                        var lesson2dlbNum = lesson2.DblLessonActCount;//确定第二个课件的双课件个数
                        if (notPreLessons.Count(item2 => item2.IsDblAct && item2.LessonId == id1) != 0
                            && notPreLessons.Count(item2 => item2.IsDblAct && item2.LessonId == id2) != 0)//在未处理课件中存在双课件
                        {
                            // dim is the number of double acts still unplaced, so each of them in
                            // link is paired with the partner's unplaced act at the same index.
                            // Weighted acts repeat after all others in NeedScheduleActs, so the
                            // first dim entries of link are distinct.
                            var link = notPreLessons.Where(item2 => item2.IsDblAct && item2.LessonId == id1).ToList();//分配给空缺双课件
                            int dim = link.Distinct().Count;//得到空缺的双课件个数
                            var lessonUndone = notPreLessons.Where(item2 => item2.IsDblAct && item2.LessonId == id2).ToList();//分配给空缺双课件
                            for (int i = 0; i < dim; i++)
                            {
                                var timeLesson = link[i];
                                // Pairs by position: with 3 unplaced acts of the first lesson and
                                // 2 of the second, positions 0 and 1 are paired and the third act
                                // stays unpaired.
                                var noTimeLesson = lessonUndone.Count > i ? lessonUndone[i] : null;
                                if (noTimeLesson != null)
                                {
                                    this.InitActRule(timeLesson, noTimeLesson);
                                    successActIds.Add(timeLesson.AutoId);
                                    successActIds.Add(noTimeLesson.AutoId);
                                    // link and lessonUndone are separate lists, so removing paired
                                    // acts from notPreLessons does not shift the indexes this loop
                                    // uses.
                                    notPreLessons.Remove(timeLesson);
                                    notPreLessons.Remove(noTimeLesson);
                                }
                            }
                        }
                    }
                    else  //第一个课件不是双课件
                    {

                        var lesson1dlbNum = (Lesson.LessonActCount - Lesson.DblLessonActCount * 2);//确定第一个课件的单课件个数
                        var lesson2dlbNum = (lesson2.LessonActCount - lesson2.DblLessonActCount * 2);//确定第二个课件的单课件个数

                        if (notPreLessons.Count(item2 => !item2.IsDblAct && item2.LessonId == id1) != 0
                            && notPreLessons.Count(item2 => !item2.IsDblAct && item2.LessonId == id2) != 0)//在未处理课件中存在单课件
                        {
                            var link = notPreLessons.Where(item2 => !item2.IsDblAct && item2.LessonId == id1).ToList();//分配给空缺单课件
                            int dim = link.Distinct().Count;//得到空缺的单课件个数
                            var lessonUndone = notPreLessons.Where(item2 => !item2.IsDblAct && item2.LessonId == id2).ToList();//分配给空缺单课件
                            for (int i = 0; i < dim; i++)
                            {
                                var timeLesson = link[i];
                                var noTimeLesson = lessonUndone.Count > i ? lessonUndone[i] : null;
                                if (noTimeLesson != null)
                                {
                                    this.InitActRule(timeLesson, noTimeLesson);
                                    successActIds.Add(timeLesson.AutoId);
                                    successActIds.Add(noTimeLesson.AutoId);
                                    notPreLessons.Remove(timeLesson);
                                    notPreLessons.Remove(noTimeLesson);
                                }
                            }
                        }

                    }
                }
            }
            //第二个课件根据课件对应关系对应上的课件按照课件属性，优化数量上相同属性或相同数量对应上
            Dictionary<long, long> predefineIds = new Dictionary<long, long>();

            // Times held by a single lesson, whose partner must be found among allLessons.
            var groupbyLessonTimeActs1 = preLessons.GroupBy(item => item.Time).Where(new PKFunc<KeyValuePair<VcTime, IList<EnVCLessonActEgn>>, bool>(item => item.Value.Select(new PKFunc<EnVCLessonActEgn, long>(r => r.LessonId)).Distinct().Count() == 1)).ToList();

            foreach (var group in groupbyLessonTimeActs1)
            {
                var Lesson = group.Value.First().Lesson;
                var id1 = group.Value.First().LessonId;
                // The partner must carry a week setting other than EveryWeek and other than this
                // lesson's, with the same total and double act counts. The first such lesson in
                // allLessons is taken.
                var lesson2 = allLessons.FirstOrDefault(item => item.OddEvenWeek != TimeOddEven.EveryWeek && item.OddEvenWeek != Lesson.OddEvenWeek && item.LessonActCount == Lesson.LessonActCount && item.DblLessonActCount == Lesson.DblLessonActCount);
                if (lesson2 != null)
                {
                    var id2 = lesson2.AutoId;
                    if (!predefineIds.ContainsKey(id1) && !predefineIds.ContainsValue(id1) && !predefineIds.ContainsKey(id2) && !predefineIds.ContainsValue(id2))
                    {
                        var Act = group.Value.First(); //预先处理课件
                        var actSameLesson = notPreLessons.FirstOrDefault(item => item.LessonId == lesson2.AutoId);
                        if (actSameLesson != null)
                        {
                            // The partner act takes the pre-scheduled act's time value and is
                            // flagged as pre-scheduled itself before the two are linked.
                            actSameLesson.TimeValue = Act.TimeValue;
                            actSameLesson.IsPreSchedule = true;
                            this.InitActRule(Act, actSameLesson);
                            successActIds.Add(Act.AutoId);
                            successActIds.Add(actSameLesson.AutoId);
                            notPreLessons.Remove(Act);
                            notPreLessons.Remove(actSameLesson);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    ///优先合并双课件，如果未合并成功优先合并单课件
    /// </summary>
    /// <param name="lessons">未预处理的课件</param>
    /// <param name="dbl">是否合并双课件</param>
    /// <param name="common">是否合并单课件</param>
    private void UnionNotPreOddEvenWeekLesson(List<EnVCLessonActEgn> lessons, bool dbl, bool common)
    {
        if (dbl)
        {
            //奇偶周未安排课件(奇偶周课件选择其中一个未安排课件合并)
            var notPreDoubleLessons = lessons.Where(item => item.IsDblAct).ToList();
            //得到奇偶周相同非预处理双课件
            var Dicdata = notPreDoubleLessons.ToList();
            //按照课件顺序合并课件
            dbl = UnionActLesson(Dicdata);
            //删除已合并的双课件
            foreach (var item in notPreDoubleLessons)
            {
                if (!Dicdata.Contains(item))
                    lessons.Remove(item);
            }
        }

        if (common)
        {
            //奇偶周未安排课件(奇偶周课件选择其中一个未安排课件合并)
            var notpredefineLessons = lessons.Where(item => !item.IsDblAct).ToList();
            //得到奇偶周相同非预处理单课件
            var Dicdata = notpredefineLessons.ToList();
            //按照课件顺序合并课件
            common = UnionActLesson(Dicdata);
            //删除已合并的单课件
            foreach (var item in notpredefineLessons)
            {
                if (!Dicdata.Contains(item))
                    lessons.Remove(item);
            }
        }
        if (common || dbl)
            this.UnionNotPreOddEvenWeekLesson(lessons, dbl, common);
    }

    /// <summary>
    /// Groups odd-week and even-week acts by lesson, largest groups first. Odd group i is paired
    /// with the even group of the same non-empty Remark, or else with even group i, and acts are
    /// linked position by position and removed from the list. Returns true whenever both sides had
    /// at least one act, even if some groups found no partner.
    /// </summary>
    private bool UnionActLesson(List<EnVCLessonActEgn> notPreLessons)
    {
        var gruppedNotPreLessons1 = notPreLessons.Where(item => item.OddEvenWeek == TimeOddEven.OddWeek).GroupBy(item => item.Lesson).OrderByDescending(item => item.Value.Count).ToList();
        var gruppedNotPreLessons2 = notPreLessons.Where(item => item.OddEvenWeek == TimeOddEven.EvenWeek).GroupBy(item => item.Lesson).OrderByDescending(item => item.Value.Count).ToList();

        if (gruppedNotPreLessons1.Count != 0 && gruppedNotPreLessons2.Count != 0)
        {
            for (int i = 0; i < gruppedNotPreLessons1.Count; i++)
            {
                var odd = gruppedNotPreLessons1[i].Value.ToList();
                var oddLesson = gruppedNotPreLessons1[i].Key;
                List<EnVCLessonActEgn> even = null;
                if (!string.IsNullOrEmpty(oddLesson.Remark))
                {
                    // A missing match yields an element whose Key is null, and the index rule is
                    // used instead.
                    var byRemark = gruppedNotPreLessons2.FirstOrDefault(item => item.Key.Remark == oddLesson.Remark);
                    if (byRemark.Key != null)
                        even = byRemark.Value.ToList();
                }
                if (even == null)
                    even = gruppedNotPreLessons2.Count > i ? gruppedNotPreLessons2[i].Value.ToList() : null;
                // Even acts an earlier odd lesson of this pass took are no longer in notPreLessons
                // and are not paired again.
                even = even?.Where(item => notPreLessons.Contains(item)).ToList();
                int oNum = odd.Count;
                if (odd != null && even != null)
                {
                    // Links as many acts as the smaller of the two groups holds. Surplus odd acts
                    // stay in the list for a later pass.
                    for (int j = 0; j < oNum; j++)
                    {
                        var odel = odd[j];
                        var even2 = even.Count > j ? even[j] : null;
                        if (even2 != null)
                        {
                            this.InitActRule(odel, even2);
                            notPreLessons.Remove(odel);
                            notPreLessons.Remove(even2);
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// 根据不同场景初始化课件规则确保排课后课件选定的课时位置不变
    /// </summary>
    /// <param name="notAct1"></param>
    /// <param name="notAct2"></param>
    private void InitActRule(EnVCLessonActEgn notAct1, EnVCLessonActEgn notAct2)
    {
        notAct1.RefActId = notAct2.AutoId;
        notAct2.RefActId = notAct1.AutoId;
    }

    /// <summary>
    /// 输出排课明细消息
    /// </summary>
    private void PrintScheduleDetailsMsg(DtSchedulePara dtSchedulePara, DtOperationKind dtOperationKind)
    {
        if (dtSchedulePara.ScheduleEvent != null && dtOperationKind != DtOperationKind.None)
        {
            if (dtOperationKind == DtOperationKind.IsPerfect || dtOperationKind == DtOperationKind.IsSchedule)
                dtSchedulePara.ScheduleEvent(this, new ScheduleEventArgs(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + ExEnum.GetDescription(dtOperationKind), true));
        }
    }
    /// <summary>
    /// 输出排课主体消息
    /// </summary>
    private void PrintScheduleBodyMsg(DtSchedulePara dtSchedulePara, SchedultContentPara contentPara)
    {
        if (!printHeader)
        {
            printHeader = true;
            return;
        }
        printHeader = true;
        if (dtSchedulePara.ScheduleEvent != null)
        {
            string text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ";
            // The first check of a pass has no history, so the idle counter is left unchanged
            // there.
            if (contentPara.ScheduleHistory.Count > 0)
            {
                int i = contentPara.ScheduleHistory[contentPara.ScheduleHistory.Count - 1].ScheduleNum;
                // Improvements are counted net of stir moves and clamped at zero, so 3 perfect and
                // 5 stir moves report 0.
                int j = contentPara.ScheduleHistory[contentPara.ScheduleHistory.Count - 1].PerfectNum - contentPara.ScheduleHistory[contentPara.ScheduleHistory.Count - 1].StirNum;
                if (j < 0)
                {
                    j = 0;
                }
                text = text + " 本方案排课数：" + i.ToString().ToUniform(4, ' ') + " 优化数：" + j.ToString().ToUniform(4, ' ');
                // A round counts as idle only if conflicts remain. A round with no conflicts, or
                // with any scheduling or net improvement, resets the count.
                if (i == 0 && j == 0 && contentPara.CurrentOperation.CurrentQuestionNum != 0)
                {
                    prefactNum++;
                }
                else
                {
                    prefactNum = 0;
                }
            }
            text = text + " 课件冲突数：" + contentPara.CurrentOperation.CurrentQuestionNum.ToString().ToUniform(4, ' ');
            dtSchedulePara.ScheduleEvent(this, new ScheduleEventArgs(text, false));
        }
    }

    /// <summary>
    /// 输出排课开始结束信息
    /// </summary>
    private void PrintScheduleBeginAndEndMsg(DtSchedulePara schedulePara, SchedultContentPara contentPara, bool stop)
    {
        if (schedulePara.ScheduleEvent != null)
        {
            // stop chooses between the begin time and the end time of LastOperation.
            string text = ((!stop) ? (contentPara.LastOperation.BeginTime.ToString("yyyy-MM-dd HH:mm:ss") + " 计算方案开始  排课类型：") : (contentPara.LastOperation.EndTime.ToString("yyyy-MM-dd HH:mm:ss") + " 计算方案结束  排课类型："));
            text += ExEnum.GetDescription(schedulePara.Kind);
            text = text + " 排课班级数：" + schedulePara.SquadList.Count + " 可删课件数：" + contentPara.CanClearActIds.Count;
            schedulePara.ScheduleEvent(this, new ScheduleEventArgs(text, false));
        }
    }

    /// <summary>
    /// For each placed clearable act, builds a one-item operation from its current time to the
    /// default time and passes it to ClearAct, one act at a time. Unplaced acts are skipped.
    /// </summary>
    private void ExecuteClear(SchedultContentPara contentPara)
    {
        foreach (var item in contentPara.CanClearActs)
        {
            if (item.IsInSchedule)
            {
                var operation = new DtOperation()
                {
                    Details = new List<DtOperationItem>()
                    {
                        new DtOperationItem(){Act =item ,From=item.Time,To=default(VcTime)}
                    }
                };
                this.scheduleMngImpl.ClearAct(operation, false);
            }
        }
    }
    /// <summary>
    /// 获取不可清除的课件(根据班级)
    /// </summary>
    /// <param name="para"></param>
    /// <returns></returns>
    private HashSet20<long> GetNotClearActIdsBySquad(DtSchedulePara para)
    {
        var result = new HashSet20<long>();//不可处理的老课件
        IEnumerable<EnVCSquad> squads = para.SquadList;
        var rSquadIds = TelriRio2.ToRBTreeSet(squads, s => s.AutoId); //当前排课班级

        foreach (var act in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
        {
            if (!act.IsFree)
            {
                result.Add(act.AutoId);
                continue;
            }
            var lessonData = this.scheduleMngImpl.LessonData.LessonsDict()[act.LessonId];
            if (lessonData.Lesson.CombinedKind == LessonCombinedKind.Standard)
            {
                // Standard lessons are judged only by their first squad and first subject.
                if (!rSquadIds.Contains(lessonData.Lesson.Squad1Id) || (para.SubjectIdSet != null && !para.SubjectIdSet.Contains(lessonData.Lesson.Subject1Id)))
                    result.Add(act.AutoId);
            }
            else
            {
                if (para.SubjectIdSet != null)
                {
                    foreach (long subjectId in lessonData.Lesson.EachSubjectId())
                    {
                        if (!para.SubjectIdSet.Contains(subjectId))
                        {
                            result.Add(act.AutoId);
                        }
                    }
                }
                foreach (long cSquadId in lessonData.Lesson.EachSquadId())
                {
                    if (!rSquadIds.Contains(cSquadId))
                    {
                        result.Add(act.AutoId);
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 获取不可清除的课件(根据教师)
    /// </summary>
    /// <param name="para"></param>
    /// <returns></returns>
    private HashSet20<long> GetNotClearActIdsByTeacher(DtSchedulePara para)
    {
        var result = new HashSet20<long>();
        IEnumerable<EnVCTeacher> teachers = para.TeacherList;
        var rTeacherIds = TelriRio2.ToRBTreeSet(teachers, s => s.AutoId);//当前排课教师
        foreach (var act in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
        {
            if (!act.IsFree)
            {
                result.Add(act.AutoId);
                continue;
            }
            var lessonData = this.scheduleMngImpl.LessonData.LessonsDict()[act.LessonId];
            if (lessonData.Lesson.CombinedKind == LessonCombinedKind.Standard)
            {
                if (!rTeacherIds.Contains(lessonData.Lesson.Teacher1Id) || (para.SubjectIdSet != null && !para.SubjectIdSet.Contains(lessonData.Lesson.Subject1Id)))
                    result.Add(act.AutoId);
            }
            else
            {
                if (para.SubjectIdSet != null)
                {
                    foreach (long subjectId in lessonData.Lesson.EachSubjectId())
                    {
                        if (!para.SubjectIdSet.Contains(subjectId))
                        {
                            result.Add(act.AutoId);
                        }
                    }
                }
                foreach (long cTeacherId in lessonData.Lesson.EachTeacherId())
                {
                    if (!rTeacherIds.Contains(cTeacherId))
                    {
                        result.Add(act.AutoId);
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 获取不可清除的课件(根据教室)
    /// </summary>
    /// <param name="para"></param>
    /// <returns></returns>
    private HashSet20<long> GetNotClearActIdsByClassroom(DtSchedulePara para)
    {
        var result = new HashSet20<long>();
        IEnumerable<EnVCClassroom> classrooms = para.ClassroomList;
        var rClassroomIds = TelriRio2.ToRBTreeSet(classrooms, s => s.AutoId); //当前排课教室
        foreach (var act in this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict().Values)
        {
            if (!act.IsFree)
            {
                result.Add(act.AutoId);
                continue;
            }
            var lessonData = this.scheduleMngImpl.LessonData.LessonsDict()[act.LessonId];
            if (lessonData.Lesson.CombinedKind == LessonCombinedKind.Standard)
            {
                if (!rClassroomIds.Contains(lessonData.Lesson.Classroom1Id) || (para.SubjectIdSet != null && !para.SubjectIdSet.Contains(lessonData.Lesson.Subject1Id)))
                    result.Add(act.AutoId);
            }
            else
            {
                if (para.SubjectIdSet != null)
                {
                    foreach (long subjectId in lessonData.Lesson.EachSubjectId())
                    {
                        if (!para.SubjectIdSet.Contains(subjectId))
                        {
                            result.Add(act.AutoId);
                        }
                    }
                }
                foreach (long cClassroomId in lessonData.Lesson.EachClassroomId())
                {
                    if (!rClassroomIds.Contains(cClassroomId))
                    {
                        result.Add(act.AutoId);
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// 移除不可处理的课件
    /// </summary>
    /// <param name="operationLogs"></param>
    private void RemoveUnAlowOperation(DtOperationLog[] operationLogs)
    {
        var ids = new RBTreeSet20<long>();
        //1.相同课件的排课去除(一般冲突造成)
        foreach (var operationLog in operationLogs)
        {
            if (operationLog != null && operationLog.operation != null)
            {
                foreach (var item in operationLog.operation.Details)
                {
                    if (ids.Contains(item.Act.AutoId))
                    {
                        operationLog.operation = null;
                        break;
                    }
                    ids.Add(item.Act.AutoId);
                }
            }
        }
        var timeCombine = new RBTreeSet20<long>();
        //2.课件安排的时间有重复值（避免排成双课件）是否可解决
        foreach (var operationLog in operationLogs)
        {
            if (operationLog != null && operationLog.operation != null)
            {
                foreach (var current in operationLog.operation.Details)
                {
                    var lesson = this.scheduleMngImpl.dataProviderLesson.TryGetLesson(current.Act.LessonId);
                    if (lesson.SquadCount > 1)
                    {
                        foreach (long cSquadId in lesson.EachSquadId())
                        {
                            if (current.To != default(VcTime))
                            {
                                // Slot keys combine squad and time as squad × 10000 + time value,
                                // so squad 7 at time value 305 gives 70305. A double act also
                                // reserves the following time.
                                long slotKey = cSquadId * 10000 + current.To.Value;
                                long nextSlotKey = (!current.Act.IsDblAct) ? 0L : (cSquadId * 10000 + current.To.GetNext().Value);
                                // A clash is tolerated only when exactly two details of this move
                                // target that time and they are linked to each other; this is how
                                // a linked odd and even week pair shares one slot. Any other clash
                                // drops the whole move.
                                if (timeCombine.Contains(slotKey) || (current.Act.IsDblAct && timeCombine.Contains(nextSlotKey)))
                                {
                                    if (operationLog.operation.Details.Count(item => item.To == current.To) == 2)
                                    {
                                        var dtOperationItems = operationLog.operation.Details.Where(item => item.To == current.To).ToList();
                                        DtOperationItem first = dtOperationItems[0];
                                        DtOperationItem second = dtOperationItems[1];
                                        if (first.Act.RefActId == second.Act.AutoId && second.Act.RefActId == first.Act.AutoId)
                                        {
                                            // For the allowed pair, continue goes on with the next
                                            // squad of the same detail.
                                            timeCombine.Add(slotKey); if (current.Act.IsDblAct) timeCombine.Add(nextSlotKey); continue;
                                        }
                                        else
                                        {
                                            operationLog.operation = null; break;
                                        }
                                    }
                                    operationLog.operation = null; break;
                                }
                                else
                                {
                                    timeCombine.Add(slotKey); if (current.Act.IsDblAct) timeCombine.Add(nextSlotKey);
                                }
                            }
                        }
                        // Stops scanning the details of a move once it has been dropped.
                        if (operationLog.operation == null) break;
                    }
                }
            }
        }
        // Single-squad lessons are checked against the same reservations, including those made by
        // multi-squad lessons above.
        foreach (var operationLog in operationLogs)
        {
            if (operationLog != null && operationLog.operation != null)
            {
                foreach (var current in operationLog.operation.Details)
                {
                    var lesson = this.scheduleMngImpl.dataProviderLesson.TryGetLesson(current.Act.LessonId);
                    if (lesson.SquadCount == 1)
                    {
                        foreach (long cSquadId in lesson.EachSquadId())
                        {
                            if (current.To != default(VcTime))
                            {
                                long slotKey = cSquadId * 10000 + current.To.Value;
                                long nextSlotKey = (!current.Act.IsDblAct) ? 0L : (cSquadId * 10000 + current.To.GetNext().Value);
                                if (timeCombine.Contains(slotKey) || (current.Act.IsDblAct && timeCombine.Contains(nextSlotKey)))
                                {
                                    if (operationLog.operation.Details.Count(item => item.To == current.To) == 2)
                                    {
                                        var dtOperationItems = operationLog.operation.Details.Where(item => item.To == current.To).ToList();
                                        DtOperationItem first = dtOperationItems[0];
                                        DtOperationItem second = dtOperationItems[1];
                                        if (first.Act.RefActId == second.Act.AutoId && second.Act.RefActId == first.Act.AutoId)
                                        {
                                            timeCombine.Add(slotKey);
                                            if (current.Act.IsDblAct) timeCombine.Add(nextSlotKey);
                                            continue;
                                        }
                                        else
                                        {
                                            operationLog.operation = null; break;
                                        }
                                    }
                                    operationLog.operation = null; break;
                                }
                                else
                                {
                                    timeCombine.Add(slotKey); if (current.Act.IsDblAct) timeCombine.Add(nextSlotKey);
                                }
                            }
                        }
                        if (operationLog.operation == null) break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 排某课件，输出到数组中
    /// </summary>
    /// <param name="para"></param>
    private void ScheduleAct(object para)
    {
        ScheduleActArgs args = (ScheduleActArgs)para;
        DtOperationLog dtOperationLog = this.ExecuteOperation(args.LessonActEgn, args.CanNotClearActIds, args.Operation, args.RuleWeights);
        DtOperationLog[] operationLogs = args.OperationLogs;
        lock (operationLogs)
        {
            args.OperationLogs[args.index] = dtOperationLog;
            if (args.CountdownEvent != null)
            {
                args.CountdownEvent.Signal();
            }
        }
    }
    /// <summary>
    /// 根据历史排课记录，得到下一次排课要采用的优化操作，如果不能继续排课则返回null
    /// </summary>
    /// <param name="schedulePara">排课参数</param>
    /// <param name="scheduleHistory">排课记录</param>
    /// <param name="lastOperation">上次排课操作</param>
    /// <returns></returns>
    private ScheduleOperationLog GetNextOpration(DtSchedulePara schedulePara, IList<ScheduleOperationLog> scheduleHistory, ScheduleOperationLog lastOperation)
    {
        int sampleNum = 6;//统计最近6次
        var reslut = new ScheduleOperationLog();
        reslut.ScheduleType = lastOperation.ScheduleType;
        reslut.BeginTime = DateTime.Now;
        reslut.CanClearCount = lastOperation.CanClearCount;
        // The new round starts with the conflicts left by the previous one.
        reslut.CurrentQuestionNum = lastOperation.LastQuestionNum;
        if (scheduleHistory.Count < sampleNum)
            return reslut;
        int SchedultedNum = 0;
        // Local sum of improvements, separate from the idle counter field of the same name.
        int prefactNum = 0;
        for (int a = scheduleHistory.Count - sampleNum; a < scheduleHistory.Count; a++)
        {
            var item = scheduleHistory[a];
            SchedultedNum += item.CurrentQuestionNum - item.LastQuestionNum;
            prefactNum += item.PerfectNum;
        }
        var threshold = this.roundLimit * sampleNum / 100;
        switch (reslut.ScheduleType)
        {
            case ScheduleType.排课:
                // 排课 moves to 排课并优化 after more than 10 rounds, once the last 6 cut conflicts by
                // fewer than 120. History is cut back to the latest round, so the next phase
                // starts its own count.
                if (scheduleHistory.Count > 10 && SchedultedNum < threshold * 10)
                {
                    reslut.ScheduleType = ScheduleType.排课并优化;
                    var lastScheduleOperation = scheduleHistory[scheduleHistory.Count - 1];
                    scheduleHistory.Clear();
                    scheduleHistory.Add(lastScheduleOperation);
                }
                break;
            case ScheduleType.排课并优化:
                // 排课并优化 moves to 优化 after more than 15 rounds, once the last 6 cut conflicts by
                // fewer than 72.
                if (scheduleHistory.Count > 15 && SchedultedNum < threshold * 6)
                {
                    reslut.ScheduleType = ScheduleType.优化;
                    var lastScheduleOperation = scheduleHistory[scheduleHistory.Count - 1];
                    scheduleHistory.Clear();
                    scheduleHistory.Add(lastScheduleOperation);
                }
                break;
            case ScheduleType.优化:
                // Reached only after the early return, so halving happens at history lengths 8,
                // 12, 16 and so on: 20, 10, 5, 2, 1. The smaller size also stretches the batches
                // between phase checks, since Schedule compares batch count × BatchSize with
                // roundLimit.
                if (scheduleHistory.Count % 4 == 0)
                {
                    this.BatchSize /= 2;
                    if (this.BatchSize < 1)
                    {
                        this.BatchSize = 1;
                    }
                }
                // The run ends only when the continue option is off, no conflicts are left at the
                // start of the new round, and the last 6 rounds together cut conflicts and
                // improved fewer than 48 times.
                if (scheduleHistory.Count > 10 && !schedulePara.IsDoContinueSchedule && SchedultedNum + prefactNum < threshold * 4 && reslut.CurrentQuestionNum == 0)
                {
                    return null;
                }
                break;
            default:
                break;
        }
        // Caps the archive at 1000 rounds by keeping only the latest, which also restarts the
        // counts used by the phase tests.
        if (scheduleHistory.Count > 1000)
        {
            var lastScheduleOperation = scheduleHistory[scheduleHistory.Count - 1];
            scheduleHistory.Clear();
            scheduleHistory.Add(lastScheduleOperation);
        }
        return reslut;
    }

    /// <summary>
    /// 对指定课件执行最优操作
    /// </summary>
    /// <param name="lessonActEgn"></param>
    /// <param name="notClearActIds"></param>
    /// <param name="scheduleLog"></param>
    /// <param name="costWeights"></param>
    /// <returns></returns>
    private DtOperationLog ExecuteOperation(EnVCLessonActEgn lessonActEgn, ISet20<long> notClearActIds, ScheduleOperationLog scheduleLog, IList<KeyValue<IMatrixBuilder, float>> costWeights)
    {
        var allAllowOperation = this.scheduleMngImpl.GetAllActAllowOperation(lessonActEgn); //课件允许操作集合
        var effSet = new List<int>(); //排课或优化的操作集合
        // Every time value of the solution grid is tried; allAllowOperation holds null where the
        // act may not go.
        foreach (var value in this.scheduleMngImpl.Solution.EachTimeValue())
        {
            if (allAllowOperation[value] != null)
            {
                List<DtOperationItem> source = allAllowOperation[value].Details.ToList();
                List<DtOperationItem> list2 = allAllowOperation[value].Details.ToList();
                // A move of a linked act carries its partner to the same target, unless the
                // partner is already part of the move.
                foreach (DtOperationItem item in from item in source
                                                 where item.Act.RefActId != 0L
                                                 select item)
                {
                    var structParameter = new
                    {
                        act = this.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict()[item.Act.RefActId]
                    };
                    if (source.Count(new PKFunc<DtOperationItem, bool>(a => a.Act.AutoId == structParameter.act.AutoId)) == 0)
                    {
                        list2.Add(new DtOperationItem()
                        {
                            Act = structParameter.act,
                            From = item.From,
                            To = item.To
                        });
                    }
                }
                allAllowOperation[value].Details = list2;
                var rbtreeSet = TelriRio2.ToRBTreeSet(source, item => item.Act.AutoId);
                // A move that would disturb any protected act is discarded for this time.
                if (notClearActIds.Overlaps(rbtreeSet))
                {
                    allAllowOperation[value] = null;
                }
                else
                {
                    effSet.Add(value);
                }
            }
        }
        // The flag asks for optimisation scoring in every phase except 排课.
        var selectedResultsOfEachOper = this.scheduleMngImpl.BuildActScoreMatrix(lessonActEgn, scheduleLog.ScheduleType != ScheduleType.排课, allAllowOperation);
        int errorNum = 0;
        var realAllOperation = new List<int>();
        foreach (int value2 in effSet)
        {
            if (selectedResultsOfEachOper[value2] != null)
            {
                // An unplaced act accepts any scored time.
                if (!lessonActEgn.IsInSchedule)
                {
                    realAllOperation.Add(value2);
                }
                else
                {
                    var rule = this.GetAbsRule(selectedResultsOfEachOper[value2]);
                    if (rule == AbsRule.Best)
                        realAllOperation.Add(value2);
                    else
                    {
                        // A failed act may take a Common move when that move holds only one item,
                        // so it settles without displacing other acts.
                        if (lessonActEgn.IsError && rule >= AbsRule.Common)
                        {
                            if (allAllowOperation[value2] != null && (allAllowOperation[value2].Details?.Count ?? 0) == 1)
                            {
                                realAllOperation.Add(value2);
                                continue;
                            }
                        }
                        // In the 优化 phase, an Estop move is removed from both tables. In other
                        // phases it stays and counts as an error.
                        if (rule == AbsRule.Estop && scheduleLog.ScheduleType == ScheduleType.优化)
                        {
                            selectedResultsOfEachOper[value2] = null;
                            allAllowOperation[value2] = null;
                        }
                        else
                        {
                            errorNum++;
                        }
                    }
                }

            }
        }
        DtOperationLog item5 = null;
        if (realAllOperation.Count > 0)
        {
            int index;
            // Direct candidates are equally likely, and their kind is always IsSchedule.
            lock (this.random1)
                index = this.random1.Next(realAllOperation.Count);
            var item3 = allAllowOperation[realAllOperation[index]];
            item5 = new DtOperationLog()
            {
                operation = item3,
                operationKind = DtOperationKind.IsSchedule
            };
        }
        else
        {
            // No move is returned for an unplaced act with no scored time, or for a placed act
            // whose non-Best moves were all dropped.
            if (!lessonActEgn.IsInSchedule)
            {
                item5 = null;
            }
            else if (errorNum == 0)
            {
                item5 = null;
            }
            else
            {
                VcTimeMatrix<float> vcTimeMatrix = new VcTimeMatrix<float>(this.scheduleMngImpl.Solution);
                // Cost matrices are added only outside 排课; in that phase every time keeps cost 0.
                if (scheduleLog.ScheduleType != ScheduleType.排课)
                {
                    foreach (KeyValue<IMatrixBuilder, float> item in costWeights)
                    {
                        VcTimeMatrix<int> vcTimeMatrix2 = item.Key.BuildMatrix(lessonActEgn, allAllowOperation);
                        if (vcTimeMatrix2 != null)
                        {
                            foreach (int opIndex in effSet)
                            {
                                // A zero matrix value leaves the cost unchanged, so only the slots
                                // a builder rates contribute.
                                if (allAllowOperation[opIndex] != null && vcTimeMatrix2[opIndex] != 0)
                                {
                                    float currentCost = vcTimeMatrix[opIndex];
                                    vcTimeMatrix[opIndex] = currentCost + item.Value * (float)vcTimeMatrix2[opIndex];
                                }
                            }
                        }
                    }
                }
                var list4 = new List<OperationSlot>();
                int totalWeight = 0;
                foreach (int opIndex in effSet)
                {
                    if (selectedResultsOfEachOper[opIndex] != null)
                    {
                        int score = this.GetOperationScore(selectedResultsOfEachOper[opIndex], vcTimeMatrix[opIndex]);
                        // Scores of 0 or more always qualify, and outside 优化 scores down to −3
                        // also qualify. The −32 that GetOperationScore gives Estop never does.
                        if (score >= 0 || (scheduleLog.ScheduleType != ScheduleType.优化 && score >= -3))
                        {
                            // Day holds the time index and Period the running weight total before
                            // this slot; scores below 1 weigh 1. Scores 16, 0 and −2 give starts
                            // 0, 16 and 17 and a total of 18. A positive score makes the move
                            // IsPerfect, 0 makes it IsFuscator and a negative score makes it
                            // IsStir.
                            var slot = new OperationSlot
                            {
                                operationKind = ((score > 0) ? DtOperationKind.IsPerfect : ((score == 0) ? DtOperationKind.IsFuscator : DtOperationKind.IsStir)),
                                Day = opIndex,
                                Period = totalWeight
                            };
                            totalWeight += ((score >= 1) ? score : 1);
                            list4.Add(slot);
                        }
                    }
                }
                if (list4.Count == 0)
                {
                    item5 = null;
                }
                else
                {
                    // Each attempt draws below the total and takes the first slot whose start is
                    // at least the draw, or else the last slot. Up to one attempt per slot is
                    // made, stopping at the first slot that holds an operation.
                    for (int i = 0; i < list4.Count; i++)
                    {
                        int iii;
                        lock (this.random1)
                            iii = this.random1.Next(totalWeight);
                        int j = 0;
                        while (j < list4.Count - 1 && list4[j].Period < iii)
                        {
                            j++;
                        }
                        DtOperation dtOperation = allAllowOperation[list4[j].Day];
                        if (dtOperation != null)
                        {
                            item5 = new DtOperationLog
                            {
                                operation = dtOperation,
                                operationKind = list4[j].operationKind,
                                IsMatched = true
                            };
                            break;
                        }
                    }
                }
            }
        }
        return item5;
    }

    /// <summary>
    /// 按教师、共用教室、课程特殊规则及班级均衡规则过滤方案
    /// </summary>
    /// <param name="operation"></param>
    /// <returns></returns>
    public DtOperation MathRule(DtOperation operation, DtOperationKind operationKind)
    {
        lock (this.scheduleMngImpl._lock)
        {
            if (operation == null || operation.Details == null)
                return operation;
            operation = this.MatchTeacherSpecialRule(operation, operationKind);
            if (operation == null || operation.Details == null)
                return null;
            operation = this.MathShareClassroom(operation, operationKind);
            if (operation == null || operation.Details == null)
                return null;
            operation = this.MatchSubjectSpecialRule(operation, operationKind);
            if (operation == null || operation.Details == null)
                return null;
            foreach (var item in operation.Details)
            {
                //1.处理 班级时间优化原则
                var lesson = item.Act.Lesson;
                // The balance rule applies only to assemblage and delamination lessons, and is keyed
                // on the first squad.
                if (lesson.CombinedKind == LessonCombinedKind.Assemblage || lesson.CombinedKind == LessonCombinedKind.Delamination)
                {
                    var balanceRule = lesson.GroupForBalance;
                    if (string.IsNullOrEmpty(balanceRule))
                    {
                        balanceRule = "S" + lesson.Subject1Id.ToString();
                    }
                    // Key of squad and balance group; for example, squad 12 with no group and
                    // subject 5 gives "12_S5".
                    var squadLessonSchedultRule = item.Act.Lesson.Squad1Id + "_" + balanceRule;
                    if (this.scheduleMngImpl.DicSquadLessonAllNum.ContainsKey(squadLessonSchedultRule))
                    {
                        var SquadAvgRuleString = this.scheduleMngImpl.DicSquadLessonAllNum[squadLessonSchedultRule];
                        var everyNum = SquadAvgRuleString.Split(new char[] { '-' });
                        // The stored value has the form "total-already placed". A value without
                        // both parts makes the index or int.Parse throw.
                        var everytotalNum = int.Parse(everyNum[0]);
                        var everyAlreadyNum = int.Parse(everyNum[1]);
                        var everyUnSchedultNum = everytotalNum - everyAlreadyNum;
                        // With 10 in total, 4 placed and 5 active days: ceil(6 / 5) = 2 acts and
                        // ceil(10 / 5) = 2 periods per day, and the period figure is raised to at
                        // least 2 once any acts are placed.
                        var avgUnScheduleNum = Math.Ceiling((double)everyUnSchedultNum / this.scheduleMngImpl.Solution.ActiveDayCount);
                        var avgScheduleNum = Math.Ceiling((double)everytotalNum / this.scheduleMngImpl.Solution.ActiveDayCount);
                        if (everyAlreadyNum != 0)
                            avgScheduleNum = avgScheduleNum < 2 ? 2 : avgScheduleNum;
                        var SquadAll = this.scheduleMngImpl.AtEditSchedule.SquadSchedule()[item.Act.Lesson.Squad1Id];
                        // Finds same-day acts of the squad in the same balance group by comparing
                        // time value / 100. The act being moved is excluded, so a move within a
                        // day is not counted twice.
                        var itetm1 = SquadAll.ActList.Where(t => t.Time != default(VcTime) && t.TimeValue / 100 == item.To.Value / 100 && (string.IsNullOrEmpty(t.Lesson.GroupForBalance) ? "S" + t.Lesson.Subject1Id.ToString() : t.Lesson.GroupForBalance) == balanceRule && item.Act.AutoId != t.AutoId).ToList();
                        var edNum = itetm1.Select(t => t.IsDblAct ? 2 : 1).Sum();
                        // With those limits, one single act already on that day lets a second
                        // single act through (1 + 1 = 2). A double act makes 1 + 2 = 3 and is
                        // rejected.
                        if (edNum + (item.Act.IsDblAct ? 2 : 1) > (avgScheduleNum) || itetm1.Count() + 1 > (avgUnScheduleNum))
                        {
                            operation = null;
                            break;
                        }
                    }
                }
            }
            return operation;
        }
    }
    /// <summary>
    /// 规则验证如果有错误，清除操作
    /// </summary>
    /// <param name="operation"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    public DtOperation MatchTeacherSpecialRule(DtOperation operation, DtOperationKind kind = DtOperationKind.None)
    {
        var specialDetails = operation.Details;
        if (specialDetails != null)
        {
            foreach (var specialRule in this.dtSchedulePara.TeacherSpecialRules)
            {
                switch (specialRule.Type)
                {
                    case TeacherSpecialRuleType.教师每天限制:
                        foreach (var exId in specialRule.ExTeacherIds)
                        {
                            IList<DtOperationItem> list = null;
                            foreach (var detail in specialDetails)
                            {
                                // Only the first teacher of a lesson is checked, and only if that
                                // teacher already has daily acts recorded.
                                if (detail.Act.Lesson.Teacher1Id == exId && this.scheduleMngImpl.AtEditSchedule.TeacherDayActs.ContainsKey(exId))
                                {
                                    var teacherActs = this.scheduleMngImpl.AtEditSchedule.GetTeacherActs(exId, operation);
                                    var time = detail.To.ValueNoDay;
                                    // Keys 100, 200 and 300 plus the day index the teacher's
                                    // per-day buckets, which already hold the moved acts at their
                                    // targets; the act being placed counts.
                                    var amKey = 100 + detail.To.Day; //上午
                                    var noonKey = 200 + detail.To.Day; //中午
                                    var pmKey = 300 + detail.To.Day; //下午
                                    if (detail.To != default(VcTime))
                                    {
                                        //规则验证,如果有错误，清除操作
                                        var amActNum = 0;
                                        long amRuleNum = 0;
                                        // TimesAllDay limits the 100 and 200 buckets together. A
                                        // limit of 4 with 2 and 3 acts there gives 5, which fails
                                        // whatever the finer limits say.
                                        if (specialRule.TimesAllDay > 0)
                                        {
                                            amActNum = (teacherActs.ContainsKey(noonKey) ? teacherActs[noonKey].Count() : 0)
                                               + (teacherActs.ContainsKey(amKey) ? teacherActs[amKey].Count() : 0);
                                            amRuleNum = specialRule.TimesAllDay;
                                        }

                                        //上下午单独判断
                                        if ((amActNum <= amRuleNum || amRuleNum == 0))
                                        {
                                            // Below 40, the finer limits apply: up to 20, the 100
                                            // bucket against Times; from 21 to 39, the 200 and 300
                                            // buckets together against Times2.
                                            if (time < 40)
                                            {
                                                if (specialRule.Times > 0 || specialRule.Times2 > 0)
                                                {
                                                    var dayPartKey = (time <= 20 ? amKey : noonKey);
                                                    amActNum = (teacherActs.ContainsKey(dayPartKey) ? teacherActs[dayPartKey].Count() : 0)
                                                      + (time > 20 && teacherActs.ContainsKey(pmKey) ? teacherActs[pmKey].Count() : 0);
                                                    amRuleNum = (time > 20 ? specialRule.Times2 : specialRule.Times);
                                                }
                                            }
                                        }
                                        if (amActNum <= amRuleNum || amRuleNum == 0)
                                        {
                                            //晚上手动设置
                                            if (time > 40)
                                            {
                                                // Above 40, the 300 bucket is checked against
                                                // TimesNight. A target of exactly 40 gets only the
                                                // all-day check.
                                                if (specialRule.TimesNight > 0)
                                                {
                                                    amActNum = teacherActs.ContainsKey(pmKey) ? teacherActs[pmKey].Count() : 0;
                                                    amRuleNum = specialRule.TimesNight;
                                                }
                                            }
                                        }
                                        // A limit of 0 means no limit. Otherwise, the last count
                                        // computed must not exceed the limit.
                                        if (amRuleNum > 0 && amActNum > amRuleNum)
                                        {
                                            if (kind == DtOperationKind.IsSchedule)
                                            {
                                                list = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                                break;
                                            }
                                            operation = null;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (list != null)
                            {
                                specialDetails = list;
                                break;
                            }
                            else if (operation == null)
                            {
                                break;
                            }
                        }
                        break;
                    // Limits the teacher's acts at the period whose ValueNoDay equals the rule's
                    // TimeValue. A double act is also checked at the period after it.
                    case TeacherSpecialRuleType.教师时段限制:
                        foreach (var exId in specialRule.ExTeacherIds)
                        {
                            IList<DtOperationItem> list = null;
                            foreach (var detail in specialDetails)
                            {
                                if (detail.Act.Lesson.Teacher1Id == exId && this.scheduleMngImpl.AtEditSchedule.TeacherTimeActs.ContainsKey(exId))
                                {
                                    var teacherTimeActs = scheduleMngImpl.AtEditSchedule.TeacherTimeActs[exId];
                                    if (detail.To != default(VcTime))
                                    {
                                        if (teacherTimeActs.ContainsKey(detail.To.ValueNoDay))
                                        {
                                            if (detail.To.ValueNoDay == specialRule.TimeValue)
                                            {
                                                // Other acts of the teacher at that position are
                                                // counted, so with Times 1 a single existing act
                                                // already makes 1 + 1 exceed the limit.
                                                var amActNum = teacherTimeActs[detail.To.ValueNoDay].Count(act => act.AutoId != detail.Act.AutoId);
                                                //规则验证,如果有错误，清除操作
                                                if (amActNum + 1 > specialRule.Times)
                                                {
                                                    if (kind == DtOperationKind.IsSchedule)
                                                    {
                                                        list = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                                        break;
                                                    }
                                                    operation = null;
                                                    break;
                                                }

                                                //双课件规则验证下一课时
                                                if (detail.Act.IsDblAct)
                                                {
                                                    var nextDetailTo = detail.To.GetNext();

                                                    if (nextDetailTo != default(VcTime) && teacherTimeActs.ContainsKey(nextDetailTo.ValueNoDay) && nextDetailTo.ValueNoDay == specialRule.TimeValue)
                                                    {
                                                        var amNextActNum = teacherTimeActs[nextDetailTo.ValueNoDay].Count(act => act.AutoId != detail.Act.AutoId);
                                                        if (amNextActNum + 1 > specialRule.Times)
                                                        {
                                                            if (kind == DtOperationKind.IsSchedule)
                                                            {
                                                                list = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                                                break;
                                                            }
                                                            operation = null;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (list != null)
                            {
                                specialDetails = list;
                                break;
                            }
                            else if (operation == null)
                            {
                                break;
                            }
                        }
                        break;
                    // Teachers named in one rule may not teach at the same time. A violation
                    // arises when another teacher of the rule already has an act at the target
                    // time or, for a double act, at the time after it.
                    case TeacherSpecialRuleType.教师互斥限制:
                        foreach (var detail in specialDetails)
                        {
                            var teacher_Id = detail.Act.Lesson.Teacher1Id;
                            if (specialRule.ExTeacherIds.Contains(teacher_Id))
                            {
                                var actDict = this.scheduleMngImpl.AtEditSchedule.ActTeachers;
                                if (actDict.ContainsKey(detail.To.Value))
                                {
                                    var exSquadSchedultTeacher = actDict[detail.To.Value].Where(tid => tid != teacher_Id && specialRule.ExTeacherIds.Contains(tid));
                                    if (exSquadSchedultTeacher.Count() == 0)
                                    {
                                        if (!detail.Act.IsDblAct)
                                            continue;
                                        var nextItem = detail.To.GetNext();
                                        if (!this.scheduleMngImpl.AtEditSchedule.ActTeachers.ContainsKey(nextItem.Value))
                                            continue;
                                        var exSquadSchedultTeacher2 = this.scheduleMngImpl.AtEditSchedule.ActTeachers[nextItem.Value].Where(tid => tid != teacher_Id && specialRule.ExTeacherIds.Contains(tid));
                                        if (exSquadSchedultTeacher2.Count() == 0)
                                            continue;
                                    }
                                    //规则验证,如果有错误，清除操作
                                    if (kind == DtOperationKind.IsSchedule)
                                    {
                                        specialDetails = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                        break;
                                    }
                                    operation = null;
                                    break;
                                }
                            }
                        }
                        break;
                    case TeacherSpecialRuleType.教师特殊限制: // 被限制教师不能同时安排上午最后一节和下午第一节
                        // With SectionSizeArr[1] of 4, targets at 14, at 13 for a double act, or
                        // at 31 are checked against the same day's 31 or 14; on day 2 that is 231
                        // or 214.
                        int timeRule = scheduleMngImpl.Solution.SectionSizeArr[1];
                        IList<DtOperationItem> list1 = null;
                        foreach (var detail in specialDetails)
                        {
                            // Unlike the other teacher rules, this one checks every teacher of the
                            // lesson. It keeps scanning after a violation, so with IsSchedule the
                            // last offending act found is the one unplaced.
                            foreach (var teacher_Id in detail.Act.Lesson.ExTeacherIdList)
                            {
                                if (specialRule.ExTeacherIds.Contains(teacher_Id))
                                {
                                    var time = detail.To.Value;
                                    var timeNoDay = detail.To.ValueNoDay;

                                    if (timeNoDay == 10 + timeRule
                                        || (timeNoDay == 10 + timeRule - 1 && detail.Act.IsDblAct)
                                        || (timeNoDay == 31))
                                    {
                                        if (this.scheduleMngImpl.AtEditSchedule.ActTeachers.ContainsKey(time))
                                        {
                                            //单课件午前午后链接时刻
                                            var oderTime = 0;
                                            if (timeNoDay < 20)
                                            {
                                                oderTime = (detail.To.Day * 100 + 31);
                                            }
                                            else
                                            {
                                                oderTime = detail.To.Day * 100 + 10 + timeRule;
                                            }
                                            if (this.scheduleMngImpl.AtEditSchedule.ActTeachers.ContainsKey(oderTime) && this.scheduleMngImpl.AtEditSchedule.ActTeachers[oderTime].Contains(teacher_Id))
                                            {
                                                if (kind == DtOperationKind.IsSchedule)
                                                    list1 = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                                else
                                                    operation = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (list1 != null)
                            specialDetails = list1;
                        break;
                    default:
                        break;
                }
                if (operation == null) break;
            }
        }
        if (operation != null)
        {
            operation.Details = specialDetails;
        }
        return operation;
    }
    /// <summary>
    /// 共用教室限制
    /// </summary>
    /// <param name="operation"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    private DtOperation MathShareClassroom(DtOperation operation, DtOperationKind kind = DtOperationKind.None)
    {
        var specialDetails = operation.Details;
        if (specialDetails != null)
        {
            foreach (var shareRoom in this.dtSchedulePara.ShareClassrooms)
            {
                var shareRoomId = shareRoom.AutoId;
                IList<DtOperationItem> list = null;
                foreach (var detail in specialDetails)
                {
                    if (detail.Act.Lesson.ExClassroomIdList.Contains(shareRoomId) && scheduleMngImpl.AtEditSchedule.ShareClassroomActs.ContainsKey(shareRoomId))
                    {
                        var shareRoomActDict = scheduleMngImpl.AtEditSchedule.ShareClassroomActs[shareRoomId];
                        if (detail.To != default(VcTime))
                        {
                            if (shareRoomActDict.ContainsKey(detail.To.Value))
                            {
                                var squadCount = shareRoomActDict[detail.To.Value].Count(act => act.AutoId != detail.Act.AutoId);
                                //规则验证,如果有错误，清除操作
                                if (squadCount + 1 > shareRoom.MaxShareSquadCount)
                                {
                                    if (kind == DtOperationKind.IsSchedule)
                                    {
                                        list = new List<DtOperationItem>() { new DtOperationItem() { Act = detail.Act, From = detail.From, To = default(VcTime) } };
                                        break;
                                    }
                                    operation = null;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (list != null)
                {
                    specialDetails = list;
                    break;
                }
                else if (operation == null)
                {
                    break;
                }
            }
        }
        if (operation != null)
        {
            operation.Details = specialDetails;
        }
        return operation;
    }

    /// <summary>
    /// 规则验证如果有错误，清除操作
    /// </summary>
    /// <param name="operation"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    private DtOperation MatchSubjectSpecialRule(DtOperation operation, DtOperationKind kind = DtOperationKind.None)
    {
        var specialDetails = operation.Details;
        if (specialDetails != null)
        {
            foreach (var specialRule in this.dtSchedulePara.SubjectSpecialRules)
            {
                switch (specialRule.Type)
                {
                    case SubjectSpecialRuleType.科目时段限制://同一课程不能同时安排在上午最后一节和下午第一节
                        int timeRule2 = scheduleMngImpl.Solution.SectionSizeArr[1];
                        IList<DtOperationItem> schedultItem = null;
                        foreach (var item in specialDetails)
                        {
                            foreach (var subjectId in item.Act.Lesson.ExSubjectIdList)
                            {
                                if (specialRule.ExSubjectIds.Contains(subjectId))
                                {
                                    var time = item.To.Value;
                                    var timeNoDay = item.To.ValueNoDay;
                                    // Only the two boundary positions are checked, with no
                                    // double-act variant. The same subject at the opposite
                                    // boundary that day, in any squad of the lesson, is a
                                    // violation.
                                    if (timeNoDay == 10 + timeRule2 || timeNoDay == 31)
                                    {
                                        var squadIds = item.Act.Lesson.ExSquadIdList;

                                        foreach (var squadId in squadIds)
                                        {
                                            var squadTimeActs = this.scheduleMngImpl.AtEditSchedule.SquadTimeActs.ContainsKey(squadId) ? this.scheduleMngImpl.AtEditSchedule.SquadTimeActs[squadId] : null;
                                            if (squadTimeActs != null)
                                            {
                                                //单课件午前午后链接时刻
                                                var oderTime = 0;
                                                if (timeNoDay < 20)
                                                {
                                                    oderTime = (item.To.Day * 100 + 31);
                                                }
                                                else
                                                {
                                                    oderTime = item.To.Day * 100 + 10 + timeRule2;
                                                }
                                                if (squadTimeActs.ContainsKey(oderTime))
                                                {
                                                    var actList = squadTimeActs[oderTime];
                                                    if (actList.Any(act => act.Lesson.ExSubjectIdList.Contains(subjectId)))
                                                    {
                                                        if (kind == DtOperationKind.IsSchedule)
                                                        {
                                                            schedultItem = new List<DtOperationItem>() { new DtOperationItem() { Act = item.Act, From = item.From, To = default(VcTime) } };
                                                            break;
                                                        }
                                                        operation = null;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (schedultItem != null)
                            specialDetails = schedultItem;
                        break;
                    case SubjectSpecialRuleType.科目互斥限制://规则内的不同课程不能安排在同一时间
                        IList<DtOperationItem> limitList = null;
                        foreach (var item in specialDetails)
                        {
                            foreach (var subjectId in item.Act.Lesson.ExSubjectIdList)
                            {
                                if (specialRule.ExSubjectIds.Contains(subjectId))
                                {
                                    var time = item.To.Value;
                                    var subjectActs = this.scheduleMngImpl.AtEditSchedule.SubjectActs;
                                    if (subjectActs.ContainsKey(time))
                                    {
                                        // Counts other acts at the same time that carry a
                                        // different subject of the same rule; the same subject on
                                        // another act is not a conflict.
                                        var lessons = subjectActs[time].Count(i => i.AutoId != item.Act.AutoId && i.Lesson.ExSubjectIdList.Any(j => specialRule.ExSubjectIds.Contains(j) && j != subjectId));
                                        if (lessons > 0)
                                        {
                                            if (kind == DtOperationKind.IsSchedule)
                                            {
                                                limitList = new List<DtOperationItem>() { new DtOperationItem() { Act = item.Act, From = item.From, To = default(VcTime) } };
                                                break;
                                            }
                                            operation = null;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (limitList != null)
                            specialDetails = limitList;
                        break;
                    case SubjectSpecialRuleType.科目前后限制://不允许连在语文课后面；也不允许语文连着数学
                        IList<DtOperationItem> newlist = null;
                        foreach (var item in specialDetails)
                        {
                            // An act with a Before subject may not follow an act with an After
                            // subject in the previous slot. An act with an After subject may not
                            // precede an act with a Before subject in the next slot. Only the
                            // first act held at the neighbouring slot of each squad is looked at.
                            if (item.Act.Lesson.ExSubjectIdList.Any(i => specialRule.ExSubjectIds.Contains(i)))
                            {
                                var time = item.To.Value;
                                foreach (var squadId in item.Act.Lesson.ExSquadIdList)
                                {
                                    var squadTimeActs = this.scheduleMngImpl.AtEditSchedule.SquadTimeActs.ContainsKey(squadId) ? this.scheduleMngImpl.AtEditSchedule.SquadTimeActs[squadId] : null;
                                    if (squadTimeActs != null)
                                    {
                                        if (item.Act.Lesson.ExSubjectIdList.Any(iii => specialRule.Before.Contains(iii)))
                                        {
                                            var lasttime = item.To.GetPrevious();
                                            if (lasttime != default(VcTime))
                                            {
                                                EnVCLessonAct lastAct = null;
                                                if (!squadTimeActs.ContainsKey(lasttime.Value))
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    lastAct = squadTimeActs[lasttime.Value].FirstOrDefault();
                                                }
                                                if (lastAct != null)
                                                {
                                                    if (lastAct.Lesson.ExSubjectIdList.Any(iii => specialRule.After.Contains(iii)))
                                                    {
                                                        if (kind == DtOperationKind.IsSchedule)
                                                        {
                                                            newlist = new List<DtOperationItem>() { new DtOperationItem() { Act = item.Act, From = item.From, To = default(VcTime) } };
                                                            break;
                                                        }
                                                        operation = null;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (item.Act.Lesson.ExSubjectIdList.Any(iii => specialRule.After.Contains(iii)))
                                        {
                                            var nexttime = item.To.GetNext();
                                            if (nexttime != default(VcTime))
                                            {
                                                EnVCLessonAct nextAct = null;
                                                if (squadTimeActs.ContainsKey(nexttime.Value))
                                                {
                                                    nextAct = squadTimeActs[nexttime.Value].FirstOrDefault();
                                                    if (nextAct != null)
                                                    {
                                                        if (nextAct.Lesson.ExSubjectIdList.Any(iii => specialRule.Before.Contains(iii)))
                                                        {
                                                            if (kind == DtOperationKind.IsSchedule)
                                                            {
                                                                newlist = new List<DtOperationItem>() { new DtOperationItem() { Act = item.Act, From = item.From, To = default(VcTime) } };
                                                                break;
                                                            }
                                                            operation = null;
                                                            break;
                                                        }
                                                    }
                                                }

                                            }

                                        }
                                    }
                                }
                            }
                        }
                        if (newlist != null)
                            specialDetails = newlist;
                        break;
                }
            }
        }
        if (operation != null)
        {
            operation.Details = specialDetails;
        }
        return operation;
    }
    /// <summary>
    /// Sums the clash counts of the time and share scores, treating a missing score as 0.
    /// </summary>
    private int GetClashNum(ActScoreAggregate score)
    {
        int num = 0;
        if (score.GetTimeScore() != null)
        {
            num += score.GetTimeScore().ClashNum;
        }
        if (score.GetShareScore() != null)
        {
            num += score.GetShareScore().ClashNum;
        }
        return num;
    }

    private AbsRule GetAbsRule(ActScoreAggregate score)
    {
        if (score == null)
        {
            return AbsRule.Estop;
        }
        // squadTypeCount counts the clashes and squad-type scores, and otherTypeCount the time
        // and share clashes plus other-type scores, all at Estop level. More of the first than
        // the second rates the move Best, fewer rates it Estop, and equal counts give Common.
        int squadTypeCount = this.scheduleMngImpl.SumClashCount(score) + this.scheduleMngImpl.SumSquadTypeScore(score, AbsRule.Estop);
        int otherTypeCount = this.GetClashNum(score) + this.scheduleMngImpl.SumOtherTypeScore(score, AbsRule.Estop);
		// For example, 3 against 1 gives Best and 2 against 2 gives Common.
		if (squadTypeCount > otherTypeCount)
			return AbsRule.Best;
		if (squadTypeCount < otherTypeCount)
			return AbsRule.Estop;
		return AbsRule.Common;
    }

    /// <summary>
    /// Maps a rating to a weight for the random choice in ExecuteOperation: Best gives 16, Estop
    /// gives −32, and Common gives a clamped balance. A missing score gives 0.
    /// </summary>
    private int GetOperationScore(ActScoreAggregate score, float costWeight)
    {
        if (score == null)
        {
            return 0;
        }
        switch (this.GetAbsRule(score))
        {
            case AbsRule.Best:
                return 16;
            case AbsRule.Common:
                {
                    // Ill hits weigh 16 times more than improvements. The score is the
                    // other-type balance minus the squad-type balance, plus the truncated cost
                    // weight.
                    int squadTypeBalance = -this.scheduleMngImpl.SumSquadTypeScore(score, AbsRule.Ill) * 16 + this.scheduleMngImpl.SumSquadTypeScore(score, AbsRule.Best) + this.scheduleMngImpl.SumSquadTypeScore(score, AbsRule.Fine);
                    int otherTypeBalance = -this.scheduleMngImpl.SumOtherTypeScore(score, AbsRule.Ill) * 16 + this.scheduleMngImpl.SumOtherTypeScore(score, AbsRule.Best) + this.scheduleMngImpl.SumOtherTypeScore(score, AbsRule.Fine);
                    int result = otherTypeBalance - squadTypeBalance;
                    // The cost is truncated toward zero, so 5.7 adds 5 and −2.7 adds −2. For
                    // example, one other-type Ill hit with two other-type Best hits gives −14;
                    // with no squad-type hits and cost 5.7, the result is −9.
                    result += (int)costWeight;
                    // Common scores are clamped to the range -10 to 10, so they always rank
                    // between Best at 16 and Estop at -32.
                    return (result < -10) ? -10 : ((result > 10) ? 10 : result);
                }
            default:
                return -32;
        }
    }

    /// <summary>
    /// Boxed into the object passed to the thread pool, so each worker gets its own copy. The
    /// array, sets and logs it refers to are shared.
    /// </summary>
    private struct ScheduleActArgs
    {
        public CountdownEvent CountdownEvent { get; set; }
        public EnVCLessonActEgn LessonActEgn { get; set; }
        public ISet20<long> CanNotClearActIds { get; set; }
        public ScheduleOperationLog Operation { get; set; }
        public IList<KeyValue<IMatrixBuilder, float>> RuleWeights { get; set; }
        /// <summary>
        /// The slot in OperationLogs this worker fills, equal to its draw index in the batch.
        /// </summary>
        public int index { get; set; }
        public DtOperationLog[] OperationLogs { get; set; }
    }
}
