/*
 * Shows a five-tab window for editing grades, squads, subjects, teachers and classrooms, each tab
 * holding a read-only grid under a toolbar. The Load handler creates the five grid bindings and
 * fills every grid. After that, each toolbar action either opens a modal dialog or calls a delete
 * service, then reruns the matching Load method and UpdateUI. Each Load method fetches the full
 * list from the service and rebinds it, keeping rows already on screen in their old order. Grade
 * edits, grade deletes and the squad wizard also reload the squad grid, and UpdateUI recomputes
 * every tab's edit and delete buttons from the bindings' selection state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using Data.Common;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng
{
    /// <summary>
    /// Five tabs of base data. Each tab pairs a grid with an IGridViewBind, and every change
    /// reloads that grid from the service rather than editing rows in place.
    /// </summary>
    public class BaseDataMngFm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only builds the controls. The five binding fields stay null until the Load event, so any
        /// handler that touches a binding depends on Load having run first.
        /// </summary>
        public BaseDataMngFm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each binding is created in the Load handler, so these fields are null until the form has
        /// loaded.
        /// </summary>
        private IGridViewBind<EnVCGrade> gradeGridViewBind;
        /// <summary>
        /// Squad binding. Besides the squad actions, it is also reloaded by grade edit, grade
        /// delete and both wizard buttons that reach SquadWizardTs_Click.
        /// </summary>
        private IGridViewBind<EnVCSquad> gradeSquadGridViewBind;
        private IGridViewBind<EnVCSubject> subjectGridBind;
        private IGridViewBind<EnVCTeacher> teacherGridViewBind;
        private IGridViewBind<EnVCClassroom> classroomGridViewBind;

        /// <summary>
        /// Wired to the form's Load event in InitializeComponent, so it runs once before the form
        /// is first shown. It creates the bindings, fills the grids, sets the initial button states
        /// and then restores the saved layout, in that order.
        /// </summary>
        private void BaseDataMngFm_Load(object sender, System.EventArgs e)
        {
            // Every binding must exist before the Load calls below, since each Load reads its
            // binding's DataSource and would fail on a null field.
            this.gradeGridViewBind = new GridViewBind<EnVCGrade>(this.GradeGrid, VC4WinFmApp.UserEnv.UserConfig, VC4WinFmApp.BindToExcel, 0, null);
            this.gradeSquadGridViewBind = new GridViewBind<EnVCSquad>(this.GradeSquadGrid, VC4WinFmApp.UserEnv.UserConfig, VC4WinFmApp.BindToExcel, 0, null);
            this.subjectGridBind = new GridViewBind<EnVCSubject>(this.SubjectGrid, VC4WinFmApp.UserEnv.UserConfig, VC4WinFmApp.BindToExcel, 0, null);
            this.teacherGridViewBind = new GridViewBind<EnVCTeacher>(this.TeacherGrid, VC4WinFmApp.UserEnv.UserConfig, VC4WinFmApp.BindToExcel, 0, null);
            this.classroomGridViewBind = new GridViewBind<EnVCClassroom>(this.ClassroomGrid, VC4WinFmApp.UserEnv.UserConfig, VC4WinFmApp.BindToExcel, 0, null);

            this.LoadGradeGridViewBind();
            this.LoadGradeSquadGridView();
            this.LoadSubjectGridBind();
            this.LoadTeacherGridViewBind();
            this.LoadClassroomGridViewBind();
            // UpdateUI reads HasSelected on all five bindings, so it can only run after every
            // binding has been created and bound.
            this.UpdateUI();

            // Created after all grids are bound, so the layout it restores applies to filled
            // grids.
            new FormMemoryImpl(this, VC4WinFmApp.ClientAppConfig);
        }

        /// <summary>
        /// Reloads grades from the service and rebinds while keeping the grid's current row order.
        /// The other four Load methods follow the same pattern for their own entity.
        /// </summary>
        private void LoadGradeGridViewBind()
        {
            // Holds the AutoIds in the order the grid shows them now. Those ids are the only link
            // between the old rows and the freshly fetched ones.
            var lastAutoIds = new List<long>();
            // DataSource is null before the first Binding, so on the first load lastAutoIds stays
            // empty and the grid takes the service order unchanged.
            if (this.gradeGridViewBind.DataSource != null)
            {
                foreach (var viewEntity in this.gradeGridViewBind.DataSource)
                {
                    lastAutoIds.Add(viewEntity.AutoId);
                }
            }
            // The service returns the complete current list. The grid is rebound to these returned
            // entities, not to the entities that were shown before.
            var vEnt = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            var newList = new List<EnVCGrade>();
            // Rows that were shown before come first, in their old order. A row whose AutoId is no
            // longer returned is dropped. For example, shown [5,2,9] and returned [2,7,5] gives
            // [5,2,7].
            foreach (var item in lastAutoIds)
            {
                // A linear search runs for each kept id, so the cost grows with shown rows times
                // returned rows. For example, 100 shown and 100 returned means up to 10,000 AutoId
                // comparisons.
                var tmpEnt = vEnt.FirstOrDefault(enVCGrade => enVCGrade.AutoId == item);
                if (tmpEnt != null)
                    newList.Add(tmpEnt);
            }
            // Entries not shown before are appended after the kept rows, in the order the service
            // returned them, so new entries land at the bottom.
            foreach (var v in vEnt)
            {
                // Contains also scans lastAutoIds linearly. An id the service returns for the
                // first time is missing from that list, so its entity goes to the end.
                if(!lastAutoIds.Contains(v.AutoId))
                        newList.Add(v);
            }
            // After this call, DataSource yields newList, and the next reload reads its row order
            // from there.
            this.gradeGridViewBind.Binding(newList);
        }

        private void LoadGradeSquadGridView()
        {
            var lastAutoIds = new List<long>();
            if (this.gradeSquadGridViewBind.DataSource != null)
            {
                foreach (var viewEntity in this.gradeSquadGridViewBind.DataSource)
                {
                    lastAutoIds.Add(viewEntity.AutoId);
                }
            }
            // ListSquad takes no grade argument, so this grid receives every squad the service
            // returns, with no filter by the grade selected on the other tab.
            var vEnt = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
            var newList = new List<EnVCSquad>();
            foreach (var item in lastAutoIds)
            {
                var enVCSquad = vEnt.FirstOrDefault(e => e.AutoId == item);
                if (enVCSquad != null)
                    newList.Add(enVCSquad);
            }
            foreach (var v in vEnt)
            {
                if (!lastAutoIds.Contains(v.AutoId))
                    newList.Add(v);
            }
            this.gradeSquadGridViewBind.Binding(newList);
        }

        private void LoadSubjectGridBind()
        {
            var lastAutoIds = new List<long>();
            if (this.subjectGridBind.DataSource != null)
            {
                foreach (var viewEntity in this.subjectGridBind.DataSource)
                {
                    lastAutoIds.Add(viewEntity.AutoId);
                }
            }
            // Same merge as for grades: surviving subjects keep their order and new subjects are
            // appended.
            var vEnt = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            var newList = new List<EnVCSubject>();
            foreach (var item in lastAutoIds)
            {
                var enVCSubject = vEnt.FirstOrDefault(e => e.AutoId == item);
                if (enVCSubject != null)
                    newList.Add(enVCSubject);
            }
            foreach (var v in vEnt)
            {
                if (!lastAutoIds.Contains(v.AutoId))
                    newList.Add(v);
            }
            this.subjectGridBind.Binding(newList);
        }

        private void LoadTeacherGridViewBind()
        {
            var lastAutoIds = new List<long>();
            if (this.teacherGridViewBind.DataSource != null)
            {
                foreach (var viewEntity in this.teacherGridViewBind.DataSource)
                {
                    lastAutoIds.Add(viewEntity.AutoId);
                }
            }
            // Only teachers of TeacherType.All are listed, so other teacher types never appear
            // in this grid.
            var vEnt = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            var newList = new List<EnVCTeacher>();
            foreach (var item in lastAutoIds)
            {
                var enVCTeacher = vEnt.FirstOrDefault(e => e.AutoId == item);
                if (enVCTeacher != null)
                    newList.Add(enVCTeacher);
            }
            foreach (var v in vEnt)
            {
                if (!lastAutoIds.Contains(v.AutoId))
                    newList.Add(v);
            }
            this.teacherGridViewBind.Binding(newList);
        }

        private void LoadClassroomGridViewBind()
        {
            var lastAutoIds = new List<long>();
            if (this.classroomGridViewBind.DataSource != null)
            {
                foreach (var viewEntity in this.classroomGridViewBind.DataSource)
                {
                    lastAutoIds.Add(viewEntity.AutoId);
                }
            }
            // The classroom list comes from the area-and-classroom service, not from a service of
            // its own.
            var vEnt = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom();
            var newList = new List<EnVCClassroom>();
            foreach (var item in lastAutoIds)
            {
                var enVCClassroom = vEnt.FirstOrDefault(e => e.AutoId == item);
                if (enVCClassroom != null)
                    newList.Add(enVCClassroom);
            }
            foreach (var v in vEnt)
            {
                if (!lastAutoIds.Contains(v.AutoId))
                    newList.Add(v);
            }
            // Unlike the other four grids, this one binds a copy of newList and passes an extra
            // null argument.
            this.classroomGridViewBind.Binding(newList.ToList(), null);
        }

        /// <summary>
        /// Double-clicking a grid runs the same action as its edit button.
        /// </summary>
        private void GradeGrid_DoubleClick(object sender, System.EventArgs e)
        {
            // Goes through the edit button rather than calling the edit handler directly. The edit
            // handler then works on the binding's Current entity.
            GradeEditTs.ControlClick();
        }

        private void GradeSquadGrid_DoubleClick(object sender, System.EventArgs e)
        {
            SquadEditTs.ControlClick();
        }

        private void SubjectGrid_DoubleClick(object sender, System.EventArgs e)
        {
            SubjectEditTs.ControlClick();
        }

        private void TeacherGrid_DoubleClick(object sender, System.EventArgs e)
        {
            TeacherEditTs.ControlClick();
        }

        private void ClassroomGrid_DoubleClick(object sender, System.EventArgs e)
        {
            ClassroomEditTs.ControlClick();
        }

        /// <summary>
        /// The designer wires all five grids to this handler, so it fires whichever tab's selection
        /// moves. It relies on Load having created every binding, because UpdateUI reads all of
        /// them.
        /// </summary>
        private void ClassroomGrid_SelectionChanged(object sender, System.EventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// All five grids share this as their SelectionChanged handler, so every tab's buttons are
        /// recomputed whenever any grid's selection changes. Edit and delete on a tab are enabled
        /// only while that grid has a selection.
        /// </summary>
        private void UpdateUI()
        {
            // HasSelected comes from the grade binding. GradeGrid allows one selected row at most,
            // so Edit is on exactly when one grade is selected.
            this.GradeEditTs.Enabled = this.gradeGridViewBind.HasSelected;
            // Delete follows Edit's state, so both always need a selection.
            this.GradeDeleteTs.Enabled = this.GradeEditTs.Enabled;

            this.SquadEditTs.Enabled = this.gradeSquadGridViewBind.HasSelected;
            this.SquadDeleteTs.Enabled = this.SquadEditTs.Enabled;

            this.SubjectEditTs.Enabled = this.subjectGridBind.HasSelected;
            this.SubjectDeleteTs.Enabled = this.SubjectEditTs.Enabled;

            this.TeacherEditTs.Enabled = this.teacherGridViewBind.HasSelected;
            this.TeacherDeleteTs.Enabled = this.TeacherEditTs.Enabled;


            // The classroom tab follows the same rule. Its wizard and add buttons are never
            // disabled here, so they stay usable with no selection.
            this.ClassroomEditTs.Enabled = this.classroomGridViewBind.HasSelected;
            this.ClassroomDeleteTs.Enabled = this.ClassroomEditTs.Enabled;
        }


        #region 年级管理
        /// <summary>
        /// The dialog is modal, so the reload below runs only after it closes. With no Set call,
        /// the dialog opens empty for a new grade.
        /// </summary>
        private void GradeAddTs_Click(object sender, System.EventArgs e)
        {
            var owner = new GradeEditFm();
            owner.ShowDialog();
            // Adding a grade reloads only the grade grid. Edit and delete also reload squads.
            this.LoadGradeGridViewBind();
            this.UpdateUI();
        }

        /// <summary>编辑</summary>
        private void GradeEditTs_Click(object sender, System.EventArgs e)
        {
            var owner = new GradeEditFm();
            // The dialog edits the grid's current grade. The edit button is enabled only with a
            // selection, so Current is expected to be set here.
            owner.SetGrade(this.gradeGridViewBind.Current);
            owner.ShowDialog();
            this.LoadGradeGridViewBind();
            // The squad grid is reloaded too, so squad rows are read again after a grade changes.
            this.LoadGradeSquadGridView();
            this.UpdateUI();
        }

        private void GradeDeleteTs_Click(object sender, System.EventArgs e)
        {
            // Grade deletion acts on Current alone. GradeGrid has MultiSelect off, unlike the
            // other grids, which delete every selected row.
            if (VC4WinFmApp.Confirm("确定要删除年级【" + this.gradeGridViewBind.Current.Name + "】" + VC4WinFmApp.ProgrameConfirmStr))
            {
                // The result pairs a success flag in Key with a message in Text. On failure the
                // message is shown, and the reloads below still run.
                var rs = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteGrade(this.gradeGridViewBind.Current);
                if (!rs.Key)
                    ("删除失败：" + rs.Text).ShowErrInfo();
                // Both grids are reloaded whether or not the delete succeeded, and the squad grid
                // is refreshed alongside grades.
                this.LoadGradeGridViewBind();
                this.LoadGradeSquadGridView();
                this.UpdateUI();
            }
        }
        #endregion
        #region 行政班管理
        /// <summary>
        /// Squad add, like the other add buttons, reloads only its own grid, whatever the dialog
        /// result.
        /// </summary>
        private void SquadAddTs_Click(object sender, System.EventArgs e)
        {
            // With no Set call, the dialog opens empty for a new squad.
            var owner = new SquadEditForm();
            owner.ShowDialog();
            this.LoadGradeSquadGridView();
            this.UpdateUI();
        }

        /// <summary>编辑</summary>
        private void SquadEditTs_Click(object sender, System.EventArgs e)
        {
            // The dialog edits the grid's current squad, then the grid is reloaded to show the
            // changes.
            var owner = new SquadEditForm();
            // Current is the focused squad. Editing works on that single squad even when the grid
            // has several rows selected for deletion.
            owner.SetEditingSquad(this.gradeSquadGridViewBind.Current);
            owner.ShowDialog();
            this.LoadGradeSquadGridView();
            this.UpdateUI();
        }

        private void SquadDeleteTs_Click(object sender, System.EventArgs e)
        {
            // All selected names go into one confirmation, so the user confirms the whole batch
            // once.
            var allName = this.gradeSquadGridViewBind.SelectedObjects.GetAllName();

            // The confirmation text is the selected names wrapped in brackets, followed by the
            // shared ProgrameConfirmStr. Cancelling skips both the deletes and the reload.
            if (VC4WinFmApp.Confirm("确定要删除行政班【" + allName + "】" + VC4WinFmApp.ProgrameConfirmStr))
            {
                // Each selected squad is deleted on its own. A failure shows its message and the
                // loop goes on with the rest, so a batch can end partly deleted.
                foreach (var item in this.gradeSquadGridViewBind.SelectedObjects)
                {
                    // Each call gets its own result. A failed squad stays in the service list, so
                    // the reload below shows it again in its old position.
                    var rs = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteSquad(item);
                    if (!rs.Key)
                        ("删除失败：" + rs.Text).ShowErrInfo();
                }
                // Reloading drops the deleted rows and keeps the order of the survivors.
                this.LoadGradeSquadGridView();
                this.UpdateUI();
            }
        }

        /// <summary>
        /// The grade tab's wizard button is also wired to this handler. It reloads grades as well
        /// as squads, since the wizard can add entries to either.
        /// </summary>
        private void SquadWizardTs_Click(object sender, System.EventArgs e)
        {
            // The wizard result is not checked, so grades and squads are reloaded after every
            // close. Only the classroom wizard checks the result.
            var owner = new SquadWizardFm();
            owner.ShowDialog();
            // The reload runs after ShowDialog returns, whatever the dialog result, so cancelling
            // still refreshes the grid.
            this.LoadGradeGridViewBind();
            this.LoadGradeSquadGridView();
            this.UpdateUI();
        }
        #endregion
        #region 学科管理

        /// <summary>
        /// Subject add reloads only the subject grid after the dialog closes, so a new subject
        /// appears at the bottom.
        /// </summary>
        private void SubjectAddTs_Click(object sender, System.EventArgs e)
        {
            // With no Set call, the dialog opens empty for a new subject.
            var owner = new SubjectEditFm();
            owner.ShowDialog();
            this.LoadSubjectGridBind();
            this.UpdateUI();
        }

        private void SubjectEditTs_Click(object sender, System.EventArgs e)
        {
            var owner = new SubjectEditFm();
            // Current may differ from the selected set when several subjects are selected. The
            // dialog edits only Current.
            owner.SetSubject(this.subjectGridBind.Current);
            owner.ShowDialog();
            this.LoadSubjectGridBind();
            this.UpdateUI();
        }

        private void SubjectDeleteTs_Click(object sender, System.EventArgs e)
        {
            // The button is enabled only with a selection, so SelectedObjects holds at least one
            // subject when the user can reach this point.
            var allName = this.subjectGridBind.SelectedObjects.GetAllName();

            if (VC4WinFmApp.Confirm("确定要删除学科【" + allName + "】" + VC4WinFmApp.ProgrameConfirmStr))
            {
                // As with squads, each subject is deleted separately, and a failure does not stop
                // the remaining deletions.
                foreach (var item in this.subjectGridBind.SelectedObjects)
                {
                    // Subjects are deleted one by one in selection order. With three selected and
                    // the second failing, the first and third are removed and one error is shown.
                    var rs = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.DeleteSubject(item);
                    if (!rs.Key)
                        ("删除失败：" + rs.Text).ShowErrInfo();
                }
                this.LoadSubjectGridBind();
                this.UpdateUI();
            }
        }

        /// <summary>
        /// The bulk-add dialog can create several subjects, and all of them are appended after the
        /// existing rows on reload.
        /// </summary>
        private void SubjectAddSomeTs_Click(object sender, System.EventArgs e)
        {
            // The result of the bulk-add dialog is ignored. The reload runs after every close,
            // whether or not anything was added.
            var owner = new SubjectAddSomeFm();
            owner.ShowDialog();
            this.LoadSubjectGridBind();
            this.UpdateUI();
        }
        #endregion
        #region 教师管理
        /// <summary>
        /// Teacher add reloads only the teacher grid. The new teacher appears only if the teacher
        /// service lists it.
        /// </summary>
        private void TeacherAddTs_Click(object sender, System.EventArgs e)
        {
            var owner = new TeacherEditFm();
            owner.ShowDialog();
            this.LoadTeacherGridViewBind();
            this.UpdateUI();
        }

        private void TeacherEditTs_Click(object sender, System.EventArgs e)
        {
            var owner = new TeacherEditFm();
            // SetOldTeacher hands the dialog the focused teacher before it is shown, so the dialog
            // opens on that teacher.
            owner.SetOldTeacher(this.teacherGridViewBind.Current);
            owner.ShowDialog();
            this.LoadTeacherGridViewBind();
            this.UpdateUI();
        }

        private void TeacherDeleteTs_Click(object sender, System.EventArgs e)
        {
            var allName = this.teacherGridViewBind.SelectedObjects.GetAllName();

            if (VC4WinFmApp.Confirm("确定要删除教师【" + allName + "】" + VC4WinFmApp.ProgrameConfirmStr))
            {
                // Each teacher is deleted separately, and any failure is reported one message at a
                // time.
                foreach (var item in this.teacherGridViewBind.SelectedObjects)
                {
                    // A teacher whose delete fails shows its message and stays in the grid after
                    // the reload, keeping its position.
                    var rs = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.DeleteTeacher(item);
                    if (!rs.Key)
                        ("删除失败：" + rs.Text).ShowErrInfo();
                }

                this.LoadTeacherGridViewBind();
                this.UpdateUI();
            }
        }

        /// <summary>
        /// The wizard can create several teachers, and all of them are appended after the existing
        /// rows on reload.
        /// </summary>
        private void TeacherAddSomeTs_Click(object sender, System.EventArgs e)
        {
            // The teacher wizard's result is ignored, so cancelling it still triggers a full
            // reload of the teacher grid.
            var owner = new TeacherWizardFm();
            owner.ShowDialog();
            this.LoadTeacherGridViewBind();
            this.UpdateUI();
        }
        #endregion
        #region 教室管理

        /// <summary>
        /// Classroom add reloads after every close, unlike the classroom wizard beside it.
        /// </summary>
        private void ClassroomAddTs_Click(object sender, System.EventArgs e)
        {
            var owner = new ClassroomEditFm();
            owner.ShowDialog();
            this.LoadClassroomGridViewBind();
            this.UpdateUI();
        }

        private void ClassroomEditTs_Click(object sender, System.EventArgs e)
        {
            var owner = new ClassroomEditFm();
            // SetOldClassroom gives the dialog the focused classroom, and the reload afterward
            // reflects whatever the dialog saved.
            owner.SetOldClassroom(this.classroomGridViewBind.Current);
            owner.ShowDialog();
            this.LoadClassroomGridViewBind();
            this.UpdateUI();
        }

        private void ClassroomDeleteTs_Click(object sender, System.EventArgs e)
        {
            var allName = this.classroomGridViewBind.SelectedObjects.GetAllName();

            if (VC4WinFmApp.Confirm("确定要删除教室【" + allName + "】" + VC4WinFmApp.ProgrameConfirmStr))
            {
                // Each classroom is deleted separately, and a failure does not stop the rest.
                foreach (var item in this.classroomGridViewBind.SelectedObjects)
                {
                    // Each selected classroom is sent to the area-and-classroom service in its own
                    // call. Each failure raises its own error message.
                    var rs = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.DeleteClassroom(item);
                    if (!rs.Key)
                        ("删除失败：" + rs.Text).ShowErrInfo();
                }
                this.LoadClassroomGridViewBind();
                this.UpdateUI();
            }
        }

        private void ClassroomWizardTs_Click(object sender, System.EventArgs e)
        {
            // This wizard is the one dialog whose result decides whether the grid reloads. A
            // cancelled wizard leaves the grid and the button states untouched.
            var owner = new ClassroomWizardFm();
            // Unlike the other add and wizard dialogs, the classroom grid is reloaded only when
            // the wizard returns OK.
            if (owner.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.LoadClassroomGridViewBind();
                this.UpdateUI();
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent in this class never assigns this field, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, if one was created, before the base
            // form cleans up its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a docked tab control with five pages, each holding a filled read-only grid above
        /// a toolbar, while layout is suspended. Rows cannot be added or deleted in the grids.
        /// Every grid's SelectionChanged goes to ClassroomGrid_SelectionChanged, the grade wizard
        /// button reuses SquadWizardTs_Click, and the form's Load event goes to BaseDataMngFm_Load.
        /// Only GradeGrid turns MultiSelect off.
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
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ClassroomWizardTs = new System.Windows.Forms.ToolStripButton();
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
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(726, 444);
            this.tabControl1.TabIndex = 16;
            // 
            // GradeTp
            // 
            this.GradeTp.Controls.Add(this.GradeGrid);
            this.GradeTp.Controls.Add(this.toolStrip1);
            this.GradeTp.Location = new System.Drawing.Point(4, 22);
            this.GradeTp.Name = "GradeTp";
            this.GradeTp.Padding = new System.Windows.Forms.Padding(3);
            this.GradeTp.Size = new System.Drawing.Size(718, 418);
            this.GradeTp.TabIndex = 6;
            this.GradeTp.Text = "年级管理";
            this.GradeTp.UseVisualStyleBackColor = true;
            // 
            // GradeGrid
            // 
            this.GradeGrid.AllowUserToAddRows = false;
            this.GradeGrid.AllowUserToDeleteRows = false;
            this.GradeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeGrid.Location = new System.Drawing.Point(3, 28);
            this.GradeGrid.MultiSelect = false;
            this.GradeGrid.Name = "GradeGrid";
            this.GradeGrid.ReadOnly = true;
            this.GradeGrid.RowTemplate.Height = 23;
            this.GradeGrid.Size = new System.Drawing.Size(712, 387);
            this.GradeGrid.TabIndex = 7;
            this.GradeGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.GradeGrid.DoubleClick += new System.EventHandler(this.GradeGrid_DoubleClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GradeAddTs,
            this.GradeEditTs,
            this.GradeDeleteTs,
            this.toolStripSeparator4,
            this.GradeWizardTs});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(712, 25);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // GradeAddTs
            // 
            this.GradeAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeAddTs.Name = "GradeAddTs";
            this.GradeAddTs.Size = new System.Drawing.Size(33, 22);
            this.GradeAddTs.Text = "添加";
            this.GradeAddTs.Click += new System.EventHandler(this.GradeAddTs_Click);
            // 
            // GradeEditTs
            // 
            this.GradeEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeEditTs.Name = "GradeEditTs";
            this.GradeEditTs.Size = new System.Drawing.Size(33, 22);
            this.GradeEditTs.Text = "编辑";
            this.GradeEditTs.Click += new System.EventHandler(this.GradeEditTs_Click);
            // 
            // GradeDeleteTs
            // 
            this.GradeDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeDeleteTs.Name = "GradeDeleteTs";
            this.GradeDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.GradeDeleteTs.Text = "删除";
            this.GradeDeleteTs.Click += new System.EventHandler(this.GradeDeleteTs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // GradeWizardTs
            // 
            this.GradeWizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeWizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeWizardTs.Name = "GradeWizardTs";
            this.GradeWizardTs.Size = new System.Drawing.Size(57, 22);
            this.GradeWizardTs.Text = "创建向导";
            this.GradeWizardTs.Click += new System.EventHandler(this.SquadWizardTs_Click);
            // 
            // SquadTp
            // 
            this.SquadTp.Controls.Add(this.GradeSquadGrid);
            this.SquadTp.Controls.Add(this.MainTs);
            this.SquadTp.Location = new System.Drawing.Point(4, 22);
            this.SquadTp.Name = "SquadTp";
            this.SquadTp.Padding = new System.Windows.Forms.Padding(3);
            this.SquadTp.Size = new System.Drawing.Size(718, 418);
            this.SquadTp.TabIndex = 0;
            this.SquadTp.Text = "行政班管理";
            this.SquadTp.UseVisualStyleBackColor = true;
            // 
            // GradeSquadGrid
            // 
            this.GradeSquadGrid.AllowUserToAddRows = false;
            this.GradeSquadGrid.AllowUserToDeleteRows = false;
            this.GradeSquadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeSquadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeSquadGrid.Location = new System.Drawing.Point(3, 28);
            this.GradeSquadGrid.Name = "GradeSquadGrid";
            this.GradeSquadGrid.ReadOnly = true;
            this.GradeSquadGrid.RowTemplate.Height = 23;
            this.GradeSquadGrid.Size = new System.Drawing.Size(712, 387);
            this.GradeSquadGrid.TabIndex = 5;
            this.GradeSquadGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.GradeSquadGrid.DoubleClick += new System.EventHandler(this.GradeSquadGrid_DoubleClick);
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SquadAddTs,
            this.SquadEditTs,
            this.SquadDeleteTs,
            this.toolStripSeparator1,
            this.SquadWizardTs});
            this.MainTs.Location = new System.Drawing.Point(3, 3);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new System.Drawing.Size(712, 25);
            this.MainTs.TabIndex = 6;
            this.MainTs.Text = "toolStrip1";
            // 
            // SquadAddTs
            // 
            this.SquadAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadAddTs.Name = "SquadAddTs";
            this.SquadAddTs.Size = new System.Drawing.Size(33, 22);
            this.SquadAddTs.Text = "添加";
            this.SquadAddTs.Click += new System.EventHandler(this.SquadAddTs_Click);
            // 
            // SquadEditTs
            // 
            this.SquadEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadEditTs.Name = "SquadEditTs";
            this.SquadEditTs.Size = new System.Drawing.Size(33, 22);
            this.SquadEditTs.Text = "编辑";
            this.SquadEditTs.Click += new System.EventHandler(this.SquadEditTs_Click);
            // 
            // SquadDeleteTs
            // 
            this.SquadDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadDeleteTs.Name = "SquadDeleteTs";
            this.SquadDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.SquadDeleteTs.Text = "删除";
            this.SquadDeleteTs.Click += new System.EventHandler(this.SquadDeleteTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // SquadWizardTs
            // 
            this.SquadWizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadWizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadWizardTs.Name = "SquadWizardTs";
            this.SquadWizardTs.Size = new System.Drawing.Size(57, 22);
            this.SquadWizardTs.Text = "创建向导";
            this.SquadWizardTs.Click += new System.EventHandler(this.SquadWizardTs_Click);
            // 
            // SubjectTp
            // 
            this.SubjectTp.Controls.Add(this.SubjectGrid);
            this.SubjectTp.Controls.Add(this.SubjectTs);
            this.SubjectTp.Location = new System.Drawing.Point(4, 22);
            this.SubjectTp.Name = "SubjectTp";
            this.SubjectTp.Padding = new System.Windows.Forms.Padding(3);
            this.SubjectTp.Size = new System.Drawing.Size(718, 418);
            this.SubjectTp.TabIndex = 3;
            this.SubjectTp.Text = "学科管理";
            this.SubjectTp.UseVisualStyleBackColor = true;
            // 
            // SubjectGrid
            // 
            this.SubjectGrid.AllowUserToAddRows = false;
            this.SubjectGrid.AllowUserToDeleteRows = false;
            this.SubjectGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SubjectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubjectGrid.Location = new System.Drawing.Point(3, 28);
            this.SubjectGrid.Name = "SubjectGrid";
            this.SubjectGrid.ReadOnly = true;
            this.SubjectGrid.RowTemplate.Height = 23;
            this.SubjectGrid.Size = new System.Drawing.Size(712, 387);
            this.SubjectGrid.TabIndex = 6;
            this.SubjectGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.SubjectGrid.DoubleClick += new System.EventHandler(this.SubjectGrid_DoubleClick);
            // 
            // SubjectTs
            // 
            this.SubjectTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SubjectAddTs,
            this.SubjectEditTs,
            this.SubjectDeleteTs,
            this.toolStripSeparator2,
            this.SubjectAddSomeTs});
            this.SubjectTs.Location = new System.Drawing.Point(3, 3);
            this.SubjectTs.Name = "SubjectTs";
            this.SubjectTs.Size = new System.Drawing.Size(712, 25);
            this.SubjectTs.TabIndex = 7;
            this.SubjectTs.Text = "toolStrip1";
            // 
            // SubjectAddTs
            // 
            this.SubjectAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectAddTs.Name = "SubjectAddTs";
            this.SubjectAddTs.Size = new System.Drawing.Size(33, 22);
            this.SubjectAddTs.Text = "添加";
            this.SubjectAddTs.Click += new System.EventHandler(this.SubjectAddTs_Click);
            // 
            // SubjectEditTs
            // 
            this.SubjectEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectEditTs.Name = "SubjectEditTs";
            this.SubjectEditTs.Size = new System.Drawing.Size(33, 22);
            this.SubjectEditTs.Text = "编辑";
            this.SubjectEditTs.Click += new System.EventHandler(this.SubjectEditTs_Click);
            // 
            // SubjectDeleteTs
            // 
            this.SubjectDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectDeleteTs.Name = "SubjectDeleteTs";
            this.SubjectDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.SubjectDeleteTs.Text = "删除";
            this.SubjectDeleteTs.Click += new System.EventHandler(this.SubjectDeleteTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // SubjectAddSomeTs
            // 
            this.SubjectAddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectAddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectAddSomeTs.Name = "SubjectAddSomeTs";
            this.SubjectAddSomeTs.Size = new System.Drawing.Size(57, 22);
            this.SubjectAddSomeTs.Text = "批量添加";
            this.SubjectAddSomeTs.Click += new System.EventHandler(this.SubjectAddSomeTs_Click);
            // 
            // TeacherTp
            // 
            this.TeacherTp.Controls.Add(this.TeacherGrid);
            this.TeacherTp.Controls.Add(this.toolStrip2);
            this.TeacherTp.Location = new System.Drawing.Point(4, 22);
            this.TeacherTp.Name = "TeacherTp";
            this.TeacherTp.Padding = new System.Windows.Forms.Padding(3);
            this.TeacherTp.Size = new System.Drawing.Size(718, 418);
            this.TeacherTp.TabIndex = 4;
            this.TeacherTp.Text = "教师管理";
            this.TeacherTp.UseVisualStyleBackColor = true;
            // 
            // TeacherGrid
            // 
            this.TeacherGrid.AllowUserToAddRows = false;
            this.TeacherGrid.AllowUserToDeleteRows = false;
            this.TeacherGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TeacherGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeacherGrid.Location = new System.Drawing.Point(3, 28);
            this.TeacherGrid.Name = "TeacherGrid";
            this.TeacherGrid.ReadOnly = true;
            this.TeacherGrid.RowTemplate.Height = 23;
            this.TeacherGrid.Size = new System.Drawing.Size(712, 387);
            this.TeacherGrid.TabIndex = 6;
            this.TeacherGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.TeacherGrid.DoubleClick += new System.EventHandler(this.TeacherGrid_DoubleClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TeacherAddTs,
            this.TeacherEditTs,
            this.TeacherDeleteTs,
            this.toolStripSeparator3,
            this.TeacherAddSomeTs});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(712, 25);
            this.toolStrip2.TabIndex = 7;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // TeacherAddTs
            // 
            this.TeacherAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherAddTs.Name = "TeacherAddTs";
            this.TeacherAddTs.Size = new System.Drawing.Size(33, 22);
            this.TeacherAddTs.Text = "添加";
            this.TeacherAddTs.Click += new System.EventHandler(this.TeacherAddTs_Click);
            // 
            // TeacherEditTs
            // 
            this.TeacherEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherEditTs.Name = "TeacherEditTs";
            this.TeacherEditTs.Size = new System.Drawing.Size(33, 22);
            this.TeacherEditTs.Text = "编辑";
            this.TeacherEditTs.Click += new System.EventHandler(this.TeacherEditTs_Click);
            // 
            // TeacherDeleteTs
            // 
            this.TeacherDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherDeleteTs.Name = "TeacherDeleteTs";
            this.TeacherDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.TeacherDeleteTs.Text = "删除";
            this.TeacherDeleteTs.Click += new System.EventHandler(this.TeacherDeleteTs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // TeacherAddSomeTs
            // 
            this.TeacherAddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TeacherAddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TeacherAddSomeTs.Name = "TeacherAddSomeTs";
            this.TeacherAddSomeTs.Size = new System.Drawing.Size(57, 22);
            this.TeacherAddSomeTs.Text = "批量添加";
            this.TeacherAddSomeTs.Click += new System.EventHandler(this.TeacherAddSomeTs_Click);
            // 
            // ClassroomTp
            // 
            this.ClassroomTp.Controls.Add(this.ClassroomGrid);
            this.ClassroomTp.Controls.Add(this.toolStrip3);
            this.ClassroomTp.Location = new System.Drawing.Point(4, 22);
            this.ClassroomTp.Name = "ClassroomTp";
            this.ClassroomTp.Padding = new System.Windows.Forms.Padding(3);
            this.ClassroomTp.Size = new System.Drawing.Size(718, 418);
            this.ClassroomTp.TabIndex = 5;
            this.ClassroomTp.Text = "教室管理";
            this.ClassroomTp.UseVisualStyleBackColor = true;
            // 
            // ClassroomGrid
            // 
            this.ClassroomGrid.AllowUserToAddRows = false;
            this.ClassroomGrid.AllowUserToDeleteRows = false;
            this.ClassroomGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ClassroomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClassroomGrid.Location = new System.Drawing.Point(3, 28);
            this.ClassroomGrid.Name = "ClassroomGrid";
            this.ClassroomGrid.ReadOnly = true;
            this.ClassroomGrid.RowTemplate.Height = 23;
            this.ClassroomGrid.Size = new System.Drawing.Size(712, 387);
            this.ClassroomGrid.TabIndex = 6;
            this.ClassroomGrid.SelectionChanged += new System.EventHandler(this.ClassroomGrid_SelectionChanged);
            this.ClassroomGrid.DoubleClick += new System.EventHandler(this.ClassroomGrid_DoubleClick);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClassroomAddTs,
            this.ClassroomEditTs,
            this.ClassroomDeleteTs,
            this.toolStripSeparator5,
            this.ClassroomWizardTs});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(712, 25);
            this.toolStrip3.TabIndex = 7;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // ClassroomAddTs
            // 
            this.ClassroomAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomAddTs.Name = "ClassroomAddTs";
            this.ClassroomAddTs.Size = new System.Drawing.Size(33, 22);
            this.ClassroomAddTs.Text = "添加";
            this.ClassroomAddTs.Click += new System.EventHandler(this.ClassroomAddTs_Click);
            // 
            // ClassroomEditTs
            // 
            this.ClassroomEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomEditTs.Name = "ClassroomEditTs";
            this.ClassroomEditTs.Size = new System.Drawing.Size(33, 22);
            this.ClassroomEditTs.Text = "编辑";
            this.ClassroomEditTs.Click += new System.EventHandler(this.ClassroomEditTs_Click);
            // 
            // ClassroomDeleteTs
            // 
            this.ClassroomDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomDeleteTs.Name = "ClassroomDeleteTs";
            this.ClassroomDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.ClassroomDeleteTs.Text = "删除";
            this.ClassroomDeleteTs.Click += new System.EventHandler(this.ClassroomDeleteTs_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // ClassroomWizardTs
            // 
            this.ClassroomWizardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClassroomWizardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClassroomWizardTs.Name = "ClassroomWizardTs";
            this.ClassroomWizardTs.Size = new System.Drawing.Size(57, 22);
            this.ClassroomWizardTs.Text = "创建向导";
            this.ClassroomWizardTs.Click += new System.EventHandler(this.ClassroomWizardTs_Click);
            // 
            // BaseDataMngFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 444);
            this.Controls.Add(this.tabControl1);
            this.Name = "BaseDataMngFm";
            this.Text = "基础数据管理";
            this.Load += new System.EventHandler(this.BaseDataMngFm_Load);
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
        }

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
        /// The toolbars and their add, edit and delete buttons are protected, while the tab pages,
        /// grids, separators and wizard buttons are private. A derived form can therefore reach the
        /// buttons but not the grids.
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
        /// <summary>
        /// Bound through gradeGridViewBind. Its MultiSelect is off, which the grade delete handler
        /// depends on because it reads Current alone.
        /// </summary>
        private System.Windows.Forms.DataGridView GradeGrid;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton GradeAddTs;
        protected System.Windows.Forms.ToolStripButton GradeEditTs;
        protected System.Windows.Forms.ToolStripButton GradeDeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Its Click handler is SquadWizardTs_Click, the same one the squad tab's wizard button
        /// uses, so the two buttons behave the same.
        /// </summary>
        private System.Windows.Forms.ToolStripButton GradeWizardTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Its Click handler is ClassroomWizardTs_Click, which reloads only when the wizard returns
        /// OK.
        /// </summary>
        private System.Windows.Forms.ToolStripButton ClassroomWizardTs;
        #endregion
    }
}
