namespace View.ClientUI.New.ViewSchedule
{
    partial class AllTeacherScheduleView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdbShortName;
        private System.Windows.Forms.RadioButton rdbFullName;
        private System.Windows.Forms.CheckBox cbClassroom;
        private System.Windows.Forms.CheckBox cbSquad;
        private System.Windows.Forms.Label label1;
        private RowMergeView dgvAllTeacher;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.CheckBox cbTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rdbStyle2;
        private System.Windows.Forms.RadioButton rdbStyle1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cbPublicTime;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labeltop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdbStyle2 = new System.Windows.Forms.RadioButton();
            this.rdbStyle1 = new System.Windows.Forms.RadioButton();
            this.cbTime = new System.Windows.Forms.CheckBox();
            this.cbClassroom = new System.Windows.Forms.CheckBox();
            this.cbSquad = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdbShortName = new System.Windows.Forms.RadioButton();
            this.rdbFullName = new System.Windows.Forms.RadioButton();
            this.btnPrint = new System.Windows.Forms.Button();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAllTeacher = new RowMergeView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbPublicTime = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllTeacher)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(958, 30);
            this.labeltop.TabIndex = 19;
            this.labeltop.Text = "总课表";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.cbPublicTime);
            this.panel1.Controls.Add(this.cbTime);
            this.panel1.Controls.Add(this.cbClassroom);
            this.panel1.Controls.Add(this.cbSquad);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(958, 43);
            this.panel1.TabIndex = 20;
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.button1.Location = new System.Drawing.Point(756, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "筛选老师";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdbStyle2);
            this.panel3.Controls.Add(this.rdbStyle1);
            this.panel3.Location = new System.Drawing.Point(436, 9);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(148, 24);
            this.panel3.TabIndex = 2;
            // 
            // rdbStyle2
            // 
            this.rdbStyle2.AutoSize = true;
            this.rdbStyle2.Location = new System.Drawing.Point(74, 4);
            this.rdbStyle2.Name = "rdbStyle2";
            this.rdbStyle2.Size = new System.Drawing.Size(71, 16);
            this.rdbStyle2.TabIndex = 0;
            this.rdbStyle2.Text = "天 数 - 班 级";
            this.rdbStyle2.UseVisualStyleBackColor = true;
            this.rdbStyle2.CheckedChanged += new System.EventHandler(this.rdbStyle2_CheckedChanged);
            // 
            // rdbStyle1
            // 
            this.rdbStyle1.AutoSize = true;
            this.rdbStyle1.Checked = true;
            this.rdbStyle1.Location = new System.Drawing.Point(3, 4);
            this.rdbStyle1.Name = "rdbStyle1";
            this.rdbStyle1.Size = new System.Drawing.Size(71, 16);
            this.rdbStyle1.TabIndex = 0;
            this.rdbStyle1.TabStop = true;
            this.rdbStyle1.Text = "班 级 - 天 数";
            this.rdbStyle1.UseVisualStyleBackColor = true;
            this.rdbStyle1.CheckedChanged += new System.EventHandler(this.rdbStyle1_CheckedChanged);
            // 
            // cbTime
            // 
            this.cbTime.AutoSize = true;
            this.cbTime.Location = new System.Drawing.Point(278, 14);
            this.cbTime.Margin = new System.Windows.Forms.Padding(2);
            this.cbTime.Name = "cbTime";
            this.cbTime.Size = new System.Drawing.Size(72, 16);
            this.cbTime.TabIndex = 11;
            this.cbTime.Text = "带时 间段";
            this.cbTime.UseVisualStyleBackColor = true;
            this.cbTime.CheckedChanged += new System.EventHandler(this.cbTime_CheckedChanged);
            // 
            // cbClassroom
            // 
            this.cbClassroom.AutoSize = true;
            this.cbClassroom.Location = new System.Drawing.Point(228, 15);
            this.cbClassroom.Name = "cbClassroom";
            this.cbClassroom.Size = new System.Drawing.Size(48, 16);
            this.cbClassroom.TabIndex = 3;
            this.cbClassroom.Text = "教室";
            this.cbClassroom.UseVisualStyleBackColor = true;
            this.cbClassroom.CheckedChanged += new System.EventHandler(this.cbClassroom_CheckedChanged);
            // 
            // cbSquad
            // 
            this.cbSquad.AutoSize = true;
            this.cbSquad.Checked = true;
            this.cbSquad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSquad.Location = new System.Drawing.Point(178, 15);
            this.cbSquad.Name = "cbSquad";
            this.cbSquad.Size = new System.Drawing.Size(48, 16);
            this.cbSquad.TabIndex = 3;
            this.cbSquad.Text = "班级";
            this.cbSquad.UseVisualStyleBackColor = true;
            this.cbSquad.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(161, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "|";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdbShortName);
            this.panel2.Controls.Add(this.rdbFullName);
            this.panel2.Location = new System.Drawing.Point(12, 9);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(148, 24);
            this.panel2.TabIndex = 1;
            // 
            // rdbShortName
            // 
            this.rdbShortName.AutoSize = true;
            this.rdbShortName.Location = new System.Drawing.Point(74, 4);
            this.rdbShortName.Name = "rdbShortName";
            this.rdbShortName.Size = new System.Drawing.Size(71, 16);
            this.rdbShortName.TabIndex = 0;
            this.rdbShortName.Text = "简名字符";
            this.rdbShortName.UseVisualStyleBackColor = true;
            this.rdbShortName.CheckedChanged += new System.EventHandler(this.rdbShortName_CheckedChanged);
            // 
            // rdbFullName
            // 
            this.rdbFullName.AutoSize = true;
            this.rdbFullName.Checked = true;
            this.rdbFullName.Location = new System.Drawing.Point(3, 4);
            this.rdbFullName.Name = "rdbFullName";
            this.rdbFullName.Size = new System.Drawing.Size(71, 16);
            this.rdbFullName.TabIndex = 0;
            this.rdbFullName.TabStop = true;
            this.rdbFullName.Text = "详细名称";
            this.rdbFullName.UseVisualStyleBackColor = true;
            this.rdbFullName.CheckedChanged += new System.EventHandler(this.rdbFullName_CheckedChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrint.Location = new System.Drawing.Point(849, 10);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "导出Excel";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnExp_Click);
            // 
            // 教师
            // 
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // dgvAllTeacher
            // 
            this.dgvAllTeacher.AllowUserToAddRows = false;
            this.dgvAllTeacher.AllowUserToDeleteRows = false;
            this.dgvAllTeacher.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllTeacher.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllTeacher.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAllTeacher.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvAllTeacher.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllTeacher.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAllTeacher.ColumnHeadersHeight = 60;
            this.dgvAllTeacher.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllTeacher.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAllTeacher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllTeacher.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvAllTeacher.Location = new System.Drawing.Point(0, 73);
            this.dgvAllTeacher.MergeColumnHeaderBackColor = System.Drawing.SystemColors.Control;
            this.dgvAllTeacher.MergeColumnNames = null;
            this.dgvAllTeacher.Name = "dgvAllTeacher";
            this.dgvAllTeacher.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllTeacher.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAllTeacher.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllTeacher.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            this.dgvAllTeacher.RowTemplate.Height = 60;
            this.dgvAllTeacher.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAllTeacher.Size = new System.Drawing.Size(958, 385);
            this.dgvAllTeacher.TabIndex = 21;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "教师";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // cbPublicTime
            // 
            this.cbPublicTime.AutoSize = true;
            this.cbPublicTime.Location = new System.Drawing.Point(354, 13);
            this.cbPublicTime.Margin = new System.Windows.Forms.Padding(2);
            this.cbPublicTime.Name = "cbPublicTime";
            this.cbPublicTime.Size = new System.Drawing.Size(72, 16);
            this.cbPublicTime.TabIndex = 11;
            this.cbPublicTime.Text = "公共课程";
            this.cbPublicTime.UseVisualStyleBackColor = true;
            this.cbPublicTime.CheckedChanged += new System.EventHandler(this.cbPublicTime_CheckedChanged);
            // 
            // AllTeacherScheduleView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(958, 458);
            this.Controls.Add(this.dgvAllTeacher);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Name = "AllTeacherScheduleView";
            this.Text = "总课表";
            this.Load += new System.EventHandler(this.AllTeacherScheduleView_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllTeacher)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
