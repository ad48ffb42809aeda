/*
 * A Windows Forms dialog that edits one odd/even-week lesson, which pairs one or two classes with
 * two subject slots, each slot holding a teacher, classroom and resource id. Load builds the
 * working copy MyMdt, either as a new lesson or as a clone of the lesson passed in through
 * SetLesson, so SetLesson must be called before the form is shown. Each selector button changes
 * one id on MyMdt and then refreshes the display through UpdateUI. SaveData is reached from an OK
 * close or from Save-and-New; it validates the copy, clears the data of empty slots, skips
 * unchanged lessons and sends the lesson to LessonMng as an add or a modify. SaveData then calls
 * Invoke directly on the handler from SetLessonAdded or SetLessonModified, so the matching handler
 * must be set before a save.
 */
using System;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using VC4WinFmApp = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp;

internal class LessonEditFm_OddEvenWeek_1 : Form
{
    public LessonEditFm_OddEvenWeek_1()
    {
        this.InitializeComponent(); 

    }

    private void LessonEditFm_OddEvenWeek_1_Load(object sender, EventArgs e)
    {
        // With no lesson supplied the dialog creates a new odd/even-week lesson for the current
        // solution with 4 periods a week; otherwise it edits a clone, so the caller's object is
        // only changed through LessonMng.
        if (this.GetLesson() == null)
            MyMdt = new EnVCLesson()
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                CombinedKind = LessonCombinedKind.OddEvenWeek,
                LessonActCount = 4,
            };
        else
            MyMdt = GetLesson().Clone();
        // UpdateUI reads MyMdt, so it can only run after one of the assignments above.
        UpdateUI();
        // The spin boxes are filled from MyMdt after UpdateUI, because UpdateUI never sets them.
        this.LessonActCountNud.Value = MyMdt.LessonActCount;
        // Setting a NumericUpDown Value outside its Minimum and Maximum throws
        // ArgumentOutOfRangeException. The stored counts must therefore lie in 0..60 for the
        // period box and 0..100 for the double box, whose range is left at the control default.
        this.DblLsnActCountNud.Value = MyMdt.DblLessonActCount;
        // Runs after the spin boxes are filled, so the buttons start out matching the lesson as it
        // was loaded.
        this.UpdateSaveOkBtnEnableState();

        // FormMemoryImpl is created at load time with the client config and holds no field here.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// Turns each of the eight ids (two classes, two subjects, two teachers, two classrooms) into
    /// its name. An id of 0 skips the lookup, and 0 or a lookup that returns null both empty the
    /// box. Resource ids are not shown. The method only writes controls, so any handler can call it
    /// after changing MyMdt.
    /// </summary>
    private void UpdateUI()
    {
        var squad1Bean = MyMdt.Squad1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(MyMdt.Squad1Id);
        var squad2Bean = MyMdt.Squad2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(MyMdt.Squad2Id);
        this.Squad1Tb.Text = squad1Bean == null ? null : squad1Bean.Name;
        this.Squad2Tb.Text = squad2Bean == null ? null : squad2Bean.Name;
        var subject1Bean = MyMdt.Subject1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(MyMdt.Subject1Id);
        var subject2Bean = MyMdt.Subject2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(MyMdt.Subject2Id);
        this.SubjectATb.Text = subject1Bean == null ? null : subject1Bean.Name;
        this.SubjectBTb.Text = subject2Bean == null ? null : subject2Bean.Name;
        var teacher1Bean = MyMdt.Teacher1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(MyMdt.Teacher1Id);
        var teacher2Bean = MyMdt.Teacher2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(MyMdt.Teacher2Id);
        this.TeacherATb.Text = teacher1Bean == null ? null : teacher1Bean.Name;
        this.TeacherBTb.Text = teacher2Bean == null ? null : teacher2Bean.Name;
        var cla1Bean = MyMdt.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(MyMdt.Classroom1Id);
        var cla2Bean = MyMdt.Classroom2Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(MyMdt.Classroom2Id); 
        this.ClassroomATb.Text = cla1Bean == null ? null : cla1Bean.Name;
        this.ClassroomBTb.Text = cla2Bean == null ? null : cla2Bean.Name;

       // The preview pairs the slots by week. In odd weeks class 1 takes subject 1 and class 2
       // takes subject 2; in even weeks the subjects swap. A missing subject shows the placeholder
       // "课程" and a missing class drops its part.
       string lsnText = "单周:" + (squad1Bean == null ? null : (squad1Bean.Name + "的" + (subject1Bean == null ? "课程" : subject1Bean.Name) + "课程")
                ) + (squad2Bean == null ? null : (squad2Bean.Name + "的" + (subject2Bean == null ? "课程" : subject2Bean.Name)));
       // Example: classes P and Q with subjects M and N produce "单周:P的M课程Q的N --双周:P的N课程Q的M". With
       // no class set the text is "单周: --双周:", the same as the designer default.
       lsnText += " --双周:" + (squad1Bean == null ? null : (squad1Bean.Name + "的" + (subject2Bean == null ? "课程" : subject2Bean.Name) + "课程"))
                + (squad2Bean == null ? null : (squad2Bean.Name + "的" + (subject1Bean == null ? "课程" : subject1Bean.Name)));

       LessonTb.Text = lsnText;
     }

    private void Squad1SltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit; 
        // The stub passed as the current selection carries only AutoId. It is null when the slot
        // is empty.
        EnVCSquad squad1Bean = MyMdt.Squad1Id != 0 ? new EnVCSquad() { AutoId = MyMdt.Squad1Id } : null;
      

        var dr = EntitySelectors.SelectSquad(cptStr, treeTargetKind, squad1Bean, true);

        // A change is applied only when the selector returns true and the choice differs. A null
        // value clears the slot to 0. Each selector button below follows this pattern.
        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Squad1Id))
        {
            MyMdt.Squad1Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            // The class ids feed SquadCount, which drives the enabled state of OK and
            // Save-and-New, so that state is recomputed after each change.
            UpdateSaveOkBtnEnableState();
        }
    }
    /// <summary>
    /// Mirrors Squad1SltBtn_Click for the second class slot.
    /// </summary>
    private void Squad2SltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit;
        EnVCSquad squad2Bean = MyMdt.Squad2Id != 0 ? new EnVCSquad() { AutoId = MyMdt.Squad2Id } : null;

        var dr = EntitySelectors.SelectSquad(cptStr, treeTargetKind, squad2Bean, true);

        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Squad2Id))
        {
            MyMdt.Squad2Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }
    }
    /// <summary>
    /// Unlike the class, teacher and classroom selectors, SelectSubject is called without a tree
    /// target.
    /// </summary>
    private void SubjectASltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EnVCSubject subject1Bean = MyMdt.Subject1Id != 0 ? new EnVCSubject() { AutoId = MyMdt.Subject1Id } : null;


        var dr = EntitySelectors.SelectSubject(cptStr, subject1Bean, true);

        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Subject1Id))
        {
            MyMdt.Subject1Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }
    }
    private void TeacherASltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit;
        // The current subject 1 is passed to the teacher selector along with the current teacher.
        // Teacher B does the same with subject 2.
        EnVCSubject subject1Bean = MyMdt.Subject1Id != 0 ? new EnVCSubject() { AutoId = MyMdt.Subject1Id } : null;
        EnVCTeacher teacher1Bean = MyMdt.Teacher1Id != 0 ? new EnVCTeacher() { AutoId = MyMdt.Teacher1Id } : null;


        var dr = EntitySelectors.SelectTeacher(cptStr, treeTargetKind, subject1Bean, teacher1Bean, true);

        // A teacher can be stored here even while subject 1 is empty. SaveData clears it at save
        // time in that case.
        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Teacher1Id))
        {
            MyMdt.Teacher1Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }
    }
    private void ClassroomASltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit;
        EnVCClassroom classroom1Bean = MyMdt.Classroom1Id != 0 ? new EnVCClassroom() { AutoId = MyMdt.Classroom1Id } : null; 
        


        var dr = EntitySelectors.SelectClassroom(cptStr, treeTargetKind, classroom1Bean, true);

        // As with the teacher, a classroom picked for an empty subject slot is kept until SaveData
        // clears it.
        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Classroom1Id))
        {
            MyMdt.Classroom1Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }

    }
     
    /// <summary>
    /// Mirrors SubjectASltBtn_Click for the second subject slot.
    /// </summary>
    private void SubjectBSltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null; 
        EnVCSubject subject2Bean = MyMdt.Subject2Id != 0 ? new EnVCSubject() { AutoId = MyMdt.Subject2Id } : null;


        var dr = EntitySelectors.SelectSubject(cptStr,  subject2Bean, true);

        // Clearing subject 2 here leaves teacher 2, classroom 2 and resource 2 in place until
        // SaveData runs.
        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Subject2Id))
        {
            MyMdt.Subject2Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }
    }
    /// <summary>
    /// Mirrors TeacherASltBtn_Click for slot 2, passing subject 2 to the selector.
    /// </summary>
    private void TeacherBSltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit;
        EnVCSubject subject2Bean = MyMdt.Subject2Id != 0 ? new EnVCSubject() { AutoId = MyMdt.Subject2Id } : null;
        EnVCTeacher teacher2Bean = MyMdt.Teacher2Id != 0 ? new EnVCTeacher() { AutoId = MyMdt.Teacher2Id } : null;


        var dr = EntitySelectors.SelectTeacher(cptStr, treeTargetKind, subject2Bean, teacher2Bean, true);

        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Teacher2Id))
        {
            MyMdt.Teacher2Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        }
    }
    /// <summary>
    /// Mirrors ClassroomASltBtn_Click for the second classroom slot.
    /// </summary>
    private void ClassroomBSltBtn_Click(object sender, EventArgs e)
    {
        string cptStr = null;
        EntityTreeTarget treeTargetKind = EntityTreeTarget.LessonEdit;
        EnVCClassroom classroom2Bean = MyMdt.Classroom2Id != 0 ? new EnVCClassroom() { AutoId = MyMdt.Classroom2Id } : null;



        var dr = EntitySelectors.SelectClassroom(cptStr, treeTargetKind, classroom2Bean, true);

        if (dr.Key && (dr.Value == null || dr.Value.AutoId != MyMdt.Classroom2Id))
        {
            MyMdt.Classroom2Id = dr.Value == null ? 0 : dr.Value.AutoId;
            UpdateUI();

            UpdateSaveOkBtnEnableState();
        } 
    }
     
    /// <summary>
    /// 更新确定按钮和保存并新建按钮是否可用
    /// </summary>
    private void UpdateSaveOkBtnEnableState()
    {
        // OK and Save-and-New are enabled only when at least one class and one subject are set.
        // SaveData still repeats these checks, because the swap buttons do not refresh this state.
        this.OkBtn.Enabled = MyMdt.SquadCount > 0 && MyMdt.SubjectCount > 0;
        this.SaveAndNewBtn.Enabled = this.OkBtn.Enabled;
    }

    /// <summary>
    /// SaveAndNewBtn has no DialogResult, so the form stays open, and only the lesson state is
    /// reset after a successful save.
    /// </summary>
    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        if (SaveData())
        {
            // Clearing the original also stops the unchanged check from comparing the new lesson
            // with the one just saved.
            SetLesson(null);
            // After a successful save the original is cleared so the next save adds a new lesson.
            // The defaults match the Load handler, but the spin boxes keep their previous values
            // and are read again on the next save.
            MyMdt = new EnVCLesson() {SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, CombinedKind = LessonCombinedKind.OddEvenWeek,   LessonActCount = 4,};
            // Every id in the new lesson is 0, so UpdateUI empties all name boxes and resets the
            // preview to "单周: --双周:".
            UpdateUI();
        }
    }

    /// <summary>
    /// DialogResult is OK here only after OkBtn is clicked, because OkBtn is the only control given
    /// DialogResult.OK.
    /// </summary>
    private void LessonEditFm_OddEvenWeek_1_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only an OK close saves. A failed SaveData sets e.Cancel, so the dialog stays open with
        // the user's entries; Cancel and the close box skip saving entirely.
        if (this.DialogResult == DialogResult.OK)
            e.Cancel = !SaveData();
    }



    /// <summary>
    /// Returns true when the lesson was stored or needed no storing, and false after showing one
    /// error. The checks run in order (subject, class, counts, class identity, then clashes), and
    /// each returns at its first failure, so one save attempt shows at most one message.
    /// </summary>
    private bool SaveData()
    {
        // The counts are read from the spin boxes only at save time, so the checks below and the
        // unchanged-lesson comparison both see the values currently shown.
        MyMdt.LessonActCount = (int)this.LessonActCountNud.Value;
        MyMdt.DblLessonActCount = (int)this.DblLsnActCountNud.Value;
        if (MyMdt.SubjectCount == 0)                
        {
            ExUI.ShowErrInfo("请选择课程，这是必需的。");
            return false;
        }
        else if (MyMdt.SquadCount == 0)
        { 
            ExUI.ShowErrInfo("请选择班级，这是必需的。");
            return false;
        } 
        else if (MyMdt.LessonActCount <= 0 || MyMdt.LessonActCount > 60)
        { 
            // LessonActCountNud is capped at 0..60, so in practice only a value of 0 reaches this
            // branch.
            ExUI.ShowErrInfo("课时数不能小于0或大于" + 60);
            return false;
        }
        else if (MyMdt.DblLessonActCount * 2 > MyMdt.LessonActCount)
        {
            // Example: 4 periods allow at most 2 double periods, while 3 doubles give 6 > 4 and
            // are rejected. DblLsnActCountNud allows up to 100, so this check is the real limit.
            ExUI.ShowErrInfo("双课课时数的两倍不能超过每周课时数。");
            return false;
        }

        else if (MyMdt.Squad1Id == MyMdt.Squad2Id)
        {
            // Equal ids are rejected in every case. A saved lesson therefore has exactly one class
            // set or two different classes.
            if (MyMdt.Squad1Id == 0)
                ExUI.ShowErrInfo("请选择班级，这是必需的。");
            else
                ExUI.ShowErrInfo("班级1和班级2不能是同一班级。");
            return false;
        }

        // After the identity check above this count is 1 or 2.
        var sqdCnt = (MyMdt.Squad1Id == 0 ? 0 : 1) + (MyMdt.Squad2Id == 0 ? 0 : 1);
        // Teacher, classroom and resource clashes are checked only when both classes are set; with
        // one class the two subjects may share any of them.
        if (sqdCnt == 2)
        {//两个班，老师和教室不能相同
            if (MyMdt.Teacher1Id == MyMdt.Teacher2Id && MyMdt.Teacher1Id != 0)
            {
                ExUI.ShowErrInfo("课程1的老师与课程2的老师不能是同一个。");
                return false;
            }

            // The same room is allowed for both slots only when the classroom is marked IsShare.
            // Resources follow the same rule below.
            if (MyMdt.Classroom1Id == MyMdt.Classroom2Id && MyMdt.Classroom1Id != 0)
            {
                var mdtCls = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(MyMdt.Classroom1Id);
                if (!mdtCls.IsShare)
                {
                    ExUI.ShowErrInfo("同科组内的两个班级的课程1与课程2的教室不能为同一个，除非在教室信息中标记该教室为共享教室。");
                    return false;
                }
            }

            // This dialog sets the resource ids only through ChangeSubjectBtn and the clearing
            // step below. Otherwise they are whatever the cloned lesson held.
            if (MyMdt.Resource1Id == MyMdt.Resource2Id && MyMdt.Resource1Id != 0)
            {
                var mdtCls = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetResource(MyMdt.Resource1Id);
                if (!mdtCls.IsShare)
                {
                    ExUI.ShowErrInfo("同科组内的两个班级的课程1与课程2的上课资源不能为同一个，除非在教室信息中标记该上课资源为共享。");
                    return false;
                }
            }
        }

        // An empty subject slot has its teacher, classroom and resource cleared before saving, so
        // a lesson never stores a teacher or room for a subject that is not set. This runs after
        // the duplicate checks, so those checks can still see stale ids.
        if (MyMdt.Subject1Id == 0)
        {
            MyMdt.Teacher1Id = 0;
            MyMdt.Classroom1Id = 0;
            MyMdt.Resource1Id = 0;
        }
        if (MyMdt.Subject2Id == 0)
        {
            MyMdt.Teacher2Id = 0;
            MyMdt.Classroom2Id = 0;
            MyMdt.Resource2Id = 0;
        }

        // When an existing lesson is edited and CompProperty finds it equal to the copy, nothing
        // is sent and no handler runs. True is still returned, so the dialog closes.
        if (GetLesson() != null && ExClone.CompProperty(GetLesson(), MyMdt))
            return true; // 未修改不保存
        // Lessons built in Load or Save-and-New have AutoId 0 and are added. A clone with a
        // non-zero AutoId is modified instead.
        if (MyMdt.AutoId == 0)
        {
            // AddLesson reports failure with a null Key. On success the returned lesson is passed
            // to the added handler, which is invoked with a null sender.
            var dr = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(MyMdt);
            if (dr.Key == null)
            {
                ExUI.ShowErrInfo("添加课程失败。" + dr.Text);  
                return false;
            }
            else
                GetLessonAdded().Invoke(null, new TorsaRen.Extend.EventArgs<EnVCLesson>(dr.Key));
        }
        else
        {
            // ModifyLesson reports failure with a false Key. On success the modified handler
            // receives MyMdt itself.
            var dr = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(MyMdt, true);
            if (!dr.Key)
            {
                ExUI.ShowErrInfo("修改课程信息失败。" + dr.Text);
                return false;
            }
            else
                GetLessonModified().Invoke(null, new TorsaRen.Extend.EventArgs<EnVCLesson>(MyMdt));
        } 

        return true;
    }



    /// <summary>
    /// Holds a single delegate, so each SetLessonAdded call replaces the previous handler rather
    /// than adding to it.
    /// </summary>
    private EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> _AddSucceed;
    /// <summary>
    /// 添加对象的操作成功后发生该事件
    /// </summary> 
    public EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> GetLessonAdded()
    {
        return _AddSucceed;
    }

    public void SetLessonAdded(EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> value)
    {
        _AddSucceed = value;
    }

    /// <summary>
    /// Same single-delegate storage as _AddSucceed, read by SaveData after a successful modify.
    /// </summary>
    private EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> _UpdateSucceed;
    /// <summary>
    /// 修改对象的操作成功后发生该事件
    /// </summary> 
    public EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> GetLessonModified()
    {
        return _UpdateSucceed;
    }

    public void SetLessonModified(EventHandler<TorsaRen.Extend.EventArgs<EnVCLesson>> value)
    {
        _UpdateSucceed = value;
    }

    private EnVCLesson _MyOrg;
    /// <summary>
    /// The lesson given by the caller. It is read at load time for cloning and again at save time
    /// for the unchanged comparison; null means add mode.
    /// </summary>
    public EnVCLesson GetLesson()
    {
        return this._MyOrg;
    }

    public void SetLesson(EnVCLesson value)
    {
        // Save-and-New also calls this with null after a successful save, which turns later saves
        // into adds.
        this._MyOrg = value;
    }

    /// <summary>
    /// The working copy that every handler edits. It is replaced in Load and after Save-and-New.
    /// The modified handler receives this same object, so a caller that keeps it shares it with the
    /// form.
    /// </summary>
    private EnVCLesson _MyMdt;
    private EnVCLesson MyMdt
    {
        get { return this._MyMdt; }
        set { this._MyMdt = value; }
    }

    /// <summary>
    /// Swapping classes reverses which class takes which subject in odd weeks. The lesson counts
    /// and subject slots stay the same.
    /// </summary>
    private void ChangeSquadBtn_Click(object sender, EventArgs e)
    {
        // Ids of 0 are swapped like any other. A single class therefore just moves to the other
        // slot, which changes the preview but not the stored pairing rule.
        var sq11 = MyMdt.Squad1Id;
        MyMdt.Squad1Id = MyMdt.Squad2Id;
        MyMdt.Squad2Id = sq11;
        UpdateUI();
    }

    /// <summary>
    /// The whole subject slot moves together: subject, teacher, classroom and resource.
    /// </summary>
    private void ChangeSubjectBtn_Click(object sender, EventArgs e)
    {
        // Example: subject M with teacher T in slot 1 and subject N with teacher U in slot 2
        // become N with U in slot 1 and M with T in slot 2, so in the preview class 1 now takes N
        // in odd weeks.
        var sub11 = MyMdt.Subject1Id;
        MyMdt.Subject1Id = MyMdt.Subject2Id;
        MyMdt.Subject2Id = sub11;

        var tch11 = MyMdt.Teacher1Id;
        MyMdt.Teacher1Id = MyMdt.Teacher2Id;
        MyMdt.Teacher2Id = tch11;

        var cls11 = MyMdt.Classroom1Id;
        MyMdt.Classroom1Id = MyMdt.Classroom2Id;
        MyMdt.Classroom2Id = cls11; 

        var res11 = MyMdt.Resource1Id;
        MyMdt.Resource1Id = MyMdt.Resource2Id;
        MyMdt.Resource2Id = res11;

        UpdateUI();
    } 

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. panel1 holds the three buttons and is docked at the bottom, with panel4
    /// and its fixed info line docked above it. panel2 fills the rest: the class and count panel is
    /// docked at the top, and the two subject group boxes sit side by side below it. Only OkBtn and
    /// CancelBtn carry a DialogResult, which lets FormClosing tell an OK close apart from the rest.
    /// The Load and FormClosing handlers are attached at the end.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel1 = new System.Windows.Forms.Panel();
        this.SaveAndNewBtn = new System.Windows.Forms.Button();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.panel2 = new System.Windows.Forms.Panel();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.SubjectBTb = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SubjectBSltBtn = new System.Windows.Forms.Button();
        this.ClassroomBTb = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.TeacherBTb = new System.Windows.Forms.TextBox();
        this.label6 = new System.Windows.Forms.Label();
        this.ClassroomBSltBtn = new System.Windows.Forms.Button();
        this.TeacherBSltBtn = new System.Windows.Forms.Button();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.SubjectATb = new System.Windows.Forms.TextBox();
        this.label13 = new System.Windows.Forms.Label();
        this.SubjectASltBtn = new System.Windows.Forms.Button();
        this.ClassroomATb = new System.Windows.Forms.TextBox();
        this.TeacherATb = new System.Windows.Forms.TextBox();
        this.label11 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.ClassroomASltBtn = new System.Windows.Forms.Button();
        this.TeacherASltBtn = new System.Windows.Forms.Button();
        this.panel3 = new System.Windows.Forms.Panel();
        this.ChangeSquadBtn = new System.Windows.Forms.Button();
        this.ChangeSubjectBtn = new System.Windows.Forms.Button();
        this.LessonTb = new System.Windows.Forms.TextBox();
        this.Squad2Tb = new System.Windows.Forms.TextBox();
        this.Squad1Tb = new System.Windows.Forms.TextBox();
        this.LessonActCountNud = new System.Windows.Forms.NumericUpDown();
        this.label3 = new System.Windows.Forms.Label();
        this.DblLsnActCountNud = new System.Windows.Forms.NumericUpDown();
        this.label2 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.Squad1SltBtn = new System.Windows.Forms.Button();
        this.label12 = new System.Windows.Forms.Label();
        this.Squad2SltBtn = new System.Windows.Forms.Button();
        this.panel4 = new System.Windows.Forms.Panel();
        this.InfoTb = new System.Windows.Forms.TextBox();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.panel3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LessonActCountNud)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
        this.panel4.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 447);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(614, 53);
        this.panel1.TabIndex = 65;
        // 
        // SaveAndNewBtn
        // 
        this.SaveAndNewBtn.Location = new System.Drawing.Point(50, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new System.Drawing.Size(75, 23);
        this.SaveAndNewBtn.TabIndex = 23;
        this.SaveAndNewBtn.Text = "保存并新建";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += new System.EventHandler(this.SaveAndNewBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(496, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 25;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(424, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 24;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // panel2
        // 
        this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.panel2.Controls.Add(this.groupBox2);
        this.panel2.Controls.Add(this.groupBox1);
        this.panel2.Controls.Add(this.panel3);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.panel2.Location = new System.Drawing.Point(0, 0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(614, 422);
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
        this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBox2.Location = new System.Drawing.Point(311, 241);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(299, 177);
        this.groupBox2.TabIndex = 97;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "课程";
        // 
        // SubjectBTb
        // 
        this.SubjectBTb.BackColor = System.Drawing.SystemColors.Window;
        this.SubjectBTb.Location = new System.Drawing.Point(97, 52);
        this.SubjectBTb.Name = "SubjectBTb";
        this.SubjectBTb.ReadOnly = true;
        this.SubjectBTb.Size = new System.Drawing.Size(140, 23);
        this.SubjectBTb.TabIndex = 15;
        this.SubjectBTb.TabStop = false;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(42, 56);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(56, 14);
        this.label1.TabIndex = 65;
        this.label1.Text = "课程：";
        // 
        // SubjectBSltBtn
        // 
        this.SubjectBSltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.SubjectBSltBtn.Location = new System.Drawing.Point(243, 53);
        this.SubjectBSltBtn.Name = "SubjectBSltBtn";
        this.SubjectBSltBtn.Size = new System.Drawing.Size(29, 21);
        this.SubjectBSltBtn.TabIndex = 16;
        this.SubjectBSltBtn.Text = "...";
        this.SubjectBSltBtn.UseVisualStyleBackColor = true;
        this.SubjectBSltBtn.Click += new System.EventHandler(this.SubjectBSltBtn_Click);
        // 
        // ClassroomBTb
        // 
        this.ClassroomBTb.BackColor = System.Drawing.SystemColors.Window;
        this.ClassroomBTb.Location = new System.Drawing.Point(97, 120);
        this.ClassroomBTb.Name = "ClassroomBTb";
        this.ClassroomBTb.ReadOnly = true;
        this.ClassroomBTb.Size = new System.Drawing.Size(140, 23);
        this.ClassroomBTb.TabIndex = 19;
        this.ClassroomBTb.TabStop = false;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(42, 90);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(56, 14);
        this.label5.TabIndex = 69;
        this.label5.Text = "老师：";
        // 
        // TeacherBTb
        // 
        this.TeacherBTb.BackColor = System.Drawing.SystemColors.Window;
        this.TeacherBTb.Location = new System.Drawing.Point(97, 86);
        this.TeacherBTb.Name = "TeacherBTb";
        this.TeacherBTb.ReadOnly = true;
        this.TeacherBTb.Size = new System.Drawing.Size(140, 23);
        this.TeacherBTb.TabIndex = 17;
        this.TeacherBTb.TabStop = false;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(14, 124);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(84, 14);
        this.label6.TabIndex = 71;
        this.label6.Text = "上课教室：";
        // 
        // ClassroomBSltBtn
        // 
        this.ClassroomBSltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.ClassroomBSltBtn.Location = new System.Drawing.Point(243, 121);
        this.ClassroomBSltBtn.Name = "ClassroomBSltBtn";
        this.ClassroomBSltBtn.Size = new System.Drawing.Size(29, 21);
        this.ClassroomBSltBtn.TabIndex = 20;
        this.ClassroomBSltBtn.Text = "...";
        this.ClassroomBSltBtn.UseVisualStyleBackColor = true;
        this.ClassroomBSltBtn.Click += new System.EventHandler(this.ClassroomBSltBtn_Click);
        // 
        // TeacherBSltBtn
        // 
        this.TeacherBSltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.TeacherBSltBtn.Location = new System.Drawing.Point(243, 87);
        this.TeacherBSltBtn.Name = "TeacherBSltBtn";
        this.TeacherBSltBtn.Size = new System.Drawing.Size(29, 21);
        this.TeacherBSltBtn.TabIndex = 18;
        this.TeacherBSltBtn.Text = "...";
        this.TeacherBSltBtn.UseVisualStyleBackColor = true;
        this.TeacherBSltBtn.Click += new System.EventHandler(this.TeacherBSltBtn_Click);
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
        this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
        this.groupBox1.Location = new System.Drawing.Point(0, 241);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(311, 177);
        this.groupBox1.TabIndex = 96;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "课程";
        // 
        // SubjectATb
        // 
        this.SubjectATb.BackColor = System.Drawing.SystemColors.Window;
        this.SubjectATb.Location = new System.Drawing.Point(94, 52);
        this.SubjectATb.Name = "SubjectATb";
        this.SubjectATb.ReadOnly = true;
        this.SubjectATb.Size = new System.Drawing.Size(140, 23);
        this.SubjectATb.TabIndex = 7;
        this.SubjectATb.TabStop = false;
        // 
        // label13
        // 
        this.label13.AutoSize = true;
        this.label13.Location = new System.Drawing.Point(39, 56);
        this.label13.Name = "label13";
        this.label13.Size = new System.Drawing.Size(56, 14);
        this.label13.TabIndex = 89;
        this.label13.Text = "课程：";
        // 
        // SubjectASltBtn
        // 
        this.SubjectASltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.SubjectASltBtn.Location = new System.Drawing.Point(240, 53);
        this.SubjectASltBtn.Name = "SubjectASltBtn";
        this.SubjectASltBtn.Size = new System.Drawing.Size(29, 21);
        this.SubjectASltBtn.TabIndex = 8;
        this.SubjectASltBtn.Text = "...";
        this.SubjectASltBtn.UseVisualStyleBackColor = true;
        this.SubjectASltBtn.Click += new System.EventHandler(this.SubjectASltBtn_Click);
        // 
        // ClassroomATb
        // 
        this.ClassroomATb.BackColor = System.Drawing.SystemColors.Window;
        this.ClassroomATb.Location = new System.Drawing.Point(94, 120);
        this.ClassroomATb.Name = "ClassroomATb";
        this.ClassroomATb.ReadOnly = true;
        this.ClassroomATb.Size = new System.Drawing.Size(140, 23);
        this.ClassroomATb.TabIndex = 11;
        this.ClassroomATb.TabStop = false;
        // 
        // TeacherATb
        // 
        this.TeacherATb.BackColor = System.Drawing.SystemColors.Window;
        this.TeacherATb.Location = new System.Drawing.Point(94, 86);
        this.TeacherATb.Name = "TeacherATb";
        this.TeacherATb.ReadOnly = true;
        this.TeacherATb.Size = new System.Drawing.Size(140, 23);
        this.TeacherATb.TabIndex = 9;
        this.TeacherATb.TabStop = false;
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(39, 90);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(56, 14);
        this.label11.TabIndex = 91;
        this.label11.Text = "老师：";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(11, 124);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(84, 14);
        this.label10.TabIndex = 92;
        this.label10.Text = "上课教室：";
        // 
        // ClassroomASltBtn
        // 
        this.ClassroomASltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.ClassroomASltBtn.Location = new System.Drawing.Point(240, 121);
        this.ClassroomASltBtn.Name = "ClassroomASltBtn";
        this.ClassroomASltBtn.Size = new System.Drawing.Size(29, 21);
        this.ClassroomASltBtn.TabIndex = 12;
        this.ClassroomASltBtn.Text = "...";
        this.ClassroomASltBtn.UseVisualStyleBackColor = true;
        this.ClassroomASltBtn.Click += new System.EventHandler(this.ClassroomASltBtn_Click);
        // 
        // TeacherASltBtn
        // 
        this.TeacherASltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.TeacherASltBtn.Location = new System.Drawing.Point(240, 87);
        this.TeacherASltBtn.Name = "TeacherASltBtn";
        this.TeacherASltBtn.Size = new System.Drawing.Size(29, 21);
        this.TeacherASltBtn.TabIndex = 10;
        this.TeacherASltBtn.Text = "...";
        this.TeacherASltBtn.UseVisualStyleBackColor = true;
        this.TeacherASltBtn.Click += new System.EventHandler(this.TeacherASltBtn_Click);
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
        this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel3.Location = new System.Drawing.Point(0, 0);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(610, 241);
        this.panel3.TabIndex = 80;
        // 
        // ChangeSquadBtn
        // 
        this.ChangeSquadBtn.Location = new System.Drawing.Point(478, 181);
        this.ChangeSquadBtn.Name = "ChangeSquadBtn";
        this.ChangeSquadBtn.Size = new System.Drawing.Size(96, 23);
        this.ChangeSquadBtn.TabIndex = 93;
        this.ChangeSquadBtn.Text = "交换班级";
        this.ChangeSquadBtn.UseVisualStyleBackColor = true;
        this.ChangeSquadBtn.Click += new System.EventHandler(this.ChangeSquadBtn_Click);
        // 
        // ChangeSubjectBtn
        // 
        this.ChangeSubjectBtn.Location = new System.Drawing.Point(478, 210);
        this.ChangeSubjectBtn.Name = "ChangeSubjectBtn";
        this.ChangeSubjectBtn.Size = new System.Drawing.Size(96, 23);
        this.ChangeSubjectBtn.TabIndex = 92;
        this.ChangeSubjectBtn.Text = "交换课程";
        this.ChangeSubjectBtn.UseVisualStyleBackColor = true;
        this.ChangeSubjectBtn.Click += new System.EventHandler(this.ChangeSubjectBtn_Click);
        // 
        // LessonTb
        // 
        this.LessonTb.BackColor = System.Drawing.SystemColors.Control;
        this.LessonTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.LessonTb.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.LessonTb.ForeColor = System.Drawing.Color.Blue;
        this.LessonTb.Location = new System.Drawing.Point(24, 181);
        this.LessonTb.Multiline = true;
        this.LessonTb.Name = "LessonTb";
        this.LessonTb.ReadOnly = true;
        this.LessonTb.Size = new System.Drawing.Size(438, 52);
        this.LessonTb.TabIndex = 91;
        this.LessonTb.TabStop = false;
        this.LessonTb.Text = "单周: --双周:";
        // 
        // Squad2Tb
        // 
        this.Squad2Tb.BackColor = System.Drawing.SystemColors.Window;
        this.Squad2Tb.Location = new System.Drawing.Point(119, 59);
        this.Squad2Tb.Name = "Squad2Tb";
        this.Squad2Tb.ReadOnly = true;
        this.Squad2Tb.Size = new System.Drawing.Size(192, 23);
        this.Squad2Tb.TabIndex = 5;
        this.Squad2Tb.TabStop = false;
        // 
        // Squad1Tb
        // 
        this.Squad1Tb.BackColor = System.Drawing.SystemColors.Window;
        this.Squad1Tb.Location = new System.Drawing.Point(119, 26);
        this.Squad1Tb.Name = "Squad1Tb";
        this.Squad1Tb.ReadOnly = true;
        this.Squad1Tb.Size = new System.Drawing.Size(192, 23);
        this.Squad1Tb.TabIndex = 3;
        this.Squad1Tb.TabStop = false;
        // 
        // LessonActCountNud
        // 
        this.LessonActCountNud.Location = new System.Drawing.Point(119, 92);
        this.LessonActCountNud.Maximum = new decimal(new int[] {
        60,
        0,
        0,
        0});
        this.LessonActCountNud.Name = "LessonActCountNud";
        this.LessonActCountNud.Size = new System.Drawing.Size(140, 23);
        this.LessonActCountNud.TabIndex = 1;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label3.Location = new System.Drawing.Point(64, 96);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(52, 14);
        this.label3.TabIndex = 63;
        this.label3.Text = "课时数：";
        // 
        // DblLsnActCountNud
        // 
        this.DblLsnActCountNud.Location = new System.Drawing.Point(119, 125);
        this.DblLsnActCountNud.Name = "DblLsnActCountNud";
        this.DblLsnActCountNud.Size = new System.Drawing.Size(140, 23);
        this.DblLsnActCountNud.TabIndex = 2;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(64, 63);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(56, 14);
        this.label2.TabIndex = 67;
        this.label2.Text = "班级2：";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(36, 129);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(77, 14);
        this.label4.TabIndex = 74;
        this.label4.Text = "双课课时数：";
        // 
        // Squad1SltBtn
        // 
        this.Squad1SltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Squad1SltBtn.Location = new System.Drawing.Point(317, 27);
        this.Squad1SltBtn.Name = "Squad1SltBtn";
        this.Squad1SltBtn.Size = new System.Drawing.Size(29, 21);
        this.Squad1SltBtn.TabIndex = 4;
        this.Squad1SltBtn.Text = "...";
        this.Squad1SltBtn.UseVisualStyleBackColor = true;
        this.Squad1SltBtn.Click += new System.EventHandler(this.Squad1SltBtn_Click);
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(64, 30);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(56, 14);
        this.label12.TabIndex = 90;
        this.label12.Text = "班级1：";
        // 
        // Squad2SltBtn
        // 
        this.Squad2SltBtn.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Squad2SltBtn.Location = new System.Drawing.Point(317, 60);
        this.Squad2SltBtn.Name = "Squad2SltBtn";
        this.Squad2SltBtn.Size = new System.Drawing.Size(29, 21);
        this.Squad2SltBtn.TabIndex = 6;
        this.Squad2SltBtn.Text = "...";
        this.Squad2SltBtn.UseVisualStyleBackColor = true;
        this.Squad2SltBtn.Click += new System.EventHandler(this.Squad2SltBtn_Click);
        // 
        // panel4
        // 
        this.panel4.Controls.Add(this.InfoTb);
        this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel4.Location = new System.Drawing.Point(0, 422);
        this.panel4.Name = "panel4";
        this.panel4.Size = new System.Drawing.Size(614, 25);
        this.panel4.TabIndex = 99;
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = System.Drawing.SystemColors.Control;
        this.InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.InfoTb.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.InfoTb.ForeColor = System.Drawing.Color.Blue;
        this.InfoTb.Location = new System.Drawing.Point(21, 6);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new System.Drawing.Size(511, 20);
        this.InfoTb.TabIndex = 7;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "两个班级的两门课程按单双周交替上课。";
        // 
        // LessonEditFm_OddEvenWeek_1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(614, 500);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel4);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LessonEditFm_OddEvenWeek";
        this.Text = "单双周课程";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LessonEditFm_OddEvenWeek_1_FormClosing);
        this.Load += new System.EventHandler(this.LessonEditFm_OddEvenWeek_1_Load);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.panel3.ResumeLayout(false);
        this.panel3.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LessonActCountNud)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
        this.panel4.ResumeLayout(false);
        this.panel4.PerformLayout();
        this.ResumeLayout(false);

    }

    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Has no DialogResult, so its click handler saves without closing the form.
    /// </summary>
    protected System.Windows.Forms.Button SaveAndNewBtn;
    protected System.Windows.Forms.Button CancelBtn;
    /// <summary>
    /// Its DialogResult of OK closes the form and triggers the save in FormClosing.
    /// UpdateSaveOkBtnEnableState toggles its Enabled state.
    /// </summary>
    protected System.Windows.Forms.Button OkBtn;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.TextBox ClassroomBTb;
    private System.Windows.Forms.TextBox TeacherBTb;
    private System.Windows.Forms.TextBox Squad2Tb;
    private System.Windows.Forms.Button ClassroomBSltBtn;
    private System.Windows.Forms.Button TeacherBSltBtn;
    private System.Windows.Forms.Button Squad2SltBtn;
    private System.Windows.Forms.Label label4;
    /// <summary>
    /// Uses the default range of 0 to 100. Its value reaches DblLessonActCount only in SaveData.
    /// </summary>
    private System.Windows.Forms.NumericUpDown DblLsnActCountNud;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button SubjectBSltBtn;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox SubjectBTb;
    private System.Windows.Forms.Label label3;
    /// <summary>
    /// Limited to 0..60 by InitializeComponent. Its value is copied into LessonActCount only when
    /// SaveData runs.
    /// </summary>
    private System.Windows.Forms.NumericUpDown LessonActCountNud;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox Squad1Tb;
    private System.Windows.Forms.TextBox SubjectATb;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Button SubjectASltBtn;
    private System.Windows.Forms.TextBox ClassroomATb;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox TeacherATb;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Button ClassroomASltBtn;
    private System.Windows.Forms.Button Squad1SltBtn;
    private System.Windows.Forms.Button TeacherASltBtn;
    private System.Windows.Forms.Panel panel3;
    /// <summary>
    /// Read-only preview that UpdateUI rewrites after every change to MyMdt.
    /// </summary>
    private System.Windows.Forms.TextBox LessonTb;
    private System.Windows.Forms.Button ChangeSquadBtn;
    private System.Windows.Forms.Button ChangeSubjectBtn;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.TextBox InfoTb;
}
