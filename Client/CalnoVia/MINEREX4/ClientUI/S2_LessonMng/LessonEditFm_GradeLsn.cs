using System;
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
    /// 年级课程生成的班级课节编辑. 班级、科目和课节数来自年级课程, 这里只设置教师和教学场所.
    /// </summary>
    internal class LessonEditFm_GradeLsn : Form
    {
        public event EventHandler<EventArgs<EnVCLesson>> LessonSaved;

        private IContainer components = null;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Panel panel2;
        private Label label1;
        private TextBox SquadTb;
        private Label label2;
        private TextBox SubjectTb;
        private Label label3;
        private TextBox LessonActCountTb;
        private Label label5;
        private TextBox TeacherTb;
        private Button TeacherSltBtn;
        private Label label6;
        private TextBox ClassroomTb;
        private Button ClassroomSltBtn;

        private EnVCLesson sourceLesson;

        private EnVCLesson editingLesson;

        public LessonEditFm_GradeLsn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 要编辑的课节
        /// </summary>
        public void SetSourceLesson(EnVCLesson value)
        {
            this.sourceLesson = value;
        }

        private void LessonEditFm_GradeLsn_Load(object sender, EventArgs e)
        {
            // 编辑副本, 取消时调用方的课节不变.
            this.editingLesson = this.sourceLesson.Clone();
            this.LessonActCountTb.Text = this.editingLesson.LessonActCount + " (连堂 " + this.editingLesson.DblLessonActCount + ")";
            DisplayLsnInfo();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void DisplayLsnInfo()
        {
            var viewLesson = ViewBuilder.BuilderViewLesson(this.editingLesson);
            this.SquadTb.Text = viewLesson.SquadNames;
            this.SubjectTb.Text = viewLesson.SubjectNames;
            this.TeacherTb.Text = viewLesson.TeacherNames;
            this.ClassroomTb.Text = viewLesson.ClassroomNames;
        }

        private void TeacherSltBtn_Click(object sender, EventArgs e)
        {
            var baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            EnVCSubject subject = this.editingLesson.Subject1Id == 0 ? null : baseData.TryGetSubject(this.editingLesson.Subject1Id);
            EnVCTeacher teacher = this.editingLesson.Teacher1Id == 0 ? null : baseData.TryGetTeacher(this.editingLesson.Teacher1Id);
            var kv = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, teacher, true);
            if (kv.Key)
            {
                this.editingLesson.Teacher1Id = kv.Value == null ? 0 : kv.Value.AutoId;
                DisplayLsnInfo();
            }
        }

        private void ClassroomSltBtn_Click(object sender, EventArgs e)
        {
            EnVCClassroom classroom = this.editingLesson.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(this.editingLesson.Classroom1Id);
            var kv = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, classroom, true);
            if (kv.Key)
            {
                this.editingLesson.Classroom1Id = kv.Value == null ? 0 : kv.Value.AutoId;
                DisplayLsnInfo();
            }
        }

        private void LessonEditFm_GradeLsn_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
                return;
            KeyText<bool> kt = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(this.editingLesson);
            if (!kt.Key)
            {
                ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                e.Cancel = true;
                return;
            }
            if (LessonSaved != null)
                LessonSaved(this, new EventArgs<EnVCLesson>(this.editingLesson));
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
            this.SquadTb = new TextBox();
            this.label2 = new Label();
            this.SubjectTb = new TextBox();
            this.label3 = new Label();
            this.LessonActCountTb = new TextBox();
            this.label5 = new Label();
            this.TeacherTb = new TextBox();
            this.TeacherSltBtn = new Button();
            this.label6 = new Label();
            this.ClassroomTb = new TextBox();
            this.ClassroomSltBtn = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 176);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(444, 53);
            this.panel1.TabIndex = 1;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(356, 18);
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
            this.OkBtn.Location = new Point(284, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.SquadTb);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.SubjectTb);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.LessonActCountTb);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.TeacherTb);
            this.panel2.Controls.Add(this.TeacherSltBtn);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.ClassroomTb);
            this.panel2.Controls.Add(this.ClassroomSltBtn);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(444, 176);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 23);
            this.label1.Name = "label1";
            this.label1.Text = "班级：";
            // 
            // SquadTb
            // 
            this.SquadTb.BackColor = SystemColors.Window;
            this.SquadTb.Location = new Point(110, 20);
            this.SquadTb.Name = "SquadTb";
            this.SquadTb.ReadOnly = true;
            this.SquadTb.Size = new Size(260, 21);
            this.SquadTb.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(30, 52);
            this.label2.Name = "label2";
            this.label2.Text = "科目：";
            // 
            // SubjectTb
            // 
            this.SubjectTb.BackColor = SystemColors.Window;
            this.SubjectTb.Location = new Point(110, 49);
            this.SubjectTb.Name = "SubjectTb";
            this.SubjectTb.ReadOnly = true;
            this.SubjectTb.Size = new Size(260, 21);
            this.SubjectTb.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(30, 81);
            this.label3.Name = "label3";
            this.label3.Text = "课节数：";
            // 
            // LessonActCountTb
            // 
            this.LessonActCountTb.BackColor = SystemColors.Window;
            this.LessonActCountTb.Location = new Point(110, 78);
            this.LessonActCountTb.Name = "LessonActCountTb";
            this.LessonActCountTb.ReadOnly = true;
            this.LessonActCountTb.Size = new Size(260, 21);
            this.LessonActCountTb.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(30, 110);
            this.label5.Name = "label5";
            this.label5.Text = "教师：";
            // 
            // TeacherTb
            // 
            this.TeacherTb.BackColor = SystemColors.Window;
            this.TeacherTb.Location = new Point(110, 107);
            this.TeacherTb.Name = "TeacherTb";
            this.TeacherTb.ReadOnly = true;
            this.TeacherTb.Size = new Size(260, 21);
            this.TeacherTb.TabStop = false;
            // 
            // TeacherSltBtn
            // 
            this.TeacherSltBtn.Location = new Point(380, 106);
            this.TeacherSltBtn.Name = "TeacherSltBtn";
            this.TeacherSltBtn.Size = new Size(29, 21);
            this.TeacherSltBtn.TabIndex = 1;
            this.TeacherSltBtn.Text = "...";
            this.TeacherSltBtn.UseVisualStyleBackColor = true;
            this.TeacherSltBtn.Click += new EventHandler(this.TeacherSltBtn_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(30, 139);
            this.label6.Name = "label6";
            this.label6.Text = "教学场所：";
            // 
            // ClassroomTb
            // 
            this.ClassroomTb.BackColor = SystemColors.Window;
            this.ClassroomTb.Location = new Point(110, 136);
            this.ClassroomTb.Name = "ClassroomTb";
            this.ClassroomTb.ReadOnly = true;
            this.ClassroomTb.Size = new Size(260, 21);
            this.ClassroomTb.TabStop = false;
            // 
            // ClassroomSltBtn
            // 
            this.ClassroomSltBtn.Location = new Point(380, 135);
            this.ClassroomSltBtn.Name = "ClassroomSltBtn";
            this.ClassroomSltBtn.Size = new Size(29, 21);
            this.ClassroomSltBtn.TabIndex = 2;
            this.ClassroomSltBtn.Text = "...";
            this.ClassroomSltBtn.UseVisualStyleBackColor = true;
            this.ClassroomSltBtn.Click += new EventHandler(this.ClassroomSltBtn_Click);
            // 
            // LessonEditFm_GradeLsn
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(444, 229);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonEditFm_GradeLsn";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "年级课程课节";
            this.FormClosing += new FormClosingEventHandler(this.LessonEditFm_GradeLsn_FormClosing);
            this.Load += new EventHandler(this.LessonEditFm_GradeLsn_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
