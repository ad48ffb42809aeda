/*
 * Helpers for MDI schedule panels and for saving schedule data. Two methods scan the MDI parent's
 * child forms, either to close the other ISchedulePanel forms or to find out whether another panel
 * already shows the same kind of entity. One method turns a root entity's per-time schedule cells
 * into a matrix of display contents. Two methods save pending changes through the static
 * VC4WinFmApp.SolutionEngine and show an error dialog when the save fails. The panel methods need
 * ef to be a Form that has an MdiParent.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using CalnoVia.MINEREX5.ScheduleMng;
using Data;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal static class ScheduleHelpers
{
    /// <summary>
    /// Closes every MDI sibling that implements ISchedulePanel, whatever its concrete class, and
    /// keeps only ef open.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void CloseOtherSchedulePanels(ISchedulePanel ef)
    {
        //关闭同类式窗体的其它窗体
        Form mdiParent = (ef as Form).MdiParent;
        foreach (Form frmClassRoom in mdiParent.MdiChildren)
        {
            if (frmClassRoom is ISchedulePanel && frmClassRoom != ef)
            {
                frmClassRoom.Close();
            }
        }
    }

    /// <summary>
    /// 是否可以开启新窗体
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsOnlyPanelForEntity(ISchedulePanel ef)
    {
        // The entity is compared by runtime type, not by instance, so two panels with null
        // entities also count as a match.
        Type type2 = ef.Entity == null ? null : ef.Entity.GetType();
        Form mdiParent = (ef as Form).MdiParent;
        foreach (Form form2 in mdiParent.MdiChildren)
        {
            // Only siblings of exactly the same form class as ef are checked. For example, a
            // second panel of the same class whose entity has the same type makes this return
            // false.
            if (form2.GetType() == ef.GetType())
            {
                Type type = (form2 as ISchedulePanel).Entity == null ? null : (form2 as ISchedulePanel).Entity.GetType();
                if ((type2 == type) && (form2 != ef))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null when the schedule manager has no schedule for rootEntity.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static VcTimeMatrix<LessonBlockContent> BuildCellContentMatrix(IRootEntity rootEntity)
    {
        VcTimeMatrix<LessonBlockContent> matrix = new VcTimeMatrix<LessonBlockContent>(null);
        ScheduleByEntity byEntity = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(rootEntity, true);
        if (byEntity == null)
        {
            return null;
        }
        else
        {
            VcSolution solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // Only times whose cell has non-empty EstopRemarks or at least one atom get a
            // LessonBlockContent, so the other times in the matrix stay unset.
            foreach (VcTime time in solution.EachTime())
            {
                SchCellDt dt = byEntity.CellMatrix[time];
                if ((dt != null) && (!string.IsNullOrEmpty(dt.EstopRemarks) || (dt.AtomList.Count > 0)))
                {
                    LessonBlockContent view = new LessonBlockContent();
                    // The remarks are set as fallback text in every filled cell, even when lessons
                    // or a meeting are also shown.
                    view.SetFallbackText(dt.EstopRemarks);
                    if (dt.AtomList.Count > 0)
                    {
                        if (dt.AtomList.Count(item => (item as SchAtomDt_LsnAct) != null) > 0)
                        {
                            // Only lesson-act atoms are collected here, and atoms of any other
                            // kind are skipped.
                            List<SchAtomDt_LsnAct> list = (from item in dt.AtomList where (item as SchAtomDt_LsnAct) != null select item as SchAtomDt_LsnAct).ToList<SchAtomDt_LsnAct>();
                            // A single temporary 代课 act shows a cloned lesson whose extra
                            // teacher list holds only the temporary teacher, so the shared lesson
                            // object is left unchanged.
                            if (((list.Count == 1) && list.First<SchAtomDt_LsnAct>().LsnAct.IsTemp) && (list.First<SchAtomDt_LsnAct>().LsnAct.TempType == TempActType.代课))
                            {
                                EnVCLesson lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(list.First<SchAtomDt_LsnAct>().LsnAct.LessonId).Clone();
                                lesson.ExTeacherIdList = new List<long>(new long[] { list.First<SchAtomDt_LsnAct>().LsnAct.TempTeacherId });
                                view.SetLessons(new List<ViewLesson> { ViewBuilder.BuilderViewLesson(lesson, null, 0) });
                            }
                            else
                            {
                                // In every other case each lesson act maps to the lesson found by
                                // its LessonId, so a cell with two acts shows two view lessons.
                                view.SetLessons((from item in list select ViewBuilder.BuilderViewLesson(VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(item.LsnAct.LessonId), null, 0)).ToList<ViewLesson>());
                            }
                        }
                        // Only the first atom is tested for a meeting, so a meeting at a later
                        // index is not shown. A cell can get both lessons and a meeting template.
                        if ((dt.AtomList[0] as SchAtomDt_Meeting) != null)
                        {
                            EnVCMeetingEx ex = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetMeeting((dt.AtomList[0] as SchAtomDt_Meeting).MtnAct.MeetingId);
                            // A ClassroomId of zero or less means there is no classroom, and the
                            // second and third template texts then stay null.
                            EnVCClassroom classroom = (ex.ClassroomId > 0L) ? VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(ex.ClassroomId) : null;
                            ContentTemplate template = new ContentTemplate();
                            template.SetFirstText(ex.Name);
                            template.SetSecondText((classroom == null) ? null : classroom.Name);
                            template.SetThirdText((classroom == null) ? null : classroom.ShortName);
                            view.SetTemplate(template);
                        }
                    }
                    matrix[time] = view;
                }
            }
            return matrix;
        }
    }

    /// <summary>
    /// 保存参与排课业务数据（非排课数据）更改
    /// </summary>
    /// <param name="formClosingEventArgs">是否退出程序,一般为退出程序datagridview的cellend是null</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool SaveSolution(FormClosingEventArgs formClosingEventArgs)
    {
        // Returns true without saving when the engine or schedule manager is missing, or when
        // nothing is modified. Otherwise it returns the Key from SaveSolutionChange.
        bool flag;
        if ((VC4WinFmApp.SolutionEngine != null) && (VC4WinFmApp.SolutionEngine.scheduleMngImpl != null))
        {
            if (VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            {
                // Both flags are cleared only when formClosingEventArgs is non-null and both flags
                // are set. The save below then runs with the flags already cleared.
                if (Step4_Schedule2_Auto.SaveChange && VC4WinFmApp.SolutionEngine.Solution.SpecialModify && (formClosingEventArgs != null))
                {
                    Step4_Schedule2_Auto.SaveChange = false;
                    VC4WinFmApp.SolutionEngine.Solution.SpecialModify = false;
                }
                KeyText<bool> text = VC4WinFmApp.SolutionEngine.SaveSolutionChange();
                if (!text.Key)
                {
                    string str = ExTranslate.T((String)ClientUiResource.CanNSave) + text.Text;
                    ExUI.ShowErrInfo(str);
                }
                flag = text.Key;
            }
            else
            {
                flag = true;
            }
        }
        else
        {
            flag = true;
        }
        // Undo history is cleared only when the method ends with true, so a failed save keeps the
        // history.
        if (flag && (VC4WinFmApp.SolutionEngine != null) && (VC4WinFmApp.SolutionEngine.scheduleMngImpl != null))
        {
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.ClearHistory();
        }
        return flag;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool SaveAdjustChange(DateTime beginTime,DateTime endTime, List<EnVCTempChangeAct> acts)
    {
        // A null or empty act list returns true without calling the engine. Unlike SaveSolution,
        // this method does not check the engine for null and does not clear the history.
        if (acts == null || acts.Count == 0)
        {
            return true;
        }
        var text = VC4WinFmApp.SolutionEngine.SaveAdjustSolutionChange(beginTime,endTime, acts);
        if (!text.Key)
        {
            string str = ExTranslate.T((String)ClientUiResource.CanNSave) + text.Text;
            ExUI.ShowErrInfo(str);
        }
        return text.Key;
    }
}
