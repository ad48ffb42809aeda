/*
 * Computes, for one lesson session and every time slot of the solution, what it would take to move
 * that session there, and collects the results in a time matrix. A slot where the move is refused
 * holds null. ComputeOperation looks the session up through the master view and rejects it early
 * if it is pre-scheduled or its category or entities are in the AtEditSchedule entity set. It then
 * checks the session's squads through TryMoveSquadTimeWith for a single session or
 * TryMoveSquadTimeWithDbl for a double one. Each check appends the displaced occupants to the
 * operation's Details and records their ids in one set shared across the squads of that call.
 * BuildMatrix fills the matrix in sequence, and BuildMatrixParallel does the same work on
 * thread-pool items, blocking until all of them finish.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

class DtOperationPlanner
{
    /// <summary>
    /// Source of the time grid (Solution), the lesson bundles indexed by LessonId (LessonData) and
    /// the entity set whose members block planning (AtEditSchedule).
    /// </summary>
    ScheduleMngImpl m_ScheduleMngImpl;
    /// <summary>
    /// View that resolves a session by AutoId and finds the session occupying a squad's cell at a
    /// given time.
    /// </summary>
    ScheduleActView m_Master;

    public DtOperationPlanner(ScheduleMngImpl scheduleMngImpl, ScheduleActView master)
    {
        m_ScheduleMngImpl = scheduleMngImpl;
        Set_Master(master);
    }

    ScheduleActView Get_Master() { return m_Master; }
    void Set_Master(ScheduleActView master) { m_Master = master; }

    /// <summary>
    /// Queues one work item per time of Solution.EachTime(); each item computes its own slot and
    /// writes only that cell. The matrix is returned after every item has signalled, so its
    /// contents match what BuildMatrix produces.
    /// </summary>
    internal VcTimeMatrix<DtOperation> BuildMatrixParallel(long lAutoId)
    {
        VcTimeMatrix<DtOperation> actMatrix = new VcTimeMatrix<DtOperation>(m_ScheduleMngImpl.Solution);

        {//多线程调用ThreadPool

            var countdownEvent = new CountdownEvent();
            // Starts the count at one for the loop itself, so items that finish while others are
            // still being queued cannot drive the count to zero early.
            countdownEvent.Reset(1);

            foreach (var vcTime in m_ScheduleMngImpl.Solution.EachTime())
            {
                var param = new TimeSlotWorkItem
                {
                    SquadId = lAutoId,
                    Results = actMatrix,
                    Time = vcTime,
                    Completion = countdownEvent
                };
                // Raised before the item is queued, so the matching Signal in the callback always
                // has a count to consume.
                countdownEvent.AddCount();

                // The struct is passed as the state object and boxed. Its Results and Completion
                // fields are references, so every item writes into the same matrix and signals the
                // same event.
                System.Threading.ThreadPool.QueueUserWorkItem(o =>
                {
                    var pm = (TimeSlotWorkItem)o;

                    var val = this.ComputeOperation(pm.SquadId, pm.Time);
                    pm.Results[pm.Time] = val;

                    pm.Completion.Signal();
                }, param);
            }
            // Releases the loop's own starting count. The wait can now end once every queued item
            // has signalled.
            countdownEvent.Signal();
            countdownEvent.WaitOne();//等确认全部计算完成后,才返回!!
        }

        return actMatrix;
    }

    /// <summary>
    /// Sequential counterpart of BuildMatrixParallel. It walks the integer time values, builds a
    /// VcTime from each one and stores the result under the integer index.
    /// </summary>
    internal VcTimeMatrix<DtOperation> BuildMatrix(long lAutoId)
    {
        VcTimeMatrix<DtOperation> actMatrix = new VcTimeMatrix<DtOperation>(m_ScheduleMngImpl.Solution);

        {
            foreach (int val in m_ScheduleMngImpl.Solution.EachTimeValue())
            {
                actMatrix[val] = ComputeOperation(lAutoId, new VcTime(val));
            }
        }

        return actMatrix;
    }

    /// <summary>
    /// Returns null when the session may not go to vcTime. Otherwise it returns an operation whose
    /// first detail moves the session itself and whose later details move or clear the sessions it
    /// displaces. A default vcTime means moving the session to the unscheduled column.
    /// </summary>
    internal DtOperation ComputeOperation(long lAutoId, VcTime vcTime)
    {
        EnVCLessonAct enVCLessonAct = Get_Master().GetAct(lAutoId);

        // A pre-scheduled session, or one whose category or entity is disabled, gets no plan.
        {
            if (enVCLessonAct.IsPreSchedule == true)
            {
                //被禁用的班级,暂时无法排课
                //避免僵尸班级,在分配中保留,原始课表中删除
                return null;
            }

            // Bundle lookup by the session's LessonId. The category check and the per-entity check
            // below reject the session if either appears in AtEditSchedule's entity set.
            var enK12LessonAct = m_ScheduleMngImpl.LessonData.GetBundles()[enVCLessonAct.LessonId];

            if (enK12LessonAct.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonAct.GetCategory())))
            {//班级被禁用时,无法排调和空闲节次

                return null;
            }

            foreach (var entityidf in enK12LessonAct.GetEntityidfs())
            {
                if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                {//因子被禁用时,无法排调和空闲节次
                    return null;
                }
            }
        }

        DtOperation operation = new DtOperation()
        {
            Details = new List<DtOperationItem>()
        };

        // The unscheduled target skips the same-cell, slot-enabled and occupant checks. The single
        // detail moves the session from its current time to the default time.
        if (vcTime == default(VcTime))//点到课表左边的不分节课表栏,选中空闲节次时
        {
            //单纯的空闲操作

            operation.Details.Add(new DtOperationItem()
            {
                Act = enVCLessonAct,
                From = enVCLessonAct.Time,
                To = default(VcTime),
            });

            return operation;
        }
        else
        {
            // Dropping a session on its own cell is no move, so it yields null rather than an
            // empty operation.
            if (enVCLessonAct.Time == vcTime)//move from same cell to same cell
            {
                return null;
            }

            //render time cells
            if (m_ScheduleMngImpl.Solution.TimeIsEnabled(vcTime, enVCLessonAct.IsDblAct) == false)
            {
                return null;
            }
        }

        // The moved session is always the first detail; the squad checks append after it.
        operation.Details.Add(new DtOperationItem()
        {
            Act = enVCLessonAct,
            From = enVCLessonAct.Time,
            To = vcTime,
        });

        // The set is seeded with the session's own id, so the checks never list it again as a
        // displaced occupant. It is shared across all squads, so an occupant found under two
        // squads is added once. Example: a combined lesson for squads 5 and 7 whose target cell
        // holds the same session in both squads yields one detail for that occupant.
        SortedSet20<long> idSet = new SortedSet20<long>();//为防止循环操作时,处理到本对象,加前置条件
        idSet.Add(enVCLessonAct.AutoId);

        LessonBundle enK12Lesson = m_ScheduleMngImpl.LessonData.GetBundles()[enVCLessonAct.LessonId];
        // Standard and multi-resource lessons are checked against
        // Squad1Id only. Any other kind checks every squad, and all of them must accept the move.
        if (enK12Lesson.GetLesson().CombinedKind == LessonCombinedKind.Standard ||
            enK12Lesson.GetLesson().CombinedKind == LessonCombinedKind.MultiResource)
        {
            // For Standard and MultiResource lessons only Squad1Id's cell at vcTime is inspected.
            bool canBeMove = enVCLessonAct.IsDblAct ?
                TryMoveSquadTimeWithDbl(enVCLessonAct, vcTime, enK12Lesson.GetLesson().Squad1Id, idSet, operation.Details) :
                TryMoveSquadTimeWith(enVCLessonAct, vcTime, enK12Lesson.GetLesson().Squad1Id, idSet, operation.Details);

            if (canBeMove == false)
            {
                return null;
            }
        }
        else
        {
            // For other kinds, each squad is checked in turn. The first refusal discards the whole
            // operation, even though earlier squads may already have appended details.
            foreach (var squadid in enK12Lesson.GetLesson().EachSquadId())
            {
                bool canBeMove = enVCLessonAct.IsDblAct ?
                    TryMoveSquadTimeWithDbl(enVCLessonAct, vcTime, squadid, idSet, operation.Details) :
                    TryMoveSquadTimeWith(enVCLessonAct, vcTime, squadid, idSet, operation.Details);

                if (canBeMove == false)
                {
                    return null;
                }
            }
        }

        return operation;
    }

    /// <summary>
    /// 移动班级节次,内部调用
    /// 只能是单节班级
    /// </summary>
    /// <param name="enVCLessonAct">当前选中的课</param>
    /// <param name="vcTime">选中的节次</param>
    /// <param name="lClaId">班级ID</param>
    /// <param name="idSet">过程中已经查到的对象</param>
    /// <param name="operation">带出过程</param>
    bool TryMoveSquadTimeWith(EnVCLessonAct enVCLessonAct, VcTime vcTime, long lClaId, ISet20<long> idSet, IList<DtOperationItem> operation)
    {
        // Returns true when the move is allowed for squad lClaId, appending at most one detail for
        // the occupant of that cell. An empty cell allows the move and adds nothing.
        EnVCLessonAct enDestAct = Get_Master().GetActAtTime(lClaId, vcTime);
        if (enDestAct == null)
        {//对方无课,return OK!

            return true;
        }

        // A double occupant blocks a single session outright, whatever its other properties.
        if (enDestAct.IsDblAct == true)// 此处用不同业务含义,即不允许上下课
        {
            return false;
        }

        // An occupant whose IsFree is false is never displaced, so the move is refused.
        if (enDestAct.IsFree == false)
        {//目标是其它不可排的课,return false;
            return false;
        }

        //目标是空堂状态
        if (enVCLessonAct.TimeValue == 0)//被换至空闲时, 原班级必须为 不分节班级,否则return false
        {
            // The moved session has TimeValue 0, so it has no slot to swap back into and the
            // occupant must be cleared. This is allowed only when the occupant's lesson is
            // Standard and the moved lesson is not. A Standard unscheduled session can therefore
            // only drop into an empty cell.
            LessonBundle enK12LessonDst = m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct.LessonId];

            // Only a Standard occupant can be cleared this way.
            if (enK12LessonDst.GetLesson().CombinedKind != LessonCombinedKind.Standard)
            {
                return false;
            }

            LessonBundle enK12Lesson = m_ScheduleMngImpl.LessonData.GetBundles()[enVCLessonAct.LessonId];
            if (enK12Lesson.GetLesson().CombinedKind == LessonCombinedKind.Standard)
            {//班级模式为不分节,return false;
                return false;
            }

            if (enK12LessonDst.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst.GetCategory())))
            {//班级被禁用时,无法排调和空闲节次
                return false;
            }

            foreach (var entityidf in enK12LessonDst.GetEntityidfs())
            {
                if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                {//因子被禁用时,无法排调和空闲节次
                    return false;
                }
            }

            //处理此课,皆大欢喜
            if (idSet.Contains(enDestAct.AutoId) == false)
            {
                // The occupant goes to the unscheduled column (To is the default time) rather than
                // to the moved session's time.
                idSet.Add(enDestAct.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct,
                    From = enDestAct.Time,
                    To = default(VcTime)
                });
            }
            return true;
        }
        else
        {
            LessonBundle enK12LessonDst = m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct.LessonId];

            LessonBundle enK12Lesson = m_ScheduleMngImpl.LessonData.GetBundles()[enVCLessonAct.LessonId];
            // Swap case: the occupant will move to the moved session's current time.
            if (enK12LessonDst.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                // For an occupant whose lesson is neither Standard nor MultiResource, every one of
                // its squads must also be a squad of the moved lesson. Example: occupant squads
                // {5, 7} against moved squads {5} leaves 7 uncovered, so the move is refused.
                if (TelriRio2.Any(enK12LessonDst.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12Lesson.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            if (enK12LessonDst.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst.GetCategory())))
            {
                return false;
            }

            foreach (var entityidf in enK12LessonDst.GetEntityidfs())
            {
                if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                {
                    return false;
                }
            }

            //处理此课
            if (idSet.Contains(enDestAct.AutoId) == false)
            {
                idSet.Add(enDestAct.AutoId);
                // The occupant takes the moved session's old time, turning the move into a swap.
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct,
                    From = enDestAct.Time,
                    To = enVCLessonAct.Time
                });
            }

            return true;
        }
    }

    /// <summary>
    /// 与上方的TryMoveSquadTimeWith是  原子范围内的前后状态 相反的处理
    /// </summary>
    bool TryMoveSquadTimeWithDbl(EnVCLessonAct enVCLessonAct, VcTime vcTime, long lClaId, ISet20<long> idSet, IList<DtOperationItem> operation)
    {
        // A double session needs two cells: vcTime and the slot after it. Both occupants are
        // looked up for squad lClaId.
        EnVCLessonAct enDestAct_Pre = Get_Master().GetActAtTime(lClaId, vcTime);
        EnVCLessonAct enDestAct_Next = Get_Master().GetActAtTime(lClaId, vcTime.GetNext());

        //不考虑连排课程可被移动的情况
        if (enDestAct_Pre != null && enDestAct_Pre.AutoId == enVCLessonAct.AutoId)
        {
            // A cell already held by the moved session itself counts as empty, so it can overlap
            // its own old position.
            enDestAct_Pre = null;
        }

        if (enDestAct_Next != null && enDestAct_Next.AutoId == enVCLessonAct.AutoId)
        {
            enDestAct_Next = null;
        }

        //不考虑当前的lesson占了两个行时的情况
        if (enDestAct_Pre == null && enDestAct_Next == null)
        {
            // Both target cells are empty or already the session's own, so nothing is displaced.
            return true;//此行下连续两个格子都没课,表示可换
        }

        //只判断其中可排课部分,
        if (enDestAct_Pre != null && enDestAct_Pre.IsFree == false || enDestAct_Next != null && enDestAct_Next.IsFree == false)
        {
            return false;//只判断其中不可排课部分,
        }

        // Shift by one slot downward: vcTime is the current second slot. Only the occupant of the
        // cell after it is displaced, and it must be a single.
        if (vcTime == enVCLessonAct.Time.GetNext())
        {
            if (enDestAct_Next.IsDblAct == true)
            {
                return false;
            }
        }
        else if (vcTime == enVCLessonAct.Time.GetPrevious())
        {
            if (enDestAct_Pre.IsDblAct == true)
            {
                return false;
            }
        }
        else
        {
            // Different sessions in the two cells may not include a double, because half of a
            // double would be displaced. The same double covering both cells is allowed and moves
            // as a whole.
            if (enDestAct_Pre != enDestAct_Next)
            {
                //两课不一至
                if (enDestAct_Pre != null && enDestAct_Pre.IsDblAct == true ||
                    enDestAct_Next != null && enDestAct_Next.IsDblAct == true)
                {
                    return false;
                }
            }
        }

        // When the moved session is unscheduled, the occupants are cleared rather than swapped. As
        // in the single case, they must be Standard singles.
        if (enVCLessonAct.TimeValue == 0)
        {
            // Unscheduled double being placed: both occupants are cleared to the unscheduled
            // column. As in the single case, each must be a single of a Standard lesson that is
            // not blocked by AtEditSchedule.
            if (enDestAct_Pre != null && enDestAct_Pre.IsDblAct == true ||
                 enDestAct_Next != null && enDestAct_Next.IsDblAct == true)
            {
                return false;
            }

            // The bundle is looked up only for a non-null occupant. The later checks are guarded
            // by the same null test, so a missing occupant never reaches GetLesson.
            LessonBundle enK12LessonDst_Pre = enDestAct_Pre == null ? null : m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct_Pre.LessonId];
            LessonBundle enK12LessonDst_Next = enDestAct_Next == null ? null : m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct_Next.LessonId];

            if (enDestAct_Pre != null && enK12LessonDst_Pre.GetLesson().CombinedKind != LessonCombinedKind.Standard ||
                enDestAct_Next != null && enK12LessonDst_Next.GetLesson().CombinedKind != LessonCombinedKind.Standard)
            {
                return false;
            }

            if (enDestAct_Pre != null)
            {
                if (enK12LessonDst_Pre.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst_Pre.GetCategory())))
                {
                    return false;
                }

                foreach (var entityidf in enK12LessonDst_Pre.GetEntityidfs())
                {
                    if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                    {//因子被禁用时,无法排调和空闲节次
                        return false;
                    }
                }
            }

            if (enDestAct_Next != null)
            {
                if (enK12LessonDst_Next.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst_Next.GetCategory())))
                {
                    return false;
                }

                foreach (var entityidf in enK12LessonDst_Next.GetEntityidfs())
                {
                    if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                    {//因子被禁用时,无法排调和空闲节次
                        return false;
                    }
                }
            }

            //处理此课
            if (enDestAct_Pre != null && idSet.Contains(enDestAct_Pre.AutoId) == false)
            {
                // Each cleared occupant gets its own detail unless an earlier squad check already
                // recorded it.
                idSet.Add(enDestAct_Pre.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Pre,
                    From = enDestAct_Pre.Time,
                    To = default(VcTime)
                });
            }

            if (enDestAct_Next != null && idSet.Contains(enDestAct_Next.AutoId) == false)
            {
                idSet.Add(enDestAct_Next.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Next,
                    From = enDestAct_Next.Time,
                    To = default(VcTime)
                });
            }
            return true;
        }


        // Bundle of the moved session, used as the reference squad list for the coverage checks
        // below. The occupants' bundles follow, again only when an occupant exists.
        LessonBundle enK12LessonDsts = m_ScheduleMngImpl.LessonData.GetBundles()[enVCLessonAct.LessonId];
        LessonBundle enK12LessonDst_Pre2 = enDestAct_Pre == null ? null : m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct_Pre.LessonId];
        LessonBundle enK12LessonDst_Next2 = enDestAct_Next == null ? null : m_ScheduleMngImpl.LessonData.GetBundles()[enDestAct_Next.LessonId];

        if (enDestAct_Pre != null)
        {
            if (enK12LessonDst_Pre2.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst_Pre2.GetCategory())))
            {
                return false;
            }

            foreach (var entityidf in enK12LessonDst_Pre2.GetEntityidfs())
            {
                if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                {//因子被禁用时,无法排调和空闲节次
                    return false;
                }
            }
        }

        if (enDestAct_Next != null)
        {
            if (enK12LessonDst_Next2.GetCategory() != null && m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(new EntityIdf(enK12LessonDst_Next2.GetCategory())))
            {
                return false;
            }

            foreach (var entityidf in enK12LessonDst_Next2.GetEntityidfs())
            {
                if (m_ScheduleMngImpl.AtEditSchedule.GetEntityIdfs().Contains(entityidf))
                {//因子被禁用时,无法排调和空闲节次
                    return false;
                }
            }
        }

        // Target is the current second slot, so the freed first slot (the session's current Time)
        // receives the occupant found after the target. Example: a double at t and t+1 moved to
        // t+1 sends the occupant of t+2 to t.
        if (vcTime == enVCLessonAct.Time.GetNext())//move up
        {
            if (enK12LessonDst_Next2.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst_Next2.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                if (TelriRio2.Any(enK12LessonDst_Next2.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12LessonDsts.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            // Captured before the detail is built: the displaced occupant lands on the session's
            // current start.
            var vcTimeSource = enVCLessonAct.Time;

            if (idSet.Contains(enDestAct_Next.AutoId) == false)
            {
                idSet.Add(enDestAct_Next.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Next,
                    From = enDestAct_Next.Time,
                    To = vcTimeSource
                });
            }

            return true;
        }
        else if (vcTime == enVCLessonAct.Time.GetPrevious())//move down
        {
            // Target is the slot before the current start. Example: a double at t and t+1 moved to
            // t-1 sends the occupant of t-1 to t+1, the cell the session vacates.
            if (enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                if (TelriRio2.Any(enK12LessonDst_Pre2.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12LessonDsts.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            // GetNext of the current start is the second slot, which becomes free after the shift.
            var vcTimeSource = enVCLessonAct.Time.GetNext();

            if (idSet.Contains(enDestAct_Pre.AutoId) == false)
            {
                idSet.Add(enDestAct_Pre.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Pre,
                    From = enDestAct_Pre.Time,
                    To = vcTimeSource
                });
            }

            return true;
        }
        else if (enDestAct_Pre != null && enDestAct_Next != null && enDestAct_Pre == enDestAct_Next)
        {
            // One double session fills both target cells. It moves as a unit to the session's
            // current start, so a plain swap of two doubles.
            if (enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                if (TelriRio2.Any(enK12LessonDst_Pre2.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12LessonDsts.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            var vcTimeSource = enVCLessonAct.Time;

            if (idSet.Contains(enDestAct_Pre.AutoId) == false)
            {
                idSet.Add(enDestAct_Pre.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Pre,
                    From = enDestAct_Pre.Time,
                    To = vcTimeSource
                });
            }

            return true;
        }
        else//移动至的两个课位都不是被移动者
        {
            // Disjoint move into two cells. The first occupant goes to the session's current start
            // and the second to the slot after it, keeping their order. Each non-Standard,
            // non-MultiResource occupant must have all its squads among the moved lesson's squads.
            if (enDestAct_Pre != null && enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst_Pre2.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                if (TelriRio2.Any(enK12LessonDst_Pre2.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12LessonDsts.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            if (enDestAct_Next != null && enK12LessonDst_Next2.GetLesson().CombinedKind != LessonCombinedKind.Standard &&
                enK12LessonDst_Next2.GetLesson().CombinedKind != LessonCombinedKind.MultiResource)
            {
                if (TelriRio2.Any(enK12LessonDst_Next2.GetLesson().EachSquadId(), p => !TelriRio2.Any(enK12LessonDsts.GetLesson().EachSquadId(), q => q == p)))
                {
                    return false;
                }
            }

            var vcTimeSource = enVCLessonAct.Time;

            if (enDestAct_Pre != null && idSet.Contains(enDestAct_Pre.AutoId) == false)
            {
                idSet.Add(enDestAct_Pre.AutoId);
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Pre,
                    From = enDestAct_Pre.Time,
                    To = vcTimeSource
                });
            }

            if (enDestAct_Next != null && idSet.Contains(enDestAct_Next.AutoId) == false)
            {
                idSet.Add(enDestAct_Next.AutoId);
                // The second occupant lands one slot after vcTimeSource, so the two displaced
                // sessions keep the same adjacency they had in the target cells.
                operation.Add(new DtOperationItem()
                {
                    Act = enDestAct_Next,
                    From = enDestAct_Next.Time,
                    To = vcTimeSource.GetNext()
                });
            }

            return true;
        }
    }

    /// <summary>
    /// Parameters for one thread-pool item: the session id, the slot to compute, the countdown to
    /// signal and the shared result matrix.
    /// </summary>
    struct TimeSlotWorkItem
    {
        public long SquadId;
        public VcTime Time;
        public CountdownEvent Completion;
        public VcTimeMatrix<DtOperation> Results;
    }
}
