/*
 * Lets the user export an empty template or the current odd/even-week lessons to Excel, then load
 * an edited Excel file and apply it as lesson changes. Loading reads EtpOddEvenWeekLsn rows from
 * the file, numbers and trims them, and merges them through LessonOddEvenMerger into
 * EtpOddEvenWeekLsnMerge records. Those records are shown in the grid, and their DataSource is
 * what the Import button later works through. Each record is added, updated or deleted through
 * LessonMng according to its MergeResult. The Load handler must run first, because it creates the
 * grid binding that every other handler uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind.WinForm;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
	public partial class OddEvenWeekLsnImportFm : Form
	{
		public OddEvenWeekLsnImportFm()
		{
			InitializeComponent();
		}

		private string DataFile { get; set; }
		/// <summary>
		/// Created in the Load handler and null until then; holds the merged records that are shown
		/// in the grid and later applied.
		/// </summary>
		private IGridViewBind<EtpOddEvenWeekLsnMerge> mGridViewBind;

		private void OddEvenWeekLsnImportFm_Load(object sender, EventArgs e)
		{
			this.mGridViewBind = new GridViewBind<EtpOddEvenWeekLsnMerge>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
			this.Text = "导入打破单双周课表";

			new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
			MakeUIEnabled();
		}

		/// <summary>
		/// Called after each rebind, so Import stays disabled while the grid is empty or has been
		/// cleared after a failure.
		/// </summary>
		private void MakeUIEnabled()
		{
			this.ImportBtn.Enabled = mGridViewBind.Count > 0;
		}

		private void ExportTempletTs_Click(object sender, EventArgs e)
		{
			string sTitle = AgencyInfo.ProductName;
			// Dots in the product name become underscores in the suggested file name; a null or
			// empty name is passed through unchanged.
			if (!string.IsNullOrEmpty(sTitle)) sTitle = sTitle.Replace('.', '_');
			string tempfile = ExFileDialog.GetSaveFileName("XLS", sTitle + "打破单双周课表导入模板", VC4WinFmApp.Path_DataTemplate);
			if (!string.IsNullOrEmpty(tempfile))
			{
				IExcelImportExport excelExport = VCClientAppCommon.ExcelImportExport;
				// The lesson list is empty, so no lesson rows are written; the help list is
				// exported alongside it in the same file.
				KeyText<bool> reValue = excelExport.ExportHeterogeneity(tempfile, new List<IList>
				{
					new List<EtpOddEvenWeekLsn>(),
					EtpHelp.GetOddEvenWeekLsnHelp() as IList
				});
				if (reValue.Key) ExUI.ShowInfo("数据导出成功！" + tempfile);
				else ExUI.ShowErrInfo("数据导出失败！" + reValue.Text);
			}
		}

		private void ExportDataTs_Click(object sender, EventArgs e)
		{
			string sTitle = AgencyInfo.ProductName + "四年级" + VC4WinFmApp.SolutionEngine.Solution.Name;
			if (!string.IsNullOrEmpty(sTitle)) sTitle = sTitle.Replace('.', '_');
			string tempfile = ExFileDialog.GetSaveFileName("XLS", sTitle + "打破单双周课表导入模板", VC4WinFmApp.Path_DataExport);
			if (!string.IsNullOrEmpty(tempfile))
			{
				IExcelImportExport excelExport = VCClientAppCommon.ExcelImportExport;
				// Writes the current lessons with the same help list, so the file can be edited
				// and loaded back through LoadDataTs_Click.
				KeyText<bool> reValue = excelExport.ExportHeterogeneity(tempfile, new List<IList>
				{
					LessonOddEvenMerger.LoadOddEvenWeekLessons() as IList,
					EtpHelp.GetOddEvenWeekLsnHelp() as IList
				});
				if (reValue.Key) ExUI.ShowInfo("导出成功！" + tempfile);
				else ExUI.ShowErrInfo("数据导出失败！" + reValue.Text);
			}
		}

		private void LoadDataTs_Click(object sender, EventArgs e)
		{
			string tempfile = ExFileDialog.GetOpenFileName("XLS", null, VC4WinFmApp.Path_DataImport);
			if (!string.IsNullOrEmpty(tempfile))
			{
				// The grid is cleared before parsing, so any failure below leaves nothing that can
				// be imported.
				mGridViewBind.Binding(null);
				this.Text = "导入打破单双周课表";
				MakeUIEnabled();

				KeyText<IList<IList>> importRsl = null;
				try
				{
					List<Type> mappingTypes = new List<Type>();
					mappingTypes.Add(typeof(EtpOddEvenWeekLsn));
					importRsl = VCClientAppCommon.ExcelImportExport.ImportHeterogeneity(tempfile, mappingTypes);
				}
				catch (Exception ex)
				{
					// Exceptions become a result with a null key, so the single check below
					// reports both thrown and returned failures.
					importRsl = new KeyText<IList<IList>>(null, ExDbg.GetExceptionInfo(ex));
				}
				if (importRsl.Key == null)
				{
					ExUI.ShowErrInfo("数据导入失败！" + importRsl.Text);
					return;
				}

				IList<EtpOddEvenWeekLsn> importObjList = VCClientAppCommon.ExcelImportExport.FindTList<EtpOddEvenWeekLsn>(importRsl.Key);

				if (importObjList == null || importObjList.Count == 0)
				{
					ExUI.ShowErrInfo("数据文件中无匹配数据！");
					return;
				}
				LessonOddEvenMerger.NumberAndTrimLessons(importObjList);

				// Numbering and trimming must come first, because the merge works on the adjusted
				// list; a null key means the merge failed and its Text explains why.
				KeyText<IList<EtpOddEvenWeekLsnMerge>> importMergeObjs = LessonOddEvenMerger.MergeLessons(importObjList);
				if (importMergeObjs.Key == null)
				{
					ExUI.ShowErrInfo("数据计算合并数据失败！" + importMergeObjs.Text);
					return;
				}

				this.DataFile = ExIO.GetNameFromFileName(tempfile);
				this.Text = "导入打破单双周课表" + "-" + tempfile;
				mGridViewBind.Binding(importMergeObjs.Key);
				MakeUIEnabled();
			}
		}

		private void ImportBtn_Click(object sender, EventArgs e)
		{
			ProgressFm pfm = new ProgressFm();
			pfm.Text = "导入打破单双周课表";
			pfm.Show();

			try
			{
				// Records are applied in grid order; a record whose MergeResult is not add, update
				// or delete keeps the default success value and is skipped.
				IList<EtpOddEvenWeekLsnMerge> importObjs = this.mGridViewBind.DataSource;

				for (int i = 0; i < importObjs.Count; i++)
				{
					var importObj = importObjs[i];
					pfm.Progress(this, new ProgressEventArgs
					{
						Progress = i,
						ProgressMaximum = importObjs.Count
					});

					KeyText<bool> er = new KeyText<bool>(true);
					if (importObj.MergeResult == DataMergeResult.ToAdd)
					{
						var stemp = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(importObj.Value);
						// An add counts as successful when AddLesson returns a non-null key.
						er.Key = stemp.Key != null;
						er.Text = stemp.Text;
					}
					else if (importObj.MergeResult == DataMergeResult.ToUpdate)
						er = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(importObj.Value, true);
					else if (importObj.MergeResult == DataMergeResult.ToDelete)
						er = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(importObj.Value);

					// The loop stops at the first failure and clears the grid; records before it
					// have already been sent, so retrying means loading the file again.
					if (er.Key == false)
					{
						ExUI.ShowErrInfo("课节数据更新失败！" + er.Text);
						this.mGridViewBind.Binding(null);
						this.Text = "导入打破单双周课表";
						MakeUIEnabled();
						return;
					}
				}

				ExUI.ShowInfo("数据已成功保存到服务器！");
				this.Close();
			}
			finally
			{
				// Runs on every exit, including the early return and any exception, so the
				// progress window never stays open.
				pfm.Close();
			}
		}
	}
}
