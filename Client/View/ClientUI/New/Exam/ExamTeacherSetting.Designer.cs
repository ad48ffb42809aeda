namespace View.ClientUI.New.Exam
{
    partial class ExamTeacherSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSeach1;
        private System.Windows.Forms.TextBox txtName1;
        private View.ClientUI.NewControl.NoticeControl tvChooseList1;
        private System.Windows.Forms.LinkLabel linkClear1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TreeView tvTeacher1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.CheckBox cbCurrentNoSchedule;
        private System.Windows.Forms.CheckBox cbAllNoSchedule;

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
            this.components = new System.ComponentModel.Container();
            this.btnSeach1 = new System.Windows.Forms.Button();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear1 = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tvTeacher1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.button1 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnRemove = new System.Windows.Forms.Button();
            this.cbCurrentNoSchedule = new System.Windows.Forms.CheckBox();
            this.cbAllNoSchedule = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnSeach1
            // 
            this.btnSeach1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSeach1.Location = new System.Drawing.Point(154, 42);
            this.btnSeach1.Name = "btnSeach1";
            this.btnSeach1.Size = new System.Drawing.Size(48, 24);
            this.btnSeach1.TabIndex = 24;
            this.btnSeach1.Text = "搜索";
            this.btnSeach1.UseVisualStyleBackColor = true;
            this.btnSeach1.Click += new System.EventHandler(this.btnSeach1_Click);
            // 
            // txtName1
            // 
            this.txtName1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName1.Location = new System.Drawing.Point(91, 43);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(49, 23);
            this.txtName1.TabIndex = 23;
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
            this.tvChooseList1.Location = new System.Drawing.Point(234, 71);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(198, 212);
            this.tvChooseList1.TabIndex = 22;
            // 
            // linkClear1
            // 
            this.linkClear1.AutoSize = true;
            this.linkClear1.Location = new System.Drawing.Point(394, 49);
            this.linkClear1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear1.Name = "linkClear1";
            this.linkClear1.Size = new System.Drawing.Size(29, 12);
            this.linkClear1.TabIndex = 21;
            this.linkClear1.TabStop = true;
            this.linkClear1.Text = "清空";
            this.linkClear1.Click += new System.EventHandler(this.linkClear1_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(238, 49);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "监考老师：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 49);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "监考老师库：";
            // 
            // tvTeacher1
            // 
            this.tvTeacher1.CheckBoxes = true;
            this.tvTeacher1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.tvTeacher1.HideSelection = false;
            this.tvTeacher1.Location = new System.Drawing.Point(11, 71);
            this.tvTeacher1.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher1.Name = "tvTeacher1";
            this.tvTeacher1.Size = new System.Drawing.Size(195, 243);
            this.tvTeacher1.TabIndex = 14;
            this.tvTeacher1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.MainTv_AfterCheck);
            this.tvTeacher1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.tvTeacher1_DrawNode);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(234, 290);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 24);
            this.button1.TabIndex = 24;
            this.button1.Text = "设为主监考";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOk.Location = new System.Drawing.Point(115, 366);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 24);
            this.btnOk.TabIndex = 24;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button3.Location = new System.Drawing.Point(216, 366);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(87, 24);
            this.button3.TabIndex = 24;
            this.button3.Text = "取消";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnRemove
            // 
            this.btnRemove.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRemove.Location = new System.Drawing.Point(336, 290);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(87, 24);
            this.btnRemove.TabIndex = 24;
            this.btnRemove.Text = "移除选中项";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // cbCurrentNoSchedule
            // 
            this.cbCurrentNoSchedule.AutoSize = true;
            this.cbCurrentNoSchedule.Checked = true;
            this.cbCurrentNoSchedule.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCurrentNoSchedule.Location = new System.Drawing.Point(13, 13);
            this.cbCurrentNoSchedule.Name = "cbCurrentNoSchedule";
            this.cbCurrentNoSchedule.Size = new System.Drawing.Size(180, 16);
            this.cbCurrentNoSchedule.TabIndex = 25;
            this.cbCurrentNoSchedule.Text = "当前科目下未排监考老师优先";
            this.cbCurrentNoSchedule.UseVisualStyleBackColor = true;
            this.cbCurrentNoSchedule.CheckedChanged += new System.EventHandler(this.cbCurrentNoSchedule_CheckedChanged);
            // 
            // cbAllNoSchedule
            // 
            this.cbAllNoSchedule.AutoSize = true;
            this.cbAllNoSchedule.Location = new System.Drawing.Point(216, 12);
            this.cbAllNoSchedule.Name = "cbAllNoSchedule";
            this.cbAllNoSchedule.Size = new System.Drawing.Size(168, 16);
            this.cbAllNoSchedule.TabIndex = 25;
            this.cbAllNoSchedule.Text = "本次考试未排监考老师优先";
            this.cbAllNoSchedule.UseVisualStyleBackColor = true;
            this.cbAllNoSchedule.CheckedChanged += new System.EventHandler(this.cbAllNoSchedule_CheckedChanged);
            // 
            // ExamTeacherSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(447, 402);
            this.Controls.Add(this.cbAllNoSchedule);
            this.Controls.Add(this.cbCurrentNoSchedule);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnSeach1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.tvChooseList1);
            this.Controls.Add(this.linkClear1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tvTeacher1);
            this.Name = "ExamTeacherSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "监考老师设置";
            this.Load += new System.EventHandler(this.ExamTeacherSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
