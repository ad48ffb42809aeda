/*
 * Drives the highlighting and preview shown while a lesson act is moved or swapped in the schedule
 * edit panel. RefreshFocusedCells re-enables every time cell and gives each lesson host a fresh
 * LessonActState based on the focused act or time, using IsEqualLesson to pin related acts.
 * SwapCellActs reads the source act and time from SwapState and resolves the target act, then asks
 * BuildMovePlan for one state per lesson host. It fills in preview acts through AssignMovedActs
 * when the owner's entity is an EnVCSquad, or UpdateSquadSchedule otherwise, and finally pushes
 * each state to its control. Every method reaches the cell layout, solution and entity through the
 * owning panel.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

internal class ScheduleMoveController
{
    /// <summary>
    /// The panel whose cell layout, solution, entity and log every method here reads; it is set by
    /// the constructor and reached through __Owner.
    /// </summary>
    ScheduleEditPanel _Owner;
    public ScheduleMoveController(ScheduleEditPanel owner)
    {
        _Owner = owner;
    }
    ScheduleEditPanel __Owner { get { return _Owner; } set { _Owner = value; } }

    #region 6.0

    /// <summary>
    /// 重置 cell 的 enable 和非空
    /// </summary>
    /// <param name="focusedCellEventArgs"></param>
    /// <param name="clear"></param>
    internal void RefreshFocusedCells(FocusedCellEventArgs focusedCellEventArgs, bool clear = false)
    {
        // Called with null at the start of each refresh, as SwapCellActs also does, before any
        // cell state changes.
        this.__Owner.WriteLog(null);
        // Every cell is re-enabled first, so a refresh undoes disabling left from an earlier pass.
        // Each lesson host then gets a brand-new LessonActState, so no pinned or display flags
        // carry over from the previous focus.
        foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
        {
            //重置可用格
            cell.Enabled = true;

            foreach (IEditCellHost item in cell.GetCellControls())
            {
                // Only controls implementing ILessonCellHost get a new state below; the clear step
                // is decided separately by concrete type.
                Boolean isEnableEmpty = (item is ILessonCellHost);

                // With clear set, both editable cell kinds stop allowing changes. Nothing in this
                // class sets IsAllowChange back to true, so a later call without clear leaves the
                // flag as it was.
                if (clear)
                {
                    if (item is LessonActCell)
                        (item as LessonActCell).IsAllowChange = false;
                    if (item is LessonCellLabel)
                        (item as LessonCellLabel).IsAllowChange = false;
                }
                if (isEnableEmpty)
                {
                    var enblEmptyMode = new LessonActState();
                    // No focus args gives Zero everywhere. A focused time without an act gives One
                    // only to hosts in that time's cell. A host with no act gives Zero, and the
                    // host showing the focused act itself (same AutoId) gives One. Any other act
                    // is pinned when it shares the focused lesson or IsEqualLesson accepts the
                    // pair, and its display mode is left at the new state's default. Example: with
                    // focused act AutoId 12 of lesson 3, a host with AutoId 40 of lesson 3 is
                    // pinned, while one of lesson 8 is pinned only if IsEqualLesson returns true.
                    if (focusedCellEventArgs == null)
                        enblEmptyMode.SetDisplayMode(CountStage.Zero);
                    else if (focusedCellEventArgs.FocuseToAct == null)
                        enblEmptyMode.SetDisplayMode(item.GetEditCell().Time == focusedCellEventArgs.FocuseToTime ? CountStage.One : CountStage.Zero);
                    else if ((item as ILessonCellHost).GetLessonAct() == null)
                        enblEmptyMode.SetDisplayMode(CountStage.Zero);
                    else
                    {
                        var act = focusedCellEventArgs.FocuseToAct;
                        var m = (item as ILessonCellHost).GetLessonAct();
                        if (m.AutoId == act.AutoId)
                            enblEmptyMode.SetDisplayMode(CountStage.One);
                        else
                            enblEmptyMode.SetIsPinned(m.LessonId == act.LessonId || IsEqualLesson(act, m));
                    }

                    (item as ILessonCellHost).SetLessonGroup(enblEmptyMode);
                }
            }
        }
    }

    /// <summary>
    /// 对比聚焦班级课节与当前课节， 是否具有入班、换班、必修的合法性约束。
    /// </summary>
    /// <param name="enVCLessonAct1"></param>
    /// <param name="enVCLessonAct2"></param>
    /// <returns></returns>
    private bool IsEqualLesson(EnVCLessonAct enVCLessonAct1, EnVCLessonAct enVCLessonAct2)
    {
        // Both lessons come from the current lesson provider. Unless a Delamination shortcut
        // applies, a squad stage (run only when the panel's entity is not an EnVCSquad) must pass,
        // and then a subject stage decides, with shared GroupForBalance or assemblage as
        // alternatives. Lesson2 is looked up only after lesson1 has passed its own check.
        var lesson1 = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(enVCLessonAct1.LessonId);
        // When either lesson is Delamination, only shared assemblage membership decides the result. Squads
        // and subjects are not compared.
        if (lesson1.CombinedKind == LessonCombinedKind.Delamination)
            return IsSameAssemblage(enVCLessonAct1, enVCLessonAct2);

        var lesson2 = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(enVCLessonAct2.LessonId);
        if (lesson2.CombinedKind == LessonCombinedKind.Delamination)
            return IsSameAssemblage(enVCLessonAct1, enVCLessonAct2);



        //1 先获取到时间是否合法： 组合班1在班级上与课次2 存在， 组合班2在班级上与课次2 存在， 特殊业务一组合班+班级



        //1.1 获取两个课节所包含的 所有班级
        if (!(this.__Owner.Entity is EnVCSquad))
        {
            // Lesson1's squads go into two positional slots, with zero meaning an unused slot. An
            // Assemblage lesson instead fills squadId2_All with all of its squads and leaves both
            // slots zero, and the lesson2 checks below branch on whether that set exists.
            Int64 squadId1_1 = 0, squadId1_2 = 0;
            HashSet20<Int64> squadId2_All = null;
            if (lesson1.CombinedKind == LessonCombinedKind.OddEvenWeek)
            {
                squadId1_1 = lesson1.Squad1Id;
                squadId1_2 = lesson1.Squad2Id;
            }
            else if (lesson1.CombinedKind == LessonCombinedKind.SimulOddEvenWeek)
            {
                // For SimulOddEvenWeek the odd-week act fills the first slot and the even-week act
                // fills the second. When the act is every-week, both stay zero.
                if (enVCLessonAct1.OddEvenWeek == TimeOddEven.OddWeek)
                    squadId1_1 = lesson1.Squad1Id;
                else if (enVCLessonAct1.OddEvenWeek == TimeOddEven.EvenWeek)
                    squadId1_2 = lesson1.Squad1Id;
            }
            else if (lesson1.CombinedKind == LessonCombinedKind.Assemblage)
            {
                //特殊业务组合班， 班级为本身
                squadId2_All = lesson1.EachSquadId().ToHashSet();
            }
            else
            {
                squadId1_1 = lesson1.Squad1Id;
                squadId1_2 = lesson1.Squad2Id;
            }

            // Each lesson2 kind is compared against whichever form lesson1 produced. Any mismatch
            // returns false at once, and a pass falls through to the subject stage. For an
            // OddEvenWeek lesson2 the match is positional: slot 1 against Squad1Id and slot 2
            // against Squad2Id. Example: lesson1 OddEvenWeek with squads 5 and 7 against lesson2
            // OddEvenWeek with squads 7 and 5 fails, since 5 is compared with 7 and 7 with 5.
            if (lesson2.CombinedKind == LessonCombinedKind.OddEvenWeek)
            {
                if (squadId2_All != null)
                {
                    if (!squadId2_All.Contains(lesson2.Squad1Id) && !squadId2_All.Contains(lesson2.Squad2Id))
                        return false;
                }
                else
                {
                    if (!((squadId1_1 != 0 && squadId1_1 == lesson2.Squad1Id)
                        || (squadId1_2 != 0 && squadId1_2 == lesson2.Squad2Id)))
                        return false;
                }
            }
            else if (lesson2.CombinedKind == LessonCombinedKind.SimulOddEvenWeek)
            {
                // For a SimulOddEvenWeek lesson2 only its Squad1Id counts, matched against the
                // slot that act1's week parity selects. An every-week act1 leaves rightResult
                // false unless lesson1 is Assemblage.
                Boolean rightResult = false;
                if (squadId2_All != null)
                    rightResult = squadId2_All.Contains(lesson2.Squad1Id);
                else
                {
                    if (enVCLessonAct1.OddEvenWeek == TimeOddEven.OddWeek)
                        rightResult = squadId1_1 != 0 && squadId1_1 == lesson2.Squad1Id;
                    else if (enVCLessonAct1.OddEvenWeek == TimeOddEven.EvenWeek)
                        rightResult = squadId1_2 != 0 && squadId1_2 == lesson2.Squad1Id;
                }

                if (!rightResult)
                    return false;
            }
            else if (lesson2.CombinedKind == LessonCombinedKind.Assemblage)
            {
                // When lesson1 is not Assemblage, lesson2's squad set must contain one of
                // lesson1's two slots.
                HashSet20<Int64> squadId2 = lesson2.EachSquadId().ToHashSet();
                if (squadId2_All == null)
                {
                    if (!squadId2.Contains(squadId1_1) && !squadId2.Contains(squadId1_2))
                        return false;
                }
                else
                {
                    // Both lessons are Assemblage, so they match when any squad is shared.
                    if (!squadId2_All.Overlaps(squadId2))
                        return false;
                }
            }
            else
            {
                // Any other lesson2 kind is matched on Squad1Id alone, either against lesson1's
                // whole squad set or against either slot.
                if (squadId2_All != null)
                {
                    if (!squadId2_All.Contains(lesson2.Squad1Id))
                        return false;
                }
                else
                {
                    if (squadId1_1 != lesson2.Squad1Id && squadId1_2 != lesson2.Squad1Id)
                        return false;
                }
            }
        }

        //1.2 获取两个课节所包含的学科
        Int64 subjectId1_1 = 0, subjectId1_2 = 0;
        // Subject slots follow the same positional scheme as the squads, except that Assemblage
        // and every other kind put Subject1Id in both slots. Example: a SimulOddEvenWeek lesson1
        // with Subject1Id 4 and an even-week act1 gives slots (0, 4).
        if (lesson1.CombinedKind == LessonCombinedKind.OddEvenWeek)
        {
            subjectId1_1 = lesson1.Subject1Id;
            subjectId1_2 = lesson1.Subject2Id;
        }
        else if (lesson1.CombinedKind == LessonCombinedKind.SimulOddEvenWeek)
        {
            if (enVCLessonAct1.OddEvenWeek == TimeOddEven.OddWeek)
                subjectId1_1 = lesson1.Subject1Id;
            else if (enVCLessonAct1.OddEvenWeek == TimeOddEven.EvenWeek)
                subjectId1_2 = lesson1.Subject1Id;
        }
        else
        {
            subjectId1_1 = lesson1.Subject1Id;
            subjectId1_2 = lesson1.Subject1Id;
        }

        // An OddEvenWeek lesson2 compares slot 2 against its Subject2Id. The two branches after it
        // compare both slots against Subject1Id and are otherwise the same. In every branch, a
        // non-empty GroupForBalance equal on both lessons, or a shared assemblage, also makes the
        // acts equal. Example: slots (0, 4) against an OddEvenWeek lesson2 with subjects 4 and 9
        // fail on subject, because slot 1 is zero and 4 is compared with 9.
        if (lesson2.CombinedKind == LessonCombinedKind.OddEvenWeek)
        {
            return ((subjectId1_1 != 0 && subjectId1_1 == lesson2.Subject1Id)
                || (subjectId1_2 != 0 && subjectId1_2 == lesson2.Subject2Id)
                || (!string.IsNullOrEmpty(lesson2.GroupForBalance) && lesson1.GroupForBalance == lesson2.GroupForBalance))
                || IsSameAssemblage(enVCLessonAct1, enVCLessonAct2);
        }
        else if (lesson2.CombinedKind == LessonCombinedKind.SimulOddEvenWeek)
        {
            return ((subjectId1_1 != 0 && subjectId1_1 == lesson2.Subject1Id)
                || (subjectId1_2 != 0 && subjectId1_2 == lesson2.Subject1Id)
                || (!string.IsNullOrEmpty(lesson2.GroupForBalance) && lesson1.GroupForBalance == lesson2.GroupForBalance))
                || IsSameAssemblage(enVCLessonAct1, enVCLessonAct2);
        }
        else
        {
            return ((subjectId1_1 != 0 && subjectId1_1 == lesson2.Subject1Id)
                || (subjectId1_2 != 0 && subjectId1_2 == lesson2.Subject1Id)
                || (!string.IsNullOrEmpty(lesson2.GroupForBalance) && lesson1.GroupForBalance == lesson2.GroupForBalance))
                || IsSameAssemblage(enVCLessonAct1, enVCLessonAct2);
        }
    }

    /// <summary>
    /// 两个课次是否属于同一集合
    /// </summary>
    private static bool IsSameAssemblage(EnVCLessonAct enVCLessonAct1, EnVCLessonAct enVCLessonAct2)
    {
        // True only when both acts carry a Lesson, both AssemblageIds are non-zero and the two are
        // equal. Two lessons without an assemblage (id 0) therefore never count as the same
        // assemblage.
        return enVCLessonAct1.Lesson != null && enVCLessonAct2.Lesson != null
            && enVCLessonAct1.Lesson.AssemblageId != 0 && enVCLessonAct2.Lesson.AssemblageId != 0
            && enVCLessonAct2.Lesson.AssemblageId == enVCLessonAct1.Lesson.AssemblageId;
    }

    /// <summary>
    /// 赋值当前目标值，与是否目标值前后值一致
    /// </summary>
    /// <param name="cell"></param>
    internal void SwapCellActs(ScheduleEditCell cell)
    {
        // Recomputes the move preview for the given cell: it builds a plan from SwapState, fills
        // in preview acts, and applies each state to its control.
        this.__Owner.WriteLog(null);

        // Repeated calls with the cell SwapState already holds return early, so the preview is
        // rebuilt only when the cell changes. This check has to come before SetSwapControl below.
        if (cell == SwapState.GetSwapControl()) return;

        var source = SwapState.GetSwapAnalysis().SourceAct;
        // A null cell, or a cell with no focused control, leaves target null. A null cell also
        // leaves targetTime as the default VcTime, which the rest of this class treats as no time.
        var target = cell != null && cell.GetFocusedControl() != null ? cell.GetFocusedControl().GetLessonAct() : null;

        var sourceTime = SwapState.GetSwapAnalysis().SourceTime;
        var targetTime = cell != null ? cell.Time : new VcTime();

        // A double act covers sourceTime and the period after it, so a one-period shift displaces
        // a different act than the one focused in the target cell. Shifting earlier takes the act
        // at preTime, and shifting later takes the act at nextTime.GetNext(), the first period
        // beyond the pair. Example: a double at periods 3 and 4 moved to 4 makes the act at period
        // 5 the target.
        if (sourceTime != new VcTime() && source.IsDblAct)
        {
            var preTime = sourceTime.GetPrevious();
            var nextTime = sourceTime.GetNext();
            if (preTime.Enabled && this.__Owner.GetSolution().TimeIsEnabled(preTime, true) && targetTime == preTime)
            {
                var actt = this.__Owner.GetCellLayout().GetVcTime(preTime).GetCellControls()[0];
                target = actt is ILessonCellHost ? (actt as ILessonCellHost).GetLessonAct() : null;
            }
            else if (nextTime.Enabled && this.__Owner.GetSolution().TimeIsEnabled(nextTime, true) && targetTime == nextTime)
            {
                var actt = this.__Owner.GetCellLayout().GetVcTime(nextTime.GetNext()).GetCellControls()[0];
                target = actt is ILessonCellHost ? (actt as ILessonCellHost).GetLessonAct() : null;
            }
        }



        // Recorded before the plan is built, so the early return above recognises this cell on the
        // next call.
        SwapState.SetSwapControl(cell);


        // Both fill steps only call SetLessonAct on states already in the plan. The squad-view
        // step places the moved and displaced acts, while the other step copies acts from the
        // schedule of the moved lesson's first squad.
        var dictionary = this.BuildMovePlan(source, target, sourceTime, targetTime);
        if (this.__Owner.Entity is EnVCSquad)
            this.AssignMovedActs(source, sourceTime, targetTime, dictionary);
        else
            this.UpdateSquadSchedule(source, dictionary);

        // Plan keys are only ILessonCellHost controls, so the cast cannot give null for a control
        // found in the plan. Controls without an entry keep their current state.
        foreach (ScheduleEditCell cll in this.__Owner.GetCellLayout().GetAllTimeControls())
        {
            foreach (IEditCellHost act in cll.GetCellControls())
            {
                if (dictionary.ContainsKey(act))
                    (act as ILessonCellHost).SetLessonGroup(dictionary[act]);
            }
        }
    }
    /// <summary>
    /// 按课节所属班级课表， 更新标志位内的课次
    /// </summary>
    /// <param name="movedAct"></param>
    /// <param name="dictionary"></param>
    internal void UpdateSquadSchedule(EnVCLessonAct movedAct, Dictionary<IEditCellHost, LessonActState> dictionary)
    {
        // Fills the preview from the stored schedule of the moved lesson's first squad. A lesson
        // with Squad1Id 0 gets no schedule, and the plan is left untouched.
        var lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(movedAct.LessonId);
        var schedule = lesson.Squad1Id == 0 ? null : VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(new EnVCSquad { AutoId = lesson.Squad1Id }, true);
        if (schedule != null)
        {
            foreach (ScheduleEditCell item in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                // Only cells focused on a LessonCellLabel whose first control has a plan entry are
                // filled.
                if (item.GetFocusedControl() is LessonCellLabel && dictionary.ContainsKey(item.GetCellControls()[0]))
                {
                    // The schedule's act is used only when the atom at this time exists and its
                    // first entry is a SchAtomDt_LsnAct; other entries keep whatever act they
                    // already had.
                    var atom = schedule.CellMatrix[item.Time];
                    if (atom != null && atom.AtomList != null && atom.AtomList.Count > 0
                        && atom.AtomList[0] is SchAtomDt_LsnAct)
                        dictionary[item.GetCellControls()[0]].SetLessonAct((atom.AtomList[0] as SchAtomDt_LsnAct).LsnAct);
                }
            }
        }
    }
    /// <summary>
    /// 班级， 更新移动后标志位内的课次
    /// </summary>
    /// <param name="movedAct"></param>
    /// <param name="sourceTime"></param>
    /// <param name="targetTime"></param>
    /// <param name="dictionary"></param>
    internal void AssignMovedActs(EnVCLessonAct movedAct, VcTime sourceTime, VcTime targetTime, Dictionary<IEditCellHost, LessonActState> dictionary)
    {
        // Only a real target time produces preview acts. With the default VcTime, the plan keeps
        // its highlight states and no act is assigned. Every dictionary lookup below requires
        // BuildMovePlan to have created an entry for that control.
        if (targetTime != new VcTime())
        {
            //非空时间
            if (movedAct.IsDblAct)
            {
                // With no source time, both periods from targetTime onward preview the double act.
                if (sourceTime == new VcTime())
                {
                    //双 课 ,点击新时间
                    var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime).GetCellControls()[0];
                    // Example: with no source and target period 2, the moved act is shown in
                    // periods 2 and 3.
                    var cell2 = this.__Owner.GetCellLayout().GetVcTime(targetTime.GetNext()).GetCellControls()[0];
                    dictionary[cell].SetLessonAct(movedAct);
                    dictionary[cell2].SetLessonAct(movedAct);
                }
                else
                {
                    //双 课 ,点击旧时间，新时间
                    var sourceCell = this.__Owner.GetCellLayout().GetVcTime(sourceTime).GetCellControls()[0];
                    // The source pair is addressed by the first controls at sourceTime and at the
                    // period after it.
                    var sourceCell2 = this.__Owner.GetCellLayout().GetVcTime(sourceTime.GetNext()).GetCellControls()[0];

                    VcTime preTime = sourceTime.GetPrevious();
                    VcTime nextTime = sourceTime.GetNext();
                    // Shifting one period earlier: the pair now covers targetTime and sourceTime.
                    // The act displaced from targetTime fills the freed second period, or an empty
                    // EnVCLessonAct when there was none. Example: a double at 3 and 4 moved to 2
                    // is shown at 2 and 3, with period 2's old act at 4.
                    if (preTime.Enabled && this.__Owner.GetSolution().TimeIsEnabled(preTime, true) && targetTime == preTime)
                    {
                        var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime).GetFocusedControl();
                        var displacedAct = cell == null ? null : cell.GetLessonAct();

                        if (cell != null) dictionary[cell as IEditCellHost].SetLessonAct(movedAct);
                        dictionary[sourceCell].SetLessonAct(movedAct);
                        dictionary[sourceCell2].SetLessonAct(displacedAct == null ? new EnVCLessonAct() : displacedAct);
                    }
                    else if (nextTime.Enabled && this.__Owner.GetSolution().TimeIsEnabled(nextTime, true) && targetTime == nextTime)
                    {
                        // Shifting one period later: the displaced act is the one after nextTime,
                        // matching what SwapCellActs chose as target, and it moves back into
                        // sourceTime. Example: a double at 3 and 4 moved to 4 shows period 5's act
                        // at 3 and the double at 4 and 5.
                        var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime.GetNext()).GetFocusedControl();
                        var displacedAct = cell == null ? null : cell.GetLessonAct();

                        dictionary[sourceCell].SetLessonAct(displacedAct == null ? new EnVCLessonAct() : displacedAct);
                        if (cell != null) dictionary[cell as IEditCellHost].SetLessonAct(movedAct);
                        dictionary[sourceCell2].SetLessonAct(movedAct);
                    }
                    else if (this.__Owner.GetSolution().TimeIsEnabled(sourceTime, true) && this.__Owner.GetSolution().TimeIsEnabled(targetTime, true))
                    {
                        //双课，目标是单课+双课
                        var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime).GetFocusedControl();
                        // This branch runs only when both sourceTime and targetTime are enabled in
                        // the solution; otherwise no preview act is set for either pair.
                        var cell2 = this.__Owner.GetCellLayout().GetVcTime(targetTime.GetNext()).GetFocusedControl();

                        //当前
                        var displacedAct = cell == null ? null : cell.GetLessonAct();

                        //near
                        var displacedAct2 = cell2 == null ? null : cell2.GetLessonAct();

                        // A general double swap exchanges the pairs: the acts at targetTime and the
                        // period after it go to the source's two periods. The ContainsKey checks
                        // skip cells without a plan entry.
                        if (dictionary.ContainsKey(sourceCell))
                            dictionary[sourceCell].SetLessonAct(displacedAct == null ? new EnVCLessonAct() : displacedAct);
                        if (dictionary.ContainsKey(sourceCell2))
                            dictionary[sourceCell2].SetLessonAct(displacedAct2 == null ? new EnVCLessonAct() : displacedAct2);



                        // Target periods get the moved act only when they have a focused control;
                        // a null focused control leaves that period's preview act unassigned.
                        if (cell != null) dictionary[cell as IEditCellHost].SetLessonAct(movedAct);
                        if (cell2 != null) dictionary[cell2 as IEditCellHost].SetLessonAct(movedAct);
                    }
                }
            }
            else
            {
                if (sourceTime == new VcTime())
                {
                    //单 课 ,点击新时间
                    var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime);
                    // A single act with no source simply appears at the target.
                    dictionary[cell.GetCellControls()[0]].SetLessonAct(movedAct);
                }
                else
                {
                    //单 课 ,点击旧时间，新时间
                    var sourceCell = this.__Owner.GetCellLayout().GetVcTime(sourceTime);
                    var cell = this.__Owner.GetCellLayout().GetVcTime(targetTime);

                    // A single swap exchanges the two acts. The source shows the target's act, or
                    // an empty EnVCLessonAct when the target's first control is not a lesson host
                    // or holds no act. Example: moving the act at period 3 to period 6 shows
                    // period 6's act at 3 and the moved act at 6.
                    var aa = cell.GetCellControls()[0];

                    var displacedAct = (aa is ILessonCellHost) && (aa as ILessonCellHost).GetLessonAct() != null ? (aa as ILessonCellHost).GetLessonAct() : new EnVCLessonAct();

                    dictionary[sourceCell.GetCellControls()[0]].SetLessonAct(displacedAct);
                    dictionary[cell.GetCellControls()[0]].SetLessonAct(movedAct);
                }
            }
        }
    }
    /// <summary>
    /// 构造 聚焦课次类容器类
    /// </summary>
    /// <param name="movedAct"></param>
    /// <param name="target"></param>
    /// <param name="sourceTime"></param>
    /// <param name="targetVcTime"></param>
    internal Dictionary<IEditCellHost, LessonActState> BuildMovePlan(EnVCLessonAct movedAct, EnVCLessonAct target, VcTime sourceTime, VcTime targetVcTime)
    {
        // Builds one LessonActState per lesson host, keyed by control, then adjusts the display
        // mode and the locked and expanded flags around the source, target and neighbouring
        // periods. Exactly one case region below runs and returns. They are tested in order: no
        // source, no target, same time, double moved earlier, double moved later, other double,
        // other single.
        Dictionary<IEditCellHost, LessonActState> dictionary = new Dictionary<IEditCellHost, LessonActState>();
        var matrix = SwapState.GetSwapAnalysis().TargetMatrix;

        // isTargetEmpty is true when there is no target time or TargetMatrix marks the target
        // time. In the later cases it decides whether the target periods get Five plus a lock, or
        // the source gets the expanded flag instead. Example: a real target whose matrix value is
        // false gives false, so the source cell is locked.
        Boolean isTargetEmpty = targetVcTime == new VcTime() || matrix[targetVcTime];

        foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
        {
            foreach (IEditCellHost act in cell.EnumerateCellControls())
            {
                if (act is ILessonCellHost)
                {
                    var state = new LessonActState();
                    // Base state for every lesson host: display Three where TargetMatrix is true
                    // at the cell's time and Two elsewhere, plus the rule value SwapValueMatrix
                    // holds for that time. The case regions only override these.
                    state.SetDisplayMode(matrix[cell.Time] ? CountStage.Three : CountStage.Two);
                    state.SetRule(SwapState.GetSwapAnalysis().SwapValueMatrix[cell.Time]);
                    dictionary.Add(act, state);
                }
            }
        }


        //以时间确定前后
        var preTime = sourceTime.GetPrevious();
        // Neighbour times are reset to the default VcTime when the solution reports them disabled.
        // A disabled period can then never equal a real target, and an empty target is handled by
        // an earlier region before any such comparison. nextNextTime is the period after the
        // target, not after the source.
        if (!this.__Owner.GetSolution().TimeIsEnabled(preTime, false))
            preTime = new VcTime();

        var nextTime = sourceTime.GetNext();
        if (!this.__Owner.GetSolution().TimeIsEnabled(nextTime, false))
            nextTime = new VcTime();

        var nextNextTime = targetVcTime.GetNext();
        if (!this.__Owner.GetSolution().TimeIsEnabled(nextNextTime, false))
            nextNextTime = new VcTime();


        // With no source time, only the target is marked. Target periods that TargetMatrix accepts
        // get Five and a lock, both periods for a double. Every other act of the moved lesson, or
        // one IsEqualLesson relates to it, is locked.
        if (sourceTime == new VcTime())
        #region 不存在点击时间
        {
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];

                        // isTarQ marks the periods the move itself covers, which are skipped by
                        // the relation checks at the end of each cell's step. Here those are the
                        // target and, for a double, the period after it.
                        Boolean isTarQ = cell.Time == targetVcTime || movedAct.IsDblAct && cell.Time == nextNextTime;

                        if (movedAct.IsDblAct)
                        {
                            if (cell.Time == targetVcTime)
                            {
                                if (matrix[cell.Time])
                                {
                                    emptyBacth.SetDisplayMode(CountStage.Five);
                                    emptyBacth.SetIsLocked(true);
                                }
                            }
                            else if (cell.Time == targetVcTime.GetNext() && matrix[cell.Time.GetPrevious()])
                            {
                                // The second period of a double takes its lock from the matrix
                                // value of the period before it, not its own.
                                emptyBacth.SetDisplayMode(CountStage.Five);
                                emptyBacth.SetIsLocked(true);
                            }
                        }
                        else if (cell.Time == targetVcTime && matrix[cell.Time])
                        {
                            emptyBacth.SetDisplayMode(CountStage.Five);
                            emptyBacth.SetIsLocked(true);
                        }

                        if (!isTarQ && xact.GetLessonAct() != null)
                        {
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);

                            // Relatives of the target act are expanded only when the target time
                            // is marked in TargetMatrix. A cell related to both acts ends up both
                            // locked and expanded.
                            if (target != null && matrix[targetVcTime] && (xact.GetLessonAct().LessonId == target.LessonId || IsEqualLesson(target, xact.GetLessonAct())))
                                emptyBacth.SetIsExpanded(true);
                        }
                    }
                }
            }
            return dictionary;
        }
        #endregion

        // No target time but a known source: the source period, and its partner for a double,
        // shows Four and is locked. Acts related to the moved one are locked, and nothing is
        // expanded.
        if (targetVcTime == new VcTime())
        #region 不存在目标时间
        {
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];
                        Boolean isTarQ = cell.Time == sourceTime || movedAct.IsDblAct && cell.Time == nextTime;

                        if (movedAct.IsDblAct)
                        {
                            if (cell.Time == sourceTime || cell.Time == nextTime)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Four);
                                emptyBacth.SetIsLocked(true);
                            }
                        }
                        else if (cell.Time == sourceTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            emptyBacth.SetIsLocked(true);
                        }

                        if (!isTarQ && xact.GetLessonAct() != null)
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);
                    }
                }
            }
            return dictionary;
        }
        #endregion

        // A move onto its own source time is marked exactly like the no-target case above, so the
        // preview shows nothing moving.
        if (sourceTime == targetVcTime)
        #region 点击时间等于目标时间
        {
            //位置不变
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];

                        Boolean isTarQ = cell.Time == sourceTime || movedAct.IsDblAct && cell.Time == nextTime;

                        if (movedAct.IsDblAct)
                        {
                            if (cell.Time == sourceTime || cell.Time == nextTime)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Four);
                                emptyBacth.SetIsLocked(true);
                            }
                        }
                        else if (cell.Time == sourceTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            emptyBacth.SetIsLocked(true);
                        }

                        if (!isTarQ && xact.GetLessonAct() != null && (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct)))
                            emptyBacth.SetIsLocked(true);
                    }
                }
            }
            return dictionary;
        }
        #endregion
        // A double moved one period earlier covers preTime and sourceTime, and frees nextTime.
        // Because preTime is reset when disabled, this branch needs an enabled previous period.
        if (movedAct.IsDblAct && targetVcTime == preTime)
        #region  双 课   前   当前
        {
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];

                        Boolean isTarQ = cell.Time == sourceTime || cell.Time == targetVcTime
                            || cell.Time == nextTime;

                        // preTime is the newly covered period. It shows Five and is locked when
                        // isTargetEmpty; otherwise it is locked only when the target act belongs
                        // to the moved lesson. sourceTime stays covered, so it is Four and locked
                        // in this branch.
                        if (cell.Time == preTime)
                        {
                            if (isTargetEmpty)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Five);
                                emptyBacth.SetIsLocked(true);
                            }
                            else if (target != null && target.LessonId == movedAct.LessonId)
                                emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == sourceTime)
                        {

                            emptyBacth.SetDisplayMode(CountStage.Four);
                            emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == nextTime)
                        {
                            // nextTime is the period the double leaves, where AssignMovedActs puts
                            // the displaced target act. It shows Four. With isTargetEmpty and a
                            // target act, it is locked when the target belongs to the moved lesson
                            // and expanded otherwise. Without isTargetEmpty it is locked.
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            if (isTargetEmpty)
                            {
                                if (target != null)
                                {
                                    if (target.LessonId == movedAct.LessonId)
                                        emptyBacth.SetIsLocked(true);
                                    else
                                        emptyBacth.SetIsExpanded(true);
                                }
                            }
                            else emptyBacth.SetIsLocked(true);

                        }


                        // Outside the covered periods, relatives of the moved act are locked.
                        // Relatives of the target act are expanded only when isTargetEmpty holds
                        // and a target exists. Because of the else, a cell locked here is not also
                        // expanded.
                        if (!isTarQ && xact.GetLessonAct() != null)
                        {
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);
                            else if (isTargetEmpty && target != null)
                            {
                                if (xact.GetLessonAct().LessonId == target.LessonId || IsEqualLesson(xact.GetLessonAct(), target))
                                    emptyBacth.SetIsExpanded(true);
                            }
                        }
                    }
                }
            }
            return dictionary;
        }
        #endregion
        // A double moved one period later covers nextTime and nextNextTime, the period after the
        // target. It frees sourceTime, where AssignMovedActs shows the act from beyond the pair.
        if (movedAct.IsDblAct && targetVcTime == nextTime)
        #region  双 课   当前   后
        {
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];
                        Boolean isTarQ = cell.Time == sourceTime || cell.Time == targetVcTime || cell.Time == nextNextTime;

                        // sourceTime gets the same Four and lock-or-expand treatment that nextTime
                        // gets when the double moves earlier.
                        if (cell.Time == sourceTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            if (isTargetEmpty)
                            {
                                if (target != null)
                                {
                                    if (target.LessonId == movedAct.LessonId)
                                        emptyBacth.SetIsLocked(true);
                                    else
                                        emptyBacth.SetIsExpanded(true);
                                }

                            }
                            else emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == targetVcTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == nextNextTime)
                        {
                            // nextNextTime is the newly covered period. When called from
                            // SwapCellActs, target is the act read from this same period. Without
                            // isTargetEmpty the cell is locked only if it already holds an act of
                            // the moved lesson.
                            if (isTargetEmpty)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Five);
                                emptyBacth.SetIsLocked(true);
                            }
                            else if (xact.GetLessonAct() != null && xact.GetLessonAct().LessonId == movedAct.LessonId)
                                emptyBacth.SetIsLocked(true);
                        }


                        if (!isTarQ && xact.GetLessonAct() != null)
                        {
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);
                            else if (isTargetEmpty && target != null && (xact.GetLessonAct().LessonId == target.LessonId || IsEqualLesson(xact.GetLessonAct(), target)))
                                emptyBacth.SetIsExpanded(true);
                        }


                    }
                }
            }
            return dictionary;
        }
        #endregion
        // Any other double move: the source pair is sourceTime and nextTime, and the target pair
        // is targetVcTime and nextNextTime.
        if (movedAct.IsDblAct)
        #region  双 课   前   后
        {
            // preltlon is the act focused in the target's second period. It plays the part of
            // target for the source's second period, and serves as the fallback for expanding
            // relatives when target is null.
            var preCell = this.__Owner.GetCellLayout().GetVcTime(nextNextTime);
            var preAct = preCell.GetFocusedControl();
            var preltlon = preAct != null ? preAct.GetLessonAct() : null;
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];
                        Boolean isTarQ = cell.Time == sourceTime
                            || cell.Time == targetVcTime
                            || movedAct.IsDblAct && cell.Time == nextTime
                            || movedAct.IsDblAct && cell.Time == nextNextTime;

                        if (cell.Time == sourceTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            if (isTargetEmpty)
                            {
                                if (target != null)
                                {
                                    if (target.LessonId == movedAct.LessonId)
                                        emptyBacth.SetIsLocked(true);
                                    else
                                        emptyBacth.SetIsExpanded(true);
                                }
                            }
                            else emptyBacth.SetIsLocked(true);
                        }

                        else if (cell.Time == nextTime)
                        {
                            // nextTime receives the act from the target's second period in
                            // AssignMovedActs. With isTargetEmpty it is locked when that act is of
                            // the moved lesson, and expanded when there is no target act or the
                            // act shares the target's lesson. Nothing is set when preltlon is
                            // null.
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            if (isTargetEmpty)
                            {
                                if (preltlon != null)
                                {
                                    if (preltlon.LessonId == movedAct.LessonId)
                                        emptyBacth.SetIsLocked(true);
                                    else if (target == null) emptyBacth.SetIsExpanded(true);
                                    else if (preltlon.LessonId == target.LessonId)
                                        emptyBacth.SetIsExpanded(true);
                                }
                            }
                            else emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == targetVcTime || cell.Time == nextNextTime)
                        {
                            // Both target periods show Five and are locked when isTargetEmpty
                            // holds. Otherwise each is locked only if it already holds an act of
                            // the moved lesson.
                            if (isTargetEmpty)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Five);
                                emptyBacth.SetIsLocked(true);
                            }
                            else
                            if (xact.GetLessonAct() != null && xact.GetLessonAct().LessonId == movedAct.LessonId)
                                emptyBacth.SetIsLocked(true);
                        }

                        // Relatives of the moved act are locked. Otherwise, under isTargetEmpty,
                        // relatives are expanded through target when it exists, or else through
                        // preltlon.
                        if (!isTarQ && xact.GetLessonAct() != null)
                        {
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);
                            else if (isTargetEmpty)
                            {
                                if (target != null)
                                {
                                    if (xact.GetLessonAct().LessonId == target.LessonId || IsEqualLesson(xact.GetLessonAct(), target))
                                        emptyBacth.SetIsExpanded(true);
                                }
                                else if (preltlon != null)
                                {
                                    if (xact.GetLessonAct().LessonId == preltlon.LessonId || IsEqualLesson(xact.GetLessonAct(), preltlon))
                                        emptyBacth.SetIsExpanded(true);
                                }
                            }
                        }
                    }
                }
            }
            return dictionary;
        }
        #endregion
        else
        #region 单课   前   后
        {
            // A single move between two distinct real times. The source shows Four; with
            // isTargetEmpty it is expanded whenever a target act exists, without the same-lesson
            // lock the double cases apply, and otherwise it is locked.
            foreach (ScheduleEditCell cell in this.__Owner.GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost act in cell.EnumerateCellControls())
                {
                    if (act is ILessonCellHost)
                    {
                        var xact = (act as ILessonCellHost);
                        var emptyBacth = dictionary[act];
                        // Only the source and target periods are excluded from the relation
                        // checks, since a single act covers no partner period.
                        Boolean isTarQ = cell.Time == sourceTime || cell.Time == targetVcTime;

                        if (cell.Time == sourceTime)
                        {
                            emptyBacth.SetDisplayMode(CountStage.Four);
                            if (isTargetEmpty)
                            {
                                if (target != null)
                                    emptyBacth.SetIsExpanded(true);
                            }
                            else emptyBacth.SetIsLocked(true);
                        }
                        else if (cell.Time == targetVcTime)
                        {
                            // The target shows Five and is locked with isTargetEmpty; otherwise it
                            // is locked only if it already holds an act of the moved lesson.
                            if (isTargetEmpty)
                            {
                                emptyBacth.SetDisplayMode(CountStage.Five);
                                emptyBacth.SetIsLocked(true);
                            }
                            else
                            if (xact.GetLessonAct() != null && xact.GetLessonAct().LessonId == movedAct.LessonId)
                                emptyBacth.SetIsLocked(true);
                        }

                        if (!isTarQ && xact.GetLessonAct() != null)
                        {
                            if (xact.GetLessonAct().LessonId == movedAct.LessonId || IsEqualLesson(xact.GetLessonAct(), movedAct))
                                emptyBacth.SetIsLocked(true);
                            else if (isTargetEmpty && target != null && (xact.GetLessonAct().LessonId == target.LessonId || IsEqualLesson(xact.GetLessonAct(), target)))
                                emptyBacth.SetIsExpanded(true);
                        }
                    }
                }
            }
            return dictionary;
        }
        #endregion
    }
    #endregion
}
