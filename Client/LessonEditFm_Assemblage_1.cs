/*
 * A WinForms dialog that creates or edits a combined lesson of the Assemblage kind. On load it
 * builds a working copy, EditingLesson, either cloned from the lesson passed in or new. The
 * subject, squad, teacher and classroom picker buttons write their choices into that copy and
 * refresh the read-only boxes through DisplayLsnInfo. SaveInfo checks the counts and required
 * fields, then adds or modifies the lesson through the solution engine's lesson manager and raises
 * LessonAdded or LessonModified. It runs when OK closes the form and from Save-and-new, which then
 * resets the copy for another entry.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal class LessonEditFm_Assemblage_1 : Form
{
    #region 事件定义

    /// <summary>
    /// Raised after a successful add, carrying the entity returned by AddLesson; it is invoked with
    /// no null check, so a caller must assign it before a new lesson is saved.
    /// </summary>
    public EventHandler<EventArgs<EnVCLesson>> LessonAdded;

    /// <summary>
    /// Raised after a successful modify, carrying EditingLesson itself; like LessonAdded it must be
    /// assigned before an existing lesson is saved.
    /// </summary>
    public EventHandler<EventArgs<EnVCLesson>> LessonModified;

    #endregion 事件定义

    private IContainer components;
    private Panel panel1;
    protected Button SaveAndNewBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private Panel panel2;
    private Button ClassroomSltBtn;
    private Button TeacherSltBtn;
    private Button SquadSltBtn;
    private Label label4;
    private NumericUpDown DblLsnActCountNud;
    private Label label6;
    private Label label5;
    private Label label2;
    private Button SubjectSltBtn;
    private Label label1;
    private TextBox SubjectTb;
    private Label label3;
    private NumericUpDown LessonActCountNud;
    private TextBox ClassroomLab;
    private TextBox TeacherLab;
    private TextBox SquadLab;
    private Panel panel3;
    private TextBox InfoTb;

    /// <summary>
    /// The lesson handed in by the caller; null means the dialog creates a new one. This code only
    /// reads it, to clone it and to detect unchanged saves.
    /// </summary>
    public EnVCLesson Lesson { get; set; }

    /// <summary>
    /// The working copy that the pickers and SaveInfo change and that is passed to the lesson
    /// manager.
    /// </summary>
    public EnVCLesson EditingLesson { get; set; }

    public LessonEditFm_Assemblage_1()
    {
        InitializeComponent();
    }

    #region 窗体加载&关闭

    private void LessonEditFm_Assemblage_1_Load(object sender, EventArgs e)
    {
        if (Lesson == null)
        {
            // A new lesson starts in the current solution, with the Assemblage kind and 4 activities.
            EditingLesson = new EnVCLesson
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                CombinedKind = LessonCombinedKind.Assemblage,
                LessonActCount = 4
            };
        }
        else
        {
            // Cloning keeps picker changes off the caller's object and lets SaveInfo compare the
            // copy against the original.
            EditingLesson = Lesson.Clone();
        }
        // NumericUpDown.Value throws if set outside Minimum..Maximum: 0–100 for this control by
        // default, and 0–15 for the double count set on the next line.
        LessonActCountNud.Value = EditingLesson.LessonActCount;
        DblLsnActCountNud.Value = EditingLesson.DblLessonActCount;

        DisplayLsnInfo(EditingLesson);

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// 向用户显示课节信息
    /// </summary>

    private void DisplayLsnInfo(EnVCLesson lesson)
    {
        var viewLesson = ViewBuilder.BuilderViewLesson(lesson);
        SubjectTb.Text = viewLesson.SubjectNames;
        SquadLab.Text = viewLesson.SquadNames;
        TeacherLab.Text = viewLesson.TeacherNames;
        ClassroomLab.Text = viewLesson.ClassroomNames;
    }

    private void SubjectSltBtn_Click(object sender, EventArgs e)
    {
        #region 打开科目选择窗口

        string title = null;
        EnVCSubject subject;
        // A Subject1Id of 0 means no subject, so nothing is preselected; otherwise a stub that
        // carries only the id marks the current choice.
        if (EditingLesson.Subject1Id == 0)
        {
            subject = null;
        }
        else
        {
            subject = new EnVCSubject { AutoId = EditingLesson.Subject1Id };
        }
        ;

        // Key is true when the user confirmed. A null Value then clears the subject, which is
        // stored as 0.
        var kv = EntitySelectors.SelectSubject(title, subject, true);
        if (kv.Key)
        {
            #region 设置科目

            // The display is refreshed only when the chosen subject differs from the stored one.
            if (kv.Value == null || kv.Value.AutoId != (EditingLesson.Subject1Id))
            {
                EditingLesson.Subject1Id = kv.Value == null ? 0 : kv.Value.AutoId;
                DisplayLsnInfo(EditingLesson);
            }

            #endregion 设置科目
        }

        #endregion 打开科目选择窗口
    }

    private void SquadSltBtn_Click(object sender, EventArgs e)
    {
        #region 班级选择窗口

        List<EnVCSquad> selectedList = new List<EnVCSquad>();
        foreach (long Id in EditingLesson.EachSquadId())
        {
            selectedList.Add(new EnVCSquad { AutoId = (Id) });
        }
        // The stubs carry only ids, for preselection. A null result means the picker was cancelled
        // and the ids stay as they were; any other list, even an empty one, replaces them.
        IList<EnVCSquad> squadList = EntitySelectors.SelectSquads(null, EntityTreeTarget.LessonEdit, selectedList, 12);

        if (squadList != null)
        {
            List<long> IdList = new List<long>();
            foreach (EnVCSquad squad in squadList)
            {
                IdList.Add(squad.AutoId);
            }
            EditingLesson.ExSquadIdList = (IdList);
            DisplayLsnInfo(EditingLesson);
        }

        #endregion 班级选择窗口
    }

    private void TeacherSltBtn_Click(object sender, EventArgs e)
    {
        #region 教师选择窗口

        List<EnVCTeacher> selectedList = new List<EnVCTeacher>();
        foreach (long Id in EditingLesson.EachTeacherId())
        {
            selectedList.Add(new EnVCTeacher { AutoId = (Id) });
        }

        EnVCSubject subject;
        if (EditingLesson.Subject1Id == 0)
        {
            subject = null;
        }
        else
        {
            // The teacher picker gets the full subject entity from the base data rather than an id
            // stub.
            subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(EditingLesson.Subject1Id);
        }

        IList<EnVCTeacher> teacherList = EntitySelectors.SelectTeachers(null, EntityTreeTarget.LessonEdit, subject, selectedList, 12);

        if (teacherList != null)
        {
            List<long> IdList = new List<long>();
            foreach (EnVCTeacher teacher in teacherList)
            {
                IdList.Add(teacher.AutoId);
            }
            EditingLesson.ExTeacherIdList = (IdList);
            DisplayLsnInfo(EditingLesson);
        }

        #endregion 教师选择窗口
    }

    /// <summary>
    /// 教室按钮Click
    /// </summary>
    private void ClassroomSltBtn_Click(object sender, EventArgs e)
    {
        #region 教室选择窗口

        List<EnVCClassroom> selectedList = new List<EnVCClassroom>();
        foreach (long Id in EditingLesson.EachClassroomId())
        {
            selectedList.Add(new EnVCClassroom { AutoId = (Id) });
        }
        // Same pattern as squads: null keeps the current classrooms, and a returned list replaces
        // them.
        IList<EnVCClassroom> classroomList = EntitySelectors.SelectClassrooms(null, EntityTreeTarget.LessonEdit, selectedList, 6);

        if (classroomList != null)
        {
            List<long> IdList = new List<long>();
            foreach (EnVCClassroom classroom in classroomList)
            {
                IdList.Add(classroom.AutoId);
            }
            EditingLesson.ExClassroomIdList = (IdList);
            DisplayLsnInfo(EditingLesson);
        }

        #endregion 教室选择窗口
    }

    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        if (SaveInfo())
        {
            #region 清除Lesson，重新显示

            // Clearing Lesson makes the next SaveInfo skip the unchanged check. The new copy has
            // AutoId 0, so it is added rather than modified. The numeric controls are not reset,
            // so the next save reads the previous counts from them.
            Lesson = null;
            EditingLesson = new EnVCLesson
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                CombinedKind = LessonCombinedKind.Assemblage,
                LessonActCount = 4
            };
            DisplayLsnInfo(EditingLesson);

            #endregion 清除Lesson，重新显示
        }
    }

    private void LessonEditFm_Assemblage_1_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only an OK close saves. A failed save cancels the close, so the user can correct the
        // input while the dialog stays open.
        if (this.DialogResult == DialogResult.OK)
            e.Cancel = !SaveInfo();
    }

    /// <summary>
    /// 保存课节信息
    /// </summary>
    /// <returns></returns>
    private bool SaveInfo()
    {
        #region 验证

        // The counts are copied from the controls first, so that both the checks and the unchanged
        // comparison see them.
        EditingLesson.LessonActCount = (int)LessonActCountNud.Value;
        EditingLesson.DblLessonActCount = (int)DblLsnActCountNud.Value;
        if (EditingLesson.Subject1Id == 0)
        {
            ExUI.ShowErrInfo("请选择科目!");
            return false;
        }
        else if (EditingLesson.SquadCount == 0)
        {
            ExUI.ShowErrInfo("请至少选择一个班级!");
            return false;
        }
        else if (EditingLesson.LessonActCount <= 0 || EditingLesson.LessonActCount > 60)
        {
            ExUI.ShowErrInfo("活动数必须在1-" + 60);
            return false;
        }
        else if (EditingLesson.DblLessonActCount * 2 > EditingLesson.LessonActCount)
        {
            ExUI.ShowErrInfo("双倍活动数不能大于课节活动数的一半！");
            return false;
        }

        #endregion 验证

        // If the edit matches the original property for property, the method returns success
        // without calling the manager, and no event is raised.
        if (Lesson != null && ExClone.CompProperty(Lesson, EditingLesson))
        {
            return true;
        }
        #region 更新课节

        // The kind is forced to Assemblage on every save, whatever it was on the lesson passed in.
        EditingLesson.CombinedKind = LessonCombinedKind.Assemblage;
        // AutoId 0 marks a lesson that has not been stored yet.
        if (EditingLesson.AutoId == 0)
        {
            KeyText<EnVCLesson> kt = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(EditingLesson);
            // A null Key means the add failed; Text holds the reason, which is appended to the
            // generic save-failed prompt.
            if (kt.Key == null)
            {
                ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                return false;
            }
            else
            {
                LessonAdded(null, new EventArgs<EnVCLesson>(kt.Key));
            }
        }
        else
        {
            KeyText<bool> kt = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(EditingLesson);
            // A false Key means the modify failed; Text holds the reason.
            if (kt.Key == false)
            {
                ExUI.ShowErrInfo(PromptHelper.PROMPT_BaoCunShiBai + kt.Text);
                return false;
            }
            else
            {
                LessonModified(null, new EventArgs<EnVCLesson>(EditingLesson));
            }
        }
        #endregion 更新课节

        return true;
    }

    #endregion 窗体加载&关闭

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. OkBtn and CancelBtn carry DialogResult values, so clicking either one
    /// closes the form and FormClosing decides whether a save happens. SaveAndNewBtn has no
    /// DialogResult, so the form stays open after it.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel1 = new Panel();
        this.SaveAndNewBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.panel2 = new Panel();
        this.DblLsnActCountNud = new NumericUpDown();
        this.LessonActCountNud = new NumericUpDown();
        this.SubjectTb = new TextBox();
        this.ClassroomLab = new TextBox();
        this.TeacherLab = new TextBox();
        this.SquadLab = new TextBox();
        this.ClassroomSltBtn = new Button();
        this.TeacherSltBtn = new Button();
        this.SquadSltBtn = new Button();
        this.label4 = new Label();
        this.label6 = new Label();
        this.label5 = new Label();
        this.label2 = new Label();
        this.SubjectSltBtn = new Button();
        this.label1 = new Label();
        this.label3 = new Label();
        this.panel3 = new Panel();
        this.InfoTb = new TextBox();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        ((ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
        ((ISupportInitialize)(this.LessonActCountNud)).BeginInit();
        this.panel3.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 255);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(586, 53);
        this.panel1.TabIndex = 49;
        // 
        // SaveAndNewBtn
        // 
        this.SaveAndNewBtn.Location = new Point(50, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new Size(75, 23);
        this.SaveAndNewBtn.TabIndex = 9;
        this.SaveAndNewBtn.Text = "保存并新建";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(468, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 11;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(396, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 10;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // panel2
        // 
        this.panel2.BorderStyle = BorderStyle.Fixed3D;
        this.panel2.Controls.Add(this.panel3);
        this.panel2.Controls.Add(this.DblLsnActCountNud);
        this.panel2.Controls.Add(this.LessonActCountNud);
        this.panel2.Controls.Add(this.SubjectTb);
        this.panel2.Controls.Add(this.ClassroomLab);
        this.panel2.Controls.Add(this.TeacherLab);
        this.panel2.Controls.Add(this.SquadLab);
        this.panel2.Controls.Add(this.ClassroomSltBtn);
        this.panel2.Controls.Add(this.TeacherSltBtn);
        this.panel2.Controls.Add(this.SquadSltBtn);
        this.panel2.Controls.Add(this.label4);
        this.panel2.Controls.Add(this.label6);
        this.panel2.Controls.Add(this.label5);
        this.panel2.Controls.Add(this.label2);
        this.panel2.Controls.Add(this.SubjectSltBtn);
        this.panel2.Controls.Add(this.label1);
        this.panel2.Controls.Add(this.label3);
        this.panel2.Dock = DockStyle.Fill;
        this.panel2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.panel2.Location = new Point(0, 0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new Size(586, 255);
        this.panel2.TabIndex = 62;
        // 
        // DblLsnActCountNud
        // 
        this.DblLsnActCountNud.Location = new Point(120, 121);
        this.DblLsnActCountNud.Maximum = new decimal(new int[] { 15, 0, 0, 0 });
        this.DblLsnActCountNud.Name = "DblLsnActCountNud";
        this.DblLsnActCountNud.Size = new Size(140, 23);
        this.DblLsnActCountNud.TabIndex = 4;
        // 
        // LessonActCountNud
        // 
        this.LessonActCountNud.Location = new Point(120, 93);
        this.LessonActCountNud.Name = "LessonActCountNud";
        this.LessonActCountNud.Size = new Size(140, 23);
        this.LessonActCountNud.TabIndex = 3;
        // 
        // SubjectTb
        // 
        this.SubjectTb.BackColor = SystemColors.Window;
        this.SubjectTb.Location = new Point(120, 64);
        this.SubjectTb.Name = "SubjectTb";
        this.SubjectTb.ReadOnly = true;
        this.SubjectTb.Size = new Size(175, 23);
        this.SubjectTb.TabIndex = 0;
        this.SubjectTb.TabStop = false;
        // 
        // ClassroomLab
        // 
        this.ClassroomLab.BackColor = SystemColors.Window;
        this.ClassroomLab.Location = new Point(120, 177);
        this.ClassroomLab.Name = "ClassroomLab";
        this.ClassroomLab.ReadOnly = true;
        this.ClassroomLab.Size = new Size(381, 23);
        this.ClassroomLab.TabIndex = 0;
        this.ClassroomLab.TabStop = false;
        // 
        // TeacherLab
        // 
        this.TeacherLab.BackColor = SystemColors.Window;
        this.TeacherLab.Location = new Point(120, 149);
        this.TeacherLab.Name = "TeacherLab";
        this.TeacherLab.ReadOnly = true;
        this.TeacherLab.Size = new Size(381, 23);
        this.TeacherLab.TabIndex = 0;
        this.TeacherLab.TabStop = false;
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
        // ClassroomSltBtn
        // 
        this.ClassroomSltBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.ClassroomSltBtn.Location = new Point(520, 178);
        this.ClassroomSltBtn.Name = "ClassroomSltBtn";
        this.ClassroomSltBtn.Size = new Size(29, 21);
        this.ClassroomSltBtn.TabIndex = 7;
        this.ClassroomSltBtn.Text = "...";
        this.ClassroomSltBtn.UseVisualStyleBackColor = true;
        this.ClassroomSltBtn.Click += new EventHandler(this.ClassroomSltBtn_Click);
        // 
        // TeacherSltBtn
        // 
        this.TeacherSltBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.TeacherSltBtn.Location = new Point(520, 150);
        this.TeacherSltBtn.Name = "TeacherSltBtn";
        this.TeacherSltBtn.Size = new Size(29, 21);
        this.TeacherSltBtn.TabIndex = 6;
        this.TeacherSltBtn.Text = "...";
        this.TeacherSltBtn.UseVisualStyleBackColor = true;
        this.TeacherSltBtn.Click += new EventHandler(this.TeacherSltBtn_Click);
        // 
        // SquadSltBtn
        // 
        this.SquadSltBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.SquadSltBtn.Location = new Point(520, 38);
        this.SquadSltBtn.Name = "SquadSltBtn";
        this.SquadSltBtn.Size = new Size(29, 21);
        this.SquadSltBtn.TabIndex = 5;
        this.SquadSltBtn.Text = "...";
        this.SquadSltBtn.UseVisualStyleBackColor = true;
        this.SquadSltBtn.Click += new EventHandler(this.SquadSltBtn_Click);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(43, 125);
        this.label4.Name = "label4";
        this.label4.Size = new Size(77, 14);
        this.label4.TabIndex = 74;
        this.label4.Text = "双倍活动数：";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new Point(29, 181);
        this.label6.Name = "label6";
        this.label6.Size = new Size(77, 14);
        this.label6.TabIndex = 71;
        this.label6.Text = "上课教室：";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(71, 153);
        this.label5.Name = "label5";
        this.label5.Size = new Size(49, 14);
        this.label5.TabIndex = 69;
        this.label5.Text = "教师：";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label2.Location = new Point(68, 40);
        this.label2.Name = "label2";
        this.label2.Size = new Size(52, 14);
        this.label2.TabIndex = 67;
        this.label2.Text = "班级：";
        // 
        // SubjectSltBtn
        // 
        this.SubjectSltBtn.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.SubjectSltBtn.Location = new Point(311, 65);
        this.SubjectSltBtn.Name = "SubjectSltBtn";
        this.SubjectSltBtn.Size = new Size(29, 21);
        this.SubjectSltBtn.TabIndex = 2;
        this.SubjectSltBtn.Text = "...";
        this.SubjectSltBtn.UseVisualStyleBackColor = true;
        this.SubjectSltBtn.Click += new EventHandler(this.SubjectSltBtn_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label1.Location = new Point(68, 68);
        this.label1.Name = "label1";
        this.label1.Size = new Size(52, 14);
        this.label1.TabIndex = 65;
        this.label1.Text = "科目：";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label3.Location = new Point(68, 97);
        this.label3.Name = "label3";
        this.label3.Size = new Size(52, 14);
        this.label3.TabIndex = 63;
        this.label3.Text = "活动数：";
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.InfoTb);
        this.panel3.Dock = DockStyle.Bottom;
        this.panel3.Location = new Point(0, 226);
        this.panel3.Name = "panel3";
        this.panel3.Size = new Size(582, 25);
        this.panel3.TabIndex = 75;
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = SystemColors.Control;
        this.InfoTb.BorderStyle = BorderStyle.None;
        this.InfoTb.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.InfoTb.ForeColor = Color.Blue;
        this.InfoTb.Location = new Point(21, 6);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new Size(511, 20);
        this.InfoTb.TabIndex = 7;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "说明：双倍活动数不能大于活动数的一半";
        // 
        // LessonEditFm_Assemblage
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(586, 308);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LessonEditFm_Assemblage";
        this.Text = "编辑组合课节";
        this.FormClosing += new FormClosingEventHandler(this.LessonEditFm_Assemblage_1_FormClosing);
        this.Load += new EventHandler(this.LessonEditFm_Assemblage_1_Load);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        ((ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
        ((ISupportInitialize)(this.LessonActCountNud)).EndInit();
        this.panel3.ResumeLayout(false);
        this.panel3.PerformLayout();
        this.ResumeLayout(false);
    }
}
