namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
partial class GradeLessonSetResourceFm 
{
        private void InitializeComponent() 
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.LessonTc = new System.Windows.Forms.TabControl();
            this.GridTp = new System.Windows.Forms.TabPage();
            this.LessonGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教学场所 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.已修改 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.SltTeacherTs = new System.Windows.Forms.ToolStripButton();
            this.SltClassroomTs = new System.Windows.Forms.ToolStripButton();
            this.RandomTeacherTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportExportTs = new System.Windows.Forms.ToolStripDropDownButton();
            this.ExportTemplateTs = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportTs = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GradeCb = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SubjectCb = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SubjectSquadTp = new System.Windows.Forms.TabPage();
            this.SubjectSquadTree = new TorsaRen.Pub.TreeViewEnhanced();
            this.SubjectSquadTreeTs = new System.Windows.Forms.ToolStrip();
            this.SubjectSquadTreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.SubjectSquadTreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.SquadSubjectTp = new System.Windows.Forms.TabPage();
            this.SquadSubjectTree = new TorsaRen.Pub.TreeViewEnhanced();
            this.SquadSubjectTreeTs = new System.Windows.Forms.ToolStrip();
            this.SquadSubjectTreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.SquadSubjectTreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.ResourceTc = new System.Windows.Forms.TabControl();
            this.TeacherGridTp = new System.Windows.Forms.TabPage();
            this.TeacherGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.选择 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.教师序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师姓名 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.主授科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.TeacherActCountSi = new System.Windows.Forms.ToolStripStatusLabel();
            this.SetBtn_TchGrid = new System.Windows.Forms.Button();
            this.TeacherTreeTp = new System.Windows.Forms.TabPage();
            this.TeacherTv = new TorsaRen.Pub.TreeViewEnhanced();
            this.SetBtn_TchTree = new System.Windows.Forms.Button();
            this.TreeTs = new System.Windows.Forms.ToolStrip();
            this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
            this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.ClassroomGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.教室序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教室名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教室类型 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SetBtn_Cls = new System.Windows.Forms.Button();
            this.NameQueryUc_Tch = new NameQueryPanel_Tch();
            this.NameQueryUc_Cls = new NameQueryPanel();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.LessonTc.SuspendLayout();
            this.GridTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
            this.MainTs.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SubjectSquadTp.SuspendLayout();
            this.SubjectSquadTreeTs.SuspendLayout();
            this.SquadSubjectTp.SuspendLayout();
            this.SquadSubjectTreeTs.SuspendLayout();
            this.ResourceTc.SuspendLayout();
            this.TeacherGridTp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).BeginInit();
            this.statusStrip2.SuspendLayout();
            this.TeacherTreeTp.SuspendLayout();
            this.TreeTs.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 450);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(954, 72);
            this.panel1.TabIndex = 44;
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(77, 18);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(132, 38);
            this.SaveBtn.TabIndex = 9;
            this.SaveBtn.Text = "保存";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(468, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(122, 38);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(352, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(111, 38);
            this.OkBtn.TabIndex = 7;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.LessonTc);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ResourceTc);
            this.splitContainer1.Size = new System.Drawing.Size(954, 450);
            this.splitContainer1.SplitterDistance = 518;
            this.splitContainer1.TabIndex = 34;
            // 
            // LessonTc
            // 
            this.LessonTc.Controls.Add(this.GridTp);
            this.LessonTc.Controls.Add(this.SubjectSquadTp);
            this.LessonTc.Controls.Add(this.SquadSubjectTp);
            this.LessonTc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonTc.Location = new System.Drawing.Point(0, 0);
            this.LessonTc.Name = "LessonTc";
            this.LessonTc.SelectedIndex = 0;
            this.LessonTc.Size = new System.Drawing.Size(518, 450);
            this.LessonTc.TabIndex = 39;
            // 
            // GridTp
            // 
            this.GridTp.Controls.Add(this.LessonGrid);
            this.GridTp.Controls.Add(this.MainTs);
            this.GridTp.Controls.Add(this.panel3);
            this.GridTp.Location = new System.Drawing.Point(4, 22);
            this.GridTp.Name = "GridTp";
            this.GridTp.Padding = new System.Windows.Forms.Padding(3);
            this.GridTp.Size = new System.Drawing.Size(510, 424);
            this.GridTp.TabIndex = 0;
            this.GridTp.Text = "表格";
            this.GridTp.UseVisualStyleBackColor = true;
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.LessonGrid.BackgroundColor = System.Drawing.Color.White;
            this.LessonGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LessonGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.LessonGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.LessonGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.LessonGrid.ColumnHeadersHeight = 40;
            this.LessonGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.年级,
            this.科目,
            this.班级,
            this.教师,
            this.教学场所,
            this.已修改});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.LessonGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.LessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.LessonGrid.Location = new System.Drawing.Point(3, 53);
            this.LessonGrid.MultiSelect = false;
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.LessonGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.LessonGrid.RowHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.LessonGrid.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.LessonGrid.RowTemplate.Height = 40;
            this.LessonGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.LessonGrid.Size = new System.Drawing.Size(504, 368);
            this.LessonGrid.TabIndex = 2;
            this.LessonGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LessonGrid_CellClick);
            this.LessonGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LessonGrid_CellDoubleClick);
            this.LessonGrid.Click += new System.EventHandler(this.LessonGrid_Click);
            this.LessonGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LessonGrid_MouseClick);
            this.LessonGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LessonGrid_MouseDown);
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "年级";
            this.年级.FillWeight = 15F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 科目
            // 
            this.科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目.DataPropertyName = "科目";
            this.科目.FillWeight = 15F;
            this.科目.HeaderText = "科目";
            this.科目.Name = "科目";
            this.科目.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "当前班级";
            this.班级.FillWeight = 20F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师.DataPropertyName = "当前教师";
            this.教师.FillWeight = 15F;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 教学场所
            // 
            this.教学场所.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教学场所.DataPropertyName = "当前教室";
            this.教学场所.FillWeight = 20F;
            this.教学场所.HeaderText = "教学场所";
            this.教学场所.Name = "教学场所";
            this.教学场所.ReadOnly = true;
            // 
            // 已修改
            // 
            this.已修改.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.已修改.DataPropertyName = "已修改";
            this.已修改.FillWeight = 10F;
            this.已修改.HeaderText = "已修改";
            this.已修改.Name = "已修改";
            this.已修改.ReadOnly = true;
            // 
            // MainTs
            // 
            this.MainTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SltTeacherTs,
            this.SltClassroomTs,
            this.RandomTeacherTs,
            this.toolStripSeparator1,
            this.ImportExportTs});
            this.MainTs.Location = new System.Drawing.Point(3, 52);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new System.Drawing.Size(506, 19);
            this.MainTs.TabIndex = 38;
            this.MainTs.Text = "toolStrip1";
            this.MainTs.Visible = false;
            // 
            // SltTeacherTs
            // 
            this.SltTeacherTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltTeacherTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltTeacherTs.Name = "SltTeacherTs";
            this.SltTeacherTs.Size = new System.Drawing.Size(48, 16);
            this.SltTeacherTs.Text = "选教师";
            this.SltTeacherTs.Click += new System.EventHandler(this.SltTeacherTs_Click);
            // 
            // SltClassroomTs
            // 
            this.SltClassroomTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SltClassroomTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SltClassroomTs.Name = "SltClassroomTs";
            this.SltClassroomTs.Size = new System.Drawing.Size(60, 16);
            this.SltClassroomTs.Text = "选教室";
            this.SltClassroomTs.ToolTipText = "包括行政班和自然班。";
            this.SltClassroomTs.Click += new System.EventHandler(this.SltClassroomTs_Click);
            // 
            // RandomTeacherTs
            // 
            this.RandomTeacherTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.RandomTeacherTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RandomTeacherTs.Name = "RandomTeacherTs";
            this.RandomTeacherTs.Size = new System.Drawing.Size(84, 16);
            this.RandomTeacherTs.Text = "随机选教师";
            this.RandomTeacherTs.Click += new System.EventHandler(this.RandomTeacherTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 19);
            // 
            // ImportExportTs
            // 
            this.ImportExportTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ImportExportTs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportTemplateTs,
            this.ExportTs,
            this.toolStripSeparator2,
            this.ImportTs});
            this.ImportExportTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ImportExportTs.Name = "ImportExportTs";
            this.ImportExportTs.Size = new System.Drawing.Size(45, 16);
            this.ImportExportTs.Text = "导入导出";
            // 
            // ExportTemplateTs
            // 
            this.ExportTemplateTs.Name = "ExportTemplateTs";
            this.ExportTemplateTs.Size = new System.Drawing.Size(165, 22);
            this.ExportTemplateTs.Text = "导出教学任务分配表";
            this.ExportTemplateTs.Click += new System.EventHandler(this.ExportTemplateTs_Click);
            // 
            // ExportTs
            // 
            this.ExportTs.Name = "ExportTs";
            this.ExportTs.Size = new System.Drawing.Size(165, 22);
            this.ExportTs.Text = "导出 Excel";
            this.ExportTs.Click += new System.EventHandler(this.ExportTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
            // 
            // ImportTs
            // 
            this.ImportTs.Name = "ImportTs";
            this.ImportTs.Size = new System.Drawing.Size(165, 22);
            this.ImportTs.Text = "导入数据并缓存";
            this.ImportTs.Click += new System.EventHandler(this.ImportTs_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GradeCb);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.SubjectCb);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(504, 50);
            this.panel3.TabIndex = 1;
            // 
            // GradeCb
            // 
            this.GradeCb.DisplayMember = "年级";
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.ItemHeight = 12;
            this.GradeCb.Location = new System.Drawing.Point(70, 20);
            this.GradeCb.MaxDropDownItems = 20;
            this.GradeCb.Name = "GradeCb";
            this.GradeCb.Size = new System.Drawing.Size(96, 20);
            this.GradeCb.TabIndex = 8;
            this.GradeCb.ValueMember = "年级代码";
            this.GradeCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "学段：";
            // 
            // SubjectCb
            // 
            this.SubjectCb.DisplayMember = "年级";
            this.SubjectCb.FormattingEnabled = true;
            this.SubjectCb.ItemHeight = 12;
            this.SubjectCb.Location = new System.Drawing.Point(226, 20);
            this.SubjectCb.MaxDropDownItems = 20;
            this.SubjectCb.Name = "SubjectCb";
            this.SubjectCb.Size = new System.Drawing.Size(103, 20);
            this.SubjectCb.TabIndex = 3;
            this.SubjectCb.ValueMember = "年级代码";
            this.SubjectCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(178, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "科目：";
            // 
            // SubjectSquadTp
            // 
            this.SubjectSquadTp.Controls.Add(this.SubjectSquadTree);
            this.SubjectSquadTp.Controls.Add(this.SubjectSquadTreeTs);
            this.SubjectSquadTp.Location = new System.Drawing.Point(4, 22);
            this.SubjectSquadTp.Name = "SubjectSquadTp";
            this.SubjectSquadTp.Padding = new System.Windows.Forms.Padding(3);
            this.SubjectSquadTp.Size = new System.Drawing.Size(510, 424);
            this.SubjectSquadTp.TabIndex = 2;
            this.SubjectSquadTp.Text = "科目树";
            this.SubjectSquadTp.UseVisualStyleBackColor = true;
            // 
            // SubjectSquadTree
            // 
            this.SubjectSquadTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubjectSquadTree.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SubjectSquadTree.HideSelection = false;
            this.SubjectSquadTree.ItemHeight = 20;
            this.SubjectSquadTree.Location = new System.Drawing.Point(3, 28);
            this.SubjectSquadTree.Name = "SubjectSquadTree";
            this.SubjectSquadTree.Size = new System.Drawing.Size(504, 393);
            this.SubjectSquadTree.TabIndex = 12;
            this.SubjectSquadTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SquadSubjectTree_AfterSelect);
            this.SubjectSquadTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.SubjectSquadTree_NodeMouseClick);
            // 
            // SubjectSquadTreeTs
            // 
            this.SubjectSquadTreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.SubjectSquadTreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SubjectSquadTreeExpandTx,
            this.SubjectSquadTreeCollapseTs});
            this.SubjectSquadTreeTs.Location = new System.Drawing.Point(3, 3);
            this.SubjectSquadTreeTs.Name = "SubjectSquadTreeTs";
            this.SubjectSquadTreeTs.Size = new System.Drawing.Size(504, 25);
            this.SubjectSquadTreeTs.TabIndex = 11;
            this.SubjectSquadTreeTs.Text = "toolStrip1";
            // 
            // SubjectSquadTreeExpandTx
            // 
            this.SubjectSquadTreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectSquadTreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectSquadTreeExpandTx.Name = "SubjectSquadTreeExpandTx";
            this.SubjectSquadTreeExpandTx.Size = new System.Drawing.Size(36, 22);
            this.SubjectSquadTreeExpandTx.Text = "展开";
            this.SubjectSquadTreeExpandTx.Click += new System.EventHandler(this.SubjectSquadTreeExpandTx_Click);
            // 
            // SubjectSquadTreeCollapseTs
            // 
            this.SubjectSquadTreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubjectSquadTreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SubjectSquadTreeCollapseTs.Name = "SubjectSquadTreeCollapseTs";
            this.SubjectSquadTreeCollapseTs.Size = new System.Drawing.Size(36, 22);
            this.SubjectSquadTreeCollapseTs.Text = "收缩";
            this.SubjectSquadTreeCollapseTs.Click += new System.EventHandler(this.SubjectSquadTreeCollapseTs_Click);
            // 
            // SquadSubjectTp
            // 
            this.SquadSubjectTp.Controls.Add(this.SquadSubjectTree);
            this.SquadSubjectTp.Controls.Add(this.SquadSubjectTreeTs);
            this.SquadSubjectTp.Location = new System.Drawing.Point(4, 22);
            this.SquadSubjectTp.Name = "SquadSubjectTp";
            this.SquadSubjectTp.Padding = new System.Windows.Forms.Padding(3);
            this.SquadSubjectTp.Size = new System.Drawing.Size(510, 424);
            this.SquadSubjectTp.TabIndex = 1;
            this.SquadSubjectTp.Text = "班级树";
            this.SquadSubjectTp.UseVisualStyleBackColor = true;
            // 
            // SquadSubjectTree
            // 
            this.SquadSubjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadSubjectTree.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SquadSubjectTree.HideSelection = false;
            this.SquadSubjectTree.ItemHeight = 20;
            this.SquadSubjectTree.Location = new System.Drawing.Point(3, 28);
            this.SquadSubjectTree.Name = "SquadSubjectTree";
            this.SquadSubjectTree.Size = new System.Drawing.Size(504, 393);
            this.SquadSubjectTree.TabIndex = 12;
            this.SquadSubjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SquadSubjectTree_AfterSelect);
            this.SquadSubjectTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.SquadSubjectTree_NodeMouseClick);
            // 
            // SquadSubjectTreeTs
            // 
            this.SquadSubjectTreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.SquadSubjectTreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SquadSubjectTreeExpandTx,
            this.SquadSubjectTreeCollapseTs});
            this.SquadSubjectTreeTs.Location = new System.Drawing.Point(3, 3);
            this.SquadSubjectTreeTs.Name = "SquadSubjectTreeTs";
            this.SquadSubjectTreeTs.Size = new System.Drawing.Size(504, 25);
            this.SquadSubjectTreeTs.TabIndex = 11;
            this.SquadSubjectTreeTs.Text = "toolStrip1";
            // 
            // SquadSubjectTreeExpandTx
            // 
            this.SquadSubjectTreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadSubjectTreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadSubjectTreeExpandTx.Name = "SquadSubjectTreeExpandTx";
            this.SquadSubjectTreeExpandTx.Size = new System.Drawing.Size(36, 22);
            this.SquadSubjectTreeExpandTx.Text = "展开";
            this.SquadSubjectTreeExpandTx.Click += new System.EventHandler(this.SquadSubjectTreeExpandTx_Click);
            // 
            // SquadSubjectTreeCollapseTs
            // 
            this.SquadSubjectTreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SquadSubjectTreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SquadSubjectTreeCollapseTs.Name = "SquadSubjectTreeCollapseTs";
            this.SquadSubjectTreeCollapseTs.Size = new System.Drawing.Size(36, 22);
            this.SquadSubjectTreeCollapseTs.Text = "收缩";
            this.SquadSubjectTreeCollapseTs.Click += new System.EventHandler(this.SquadSubjectTreeCollapseTs_Click);
            // 
            // ResourceTc
            // 
            this.ResourceTc.Controls.Add(this.TeacherGridTp);
            this.ResourceTc.Controls.Add(this.TeacherTreeTp);
            this.ResourceTc.Controls.Add(this.tabPage4);
            this.ResourceTc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResourceTc.Location = new System.Drawing.Point(0, 0);
            this.ResourceTc.Name = "ResourceTc";
            this.ResourceTc.SelectedIndex = 0;
            this.ResourceTc.Size = new System.Drawing.Size(432, 450);
            this.ResourceTc.TabIndex = 6;
            // 
            // TeacherGridTp
            // 
            this.TeacherGridTp.Controls.Add(this.TeacherGrid);
            this.TeacherGridTp.Controls.Add(this.statusStrip2);
            this.TeacherGridTp.Controls.Add(this.SetBtn_TchGrid);
            this.TeacherGridTp.Controls.Add(this.NameQueryUc_Tch);
            this.TeacherGridTp.Location = new System.Drawing.Point(4, 22);
            this.TeacherGridTp.Name = "TeacherGridTp";
            this.TeacherGridTp.Padding = new System.Windows.Forms.Padding(3);
            this.TeacherGridTp.Size = new System.Drawing.Size(424, 424);
            this.TeacherGridTp.TabIndex = 0;
            this.TeacherGridTp.Text = "教师表格";
            this.TeacherGridTp.UseVisualStyleBackColor = true;
            // 
            // TeacherGrid
            // 
            this.TeacherGrid.AllowUserToAddRows = false;
            this.TeacherGrid.AllowUserToDeleteRows = false;
            this.TeacherGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.TeacherGrid.BackgroundColor = System.Drawing.Color.White;
            this.TeacherGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TeacherGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.TeacherGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TeacherGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.TeacherGrid.ColumnHeadersHeight = 40;
            this.TeacherGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.选择,
            this.教师序号,
            this.教师姓名,
            this.主授科目});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TeacherGrid.DefaultCellStyle = dataGridViewCellStyle9;
            this.TeacherGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeacherGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TeacherGrid.Location = new System.Drawing.Point(33, 53);
            this.TeacherGrid.MultiSelect = false;
            this.TeacherGrid.Name = "TeacherGrid";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TeacherGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.TeacherGrid.RowHeadersVisible = false;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TeacherGrid.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.TeacherGrid.RowTemplate.Height = 40;
            this.TeacherGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TeacherGrid.Size = new System.Drawing.Size(388, 346);
            this.TeacherGrid.TabIndex = 9;
            this.TeacherGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.TeacherGrid_CellBeginEdit);
            this.TeacherGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TeacherGrid_CellClick);
            this.TeacherGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TeacherGrid_CellEndEdit_1);
            this.TeacherGrid.SelectionChanged += new System.EventHandler(this.TeacherGrid_SelectionChanged);
            this.TeacherGrid.DoubleClick += new System.EventHandler(this.TeacherGrid_DoubleClick);
            // 
            // 选择
            // 
            this.选择.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.选择.DataPropertyName = "选择";
            this.选择.FillWeight = 50.76142F;
            this.选择.Frozen = true;
            this.选择.HeaderText = "选择";
            this.选择.Name = "选择";
            this.选择.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.选择.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.选择.Width = 50;
            // 
            // 教师序号
            // 
            this.教师序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师序号.DataPropertyName = "教师序号";
            this.教师序号.FillWeight = 29.84772F;
            this.教师序号.HeaderText = "教师序号";
            this.教师序号.Name = "教师序号";
            this.教师序号.ReadOnly = true;
            // 
            // 教师姓名
            // 
            this.教师姓名.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师姓名.DataPropertyName = "教师姓名";
            this.教师姓名.FillWeight = 59.69543F;
            this.教师姓名.HeaderText = "教师姓名";
            this.教师姓名.Name = "教师姓名";
            this.教师姓名.ReadOnly = true;
            // 
            // 主授科目
            // 
            this.主授科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.主授科目.DataPropertyName = "主授科目";
            this.主授科目.FillWeight = 59.69543F;
            this.主授科目.HeaderText = "主授科目";
            this.主授科目.Name = "主授科目";
            this.主授科目.ReadOnly = true;
            // 
            // statusStrip2
            // 
            this.statusStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TeacherActCountSi});
            this.statusStrip2.Location = new System.Drawing.Point(33, 399);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(388, 22);
            this.statusStrip2.TabIndex = 6;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // TeacherActCountSi
            // 
            this.TeacherActCountSi.Name = "TeacherActCountSi";
            this.TeacherActCountSi.Size = new System.Drawing.Size(68, 17);
            this.TeacherActCountSi.Text = "TeacherCount";
            // 
            // SetBtn_TchGrid
            // 
            this.SetBtn_TchGrid.BackColor = System.Drawing.SystemColors.Control;
            this.SetBtn_TchGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.SetBtn_TchGrid.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_TchGrid.Location = new System.Drawing.Point(3, 53);
            this.SetBtn_TchGrid.Name = "SetBtn_TchGrid";
            this.SetBtn_TchGrid.Size = new System.Drawing.Size(30, 368);
            this.SetBtn_TchGrid.TabIndex = 8;
            this.SetBtn_TchGrid.Text = "设";
            this.SetBtn_TchGrid.UseVisualStyleBackColor = false;
            this.SetBtn_TchGrid.Click += new System.EventHandler(this.SetBtn_TchGrid_Click);
            // 
            // TeacherTreeTp
            // 
            this.TeacherTreeTp.Controls.Add(this.TeacherTv);
            this.TeacherTreeTp.Controls.Add(this.SetBtn_TchTree);
            this.TeacherTreeTp.Controls.Add(this.TreeTs);
            this.TeacherTreeTp.Location = new System.Drawing.Point(4, 22);
            this.TeacherTreeTp.Name = "TeacherTreeTp";
            this.TeacherTreeTp.Padding = new System.Windows.Forms.Padding(3);
            this.TeacherTreeTp.Size = new System.Drawing.Size(424, 424);
            this.TeacherTreeTp.TabIndex = 3;
            this.TeacherTreeTp.Text = "教师树";
            this.TeacherTreeTp.UseVisualStyleBackColor = true;
            // 
            // TeacherTv
            // 
            this.TeacherTv.CheckBoxes = true;
            this.TeacherTv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TeacherTv.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.TeacherTv.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TeacherTv.HideSelection = false;
            this.TeacherTv.ItemHeight = 20;
            this.TeacherTv.Location = new System.Drawing.Point(33, 28);
            this.TeacherTv.Name = "TeacherTv";
            this.TeacherTv.Size = new System.Drawing.Size(388, 393);
            this.TeacherTv.TabIndex = 11;
            this.TeacherTv.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TeacherTv_AfterCheck);
            this.TeacherTv.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.TeacherTv_DrawNode);
            this.TeacherTv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TeacherTv_AfterSelect);
            this.TeacherTv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TeacherTv_NodeMouseClick);
            this.TeacherTv.DoubleClick += new System.EventHandler(this.TeacherTv_DoubleClick);
            // 
            // SetBtn_TchTree
            // 
            this.SetBtn_TchTree.BackColor = System.Drawing.SystemColors.Control;
            this.SetBtn_TchTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.SetBtn_TchTree.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_TchTree.Location = new System.Drawing.Point(3, 28);
            this.SetBtn_TchTree.Name = "SetBtn_TchTree";
            this.SetBtn_TchTree.Size = new System.Drawing.Size(30, 393);
            this.SetBtn_TchTree.TabIndex = 9;
            this.SetBtn_TchTree.Text = "设";
            this.SetBtn_TchTree.UseVisualStyleBackColor = false;
            this.SetBtn_TchTree.Click += new System.EventHandler(this.SetBtn_TchTree_Click);
            // 
            // TreeTs
            // 
            this.TreeTs.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.TreeTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.FindItemTb,
            this.FindItemNextTs});
            this.TreeTs.Location = new System.Drawing.Point(3, 3);
            this.TreeTs.Name = "TreeTs";
            this.TreeTs.Size = new System.Drawing.Size(418, 25);
            this.TreeTs.TabIndex = 13;
            this.TreeTs.Text = "toolStrip1";
            // 
            // TreeExpandTx
            // 
            this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeExpandTx.Name = "TreeExpandTx";
            this.TreeExpandTx.Size = new System.Drawing.Size(36, 22);
            this.TreeExpandTx.Text = "展开";
            this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
            // 
            // TreeCollapseTs
            // 
            this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeCollapseTs.Name = "TreeCollapseTs";
            this.TreeCollapseTs.Size = new System.Drawing.Size(36, 22);
            this.TreeCollapseTs.Text = "收缩";
            this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabel2.Text = "首字母";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new System.Drawing.Size(52, 25);
            this.FindItemTb.ToolTipText = "输入首字字母，快速定位。";
            this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new System.Drawing.Size(30, 22);
            this.FindItemNextTs.Text = "下一个";
            this.FindItemNextTs.ToolTipText = "定位到下一个首字母相同的节点";
            this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.ClassroomGrid);
            this.tabPage4.Controls.Add(this.SetBtn_Cls);
            this.tabPage4.Controls.Add(this.NameQueryUc_Cls);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(424, 424);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "教室";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ClassroomGrid
            // 
            this.ClassroomGrid.AllowUserToAddRows = false;
            this.ClassroomGrid.AllowUserToDeleteRows = false;
            this.ClassroomGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ClassroomGrid.BackgroundColor = System.Drawing.Color.White;
            this.ClassroomGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ClassroomGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.ClassroomGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ClassroomGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.ClassroomGrid.ColumnHeadersHeight = 40;
            this.ClassroomGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.教室序号,
            this.教室名称,
            this.教室类型});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ClassroomGrid.DefaultCellStyle = dataGridViewCellStyle13;
            this.ClassroomGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClassroomGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClassroomGrid.Location = new System.Drawing.Point(33, 53);
            this.ClassroomGrid.MultiSelect = false;
            this.ClassroomGrid.Name = "ClassroomGrid";
            this.ClassroomGrid.ReadOnly = true;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ClassroomGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.ClassroomGrid.RowHeadersVisible = false;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ClassroomGrid.RowsDefaultCellStyle = dataGridViewCellStyle16;
            this.ClassroomGrid.RowTemplate.Height = 40;
            this.ClassroomGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ClassroomGrid.Size = new System.Drawing.Size(388, 368);
            this.ClassroomGrid.TabIndex = 13;
            this.ClassroomGrid.DoubleClick += new System.EventHandler(this.SetBtn_Cls_Click);
            // 
            // 教室序号
            // 
            this.教室序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教室序号.DataPropertyName = "教室序号";
            this.教室序号.FillWeight = 20F;
            this.教室序号.HeaderText = "教室序号";
            this.教室序号.Name = "教室序号";
            this.教室序号.ReadOnly = true;
            // 
            // 教室名称
            // 
            this.教室名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教室名称.DataPropertyName = "场室名称";
            this.教室名称.FillWeight = 40F;
            this.教室名称.HeaderText = "教室名称";
            this.教室名称.Name = "教室名称";
            this.教室名称.ReadOnly = true;
            // 
            // 教室类型
            // 
            this.教室类型.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教室类型.DataPropertyName = "场室类型名";
            this.教室类型.FillWeight = 40F;
            this.教室类型.HeaderText = "教室类型";
            this.教室类型.Name = "教室类型";
            this.教室类型.ReadOnly = true;
            // 
            // SetBtn_Cls
            // 
            this.SetBtn_Cls.BackColor = System.Drawing.SystemColors.Control;
            this.SetBtn_Cls.Dock = System.Windows.Forms.DockStyle.Left;
            this.SetBtn_Cls.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_Cls.Location = new System.Drawing.Point(3, 53);
            this.SetBtn_Cls.Name = "SetBtn_Cls";
            this.SetBtn_Cls.Size = new System.Drawing.Size(30, 368);
            this.SetBtn_Cls.TabIndex = 12;
            this.SetBtn_Cls.Text = "设";
            this.SetBtn_Cls.UseVisualStyleBackColor = false;
            this.SetBtn_Cls.Click += new System.EventHandler(this.SetBtn_Cls_Click);
            // 
            // NameQueryUc_Tch
            // 
            this.NameQueryUc_Tch.BackColor = System.Drawing.Color.Transparent;
            this.NameQueryUc_Tch.Dock = System.Windows.Forms.DockStyle.Top;
            this.NameQueryUc_Tch.Location = new System.Drawing.Point(3, 3);
            this.NameQueryUc_Tch.Margin = new System.Windows.Forms.Padding(6);
            this.NameQueryUc_Tch.Name = "NameQueryUc_Tch";
            this.NameQueryUc_Tch.Size = new System.Drawing.Size(418, 50);
            this.NameQueryUc_Tch.TabIndex = 7;
            // 
            // NameQueryUc_Cls
            // 
            this.NameQueryUc_Cls.BackColor = System.Drawing.Color.Transparent;
            this.NameQueryUc_Cls.Dock = System.Windows.Forms.DockStyle.Top;
            this.NameQueryUc_Cls.Location = new System.Drawing.Point(3, 3);
            this.NameQueryUc_Cls.Margin = new System.Windows.Forms.Padding(6);
            this.NameQueryUc_Cls.Name = "NameQueryUc_Cls";
            this.NameQueryUc_Cls.Size = new System.Drawing.Size(418, 50);
            this.NameQueryUc_Cls.TabIndex = 14;
            // 
            // GradeLessonSetResourceFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(954, 522);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(695, 484);
            this.Name = "GradeLessonSetResourceFm";
            this.Text = "教学任务安排表";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GradeLessonSetResourceFm_FormClosing);
            this.Load += new System.EventHandler(this.GradeLessonSetResourceFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GradeLessonSetResourceFm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.LessonTc.ResumeLayout(false);
            this.GridTp.ResumeLayout(false);
            this.GridTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.SubjectSquadTp.ResumeLayout(false);
            this.SubjectSquadTp.PerformLayout();
            this.SubjectSquadTreeTs.ResumeLayout(false);
            this.SubjectSquadTreeTs.PerformLayout();
            this.SquadSubjectTp.ResumeLayout(false);
            this.SquadSubjectTp.PerformLayout();
            this.SquadSubjectTreeTs.ResumeLayout(false);
            this.SquadSubjectTreeTs.PerformLayout();
            this.ResourceTc.ResumeLayout(false);
            this.TeacherGridTp.ResumeLayout(false);
            this.TeacherGridTp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).EndInit();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.TeacherTreeTp.ResumeLayout(false);
            this.TeacherTreeTp.PerformLayout();
            this.TreeTs.ResumeLayout(false);
            this.TreeTs.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ClassroomGrid)).EndInit();
            this.ResumeLayout(false);

        }
}
}
