using System;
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
    /// Renames one exam room of the current exam.
    /// </summary>
    public class ExamRoomEditFm : Form
    {
        /// <summary>
        /// 要修改的考场
        /// </summary>
        public EnVCExamRoom ExamRoom { get; set; }

        private IContainer components = null;
        private Label label1;
        private TextBox txtName;
        private Button btnOk;
        private Button btnCancel;

        public ExamRoomEditFm()
        {
            InitializeComponent();
        }

        private void ExamRoomEditFm_Load(object sender, EventArgs e)
        {
            if (this.ExamRoom != null)
                this.txtName.Text = this.ExamRoom.Name;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = this.txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ExUI.ShowErrInfo("考场名称不能为空");
                return;
            }
            if (name == this.ExamRoom.Name)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            if (VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ExamRooms(false).Any(item => item.Name == name && item.AutoId != this.ExamRoom.AutoId))
            {
                ExUI.ShowErrInfo("考场名称重复");
                return;
            }

            EnVCExamRoom room = this.ExamRoom.Clone();
            room.Name = name;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ModifyExamRoom(room, false);
            if (result.Key)
            {
                this.ExamRoom = room;
                this.DialogResult = DialogResult.OK;
            }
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
            this.txtName = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 25);
            this.label1.Text = "考场名称：";
            // txtName
            this.txtName.Location = new Point(100, 21);
            this.txtName.Size = new Size(180, 25);
            this.txtName.Name = "txtName";
            // btnOk
            this.btnOk.Location = new Point(110, 70);
            this.btnOk.Size = new Size(80, 28);
            this.btnOk.Text = "确定";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // btnCancel
            this.btnCancel.Location = new Point(200, 70);
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // ExamRoomEditFm
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(310, 115);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("微软雅黑", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExamRoomEditFm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改考场";
            this.Load += new EventHandler(this.ExamRoomEditFm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
