/*
 * A modal dialog that creates or edits a scheduling plan: its name, the number of teaching and
 * rest days, and lesson counts for five parts of the day. The caller passes the existing plan
 * through SetOldSolution before showing the form, or passes null (or nothing) to create a new one.
 * On Load the controls are filled from that plan or from a fresh default plan. Clicking OK closes
 * the dialog and runs SaveSolution, which rebuilds a plan from the controls, checks it, and adds
 * or updates it through VC4WinFmApp.SolutionMng. After a successful save, GetNewSolution returns
 * the stored plan.
 */
using System;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

class SolutionEditFmVC3 : Form
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public SolutionEditFmVC3()
    {
        // This must run before any other member touches a control. It creates the controls and
        // wires the Load, FormClosing and NameTb.TextChanged handlers.
        InitializeComponent();
    }

    #region 获取旧方案及获取新方案
    /// <summary>
    /// Null means create mode. Load, InitControls (for the rest-day default) and SaveSolution (for
    /// the AutoId) all read this field, so it has to be set before the form is shown.
    /// </summary>
    private EnVCSolution oldSolution; //传递过来的原始方案对象,
    /// <summary>
    /// 取得原先的方案
    /// </summary>
    /// <returns></returns>
    public EnVCSolution GetOldSolution()
    {
        return oldSolution;
    }
    /// <summary>
    /// 设置原先的方案
    /// </summary>
    public void SetOldSolution(EnVCSolution solution)
    {
        this.oldSolution = solution;
    }

    /// <summary>
    /// This is set only when a save succeeds, so it stays null after Cancel or a failed save.
    /// </summary>
    private EnVCSolution enVCSolution;
    /// <summary>
    /// 取得最终的方案
    /// </summary>
    public EnVCSolution GetNewSolution()
    {
        return enVCSolution;
    }
    /// <summary>
    /// 设置最终的方案
    /// </summary>
    private void SetNewSolution(EnVCSolution enVCSolution)
    {
        this.enVCSolution = enVCSolution;
    }

    #endregion

    #region //窗体初始化

    /// <summary>
    /// 窗体加载
    /// </summary>
    private void SolutionEditFmVC3_Load(object sender, EventArgs e)
    {
        // A null old plan means create mode. The default name carries a timestamp down to
        // milliseconds, so two dialogs opened at different moments propose different names.
        if (GetOldSolution() == null)
        {
            // The default plan is cloned into an EnVCSolution because InitControls takes the
            // entity type.
            VcSolution solution = VcSolution.GetDefaultSolution("Solution" + DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            InitControls(solution.GetSelutionClone());
        }
        else
        {
            // The id is appended to the label's existing caption. The label is hidden in the
            // layout below, so the id is not visible on screen.
            SolutionIdLab.Text += GetOldSolution().AutoId;
            InitControls(GetOldSolution());
        }

        new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// 初始化控件
    /// </summary>
    protected void InitControls(EnVCSolution enVCSolution)
    {
        // The entity is wrapped so the day flags and lesson-count arrays can be read by index.
        VcSolution solution = new VcSolution(enVCSolution);
        this.NameTb.Text = solution.Name;
        // With the mode forced to SingleWeek, the loop below stops at index 7 and copies exactly
        // the first seven day flags.
        solution.RecycleMode = TimeRecycleMode.SingleWeek;
        // The day list has to be rebuilt before the loop below calls SetItemChecked. On first load
        // it is empty, and checking an index that does not exist would throw.
        this.InitActiveWeekCl(null, null);
        for (int ii = 0; ii < 7 || (ii < 14 && solution.RecycleMode == TimeRecycleMode.DoubleWeeks); ii++)
            this.ActiveWeekCl.SetItemChecked(ii, solution.ActiveDayArr[ii]);
        // ActiveDays maps to index ActiveDays - 1, because the list starts at "1". For example, 5
        // days selects index 4.
        this.cbActityDays.SelectedIndex = enVCSolution.ActiveDays - 1;
        // Each lesson-count box lists "0" to "6", so the selected index equals the count. A stored
        // value above 6 would fall outside the list.
        this.cbMorning.SelectedIndex = solution.SectionSizeArr[0];
        this.cbForenoon.SelectedIndex = solution.SectionSizeArr[1];
        this.cbNoon.SelectedIndex = solution.SectionSizeArr[2];
        this.cbAfternoon.SelectedIndex = solution.SectionSizeArr[3];
        this.cbNight.SelectedIndex = solution.SectionSizeArr[4];
        // A new plan always starts with index 2, meaning 2 rest days, whatever the default plan
        // holds. An edited plan shows its stored count.
        this.cobHolidays.SelectedIndex = (GetOldSolution() == null ? 2 : solution.HolidayCount);
    }



    /// <summary>
    /// 方案名发生改变
    /// </summary>
    private void NameTb_TextChanged(object sender, EventArgs e)
    {
        // Every keystroke re-evaluates OK, so an empty or blank name disables the button
        // immediately.
        this.UpdateOkButton();
    }

    /// <summary>
    /// 更新OkBtn状态
    /// </summary>
    protected void UpdateOkButton()
    {
        // OK is enabled only when the name contains something other than whitespace, because the
        // saved name is trimmed.
        this.OkBtn.Enabled = !string.IsNullOrEmpty(this.NameTb.Text.Trim());
    }

    /// <summary>
    /// 根据选择情况表示星期X
    /// </summary>
    private void InitActiveWeekCl(object sender, EventArgs e)
    {
        // The checked indices are captured before Items.Clear, because clearing drops the check
        // state. After the rebuild they are reapplied by position, so index 3 stays checked if it
        // was.
        RBTreeSet20<int> intHashSet = new RBTreeSet20<int>();
        for (int ii = 0; ii < this.ActiveWeekCl.Items.Count; ii++)
            if (this.ActiveWeekCl.GetItemChecked(ii))
                intHashSet.Add(ii);
        this.ActiveWeekCl.Items.Clear();

        // The mode is fixed to SevenDays here, so only seven entries are ever added. The
        // FourteenDays and SwitchingWeeks branches are never taken in this dialog.
        TimeRecycleMode recycleMode = TimeRecycleMode.SingleWeek;
        // After Clear the count is zero, so this condition always holds and the list is rebuilt on
        // every call.
        if (this.ActiveWeekCl.Items.Count == 0)
            for (int ii = 0; ii < 7 || (ii < 14 && recycleMode == TimeRecycleMode.DoubleWeeks); ii++)
            {
                // For OddAndEvenWeeks the labels are produced as if the mode were SingleWeek.
                this.ActiveWeekCl.Items.Add(VcTime.DayToText(ii, recycleMode == TimeRecycleMode.OddAndEvenWeeks ? TimeRecycleMode.SingleWeek : recycleMode));
                this.ActiveWeekCl.SetItemChecked(ii, intHashSet.Contains(ii));
            }
    }

    /// <summary>
    /// 获取方案内容
    /// </summary>
    protected EnVCSolution GetSolutionModel()
    {
        // The model starts from a default plan with a null name. Any field this dialog does not
        // set keeps its default value.
        VcSolution solution = VcSolution.GetDefaultSolution(null);
        solution.Name = this.NameTb.Text.Trim();
        solution.SectionSizeArr[0] = this.cbMorning.SelectedIndex;
        solution.SectionSizeArr[1] = this.cbForenoon.SelectedIndex;
        solution.SectionSizeArr[2] = this.cbNoon.SelectedIndex;
        solution.SectionSizeArr[3] = this.cbAfternoon.SelectedIndex;
        solution.SectionSizeArr[4] = this.cbNight.SelectedIndex;
        // This reverses the mapping in InitControls, so index 4 is saved as 5 days. When nothing
        // is selected, the index is -1 and the count becomes 0.
        solution.ActiveDayCount = cbActityDays.SelectedIndex + 1;
        // The index equals the rest-day count, because the list runs from "0" to "7".
        solution.HolidayCount = cobHolidays.SelectedIndex;
        TimeRecycleMode recycleMode = TimeRecycleMode.SingleWeek;
        int ii = 0;
        // The loop copies exactly seven check states, one per list item built in InitActiveWeekCl.
        for (; ii < 7 || (ii < 14 && recycleMode == TimeRecycleMode.DoubleWeeks); ii++)
            solution.ActiveDayArr[ii] = this.ActiveWeekCl.GetItemChecked(ii);
        if (recycleMode == TimeRecycleMode.OddAndEvenWeeks)
            for (ii = 0; ii < 7; ii++)
                solution.ActiveDayArr[ii + 7] = solution.ActiveDayArr[ii];

        // The mode is written after the day flags, so the saved plan always reports SingleWeek.
        solution.RecycleMode = recycleMode;
        // A clone is returned rather than the working VcSolution, and SaveSolution then sets the
        // AutoId on that copy.
        return solution.GetSelutionClone();
    }

    /// <summary>
    /// 确定关闭时保存方案
    /// </summary>
    private void SolutionEditFmVC3_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing with OK runs the save. If the save fails, the close is cancelled so the user can
        // fix the input and the dialog stays open.
        if (this.DialogResult == DialogResult.OK)
            if (!this.SaveSolution())
                e.Cancel = true;
    }

    /// <summary>
    /// 保存方案
    /// </summary>
    private bool SaveSolution()
    {
        // The model is rebuilt from the current control values, not from the plan passed in.
        EnVCSolution enVCSolution = this.GetSolutionModel();
        // AutoId 0 marks a new plan, and the branch below uses it to choose between AddSolution
        // and UpdateSolution.
        enVCSolution.AutoId = (this.GetOldSolution() == null ? 0 : this.GetOldSolution().AutoId);

        //检测重名
        WhereList whereList = new WhereList();
        // Excluding the plan's own AutoId stops an edited plan from clashing with its own saved
        // name. A new plan is queried with AutoId 0 and is checked against every stored plan.
        whereList.Add(new WhereNodeInt("AutoId", enVCSolution.AutoId) { Compare = ValueCompare.UnEqual });
        // The trimmed name from GetSolutionModel is compared, so "A " and "A" clash.
        whereList.Add(new WhereNodeString("Name", enVCSolution.Name));
        // Any row returned counts as a clash. The name check comes before the days check, so a
        // duplicate name is reported first.
        System.Collections.Generic.IList<EnVCSolution> sames = VC4WinFmApp.SolutionMng.QuerySolution(whereList);
        if (sames.Count > 0)
        {
            ExUI.ShowErrInfo("方案名已存在，请更改方案名称！");
            return false;
        }
        // This catches the case where no teaching-day count was chosen, because SelectedIndex -1
        // plus 1 gives 0.
        if ((cbActityDays.SelectedIndex + 1) == 0)
        {
            ExUI.ShowErrInfo("方案设置【每天共上课时间】未设置！");
            return false;
        }

        //新建方案
        if (enVCSolution.AutoId == 0)
        {
            // Text carries the manager's message, which is shown to the user if the add fails.
            KeyText<EnVCSolution> result = VC4WinFmApp.SolutionMng.AddSolution(enVCSolution);
            // A null Key means the add failed, and Text carries the reason shown to the user.
            if (result.Key == null)
            {
                ExUI.ShowErrInfo("新建方案失败，" + result.Text);
                return false;
            }
            // The plan returned by the manager is kept rather than the local one, since only the
            // returned plan can carry the newly assigned AutoId.
            this.SetNewSolution(result.Key);
            return true;
        }
        else //修改方案及更改方案名称
        {
            // On success the local plan is kept, because it already has the AutoId of the plan
            // being edited.
            KeyText<Boolean> result = VC4WinFmApp.SolutionMng.UpdateSolution(enVCSolution);
            if (result.Key)
            {
                this.SetNewSolution(enVCSolution);
                return true;
            }
            else
            {
                ExUI.ShowErrInfo("修改方案失败，" + result.Text);
                return false;
            }
        }
    }

    #endregion //窗体事件处理

    #region 窗体设计器生成的代码

    /// <summary>
    /// Dispose releases this container only when it is non-null. InitializeComponent never assigns
    /// it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Button CancelBtn;
    private Button OkBtn;
    private Panel panel1;
    protected Panel SolutionInfoPnl;
    private Label lblLessonNumber3;
    private ComboBox cbActityDays;
    private Label lblLessonNumber2;
    private Label lblLessonNumber1;
    private Label lblLessonNumber0;
    private Label SolutionIdLab;
    private TextBox NameTb;
    private Label label1;
    private Label label3;
    private ComboBox cbNight;
    private ComboBox cbAfternoon;
    private ComboBox cbForenoon;
    private ComboBox cbMorning;
    private CheckedListBox ActiveWeekCl;
    private ComboBox cbNoon;
    private Label label2;
    private ComboBox cobHolidays;
    private Label label4;

    /// <summary>
    /// 清理所有正在使用的资源
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// OkBtn has DialogResult OK and CancelBtn has Cancel, so either button closes the form, and
    /// only OK triggers the save in FormClosing. ActiveWeekCl is hidden and placed at a negative x,
    /// so its checks are changed only by code. The lesson-count lists hold 0–6, the rest-day list
    /// 0–7 and the teaching-day list 1–30, which is where the index mappings in InitControls and
    /// GetSolutionModel come from.
    /// </summary>
    private void InitializeComponent()
    {
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.SolutionInfoPnl = new System.Windows.Forms.Panel();
        this.label4 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.cbNight = new System.Windows.Forms.ComboBox();
        this.cbNoon = new System.Windows.Forms.ComboBox();
        this.cbAfternoon = new System.Windows.Forms.ComboBox();
        this.cbForenoon = new System.Windows.Forms.ComboBox();
        this.cbMorning = new System.Windows.Forms.ComboBox();
        this.lblLessonNumber3 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.cobHolidays = new System.Windows.Forms.ComboBox();
        this.cbActityDays = new System.Windows.Forms.ComboBox();
        this.lblLessonNumber2 = new System.Windows.Forms.Label();
        this.lblLessonNumber1 = new System.Windows.Forms.Label();
        this.ActiveWeekCl = new System.Windows.Forms.CheckedListBox();
        this.lblLessonNumber0 = new System.Windows.Forms.Label();
        this.SolutionIdLab = new System.Windows.Forms.Label();
        this.NameTb = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SolutionInfoPnl.SuspendLayout();
        this.SuspendLayout();
        // 
        // CancelBtn
        // 
        this.CancelBtn.BackColor = System.Drawing.Color.White;
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(246, 16);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(106, 31);
        this.CancelBtn.TabIndex = 10;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = false;
        // 
        // OkBtn
        // 
        this.OkBtn.BackColor = System.Drawing.Color.White;
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(134, 16);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(98, 31);
        this.OkBtn.TabIndex = 9;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = false;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.White;
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 303);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(491, 61);
        this.panel1.TabIndex = 48;
        // 
        // SolutionInfoPnl
        // 
        this.SolutionInfoPnl.BackColor = System.Drawing.Color.White;
        this.SolutionInfoPnl.Controls.Add(this.label4);
        this.SolutionInfoPnl.Controls.Add(this.label3);
        this.SolutionInfoPnl.Controls.Add(this.cbNight);
        this.SolutionInfoPnl.Controls.Add(this.cbNoon);
        this.SolutionInfoPnl.Controls.Add(this.cbAfternoon);
        this.SolutionInfoPnl.Controls.Add(this.cbForenoon);
        this.SolutionInfoPnl.Controls.Add(this.cbMorning);
        this.SolutionInfoPnl.Controls.Add(this.lblLessonNumber3);
        this.SolutionInfoPnl.Controls.Add(this.label2);
        this.SolutionInfoPnl.Controls.Add(this.cobHolidays);
        this.SolutionInfoPnl.Controls.Add(this.cbActityDays);
        this.SolutionInfoPnl.Controls.Add(this.lblLessonNumber2);
        this.SolutionInfoPnl.Controls.Add(this.lblLessonNumber1);
        this.SolutionInfoPnl.Controls.Add(this.ActiveWeekCl);
        this.SolutionInfoPnl.Controls.Add(this.lblLessonNumber0);
        this.SolutionInfoPnl.Controls.Add(this.SolutionIdLab);
        this.SolutionInfoPnl.Controls.Add(this.NameTb);
        this.SolutionInfoPnl.Controls.Add(this.label1);
        this.SolutionInfoPnl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.SolutionInfoPnl.Location = new System.Drawing.Point(0, 0);
        this.SolutionInfoPnl.Name = "SolutionInfoPnl";
        this.SolutionInfoPnl.Size = new System.Drawing.Size(491, 303);
        this.SolutionInfoPnl.TabIndex = 47;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(85, 173);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(53, 12);
        this.label4.TabIndex = 50;
        this.label4.Text = "休息天数";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(85, 140);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(53, 12);
        this.label3.TabIndex = 50;
        this.label3.Text = "上课天数";
        // 
        // cbNight
        // 
        this.cbNight.FormattingEnabled = true;
        this.cbNight.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
        this.cbNight.Location = new System.Drawing.Point(305, 265);
        this.cbNight.Margin = new System.Windows.Forms.Padding(2);
        this.cbNight.Name = "cbNight";
        this.cbNight.Size = new System.Drawing.Size(90, 20);
        this.cbNight.TabIndex = 49;
        // 
        // cbNoon
        // 
        this.cbNoon.FormattingEnabled = true;
        this.cbNoon.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
        this.cbNoon.Location = new System.Drawing.Point(305, 201);
        this.cbNoon.Margin = new System.Windows.Forms.Padding(2);
        this.cbNoon.Name = "cbNoon";
        this.cbNoon.Size = new System.Drawing.Size(90, 20);
        this.cbNoon.TabIndex = 48;
        // 
        // cbAfternoon
        // 
        this.cbAfternoon.FormattingEnabled = true;
        this.cbAfternoon.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
        this.cbAfternoon.Location = new System.Drawing.Point(305, 233);
        this.cbAfternoon.Margin = new System.Windows.Forms.Padding(2);
        this.cbAfternoon.Name = "cbAfternoon";
        this.cbAfternoon.Size = new System.Drawing.Size(90, 20);
        this.cbAfternoon.TabIndex = 48;
        // 
        // cbForenoon
        // 
        this.cbForenoon.FormattingEnabled = true;
        this.cbForenoon.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
        this.cbForenoon.Location = new System.Drawing.Point(305, 170);
        this.cbForenoon.Margin = new System.Windows.Forms.Padding(2);
        this.cbForenoon.Name = "cbForenoon";
        this.cbForenoon.Size = new System.Drawing.Size(90, 20);
        this.cbForenoon.TabIndex = 47;
        // 
        // cbMorning
        // 
        this.cbMorning.FormattingEnabled = true;
        this.cbMorning.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6" });
        this.cbMorning.Location = new System.Drawing.Point(305, 136);
        this.cbMorning.Margin = new System.Windows.Forms.Padding(2);
        this.cbMorning.Name = "cbMorning";
        this.cbMorning.Size = new System.Drawing.Size(90, 20);
        this.cbMorning.TabIndex = 46;
        // 
        // lblLessonNumber3
        // 
        this.lblLessonNumber3.AutoSize = true;
        this.lblLessonNumber3.Location = new System.Drawing.Point(254, 266);
        this.lblLessonNumber3.Name = "lblLessonNumber3";
        this.lblLessonNumber3.Size = new System.Drawing.Size(53, 12);
        this.lblLessonNumber3.TabIndex = 35;
        this.lblLessonNumber3.Text = "晚上节数";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(254, 202);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(53, 12);
        this.label2.TabIndex = 34;
        this.label2.Text = "中午节数";
        // 
        // cobHolidays
        // 
        this.cobHolidays.ForeColor = System.Drawing.SystemColors.WindowText;
        this.cobHolidays.FormattingEnabled = true;
        this.cobHolidays.ItemHeight = 12;
        this.cobHolidays.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7" });
        this.cobHolidays.Location = new System.Drawing.Point(144, 169);
        this.cobHolidays.Margin = new System.Windows.Forms.Padding(2);
        this.cobHolidays.Name = "cobHolidays";
        this.cobHolidays.Size = new System.Drawing.Size(82, 20);
        this.cobHolidays.TabIndex = 5;
        // 
        // cbActityDays
        // 
        this.cbActityDays.ForeColor = System.Drawing.SystemColors.WindowText;
        this.cbActityDays.FormattingEnabled = true;
        this.cbActityDays.ItemHeight = 12;
        this.cbActityDays.Items.AddRange(new object[] {
            "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
            "11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
            "21", "22", "23", "24", "25", "26", "27", "28", "29", "30" });
        this.cbActityDays.Location = new System.Drawing.Point(144, 136);
        this.cbActityDays.Margin = new System.Windows.Forms.Padding(2);
        this.cbActityDays.Name = "cbActityDays";
        this.cbActityDays.Size = new System.Drawing.Size(82, 20);
        this.cbActityDays.TabIndex = 5;
        // 
        // lblLessonNumber2
        // 
        this.lblLessonNumber2.AutoSize = true;
        this.lblLessonNumber2.Location = new System.Drawing.Point(254, 234);
        this.lblLessonNumber2.Name = "lblLessonNumber2";
        this.lblLessonNumber2.Size = new System.Drawing.Size(53, 12);
        this.lblLessonNumber2.TabIndex = 34;
        this.lblLessonNumber2.Text = "下午节数";
        // 
        // lblLessonNumber1
        // 
        this.lblLessonNumber1.AutoSize = true;
        this.lblLessonNumber1.Location = new System.Drawing.Point(254, 172);
        this.lblLessonNumber1.Name = "lblLessonNumber1";
        this.lblLessonNumber1.Size = new System.Drawing.Size(53, 12);
        this.lblLessonNumber1.TabIndex = 33;
        this.lblLessonNumber1.Text = "上午节数";
        // 
        // ActiveWeekCl
        // 
        this.ActiveWeekCl.CheckOnClick = true;
        this.ActiveWeekCl.FormattingEnabled = true;
        this.ActiveWeekCl.Location = new System.Drawing.Point(-111, 205);
        this.ActiveWeekCl.Name = "ActiveWeekCl";
        this.ActiveWeekCl.Size = new System.Drawing.Size(142, 132);
        this.ActiveWeekCl.TabIndex = 4;
        this.ActiveWeekCl.Visible = false;
        // 
        // lblLessonNumber0
        // 
        this.lblLessonNumber0.AutoSize = true;
        this.lblLessonNumber0.Location = new System.Drawing.Point(254, 140);
        this.lblLessonNumber0.Name = "lblLessonNumber0";
        this.lblLessonNumber0.Size = new System.Drawing.Size(53, 12);
        this.lblLessonNumber0.TabIndex = 32;
        this.lblLessonNumber0.Text = "早上节数";
        // 
        // SolutionIdLab
        // 
        this.SolutionIdLab.AutoSize = true;
        this.SolutionIdLab.Location = new System.Drawing.Point(61, 25);
        this.SolutionIdLab.Name = "SolutionIdLab";
        this.SolutionIdLab.Size = new System.Drawing.Size(77, 12);
        this.SolutionIdLab.TabIndex = 45;
        this.SolutionIdLab.Text = "方案编号：";
        this.SolutionIdLab.Visible = false;
        // 
        // NameTb
        // 
        this.NameTb.Location = new System.Drawing.Point(144, 50);
        this.NameTb.Name = "NameTb";
        this.NameTb.Size = new System.Drawing.Size(251, 21);
        this.NameTb.TabIndex = 0;
        this.NameTb.TextChanged += new System.EventHandler(this.NameTb_TextChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(49, 54);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(89, 12);
        this.label1.TabIndex = 43;
        this.label1.Text = "方案名称：";
        // 
        // SolutionEditFmVC3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(491, 364);
        this.Controls.Add(this.SolutionInfoPnl);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SolutionEditFmVC3";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "方案设置";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SolutionEditFmVC3_FormClosing);
        this.Load += new System.EventHandler(this.SolutionEditFmVC3_Load);
        this.panel1.ResumeLayout(false);
        this.SolutionInfoPnl.ResumeLayout(false);
        this.SolutionInfoPnl.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
}
