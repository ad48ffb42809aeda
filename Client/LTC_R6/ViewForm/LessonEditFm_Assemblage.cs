/*
 * Edits one lesson of the Assemblage combined kind in a dialog, either a new lesson or a copy of
 * OldLesson. Load builds the working lesson NewLesson, copies its counts into the spinners, binds
 * the subject, teacher and classroom lists and selects the lesson's entries. The class selector
 * button rewrites NewLesson's class ids. SaveLesson reads the remaining controls into NewLesson,
 * validates them, and adds or modifies the lesson through the solution's lesson manager. It runs
 * when the form closes with DialogResult.OK and from the save-and-new button; NewLesson is shared
 * by all handlers, so none of them may run before Load.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LTC_R6.ViewForm
{
    /// <summary>
    /// 课程编辑
    /// </summary>
    class LessonEditFm_Assemblage : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Panel panel2;
        private Button SquadSltBtn;
        private Label label4;
        private NumericUpDown DblLsnActCountNud;
        private Label label6;
        private Label label5;
        private Label label2;
        private Label label1;
        private Label label3;
        private NumericUpDown LessonActCountNud;
        private TextBox SquadLab;
        private NumericUpDown DblLsnActLengthNud;
        private Label label7;
        private ComboBox cbTeacher;
        private ComboBox cbClassroom;
        private ComboBox cbSubject;
        protected Button SaveAndNewBtn;

        /// <summary>
        /// Set by the caller before showing. Null means a new lesson is added. Otherwise NewLesson
        /// edits a clone, and this stays as the baseline for the unchanged check in SaveLesson.
        /// </summary>
        public EnVCLesson OldLesson = null;
        /// <summary>
        /// Working lesson that the controls are read into and written from. It stays null until
        /// Load runs, and SaveAndNewBtn_Click replaces it after each successful save.
        /// </summary>
        private EnVCLesson NewLesson = null;

        public LessonEditFm_Assemblage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// NewLesson is built first because the spinner assignments and InitComboxSelect both read
        /// its values.
        /// </summary>
        private void LessonEditFm_Assemblage_Load(object sender, EventArgs e)
        {
            if (OldLesson == null)
            {
                NewLesson = new EnVCLesson
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        CombinedKind = LessonCombinedKind.Assemblage,
                        LessonActCount = 4
                    };
            }
            else
            {
                NewLesson = OldLesson.Clone();
            }

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            // LessonActCountNud keeps the default 0 to 100 and DblLsnActCountNud allows 0 to 15,
            // so stored counts must fit those ranges.
            LessonActCountNud.Value = NewLesson.LessonActCount;
            DblLsnActCountNud.Value = NewLesson.DblLessonActCount;
            // Setting Value raises ValueChanged only when the value changes, so this call syncs
            // the length spinner even when the loaded count equals the current one.
            DblLsnActCountNud_ValueChanged(null, null);

            // Assigning a non-empty DataSource selects its first item, which stays selected when
            // InitComboxSelect finds no match. Each item's AutoId is the value InitComboxSelect
            // compares and SaveLesson stores.
            cbSubject.DataSource = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            cbSubject.ValueMember = "AutoId";
            cbSubject.DisplayMember = "Text";

            cbTeacher.DataSource = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher();
            cbTeacher.ValueMember = "AutoId";
            cbTeacher.DisplayMember = "Text";

            cbClassroom.DataSource = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom();
            cbClassroom.ValueMember = "AutoId";
            cbClassroom.DisplayMember = "Text";

            // This must run after the DataSource assignments, because the loops below search the
            // bound Items.
            InitComboxSelect(NewLesson);

            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Puts the lesson's subject, teacher and classroom ids and its class names into the
        /// controls. Each loop scans every item without stopping, so if two items share an AutoId
        /// the later one ends up selected. ViewBuilder is used here only for the class name text.
        /// </summary>
        private void InitComboxSelect(EnVCLesson enVCLesson)
        {
            ViewLesson viewLesson = ViewBuilder.BuilderViewLesson(enVCLesson, null, 0);

            // If no item matches, the selection the binding already made stays.
            foreach (object obj in cbSubject.Items)
            {
                // The type test skips items that are not subjects, so the cast after it cannot
                // fail.
                if (obj is EnVCSubject && (obj as EnVCSubject).AutoId == enVCLesson.Subject1Id)
                {
                    cbSubject.SelectedItem = obj;
                }
            }

            SquadLab.Text = viewLesson.SquadNames;

            foreach (object obj in cbTeacher.Items)
            {
                if (obj is EnVCTeacher && (obj as EnVCTeacher).AutoId == enVCLesson.Teacher1Id)
                {
                    cbTeacher.SelectedItem = obj;
                }
            }

            foreach (object obj in cbClassroom.Items)
            {
                if (obj is EnVCClassroom && (obj as EnVCClassroom).AutoId == enVCLesson.Classroom1Id)
                {
                    cbClassroom.SelectedItem = obj;
                }
            }
        }

        private void SquadSltBtn_Click(object sender, EventArgs e)
        {
            List<EnVCSquad> allSquadList = new List<EnVCSquad>();

            // Only the ids are known here, so each entity carries just AutoId to the selector as
            // the current choice.
            foreach (long SquadId in NewLesson.EachSquadId())
            {
                allSquadList.Add(new EnVCSquad { AutoId = SquadId });
            }

            IList<EnVCSquad> releSquadList = EntitySelectors.SelectSquads(null, EntityTreeTarget.LessonEdit, allSquadList, 12);

            // A null result leaves the class selection unchanged.
            if (releSquadList != null)
            {
                // The selector's result replaces the whole class list; the ids are not merged with
                // the earlier ones.
                List<long> squadIdList = new List<long>();
                foreach (EnVCSquad item in releSquadList)
                {
                    squadIdList.Add(item.AutoId);
                }
                NewLesson.ExSquadIdList = squadIdList;

                // The view is rebuilt from NewLesson so the text shows the names for the ids just
                // stored.
                SquadLab.Text = ViewBuilder.BuilderViewLesson(NewLesson, null, 0).SquadNames;
            }
        }

        /// <summary>
        /// InitializeComponent creates this button with Visible set to false. On a failed save
        /// nothing is reset, so the user's input stays for correction.
        /// </summary>
        private void SaveAndNewBtn_Click(object sender, EventArgs e)
        {
            if (SaveLesson())
            {
                // OldLesson is cleared so the unchanged check cannot skip saving. The fresh lesson
                // has AutoId 0, so it goes through AddLesson. The spinners keep their previous
                // values and are read again on the next save.
                OldLesson = null;
                NewLesson = new EnVCLesson
                {
                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                    CombinedKind = LessonCombinedKind.Assemblage,
                    LessonActCount = 4
                };
                // Only the combo boxes and class text are refreshed; a combo keeps its current
                // selection when no item matches the new lesson's ids.
                InitComboxSelect(NewLesson);
            }
        }

        /// <summary>
        /// Any other DialogResult, such as Cancel from CancelBtn, closes without saving and drops
        /// NewLesson.
        /// </summary>
        private void LessonEditFm_Assemblage_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // OkBtn carries DialogResult.OK, so OK always closes the form. A failed save
                // cancels the close and keeps the user's input open for correction.
                e.Cancel = !SaveLesson();
            }
        }

        /// <summary>
        /// Returns true when the lesson was stored or found unchanged, and false after showing a
        /// message. Spinner values go into NewLesson first so the count checks see them. Checks run
        /// in order: subject, classes, counts, unchanged test, teacher, classroom. A failed check
        /// leaves earlier writes on NewLesson, and the next call overwrites them.
        /// </summary>
        private bool SaveLesson()
        {
            NewLesson.LessonActCount = (int)LessonActCountNud.Value;
            NewLesson.DblLessonActCount = (int)DblLsnActCountNud.Value;

            if (cbSubject.SelectedItem == null)
            {
                ExUI.ShowErrInfo("科目不能为空");
                return false;
            }
            // The subject is kept both as a one-item list and as Subject1Id, which
            // InitComboxSelect reads back.
            NewLesson.ExSubjectIdList = new List<long> { ((EnVCSubject)cbSubject.SelectedItem).AutoId };
            NewLesson.Subject1Id = ((EnVCSubject)cbSubject.SelectedItem).AutoId;
            // An item with id 0 counts as no subject.
            if (NewLesson.Subject1Id == 0)
            {
                ExUI.ShowErrInfo("科目不能为空");
                return false;
            }
            if (NewLesson.SquadCount == 0)
            {
                ExUI.ShowErrInfo("班级不能为空");
                return false;
            }
            // Weekly periods must be between 1 and 60.
            if (NewLesson.LessonActCount <= 0 || NewLesson.LessonActCount > 60)
            {
                ExUI.ShowErrInfo("周课时应在1到" + 60);
                return false;
            }
            // At most half the weekly periods may be doubles. For example, 4 weekly periods allow
            // up to 2 doubles, and 3 doubles would need at least 6.
            if (NewLesson.DblLessonActCount*2 > NewLesson.LessonActCount)
            {
                ExUI.ShowErrInfo("双周课时不能大于一半的总课时。");
                return false;
            }


            // When editing, if CompProperty reports NewLesson equal to OldLesson, this returns
            // success without checking teacher or classroom and without saving.
            if (OldLesson != null && ExClone.CompProperty(OldLesson, NewLesson))
            {
                return true;
            }

            if (cbTeacher.SelectedItem == null)
            {
                ExUI.ShowErrInfo("教师不能为空");
                return false;
            }
            NewLesson.ExTeacherIdList = new List<long> { ((EnVCTeacher)cbTeacher.SelectedItem).AutoId };

            if (cbClassroom.SelectedItem == null)
            {
                ExUI.ShowErrInfo("教室不能为空");
                return false;
            }
            NewLesson.ExClassroomIdList = new List<long> { ((EnVCClassroom)cbClassroom.SelectedItem).AutoId };

            // Set again so a cloned lesson is always stored as Assemblage, whatever kind it
            // carried.
            NewLesson.CombinedKind = LessonCombinedKind.Assemblage;

            // An AutoId of 0 marks a lesson not yet stored.
            if (NewLesson.AutoId == 0)
            {
                // A null Key signals failure, and Text carries the reason shown to the user.
                KeyText<EnVCLesson> result = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(NewLesson);
                if (result.Key == null)
                {
                    ExUI.ShowErrInfo("新增班级课程失败，原因：" + result.Text);
                    return false;
                }
            }
            else
            {
                // Key false signals failure, with the reason in Text.
                KeyText<bool> result = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(NewLesson,true);
                if (result.Key == false)
                {
                    ExUI.ShowErrInfo("修改班级课程失败，原因：" + result.Text);
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel1, docked at the bottom, holds the three buttons, and panel2 fills
        /// the rest with the fields. OkBtn and CancelBtn carry DialogResult OK and Cancel, which
        /// close a form shown with ShowDialog. Among the fields, only DblLsnActCountNud raises a
        /// handler; the length spinner has none of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.SaveAndNewBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel2 = new Panel();
            this.cbTeacher = new ComboBox();
            this.cbClassroom = new ComboBox();
            this.cbSubject = new ComboBox();
            this.DblLsnActLengthNud = new NumericUpDown();
            this.label7 = new Label();
            this.DblLsnActCountNud = new NumericUpDown();
            this.LessonActCountNud = new NumericUpDown();
            this.SquadLab = new TextBox();
            this.SquadSltBtn = new Button();
            this.label4 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.DblLsnActLengthNud)).BeginInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
            ((ISupportInitialize)(this.LessonActCountNud)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveAndNewBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 221);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(599, 77);
            this.panel1.TabIndex = 49;
            // 
            // SaveAndNewBtn
            // 
            this.SaveAndNewBtn.Location = new Point(532, 24);
            this.SaveAndNewBtn.Name = "SaveAndNewBtn";
            this.SaveAndNewBtn.Size = new Size(134, 40);
            this.SaveAndNewBtn.TabIndex = 9;
            this.SaveAndNewBtn.Text = "保存并新建";
            this.SaveAndNewBtn.UseVisualStyleBackColor = true;
            this.SaveAndNewBtn.Visible = false;
            this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(285, 15);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(110, 40);
            this.CancelBtn.TabIndex = 11;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(170, 15);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(108, 40);
            this.OkBtn.TabIndex = 10;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbTeacher);
            this.panel2.Controls.Add(this.cbClassroom);
            this.panel2.Controls.Add(this.cbSubject);
            this.panel2.Controls.Add(this.DblLsnActLengthNud);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.DblLsnActCountNud);
            this.panel2.Controls.Add(this.LessonActCountNud);
            this.panel2.Controls.Add(this.SquadLab);
            this.panel2.Controls.Add(this.SquadSltBtn);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(599, 221);
            this.panel2.TabIndex = 62;
            // 
            // cbTeacher
            // 
            this.cbTeacher.FormattingEnabled = true;
            this.cbTeacher.Location = new Point(120, 152);
            this.cbTeacher.Margin = new Padding(2);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new Size(381, 25);
            this.cbTeacher.TabIndex = 79;
            // 
            // cbClassroom
            // 
            this.cbClassroom.FormattingEnabled = true;
            this.cbClassroom.Location = new Point(120, 182);
            this.cbClassroom.Margin = new Padding(2);
            this.cbClassroom.Name = "cbClassroom";
            this.cbClassroom.Size = new Size(381, 25);
            this.cbClassroom.TabIndex = 78;
            // 
            // cbSubject
            // 
            this.cbSubject.FormattingEnabled = true;
            this.cbSubject.Location = new Point(120, 66);
            this.cbSubject.Margin = new Padding(2);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new Size(381, 25);
            this.cbSubject.TabIndex = 77;
            // 
            // DblLsnActLengthNud
            // 
            this.DblLsnActLengthNud.Location = new Point(359, 121);
            this.DblLsnActLengthNud.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.DblLsnActLengthNud.Name = "DblLsnActLengthNud";
            this.DblLsnActLengthNud.Size = new Size(140, 23);
            this.DblLsnActLengthNud.TabIndex = 75;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new Point(282, 125);
            this.label7.Name = "label7";
            this.label7.Size = new Size(68, 17);
            this.label7.TabIndex = 76;
            this.label7.Text = "连堂节数：";
            // 
            // DblLsnActCountNud
            // 
            this.DblLsnActCountNud.Location = new Point(120, 121);
            this.DblLsnActCountNud.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
            this.DblLsnActCountNud.Name = "DblLsnActCountNud";
            this.DblLsnActCountNud.Size = new Size(140, 23);
            this.DblLsnActCountNud.TabIndex = 4;
            this.DblLsnActCountNud.ValueChanged += new EventHandler(this.DblLsnActCountNud_ValueChanged);
            // 
            // LessonActCountNud
            // 
            this.LessonActCountNud.Location = new Point(120, 93);
            this.LessonActCountNud.Name = "LessonActCountNud";
            this.LessonActCountNud.Size = new Size(140, 23);
            this.LessonActCountNud.TabIndex = 3;
            // 
            // SquadLab
            // 
            this.SquadLab.BackColor = SystemColors.Window;
            this.SquadLab.Location = new Point(120, 37);
            this.SquadLab.Name = "SquadLab";
            this.SquadLab.ReadOnly = true;
            this.SquadLab.Size = new Size(381, 23);
            this.SquadLab.TabIndex = 0;
            this.SquadLab.TabStop = false;
            // 
            // SquadSltBtn
            // 
            this.SquadSltBtn.BackColor = Color.White;
            this.SquadSltBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SquadSltBtn.Location = new Point(507, 37);
            this.SquadSltBtn.Name = "SquadSltBtn";
            this.SquadSltBtn.Size = new Size(48, 23);
            this.SquadSltBtn.TabIndex = 5;
            this.SquadSltBtn.Text = "选择";
            this.SquadSltBtn.UseVisualStyleBackColor = false;
            this.SquadSltBtn.Click += new EventHandler(this.SquadSltBtn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(43, 122);
            this.label4.Name = "label4";
            this.label4.Size = new Size(68, 17);
            this.label4.TabIndex = 74;
            this.label4.Text = "连堂次数：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new Point(43, 183);
            this.label6.Name = "label6";
            this.label6.Size = new Size(68, 17);
            this.label6.TabIndex = 71;
            this.label6.Text = "上课教室：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new Point(43, 152);
            this.label5.Name = "label5";
            this.label5.Size = new Size(68, 17);
            this.label5.TabIndex = 69;
            this.label5.Text = "任课教师：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(47, 38);
            this.label2.Name = "label2";
            this.label2.Size = new Size(68, 17);
            this.label2.TabIndex = 67;
            this.label2.Text = "上课班级：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(46, 66);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 17);
            this.label1.TabIndex = 65;
            this.label1.Text = "课程科目：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(56, 94);
            this.label3.Name = "label3";
            this.label3.Size = new Size(56, 17);
            this.label3.TabIndex = 63;
            this.label3.Text = "周课时：";
            // 
            // LessonEditFm_Assemblage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(599, 298);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonEditFm_Assemblage";
            this.Text = "课程编辑";
            this.FormClosing += new FormClosingEventHandler(this.LessonEditFm_Assemblage_FormClosing);
            this.Load += new EventHandler(this.LessonEditFm_Assemblage_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((ISupportInitialize)(this.DblLsnActLengthNud)).EndInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
            ((ISupportInitialize)(this.LessonActCountNud)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Empty: saving for OK happens in the FormClosing handler, which the button's DialogResult
        /// brings about by closing the form.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
        }

        private void DblLsnActCountNud_ValueChanged(object sender, EventArgs e)
        {
            // A double period spans at least 2 periods, so the length is raised to 2 whenever
            // doubles are requested. It is disabled when there are none.
            if (DblLsnActCountNud.Value > 0)
            {
                // A length already 2 or more is kept, and disabling in the else branch keeps the
                // value shown.
                if (DblLsnActLengthNud.Value < 2)
                {
                    DblLsnActLengthNud.Value = 2;
                }

                DblLsnActLengthNud.Enabled = true;
            }
            else
            {
                DblLsnActLengthNud.Enabled = false;
            }
        }
    }
}
