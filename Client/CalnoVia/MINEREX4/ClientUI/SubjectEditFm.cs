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
    /// 科目编辑. 没有 SetSubject 时新增科目; 保存成功后发出 Geted(新增) 或 Saved(修改), 以 OK 关闭.
    /// </summary>
    internal class SubjectEditFm : Form
    {
        public event EventHandler<EventArgs<EnVCSubject>> Geted;

        public event EventHandler<EventArgs<EnVCSubject>> Saved;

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

        private EnVCSubject oldSubject;

        public SubjectEditFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开本窗口的窗体, 本窗口显示在它的中间
        /// </summary>
        public Form BaseForm { get; set; }

        /// <summary>
        /// 保存后的科目
        /// </summary>
        public EnVCSubject TkSevSubject { get; private set; }

        /// <summary>
        /// 要编辑的科目; 不设置时新增
        /// </summary>
        public void SetSubject(EnVCSubject value)
        {
            this.oldSubject = value;
        }

        private void SubjectEditFm_Load(object sender, EventArgs e)
        {
            this.CenterTo(this.BaseForm);
            if (this.oldSubject != null)
            {
                this.Text = "修改科目";
                this.NameTb.Text = this.oldSubject.Name;
                this.ShortNameTb.Text = this.oldSubject.ShortName;
                this.SequenceTb.Text = this.oldSubject.Sequence;
            }
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void SubjectEditFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(this.NameTb.Text.Trim()))
            {
                ExUI.ShowErrInfo("请输入科目全称！");
                e.Cancel = true;
                return;
            }
            EnVCSubject subject = this.oldSubject == null
                ? new EnVCSubject { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId }
                : this.oldSubject.Clone();
            subject.Name = this.NameTb.Text.Trim();
            subject.ShortName = this.ShortNameTb.Text.Trim();
            subject.Sequence = this.SequenceTb.Text.Trim();
            if (this.oldSubject == null)
            {
                KeyText<EnVCSubject> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.AddSubject(subject);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                this.TkSevSubject = kt.Key;
                if (Geted != null)
                    Geted(this, new EventArgs<EnVCSubject>(kt.Key));
            }
            else
            {
                KeyText<bool> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ModifySubject(subject);
                if (!kt.Key)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                this.TkSevSubject = subject;
                if (Saved != null)
                    Saved(this, new EventArgs<EnVCSubject>(subject));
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
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 118);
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
            this.label1.Text = "科目全称：";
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
            this.label2.Text = "科目简称：";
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
            this.label3.Location = new Point(24, 82);
            this.label3.Name = "label3";
            this.label3.Text = "排序号：";
            // 
            // SequenceTb
            // 
            this.SequenceTb.Location = new Point(100, 79);
            this.SequenceTb.Name = "SequenceTb";
            this.SequenceTb.Size = new Size(200, 21);
            this.SequenceTb.TabIndex = 2;
            // 
            // SubjectEditFm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(334, 163);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameTb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShortNameTb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.SequenceTb);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubjectEditFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新增科目";
            this.FormClosing += new FormClosingEventHandler(this.SubjectEditFm_FormClosing);
            this.Load += new EventHandler(this.SubjectEditFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
