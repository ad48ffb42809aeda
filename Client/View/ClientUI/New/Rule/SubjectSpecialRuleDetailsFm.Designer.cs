namespace View.ClientUI.New.Rule
{
    partial class SubjectSpecialRuleDetailsFm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnSeach1 = new System.Windows.Forms.Button();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.linkClear3 = new System.Windows.Forms.LinkLabel();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tvSubject1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel1 = new System.Windows.Forms.Button();
            this.btnOk1 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel2 = new System.Windows.Forms.Button();
            this.btnOK2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button3 = new System.Windows.Forms.Button();
            this.txtName2 = new System.Windows.Forms.TextBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tvSubject2 = new TorsaRen.Pub.TreeViewEnhanced();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOk3 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.treeSubjectAfter = new TorsaRen.Pub.TreeViewEnhanced();
            this.treeSubjectBefore = new TorsaRen.Pub.TreeViewEnhanced();
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.tvChooseList2 = new View.ClientUI.NewControl.NoticeControl();
            this.tabMain.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabPage3);
            this.tabMain.Controls.Add(this.tabPage1);
            this.tabMain.Controls.Add(this.tabPage2);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Font = new System.Drawing.Font("", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabMain.ItemSize = new System.Drawing.Size(200, 40);
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Margin = new System.Windows.Forms.Padding(2);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(508, 450);
            this.tabMain.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnSeach1);
            this.tabPage3.Controls.Add(this.txtName1);
            this.tabPage3.Controls.Add(this.linkClear3);
            this.tabPage3.Controls.Add(this.label13);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.tvSubject1);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.tvChooseList1);
            this.tabPage3.Location = new System.Drawing.Point(4, 44);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage3.Size = new System.Drawing.Size(500, 402);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "科目互斥限制";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnSeach1
            // 
            this.btnSeach1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach1.Location = new System.Drawing.Point(170, 9);
            this.btnSeach1.Name = "btnSeach1";
            this.btnSeach1.Size = new System.Drawing.Size(48, 24);
            this.btnSeach1.TabIndex = 27;
            this.btnSeach1.Text = "搜索";
            this.btnSeach1.UseVisualStyleBackColor = true;
            this.btnSeach1.Click += new System.EventHandler(this.btnSeach1_Click);
            // 
            // txtName1
            // 
            this.txtName1.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName1.Location = new System.Drawing.Point(119, 9);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(49, 23);
            this.txtName1.TabIndex = 26;
            this.txtName1.TextChanged += new System.EventHandler(this.txtName1_TextChanged);
            // 
            // linkClear3
            // 
            this.linkClear3.AutoSize = true;
            this.linkClear3.Location = new System.Drawing.Point(408, 8);
            this.linkClear3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear3.Name = "linkClear3";
            this.linkClear3.Size = new System.Drawing.Size(42, 21);
            this.linkClear3.TabIndex = 25;
            this.linkClear3.TabStop = true;
            this.linkClear3.Text = "清空";
            this.linkClear3.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(250, 8);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(90, 21);
            this.label13.TabIndex = 23;
            this.label13.Text = "";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(22, 8);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(106, 21);
            this.label14.TabIndex = 24;
            this.label14.Text = "";
            // 
            // tvSubject1
            // 
            this.tvSubject1.CheckBoxes = true;
            this.tvSubject1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvSubject1.HideSelection = false;
            this.tvSubject1.Location = new System.Drawing.Point(20, 40);
            this.tvSubject1.Margin = new System.Windows.Forms.Padding(2);
            this.tvSubject1.Name = "tvSubject1";
            this.tvSubject1.Size = new System.Drawing.Size(195, 236);
            this.tvSubject1.TabIndex = 22;
            this.tvSubject1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvSubject1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel1);
            this.panel1.Controls.Add(this.btnOk1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(2, 337);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(496, 63);
            this.panel1.TabIndex = 18;
            // 
            // btnCancel1
            // 
            this.btnCancel1.Location = new System.Drawing.Point(251, 15);
            this.btnCancel1.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(89, 38);
            this.btnCancel1.TabIndex = 17;
            this.btnCancel1.Text = "取消";
            this.btnCancel1.UseVisualStyleBackColor = true;
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOk1
            // 
            this.btnOk1.Location = new System.Drawing.Point(131, 15);
            this.btnOk1.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk1.Name = "btnOk1";
            this.btnOk1.Size = new System.Drawing.Size(89, 38);
            this.btnOk1.TabIndex = 16;
            this.btnOk1.Text = "确定";
            this.btnOk1.UseVisualStyleBackColor = true;
            this.btnOk1.Click += new System.EventHandler(this.btnOk1_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(354, 287);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 21);
            this.label8.TabIndex = 3;
            this.label8.Text = "";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.treeSubjectBefore);
            this.tabPage1.Controls.Add(this.treeSubjectAfter);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 44);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(500, 402);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "科目前后限制";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel2);
            this.panel2.Controls.Add(this.btnOK2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 336);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(494, 63);
            this.panel2.TabIndex = 19;
            // 
            // btnCancel2
            // 
            this.btnCancel2.Location = new System.Drawing.Point(251, 15);
            this.btnCancel2.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.Size = new System.Drawing.Size(89, 38);
            this.btnCancel2.TabIndex = 17;
            this.btnCancel2.Text = "取消";
            this.btnCancel2.UseVisualStyleBackColor = true;
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOK2
            // 
            this.btnOK2.Location = new System.Drawing.Point(131, 15);
            this.btnOK2.Margin = new System.Windows.Forms.Padding(2);
            this.btnOK2.Name = "btnOK2";
            this.btnOK2.Size = new System.Drawing.Size(89, 38);
            this.btnOK2.TabIndex = 16;
            this.btnOK2.Text = "确定";
            this.btnOK2.UseVisualStyleBackColor = true;
            this.btnOK2.Click += new System.EventHandler(this.btnOK2_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(415, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 21);
            this.label2.TabIndex = 1;
            this.label2.Text = "之后";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(191, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "允许在";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.txtName2);
            this.tabPage2.Controls.Add(this.linkLabel1);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.tvSubject2);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Controls.Add(this.tvChooseList2);
            this.tabPage2.Location = new System.Drawing.Point(4, 44);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(500, 402);
            this.tabPage2.TabIndex = 4;
            this.tabPage2.Text = "科目时段限制";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new System.Drawing.Point(170, 9);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(48, 24);
            this.button3.TabIndex = 39;
            this.button3.Text = "搜索";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.btnSeach2_Click);
            // 
            // txtName2
            // 
            this.txtName2.Font = new System.Drawing.Font("", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName2.Location = new System.Drawing.Point(119, 9);
            this.txtName2.Name = "txtName2";
            this.txtName2.Size = new System.Drawing.Size(49, 23);
            this.txtName2.TabIndex = 38;
            this.txtName2.TextChanged += new System.EventHandler(this.txtName2_TextChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(408, 8);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(42, 21);
            this.linkLabel1.TabIndex = 37;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "清空";
            this.linkLabel1.Click += new System.EventHandler(this.linkClear2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(250, 8);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 21);
            this.label3.TabIndex = 35;
            this.label3.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 8);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 21);
            this.label4.TabIndex = 36;
            this.label4.Text = "";
            // 
            // tvSubject2
            // 
            this.tvSubject2.CheckBoxes = true;
            this.tvSubject2.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvSubject2.HideSelection = false;
            this.tvSubject2.Location = new System.Drawing.Point(20, 40);
            this.tvSubject2.Margin = new System.Windows.Forms.Padding(2);
            this.tvSubject2.Name = "tvSubject2";
            this.tvSubject2.Size = new System.Drawing.Size(195, 236);
            this.tvSubject2.TabIndex = 34;
            this.tvSubject2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvSubject2.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("", 9F);
            this.label5.Location = new System.Drawing.Point(22, 288);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(428, 47);
            this.label5.TabIndex = 33;
            this.label5.Text = "";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.btnOk3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(2, 337);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(496, 63);
            this.panel3.TabIndex = 19;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(251, 15);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 38);
            this.button1.TabIndex = 17;
            this.button1.Text = "取消";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // btnOk3
            // 
            this.btnOk3.Location = new System.Drawing.Point(131, 15);
            this.btnOk3.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk3.Name = "btnOk3";
            this.btnOk3.Size = new System.Drawing.Size(89, 38);
            this.btnOk3.TabIndex = 16;
            this.btnOk3.Text = "确定";
            this.btnOk3.UseVisualStyleBackColor = true;
            this.btnOk3.Click += new System.EventHandler(this.btnOk3_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // treeSubjectAfter
            // 
            this.treeSubjectAfter.CheckBoxes = true;
            this.treeSubjectAfter.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeSubjectAfter.HideSelection = false;
            this.treeSubjectAfter.Location = new System.Drawing.Point(35, 41);
            this.treeSubjectAfter.Margin = new System.Windows.Forms.Padding(2);
            this.treeSubjectAfter.Name = "treeSubjectAfter";
            this.treeSubjectAfter.Size = new System.Drawing.Size(151, 266);
            this.treeSubjectAfter.TabIndex = 23;
            this.treeSubjectAfter.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.treeSubjectAfter.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // treeSubjectBefore
            // 
            this.treeSubjectBefore.CheckBoxes = true;
            this.treeSubjectBefore.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeSubjectBefore.HideSelection = false;
            this.treeSubjectBefore.Location = new System.Drawing.Point(254, 41);
            this.treeSubjectBefore.Margin = new System.Windows.Forms.Padding(2);
            this.treeSubjectBefore.Name = "treeSubjectBefore";
            this.treeSubjectBefore.Size = new System.Drawing.Size(151, 266);
            this.treeSubjectBefore.TabIndex = 23;
            this.treeSubjectBefore.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.treeSubjectBefore.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // tvChooseList1
            // 
            this.tvChooseList1.AutoScroll = true;
            this.tvChooseList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList1.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList1.ItemHeight = 35;
            this.tvChooseList1.ItemPadding = 3;
            this.tvChooseList1.Items = null;
            this.tvChooseList1.Location = new System.Drawing.Point(253, 40);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(7);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(197, 236);
            this.tvChooseList1.TabIndex = 21;
            // 
            // tvChooseList2
            // 
            this.tvChooseList2.AutoScroll = true;
            this.tvChooseList2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList2.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList2.ItemHeight = 35;
            this.tvChooseList2.ItemPadding = 3;
            this.tvChooseList2.Items = null;
            this.tvChooseList2.Location = new System.Drawing.Point(253, 40);
            this.tvChooseList2.Margin = new System.Windows.Forms.Padding(12);
            this.tvChooseList2.Name = "tvChooseList2";
            this.tvChooseList2.Size = new System.Drawing.Size(197, 236);
            this.tvChooseList2.TabIndex = 32;
            // 
            // SubjectSpecialRuleDetailsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(508, 450);
            this.Controls.Add(this.tabMain);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SubjectSpecialRuleDetailsFm";
            this.Text = "";
            this.Load += new System.EventHandler(this.TeacherSpecialRuleDetailsFm_Load);
            this.tabMain.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnCancel1;
        private System.Windows.Forms.Button btnOk1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkClear3;
        private System.Windows.Forms.Label label13;
        private View.ClientUI.NewControl.NoticeControl tvChooseList1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnSeach1;
        private System.Windows.Forms.TextBox txtName1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel2;
        private System.Windows.Forms.Button btnOK2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox txtName2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private View.ClientUI.NewControl.NoticeControl tvChooseList2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnOk3;
        private TorsaRen.Pub.TreeViewEnhanced tvSubject1;
        private TorsaRen.Pub.TreeViewEnhanced tvSubject2;
        private TorsaRen.Pub.TreeViewEnhanced treeSubjectBefore;
        private TorsaRen.Pub.TreeViewEnhanced treeSubjectAfter;
    }
}
