namespace View.ClientUI.New.Rule
{
    partial class TeacherScreeningSpecialRuleDetailsFm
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnSeach1 = new System.Windows.Forms.Button();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear1 = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnCancel1 = new System.Windows.Forms.Button();
            this.btnOk1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cbNumberForenoon = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tvTeacher1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnSeach2 = new System.Windows.Forms.Button();
            this.txtName2 = new System.Windows.Forms.TextBox();
            this.linkClear2 = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel2 = new System.Windows.Forms.Button();
            this.btnOk2 = new System.Windows.Forms.Button();
            this.tvTeacher2 = new TorsaRen.Pub.TreeViewEnhanced();
            this.tvChooseList2 = new View.ClientUI.NewControl.NoticeControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioSameClass = new System.Windows.Forms.RadioButton();
            this.radioSameTime = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.ItemSize = new System.Drawing.Size(200, 40);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(508, 478);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnSeach1);
            this.tabPage1.Controls.Add(this.txtName1);
            this.tabPage1.Controls.Add(this.tvChooseList1);
            this.tabPage1.Controls.Add(this.linkClear1);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cbNumberForenoon);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.tvTeacher1);
            this.tabPage1.Location = new System.Drawing.Point(4, 44);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(500, 430);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "同一班级";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnSeach1
            // 
            this.btnSeach1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach1.Location = new System.Drawing.Point(168, 8);
            this.btnSeach1.Name = "btnSeach1";
            this.btnSeach1.Size = new System.Drawing.Size(48, 24);
            this.btnSeach1.TabIndex = 13;
            this.btnSeach1.Text = "搜索";
            this.btnSeach1.UseVisualStyleBackColor = true;
            this.btnSeach1.Click += new System.EventHandler(this.btnSeach1_Click);
            // 
            // txtName1
            // 
            this.txtName1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName1.Location = new System.Drawing.Point(117, 8);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(49, 23);
            this.txtName1.TabIndex = 12;
            this.txtName1.TextChanged += new System.EventHandler(this.txtName1_TextChanged);
            // 
            // tvChooseList1
            // 
            this.tvChooseList1.AutoScroll = true;
            this.tvChooseList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList1.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList1.ItemHeight = 35;
            this.tvChooseList1.ItemPadding = 3;
            this.tvChooseList1.Items = null;
            this.tvChooseList1.Location = new System.Drawing.Point(252, 37);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(7, 9, 7, 9);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(197, 270);
            this.tvChooseList1.TabIndex = 11;
            // 
            // linkClear1
            // 
            this.linkClear1.AutoSize = true;
            this.linkClear1.Location = new System.Drawing.Point(407, 8);
            this.linkClear1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear1.Name = "linkClear1";
            this.linkClear1.Size = new System.Drawing.Size(42, 21);
            this.linkClear1.TabIndex = 10;
            this.linkClear1.TabStop = true;
            this.linkClear1.Text = "清除";
            this.linkClear1.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(251, 8);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 21);
            this.label10.TabIndex = 9;
            this.label10.Text = "已选老师:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 8);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 21);
            this.label9.TabIndex = 9;
            this.label9.Text = "老师名称：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnCancel1);
            this.panel3.Controls.Add(this.btnOk1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(2, 369);
            this.panel3.Margin = new System.Windows.Forms.Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(496, 59);
            this.panel3.TabIndex = 8;
            // 
            // btnCancel1
            // 
            this.btnCancel1.Location = new System.Drawing.Point(251, 11);
            this.btnCancel1.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.Size = new System.Drawing.Size(89, 38);
            this.btnCancel1.TabIndex = 7;
            this.btnCancel1.Text = "取消";
            this.btnCancel1.UseVisualStyleBackColor = true;
            this.btnCancel1.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOk1
            // 
            this.btnOk1.Location = new System.Drawing.Point(131, 11);
            this.btnOk1.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk1.Name = "btnOk1";
            this.btnOk1.Size = new System.Drawing.Size(89, 38);
            this.btnOk1.TabIndex = 6;
            this.btnOk1.Text = "确定";
            this.btnOk1.UseVisualStyleBackColor = true;
            this.btnOk1.Click += new System.EventHandler(this.btnOk1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(406, 329);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "次";
            // 
            // cbNumberForenoon
            // 
            this.cbNumberForenoon.FormattingEnabled = true;
            this.cbNumberForenoon.Location = new System.Drawing.Point(359, 325);
            this.cbNumberForenoon.Margin = new System.Windows.Forms.Padding(2);
            this.cbNumberForenoon.Name = "cbNumberForenoon";
            this.cbNumberForenoon.Size = new System.Drawing.Size(44, 29);
            this.cbNumberForenoon.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(249, 329);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "教师监考同一班级最大次数间隔";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(141, 328);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "相隔不能超过";
            // 
            // tvTeacher1
            // 
            this.tvTeacher1.CheckBoxes = true;
            this.tvTeacher1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher1.HideSelection = false;
            this.tvTeacher1.Location = new System.Drawing.Point(20, 37);
            this.tvTeacher1.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher1.Name = "tvTeacher1";
            this.tvTeacher1.Size = new System.Drawing.Size(195, 270);
            this.tvTeacher1.TabIndex = 2;
            this.tvTeacher1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.btnSeach2);
            this.tabPage2.Controls.Add(this.txtName2);
            this.tabPage2.Controls.Add(this.linkClear2);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.tvTeacher2);
            this.tabPage2.Controls.Add(this.tvChooseList2);
            this.tabPage2.Location = new System.Drawing.Point(4, 44);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(500, 430);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "所有老师";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnSeach2
            // 
            this.btnSeach2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach2.Location = new System.Drawing.Point(174, 11);
            this.btnSeach2.Name = "btnSeach2";
            this.btnSeach2.Size = new System.Drawing.Size(48, 24);
            this.btnSeach2.TabIndex = 22;
            this.btnSeach2.Text = "搜索";
            this.btnSeach2.UseVisualStyleBackColor = true;
            this.btnSeach2.Click += new System.EventHandler(this.btnSeach2_Click);
            // 
            // txtName2
            // 
            this.txtName2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName2.Location = new System.Drawing.Point(123, 11);
            this.txtName2.Name = "txtName2";
            this.txtName2.Size = new System.Drawing.Size(49, 23);
            this.txtName2.TabIndex = 21;
            this.txtName2.TextChanged += new System.EventHandler(this.txtName2_TextChanged);
            // 
            // linkClear2
            // 
            this.linkClear2.AutoSize = true;
            this.linkClear2.Location = new System.Drawing.Point(408, 10);
            this.linkClear2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear2.Name = "linkClear2";
            this.linkClear2.Size = new System.Drawing.Size(42, 21);
            this.linkClear2.TabIndex = 20;
            this.linkClear2.TabStop = true;
            this.linkClear2.Text = "清除";
            this.linkClear2.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(253, 10);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 21);
            this.label11.TabIndex = 18;
            this.label11.Text = "已选老师:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(23, 10);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(106, 21);
            this.label12.TabIndex = 19;
            this.label12.Text = "老师名称：";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel2);
            this.panel2.Controls.Add(this.btnOk2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(2, 368);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(496, 60);
            this.panel2.TabIndex = 17;
            // 
            // btnCancel2
            // 
            this.btnCancel2.Location = new System.Drawing.Point(251, 12);
            this.btnCancel2.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.Size = new System.Drawing.Size(89, 38);
            this.btnCancel2.TabIndex = 15;
            this.btnCancel2.Text = "取消";
            this.btnCancel2.UseVisualStyleBackColor = true;
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel1_Click);
            // 
            // btnOk2
            // 
            this.btnOk2.Location = new System.Drawing.Point(131, 12);
            this.btnOk2.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk2.Name = "btnOk2";
            this.btnOk2.Size = new System.Drawing.Size(89, 38);
            this.btnOk2.TabIndex = 14;
            this.btnOk2.Text = "确定";
            this.btnOk2.UseVisualStyleBackColor = true;
            this.btnOk2.Click += new System.EventHandler(this.btnOk2_Click);
            // 
            // tvTeacher2
            // 
            this.tvTeacher2.CheckBoxes = true;
            this.tvTeacher2.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher2.HideSelection = false;
            this.tvTeacher2.Location = new System.Drawing.Point(21, 42);
            this.tvTeacher2.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher2.Name = "tvTeacher2";
            this.tvTeacher2.Size = new System.Drawing.Size(195, 265);
            this.tvTeacher2.TabIndex = 9;
            this.tvTeacher2.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher2.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher2_DrawNode);
            // 
            // tvChooseList2
            // 
            this.tvChooseList2.AutoScroll = true;
            this.tvChooseList2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList2.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList2.ItemHeight = 35;
            this.tvChooseList2.ItemPadding = 3;
            this.tvChooseList2.Items = null;
            this.tvChooseList2.Location = new System.Drawing.Point(253, 42);
            this.tvChooseList2.Margin = new System.Windows.Forms.Padding(4);
            this.tvChooseList2.Name = "tvChooseList2";
            this.tvChooseList2.Size = new System.Drawing.Size(197, 265);
            this.tvChooseList2.TabIndex = 8;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioSameTime);
            this.groupBox1.Controls.Add(this.radioSameClass);
            this.groupBox1.Location = new System.Drawing.Point(21, 312);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(429, 51);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            // 
            // radioSameClass
            // 
            this.radioSameClass.AutoSize = true;
            this.radioSameClass.Checked = true;
            this.radioSameClass.Location = new System.Drawing.Point(7, 18);
            this.radioSameClass.Name = "radioSameClass";
            this.radioSameClass.Size = new System.Drawing.Size(188, 25);
            this.radioSameClass.TabIndex = 0;
            this.radioSameClass.TabStop = true;
            this.radioSameClass.Text = "非改卷老师不能在同一时间监考多场考试";
            this.radioSameClass.UseVisualStyleBackColor = true;
            // 
            // radioSameTime
            // 
            this.radioSameTime.AutoSize = true;
            this.radioSameTime.Location = new System.Drawing.Point(232, 18);
            this.radioSameTime.Name = "radioSameTime";
            this.radioSameTime.Size = new System.Drawing.Size(188, 25);
            this.radioSameTime.TabIndex = 0;
            this.radioSameTime.TabStop = true;
            this.radioSameTime.Text = "非改卷老师与本次考试单校外校考试时间不能冲突";
            this.radioSameTime.UseVisualStyleBackColor = true;
            // 
            // TeacherScreeningSpecialRuleDetailsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(508, 478);
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TeacherScreeningSpecialRuleDetailsFm";
            this.Text = "教师监考特殊规则";
            this.Load += new System.EventHandler(this.TeacherSpecialRuleDetailsFm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnCancel1;
        private System.Windows.Forms.Button btnOk1;
        private System.Windows.Forms.TreeView tvTeacher1;
        private System.Windows.Forms.Button btnCancel2;
        private System.Windows.Forms.Button btnOk2;
        private NewControl.NoticeControl tvChooseList2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.LinkLabel linkClear1;
        private System.Windows.Forms.LinkLabel linkClear2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbNumberForenoon;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView tvTeacher2;
        private NewControl.NoticeControl tvChooseList1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnSeach1;
        private System.Windows.Forms.TextBox txtName1;
        private System.Windows.Forms.Button btnSeach2;
        private System.Windows.Forms.TextBox txtName2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioSameTime;
        private System.Windows.Forms.RadioButton radioSameClass;
    }
}
