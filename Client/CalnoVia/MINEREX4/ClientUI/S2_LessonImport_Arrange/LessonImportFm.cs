/*
 * Lets the user preview lesson arrangement data from an Excel workbook and import it into the
 * current solution engine, and can also export a blank template or the engine's current data.
 * Loading reads four typed sheets into a LessonImportData and requires grade lessons and unitary
 * lessons. LoadEngineData then merges that data against a fresh engine snapshot into a
 * MergePlanner held in ImData. ReBind shows the planner's four merge lists in read-only grids, and
 * RefInterface enables the import button from the same state. Importing may back up the solution,
 * then imports base data, then the lesson arrangement, then squad managers, and closes the form
 * only after all of these succeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// 集体教学课程安排导入窗口
    /// </summary>
    internal class LessonImportFm : Form
    {
        #region 构造与初始化
        /// <summary>
        /// Grid bindings are not created here but in the Load handler, so nothing that binds grids
        /// may run before the form loads.
        /// </summary>
        public LessonImportFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each binding wraps one tab's grid and shows one merge list from ImData; all four stay
        /// null until the Load handler assigns them.
        /// </summary>
        private IGridViewBind<EtpGradeLessonMerge> m_GradeLessonGBind;
        private IGridViewBind<EtpGradeSquadMerge> m_GradeSquadGBind;
        private IGridViewBind<EtpUnitaryLessonMerge> m_LessonGBind;
        private IGridViewBind<EtpSpecialLesson_SquadMerge> m_StandardLsnGBind;

        private void LessonImportFm_Load(object sender, EventArgs e)
        {
            // The same user configuration object is handed to all four bindings.
            var IGBColMng = VCClientAppCommon.UserEnv.UserConfig;

            // Each binding pairs a merge row type with the grid on its tab, and all four get the
            // same configuration and export arguments.
            m_GradeLessonGBind = new GridViewBind<EtpGradeLessonMerge>(this.GradeLessonGrid, IGBColMng, VCClientAppCommon.BindToExcel, 0);
            m_GradeSquadGBind = new GridViewBind<EtpGradeSquadMerge>(this.GradeSquadGrid, IGBColMng, VCClientAppCommon.BindToExcel, 0);
            m_LessonGBind = new GridViewBind<EtpUnitaryLessonMerge>(this.LessonResourceGrid, IGBColMng, VCClientAppCommon.BindToExcel, 0);
            m_StandardLsnGBind = new GridViewBind<EtpSpecialLesson_SquadMerge>(this.StandardLsnGrid, IGBColMng, VCClientAppCommon.BindToExcel, 0);

            // This count is taken once at load; later changes to the plan do not re-enable the
            // backup option.
            int LsnCount = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Count;
            // Backup is offered only when the current plan has at least one lesson.
            this.BackupSlnCb.Enabled = LsnCount > 0;

            // Restores and saves this form's size and position through the client configuration.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
            // ImData is still null here, so the import button starts disabled.
            RefInterface();
        }

        #endregion

        #region 命令按钮事件

        /// <summary>
        /// 导出模板 导出课表数据导入模板，此模板为XLS格式
        /// </summary>
        private void ExportTempletTs_Click(object sender, EventArgs e)
        {
            // If the product name is null or empty, the replacement is skipped and the suggested
            // name becomes just "_课表数据导入模板.xls".
            string TypeName = AgencyInfo.ProductName;
            // Dots in the product name are replaced by underscores, for example "A.B" becomes
            // "A_B", before it is used in the file name.
            if (!string.IsNullOrEmpty(TypeName)) TypeName = TypeName.Replace('.', '_');

            // The dialog opens in the data template folder; a null or empty path ends the handler
            // without writing anything.
            string FilePath = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", TypeName + "_课表数据导入模板.xls", VC4WinFmApp.Path_DataTemplate);
            if (!string.IsNullOrEmpty(FilePath))
            {
                // The template sheet types match the four types read by LoadDataTs_Click.
                KeyText<bool> kt = VCClientAppCommon.ExcelImportExport.CreateTempletHeterogeneity(FilePath, new List<Type>()
                {
                    typeof(EtpGradeSquad),
                    typeof(EtpGradeLesson),
                    typeof(EtpUnitaryLesson),
                    typeof(EtpSpecialLesson_Squad)
                });

                // A true Key means the template was written; otherwise Text carries the reason
                // shown to the user.
                if (kt.Key)
                {
                    ExUI.ShowInfo("导出数据模版成功：" + FilePath);
                }
                else
                {
                    ExUI.ShowErrInfo("导出数据模版失败：" + kt.Text);
                }
            }
        }

        /// <summary>
        /// 导出数据 导出课表数据为数据导入模板为XLS格式的表格
        /// </summary>
        private void ExportDataTs_Click(object sender, EventArgs e)
        {
            // The solution name is appended before the replacement, so dots in it are replaced
            // too.
            string TypeName = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(TypeName)) TypeName = TypeName.Replace('.', '_');

            // The suggested file goes to the data export folder, not the template or import
            // folder.
            string FilePath = ExFileDialog.GetSaveFileName("Excel文件(*.xls)|*.xls", TypeName + "_教学课程数据.xls", VC4WinFmApp.Path_DataExport);
            if (!string.IsNullOrEmpty(FilePath))
            {
                // The export includes assembled and odd/even week lessons, which the loader does
                // not read back.
                LessonImportData Data = LessonImportData.Build(true);

                // The lists are written in this order, and the first four follow the same type
                // order as the template.
                KeyText<bool> kt = VCClientAppCommon.ExcelImportExport.ExportHeterogeneity
                (
                    FilePath,
                    new List<IList>()
                    {
                        Data.GetGradeSquads() as IList,
                        Data.GetGradeLessons() as IList,
                        Data.GetUnitaryLessons() as IList,
                        Data.GetSquadSpecialLessons() as IList,
                        Data.GetAssemblageLessons() as IList,
                        Data.GetOddEvenWeekLessons() as IList,
                    }
                );

                if (kt.Key)
                {
                    ExUI.ShowInfo("导出数据成功：" + FilePath);
                }
                else
                {
                    ExUI.ShowErrInfo("导出数据失败：" + kt.Text);
                }
            }
        }

        /// <summary>
        /// 加载数据 从Excel表格加载到内存。
        /// </summary>
        private void LoadDataTs_Click(object sender, EventArgs e)
        {
            // No default file name is offered; the dialog starts in the data import folder.
            string FilePath = ExFileDialog.GetOpenFileName("Excel文件(*.xls)|*.xls", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(FilePath))
            {
                // The name is stored before reading, so it changes even when the load then fails,
                // and the backup name in ImportBtn_Click uses it.
                SelectedFileName = ExIO.GetNameFromFileName(FilePath);

                KeyText<IList<IList>> kt;
                try
                {
                    List<Type> TypeList = new List<Type>()
                    {
                        typeof(EtpGradeSquad),
                        typeof(EtpGradeLesson),
                        typeof(EtpUnitaryLesson),
                        typeof(EtpSpecialLesson_Squad)
                    };

                    // Only these four types are requested; a null Key in the result marks failure,
                    // with the reason in Text.
                    kt = VCClientAppCommon.ExcelImportExport.ImportHeterogeneity(FilePath, TypeList);
                }
                catch (Exception Error)
                {
                    // A read exception is turned into the same failure result as a reported error,
                    // so both paths clear the preview below.
                    kt = new KeyText<IList<IList>>(null, ExDbg.GetExceptionInfo(Error));
                }

                if (kt.Key == null)
                {
                    // Clearing ImData before ReBind empties all four grids and disables the import
                    // button.
                    ImData = null;

                    ReBind();
                    ExUI.ShowErrInfo("加载数据失败：" + kt.Text);
                    RefInterface();
                    return;
                }

                // Each setter receives the list FindTList returns for its type; the null checks
                // below treat a null list as a missing sheet.
                LessonImportData Data_In = new LessonImportData();
                /*年级班级*/Data_In.SetGradeSquads(VCClientAppCommon.ExcelImportExport.FindTList<EtpGradeSquad>(kt.Key));
                /*年级课程*/Data_In.SetGradeLessons(VCClientAppCommon.ExcelImportExport.FindTList<EtpGradeLesson>(kt.Key));
                /*单元课程*/Data_In.SetUnitaryLessons(VCClientAppCommon.ExcelImportExport.FindTList<EtpUnitaryLesson>(kt.Key));
                /*标准班级*/Data_In.SetSquadSpecialLessons(VCClientAppCommon.ExcelImportExport.FindTList<EtpSpecialLesson_Squad>(kt.Key));
                // Normalization runs before the null checks, so they test the normalized lists.
                Data_In.NormalizeEntries();
                // Grade squads and special lessons may be absent from the file; they become empty
                // lists so the merge always receives non-null lists.
                if (Data_In.GetGradeSquads() == null) Data_In.SetGradeSquads(new List<EtpGradeSquad>());
                if (Data_In.GetSquadSpecialLessons() == null) Data_In.SetSquadSpecialLessons(new List<EtpSpecialLesson_Squad>());

                // Grade lessons and unitary lessons are required; without them the previous
                // preview stays as it was and nothing is merged.
                if (Data_In.GetGradeLessons() == null || Data_In.GetUnitaryLessons() == null)
                {
                    //至少要应该包含年级课程和单元课程；
                    ExUI.ShowErrInfo("excel表格中至少应该包含“年级课程”和“单元课程”数据，并且列名正确才能导入;");

                    RefInterface();
                    return;
                }

                // On success ImData is replaced, so the grids and the import button reflect only
                // this file.
                LoadEngineData(Data_In);
            }
        }

        //绑定到界面
        private void RefInterface()
        {
            // Import is possible only after a successful load whose source data contains lessons.
            this.ImportBtn.Enabled = (ImData != null && ImData.SourceData.HasLessons());
        }


        /// <summary>
        /// 加载数据
        /// </summary>
        private void DeleteOtherCb_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the delete option re-merges the already loaded source data without reading
            // the file again.
            if (ImData != null) LoadEngineData(ImData.SourceData);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadEngineData(LessonImportData EngineData)
        {
            // The checkbox is read on every merge, and DeleteOtherCb_CheckedChanged calls back in
            // here, so the planner always matches its current state.
            bool IsDeleteOther = DeleteOtherCb.Checked;

            // The preview always merges against a fresh snapshot of the engine data, so toggling
            // the delete option or reloading never reuses a stale baseline.
            LessonImportData OldEngineData = LessonImportData.Build(false);

            // A new planner replaces the old one, so nothing from an earlier merge carries over.
            ImData = new MergePlanner(EngineData, OldEngineData, IsDeleteOther, false);


            // Pending merges are only reported; the import button is still governed by
            // RefInterface, not by this count.
            int LsnErrorCount = ImData.CountPendingMerges();
            // For example, 3 pending merges produce one message citing 3 lessons, after which the
            // grids are still rebound.
            if (LsnErrorCount > 0)
            {
                ExUI.ShowErrInfo("继续操作前，有" + LsnErrorCount + "条课程导入时服务器端合并有错误，请先处理完有问题的数据;");
            }

            ReBind();
            RefInterface();
        }

        /// <summary>
        /// 马上导入 将得到的数据提交服务器。
        /// </summary>
        private void ImportBtn_Click(object sender, EventArgs e)
        {
            // The backup runs only when the plan already had lessons at load time, since the
            // checkbox is enabled only then; a failed backup aborts the whole import before
            // anything is written.
            if (this.BackupSlnCb.Enabled && this.BackupSlnCb.Checked)
            {
                DateTime NowDateTime = DateTime.Now;
                // The backup name joins the solution name, the current time in the local culture
                // format and the loaded file name, for example "Plan[课程导入备份" + time + "]" + file
                // name.
                string FilePath = VC4WinFmApp.SolutionEngine.Solution.Name + "[课程导入备份" + NowDateTime.ToString() + "]" + this.SelectedFileName;

                // A null Key means the backup failed; the handler then returns before the progress
                // window is created, so nothing is imported.
                KeyText<EnVCSolution> kt = VC4WinFmApp.SolutionEngine.SaveAs(FilePath);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo("备份解决方案失败(数据导入中止)：" + kt.Text);
                    return;
                }
            }
            //--------------为课程安排导入的进度处理;开始
            ProgressFm ImportProgressFm = new ProgressFm();
            ImportProgressFm.Text = "正在导入数据..";
            // The window is shown modeless, and its Progress object is passed to both import
            // calls; the finally block below closes it on every exit, early returns included.
            ImportProgressFm.Show();
            //--------------为课程安排导入的进度处理;结束
            try
            {
                #region 前端导入基础数据
                //--------------直接前端导入基础数据;开始
                ImportDataContainerBaseData IDContainer_BaseData = this.ImData.BuildBaseDataContainer();
                // When the container holds no base data, this step is skipped and the lesson
                // arrangement import runs directly.
                if (IDContainer_BaseData.HasData)
                {
                    // Base data is imported before the lesson arrangement, which is built next
                    // from the same planner. If this step fails, the preview is rebuilt against
                    // the engine's current data so the grids show what actually landed.
                    KeyText<bool> KT_BData = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportBaseData(IDContainer_BaseData, ImportProgressFm.Progress);
                    if (KT_BData.Key == false)
                    {
                        LessonImportData EData = LessonImportData.Build(false);

                        // The existing planner is kept, but its engine baseline is swapped for the
                        // fresh snapshot before the grids are redrawn.
                        this.ImData.Rebind(EData, false);
                        this.ReBind();
                        this.RefInterface();

                        ExUI.ShowErrInfo("基础数据导入失败：" + KT_BData.Text);
                        return;
                    }
                }
                //--------------直接前端导入基础数据;结束
                #endregion

                ImportDataContainerLsnArrange IDContainer_Lsn = this.ImData.BuildLessonDataContainer();

                // Failure here also re-merges against fresh engine data, because the base data
                // step may already have changed the plan.
                KeyText<bool> KT2 = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportLsnArrange(IDContainer_Lsn, ImportProgressFm.Progress);
                if (KT2.Key == false)
                {
                    LessonImportData EData = LessonImportData.Build(false);

                    this.ImData.Rebind(EData, false);
                    this.ReBind();
                    this.RefInterface();

                    ExUI.ShowErrInfo("课程数据导入失败：" + KT2.Text);
                    return;
                }

                //--------------刷新引擎中的班长数据;开始
                IList<KeyValue<EnVCSquad, EnVCTeacher>> SquadManagerList = this.ImData.GetSquadTeacherPairs();
                // Squad managers are pushed to the engine only after both imports return success.
                VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(SquadManagerList);
                //--------------刷新引擎中的班长数据;结束
            }
            finally
            {
                //--------------为课程安排导入的进度处理;开始
                ImportProgressFm.Close();
                //--------------为课程安排导入的进度处理;结束
            }

            // Reached only when no step returned early and no exception left the try block.
            ExUI.ShowInfo("数据导入成功！");

            // The form closes only after full success; on failure it stays open with the refreshed
            // preview.
            this.Close();
        }
        #endregion

        #region 刷新界面
        /// <summary>
        /// Called after every change to ImData, including setting it to null, so the grids never
        /// show a stale planner.
        /// </summary>
        void ReBind()
        {
            // Each grid takes a null list when nothing is loaded, which leaves it empty.
            this.m_GradeSquadGBind.Binding(ImData == null ? null : ImData.GetSquadMerges());
            this.m_GradeLessonGBind.Binding(ImData == null ? null : ImData.GetGradeLessonMerges());
            this.m_LessonGBind.Binding(ImData == null ? null : ImData.GetUnitaryLessonMerges());
            this.m_StandardLsnGBind.Binding(ImData == null ? null : ImData.GetSpecialLessonMerges());
        }

        #endregion
        /// <summary>
        /// Only the components container is disposed here; the child controls in Controls are
        /// disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Builds the toolbar with its three command buttons and the bottom panel with both options
        /// and both buttons. It also builds four tabs, each holding one read-only grid without user
        /// add or delete. It wires the click, checked-changed and Load handlers. CancelBtn's
        /// DialogResult closes the form when it is shown as a dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LessonImportFm));
            this.toolStrip2 = new ToolStrip();
            this.ExportTempletTs = new ToolStripButton();
            this.ExportDataTs = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.LoadDataTs = new ToolStripButton();
            this.panel1 = new Panel();
            this.BackupSlnCb = new CheckBox();
            this.DeleteOtherCb = new CheckBox();
            this.ImportBtn = new Button();
            this.CancelBtn = new Button();
            this.tabControl1 = new TabControl();
            this.GradeSquadTp = new TabPage();
            this.GradeSquadGrid = new DataGridView();
            this.GradeLessonTp = new TabPage();
            this.GradeLessonGrid = new DataGridView();
            this.LessonTp = new TabPage();
            this.LessonResourceGrid = new DataGridView();
            this.StandardLsnTp = new TabPage();
            this.StandardLsnGrid = new DataGridView();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.GradeSquadTp.SuspendLayout();
            ((ISupportInitialize) (this.GradeSquadGrid)).BeginInit();
            this.GradeLessonTp.SuspendLayout();
            ((ISupportInitialize) (this.GradeLessonGrid)).BeginInit();
            this.LessonTp.SuspendLayout();
            ((ISupportInitialize) (this.LessonResourceGrid)).BeginInit();
            this.StandardLsnTp.SuspendLayout();
            ((ISupportInitialize) (this.StandardLsnGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.ExportTempletTs,
            this.ExportDataTs,
            this.toolStripSeparator1,
            this.LoadDataTs});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(623, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // ExportTempletTs
            // 
            this.ExportTempletTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ExportTempletTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportTempletTs.Name = "ExportTempletTs";
            this.ExportTempletTs.Size = new System.Drawing.Size(81, 22);
            this.ExportTempletTs.Text = "导出模板...";
            this.ExportTempletTs.Click += new System.EventHandler(this.ExportTempletTs_Click);
            // 
            // ExportDataTs
            // 
            this.ExportDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ExportDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportDataTs.Name = "ExportDataTs";
            this.ExportDataTs.Size = new System.Drawing.Size(81, 22);
            this.ExportDataTs.Text = "导出数据...";
            this.ExportDataTs.Click += new System.EventHandler(this.ExportDataTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // LoadDataTs
            // 
            this.LoadDataTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.LoadDataTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadDataTs.Name = "LoadDataTs";
            this.LoadDataTs.Size = new System.Drawing.Size(81, 22);
            this.LoadDataTs.Text = "加载数据...";
            this.LoadDataTs.Click += new System.EventHandler(this.LoadDataTs_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BackupSlnCb);
            this.panel1.Controls.Add(this.DeleteOtherCb);
            this.panel1.Controls.Add(this.ImportBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 343);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(623, 79);
            this.panel1.TabIndex = 9;
            // 
            // BackupSlnCb
            // 
            this.BackupSlnCb.AutoSize = true;
            this.BackupSlnCb.Location = new System.Drawing.Point(45, 27);
            this.BackupSlnCb.Name = "BackupSlnCb";
            this.BackupSlnCb.Size = new System.Drawing.Size(180, 16);
            this.BackupSlnCb.TabIndex = 10;
            this.BackupSlnCb.Text = "导入前备份当前解决方案";
            this.BackupSlnCb.UseVisualStyleBackColor = true;
            // 
            // DeleteOtherCb
            // 
            this.DeleteOtherCb.AutoSize = true;
            this.DeleteOtherCb.Location = new System.Drawing.Point(45, 51);
            this.DeleteOtherCb.Name = "DeleteOtherCb";
            this.DeleteOtherCb.Size = new System.Drawing.Size(204, 16);
            this.DeleteOtherCb.TabIndex = 9;
            this.DeleteOtherCb.Text = "导入完成后删除解决方案其他课程";
            this.DeleteOtherCb.UseVisualStyleBackColor = true;
            this.DeleteOtherCb.CheckedChanged += new System.EventHandler(this.DeleteOtherCb_CheckedChanged);
            // 
            // ImportBtn
            // 
            this.ImportBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            this.ImportBtn.Location = new System.Drawing.Point(406, 25);
            this.ImportBtn.Name = "ImportBtn";
            this.ImportBtn.Size = new System.Drawing.Size(75, 21);
            this.ImportBtn.TabIndex = 7;
            this.ImportBtn.Text = "马上导入";
            this.ImportBtn.UseVisualStyleBackColor = true;
            this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(500, 25);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 21);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GradeSquadTp);
            this.tabControl1.Controls.Add(this.GradeLessonTp);
            this.tabControl1.Controls.Add(this.LessonTp);
            this.tabControl1.Controls.Add(this.StandardLsnTp);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(623, 318);
            this.tabControl1.TabIndex = 11;
            // 
            // GradeSquadTp
            // 
            this.GradeSquadTp.Controls.Add(this.GradeSquadGrid);
            this.GradeSquadTp.Location = new System.Drawing.Point(4, 21);
            this.GradeSquadTp.Name = "GradeSquadTp";
            this.GradeSquadTp.Padding = new Padding(3);
            this.GradeSquadTp.Size = new System.Drawing.Size(615, 293);
            this.GradeSquadTp.TabIndex = 0;
            this.GradeSquadTp.Text = "年级班级";
            this.GradeSquadTp.UseVisualStyleBackColor = true;
            // 
            // GradeSquadGrid
            // 
            this.GradeSquadGrid.AllowUserToAddRows = false;
            this.GradeSquadGrid.AllowUserToDeleteRows = false;
            this.GradeSquadGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeSquadGrid.Dock = DockStyle.Fill;
            this.GradeSquadGrid.Location = new System.Drawing.Point(3, 3);
            this.GradeSquadGrid.Name = "GradeSquadGrid";
            this.GradeSquadGrid.ReadOnly = true;
            this.GradeSquadGrid.RowTemplate.Height = 23;
            this.GradeSquadGrid.Size = new System.Drawing.Size(609, 287);
            this.GradeSquadGrid.TabIndex = 5;
            // 
            // GradeLessonTp
            // 
            this.GradeLessonTp.Controls.Add(this.GradeLessonGrid);
            this.GradeLessonTp.Location = new System.Drawing.Point(4, 21);
            this.GradeLessonTp.Name = "GradeLessonTp";
            this.GradeLessonTp.Padding = new Padding(3);
            this.GradeLessonTp.Size = new System.Drawing.Size(615, 293);
            this.GradeLessonTp.TabIndex = 1;
            this.GradeLessonTp.Text = "年级课程";
            this.GradeLessonTp.UseVisualStyleBackColor = true;
            // 
            // GradeLessonGrid
            // 
            this.GradeLessonGrid.AllowUserToAddRows = false;
            this.GradeLessonGrid.AllowUserToDeleteRows = false;
            this.GradeLessonGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeLessonGrid.Dock = DockStyle.Fill;
            this.GradeLessonGrid.Location = new System.Drawing.Point(3, 3);
            this.GradeLessonGrid.Name = "GradeLessonGrid";
            this.GradeLessonGrid.ReadOnly = true;
            this.GradeLessonGrid.RowTemplate.Height = 23;
            this.GradeLessonGrid.Size = new System.Drawing.Size(609, 287);
            this.GradeLessonGrid.TabIndex = 6;
            // 
            // LessonTp
            // 
            this.LessonTp.Controls.Add(this.LessonResourceGrid);
            this.LessonTp.Location = new System.Drawing.Point(4, 21);
            this.LessonTp.Name = "LessonTp";
            this.LessonTp.Padding = new Padding(3);
            this.LessonTp.Size = new System.Drawing.Size(615, 293);
            this.LessonTp.TabIndex = 2;
            this.LessonTp.Text = "单元课程";
            this.LessonTp.UseVisualStyleBackColor = true;
            // 
            // LessonResourceGrid
            // 
            this.LessonResourceGrid.AllowUserToAddRows = false;
            this.LessonResourceGrid.AllowUserToDeleteRows = false;
            this.LessonResourceGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonResourceGrid.Dock = DockStyle.Fill;
            this.LessonResourceGrid.Location = new System.Drawing.Point(3, 3);
            this.LessonResourceGrid.Name = "LessonResourceGrid";
            this.LessonResourceGrid.ReadOnly = true;
            this.LessonResourceGrid.RowTemplate.Height = 23;
            this.LessonResourceGrid.Size = new System.Drawing.Size(609, 287);
            this.LessonResourceGrid.TabIndex = 6;
            // 
            // StandardLsnTp
            // 
            this.StandardLsnTp.Controls.Add(this.StandardLsnGrid);
            this.StandardLsnTp.Location = new System.Drawing.Point(4, 21);
            this.StandardLsnTp.Name = "StandardLsnTp";
            this.StandardLsnTp.Padding = new Padding(3);
            this.StandardLsnTp.Size = new System.Drawing.Size(615, 293);
            this.StandardLsnTp.TabIndex = 3;
            this.StandardLsnTp.Text = "标准班级";
            this.StandardLsnTp.UseVisualStyleBackColor = true;
            // 
            // StandardLsnGrid
            // 
            this.StandardLsnGrid.AllowUserToAddRows = false;
            this.StandardLsnGrid.AllowUserToDeleteRows = false;
            this.StandardLsnGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StandardLsnGrid.Dock = DockStyle.Fill;
            this.StandardLsnGrid.Location = new System.Drawing.Point(3, 3);
            this.StandardLsnGrid.Name = "StandardLsnGrid";
            this.StandardLsnGrid.ReadOnly = true;
            this.StandardLsnGrid.RowTemplate.Height = 23;
            this.StandardLsnGrid.Size = new System.Drawing.Size(609, 287);
            this.StandardLsnGrid.TabIndex = 6;
            // 
            // LessonImportFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 422);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(631, 449);
            this.Name = "LessonImportFm";
            this.Text = "选择要导入的数据文件(*.Xls)";
            this.Load += new System.EventHandler(this.LessonImportFm_Load);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.GradeSquadTp.ResumeLayout(false);
            ((ISupportInitialize) (this.GradeSquadGrid)).EndInit();
            this.GradeLessonTp.ResumeLayout(false);
            ((ISupportInitialize) (this.GradeLessonGrid)).EndInit();
            this.LessonTp.ResumeLayout(false);
            ((ISupportInitialize) (this.LessonResourceGrid)).EndInit();
            this.StandardLsnTp.ResumeLayout(false);
            ((ISupportInitialize) (this.StandardLsnGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Checked by Dispose; InitializeComponent does not assign it.
        /// </summary>
        private IContainer components;
        private ToolStrip toolStrip2;
        private ToolStripButton ExportTempletTs;
        private ToolStripButton ExportDataTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton LoadDataTs;
        private Panel panel1;
        /// <summary>
        /// Enabled only through RefInterface, when a loaded planner's source data has lessons.
        /// </summary>
        private Button ImportBtn;
        private Button CancelBtn;
        private TabControl tabControl1;
        private TabPage GradeSquadTp;
        private DataGridView GradeSquadGrid;
        private TabPage GradeLessonTp;
        private TabPage LessonTp;
        private TabPage StandardLsnTp;
        private DataGridView GradeLessonGrid;
        private DataGridView LessonResourceGrid;
        private DataGridView StandardLsnGrid;
        /// <summary>
        /// Its state is passed to each MergePlanner, so toggling it rebuilds the preview before any
        /// import.
        /// </summary>
        private CheckBox DeleteOtherCb;
        /// <summary>
        /// Enabled or disabled once in the Load handler; ImportBtn_Click backs up only when it is
        /// both enabled and checked.
        /// </summary>
        private CheckBox BackupSlnCb;

        /// <summary>
        /// Null until a load succeeds and reset to null when a load fails. ReBind, RefInterface and
        /// the delete option handler all test it before use.
        /// </summary>
        private MergePlanner ImData
        {
            get { return m_ImData; }
            set { m_ImData = value; }
        }
        private MergePlanner m_ImData;

        /// <summary>
        /// Holds the name from ExIO.GetNameFromFileName for the last chosen file. It stays null
        /// until a file is chosen, and in that case the backup name ends right after the closing
        /// bracket.
        /// </summary>
        private string SelectedFileName
        {
            get { return m_SelectedFileName; }
            set { m_SelectedFileName = value; }
        }
        private string m_SelectedFileName;
    }
}
