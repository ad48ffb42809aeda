/*
 * Works out which moves placing one lesson act at one time slot would need, as a list of
 * DtOperationItem entries (act, from-time, to-time), or null when the placement is refused.
 * GetActOperation handles normal placements and sends each of its answers through ApplyMathRule,
 * which hands the operation to the MathRule delegate unless the edit is a hand edit.
 * GetActOperation_adjust runs much the same checks for adjust mode, adds refusals for temporary
 * acts and returns its result as built. GetDrawActOperation chooses between these two and an
 * alternate-week swap path. GetActOperationMatrix runs GetDrawActOperation for every time slot on
 * the thread pool and gathers the answers in a time matrix. All of them read act positions from
 * the squad time matrices of AtEditSchedule, and an empty VcTime stands for a position outside the
 * grid, both as a target and as the origin of an unscheduled act.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using Newtonsoft.Json;
using TorsaRen;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public partial class ScheduleMngImplV4
    {
        /// <summary>
        /// 算出点击的速排门的操作项。
        /// </summary>
        /// <param name="actId"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        internal CalnoVia.MINEREX5.ScheduleMng.DtOperation GetActOperation(long actId, CalnoVia.MINEREX.Model.VcTime current, bool isHandEdit = false)
        {
            var act = this.AtEditSchedule.GetAllLessonActDict()[actId];
            // oldTime is the act's current slot, or an empty VcTime when the act sits outside the
            // grid. Displaced acts are sent to oldTime, so when an unscheduled act is placed, the
            // acts it pushes aside leave the grid instead of swapping into a slot.
            var oldTime = act.IsInSchedule ? act.Time : new VcTime();
            // newoper is still null at the pre-schedule test, so that refusal hands null to
            // ApplyMathRule, and MathRule still gets to answer for the refused click.
            CalnoVia.MINEREX5.ScheduleMng.DtOperation newoper = null;
            // 如果点到了预排的速排门，直接返回null
            if (act.IsPreSchedule && !isHandEdit) return ApplyMathRule(newoper, isHandEdit);

            // Details starts empty, and on every path below the clicked act's own move is the
            // first item added. Any later items describe the acts it pushes aside.
            newoper = new CalnoVia.MINEREX5.ScheduleMng.DtOperation { Details = new List<CalnoVia.MINEREX5.ScheduleMng.DtOperationItem>() };

            // 如果点到了速排之外，说明要将它增加进速排。
            if (current == new CalnoVia.MINEREX.Model.VcTime())
            {
                // Dropping outside the grid needs no checks. The single item takes the act from
                // its slot to the empty time, or from empty to empty if it was already
                // unscheduled.
                newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                {
                    Act = act,
                    From = oldTime,
                    To = new CalnoVia.MINEREX.Model.VcTime()// 放到速排之外，所以时间为空。
                });

                return ApplyMathRule(newoper, isHandEdit);
            }

            // 如果移动到本位置。
            if (oldTime == current) return ApplyMathRule(null, isHandEdit);
            // TimeIsEnabled receives the double flag, so for a double act current is checked as
            // the start of a two-slot block. A same-slot click or a disabled slot still passes
            // null through ApplyMathRule.
            if (!Solution.TimeIsEnabled(current, act.IsDblAct)) return ApplyMathRule(null, isHandEdit);


            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
            {
                Act = act,
                From = oldTime,
                To = current
            });

            // Holds the AutoIds that already have an item, seeded with the clicked act. The loops
            // below visit every squad of the lesson and, for double acts, two slots, so one
            // occupant can be met more than once; this set keeps it to a single item.
            var dicSquadOper = new SortedSet<long>();
            dicSquadOper.Add(act.AutoId);

            // 如果是从未排课门点到了时间网格中
            if (!act.IsInSchedule)
            {
                //双连课中，后一节必须有效
                if (act.IsDblAct && !Solution.TimeIsEnabled(current.GetNext(), false))
                {
                    return ApplyMathRule(null, isHandEdit);
                }

                // 如果与目标班级组合有课，则失败
                if (HasMeeting(act.LessonId, current))
                    return ApplyMathRule(null, isHandEdit);

                // 如果此课将要占用的位置有双连课，则报错
                if (act.IsDblAct && HasMeeting(act.LessonId, current.GetNext()))
                {
                    return ApplyMathRule(null, isHandEdit);
                }

                // 对所有班级进行操作
                foreach (var squadId in act.Lesson.EachSquadId())
                {
                    // Each squad of the lesson has its own time matrix; the same target slot is
                    // read in every one of them.
                    var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];
                    var targetAct = squadSchedule.Matrix[current];

                    // Combined lessons (more than one squad) and double acts push the occupants
                    // out of their slots. A single-squad single act instead needs the slot to be
                    // free (the else branch) and displaces nothing.
                    if (act.Lesson.SquadCount > 1 || act.IsDblAct)
                    {
                        if (targetAct != null)
                        {
                            // A hand edit may displace only an unlocked, single-squad, single act.
                            // Automatic placement also refuses pre-scheduled occupants. Either
                            // refusal returns null directly, without passing through
                            // ApplyMathRule.
                            if (isHandEdit)
                            {
                                if (!targetAct.IsLocked && targetAct.Lesson.SquadCount <= 1 && !targetAct.IsDblAct) { }
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                // 如果原位置有组合课，则此位置不能移动
                                // 由于是从未排课门移动过来的，所以可以无视预排，但预排课还是要考虑。
                                if (targetAct.IsPreSchedule || targetAct.IsLocked || targetAct.Lesson.SquadCount > 1 || targetAct.IsDblAct)
                                {
                                    return null;
                                }
                            }

                            // 如果此位置已经被处理过，则不要重复处理
                            if (!dicSquadOper.Contains(targetAct.AutoId))
                            {
                                dicSquadOper.Add(targetAct.AutoId);
                                // The occupant's From is current and its To is oldTime, which in
                                // this branch is the empty time outside the grid.
                                newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                {
                                    Act = targetAct,
                                    From = current,
                                    To = oldTime
                                });
                            }
                        }

                        // For a double act the slot after current gets the same checks. Its
                        // occupant is also sent out of the grid, and an act already moved from
                        // current (same AutoId) is not added twice.
                        if (act.IsDblAct)
                        {
                            var targetAct2 = squadSchedule.Matrix[current.GetNext()];
                            if (targetAct2 != null)
                            {
                                if (isHandEdit)
                                {
                                    if (!targetAct2.IsLocked && targetAct2.Lesson.SquadCount <= 1 && !targetAct2.IsDblAct) { }
                                    else
                                    {
                                        return null;
                                    }
                                }
                                else
                                {
                                    // 如果原位置有组合课，则此位置不能移动
                                    // 由于是从未排课门移动过来的，所以可以无视预排，但预排课还是要考虑。
                                    if (targetAct2.IsPreSchedule || targetAct2.IsLocked || targetAct2.Lesson.SquadCount > 1 || targetAct2.IsDblAct)
                                    {
                                        return null;
                                    }
                                }

                                // 如果此位置已经被处理过，则不要重复处理
                                if (!dicSquadOper.Contains(targetAct2.AutoId))
                                {
                                    dicSquadOper.Add(targetAct2.AutoId);
                                    newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                    {
                                        Act = targetAct2,
                                        From = current.GetNext(),
                                        To = oldTime
                                    });
                                }
                            }

                        }
                    }
                    else
                    {
                        // 如果没有达到双重循环，再判一下是否可以放过去。
                        if (!squadSchedule.Matrix.IsFree(current, act.IsDblAct, CalnoVia.MINEREX.Model.TimeOddEven.EveryWeek))
                        {
                            return null;
                        }
                    }
                }
                return ApplyMathRule(newoper, isHandEdit);
            }

            // 如果是调整位置

            // 如果是单节课从A直接移动到 B；
            if (!act.IsDblAct)
            {
                // 如果从A点击移到B，那老师在B时间也有课，则报错；
                if (HasMeeting(act.LessonId, current))
                    return ApplyMathRule(null, isHandEdit);

                // 对所有班级进程课程调整。
                foreach (var squadId in act.Lesson.EachSquadId())
                {
                    // Every refusal inside this loop returns null directly rather than through
                    // ApplyMathRule, unlike the HasMeeting refusal above it.
                    var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];

                    // 处理B位置
                    var targetActB = squadSchedule.Matrix[current];

                    // An occupant is taken only if it is single-squad, not double, IsFree, of a
                    // different lesson, and its lesson has no meeting at oldTime, where it will
                    // land.
                    if (targetActB != null)
                    {
                        #region 检测目标时间位置上课门能否拿过来

                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActB.IsDblAct || !targetActB.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的老师正好是原位置上课门的老师也有课，则报错
                        if (targetActB.LessonId == act.LessonId)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime))
                        {
                            return null;
                        }
                        #endregion

                        // The first squad that meets targetActB records it, so an occupant shared
                        // by several squads gets only one item.
                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            dicSquadOper.Add(targetActB.AutoId);
                            // The occupant swaps into oldTime. Example: the act sits at Mon-2 and
                            // is clicked onto Mon-5, which holds X; the items are act Mon-2→Mon-5
                            // and X Mon-5→Mon-2.
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime
                            });

                            // For an alternate-week occupant, the Squad1Id schedule from
                            // GetSqladsSchedule is searched for the first in-grid act of the same
                            // lesson and the same OddEvenWeek. That act gets its own item from
                            // current to oldTime. This item is not recorded in dicSquadOper, and
                            // it carries the instance found in the all-acts dictionary under
                            // moveOutAct's AutoId.
                            if(targetActB.OddEvenWeek != TimeOddEven.EveryWeek)
                            {
                                // 先得到原位置课的班级id.
                                var sqladId = targetActB.Lesson.Squad1Id;
                                var scheduleOfsquad = this.AtEditSchedule.GetSqladsSchedule()[sqladId];
                                // 得到要移出的课的所有信息。
                                var moveOutAct = scheduleOfsquad.ActList.FirstOrDefault(x => x.IsInSchedule == true && 
                                                                                              x.LessonId == targetActB.LessonId &&
                                                                                              x.OddEvenWeek == targetActB.OddEvenWeek);
                                if (moveOutAct != null)
                                {
                                    var allAct = this.AtEditSchedule.GetAllLessonActDict()[moveOutAct.AutoId];
                                    newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                    {
                                        Act = allAct,
                                        From = current,
                                        To = oldTime
                                    });
                                }
                            }
                        }
                    }
                }
                // Reached only when every squad passes. If no squad had an occupant, the operation
                // holds only the act's own move.
                return ApplyMathRule(newoper, isHandEdit);
            }

            // 如果双连课直接进行移动
            // 如果双连课的后一个时间无效，则报错；
            var spNextTime = current.GetNext();
            if (!Solution.TimeIsEnabled(spNextTime, false))
            {
                return ApplyMathRule(null, isHandEdit);
            }

            // 目标位置是否正好是原位置的前一节或后一节
            var isOneBefore = oldTime.GetPrevious() == current;
            var isOneAfter = oldTime.GetNext() == current;

            // 如果从A点击移到B，那老师在B及它的后一个时间也有课，则报错；
            if (HasMeeting(act.LessonId, current) || HasMeeting(act.LessonId, spNextTime))
                return ApplyMathRule(null, isHandEdit);

            // 对所有班级进程课程调整。
            foreach (var squadId in act.Lesson.EachSquadId())
            {
                var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];

                // 处理B位置
                var targetActB = squadSchedule.Matrix[current];
                // targetActBNext is the occupant of the second target slot. If one double act
                // spans both slots, both lookups can return it, and the AutoId comparison further
                // down handles that case.
                var targetActBNext = squadSchedule.Matrix[spNextTime];

                // Moving back one slot: the second target slot is the act's own old first slot, so
                // only the occupant of current needs a place, and it goes to the freed
                // oldTime.GetNext().
                if (isOneBefore)
                {
                    // 向前移动一节，B位置上的课移到原位置的后一节
                    if (targetActB != null)
                    {
                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActB.IsDblAct || !targetActB.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间的后一节有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime.GetNext()))
                        {
                            return null;
                        }

                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            dicSquadOper.Add(targetActB.AutoId);
                            // With the act at 3–4 moved to 2, the occupant of 2 lands on 4.
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime.GetNext()
                            });
                        }
                    }
                }
                else if (isOneAfter)
                {
                    // 向后移动一节，B下一节位置上的课移到原位置
                    if (targetActBNext != null)
                    {
                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActBNext.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActBNext.IsDblAct || !targetActBNext.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActBNext.LessonId, oldTime))
                        {
                            return null;
                        }

                        // Moving forward one slot: current is the act's old second slot, so only
                        // the occupant of spNextTime moves, and it goes into the freed oldTime.
                        // With the act at 3–4 moved to 4, the occupant of 5 lands on 3.
                        if (!dicSquadOper.Contains(targetActBNext.AutoId))
                        {
                            dicSquadOper.Add(targetActBNext.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActBNext,
                                From = spNextTime,
                                To = oldTime
                            });
                        }
                    }
                }
                else
                {
                    // 如果目标位置上是本课的双连课，则报错
                    if (targetActB != null && targetActB.IsDblAct && targetActB.LessonId == act.LessonId)
                    {
                        return null;
                    }

                    #region B位置的判断
                    // General double move: the occupants of the two target slots move into the
                    // act's two old slots in order, current to oldTime and spNextTime to
                    // oldTime.GetNext(). A double of the act's own lesson at current has already
                    // been refused.
                    if (targetActB != null)
                    {
                        // 如果目标时间位置上是忙时间或者是小组课，则报错
                        if (!targetActB.IsFree || targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime))
                        {
                            return null;
                        }

                        // A double occupant is accepted here; whether it fits is settled by the
                        // reference test at the end of this branch.
                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            dicSquadOper.Add(targetActB.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime
                            });
                        }
                    }
                    #endregion

                    #region 处理B下一节位置上的判断
                    if (targetActBNext != null)
                    {
                        // 如果目标时间位置上是忙时间或者是小组课，则报错
                        if (!targetActBNext.IsFree || targetActBNext.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间的后一节有课，则报错
                        if (HasMeeting(targetActBNext.LessonId, oldTime.GetNext()))
                        {
                            return null;
                        }

                        // If targetActBNext has the same AutoId as targetActB, it already received
                        // a single item from current to oldTime that moves it as a whole block, so
                        // the second slot adds nothing.
                        if ((targetActB == null) || targetActBNext.AutoId != targetActB.AutoId)
                        {
                            if (!dicSquadOper.Contains(targetActBNext.AutoId))
                            {
                                dicSquadOper.Add(targetActBNext.AutoId);
                                newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                {
                                    Act = targetActBNext,
                                    From = spNextTime,
                                    To = oldTime.GetNext()
                                });
                            }
                        }
                    }
                    #endregion

                    // Items have already been added when this test runs, but returning null
                    // discards them. The test compares references, so a double occupant is
                    // accepted only when the same act fills both target slots. A double that
                    // overlaps just one of them, such as a block at 5–6 when the target is 4–5, is
                    // refused.
                    if (targetActB != targetActBNext)
                    {
                        if (targetActB != null && targetActB.IsDblAct || targetActBNext != null && targetActBNext.IsDblAct)
                        {
                            return null;
                        }
                    }
                }
            }

            // Every squad passed, so the full list of moves goes to ApplyMathRule.
            return ApplyMathRule(newoper, isHandEdit);
        }

        /// <summary>
        /// 非手动编辑时，用计算规则对操作项进行处理。
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="isHandEdit"></param>
        /// <returns></returns>
        private CalnoVia.MINEREX5.ScheduleMng.DtOperation ApplyMathRule(CalnoVia.MINEREX5.ScheduleMng.DtOperation operation, bool isHandEdit)
        {
            // A hand edit bypasses the rule entirely and returns operation as it is, including
            // when it is null.
            if (isHandEdit) return operation;

            // The lock serialises the MathRule calls made through this method from different
            // threads.
            lock (_lock)
            {
                // The default operation kind is passed. A null operation is also handed to
                // MathRule; its answer is returned, so a null from it refuses the placement. If
                // MathRule is not set, the unchanged operation is returned.
                return MathRule != null ? MathRule(operation, default(CalnoVia.MINEREX5.ScheduleMng.DtOperationKind)) : operation;
            }
        }

        /// <summary>
        /// 算出点击的速排门的操作项。
        /// </summary>
        /// <param name="actId"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        internal CalnoVia.MINEREX5.ScheduleMng.DtOperation GetActOperation_adjust(long actId, CalnoVia.MINEREX.Model.VcTime current)
        {
            // Runs the same checks as GetActOperation without the pre-schedule and locked tests,
            // and adds refusals for temporary acts. No path here calls ApplyMathRule; every
            // result, null or not, is returned as built.
            var act = this.AtEditSchedule.GetAllLessonActDict()[actId];
            var oldTime = act.IsInSchedule ? act.Time : new VcTime();
            CalnoVia.MINEREX5.ScheduleMng.DtOperation newoper = null;

            newoper = new CalnoVia.MINEREX5.ScheduleMng.DtOperation { Details = new List<CalnoVia.MINEREX5.ScheduleMng.DtOperationItem>() };

            // 如果点到了速排之外，说明要将它增加进速排。
            if (current == new CalnoVia.MINEREX.Model.VcTime())
            {
                newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                {
                    Act = act,
                    From = oldTime,
                    To = new CalnoVia.MINEREX.Model.VcTime()// 放到速排之外，所以时间为空。
                });

                // A drop outside the grid is returned at once, with no temporary-act check.
                return newoper;
            }

            // 如果移动到本位置。
            if (oldTime == current) return null;
            // A same-slot click or a disabled target slot returns null directly.
            if (!Solution.TimeIsEnabled(current, act.IsDblAct)) return null;


            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
            {
                Act = act,
                From = oldTime,
                To = current
            });

            var dicSquadOper = new SortedSet<long>();
            dicSquadOper.Add(act.AutoId);

            // 如果是从未排课门点到了时间网格中
            if (!act.IsInSchedule)
            {
                //双连课中，后一节必须有效
                if (act.IsDblAct && !Solution.TimeIsEnabled(current.GetNext(), false))
                {
                    return null;
                }

                // 如果与目标班级组合有课，则失败
                if (HasMeeting(act.LessonId, current))
                    return null;

                // 如果此课将要占用的位置有双连课，则报错
                if (act.IsDblAct && HasMeeting(act.LessonId, current.GetNext()))
                {
                    return null;
                }

                // 对所有班级进行操作
                foreach (var squadId in act.Lesson.EachSquadId())
                {
                    var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];
                    var targetAct = squadSchedule.Matrix[current];

                    if (act.Lesson.SquadCount > 1 || act.IsDblAct)
                    {
                        // Only combined or double occupants block the slot here; pre-scheduled and
                        // locked occupants are not tested in adjust mode.
                        if (targetAct != null)
                        {
                            // 如果原位置有组合课，则此位置不能移动

                            if (targetAct.Lesson.SquadCount > 1 || targetAct.IsDblAct)
                            {
                                return null;
                            }
                            else
                            {
                                // 如果此位置已经被处理过，则不要重复处理
                                if (!dicSquadOper.Contains(targetAct.AutoId))
                                {
                                    // The IsTemp test runs only when the occupant has no item yet,
                                    // so an occupant already handled for an earlier squad is not
                                    // tested again.
                                    if (targetAct.IsTemp)
                                    {
                                        return null;
                                    }

                                    dicSquadOper.Add(targetAct.AutoId);
                                    newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                    {
                                        Act = targetAct,
                                        From = current,
                                        To = oldTime
                                    });
                                }
                            }

                        }

                        if (act.IsDblAct)
                        {
                            // The second slot of a double act follows the same rules, and its
                            // occupant is also sent to the empty oldTime.
                            var targetAct2 = squadSchedule.Matrix[current.GetNext()];
                            if (targetAct2 != null)
                            {
                                // 如果原位置有组合课，则此位置不能移动
                                if (targetAct2.Lesson.SquadCount > 1 || targetAct2.IsDblAct)
                                {
                                    return null;
                                }

                                // 如果此位置已经被处理过，则不要重复处理
                                if (!dicSquadOper.Contains(targetAct2.AutoId))
                                {
                                    if (targetAct2.IsTemp)
                                    {
                                        return null;
                                    }

                                    dicSquadOper.Add(targetAct2.AutoId);
                                    newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                    {
                                        Act = targetAct2,
                                        From = current.GetNext(),
                                        To = oldTime
                                    });
                                }
                            }

                        }
                    }
                    else
                    {
                        // 如果没有达到双重循环，再判一下是否可以放过去。
                        if (!squadSchedule.Matrix.IsFree(current, act.IsDblAct, CalnoVia.MINEREX.Model.TimeOddEven.EveryWeek))
                        {
                            return null;
                        }
                    }
                }
                return newoper;
            }

            // 如果是调整位置

            // 如果是单节课从A直接移动到 B；
            if (!act.IsDblAct)
            {
                // 如果从A点击移到B，那老师在B时间也有课，则报错；
                if (HasMeeting(act.LessonId, current))
                    return null;

                // 对所有班级进程课程调整。
                foreach (var squadId in act.Lesson.EachSquadId())
                {
                    var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];

                    // 处理B位置
                    var targetActB = squadSchedule.Matrix[current];

                    if (targetActB != null)
                    {
                        #region 检测目标时间位置上课门能否拿过来

                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActB.IsDblAct || !targetActB.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的老师正好是原位置上课门的老师也有课，则报错
                        if (targetActB.LessonId == act.LessonId)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime))
                        {
                            return null;
                        }
                        #endregion

                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            // A temporary occupant cannot be swapped out in adjust mode. The test
                            // happens before the AutoId is recorded, so the refusal leaves no
                            // partial entry in dicSquadOper that matters, because null is
                            // returned.
                            if (targetActB.IsTemp)
                            {
                                return null;
                            }

                            dicSquadOper.Add(targetActB.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime
                            });

                            // Same alternate-week lookup as in GetActOperation: the matching
                            // in-grid act of the same lesson and parity in the Squad1Id schedule
                            // also moves from current to oldTime.
                            if (targetActB.OddEvenWeek != TimeOddEven.EveryWeek)
                            {
                                // 先得到原位置课的班级id.
                                var sqladId = targetActB.Lesson.Squad1Id;
                                var scheduleOfsquad = this.AtEditSchedule.GetSqladsSchedule()[sqladId];
                                // 得到要移出的课的所有信息。
                                var moveOutAct = scheduleOfsquad.ActList.FirstOrDefault(x => x.IsInSchedule == true &&
                                                                                              x.LessonId == targetActB.LessonId &&
                                                                                              x.OddEvenWeek == targetActB.OddEvenWeek);
                                if (moveOutAct != null)
                                {
                                    var allAct = this.AtEditSchedule.GetAllLessonActDict()[moveOutAct.AutoId];
                                    newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                    {
                                        Act = allAct,
                                        From = current,
                                        To = oldTime
                                    });
                                }
                            }
                        }
                    }
                }
                return newoper;
            }

            // 如果双连课直接进行移动
            // 如果双连课的后一个时间无效，则报错；
            var spNextTime = current.GetNext();
            if (!Solution.TimeIsEnabled(spNextTime, false))
            {
                return null;
            }

            // 目标位置是否正好是原位置的前一节或后一节
            var isOneBefore = oldTime.GetPrevious() == current;
            var isOneAfter = oldTime.GetNext() == current;

            // 如果从A点击移到B，那老师在B及它的后一个时间也有课，则报错；
            if (HasMeeting(act.LessonId, current) || HasMeeting(act.LessonId, spNextTime))
                return null;

            // 对所有班级进程课程调整。
            foreach (var squadId in act.Lesson.EachSquadId())
            {
                var squadSchedule = this.AtEditSchedule.SquadSchedule()[squadId];

                // 处理B位置
                var targetActB = squadSchedule.Matrix[current];
                var targetActBNext = squadSchedule.Matrix[spNextTime];

                // The adjacent cases match GetActOperation, except that a temporary occupant
                // refuses the move.
                if (isOneBefore)
                {
                    // 向前移动一节，B位置上的课移到原位置的后一节
                    if (targetActB != null)
                    {
                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActB.IsDblAct || !targetActB.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间的后一节有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime.GetNext()))
                        {
                            return null;
                        }

                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            if (targetActB.IsTemp)
                            {
                                return null;
                            }

                            dicSquadOper.Add(targetActB.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime.GetNext()
                            });
                        }
                    }
                }
                else if (isOneAfter)
                {
                    // 向后移动一节，B下一节位置上的课移到原位置
                    if (targetActBNext != null)
                    {
                        // 如果目标时间位置上本身就是个小组课，则报错
                        if (targetActBNext.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上是双连课或者是忙时间之中，则报错
                        if (targetActBNext.IsDblAct || !targetActBNext.IsFree)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActBNext.LessonId, oldTime))
                        {
                            return null;
                        }

                        if (!dicSquadOper.Contains(targetActBNext.AutoId))
                        {
                            if (targetActBNext.IsTemp)
                            {
                                return null;
                            }

                            dicSquadOper.Add(targetActBNext.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActBNext,
                                From = spNextTime,
                                To = oldTime
                            });
                        }
                    }
                }
                else
                {
                    // 如果目标位置上是本课的双连课，则报错
                    if (targetActB != null && targetActB.IsDblAct && targetActB.LessonId == act.LessonId)
                    {
                        return null;
                    }

                    #region B位置的判断
                    if (targetActB != null)
                    {
                        // 如果目标时间位置上是忙时间或者是小组课，则报错
                        if (!targetActB.IsFree || targetActB.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间有课，则报错
                        if (HasMeeting(targetActB.LessonId, oldTime))
                        {
                            return null;
                        }

                        if (!dicSquadOper.Contains(targetActB.AutoId))
                        {
                            // In the general double case a temporary occupant is judged by
                            // CanTempChange on its TempAct instead of by a plain IsTemp refusal.
                            // The enclosing null test already guarantees targetActB is set.
                            if (!CalnoVia.MINEREX.BizLogic.SolutionDataReaderImpl.CanTempChange(targetActB?.TempAct))
                            {
                                return null;
                            }

                            dicSquadOper.Add(targetActB.AutoId);
                            newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                            {
                                Act = targetActB,
                                From = current,
                                To = oldTime
                            });
                        }
                    }
                    #endregion

                    #region 处理B下一节位置上的判断
                    if (targetActBNext != null)
                    {
                        // 如果目标时间位置上是忙时间或者是小组课，则报错
                        if (!targetActBNext.IsFree || targetActBNext.Lesson.SquadCount > 1)
                        {
                            return null;
                        }

                        // 如果目标时间位置上的这个老师在A时间的后一节有课，则报错
                        if (HasMeeting(targetActBNext.LessonId, oldTime.GetNext()))
                        {
                            return null;
                        }

                        if ((targetActB == null) || targetActBNext.AutoId != targetActB.AutoId)
                        {
                            if (!dicSquadOper.Contains(targetActBNext.AutoId))
                            {
                                // The second slot's occupant goes through the same CanTempChange
                                // test, and only when it is a different act from the occupant of
                                // current.
                                if (!CalnoVia.MINEREX.BizLogic.SolutionDataReaderImpl.CanTempChange(targetActBNext?.TempAct))
                                {
                                    return null;
                                }

                                dicSquadOper.Add(targetActBNext.AutoId);
                                newoper.Details.Add(new CalnoVia.MINEREX5.ScheduleMng.DtOperationItem
                                {
                                    Act = targetActBNext,
                                    From = spNextTime,
                                    To = oldTime.GetNext()
                                });
                            }
                        }
                    }
                    #endregion

                    // As in GetActOperation, a double occupant must fill exactly both target
                    // slots; any partial overlap discards the built items.
                    if (targetActB != targetActBNext)
                    {
                        if (targetActB != null && targetActB.IsDblAct || targetActBNext != null && targetActBNext.IsDblAct)
                        {
                            return null;
                        }
                    }
                }
            }

            // Returned without any MathRule pass; the caller receives the list exactly as built.
            return newoper;
        }


        /// <summary>
        /// 得到一个速排课门移到任意时间时的操作数组
        /// </summary>
        /// <param name="actId"></param>
        /// <returns></returns>
        internal CalnoVia.MINEREX.Model.VcTimeMatrix<CalnoVia.MINEREX5.ScheduleMng.DtOperation> GetActOperationMatrix(long actId)
        {
            // The result matrix is built over the Solution's time grid, with one cell per slot for
            // the workers to fill.
            var values = new VcTimeMatrix<CalnoVia.MINEREX5.ScheduleMng.DtOperation>(Solution);


            // The count starts at one so that it cannot reach zero while work items are still
            // being queued; the Signal after the loop removes that extra one. Example: with 30
            // time slots the count reaches 31, thirty workers signal once each, and the caller's
            // Signal brings it to zero.
            CalnoVia.MINEREX.Model.CountdownEvent countdownEvent = new CalnoVia.MINEREX.Model.CountdownEvent();
            countdownEvent.Reset(1);

            foreach (var time in Solution.EachTime())
            {
                // Each work item gets its own ActVCTime carrying its slot, the shared matrix and
                // the shared counter. Because the slots are distinct, each worker writes a
                // different cell.
                ActVCTime actVCTime = new ActVCTime
                {
                    countdownEvent = countdownEvent,
                    TimeMatrix = values,
                    actId = actId,
                    vcTimeCurrent = time
                };

                // The count is raised before the item is queued, so a worker that finishes at once
                // cannot signal ahead of its own count.
                countdownEvent.AddCount();

                ThreadPool.QueueUserWorkItem(new WaitCallback(actOne), actVCTime);
            }
            countdownEvent.Signal();
            // WaitOne is reached only after the caller's own Signal; values is returned once it
            // comes back.
            countdownEvent.WaitOne();

            return values;
        }

        private void actOne(object state)
        {
            // Runs on a thread-pool thread. The operation comes from GetDrawActOperation, so each
            // cell reflects IsAdjust and the alternate-week swap path rather than GetActOperation
            // alone.
            var actVCTime = (ActVCTime)state;

            var dtOperation = GetDrawActOperation(actVCTime.actId, actVCTime.vcTimeCurrent);
            actVCTime.TimeMatrix[actVCTime.vcTimeCurrent] = dtOperation;

            // Signals once per work item, matching the AddCount made when the item was queued.
            if (actVCTime.countdownEvent != null) actVCTime.countdownEvent.Signal();
        }



        /// <summary>
        /// 得到点击的速排课门的操作数组。
        /// </summary>
        /// <param name="act"></param>
        /// <returns></returns>
        internal VcTimeMatrix<CalnoVia.MINEREX5.ScheduleMng.DtOperation> GetAllActAllowOperation(EnVCLessonActEgn act)
        {
            // Unlike GetActOperationMatrix, this fills the matrix on the calling thread. It calls
            // GetActOperation with isHandEdit false, so every cell passes through ApplyMathRule
            // and a pre-scheduled act reaches MathRule as null.
            var values = new VcTimeMatrix<CalnoVia.MINEREX5.ScheduleMng.DtOperation>(Solution);
            // 防止重复计算
            if (values.Count(x => x.Value != null) == 0)
            {
                foreach (var time in Solution.EachTime())
                    values[time] = GetActOperation(act.AutoId, time);
            }

            return values;
        }


        /// <summary>
        /// 算出该门被拖动到当前时间位置的操作，为真实操作直接准备好参数。
        /// </summary>
        /// <param name="actId"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        private CalnoVia.MINEREX5.ScheduleMng.DtOperation GetDrawActOperation(long actId, CalnoVia.MINEREX.Model.VcTime current)
        {
            // In adjust mode, an alternate-week act whose lesson has exactly one squad in
            // ExSquadIdList is first checked against that squad's acts at current.
            if (IsAdjust)
            {
                var autoAct = AtEditSchedule.GetAllLessonActDict()[actId];
                if (autoAct.Lesson.ExSquadIdList.Count == 1 && autoAct.OddEvenWeek != TimeOddEven.EveryWeek)
                {
                    var adSquadSchedule = AtEditSchedule.SquadSchedule()[autoAct.Lesson.ExSquadIdList[0]];

                    // These are the acts of that squad whose Time equals current. Because Where is
                    // lazy, Count is evaluated up to twice and the sequence is walked again by
                    // FirstOrDefault.
                    var adLesson = adSquadSchedule.ActList.Where(x => x.Time == current);
                    if (adLesson.Count() == 1)
                    {
                        var adAct = adLesson.FirstOrDefault();
                        // A single temporary occupant refuses the drop in adjust mode.
                        if (adAct.IsTemp)
                        {
                            return null;
                        }
                        else if (adAct.OddEvenWeek != TimeOddEven.EveryWeek && adAct.OddEvenWeek != autoAct.OddEvenWeek && adAct.IsDblAct == autoAct.IsDblAct)
                        {
                            // The swap path is taken only when the occupant is also
                            // alternate-week, has a different OddEvenWeek value and has the same
                            // double flag. An example is an odd-week single act dropped onto a
                            // slot holding one even-week single act.
                            return GetActOperation2(autoAct, adAct);//交换
                        }
                    }
                    else if (adLesson.Count() > 1)
                    {
                        // A slot that already holds more than one act refuses the drop.
                        return null;
                    }
                }

                // Every other case, including an empty slot or a non-matching single occupant,
                // falls back to the adjust-mode rules.
                return GetActOperation_adjust(actId, current);

            }

            // Outside adjust mode the same alternate-week test runs, but without the IsTemp
            // refusal.
            var autoAct1 = AtEditSchedule.GetAllLessonActDict()[actId];
            if (autoAct1.Lesson.ExSquadIdList.Count == 1 && autoAct1.OddEvenWeek != TimeOddEven.EveryWeek)
            {
                var adSquadSchedule1 = AtEditSchedule.SquadSchedule()[autoAct1.Lesson.ExSquadIdList[0]];

                var adLesson1 = adSquadSchedule1.ActList.Where(x => x.Time == current);
                if (adLesson1.Count() == 1)
                {
                    var adAct = adLesson1.FirstOrDefault();
                    if (adAct.OddEvenWeek != TimeOddEven.EveryWeek && adAct.OddEvenWeek != autoAct1.OddEvenWeek && adAct.IsDblAct == autoAct1.IsDblAct)
                    {
                        return GetActOperation2(autoAct1, adAct);//交换
                    }
                }
                else if (adLesson1.Count() > 1)
                {
                    return null;
                }
            }

            // The fallback passes isHandEdit true, so the pre-schedule refusal is skipped,
            // ApplyMathRule returns the operation unchanged, and the hand-edit occupant rules
            // apply in the unscheduled branch.
            return GetActOperation(actId, current, true);
        }
    }
}
