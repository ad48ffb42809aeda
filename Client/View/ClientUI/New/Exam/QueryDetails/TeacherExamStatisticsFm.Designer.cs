namespace View.ClientUI.New.Exam.QueryDetails
{
    partial class TeacherExamStatisticsFm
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
            System.Windows.Forms.DataGridViewCellStyle headerStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.labeltop = new System.Windows.Forms.Label();
            this.btnSeach = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.linkGroup = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.linkSubject = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgvTeacherExamCount = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.学科组 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.授课科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.监考次数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.代课数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeacherExamCount)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(795, 30);
            this.labeltop.TabIndex = 20;
            this.labeltop.Text = "教师监考统计";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSeach
            // 
            this.btnSeach.Location = new System.Drawing.Point(251, 8);
            this.btnSeach.Name = "btnSeach";
            this.btnSeach.Size = new System.Drawing.Size(39, 22);
            this.btnSeach.TabIndex = 26;
            this.btnSeach.Text = "查找";
            this.btnSeach.UseVisualStyleBackColor = true;
            this.btnSeach.Click += new System.EventHandler(this.btnSeach_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(179, 10);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(66, 21);
            this.txtName.TabIndex = 25;
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // linkGroup
            // 
            this.linkGroup.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkGroup.AutoSize = true;
            this.linkGroup.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkGroup.LinkColor = System.Drawing.Color.Black;
            this.linkGroup.Location = new System.Drawing.Point(123, 16);
            this.linkGroup.Name = "linkGroup";
            this.linkGroup.Size = new System.Drawing.Size(41, 12);
            this.linkGroup.TabIndex = 24;
            this.linkGroup.TabStop = true;
            this.linkGroup.Text = "学科组";
            this.linkGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGroup_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(108, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 23;
            this.label3.Text = " ";
            // 
            // linkSubject
            // 
            this.linkSubject.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkSubject.AutoSize = true;
            this.linkSubject.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkSubject.LinkColor = System.Drawing.Color.Blue;
            this.linkSubject.Location = new System.Drawing.Point(55, 16);
            this.linkSubject.Name = "linkSubject";
            this.linkSubject.Size = new System.Drawing.Size(53, 12);
            this.linkSubject.TabIndex = 22;
            this.linkSubject.TabStop = true;
            this.linkSubject.Text = "授课科目";
            this.linkSubject.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSubject_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "排序：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnSeach);
            this.panel1.Controls.Add(this.linkSubject);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.linkGroup);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(795, 42);
            this.panel1.TabIndex = 27;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvTeacherExamCount);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 72);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(15, 0, 15, 15);
            this.panel2.Size = new System.Drawing.Size(795, 389);
            this.panel2.TabIndex = 28;
            // 
            // dgvTeacherExamCount
            // 
            this.dgvTeacherExamCount.AllowUserToAddRows = false;
            this.dgvTeacherExamCount.AllowUserToDeleteRows = false;
            this.dgvTeacherExamCount.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTeacherExamCount.BackgroundColor = System.Drawing.Color.White;
            this.dgvTeacherExamCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTeacherExamCount.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvTeacherExamCount.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = System.Drawing.SystemColors.Control;
            headerStyle.Font = new System.Drawing.Font("宋体", 12F);
            headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerStyle.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherExamCount.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvTeacherExamCount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTeacherExamCount.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.教师,
            this.学科组,
            this.授课科目,
            this.监考次数,
            this.代课数});
            cellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = System.Drawing.SystemColors.Window;
            cellStyle.Font = new System.Drawing.Font("宋体", 10.5F);
            cellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTeacherExamCount.DefaultCellStyle = cellStyle;
            this.dgvTeacherExamCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTeacherExamCount.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvTeacherExamCount.Location = new System.Drawing.Point(15, 0);
            this.dgvTeacherExamCount.Name = "dgvTeacherExamCount";
            this.dgvTeacherExamCount.ReadOnly = true;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("宋体", 10.5F);
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherExamCount.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvTeacherExamCount.RowHeadersVisible = false;
            rowsStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new System.Drawing.Font("宋体", 10.5F);
            rowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherExamCount.RowsDefaultCellStyle = rowsStyle;
            this.dgvTeacherExamCount.RowTemplate.Height = 40;
            this.dgvTeacherExamCount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTeacherExamCount.Size = new System.Drawing.Size(765, 374);
            this.dgvTeacherExamCount.TabIndex = 1;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.序号.DataPropertyName = "Sequence";
            this.序号.Frozen = true;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            this.序号.Width = 50;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.教师.DataPropertyName = "TeacherName";
            this.教师.Frozen = true;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 学科组
            // 
            this.学科组.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.学科组.DataPropertyName = "TeacherGroup";
            this.学科组.Frozen = true;
            this.学科组.HeaderText = "学科组";
            this.学科组.Name = "学科组";
            this.学科组.ReadOnly = true;
            // 
            // 授课科目
            // 
            this.授课科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.授课科目.DataPropertyName = "SubjectName";
            this.授课科目.Frozen = true;
            this.授课科目.HeaderText = "授课科目";
            this.授课科目.Name = "授课科目";
            this.授课科目.ReadOnly = true;
            // 
            // 监考次数
            // 
            this.监考次数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.监考次数.DataPropertyName = "ExamCount";
            this.监考次数.Frozen = true;
            this.监考次数.HeaderText = "监考次数";
            this.监考次数.Name = "监考次数";
            this.监考次数.ReadOnly = true;
            // 
            // 代课数
            // 
            this.代课数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.代课数.DataPropertyName = "ExamDetails";
            this.代课数.HeaderText = "监考详情";
            this.代课数.Name = "代课数";
            this.代课数.ReadOnly = true;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(315, 6);
            this.btnExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(84, 27);
            this.btnExport.TabIndex = 27;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // TeacherExamStatisticsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(795, 461);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Name = "TeacherExamStatisticsFm";
            this.Text = "教师监考统计";
            this.Load += new System.EventHandler(this.TeacherExamStatistics_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeacherExamCount)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.Button btnSeach;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.LinkLabel linkGroup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel linkSubject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private TorsaRen.Extend.ControlEx.ExDataGridView dgvTeacherExamCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 学科组;
        private System.Windows.Forms.DataGridViewTextBoxColumn 授课科目;
        private System.Windows.Forms.DataGridViewTextBoxColumn 监考次数;
        private System.Windows.Forms.DataGridViewTextBoxColumn 代课数;
        private System.Windows.Forms.Button btnExport;
    }
}
