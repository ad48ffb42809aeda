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
    /// 教学场所编辑. 没有 SetOldClassroom 时新增; 保存成功后发出 ClassroomAdded 或
    /// ClassroomModified, 以 OK 关闭.
    /// </summary>
    internal class ClassroomEditFm : Form
    {
        public event EventHandler<EventArgs<EnVCClassroom>> ClassroomAdded;

        public event EventHandler<EventArgs<EnVCClassroom>> ClassroomModified;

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
        private CheckBox IsShareCb;
        private Label label4;
        private NumericUpDown MaxShareSquadCountNud;

        private EnVCClassroom oldClassroom;

        public ClassroomEditFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开本窗口的窗体, 本窗口显示在它的中间
        /// </summary>
        public Form BaseForm { get; set; }

        /// <summary>
        /// 要编辑的教学场所; 不设置时新增
        /// </summary>
        public EnVCClassroom GetOldClassroom()
        {
            return this.oldClassroom;
        }

        public void SetOldClassroom(EnVCClassroom value)
        {
            this.oldClassroom = value;
        }

        private void ClassroomEditFm_Load(object sender, EventArgs e)
        {
            this.CenterTo(this.BaseForm);
            if (this.oldClassroom != null)
            {
                this.Text = "修改教学场所";
                this.NameTb.Text = this.oldClassroom.Name;
                this.ShortNameTb.Text = this.oldClassroom.ShortName;
                this.SequenceTb.Text = this.oldClassroom.Sequence;
                this.IsShareCb.Checked = this.oldClassroom.IsShare;
                this.MaxShareSquadCountNud.Value = Math.Max(this.oldClassroom.MaxShareSquadCount, 1);
            }
            this.MaxShareSquadCountNud.Enabled = this.IsShareCb.Checked;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void ClassroomEditFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(this.NameTb.Text.Trim()))
            {
                ExUI.ShowErrInfo("请输入教学场所名称！");
                e.Cancel = true;
                return;
            }
            EnVCClassroom classroom = this.oldClassroom == null
                ? new EnVCClassroom { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId }
                : this.oldClassroom.Clone();
            classroom.Name = this.NameTb.Text.Trim();
            classroom.ShortName = this.ShortNameTb.Text.Trim();
            classroom.Sequence = this.SequenceTb.Text.Trim();
            classroom.IsShare = this.IsShareCb.Checked;
            classroom.MaxShareSquadCount = (int)this.MaxShareSquadCountNud.Value;
            if (this.oldClassroom == null)
            {
                KeyText<EnVCClassroom> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.AddClassroom(classroom);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (ClassroomAdded != null)
                    ClassroomAdded(this, new EventArgs<EnVCClassroom>(kt.Key));
            }
            else
            {
                KeyText<bool> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ModifyClassroom(classroom);
                if (!kt.Key)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (ClassroomModified != null)
                    ClassroomModified(this, new EventArgs<EnVCClassroom>(classroom));
            }
        }

        private void IsShareCb_CheckedChanged(object sender, EventArgs e)
        {
            this.MaxShareSquadCountNud.Enabled = this.IsShareCb.Checked;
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
            this.IsShareCb = new CheckBox();
            this.label4 = new Label();
            this.MaxShareSquadCountNud = new NumericUpDown();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.MaxShareSquadCountNud)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 178);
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
            this.label1.Text = "名称：";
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
            // IsShareCb
            // 
            this.IsShareCb.AutoSize = true;
            this.IsShareCb.Location = new Point(100, 109);
            this.IsShareCb.Name = "IsShareCb";
            this.IsShareCb.TabIndex = 3;
            this.IsShareCb.Text = EnVCClassroom.CStr_IsShare;
            this.IsShareCb.UseVisualStyleBackColor = true;
            this.IsShareCb.CheckedChanged += new EventHandler(this.IsShareCb_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(24, 142);
            this.label4.Name = "label4";
            this.label4.Text = "容纳班级数：";
            // 
            // MaxShareSquadCountNud
            // 
            this.MaxShareSquadCountNud.Location = new Point(100, 139);
            this.MaxShareSquadCountNud.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.MaxShareSquadCountNud.Name = "MaxShareSquadCountNud";
            this.MaxShareSquadCountNud.Size = new Size(80, 21);
            this.MaxShareSquadCountNud.TabIndex = 4;
            this.MaxShareSquadCountNud.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ClassroomEditFm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(334, 223);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameTb);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShortNameTb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.SequenceTb);
            this.Controls.Add(this.IsShareCb);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MaxShareSquadCountNud);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClassroomEditFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新增教学场所";
            this.FormClosing += new FormClosingEventHandler(this.ClassroomEditFm_FormClosing);
            this.Load += new EventHandler(this.ClassroomEditFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.MaxShareSquadCountNud)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
