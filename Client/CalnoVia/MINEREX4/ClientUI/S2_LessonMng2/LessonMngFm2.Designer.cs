using Strings = StringTable.StringTable;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    partial class LessonMngFm2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MainTc = new System.Windows.Forms.TabControl();
            this.GradeStandardTp = new System.Windows.Forms.TabPage();
            this.GradeStandardGrid = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.SquadCb = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GradeCb = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SubjectCb = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.AddGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.AddSomeGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.EditGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.GradeStandardSetResourceTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.EditGradeStandardDetailTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteGradeStandardDetailTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.GradeStandardImportExportTs = new System.Windows.Forms.ToolStripDropDownButton();
            this.GradeStandardExportTemplateTs = new System.Windows.Forms.ToolStripMenuItem();
            this.GradeStandardExportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.GradeStandardImportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.GradeStandardCountLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.SquadLessonTp = new System.Windows.Forms.TabPage();
            this.SquadLessonGrid = new System.Windows.Forms.DataGridView();
            this.SquadLessonTs = new System.Windows.Forms.ToolStrip();
            this.AddSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.EditSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.AssemblageLsnTp = new System.Windows.Forms.TabPage();
            this.AssemblageLsnGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.AddAssemblageLsnTs = new System.Windows.Forms.ToolStripButton();
            this.EditAssemblageLsnTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteAssemblageLsnTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportAssemblageLsnTs = new System.Windows.Forms.ToolStripButton();
            this.SimulOddEvenWeekLsnTp = new System.Windows.Forms.TabPage();
            this.SimulOddEvenWeekLsnGrid = new System.Windows.Forms.DataGridView();
            this.SimulOddEvenWeekLsnTs = new System.Windows.Forms.ToolStrip();
            this.AddSimulOddEvenWeekLsnTs = new System.Windows.Forms.ToolStripButton();
            this.EditSimulOddEvenWeekLsnTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteSimulOddEvenWeekLsnTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportSimulOddEvenWeekLsnTs = new System.Windows.Forms.ToolStripButton();
            this.DelaminationLsnTp = new System.Windows.Forms.TabPage();
            this.DelaminationLsnGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.AddDelaminationLsnTs = new System.Windows.Forms.ToolStripButton();
            this.EditDelaminationLsnTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteDelaminationLsnTs = new System.Windows.Forms.ToolStripButton();
            this.SelectiveLsnTp = new System.Windows.Forms.TabPage();
            this.SelectiveLsnGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.AddSelectiveLsnTs = new System.Windows.Forms.ToolStripButton();
            this.EditSelectiveLsnTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteSelectiveLsnTs = new System.Windows.Forms.ToolStripButton();
            this.SltTeacherTs = new System.Windows.Forms.ToolStripButton();
            this.SltClassroomTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MainTc.SuspendLayout();
            this.GradeStandardTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeStandardGrid)).BeginInit();
            this.panel3.SuspendLayout();
            this.MainTs.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SquadLessonTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SquadLessonGrid)).BeginInit();
            this.SquadLessonTs.SuspendLayout();
            this.AssemblageLsnTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SimulOddEvenWeekLsnTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SimulOddEvenWeekLsnGrid)).BeginInit();
            this.SimulOddEvenWeekLsnTs.SuspendLayout();
            this.DelaminationLsnTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DelaminationLsnGrid)).BeginInit();
            this.toolStrip4.SuspendLayout();
            this.SelectiveLsnTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectiveLsnGrid)).BeginInit();
            this.toolStrip5.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTc
            // 
            this.MainTc.Controls.Add(this.GradeStandardTp);
            this.MainTc.Controls.Add(this.SquadLessonTp);
            this.MainTc.Controls.Add(this.AssemblageLsnTp);
            this.MainTc.Controls.Add(this.SimulOddEvenWeekLsnTp);
            this.MainTc.Controls.Add(this.DelaminationLsnTp);
            this.MainTc.Controls.Add(this.SelectiveLsnTp);
            this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTc.Location = new System.Drawing.Point(0, 0);
            this.MainTc.Name = Strings.x18ZyIKtY(11854);
            this.MainTc.SelectedIndex = 0;
            this.MainTc.Size = new System.Drawing.Size(824, 627);
            this.MainTc.TabIndex = 0;
            // 
            // GradeStandardTp
            // 
            this.GradeStandardTp.Controls.Add(this.GradeStandardGrid);
            this.GradeStandardTp.Controls.Add(this.panel3);
            this.GradeStandardTp.Controls.Add(this.MainTs);
            this.GradeStandardTp.Controls.Add(this.statusStrip1);
            this.GradeStandardTp.Location = new System.Drawing.Point(4, 22);
            this.GradeStandardTp.Name = Strings.x18ZyIKtY(37348);
            this.GradeStandardTp.Padding = new System.Windows.Forms.Padding(3);
            this.GradeStandardTp.Size = new System.Drawing.Size(816, 601);
            this.GradeStandardTp.TabIndex = 0;
            this.GradeStandardTp.Text = Strings.x18ZyIKtY(4224);
            this.GradeStandardTp.UseVisualStyleBackColor = true;
            // 
            // GradeStandardGrid
            // 
            this.GradeStandardGrid.AllowUserToAddRows = false;
            this.GradeStandardGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GradeStandardGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GradeStandardGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeStandardGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeStandardGrid.Location = new System.Drawing.Point(3, 75);
            this.GradeStandardGrid.Name = Strings.x18ZyIKtY(6360);
            this.GradeStandardGrid.ReadOnly = true;
            this.GradeStandardGrid.RowTemplate.Height = 23;
            this.GradeStandardGrid.Size = new System.Drawing.Size(810, 501);
            this.GradeStandardGrid.TabIndex = 3;
            this.GradeStandardGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GradeStandardGrid_CellDoubleClick);
            this.GradeStandardGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.GradeStandardGrid.DoubleClick += new System.EventHandler(this.GradeStandardGrid_DoubleClick);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.SquadCb);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.GradeCb);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.SubjectCb);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 28);
            this.panel3.Name = Strings.x18ZyIKtY(5174);
            this.panel3.Size = new System.Drawing.Size(810, 47);
            this.panel3.TabIndex = 4;
            // 
            // SquadCb
            // 
            this.SquadCb.DisplayMember = Strings.x18ZyIKtY(2760);
            this.SquadCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SquadCb.FormattingEnabled = true;
            this.SquadCb.ItemHeight = 12;
            this.SquadCb.Location = new System.Drawing.Point(311, 14);
            this.SquadCb.MaxDropDownItems = 20;
            this.SquadCb.Name = Strings.x18ZyIKtY(5888);
            this.SquadCb.Size = new System.Drawing.Size(135, 20);
            this.SquadCb.TabIndex = 9;
            this.SquadCb.ValueMember = Strings.x18ZyIKtY(3350);
            this.SquadCb.SelectedIndexChanged += new System.EventHandler(this.SquadCb_SelectedIndexChanged);
            this.SquadCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(264, 18);
            this.label1.Name = Strings.x18ZyIKtY(774);
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = Strings.x18ZyIKtY(3394);
            // 
            // GradeCb
            // 
            this.GradeCb.DisplayMember = Strings.x18ZyIKtY(2760);
            this.GradeCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.ItemHeight = 12;
            this.GradeCb.Location = new System.Drawing.Point(92, 14);
            this.GradeCb.MaxDropDownItems = 20;
            this.GradeCb.Name = Strings.x18ZyIKtY(3512);
            this.GradeCb.Size = new System.Drawing.Size(135, 20);
            this.GradeCb.TabIndex = 8;
            this.GradeCb.ValueMember = Strings.x18ZyIKtY(3350);
            this.GradeCb.SelectionChangeCommitted += new System.EventHandler(this.GradeCb_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 18);
            this.label5.Name = Strings.x18ZyIKtY(3638);
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = Strings.x18ZyIKtY(5906);
            // 
            // SubjectCb
            // 
            this.SubjectCb.DisplayMember = Strings.x18ZyIKtY(2760);
            this.SubjectCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SubjectCb.FormattingEnabled = true;
            this.SubjectCb.ItemHeight = 12;
            this.SubjectCb.Location = new System.Drawing.Point(526, 14);
            this.SubjectCb.MaxDropDownItems = 20;
            this.SubjectCb.Name = Strings.x18ZyIKtY(4072);
            this.SubjectCb.Size = new System.Drawing.Size(135, 20);
            this.SubjectCb.TabIndex = 3;
            this.SubjectCb.ValueMember = Strings.x18ZyIKtY(3350);
            this.SubjectCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(479, 18);
            this.label3.Name = Strings.x18ZyIKtY(3608);
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = Strings.x18ZyIKtY(5920);
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddGradeStandardTs,
            this.AddSomeGradeStandardTs,
            this.toolStripSeparator5,
            this.EditGradeStandardTs,
            this.EditGradeStandardDetailTs,
            this.SltTeacherTs,
            this.SltClassroomTs,
            this.GradeStandardSetResourceTs,
            this.toolStripSeparator8,
            this.DeleteGradeStandardTs,
            this.DeleteGradeStandardDetailTs,
            this.toolStripSeparator4,
            this.GradeStandardImportExportTs});
            this.MainTs.Location = new System.Drawing.Point(3, 3);
            this.MainTs.Name = Strings.x18ZyIKtY(11662);
            this.MainTs.Size = new System.Drawing.Size(810, 25);
            this.MainTs.TabIndex = 2;
            this.MainTs.Text = Strings.x18ZyIKtY(312);
            // 
            // AddGradeStandardTs
            // 
            this.AddGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddGradeStandardTs.Name = Strings.x18ZyIKtY(37382);
            this.AddGradeStandardTs.Size = new System.Drawing.Size(33, 22);
            this.AddGradeStandardTs.Text = Strings.x18ZyIKtY(2690);
            this.AddGradeStandardTs.Click += new System.EventHandler(this.AddGradeStandardTs_Click);
            // 
            // AddSomeGradeStandardTs
            // 
            this.AddSomeGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSomeGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSomeGradeStandardTs.Name = Strings.x18ZyIKtY(37422);
            this.AddSomeGradeStandardTs.Size = new System.Drawing.Size(57, 22);
            this.AddSomeGradeStandardTs.Text = Strings.x18ZyIKtY(3322);
            this.AddSomeGradeStandardTs.Click += new System.EventHandler(this.AddSomeGradeStandardTs_Click);
            // 
            // EditGradeStandardTs
            // 
            this.EditGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditGradeStandardTs.Name = Strings.x18ZyIKtY(37470);
            this.EditGradeStandardTs.Size = new System.Drawing.Size(69, 22);
            this.EditGradeStandardTs.Text = Strings.x18ZyIKtY(37512);
            this.EditGradeStandardTs.Click += new System.EventHandler(this.EditGradeStandardTs_Click);
            // 
            // GradeStandardSetResourceTs
            // 
            this.GradeStandardSetResourceTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeStandardSetResourceTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.GradeStandardSetResourceTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeStandardSetResourceTs.Name = Strings.x18ZyIKtY(37540);
            this.GradeStandardSetResourceTs.Size = new System.Drawing.Size(105, 22);
            this.GradeStandardSetResourceTs.Text = Strings.x18ZyIKtY(6080);
            this.GradeStandardSetResourceTs.ToolTipText = Strings.x18ZyIKtY(37596);
            this.GradeStandardSetResourceTs.Click += new System.EventHandler(this.GradeStandardSetResourceTs_Click);
            // 
            // DeleteGradeStandardTs
            // 
            this.DeleteGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteGradeStandardTs.Name = Strings.x18ZyIKtY(37628);
            this.DeleteGradeStandardTs.Size = new System.Drawing.Size(69, 22);
            this.DeleteGradeStandardTs.Text = Strings.x18ZyIKtY(37674);
            this.DeleteGradeStandardTs.Click += new System.EventHandler(this.DeleteGradeStandardTs_Click);
            // 
            // EditGradeStandardDetailTs
            // 
            this.EditGradeStandardDetailTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditGradeStandardDetailTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.EditGradeStandardDetailTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditGradeStandardDetailTs.Name = Strings.x18ZyIKtY(49372);
            this.EditGradeStandardDetailTs.Size = new System.Drawing.Size(69, 22);
            this.EditGradeStandardDetailTs.Text = Strings.x18ZyIKtY(49426);
            this.EditGradeStandardDetailTs.Click += new System.EventHandler(this.EditGradeStandardDetailTs_Click);
            // 
            // DeleteGradeStandardDetailTs
            // 
            this.DeleteGradeStandardDetailTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteGradeStandardDetailTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.DeleteGradeStandardDetailTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteGradeStandardDetailTs.Name = Strings.x18ZyIKtY(49442);
            this.DeleteGradeStandardDetailTs.Size = new System.Drawing.Size(69, 22);
            this.DeleteGradeStandardDetailTs.Text = Strings.x18ZyIKtY(49500);
            this.DeleteGradeStandardDetailTs.Click += new System.EventHandler(this.DeleteGradeStandardDetailTs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = Strings.x18ZyIKtY(36656);
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // GradeStandardImportExportTs
            // 
            this.GradeStandardImportExportTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeStandardImportExportTs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GradeStandardExportTemplateTs,
            this.GradeStandardExportTs,
            this.toolStripSeparator6,
            this.GradeStandardImportTs});
            this.GradeStandardImportExportTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeStandardImportExportTs.Name = Strings.x18ZyIKtY(37690);
            this.GradeStandardImportExportTs.Size = new System.Drawing.Size(102, 22);
            this.GradeStandardImportExportTs.Text = Strings.x18ZyIKtY(37748);
            // 
            // GradeStandardExportTemplateTs
            // 
            this.GradeStandardExportTemplateTs.Name = Strings.x18ZyIKtY(37766);
            this.GradeStandardExportTemplateTs.Size = new System.Drawing.Size(160, 22);
            this.GradeStandardExportTemplateTs.Text = Strings.x18ZyIKtY(19002);
            this.GradeStandardExportTemplateTs.Click += new System.EventHandler(this.GradeStandardExportTemplateTs_Click);
            // 
            // GradeStandardExportTs
            // 
            this.GradeStandardExportTs.Name = Strings.x18ZyIKtY(37828);
            this.GradeStandardExportTs.Size = new System.Drawing.Size(160, 22);
            this.GradeStandardExportTs.Text = Strings.x18ZyIKtY(1390);
            this.GradeStandardExportTs.Click += new System.EventHandler(this.GradeStandardExportTs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = Strings.x18ZyIKtY(37874);
            this.toolStripSeparator6.Size = new System.Drawing.Size(157, 6);
            // 
            // GradeStandardImportTs
            // 
            this.GradeStandardImportTs.Name = Strings.x18ZyIKtY(37916);
            this.GradeStandardImportTs.Size = new System.Drawing.Size(160, 22);
            this.GradeStandardImportTs.Text = Strings.x18ZyIKtY(19080);
            this.GradeStandardImportTs.Click += new System.EventHandler(this.GradeStandardImportTs_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GradeStandardCountLab});
            this.statusStrip1.Location = new System.Drawing.Point(3, 576);
            this.statusStrip1.Name = Strings.x18ZyIKtY(19104);
            this.statusStrip1.Size = new System.Drawing.Size(810, 22);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = Strings.x18ZyIKtY(19104);
            // 
            // GradeStandardCountLab
            // 
            this.GradeStandardCountLab.Name = Strings.x18ZyIKtY(37962);
            this.GradeStandardCountLab.Size = new System.Drawing.Size(131, 17);
            this.GradeStandardCountLab.Text = Strings.x18ZyIKtY(38008);
            // 
            // SquadLessonTp
            // 
            this.SquadLessonTp.Controls.Add(this.SquadLessonGrid);
            this.SquadLessonTp.Controls.Add(this.SquadLessonTs);
            this.SquadLessonTp.Location = new System.Drawing.Point(4, 22);
            this.SquadLessonTp.Name = Strings.x18ZyIKtY(49516);
            this.SquadLessonTp.Padding = new System.Windows.Forms.Padding(3);
            this.SquadLessonTp.Size = new System.Drawing.Size(816, 601);
            this.SquadLessonTp.TabIndex = 1;
            this.SquadLessonTp.Text = Strings.x18ZyIKtY(4264);
            this.SquadLessonTp.UseVisualStyleBackColor = true;
            // 
            // SquadLessonGrid
            // 
            this.SquadLessonGrid.AllowUserToAddRows = false;
            this.SquadLessonGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SquadLessonGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.SquadLessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SquadLessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadLessonGrid.Location = new System.Drawing.Point(3, 28);
            this.SquadLessonGrid.MultiSelect = false;
            this.SquadLessonGrid.Name = Strings.x18ZyIKtY(49546);
            this.SquadLessonGrid.ReadOnly = true;
            this.SquadLessonGrid.RowTemplate.Height = 23;
            this.SquadLessonGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SquadLessonGrid.Size = new System.Drawing.Size(810, 570);
            this.SquadLessonGrid.TabIndex = 4;
            this.SquadLessonGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.SquadLessonGrid.DoubleClick += new System.EventHandler(this.SquadLessonGrid_DoubleClick);
            // 
            // SquadLessonTs
            // 
            this.SquadLessonTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSquadLessonTs,
            this.EditSquadLessonTs,
            this.DeleteSquadLessonTs,
            this.toolStripSeparator1,
            this.ImportSquadLessonTs});
            this.SquadLessonTs.Location = new System.Drawing.Point(3, 3);
            this.SquadLessonTs.Name = Strings.x18ZyIKtY(49580);
            this.SquadLessonTs.Size = new System.Drawing.Size(810, 25);
            this.SquadLessonTs.TabIndex = 2;
            this.SquadLessonTs.Text = Strings.x18ZyIKtY(312);
            // 
            // AddSquadLessonTs
            // 
            this.AddSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSquadLessonTs.Name = Strings.x18ZyIKtY(38070);
            this.AddSquadLessonTs.Size = new System.Drawing.Size(33, 22);
            this.AddSquadLessonTs.Text = Strings.x18ZyIKtY(2690);
            this.AddSquadLessonTs.Click += new System.EventHandler(this.AddSquadLessonTs_Click);
            // 
            // EditSquadLessonTs
            // 
            this.EditSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditSquadLessonTs.Name = Strings.x18ZyIKtY(38106);
            this.EditSquadLessonTs.Size = new System.Drawing.Size(33, 22);
            this.EditSquadLessonTs.Text = Strings.x18ZyIKtY(2648);
            this.EditSquadLessonTs.Click += new System.EventHandler(this.EditSquadLessonTs_Click);
            // 
            // DeleteSquadLessonTs
            // 
            this.DeleteSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSquadLessonTs.Name = Strings.x18ZyIKtY(38144);
            this.DeleteSquadLessonTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteSquadLessonTs.Text = Strings.x18ZyIKtY(2604);
            this.DeleteSquadLessonTs.Click += new System.EventHandler(this.DeleteSquadLessonTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = Strings.x18ZyIKtY(464);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ImportSquadLessonTs
            // 
            this.ImportSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ImportSquadLessonTs.Enabled = false;
            this.ImportSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportSquadLessonTs.Name = Strings.x18ZyIKtY(38228);
            this.ImportSquadLessonTs.Size = new System.Drawing.Size(93, 22);
            this.ImportSquadLessonTs.Text = Strings.x18ZyIKtY(49610);
            this.ImportSquadLessonTs.Click += new System.EventHandler(this.ImportSquadLessonTs_Click);
            // 
            // AssemblageLsnTp
            // 
            this.AssemblageLsnTp.Controls.Add(this.AssemblageLsnGrid);
            this.AssemblageLsnTp.Controls.Add(this.toolStrip2);
            this.AssemblageLsnTp.Location = new System.Drawing.Point(4, 22);
            this.AssemblageLsnTp.Name = Strings.x18ZyIKtY(49628);
            this.AssemblageLsnTp.Padding = new System.Windows.Forms.Padding(3);
            this.AssemblageLsnTp.Size = new System.Drawing.Size(704, 427);
            this.AssemblageLsnTp.TabIndex = 2;
            this.AssemblageLsnTp.Text = Strings.x18ZyIKtY(24448);
            this.AssemblageLsnTp.UseVisualStyleBackColor = true;
            // 
            // AssemblageLsnGrid
            // 
            this.AssemblageLsnGrid.AllowUserToAddRows = false;
            this.AssemblageLsnGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.AssemblageLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.AssemblageLsnGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AssemblageLsnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AssemblageLsnGrid.Location = new System.Drawing.Point(3, 28);
            this.AssemblageLsnGrid.MultiSelect = false;
            this.AssemblageLsnGrid.Name = Strings.x18ZyIKtY(4584);
            this.AssemblageLsnGrid.ReadOnly = true;
            this.AssemblageLsnGrid.RowTemplate.Height = 23;
            this.AssemblageLsnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AssemblageLsnGrid.Size = new System.Drawing.Size(698, 396);
            this.AssemblageLsnGrid.TabIndex = 4;
            this.AssemblageLsnGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.AssemblageLsnGrid.DoubleClick += new System.EventHandler(this.AssemblageLsnGrid_DoubleClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddAssemblageLsnTs,
            this.EditAssemblageLsnTs,
            this.DeleteAssemblageLsnTs,
            this.toolStripSeparator2,
            this.ImportAssemblageLsnTs});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = Strings.x18ZyIKtY(1288);
            this.toolStrip2.Size = new System.Drawing.Size(698, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = Strings.x18ZyIKtY(1288);
            // 
            // AddAssemblageLsnTs
            // 
            this.AddAssemblageLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddAssemblageLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddAssemblageLsnTs.Name = Strings.x18ZyIKtY(49662);
            this.AddAssemblageLsnTs.Size = new System.Drawing.Size(33, 22);
            this.AddAssemblageLsnTs.Text = Strings.x18ZyIKtY(2690);
            this.AddAssemblageLsnTs.Click += new System.EventHandler(this.AddAssemblageLsnTs_Click);
            // 
            // EditAssemblageLsnTs
            // 
            this.EditAssemblageLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditAssemblageLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditAssemblageLsnTs.Name = Strings.x18ZyIKtY(49702);
            this.EditAssemblageLsnTs.Size = new System.Drawing.Size(33, 22);
            this.EditAssemblageLsnTs.Text = Strings.x18ZyIKtY(2648);
            this.EditAssemblageLsnTs.Click += new System.EventHandler(this.EditAssemblageLsnTs_Click);
            // 
            // DeleteAssemblageLsnTs
            // 
            this.DeleteAssemblageLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteAssemblageLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteAssemblageLsnTs.Name = Strings.x18ZyIKtY(49744);
            this.DeleteAssemblageLsnTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteAssemblageLsnTs.Text = Strings.x18ZyIKtY(2604);
            this.DeleteAssemblageLsnTs.Click += new System.EventHandler(this.DeleteAssemblageLsnTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = Strings.x18ZyIKtY(19018);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ImportAssemblageLsnTs
            // 
            this.ImportAssemblageLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ImportAssemblageLsnTs.Enabled = false;
            this.ImportAssemblageLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportAssemblageLsnTs.Name = Strings.x18ZyIKtY(49790);
            this.ImportAssemblageLsnTs.Size = new System.Drawing.Size(69, 22);
            this.ImportAssemblageLsnTs.Text = Strings.x18ZyIKtY(49836);
            this.ImportAssemblageLsnTs.Click += new System.EventHandler(this.ImportAssemblageLsnTs_Click);
            // 
            // SimulOddEvenWeekLsnTp
            // 
            this.SimulOddEvenWeekLsnTp.Controls.Add(this.SimulOddEvenWeekLsnGrid);
            this.SimulOddEvenWeekLsnTp.Controls.Add(this.SimulOddEvenWeekLsnTs);
            this.SimulOddEvenWeekLsnTp.Location = new System.Drawing.Point(4, 22);
            this.SimulOddEvenWeekLsnTp.Name = Strings.x18ZyIKtY(49850);
            this.SimulOddEvenWeekLsnTp.Padding = new System.Windows.Forms.Padding(3);
            this.SimulOddEvenWeekLsnTp.Size = new System.Drawing.Size(816, 601);
            this.SimulOddEvenWeekLsnTp.TabIndex = 3;
            this.SimulOddEvenWeekLsnTp.Text = Strings.x18ZyIKtY(49896);
            this.SimulOddEvenWeekLsnTp.UseVisualStyleBackColor = true;
            // 
            // SimulOddEvenWeekLsnGrid
            // 
            this.SimulOddEvenWeekLsnGrid.AllowUserToAddRows = false;
            this.SimulOddEvenWeekLsnGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SimulOddEvenWeekLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.SimulOddEvenWeekLsnGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SimulOddEvenWeekLsnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SimulOddEvenWeekLsnGrid.Location = new System.Drawing.Point(3, 28);
            this.SimulOddEvenWeekLsnGrid.MultiSelect = false;
            this.SimulOddEvenWeekLsnGrid.Name = Strings.x18ZyIKtY(49914);
            this.SimulOddEvenWeekLsnGrid.ReadOnly = true;
            this.SimulOddEvenWeekLsnGrid.RowTemplate.Height = 23;
            this.SimulOddEvenWeekLsnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SimulOddEvenWeekLsnGrid.Size = new System.Drawing.Size(810, 570);
            this.SimulOddEvenWeekLsnGrid.TabIndex = 4;
            this.SimulOddEvenWeekLsnGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.SimulOddEvenWeekLsnGrid.DoubleClick += new System.EventHandler(this.SimulOddEvenWeekLsnGrid_DoubleClick);
            // 
            // SimulOddEvenWeekLsnTs
            // 
            this.SimulOddEvenWeekLsnTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSimulOddEvenWeekLsnTs,
            this.EditSimulOddEvenWeekLsnTs,
            this.DeleteSimulOddEvenWeekLsnTs,
            this.toolStripSeparator3,
            this.ImportSimulOddEvenWeekLsnTs});
            this.SimulOddEvenWeekLsnTs.Location = new System.Drawing.Point(3, 3);
            this.SimulOddEvenWeekLsnTs.Name = Strings.x18ZyIKtY(49964);
            this.SimulOddEvenWeekLsnTs.Size = new System.Drawing.Size(810, 25);
            this.SimulOddEvenWeekLsnTs.TabIndex = 3;
            this.SimulOddEvenWeekLsnTs.Text = Strings.x18ZyIKtY(11932);
            // 
            // AddSimulOddEvenWeekLsnTs
            // 
            this.AddSimulOddEvenWeekLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSimulOddEvenWeekLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSimulOddEvenWeekLsnTs.Name = Strings.x18ZyIKtY(50010);
            this.AddSimulOddEvenWeekLsnTs.Size = new System.Drawing.Size(33, 22);
            this.AddSimulOddEvenWeekLsnTs.Text = Strings.x18ZyIKtY(2690);
            this.AddSimulOddEvenWeekLsnTs.Click += new System.EventHandler(this.AddSimulOddEvenWeekLsnTs_Click);
            // 
            // EditSimulOddEvenWeekLsnTs
            // 
            this.EditSimulOddEvenWeekLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditSimulOddEvenWeekLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditSimulOddEvenWeekLsnTs.Name = Strings.x18ZyIKtY(50062);
            this.EditSimulOddEvenWeekLsnTs.Size = new System.Drawing.Size(33, 22);
            this.EditSimulOddEvenWeekLsnTs.Text = Strings.x18ZyIKtY(2648);
            this.EditSimulOddEvenWeekLsnTs.Click += new System.EventHandler(this.EditSimulOddEvenWeekLsnTs_Click);
            // 
            // DeleteSimulOddEvenWeekLsnTs
            // 
            this.DeleteSimulOddEvenWeekLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteSimulOddEvenWeekLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSimulOddEvenWeekLsnTs.Name = Strings.x18ZyIKtY(50116);
            this.DeleteSimulOddEvenWeekLsnTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteSimulOddEvenWeekLsnTs.Text = Strings.x18ZyIKtY(2604);
            this.DeleteSimulOddEvenWeekLsnTs.Click += new System.EventHandler(this.DeleteSimulOddEvenWeekLsnTs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = Strings.x18ZyIKtY(19256);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // ImportSimulOddEvenWeekLsnTs
            // 
            this.ImportSimulOddEvenWeekLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ImportSimulOddEvenWeekLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportSimulOddEvenWeekLsnTs.Name = Strings.x18ZyIKtY(50174);
            this.ImportSimulOddEvenWeekLsnTs.Size = new System.Drawing.Size(117, 22);
            this.ImportSimulOddEvenWeekLsnTs.Text = Strings.x18ZyIKtY(50232);
            this.ImportSimulOddEvenWeekLsnTs.Click += new System.EventHandler(this.ImportSimulOddEvenWeekLsnTs_Click);
            // 
            // DelaminationLsnTp
            // 
            this.DelaminationLsnTp.Controls.Add(this.DelaminationLsnGrid);
            this.DelaminationLsnTp.Controls.Add(this.toolStrip4);
            this.DelaminationLsnTp.Location = new System.Drawing.Point(4, 22);
            this.DelaminationLsnTp.Name = Strings.x18ZyIKtY(50254);
            this.DelaminationLsnTp.Padding = new System.Windows.Forms.Padding(3);
            this.DelaminationLsnTp.Size = new System.Drawing.Size(704, 427);
            this.DelaminationLsnTp.TabIndex = 4;
            this.DelaminationLsnTp.Text = Strings.x18ZyIKtY(50292);
            this.DelaminationLsnTp.UseVisualStyleBackColor = true;
            // 
            // DelaminationLsnGrid
            // 
            this.DelaminationLsnGrid.AllowUserToAddRows = false;
            this.DelaminationLsnGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DelaminationLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.DelaminationLsnGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DelaminationLsnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DelaminationLsnGrid.Location = new System.Drawing.Point(3, 28);
            this.DelaminationLsnGrid.MultiSelect = false;
            this.DelaminationLsnGrid.Name = Strings.x18ZyIKtY(50304);
            this.DelaminationLsnGrid.ReadOnly = true;
            this.DelaminationLsnGrid.RowTemplate.Height = 23;
            this.DelaminationLsnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DelaminationLsnGrid.Size = new System.Drawing.Size(698, 396);
            this.DelaminationLsnGrid.TabIndex = 4;
            this.DelaminationLsnGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.DelaminationLsnGrid.DoubleClick += new System.EventHandler(this.DelaminationLsnGrid_DoubleClick);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Enabled = false;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddDelaminationLsnTs,
            this.EditDelaminationLsnTs,
            this.DeleteDelaminationLsnTs});
            this.toolStrip4.Location = new System.Drawing.Point(3, 3);
            this.toolStrip4.Name = Strings.x18ZyIKtY(37220);
            this.toolStrip4.Size = new System.Drawing.Size(698, 25);
            this.toolStrip4.TabIndex = 3;
            this.toolStrip4.Text = Strings.x18ZyIKtY(37220);
            // 
            // AddDelaminationLsnTs
            // 
            this.AddDelaminationLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddDelaminationLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddDelaminationLsnTs.Name = Strings.x18ZyIKtY(50346);
            this.AddDelaminationLsnTs.Size = new System.Drawing.Size(33, 22);
            this.AddDelaminationLsnTs.Text = Strings.x18ZyIKtY(2690);
            this.AddDelaminationLsnTs.Click += new System.EventHandler(this.AddDelaminationLsnTs_Click);
            // 
            // EditDelaminationLsnTs
            // 
            this.EditDelaminationLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditDelaminationLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditDelaminationLsnTs.Name = Strings.x18ZyIKtY(50390);
            this.EditDelaminationLsnTs.Size = new System.Drawing.Size(33, 22);
            this.EditDelaminationLsnTs.Text = Strings.x18ZyIKtY(2648);
            this.EditDelaminationLsnTs.Click += new System.EventHandler(this.EditDelaminationLsnTs_Click);
            // 
            // DeleteDelaminationLsnTs
            // 
            this.DeleteDelaminationLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteDelaminationLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteDelaminationLsnTs.Name = Strings.x18ZyIKtY(50436);
            this.DeleteDelaminationLsnTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteDelaminationLsnTs.Text = Strings.x18ZyIKtY(2604);
            this.DeleteDelaminationLsnTs.Click += new System.EventHandler(this.DeleteDelaminationLsnTs_Click);
            // 
            // SelectiveLsnTp
            // 
            this.SelectiveLsnTp.Controls.Add(this.SelectiveLsnGrid);
            this.SelectiveLsnTp.Controls.Add(this.toolStrip5);
            this.SelectiveLsnTp.Location = new System.Drawing.Point(4, 22);
            this.SelectiveLsnTp.Name = Strings.x18ZyIKtY(50486);
            this.SelectiveLsnTp.Padding = new System.Windows.Forms.Padding(3);
            this.SelectiveLsnTp.Size = new System.Drawing.Size(704, 427);
            this.SelectiveLsnTp.TabIndex = 5;
            this.SelectiveLsnTp.Text = Strings.x18ZyIKtY(50518);
            this.SelectiveLsnTp.UseVisualStyleBackColor = true;
            // 
            // SelectiveLsnGrid
            // 
            this.SelectiveLsnGrid.AllowUserToAddRows = false;
            this.SelectiveLsnGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font(Strings.x18ZyIKtY(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectiveLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.SelectiveLsnGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SelectiveLsnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectiveLsnGrid.Location = new System.Drawing.Point(3, 28);
            this.SelectiveLsnGrid.MultiSelect = false;
            this.SelectiveLsnGrid.Name = Strings.x18ZyIKtY(50538);
            this.SelectiveLsnGrid.ReadOnly = true;
            this.SelectiveLsnGrid.RowTemplate.Height = 23;
            this.SelectiveLsnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SelectiveLsnGrid.Size = new System.Drawing.Size(698, 396);
            this.SelectiveLsnGrid.TabIndex = 4;
            this.SelectiveLsnGrid.SelectionChanged += new System.EventHandler(this.SelectiveLsnGrid_SelectionChanged);
            this.SelectiveLsnGrid.DoubleClick += new System.EventHandler(this.SelectiveLsnGrid_DoubleClick);
            // 
            // toolStrip5
            // 
            this.toolStrip5.Enabled = false;
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSelectiveLsnTs,
            this.EditSelectiveLsnTs,
            this.DeleteSelectiveLsnTs});
            this.toolStrip5.Location = new System.Drawing.Point(3, 3);
            this.toolStrip5.Name = Strings.x18ZyIKtY(50574);
            this.toolStrip5.Size = new System.Drawing.Size(698, 25);
            this.toolStrip5.TabIndex = 3;
            this.toolStrip5.Text = Strings.x18ZyIKtY(50574);
            // 
            // AddSelectiveLsnTs
            // 
            this.AddSelectiveLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSelectiveLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSelectiveLsnTs.Name = Strings.x18ZyIKtY(50598);
            this.AddSelectiveLsnTs.Size = new System.Drawing.Size(33, 22);
            this.AddSelectiveLsnTs.Text = Strings.x18ZyIKtY(2690);
            this.AddSelectiveLsnTs.Click += new System.EventHandler(this.AddSelectiveLsnTs_Click);
            // 
            // EditSelectiveLsnTs
            // 
            this.EditSelectiveLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditSelectiveLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditSelectiveLsnTs.Name = Strings.x18ZyIKtY(50636);
            this.EditSelectiveLsnTs.Size = new System.Drawing.Size(33, 22);
            this.EditSelectiveLsnTs.Text = Strings.x18ZyIKtY(2648);
            this.EditSelectiveLsnTs.Click += new System.EventHandler(this.EditSelectiveLsnTs_Click);
            // 
            // DeleteSelectiveLsnTs
            // 
            this.DeleteSelectiveLsnTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteSelectiveLsnTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSelectiveLsnTs.Name = Strings.x18ZyIKtY(50676);
            this.DeleteSelectiveLsnTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteSelectiveLsnTs.Text = Strings.x18ZyIKtY(2604);
            this.DeleteSelectiveLsnTs.Click += new System.EventHandler(this.DeleteSelectiveLsnTs_Click);
            // 
            // SltTeacherTs
            // 
            this.SltTeacherTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltTeacherTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.SltTeacherTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltTeacherTs.Name = Strings.x18ZyIKtY(20062);
            this.SltTeacherTs.Size = new System.Drawing.Size(57, 22);
            this.SltTeacherTs.Text = Strings.x18ZyIKtY(37528);
            this.SltTeacherTs.Click += new System.EventHandler(this.SltTeacherTs_Click);
            // 
            // SltClassroomTs
            // 
            this.SltClassroomTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltClassroomTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.SltClassroomTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltClassroomTs.Name = Strings.x18ZyIKtY(20100);
            this.SltClassroomTs.Size = new System.Drawing.Size(57, 22);
            this.SltClassroomTs.Text = Strings.x18ZyIKtY(20132);
            this.SltClassroomTs.Click += new System.EventHandler(this.SltClassroomTs_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = Strings.x18ZyIKtY(38350);
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = Strings.x18ZyIKtY(50720);
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // LessonMngFm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 627);
            this.Controls.Add(this.MainTc);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(720, 480);
            this.Name = Strings.x18ZyIKtY(50762);
            this.Text = Strings.x18ZyIKtY(6518);
            this.Load += new System.EventHandler(this.LessonMngFm2_Load);
            this.MainTc.ResumeLayout(false);
            this.GradeStandardTp.ResumeLayout(false);
            this.GradeStandardTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeStandardGrid)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.SquadLessonTp.ResumeLayout(false);
            this.SquadLessonTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SquadLessonGrid)).EndInit();
            this.SquadLessonTs.ResumeLayout(false);
            this.SquadLessonTs.PerformLayout();
            this.AssemblageLsnTp.ResumeLayout(false);
            this.AssemblageLsnTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AssemblageLsnGrid)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.SimulOddEvenWeekLsnTp.ResumeLayout(false);
            this.SimulOddEvenWeekLsnTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SimulOddEvenWeekLsnGrid)).EndInit();
            this.SimulOddEvenWeekLsnTs.ResumeLayout(false);
            this.SimulOddEvenWeekLsnTs.PerformLayout();
            this.DelaminationLsnTp.ResumeLayout(false);
            this.DelaminationLsnTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DelaminationLsnGrid)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.SelectiveLsnTp.ResumeLayout(false);
            this.SelectiveLsnTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectiveLsnGrid)).EndInit();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl MainTc;
        private System.Windows.Forms.TabPage GradeStandardTp;
        private System.Windows.Forms.TabPage SquadLessonTp;
        private System.Windows.Forms.TabPage AssemblageLsnTp;
        private System.Windows.Forms.TabPage SimulOddEvenWeekLsnTp;
        private System.Windows.Forms.TabPage DelaminationLsnTp;
        private System.Windows.Forms.TabPage SelectiveLsnTp;
        protected System.Windows.Forms.ToolStrip MainTs;
        private System.Windows.Forms.ToolStripButton AddGradeStandardTs;
        private System.Windows.Forms.ToolStripButton AddSomeGradeStandardTs;
        protected System.Windows.Forms.ToolStripButton EditGradeStandardTs;
        protected System.Windows.Forms.ToolStripButton DeleteGradeStandardTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton GradeStandardSetResourceTs;
        protected System.Windows.Forms.ToolStrip SquadLessonTs;
        private System.Windows.Forms.ToolStripButton AddSquadLessonTs;
        protected System.Windows.Forms.ToolStripButton EditSquadLessonTs;
        protected System.Windows.Forms.ToolStripButton DeleteSquadLessonTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ImportSquadLessonTs;
        protected System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton AddAssemblageLsnTs;
        protected System.Windows.Forms.ToolStripButton EditAssemblageLsnTs;
        protected System.Windows.Forms.ToolStripButton DeleteAssemblageLsnTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ImportAssemblageLsnTs;
        protected System.Windows.Forms.ToolStrip SimulOddEvenWeekLsnTs;
        private System.Windows.Forms.ToolStripButton AddSimulOddEvenWeekLsnTs;
        protected System.Windows.Forms.ToolStripButton EditSimulOddEvenWeekLsnTs;
        protected System.Windows.Forms.ToolStripButton DeleteSimulOddEvenWeekLsnTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton ImportSimulOddEvenWeekLsnTs;
        protected System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton AddDelaminationLsnTs;
        protected System.Windows.Forms.ToolStripButton EditDelaminationLsnTs;
        protected System.Windows.Forms.ToolStripButton DeleteDelaminationLsnTs;
        protected System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton AddSelectiveLsnTs;
        protected System.Windows.Forms.ToolStripButton EditSelectiveLsnTs;
        protected System.Windows.Forms.ToolStripButton DeleteSelectiveLsnTs;
        private System.Windows.Forms.DataGridView GradeStandardGrid;
        private System.Windows.Forms.DataGridView SquadLessonGrid;
        private System.Windows.Forms.DataGridView AssemblageLsnGrid;
        private System.Windows.Forms.DataGridView SimulOddEvenWeekLsnGrid;
        private System.Windows.Forms.DataGridView DelaminationLsnGrid;
        private System.Windows.Forms.DataGridView SelectiveLsnGrid;
        private System.Windows.Forms.ToolStripButton EditGradeStandardDetailTs;
        private System.Windows.Forms.ToolStripButton DeleteGradeStandardDetailTs;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox GradeCb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox SubjectCb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel GradeStandardCountLab;
        private System.Windows.Forms.ToolStripDropDownButton GradeStandardImportExportTs;
        private System.Windows.Forms.ToolStripMenuItem GradeStandardExportTemplateTs;
        private System.Windows.Forms.ToolStripMenuItem GradeStandardExportTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem GradeStandardImportTs;
        private System.Windows.Forms.ComboBox SquadCb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripButton SltTeacherTs;
        private System.Windows.Forms.ToolStripButton SltClassroomTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    }
}
