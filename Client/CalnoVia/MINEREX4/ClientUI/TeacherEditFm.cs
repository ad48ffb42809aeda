using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 教师编辑. 没有 SetOldTeacher 时新增教师; 保存成功后发出 AddHandle_InfoGet(新增) 或
    /// EditHandle_InfoGet(修改), 以 OK 关闭.
    /// </summary>
    internal class TeacherEditFm : Form
    {
        public event EventHandler<EventArgs<EnVCTeacher>> AddHandle_InfoGet;

        public event EventHandler<EventArgs<EnVCTeacher>> EditHandle_InfoGet;

        private IContainer components = null;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Label label1;
        private TextBox NameTb;
        private Label label2;
        private TextBox ShortNameTb;
        private Label label3;
        private TextBox SequenceTb;
        private Label label4;
        private TextBox MainSubjectTb;

        private EnVCTeacher oldTeacher;

        public TeacherEditFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开本窗口的窗体, 本窗口显示在它的中间
        /// </summary>
        public Form BaseForm { get; set; }

        /// <summary>
        /// 要编辑的教师; 不设置时新增
        /// </summary>
        public EnVCTeacher GetOldTeacher()
        {
            return this.oldTeacher;
        }

        public void SetOldTeacher(EnVCTeacher value)
        {
            this.oldTeacher = value;
        }

        private void TeacherEditFm_Load(object sender, EventArgs e)
        {
            this.CenterTo(this.BaseForm);
            if (this.oldTeacher != null)
            {
                this.Text = "修改教师";
                this.NameTb.Text = this.oldTeacher.Name;
                this.ShortNameTb.Text = this.oldTeacher.ShortName;
                this.MainSubjectTb.Text = this.oldTeacher.MainSubject;
                this.SequenceTb.Text = this.oldTeacher.Sequence;
            }
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void TeacherEditFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(this.NameTb.Text.Trim()))
            {
                ExUI.ShowErrInfo("请输入教师姓名！");
                e.Cancel = true;
                return;
            }
            EnVCTeacher teacher = this.oldTeacher == null
                ? new EnVCTeacher { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId }
                : this.oldTeacher.Clone();
            teacher.Name = this.NameTb.Text.Trim();
            teacher.ShortName = this.ShortNameTb.Text.Trim();
            teacher.MainSubject = this.MainSubjectTb.Text.Trim();
            teacher.Sequence = this.SequenceTb.Text.Trim();
            if (this.oldTeacher == null)
            {
                KeyText<EnVCTeacher> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.AddTeacher(teacher);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (AddHandle_InfoGet != null)
                    AddHandle_InfoGet(this, new EventArgs<EnVCTeacher>(kt.Key));
            }
            else
            {
                KeyText<bool> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(teacher);
                if (!kt.Key)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (EditHandle_InfoGet != null)
                    EditHandle_InfoGet(this, new EventArgs<EnVCTeacher>(teacher));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.label1 = new Label();
            this.NameTb = new TextBox();
            this.label2 = new Label();
            this.ShortNameTb = new TextBox();
            this.label3 = new Label();
            this.SequenceTb = new TextBox();
            this.label4 = new Label();
            this.MainSubjectTb = new TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 148);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(334, 45);
            this.panel1.TabIndex = 6;
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(246, 12);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(174, 12);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 22);
            this.label1.Name = "label1";
            this.label1.Text = "姓名：";
            // 
            // NameTb
            // 
            this.NameTb.Location = new Point(100, 19);
            this.NameTb.Name = "NameTb";
            this.NameTb.Size = new Size(200, 21);
            this.NameTb.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 52);
            this.label2.Name = "label2";
            this.label2.Text = "简称：";
            // 
            // ShortNameTb
            // 
            this.ShortNameTb.Location = new Point(100, 49);
            this.ShortNameTb.Name = "ShortNameTb";
            this.ShortNameTb.Size = new Size(200, 21);
            this.ShortNameTb.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(24, 112);
            this.label3.Name = "label3";
            this.label3.Text = "排序号：";
            // 
            // SequenceTb
            // 
            this.SequenceTb.Location = new Point(100, 109);
            this.SequenceTb.Name = "SequenceTb";
            this.SequenceTb.Size = new Size(200, 21);
            this.SequenceTb.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(24, 82);
            this.label4.Name = "label4";
            this.label4.Text = "主授科目：";
            // 
            // MainSubjectTb
            // 
            this.MainSubjectTb.Location = new Point(100, 79);
            this.MainSubjectTb.Name = "MainSubjectTb";
            this.MainSubjectTb.Size = new Size(200, 21);
            this.MainSubjectTb.TabIndex = 2;
            // 
            // TeacherEditFm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(334, 193);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameTb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShortNameTb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MainSubjectTb);
            this.Controls.Add(this.SequenceTb);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeacherEditFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新增教师";
            this.FormClosing += new FormClosingEventHandler(this.TeacherEditFm_FormClosing);
            this.Load += new EventHandler(this.TeacherEditFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
