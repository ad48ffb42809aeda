/*
 * Edits one odd/even-week lesson that pairs two classes, each side with its own subject, teacher
 * and classroom. The caller sets the original lesson, or leaves it null for a new one, and Load
 * builds the working copy EnvcLessonNew from it. Each selector button changes one id on the
 * working copy. RefreshColour then redraws the names and the example text, and refreshOkBtnEnable
 * gates the two save buttons. OkClick copies the numeric values in, validates, clears the ids of
 * sides with no subject, and then adds or modifies the lesson through the solution engine. It runs
 * from FormClosing when the result is OK, and from Save-and-new.
 */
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
    /// Dialog for one odd/even-week paired lesson. Side 1 and side 2 each hold a class, subject,
    /// teacher and classroom, and both sides are edited on a working copy.
    /// </summary>
    internal class LessonEditFm_OddEvenWeek : Form
    {
        /// <summary>
        /// Designer container, released in Dispose only when it is not null. InitializeComponent
        /// never assigns it, so Dispose skips that step.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        protected Button SaveAndNewBtn;
        protected Button CancelBtn;
        /// <summary>
        /// The designer sets this button's DialogResult to OK. A click therefore starts closing the
        /// form, and the save runs in FormClosing rather than in a Click handler.
        /// </summary>
        protected Button OkBtn;
        private Panel panel2;
        private TextBox ClassroomBTb;
        private TextBox TeacherBTb;
        private TextBox Squad2Tb;
        private Button ClassroomBSltBtn;
        private Button TeacherBSltBtn;
        private Button Squad2SltBtn;
        private Label label4;
        /// <summary>
        /// The designer sets no Maximum here, so the NumericUpDown default of 100 applies. The real
        /// limit is the half-of-lesson-count check in OkClick.
        /// </summary>
        private NumericUpDown DblLsnActCountNud;
        private Label label6;
        private Label label5;
        private Label label2;
        private Button SubjectBSltBtn;
        private Label label1;
        private TextBox SubjectBTb;
        private Label label3;
        /// <summary>
        /// The designer sets Maximum to 60 and leaves Minimum at the default of 0.
        /// </summary>
        private NumericUpDown LessonActCountNud;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private TextBox Squad1Tb;
        private TextBox SubjectATb;
        private Label label13;
        private Button SubjectASltBtn;
        private TextBox ClassroomATb;
        private Label label12;
        private TextBox TeacherATb;
        private Label label11;
        private Label label10;
        private Button ClassroomASltBtn;
        private Button Squad1SltBtn;
        private Button TeacherASltBtn;
        private Panel panel3;
        private TextBox LessonTb;
        private Button ChangeSquadBtn;
        private Button ChangeSubjectBtn;
        private Panel panel4;
        private TextBox InfoTb;

        /// <summary>
        /// Null means the dialog creates a new lesson. Load reads it to pick clone or fresh,
        /// OkClick compares against it to skip unchanged saves, and Save-and-new resets it to null.
        /// </summary>
        private EnVCLesson originalLesson;

        /// <summary>
        /// The form only builds its controls here. Call SetOriginalLesson before the form is shown,
        /// because Load reads the original lesson.
        /// </summary>
        public LessonEditFm_OddEvenWeek()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the lesson passed to SetOriginalLesson, or null after Save-and-new has reset it.
        /// </summary>
        public EnVCLesson GetOriginalLesson()
        {
            return originalLesson;
        }

        /// <summary>
        /// Passing null makes the next Load or save treat the lesson as new. A non-null lesson is
        /// cloned in Load, not edited directly.
        /// </summary>
        public void SetOriginalLesson(EnVCLesson lesson)
        {
            originalLesson = lesson;
        }

        /// <summary>
        /// Every selector, swap and save step reads and writes this object. Load replaces it and so
        /// does Save-and-new, so it must be set before any handler runs.
        /// </summary>
        private EnVCLesson EnvcLessonNew { get; set; }

        private void LessonEditFm_OddEvenWeek_Load(object sender, EventArgs e)
        {
            if (GetOriginalLesson() == null)
            {
                // A new lesson starts in the current solution, with the odd/even-week kind and a
                // default count of 4.
                EnvcLessonNew = new EnVCLesson {SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, CombinedKind = LessonCombinedKind.OddEvenWeek, LessonActCount = 4};
            }
            else
            {
                // The dialog edits a clone, so Cancel leaves the caller's lesson as it was. The
                // original is used afterwards to detect whether anything changed.
                EnvcLessonNew = GetOriginalLesson().Clone();
            }
            // Names must be shown before the OK state is computed. Both depend only on the working
            // copy, which is already set at this point.
            RefreshColour();

            // The numeric controls are filled from the working copy here and read back only in
            // OkClick. The lesson-count control's Maximum of 60 matches the range check there.
            LessonActCountNud.Value = EnvcLessonNew.LessonActCount;
            // Assigning Value outside Minimum..Maximum makes NumericUpDown throw. The stored
            // lesson counts must therefore fit the designer ranges.
            DblLsnActCountNud.Value = EnvcLessonNew.DblLessonActCount;
            // A cloned lesson that already has a class and a subject starts with OK enabled. A new
            // lesson starts with OK disabled.
            refreshOkBtnEnable();
            // This object is created for its side effects on the form and is not kept.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// This refreshes every name box and the explanatory text from the working copy. Call it
        /// after any id changes.
        /// </summary>
        private void RefreshColour()
        {
            // An id of 0 means nothing is chosen on that side. In that case the lookup is skipped
            // and the text box shows empty.
            var squadA = EnvcLessonNew.Squad1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(EnvcLessonNew.Squad1Id);
            var squadB = EnvcLessonNew.Squad2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(EnvcLessonNew.Squad2Id);
            Squad1Tb.Text = squadA?.Name;
            Squad2Tb.Text = squadB?.Name;

            var subjectA = EnvcLessonNew.Subject1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(EnvcLessonNew.Subject1Id);
            var subjectB = EnvcLessonNew.Subject2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(EnvcLessonNew.Subject2Id);
            SubjectATb.Text = subjectA?.Name;
            SubjectBTb.Text = subjectB?.Name;

            var teacherA = EnvcLessonNew.Teacher1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(EnvcLessonNew.Teacher1Id);
            var teacherB = EnvcLessonNew.Teacher2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(EnvcLessonNew.Teacher2Id);
            TeacherATb.Text = teacherA?.Name;
            TeacherBTb.Text = teacherB?.Name;

            var classroomA = EnvcLessonNew.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(EnvcLessonNew.Classroom1Id);
            var classroomB = EnvcLessonNew.Classroom2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(EnvcLessonNew.Classroom2Id);
            ClassroomATb.Text = classroomA?.Name;
            ClassroomBTb.Text = classroomB?.Name;

            // The example text pairs side 1's class with side 1's subject on the first day group.
            // On the second day group the subjects are crossed, so swaps show up here at once. A
            // missing class drops its part of the sentence.
            string info = "双息课：如一周24节,会上成两个班级,两班级作息时间不相同。" +
                            "\r\n例如：" +
                            "\r\n1、周一、周三、周五，上" + (squadA == null ? null : squadA.Name + "'" + (subjectA == null ? "的课" : subjectA.Name) + "'还是") + (squadB == null ? null : squadB.Name + "'" + (subjectB == null ? "的课" : subjectB.Name)) +
                            "\r\n2、周二、周四，上" + (squadA == null ? null : squadA.Name + "'" + (subjectB == null ? "的课" : subjectB.Name) + "'还是") + (squadB == null ? null : squadB.Name + "'" + (subjectA == null ? "的课" : subjectA.Name));
            // This replaces the StringTable text the designer placed in LessonTb. The box shows
            // the generated example from the first refresh on.
            LessonTb.Text = info;
        }

        private void Squad1SltBtn_Click(object sender, EventArgs e)
        {
            // The selector's Key is false when the user cancels, and Value is null when the user
            // clears the choice. Re-picking the same item returns early and skips the refresh.
            var kv = EntitySelectors.SelectSquad(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Squad1Id == 0 ? null : new EnVCSquad { AutoId = EnvcLessonNew.Squad1Id }, true);
            if (!kv.Key) return;
            if (kv.Value == null)
            {
                if (EnvcLessonNew.Squad1Id == 0) return;
                EnvcLessonNew.Squad1Id = 0;
            }
            else
            {
                if (kv.Value.AutoId == EnvcLessonNew.Squad1Id) return;
                EnvcLessonNew.Squad1Id = kv.Value.AutoId;
            }
            // The class count may have changed, so the enablement of OK and Save-and-new is
            // recomputed after the names.
            RefreshColour();
            refreshOkBtnEnable();
        }
        /// <summary>
        /// Mirror of the side 1 handler, working on Squad2Id. A cancel, a clear of an empty slot,
        /// or a re-pick of the same class returns without refreshing.
        /// </summary>
        private void Squad2SltBtn_Click(object sender, EventArgs e)
        {
            var kv = EntitySelectors.SelectSquad(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Squad2Id == 0 ? null : new EnVCSquad { AutoId = EnvcLessonNew.Squad2Id }, true);
            if (!kv.Key) return;
            if (kv.Value == null)
            {
                if (EnvcLessonNew.Squad2Id == 0) return;
                EnvcLessonNew.Squad2Id = 0;
            }
            else
            {
                if (kv.Value.AutoId == EnvcLessonNew.Squad2Id) return;
                EnvcLessonNew.Squad2Id = kv.Value.AutoId;
            }
            RefreshColour();
            refreshOkBtnEnable();
        }

        /// <summary>
        /// SelectSubject takes no EntityTreeTarget, unlike the other selectors. The nested if has
        /// the same effect as the early returns in the class handlers: cancel, or no change, leaves
        /// the form untouched.
        /// </summary>
        private void SubjectASltBtn_Click(object sender, EventArgs e)
        {
            var kv = EntitySelectors.SelectSubject(null, EnvcLessonNew.Subject1Id == 0 ? null : new EnVCSubject { AutoId = EnvcLessonNew.Subject1Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Subject1Id == 0) return;
                    EnvcLessonNew.Subject1Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Subject1Id) return;
                    EnvcLessonNew.Subject1Id = kv.Value.AutoId;
                }
                RefreshColour();
                // Changing the subject does not clear or re-check the side's teacher. A teacher
                // picked for the old subject stays until the user changes it, or until OkClick
                // clears it because the subject is 0.
                refreshOkBtnEnable();
            }
        }
        private void TeacherASltBtn_Click(object sender, EventArgs e)
        {
            // The teacher picker is narrowed by the subject already chosen on the same side.
            // Choose the subject first for a filtered list.
            var kv = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Subject1Id == 0 ? null : new EnVCSubject { AutoId = EnvcLessonNew.Subject1Id }, EnvcLessonNew.Teacher1Id == 0 ? null : new EnVCTeacher { AutoId = EnvcLessonNew.Teacher1Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Teacher1Id == 0) return;
                    EnvcLessonNew.Teacher1Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Teacher1Id) return;
                    EnvcLessonNew.Teacher1Id = kv.Value.AutoId;
                }
                RefreshColour();
                refreshOkBtnEnable();
            }
        }
        /// <summary>
        /// Same pattern as the other selectors for Classroom1Id. A cleared choice stores 0, which
        /// RefreshColour shows as an empty box.
        /// </summary>
        private void ClassroomASltBtn_Click(object sender, EventArgs e)
        {
            var kv = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Classroom1Id == 0 ? null : new EnVCClassroom { AutoId = EnvcLessonNew.Classroom1Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Classroom1Id == 0) return;
                    EnvcLessonNew.Classroom1Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Classroom1Id) return;
                    EnvcLessonNew.Classroom1Id = kv.Value.AutoId;
                }
                RefreshColour();
                refreshOkBtnEnable();
            }
        }

        /// <summary>
        /// Side 2 subject picker; it follows the same flow as SubjectASltBtn_Click on Subject2Id.
        /// </summary>
        private void SubjectBSltBtn_Click(object sender, EventArgs e)
        {
            var kv = EntitySelectors.SelectSubject(null, EnvcLessonNew.Subject2Id == 0 ? null : new EnVCSubject { AutoId = EnvcLessonNew.Subject2Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Subject2Id == 0) return;
                    EnvcLessonNew.Subject2Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Subject2Id) return;
                    EnvcLessonNew.Subject2Id = kv.Value.AutoId;
                }
                RefreshColour();
                refreshOkBtnEnable();
            }
        }
        /// <summary>
        /// Side 2 teacher picker. It passes Subject2Id to narrow the list and Teacher2Id as the
        /// current choice.
        /// </summary>
        private void TeacherBSltBtn_Click(object sender, EventArgs e)
        {
            // The teacher picker uses side 2's subject, in the same way as side 1.
            var kv = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Subject2Id == 0 ? null : new EnVCSubject { AutoId = EnvcLessonNew.Subject2Id }, EnvcLessonNew.Teacher2Id == 0 ? null : new EnVCTeacher { AutoId = EnvcLessonNew.Teacher2Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Teacher2Id == 0) return;
                    EnvcLessonNew.Teacher2Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Teacher2Id) return;
                    EnvcLessonNew.Teacher2Id = kv.Value.AutoId;
                }
                RefreshColour();
                refreshOkBtnEnable();
            }
        }
        /// <summary>
        /// Side 2 classroom picker. The same-classroom rule for both sides is enforced only in
        /// OkClick, not here.
        /// </summary>
        private void ClassroomBSltBtn_Click(object sender, EventArgs e)
        {
            var kv = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, EnvcLessonNew.Classroom2Id == 0 ? null : new EnVCClassroom { AutoId = EnvcLessonNew.Classroom2Id }, true);
            if (kv.Key)
            {
                if (kv.Value == null)
                {
                    if (EnvcLessonNew.Classroom2Id == 0) return;
                    EnvcLessonNew.Classroom2Id = 0;
                }
                else
                {
                    if (kv.Value.AutoId == EnvcLessonNew.Classroom2Id) return;
                    EnvcLessonNew.Classroom2Id = kv.Value.AutoId;
                }
                RefreshColour();
                refreshOkBtnEnable();
            }
        }

        /// <summary>
        /// OK and Save-and-new are enabled together, and only when at least one class and one
        /// subject are set. OkClick still checks everything else.
        /// </summary>
        private void refreshOkBtnEnable()
        {
            OkBtn.Enabled = EnvcLessonNew.SquadCount > 0 && EnvcLessonNew.SubjectCount > 0;
            SaveAndNewBtn.Enabled = OkBtn.Enabled;
        }

        /// <summary>
        /// Saves without closing. OkClick also returns true when nothing changed, so the form
        /// resets in that case too.
        /// </summary>
        private void SaveAndNewBtn_Click(object sender, EventArgs e)
        {
            if (OkClick())
            {
                // After a successful save, the original is cleared and a fresh lesson is made. The
                // next save then adds a new lesson instead of modifying the one just saved.
                SetOriginalLesson(null);
                // Same defaults as Load. The numeric controls are not reset, so the next OkClick
                // copies their current values over this LessonActCount of 4.
                EnvcLessonNew = new EnVCLesson { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, CombinedKind = LessonCombinedKind.OddEvenWeek, LessonActCount = 4 };
                // All ids are 0 here, so every name box empties. The example text keeps only its
                // fixed lines. The OK state is not recomputed at this point.
                RefreshColour();
            }
        }
        /// <summary>
        /// Cancel and any other non-OK result close without saving. The working copy is simply
        /// dropped, and the caller's lesson stays untouched because it was cloned.
        /// </summary>
        private void LessonEditFm_OddEvenWeek_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK) return;
            // Pressing OK sets DialogResult to OK, so saving happens here. If validation or the
            // save fails, closing is cancelled and the dialog stays open with the user's entries
            // intact.
            e.Cancel = !OkClick();
        }
        /// <summary>
        /// Returns true when the lesson was added or modified, or when it matches the original.
        /// Returns false after showing an error, leaving the working copy with the numeric values
        /// and any side clearing already applied.
        /// </summary>
        private bool OkClick()
        {
            // The numeric values are copied into the lesson first, so the checks below test what
            // the user sees.
            EnvcLessonNew.LessonActCount = (int)LessonActCountNud.Value;
            EnvcLessonNew.DblLessonActCount = (int)DblLsnActCountNud.Value;

            // The checks run in a fixed order, and the first failure shows its message and stops.
            // A lesson with neither subject nor class reports the subject message.
            if (EnvcLessonNew.SubjectCount == 0)
            {
                ExUI.ShowErrInfo("请选择课程！");
                return false;
            }
            if (EnvcLessonNew.SquadCount == 0)
            {
                ExUI.ShowErrInfo("请选择班级！");
                return false;
            }
            // Valid lesson counts are 1 to 60 inclusive. The control allows 0, so 0 is caught
            // here.
            if (EnvcLessonNew.LessonActCount <= 0 || EnvcLessonNew.LessonActCount > 60)
            {
                ExUI.ShowErrInfo("节次次数大于0且小于等于" + 60);
                return false;
            }
            // At most half the lesson count may be double lessons, since each double uses two
            // lessons. For example, 4 lessons allow up to 2 doubles, and 5 lessons allow 2 because
            // 3*2=6 exceeds 5.
            if (EnvcLessonNew.DblLessonActCount * 2 > EnvcLessonNew.LessonActCount)
            {
                ExUI.ShowErrInfo("双节课节次次数不能大于一半！");
                return false;
            }
            // Equal class ids mean one of two cases. If both are 0, no class has been chosen. If
            // both are the same non-zero id, the same class was picked twice.
            if (EnvcLessonNew.Squad1Id == EnvcLessonNew.Squad2Id)
            {
                ExUI.ShowErrInfo(EnvcLessonNew.Squad1Id == 0 ? "请选择班级！" : "班级重复！");
                return false;
            }
            // The teacher, classroom and resource clash checks only run when both classes are set.
            // With one class there is no opposite side to clash with.
            if (EnvcLessonNew.Squad1Id != 0 && EnvcLessonNew.Squad2Id != 0)
            {
                // Two different classes on alternating weeks cannot share a teacher. A 0 on both
                // sides means no teacher, which is allowed.
                if (EnvcLessonNew.Teacher1Id == EnvcLessonNew.Teacher2Id && EnvcLessonNew.Teacher1Id != 0)
                {
                    ExUI.ShowErrInfo("此两个应休课的班级需要不同老师上课，目前却选择了相同老师，请重新选择老师！");
                    return false;
                }
                // The same classroom on both sides is only accepted when that classroom is marked
                // as shared.
                if (EnvcLessonNew.Classroom1Id == EnvcLessonNew.Classroom2Id && EnvcLessonNew.Classroom1Id != 0)
                {
                    // The classroom is looked up only when both sides share one id, so the IsShare
                    // flag is read from that single record.
                    var classroomA = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(EnvcLessonNew.Classroom1Id);
                    if (!classroomA.IsShare)
                    {
                        ExUI.ShowErrInfo("一班一室教室不能共用，目前却选择了相同教室，\r\n请重新选择教室！");
                        return false;
                    }
                }
                // Resources follow the classroom rule: the same non-zero resource on both sides is
                // accepted only when the resource is marked as shared. This dialog has no resource
                // picker, so these ids come from the cloned lesson or a swap.
                if (EnvcLessonNew.Resource1Id == EnvcLessonNew.Resource2Id && EnvcLessonNew.Resource1Id != 0)
                {
                    var resourceA = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetResource(EnvcLessonNew.Resource1Id);
                    if (!resourceA.IsShare)
                    {
                        ExUI.ShowErrInfo("单教具课程不能互斥，目前却选择了相同教具，\r\n请重新选择教具！");
                        return false;
                    }
                }
            }
            // If a side has no subject, its teacher, classroom and resource are cleared before
            // saving. This keeps stray ids from being stored on an empty side.
            if (EnvcLessonNew.Subject1Id == 0)
            {
                EnvcLessonNew.Teacher1Id = 0;
                EnvcLessonNew.Classroom1Id = 0;
                EnvcLessonNew.Resource1Id = 0;
            }
            if (EnvcLessonNew.Subject2Id == 0)
            {
                EnvcLessonNew.Teacher2Id = 0;
                EnvcLessonNew.Classroom2Id = 0;
                EnvcLessonNew.Resource2Id = 0;
            }

            #region 实体比较
            // If an existing lesson is unchanged after the normalisation above, the dialog closes
            // as a success and nothing is written.
            if (GetOriginalLesson() != null && GetOriginalLesson().CompProperty(EnvcLessonNew))
            {
                return true;
            }
            #endregion
            // An AutoId of 0 marks a lesson that has never been saved, so it is added. Any other
            // value is modified in place.
            if (EnvcLessonNew.AutoId == 0)
            {
                //【新增】
                var kt1 = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(EnvcLessonNew);
                // Adding reports failure through a null Key, while modifying reports it through a
                // false Key. The two results are checked differently for that reason.
                if (kt1.Key == null)
                {
                    ExUI.ShowErrInfo("不能添加课程：" + kt1.Text);
                    return false;
                }
                return true;
            }
            // Only lessons with a non-zero AutoId reach this call. On failure the message includes
            // the text returned by the lesson manager.
            var kt = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(EnvcLessonNew, true);
            if (!kt.Key)
            {
                ExUI.ShowErrInfo("不能修改课程：" + kt.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This swaps only the classes. Each side's subject, teacher and classroom stay where they
        /// are, which changes the pairing shown in the example text.
        /// </summary>
        private void ChangeSquadBtn_Click(object sender, EventArgs e)
        {
            // Example: with class ids 5 and 9, side 1 becomes 9 and side 2 becomes 5. The subjects
            // stay put, so each class now takes the other subject in the example text.
            var line = EnvcLessonNew.Squad1Id;
            EnvcLessonNew.Squad1Id = EnvcLessonNew.Squad2Id;
            EnvcLessonNew.Squad2Id = line;
            // refreshOkBtnEnable is not called here. The swap only exchanges the two existing ids.
            RefreshColour();
        }

        /// <summary>
        /// Subject, teacher, classroom and resource move as one unit, so each teacher stays with the
        /// subject they were chosen for.
        /// </summary>
        private void ChangeSubjectBtn_Click(object sender, EventArgs e)
        {
            // Example: subjects 3 and 7 with teachers 11 and 12 become subjects 7 and 3 with
            // teachers 12 and 11. Each teacher keeps the subject they were paired with.
            var l1 = EnvcLessonNew.Subject1Id;
            EnvcLessonNew.Subject1Id = EnvcLessonNew.Subject2Id;
            EnvcLessonNew.Subject2Id = l1;
            var l2 = EnvcLessonNew.Teacher1Id;
            EnvcLessonNew.Teacher1Id = EnvcLessonNew.Teacher2Id;
            EnvcLessonNew.Teacher2Id = l2;
            var l3 = EnvcLessonNew.Classroom1Id;
            EnvcLessonNew.Classroom1Id = EnvcLessonNew.Classroom2Id;
            EnvcLessonNew.Classroom2Id = l3;
            var l4 = EnvcLessonNew.Resource1Id;
            EnvcLessonNew.Resource1Id = EnvcLessonNew.Resource2Id;
            EnvcLessonNew.Resource2Id = l4;
            // Only the display is refreshed. The OK state is not recomputed after the swap.
            RefreshColour();
        }

        /// <summary>
        /// Standard form disposal. It releases the designer container when present, then lets the
        /// base Form dispose the controls it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. panel1 holds the three buttons at the bottom, with panel4 and
        /// its info line above it. panel2 fills the rest, with panel3 on top for the classes,
        /// counts, example text and swap buttons; side 1 is groupBox1 on the left and side 2 is
        /// groupBox2 filling the right. Captions come from StringTable by id. OK and Cancel carry
        /// DialogResult values, and Load and FormClosing are wired here, so this method must run
        /// before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.SaveAndNewBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel2 = new Panel();
            this.groupBox2 = new GroupBox();
            this.SubjectBTb = new TextBox();
            this.label1 = new Label();
            this.SubjectBSltBtn = new Button();
            this.ClassroomBTb = new TextBox();
            this.label5 = new Label();
            this.TeacherBTb = new TextBox();
            this.label6 = new Label();
            this.ClassroomBSltBtn = new Button();
            this.TeacherBSltBtn = new Button();
            this.groupBox1 = new GroupBox();
            this.SubjectATb = new TextBox();
            this.label13 = new Label();
            this.SubjectASltBtn = new Button();
            this.ClassroomATb = new TextBox();
            this.TeacherATb = new TextBox();
            this.label11 = new Label();
            this.label10 = new Label();
            this.ClassroomASltBtn = new Button();
            this.TeacherASltBtn = new Button();
            this.panel3 = new Panel();
            this.ChangeSquadBtn = new Button();
            this.ChangeSubjectBtn = new Button();
            this.LessonTb = new TextBox();
            this.Squad2Tb = new TextBox();
            this.Squad1Tb = new TextBox();
            this.LessonActCountNud = new NumericUpDown();
            this.label3 = new Label();
            this.DblLsnActCountNud = new NumericUpDown();
            this.label2 = new Label();
            this.label4 = new Label();
            this.Squad1SltBtn = new Button();
            this.label12 = new Label();
            this.Squad2SltBtn = new Button();
            this.panel4 = new Panel();
            this.InfoTb = new TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.LessonActCountNud)).BeginInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveAndNewBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 447);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(614, 53);
            this.panel1.TabIndex = 65;
            // 
            // SaveAndNewBtn
            // 
            this.SaveAndNewBtn.Location = new Point(50, 18);
            this.SaveAndNewBtn.Name = "SaveAndNewBtn";
            this.SaveAndNewBtn.Size = new Size(75, 23);
            this.SaveAndNewBtn.TabIndex = 23;
            this.SaveAndNewBtn.Text = StringTable.StringTable.Get(3734);
            this.SaveAndNewBtn.UseVisualStyleBackColor = true;
            this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(496, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 25;
            this.CancelBtn.Text = StringTable.StringTable.Get(1752);
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(424, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 24;
            this.OkBtn.Text = StringTable.StringTable.Get(3102);
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Font = new Font(StringTable.StringTable.Get(1776), 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(614, 422);
            this.panel2.TabIndex = 66;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.SubjectBTb);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.SubjectBSltBtn);
            this.groupBox2.Controls.Add(this.ClassroomBTb);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.TeacherBTb);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.ClassroomBSltBtn);
            this.groupBox2.Controls.Add(this.TeacherBSltBtn);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(311, 241);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(299, 177);
            this.groupBox2.TabIndex = 97;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = StringTable.StringTable.Get(22450);
            // 
            // SubjectBTb
            // 
            this.SubjectBTb.BackColor = SystemColors.Window;
            this.SubjectBTb.Location = new Point(97, 52);
            this.SubjectBTb.Name = "SubjectBTb";
            this.SubjectBTb.ReadOnly = true;
            this.SubjectBTb.Size = new Size(140, 23);
            this.SubjectBTb.TabIndex = 15;
            this.SubjectBTb.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(42, 56);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 14);
            this.label1.TabIndex = 65;
            this.label1.Text = StringTable.StringTable.Get(22676);
            // 
            // SubjectBSltBtn
            // 
            this.SubjectBSltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SubjectBSltBtn.Location = new Point(243, 53);
            this.SubjectBSltBtn.Name = "SubjectBSltBtn";
            this.SubjectBSltBtn.Size = new Size(29, 21);
            this.SubjectBSltBtn.TabIndex = 16;
            this.SubjectBSltBtn.Text = StringTable.StringTable.Get(13796);
            this.SubjectBSltBtn.UseVisualStyleBackColor = true;
            this.SubjectBSltBtn.Click += new EventHandler(this.SubjectBSltBtn_Click);
            // 
            // ClassroomBTb
            // 
            this.ClassroomBTb.BackColor = SystemColors.Window;
            this.ClassroomBTb.Location = new Point(97, 120);
            this.ClassroomBTb.Name = "ClassroomBTb";
            this.ClassroomBTb.ReadOnly = true;
            this.ClassroomBTb.Size = new Size(140, 23);
            this.ClassroomBTb.TabIndex = 19;
            this.ClassroomBTb.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(42, 90);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 14);
            this.label5.TabIndex = 69;
            this.label5.Text = StringTable.StringTable.Get(22748);
            // 
            // TeacherBTb
            // 
            this.TeacherBTb.BackColor = SystemColors.Window;
            this.TeacherBTb.Location = new Point(97, 86);
            this.TeacherBTb.Name = "TeacherBTb";
            this.TeacherBTb.ReadOnly = true;
            this.TeacherBTb.Size = new Size(140, 23);
            this.TeacherBTb.TabIndex = 17;
            this.TeacherBTb.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(14, 124);
            this.label6.Name = "label6";
            this.label6.Size = new Size(84, 14);
            this.label6.TabIndex = 71;
            this.label6.Text = StringTable.StringTable.Get(22784);
            // 
            // ClassroomBSltBtn
            // 
            this.ClassroomBSltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ClassroomBSltBtn.Location = new Point(243, 121);
            this.ClassroomBSltBtn.Name = "ClassroomBSltBtn";
            this.ClassroomBSltBtn.Size = new Size(29, 21);
            this.ClassroomBSltBtn.TabIndex = 20;
            this.ClassroomBSltBtn.Text = StringTable.StringTable.Get(13796);
            this.ClassroomBSltBtn.UseVisualStyleBackColor = true;
            this.ClassroomBSltBtn.Click += new EventHandler(this.ClassroomBSltBtn_Click);
            // 
            // TeacherBSltBtn
            // 
            this.TeacherBSltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.TeacherBSltBtn.Location = new Point(243, 87);
            this.TeacherBSltBtn.Name = "TeacherBSltBtn";
            this.TeacherBSltBtn.Size = new Size(29, 21);
            this.TeacherBSltBtn.TabIndex = 18;
            this.TeacherBSltBtn.Text = StringTable.StringTable.Get(13796);
            this.TeacherBSltBtn.UseVisualStyleBackColor = true;
            this.TeacherBSltBtn.Click += new EventHandler(this.TeacherBSltBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SubjectATb);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.SubjectASltBtn);
            this.groupBox1.Controls.Add(this.ClassroomATb);
            this.groupBox1.Controls.Add(this.TeacherATb);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.ClassroomASltBtn);
            this.groupBox1.Controls.Add(this.TeacherASltBtn);
            this.groupBox1.Dock = DockStyle.Left;
            this.groupBox1.Location = new Point(0, 241);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(311, 177);
            this.groupBox1.TabIndex = 96;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = StringTable.StringTable.Get(22442);
            // 
            // SubjectATb
            // 
            this.SubjectATb.BackColor = SystemColors.Window;
            this.SubjectATb.Location = new Point(94, 52);
            this.SubjectATb.Name = "SubjectATb";
            this.SubjectATb.ReadOnly = true;
            this.SubjectATb.Size = new Size(140, 23);
            this.SubjectATb.TabIndex = 7;
            this.SubjectATb.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(39, 56);
            this.label13.Name = "label13";
            this.label13.Size = new Size(56, 14);
            this.label13.TabIndex = 89;
            this.label13.Text = StringTable.StringTable.Get(22892);
            // 
            // SubjectASltBtn
            // 
            this.SubjectASltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SubjectASltBtn.Location = new Point(240, 53);
            this.SubjectASltBtn.Name = "SubjectASltBtn";
            this.SubjectASltBtn.Size = new Size(29, 21);
            this.SubjectASltBtn.TabIndex = 8;
            this.SubjectASltBtn.Text = StringTable.StringTable.Get(13796);
            this.SubjectASltBtn.UseVisualStyleBackColor = true;
            this.SubjectASltBtn.Click += new EventHandler(this.SubjectASltBtn_Click);
            // 
            // ClassroomATb
            // 
            this.ClassroomATb.BackColor = SystemColors.Window;
            this.ClassroomATb.Location = new Point(94, 120);
            this.ClassroomATb.Name = "ClassroomATb";
            this.ClassroomATb.ReadOnly = true;
            this.ClassroomATb.Size = new Size(140, 23);
            this.ClassroomATb.TabIndex = 11;
            this.ClassroomATb.TabStop = false;
            // 
            // TeacherATb
            // 
            this.TeacherATb.BackColor = SystemColors.Window;
            this.TeacherATb.Location = new Point(94, 86);
            this.TeacherATb.Name = "TeacherATb";
            this.TeacherATb.ReadOnly = true;
            this.TeacherATb.Size = new Size(140, 23);
            this.TeacherATb.TabIndex = 9;
            this.TeacherATb.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(39, 90);
            this.label11.Name = "label11";
            this.label11.Size = new Size(56, 14);
            this.label11.TabIndex = 91;
            this.label11.Text = StringTable.StringTable.Get(23006);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(11, 124);
            this.label10.Name = "label10";
            this.label10.Size = new Size(84, 14);
            this.label10.TabIndex = 92;
            this.label10.Text = StringTable.StringTable.Get(23018);
            // 
            // ClassroomASltBtn
            // 
            this.ClassroomASltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ClassroomASltBtn.Location = new Point(240, 121);
            this.ClassroomASltBtn.Name = "ClassroomASltBtn";
            this.ClassroomASltBtn.Size = new Size(29, 21);
            this.ClassroomASltBtn.TabIndex = 12;
            this.ClassroomASltBtn.Text = StringTable.StringTable.Get(13796);
            this.ClassroomASltBtn.UseVisualStyleBackColor = true;
            this.ClassroomASltBtn.Click += new EventHandler(this.ClassroomASltBtn_Click);
            // 
            // TeacherASltBtn
            // 
            this.TeacherASltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.TeacherASltBtn.Location = new Point(240, 87);
            this.TeacherASltBtn.Name = "TeacherASltBtn";
            this.TeacherASltBtn.Size = new Size(29, 21);
            this.TeacherASltBtn.TabIndex = 10;
            this.TeacherASltBtn.Text = StringTable.StringTable.Get(13796);
            this.TeacherASltBtn.UseVisualStyleBackColor = true;
            this.TeacherASltBtn.Click += new EventHandler(this.TeacherASltBtn_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ChangeSquadBtn);
            this.panel3.Controls.Add(this.ChangeSubjectBtn);
            this.panel3.Controls.Add(this.LessonTb);
            this.panel3.Controls.Add(this.Squad2Tb);
            this.panel3.Controls.Add(this.Squad1Tb);
            this.panel3.Controls.Add(this.LessonActCountNud);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.DblLsnActCountNud);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.Squad1SltBtn);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.Squad2SltBtn);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(610, 241);
            this.panel3.TabIndex = 80;
            // 
            // ChangeSquadBtn
            // 
            this.ChangeSquadBtn.Location = new Point(478, 181);
            this.ChangeSquadBtn.Name = "ChangeSquadBtn";
            this.ChangeSquadBtn.Size = new Size(96, 23);
            this.ChangeSquadBtn.TabIndex = 93;
            this.ChangeSquadBtn.Text = StringTable.StringTable.Get(23134);
            this.ChangeSquadBtn.UseVisualStyleBackColor = true;
            this.ChangeSquadBtn.Click += new EventHandler(this.ChangeSquadBtn_Click);
            // 
            // ChangeSubjectBtn
            // 
            this.ChangeSubjectBtn.Location = new Point(478, 210);
            this.ChangeSubjectBtn.Name = "ChangeSubjectBtn";
            this.ChangeSubjectBtn.Size = new Size(96, 23);
            this.ChangeSubjectBtn.TabIndex = 92;
            this.ChangeSubjectBtn.Text = StringTable.StringTable.Get(23182);
            this.ChangeSubjectBtn.UseVisualStyleBackColor = true;
            this.ChangeSubjectBtn.Click += new EventHandler(this.ChangeSubjectBtn_Click);
            // 
            // LessonTb
            // 
            this.LessonTb.BackColor = SystemColors.Control;
            this.LessonTb.BorderStyle = BorderStyle.None;
            this.LessonTb.Font = new Font(StringTable.StringTable.Get(1776), 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.LessonTb.ForeColor = Color.Blue;
            this.LessonTb.Location = new Point(24, 181);
            this.LessonTb.Multiline = true;
            this.LessonTb.Name = "LessonTb";
            this.LessonTb.ReadOnly = true;
            this.LessonTb.Size = new Size(438, 52);
            this.LessonTb.TabIndex = 91;
            this.LessonTb.TabStop = false;
            this.LessonTb.Text = StringTable.StringTable.Get(23220);
            // 
            // Squad2Tb
            // 
            this.Squad2Tb.BackColor = SystemColors.Window;
            this.Squad2Tb.Location = new Point(119, 59);
            this.Squad2Tb.Name = "Squad2Tb";
            this.Squad2Tb.ReadOnly = true;
            this.Squad2Tb.Size = new Size(192, 23);
            this.Squad2Tb.TabIndex = 5;
            this.Squad2Tb.TabStop = false;
            // 
            // Squad1Tb
            // 
            this.Squad1Tb.BackColor = SystemColors.Window;
            this.Squad1Tb.Location = new Point(119, 26);
            this.Squad1Tb.Name = "Squad1Tb";
            this.Squad1Tb.ReadOnly = true;
            this.Squad1Tb.Size = new Size(192, 23);
            this.Squad1Tb.TabIndex = 3;
            this.Squad1Tb.TabStop = false;
            // 
            // LessonActCountNud
            // 
            this.LessonActCountNud.Location = new Point(119, 92);
            this.LessonActCountNud.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.LessonActCountNud.Name = "LessonActCountNud";
            this.LessonActCountNud.Size = new Size(140, 23);
            this.LessonActCountNud.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font(StringTable.StringTable.Get(1776), 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(64, 96);
            this.label3.Name = "label3";
            this.label3.Size = new Size(52, 14);
            this.label3.TabIndex = 63;
            this.label3.Text = StringTable.StringTable.Get(18594);
            // 
            // DblLsnActCountNud
            // 
            this.DblLsnActCountNud.Location = new Point(119, 125);
            this.DblLsnActCountNud.Name = "DblLsnActCountNud";
            this.DblLsnActCountNud.Size = new Size(140, 23);
            this.DblLsnActCountNud.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(64, 63);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 14);
            this.label2.TabIndex = 67;
            this.label2.Text = StringTable.StringTable.Get(23352);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(36, 129);
            this.label4.Name = "label4";
            this.label4.Size = new Size(77, 14);
            this.label4.TabIndex = 74;
            this.label4.Text = StringTable.StringTable.Get(3556);
            // 
            // Squad1SltBtn
            // 
            this.Squad1SltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Squad1SltBtn.Location = new Point(317, 27);
            this.Squad1SltBtn.Name = "Squad1SltBtn";
            this.Squad1SltBtn.Size = new Size(29, 21);
            this.Squad1SltBtn.TabIndex = 4;
            this.Squad1SltBtn.Text = StringTable.StringTable.Get(13796);
            this.Squad1SltBtn.UseVisualStyleBackColor = true;
            this.Squad1SltBtn.Click += new EventHandler(this.Squad1SltBtn_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(64, 30);
            this.label12.Name = "label12";
            this.label12.Size = new Size(56, 14);
            this.label12.TabIndex = 90;
            this.label12.Text = StringTable.StringTable.Get(23392);
            // 
            // Squad2SltBtn
            // 
            this.Squad2SltBtn.Font = new Font(StringTable.StringTable.Get(1776), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Squad2SltBtn.Location = new Point(317, 60);
            this.Squad2SltBtn.Name = "Squad2SltBtn";
            this.Squad2SltBtn.Size = new Size(29, 21);
            this.Squad2SltBtn.TabIndex = 6;
            this.Squad2SltBtn.Text = StringTable.StringTable.Get(13796);
            this.Squad2SltBtn.UseVisualStyleBackColor = true;
            this.Squad2SltBtn.Click += new EventHandler(this.Squad2SltBtn_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.InfoTb);
            this.panel4.Dock = DockStyle.Bottom;
            this.panel4.Location = new Point(0, 422);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(614, 25);
            this.panel4.TabIndex = 99;
            // 
            // InfoTb
            // 
            this.InfoTb.BackColor = SystemColors.Control;
            this.InfoTb.BorderStyle = BorderStyle.None;
            this.InfoTb.Font = new Font(StringTable.StringTable.Get(1776), 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.InfoTb.ForeColor = Color.Blue;
            this.InfoTb.Location = new Point(21, 6);
            this.InfoTb.Multiline = true;
            this.InfoTb.Name = "InfoTb";
            this.InfoTb.ReadOnly = true;
            this.InfoTb.Size = new Size(511, 20);
            this.InfoTb.TabIndex = 7;
            this.InfoTb.TabStop = false;
            this.InfoTb.Text = StringTable.StringTable.Get(22200);
            // 
            // LessonEditFm_OddEvenWeek
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(614, 500);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonEditFm_OddEvenWeek";
            this.Text = StringTable.StringTable.Get(23432);
            this.FormClosing += new FormClosingEventHandler(this.LessonEditFm_OddEvenWeek_FormClosing);
            this.Load += new EventHandler(this.LessonEditFm_OddEvenWeek_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((ISupportInitialize)(this.LessonActCountNud)).EndInit();
            ((ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
