/*
 * Lets the user review and import a workbook of scheduling base data into the current project. On
 * load, seven grid bindings are created and filled with the current project's data, but the Import
 * button stays disabled because Data is still null. Loading a workbook reads six record types,
 * combines them into a TheBaseDataMng and merges that through an ImportDataMerger, which becomes
 * Data and feeds all seven grids. Import then runs three import steps on Data, synchronizing the
 * client module after each. Afterwards, or on a project change, Data is cleared and the grids show
 * the project's current data again.
 */
namespace CalnoVia.MINEREX4.ClientUI.VC3
{
	using CalnoVia.MINEREX.BizLogic;
	using CalnoVia.MINEREX.Model;
	using CalnoVia.MINEREX4.ClientUI.VC3.ImportData;
	using StringTable;
	using TorsaRen.Excel;
	using TorsaRen.Extend;
	using TorsaRen.Framework.GridBind.WinForm;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// 导入向导，数据导入界面
	/// </summary>
	public class Step12_Import : Form, ISchedulePanel
	{
		/// <summary>
		/// 待导入的数据
		/// </summary>
		private ImportDataMerger Data { get; set; }

		/// <summary>
		/// Each binding ties one read-only grid to one merge row type. All seven are created in the
		/// Load handler, so BindData fails with a null reference if it is called before Load has
		/// run.
		/// </summary>
		private IGridViewBind<ImportData.EtpGradeSquadMerge> gradeSquadBind;
		private IGridViewBind<ImportData.EtpSubjectMerge> subjectBind;
		private IGridViewBind<ImportData.EtpTeacherMerge> teacherBind;
		private IGridViewBind<ImportData.EtpClassroomMerge> classroomBind;
		private IGridViewBind<ImportData.EtpGroupOfRuleMerge> groupOfRuleBind;
		private IGridViewBind<ImportData.EtpGradeSubjectActCountMerge> gradeSubjectActCountBind;
		private IGridViewBind<ImportData.EtpSquadSubjectResourceMerge> squadSubjectResourceBind;

		private IContainer components;
		private TabControl tabControl1;
		private TabPage GradeSquadTp;
		private DataGridView GradeSquadGrid;
		private TabPage GradeLessonTp;
		private DataGridView GradeSubjectActCountGrid;
		private TabPage LessonTp;
		private DataGridView SquadSubjectResourceGrid;
		private ToolStrip toolStrip2;
		private ToolStripButton ExportTempletTs;
		private ToolStripButton ExportDataTs;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton LoadDataTs;
		private Panel panel1;
		private Button ImportBtn;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TabPage tabPage3;
		private DataGridView SubjectGrid;
		private DataGridView TeacherGrid;
		private DataGridView ClassroomGrid;
		private Button CancelBtn;
		private TabPage tabPage7;
		private DataGridView GroupOfRuleGrid;
		private TextBox InfoTb;
		private Panel panel2;
		private TextBox DataSourceInfoTb;

		/// <summary>
		/// Both ISchedulePanel properties return null here.
		/// </summary>
		public CalnoVia.MINEREX.Model.IRootEntity Entity
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
		public string EntityText
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Step12_Import()
		{
			this.InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Step12_Import_Load(object sender, EventArgs e)
		{
			// Every binding shares the user's grid configuration and the same Excel binding
			// helper. They must exist before LoadCurrentData runs, because it calls BindData on
			// each of them.
			this.gradeSquadBind = new GridViewBind<ImportData.EtpGradeSquadMerge>(this.GradeSquadGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.subjectBind = new GridViewBind<ImportData.EtpSubjectMerge>(this.SubjectGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.teacherBind = new GridViewBind<ImportData.EtpTeacherMerge>(this.TeacherGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.classroomBind = new GridViewBind<ImportData.EtpClassroomMerge>(this.ClassroomGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.groupOfRuleBind = new GridViewBind<ImportData.EtpGroupOfRuleMerge>(this.GroupOfRuleGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.gradeSubjectActCountBind = new GridViewBind<ImportData.EtpGradeSubjectActCountMerge>(this.GradeSubjectActCountGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.squadSubjectResourceBind = new GridViewBind<ImportData.EtpSquadSubjectResourceMerge>(this.SquadSubjectResourceGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
			this.LoadCurrentData();
			this.UpdateImportButton();
		}

		/// <summary>
		/// 教育教学关系，当前信息
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoadCurrentData()
		{
			//获得基础数据，组合为{ TheBaseDataMng }
			TheBaseDataMng baseDataMng = TheBaseDataMng.FromLocalData();
			//转为异构数据
			ImportDataMerger baseDataMng_Image = new ImportDataMerger();
			// The result of RunImport is not read here. The merger is used only for display and is
			// never stored in Data, so the Import button cannot act on it.
			baseDataMng_Image.RunImport(baseDataMng);
			BindData(baseDataMng_Image);
			// The source label switches from a file name back to a fixed text, which marks the
			// grids as showing project data.
			this.DataSourceInfoTb.Text = StringTable.x18ZyIKtY(35920);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateImportButton()
		{
			// For example, when no workbook is loaded, Data is null and the button is disabled.
			// When a merged workbook is loaded and GetBusy is false, it is enabled.
			this.ImportBtn.Enabled = (this.Data != null && !this.Data.GetBusy());
		}

		/// <summary>
		/// 绑定到界面
		/// </summary>
		/// <param name="data"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BindData(ImportDataMerger data)
		{
			// A null argument empties all seven grids. ClearData uses this after a failed load.
			if (data == null)
			{
				this.gradeSquadBind.Binding(null);
				this.subjectBind.Binding(null);
				this.teacherBind.Binding(null);
				this.classroomBind.Binding(null);
				this.groupOfRuleBind.Binding(null);
				this.gradeSubjectActCountBind.Binding(null);
				this.squadSubjectResourceBind.Binding(null);
			}
			else
			{
				// The order of the calls does not matter. Each grid receives only the merged list
				// of its own row type.
				this.gradeSquadBind.Binding(data.GetGradesquadmerges());
				this.subjectBind.Binding(data.GetSMlist());
				this.teacherBind.Binding(data.GetTeacherMerges());
				this.classroomBind.Binding(data.GetClassroommerges());
				this.groupOfRuleBind.Binding(data.GetGrouprulemerges());
				this.gradeSubjectActCountBind.Binding(data.GetGradesubjectActcountmerges());
				this.squadSubjectResourceBind.Binding(data.GetSquadsubjectresourcemerges());
			}
		}

		/// <summary>
		/// 导出模板（异构-指定文件名）
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExportTempletTs_Click(object sender, EventArgs e)
		{
			string text = AgencyInfo.ProductName;
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Replace('.', '_');
			}
			// The suggested file name is the product name plus a suffix, with dots turned into
			// underscores (for example "A.B" becomes "A_B"). If the product name is null or empty,
			// only the suffix remains. An empty result from the dialog means the user cancelled.
			string fileName = ExFileDialog.GetSaveFileName(StringTable.x18ZyIKtY(878), text + StringTable.x18ZyIKtY(35942), VC4WinFmApp.Path_DataTemplate);
			if (!string.IsNullOrEmpty(fileName))
			{
				// The template covers six record types. The rule-group grid has no entry in this
				// list.
				KeyText<bool> keyText = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.CreateTempletHeterogeneity(fileName, new List<Type>
				{
					typeof(EtpGradeSquad),
					typeof(EtpSubject),
					typeof(EtpTeacher),
					typeof(EtpClassroom),
					typeof(EtpGradeSubjectActCount),
					typeof(EtpSquadSubjectResource)
				});
				// When Key is true the export succeeded. When it is false, Text holds the reason
				// shown to the user.
				if (keyText.Key)
				{
					ExUI.ShowInfo(StringTable.x18ZyIKtY(35958) + fileName);
				}
				else
				{
					ExUI.ShowErrInfo(StringTable.x18ZyIKtY(35982) + keyText.Text);
				}
			}
		}

		/// <summary>
		/// 导出数据（异构-指定文件名）
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ExportDataTs_Click(object sender, EventArgs e)
		{
			// The suggested file name uses the open project's name, with the same
			// dot-to-underscore rule as the template export.
			string text = VC4WinFmApp.SolutionEngine.Solution.Name;
			if (!string.IsNullOrEmpty(text))
			{
				text = text.Replace('.', '_');
			}
			string fileName = ExFileDialog.GetSaveFileName(StringTable.x18ZyIKtY(878), text + StringTable.x18ZyIKtY(36010), VC4WinFmApp.Path_DataExport);
			if (!string.IsNullOrEmpty(fileName))
			{
				// 教育教学关系，组成数据
				TheBaseDataMng baseDataMng = TheBaseDataMng.FromLocalData();
				// The six lists come from the project's current local data, in the same type order
				// as the template and the loader. Each list is cast to a non-generic IList so that
				// they fit in one collection.
				KeyText<bool> keyText = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.ExportHeterogeneity(fileName, new List<IList>
				{
					baseDataMng.GetGradeSquadList() as IList,
					baseDataMng.GetSubjectList() as IList,
					baseDataMng.GetTeacherList() as IList,
					baseDataMng.GetClassroomList() as IList,
					baseDataMng.GetGradeSubjectActCountList() as IList,
					baseDataMng.GetSquadSubjectResourceList() as IList
				});
				if (keyText.Key)
				{
					ExUI.ShowInfo(StringTable.x18ZyIKtY(36020) + fileName);
				}
				else
				{
					ExUI.ShowErrInfo(StringTable.x18ZyIKtY(15752) + keyText.Text);
				}
			}
		}

		/// <summary>
		/// Resets the view after a failed load. The label shows the rejected file name, Data is
		/// dropped, and every grid is emptied.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ClearData(string fileName)
		{
			this.DataSourceInfoTb.Text = StringTable.x18ZyIKtY(36040) + fileName;
			this.Data = null;
			this.BindData(null);
		}

		/// <summary>
		/// 加载数据
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LoadDataTs_Click(object sender, EventArgs e)
		{
			// The dialog opens in the import folder. An empty result means the user cancelled, and
			// nothing changes.
			string text = ExFileDialog.GetOpenFileName(StringTable.x18ZyIKtY(878), null, VC4WinFmApp.Path_DataImport);
			if (!string.IsNullOrEmpty(text))
			{
				// Data is cleared before parsing, so an older merge can never outlive a failed
				// load.
				this.Data = null;
				KeyText<IList<IList>> keyText;
				try
				{
					List<Type> list = new List<Type>();
					list.Add(typeof(EtpGradeSquad));
					list.Add(typeof(EtpSubject));
					list.Add(typeof(EtpTeacher));
					list.Add(typeof(EtpClassroom));
					list.Add(typeof(EtpGradeSubjectActCount));
					list.Add(typeof(EtpSquadSubjectResource));
					List<Type> fileTypes = list;
					keyText = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.ImportHeterogeneity(text, fileTypes);
				}
				catch (Exception ex)
				{
					// Any exception from reading the workbook becomes a failed result carrying the
					// exception text, so it follows the same error path as a reported failure.
					keyText = new KeyText<IList<IList>>(null, ExDbg.GetExceptionInfo(ex));
				}
				// A null Key marks a failed read. The grids are cleared, an error is shown, and
				// the button is updated to disabled.
				if (keyText.Key == null)
				{
					this.ClearData(text);
					ExUI.ShowErrInfo(StringTable.x18ZyIKtY(23714) + keyText.Text);
					this.UpdateImportButton();
				}
				else
				{
					// 组合为{ TheBaseDataMng }
					TheBaseDataMng baseDataMng = new TheBaseDataMng();
					// FindTList<T> picks out the list of each element type from the lists that
					// were read. The six setters fill a fresh TheBaseDataMng, and ShortenTxt is
					// called on it before merging.
					baseDataMng.SetGradeSquadList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpGradeSquad>(keyText.Key));
					baseDataMng.SetSubjectList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpSubject>(keyText.Key));
					baseDataMng.SetTeacherList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpTeacher>(keyText.Key));
					baseDataMng.SetClassroomList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpClassroom>(keyText.Key));
					baseDataMng.SetGradeSubjectActCountList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpGradeSubjectActCount>(keyText.Key));
					baseDataMng.SetSquadSubjectResourceList(CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ExcelImportExport.FindTList<EtpSquadSubjectResource>(keyText.Key));
					baseDataMng.ShortenTxt();
					// 转为异构数据
					ImportDataMerger merger = new ImportDataMerger();
					// When Key is false the merge failed and Text gives the reason. The view is
					// then cleared just as for a failed read.
					KeyText<bool> keyText2 = merger.RunImport(baseDataMng);
					if (!keyText2.Key)
					{
						this.ClearData(text);
						ExUI.ShowErrInfo(StringTable.x18ZyIKtY(36054) + keyText2.Text);
						this.UpdateImportButton();
					}
					else
					{
						// Only a successful merge is stored in Data. This is what allows the
						// Import button to become enabled.
						this.Data = merger;
						this.BindData(this.Data);
						this.DataSourceInfoTb.Text = StringTable.x18ZyIKtY(36040) + text;
						// For example, 3 invalid rows produce an error message containing 3. The
						// data still stays loaded and bound, and Import can still be enabled.
						int num = this.Data.InvalidNumber();
						if (num > 0)
						{
							ExUI.ShowErrInfo(StringTable.x18ZyIKtY(1178) + num + StringTable.x18ZyIKtY(1206));
						}
						this.UpdateImportButton();
					}
				}
			}
		}

		/// <summary>
		/// 开始导入
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ImportBtn_Click(object sender, EventArgs e)
		{
			// The progress form is shown without blocking. Each import step reports its progress
			// to the form's Progress method.
			ProgressFm progressFm = new ProgressFm();
			progressFm.Text = StringTable.x18ZyIKtY(1226);
			progressFm.Show();
			try
			{
				// The returned list holds messages from the base-data step. If it is non-empty,
				// the user is shown them and asked whether to continue. Declining syncs the client and reloads
				// the project view, then returns without the final success message. The finally
				// block still closes the progress form on that path.
				KeyText<IList<string>> keyText = ImportData.DataImport.ImportBaseData(this.Data, new EventHandler<CalnoVia.MINEREX.Model.ProgressEventArgs>(progressFm.Progress));
				if (keyText.Key.Count > 0)
				{
					string text = ExString.Join<string>(StringTable.x18ZyIKtY(8938), keyText.Key);
					if (!ExUI.Confirm(StringTable.x18ZyIKtY(36078) + text, StringTable.x18ZyIKtY(10584)))
					{
						VC4WinFmApp.TrySynchronizationClientModule();
						this.Data = null;
						this.LoadCurrentData();
						this.UpdateImportButton();
						return;
					}
				}
				// The client module is synchronized after each step. The order is base data, then
				// rule groups, then lesson data.
				VC4WinFmApp.TrySynchronizationClientModule();
				ImportData.DataImport.ImportGroupsOfRules(this.Data, new EventHandler<CalnoVia.MINEREX.Model.ProgressEventArgs>(progressFm.Progress));
				VC4WinFmApp.TrySynchronizationClientModule();
				ImportData.DataImport.ImportLessonData(this.Data, new EventHandler<CalnoVia.MINEREX.Model.ProgressEventArgs>(progressFm.Progress));
				VC4WinFmApp.TrySynchronizationClientModule();
				// After a full import, the workbook is dropped and the grids reload the updated
				// project data, which disables Import again.
				this.Data = null;
				this.LoadCurrentData();
				this.UpdateImportButton();
			}
			finally
			{
				// Closing here also covers an exception from any step. In that case the exception
				// propagates and the success message below is skipped.
				progressFm.Close();
			}
			// This is reached only when every step finished without an exception and the user did
			// not decline the confirmation.
			ExUI.ShowInfo(StringTable.x18ZyIKtY(36120));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CancelBtn_Click(object sender, EventArgs e)
		{
			// Returns the application to its home state. Data is left as it is.
			VC4WinFmApp.UIRoot.SetUIStatus(CalnoVia.MINEREX.Model.UIStatus.HomeState);
		}

		/// <summary>
		/// Only a project change is handled. All other event kinds are ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UIEventHandler(object sender, CalnoVia.MINEREX.Model.UIEventArgs e)
		{
			// On a project change, the workbook merged against the old project is dropped and the
			// grids are refilled from the new project's data.
			if (e.Kind == CalnoVia.MINEREX.Model.UIEventKind.NowSolutionChanged)
			{
				this.Data = null;
				this.LoadCurrentData();
				this.UpdateImportButton();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void FocusedCellEventHandler(object sender, CalnoVia.MINEREX.Model.FocusedCellEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReferenceActEventHandler(object sender, CalnoVia.MINEREX.Model.ReferenceActEventArgs e)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RebuildScheduleAndLoadData()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReLoadScheduleData()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only when it has been created.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the form's layout, wires the three toolbar buttons and two bottom buttons to
		/// their handlers, and hooks the Load event that creates the grid bindings. The tab control
		/// is added to Controls first. Because WinForms docks the last-added controls first, the
		/// tab control fills the space left after the top panel, the bottom panel and the toolbar
		/// are docked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Step12_Import));
			this.tabControl1 = new TabControl();
			this.GradeSquadTp = new TabPage();
			this.GradeSquadGrid = new DataGridView();
			this.tabPage1 = new TabPage();
			this.SubjectGrid = new DataGridView();
			this.tabPage2 = new TabPage();
			this.TeacherGrid = new DataGridView();
			this.tabPage3 = new TabPage();
			this.ClassroomGrid = new DataGridView();
			this.tabPage7 = new TabPage();
			this.GroupOfRuleGrid = new DataGridView();
			this.GradeLessonTp = new TabPage();
			this.GradeSubjectActCountGrid = new DataGridView();
			this.LessonTp = new TabPage();
			this.SquadSubjectResourceGrid = new DataGridView();
			this.toolStrip2 = new ToolStrip();
			this.ExportTempletTs = new ToolStripButton();
			this.ExportDataTs = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.LoadDataTs = new ToolStripButton();
			this.panel1 = new Panel();
			this.InfoTb = new TextBox();
			this.CancelBtn = new Button();
			this.ImportBtn = new Button();
			this.panel2 = new Panel();
			this.DataSourceInfoTb = new TextBox();
			this.tabControl1.SuspendLayout();
			this.GradeSquadTp.SuspendLayout();
			((ISupportInitialize)this.GradeSquadGrid).BeginInit();
			this.tabPage1.SuspendLayout();
			((ISupportInitialize)this.SubjectGrid).BeginInit();
			this.tabPage2.SuspendLayout();
			((ISupportInitialize)this.TeacherGrid).BeginInit();
			this.tabPage3.SuspendLayout();
			((ISupportInitialize)this.ClassroomGrid).BeginInit();
			this.tabPage7.SuspendLayout();
			((ISupportInitialize)this.GroupOfRuleGrid).BeginInit();
			this.GradeLessonTp.SuspendLayout();
			((ISupportInitialize)this.GradeSubjectActCountGrid).BeginInit();
			this.LessonTp.SuspendLayout();
			((ISupportInitialize)this.SquadSubjectResourceGrid).BeginInit();
			this.toolStrip2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.GradeSquadTp);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage7);
			this.tabControl1.Controls.Add(this.GradeLessonTp);
			this.tabControl1.Controls.Add(this.LessonTp);
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.Location = new Point(4, 63);
			this.tabControl1.Name = StringTable.x18ZyIKtY(1446);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(664, 355);
			this.tabControl1.TabIndex = 15;
			// 
			// GradeSquadTp
			// 
			this.GradeSquadTp.Controls.Add(this.GradeSquadGrid);
			this.GradeSquadTp.Location = new Point(4, 21);
			this.GradeSquadTp.Name = StringTable.x18ZyIKtY(23992);
			this.GradeSquadTp.Padding = new Padding(3);
			this.GradeSquadTp.Size = new Size(656, 330);
			this.GradeSquadTp.TabIndex = 0;
			this.GradeSquadTp.Text = StringTable.x18ZyIKtY(9470);
			this.GradeSquadTp.UseVisualStyleBackColor = true;
			// 
			// GradeSquadGrid
			// 
			this.GradeSquadGrid.AllowUserToAddRows = false;
			this.GradeSquadGrid.AllowUserToDeleteRows = false;
			this.GradeSquadGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GradeSquadGrid.Dock = DockStyle.Fill;
			this.GradeSquadGrid.Location = new Point(3, 3);
			this.GradeSquadGrid.Name = StringTable.x18ZyIKtY(24020);
			this.GradeSquadGrid.ReadOnly = true;
			this.GradeSquadGrid.RowTemplate.Height = 23;
			this.GradeSquadGrid.Size = new Size(650, 324);
			this.GradeSquadGrid.TabIndex = 5;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.SubjectGrid);
			this.tabPage1.Location = new Point(4, 21);
			this.tabPage1.Name = StringTable.x18ZyIKtY(4550);
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new Size(664, 338);
			this.tabPage1.TabIndex = 3;
			this.tabPage1.Text = StringTable.x18ZyIKtY(1598);
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// SubjectGrid
			// 
			this.SubjectGrid.AllowUserToAddRows = false;
			this.SubjectGrid.AllowUserToDeleteRows = false;
			this.SubjectGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SubjectGrid.Dock = DockStyle.Fill;
			this.SubjectGrid.Location = new Point(3, 3);
			this.SubjectGrid.Name = StringTable.x18ZyIKtY(1606);
			this.SubjectGrid.ReadOnly = true;
			this.SubjectGrid.RowTemplate.Height = 23;
			this.SubjectGrid.Size = new Size(658, 366);
			this.SubjectGrid.TabIndex = 6;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.TeacherGrid);
			this.tabPage2.Location = new Point(4, 21);
			this.tabPage2.Name = StringTable.x18ZyIKtY(4876);
			this.tabPage2.Padding = new Padding(3);
			this.tabPage2.Size = new Size(664, 338);
			this.tabPage2.TabIndex = 4;
			this.tabPage2.Text = StringTable.x18ZyIKtY(1542);
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// TeacherGrid
			// 
			this.TeacherGrid.AllowUserToAddRows = false;
			this.TeacherGrid.AllowUserToDeleteRows = false;
			this.TeacherGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.TeacherGrid.Dock = DockStyle.Fill;
			this.TeacherGrid.Location = new Point(3, 3);
			this.TeacherGrid.Name = StringTable.x18ZyIKtY(1550);
			this.TeacherGrid.ReadOnly = true;
			this.TeacherGrid.RowTemplate.Height = 23;
			this.TeacherGrid.Size = new Size(658, 366);
			this.TeacherGrid.TabIndex = 6;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.ClassroomGrid);
			this.tabPage3.Location = new Point(4, 21);
			this.tabPage3.Name = StringTable.x18ZyIKtY(36136);
			this.tabPage3.Size = new Size(664, 338);
			this.tabPage3.TabIndex = 5;
			this.tabPage3.Text = StringTable.x18ZyIKtY(1658);
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// ClassroomGrid
			// 
			this.ClassroomGrid.AllowUserToAddRows = false;
			this.ClassroomGrid.AllowUserToDeleteRows = false;
			this.ClassroomGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ClassroomGrid.Dock = DockStyle.Fill;
			this.ClassroomGrid.Location = new Point(0, 0);
			this.ClassroomGrid.Name = StringTable.x18ZyIKtY(1670);
			this.ClassroomGrid.ReadOnly = true;
			this.ClassroomGrid.RowTemplate.Height = 23;
			this.ClassroomGrid.Size = new Size(664, 372);
			this.ClassroomGrid.TabIndex = 6;
			// 
			// tabPage7
			// 
			this.tabPage7.Controls.Add(this.GroupOfRuleGrid);
			this.tabPage7.Location = new Point(4, 21);
			this.tabPage7.Name = StringTable.x18ZyIKtY(36156);
			this.tabPage7.Padding = new Padding(3);
			this.tabPage7.Size = new Size(664, 338);
			this.tabPage7.TabIndex = 9;
			this.tabPage7.Text = StringTable.x18ZyIKtY(36176);
			this.tabPage7.UseVisualStyleBackColor = true;
			// 
			// GroupOfRuleGrid
			// 
			this.GroupOfRuleGrid.AllowUserToAddRows = false;
			this.GroupOfRuleGrid.AllowUserToDeleteRows = false;
			this.GroupOfRuleGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GroupOfRuleGrid.Dock = DockStyle.Fill;
			this.GroupOfRuleGrid.Location = new Point(3, 3);
			this.GroupOfRuleGrid.Name = StringTable.x18ZyIKtY(36188);
			this.GroupOfRuleGrid.ReadOnly = true;
			this.GroupOfRuleGrid.RowTemplate.Height = 23;
			this.GroupOfRuleGrid.Size = new Size(658, 366);
			this.GroupOfRuleGrid.TabIndex = 7;
			// 
			// GradeLessonTp
			// 
			this.GradeLessonTp.Controls.Add(this.GradeSubjectActCountGrid);
			this.GradeLessonTp.Location = new Point(4, 21);
			this.GradeLessonTp.Name = StringTable.x18ZyIKtY(24052);
			this.GradeLessonTp.Padding = new Padding(3);
			this.GradeLessonTp.Size = new Size(664, 338);
			this.GradeLessonTp.TabIndex = 1;
			this.GradeLessonTp.Text = StringTable.x18ZyIKtY(4224);
			this.GradeLessonTp.UseVisualStyleBackColor = true;
			// 
			// GradeSubjectActCountGrid
			// 
			this.GradeSubjectActCountGrid.AllowUserToAddRows = false;
			this.GradeSubjectActCountGrid.AllowUserToDeleteRows = false;
			this.GradeSubjectActCountGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.GradeSubjectActCountGrid.Dock = DockStyle.Fill;
			this.GradeSubjectActCountGrid.Location = new Point(3, 3);
			this.GradeSubjectActCountGrid.Name = StringTable.x18ZyIKtY(36222);
			this.GradeSubjectActCountGrid.ReadOnly = true;
			this.GradeSubjectActCountGrid.RowTemplate.Height = 23;
			this.GradeSubjectActCountGrid.Size = new Size(658, 366);
			this.GradeSubjectActCountGrid.TabIndex = 6;
			// 
			// LessonTp
			// 
			this.LessonTp.Controls.Add(this.SquadSubjectResourceGrid);
			this.LessonTp.Location = new Point(4, 21);
			this.LessonTp.Name = StringTable.x18ZyIKtY(24082);
			this.LessonTp.Padding = new Padding(3);
			this.LessonTp.Size = new Size(664, 338);
			this.LessonTp.TabIndex = 2;
			this.LessonTp.Text = StringTable.x18ZyIKtY(24102);
			this.LessonTp.UseVisualStyleBackColor = true;
			// 
			// SquadSubjectResourceGrid
			// 
			this.SquadSubjectResourceGrid.AllowUserToAddRows = false;
			this.SquadSubjectResourceGrid.AllowUserToDeleteRows = false;
			this.SquadSubjectResourceGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SquadSubjectResourceGrid.Dock = DockStyle.Fill;
			this.SquadSubjectResourceGrid.Location = new Point(3, 3);
			this.SquadSubjectResourceGrid.Name = StringTable.x18ZyIKtY(36274);
			this.SquadSubjectResourceGrid.ReadOnly = true;
			this.SquadSubjectResourceGrid.RowTemplate.Height = 23;
			this.SquadSubjectResourceGrid.Size = new Size(658, 332);
			this.SquadSubjectResourceGrid.TabIndex = 6;
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.ExportTempletTs, this.ExportDataTs, this.toolStripSeparator2, this.LoadDataTs });
			this.toolStrip2.Location = new Point(4, 4);
			this.toolStrip2.Name = StringTable.x18ZyIKtY(1288);
			this.toolStrip2.Size = new Size(664, 25);
			this.toolStrip2.TabIndex = 13;
			this.toolStrip2.Text = StringTable.x18ZyIKtY(1288);
			// 
			// ExportTempletTs
			// 
			this.ExportTempletTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.ExportTempletTs.Image = (Image)resources.GetObject(StringTable.x18ZyIKtY(36326));
			this.ExportTempletTs.ImageTransparentColor = Color.Magenta;
			this.ExportTempletTs.Name = StringTable.x18ZyIKtY(1312);
			this.ExportTempletTs.Size = new Size(81, 22);
			this.ExportTempletTs.Text = StringTable.x18ZyIKtY(1346);
			this.ExportTempletTs.Click += new EventHandler(this.ExportTempletTs_Click);
			// 
			// ExportDataTs
			// 
			this.ExportDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.ExportDataTs.Image = (Image)resources.GetObject(StringTable.x18ZyIKtY(36372));
			this.ExportDataTs.ImageTransparentColor = Color.Magenta;
			this.ExportDataTs.Name = StringTable.x18ZyIKtY(1362);
			this.ExportDataTs.Size = new Size(81, 22);
			this.ExportDataTs.Text = StringTable.x18ZyIKtY(1390);
			this.ExportDataTs.Click += new EventHandler(this.ExportDataTs_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = StringTable.x18ZyIKtY(19018);
			this.toolStripSeparator2.Size = new Size(6, 25);
			// 
			// LoadDataTs
			// 
			this.LoadDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.LoadDataTs.Image = (Image)resources.GetObject(StringTable.x18ZyIKtY(36412));
			this.LoadDataTs.ImageTransparentColor = Color.Magenta;
			this.LoadDataTs.Name = StringTable.x18ZyIKtY(1406);
			this.LoadDataTs.Size = new Size(147, 22);
			this.LoadDataTs.Text = StringTable.x18ZyIKtY(36448);
			this.LoadDataTs.Click += new EventHandler(this.LoadDataTs_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.InfoTb);
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Controls.Add(this.ImportBtn);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(4, 418);
			this.panel1.Name = StringTable.x18ZyIKtY(296);
			this.panel1.Size = new Size(664, 53);
			this.panel1.TabIndex = 14;
			// 
			// InfoTb
			// 
			this.InfoTb.BackColor = SystemColors.Control;
			this.InfoTb.BorderStyle = BorderStyle.None;
			this.InfoTb.Font = new Font(StringTable.x18ZyIKtY(1776), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.InfoTb.ForeColor = Color.Blue;
			this.InfoTb.Location = new Point(33, 22);
			this.InfoTb.Multiline = true;
			this.InfoTb.Name = StringTable.x18ZyIKtY(3026);
			this.InfoTb.ReadOnly = true;
			this.InfoTb.Size = new Size(374, 19);
			this.InfoTb.TabIndex = 47;
			this.InfoTb.TabStop = false;
			this.InfoTb.Text = StringTable.x18ZyIKtY(36480);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.CancelBtn.Location = new Point(563, 19);
			this.CancelBtn.Name = StringTable.x18ZyIKtY(1730);
			this.CancelBtn.Size = new Size(75, 23);
			this.CancelBtn.TabIndex = 11;
			this.CancelBtn.Text = StringTable.x18ZyIKtY(1752);
			this.CancelBtn.UseVisualStyleBackColor = true;
			this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
			// 
			// ImportBtn
			// 
			this.ImportBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.ImportBtn.Location = new Point(462, 19);
			this.ImportBtn.Name = StringTable.x18ZyIKtY(1700);
			this.ImportBtn.Size = new Size(75, 23);
			this.ImportBtn.TabIndex = 7;
			this.ImportBtn.Text = StringTable.x18ZyIKtY(1722);
			this.ImportBtn.UseVisualStyleBackColor = true;
			this.ImportBtn.Click += new EventHandler(this.ImportBtn_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.DataSourceInfoTb);
			this.panel2.Dock = DockStyle.Top;
			this.panel2.Location = new Point(4, 29);
			this.panel2.Name = StringTable.x18ZyIKtY(556);
			this.panel2.Padding = new Padding(5);
			this.panel2.Size = new Size(664, 34);
			this.panel2.TabIndex = 16;
			// 
			// DataSourceInfoTb
			// 
			this.DataSourceInfoTb.BackColor = SystemColors.Control;
			this.DataSourceInfoTb.BorderStyle = BorderStyle.None;
			this.DataSourceInfoTb.Dock = DockStyle.Fill;
			this.DataSourceInfoTb.Font = new Font(StringTable.x18ZyIKtY(1776), 10.5f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.DataSourceInfoTb.ForeColor = Color.Blue;
			this.DataSourceInfoTb.Location = new Point(5, 5);
			this.DataSourceInfoTb.Multiline = true;
			this.DataSourceInfoTb.Name = StringTable.x18ZyIKtY(36508);
			this.DataSourceInfoTb.ReadOnly = true;
			this.DataSourceInfoTb.Size = new Size(654, 24);
			this.DataSourceInfoTb.TabIndex = 47;
			this.DataSourceInfoTb.TabStop = false;
			this.DataSourceInfoTb.Text = StringTable.x18ZyIKtY(36040);
			// 
			// Step12_Import
			// 
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(672, 475);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.toolStrip2);
			this.Name = StringTable.x18ZyIKtY(36544);
			this.Padding = new Padding(4);
			this.Text = StringTable.x18ZyIKtY(1226);
			this.Load += new EventHandler(this.Step12_Import_Load);
			this.tabControl1.ResumeLayout(false);
			this.GradeSquadTp.ResumeLayout(false);
			((ISupportInitialize)this.GradeSquadGrid).EndInit();
			this.tabPage1.ResumeLayout(false);
			((ISupportInitialize)this.SubjectGrid).EndInit();
			this.tabPage2.ResumeLayout(false);
			((ISupportInitialize)this.TeacherGrid).EndInit();
			this.tabPage3.ResumeLayout(false);
			((ISupportInitialize)this.ClassroomGrid).EndInit();
			this.tabPage7.ResumeLayout(false);
			((ISupportInitialize)this.GroupOfRuleGrid).EndInit();
			this.GradeLessonTp.ResumeLayout(false);
			((ISupportInitialize)this.GradeSubjectActCountGrid).EndInit();
			this.LessonTp.ResumeLayout(false);
			((ISupportInitialize)this.SquadSubjectResourceGrid).EndInit();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
