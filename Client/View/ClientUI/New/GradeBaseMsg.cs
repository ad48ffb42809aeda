using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;

namespace View.ClientUI.New
{
    /// <summary>
    /// 年级班级: the grade list and the class list side by side, each the existing management
    /// form shown inside this page.
    /// </summary>
    public class GradeBaseMsg : Form
    {
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private GradeMngFm gradeMngFm;
        private SquadMngFm squadMngFm;

        public GradeBaseMsg()
        {
            InitializeComponent();
        }

        private void GradeBaseMsg_Load(object sender, EventArgs e)
        {
            this.gradeMngFm = new GradeMngFm();
            this.Embed(this.gradeMngFm, this.splitContainer1.Panel1);
            this.squadMngFm = new SquadMngFm();
            this.Embed(this.squadMngFm, this.splitContainer1.Panel2);
        }

        private void Embed(Form form, Control parent)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            form.Parent = parent;
            form.Show();
        }

        private void GradeBaseMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Grades and classes are base data, so the engine takes the changes up on leaving.
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.SplitterDistance = 400;
            // GradeBaseMsg
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.splitContainer1);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "GradeBaseMsg";
            this.Text = "年级班级";
            this.Load += new EventHandler(this.GradeBaseMsg_Load);
            this.FormClosing += new FormClosingEventHandler(this.GradeBaseMsg_FormClosing);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
