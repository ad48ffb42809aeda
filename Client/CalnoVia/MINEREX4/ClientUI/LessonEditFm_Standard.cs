using System;
using System.Collections.Generic;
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
    /// 班级标准课编辑: 一个班级、一个科目、一位教师、一个教学场所.
    /// 没有 SetInitialLesson 时新建课节; 设置 Grade 时只列出该年级的班级.
    /// 保存后发出 LessonAdded 或 LessonModified, 并以 OK 关闭.
    /// </summary>
    internal class LessonEditFm_Standard : Form
    {
        public event EventHandler<EventArgs<EnVCLesson>> LessonAdded;

        public event EventHandler<EventArgs<EnVCLesson>> LessonModified;

        private IContainer components = null;
        private Panel panel1;
        protected Button SaveAndNewBtn;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Panel panel2;
        private Label label1;
        private ComboBox SquadCb;
        private Label label2;
        private TextBox SubjectTb;
        private Button SubjectSltBtn;
        private Label label3;
        private NumericUpDown LessonActCountNud;
        private Label label4;
        private NumericUpDown DblLsnActCountNud;
        private Label label5;
        private TextBox TeacherTb;
        private Button TeacherSltBtn;
        private Label label6;
        private TextBox ClassroomTb;
        private Button ClassroomSltBtn;

        private EnVCLesson lesson;

        private EnVCLesson editingLesson;

        public LessonEditFm_Standard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开本窗口的窗体, 本窗口显示在它的中间
        /// </summary>
        public Form BaseForm { get; set; }

        /// <summary>
        /// 新建课节所在的年级; 为空时列出全部班级
        /// </summary>
        public EnVCGrade Grade { get; set; }

        /// <summary>
        /// 要编辑的课节; 不设置时新建
        /// </summary>
        public void SetInitialLesson(EnVCLesson value)
        {
            this.lesson = value;
        }

        private EnVCLesson NewLesson()
        {
            return new EnVCLesson
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                CombinedKind = LessonCombinedKind.Standard,
                LessonActCount = 4
            };
        }

        private void LessonEditFm_Standard_Load(object sender, EventArgs e)
        {
            this.CenterTo(this.BaseForm);
            // 编辑副本, 取消时调用方的课节不变.
            this.editingLesson = this.lesson == null ? NewLesson() : this.lesson.Clone();
            IList<EnVCSquad> squads = this.Grade == null
                ? VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad()
                : VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad(this.Grade.AutoId);
            this.SquadCb.DisplayMember = "Name";
            this.SquadCb.DataSource = squads;
            this.SquadCb.SelectedItem = squads.FirstOrDefault(s => s.AutoId == this.editingLesson.Squad1Id);
            this.LessonActCountNud.Value = this.editingLesson.LessonActCount;
            this.DblLsnActCountNud.Value = this.editingLesson.DblLessonActCount;
            DisplayLsnInfo();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void DisplayLsnInfo()
        {
            var viewLesson = ViewBuilder.BuilderViewLesson(this.editingLesson);
            this.SubjectTb.Text = viewLesson.SubjectNames;
            this.TeacherTb.Text = viewLesson.TeacherNames;
            this.ClassroomTb.Text = viewLesson.ClassroomNames;
        }

        private void SquadCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            EnVCSquad squad = this.SquadCb.SelectedItem as EnVCSquad;
            this.editingLesson.Squad1Id = squad == null ? 0 : squad.AutoId;
        }

        private void SubjectSltBtn_Click(object sender, EventArgs e)
        {
            EnVCSubject subject = this.editingLesson.Subject1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(this.editingLesson.Subject1Id);
            var kv = EntitySelectors.SelectSubject(null, subject, false);
            if (kv.Key && kv.Value != null)
            {
                this.editingLesson.Subject1Id = kv.Value.AutoId;
                DisplayLsnInfo();
            }
        }

        private void TeacherSltBtn_Click(object sender, EventArgs e)
        {
            var baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            EnVCSubject subject = this.editingLesson.Subject1Id == 0 ? null : baseData.TryGetSubject(this.editingLesson.Subject1Id);
            EnVCTeacher teacher = this.editingLesson.Teacher1Id == 0 ? null : baseData.TryGetTeacher(this.editingLesson.Teacher1Id);
            var kv = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, teacher, true);
            if (kv.Key)
            {
                // 清除时没有教师.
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

        private void SaveAndNewBtn_Click(object sender, EventArgs e)
        {
            if (SaveInfo())
            {
                // 保存后接着录入下一条: 保留班级和科目, 作为新课节.
                EnVCLesson next = NewLesson();
                next.Squad1Id = this.editingLesson.Squad1Id;
                next.Subject1Id = this.editingLesson.Subject1Id;
                this.lesson = null;
                this.editingLesson = next;
                DisplayLsnInfo();
            }
        }

        private void LessonEditFm_Standard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
                e.Cancel = !SaveInfo();
        }

        private bool SaveInfo()
        {
            this.editingLesson.LessonActCount = (int)this.LessonActCountNud.Value;
            this.editingLesson.DblLessonActCount = (int)this.DblLsnActCountNud.Value;
            if (this.editingLesson.Squad1Id == 0)
            {
                ExUI.ShowErrInfo("请选择班级!");
                return false;
            }
            if (this.editingLesson.Subject1Id == 0)
            {
                ExUI.ShowErrInfo("请选择科目!");
                return false;
            }
            if (this.editingLesson.LessonActCount <= 0)
            {
                ExUI.ShowErrInfo("课节数必须在1-60");
                return false;
            }
            if (this.editingLesson.DblLessonActCount * 2 > this.editingLesson.LessonActCount)
            {
                ExUI.ShowErrInfo("连堂次数不能大于课节数的一半！");
                return false;
            }

            if (this.editingLesson.AutoId == 0)
            {
                KeyText<EnVCLesson> kt = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(this.editingLesson);
                if (kt.Key == null)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    return false;
                }
                if (LessonAdded != null)
                    LessonAdded(this, new EventArgs<EnVCLesson>(kt.Key));
            }
            else
            {
                KeyText<bool> kt = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(this.editingLesson);
                if (!kt.Key)
                {
                    ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                    return false;
                }
                if (LessonModified != null)
                    LessonModified(this, new EventArgs<EnVCLesson>(this.editingLesson));
            }
            return true;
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
            this.SaveAndNewBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.SquadCb = new ComboBox();
            this.label2 = new Label();
            this.SubjectTb = new TextBox();
            this.SubjectSltBtn = new Button();
            this.label3 = new Label();
            this.LessonActCountNud = new NumericUpDown();
            this.label4 = new Label();
            this.DblLsnActCountNud = new NumericUpDown();
            this.label5 = new Label();
            this.TeacherTb = new TextBox();
            this.TeacherSltBtn = new Button();
            this.label6 = new Label();
            this.ClassroomTb = new TextBox();
            this.ClassroomSltBtn = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.LessonActCountNud)).BeginInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveAndNewBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 205);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(444, 53);
            this.panel1.TabIndex = 1;
            // 
            // SaveAndNewBtn
            // 
            this.SaveAndNewBtn.Location = new Point(30, 18);
            this.SaveAndNewBtn.Name = "SaveAndNewBtn";
            this.SaveAndNewBtn.Size = new Size(75, 23);
            this.SaveAndNewBtn.TabIndex = 0;
            this.SaveAndNewBtn.Text = "保存并新建";
            this.SaveAndNewBtn.UseVisualStyleBackColor = true;
            this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(356, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 2;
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
            this.OkBtn.TabIndex = 1;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.SquadCb);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.SubjectTb);
            this.panel2.Controls.Add(this.SubjectSltBtn);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.LessonActCountNud);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.DblLsnActCountNud);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.TeacherTb);
            this.panel2.Controls.Add(this.TeacherSltBtn);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.ClassroomTb);
            this.panel2.Controls.Add(this.ClassroomSltBtn);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(444, 205);
            this.panel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 23);
            this.label1.Name = "label1";
            this.label1.Text = "班级：";
            // 
            // SquadCb
            // 
            this.SquadCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SquadCb.Location = new Point(110, 20);
            this.SquadCb.Name = "SquadCb";
            this.SquadCb.Size = new Size(260, 20);
            this.SquadCb.TabIndex = 1;
            this.SquadCb.SelectionChangeCommitted += new EventHandler(this.SquadCb_SelectionChangeCommitted);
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
            // SubjectSltBtn
            // 
            this.SubjectSltBtn.Location = new Point(380, 48);
            this.SubjectSltBtn.Name = "SubjectSltBtn";
            this.SubjectSltBtn.Size = new Size(29, 21);
            this.SubjectSltBtn.TabIndex = 2;
            this.SubjectSltBtn.Text = "...";
            this.SubjectSltBtn.UseVisualStyleBackColor = true;
            this.SubjectSltBtn.Click += new EventHandler(this.SubjectSltBtn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(30, 81);
            this.label3.Name = "label3";
            this.label3.Text = "课节数：";
            // 
            // LessonActCountNud
            // 
            this.LessonActCountNud.Location = new Point(110, 78);
            this.LessonActCountNud.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.LessonActCountNud.Name = "LessonActCountNud";
            this.LessonActCountNud.Size = new Size(100, 21);
            this.LessonActCountNud.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(30, 110);
            this.label4.Name = "label4";
            this.label4.Text = "连堂次数：";
            // 
            // DblLsnActCountNud
            // 
            this.DblLsnActCountNud.Location = new Point(110, 107);
            this.DblLsnActCountNud.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.DblLsnActCountNud.Name = "DblLsnActCountNud";
            this.DblLsnActCountNud.Size = new Size(100, 21);
            this.DblLsnActCountNud.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(30, 139);
            this.label5.Name = "label5";
            this.label5.Text = "教师：";
            // 
            // TeacherTb
            // 
            this.TeacherTb.BackColor = SystemColors.Window;
            this.TeacherTb.Location = new Point(110, 136);
            this.TeacherTb.Name = "TeacherTb";
            this.TeacherTb.ReadOnly = true;
            this.TeacherTb.Size = new Size(260, 21);
            this.TeacherTb.TabStop = false;
            // 
            // TeacherSltBtn
            // 
            this.TeacherSltBtn.Location = new Point(380, 135);
            this.TeacherSltBtn.Name = "TeacherSltBtn";
            this.TeacherSltBtn.Size = new Size(29, 21);
            this.TeacherSltBtn.TabIndex = 5;
            this.TeacherSltBtn.Text = "...";
            this.TeacherSltBtn.UseVisualStyleBackColor = true;
            this.TeacherSltBtn.Click += new EventHandler(this.TeacherSltBtn_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(30, 168);
            this.label6.Name = "label6";
            this.label6.Text = "教学场所：";
            // 
            // ClassroomTb
            // 
            this.ClassroomTb.BackColor = SystemColors.Window;
            this.ClassroomTb.Location = new Point(110, 165);
            this.ClassroomTb.Name = "ClassroomTb";
            this.ClassroomTb.ReadOnly = true;
            this.ClassroomTb.Size = new Size(260, 21);
            this.ClassroomTb.TabStop = false;
            // 
            // ClassroomSltBtn
            // 
            this.ClassroomSltBtn.Location = new Point(380, 164);
            this.ClassroomSltBtn.Name = "ClassroomSltBtn";
            this.ClassroomSltBtn.Size = new Size(29, 21);
            this.ClassroomSltBtn.TabIndex = 6;
            this.ClassroomSltBtn.Text = "...";
            this.ClassroomSltBtn.UseVisualStyleBackColor = true;
            this.ClassroomSltBtn.Click += new EventHandler(this.ClassroomSltBtn_Click);
            // 
            // LessonEditFm_Standard
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new Size(444, 258);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonEditFm_Standard";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "标准课";
            this.FormClosing += new FormClosingEventHandler(this.LessonEditFm_Standard_FormClosing);
            this.Load += new EventHandler(this.LessonEditFm_Standard_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.LessonActCountNud)).EndInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
