namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataMng
{
    partial class SubjectAddSomeFm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.WizzardLab = new System.Windows.Forms.Label();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // WizzardLab
            // 
            this.WizzardLab.AutoSize = true;
            this.WizzardLab.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Bold);
            this.WizzardLab.ForeColor = System.Drawing.Color.Red;
            this.WizzardLab.Location = new System.Drawing.Point(47, 547);
            this.WizzardLab.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.WizzardLab.Name = "WizzardLab";
            this.WizzardLab.Size = new System.Drawing.Size(219, 30);
            this.WizzardLab.TabIndex = 111;
            this.WizzardLab.Text = "注：学科的各各属性追后自行添加!";
            this.WizzardLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(444, 607);
            this.CancelBtn.Margin = new System.Windows.Forms.Padding(6);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(186, 63);
            this.CancelBtn.TabIndex = 5;
            this.CancelBtn.Text = "关闭(&C)";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(231, 607);
            this.OkBtn.Margin = new System.Windows.Forms.Padding(6);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(183, 63);
            this.OkBtn.TabIndex = 4;
            this.OkBtn.Text = "添加(&A)";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(52, 34);
            this.textBox1.Margin = new System.Windows.Forms.Padding(6);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(762, 492);
            this.textBox1.TabIndex = 10;
            // 
            // SubjectAddSomeFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(865, 706);
            this.Controls.Add(this.WizzardLab);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(760, 597);
            this.Name = "SubjectAddSomeFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量添加学科";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubjectAddSomeFm_FormClosing);
            this.Load += new System.EventHandler(this.SubjectAddSomeFm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label WizzardLab;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.TextBox textBox1;
    }
}
