namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    partial class Step4_Schedule1_Pre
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
            this.components = new System.ComponentModel.Container();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.preSchedulePanel1 = new CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre.PreSchedulePanel();
            this.SuspendLayout();
            // 
            // toolStrip4
            // 
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(583, 25);
            this.toolStrip4.TabIndex = 19;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // preSchedulePanel1
            // 
            this.preSchedulePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preSchedulePanel1.Location = new System.Drawing.Point(0, 25);
            this.preSchedulePanel1.Name = "preSchedulePanel1";
            this.preSchedulePanel1.Size = new System.Drawing.Size(583, 443);
            this.preSchedulePanel1.TabIndex = 20;
            // 
            // Step4_Schedule1_Pre
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 468);
            this.Controls.Add(this.preSchedulePanel1);
            this.Controls.Add(this.toolStrip4);
            this.Name = "Step4_Schedule1_Pre";
            this.Text = "课表排置(预排)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Step4_Schedule1_Pre_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ToolStrip toolStrip4;
        public System.Windows.Forms.ToolTip toolTip1;
        private S4_Schedule1_Pre.PreSchedulePanel preSchedulePanel1;
    }
}
