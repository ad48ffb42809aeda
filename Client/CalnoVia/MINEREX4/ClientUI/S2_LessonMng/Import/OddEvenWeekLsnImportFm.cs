/*
 * A WinForms dialog that exports an Excel template or the current lesson data, and loads an Excel
 * file of EtpOddEvenWeekLsn rows. It merges those rows into EtpOddEvenWeekLsnMerge entries, shows
 * them read-only in the grid, and applies each entry as an add, update or delete through the
 * lesson manager. The grid binding is created in the Load handler, so the toolstrip and import
 * handlers depend on Load having run. A load clears the grid first and rebinds it only after
 * reading, normalizing and merging all succeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind.WinForm;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng.Import
{
	public class OddEvenWeekLsnImportFm : Form
	{
		/// <summary>
		/// Base caption, restored whenever the grid is cleared; after a successful load the file
		/// path is appended to it.
		/// </summary>
		string _SrcForm;
		/// <summary>
		/// Stays null until the Load handler runs.
		/// </summary>
		IGridViewBind<EtpOddEvenWeekLsnMerge> _Bind;

		private IContainer components = null;
		private Button ImportBtn;
		private ToolStrip toolStrip2;
		private ToolStripButton ExportTempletTs;
		private ToolStripButton ExportDataTs;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton LoadDataTs;
		private Button CancelBtn;
		private Panel panel1;
		private DataGridView LessonGrid;

		/// <summary>
		/// Set to the loaded file's name only after a load succeeds.
		/// </summary>
		string DataFile { get; set; }

		public OddEvenWeekLsnImportFm()
		{
			_SrcForm = "思维导图串课画面导入中...";

			InitializeComponent();
		}

		private void OddEvenWeekLsnImportFm_Load(object sender, EventArgs e)
		{
			_Bind = new GridViewBind<EtpOddEvenWeekLsnMerge>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
			this.Text = _SrcForm;

			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

			Refresh();
		}

		/// <summary>
		/// This declaration hides Control.Refresh, so calls inside this form run this method and
		/// force no repaint.
		/// </summary>
		void Refresh()
		{
			// Import is possible only while the binding holds at least one merged entry.
			ImportBtn.Enabled = _Bind.Count > 0;
		}

		private void ExportTempletTs_Click(object sender, EventArgs e)
		{
            string pname =  AgencyInfo.ProductName;
            // Dots become underscores in the suggested file name; an empty product name leaves
            // only the fixed suffix.
            if (!string.IsNullOrEmpty(pname)) pname = pname.Replace('.', '_');

            string file = ExFileDialog.GetSaveFileName("选择文件", pname + "思维导图串课画面导入模板文件", VC4WinFmApp.Path_DataTemplate);
			if (!string.IsNullOrEmpty(file))
			{
                //思维导图串课画面导入模板文件
                KeyText<bool> result = VCClientAppCommon.ExcelImportExport.ExportHeterogeneity(file,
                    new List<IList> { new List<EtpOddEvenWeekLsn>() as IList, EtpHelp.GetOddEvenWeekLsnHelp() as IList });

				if (result.Key)
				{
					ExUI.ShowInfo("思维导图串课画面导入模板文件保存成功." + file);
				}
				else
				{
					ExUI.ShowErrInfo("思维导图串课画面导入模板文件保存失败, " + result.Text);
				}
			}
		}

		private void ExportDataTs_Click(object sender, EventArgs e)
		{
            // The underscore is always appended, so pname is never empty here and the replace
            // always runs.
            string pname = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(pname)) pname = pname.Replace('.', '_');

			string file = ExFileDialog.GetSaveFileName("选择文件", pname + "思维导图串课画面导出文件", VC4WinFmApp.Path_DataExport);
			if (!string.IsNullOrEmpty(file))
			{
                //思维导图串课画面导出文件
                KeyText<bool> result = VCClientAppCommon.ExcelImportExport.ExportHeterogeneity(file,
                    new List<IList> { LessonImportMerger.BuildAtypicalLessonItems() as IList, EtpHelp.GetOddEvenWeekLsnHelp() as IList });

				if (result.Key)
				{
					ExUI.ShowInfo("思维导图串课画面导出文件保存成功." + file);
				}
				else
				{
					ExUI.ShowErrInfo("思维导图串课画面导出文件保存失败, " + result.Text);
				}
			}
		}

		private void LoadDataTs_Click(object sender, EventArgs e)
		{
			// An empty result means the dialog was cancelled, so the grid and caption stay
			// unchanged.
			string file = ExFileDialog.GetOpenFileName("选择文件", null, VC4WinFmApp.Path_DataImport);
			if (!string.IsNullOrEmpty(file))
			{
				// The grid is cleared before parsing, so a failed load leaves an empty grid and a
				// disabled Import button rather than stale rows.
				_Bind.Binding(null);

				this.Text = _SrcForm;
				Refresh();

				KeyText<IList<IList>> wraResult = null;
                try
                {
                    List<Type> list = new List<Type>();
                    list.Add(typeof(EtpOddEvenWeekLsn));

                    wraResult = VCClientAppCommon.ExcelImportExport.ImportHeterogeneity(file, list);
                }
                catch (Exception es)
                {
                    // A thrown exception is turned into the same null-Key result, so one check
                    // reports both failure kinds.
                    wraResult = new KeyText<IList<IList>>(null, es.GetExceptionInfo());
                }
                if (wraResult.Key == null)
                {
                    ExUI.ShowErrInfo("装载思维导图串课画面导入数据文件失败," + wraResult.Text);
                    return;
                }
				// Picks the EtpOddEvenWeekLsn list out of the lists returned by the import.
				IList< EtpOddEvenWeekLsn> oLst = VCClientAppCommon.ExcelImportExport.FindTList<EtpOddEvenWeekLsn>(wraResult.Key);

                if (oLst == null || oLst.Count == 0)
                {
                    ExUI.ShowErrInfo("指定的数据文件没有数据、无须导入.");
                    return;
                }
                // Runs on the loaded rows before MergeLessons receives the same list.
                LessonImportMerger.NormalizeImportLessons(oLst);

				KeyText<IList<EtpOddEvenWeekLsnMerge>> wraResult2 = LessonImportMerger.MergeLessons(oLst);

                if (wraResult2.Key == null)
                {
					ExUI.ShowErrInfo("检查思维导图串课画面导入数据文件内容失败," + wraResult2.Text);
                    return;
                }
				
				DataFile = ExIO.GetNameFromFileName(file);
				this.Text = _SrcForm + "    [" + file;
				_Bind.Binding(wraResult2.Key);

				Refresh();
			}
		}

		private void ImportBtn_Click(object sender, EventArgs e)
		{
			ProgressFm fm = new ProgressFm();
			fm.Text = "思维导图串课画面导入中...";
			fm.Show();

			try
			{
				IList<EtpOddEvenWeekLsnMerge> items = _Bind.DataSource;
				for (int i = 0; i < items.Count; ++i)
				{
					EtpOddEvenWeekLsnMerge dataMerge = items[i];

                    // The index reports progress, so 4 entries report 0 through 3 out of 4.
                    fm.Progress(this, new ProgressEventArgs { Progress = i, ProgressMaximum = items.Count });

					// Starts as success, so entries whose MergeResult is none of the three handled
					// values are skipped without error.
					KeyText<bool> result = new KeyText<bool>(true);
					if (dataMerge.MergeResult == DataMergeResult.ToAdd)
					{
						KeyText<EnVCLesson> addResult = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(dataMerge.Value);
						// An add counts as successful when a lesson object comes back.
						result.Key = addResult.Key != null;
						result.Text = addResult.Text;
					}
					else if (dataMerge.MergeResult == DataMergeResult.ToUpdate)
					{
						result = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(dataMerge.Value, true);
					}
                    else if (dataMerge.MergeResult == DataMergeResult.ToDelete)
                    {
                        result = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(dataMerge.Value);
                    }

					// At the first failure the loop shows the error, clears the grid and caption,
					// and disables Import. Entries applied earlier in this loop are not undone
					// here.
					if (!result.Key)
					{
						ExUI.ShowErrInfo("导入串课画面失败, " + result.Text);

						_Bind.Binding(null);

						this.Text = _SrcForm;
						Refresh();
						return;
					}
				}
				ExUI.ShowInfo("导入串课画面成功.");
				this.Close();
			}
			finally
			{
				// Closes the progress window on success, on the early return after a failure, and
				// on an exception.
				fm.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// CancelBtn has no click handler; its DialogResult closes the form only when the form is
		/// shown modally.
		/// </summary>
		private void InitializeComponent()
		{
			this.ImportBtn = new Button();
			this.toolStrip2 = new ToolStrip();
			this.ExportTempletTs = new ToolStripButton();
			this.ExportDataTs = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.LoadDataTs = new ToolStripButton();
			this.CancelBtn = new Button();
			this.panel1 = new Panel();
			this.LessonGrid = new DataGridView();
			this.toolStrip2.SuspendLayout();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.LessonGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ImportBtn
			// 
			this.ImportBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.ImportBtn.Location = new Point(297, 22);
			this.ImportBtn.Name = "ImportBtn";
			this.ImportBtn.Size = new Size(75, 21);
			this.ImportBtn.TabIndex = 7;
			this.ImportBtn.Text = "导入";
			this.ImportBtn.UseVisualStyleBackColor = true;
			this.ImportBtn.Click += new EventHandler(this.ImportBtn_Click);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new ToolStripItem[] {
				this.ExportTempletTs,
				this.ExportDataTs,
				this.toolStripSeparator1,
				this.LoadDataTs});
			this.toolStrip2.Location = new Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new Size(503, 25);
			this.toolStrip2.TabIndex = 12;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// ExportTempletTs
			// 
			this.ExportTempletTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.ExportTempletTs.ImageTransparentColor = Color.Magenta;
			this.ExportTempletTs.Name = "ExportTempletTs";
			this.ExportTempletTs.Size = new Size(81, 22);
			this.ExportTempletTs.Text = "导出模板";
			this.ExportTempletTs.Click += new EventHandler(this.ExportTempletTs_Click);
			// 
			// ExportDataTs
			// 
			this.ExportDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.ExportDataTs.ImageTransparentColor = Color.Magenta;
			this.ExportDataTs.Name = "ExportDataTs";
			this.ExportDataTs.Size = new Size(81, 22);
			this.ExportDataTs.Text = "导出数据";
			this.ExportDataTs.Click += new EventHandler(this.ExportDataTs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 25);
			// 
			// LoadDataTs
			// 
			this.LoadDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.LoadDataTs.ImageTransparentColor = Color.Magenta;
			this.LoadDataTs.Name = "LoadDataTs";
			this.LoadDataTs.Size = new Size(81, 22);
			this.LoadDataTs.Text = "装载数据";
			this.LoadDataTs.Click += new EventHandler(this.LoadDataTs_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.CancelBtn.DialogResult = DialogResult.Cancel;
			this.CancelBtn.Location = new Point(391, 22);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new Size(75, 21);
			this.CancelBtn.TabIndex = 8;
			this.CancelBtn.Text = "取消";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.ImportBtn);
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 275);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(503, 55);
			this.panel1.TabIndex = 13;
			// 
			// LessonGrid
			// 
			this.LessonGrid.AllowUserToAddRows = false;
			this.LessonGrid.AllowUserToDeleteRows = false;
			this.LessonGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.LessonGrid.Dock = DockStyle.Fill;
			this.LessonGrid.Location = new Point(0, 25);
			this.LessonGrid.Name = "LessonGrid";
			this.LessonGrid.ReadOnly = true;
			this.LessonGrid.RowTemplate.Height = 23;
			this.LessonGrid.Size = new Size(503, 250);
			this.LessonGrid.TabIndex = 14;
			// 
			// OddEvenWeekLsnImportFm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(503, 330);
			this.Controls.Add(this.LessonGrid);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip2);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(511, 357);
			this.Name = "OddEvenWeekLsnImportFm";
			this.Text = "思维导图串课画面导入中...";
			this.Load += new EventHandler(this.OddEvenWeekLsnImportFm_Load);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.LessonGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
