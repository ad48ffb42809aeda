namespace View.ClientUI.New.Lesson
{
    partial class RefScheduleAllFm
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
            this.mainPanle = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // mainPanle
            // 
            this.mainPanle.AutoScroll = true;
            this.mainPanle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanle.Location = new System.Drawing.Point(0, 0);
            this.mainPanle.Name = "mainPanle";
            this.mainPanle.Size = new System.Drawing.Size(818, 457);
            this.mainPanle.TabIndex = 0;
            // 
            // RefScheduleAllFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 457);
            this.Controls.Add(this.mainPanle);
            this.Name = "RefScheduleAllFm";
            this.Text = "安排表";
            this.Load += new System.EventHandler(this.RefScheduleAllFm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainPanle;
    }
}
