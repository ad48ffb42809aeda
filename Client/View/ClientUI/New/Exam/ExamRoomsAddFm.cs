using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// Adds several exam rooms to the current exam at once, one name per line. Names already used
    /// in the exam and repeated lines are skipped.
    /// </summary>
    public class ExamRoomsAddFm : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtNames;
        private Panel panel1;
        private Button btnOk;
        private Button btnCancel;

        public ExamRoomsAddFm()
        {
            InitializeComponent();
        }

        private void ExamRoomsAddFm_Load(object sender, EventArgs e)
        {
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var names = this.txtNames.Lines.Select(item => item.Trim()).Where(item => item.Length > 0).Distinct().ToList();
            var oldNames = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ExamRooms(false).Select(item => item.Name).ToList();
            var rooms = names.Where(item => !oldNames.Contains(item)).Select(item => new EnVCExamRoom
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId,
                Name = item
            }).ToList();
            if (rooms.Count == 0)
            {
                ExUI.ShowErrInfo("请输入新的考场名称");
                return;
            }

            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.AddExamRooms(rooms);
            if (result.Key)
                this.DialogResult = DialogResult.OK;
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.txtNames = new TextBox();
            this.panel1 = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // label1
            this.label1.Dock = DockStyle.Top;
            this.label1.Height = 30;
            this.label1.Text = "考场名称（每行一个）：";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // txtNames
            this.txtNames.Dock = DockStyle.Fill;
            this.txtNames.Multiline = true;
            this.txtNames.ScrollBars = ScrollBars.Vertical;
            this.txtNames.Name = "txtNames";
            // panel1
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 45;
            // btnOk
            this.btnOk.Location = new Point(120, 10);
            this.btnOk.Size = new Size(80, 28);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // btnCancel
            this.btnCancel.Location = new Point(210, 10);
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // ExamRoomsAddFm
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(310, 360);
            this.Controls.Add(this.txtNames);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 10F);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExamRoomsAddFm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加考场";
            this.Load += new EventHandler(this.ExamRoomsAddFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
