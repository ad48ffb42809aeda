namespace View.ClientUI.New.Statistics
{
    partial class SquadSubjectPlanFm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioStyle2 = new System.Windows.Forms.RadioButton();
            this.radioStyle1 = new System.Windows.Forms.RadioButton();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SquadSubjectPlanStyle2 = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.SquadSubjectPlanStyle1 = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.课程名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.任课教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.每周节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.连堂次数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.单双周 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.场地要求 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labeltop = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SquadSubjectPlanStyle2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SquadSubjectPlanStyle1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(820, 50);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioStyle2);
            this.panel3.Controls.Add(this.radioStyle1);
            this.panel3.Location = new System.Drawing.Point(270, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(244, 28);
            this.panel3.TabIndex = 2;
            // 
            // radioStyle2
            // 
            this.radioStyle2.AutoSize = true;
            this.radioStyle2.Location = new System.Drawing.Point(124, 6);
            this.radioStyle2.Name = "radioStyle2";
            this.radioStyle2.Size = new System.Drawing.Size(95, 16);
            this.radioStyle2.TabIndex = 0;
            this.radioStyle2.Text = "班级课程汇总";
            this.radioStyle2.UseVisualStyleBackColor = true;
            this.radioStyle2.CheckedChanged += new System.EventHandler(this.radioStyle_CheckedChanged);
            // 
            // radioStyle1
            // 
            this.radioStyle1.AutoSize = true;
            this.radioStyle1.Checked = true;
            this.radioStyle1.Location = new System.Drawing.Point(14, 6);
            this.radioStyle1.Name = "radioStyle1";
            this.radioStyle1.Size = new System.Drawing.Size(95, 16);
            this.radioStyle1.TabIndex = 0;
            this.radioStyle1.TabStop = true;
            this.radioStyle1.Text = "班级课程列表";
            this.radioStyle1.UseVisualStyleBackColor = true;
            this.radioStyle1.CheckedChanged += new System.EventHandler(this.radioStyle_CheckedChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(148, 10);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(77, 28);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(28, 10);
            this.btnExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(82, 28);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "导出Excel";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.SquadSubjectPlanStyle2);
            this.panel2.Controls.Add(this.SquadSubjectPlanStyle1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 80);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(820, 334);
            this.panel2.TabIndex = 1;
            // 
            // SquadSubjectPlanStyle2
            // 
            this.SquadSubjectPlanStyle2.AllowUserToAddRows = false;
            this.SquadSubjectPlanStyle2.AllowUserToDeleteRows = false;
            this.SquadSubjectPlanStyle2.BackgroundColor = System.Drawing.Color.White;
            this.SquadSubjectPlanStyle2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SquadSubjectPlanStyle2.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.SquadSubjectPlanStyle2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.SquadSubjectPlanStyle2.ColumnHeadersHeight = 40;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SquadSubjectPlanStyle2.DefaultCellStyle = dataGridViewCellStyle2;
            this.SquadSubjectPlanStyle2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadSubjectPlanStyle2.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SquadSubjectPlanStyle2.Location = new System.Drawing.Point(0, 0);
            this.SquadSubjectPlanStyle2.Margin = new System.Windows.Forms.Padding(2);
            this.SquadSubjectPlanStyle2.Name = "SquadSubjectPlanStyle2";
            this.SquadSubjectPlanStyle2.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle2.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.SquadSubjectPlanStyle2.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle2.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.SquadSubjectPlanStyle2.RowTemplate.Height = 40;
            this.SquadSubjectPlanStyle2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SquadSubjectPlanStyle2.Size = new System.Drawing.Size(820, 334);
            this.SquadSubjectPlanStyle2.TabIndex = 1;
            // 
            // SquadSubjectPlanStyle1
            // 
            this.SquadSubjectPlanStyle1.AllowUserToAddRows = false;
            this.SquadSubjectPlanStyle1.AllowUserToDeleteRows = false;
            this.SquadSubjectPlanStyle1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SquadSubjectPlanStyle1.BackgroundColor = System.Drawing.Color.White;
            this.SquadSubjectPlanStyle1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SquadSubjectPlanStyle1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.SquadSubjectPlanStyle1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 12F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.SquadSubjectPlanStyle1.ColumnHeadersHeight = 40;
            this.SquadSubjectPlanStyle1.ColumnHeadersVisible = false;
            this.SquadSubjectPlanStyle1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.年级,
            this.班级,
            this.课程名称,
            this.任课教师,
            this.每周节数,
            this.连堂次数,
            this.单双周,
            this.场地要求});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SquadSubjectPlanStyle1.DefaultCellStyle = dataGridViewCellStyle6;
            this.SquadSubjectPlanStyle1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadSubjectPlanStyle1.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SquadSubjectPlanStyle1.Location = new System.Drawing.Point(0, 0);
            this.SquadSubjectPlanStyle1.Margin = new System.Windows.Forms.Padding(2);
            this.SquadSubjectPlanStyle1.Name = "SquadSubjectPlanStyle1";
            this.SquadSubjectPlanStyle1.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle1.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.SquadSubjectPlanStyle1.RowHeadersVisible = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SquadSubjectPlanStyle1.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.SquadSubjectPlanStyle1.RowTemplate.Height = 40;
            this.SquadSubjectPlanStyle1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SquadSubjectPlanStyle1.Size = new System.Drawing.Size(820, 334);
            this.SquadSubjectPlanStyle1.TabIndex = 0;
            this.SquadSubjectPlanStyle1.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.SquadSubjectPlanGrid_DataBindingComplete);
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "GradeName";
            this.年级.FillWeight = 10F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "SquadName";
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 课程名称
            // 
            this.课程名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.课程名称.DataPropertyName = "SubjectName";
            this.课程名称.FillWeight = 15F;
            this.课程名称.HeaderText = "课程名称";
            this.课程名称.Name = "课程名称";
            this.课程名称.ReadOnly = true;
            // 
            // 任课教师
            // 
            this.任课教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.任课教师.DataPropertyName = "Teacher";
            this.任课教师.FillWeight = 10F;
            this.任课教师.HeaderText = "任课教师";
            this.任课教师.Name = "任课教师";
            this.任课教师.ReadOnly = true;
            // 
            // 每周节数
            // 
            this.每周节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.每周节数.DataPropertyName = "LessonActCount";
            this.每周节数.FillWeight = 10F;
            this.每周节数.HeaderText = "节数";
            this.每周节数.Name = "节数";
            this.每周节数.ReadOnly = true;
            // 
            // 连堂次数
            // 
            this.连堂次数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.连堂次数.DataPropertyName = "DblLessonActCount";
            this.连堂次数.FillWeight = 10F;
            this.连堂次数.HeaderText = "连堂次数";
            this.连堂次数.Name = "连堂次数";
            this.连堂次数.ReadOnly = true;
            // 
            // 单双周
            // 
            this.单双周.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.单双周.DataPropertyName = "OddEvenWeek";
            this.单双周.FillWeight = 10F;
            this.单双周.HeaderText = "单双周";
            this.单双周.Name = "单双周";
            this.单双周.ReadOnly = true;
            // 
            // 场地要求
            // 
            this.场地要求.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.场地要求.DataPropertyName = "Classroom";
            this.场地要求.FillWeight = 15F;
            this.场地要求.HeaderText = "教室";
            this.场地要求.Name = "教室";
            this.场地要求.ReadOnly = true;
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(820, 30);
            this.labeltop.TabIndex = 18;
            this.labeltop.Text = "年级方案";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SquadSubjectPlanFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(820, 414);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SquadSubjectPlanFm";
            this.Text = "年级方案";
            this.Load += new System.EventHandler(this.SquadSubjectPlan_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SquadSubjectPlanStyle2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SquadSubjectPlanStyle1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel panel2;
        private TorsaRen.Extend.ControlEx.ExDataGridView SquadSubjectPlanStyle1;
        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.DataGridViewTextBoxColumn 年级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 课程名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 任课教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 每周节数;
        private System.Windows.Forms.DataGridViewTextBoxColumn 连堂次数;
        private System.Windows.Forms.DataGridViewTextBoxColumn 单双周;
        private System.Windows.Forms.DataGridViewTextBoxColumn 场地要求;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioStyle2;
        private System.Windows.Forms.RadioButton radioStyle1;
        private TorsaRen.Extend.ControlEx.ExDataGridView SquadSubjectPlanStyle2;
    }
}
