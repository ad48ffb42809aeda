namespace View.ClientUI.New.Print
{
    partial class PrintPreviewFmAll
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbSquad = new System.Windows.Forms.CheckBox();
            this.cbClassroom = new System.Windows.Forms.CheckBox();
            this.cbTeacher = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.radA4 = new System.Windows.Forms.RadioButton();
            this.radA3 = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radY = new System.Windows.Forms.RadioButton();
            this.radX = new System.Windows.Forms.RadioButton();
            this.panleTeacherName = new System.Windows.Forms.Panel();
            this.radTeacherShortName = new System.Windows.Forms.RadioButton();
            this.radTeacherFullName = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radSubjectShortName = new System.Windows.Forms.RadioButton();
            this.radSubjectFullName = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExpWord = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnMarginSetting = new System.Windows.Forms.Button();
            this.btnPrintSetting = new System.Windows.Forms.Button();
            this.btnFontSize = new System.Windows.Forms.Button();
            this.btnRemark = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnPrePage = new System.Windows.Forms.Button();
            this.btnSmall = new System.Windows.Forms.Button();
            this.btnBig = new System.Windows.Forms.Button();
            this.document = new System.Drawing.Printing.PrintDocument();
            this.printPreview = new System.Windows.Forms.PrintPreviewControl();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panleTeacherName.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(958, 87);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.cbSquad);
            this.panel3.Controls.Add(this.cbClassroom);
            this.panel3.Controls.Add(this.cbTeacher);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panleTeacherName);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(958, 43);
            this.panel3.TabIndex = 1;
            // 
            // cbSquad
            // 
            this.cbSquad.AutoSize = true;
            this.cbSquad.Location = new System.Drawing.Point(376, 13);
            this.cbSquad.Name = "cbSquad";
            this.cbSquad.Size = new System.Drawing.Size(48, 16);
            this.cbSquad.TabIndex = 2;
            this.cbSquad.Text = "班级";
            this.cbSquad.UseVisualStyleBackColor = true;
            this.cbSquad.CheckedChanged += new System.EventHandler(this.Display_CheckedChanged);
            // 
            // cbClassroom
            // 
            this.cbClassroom.AutoSize = true;
            this.cbClassroom.Location = new System.Drawing.Point(324, 13);
            this.cbClassroom.Name = "cbClassroom";
            this.cbClassroom.Size = new System.Drawing.Size(48, 16);
            this.cbClassroom.TabIndex = 1;
            this.cbClassroom.Text = "";
            this.cbClassroom.UseVisualStyleBackColor = true;
            this.cbClassroom.CheckedChanged += new System.EventHandler(this.Display_CheckedChanged);
            // 
            // cbTeacher
            // 
            this.cbTeacher.AutoSize = true;
            this.cbTeacher.Location = new System.Drawing.Point(270, 13);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new System.Drawing.Size(48, 16);
            this.cbTeacher.TabIndex = 0;
            this.cbTeacher.Text = "教师";
            this.cbTeacher.UseVisualStyleBackColor = true;
            this.cbTeacher.CheckedChanged += new System.EventHandler(this.Display_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(250, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "|";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radA4);
            this.panel6.Controls.Add(this.radA3);
            this.panel6.Location = new System.Drawing.Point(644, 11);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(109, 19);
            this.panel6.TabIndex = 1;
            // 
            // radA4
            // 
            this.radA4.AutoSize = true;
            this.radA4.Checked = true;
            this.radA4.Location = new System.Drawing.Point(58, 2);
            this.radA4.Name = "radA4";
            this.radA4.Size = new System.Drawing.Size(35, 16);
            this.radA4.TabIndex = 1;
            this.radA4.TabStop = true;
            this.radA4.Text = "";
            this.radA4.UseVisualStyleBackColor = true;
            this.radA4.CheckedChanged += new System.EventHandler(this.radA3_CheckedChanged);
            // 
            // radA3
            // 
            this.radA3.AutoSize = true;
            this.radA3.Location = new System.Drawing.Point(5, 2);
            this.radA3.Name = "radA3";
            this.radA3.Size = new System.Drawing.Size(35, 16);
            this.radA3.TabIndex = 0;
            this.radA3.Text = "";
            this.radA3.UseVisualStyleBackColor = true;
            this.radA3.CheckedChanged += new System.EventHandler(this.radA3_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radY);
            this.panel5.Controls.Add(this.radX);
            this.panel5.Location = new System.Drawing.Point(485, 10);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(109, 19);
            this.panel5.TabIndex = 1;
            // 
            // radY
            // 
            this.radY.AutoSize = true;
            this.radY.Location = new System.Drawing.Point(58, 2);
            this.radY.Name = "radY";
            this.radY.Size = new System.Drawing.Size(47, 16);
            this.radY.TabIndex = 1;
            this.radY.TabStop = true;
            this.radY.Text = "";
            this.radY.UseVisualStyleBackColor = true;
            this.radY.CheckedChanged += new System.EventHandler(this.Direction_CheckedChanged);
            // 
            // radX
            // 
            this.radX.AutoSize = true;
            this.radX.Location = new System.Drawing.Point(5, 2);
            this.radX.Name = "radX";
            this.radX.Size = new System.Drawing.Size(47, 16);
            this.radX.TabIndex = 0;
            this.radX.TabStop = true;
            this.radX.Text = "";
            this.radX.UseVisualStyleBackColor = true;
            this.radX.CheckedChanged += new System.EventHandler(this.Direction_CheckedChanged);
            // 
            // panleTeacherName
            // 
            this.panleTeacherName.Controls.Add(this.radTeacherShortName);
            this.panleTeacherName.Controls.Add(this.radTeacherFullName);
            this.panleTeacherName.Location = new System.Drawing.Point(80, 23);
            this.panleTeacherName.Name = "panleTeacherName";
            this.panleTeacherName.Size = new System.Drawing.Size(168, 19);
            this.panleTeacherName.TabIndex = 1;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new System.Drawing.Point(82, 2);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherShortName.TabIndex = 1;
            this.radTeacherShortName.Text = "";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            this.radTeacherShortName.CheckedChanged += new System.EventHandler(this.SubjectName_CheckedChanged);
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new System.Drawing.Point(5, 2);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherFullName.TabIndex = 0;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new System.EventHandler(this.SubjectName_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radSubjectShortName);
            this.panel4.Controls.Add(this.radSubjectFullName);
            this.panel4.Location = new System.Drawing.Point(80, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(168, 19);
            this.panel4.TabIndex = 1;
            // 
            // radSubjectShortName
            // 
            this.radSubjectShortName.AutoSize = true;
            this.radSubjectShortName.Location = new System.Drawing.Point(82, 2);
            this.radSubjectShortName.Name = "radSubjectShortName";
            this.radSubjectShortName.Size = new System.Drawing.Size(71, 16);
            this.radSubjectShortName.TabIndex = 1;
            this.radSubjectShortName.Text = "";
            this.radSubjectShortName.UseVisualStyleBackColor = true;
            this.radSubjectShortName.CheckedChanged += new System.EventHandler(this.SubjectName_CheckedChanged);
            // 
            // radSubjectFullName
            // 
            this.radSubjectFullName.AutoSize = true;
            this.radSubjectFullName.Checked = true;
            this.radSubjectFullName.Location = new System.Drawing.Point(5, 2);
            this.radSubjectFullName.Name = "radSubjectFullName";
            this.radSubjectFullName.Size = new System.Drawing.Size(71, 16);
            this.radSubjectFullName.TabIndex = 0;
            this.radSubjectFullName.TabStop = true;
            this.radSubjectFullName.Text = "";
            this.radSubjectFullName.UseVisualStyleBackColor = true;
            this.radSubjectFullName.CheckedChanged += new System.EventHandler(this.SubjectName_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(600, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(441, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(11, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExpWord);
            this.panel2.Controls.Add(this.btnExcel);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnPrint);
            this.panel2.Controls.Add(this.btnMarginSetting);
            this.panel2.Controls.Add(this.btnPrintSetting);
            this.panel2.Controls.Add(this.btnFontSize);
            this.panel2.Controls.Add(this.btnRemark);
            this.panel2.Controls.Add(this.btnNextPage);
            this.panel2.Controls.Add(this.btnPrePage);
            this.panel2.Controls.Add(this.btnSmall);
            this.panel2.Controls.Add(this.btnBig);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(958, 44);
            this.panel2.TabIndex = 1;
            // 
            // btnExpWord
            // 
            this.btnExpWord.Location = new System.Drawing.Point(518, 11);
            this.btnExpWord.Name = "btnExpWord";
            this.btnExpWord.Size = new System.Drawing.Size(72, 23);
            this.btnExpWord.TabIndex = 7;
            this.btnExpWord.Text = "";
            this.btnExpWord.UseVisualStyleBackColor = true;
            this.btnExpWord.Click += new System.EventHandler(this.btnExpWord_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(870, 14);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(75, 23);
            this.btnExcel.TabIndex = 7;
            this.btnExcel.Text = "";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Visible = false;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(600, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(44, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(458, 11);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(54, 23);
            this.btnPrint.TabIndex = 6;
            this.btnPrint.Text = "";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnMarginSetting
            // 
            this.btnMarginSetting.Location = new System.Drawing.Point(391, 11);
            this.btnMarginSetting.Name = "btnMarginSetting";
            this.btnMarginSetting.Size = new System.Drawing.Size(61, 23);
            this.btnMarginSetting.TabIndex = 5;
            this.btnMarginSetting.Text = "";
            this.btnMarginSetting.UseVisualStyleBackColor = true;
            this.btnMarginSetting.Click += new System.EventHandler(this.btnMarginSetting_Click);
            // 
            // btnPrintSetting
            // 
            this.btnPrintSetting.Location = new System.Drawing.Point(324, 11);
            this.btnPrintSetting.Name = "btnPrintSetting";
            this.btnPrintSetting.Size = new System.Drawing.Size(61, 23);
            this.btnPrintSetting.TabIndex = 4;
            this.btnPrintSetting.Text = "";
            this.btnPrintSetting.UseVisualStyleBackColor = true;
            this.btnPrintSetting.Click += new System.EventHandler(this.btnPrintSetting_Click);
            // 
            // btnFontSize
            // 
            this.btnFontSize.Location = new System.Drawing.Point(254, 11);
            this.btnFontSize.Name = "btnFontSize";
            this.btnFontSize.Size = new System.Drawing.Size(64, 23);
            this.btnFontSize.TabIndex = 3;
            this.btnFontSize.Text = "";
            this.btnFontSize.UseVisualStyleBackColor = true;
            this.btnFontSize.Click += new System.EventHandler(this.btnFontSize_Click);
            // 
            // btnRemark
            // 
            this.btnRemark.Location = new System.Drawing.Point(870, -1);
            this.btnRemark.Name = "btnRemark";
            this.btnRemark.Size = new System.Drawing.Size(75, 23);
            this.btnRemark.TabIndex = 2;
            this.btnRemark.Text = "";
            this.btnRemark.UseVisualStyleBackColor = true;
            this.btnRemark.Visible = false;
            this.btnRemark.Click += new System.EventHandler(this.btnRemark_Click);
            // 
            // btnNextPage
            // 
            this.btnNextPage.Enabled = false;
            this.btnNextPage.Location = new System.Drawing.Point(75, 11);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(55, 23);
            this.btnNextPage.TabIndex = 1;
            this.btnNextPage.Text = "";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnPrePage
            // 
            this.btnPrePage.Enabled = false;
            this.btnPrePage.Location = new System.Drawing.Point(15, 11);
            this.btnPrePage.Name = "btnPrePage";
            this.btnPrePage.Size = new System.Drawing.Size(54, 23);
            this.btnPrePage.TabIndex = 0;
            this.btnPrePage.Text = "";
            this.btnPrePage.UseVisualStyleBackColor = true;
            this.btnPrePage.Click += new System.EventHandler(this.btnPrePage_Click);
            // 
            // btnSmall
            // 
            this.btnSmall.Location = new System.Drawing.Point(196, 11);
            this.btnSmall.Name = "btnSmall";
            this.btnSmall.Size = new System.Drawing.Size(55, 23);
            this.btnSmall.TabIndex = 1;
            this.btnSmall.Text = "";
            this.btnSmall.UseVisualStyleBackColor = true;
            this.btnSmall.Click += new System.EventHandler(this.btnSmall_Click);
            // 
            // btnBig
            // 
            this.btnBig.Location = new System.Drawing.Point(136, 11);
            this.btnBig.Name = "btnBig";
            this.btnBig.Size = new System.Drawing.Size(54, 23);
            this.btnBig.TabIndex = 0;
            this.btnBig.Text = "";
            this.btnBig.UseVisualStyleBackColor = true;
            this.btnBig.Click += new System.EventHandler(this.btnBig_Click);
            // 
            // document
            // 
            this.document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.document_PrintPage);
            this.document.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.document_QueryPageSettings);
            // 
            // printPreview
            // 
            this.printPreview.AutoZoom = false;
            this.printPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.printPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreview.Location = new System.Drawing.Point(0, 87);
            this.printPreview.Name = "printPreview";
            this.printPreview.Size = new System.Drawing.Size(958, 439);
            this.printPreview.TabIndex = 0;
            this.printPreview.Zoom = 1D;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // PrintPreviewFmAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(958, 526);
            this.Controls.Add(this.printPreview);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "PrintPreviewFmAll";
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PrintPreviewFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panleTeacherName.ResumeLayout(false);
            this.panleTeacherName.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Drawing.Printing.PrintDocument document;
        private System.Windows.Forms.PrintPreviewControl printPreview;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnBig;
        private System.Windows.Forms.Button btnSmall;
        private System.Windows.Forms.Button btnRemark;
        private System.Windows.Forms.Button btnFontSize;
        private System.Windows.Forms.Button btnPrintSetting;
        private System.Windows.Forms.Button btnMarginSetting;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton radSubjectShortName;
        private System.Windows.Forms.RadioButton radSubjectFullName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbTeacher;
        private System.Windows.Forms.CheckBox cbSquad;
        private System.Windows.Forms.CheckBox cbClassroom;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radY;
        private System.Windows.Forms.RadioButton radX;
        private System.Windows.Forms.Button btnExpWord;
        private System.Windows.Forms.Panel panleTeacherName;
        private System.Windows.Forms.RadioButton radTeacherShortName;
        private System.Windows.Forms.RadioButton radTeacherFullName;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton radA4;
        private System.Windows.Forms.RadioButton radA3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnNextPage;
        private System.Windows.Forms.Button btnPrePage;
    }
}
