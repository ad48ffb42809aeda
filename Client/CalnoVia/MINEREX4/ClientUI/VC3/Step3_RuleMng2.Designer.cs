namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    partial class Step3_RuleMng2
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
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.DblLessonStartTs = new System.Windows.Forms.ToolStripButton();
            this.ruleEditPanelBaseData = new CalnoVia.MINEREX4.ClientUI.S3_RuleMng.RuleEditPanel_BaseData();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DblLessonStartTs});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(713, 25);
            this.toolStrip4.TabIndex = 18;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // DblLessonStartTs
            // 
            this.DblLessonStartTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DblLessonStartTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DblLessonStartTs.Name = "DblLessonStartTs";
            this.DblLessonStartTs.Size = new System.Drawing.Size(96, 22);
            this.DblLessonStartTs.Text = "上课开时规则";
            this.DblLessonStartTs.Click += new System.EventHandler(this.DblLessonStartTs_Click);
            // 
            // ruleEditPanelBaseData
            // 
            this.ruleEditPanelBaseData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ruleEditPanelBaseData.Location = new System.Drawing.Point(0, 25);
            this.ruleEditPanelBaseData.Name = "ruleEditPanelBaseData";
            this.ruleEditPanelBaseData.Size = new System.Drawing.Size(713, 470);
            this.ruleEditPanelBaseData.TabIndex = 19;
            // 
            // Step3_RuleMng2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 495);
            this.Controls.Add(this.ruleEditPanelBaseData);
            this.Controls.Add(this.toolStrip4);
            this.Name = "Step3_RuleMng2";
            this.Text = "规则管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Step3_RuleMng2_FormClosing);
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.ToolStrip toolStrip4;
        private S3_RuleMng.RuleEditPanel_BaseData ruleEditPanelBaseData;
        private System.Windows.Forms.ToolStripButton DblLessonStartTs;
    }
}
