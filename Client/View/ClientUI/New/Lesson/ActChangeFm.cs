using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.Lesson
{
    /// <summary>
    /// 换课: gives one lesson act its own subject, teachers and classroom. The change is stored as
    /// a custom act (EnVCCustomAct) of that act; 恢复 removes it again.
    /// </summary>
    public class ActChangeFm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox ActTb;
        private TextBox SubjectTb;
        private TextBox TeacherTb;
        private TextBox ClassroomTb;
        private Button SubjectSltBtn;
        private Button TeacherSltBtn;
        private Button ClassroomSltBtn;
        private Panel panel1;
        private Button RestoreBtn;
        protected Button CancelBtn;
        protected Button OkBtn;

        private EnVCLessonAct act;
        private EnVCLesson lesson;
        private EnVCCustomAct oldCustomAct;
        private EnVCSubject subject;
        private IList<EnVCTeacher> teachers;
        private EnVCClassroom classroom;
        private bool restored;

        public ActChangeFm(EnVCLessonAct act)
        {
            this.act = act;
            InitializeComponent();
        }

        private void ActChangeFm_Load(object sender, EventArgs e)
        {
            DataProviderBaseData baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(act.LessonId);
            if (act.CustomId > 0L)
                oldCustomAct = TelriRio2.FirstOrDefault(VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(act.SolutionId), p => p.AutoId == act.CustomId);

            ViewLesson view = ViewBuilder.GetLessonView(lesson);
            ActTb.Text = act.Time.ToString() + " " + view.SquadNames + " " + view.SubjectNames + " " + view.TeacherNames;
            if (oldCustomAct != null)
            {
                subject = baseData.TryGetSubject(oldCustomAct.Subject1Id);
                teachers = baseData.TryGetTeacherList(oldCustomAct.ExTeacherIdList);
                classroom = oldCustomAct.Classroom1Id > 0 ? baseData.TryGetClassroom(oldCustomAct.Classroom1Id) : null;
            }
            else
            {
                subject = lesson.Subject1Id > 0 ? baseData.TryGetSubject(lesson.Subject1Id) : null;
                teachers = baseData.TryGetTeacherList(lesson.ExTeacherIdList);
                classroom = lesson.Classroom1Id > 0 ? baseData.TryGetClassroom(lesson.Classroom1Id) : null;
            }
            RestoreBtn.Enabled = oldCustomAct != null;
            ShowValues();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void ShowValues()
        {
            SubjectTb.Text = subject == null ? null : subject.Name;
            TeacherTb.Text = teachers == null ? null : "、".Join(teachers, (EnVCTeacher t) => t.Name);
            ClassroomTb.Text = classroom == null ? null : classroom.Name;
            OkBtn.Enabled = subject != null;
        }

        private void SubjectSltBtn_Click(object sender, EventArgs e)
        {
            var ret = EntitySelectors.SelectSubject(null, subject, false);
            if (ret.Key)
            {
                subject = ret.Value;
                ShowValues();
            }
        }

        private void TeacherSltBtn_Click(object sender, EventArgs e)
        {
            var ret = EntitySelectors.SelectTeachers(null, EntityTreeTarget.LessonEdit, subject, teachers, 0);
            if (ret != null)
            {
                teachers = ret;
                ShowValues();
            }
        }

        private void ClassroomSltBtn_Click(object sender, EventArgs e)
        {
            var ret = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, classroom, true);
            if (ret.Key)
            {
                classroom = ret.Value;
                ShowValues();
            }
        }

        /// <summary>
        /// 恢复: drops the custom act, so the act shows its own lesson again.
        /// </summary>
        private void RestoreBtn_Click(object sender, EventArgs e)
        {
            KeyText<bool> ret = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomAct(oldCustomAct);
            if (!ret.Key)
            {
                ExUI.ShowErrInfo("恢复失败：" + ret.Text);
                return;
            }
            restored = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// OK replaces the act's custom act by a new one; a failed save keeps the form open.
        /// </summary>
        private void ActChangeFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK || restored) return;

            EnVCCustomAct customAct = new EnVCCustomAct
            {
                SolutionId = act.SolutionId,
                ActId = act.AutoId,
                IsDblAct = act.IsDblAct,
                LessionId = act.LessonId,
                Squad1Id = lesson.Squad1Id,
                Subject1Id = subject.AutoId,
                Classroom1Id = classroom == null ? 0L : classroom.AutoId,
                Name = subject.Name
            };
            customAct.ExTeacherIdList = teachers == null ? null : TelriRio2.ToList(TelriRio2.Select(teachers, t => t.AutoId));

            if (oldCustomAct != null)
                VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomAct(oldCustomAct);
            KeyText<bool> ret = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.AddCustomAct(customAct);
            if (!ret.Key)
            {
                ExUI.ShowErrInfo("换课失败：" + ret.Text);
                e.Cancel = true;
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

        private void AddRow(int top, Label label, string text, TextBox textBox, Button button, EventHandler click)
        {
            label.AutoSize = true;
            label.Location = new Point(12, top + 4);
            label.Text = text;
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Location = new Point(70, top);
            textBox.ReadOnly = true;
            textBox.Size = new Size(button == null ? 346 : 300, 21);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            if (button != null)
            {
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                button.Location = new Point(376, top - 1);
                button.Size = new Size(40, 23);
                button.Text = "...";
                button.UseVisualStyleBackColor = true;
                button.Click += click;
                this.Controls.Add(button);
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.ActTb = new TextBox();
            this.SubjectTb = new TextBox();
            this.TeacherTb = new TextBox();
            this.ClassroomTb = new TextBox();
            this.SubjectSltBtn = new Button();
            this.TeacherSltBtn = new Button();
            this.ClassroomSltBtn = new Button();
            this.panel1 = new Panel();
            this.RestoreBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.AddRow(16, this.label1, "课节", this.ActTb, null, null);
            this.AddRow(48, this.label2, "科目", this.SubjectTb, this.SubjectSltBtn, new EventHandler(this.SubjectSltBtn_Click));
            this.AddRow(80, this.label3, "教师", this.TeacherTb, this.TeacherSltBtn, new EventHandler(this.TeacherSltBtn_Click));
            this.AddRow(112, this.label4, "教室", this.ClassroomTb, this.ClassroomSltBtn, new EventHandler(this.ClassroomSltBtn_Click));
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RestoreBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(428, 53);
            // 
            // RestoreBtn
            // 
            this.RestoreBtn.Location = new Point(12, 18);
            this.RestoreBtn.Name = "RestoreBtn";
            this.RestoreBtn.Size = new Size(66, 23);
            this.RestoreBtn.Text = "恢复";
            this.RestoreBtn.UseVisualStyleBackColor = true;
            this.RestoreBtn.Click += new EventHandler(this.RestoreBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(350, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(278, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // ActChangeFm
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(428, 203);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActChangeFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "换课";
            this.FormClosing += new FormClosingEventHandler(this.ActChangeFm_FormClosing);
            this.Load += new EventHandler(this.ActChangeFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
