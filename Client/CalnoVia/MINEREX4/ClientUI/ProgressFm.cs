using CalnoVia.MINEREX.Model;
using System;
using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 导入进度窗口. 调用方 Show 之后把 Progress 作为进度事件交给导入过程, 完成后 Close.
    /// </summary>
    public class ProgressFm : Form
    {
        #region UI定义

        private System.ComponentModel.IContainer components = null;
        private Label InfoLbl;
        private ProgressBar MainPb;
        private Button CancelBtn;

        #endregion

        private bool isCancel;

        public ProgressFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 进度事件: 显示进度, 并把取消请求交回导入过程
        /// </summary>
        public void Progress(object sender, ProgressEventArgs e)
        {
            this.MainPb.Maximum = e.ProgressMaximum;
            // 导入过程报告的进度可能超过它给出的最大值.
            this.MainPb.Value = Math.Min(e.Progress, e.ProgressMaximum);
            if (e.ProgressInfo != null)
                this.InfoLbl.Text = e.ProgressInfo;
            // 导入在界面线程上运行, 这里让窗口重绘并响应取消按钮.
            Application.DoEvents();
            e.Cancel = this.isCancel;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            this.isCancel = true;
            this.CancelBtn.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.InfoLbl = new System.Windows.Forms.Label();
            this.MainPb = new System.Windows.Forms.ProgressBar();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // InfoLbl
            // 
            this.InfoLbl.AutoSize = true;
            this.InfoLbl.Location = new System.Drawing.Point(12, 15);
            this.InfoLbl.Name = "InfoLbl";
            this.InfoLbl.Size = new System.Drawing.Size(0, 12);
            this.InfoLbl.TabIndex = 0;
            // 
            // MainPb
            // 
            this.MainPb.Location = new System.Drawing.Point(12, 38);
            this.MainPb.Name = "MainPb";
            this.MainPb.Size = new System.Drawing.Size(360, 23);
            this.MainPb.TabIndex = 1;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(297, 72);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "取消(&C)";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ProgressFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 107);
            this.ControlBox = false;
            this.Controls.Add(this.InfoLbl);
            this.Controls.Add(this.MainPb);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressFm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
