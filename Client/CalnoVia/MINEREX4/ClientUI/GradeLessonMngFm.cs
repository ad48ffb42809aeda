/*
 * Shows and maintains the per-grade, per-subject lesson counts of the current solution in a grid,
 * filtered by a grade combo box whose first entry stands for all grades. The Load handler creates
 * the shared grid binding, fills the combo and the grid, and then sets button states; every later
 * handler works through that binding. Add and edit open an edit dialog that calls back into this
 * form to patch the grid in place. Delete and apply call the lesson manager and drop the current
 * row only on success. Import and export move rows through Excel files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;

namespace CalnoVia.MINEREX4.ClientUI
{
    // 年级课时管理
    internal class GradeLessonMngFm : Form
    {
        /// <summary>
        /// Assigned in the Load handler and used unchecked by every handler below, so those
        /// handlers rely on Load having run; it holds both the bound row list and the current row.
        /// </summary>
        private IGridViewBind<ViewGradeLsnAtLsnMng> gridBind;

        private IContainer components;
        private DataGridView GradeLessonGrid;
        protected ToolStrip MainTs;
        protected ToolStripButton AddTs;
        protected ToolStripButton EditTs;
        protected ToolStripButton DeleteTs;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Panel panel2;
        private ComboBox GradeCb;
        private Label label1;
        private ToolStripButton AddSomeTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton ImportExportTs;
        private ToolStripMenuItem ExportTemplateTs;
        private ToolStripMenuItem ExportTs;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ImportTs;
        private ToolStripButton ExpandTs;
        private ToolStripSeparator toolStripSeparator3;

        #region 窗体事件

        /// <summary>
        /// Only builds the controls; all data loading waits for the Load event.
        /// </summary>
        public GradeLessonMngFm()    // 年级课时管理
        {
            InitializeComponent();
        }

        private void GradeLessonMngFm_Load(object sender, EventArgs e)
        {
            // Created first because RefreshGradeLessons and UpdateControlState both dereference
            // gridBind.
            gridBind = new GridViewBind<ViewGradeLsnAtLsnMng>(GradeLessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // 年级
            LoadGrades();

            RefreshGradeLessons();

            // 设置控件状态
            UpdateControlState();

            // 记录窗体位置
            FormMemoryImpl formMem = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadGrades()
        {
            IList<EnVCGrade> vCGradeList = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            // The placeholder keeps the default AutoId, and RefreshGradeLessons and
            // AddSomeTs_Click treat AutoId 0 as "no grade filter", which is how this entry is
            // recognised.
            vCGradeList.Insert(0, new EnVCGrade() { Name = "全部" });

            GradeCb.DataSource = vCGradeList;
        }

        #endregion

        private void GradeCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            RefreshGradeLessons();
        }

        private void RefreshGradeLessons()
        {
            // No selection or the placeholder yields null, meaning all grades; picking a grade
            // with AutoId 3 passes that grade, so only records with GradeId 3 are listed.
            EnVCGrade enGrade = GradeCb.SelectedItem != null && (GradeCb.SelectedItem as EnVCGrade).AutoId != 0 ? GradeCb.SelectedItem as EnVCGrade : null;    // 当前选择的年级

            IList<ViewGradeLsnAtLsnMng> list = ListGradeLessons(enGrade);
            // The second argument is a caption built from the solution name.
            gridBind.Binding(list, VC4WinFmApp.SolutionEngine.Solution.Name + " 的年级课时");

            UpdateStatus();
        }

        private IList<ViewGradeLsnAtLsnMng> ListGradeLessons(EnVCGrade grade)
        {
            List<ViewGradeLsnAtLsnMng> list = new List<ViewGradeLsnAtLsnMng>();

            // Every grade lesson is fetched and filtered here on the client; a null grade keeps
            // them all.
            IList<EnVCGradeLesson> vcGradeLessonList = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();    // 所有年级课时
            foreach (EnVCGradeLesson item in vcGradeLessonList)
            {
                if (grade == null || grade.AutoId == item.GradeId)
                    list.Add(new ViewGradeLsnAtLsnMng(item));
            }

            return list;
        }

        private void UpdateStatus()
        {
            // Totals are read back from the binding, so rows added or removed through gridBind are
            // counted without a reload.
            IList<ViewGradeLsnAtLsnMng> gradeLsnList = gridBind.DataSource;
            if (gradeLsnList == null)
            {
                toolStripStatusLabel1.Text = null;
                return;
            }

            // Each total is the sum over the rows currently bound, so with a grade filter it
            // covers that grade only.
            int lessonActCount = gradeLsnList.Sum(g => g.LessonActCount);
            int dblLessonActCount = gradeLsnList.Sum(g => g.DblLessonActCount);

            toolStripStatusLabel1.Text = "实际课时 " + lessonActCount.ToString("# ## ## ##0");
            toolStripStatusLabel1.Text += ",  双课表课时 " + dblLessonActCount.ToString("# ## ## ##0");
        }

        private void GradeLessonGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-click is routed through the edit button rather than calling its handler
            // directly.
            ExControl.ControlClick(EditTs);
        }

        private void GradeLessonGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateControlState();
        }

        private void UpdateControlState()
        {
            // These three actions read gridBind.Current without a null check, so they are only
            // enabled while a row is current.
            EditTs.Enabled = gridBind.Current != null;
            DeleteTs.Enabled = gridBind.Current != null;
            ExpandTs.Enabled = gridBind.Current != null;
        }

        private void AddTs_Click(object sender, EventArgs e)
        {
            GradeLessonEditFm editFm = new GradeLessonEditFm();
            // The combo item is passed as is, so the all-grades placeholder itself can reach the
            // edit dialog here.
            editFm.Grade = GradeCb.SelectedItem as EnVCGrade;
            // Both callbacks are wired for add and for edit; the dialog decides which one to
            // raise.
            editFm.LessonSaved = new EventHandler<EventArgs<EnVCGradeLesson>>(OnGradeLessonAdded);
            editFm.LessonModified = new EventHandler<EventArgs<EnVCGradeLesson>>(OnGradeLessonModified);
            editFm.ShowDialog();
        }

        private void EditTs_Click(object sender, EventArgs e)
        {
            GradeLessonEditFm editFm = new GradeLessonEditFm();
            editFm.OldLesson = gridBind.Current.Value;
            editFm.LessonSaved = new EventHandler<EventArgs<EnVCGradeLesson>>(OnGradeLessonAdded);
            editFm.LessonModified = new EventHandler<EventArgs<EnVCGradeLesson>>(OnGradeLessonModified);
            editFm.ShowDialog();
        }

        private void OnGradeLessonAdded(object sender, EventArgs<EnVCGradeLesson> e)
        {
            // The new record is appended to the bound list directly, without reloading from the
            // lesson manager.
            gridBind.Add(new ViewGradeLsnAtLsnMng(e.Value));

            UpdateStatus();
        }

        private void OnGradeLessonModified(object sender, EventArgs<EnVCGradeLesson> e)
        {
            // Replaces the current row's item with a fresh wrapper around the saved record.
            gridBind.Current = new ViewGradeLsnAtLsnMng(e.Value);

            UpdateStatus();
        }

        private void DeleteTs_Click(object sender, EventArgs e)
        {
            ViewGradeLsnAtLsnMng gradeLesson = gridBind.Current;

            // The confirmation is only asked when some lesson's GradeLessonId equals this record's
            // AutoId; with no such lesson the record is deleted at once.
            if (!VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Any(g => g.GradeLessonId == gradeLesson.Value.AutoId)
                || VC4WinFmApp.Confirm("确定要将“" + gradeLesson.GradeName + "”、“" + gradeLesson.SubjectName + VC4WinFmApp.ProgrameConfirmStr))
            {
                KeyText<bool> modObj = VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeLesson(gradeLesson.Value);
                if (modObj.Key == true)
                {
                    // The row leaves the grid only after the manager reports success, so the grid
                    // stays in step with stored data.
                    gridBind.RemoveCurrent();

                    UpdateStatus();
                }
                else
                    ExUI.ShowErrInfo("删除失败：" + modObj.Text);
            }
        }

        private void AddSomeTs_Click(object sender, EventArgs e)
        {
            // Same rule as in RefreshGradeLessons: the placeholder becomes null before it reaches
            // the bulk-add form.
            EnVCGrade enGrade = GradeCb.SelectedItem != null && (GradeCb.SelectedItem as EnVCGrade).AutoId != 0 ? GradeCb.SelectedItem as EnVCGrade : null;    // 当前选择的年级

            GradeLessonAddSomeForm dragAddFm = new GradeLessonAddSomeForm();
            dragAddFm.SetGrade(enGrade);
            // Several records may have been added, so the whole grid is reloaded rather than
            // patched.
            if (dragAddFm.ShowDialog() == DialogResult.OK)
                RefreshGradeLessons();
        }

        private void ExportTemplateTs_Click(object sender, EventArgs e)
        {
            // Dots become underscores in the file name; a product name "A.B" gives
            // "A_B_导出年级课时数据模板.xls".
            string productName = AgencyInfo.ProductName;
            if (!string.IsNullOrEmpty(productName))
                productName = productName.Replace('.', '_');

            // [机构名称]_导出年级课时数据模板
            string newPath = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", productName + "_导出年级课时数据模板.xls", VC4WinFmApp.Path_DataTemplate);
            // An empty path from the save dialog skips the export.
            if (!string.IsNullOrEmpty(newPath))
            {
                // 创建模板
                KeyText<bool> ret = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpGradeLesson>(newPath);
                if (ret.Key == true)
                {
                    ExUI.ShowInfo("导出成功" + "，保存路径：" + newPath);
                }
                else
                    ExUI.ShowErrInfo("导出失败：" + ret.Text);
            }
        }

        private void ExportTs_Click(object sender, EventArgs e)
        {
            // Dots in the solution name are replaced as well: product "X.Y" with solution "S.1"
            // gives "X_Y_S_1_年级课时.xls".
            string productName = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(productName))
                productName = productName.Replace('.', '_');

            string newPath = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", productName + "_年级课时.xls", VC4WinFmApp.Path_DataExport);
            if (!string.IsNullOrEmpty(newPath))
            {
                List<EtpGradeLesson> expList = new List<EtpGradeLesson>();
                // Only the rows now bound are exported, so the current grade filter applies to the
                // file.
                foreach (ViewGradeLsnAtLsnMng item in gridBind.DataSource)
                {
                    EtpGradeLesson expObj = new EtpGradeLesson() { DblLessonActCount = item.Value.DblLessonActCount, GradeName = item.GradeName, LessonActCount = item.Value.LessonActCount, SubjectName = item.SubjectName };
                    expList.Add(expObj);
                }

                KeyText<bool> hh = VCClientAppCommon.ExcelImportExport.ExportPlane<EtpGradeLesson>(newPath, expList, true);
                if (hh.Key == true)
                {
                    ExUI.ShowInfo("导出成功" + "，保存路径：" + newPath);
                }
                else
                    ExUI.ShowErrInfo("导出失败：" + hh.Text);
            }
        }

        private void ImportTs_Click(object sender, EventArgs e)
        {
            string newPath = ExFileDialog.GetOpenFileName("Excel文件(*.xls)|*.xls", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(newPath))
            {
                KeyText<IList<EtpGradeLesson>> kt = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpGradeLesson>(newPath);
                // A null Key signals a failed read with the reason in Text; an empty list is
                // reported as nothing to import.
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo("导入失败：" + kt.Text);
                    return;
                }
                else if (kt.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("没有数据可导入");
                    return;
                }

                // trim
                foreach (EtpGradeLesson item in kt.Key)
                {
                    // Names are trimmed first so that the emptiness checks and the grade and
                    // subject lookups below use the trimmed text.
                    item.GradeName = ExString.SafeTrim(item.GradeName);
                    item.SubjectName = ExString.SafeTrim(item.SubjectName);
                }

                int iCount = 0;
                List<EnVCGradeLesson> gradeLessonList = new List<EnVCGradeLesson>();

                foreach (EtpGradeLesson item in kt.Key)
                {
                    // Rows failing any check are skipped silently and not counted.
                    if (string.IsNullOrEmpty(item.GradeName))
                        continue;
                    if (string.IsNullOrEmpty(item.SubjectName))
                        continue;
                    // The actual count must lie between 1 and 60 inclusive.
                    if (item.LessonActCount <= 0 || item.LessonActCount > 60)
                        continue;
                    // The actual count must be at least twice the double count: actual 6 with
                    // double 3 passes, actual 5 with double 3 is skipped.
                    if (item.LessonActCount < (item.DblLessonActCount * 2))
                        continue;

                    // Names are resolved against base data; if either the grade or the subject is
                    // not found, the row is skipped.
                    EnVCGrade vcGrade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(item.GradeName);
                    EnVCSubject vcSubject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(item.SubjectName);
                    if (vcGrade != null && vcSubject != null)
                    {
                        // A grade and subject pair without a record is queued as new; an existing
                        // record is modified at once, but only when a count differs, so identical
                        // rows are not counted.
                        EnVCGradeLesson vcGradeLsnObj = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(vcGrade, vcSubject);
                        if (vcGradeLsnObj == null)
                        {
                            // The new record is tied to the current solution through SolutionId.
                            EnVCGradeLesson newGradeLesson = new EnVCGradeLesson() { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, GradeId = vcGrade.AutoId, SubjectId = vcSubject.AutoId, LessonActCount = item.LessonActCount, DblLessonActCount = item.DblLessonActCount };
                            gradeLessonList.Add(newGradeLesson);
                            iCount += 1;
                        }
                        else if (vcGradeLsnObj.LessonActCount != item.LessonActCount || vcGradeLsnObj.DblLessonActCount != item.DblLessonActCount)
                        {
                            vcGradeLsnObj.LessonActCount = item.LessonActCount;
                            vcGradeLsnObj.DblLessonActCount = item.DblLessonActCount;
                            VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(vcGradeLsnObj);
                            iCount += 1;
                        }
                    }
                }

                // Queued new records are added in one call after the loop.
                if (gradeLessonList.Count > 0)
                    VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(gradeLessonList);

                // 刷新
                LoadGrades();
                // The grid is rebuilt after the grades are reloaded, so button states are
                // recomputed next.
                RefreshGradeLessons();
                UpdateControlState();

                // The count covers both new and modified records.
                ExUI.ShowInfo("导入成功：" + iCount);
            }
        }

        private void ExpandTs_Click(object sender, EventArgs e)
        {
            // On success the current row is removed from this grid, as after a delete; on failure
            // the manager's message is shown.
            if (ExUI.Confirm("确定要在所有学段中应用该年级课时吗？", "确认"))
            {
                ViewGradeLsnAtLsnMng gradeLesson = gridBind.Current;
                KeyText<bool> modObj = VC4WinFmApp.SolutionEngine.LessonMng.ExpandGradeLesson(gradeLesson.Value);
                if (modObj.Key == true)
                {
                    gridBind.RemoveCurrent();

                    UpdateStatus();
                }
                else
                    ExUI.ShowErrInfo("操作失败：" + modObj.Text);
            }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, and only if it was
        /// created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler used above, including Load, so the form
        /// does nothing until this has run.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GradeLessonMngFm));
            this.GradeLessonGrid = new DataGridView();
            this.MainTs = new ToolStrip();
            this.AddTs = new ToolStripButton();
            this.EditTs = new ToolStripButton();
            this.DeleteTs = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.AddSomeTs = new ToolStripButton();
            this.ImportExportTs = new ToolStripDropDownButton();
            this.ExportTemplateTs = new ToolStripMenuItem();
            this.ExportTs = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ImportTs = new ToolStripMenuItem();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.panel2 = new Panel();
            this.GradeCb = new ComboBox();
            this.label1 = new Label();
            this.ExpandTs = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            ((ISupportInitialize)(this.GradeLessonGrid)).BeginInit();
            this.MainTs.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // GradeLessonGrid
            //
            this.GradeLessonGrid.AllowUserToAddRows = false;
            this.GradeLessonGrid.AllowUserToDeleteRows = false;
            this.GradeLessonGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeLessonGrid.Dock = DockStyle.Fill;
            this.GradeLessonGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            this.GradeLessonGrid.Location = new Point(0, 81);
            this.GradeLessonGrid.MultiSelect = false;
            this.GradeLessonGrid.Name = "GradeLessonGrid";
            this.GradeLessonGrid.ReadOnly = true;
            this.GradeLessonGrid.RowTemplate.Height = 23;
            this.GradeLessonGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.GradeLessonGrid.ShowEditingIcon = false;
            this.GradeLessonGrid.Size = new Size(492, 270);
            this.GradeLessonGrid.TabIndex = 35;
            this.GradeLessonGrid.SelectionChanged += new EventHandler(this.GradeLessonGrid_SelectionChanged);
            this.GradeLessonGrid.DoubleClick += new EventHandler(this.GradeLessonGrid_DoubleClick);
            //
            // MainTs
            //
            this.MainTs.Items.AddRange(new ToolStripItem[] {
                this.AddTs,
                this.EditTs,
                this.DeleteTs,
                this.toolStripSeparator3,
                this.ExpandTs,
                this.toolStripSeparator1,
                this.AddSomeTs,
                this.ImportExportTs});
            this.MainTs.Location = new Point(0, 56);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new Size(492, 25);
            this.MainTs.TabIndex = 37;
            this.MainTs.Text = "toolStrip1";
            //
            // AddTs
            //
            this.AddTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.AddTs.ImageTransparentColor = Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new Size(33, 22);
            this.AddTs.Text = "添加";
            this.AddTs.Click += new EventHandler(this.AddTs_Click);
            //
            // EditTs
            //
            this.EditTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.EditTs.ImageTransparentColor = Color.Magenta;
            this.EditTs.Name = "EditTs";
            this.EditTs.Size = new Size(33, 22);
            this.EditTs.Text = "编辑";
            this.EditTs.Click += new EventHandler(this.EditTs_Click);
            //
            // DeleteTs
            //
            this.DeleteTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DeleteTs.ImageTransparentColor = Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new Size(33, 22);
            this.DeleteTs.Text = "删除";
            this.DeleteTs.Click += new EventHandler(this.DeleteTs_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            //
            // AddSomeTs
            //
            this.AddSomeTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.AddSomeTs.ImageTransparentColor = Color.Magenta;
            this.AddSomeTs.Name = "AddSomeTs";
            this.AddSomeTs.Size = new Size(57, 22);
            this.AddSomeTs.Text = "批量添加";
            this.AddSomeTs.ToolTipText = "批量添加年级课时";
            this.AddSomeTs.Click += new EventHandler(this.AddSomeTs_Click);
            //
            // ImportExportTs
            //
            this.ImportExportTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ImportExportTs.DropDownItems.AddRange(new ToolStripItem[] {
                this.ExportTemplateTs,
                this.ExportTs,
                this.toolStripSeparator2,
                this.ImportTs});
            this.ImportExportTs.ImageTransparentColor = Color.Magenta;
            this.ImportExportTs.Name = "ImportExportTs";
            this.ImportExportTs.Size = new Size(42, 22);
            this.ImportExportTs.Text = "数据";
            //
            // ExportTemplateTs
            //
            this.ExportTemplateTs.Name = "ExportTemplateTs";
            this.ExportTemplateTs.Size = new Size(160, 22);
            this.ExportTemplateTs.Text = "导出数据模板";
            this.ExportTemplateTs.Click += new EventHandler(this.ExportTemplateTs_Click);
            //
            // ExportTs
            //
            this.ExportTs.Name = "ExportTs";
            this.ExportTs.Size = new Size(160, 22);
            this.ExportTs.Text = "导出";
            this.ExportTs.Click += new EventHandler(this.ExportTs_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(157, 6);
            //
            // ImportTs
            //
            this.ImportTs.Name = "ImportTs";
            this.ImportTs.Size = new Size(160, 22);
            this.ImportTs.Text = "导入";
            this.ImportTs.Click += new EventHandler(this.ImportTs_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 351);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(492, 22);
            this.statusStrip1.TabIndex = 36;
            this.statusStrip1.Text = "statusStrip1";
            //
            // toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(131, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            //
            // panel2
            //
            this.panel2.Controls.Add(this.GradeCb);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(492, 56);
            this.panel2.TabIndex = 34;
            this.panel2.TabStop = true;
            //
            // GradeCb
            //
            this.GradeCb.DisplayMember = "Name";
            this.GradeCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.Location = new Point(101, 22);
            this.GradeCb.Name = "GradeCb";
            this.GradeCb.Size = new Size(140, 20);
            this.GradeCb.TabIndex = 3;
            this.GradeCb.ValueMember = "AutoId";
            this.GradeCb.SelectionChangeCommitted += new EventHandler(this.GradeCb_SelectionChangeCommitted);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "选择年级：";
            //
            // ExpandTs
            //
            this.ExpandTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ExpandTs.ImageTransparentColor = Color.Magenta;
            this.ExpandTs.Name = "ExpandTs";
            this.ExpandTs.Size = new Size(33, 22);
            this.ExpandTs.Text = "应用";
            this.ExpandTs.ToolTipText = "在所有学段中应用该年级课时";
            this.ExpandTs.Click += new EventHandler(this.ExpandTs_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            //
            // GradeLessonMngFm
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 373);
            this.Controls.Add(this.GradeLessonGrid);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.MainTs);
            this.Controls.Add(this.panel2);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(500, 400);
            this.Name = "GradeLessonMngFm";
            this.Text = "年级课时管理";
            this.Load += new EventHandler(this.GradeLessonMngFm_Load);
            ((ISupportInitialize)(this.GradeLessonGrid)).EndInit();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
