partial class TeacherBaseMng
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

    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        this.panel1 = new System.Windows.Forms.Panel();
        this.label4 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.comStatus = new System.Windows.Forms.ComboBox();
        this.labName = new System.Windows.Forms.Label();
        this.txtName = new System.Windows.Forms.TextBox();
        this.comShortName = new System.Windows.Forms.ComboBox();
        this.panel2 = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.linkDown = new System.Windows.Forms.LinkLabel();
        this.label2 = new System.Windows.Forms.Label();
        this.linkUp = new System.Windows.Forms.LinkLabel();
        this.TeacherAddSome = new System.Windows.Forms.Button();
        this.btnImpExcel = new System.Windows.Forms.Button();
        this.btnExport = new System.Windows.Forms.Button();
        this.TeacherDeleteBtn = new System.Windows.Forms.Button();
        this.TeacherEditBtn = new System.Windows.Forms.Button();
        this.TeacherAddBtn = new System.Windows.Forms.Button();
        this.btnSync = new System.Windows.Forms.Button();
        this.TeacherGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
        this.labeltop = new System.Windows.Forms.Label();
        this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.姓名 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.教师简称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.所属组别 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.现授科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.授课科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.身份 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.手机号码 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.在职状态 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.White;
        this.panel1.Controls.Add(this.label4);
        this.panel1.Controls.Add(this.label3);
        this.panel1.Controls.Add(this.comStatus);
        this.panel1.Controls.Add(this.labName);
        this.panel1.Controls.Add(this.txtName);
        this.panel1.Controls.Add(this.comShortName);
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.TeacherAddSome);
        this.panel1.Controls.Add(this.btnImpExcel);
        this.panel1.Controls.Add(this.btnExport);
        this.panel1.Controls.Add(this.TeacherDeleteBtn);
        this.panel1.Controls.Add(this.TeacherEditBtn);
        this.panel1.Controls.Add(this.TeacherAddBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel1.Location = new System.Drawing.Point(0, 30);
        this.panel1.Margin = new System.Windows.Forms.Padding(2);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(1009, 54);
        this.panel1.TabIndex = 11;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.ForeColor = System.Drawing.Color.Red;
        this.label4.Location = new System.Drawing.Point(11, 38);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(593, 12);
        this.label4.TabIndex = 26;
        this.label4.Text = "提示:双击教师可修改教师信息,选中教师后可通过上移、下移调整顺序";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(669, 14);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(35, 12);
        this.label3.TabIndex = 25;
        this.label3.Text = "状态:";
        // 
        // comStatus
        // 
        this.comStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comStatus.FormattingEnabled = true;
        this.comStatus.Items.AddRange(new object[] {
        "全部",
        "在职",
        "离职"});
        this.comStatus.Location = new System.Drawing.Point(706, 10);
        this.comStatus.Name = "comStatus";
        this.comStatus.Size = new System.Drawing.Size(54, 20);
        this.comStatus.TabIndex = 24;
        this.comStatus.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
        // 
        // labName
        // 
        this.labName.AutoSize = true;
        this.labName.Location = new System.Drawing.Point(765, 17);
        this.labName.Name = "labName";
        this.labName.Size = new System.Drawing.Size(35, 12);
        this.labName.TabIndex = 23;
        this.labName.Text = "姓名:";
        // 
        // txtName
        // 
        this.txtName.Location = new System.Drawing.Point(804, 11);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(80, 21);
        this.txtName.TabIndex = 22;
        this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
        // 
        // comShortName
        // 
        this.comShortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comShortName.FormattingEnabled = true;
        this.comShortName.Items.AddRange(new object[] {
        "批量设置简称",
        "去掉姓氏",
        "取姓氏",
        "取名字末字",
        "拼音首字母"});
        this.comShortName.Location = new System.Drawing.Point(545, 11);
        this.comShortName.Name = "comShortName";
        this.comShortName.Size = new System.Drawing.Size(120, 20);
        this.comShortName.TabIndex = 20;
        this.comShortName.SelectedIndexChanged += new System.EventHandler(this.comShortName_SelectedIndexChanged);
        // 
        // panel2
        // 
        this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.panel2.Controls.Add(this.label1);
        this.panel2.Controls.Add(this.linkDown);
        this.panel2.Controls.Add(this.label2);
        this.panel2.Controls.Add(this.linkUp);
        this.panel2.Location = new System.Drawing.Point(861, 30);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(148, 24);
        this.panel2.TabIndex = 19;
        // 
        // label1
        // 
        this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.label1.AutoSize = true;
        this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.label1.Location = new System.Drawing.Point(20, 9);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(35, 12);
        this.label1.TabIndex = 5;
        this.label1.Text = "排序:";
        // 
        // linkDown
        // 
        this.linkDown.ActiveLinkColor = System.Drawing.Color.Blue;
        this.linkDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.linkDown.AutoSize = true;
        this.linkDown.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
        this.linkDown.LinkColor = System.Drawing.Color.Blue;
        this.linkDown.Location = new System.Drawing.Point(103, 9);
        this.linkDown.Name = "linkDown";
        this.linkDown.Size = new System.Drawing.Size(41, 12);
        this.linkDown.TabIndex = 7;
        this.linkDown.TabStop = true;
        this.linkDown.Text = "下移";
        this.linkDown.VisitedLinkColor = System.Drawing.Color.Blue;
        this.linkDown.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDown_LinkClicked);
        // 
        // label2
        // 
        this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.label2.AutoSize = true;
        this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.label2.Location = new System.Drawing.Point(92, 9);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(11, 12);
        this.label2.TabIndex = 6;
        this.label2.Text = "|";
        // 
        // linkUp
        // 
        this.linkUp.ActiveLinkColor = System.Drawing.Color.Blue;
        this.linkUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.linkUp.AutoSize = true;
        this.linkUp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
        this.linkUp.LinkColor = System.Drawing.Color.Blue;
        this.linkUp.Location = new System.Drawing.Point(54, 9);
        this.linkUp.Name = "linkUp";
        this.linkUp.Size = new System.Drawing.Size(41, 12);
        this.linkUp.TabIndex = 7;
        this.linkUp.TabStop = true;
        this.linkUp.Text = "上移";
        this.linkUp.VisitedLinkColor = System.Drawing.Color.Blue;
        this.linkUp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
        // 
        // TeacherAddSome
        // 
        this.TeacherAddSome.Location = new System.Drawing.Point(279, 6);
        this.TeacherAddSome.Margin = new System.Windows.Forms.Padding(2);
        this.TeacherAddSome.Name = "TeacherAddSome";
        this.TeacherAddSome.Size = new System.Drawing.Size(79, 28);
        this.TeacherAddSome.TabIndex = 5;
        this.TeacherAddSome.Text = "批量添加";
        this.TeacherAddSome.UseVisualStyleBackColor = true;
        this.TeacherAddSome.Click += new System.EventHandler(this.TeacherAddSomeTs_Click);
        // 
        // btnImpExcel
        // 
        this.btnImpExcel.Location = new System.Drawing.Point(368, 6);
        this.btnImpExcel.Margin = new System.Windows.Forms.Padding(2);
        this.btnImpExcel.Name = "btnImpExcel";
        this.btnImpExcel.Size = new System.Drawing.Size(79, 28);
        this.btnImpExcel.TabIndex = 1;
        this.btnImpExcel.Text = "Excel导入";
        this.btnImpExcel.UseVisualStyleBackColor = true;
        this.btnImpExcel.Click += new System.EventHandler(this.btnImpExcel_Click);
        // 
        // btnExport
        // 
        this.btnExport.Location = new System.Drawing.Point(458, 6);
        this.btnExport.Margin = new System.Windows.Forms.Padding(2);
        this.btnExport.Name = "btnExport";
        this.btnExport.Size = new System.Drawing.Size(79, 28);
        this.btnExport.TabIndex = 1;
        this.btnExport.Text = "导出";
        this.btnExport.UseVisualStyleBackColor = true;
        this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
        // 
        // TeacherDeleteBtn
        // 
        this.TeacherDeleteBtn.Location = new System.Drawing.Point(188, 6);
        this.TeacherDeleteBtn.Margin = new System.Windows.Forms.Padding(2);
        this.TeacherDeleteBtn.Name = "TeacherDeleteBtn";
        this.TeacherDeleteBtn.Size = new System.Drawing.Size(79, 28);
        this.TeacherDeleteBtn.TabIndex = 2;
        this.TeacherDeleteBtn.Text = "删除";
        this.TeacherDeleteBtn.UseVisualStyleBackColor = true;
        this.TeacherDeleteBtn.Click += new System.EventHandler(this.TeacherDeleteTs_Click);
        // 
        // TeacherEditBtn
        // 
        this.TeacherEditBtn.Location = new System.Drawing.Point(99, 6);
        this.TeacherEditBtn.Margin = new System.Windows.Forms.Padding(2);
        this.TeacherEditBtn.Name = "TeacherEditBtn";
        this.TeacherEditBtn.Size = new System.Drawing.Size(79, 28);
        this.TeacherEditBtn.TabIndex = 3;
        this.TeacherEditBtn.Text = "修改";
        this.TeacherEditBtn.UseVisualStyleBackColor = true;
        this.TeacherEditBtn.Click += new System.EventHandler(this.TeacherEditTs_Click);
        // 
        // TeacherAddBtn
        // 
        this.TeacherAddBtn.Location = new System.Drawing.Point(10, 6);
        this.TeacherAddBtn.Margin = new System.Windows.Forms.Padding(2);
        this.TeacherAddBtn.Name = "TeacherAddBtn";
        this.TeacherAddBtn.Size = new System.Drawing.Size(79, 28);
        this.TeacherAddBtn.TabIndex = 4;
        this.TeacherAddBtn.Text = "添加";
        this.TeacherAddBtn.UseVisualStyleBackColor = true;
        this.TeacherAddBtn.Click += new System.EventHandler(this.TeacherAddTs_Click);
        // 
        // btnSync
        // 
        this.btnSync.Location = new System.Drawing.Point(816, 4);
        this.btnSync.Margin = new System.Windows.Forms.Padding(2);
        this.btnSync.Name = "btnSync";
        this.btnSync.Size = new System.Drawing.Size(116, 28);
        this.btnSync.TabIndex = 1;
        this.btnSync.Text = "从其他方案导入";
        this.btnSync.UseVisualStyleBackColor = true;
        this.btnSync.Visible = false;
        this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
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
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.TeacherGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.TeacherGrid.ColumnHeadersHeight = 40;
        this.TeacherGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.序号,
        this.姓名,
        this.教师简称,
        this.所属组别,
        this.现授科目,
        this.授课科目,
        this.身份,
        this.手机号码,
        this.在职状态});
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.TeacherGrid.DefaultCellStyle = dataGridViewCellStyle2;
        this.TeacherGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TeacherGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
        this.TeacherGrid.Location = new System.Drawing.Point(0, 84);
        this.TeacherGrid.Name = "TeacherGrid";
        this.TeacherGrid.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.5F);
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.TeacherGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.TeacherGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.TeacherGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        this.TeacherGrid.RowTemplate.Height = 40;
        this.TeacherGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.TeacherGrid.Size = new System.Drawing.Size(1009, 382);
        this.TeacherGrid.TabIndex = 12;
        this.TeacherGrid.SelectionChanged += new System.EventHandler(this.TeacherGrid_SelectionChanged);
        this.TeacherGrid.DoubleClick += new System.EventHandler(this.TeacherGrid_DoubleClick);
        // 
        // labeltop
        // 
        this.labeltop.BackColor = System.Drawing.SystemColors.Control;
        this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
        this.labeltop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.labeltop.Location = new System.Drawing.Point(0, 0);
        this.labeltop.Name = "labeltop";
        this.labeltop.Size = new System.Drawing.Size(1009, 30);
        this.labeltop.TabIndex = 17;
        this.labeltop.Text = "教师信息";
        this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = "Sequence";
        this.序号.FillWeight = 12.18274F;
        this.序号.HeaderText = "序号";
        this.序号.Name = "序号";
        this.序号.ReadOnly = true;
        // 
        // 姓名
        // 
        this.姓名.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.姓名.DataPropertyName = "Name";
        this.姓名.FillWeight = 25F;
        this.姓名.HeaderText = "姓名";
        this.姓名.Name = "姓名";
        this.姓名.ReadOnly = true;
        // 
        // 教师简称
        // 
        this.教师简称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.教师简称.DataPropertyName = "ShortName";
        this.教师简称.FillWeight = 18.27411F;
        this.教师简称.HeaderText = "教师简称";
        this.教师简称.Name = "教师简称";
        this.教师简称.ReadOnly = true;
        // 
        // 所属组别
        // 
        this.所属组别.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.所属组别.DataPropertyName = "GroupNames";
        this.所属组别.FillWeight = 36.54822F;
        this.所属组别.HeaderText = "所属组别";
        this.所属组别.Name = "所属组别";
        this.所属组别.ReadOnly = true;
        // 
        // 现授科目
        // 
        this.现授科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.现授科目.DataPropertyName = "NowSubject";
        this.现授科目.FillWeight = 18.27411F;
        this.现授科目.HeaderText = "现授科目";
        this.现授科目.Name = "现授科目";
        this.现授科目.ReadOnly = true;
        // 
        // 授课科目
        // 
        this.授课科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.授课科目.DataPropertyName = "MainSubject";
        this.授课科目.FillWeight = 18.27411F;
        this.授课科目.HeaderText = "授课科目";
        this.授课科目.Name = "授课科目";
        this.授课科目.ReadOnly = true;
        // 
        // 身份
        // 
        this.身份.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.身份.DataPropertyName = "IsAdminStr";
        this.身份.FillWeight = 12F;
        this.身份.HeaderText = "身份";
        this.身份.Name = "身份";
        this.身份.ReadOnly = true;
        // 
        // 手机号码
        // 
        this.手机号码.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.手机号码.DataPropertyName = "Telephone";
        this.手机号码.FillWeight = 20F;
        this.手机号码.HeaderText = "手机号码";
        this.手机号码.Name = "手机号码";
        this.手机号码.ReadOnly = true;
        // 
        // 在职状态
        // 
        this.在职状态.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.在职状态.DataPropertyName = "InJobStatus";
        this.在职状态.FillWeight = 18F;
        this.在职状态.HeaderText = "在职状态";
        this.在职状态.Name = "在职状态";
        this.在职状态.ReadOnly = true;
        // 
        // TeacherBaseMng
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1009, 466);
        this.Controls.Add(this.TeacherGrid);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.labeltop);
        this.Controls.Add(this.btnSync);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.Name = "TeacherBaseMng";
        this.Text = "教师管理";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TeacherBaseMng_FormClosing);
        this.Load += new System.EventHandler(this.TeacherBaseMng_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.TeacherGrid)).EndInit();
        this.ResumeLayout(false);
    }

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button TeacherAddSome;
    private System.Windows.Forms.Button btnExport;
    private System.Windows.Forms.Button TeacherDeleteBtn;
    private System.Windows.Forms.Button TeacherEditBtn;
    private System.Windows.Forms.Button TeacherAddBtn;
    private TorsaRen.Extend.ControlEx.ExDataGridView TeacherGrid;
    private System.Windows.Forms.Label labeltop;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.LinkLabel linkDown;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.LinkLabel linkUp;
    private System.Windows.Forms.Button btnImpExcel;
    private System.Windows.Forms.Button btnSync;
    private System.Windows.Forms.ComboBox comShortName;
    private System.Windows.Forms.Label labName;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox comStatus;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
    private System.Windows.Forms.DataGridViewTextBoxColumn 姓名;
    private System.Windows.Forms.DataGridViewTextBoxColumn 教师简称;
    private System.Windows.Forms.DataGridViewTextBoxColumn 所属组别;
    private System.Windows.Forms.DataGridViewTextBoxColumn 现授科目;
    private System.Windows.Forms.DataGridViewTextBoxColumn 授课科目;
    private System.Windows.Forms.DataGridViewTextBoxColumn 身份;
    private System.Windows.Forms.DataGridViewTextBoxColumn 手机号码;
    private System.Windows.Forms.DataGridViewTextBoxColumn 在职状态;
}
