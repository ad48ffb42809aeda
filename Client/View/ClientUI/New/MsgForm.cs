using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace View.ClientUI.New
{
    /// <summary>
    /// Small modeless window that shows the step a long operation is at. Setting Msg repaints the
    /// text at once, so it shows while the caller keeps the UI thread busy.
    /// </summary>
    public class MsgForm : Form
    {
        private IContainer components = null;
        private Label MsgLab;

        public MsgForm()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Msg
        {
            get { return MsgLab.Text; }
            set
            {
                MsgLab.Text = value;
                MsgLab.Refresh();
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
            this.MsgLab = new Label();
            this.SuspendLayout();
            // 
            // MsgLab
            // 
            this.MsgLab.Dock = DockStyle.Fill;
            this.MsgLab.Name = "MsgLab";
            this.MsgLab.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // MsgForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 90);
            this.ControlBox = false;
            this.Controls.Add(this.MsgLab);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "MsgForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
