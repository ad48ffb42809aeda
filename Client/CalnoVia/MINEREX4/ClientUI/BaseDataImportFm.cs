/*
 * Dialog for moving base data (squads, subjects, teachers, classrooms) between Excel and the
 * current solution. It can write an empty template, export the stored data, or load a workbook
 * into an ImportSession that pairs the incoming rows with the stored snapshot. The four read-only
 * grids preview that session's merge lists. The import button sends the session's container to the
 * solution's import manager. Load must run first, because it creates the grid bindings that
 * RefreshGridViewBind uses; every path that changes importSession then calls RefreshGridViewBind
 * and DisableControl.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Excel;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport;


namespace CalnoVia.MINEREX4.ClientUI
{
	/// <summary>
	/// 基础数据导入窗口
	/// </summary>
	internal class BaseDataImportFm : Form
	{
		public BaseDataImportFm()
		{
			InitializeComponent();
		}



		#region 成员变量

		GridViewBind<EtpSquadMerge> squadGridBind;
		GridViewBind<EtpSubjectMerge> subjectGridBind;
		GridViewBind<EtpTeacherMerge> teacherGridBind;
		GridViewBind<EtpClassroomMerge> classroomGridBind;
		/// <summary>
		/// Stays null until a workbook loads and normalizes with data, and is set back to null when
		/// a file cannot be read; DisableControl keys the import button on it.
		/// </summary>
		ImportSession importSession;

		#endregion

		#region 事件

		/// <summary>
		/// The four bindings must exist before any toolbar click reaches RefreshGridViewBind;
		/// DisableControl here leaves the import button off because no session exists yet. The
		/// FormMemoryImpl instance is not kept in a field.
		/// </summary>
		private void BaseDataImportFm_Load(object sender, EventArgs e)
		{
			this.squadGridBind = new GridViewBind<EtpSquadMerge>(
				this.SquadGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);
			this.subjectGridBind = new GridViewBind<EtpSubjectMerge>(
				this.SubjectGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);
			this.teacherGridBind = new GridViewBind<EtpTeacherMerge>(
				this.TeacherGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);
			this.classroomGridBind = new GridViewBind<EtpClassroomMerge>(
				this.ClassroomGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);

			this.DisableControl();

			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
		}

		#endregion

		#region 导出导入模板

		private void ExportTempletTs_Click(object sender, EventArgs e)
		{
			string orgName = AgencyInfo.ProductName;
			if (!String.IsNullOrEmpty(orgName))
			{
				// Dots become underscores in the suggested file name, e.g. "A.B" gives
				// "A_B_基础数据导入模板".
				orgName = orgName.Replace('.', '_');
			}
			string fileName = ExFileDialog.GetSaveFileName(
				"*",
				orgName + "_基础数据导入模板",
				VC4WinFmApp.Path_DataTemplate);
			if (!String.IsNullOrEmpty(fileName))
			{
				// Key reports success and Text carries the error message; the template holds one
				// sheet per listed type.
				var kt = VCClientAppCommon.ExcelImportExport.CreateTempletHeterogeneity(
					fileName,
					new List<Type>()
					{
						typeof(EtpSquad),
						typeof(EtpSubject),
						typeof(EtpTeacher),
						typeof(EtpClassroom),
					});
				if (kt.Key)
				{
					ExUI.ShowInfo("导入模板生成成功！" + fileName);
				}
				else
				{
					ExUI.ShowErrInfo("导入模板生成失败！" + kt.Text);
				}
			}
		}

		private void ExportDataTs_Click(object sender, EventArgs e)
		{
			// The appended "_" means this string is never empty, so the check below always passes.
			string orgName = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;
			if (!String.IsNullOrEmpty(orgName))
			{
				orgName = orgName.Replace('.', '_');
			}
			string fileName = ExFileDialog.GetSaveFileName(
				"*",
				orgName + "_基础数据",
				VC4WinFmApp.Path_DataExport);
			if (!String.IsNullOrEmpty(fileName))
			{
				var gat = BaseDataSnapshot.LoadFromProvider();
				var kt = VCClientAppCommon.ExcelImportExport.ExportHeterogeneity(
					fileName,
					new List<IList>() { gat.Squads as IList, gat.Subjects as IList, gat.Teachers as IList, gat.Classrooms as IList });
				if (kt.Key)
				{
					ExUI.ShowInfo("基础数据导出成功！" + fileName);
				}
				else
				{
					ExUI.ShowErrInfo("基础数据导出失败！" + kt.Text);
				}
			}
		}

		private void LoadDataTs_Click(object sender, EventArgs e)
		{
			string fileName = ExFileDialog.GetOpenFileName("*", null, VC4WinFmApp.Path_DataImport);
			if (!String.IsNullOrEmpty(fileName))
			{
				KeyText<IList<IList>> loadData;

				try
				{
					// FindTList later selects each list by its element type, so the order of the
					// types here does not decide which list becomes which.
					loadData = VCClientAppCommon.ExcelImportExport.ImportHeterogeneity(
						fileName, new List<Type>() 
						{ 
							typeof(EtpSquad),
							typeof(EtpTeacher),
							typeof(EtpSubject),
							typeof(EtpClassroom),
						});
				}
				catch (Exception ex)
				{
					// A thrown exception takes the same null-Key path as a file the reader
					// rejects, with the exception details as the message.
					loadData = new KeyText<IList<IList>>(null, ExDbg.GetExceptionInfo(ex));
				}

				if (loadData.Key == null)
				{
					//检测数据有误
					this.importSession = null;
					this.RefreshGridViewBind();
					ExUI.ShowErrInfo("导入数据有误，请检查Excel文件格式及数据是否匹配！" + loadData.Text);
					this.DisableControl();
					return;
				}

				var squads = VCClientAppCommon.ExcelImportExport.FindTList<EtpSquad>(loadData.Key);
				var subjects = VCClientAppCommon.ExcelImportExport.FindTList<EtpSubject>(loadData.Key);
				var teachers = VCClientAppCommon.ExcelImportExport.FindTList<EtpTeacher>(loadData.Key);
				var classrooms = VCClientAppCommon.ExcelImportExport.FindTList<EtpClassroom>(loadData.Key);

				var gat = new BaseDataSnapshot()
				{
					Squads = squads,
					Subjects = subjects,
					Teachers = teachers,
					Classrooms = classrooms,
				};
				// Normalization runs before HasData, so the emptiness check sees the cleaned
				// lists.
				gat.NormalizeEntries();
				if (gat.HasData() == false)
				{
					// This return does not touch importSession, so an earlier loaded session and
					// its grids stay as they were.
					ExUI.ShowErrInfo("导入的数据没有需要处理的信息。");
					this.DisableControl();
					return;
				}

				// A sheet missing from the workbook leaves its list null; empty lists give
				// ImportSession four non-null inputs.
				if (gat.Squads == null) gat.Squads = new List<EtpSquad>();
				if (gat.Subjects == null) gat.Subjects = new List<EtpSubject>();
				if (gat.Teachers == null) gat.Teachers = new List<EtpTeacher>();
				if (gat.Classrooms == null) gat.Classrooms = new List<EtpClassroom>();

				var saveDataGat = BaseDataSnapshot.LoadFromProvider();
				this.importSession = new ImportSession(gat, saveDataGat);

				// This only warns: the session is still kept and import stays enabled if there is
				// data.
				int xh = this.importSession.CountPendingMerges();
				if (xh > 0) 
				{
					ExUI.ShowErrInfo("有" + xh + "条数据存在序号重复，请检查导入前的文件。");
				}

				//刷新gridView
				this.RefreshGridViewBind();
				//控制控件可用性
				this.DisableControl();
			}
		}

		#endregion

		#region 导入基础数据

		private void ImportBtn_Click(object sender, EventArgs e)
		{
			// The progress form is shown modelessly and its Progress is passed to the import;
			// finally closes it whether the import succeeds, fails or throws.
			ProgressFm frm = new ProgressFm();
			frm.Text = "导入数据";
			frm.Show();
			try
			{
				// importSession is non-null here because DisableControl enables this button only
				// when a session with data exists.
				ImportDataContainerBaseData idcBaseData = this.importSession.BuildContainer();
				var rmsg = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportBaseData(idcBaseData, frm.Progress);
				if (rmsg.Key)
				{
					ExUI.ShowInfo("导入数据成功。");
					this.Close();
				}
				else
				{
					// After a failed import the stored data is reloaded into the session, so the
					// preview reflects whatever the attempt left behind.
					var dataGat = BaseDataSnapshot.LoadFromProvider();
					this.importSession.SetExisting(dataGat);
					//刷新gridView
					this.RefreshGridViewBind();
					//控制控件可用性
					this.DisableControl();
					ExUI.ShowErrInfo("导入基础数据失败：" + rmsg.Text);
				}
			}
			finally
			{
				frm.Close();
			}
		}

		#endregion

		#region private method 刷新GridView

		/// <summary>
		/// 刷新gridView，用数据绑定到gridView中
		/// </summary>
		private void RefreshGridViewBind()
		{
			// A null session binds null, which empties every grid.
			this.squadGridBind.Binding(this.importSession == null ? null : this.importSession.SquadMerges);
			this.subjectGridBind.Binding(this.importSession == null ? null : this.importSession.SubjectMerges);
			this.teacherGridBind.Binding(this.importSession == null ? null : this.importSession.TeacherMerges);
			this.classroomGridBind.Binding(this.importSession == null ? null : this.importSession.ClassroomMerges);
		}

		#endregion

		#region private method 控制控件可用性


		private void DisableControl()
		{
			// Import needs both a loaded session and at least one incoming row.
			this.ImportBtn.Enabled = (this.importSession != null && this.importSession.Incoming.HasData());
		}

		#endregion

		#region Visual Studio Generated

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.ExportTempletTs = new System.Windows.Forms.ToolStripButton();
			this.ExportDataTs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.LoadDataTs = new System.Windows.Forms.ToolStripButton();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.SquadTp = new System.Windows.Forms.TabPage();
			this.SquadGrid = new System.Windows.Forms.DataGridView();
			this.TeacherTp = new System.Windows.Forms.TabPage();
			this.TeacherGrid = new System.Windows.Forms.DataGridView();
			this.SubjectTp = new System.Windows.Forms.TabPage();
			this.SubjectGrid = new System.Windows.Forms.DataGridView();
			this.ClassroomTp = new System.Windows.Forms.TabPage();
			this.ClassroomGrid = new System.Windows.Forms.DataGridView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ImportBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.toolStrip2.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SquadTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SquadGrid)).BeginInit();
			this.TeacherTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).BeginInit();
			this.SubjectTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).BeginInit();
			this.ClassroomTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportTempletTs,
            this.ExportDataTs,
            this.toolStripSeparator1,
            this.LoadDataTs});
			this.toolStrip2.Location = new System.Drawing.Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(632, 25);
			this.toolStrip2.TabIndex = 0;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// ExportTempletTs
			// 
			this.ExportTempletTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExportTempletTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportTempletTs.Name = "ExportTempletTs";
			this.ExportTempletTs.Size = new System.Drawing.Size(83, 22);
			this.ExportTempletTs.Text = "导出导入模板";
			this.ExportTempletTs.Click += new System.EventHandler(this.ExportTempletTs_Click);
			// 
			// ExportDataTs
			// 
			this.ExportDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExportDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportDataTs.Name = "ExportDataTs";
			this.ExportDataTs.Size = new System.Drawing.Size(83, 22);
			this.ExportDataTs.Text = "导出基础数据";
			this.ExportDataTs.Click += new System.EventHandler(this.ExportDataTs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// LoadDataTs
			// 
			this.LoadDataTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.LoadDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.LoadDataTs.Name = "LoadDataTs";
			this.LoadDataTs.Size = new System.Drawing.Size(83, 22);
			this.LoadDataTs.Text = "加载基础数据";
			this.LoadDataTs.Click += new System.EventHandler(this.LoadDataTs_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.SquadTp);
			this.tabControl1.Controls.Add(this.TeacherTp);
			this.tabControl1.Controls.Add(this.SubjectTp);
			this.tabControl1.Controls.Add(this.ClassroomTp);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 25);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(632, 375);
			this.tabControl1.TabIndex = 17;
			// 
			// SquadTp
			// 
			this.SquadTp.Controls.Add(this.SquadGrid);
			this.SquadTp.Location = new System.Drawing.Point(4, 21);
			this.SquadTp.Name = "SquadTp";
			this.SquadTp.Padding = new System.Windows.Forms.Padding(3);
			this.SquadTp.Size = new System.Drawing.Size(624, 350);
			this.SquadTp.TabIndex = 0;
			this.SquadTp.Text = "班级";
			this.SquadTp.UseVisualStyleBackColor = true;
			// 
			// SquadGrid
			// 
			this.SquadGrid.AllowUserToAddRows = false;
			this.SquadGrid.AllowUserToDeleteRows = false;
			this.SquadGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SquadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SquadGrid.Location = new System.Drawing.Point(3, 3);
			this.SquadGrid.Name = "SquadGrid";
			this.SquadGrid.ReadOnly = true;
			this.SquadGrid.RowTemplate.Height = 23;
			this.SquadGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.SquadGrid.Size = new System.Drawing.Size(618, 344);
			this.SquadGrid.TabIndex = 1;
			// 
			// TeacherTp
			// 
			this.TeacherTp.Controls.Add(this.TeacherGrid);
			this.TeacherTp.Location = new System.Drawing.Point(4, 21);
			this.TeacherTp.Name = "TeacherTp";
			this.TeacherTp.Padding = new System.Windows.Forms.Padding(3);
			this.TeacherTp.Size = new System.Drawing.Size(624, 350);
			this.TeacherTp.TabIndex = 1;
			this.TeacherTp.Text = "老师";
			this.TeacherTp.UseVisualStyleBackColor = true;
			// 
			// TeacherGrid
			// 
			this.TeacherGrid.AllowUserToAddRows = false;
			this.TeacherGrid.AllowUserToDeleteRows = false;
			this.TeacherGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.TeacherGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TeacherGrid.Location = new System.Drawing.Point(3, 3);
			this.TeacherGrid.Name = "TeacherGrid";
			this.TeacherGrid.ReadOnly = true;
			this.TeacherGrid.RowTemplate.Height = 23;
			this.TeacherGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.TeacherGrid.Size = new System.Drawing.Size(618, 344);
			this.TeacherGrid.TabIndex = 2;
			// 
			// SubjectTp
			// 
			this.SubjectTp.Controls.Add(this.SubjectGrid);
			this.SubjectTp.Location = new System.Drawing.Point(4, 21);
			this.SubjectTp.Name = "SubjectTp";
			this.SubjectTp.Padding = new System.Windows.Forms.Padding(3);
			this.SubjectTp.Size = new System.Drawing.Size(624, 350);
			this.SubjectTp.TabIndex = 2;
			this.SubjectTp.Text = "科目";
			this.SubjectTp.UseVisualStyleBackColor = true;
			// 
			// SubjectGrid
			// 
			this.SubjectGrid.AllowUserToAddRows = false;
			this.SubjectGrid.AllowUserToDeleteRows = false;
			this.SubjectGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SubjectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SubjectGrid.Location = new System.Drawing.Point(3, 3);
			this.SubjectGrid.Name = "SubjectGrid";
			this.SubjectGrid.ReadOnly = true;
			this.SubjectGrid.RowTemplate.Height = 23;
			this.SubjectGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.SubjectGrid.Size = new System.Drawing.Size(618, 344);
			this.SubjectGrid.TabIndex = 3;
			// 
			// ClassroomTp
			// 
			this.ClassroomTp.Controls.Add(this.ClassroomGrid);
			this.ClassroomTp.Location = new System.Drawing.Point(4, 21);
			this.ClassroomTp.Name = "ClassroomTp";
			this.ClassroomTp.Padding = new System.Windows.Forms.Padding(3);
			this.ClassroomTp.Size = new System.Drawing.Size(624, 350);
			this.ClassroomTp.TabIndex = 3;
			this.ClassroomTp.Text = "教室";
			this.ClassroomTp.UseVisualStyleBackColor = true;
			// 
			// ClassroomGrid
			// 
			this.ClassroomGrid.AllowUserToAddRows = false;
			this.ClassroomGrid.AllowUserToDeleteRows = false;
			this.ClassroomGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ClassroomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ClassroomGrid.Location = new System.Drawing.Point(3, 3);
			this.ClassroomGrid.Name = "ClassroomGrid";
			this.ClassroomGrid.ReadOnly = true;
			this.ClassroomGrid.RowTemplate.Height = 23;
			this.ClassroomGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.ClassroomGrid.Size = new System.Drawing.Size(618, 344);
			this.ClassroomGrid.TabIndex = 4;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ImportBtn);
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 400);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 53);
			this.panel1.TabIndex = 18;
			// 
			// ImportBtn
			// 
			this.ImportBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ImportBtn.Location = new System.Drawing.Point(395, 20);
			this.ImportBtn.Name = "ImportBtn";
			this.ImportBtn.Size = new System.Drawing.Size(75, 21);
			this.ImportBtn.TabIndex = 5;
			this.ImportBtn.Text = "导入数据";
			this.ImportBtn.UseVisualStyleBackColor = true;
			this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(508, 20);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 21);
			this.CancelBtn.TabIndex = 6;
			this.CancelBtn.Text = "取消";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// BaseDataImportFm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(632, 453);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip2);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "BaseDataImportFm";
			this.Text = "基础数据导入";
			this.Load += new System.EventHandler(this.BaseDataImportFm_Load);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.SquadTp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SquadGrid)).EndInit();
			this.TeacherTp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).EndInit();
			this.SubjectTp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).EndInit();
			this.ClassroomTp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton LoadDataTs;
		private System.Windows.Forms.ToolStripButton ExportTempletTs;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage SquadTp;
		protected System.Windows.Forms.DataGridView SquadGrid;
		private System.Windows.Forms.TabPage TeacherTp;
		protected System.Windows.Forms.DataGridView TeacherGrid;
		private System.Windows.Forms.TabPage SubjectTp;
		protected System.Windows.Forms.DataGridView SubjectGrid;
		private System.Windows.Forms.TabPage ClassroomTp;
		protected System.Windows.Forms.DataGridView ClassroomGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button ImportBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.ToolStripButton ExportDataTs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		#endregion
	}
}
