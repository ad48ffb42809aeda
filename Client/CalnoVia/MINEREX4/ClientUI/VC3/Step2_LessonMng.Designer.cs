namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    partial class Step2_LessonMng
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.EditGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.SltTeacherTs = new System.Windows.Forms.ToolStripButton();
            this.SltClassroomTs = new System.Windows.Forms.ToolStripButton();
            this.GradeStandardSetResourceTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteGradeStandardTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.GradeStandardImportExportTs = new System.Windows.Forms.ToolStripDropDownButton();
            this.GradeStandardExportTemplateTs = new System.Windows.Forms.ToolStripMenuItem();
            this.GradeStandardExportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.GradeStandardImportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.GradeStandardCountLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.GradeSpecialGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.EditSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteSquadLessonTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportSquadLessonTs = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.MainTc.SuspendLayout();
            this.GradeStandardTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeStandardGrid)).BeginInit();
            this.panel3.SuspendLayout();
            this.MainTs.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeSpecialGrid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTc
            // 
            this.MainTc.Controls.Add(this.GradeStandardTp);
            this.MainTc.Controls.Add(this.tabPage1);
            this.MainTc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTc.Location = new System.Drawing.Point(0, 25);
            this.MainTc.Margin = new System.Windows.Forms.Padding(6);
            this.MainTc.Name = "MainTc";
            this.MainTc.SelectedIndex = 0;
            this.MainTc.Size = new System.Drawing.Size(1424, 881);
            this.MainTc.TabIndex = 0;
            // 
            // GradeStandardTp
            // 
            this.GradeStandardTp.Controls.Add(this.GradeStandardGrid);
            this.GradeStandardTp.Controls.Add(this.panel3);
            this.GradeStandardTp.Controls.Add(this.MainTs);
            this.GradeStandardTp.Controls.Add(this.statusStrip1);
            this.GradeStandardTp.Location = new System.Drawing.Point(8, 39);
            this.GradeStandardTp.Margin = new System.Windows.Forms.Padding(6);
            this.GradeStandardTp.Name = "GradeStandardTp";
            this.GradeStandardTp.Padding = new System.Windows.Forms.Padding(6);
            this.GradeStandardTp.Size = new System.Drawing.Size(1408, 834);
            this.GradeStandardTp.TabIndex = 0;
            this.GradeStandardTp.Text = "标准课时";
            this.GradeStandardTp.UseVisualStyleBackColor = true;
            // 
            // GradeStandardGrid
            // 
            this.GradeStandardGrid.AllowUserToAddRows = false;
            this.GradeStandardGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GradeStandardGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GradeStandardGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeStandardGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeStandardGrid.Location = new System.Drawing.Point(6, 138);
            this.GradeStandardGrid.Margin = new System.Windows.Forms.Padding(6);
            this.GradeStandardGrid.Name = "GradeStandardGrid";
            this.GradeStandardGrid.ReadOnly = true;
            this.GradeStandardGrid.RowTemplate.Height = 23;
            this.GradeStandardGrid.Size = new System.Drawing.Size(1396, 654);
            this.GradeStandardGrid.TabIndex = 3;
            this.GradeStandardGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GradeStandardGrid_CellDoubleClick);
            this.GradeStandardGrid.SelectionChanged += new System.EventHandler(this.GradeStandardGrid_SelectionChanged);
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
            this.panel3.Location = new System.Drawing.Point(6, 44);
            this.panel3.Margin = new System.Windows.Forms.Padding(6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1396, 94);
            this.panel3.TabIndex = 4;
            // 
            // SquadCb
            // 
            this.SquadCb.DisplayMember = "Name";
            this.SquadCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SquadCb.FormattingEnabled = true;
            this.SquadCb.ItemHeight = 24;
            this.SquadCb.Location = new System.Drawing.Point(622, 28);
            this.SquadCb.Margin = new System.Windows.Forms.Padding(6);
            this.SquadCb.MaxDropDownItems = 20;
            this.SquadCb.Name = "SquadCb";
            this.SquadCb.Size = new System.Drawing.Size(266, 32);
            this.SquadCb.TabIndex = 9;
            this.SquadCb.ValueMember = "AutoId";
            this.SquadCb.SelectedIndexChanged += new System.EventHandler(this.SquadCb_SelectedIndexChanged);
            this.SquadCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(528, 36);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 24);
            this.label1.TabIndex = 10;
            this.label1.Text = "班级：";
            // 
            // GradeCb
            // 
            this.GradeCb.DisplayMember = "Name";
            this.GradeCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.ItemHeight = 24;
            this.GradeCb.Location = new System.Drawing.Point(184, 28);
            this.GradeCb.Margin = new System.Windows.Forms.Padding(6);
            this.GradeCb.MaxDropDownItems = 20;
            this.GradeCb.Name = "GradeCb";
            this.GradeCb.Size = new System.Drawing.Size(266, 32);
            this.GradeCb.TabIndex = 8;
            this.GradeCb.ValueMember = "AutoId";
            this.GradeCb.SelectionChangeCommitted += new System.EventHandler(this.GradeCb_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(42, 36);
            this.label5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 24);
            this.label5.TabIndex = 6;
            this.label5.Text = "选择年级：";
            // 
            // SubjectCb
            // 
            this.SubjectCb.DisplayMember = "Name";
            this.SubjectCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SubjectCb.FormattingEnabled = true;
            this.SubjectCb.ItemHeight = 24;
            this.SubjectCb.Location = new System.Drawing.Point(1052, 28);
            this.SubjectCb.Margin = new System.Windows.Forms.Padding(6);
            this.SubjectCb.MaxDropDownItems = 20;
            this.SubjectCb.Name = "SubjectCb";
            this.SubjectCb.Size = new System.Drawing.Size(266, 32);
            this.SubjectCb.TabIndex = 3;
            this.SubjectCb.ValueMember = "AutoId";
            this.SubjectCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(958, 36);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 24);
            this.label3.TabIndex = 4;
            this.label3.Text = "科目：";
            // 
            // MainTs
            // 
            this.MainTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddGradeStandardTs,
            this.AddSomeGradeStandardTs,
            this.toolStripSeparator1,
            this.EditGradeStandardTs,
            this.SltTeacherTs,
            this.SltClassroomTs,
            this.GradeStandardSetResourceTs,
            this.toolStripSeparator2,
            this.DeleteGradeStandardTs,
            this.toolStripSeparator4,
            this.GradeStandardImportExportTs});
            this.MainTs.Location = new System.Drawing.Point(6, 6);
            this.MainTs.Name = "MainTs";
            this.MainTs.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.MainTs.Size = new System.Drawing.Size(1396, 38);
            this.MainTs.TabIndex = 2;
            this.MainTs.Text = "toolStrip1";
            // 
            // AddGradeStandardTs
            // 
            this.AddGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddGradeStandardTs.Name = "AddGradeStandardTs";
            this.AddGradeStandardTs.Size = new System.Drawing.Size(66, 35);
            this.AddGradeStandardTs.Text = "新增";
            this.AddGradeStandardTs.Click += new System.EventHandler(this.AddGradeStandardTs_Click);
            // 
            // AddSomeGradeStandardTs
            // 
            this.AddSomeGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSomeGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSomeGradeStandardTs.Name = "AddSomeGradeStandardTs";
            this.AddSomeGradeStandardTs.Size = new System.Drawing.Size(114, 35);
            this.AddSomeGradeStandardTs.Text = "批量新增";
            this.AddSomeGradeStandardTs.Click += new System.EventHandler(this.AddSomeGradeStandardTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // EditGradeStandardTs
            // 
            this.EditGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditGradeStandardTs.Name = "EditGradeStandardTs";
            this.EditGradeStandardTs.Size = new System.Drawing.Size(130, 35);
            this.EditGradeStandardTs.Text = "修改课时";
            this.EditGradeStandardTs.Click += new System.EventHandler(this.EditGradeStandardTs_Click);
            // 
            // SltTeacherTs
            // 
            this.SltTeacherTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltTeacherTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.SltTeacherTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltTeacherTs.Name = "SltTeacherTs";
            this.SltTeacherTs.Size = new System.Drawing.Size(114, 35);
            this.SltTeacherTs.Text = "设置教师";
            this.SltTeacherTs.Click += new System.EventHandler(this.SltTeacherTs_Click);
            // 
            // SltClassroomTs
            // 
            this.SltClassroomTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltClassroomTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.SltClassroomTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltClassroomTs.Name = "SltClassroomTs";
            this.SltClassroomTs.Size = new System.Drawing.Size(114, 35);
            this.SltClassroomTs.Text = "设置课室";
            this.SltClassroomTs.Click += new System.EventHandler(this.SltClassroomTs_Click);
            // 
            // GradeStandardSetResourceTs
            // 
            this.GradeStandardSetResourceTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.GradeStandardSetResourceTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.GradeStandardSetResourceTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GradeStandardSetResourceTs.Name = "GradeStandardSetResourceTs";
            this.GradeStandardSetResourceTs.Size = new System.Drawing.Size(210, 35);
            this.GradeStandardSetResourceTs.Text = "批量设置教师课室";
            this.GradeStandardSetResourceTs.ToolTipText = "批量设置教师和课室";
            this.GradeStandardSetResourceTs.Click += new System.EventHandler(this.GradeStandardSetResourceTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // DeleteGradeStandardTs
            // 
            this.DeleteGradeStandardTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteGradeStandardTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteGradeStandardTs.Name = "DeleteGradeStandardTs";
            this.DeleteGradeStandardTs.Size = new System.Drawing.Size(130, 35);
            this.DeleteGradeStandardTs.Text = "删除课时";
            this.DeleteGradeStandardTs.Click += new System.EventHandler(this.DeleteGradeStandardTs_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 38);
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
            this.GradeStandardImportExportTs.Name = "GradeStandardImportExportTs";
            this.GradeStandardImportExportTs.Size = new System.Drawing.Size(204, 35);
            this.GradeStandardImportExportTs.Text = "数据导入导出";
            // 
            // GradeStandardExportTemplateTs
            // 
            this.GradeStandardExportTemplateTs.Name = "GradeStandardExportTemplateTs";
            this.GradeStandardExportTemplateTs.Size = new System.Drawing.Size(290, 38);
            this.GradeStandardExportTemplateTs.Text = "导出数据模板";
            this.GradeStandardExportTemplateTs.Click += new System.EventHandler(this.GradeStandardExportTemplateTs_Click);
            // 
            // GradeStandardExportTs
            // 
            this.GradeStandardExportTs.Name = "GradeStandardExportTs";
            this.GradeStandardExportTs.Size = new System.Drawing.Size(290, 38);
            this.GradeStandardExportTs.Text = "导出数据";
            this.GradeStandardExportTs.Click += new System.EventHandler(this.GradeStandardExportTs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(287, 6);
            // 
            // GradeStandardImportTs
            // 
            this.GradeStandardImportTs.Name = "GradeStandardImportTs";
            this.GradeStandardImportTs.Size = new System.Drawing.Size(290, 38);
            this.GradeStandardImportTs.Text = "导入数据";
            this.GradeStandardImportTs.Click += new System.EventHandler(this.GradeStandardImportTs_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.GradeStandardCountLab});
            this.statusStrip1.Location = new System.Drawing.Point(6, 792);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(2, 0, 28, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1396, 36);
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // GradeStandardCountLab
            // 
            this.GradeStandardCountLab.Name = "GradeStandardCountLab";
            this.GradeStandardCountLab.Size = new System.Drawing.Size(268, 31);
            this.GradeStandardCountLab.Text = "年级课时数统计：";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.GradeSpecialGrid);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(8, 39);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(6);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(6);
            this.tabPage1.Size = new System.Drawing.Size(1408, 834);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "已弃用班级";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // GradeSpecialGrid
            // 
            this.GradeSpecialGrid.AllowUserToAddRows = false;
            this.GradeSpecialGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GradeSpecialGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GradeSpecialGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GradeSpecialGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeSpecialGrid.Location = new System.Drawing.Point(6, 44);
            this.GradeSpecialGrid.Margin = new System.Windows.Forms.Padding(6);
            this.GradeSpecialGrid.Name = "GradeSpecialGrid";
            this.GradeSpecialGrid.ReadOnly = true;
            this.GradeSpecialGrid.RowTemplate.Height = 23;
            this.GradeSpecialGrid.Size = new System.Drawing.Size(1396, 784);
            this.GradeSpecialGrid.TabIndex = 4;
            this.GradeSpecialGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GradeSpecialGrid_CellDoubleClick);
            this.GradeSpecialGrid.DoubleClick += new System.EventHandler(this.GradeSpecialGrid_DoubleClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSquadLessonTs,
            this.EditSquadLessonTs,
            this.DeleteSquadLessonTs,
            this.toolStripSeparator7,
            this.ImportSquadLessonTs});
            this.toolStrip1.Location = new System.Drawing.Point(6, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(1396, 38);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddSquadLessonTs
            // 
            this.AddSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddSquadLessonTs.Name = "AddSquadLessonTs";
            this.AddSquadLessonTs.Size = new System.Drawing.Size(66, 35);
            this.AddSquadLessonTs.Text = "新增";
            this.AddSquadLessonTs.Click += new System.EventHandler(this.AddSquadLessonTs_Click);
            // 
            // EditSquadLessonTs
            // 
            this.EditSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditSquadLessonTs.Name = "EditSquadLessonTs";
            this.EditSquadLessonTs.Size = new System.Drawing.Size(66, 35);
            this.EditSquadLessonTs.Text = "修改";
            this.EditSquadLessonTs.Click += new System.EventHandler(this.EditSquadLessonTs_Click);
            // 
            // DeleteSquadLessonTs
            // 
            this.DeleteSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSquadLessonTs.Name = "DeleteSquadLessonTs";
            this.DeleteSquadLessonTs.Size = new System.Drawing.Size(66, 35);
            this.DeleteSquadLessonTs.Text = "删除";
            this.DeleteSquadLessonTs.Click += new System.EventHandler(this.DeleteSquadLessonTs_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 38);
            // 
            // ImportSquadLessonTs
            // 
            this.ImportSquadLessonTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ImportSquadLessonTs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator8,
            this.toolStripMenuItem3});
            this.ImportSquadLessonTs.Enabled = false;
            this.ImportSquadLessonTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportSquadLessonTs.Name = "ImportSquadLessonTs";
            this.ImportSquadLessonTs.Size = new System.Drawing.Size(204, 35);
            this.ImportSquadLessonTs.Text = "数据导入导出";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(290, 38);
            this.toolStripMenuItem1.Text = "导出数据模板";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(290, 38);
            this.toolStripMenuItem2.Text = "导出数据";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(287, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(290, 38);
            this.toolStripMenuItem3.Text = "导入数据";
            // 
            // toolStrip4
            // 
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip4.Size = new System.Drawing.Size(1424, 25);
            this.toolStrip4.TabIndex = 18;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // Step2_LessonMng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1424, 906);
            this.Controls.Add(this.MainTc);
            this.Controls.Add(this.toolStrip4);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1414, 889);
            this.Name = "Step2_LessonMng";
            this.Text = "课时安排";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Step2_LessonMng_FormClosing);
            this.Load += new System.EventHandler(this.Step2_LessonMng_Load);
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
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeSpecialGrid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl MainTc;
        private System.Windows.Forms.TabPage GradeStandardTp;
        protected System.Windows.Forms.ToolStrip MainTs;
        private System.Windows.Forms.ToolStripButton AddGradeStandardTs;
        private System.Windows.Forms.ToolStripButton AddSomeGradeStandardTs;
        protected System.Windows.Forms.ToolStripButton EditGradeStandardTs;
        protected System.Windows.Forms.ToolStripButton DeleteGradeStandardTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton GradeStandardSetResourceTs;
        private System.Windows.Forms.DataGridView GradeStandardGrid;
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
        protected System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton SltTeacherTs;
        private System.Windows.Forms.ToolStripButton SltClassroomTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddSquadLessonTs;
        protected System.Windows.Forms.ToolStripButton EditSquadLessonTs;
        protected System.Windows.Forms.ToolStripButton DeleteSquadLessonTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripDropDownButton ImportSquadLessonTs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.DataGridView GradeSpecialGrid;
    }
}
