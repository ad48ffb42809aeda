namespace TorsaRen.Framework.Criterion
{
    partial class WhereCtlDate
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LowDtp = new System.Windows.Forms.DateTimePicker();
            this.TopDtp = new System.Windows.Forms.DateTimePicker();
            this.LowCb = new System.Windows.Forms.CheckBox();
            this.TopCb = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CompareByNowCb = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.PreviousBtn = new System.Windows.Forms.Button();
            this.NextBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CompareCb
            // 
            this.CompareCb.SelectedIndexChanged += new System.EventHandler(this.CompareCb_SelectedIndexChanged);
            // 
            // LowDtp
            // 
            this.LowDtp.Cursor = System.Windows.Forms.Cursors.Default;
            this.LowDtp.Location = new System.Drawing.Point(304, 2);
            this.LowDtp.Name = "LowDtp";
            this.LowDtp.Size = new System.Drawing.Size(115, 21);
            this.LowDtp.TabIndex = 6;
            this.LowDtp.ValueChanged += new System.EventHandler(this.LowDtp_ValueChanged);
            // 
            // TopDtp
            // 
            this.TopDtp.Location = new System.Drawing.Point(469, 2);
            this.TopDtp.Name = "TopDtp";
            this.TopDtp.Size = new System.Drawing.Size(115, 21);
            this.TopDtp.TabIndex = 7;
            this.TopDtp.ValueChanged += new System.EventHandler(this.LowDtp_ValueChanged);
            // 
            // LowCb
            // 
            this.LowCb.AutoSize = true;
            this.LowCb.Location = new System.Drawing.Point(425, 5);
            this.LowCb.Name = "LowCb";
            this.LowCb.Size = new System.Drawing.Size(15, 14);
            this.LowCb.TabIndex = 8;
            this.toolTip1.SetToolTip(this.LowCb, "设定此选项，将运用>=比较运算符；否则，将运用>比较运算符");
            this.LowCb.UseVisualStyleBackColor = true;
            this.LowCb.CheckedChanged += new System.EventHandler(this.LowDtp_ValueChanged);
            // 
            // TopCb
            // 
            this.TopCb.AutoSize = true;
            this.TopCb.Location = new System.Drawing.Point(590, 5);
            this.TopCb.Name = "TopCb";
            this.TopCb.Size = new System.Drawing.Size(15, 14);
            this.TopCb.TabIndex = 9;
            this.toolTip1.SetToolTip(this.TopCb, "设定此选项，将运用>=比较运算符；否则，将运用>比较运算符");
            this.TopCb.UseVisualStyleBackColor = true;
            this.TopCb.CheckedChanged += new System.EventHandler(this.LowDtp_ValueChanged);
            // 
            // CompareByNowCb
            // 
            this.CompareByNowCb.FormattingEnabled = true;
            this.CompareByNowCb.Items.AddRange(new object[] {
            "今天",
            "昨天",
            "本周",
            "上周",
            "本月",
            "上月",
            "本年",
            "去年",
            "...",
            "...",
            "..."});
            this.CompareByNowCb.Location = new System.Drawing.Point(178, 2);
            this.CompareByNowCb.MaxDropDownItems = 14;
            this.CompareByNowCb.Name = "CompareByNowCb";
            this.CompareByNowCb.Size = new System.Drawing.Size(80, 20);
            this.CompareByNowCb.TabIndex = 11;
            this.toolTip1.SetToolTip(this.CompareByNowCb, "请选择运用当前比较的选项");
            this.CompareByNowCb.SelectedIndexChanged += new System.EventHandler(this.CompareByNowCb_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(446, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "to";
            // 
            // PreviousBtn
            // 
            this.PreviousBtn.Location = new System.Drawing.Point(270, 3);
            this.PreviousBtn.Name = "PreviousBtn";
            this.PreviousBtn.Size = new System.Drawing.Size(28, 18);
            this.PreviousBtn.TabIndex = 12;
            this.PreviousBtn.Text = "<";
            this.PreviousBtn.UseVisualStyleBackColor = true;
            this.PreviousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
            // 
            // NextBtn
            // 
            this.NextBtn.Location = new System.Drawing.Point(611, 3);
            this.NextBtn.Name = "NextBtn";
            this.NextBtn.Size = new System.Drawing.Size(28, 18);
            this.NextBtn.TabIndex = 13;
            this.NextBtn.Text = ">";
            this.NextBtn.UseVisualStyleBackColor = true;
            this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // WhereDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.NextBtn);
            this.Controls.Add(this.PreviousBtn);
            this.Controls.Add(this.CompareByNowCb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TopCb);
            this.Controls.Add(this.LowCb);
            this.Controls.Add(this.TopDtp);
            this.Controls.Add(this.LowDtp);
            this.Name = "WhereDate";
            this.Size = new System.Drawing.Size(687, 25);
            this.Text = "WhereDate";
            this.Load += new System.EventHandler(this.WhereDate_Load);
            this.Controls.SetChildIndex(this.LowDtp, 0);
            this.Controls.SetChildIndex(this.CompareCb, 0);
            this.Controls.SetChildIndex(this.TopDtp, 0);
            this.Controls.SetChildIndex(this.LowCb, 0);
            this.Controls.SetChildIndex(this.TopCb, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.CompareByNowCb, 0);
            this.Controls.SetChildIndex(this.PreviousBtn, 0);
            this.Controls.SetChildIndex(this.NextBtn, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker LowDtp;
        private System.Windows.Forms.DateTimePicker TopDtp;
        private System.Windows.Forms.CheckBox LowCb;
        private System.Windows.Forms.CheckBox TopCb;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CompareByNowCb;
        private System.Windows.Forms.Button PreviousBtn;
        private System.Windows.Forms.Button NextBtn;
    }
}
