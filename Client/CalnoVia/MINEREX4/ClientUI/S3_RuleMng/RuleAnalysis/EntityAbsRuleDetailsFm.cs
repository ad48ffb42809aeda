/*
 * Shows, read-only, the rule data for one entity in the schedule solution. Load first fills the
 * lesson grid from the schedule manager and puts the summed slot count in the info box. It then
 * loads the entity's rule sources into DataList and binds the entity grid: a default row comes
 * first, then one row per source. Each selection in that grid, including the one Load triggers
 * itself, sends either EntityAbsRule.Items or the matching source's Rules to the RulesEdit panel.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.UserControls.UI;

namespace CalnoVia.MINEREX4.ClientUI.S3_RuleMng.RuleAnalysis
{
    /// <summary>
    /// Read-only dialog for one entity. One tab lists its lessons and their slot total; the other
    /// lists the default and scope rule sources and shows the rules of the selected one.
    /// </summary>
    public class EntityAbsRuleDetailsFm : Form
    {
        public EntityAbsRuleDetailsFm()
        {
            // InitializeComponent creates RulesEdit, so it has to run before the Set calls below
            // use it.
            InitializeComponent();

            // The editor panel gets its colour, view and solution settings here, before Load gives
            // it any rules to show.
            RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
            RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
            RulesEdit.SetSolution(new CalnoVia.MINEREX.Model.VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        }
        /// <summary>
        /// Set this before the form is shown. Load and the selection handler dereference it without
        /// a null check.
        /// </summary>
        public DtEntityAbsRule EntityAbsRule { get; set; }

        /// <summary>
        /// Created in Load. The selection handler reads its Current row to decide which rules to
        /// show.
        /// </summary>
        IGridViewBind<ViewEntity> igridViewBind;
        /// <summary>
        /// Created in Load and bound only when the lesson lookup returns a list.
        /// </summary>
        IGridViewBind<ViewLesson> igridViewBindEntityLesson;
        /// <summary>
        /// Rule sources of the current entity, filled in Load. The selection handler searches it
        /// for the selected row's entity.
        /// </summary>
        IList<DtEntityAbsRuleSource> DataList { get; set; }
        private void EntityAbsRuleDetailsFm_Load(object sender, EventArgs e)
        {
            igridViewBindEntityLesson = new GridViewBind<ViewLesson>(this.LessonGrid,
                VCClientAppCommon.UserEnv.UserConfig,
                VCClientAppCommon.BindToExcel,
                0);

            // The lookup is keyed by the entity's EntityIdf. A null result is handled below, but
            // an empty list still binds an empty grid.
            IList<EnVCLesson> items = VC4WinFmApp.SolutionEngine.scheduleMngImpl.TryGetLsnListByMember(EntityAbsRule.entityIdf);
            int count = 0;
            // When the lookup returns null, the lesson grid stays unbound and the count shown is
            // 0.
            if (items != null)
            {
                List<ViewLesson> ViewList = new List<ViewLesson>();
                // Only lessons whose AssemblageId is 0 are listed and counted. For example, two
                // such lessons with LessonActCount 5 and 3 give a count of 8.
                foreach (EnVCLesson item in items.Where(item => item.AssemblageId == 0))
                {
                    ViewList.Add(ViewBuilder.BuilderViewLesson(item, null, 0));
                    count += item.LessonActCount;
                }
                // ViewList already holds only the filtered lessons. Its ReSequence result feeds
                // the Sequence property that the 序号 column shows.
                igridViewBindEntityLesson.Binding(SequenceHelper.ReSequence(ViewList.ToList()));
            }
            // The count is appended to the fixed label. For example, the two lessons above give 8.
            this.InfoTb.Text =  "选中的约束条件，影响排课的排课行数:" + count;

            // This view is used only to build the window title below.
            ViewEntity Entity = ViewBuilder.GetEntityView(EntityAbsRule.entityIdf);

            // The entity's type text and name are appended to the title set in
            // InitializeComponent, after a line break.
            this.Text += "\n当前选中的实体（类型:" + Entity.TheTypeText + ":" + Entity.Name;

            // DataList must be assigned before the entity grid is bound, because selecting a row
            // reads it.
            DataList = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetEntityAbsRuleSource(EntityAbsRule.entityIdf);

            // The grid binding is created only after DataList is loaded, so the first selection
            // below can find its sources.
            igridViewBind = new GridViewBind<ViewEntity>(this.EntityGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0);

            List<ViewEntity> viewEntity = new List<ViewEntity>();
            // This "default rules" row has no Value set, so it must stay first. The selection
            // handler treats a null Value as this row and then shows EntityAbsRule.Items.
            viewEntity.Add(new ViewEntity() { Name = "默认约束" });

            foreach (DtEntityAbsRuleSource item in DataList)
            {
                ViewEntity ent = ViewBuilder.GetEntityView(item.Entity);
                // The rule source kind is put before the type text so rows for the same entity
                // type can be told apart by source.
                ent.TheTypeText = item.RuleSourceKind.GetDescription() + ":" + ent.TheTypeText;//添加约束条件类型
                viewEntity.Add(ent);
            }

            // The second argument is a caption made from the solution name, passed to the binding
            // together with the re-sequenced rows.
            igridViewBind.Binding(SequenceHelper.ReSequence(viewEntity), VC4WinFmApp.SolutionEngine.Solution.Name + "在本次排课中默认和作用范围约束");
            //select first
            EntityGrid_SelectionChanged(null, null);
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Load calls this handler directly with null arguments. It ignores both arguments and
        /// reads only igridViewBind.Current.
        /// </summary>
        private void EntityGrid_SelectionChanged(object sender, EventArgs e)
        {
            ViewEntity viewEntity = igridViewBind.Current;
            // With no current row, the editor keeps whatever rules it showed last.
            if (viewEntity != null)
            {
                //当选中的实体为null时，表示选中了默认约束
                if (viewEntity.Value == null)
                {
                    // The default row shows the entity's own rule items.
                    this.RulesEdit.SetVcTimeAbsRule(EntityAbsRule.Items);
                    return;
                }

                // Value holds the selected source's entity. It is wrapped in an EntityIdf so it
                // can be compared with each source's Entity.
                EntityIdf entityIdf = new EntityIdf(viewEntity.Value);
                // The lookup matches the selected row's entity against DataList by EntityIdf
                // equality, so DataList must be loaded before any non-default row can be selected.
                DtEntityAbsRuleSource entAbsRuleSorce = DataList.FirstOrDefault(t => t.Entity == entityIdf);
                this.RulesEdit.SetVcTimeAbsRule(entAbsRuleSorce.Rules);
            }
        }

        /// <summary>
        /// InitializeComponent does not assign this field, so Dispose disposes it only if it was
        /// set elsewhere.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private Button OkBtn;
        private SplitContainer splitContainer1;
        private ExDataGridView EntityGrid;
        private AbsRuleEditPanel RulesEdit;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ExDataGridView LessonGrid;
        /// <summary>
        /// The lesson columns read ViewLesson properties through their DataPropertyName values,
        /// which are set in InitializeComponent.
        /// </summary>
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 类型;
        private DataGridViewTextBoxColumn 年级;
        private DataGridViewTextBoxColumn 班级;
        private DataGridViewTextBoxColumn 学科名称;
        private DataGridViewTextBoxColumn 任课教师;
        private DataGridViewTextBoxColumn 课节数;
        private DataGridViewTextBoxColumn 连堂次数;
        private DataGridViewTextBoxColumn GroupForBalance;
        private DataGridViewTextBoxColumn 单双周;
        private DataGridViewTextBoxColumn 教学场地;
        /// <summary>
        /// The entity grid columns read Sequence, Name, BelongText and TheTypeText from ViewEntity.
        /// TheTypeText already carries the source-kind prefix added in Load.
        /// </summary>
        private DataGridViewTextBoxColumn 序号1;
        private DataGridViewTextBoxColumn 名称1;
        private DataGridViewTextBoxColumn 隶属1;
        private DataGridViewTextBoxColumn 类别1;
        private TextBox InfoTb;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog. A bottom panel holds the info box and an OK button whose
        /// DialogResult closes a modal dialog. The rest is a tab control: the lesson grid is on the
        /// first tab, and the entity grid sits left of the rule editor on the second. This method
        /// also wires the Load and SelectionChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle entityHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle entityCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle entityRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle entityRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lessonHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lessonCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lessonRowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lessonRowsStyle = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.InfoTb = new TextBox();
            this.OkBtn = new Button();
            this.splitContainer1 = new SplitContainer();
            this.EntityGrid = new ExDataGridView();
            this.序号1 = new DataGridViewTextBoxColumn();
            this.名称1 = new DataGridViewTextBoxColumn();
            this.隶属1 = new DataGridViewTextBoxColumn();
            this.类别1 = new DataGridViewTextBoxColumn();
            this.RulesEdit = new AbsRuleEditPanel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.LessonGrid = new ExDataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.类型 = new DataGridViewTextBoxColumn();
            this.年级 = new DataGridViewTextBoxColumn();
            this.班级 = new DataGridViewTextBoxColumn();
            this.学科名称 = new DataGridViewTextBoxColumn();
            this.任课教师 = new DataGridViewTextBoxColumn();
            this.课节数 = new DataGridViewTextBoxColumn();
            this.连堂次数 = new DataGridViewTextBoxColumn();
            this.GroupForBalance = new DataGridViewTextBoxColumn();
            this.单双周 = new DataGridViewTextBoxColumn();
            this.教学场地 = new DataGridViewTextBoxColumn();
            this.tabPage2 = new TabPage();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)this.EntityGrid).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)this.LessonGrid).BeginInit();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InfoTb);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 794);
            this.panel1.Margin = new Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1952, 120);
            this.panel1.TabIndex = 56;
            // 
            // InfoTb
            // 
            this.InfoTb.BackColor = Color.White;
            this.InfoTb.BorderStyle = BorderStyle.None;
            this.InfoTb.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.InfoTb.ForeColor = Color.Blue;
            this.InfoTb.Location = new Point(24, 44);
            this.InfoTb.Margin = new Padding(6);
            this.InfoTb.Multiline = true;
            this.InfoTb.Name = "InfoTb";
            this.InfoTb.ReadOnly = true;
            this.InfoTb.Size = new Size(748, 38);
            this.InfoTb.TabIndex = 48;
            this.InfoTb.TabStop = false;
            this.InfoTb.Text = "";
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(1716, 44);
            this.OkBtn.Margin = new Padding(6);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(150, 46);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(6, 6);
            this.splitContainer1.Margin = new Padding(6);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.EntityGrid);
            this.splitContainer1.Panel2.Controls.Add(this.RulesEdit);
            this.splitContainer1.Size = new Size(1924, 735);
            this.splitContainer1.SplitterDistance = 496;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 57;
            // 
            // EntityGrid
            // 
            this.EntityGrid.AllowUserToAddRows = false;
            this.EntityGrid.AllowUserToDeleteRows = false;
            this.EntityGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.EntityGrid.BackgroundColor = Color.White;
            this.EntityGrid.BorderStyle = BorderStyle.None;
            this.EntityGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.EntityGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            entityHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            entityHeaderStyle.BackColor = SystemColors.Control;
            entityHeaderStyle.Font = new Font("微软雅黑", 12F);
            entityHeaderStyle.ForeColor = SystemColors.WindowText;
            entityHeaderStyle.SelectionBackColor = SystemColors.ActiveCaption;
            entityHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            entityHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.EntityGrid.ColumnHeadersDefaultCellStyle = entityHeaderStyle;
            this.EntityGrid.ColumnHeadersHeight = 40;
            this.EntityGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.序号1,
            this.名称1,
            this.隶属1,
            this.类别1});
            entityCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            entityCellStyle.BackColor = SystemColors.Window;
            entityCellStyle.Font = new Font("微软雅黑", 10.5F);
            entityCellStyle.ForeColor = SystemColors.ControlText;
            entityCellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            entityCellStyle.SelectionForeColor = SystemColors.Desktop;
            entityCellStyle.WrapMode = DataGridViewTriState.False;
            this.EntityGrid.DefaultCellStyle = entityCellStyle;
            this.EntityGrid.Dock = DockStyle.Fill;
            this.EntityGrid.GridColor = SystemColors.ControlDarkDark;
            this.EntityGrid.Location = new Point(0, 0);
            this.EntityGrid.Margin = new Padding(6);
            this.EntityGrid.MultiSelect = false;
            this.EntityGrid.Name = "EntityGrid";
            this.EntityGrid.ReadOnly = true;
            entityRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            entityRowHeaderStyle.BackColor = SystemColors.Control;
            entityRowHeaderStyle.Font = new Font("微软雅黑", 10.5F);
            entityRowHeaderStyle.ForeColor = SystemColors.WindowText;
            entityRowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            entityRowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            entityRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.EntityGrid.RowHeadersDefaultCellStyle = entityRowHeaderStyle;
            this.EntityGrid.RowHeadersVisible = false;
            entityRowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            entityRowsStyle.Font = new Font("微软雅黑", 10.5F);
            entityRowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            entityRowsStyle.WrapMode = DataGridViewTriState.True;
            this.EntityGrid.RowsDefaultCellStyle = entityRowsStyle;
            this.EntityGrid.RowTemplate.Height = 40;
            this.EntityGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.EntityGrid.Size = new Size(496, 735);
            this.EntityGrid.TabIndex = 53;
            this.EntityGrid.SelectionChanged += new EventHandler(this.EntityGrid_SelectionChanged);
            // 
            // 序号1
            // 
            this.序号1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.序号1.DataPropertyName = "Sequence";
            this.序号1.FillWeight = 25F;
            this.序号1.HeaderText = "序号";
            this.序号1.Name = "序号1";
            this.序号1.ReadOnly = true;
            // 
            // 名称1
            // 
            this.名称1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.名称1.DataPropertyName = "Name";
            this.名称1.FillWeight = 25F;
            this.名称1.HeaderText = "名称";
            this.名称1.Name = "名称1";
            this.名称1.ReadOnly = true;
            // 
            // 隶属1
            // 
            this.隶属1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.隶属1.DataPropertyName = "BelongText";
            this.隶属1.FillWeight = 25F;
            this.隶属1.HeaderText = "隶属";
            this.隶属1.Name = "隶属1";
            this.隶属1.ReadOnly = true;
            // 
            // 类别1
            // 
            this.类别1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.类别1.DataPropertyName = "TheTypeText";
            this.类别1.FillWeight = 25F;
            this.类别1.HeaderText = "类别";
            this.类别1.Name = "类别1";
            this.类别1.ReadOnly = true;
            // 
            // RulesEdit
            // 
            this.RulesEdit.BorderStyle = BorderStyle.Fixed3D;
            this.RulesEdit.Dock = DockStyle.Fill;
            this.RulesEdit.Location = new Point(0, 0);
            this.RulesEdit.Margin = new Padding(12);
            this.RulesEdit.Name = "RulesEdit";
            this.RulesEdit.Size = new Size(1420, 735);
            this.RulesEdit.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Margin = new Padding(6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1952, 794);
            this.tabControl1.TabIndex = 58;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.LessonGrid);
            this.tabPage1.Location = new Point(8, 39);
            this.tabPage1.Margin = new Padding(6);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(6);
            this.tabPage1.Size = new Size(1936, 747);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "影响的排课";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.LessonGrid.BackgroundColor = Color.White;
            this.LessonGrid.BorderStyle = BorderStyle.None;
            this.LessonGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.LessonGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            lessonHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            lessonHeaderStyle.BackColor = SystemColors.Control;
            lessonHeaderStyle.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            lessonHeaderStyle.ForeColor = SystemColors.WindowText;
            lessonHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            lessonHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            lessonHeaderStyle.WrapMode = DataGridViewTriState.False;
            this.LessonGrid.ColumnHeadersDefaultCellStyle = lessonHeaderStyle;
            this.LessonGrid.ColumnHeadersHeight = 40;
            this.LessonGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.类型,
            this.年级,
            this.班级,
            this.学科名称,
            this.任课教师,
            this.课节数,
            this.连堂次数,
            this.GroupForBalance,
            this.单双周,
            this.教学场地});
            lessonCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            lessonCellStyle.BackColor = SystemColors.Window;
            lessonCellStyle.Font = new Font("微软雅黑", 12F);
            lessonCellStyle.ForeColor = SystemColors.ControlText;
            lessonCellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            lessonCellStyle.SelectionForeColor = SystemColors.Desktop;
            lessonCellStyle.WrapMode = DataGridViewTriState.False;
            this.LessonGrid.DefaultCellStyle = lessonCellStyle;
            this.LessonGrid.Dock = DockStyle.Fill;
            this.LessonGrid.GridColor = SystemColors.ControlDarkDark;
            this.LessonGrid.Location = new Point(6, 6);
            this.LessonGrid.Margin = new Padding(6);
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            lessonRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            lessonRowHeaderStyle.BackColor = SystemColors.Control;
            lessonRowHeaderStyle.Font = new Font("微软雅黑", 12F);
            lessonRowHeaderStyle.ForeColor = SystemColors.WindowText;
            lessonRowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            lessonRowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            lessonRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.LessonGrid.RowHeadersDefaultCellStyle = lessonRowHeaderStyle;
            this.LessonGrid.RowHeadersVisible = false;
            lessonRowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            lessonRowsStyle.Font = new Font("微软雅黑", 12F);
            lessonRowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            lessonRowsStyle.WrapMode = DataGridViewTriState.True;
            this.LessonGrid.RowsDefaultCellStyle = lessonRowsStyle;
            this.LessonGrid.RowTemplate.Height = 40;
            this.LessonGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.LessonGrid.Size = new Size(1924, 735);
            this.LessonGrid.TabIndex = 9;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = "Sequence";
            this.序号.FillWeight = 8F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 类型
            // 
            this.类型.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.类型.DataPropertyName = "LessonTypeText";
            this.类型.FillWeight = 10F;
            this.类型.HeaderText = "类型";
            this.类型.Name = "类型";
            this.类型.ReadOnly = true;
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "GradeName";
            this.年级.FillWeight = 10F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "ClassName";
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 学科名称
            // 
            this.学科名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.学科名称.DataPropertyName = "SubjectName";
            this.学科名称.FillWeight = 8F;
            this.学科名称.HeaderText = "学科名称";
            this.学科名称.Name = "学科名称";
            this.学科名称.ReadOnly = true;
            // 
            // 任课教师
            // 
            this.任课教师.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.任课教师.DataPropertyName = "TeacherName";
            this.任课教师.FillWeight = 8F;
            this.任课教师.HeaderText = "任课教师";
            this.任课教师.Name = "任课教师";
            this.任课教师.ReadOnly = true;
            // 
            // 课节数
            // 
            this.课节数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.课节数.DataPropertyName = "LessonCount";
            this.课节数.FillWeight = 6F;
            this.课节数.HeaderText = "课节数";
            this.课节数.Name = "课节数";
            this.课节数.ReadOnly = true;
            // 
            // 连堂次数
            // 
            this.连堂次数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.连堂次数.DataPropertyName = "ContinuousCount";
            this.连堂次数.FillWeight = 8F;
            this.连堂次数.HeaderText = "连堂次数";
            this.连堂次数.Name = "连堂次数";
            this.连堂次数.ReadOnly = true;
            // 
            // GroupForBalance
            // 
            this.GroupForBalance.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.GroupForBalance.DataPropertyName = "GroupForBalance";
            this.GroupForBalance.FillWeight = 10F;
            this.GroupForBalance.HeaderText = "均衡分组";
            this.GroupForBalance.Name = "GroupForBalance";
            this.GroupForBalance.ReadOnly = true;
            // 
            // 单双周
            // 
            this.单双周.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.单双周.DataPropertyName = "WeekKindText";
            this.单双周.FillWeight = 10F;
            this.单双周.HeaderText = "单双周";
            this.单双周.Name = "单双周";
            this.单双周.ReadOnly = true;
            // 
            // 教学场地
            // 
            this.教学场地.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.教学场地.DataPropertyName = "RoomName";
            this.教学场地.FillWeight = 8F;
            this.教学场地.HeaderText = "教学场地";
            this.教学场地.Name = "教学场地";
            this.教学场地.ReadOnly = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Location = new Point(8, 39);
            this.tabPage2.Margin = new Padding(6);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(6);
            this.tabPage2.Size = new Size(1936, 747);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "约束条件";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // EntityAbsRuleDetailsFm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1952, 914);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(6);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(1174, 729);
            this.Name = "EntityAbsRuleDetailsFm";
            this.Text = "实体约束详情";
            this.Load += new EventHandler(this.EntityAbsRuleDetailsFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)this.EntityGrid).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((ISupportInitialize)this.LessonGrid).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
