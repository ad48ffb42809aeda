namespace CalnoVia.MINEREX4.ClientUI
{
    partial class SubjectBaseMng
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.comSubject = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.linkDown = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.linkUp = new System.Windows.Forms.LinkLabel();
            this.SubjectAddSome = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImpExcel = new System.Windows.Forms.Button();
            this.SubjectDeleteBtn = new System.Windows.Forms.Button();
            this.SubjectEditBtn = new System.Windows.Forms.Button();
            this.SubjectAddBtn = new System.Windows.Forms.Button();
            this.SubjectGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.labeltop = new System.Windows.Forms.Label();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目全称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目简称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.学科类别 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.labName);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.comSubject);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.SubjectAddSome);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.btnImpExcel);
            this.panel1.Controls.Add(this.SubjectDeleteBtn);
            this.panel1.Controls.Add(this.SubjectEditBtn);
            this.panel1.Controls.Add(this.SubjectAddBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(922, 54);
            this.panel1.TabIndex = 10;
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Location = new System.Drawing.Point(653, 14);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(35, 12);
            this.labName.TabIndex = 21;
            this.labName.Text = "名称";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(692, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(80, 21);
            this.txtName.TabIndex = 20;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // comSubject
            // 
            this.comSubject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comSubject.FormattingEnabled = true;
            this.comSubject.Items.AddRange(new object[] {
            "不修改",
            "科目名称--第一个字",
            "科目名称--最后一个字",
            "科目名称--拼音简称"});
            this.comSubject.Location = new System.Drawing.Point(511, 8);
            this.comSubject.Name = "comSubject";
            this.comSubject.Size = new System.Drawing.Size(121, 20);
            this.comSubject.TabIndex = 19;
            this.comSubject.SelectedIndexChanged += new System.EventHandler(this.comSubject_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.linkDown);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.linkUp);
            this.panel2.Location = new System.Drawing.Point(774, 27);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(148, 24);
            this.panel2.TabIndex = 18;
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
            this.linkDown.Text = "下  移";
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
            this.linkUp.Text = "上  移";
            this.linkUp.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkUp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
            // 
            // SubjectAddSome
            // 
            this.SubjectAddSome.Location = new System.Drawing.Point(259, 3);
            this.SubjectAddSome.Margin = new System.Windows.Forms.Padding(2);
            this.SubjectAddSome.Name = "SubjectAddSome";
            this.SubjectAddSome.Size = new System.Drawing.Size(79, 28);
            this.SubjectAddSome.TabIndex = 5;
            this.SubjectAddSome.Text = "批量产生";
            this.SubjectAddSome.UseVisualStyleBackColor = true;
            this.SubjectAddSome.Click += new System.EventHandler(this.SubjectAddSomeTs_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(426, 3);
            this.btnExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(79, 28);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "导出数据";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImpExcel
            // 
            this.btnImpExcel.Location = new System.Drawing.Point(342, 3);
            this.btnImpExcel.Margin = new System.Windows.Forms.Padding(2);
            this.btnImpExcel.Name = "btnImpExcel";
            this.btnImpExcel.Size = new System.Drawing.Size(79, 28);
            this.btnImpExcel.TabIndex = 1;
            this.btnImpExcel.Text = "导入EXCEL";
            this.btnImpExcel.UseVisualStyleBackColor = true;
            this.btnImpExcel.Click += new System.EventHandler(this.btnImpExcel_Click);
            // 
            // SubjectDeleteBtn
            // 
            this.SubjectDeleteBtn.Location = new System.Drawing.Point(175, 3);
            this.SubjectDeleteBtn.Margin = new System.Windows.Forms.Padding(2);
            this.SubjectDeleteBtn.Name = "SubjectDeleteBtn";
            this.SubjectDeleteBtn.Size = new System.Drawing.Size(79, 28);
            this.SubjectDeleteBtn.TabIndex = 2;
            this.SubjectDeleteBtn.Text = "删除";
            this.SubjectDeleteBtn.UseVisualStyleBackColor = true;
            this.SubjectDeleteBtn.Click += new System.EventHandler(this.SubjectDeleteTs_Click);
            // 
            // SubjectEditBtn
            // 
            this.SubjectEditBtn.Location = new System.Drawing.Point(89, 3);
            this.SubjectEditBtn.Margin = new System.Windows.Forms.Padding(2);
            this.SubjectEditBtn.Name = "SubjectEditBtn";
            this.SubjectEditBtn.Size = new System.Drawing.Size(79, 28);
            this.SubjectEditBtn.TabIndex = 3;
            this.SubjectEditBtn.Text = "修改";
            this.SubjectEditBtn.UseVisualStyleBackColor = true;
            this.SubjectEditBtn.Click += new System.EventHandler(this.SubjectEditTs_Click);
            // 
            // SubjectAddBtn
            // 
            this.SubjectAddBtn.Location = new System.Drawing.Point(5, 3);
            this.SubjectAddBtn.Margin = new System.Windows.Forms.Padding(2);
            this.SubjectAddBtn.Name = "SubjectAddBtn";
            this.SubjectAddBtn.Size = new System.Drawing.Size(79, 28);
            this.SubjectAddBtn.TabIndex = 4;
            this.SubjectAddBtn.Text = "添加";
            this.SubjectAddBtn.UseVisualStyleBackColor = true;
            this.SubjectAddBtn.Click += new System.EventHandler(this.SubjectAddTs_Click);
            // 
            // SubjectGrid
            // 
            this.SubjectGrid.AllowUserToAddRows = false;
            this.SubjectGrid.AllowUserToDeleteRows = false;
            this.SubjectGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SubjectGrid.BackgroundColor = System.Drawing.Color.White;
            this.SubjectGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SubjectGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.SubjectGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SubjectGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SubjectGrid.ColumnHeadersHeight = 40;
            this.SubjectGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.科目全称,
            this.科目简称,
            this.学科类别});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SubjectGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.SubjectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubjectGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SubjectGrid.Location = new System.Drawing.Point(0, 84);
            this.SubjectGrid.Name = "SubjectGrid";
            this.SubjectGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SubjectGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.SubjectGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SubjectGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.SubjectGrid.RowTemplate.Height = 40;
            this.SubjectGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SubjectGrid.Size = new System.Drawing.Size(922, 401);
            this.SubjectGrid.TabIndex = 11;
            this.SubjectGrid.SelectionChanged += new System.EventHandler(this.SubjectGrid_SelectionChanged);
            this.SubjectGrid.DoubleClick += new System.EventHandler(this.SubjectGrid_DoubleClick);
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(922, 30);
            this.labeltop.TabIndex = 17;
            this.labeltop.Text = "科  目  管  理";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = "Sequence";
            this.序号.FillWeight = 15F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 科目全称
            // 
            this.科目全称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目全称.DataPropertyName = "Name";
            this.科目全称.FillWeight = 30F;
            this.科目全称.HeaderText = "科目全称";
            this.科目全称.Name = "科目全称";
            this.科目全称.ReadOnly = true;
            // 
            // 科目简称
            // 
            this.科目简称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目简称.DataPropertyName = "ShortName";
            this.科目简称.FillWeight = 30F;
            this.科目简称.HeaderText = "科目简称";
            this.科目简称.Name = "科目简称";
            this.科目简称.ReadOnly = true;
            // 
            // 学科类别
            // 
            this.学科类别.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.学科类别.DataPropertyName = "SubjectTypeName";
            this.学科类别.FillWeight = 25F;
            this.学科类别.HeaderText = "学科类别";
            this.学科类别.Name = "学科类别";
            this.学科类别.ReadOnly = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(13, 37);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(581, 12);
            this.label3.TabIndex = 22;
            this.label3.Text = "注意：如有要使用评卷系统与考试系统的客观题自提分功能，则线上成绩管理系统的学科名称需与评卷系统端学科名称一致。";
            // 
            // SubjectBaseMng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(922, 485);
            this.Controls.Add(this.SubjectGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SubjectBaseMng";
            this.Text = "科目管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubjectBaseMng_FormClosing);
            this.Load += new System.EventHandler(this.SubjectBaseMng_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TorsaRen.Extend.ControlEx.ExDataGridView SubjectGrid;
        private System.Windows.Forms.Button SubjectAddBtn;
        private System.Windows.Forms.Button SubjectEditBtn;
        private System.Windows.Forms.Button SubjectDeleteBtn;
        private System.Windows.Forms.Button btnImpExcel;
        private System.Windows.Forms.Button SubjectAddSome;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 科目全称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 科目简称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 学科类别;
        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkUp;
        private System.Windows.Forms.ComboBox comSubject;
        private System.Windows.Forms.Label labName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label3;
    }
}
