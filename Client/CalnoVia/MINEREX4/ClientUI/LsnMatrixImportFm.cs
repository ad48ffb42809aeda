/*
 * A dialog that compares a three-sheet Excel workbook of classes, grade lessons and unitary
 * lessons with the current solution, shows the planned merges in three read-only grids, and then
 * imports them. Loading a file or toggling DeleteOtherCb runs BuildPlanner, which replaces the
 * shared planner field and then calls BindGrids and UpdateImportEnabled. The planner stays null
 * until a workbook loads, and Import stays disabled while it is null. ImportBtn_Click can back up
 * the solution first, then imports base data, then lesson arrangements, then homeroom pairs,
 * stopping at the first failure.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI
{
	/// <summary>
	/// 班级课时矩阵导入
	/// </summary>
	internal class LsnMatrixImportFm : Form
    {
		/// <summary>
		/// The three binds are created in the Load handler, so BindGrids must not run before Load.
		/// </summary>
		private IGridViewBind<EtpGradeLessonMerge> gradeLessonBind;
		private IGridViewBind<EtpGradeSquadMerge> gradeSquadBind;
		private IGridViewBind<EtpUnitaryLessonMerge> lessonBind;
		private IContainer components;
		private ToolStrip toolStrip2;
		private ToolStripButton LoadDataTs;
		private ToolStripButton ExportTempletTs;
		private Button ImportBtn;
		private Button CancelBtn;
		private Panel panel1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton ExportDataTs;
		private TabControl tabControl1;
		private TabPage GradeSquadTp;
		private DataGridView GradeSquadGrid;
		private TabPage GradeLessonTp;
		private DataGridView GradeLessonGrid;
		private TabPage LessonTp;
		private DataGridView LessonGrid;
		private CheckBox DeleteOtherCb;
		private CheckBox BackupSlnCb;
        /// <summary>
        /// Null until a workbook loads, and null again after a failed load; each rebuild replaces
        /// it, and DeleteOtherCb reuses its SourceData.
        /// </summary>
        private MergePlanner planner;
		/// <summary>
		/// Set as soon as a file is chosen, before loading is attempted, so a failed load still
		/// changes it; ImportBtn_Click uses it only in the backup name.
		/// </summary>
		private string importFileName;

        public LsnMatrixImportFm()
		{
			InitializeComponent();
		}

        private MergePlanner GetPlanner()
		{
			return planner;
		}

		private void SetPlanner(MergePlanner value)
		{
			planner = value;
		}

		private void LsnMatrixImportFm_Load(object sender, EventArgs e)
		{
			// UpdateImportEnabled runs after the binds are created, and because no planner exists
			// yet it disables Import when the form first opens.
			gradeLessonBind = new GridViewBind<EtpGradeLessonMerge>(GradeLessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
			gradeSquadBind = new GridViewBind<EtpGradeSquadMerge>(GradeSquadGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
			lessonBind = new GridViewBind<EtpUnitaryLessonMerge>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
			new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
			UpdateImportEnabled();
		}

		/// <summary>
		/// Import is available only once a workbook has been loaded and its data contains lessons.
		/// </summary>
		private void UpdateImportEnabled()
		{
			ImportBtn.Enabled = GetPlanner() != null && GetPlanner().SourceData.HasLessons();
		}

		private void ExportTempletTs_Click(object sender, EventArgs e)
		{
			string productName = AgencyInfo.ProductName;
			// Dots become underscores, so a product name "A.B" gives "A_B"; an empty product name
			// leaves only the suffix as the suggested name.
			if (!string.IsNullOrEmpty(productName))
			{
				productName = productName.Replace('.', '_');
			}
            string text = ExFileDialog.GetSaveFileName("Excel文件(*.xlsx)|*.xlsx", productName + StringTable.StringTable.x18ZyIKtY(25238), VC4WinFmApp.Path_DataTemplate);
			// A null or empty result means the dialog was cancelled, and nothing is written.
			if (!string.IsNullOrEmpty(text))
			{
				// The template is built from default tables rather than solution data, so it
				// contains the same three sheets the loader expects, without current content.
				LessonTableSet @class = LessonTableSet.CreateDefault();
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(@class.GetSquadTable());
				dataSet.Tables.Add(@class.GetGradeLessonTable());
				dataSet.Tables.Add(@class.GetUnitaryLessonTable());
				// Key reports whether the write succeeded; on failure Text carries the message
				// that is shown to the user.
				KeyText<bool> keyText = VCClientAppCommon.BindToExcel.DataSetToExcel(dataSet, text);
				if (keyText.Key)
				{
                    ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(23580) + text);
				}
				else
				{
                    ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23608) + keyText.Text);
				}
			}
		}

		private void ExportDataTs_Click(object sender, EventArgs e)
		{
			// Dots are replaced with underscores in the suggested file name; with the separator
			// and solution name appended, this name is never empty.
			string productName = AgencyInfo.ProductName + StringTable.StringTable.x18ZyIKtY(1044) + VC4WinFmApp.SolutionEngine.Solution.Name;
			if (!string.IsNullOrEmpty(productName))
			{
				productName = productName.Replace('.', '_');
			}
            string text = ExFileDialog.GetSaveFileName("Excel文件(*.xlsx)|*.xlsx", productName + StringTable.StringTable.x18ZyIKtY(25260), VC4WinFmApp.Path_DataExport);
			if (!string.IsNullOrEmpty(text))
			{
				// Unlike the template, the tables are filled from the current solution, but they
				// are added in the same squad, grade-lesson and unitary-lesson order.
				LessonTableSet @class = LessonTableSet.BuildFromProvider();
				DataSet dataSet = new DataSet();
				dataSet.Tables.Add(@class.GetSquadTable());
				dataSet.Tables.Add(@class.GetGradeLessonTable());
				dataSet.Tables.Add(@class.GetUnitaryLessonTable());
				KeyText<bool> keyText = VCClientAppCommon.BindToExcel.DataSetToExcel(dataSet, text);
				if (keyText.Key)
				{
                    ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(23662) + text);
				}
				else
				{
					ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23686) + keyText.Text);
				}
			}
		}

        private string GetImportFileName()
		{
			return importFileName;
		}

		private void SetImportFileName(string value)
		{
			importFileName = value;
		}

		private void LoadDataTs_Click(object sender, EventArgs e)
		{
            // No default file name is suggested; the dialog starts in the data-import folder.
            string text = ExFileDialog.GetOpenFileName("Excel文件(*.xlsx)|*.xlsx", null, VC4WinFmApp.Path_DataImport);
			if (!string.IsNullOrEmpty(text))
			{
				// Only the file name is kept; it is appended to the backup solution name at import
				// time.
				SetImportFileName(ExIO.GetNameFromFileName(text));
				KeyText<LessonTableSet> keyText = LessonTableSet.LoadFromExcel(text);
				// A null key means the workbook could not be read; the planner is cleared so the
				// grids empty and Import is disabled, rather than leaving a stale plan from an
				// earlier file.
				if (keyText.Key == null)
				{
					SetPlanner(null);
					BindGrids();
                    ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23714) + keyText.Text);
					UpdateImportEnabled();
				}
				else
				{
					// A successful load goes straight to planning; BuildPlanner also refreshes the
					// grids and the Import button.
					BuildPlanner(keyText.Key.ToImportData());
				}
			}
		}

		/// <summary>
		/// Toggling the option recomputes the plan from the already-loaded source data without
		/// reopening the workbook.
		/// </summary>
		private void DeleteOtherCb_CheckedChanged(object sender, EventArgs e)
		{
			if (GetPlanner() != null)
			{
				BuildPlanner(GetPlanner().SourceData);
			}
		}

		/// <summary>
		/// Rebuilds the merge plan by comparing the loaded workbook data against a fresh snapshot
		/// of the current solution, so the preview always reflects both the latest solution state
		/// and the DeleteOtherCb option.
		/// </summary>
		private void BuildPlanner(LessonImportData sourceData)
		{
			// The option is read at build time, so the plan always matches the checkbox's current
			// state.
			bool @checked = DeleteOtherCb.Checked;
			// A new snapshot is taken on every call, so toggling DeleteOtherCb after the solution
			// has changed also picks up those changes.
			LessonImportData org = LessonImportData.Build(false);
			SetPlanner(new MergePlanner(sourceData, org, @checked, true));
			// A positive count is reported as an error message, but the plan is still bound and
			// Import may still be enabled.
			int num = GetPlanner().CountPendingMerges();
			if (num > 0)
			{
                // The count sits between two table strings; for example, a count of 3 gives prefix
                // + "3" + suffix.
                ExUI.ShowErrInfo(string.Concat(StringTable.StringTable.x18ZyIKtY(1178), num, StringTable.StringTable.x18ZyIKtY(1206)));
			}
			BindGrids();
			UpdateImportEnabled();
		}

		/// <summary>
		/// Backing up only when the checkbox is both enabled and checked; if SaveAs returns no
		/// solution the import is abandoned before any data is touched, so a failed backup never
		/// leads to an unprotected import.
		/// </summary>
		private void ImportBtn_Click(object sender, EventArgs e)
		{
			if (BackupSlnCb.Enabled && BackupSlnCb.Checked)
			{
				DateTime now = DateTime.Now;
				// The backup name joins the solution name, the current local time as formatted by
				// DateTime.ToString, and the loaded file name, each separated by a table string.
				string sln_name = VC4WinFmApp.SolutionEngine.Solution.Name + StringTable.StringTable.x18ZyIKtY(23742) + now.ToString() + StringTable.StringTable.x18ZyIKtY(23758) + GetImportFileName();
				KeyText<EnVCSolution> keyText = VC4WinFmApp.SolutionEngine.SaveAs(sln_name);
				if (keyText.Key == null)
				{
					ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23768) + keyText.Text);
					return;
				}
			}
			// The window is shown modelessly before the try block so its Progress can be passed to
			// both imports and it can be closed in finally.
			ProgressFm progressFm = new ProgressFm();
            progressFm.Text = StringTable.StringTable.x18ZyIKtY(1226);
			progressFm.Show();
			try
			{
				// Import is enabled only when the planner is non-null, so GetPlanner() is expected
				// to return a value here.
				ImportDataContainerBaseData importData = GetPlanner().BuildBaseDataContainer();
				if (importData.HasData)
				{
                    // Base data (classes and related records) is imported before lesson
                    // arrangements, since the arrangements are built by the same planner and are
                    // imported only after base data succeeds or is skipped for being empty.
                    KeyText<bool> keyText2 = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportBaseData(importData, progressFm.Progress);
					if (!keyText2.Key)
					{
						// On failure the planner is rebound to a fresh snapshot of the solution,
						// because the partial import may already have changed it, and the grids
						// and Import button are refreshed to match that state.
						LessonImportData currentData = LessonImportData.Build(false);
						GetPlanner().Rebind(currentData, true);
						BindGrids();
                        ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23792) + keyText2.Text);
						UpdateImportEnabled();
						return;
					}
				}
				// This step runs whether base data was imported or skipped because it was empty.
				ImportDataContainerLsnArrange importData2 = GetPlanner().BuildLessonDataContainer();
                KeyText<bool> keyText3 = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportLsnArrange(importData2, progressFm.Progress);
				if (!keyText3.Key)
				{
					// This handles failure the same way as the base-data step: the planner is
					// rebound to a new snapshot and the grids are refreshed, so the preview shows
					// the partly changed solution.
					LessonImportData currentData2 = LessonImportData.Build(false);
					GetPlanner().Rebind(currentData2, true);
					BindGrids();
					UpdateImportEnabled();
                    ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(23822) + keyText3.Text);
					return;
				}
				// Homeroom teachers are assigned only after both imports succeed; any earlier
				// failure returns before this step.
				IList<KeyValue<EnVCSquad, EnVCTeacher>> selectedOption = GetPlanner().GetSquadTeacherPairs();
				VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(selectedOption);
			}
			finally
			{
				// The progress window closes on success, on early return and on exception alike.
				progressFm.Close();
			}
            // The success message and Close are reached only when no step returned early or threw.
            ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(23852));
			// The form closes only on full success; after a failure it stays open with the
			// refreshed preview so the user can retry.
			Close();
		}

		/// <summary>
		/// The three grids are always rebound together from the same planner, so their contents
		/// never come from different plans.
		/// </summary>
		private void BindGrids()
		{
			// Each grid is bound to null when no planner exists, which clears it.
			gradeSquadBind.Binding((GetPlanner() == null) ? null : GetPlanner().GetSquadMerges());
			gradeLessonBind.Binding((GetPlanner() == null) ? null : GetPlanner().GetGradeLessonMerges());
			lessonBind.Binding((GetPlanner() == null) ? null : GetPlanner().GetUnitaryLessonMerges());
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose; the base class then releases the
			// form's own resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a toolbar at the top, a bottom panel holding the two options and the buttons,
		/// and a tab control filling the rest with one read-only grid per merge list. CancelBtn has
		/// no Click handler; it only sets DialogResult.Cancel, which closes the form when it is
		/// shown with ShowDialog.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalnoVia.MINEREX4.ClientUI.LsnMatrixImportFm));
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.ExportTempletTs = new System.Windows.Forms.ToolStripButton();
            this.ExportDataTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadDataTs = new System.Windows.Forms.ToolStripButton();
            this.ImportBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BackupSlnCb = new System.Windows.Forms.CheckBox();
            this.DeleteOtherCb = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GradeSquadTp = new System.Windows.Forms.TabPage();
            this.GradeSquadGrid = new System.Windows.Forms.DataGridView();
            this.GradeLessonTp = new System.Windows.Forms.TabPage();
            this.GradeLessonGrid = new System.Windows.Forms.DataGridView();
            this.LessonTp = new System.Windows.Forms.TabPage();
            this.LessonGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.GradeSquadTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeSquadGrid)).BeginInit();
            this.GradeLessonTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeLessonGrid)).BeginInit();
            this.LessonTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportTempletTs,
            this.ExportDataTs,
            this.toolStripSeparator2,
            this.LoadDataTs});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(623, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // ExportTempletTs
            // 
            this.ExportTempletTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ExportTempletTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportTempletTs.Name = "ExportTempletTs";
            this.ExportTempletTs.Size = new System.Drawing.Size(83, 22);
            this.ExportTempletTs.Text = "导出数据(&O)";
            this.ExportTempletTs.Click += new System.EventHandler(this.ExportTempletTs_Click);
            // 
            // ExportDataTs
            // 
            this.ExportDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ExportDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportDataTs.Name = "ExportDataTs";
            this.ExportDataTs.Size = new System.Drawing.Size(83, 22);
            this.ExportDataTs.Text = "导出当前数据";
            this.ExportDataTs.Click += new System.EventHandler(this.ExportDataTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // LoadDataTs
            // 
            this.LoadDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LoadDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadDataTs.Name = "LoadDataTs";
            this.LoadDataTs.Size = new System.Drawing.Size(83, 22);
            this.LoadDataTs.Text = "导入数据(&L)";
            this.LoadDataTs.Click += new System.EventHandler(this.LoadDataTs_Click);
            // 
            // ImportBtn
            // 
            this.ImportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportBtn.Location = new System.Drawing.Point(418, 23);
            this.ImportBtn.Name = "ImportBtn";
            this.ImportBtn.Size = new System.Drawing.Size(75, 21);
            this.ImportBtn.TabIndex = 7;
            this.ImportBtn.Text = "导入(&I)";
            this.ImportBtn.UseVisualStyleBackColor = true;
            this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(512, 23);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 21);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "关闭(&C)";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BackupSlnCb);
            this.panel1.Controls.Add(this.DeleteOtherCb);
            this.panel1.Controls.Add(this.ImportBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 339);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(623, 83);
            this.panel1.TabIndex = 8;
            // 
            // BackupSlnCb
            // 
            this.BackupSlnCb.AutoSize = true;
            this.BackupSlnCb.Location = new System.Drawing.Point(45, 25);
            this.BackupSlnCb.Name = "BackupSlnCb";
            this.BackupSlnCb.Size = new System.Drawing.Size(180, 16);
            this.BackupSlnCb.TabIndex = 11;
            this.BackupSlnCb.Text = "导入前先备份当前解决容器";
            this.BackupSlnCb.UseVisualStyleBackColor = true;
            // 
            // DeleteOtherCb
            // 
            this.DeleteOtherCb.AutoSize = true;
            this.DeleteOtherCb.Location = new System.Drawing.Point(45, 47);
            this.DeleteOtherCb.Name = "DeleteOtherCb";
            this.DeleteOtherCb.Size = new System.Drawing.Size(204, 16);
            this.DeleteOtherCb.TabIndex = 10;
            this.DeleteOtherCb.Text = "删除其它年级班、安排、班主任";
            this.DeleteOtherCb.UseVisualStyleBackColor = true;
            this.DeleteOtherCb.CheckedChanged += new System.EventHandler(this.DeleteOtherCb_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GradeSquadTp);
            this.tabControl1.Controls.Add(this.GradeLessonTp);
            this.tabControl1.Controls.Add(this.LessonTp);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(623, 314);
            this.tabControl1.TabIndex = 12;
            // 
            // GradeSquadTp
            // 
            this.GradeSquadTp.Controls.Add(this.GradeSquadGrid);
            this.GradeSquadTp.Location = new System.Drawing.Point(4, 21);
            this.GradeSquadTp.Name = "GradeSquadTp";
            this.GradeSquadTp.Padding = new System.Windows.Forms.Padding(3);
            this.GradeSquadTp.Size = new System.Drawing.Size(615, 289);
            this.GradeSquadTp.TabIndex = 0;
            this.GradeSquadTp.Text = "年级班";
            this.GradeSquadTp.UseVisualStyleBackColor = true;
            // 
            // GradeSquadGrid
            // 
            this.GradeSquadGrid.AllowUserToAddRows = false;
            this.GradeSquadGrid.AllowUserToDeleteRows = false;
            this.GradeSquadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeSquadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeSquadGrid.Location = new System.Drawing.Point(3, 3);
            this.GradeSquadGrid.Name = "GradeSquadGrid";
            this.GradeSquadGrid.ReadOnly = true;
            this.GradeSquadGrid.RowTemplate.Height = 23;
            this.GradeSquadGrid.Size = new System.Drawing.Size(609, 283);
            this.GradeSquadGrid.TabIndex = 5;
            // 
            // GradeLessonTp
            // 
            this.GradeLessonTp.Controls.Add(this.GradeLessonGrid);
            this.GradeLessonTp.Location = new System.Drawing.Point(4, 21);
            this.GradeLessonTp.Name = "GradeLessonTp";
            this.GradeLessonTp.Padding = new System.Windows.Forms.Padding(3);
            this.GradeLessonTp.Size = new System.Drawing.Size(615, 289);
            this.GradeLessonTp.TabIndex = 1;
            this.GradeLessonTp.Text = "年级班排课";
            this.GradeLessonTp.UseVisualStyleBackColor = true;
            // 
            // GradeLessonGrid
            // 
            this.GradeLessonGrid.AllowUserToAddRows = false;
            this.GradeLessonGrid.AllowUserToDeleteRows = false;
            this.GradeLessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeLessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeLessonGrid.Location = new System.Drawing.Point(3, 3);
            this.GradeLessonGrid.Name = "GradeLessonGrid";
            this.GradeLessonGrid.ReadOnly = true;
            this.GradeLessonGrid.RowTemplate.Height = 23;
            this.GradeLessonGrid.Size = new System.Drawing.Size(609, 299);
            this.GradeLessonGrid.TabIndex = 6;
            // 
            // LessonTp
            // 
            this.LessonTp.Controls.Add(this.LessonGrid);
            this.LessonTp.Location = new System.Drawing.Point(4, 21);
            this.LessonTp.Name = "LessonTp";
            this.LessonTp.Padding = new System.Windows.Forms.Padding(3);
            this.LessonTp.Size = new System.Drawing.Size(615, 289);
            this.LessonTp.TabIndex = 2;
            this.LessonTp.Text = "课";
            this.LessonTp.UseVisualStyleBackColor = true;
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonGrid.Location = new System.Drawing.Point(3, 3);
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            this.LessonGrid.RowTemplate.Height = 23;
            this.LessonGrid.Size = new System.Drawing.Size(609, 299);
            this.LessonGrid.TabIndex = 6;
            // 
            // LsnMatrixImportFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 422);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(631, 449);
            this.Name = "LsnMatrixImportFm";
            this.Text = "班级安排场次核定";
            this.Load += new System.EventHandler(this.LsnMatrixImportFm_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.GradeSquadTp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GradeSquadGrid)).EndInit();
            this.GradeLessonTp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GradeLessonGrid)).EndInit();
            this.LessonTp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
