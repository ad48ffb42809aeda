using View.ClientUI.New.ViewSchedule;
namespace View.ClientUI.New.Exam.QueryDetails
{
    partial class ExamPlanTeacherAllQueryFm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamPlanTeacherAllQueryFm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbSquad = new System.Windows.Forms.CheckBox();
            this.cbRoom = new System.Windows.Forms.CheckBox();
            this.cbSubject = new System.Windows.Forms.CheckBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.dgvAllTeacher = new RowMergeView();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radTeacherFullName = new System.Windows.Forms.RadioButton();
            this.radTeacherShortName = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllTeacher)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(952, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "老师考试安排";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radTeacherShortName);
            this.panel1.Controls.Add(this.radTeacherFullName);
            this.panel1.Controls.Add(this.cbSquad);
            this.panel1.Controls.Add(this.cbRoom);
            this.panel1.Controls.Add(this.cbSubject);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 31);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(952, 51);
            this.panel1.TabIndex = 1;
            // 
            // cbSquad
            // 
            this.cbSquad.AutoSize = true;
            this.cbSquad.Checked = true;
            this.cbSquad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSquad.Location = new System.Drawing.Point(414, 18);
            this.cbSquad.Name = "cbSquad";
            this.cbSquad.Size = new System.Drawing.Size(48, 16);
            this.cbSquad.TabIndex = 5;
            this.cbSquad.Text = "Class";
            this.cbSquad.UseVisualStyleBackColor = true;
            this.cbSquad.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // cbRoom
            // 
            this.cbRoom.AutoSize = true;
            this.cbRoom.Checked = true;
            this.cbRoom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRoom.Location = new System.Drawing.Point(353, 18);
            this.cbRoom.Name = "cbRoom";
            this.cbRoom.Size = new System.Drawing.Size(48, 16);
            this.cbRoom.TabIndex = 4;
            this.cbRoom.Text = "Room";
            this.cbRoom.UseVisualStyleBackColor = true;
            this.cbRoom.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // cbSubject
            // 
            this.cbSubject.AutoSize = true;
            this.cbSubject.Checked = true;
            this.cbSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSubject.Location = new System.Drawing.Point(287, 18);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new System.Drawing.Size(48, 16);
            this.cbSubject.TabIndex = 3;
            this.cbSubject.Text = "Subject";
            this.cbSubject.UseVisualStyleBackColor = true;
            this.cbSubject.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(165, 8);
            this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(101, 34);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(39, 8);
            this.btnExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(101, 34);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // dgvAllTeacher
            // 
            this.dgvAllTeacher.AllowUserToAddRows = false;
            this.dgvAllTeacher.AllowUserToDeleteRows = false;
            this.dgvAllTeacher.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllTeacher.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllTeacher.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.dgvAllTeacher.ColumnHeadersHeight = 80;
            this.dgvAllTeacher.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.教师});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAllTeacher.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAllTeacher.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllTeacher.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvAllTeacher.Location = new System.Drawing.Point(25, 25);
            this.dgvAllTeacher.MergeColumnHeaderBackColor = System.Drawing.Color.White;
            this.dgvAllTeacher.MergeColumnNames = ((System.Collections.Generic.List<string>)(resources.GetObject("dgvAllTeacher.MergeColumnNames")));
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
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvAllTeacher.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllTeacher.RowTemplate.Height = 80;
            this.dgvAllTeacher.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllTeacher.Size = new System.Drawing.Size(902, 379);
            this.dgvAllTeacher.TabIndex = 3;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师.FillWeight = 10F;
            this.教师.HeaderText = "老师";
            this.教师.Name = "老师";
            this.教师.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvAllTeacher);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(25);
            this.panel2.Size = new System.Drawing.Size(952, 429);
            this.panel2.TabIndex = 4;
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new System.Drawing.Point(468, 8);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherFullName.TabIndex = 14;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "Full name";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new System.EventHandler(this.radTeacherFullName_CheckedChanged_1);
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new System.Drawing.Point(468, 26);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherShortName.TabIndex = 15;
            this.radTeacherShortName.Text = "Short name";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            // 
            // ExamPlanTeacherAllQueryFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(952, 511);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ExamPlanTeacherAllQueryFm";
            this.Text = "老师考试安排";
            this.Load += new System.EventHandler(this.ExamPlanTeacherAllQueryFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllTeacher)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnExport;
        private RowMergeView dgvAllTeacher;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbSquad;
        private System.Windows.Forms.CheckBox cbRoom;
        private System.Windows.Forms.CheckBox cbSubject;
        private System.Windows.Forms.RadioButton radTeacherShortName;
        private System.Windows.Forms.RadioButton radTeacherFullName;
    }
}
