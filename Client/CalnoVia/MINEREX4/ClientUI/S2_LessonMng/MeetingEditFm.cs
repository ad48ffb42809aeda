using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    /// <summary>
    /// 教研活动(会议)编辑: 名称、参加教师、场地、时间和备注.
    /// 没有 OldValue 时新增; 保存后调用 AfterAddValue 或 AfterModityValue, 以 OK 关闭.
    /// </summary>
    public class MeetingEditFm : Form
    {
        private IContainer components = null;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Panel panel2;
        private Label label1;
        private TextBox NameTb;
        private Label label2;
        private TextBox MemberTb;
        private Button MemberSltBtn;
        private Label label3;
        private TextBox ClassroomTb;
        private Button ClassroomSltBtn;
        private Label label4;
        private TextBox RemarkTb;
        private AbsTimeEditPanel MeetingTimeEdit;

        private EnVCMeetingEx editingValue;

        public MeetingEditFm()
        {
            InitializeComponent();
            MeetingTimeEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
            MeetingTimeEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
            MeetingTimeEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        }

        /// <summary>
        /// 要修改的会议; 不设置时新增
        /// </summary>
        public EnVCMeetingEx OldValue { get; set; }

        /// <summary>
        /// 新增成功后调用
        /// </summary>
        public EventHandler<EventArgs<EnVCMeetingEx>> AfterAddValue { get; set; }

        /// <summary>
        /// 修改成功后调用
        /// </summary>
        public EventHandler<EventArgs<EnVCMeetingEx>> AfterModityValue { get; set; }

        private void MeetingEditFm_Load(object sender, EventArgs e)
        {
            // 编辑副本, 取消时调用方的会议不变.
            this.editingValue = this.OldValue == null
                ? new EnVCMeetingEx { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, ExTimes = new List<VcTime>(), ExMembeies = new List<long>() }
                : this.OldValue.Clone();
            if (this.OldValue != null)
                this.Text = "修改教研活动";
            this.NameTb.Text = this.editingValue.Name;
            this.RemarkTb.Text = this.editingValue.Remark;
            this.MeetingTimeEdit.SetSelectedTimes(this.editingValue.ExTimes);
            DisplayMembers();
            DisplayClassroom();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void DisplayMembers()
        {
            DataProviderBaseData baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            List<string> names = new List<string>();
            if (this.editingValue.ExMembeies != null)
            {
                foreach (long id in this.editingValue.ExMembeies)
                {
                    EnVCTeacher teacher = baseData.TryGetTeacher(id);
                    if (teacher != null)
                        names.Add(teacher.Name);
                }
            }
            this.MemberTb.Text = string.Join(",", names.ToArray());
        }

        private void DisplayClassroom()
        {
            EnVCClassroom classroom = this.editingValue.ClassroomId == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(this.editingValue.ClassroomId);
            this.ClassroomTb.Text = classroom == null ? null : classroom.Name;
        }

        private void MemberSltBtn_Click(object sender, EventArgs e)
        {
            List<EnVCTeacher> selected = new List<EnVCTeacher>();
            if (this.editingValue.ExMembeies != null)
            {
                foreach (long id in this.editingValue.ExMembeies)
                    selected.Add(new EnVCTeacher { AutoId = id });
            }
            IList<EnVCTeacher> teachers = EntitySelectors.SelectTeachers(null, EntityTreeTarget.LessonEdit, null, selected, 0);
            if (teachers != null)
            {
                List<long> ids = new List<long>();
                foreach (EnVCTeacher teacher in teachers)
                    ids.Add(teacher.AutoId);
                this.editingValue.ExMembeies = ids;
                DisplayMembers();
            }
        }

        private void ClassroomSltBtn_Click(object sender, EventArgs e)
        {
            EnVCClassroom classroom = this.editingValue.ClassroomId == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(this.editingValue.ClassroomId);
            var kv = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, classroom, true);
            if (kv.Key)
            {
                this.editingValue.ClassroomId = kv.Value == null ? 0 : kv.Value.AutoId;
                DisplayClassroom();
            }
        }

        private void MeetingEditFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(this.NameTb.Text.Trim()))
            {
                ExUI.ShowErrInfo("请输入教研活动名称！");
                e.Cancel = true;
                return;
            }
            this.editingValue.Name = this.NameTb.Text.Trim();
            this.editingValue.Remark = this.RemarkTb.Text;
            this.editingValue.ExTimes = new List<VcTime>(this.MeetingTimeEdit.GetAllSelect());
            if (this.OldValue == null)
            {
                KeyText<EnVCMeetingEx> kt = VC4WinFmApp.SolutionEngine.LessonMng.AddMeeting(this.editingValue);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo("会议保存失败：" + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (AfterAddValue != null)
                    AfterAddValue(this, new EventArgs<EnVCMeetingEx>(kt.Key));
            }
            else
            {
                KeyText<bool> kt = VC4WinFmApp.SolutionEngine.LessonMng.ModifyMeeting(this.editingValue);
                if (!kt.Key)
                {
                    ExUI.ShowErrInfo("会议保存失败：" + kt.Text);
                    e.Cancel = true;
                    return;
                }
                if (AfterModityValue != null)
                    AfterModityValue(this, new EventArgs<EnVCMeetingEx>(this.editingValue));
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
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.NameTb = new TextBox();
            this.label2 = new Label();
            this.MemberTb = new TextBox();
            this.MemberSltBtn = new Button();
            this.label3 = new Label();
            this.ClassroomTb = new TextBox();
            this.ClassroomSltBtn = new Button();
            this.label4 = new Label();
            this.RemarkTb = new TextBox();
            this.MeetingTimeEdit = new AbsTimeEditPanel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 436);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(584, 45);
            this.panel1.TabIndex = 2;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(496, 12);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(424, 12);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.NameTb);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.MemberTb);
            this.panel2.Controls.Add(this.MemberSltBtn);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.ClassroomTb);
            this.panel2.Controls.Add(this.ClassroomSltBtn);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.RemarkTb);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(584, 126);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Text = "名称：";
            // 
            // NameTb
            // 
            this.NameTb.Location = new Point(90, 12);
            this.NameTb.Name = "NameTb";
            this.NameTb.Size = new Size(440, 21);
            this.NameTb.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 43);
            this.label2.Name = "label2";
            this.label2.Text = "参加教师：";
            // 
            // MemberTb
            // 
            this.MemberTb.BackColor = SystemColors.Window;
            this.MemberTb.Location = new Point(90, 40);
            this.MemberTb.Name = "MemberTb";
            this.MemberTb.ReadOnly = true;
            this.MemberTb.Size = new Size(440, 21);
            this.MemberTb.TabStop = false;
            // 
            // MemberSltBtn
            // 
            this.MemberSltBtn.Location = new Point(536, 39);
            this.MemberSltBtn.Name = "MemberSltBtn";
            this.MemberSltBtn.Size = new Size(29, 21);
            this.MemberSltBtn.TabIndex = 1;
            this.MemberSltBtn.Text = "...";
            this.MemberSltBtn.UseVisualStyleBackColor = true;
            this.MemberSltBtn.Click += new EventHandler(this.MemberSltBtn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(20, 71);
            this.label3.Name = "label3";
            this.label3.Text = "场地：";
            // 
            // ClassroomTb
            // 
            this.ClassroomTb.BackColor = SystemColors.Window;
            this.ClassroomTb.Location = new Point(90, 68);
            this.ClassroomTb.Name = "ClassroomTb";
            this.ClassroomTb.ReadOnly = true;
            this.ClassroomTb.Size = new Size(440, 21);
            this.ClassroomTb.TabStop = false;
            // 
            // ClassroomSltBtn
            // 
            this.ClassroomSltBtn.Location = new Point(536, 67);
            this.ClassroomSltBtn.Name = "ClassroomSltBtn";
            this.ClassroomSltBtn.Size = new Size(29, 21);
            this.ClassroomSltBtn.TabIndex = 2;
            this.ClassroomSltBtn.Text = "...";
            this.ClassroomSltBtn.UseVisualStyleBackColor = true;
            this.ClassroomSltBtn.Click += new EventHandler(this.ClassroomSltBtn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(20, 99);
            this.label4.Name = "label4";
            this.label4.Text = "备注：";
            // 
            // RemarkTb
            // 
            this.RemarkTb.Location = new Point(90, 96);
            this.RemarkTb.Name = "RemarkTb";
            this.RemarkTb.Size = new Size(440, 21);
            this.RemarkTb.TabIndex = 3;
            // 
            // MeetingTimeEdit
            // 
            this.MeetingTimeEdit.Dock = DockStyle.Fill;
            this.MeetingTimeEdit.Location = new Point(0, 126);
            this.MeetingTimeEdit.Name = "MeetingTimeEdit";
            this.MeetingTimeEdit.Size = new Size(584, 310);
            this.MeetingTimeEdit.TabIndex = 1;
            // 
            // MeetingEditFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(584, 481);
            this.Controls.Add(this.MeetingTimeEdit);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "MeetingEditFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "新增教研活动";
            this.FormClosing += new FormClosingEventHandler(this.MeetingEditFm_FormClosing);
            this.Load += new EventHandler(this.MeetingEditFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
