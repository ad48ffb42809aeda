using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;

namespace View.ClientUI.VC3
{
    /// <summary>
    /// 备份操作: uploads the open solution's tables to the solution server, the reverse of the
    /// restore offered by ServerSolution.
    /// </summary>
    public class BackupPperationForm : Form
    {
        private IContainer components = null;
        private Label InfoLab;
        private Button BackupBtn;
        protected Button CancelBtn;

        public BackupPperationForm()
        {
            InitializeComponent();
        }

        private void BackupPperationForm_Load(object sender, EventArgs e)
        {
            InfoLab.Text = "将当前方案“" + VC4WinFmApp.SolutionEngine.Solution.Name + "”备份到方案服务器。";
        }

        private void BackupBtn_Click(object sender, EventArgs e)
        {
            BackupBtn.Enabled = false;
            Cursor = Cursors.WaitCursor;
            InfoLab.Text = "正在备份....";
            InfoLab.Refresh();
            try
            {
                VCClientAppCommon.UpdateClientApp(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(), VC4WinFmApp.SolutionEngine.BizLogic.DataPacketBuilder, VC4WinFmApp.SolutionEngine.Solution.AutoId);
                InfoLab.Text = "备份完成。";
            }
            finally
            {
                Cursor = Cursors.Default;
                BackupBtn.Enabled = true;
            }
        }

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
            this.InfoLab = new Label();
            this.BackupBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            // 
            // InfoLab
            // 
            this.InfoLab.Location = new Point(20, 20);
            this.InfoLab.Name = "InfoLab";
            this.InfoLab.Size = new Size(340, 50);
            // 
            // BackupBtn
            // 
            this.BackupBtn.Location = new Point(200, 80);
            this.BackupBtn.Name = "BackupBtn";
            this.BackupBtn.Size = new Size(75, 23);
            this.BackupBtn.Text = "备份";
            this.BackupBtn.UseVisualStyleBackColor = true;
            this.BackupBtn.Click += new EventHandler(this.BackupBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(285, 80);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(75, 23);
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // BackupPperationForm
            // 
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(380, 120);
            this.Controls.Add(this.InfoLab);
            this.Controls.Add(this.BackupBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupPperationForm";
            this.Text = "备份方案";
            this.Load += new EventHandler(this.BackupPperationForm_Load);
            this.ResumeLayout(false);
        }
    }
}
