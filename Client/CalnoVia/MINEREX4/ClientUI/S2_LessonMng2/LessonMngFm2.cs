/*
 * Runs a lesson-management window with six tabs, each pairing a read-only grid with a toolbar:
 * grade-level lesson settings, class lessons, and four kinds of combined lessons. On load each
 * grid gets an IGridViewBind binder, the filter combo boxes are filled, and every grid is filled
 * from VC4WinFmApp.SolutionEngine.LessonMng. Every toolbar action opens a modal editor or calls
 * LessonMng directly, then calls the matching Refresh method and RefreshBtnsState. The Refresh
 * methods rebuild the rows but keep rows that still exist in their previous order. Only the grade
 * tab is filtered, by the grade, class and subject combo boxes, and only it has Excel template
 * export, export and import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen.Extend.ControlEx;
using Strings = StringTable.StringTable;
using LTC_R6.ViewForm;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    public partial class LessonMngFm2 : Form
    {
        /// <summary>
        /// One binder per tab grid, created in LessonMngFm2_Load. The refresh and click handlers
        /// read DataSource, Current, SelectedObjects and HasSelected from them, so none of those
        /// handlers can run before Load has assigned these fields.
        /// </summary>
        IGridViewBind<ViewLesson> gridViewBind_GradeStandard, gridViewBind_SquadLesson, gridViewBind_AssemblageLsn,
            gridViewBind_SimulOddEvenWeekLsn,
            gridViewBind_DelaminationLsn,
            gridViewBind_SelectiveLsn;

        public LessonMngFm2() { InitializeComponent(); }

        private void LessonMngFm2_Load(object sender, EventArgs e)
        {
            // The odd/even-week toolbar is usable only when the solution's RecycleMode is
            // OddAndEvenWeeks. The grid itself is still filled in every mode.
            SimulOddEvenWeekLsnTs.Enabled = VC4WinFmApp.SolutionEngine.Solution.RecycleMode == TimeRecycleMode.OddAndEvenWeeks;

            //绑定表格和控件对象
            gridViewBind_GradeStandard = new GridViewBind<ViewLesson>(GradeStandardGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

            //绑定表格和控件对象
            gridViewBind_SquadLesson = new GridViewBind<ViewLesson>(SquadLessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            gridViewBind_AssemblageLsn = new GridViewBind<ViewLesson>(AssemblageLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            gridViewBind_SimulOddEvenWeekLsn = new GridViewBind<ViewLesson>(SimulOddEvenWeekLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            gridViewBind_DelaminationLsn = new GridViewBind<ViewLesson>(DelaminationLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            gridViewBind_SelectiveLsn = new GridViewBind<ViewLesson>(SelectiveLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

            // The binders must exist before RefreshCondition runs. Assigning SquadCb.DataSource
            // there can raise SquadCb_SelectedIndexChanged, which calls RefreshGradeStandardGrid
            // and reads gridViewBind_GradeStandard.
            RefreshCondition();
            RefreshGradeStandardGrid(null);
            RefreshSquadLesson();
            RefreshAssemblageLsn();
            RefreshSimulOddEvenWeekLsn();
            RefreshDelaminationLsn();
            RefreshSelectiveLsn();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        #region 监考老师和班级名称

        //刷新下拉列表
        private void RefreshCondition()
        {
            //年级
            var gradeList = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            // A placeholder grade is inserted at index 0. Its AutoId is left unset, and every
            // filter treats AutoId == 0 as "no grade filter".
            gradeList.Insert(0, new EnVCGrade() { Name = "全部年级" });
            GradeCb.DataSource = gradeList;

            //班级
            var squadList = new List<EnVCSquad>() { new EnVCSquad() { Name = "全部班级" } };
            // Until a real grade is chosen, the class list holds only the "all classes"
            // placeholder, so no class filter can be applied.
            SquadCb.DataSource = squadList;

            //科目
            var subjectList = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            // The subject placeholder works like the grade one: AutoId 0 means every subject
            // passes the filter.
            subjectList.Insert(0, new EnVCSubject() { Name = "全部科目" });
            SubjectCb.DataSource = subjectList;
        }

        //年级筛选
        private void GradeCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Fires only on a user pick, not on programmatic changes. It rebuilds the class list
            // to match the chosen grade and then refreshes the grade grid.
            EnVCGrade sltGrade = GradeCb.SelectedItem as EnVCGrade;
            // Both a null selection and the placeholder grade (AutoId 0) become null, so the
            // branch below treats them alike.
            sltGrade = sltGrade == null || sltGrade.AutoId == 0 ? null : sltGrade;

            if (sltGrade == null)
            {
                var squadList = new List<EnVCSquad>() { new EnVCSquad() { Name = "全部班级" } };
                SquadCb.DataSource = squadList;
            }
            else
            {
                // Lists the classes of the chosen grade and puts the "all classes" placeholder
                // first, so the class filter resets to the whole grade.
                var squadList = VC4WinFmApp.SolutionEngine.BaseDataMng.GetDataProvider().ListSquad(sltGrade.AutoId);
                squadList.Insert(0, new EnVCSquad() { Name = "全部班级" });
                SquadCb.DataSource = squadList;
            }

            // The grid is refreshed even when the class list's own SelectedIndexChanged has
            // already done so. This covers the case where the index stays at 0 and that event does
            // not fire.
            RefreshGradeStandardGrid(null);
        }

        //科目筛选
        private void SubjectCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            RefreshGradeStandardGrid(null);
        }

        /// <summary>
        /// Uses SelectedIndexChanged rather than SelectionChangeCommitted. It therefore also fires
        /// when GradeCb's handler replaces the class list in code. The designer also wires
        /// SquadCb's SelectionChangeCommitted to the subject handler, so a user pick can refresh
        /// twice.
        /// </summary>
        private void SquadCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshGradeStandardGrid(null);
        }

        #endregion

        /// <summary>
        /// Enables each tab's Edit and Delete buttons only while its grid has a selected row. On
        /// the grade tab the detail, teacher and classroom buttons follow the same rule.
        /// SltTeacherTs_Click and SltClassroomTs_Click depend on this, because they dereference
        /// Current without a null check.
        /// </summary>
        void RefreshBtnsState()
        {
            //按键
            var hasSltRow = gridViewBind_GradeStandard.HasSelected;
            EditGradeStandardTs.Enabled = hasSltRow;
            DeleteGradeStandardTs.Enabled = hasSltRow;
            EditGradeStandardDetailTs.Enabled = hasSltRow;
            DeleteGradeStandardDetailTs.Enabled = hasSltRow;
            SltTeacherTs.Enabled = hasSltRow;
            SltClassroomTs.Enabled = hasSltRow;

            // Each Delete button copies its Edit button's Enabled value, so each Edit assignment
            // must come before the Delete line that reads it.
            EditSquadLessonTs.Enabled = gridViewBind_SquadLesson.HasSelected;
            DeleteSquadLessonTs.Enabled = EditSquadLessonTs.Enabled;

            EditAssemblageLsnTs.Enabled = gridViewBind_AssemblageLsn.HasSelected;
            DeleteAssemblageLsnTs.Enabled = EditAssemblageLsnTs.Enabled;

            EditSimulOddEvenWeekLsnTs.Enabled = gridViewBind_SimulOddEvenWeekLsn.HasSelected;
            DeleteSimulOddEvenWeekLsnTs.Enabled = EditSimulOddEvenWeekLsnTs.Enabled;

            EditDelaminationLsnTs.Enabled = gridViewBind_DelaminationLsn.HasSelected;
            DeleteDelaminationLsnTs.Enabled = EditDelaminationLsnTs.Enabled;

            EditSelectiveLsnTs.Enabled = gridViewBind_SelectiveLsn.HasSelected;
            DeleteSelectiveLsnTs.Enabled = EditSelectiveLsnTs.Enabled;
        }

        /// <summary>
        /// The designer wires this handler to the SelectionChanged event of all six grids, not only
        /// the selective grid. Any selection change therefore re-evaluates every tab's buttons.
        /// </summary>
        private void SelectiveLsnGrid_SelectionChanged(object sender, EventArgs e)
        {
            RefreshBtnsState();
        }

        private void GradeStandardGrid_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click goes through the Edit button's click, so it behaves the same as pressing
        /// Edit on the current row.
        /// </summary>
        private void SquadLessonGrid_DoubleClick(object sender, EventArgs e)
        {
            EditSquadLessonTs.ControlClick();
        }

        private void AssemblageLsnGrid_DoubleClick(object sender, EventArgs e)
        {
            EditAssemblageLsnTs.ControlClick();
        }

        private void SimulOddEvenWeekLsnGrid_DoubleClick(object sender, EventArgs e)
        {
            EditSimulOddEvenWeekLsnTs.ControlClick();
        }

        private void DelaminationLsnGrid_DoubleClick(object sender, EventArgs e)
        {
            EditDelaminationLsnTs.ControlClick();
        }

        private void SelectiveLsnGrid_DoubleClick(object sender, EventArgs e)
        {
            EditSelectiveLsnTs.ControlClick();
        }

        //刷新年级课时表
        void RefreshGradeStandardGrid(EnVCLesson sltLsn)
        {
            // Captures the AutoIds of the rows shown now, in display order. The rebuilt list can
            // then keep that order and place new lessons after them.
            var oldValues = new List<long>();
            if (gridViewBind_GradeStandard.DataSource != null)
            {
                foreach (var item in gridViewBind_GradeStandard.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }

            // The grade and class boxes together decide hashSquadIds. A real class selects just
            // that class. A real grade with the "all classes" entry selects every class of that
            // grade. With no grade chosen the value is null and no class filter applies.
            EnVCGrade sltGrade = GradeCb.SelectedItem as EnVCGrade;
            EnVCSubject sltSubject = SubjectCb.SelectedItem as EnVCSubject;
            sltSubject = sltSubject == null || sltSubject.AutoId == 0 ? null : sltSubject;

            EnVCSquad sltSquad = SquadCb.SelectedItem as EnVCSquad;
            HashSet20<long> hashSquadIds;
            if (sltSquad == null || sltSquad.AutoId == 0)
            {
                // EachSquad yields the grade's classes, and their AutoIds go into a set for the
                // Contains test below. For example, grade 3 with classes 31 and 32 gives {31, 32}.
                hashSquadIds = sltGrade == null || sltGrade.AutoId == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad(sltGrade.AutoId).Select(p => p.AutoId).ToHashSet();
            }
            else
                hashSquadIds = new HashSet20<long>() { sltSquad.AutoId };

            // A lesson passes only if its first class (Squad1Id) is in the set and its first
            // subject matches, when each filter is active. The query is deferred, so each
            // FirstOrDefault and foreach below re-runs the Where over the list.
            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_GradeLesson()
                .Where(lsn => (hashSquadIds == null || hashSquadIds.Contains(lsn.Squad1Id))
                    && (sltSubject == null || lsn.Subject1Id == sltSubject.AutoId));
            var viewLsns = new List<ViewLesson>();

            // First pass: previously shown lessons that still pass the filter keep their old
            // order. For example, old rows [7, 3] with filtered data [3, 5, 7] give [7, 3] here.
            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            // Second pass appends lessons that were not shown before. Continuing the example, 5 is
            // added, so the final order is [7, 3, 5].
            foreach (var lsn in allStandards)
            {
                if (!oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }

            // The lesson to reselect is found by AutoId among the rebuilt view objects. The old
            // instance would not match after rebinding. If it was filtered out, the binder's
            // default selection stays.
            var viewLsn = sltLsn == null ? null : viewLsns.FirstOrDefault(p => p.Value.AutoId == sltLsn.AutoId);
            // The second argument is the solution name followed by a Chinese "grade lesson table"
            // suffix, and is passed to the binder together with the row list.
            gridViewBind_GradeStandard.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "年级课时表");
            if (viewLsn != null)
                gridViewBind_GradeStandard.Current = viewLsn;

            // The status label shows a total only for a real grade. Otherwise it is cleared.
            if (sltGrade==null || sltGrade.AutoId==0)
            {
                GradeStandardCountLab.Text = null;
            }
            else
            {
                // Sums LessonActCount over every grade-lesson setting of the selected grade. It
                // ignores the subject and class filters, so the total can differ from the rows
                // shown. For example, settings of 5, 4 and 2 display 11.
                int sumAct = 0;
                var gradeLsns = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(sltGrade);
                foreach(var item in gradeLsns)
                {
                    sumAct += item.LessonActCount;
                }
                GradeStandardCountLab.Text = sltGrade.Name + "共设置课时数： " + sumAct;
            }
        }

        /// <summary>
        /// Same order-keeping rebuild as RefreshGradeStandardGrid, with no filters or reselection.
        /// The Where below keeps only lessons whose CombinedKind is Standard.
        /// </summary>
        void RefreshSquadLesson()
        {
            var oldValues = new List<long>();
            if (gridViewBind_SquadLesson.DataSource != null)
            {
                foreach (var item in gridViewBind_SquadLesson.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }

            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(lsn => lsn.CombinedKind == LessonCombinedKind.Standard || lsn.CombinedKind == LessonCombinedKind.Standard);
            var viewLsns = new List<ViewLesson>();

            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            foreach (var lsn in allStandards)
            {
                if (! oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }
            
            gridViewBind_SquadLesson.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "班级课时表");
        }

        /// <summary>
        /// Same rebuild over lessons of kind Assemblage. The export title is the solution name,
        /// "--" and that kind's description.
        /// </summary>
        void RefreshAssemblageLsn()
        {
            var oldValues = new List<long>();
            if (gridViewBind_AssemblageLsn.DataSource != null)
            {
                foreach (var item in gridViewBind_AssemblageLsn.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }
            // Unlike the grade grid, ListLesson_Atypical's result is used directly, with no
            // deferred Where on top.
            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.Assemblage);

            var viewLsns = new List<ViewLesson>();
            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            foreach (var lsn in allStandards)
            {
                if (!oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }
            gridViewBind_AssemblageLsn.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "--" + LessonCombinedKind.Assemblage.GetDescription());
        }

        /// <summary>
        /// Same order-keeping rebuild for SimulOddEvenWeek lessons. It runs even when the tab's
        /// toolbar is disabled, so existing rows stay visible.
        /// </summary>
        void RefreshSimulOddEvenWeekLsn()
        {
            var oldValues = new List<long>();
            if (gridViewBind_SimulOddEvenWeekLsn.DataSource != null)
            {
                foreach (var item in gridViewBind_SimulOddEvenWeekLsn.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }
            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.SimulOddEvenWeek);

            var viewLsns = new List<ViewLesson>();
            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            foreach (var lsn in allStandards)
            {
                if (!oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }
            gridViewBind_SimulOddEvenWeekLsn.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "--" + LessonCombinedKind.SimulOddEvenWeek.GetDescription());
        }

        /// <summary>
        /// Same order-keeping rebuild for Delamination lessons. The designer starts this tab's
        /// toolbar disabled, so the grid is view-only.
        /// </summary>
        void RefreshDelaminationLsn()
        {
            var oldValues = new List<long>();
            if (gridViewBind_DelaminationLsn.DataSource != null)
            {
                foreach (var item in gridViewBind_DelaminationLsn.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }
            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.Delamination);

            var viewLsns = new List<ViewLesson>();
            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            foreach (var lsn in allStandards)
            {
                if (!oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }
            gridViewBind_DelaminationLsn.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "--" + LessonCombinedKind.Delamination.GetDescription());
        }

        /// <summary>
        /// Same order-keeping rebuild for Selective lessons. Its toolbar also starts disabled in
        /// the designer.
        /// </summary>
        void RefreshSelectiveLsn()
        {
            var oldValues = new List<long>();
            if (gridViewBind_SelectiveLsn.DataSource != null)
            {
                foreach (var item in gridViewBind_SelectiveLsn.DataSource)
                    oldValues.Add(item.Value.AutoId);
            }
            var allStandards = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.Selective);

            var viewLsns = new List<ViewLesson>();
            foreach (var oldId in oldValues)
            {
                var oldLsn = allStandards.FirstOrDefault(p => p.AutoId == oldId);
                if (oldLsn != null)
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(oldLsn));
            }
            foreach (var lsn in allStandards)
            {
                if (!oldValues.Contains(lsn.AutoId))
                    viewLsns.Add(ViewBuilder.BuilderViewLesson(lsn));
            }
            gridViewBind_SelectiveLsn.Binding(viewLsns.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "--" + LessonCombinedKind.Selective.GetDescription());
        }

        #region 年级课时表

        //新建课时
        private void AddGradeStandardTs_Click(object sender, EventArgs e)
        {
            // The grade chosen in the filter (null for the placeholder) is handed to the editor.
            // With a filter set, a new setting starts on that grade.
            EnVCGrade sltGrade = GradeCb.SelectedItem as EnVCGrade;
            sltGrade = sltGrade == null || sltGrade.AutoId == 0 ? null : sltGrade;

            // The editor is modal, so the refresh below runs only after it closes, whether or not
            // anything was saved.
            var editFm = new GradeLessonEditFm();
            editFm.Grade = sltGrade;
            editFm.ShowDialog();
            RefreshGradeStandardGrid(null);
            RefreshBtnsState();
        }

        /// <summary>
        /// Batch add works like the single add, but the grade goes in through SetGrade instead of a
        /// property.
        /// </summary>
        private void AddSomeGradeStandardTs_Click(object sender, EventArgs e)
        {
            EnVCGrade sltGrade = GradeCb.SelectedItem as EnVCGrade;
            sltGrade = sltGrade == null || sltGrade.AutoId == 0 ? null : sltGrade;

            var addFm = new GradeLessonAddSomeFm();
            addFm.SetGrade(sltGrade);
            addFm.ShowDialog();
            RefreshGradeStandardGrid(null);
            RefreshBtnsState();
        }

        /// <summary>
        /// Each grid row is a lesson. Its GradeLessonId points to the grade-level setting that is
        /// loaded and edited here.
        /// </summary>
        private void EditGradeStandardTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_GradeStandard.Current;
            if (sltView != null)
            {
                var oldGradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(sltView.Value.GradeLessonId);

                var editFm = new GradeLessonEditFm();
                editFm.OldLesson = oldGradeLesson;
                editFm.ShowDialog();

                // Passing the edited row's lesson reselects the same lesson by AutoId after the
                // refresh.
                RefreshGradeStandardGrid(sltView.Value);
                RefreshBtnsState();
            }
        }

        /// <summary>
        /// Deletes the grade-level setting behind the current row, not just that row.
        /// </summary>
        private void DeleteGradeStandardTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_GradeStandard.Current;
            if (sltView != null)
            {
                var oldGradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(sltView.Value.GradeLessonId);
                // Asks for confirmation only when the setting's grade has at least one class. A
                // grade with no classes is deleted without a prompt.
                if (VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSquad(oldGradeLesson.GradeId).Count>0)
                {
                    if (!VC4WinFmApp.Confirm("你确定要删除年级【" + sltView.GradeName + "】的科目【" + sltView.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
                        return;
                }

                // The result's Key reports success and Text carries the error. The grid is
                // refreshed even after a failure, so it reflects whatever LessonMng kept.
                var rlt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeLesson(oldGradeLesson);
                if (!rlt.Key)
                    ExUI.ShowErrInfo("年级课时表信息删除出错：" + rlt.Text);

                RefreshGradeStandardGrid(null);
                RefreshBtnsState();
            }
        }

        /// <summary>
        /// Opens the standard lesson editor on the row's own lesson, not its grade-level setting.
        /// Both grids are then refreshed, because they can show lessons from the same engine.
        /// </summary>
        private void EditGradeStandardDetailTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_GradeStandard.Current;
            if (sltView != null)
            {
                var editFm = new LessonEditFm_Standard();
                editFm.SetInitialLesson(sltView.Value);
                editFm.ShowDialog();

                RefreshGradeStandardGrid(sltView.Value);
                RefreshSquadLesson();
                RefreshBtnsState();
            }
        }

        /// <summary>
        /// Unlike the other delete actions, this one acts on every selected row. The grade grid
        /// does not set MultiSelect to false, so several rows can be selected.
        /// </summary>
        private void DeleteGradeStandardDetailTs_Click(object sender, EventArgs e)
        {
            var slt = gridViewBind_GradeStandard.SelectedObjects;
            if (slt!= null && slt.Count > 0)
            {
                // A single row names its class and subject in the prompt. Several rows show only
                // the count, e.g. "the 3 selected lesson settings".
                string confirmStr = slt.Count == 1 ? "你确定要删除年级【" + slt[0].SquadNames + "】的科目【" + slt[0].SubjectNames + VC4WinFmApp.ProgrameConfirmStr
                    : "你确定要删除所选的 " + slt.Count + " 条课时设置吗？" + VC4WinFmApp.ProgrameConfirmStr;
                if (!VC4WinFmApp.Confirm(confirmStr))
                    return;

                // All selected lessons go to LessonMng in one call. The class-lesson grid is
                // refreshed afterward together with the grade grid.
                var rlt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeStandardDetailsAndAutoExpand(
                    slt.Select(p => p.Value).ToList()
                    );
                if (!rlt.Key)
                    ExUI.ShowErrInfo("课时基本设置信息删除出错：" + rlt.Text);

                RefreshGradeStandardGrid(null);
                RefreshSquadLesson();
                RefreshBtnsState();
            }
        }

        //导出年级标准课时表模板
        private void GradeStandardExportTemplateTs_Click(object sender, EventArgs e)
        {
            // Dots in the product name become underscores for the suggested file name. For
            // example, "A.B" becomes "A_B" followed by the Chinese template suffix.
            string fName = AgencyInfo.ProductName; if (!string.IsNullOrEmpty(fName)) fName = fName.Replace('.', '_');
            string fileName = ExFileDialog.GetSaveFileName("保存为", fName + "年级课时表模板", VC4WinFmApp.Path_DataTemplate);
            if (!string.IsNullOrEmpty(fileName))
            {
                var rlt = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpGradeLesson>(fileName);
                if (rlt.Key)
                    ExUI.ShowInfo("导出模板完毕！\r\n" +fileName);
                else
                    ExUI.ShowErrInfo("导出模板时出现错误！\r\n" + rlt.Text);
            }
        }

        //导出年级标准课时表
        private void GradeStandardExportTs_Click(object sender, EventArgs e)
        {
            // The suggested name joins the product and solution names with "_", then replaces
            // dots. The IsNullOrEmpty check can never be true here, because the "_" is always
            // present.
            string fName = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(fName)) fName = fName.Replace('.', '_');
            string fileName = ExFileDialog.GetSaveFileName("保存为", fName + "年级课时表", VC4WinFmApp.Path_DataExport);
            if (!string.IsNullOrEmpty(fileName))
            {
                EnVCGrade sltGrade = GradeCb.SelectedItem as EnVCGrade;
                sltGrade = sltGrade == null || sltGrade.AutoId == 0 ? null : sltGrade;
                EnVCSubject sltSubject = SubjectCb.SelectedItem as EnVCSubject;
                sltSubject = sltSubject == null || sltSubject.AutoId == 0 ? null : sltSubject;

                var allStandards = new List<EtpGradeLesson>();
                // The export applies the grade and subject filters but not the class filter. A
                // null grade is passed to ListGradeLesson_Sort when the placeholder is selected.
                foreach (var item in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(sltGrade).Where(p =>
                    sltSubject == null || p.SubjectId == sltSubject.AutoId))
                {
                    var viewLsn = new ViewGradeLesson(item);
                    var etpLsn = new EtpGradeLesson()
                    {
                        GradeName = viewLsn.GradeName,
                        SubjectName = viewLsn.SubjectName,
                        LessonActCount = viewLsn.LessonActCount,
                        DblLessonActCount = viewLsn.DblLessonActCount
                    };
                    allStandards.Add(etpLsn);
                }
                
                // Each EtpGradeLesson row carries names instead of ids, so the file can be read
                // back by GradeStandardImportTs_Click, which looks the names up again.
                var rlt = VCClientAppCommon.ExcelImportExport.ExportPlane<EtpGradeLesson>(fileName, allStandards, true);
                if (rlt.Key)
                    ExUI.ShowInfo("导出文件完毕！\r\n" + fileName);
                else
                    ExUI.ShowErrInfo("导出文件时出现错误！\r\n" + rlt.Text);
            }
        }

        //从Excel文件导入年级标准课时表
        private void GradeStandardImportTs_Click(object sender, EventArgs e)
        {
            // ImportPlane returns a null Key on a read error and an empty list for a file with no
            // rows. Each case gets its own message and stops the import.
            string fileName = ExFileDialog.GetOpenFileName("请选择导入的Excel文件", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(fileName))
            {
                var rlt = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpGradeLesson>(fileName);
                if (rlt.Key == null)
                {
                    ExUI.ShowErrInfo("导入Excel文件出错：" + rlt.Text);
                    return;
                }
                if (rlt.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("导入Excel文件为空！");
                    return;
                }
                // Grade and subject names are trimmed in place, so stray spaces neither pass the
                // emptiness check nor miss the name lookups.
                foreach (var item in rlt.Key)
                {
                    item.GradeName = item.GradeName.SafeTrim();
                    item.SubjectName = item.SubjectName.SafeTrim();
                }

                int countImportEd = 0;
                List<EnVCGradeLesson> addLst = new List<EnVCGradeLesson>();
                foreach (var item in rlt.Key)
                {
                    // A row is kept only if it names both a grade and a subject, has 1 to 60
                    // lessons, and has at least twice as many lessons as double lessons. For
                    // example, 5 lessons with 2 doubles passes (5 ≥ 4), but 5 with 3 doubles fails
                    // (5 < 6). Rejected rows are skipped without a message.
                    if (!string.IsNullOrEmpty(item.GradeName) && !string.IsNullOrEmpty(item.SubjectName)
                        && item.LessonActCount > 0 && item.LessonActCount <= 60
                        && !(item.LessonActCount < item.DblLessonActCount*2))
                    {
                        var grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(item.GradeName);
                        var subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(item.SubjectName);
                        if (grade != null && subject != null)
                        {
                            // Grade and subject are matched by name. If either name is unknown,
                            // the row is skipped. An existing setting for the pair is updated;
                            // otherwise a new one is queued.
                            var lesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(grade, subject);
                            if (lesson == null)
                            {
                                lesson = new EnVCGradeLesson()
                                {
                                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                                    GradeId = grade.AutoId,
                                    SubjectId = subject.AutoId,
                                    LessonActCount = item.LessonActCount,
                                    DblLessonActCount=item.DblLessonActCount
                                };

                                // New settings are collected and added in one AddGradeLessonList
                                // call after the loop. Changed existing ones are saved immediately
                                // through ModifyGradeLesson.
                                addLst.Add(lesson);
                                countImportEd++;
                            }
                            else if (lesson.LessonActCount!=item.LessonActCount || lesson.DblLessonActCount!=item.DblLessonActCount)
                            {
                                // Reached only when a count differs. A row that matches the stored
                                // setting exactly is neither saved nor counted.
                                lesson.LessonActCount = item.LessonActCount;
                                lesson.DblLessonActCount = item.DblLessonActCount;
                                VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(lesson);
                                countImportEd++;
                            }
                        }
                    }
                }
                if (addLst.Count > 0)
                    VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(addLst);

                // The reported number counts new and changed settings. Skipped, invalid and
                // unchanged rows are not included.
                ExUI.ShowInfo("导入数据数： " + countImportEd);
                RefreshGradeStandardGrid(null);
                RefreshBtnsState();
            }

        }


        /// <summary>
        /// Resources are set in a modal dialog for grade settings in general, independent of the
        /// grid selection. The grade grid is refreshed afterward.
        /// </summary>
        private void GradeStandardSetResourceTs_Click(object sender, EventArgs e)
        {
            var setFm = new GradeLessonSetResourceFm();
            setFm.ShowDialog();
            RefreshGradeStandardGrid(null);
            RefreshBtnsState();
        }

        #endregion

        #region 班级课时表

        /// <summary>
        /// Adding a class lesson refreshes the grade grid as well, since a new standard lesson can
        /// appear there too.
        /// </summary>
        private void AddSquadLessonTs_Click(object sender, EventArgs e)
        {
            var editFm = new LessonEditFm_Standard();
            editFm.ShowDialog();

            RefreshGradeStandardGrid(null);
            RefreshSquadLesson();
            RefreshBtnsState();
        }

        private void EditSquadLessonTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_SquadLesson.Current;
            if (sltView != null)
            {
                var editFm = new LessonEditFm_Standard();
                editFm.SetInitialLesson(sltView.Value);
                editFm.ShowDialog();

                RefreshGradeStandardGrid(null);
                RefreshSquadLesson();
                RefreshBtnsState();
            }
        }

        /// <summary>
        /// After a confirmed delete, only the class-lesson grid is refreshed. The grade grid is
        /// not.
        /// </summary>
        private void DeleteSquadLessonTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_SquadLesson.Current;
            if (sltView != null)
            {
                if (VC4WinFmApp.Confirm("你确定要删除年级【" + sltView.SquadNames + "】的科目【" + sltView.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
                {
                    var rlt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(sltView.Value);
                    if (!rlt.Key)
                        ExUI.ShowErrInfo("课时设置信息删除出错：" + rlt.Text);

                    RefreshSquadLesson();
                    RefreshBtnsState();
                }
            }
        }

        private void ImportSquadLessonTs_Click(object sender, EventArgs e)
        {
        }

        #endregion

        private void AddAssemblageLsnTs_Click(object sender, EventArgs e)
        {
            var editFm = new LessonEditFm_Assemblage();
            editFm.ShowDialog();
            RefreshAssemblageLsn();
            RefreshBtnsState();
        }

        /// <summary>
        /// The assemblage editor receives the lesson through its OldLesson property, while the
        /// odd/even-week editor uses SetOriginalLesson. The two editors are set up differently.
        /// </summary>
        private void EditAssemblageLsnTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_AssemblageLsn.Current;
            if (sltView != null)
            {
                var editFm = new LessonEditFm_Assemblage();
                editFm.OldLesson = sltView.Value;
                editFm.ShowDialog();

                RefreshAssemblageLsn();
                RefreshBtnsState();
            }
        }

        /// <summary>
        /// Same confirm-then-delete flow as the class lesson. The error prefix is read from the
        /// string table instead of a literal.
        /// </summary>
        private void DeleteAssemblageLsnTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_AssemblageLsn.Current;
            if (sltView != null)
            {
                if (VC4WinFmApp.Confirm("你确定要删除年级【" + sltView.SquadNames + "】的科目【" + sltView.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
                {
                    var rlt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(sltView.Value);
                    if (!rlt.Key)
                        ExUI.ShowErrInfo(Strings.x18ZyIKtY(4474) + rlt.Text);

                    RefreshAssemblageLsn();
                    RefreshBtnsState();
                }
            }
        }

        private void ImportAssemblageLsnTs_Click(object sender, EventArgs e)
        {
        }

        #region 奇偶交替课时表

        private void AddSimulOddEvenWeekLsnTs_Click(object sender, EventArgs e)
        {
            var editFm = new LessonEditFm_OddEvenWeek();
            editFm.ShowDialog();
            RefreshSimulOddEvenWeekLsn();
            RefreshBtnsState();
        }

        /// <summary>
        /// The selected lesson is passed through SetOriginalLesson before the modal dialog opens.
        /// The grid is then refreshed, keeping the row order.
        /// </summary>
        private void EditSimulOddEvenWeekLsnTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_SimulOddEvenWeekLsn.Current;
            if (sltView != null)
            {
                var editFm = new LessonEditFm_OddEvenWeek();
                editFm.SetOriginalLesson(sltView.Value);
                editFm.ShowDialog();

                RefreshSimulOddEvenWeekLsn();
                RefreshBtnsState();
            }
        }

        private void DeleteSimulOddEvenWeekLsnTs_Click(object sender, EventArgs e)
        {
            var sltView = gridViewBind_SimulOddEvenWeekLsn.Current;
            if (sltView != null)
            {
                if (VC4WinFmApp.Confirm("你确定要删除年级【" + sltView.SquadNames + "】的科目【" + sltView.SubjectNames + VC4WinFmApp.ProgrameConfirmStr))
                {
                    var rlt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(sltView.Value);
                    if (!rlt.Key)
                        ExUI.ShowErrInfo("课时设置信息删除出错：" + rlt.Text);

                    RefreshSimulOddEvenWeekLsn();
                    RefreshBtnsState();
                }
            }
        }

        /// <summary>
        /// Importing goes through its own modal form. Afterward the grid is refreshed, keeping
        /// existing rows in their order and appending new ones.
        /// </summary>
        private void ImportSimulOddEvenWeekLsnTs_Click(object sender, EventArgs e)
        {
            var editFm = new OddEvenWeekLsnImportFm();
            editFm.ShowDialog();
            RefreshSimulOddEvenWeekLsn();
            RefreshBtnsState();
        }

        #endregion

        #region 上下午分层课

        private void AddDelaminationLsnTs_Click(object sender, EventArgs e)
        {

        }

        private void EditDelaminationLsnTs_Click(object sender, EventArgs e)
        {

        }

        private void DeleteDelaminationLsnTs_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region 选课时间表

        private void AddSelectiveLsnTs_Click(object sender, EventArgs e)
        {

        }

        private void EditSelectiveLsnTs_Click(object sender, EventArgs e)
        {

        }

        private void DeleteSelectiveLsnTs_Click(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// The current row supplies the subject and whether a teacher is already set for the
        /// selector. The chosen teacher is then applied to every selected row. Current is
        /// dereferenced directly, so this relies on RefreshBtnsState disabling the button when
        /// nothing is selected.
        /// </summary>
        private void SltTeacherTs_Click(object sender, EventArgs e)
        {
            var lsn = gridViewBind_GradeStandard.Current.Value;
            var teacher = lsn.Teacher1Id > 0 ? new EnVCTeacher() : null;
            var subject = new EnVCSubject() { AutoId = lsn.Subject1Id };
            // The selector is called with the subject built from the current row's Subject1Id and
            // with the teacher object built above. It returns a result whose Key is true on
            // confirmation and whose Value is the chosen teacher or null.
            var rlt = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, teacher, true);
            if (rlt != null && rlt.Key)
            {
                var gradeLsns = new List<EnVCLesson>();
                foreach (var vlsn in gridViewBind_GradeStandard.SelectedObjects)
                {
                    // Each selected lesson is cloned before Teacher1Id changes, so the rows' own
                    // lesson objects are left unchanged and only LessonSetResource saves the
                    // change. A null Value stores 0.
                    var gLsn = vlsn.Value.Clone();
                    gLsn.Teacher1Id = rlt.Value == null ? 0 : rlt.Value.AutoId;
                    gradeLsns.Add(gLsn);
                }
                // All changed clones are sent in one LessonSetResource call. The refresh then
                // reselects the lesson of the row that was current.
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(gradeLsns);
                RefreshGradeStandardGrid(lsn);
            }
        }

        /// <summary>
        /// Same flow as the teacher selector, but sets Classroom1Id. The selector here is not
        /// narrowed by subject.
        /// </summary>
        private void SltClassroomTs_Click(object sender, EventArgs e)
        {
            var lsn = gridViewBind_GradeStandard.Current.Value;
            var classroom = lsn.Classroom1Id > 0 ? new EnVCClassroom() : null;

            var rlt = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, classroom, true);
            if (rlt != null && rlt.Key)
            {
                var gradeLsns = new List<EnVCLesson>();
                foreach (var vlsn in gridViewBind_GradeStandard.SelectedObjects)
                {
                    var gLsn = vlsn.Value.Clone();
                    gLsn.Classroom1Id = rlt.Value == null ? 0 : rlt.Value.AutoId;
                    gradeLsns.Add(gLsn);
                }
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(gradeLsns);
                RefreshGradeStandardGrid(lsn);
            }            
        }

        private void GradeStandardGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var sltView = gridViewBind_GradeStandard.Current;
            // A negative ColumnIndex means the row header was clicked. Such clicks are ignored, so
            // only cells trigger an action.
            if (sltView != null && e.ColumnIndex >= 0)
            {
                var col = GradeStandardGrid.Columns[e.ColumnIndex];
                // The bound property name decides the action. The teacher column opens the teacher
                // selector, the classroom column opens the classroom selector, and any other
                // column edits the grade-level setting.
                if (col.DataPropertyName == "Teacher1Names")
                    SltTeacherTs.ControlClick();
                else if (col.DataPropertyName == "Classroom1Names")
                    SltClassroomTs.ControlClick();
                else 
                    EditGradeStandardTs.ControlClick();
            }
        }


    }
}
