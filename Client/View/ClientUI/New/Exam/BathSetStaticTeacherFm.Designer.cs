namespace View.ClientUI.New.Exam
{
    partial class BathSetStaticTeacherFm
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
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear1 = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tvTeacher1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelScreeningList = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvChooseList1);
            this.panel1.Controls.Add(this.linkClear1);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.tvTeacher1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 261);
            this.panel1.TabIndex = 0;
            // 
            // tvChooseList1
            // 
            this.tvChooseList1.AutoScroll = true;
            this.tvChooseList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList1.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList1.ItemHeight = 35;
            this.tvChooseList1.ItemPadding = 3;
            this.tvChooseList1.Items = null;
            this.tvChooseList1.Location = new System.Drawing.Point(244, 32);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(187, 213);
            this.tvChooseList1.TabIndex = 16;
            // 
            // linkClear1
            // 
            this.linkClear1.AutoSize = true;
            this.linkClear1.Location = new System.Drawing.Point(399, 14);
            this.linkClear1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear1.Name = "linkClear1";
            this.linkClear1.Size = new System.Drawing.Size(29, 12);
            this.linkClear1.TabIndex = 15;
            this.linkClear1.TabStop = true;
            this.linkClear1.Text = "清空";
            this.linkClear1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear1_LinkClicked);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(244, 14);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 13;
            this.label10.Text = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 14);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 14;
            this.label9.Text = "";
            // 
            // tvTeacher1
            // 
            this.tvTeacher1.CheckBoxes = true;
            this.tvTeacher1.Location = new System.Drawing.Point(15, 32);
            this.tvTeacher1.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher1.Name = "tvTeacher1";
            this.tvTeacher1.Size = new System.Drawing.Size(195, 213);
            this.tvTeacher1.TabIndex = 12;
            this.tvTeacher1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvTeacher1_AfterCheck);
            this.tvTeacher1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTeacher1_AfterSelect);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(117, 15);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelScreeningList
            // 
            this.panelScreeningList.AutoScroll = true;
            this.panelScreeningList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelScreeningList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScreeningList.Location = new System.Drawing.Point(10, 271);
            this.panelScreeningList.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.panelScreeningList.Name = "panelScreeningList";
            this.panelScreeningList.Padding = new System.Windows.Forms.Padding(15);
            this.panelScreeningList.Size = new System.Drawing.Size(446, 77);
            this.panelScreeningList.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOk);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(10, 348);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(446, 64);
            this.panel3.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(243, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BathSetStaticTeacherFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(466, 422);
            this.Controls.Add(this.panelScreeningList);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "BathSetStaticTeacherFm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "";
            this.Load += new System.EventHandler(this.BathSetBanTeacherFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel panelScreeningList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnCancel;
        private View.ClientUI.NewControl.NoticeControl tvChooseList1;
        private System.Windows.Forms.LinkLabel linkClear1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TreeView tvTeacher1;
    }
}
