/*
 * Presents five tabs of base data (grades, squads, subjects, teachers and classrooms), each as a
 * read-only grid wrapped by a GridViewBind binder, with a toolbar for add, edit, delete and, on
 * most tabs, a bulk or wizard dialog. Load creates all five binders and then calls the Init
 * methods, which fetch fresh lists from the managers under VC4WinFmApp.SolutionEngine.BaseDataMng
 * and rebind each grid while keeping the row order the user last saw. Every toolbar handler opens
 * a modal dialog or calls a manager's delete, then reruns the Init method for each grid the action
 * can affect and finally SetSituation. SetSituation is the single place that enables or disables
 * the Edit and Delete buttons, and every grid's selection change leads to it. Closing the form
 * asks the application to synchronise the client module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;
namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    public class Step1_BaseDataMng : Form
    {
        /// <summary>
        /// The five binders stay null until Load assigns them, and SetSituation reads all five at
        /// once, so a selection event from any grid needs every binder to exist; none of the
        /// handlers below may run before Load.
        /// </summary>
        private IGridViewBind<EnVCGrade> GradeViewBind;
        /// <summary>
        /// Despite its name, this binder drives GradeSquadGrid on the squad tab, not the grade tab.
        /// </summary>
        private IGridViewBind<EnVCSquad> GradeSquadViewBind;
        private IGridViewBind<EnVCSubject> SubjectViewBind;
        private IGridViewBind<EnVCTeacher> TeacherViewBind;
        private IGridViewBind<EnVCClassroom> ClassroomViewBind;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage SquadTp;
        private System.Windows.Forms.DataGridView GradeSquadGrid;
        private System.Windows.Forms.TabPage SubjectTp;
        private System.Windows.Forms.DataGridView SubjectGrid;
        private System.Windows.Forms.TabPage TeacherTp;
        private System.Windows.Forms.DataGridView TeacherGrid;
        private System.Windows.Forms.TabPage ClassroomTp;
        private System.Windows.Forms.DataGridView ClassroomGrid;
        /// <summary>
        /// Toolbar mapping: MainTs belongs to the squad tab, toolStrip1 to the grade tab, SubjectTs
        /// to the subject tab, toolStrip2 to the teacher tab and toolStrip3 to the classroom tab.
        /// </summary>
        protected System.Windows.Forms.ToolStrip MainTs;
        protected System.Windows.Forms.ToolStripButton SquadAddTs;
        protected System.Windows.Forms.ToolStripButton SquadEditTs;
        protected System.Windows.Forms.ToolStripButton SquadDeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton SquadWizardTs;
        protected System.Windows.Forms.ToolStrip SubjectTs;
        protected System.Windows.Forms.ToolStripButton SubjectAddTs;
        protected System.Windows.Forms.ToolStripButton SubjectEditTs;
        protected System.Windows.Forms.ToolStripButton SubjectDeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton SubjectAddSomeTs;
        protected System.Windows.Forms.ToolStrip toolStrip2;
        protected System.Windows.Forms.ToolStripButton TeacherAddTs;
        protected System.Windows.Forms.ToolStripButton TeacherEditTs;
        protected System.Windows.Forms.ToolStripButton TeacherDeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton TeacherAddSomeTs;
        protected System.Windows.Forms.ToolStrip toolStrip3;
        protected System.Windows.Forms.ToolStripButton ClassroomAddTs;
        protected System.Windows.Forms.ToolStripButton ClassroomEditTs;
        protected System.Windows.Forms.ToolStripButton ClassroomDeleteTs;
        private System.Windows.Forms.TabPage GradeTp;
        private System.Windows.Forms.DataGridView GradeGrid;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton GradeAddTs;
        protected System.Windows.Forms.ToolStripButton GradeEditTs;
        protected System.Windows.Forms.ToolStripButton GradeDeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton GradeWizardTs;
        /// <summary>
        /// toolStrip4 holds no items and is docked at the top of the form, above the tab control.
        /// </summary>
        protected System.Windows.Forms.ToolStrip toolStrip4;

        /// <summary>
        /// Only the controls are built here; no data is loaded until the Load event fires.
        /// </summary>
        public Step1_BaseDataMng()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The binders must exist before any Init method runs, because each Init reads its binder's
        /// DataSource to recover the previous row order.
        /// </summary>
        private void Step1_BaseDataMng_Load(object sender, EventArgs e)
        {
            // All five binders get identical arguments apart from the grid, so a change to these
            // shared settings reaches every tab.
            GradeViewBind = new GridViewBind<EnVCGrade>(GradeGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            GradeSquadViewBind = new GridViewBind<EnVCSquad>(GradeSquadGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            SubjectViewBind = new GridViewBind<EnVCSubject>(SubjectGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            TeacherViewBind = new GridViewBind<EnVCTeacher>(TeacherGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            ClassroomViewBind = new GridViewBind<EnVCClassroom>(ClassroomGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

            InitGrade();
            InitSquad();
            InitSubject();
            InitTeacher();
            // Init班级 fills the classroom grid from AreaAndClassroomMng.ListClassroom, in the same
            // way as the other Init methods.
            Init班级();

            // The form memory object is created last, after the grids have been bound.
            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);//窗口位置及大小 保存
        }


        /// <summary>
        /// Rebuilds the grade grid from GradeAndSquadMng.ListGrade and keeps the order the user
        /// last saw. It is called from Load, from the grade add, edit and delete handlers and from
        /// the wizard shared with the squad tab.
        /// </summary>
        private void InitGrade()
        {
            // On the first call from Load the grid has no data source yet, so OldIds stays empty
            // and the fresh list is bound in its own order.
            List<long> OldIds = new List<long>();
            if (GradeViewBind.DataSource != null)
            {
                // Only the AutoId values are captured; the old entity objects are thrown away, and
                // the grid is rebound to the freshly loaded instances so edits made in a dialog
                // show up.
                foreach (EnVCGrade entity in GradeViewBind.DataSource)
                {
                    OldIds.Add(entity.AutoId);
                }
            }

            // The old ids must be gathered before Binding runs below, because Binding replaces
            // DataSource and the previous order would be lost.
            IList<EnVCGrade> list = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            // If ListGrade returns an empty list, neither loop adds anything and the grid is bound
            // to an empty list.
            List<EnVCGrade> vciList = new List<EnVCGrade>();
            // Lookup is linear per old id and Contains below is linear too, so a refresh costs
            // roughly old count times new count comparisons; this is fine for base-data sizes.
            foreach (long id in OldIds)
            {
                // Rows that no longer exist in the fresh list are skipped here, so deleted records
                // drop out without a gap and the surviving rows keep their relative order.
                EnVCGrade enVCCourse = TelriRio2.FirstOrDefault(list, o => o.AutoId == id);
                // A null result means the id is no longer among the fresh rows, so that row
                // disappears from the grid.
                if (enVCCourse != null) vciList.Add(enVCCourse);
            }
            foreach (EnVCGrade enVCVCourse in list)
            {
                if (!OldIds.Contains(enVCVCourse.AutoId)) vciList.Add(enVCVCourse); //往后加
            }

            // The grid is bound to a new list on each call, so the selection SetSituation later
            // reads refers to the rebound rows.
            GradeViewBind.Binding(vciList);
        }

        /// <summary>
        /// Same order-keeping refresh as InitGrade, applied to squads.
        /// </summary>
        private void InitSquad()
        {

            List<long> OldIds = new List<long>();
            if (GradeSquadViewBind.DataSource != null)
            {
                foreach (EnVCSquad entity in GradeSquadViewBind.DataSource)
                {
                    OldIds.Add(entity.AutoId);
                }
            }

            // Squads come from the same GradeAndSquadMng as grades, which is why grade edits,
            // grade deletes and the wizard reload this grid too.
            IList<EnVCSquad> list = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
            List<EnVCSquad> vciList = new List<EnVCSquad>();
            foreach (long id in OldIds)
            {
                EnVCSquad enVCCourse = TelriRio2.FirstOrDefault(list, o => o.AutoId == id);
                if (enVCCourse != null) vciList.Add(enVCCourse);
            }
            foreach (EnVCSquad enVCVCourse in list)
            {
                if (!OldIds.Contains(enVCVCourse.AutoId)) vciList.Add(enVCVCourse); //往后加
            }

            GradeSquadViewBind.Binding(vciList);
        }
        /// <summary>
        /// Same order-keeping refresh as InitGrade, applied to subjects.
        /// </summary>
        private void InitSubject()
        {
            List<long> OldIds = new List<long>();
            if (SubjectViewBind.DataSource != null)
            {
                foreach (EnVCSubject entity in SubjectViewBind.DataSource)
                {
                    OldIds.Add(entity.AutoId);
                }
            }

            // Subjects are loaded from SubjectMng.ListSubject; the single and bulk add dialogs and
            // the delete handler all end by calling this method.
            IList<EnVCSubject> list = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            List<EnVCSubject> vciList = new List<EnVCSubject>();
            foreach (long id in OldIds)
            {
                EnVCSubject enVCCourse = TelriRio2.FirstOrDefault(list, o => o.AutoId == id);
                if (enVCCourse != null) vciList.Add(enVCCourse);
            }
            foreach (EnVCSubject enVCVCourse in list)
            {
                if (!OldIds.Contains(enVCVCourse.AutoId)) vciList.Add(enVCVCourse); //往后加
            }

            SubjectViewBind.Binding(vciList);
        }

        /// <summary>
        /// Same order-keeping refresh as InitGrade, but only teachers of the TeacherType.HasLesson kind
        /// are listed, so teachers of other types never appear in this grid.
        /// </summary>
        private void InitTeacher()
        {
            List<long> OldIds = new List<long>();
            if (TeacherViewBind.DataSource != null)
            {
                foreach (EnVCTeacher entity in TeacherViewBind.DataSource)
                {
                    OldIds.Add(entity.AutoId);
                }
            }

            IList<EnVCTeacher> list = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.HasLesson);
            List<EnVCTeacher> vciList = new List<EnVCTeacher>();
            foreach (long id in OldIds)
            {
                EnVCTeacher enVCCourse = TelriRio2.FirstOrDefault(list, o => o.AutoId == id);
                if (enVCCourse != null) vciList.Add(enVCCourse);
            }
            foreach (EnVCTeacher enVCVCourse in list)
            {
                // Rows the grid already showed keep their old positions; rows that are new since
                // the last load go after them, in the order the data layer returned them. For
                // example, with old order [7, 3, 9] and fresh list [3, 5, 7], 9 has been deleted
                // and is dropped, so the result is [7, 3, 5].
                if (!OldIds.Contains(enVCVCourse.AutoId)) vciList.Add(enVCVCourse); //往后加
            }

            TeacherViewBind.Binding(vciList);
        }

        /// <summary>
        /// Same order-keeping refresh as InitGrade, applied to classrooms.
        /// </summary>
        private void Init班级()
        {
            List<long> OldIds = new List<long>();
            if (ClassroomViewBind.DataSource != null)
            {
                foreach (EnVCClassroom entity in ClassroomViewBind.DataSource)
                {
                    OldIds.Add(entity.AutoId);
                }
            }

            // Classrooms come from AreaAndClassroomMng, the same manager the classroom delete
            // handler calls.
            IList<EnVCClassroom> list = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom();
            List<EnVCClassroom> vciList = new List<EnVCClassroom>();
            foreach (long id in OldIds)
            {
                EnVCClassroom enVCCourse = TelriRio2.FirstOrDefault(list, o => o.AutoId == id);
                if (enVCCourse != null) vciList.Add(enVCCourse);
            }
            foreach (EnVCClassroom enVCVCourse in list)
            {
                if (!OldIds.Contains(enVCVCourse.AutoId)) vciList.Add(enVCVCourse); //往后加
            }

            ClassroomViewBind.Binding(vciList.ToList());
        }


        /// <summary>
        /// Double-click goes through the Edit button, so an edit never opens while that button is
        /// disabled for lack of a selection.
        /// </summary>
        private void GradeGrid_DoubleClick(object sender, EventArgs e)
        {
            GradeEditTs.ControlClick();

        }
        /// <summary>
        /// The remaining double-click handlers route the same way, each to the Edit button of its
        /// own tab.
        /// </summary>
        private void GradeSquadGrid_DoubleClick(object sender, EventArgs e)
        {
            SquadEditTs.ControlClick();
        }
        private void SubjectGrid_DoubleClick(object sender, EventArgs e)
        {
            SubjectEditTs.ControlClick();
        }
        private void TeacherGrid_DoubleClick(object sender, EventArgs e)
        {
            TeacherEditTs.ControlClick();
        }
        private void ClassroomGrid_DoubleClick(object sender, EventArgs e)
        {
            ClassroomEditTs.ControlClick();
        }

        /// <summary>
        /// Every grid's SelectionChanged is wired to this handler, not only ClassroomGrid.
        /// </summary>
        private void ClassroomGrid_SelectionChanged(object sender, EventArgs e)
        {
            SetSituation();
        }

        /// <summary>
        /// One handler serves the SelectionChanged event of all five grids, so it recomputes every
        /// tab's Edit and Delete buttons at once rather than only the grid that changed. Delete
        /// always follows Edit's enabled state, so both require a selection.
        /// </summary>
        private void SetSituation()
        {
            // Example: with no row selected in GradeGrid, HasSelected is false and both
            // GradeEditTs and GradeDeleteTs turn off. The Add and wizard buttons are never touched
            // here, so they stay enabled.
            GradeEditTs.Enabled = GradeViewBind.HasSelected;
            GradeDeleteTs.Enabled = GradeEditTs.Enabled;

            SquadEditTs.Enabled = GradeSquadViewBind.HasSelected;
            SquadDeleteTs.Enabled = SquadEditTs.Enabled;

            SubjectEditTs.Enabled = SubjectViewBind.HasSelected;
            SubjectDeleteTs.Enabled = SubjectEditTs.Enabled;

            TeacherEditTs.Enabled = TeacherViewBind.HasSelected;
            TeacherDeleteTs.Enabled = TeacherEditTs.Enabled;

            ClassroomEditTs.Enabled = ClassroomViewBind.HasSelected;
            ClassroomDeleteTs.Enabled = ClassroomEditTs.Enabled;
        }

        #region GradeClass

        /// <summary>
        /// The grid is refreshed whatever the dialog result was, so a cancelled add simply reloads
        /// unchanged data.
        /// </summary>
        private void GradeAddTs_Click(object sender, EventArgs e)
        {
            // The dialog gets no entity, which is what separates an add from an edit in the
            // handler below.
            GradeEditFm frm = new GradeEditFm();
            frm.ShowDialog();
            // Only grades are reloaded after an add, unlike an edit, which also reloads squads.
            InitGrade();
            SetSituation();
        }

        /// <summary>
        /// Squads are refreshed too, because squad rows are listed alongside their grade and a
        /// grade edit can change what that grid shows.
        /// </summary>
        private void GradeEditTs_Click(object sender, EventArgs e)
        {
            GradeEditFm frm = new GradeEditFm();
            // The grade must be handed to the dialog before ShowDialog, because ShowDialog blocks
            // until the dialog closes.
            frm.SetGrade(GradeViewBind.Current);
            frm.ShowDialog();
            InitGrade();
            InitSquad();
            SetSituation();
        }

        /// <summary>
        /// GradeGrid has MultiSelect off, so only Current is deleted. The grids are refreshed even
        /// when the delete fails, so they always reflect the stored state afterwards.
        /// </summary>
        private void GradeDeleteTs_Click(object sender, EventArgs e)
        {
            // Current is read once and the same entity serves both the confirmation text and
            // DeleteGrade.
            var ent = GradeViewBind.Current;
            // If the user declines, nothing is deleted or reloaded and the buttons keep their
            // state.
            if (VC4WinFmApp.Confirm("确认要删除 " + ent.Name + VC4WinFmApp.ProgrameConfirmStr))
            {
                // A failed delete reports result.Text but is not thrown; the confirm dialog has
                // already closed by then.
                var result = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteGrade(ent);
                // result.Key reports success and result.Text carries the reason shown on failure.
                if (!result.Key) ExUI.ShowErrInfo("删除失败．" + result.Text);
                InitGrade();
                InitSquad();
                SetSituation();
            }
        }

        #endregion

        #region SquadClass

        /// <summary>
        /// Only squads are reloaded after a squad add; the grade grid is left as it was.
        /// </summary>
        private void SquadAddTs_Click(object sender, EventArgs e)
        {
            SquadEditFm frm = new SquadEditFm();
            frm.ShowDialog();
            InitSquad();
            SetSituation();
        }

        private void SquadEditTs_Click(object sender, EventArgs e)
        {
            SquadEditFm frm = new SquadEditFm();
            // The selected squad is handed over before the modal dialog opens, as in the grade
            // edit.
            frm.SetEditedSquad(GradeSquadViewBind.Current);
            frm.ShowDialog();
            InitSquad();
            SetSituation();
        }
        /// <summary>
        /// Each selected squad is deleted on its own. One failure shows an error and the loop
        /// continues with the rest, so a partial delete is possible and the refresh below shows
        /// what remains.
        /// </summary>
        private void SquadDeleteTs_Click(object sender, EventArgs e)
        {
            // The confirmation names every selected squad in one message, because GradeSquadGrid
            // allows multi-select, unlike GradeGrid.
            string name = ViewEntityHelper.GetAllName(GradeSquadViewBind.SelectedObjects);
            if (VC4WinFmApp.Confirm("确认要删除 " + name + VC4WinFmApp.ProgrameConfirmStr))
            {
                // The grid is not rebound until the loop ends, so the selected rows stay in place
                // while they are being deleted.
                foreach (var item in GradeSquadViewBind.SelectedObjects)
                {
                    var result = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteSquad(item);
                    if (!result.Key) ExUI.ShowErrInfo("删除失败．" + result.Text);
                }
                // The reload runs whether every delete, some of them or none succeeded.
                InitSquad();
                SetSituation();
            }
        }

        #endregion

        #region GradeAndSquadWizard

        /// <summary>
        /// The Grade tab's wizard button is also wired to this handler, so the same wizard opens
        /// from either tab.
        /// </summary>
        private void SquadWizardTs_Click(object sender, EventArgs e)
        {
            var frm = new SquadWizardFm() { };
            // ShowDialog blocks until the wizard closes, so the reloads below see whatever it
            // saved.
            frm.ShowDialog();
            InitGrade();//虽然此方法象征的是班级方案管理,但是级组的增改,用到的是这个功能,所以需要同时刷新以下级别和班级
            InitSquad();
            SetSituation();
        }

        #endregion

        #region SubjectClass

        private void SubjectAddTs_Click(object sender, EventArgs e)
        {
            // The same SubjectEditFm serves add and edit; only the edit path calls SetSubject
            // first.
            SubjectEditFm frm = new SubjectEditFm();
            frm.ShowDialog();
            InitSubject();
            SetSituation();
        }

        private void SubjectEditTs_Click(object sender, EventArgs e)
        {
            SubjectEditFm frm = new SubjectEditFm();
            // The current subject is handed over before the dialog is shown modally.
            frm.SetSubject(SubjectViewBind.Current);
            frm.ShowDialog();
            InitSubject();
            SetSituation();
        }

        /// <summary>
        /// Like the squad delete, each selected item is tried separately and failures do not stop
        /// the loop.
        /// </summary>
        private void SubjectDeleteTs_Click(object sender, EventArgs e)
        {
            string name = ViewEntityHelper.GetAllName(SubjectViewBind.SelectedObjects);
            if (VC4WinFmApp.Confirm("确认要删除 " + name + VC4WinFmApp.ProgrameConfirmStr))
            {
                foreach (var item in SubjectViewBind.SelectedObjects)
                {
                    // Each subject is deleted through SubjectMng, and the result is checked before
                    // the next item is tried.
                    var result = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.DeleteSubject(item);
                    if (!result.Key) ExUI.ShowErrInfo("删除失败．" + result.Text);
                }
                InitSubject();
                SetSituation();
            }
        }
        #endregion

        /// <summary>
        /// The bulk add dialog comes from the S1_BaseDataMng namespace, and only the subject grid
        /// is reloaded afterwards.
        /// </summary>
        private void SubjectAddSomeTs_Click(object sender, EventArgs e)
        {
            var frm = new S1_BaseDataMng.SubjectAddSomeFm { };
            frm.ShowDialog();
            InitSubject();
            SetSituation();
        }

        #region TeacherClass

        private void TeacherAddTs_Click(object sender, EventArgs e)
        {
            // No teacher is handed over, so the dialog opens for a new entry.
            TeacherEditFm frm = new TeacherEditFm();
            frm.ShowDialog();
            InitTeacher();
            SetSituation();
        }

        private void TeacherEditTs_Click(object sender, EventArgs e)
        {
            TeacherEditFm frm = new TeacherEditFm();
            // The selected teacher is handed over through SetOldTeacher before the modal dialog
            // opens.
            frm.SetOldTeacher(TeacherViewBind.Current);
            frm.ShowDialog();
            InitTeacher();
            SetSituation();
        }

        /// <summary>
        /// Each selected teacher is tried separately, and one failed delete does not stop the rest.
        /// </summary>
        private void TeacherDeleteTs_Click(object sender, EventArgs e)
        {
            string name = ViewEntityHelper.GetAllName(TeacherViewBind.SelectedObjects);
            if (VC4WinFmApp.Confirm("确认要删除 " + name + VC4WinFmApp.ProgrameConfirmStr))
            {
                foreach (var item in TeacherViewBind.SelectedObjects)
                {
                    // Deletes go through TeacherMng, the same manager that lists the teachers in
                    // InitTeacher.
                    var result = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.DeleteTeacher(item);
                    if (!result.Key) ExUI.ShowErrInfo("删除失败．" + result.Text);
                }
                InitTeacher();
                SetSituation();
            }
        }
        #endregion

        /// <summary>
        /// The teacher tab's bulk button opens TeacherWizardFm and reloads only the teacher grid.
        /// </summary>
        private void TeacherAddSomeTs_Click(object sender, EventArgs e)
        {
            var frm = new TeacherWizardFm() { };
            frm.ShowDialog();
            InitTeacher();
            SetSituation();
        }

        #region Class1Class

        private void ClassroomAddTs_Click(object sender, EventArgs e)
        {
            // The classroom tab has no bulk button, so this dialog and the edit below are its only
            // ways to add or change rows.
            ClassroomEditFm frm = new ClassroomEditFm();
            frm.ShowDialog();
            Init班级();
            SetSituation();
        }

        private void ClassroomEditTs_Click(object sender, EventArgs e)
        {
            ClassroomEditFm frm = new ClassroomEditFm();
            // SetOldClassroom receives the current classroom before ShowDialog blocks.
            frm.SetOldClassroom(ClassroomViewBind.Current);
            frm.ShowDialog();
            Init班级();
            SetSituation();
        }

        /// <summary>
        /// Each selected classroom is tried separately, and one failed delete does not stop the
        /// rest.
        /// </summary>
        private void ClassroomDeleteTs_Click(object sender, EventArgs e)
        {
            string name = ViewEntityHelper.GetAllName(ClassroomViewBind.SelectedObjects);
            if (VC4WinFmApp.Confirm("确认要删除 " + name + VC4WinFmApp.ProgrameConfirmStr))
            {
                foreach (var item in ClassroomViewBind.SelectedObjects)
                {
                    // A failed classroom delete shows its result.Text and the loop goes on to the
                    // next selected item.
                    var result = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.DeleteClassroom(item);
                    if (!result.Key) ExUI.ShowErrInfo("删除失败．" + result.Text);
                }
                Init班级();
                SetSituation();
            }
        }
        #endregion

        /// <summary>
        /// The sync runs on every close attempt, and it does not set e.Cancel, so it cannot keep
        /// the form open.
        /// </summary>
        private void Step1_BaseDataMng_FormClosing(object sender, FormClosingEventArgs e)
        {
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        /// <summary>
        /// When disposing is true, the components container is disposed first if it exists, and the
        /// base Form then disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tabs in the order grade, squad, subject, teacher, classroom, and wires every
        /// grid's SelectionChanged to ClassroomGrid_SelectionChanged and GradeWizardTs to
        /// SquadWizardTs_Click. Only GradeGrid sets MultiSelect to false, so the other four grids
        /// allow several rows to be selected; that is why their delete handlers loop over
        /// SelectedObjects while the grade delete uses Current.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GradeTp = new System.Windows.Forms.TabPage();
            this.GradeGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.GradeAddTs = new System.Windows.Forms.ToolStripButton();
            this.GradeEditTs = new System.Windows.Forms.ToolStripButton();
            this.GradeDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.GradeWizardTs = new System.Windows.Forms.ToolStripButton();
            this.SquadTp = new System.Windows.Forms.TabPage();
            this.GradeSquadGrid = new System.Windows.Forms.DataGridView();
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.SquadAddTs = new System.Windows.Forms.ToolStripButton();
            this.SquadEditTs = new System.Windows.Forms.ToolStripButton();
            this.SquadDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SquadWizardTs = new System.Windows.Forms.ToolStripButton();
            this.SubjectTp = new System.Windows.Forms.TabPage();
            this.SubjectGrid = new System.Windows.Forms.DataGridView();
            this.SubjectTs = new System.Windows.Forms.ToolStrip();
            this.SubjectAddTs = new System.Windows.Forms.ToolStripButton();
            this.SubjectEditTs = new System.Windows.Forms.ToolStripButton();
            this.SubjectDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SubjectAddSomeTs = new System.Windows.Forms.ToolStripButton();
            this.TeacherTp = new System.Windows.Forms.TabPage();
            this.TeacherGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.TeacherAddTs = new System.Windows.Forms.ToolStripButton();
            this.TeacherEditTs = new System.Windows.Forms.ToolStripButton();
            this.TeacherDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TeacherAddSomeTs = new System.Windows.Forms.ToolStripButton();
            this.ClassroomTp = new System.Windows.Forms.TabPage();
            this.ClassroomGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.ClassroomAddTs = new System.Windows.Forms.ToolStripButton();
            this.ClassroomEditTs = new System.Windows.Forms.ToolStripButton();
            this.ClassroomDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.tabControl1.SuspendLayout();
            this.GradeTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeGrid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SquadTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeSquadGrid)).BeginInit();
            this.MainTs.SuspendLayout();
            this.SubjectTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).BeginInit();
            this.SubjectTs.SuspendLayout();
            this.TeacherTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.ClassroomTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GradeTp);
            this.tabControl1.Controls.Add(this.SquadTp);
            this.tabControl1.Controls.Add(this.SubjectTp);
            this.tabControl1.Controls.Add(this.TeacherTp);
            this.tabControl1.Controls.Add(this.ClassroomTp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1452, 863);
            this.tabControl1.TabIndex = 16;
            // 
            // GradeTp
            // 
            this.GradeTp.Controls.Add(this.GradeGrid);
            this.GradeTp.Controls.Add(this.toolStrip1);
            this.GradeTp.Location = new System.Drawing.Point(8, 39);
            this.GradeTp.Margin = new System.Windows.Forms.Padding(6);
            this.GradeTp.Name = "GradeTp";
            this.GradeTp.Padding = new System.Windows.Forms.Padding(6);
            this.GradeTp.Size = new System.Drawing.Size(1436, 816);
            this.GradeTp.TabIndex = 6;
            this.GradeTp.Text = "";
            this.GradeTp.UseVisualStyleBackColor = true;
            // 
            // GradeGrid
            // 
            this.GradeGrid.AllowUserToAddRows = false;
            this.GradeGrid.AllowUserToDeleteRows = false;
            this.GradeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeGrid.Location = new System.Drawing.Point(6, 44);
            this.GradeGrid.Margin = new System.Windows.Forms.Padding(6);
            this.GradeGrid.MultiSelect = false;
            this.GradeGrid.Name = "GradeGrid";
            this.GradeGrid.ReadOnly = true;
            this.GradeGrid.RowTemplate.Height = 23;
            this.GradeGrid.Size = new System.Drawing.Size(1424, 766);
            this.GradeGrid.TabIndex = 7;
            this.GradeGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.GradeGrid.DoubleClick += new System.EventHandler(this.GradeGrid_DoubleClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GradeAddTs,
            this.GradeEditTs,
            this.GradeDeleteTs,
            this.toolStripSeparator4,
            this.GradeWizardTs});
            this.toolStrip1.Location = new System.Drawing.Point(6, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(1424, 38);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // GradeAddTs
            // 
            this.GradeAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeAddTs.Name = "GradeAddTs";
            this.GradeAddTs.Size = new System.Drawing.Size(66, 35);
            this.GradeAddTs.Text = "";
            this.GradeAddTs.Click += new System.EventHandler(this.GradeAddTs_Click);
            // 
            // GradeEditTs
            // 
            this.GradeEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeEditTs.Name = "GradeEditTs";
            this.GradeEditTs.Size = new System.Drawing.Size(66, 35);
            this.GradeEditTs.Text = "";
            this.GradeEditTs.Click += new System.EventHandler(this.GradeEditTs_Click);
            // 
            // GradeDeleteTs
            // 
            this.GradeDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeDeleteTs.Name = "GradeDeleteTs";
            this.GradeDeleteTs.Size = new System.Drawing.Size(66, 35);
            this.GradeDeleteTs.Text = "";
            this.GradeDeleteTs.Click += new System.EventHandler(this.GradeDeleteTs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 38);
            // 
            // GradeWizardTs
            // 
            this.GradeWizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeWizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeWizardTs.Name = "GradeWizardTs";
            this.GradeWizardTs.Size = new System.Drawing.Size(114, 35);
            this.GradeWizardTs.Text = "";
            this.GradeWizardTs.Click += new System.EventHandler(this.SquadWizardTs_Click);
            // 
            // SquadTp
            // 
            this.SquadTp.Controls.Add(this.GradeSquadGrid);
            this.SquadTp.Controls.Add(this.MainTs);
            this.SquadTp.Location = new System.Drawing.Point(8, 39);
            this.SquadTp.Margin = new System.Windows.Forms.Padding(6);
            this.SquadTp.Name = "SquadTp";
            this.SquadTp.Padding = new System.Windows.Forms.Padding(6);
            this.SquadTp.Size = new System.Drawing.Size(1436, 816);
            this.SquadTp.TabIndex = 0;
            this.SquadTp.Text = "";
            this.SquadTp.UseVisualStyleBackColor = true;
            // 
            // GradeSquadGrid
            // 
            this.GradeSquadGrid.AllowUserToAddRows = false;
            this.GradeSquadGrid.AllowUserToDeleteRows = false;
            this.GradeSquadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeSquadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeSquadGrid.Location = new System.Drawing.Point(6, 44);
            this.GradeSquadGrid.Margin = new System.Windows.Forms.Padding(6);
            this.GradeSquadGrid.Name = "GradeSquadGrid";
            this.GradeSquadGrid.ReadOnly = true;
            this.GradeSquadGrid.RowTemplate.Height = 23;
            this.GradeSquadGrid.Size = new System.Drawing.Size(1424, 766);
            this.GradeSquadGrid.TabIndex = 5;
            this.GradeSquadGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.GradeSquadGrid.DoubleClick += new System.EventHandler(this.GradeSquadGrid_DoubleClick);
            // 
            // MainTs
            // 
            this.MainTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SquadAddTs,
            this.SquadEditTs,
            this.SquadDeleteTs,
            this.toolStripSeparator1,
            this.SquadWizardTs});
            this.MainTs.Location = new System.Drawing.Point(6, 6);
            this.MainTs.Name = "MainTs";
            this.MainTs.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.MainTs.Size = new System.Drawing.Size(1424, 38);
            this.MainTs.TabIndex = 6;
            this.MainTs.Text = "toolStrip1";
            // 
            // SquadAddTs
            // 
            this.SquadAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadAddTs.Name = "SquadAddTs";
            this.SquadAddTs.Size = new System.Drawing.Size(66, 35);
            this.SquadAddTs.Text = "";
            this.SquadAddTs.Click += new System.EventHandler(this.SquadAddTs_Click);
            // 
            // SquadEditTs
            // 
            this.SquadEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadEditTs.Name = "SquadEditTs";
            this.SquadEditTs.Size = new System.Drawing.Size(66, 35);
            this.SquadEditTs.Text = "";
            this.SquadEditTs.Click += new System.EventHandler(this.SquadEditTs_Click);
            // 
            // SquadDeleteTs
            // 
            this.SquadDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadDeleteTs.Name = "SquadDeleteTs";
            this.SquadDeleteTs.Size = new System.Drawing.Size(66, 35);
            this.SquadDeleteTs.Text = "";
            this.SquadDeleteTs.Click += new System.EventHandler(this.SquadDeleteTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // SquadWizardTs
            // 
            this.SquadWizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadWizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadWizardTs.Name = "SquadWizardTs";
            this.SquadWizardTs.Size = new System.Drawing.Size(114, 35);
            this.SquadWizardTs.Text = "";
            this.SquadWizardTs.Click += new System.EventHandler(this.SquadWizardTs_Click);
            // 
            // SubjectTp
            // 
            this.SubjectTp.Controls.Add(this.SubjectGrid);
            this.SubjectTp.Controls.Add(this.SubjectTs);
            this.SubjectTp.Location = new System.Drawing.Point(8, 39);
            this.SubjectTp.Margin = new System.Windows.Forms.Padding(6);
            this.SubjectTp.Name = "SubjectTp";
            this.SubjectTp.Padding = new System.Windows.Forms.Padding(6);
            this.SubjectTp.Size = new System.Drawing.Size(1436, 816);
            this.SubjectTp.TabIndex = 3;
            this.SubjectTp.Text = "";
            this.SubjectTp.UseVisualStyleBackColor = true;
            // 
            // SubjectGrid
            // 
            this.SubjectGrid.AllowUserToAddRows = false;
            this.SubjectGrid.AllowUserToDeleteRows = false;
            this.SubjectGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SubjectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubjectGrid.Location = new System.Drawing.Point(6, 44);
            this.SubjectGrid.Margin = new System.Windows.Forms.Padding(6);
            this.SubjectGrid.Name = "SubjectGrid";
            this.SubjectGrid.ReadOnly = true;
            this.SubjectGrid.RowTemplate.Height = 23;
            this.SubjectGrid.Size = new System.Drawing.Size(1424, 766);
            this.SubjectGrid.TabIndex = 6;
            this.SubjectGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.SubjectGrid.DoubleClick += new System.EventHandler(this.SubjectGrid_DoubleClick);
            // 
            // SubjectTs
            // 
            this.SubjectTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.SubjectTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SubjectAddTs,
            this.SubjectEditTs,
            this.SubjectDeleteTs,
            this.toolStripSeparator2,
            this.SubjectAddSomeTs});
            this.SubjectTs.Location = new System.Drawing.Point(6, 6);
            this.SubjectTs.Name = "SubjectTs";
            this.SubjectTs.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.SubjectTs.Size = new System.Drawing.Size(1424, 38);
            this.SubjectTs.TabIndex = 7;
            this.SubjectTs.Text = "toolStrip1";
            // 
            // SubjectAddTs
            // 
            this.SubjectAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectAddTs.Name = "SubjectAddTs";
            this.SubjectAddTs.Size = new System.Drawing.Size(66, 35);
            this.SubjectAddTs.Text = "";
            this.SubjectAddTs.Click += new System.EventHandler(this.SubjectAddTs_Click);
            // 
            // SubjectEditTs
            // 
            this.SubjectEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectEditTs.Name = "SubjectEditTs";
            this.SubjectEditTs.Size = new System.Drawing.Size(66, 35);
            this.SubjectEditTs.Text = "";
            this.SubjectEditTs.Click += new System.EventHandler(this.SubjectEditTs_Click);
            // 
            // SubjectDeleteTs
            // 
            this.SubjectDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectDeleteTs.Name = "SubjectDeleteTs";
            this.SubjectDeleteTs.Size = new System.Drawing.Size(66, 35);
            this.SubjectDeleteTs.Text = "";
            this.SubjectDeleteTs.Click += new System.EventHandler(this.SubjectDeleteTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // SubjectAddSomeTs
            // 
            this.SubjectAddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectAddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectAddSomeTs.Name = "SubjectAddSomeTs";
            this.SubjectAddSomeTs.Size = new System.Drawing.Size(114, 35);
            this.SubjectAddSomeTs.Text = "";
            this.SubjectAddSomeTs.Click += new System.EventHandler(this.SubjectAddSomeTs_Click);
            // 
            // TeacherTp
            // 
            this.TeacherTp.Controls.Add(this.TeacherGrid);
            this.TeacherTp.Controls.Add(this.toolStrip2);
            this.TeacherTp.Location = new System.Drawing.Point(8, 39);
            this.TeacherTp.Margin = new System.Windows.Forms.Padding(6);
            this.TeacherTp.Name = "TeacherTp";
            this.TeacherTp.Padding = new System.Windows.Forms.Padding(6);
            this.TeacherTp.Size = new System.Drawing.Size(1436, 791);
            this.TeacherTp.TabIndex = 4;
            this.TeacherTp.Text = "";
            this.TeacherTp.UseVisualStyleBackColor = true;
            // 
            // TeacherGrid
            // 
            this.TeacherGrid.AllowUserToAddRows = false;
            this.TeacherGrid.AllowUserToDeleteRows = false;
            this.TeacherGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TeacherGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeacherGrid.Location = new System.Drawing.Point(6, 44);
            this.TeacherGrid.Margin = new System.Windows.Forms.Padding(6);
            this.TeacherGrid.Name = "TeacherGrid";
            this.TeacherGrid.ReadOnly = true;
            this.TeacherGrid.RowTemplate.Height = 23;
            this.TeacherGrid.Size = new System.Drawing.Size(1424, 741);
            this.TeacherGrid.TabIndex = 6;
            this.TeacherGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.TeacherGrid.DoubleClick += new System.EventHandler(this.TeacherGrid_DoubleClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TeacherAddTs,
            this.TeacherEditTs,
            this.TeacherDeleteTs,
            this.toolStripSeparator3,
            this.TeacherAddSomeTs});
            this.toolStrip2.Location = new System.Drawing.Point(6, 6);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip2.Size = new System.Drawing.Size(1424, 38);
            this.toolStrip2.TabIndex = 7;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // TeacherAddTs
            // 
            this.TeacherAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherAddTs.Name = "TeacherAddTs";
            this.TeacherAddTs.Size = new System.Drawing.Size(66, 35);
            this.TeacherAddTs.Text = "";
            this.TeacherAddTs.Click += new System.EventHandler(this.TeacherAddTs_Click);
            // 
            // TeacherEditTs
            // 
            this.TeacherEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherEditTs.Name = "TeacherEditTs";
            this.TeacherEditTs.Size = new System.Drawing.Size(66, 35);
            this.TeacherEditTs.Text = "";
            this.TeacherEditTs.Click += new System.EventHandler(this.TeacherEditTs_Click);
            // 
            // TeacherDeleteTs
            // 
            this.TeacherDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherDeleteTs.Name = "TeacherDeleteTs";
            this.TeacherDeleteTs.Size = new System.Drawing.Size(66, 35);
            this.TeacherDeleteTs.Text = "";
            this.TeacherDeleteTs.Click += new System.EventHandler(this.TeacherDeleteTs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 38);
            // 
            // TeacherAddSomeTs
            // 
            this.TeacherAddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherAddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherAddSomeTs.Name = "TeacherAddSomeTs";
            this.TeacherAddSomeTs.Size = new System.Drawing.Size(114, 35);
            this.TeacherAddSomeTs.Text = "";
            this.TeacherAddSomeTs.Click += new System.EventHandler(this.TeacherAddSomeTs_Click);
            // 
            // ClassroomTp
            // 
            this.ClassroomTp.Controls.Add(this.ClassroomGrid);
            this.ClassroomTp.Controls.Add(this.toolStrip3);
            this.ClassroomTp.Location = new System.Drawing.Point(8, 39);
            this.ClassroomTp.Margin = new System.Windows.Forms.Padding(6);
            this.ClassroomTp.Name = "ClassroomTp";
            this.ClassroomTp.Padding = new System.Windows.Forms.Padding(6);
            this.ClassroomTp.Size = new System.Drawing.Size(1436, 791);
            this.ClassroomTp.TabIndex = 5;
            this.ClassroomTp.Text = "";
            this.ClassroomTp.UseVisualStyleBackColor = true;
            // 
            // ClassroomGrid
            // 
            this.ClassroomGrid.AllowUserToAddRows = false;
            this.ClassroomGrid.AllowUserToDeleteRows = false;
            this.ClassroomGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ClassroomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClassroomGrid.Location = new System.Drawing.Point(6, 44);
            this.ClassroomGrid.Margin = new System.Windows.Forms.Padding(6);
            this.ClassroomGrid.Name = "ClassroomGrid";
            this.ClassroomGrid.ReadOnly = true;
            this.ClassroomGrid.RowTemplate.Height = 23;
            this.ClassroomGrid.Size = new System.Drawing.Size(1424, 741);
            this.ClassroomGrid.TabIndex = 6;
            this.ClassroomGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.ClassroomGrid.DoubleClick += new System.EventHandler(this.ClassroomGrid_DoubleClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClassroomAddTs,
            this.ClassroomEditTs,
            this.ClassroomDeleteTs});
            this.toolStrip3.Location = new System.Drawing.Point(6, 6);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip3.Size = new System.Drawing.Size(1424, 38);
            this.toolStrip3.TabIndex = 7;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // ClassroomAddTs
            // 
            this.ClassroomAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomAddTs.Name = "ClassroomAddTs";
            this.ClassroomAddTs.Size = new System.Drawing.Size(66, 35);
            this.ClassroomAddTs.Text = "";
            this.ClassroomAddTs.Click += new System.EventHandler(this.ClassroomAddTs_Click);
            // 
            // ClassroomEditTs
            // 
            this.ClassroomEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomEditTs.Name = "ClassroomEditTs";
            this.ClassroomEditTs.Size = new System.Drawing.Size(66, 35);
            this.ClassroomEditTs.Text = "";
            this.ClassroomEditTs.Click += new System.EventHandler(this.ClassroomEditTs_Click);
            // 
            // ClassroomDeleteTs
            // 
            this.ClassroomDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomDeleteTs.Name = "ClassroomDeleteTs";
            this.ClassroomDeleteTs.Size = new System.Drawing.Size(66, 35);
            this.ClassroomDeleteTs.Text = "";
            this.ClassroomDeleteTs.Click += new System.EventHandler(this.ClassroomDeleteTs_Click);
            // 
            // toolStrip4
            // 
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip4.Size = new System.Drawing.Size(1452, 25);
            this.toolStrip4.TabIndex = 17;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // Step1_BaseDataMng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1452, 888);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip4);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "Step1_BaseDataMng";
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Step1_BaseDataMng_FormClosing);
            this.Load += new System.EventHandler(this.Step1_BaseDataMng_Load);
            this.tabControl1.ResumeLayout(false);
            this.GradeTp.ResumeLayout(false);
            this.GradeTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeGrid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.SquadTp.ResumeLayout(false);
            this.SquadTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeSquadGrid)).EndInit();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.SubjectTp.ResumeLayout(false);
            this.SubjectTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).EndInit();
            this.SubjectTs.ResumeLayout(false);
            this.SubjectTs.PerformLayout();
            this.TeacherTp.ResumeLayout(false);
            this.TeacherTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ClassroomTp.ResumeLayout(false);
            this.ClassroomTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
