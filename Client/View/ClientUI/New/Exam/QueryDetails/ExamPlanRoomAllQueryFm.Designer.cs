using View.ClientUI.New.ViewSchedule;
namespace View.ClientUI.New.Exam.QueryDetails
{
    partial class ExamPlanRoomAllQueryFm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamPlanRoomAllQueryFm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbSquad = new System.Windows.Forms.CheckBox();
            this.cbTeacher = new System.Windows.Forms.CheckBox();
            this.cbSubject = new System.Windows.Forms.CheckBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.dgvAllRoom = new RowMergeView();
            this.考试场地 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radTeacherShortName = new System.Windows.Forms.RadioButton();
            this.radTeacherFullName = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllRoom)).BeginInit();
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
            this.label1.Size = new System.Drawing.Size(817, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "考场安排表";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radTeacherShortName);
            this.panel1.Controls.Add(this.radTeacherFullName);
            this.panel1.Controls.Add(this.cbSquad);
            this.panel1.Controls.Add(this.cbTeacher);
            this.panel1.Controls.Add(this.cbSubject);
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 31);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(817, 51);
            this.panel1.TabIndex = 1;
            // 
            // cbSquad
            // 
            this.cbSquad.AutoSize = true;
            this.cbSquad.Checked = true;
            this.cbSquad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSquad.Location = new System.Drawing.Point(415, 18);
            this.cbSquad.Name = "cbSquad";
            this.cbSquad.Size = new System.Drawing.Size(48, 16);
            this.cbSquad.TabIndex = 8;
            this.cbSquad.Text = "Squad";
            this.cbSquad.UseVisualStyleBackColor = true;
            this.cbSquad.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // cbTeacher
            // 
            this.cbTeacher.AutoSize = true;
            this.cbTeacher.Checked = true;
            this.cbTeacher.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTeacher.Location = new System.Drawing.Point(354, 18);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new System.Drawing.Size(48, 16);
            this.cbTeacher.TabIndex = 7;
            this.cbTeacher.Text = "Teacher";
            this.cbTeacher.UseVisualStyleBackColor = true;
            this.cbTeacher.CheckedChanged += new System.EventHandler(this.cbSquad_CheckedChanged);
            // 
            // cbSubject
            // 
            this.cbSubject.AutoSize = true;
            this.cbSubject.Checked = true;
            this.cbSubject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSubject.Location = new System.Drawing.Point(288, 18);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new System.Drawing.Size(48, 16);
            this.cbSubject.TabIndex = 6;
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
            // dgvAllRoom
            // 
            this.dgvAllRoom.AllowUserToAddRows = false;
            this.dgvAllRoom.AllowUserToDeleteRows = false;
            this.dgvAllRoom.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllRoom.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllRoom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvAllRoom.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvAllRoom.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllRoom.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAllRoom.ColumnHeadersHeight = 80;
            this.dgvAllRoom.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.考试场地});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAllRoom.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAllRoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllRoom.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvAllRoom.Location = new System.Drawing.Point(25, 25);
            this.dgvAllRoom.MergeColumnHeaderBackColor = System.Drawing.Color.White;
            this.dgvAllRoom.MergeColumnNames = ((System.Collections.Generic.List<string>)(resources.GetObject("dgvAllRoom.MergeColumnNames")));
            this.dgvAllRoom.Name = "dgvAllRoom";
            this.dgvAllRoom.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllRoom.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAllRoom.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllRoom.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvAllRoom.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgvAllRoom.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgvAllRoom.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgvAllRoom.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvAllRoom.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllRoom.RowTemplate.Height = 80;
            this.dgvAllRoom.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAllRoom.Size = new System.Drawing.Size(767, 345);
            this.dgvAllRoom.TabIndex = 4;
            this.dgvAllRoom.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAllRoom_CellDoubleClick);
            // 
            // 考试场地
            // 
            this.考试场地.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.考试场地.FillWeight = 10F;
            this.考试场地.HeaderText = "考试场地";
            this.考试场地.Name = "考试场地";
            this.考试场地.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgvAllRoom);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(25);
            this.panel2.Size = new System.Drawing.Size(817, 395);
            this.panel2.TabIndex = 5;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new System.Drawing.Point(469, 26);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherShortName.TabIndex = 10;
            this.radTeacherShortName.Text = "Short name";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new System.Drawing.Point(469, 8);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherFullName.TabIndex = 9;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "Full name";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new System.EventHandler(this.radTeacherFullName_CheckedChanged);
            // 
            // ExamPlanRoomAllQueryFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(817, 477);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ExamPlanRoomAllQueryFm";
            this.Text = "考场安排表";
            this.Load += new System.EventHandler(this.ExamPlanRoomAllQueryFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllRoom)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnExport;
        private RowMergeView dgvAllRoom;
        private System.Windows.Forms.DataGridViewTextBoxColumn 考试场地;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox cbSquad;
        private System.Windows.Forms.CheckBox cbTeacher;
        private System.Windows.Forms.CheckBox cbSubject;
        private System.Windows.Forms.RadioButton radTeacherShortName;
        private System.Windows.Forms.RadioButton radTeacherFullName;
    }
}
