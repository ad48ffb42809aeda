/*
 * Drives drag-and-drop of lesson acts inside a schedule edit panel. MouseDown builds a swap
 * analysis for the pressed act and marks each lesson cell as allowed or not. MouseMove starts the
 * WinForms drag once the pointer has moved far enough. DragEnter sets the drop effect and shows a
 * rule tooltip, and DragDrop asks the schedule manager to perform the swap. Drag state is shared
 * through SwapState (an active flag and the current analysis, whose SourceEntity ties a drag to
 * the panel it began in) and through static fields common to every handler, so calls are expected
 * in the order MouseDown, MouseMove, then the drag events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

internal class ScheduleDragHandler
{
    /// <summary>
    /// Static and shared by every handler; compared with this handler's panel so that only the
    /// handler of this panel publishes CurrentAct.
    /// </summary>
    public static ScheduleEditPanel scheduleEditPanel_main;
    /// <summary>
    /// Static cell list walked when marking cells; only MouseDown refills it, and only when the
    /// panel is in adjust mode, so other handlers reuse whatever list was stored last.
    /// </summary>
    public static IEnumerable<ScheduleEditCell> List;
    /// <summary>
    /// Act pressed last on the main panel, set in MouseDown when this handler's panel is
    /// scheduleEditPanel_main.
    /// </summary>
    public static EnVCLessonAct CurrentAct;
    private Form parentForm;
    private ToolTip toolTip;
    /// <summary>
    /// Location of the last left-button press; default(Point) means no press is pending, and
    /// MouseMove will not start a drag in that state.
    /// </summary>
    internal Point MouseDownPoint;
    /// <summary>
    /// Reference point for the 5-pixel drag threshold in MouseMove, moved forward each time the
    /// threshold is passed.
    /// </summary>
    private Point lastMovePoint;
    private ScheduleEditPanel schedulePanel;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScheduleDragHandler(ScheduleEditPanel panel)
    {
        SetPanel(panel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ScheduleEditPanel GetPanel()
    {
        return schedulePanel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetPanel(ScheduleEditPanel panel)
    {
        schedulePanel = panel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Form GetParentForm()
    {
        if (parentForm != null)
            return parentForm;
        // Resolved once and cached, so later calls skip the panel lookup.
        parentForm = GetPanel().GetControlParentForm();
        return parentForm;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private ToolTip GetTooltip()
    {
        // Reads, by reflection, the first public field of type ToolTip on the parent form and
        // caches its value; when no such field exists the result is null and the lookup runs again
        // on the next call.
        if (toolTip == null)
            toolTip = GetParentForm().GetType().GetFields()
                .FirstOrDefault(
                    fieldInfo => fieldInfo.FieldType == typeof(ToolTip))?.GetValue(GetParentForm()) as ToolTip;
        return toolTip;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void MouseDown(object sender, MouseEventArgs e)
    {
        // The static cell list is refreshed only in adjust mode; otherwise the list stored earlier
        // is reused.
        if (schedulePanel.IsAdjust)
            List = schedulePanel.GetCellLayout().GetAllTimeControls();


        GetPanel().WriteLog(null);
        // Only a left press with a loaded solution records the press point that MouseMove later
        // measures against.
        if (VC4WinFmApp.SolutionEngine != null &&
            e.Button == MouseButtons.Left)
        {
            MouseDownPoint = e.Location;
            lastMovePoint = e.Location;
        }

        // The reference-act event is raised for any button, so the panel tracks the act under the
        // pointer even on right clicks.
        if (VC4WinFmApp.SolutionEngine != null && List != null)
        {
            var scheduleEditCell =
                sender is IEditCellHost ? (sender as IEditCellHost).GetEditCell() : null;
            VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                               {
                                                                   CurrentEntity = GetPanel().Entity,
                                                                   CurrentAct
                                                                       = scheduleEditCell?.GetFocusedControl()?.
                                                                           GetLessonAct()
                                                               });
            if (e.Button == MouseButtons.Left)
            {
                lastMovePoint = e.Location;
                // Proceeds for any sender other than the task grid; for the grid only when the
                // press is below the column headers and the grid has rows.
                if (sender != GetPanel().TaskGrid ||
                    MouseDownPoint.Y >= GetPanel().TaskGrid.ColumnHeadersHeight &&
                    GetPanel().taskGridViewBind.Count != 0)
                {
                    EnVCLessonAct enVCLessonAct = null;
                    if (sender == GetPanel().TaskGrid)
                    {
                        // The grid row under the press point becomes the binding position, so the
                        // bound act is the one on the pressed row.
                        var hitTestInfo = GetPanel().TaskGrid.HitTest(MouseDownPoint.X, MouseDownPoint.Y);
                        GetPanel().taskGridViewBind.Position = hitTestInfo.RowIndex;
                        enVCLessonAct = GetPanel().taskGridViewBind.Current.Value;
                    }
                    else if (sender is ILessonCellHost)
                    {
                        var lessonHost = sender as ILessonCellHost;
                        // An empty, pre-scheduled, member-locked or non-first cell cannot be
                        // dragged: every lesson cell in the list is marked disallowed and no swap
                        // analysis is built.
                        if (lessonHost.GetLessonAct() == null || lessonHost.GetLessonAct().IsPreSchedule ||
                            lessonHost.GetLessonAtom().IsLockedByMember ||
                            !lessonHost.GetLessonAtom().IsFirstCell)
                        {
                            foreach (ScheduleEditCell scheduleEditCell2 in List)
                            {
                                foreach (var instance in scheduleEditCell2.GetCellControls())
                                {
                                    var otherHost = instance as ILessonCellHost;
                                    if (otherHost != null)
                                    {
                                        var actCell = otherHost as LessonActCell;
                                        if (actCell != null)
                                            actCell.IsAllowChange = false;
                                        var cellLabel = otherHost as LessonCellLabel;
                                        if (cellLabel != null)
                                            cellLabel.IsAllowChange = false;
                                    }
                                }
                            }

                            return;
                        }

                        // The pressed cell itself is never marked as a valid target.
                        if (lessonHost is LessonActCell)
                            (lessonHost as LessonActCell).IsAllowChange = false;
                        if (lessonHost is LessonCellLabel)
                            (lessonHost as LessonCellLabel).IsAllowChange = false;
                        enVCLessonAct = lessonHost.GetLessonAct();
                        // In adjust mode an act whose temporary act cannot change is dropped
                        // before any analysis is made, leaving target cells as they were.
                        if (VC4WinFmApp.SolutionEngine.IsAdjust &&
                            !SolutionDataReaderImpl.CanTempChange(enVCLessonAct?.TempAct)) return;
                    }


                    // The analysis for this entity and act supplies TargetMatrix (which times may
                    // receive the act) and SwapValueMatrix (the rule for each time).
                    SwapState.SetSwapAnalysis(
                        VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetActSwapAnalysis(GetPanel().Entity,
                            enVCLessonAct));
                    if (scheduleEditPanel_main == schedulePanel)
                        CurrentAct = enVCLessonAct;
                    // Stamped so that DragEnter and DragDrop can reject drags that began in
                    // another panel.
                    SwapState.GetSwapAnalysis().SourceEntity = GetPanel().Entity;
                    foreach (ScheduleEditCell scheduleEditCell3 in List)
                    {
                        foreach (var instance2 in scheduleEditCell3.GetCellControls())
                        {
                            var targetHost =
                                instance2 is ILessonCellHost ? instance2 as ILessonCellHost : null;
                            // Non-lesson controls count as allowed; lesson cells take the
                            // TargetMatrix value at their time.
                            var flag4 = targetHost == null ||
                                        SwapState.GetSwapAnalysis().TargetMatrix[targetHost.GetEditCell().Time];
                            // Marking happens only when the floating-info option is on and the
                            // cell lies at a time other than the source time; other cells keep
                            // their previous IsAllowChange.
                            if (targetHost != null &&
                                VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsShowScheduleFloatInfo &&
                                SwapState.GetSwapAnalysis().SourceTime != targetHost.GetEditCell().Time)
                            {
                                var actCell = targetHost as LessonActCell;
                                if (actCell != null)
                                {
                                    actCell.IsAllowChange = false;
                                    if (flag4)
                                    {
                                        var absRule = SwapState.GetSwapAnalysis()
                                            .SwapValueMatrix[targetHost.GetEditCell().Time];
                                        // Best always allows. Ill and Estop leave the cell
                                        // disallowed. Any other rule allows, unless
                                        // it is Common and the first act atom on either side
                                        // has a negative RuleValue or is in clash.
                                        if (absRule == AbsRule.Best)
                                            actCell.IsAllowChange = true;
                                        else if (absRule != AbsRule.Ill &&
                                                 absRule != AbsRule.Estop)
                                        {
                                            actCell.IsAllowChange = true;
                                            // Finds the sibling cell at the target's time among
                                            // the controls of the pressed cell's parent, and
                                            // compares the first atom of that cell with the first
                                            // atom of the pressed cell.
                                            if (scheduleEditCell != null && scheduleEditCell.Parent != null)
                                                foreach (var obj in scheduleEditCell.Parent.Controls)
                                                    if (obj is ScheduleEditCell)
                                                    {
                                                        var scheduleEditCell4 = (ScheduleEditCell)obj;
                                                        if (targetHost.GetEditCell().Time == scheduleEditCell4.Time &&
                                                            scheduleEditCell4.GetCellData().AtomList
                                                                .Count() > 0)
                                                        {
                                                            var sourceAtom =
                                                                scheduleEditCell.GetCellData()?.AtomList?.First() as SchAtomDt_LsnAct;
                                                            var targetAtom =
                                                                scheduleEditCell4.GetCellData()?.AtomList?.First() as SchAtomDt_LsnAct;
                                                            // Example: with absRule Common and a target atom
                                                            // whose IsClash is true, the cell set allowed above
                                                            // is turned back to disallowed; the same target
                                                            // under Best stays allowed.
                                                            if (sourceAtom != null && targetAtom != null &&
                                                                (targetAtom.RuleValue < AbsRule.Common ||
                                                                 sourceAtom.RuleValue < AbsRule.Common ||
                                                                 targetAtom.IsClash || sourceAtom.IsClash) &&
                                                                absRule == AbsRule.Common)
                                                                actCell.IsAllowChange = false;
                                                        }
                                                    }
                                        }
                                    }
                                }

                                // Same marking as for LessonActCell above, applied to label cells
                                // with their own rule lookup.
                                var cellLabel = targetHost as LessonCellLabel;
                                if (cellLabel != null)
                                {
                                    cellLabel.IsAllowChange = false;
                                    if (flag4)
                                    {
                                        var absRule2 = SwapState.GetSwapAnalysis()
                                            .SwapValueMatrix[targetHost.GetEditCell().Time];
                                        if (absRule2 == AbsRule.Best)
                                            cellLabel.IsAllowChange = true;
                                        else if (absRule2 != AbsRule.Ill &&
                                                 absRule2 != AbsRule.Estop)
                                        {
                                            cellLabel.IsAllowChange = true;
                                            if (scheduleEditCell != null && scheduleEditCell.Parent != null)
                                                foreach (var obj2 in scheduleEditCell.Parent.Controls)
                                                    if (obj2 is ScheduleEditCell)
                                                    {
                                                        var scheduleEditCell5 = (ScheduleEditCell)obj2;
                                                        if (targetHost.GetEditCell().Time == scheduleEditCell5.Time &&
                                                            scheduleEditCell5.GetCellData()
                                                                .AtomList.Count() > 0)
                                                        {
                                                            var sourceAtom =
                                                                scheduleEditCell.GetCellData()?.AtomList?.First() as SchAtomDt_LsnAct;
                                                            var targetAtom =
                                                                scheduleEditCell5.GetCellData()?.AtomList?.First() as SchAtomDt_LsnAct;
                                                            if (sourceAtom != null && targetAtom != null &&
                                                                (targetAtom.RuleValue < AbsRule.Common ||
                                                                 sourceAtom.RuleValue < AbsRule.Common ||
                                                                 targetAtom.IsClash || sourceAtom.IsClash) &&
                                                                absRule2 == AbsRule.Common)
                                                                cellLabel.IsAllowChange = false;
                                                        }
                                                    }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void MouseMove(object sender, MouseEventArgs e)
    {
        // Without a loaded solution no drag can start.
        if (VC4WinFmApp.SolutionEngine == null) return;
        var scheduleEditCell = sender is IEditCellHost ? (sender as IEditCellHost).GetEditCell() : null;
        VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                           {
                                                               CurrentEntity = GetPanel().Entity,
                                                               CurrentAct = scheduleEditCell?.GetFocusedControl()?.GetLessonAct()
                                                           });
        // Returns unless the left button is held, a press is recorded and the pointer has moved at
        // least 5 pixels on one axis; from (100,100) a move to (103,104) returns, while (106,100)
        // continues.
        if (e.Button != MouseButtons.Left ||
            !(MouseDownPoint != default(Point)) || Math.Abs(e.X - lastMovePoint.X) < 5 &&
            Math.Abs(e.Y - lastMovePoint.Y) < 5)
            return;
        // Advancing the reference point means the next check measures from here, not from the
        // press point.
        lastMovePoint = e.Location;
        // Same header and empty-grid filter as MouseDown, applied to the task grid only.
        if (sender == GetPanel().TaskGrid &&
            (MouseDownPoint.Y < GetPanel().TaskGrid.ColumnHeadersHeight ||
             GetPanel().taskGridViewBind.Count <= 0)) return;
        EnVCLessonAct enVCLessonAct = null;
        if (sender == GetPanel().TaskGrid)
        {
            var hitTestInfo = GetPanel().TaskGrid.HitTest(MouseDownPoint.X, MouseDownPoint.Y);
            GetPanel().taskGridViewBind.Position = hitTestInfo.RowIndex;
            enVCLessonAct = GetPanel().taskGridViewBind.Current.Value;
        }
        else if (sender is ILessonCellHost)
        {
            var lessonHost = sender as ILessonCellHost;
            // Empty, member-locked or non-first cells do not start a drag.
            if (lessonHost.GetLessonAct() == null ||
                lessonHost.GetLessonAtom().IsLockedByMember || !lessonHost.GetLessonAtom().IsFirstCell) return;
            enVCLessonAct = lessonHost.GetLessonAct();
            if (VC4WinFmApp.SolutionEngine.IsAdjust &&
                !SolutionDataReaderImpl.CanTempChange(enVCLessonAct?.TempAct)) return;
        }


        GetPanel().WriteLog("[操作]拖动：" + enVCLessonAct.ToString());
        // The swap is flagged active and the analysis rebuilt here, so QueryContinueDrag can tell
        // whether a drop was left unhandled.
        SwapState.SetSwapActive(true);
        SwapState.SetSwapAnalysis(
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetActSwapAnalysis(GetPanel().Entity,
                enVCLessonAct));
        SwapState.GetSwapAnalysis().SourceEntity = GetPanel().Entity;
        // Rule grid binding is cleared while the drag is in progress; DragDrop rebinds it to the
        // source act after a successful swap.
        GetPanel().ruleGridViewBind.Binding(null);
        VC4WinFmApp.UIRoot.OnFocusedCellEvent(GetPanel(), new FocusedCellEventArgs
                                                          {
                                                              FocuseToTime =
                                                                  scheduleEditCell?.Time ?? default(VcTime)
                                                          });
        // Clears any swap highlighting before the drag begins; DragEnter sets it per target.
        GetPanel().FocusManager.SwapCellActs(null);
        (sender as Control).DoDragDrop(GetPanel().Entity, DragDropEffects.Move);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void DragEnter(object sender, DragEventArgs e)
    {
        GetPanel().WriteLog(sender.ToString());
        // A missing analysis or one from another panel's entity refuses the drop here.
        if (SwapState.GetSwapAnalysis() == null || SwapState.GetSwapAnalysis().SourceEntity != GetPanel().Entity)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        var lessonHost = sender is ILessonCellHost ? sender as ILessonCellHost : null;
        VC4WinFmApp.UIRoot.OnFocusedCellEvent(GetPanel(), new FocusedCellEventArgs
                                                          {
                                                              FocuseToTime = lessonHost?.GetEditCell().Time ?? default(VcTime)
                                                          });
        VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                           {
                                                               CurrentEntity = GetPanel().Entity,
                                                               CurrentAct = lessonHost?.GetEditCell().GetFocusedControl()?.GetLessonAct()
                                                           });
        // A non-lesson target is always accepted; a lesson cell is accepted only if TargetMatrix
        // allows its time.
        var flag = lessonHost == null || SwapState.GetSwapAnalysis().TargetMatrix[lessonHost.GetEditCell().Time];
        e.Effect = flag ? DragDropEffects.Move : DragDropEffects.None;
        // Only an accepted lesson cell is highlighted as swap partner; otherwise highlighting is
        // cleared.
        if (lessonHost != null && flag)
            GetPanel().FocusManager.SwapCellActs(lessonHost.GetEditCell());
        else
            GetPanel().FocusManager.SwapCellActs(null);
        // Tooltips appear only when floating info is enabled and the target is not the act's own
        // time.
        if (lessonHost != null &&
            VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsShowScheduleFloatInfo &&
            SwapState.GetSwapAnalysis().SourceTime != lessonHost.GetEditCell().Time)
        {
            // Anchors the tip 10 pixels in from the cell's right edge and 20 down, converted to
            // form coordinates; a cell 80 wide gives (70,20) inside the cell.
            var point = GetParentForm().PointToClient(lessonHost.GetEditCell().PointToScreen(new Point
                                                                                 {X
                                                                                      = lessonHost
                                                                                            .GetEditCell().Width -
                                                                                        10,Y = 20}));
            // Tooltip display time in milliseconds.
            var num = 3000;
            // The verb differs for an empty target cell and for an occupied one.
            var text = lessonHost.GetLessonAct() == null ? "移入" : "交换";
            // Refused targets get their own message; accepted ones are split by the target lesson
            // group's rule into Best, Ill and any other rule.
            if (!flag)
            {
                GetTooltip().Show("顶替" + text + "科目安排", GetParentForm(), point, num);
            }
            else if (lessonHost.GetLessonGroup().GetRule() == AbsRule.Best)
            {
                GetTooltip().Show(text + "科目安排" + "(若总班级安排已正确，亦可执行操作)", GetParentForm(), point,
                    num);
            }
            else if (lessonHost.GetLessonGroup().GetRule() == AbsRule.Ill)
            {
                GetTooltip().Show(text + "科目安排" + "(注：被操作课程在本时间点将未完成所要求的总课时)", GetParentForm(),
                    point, num);
            }
            else
            {
                GetTooltip().Show("科目安排硬性冲突，禁止" + text, GetParentForm(), point, num);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
    {
        // A cancelled drag resets the press point, so a further move will not restart a drag until
        // a new left press, and drops the swap state and highlighting.
        if (e.Action == DragAction.Cancel)
        {
            GetPanel().WriteLog("[拖动]结束：" + e.Action);
            MouseDownPoint = default(Point);
            SwapState.SetSwapActive(false);
            SwapState.SetSwapAnalysis(null);
            GetPanel().FocusManager.RefreshFocusedCells(null, false);
            return;
        }

        // Actions other than cancel and drop let the drag continue unchanged.
        if (e.Action != DragAction.Drop) return;
        GetPanel().WriteLog("[拖动]结束：" + e.Action);
        // Every DragDrop path beyond its entity check clears the active flag, so EndSwap is queued
        // only when no such handler consumed the drop.
        if (SwapState.IsSwapActive())
        {
            // Pending messages are pumped first so that the drop handlers run before the swap end
            // is queued to the panel; it is only queued while a swap is still marked active.
            // BeginInvoke queues it like a posted message, also where user32 is not available.
            Application.DoEvents();
            GetPanel().BeginInvoke(new MethodInvoker(GetPanel().EndSwap));
        }

        // Shows no text for one millisecond at the form origin, which clears the tooltip left by
        // DragEnter.
        GetTooltip().Show(null, GetParentForm(), 0, 0, 1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void DragDrop(object sender, DragEventArgs e)
    {
        // Same guard as DragEnter: drops from another panel's drag are refused.
        if (SwapState.GetSwapAnalysis() == null || SwapState.GetSwapAnalysis().SourceEntity != GetPanel().Entity)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        var sourceAct = SwapState.GetSwapAnalysis().SourceAct;
        var sourceTime = SwapState.GetSwapAnalysis().SourceTime;
        // Non-lesson targets give default(VcTime) as the drop time.
        var time = sender is ILessonCellHost ? (sender as ILessonCellHost).GetEditCell().Time : default(VcTime);
        // Nothing is swapped when there is no source act, when the act is dropped on its own time,
        // or when the time is enabled but not a valid target; focus returns to the drop time.
        if (sourceAct == null || sourceTime == time ||
            GetPanel().GetSolution().TimeIsEnabled(time, false) &&
            !SwapState.GetSwapAnalysis().TargetMatrix[time])
        {
            SwapState.SetSwapActive(false);
            VC4WinFmApp.UIRoot.OnFocusedCellEvent(GetPanel(), new FocusedCellEventArgs
                                                              {
                                                                  FocuseToTime = time
                                                              });
            VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                               {
                                                                   CurrentEntity = GetPanel().Entity,
                                                                   CurrentAct = sourceAct
                                                               });
            GetPanel().FocusManager.RefreshFocusedCells(null, true);
            return;
        }

        // The last argument is false on the first attempt; a null Key in the result means the swap
        // did not happen and Text gives the reason.
        var keyText = VC4WinFmApp.SolutionEngine.scheduleMngImpl.DragDropAct(this,
            sourceAct, time, false);
        // Retries with the flag set to true only while the failure text is that one specific
        // message; for a pre-scheduled act the user must confirm first, and declining keeps the
        // failure.
        while (keyText.Key == null)
        {
            if (keyText.Text != "交换体育人文科目" ||
                sourceAct.IsPreSchedule &&
                !ExUI.Confirm("系统提醒",
                    "被拖动科目为预排课，迫切要求更改时间点存在合班情形，\n交换课程将破坏同步排课原则，是否允许操作？"))
                break;
            keyText = VC4WinFmApp.SolutionEngine.scheduleMngImpl.DragDropAct(this, sourceAct,
                time, true);
        }

        // Failure path: the reason is shown, the swap flag cleared and focus returned to the drop
        // time, with the source act kept as reference.
        if (keyText.Key == null)
        {
            ExUI.ShowErrInfo("交换课程失败：" + keyText.Text);
            SwapState.SetSwapActive(false);
            var focusedCellEventArgs = new FocusedCellEventArgs
                                       {
                                           FocuseToTime = time
                                       };
            VC4WinFmApp.UIRoot.OnFocusedCellEvent(GetPanel(), focusedCellEventArgs);
            VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                               {
                                                                   CurrentEntity = GetPanel().Entity,
                                                                   CurrentAct = sourceAct
                                                               });
            GetPanel().FocusManager.RefreshFocusedCells(focusedCellEventArgs, true);
        }
        else
        {
            // Success path: the returned key is recorded in history, the rule grid is bound to the
            // moved act and the panel's schedule data is reloaded.
            SwapState.SetSwapActive(false);
            VC4WinFmApp.SolutionEngine.watcher.AddHistory(GetPanel().Entity, "交换课程",
                keyText.Key);
            var focusedCellEventArgs2 = new FocusedCellEventArgs
                                        {
                                            FocuseToTime = time
                                        };
            VC4WinFmApp.UIRoot.OnFocusedCellEvent(GetPanel(), focusedCellEventArgs2);
            VC4WinFmApp.UIRoot.OnReferenceActEvent(GetPanel(), new ReferenceActEventArgs
                                                               {
                                                                   CurrentEntity = GetPanel().Entity,
                                                                   CurrentAct = sourceAct
                                                               });
            GetPanel().BindRuleGrid(sourceAct);
            GetPanel().FocusManager.RefreshFocusedCells(focusedCellEventArgs2, true);
            schedulePanel.ReLoadScheduleData();
        }
    }
}
