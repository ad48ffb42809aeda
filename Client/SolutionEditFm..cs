/*
 * Shows a dialog for adding or editing a scheme: its name, its week cycle (single week, double
 * weeks, or odd and even weeks), its active days, and five section counts. Before showing the
 * form, the caller sets the original scheme, where null means a new one. Load fills the controls
 * from that scheme or from a generated default. Clicking OK closes the form with an OK result, and
 * FormClosing then builds a new entity from the controls, checks that its name is unique, and adds
 * or updates it through SolutionMng. A successful save is stored for GetSavedSolution, and a
 * failure cancels the close.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using System;
using System.Collections.Generic;
using System.Windows.Forms;



/// <summary>
/// 方案编辑窗口
/// </summary>
class SolutionEditFm : Form
{
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Load reads this field, so it must be set before the form is shown. SaveSolutionToDB also
    /// reads it to choose between adding and updating.
    /// </summary>
    private EnVCSolution _EnVCSolution;
    /// <summary>
    /// This stays null until a save succeeds, so it is still null after Cancel or a failed save.
    /// </summary>
    private EnVCSolution _NewEnVCSolution;

    /// <summary>
    /// 构造函数
    /// </summary>
    public SolutionEditFm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 获取当前编辑的方案
    /// </summary>
    /// <returns>返回当前编辑窗口的方案，如果该方案不存在则返回NULL智能新增方案</returns>
    public EnVCSolution GetOriginalSolution()
    {
        return _EnVCSolution;
    }
    /// <summary>
    /// 设置编辑窗口的信息
    /// </summary>
    /// <param name="enVCSolution">要编辑的方案，若为空则为添加方案。</param>
    public void SetOriginalSolution(EnVCSolution enVCSolution)
    {
        // The form keeps this reference and uses it on Load and again on save. A null value, or a
        // scheme with AutoId 0, is treated as new.
        _EnVCSolution = enVCSolution;
    }

    /// <summary>
    /// 获取对话框编辑后的方案
    /// </summary>
    /// <returns>当前编辑后的方案</returns>
    public EnVCSolution GetSavedSolution()
    {
        // This is only meaningful after the dialog has closed with an OK result.
        return _NewEnVCSolution;
    }
    /// <summary>
    /// 设置编辑窗口编辑后的方案
    /// </summary>
    /// <param name="enVCSolution">要设置的方案</param>
    private void SetSolution(EnVCSolution enVCSolution)
    {
        // This is called only after AddSolution or UpdateSolution reports success.
        _NewEnVCSolution = enVCSolution;
    }
    /// <summary>
    /// 方案信息加载事件
    /// </summary>
    /// <param name="sender">发送者</param>
    /// <param name="e">事件参数</param>
    private void SolutionEditFm_Load(object sender, EventArgs e)
    {
        // The info text is shown only for a new scheme, which is either null or has AutoId 0.
        InfoTb.Visible = GetOriginalSolution() == null || GetOriginalSolution().AutoId == 0;
        if (GetOriginalSolution() == null)
        {
            // A new scheme gets a default name built from a prefix plus the current time. A clone
            // is loaded so the default instance is left untouched.
            VcSolution solution = VcSolution.GetDefaultSolution(StringTable.StringTable.x18ZyIKtY(28942) + DateTime.Now.ToString(StringTable.StringTable.x18ZyIKtY(28956)));
            LoadSolution(solution.GetSelutionClone());
        }
        else
        {
            // The id is appended to the label's design-time text, so this must run only once per
            // load.
            SolutionIdLab.Text += GetOriginalSolution().AutoId;

            LoadSolution(GetOriginalSolution());
        }

        // The form memory helper is created after loading, once the controls hold their values.
        new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }
    /// <summary>
    /// 加载传入的方案到编辑窗口
    /// </summary>
    /// <param name="enVCSolution">传入要编辑的方案数据</param>
    protected void LoadSolution(EnVCSolution enVCSolution)
    {
        // The entity is wrapped so its cycle, day flags and section counts can be read as typed
        // members.
        VcSolution solution = new VcSolution(enVCSolution);
        NameTb.Text = solution.Name;
        // Setting these radios raises CheckedChanged on the single and double buttons. The
        // explicit rebuild call below runs after all three are set, so the day list ends up
        // matching the final mode, including odd and even weeks, whose button has no handler of
        // its own.
        IsSingleWeeksRbtn.Checked = solution.RecycleMode == TimeRecycleMode.SingleWeek;
        IsDoubleWeeksRbtn.Checked = solution.RecycleMode == TimeRecycleMode.DoubleWeeks;
        IsSDWeeksRbtn.Checked = solution.RecycleMode == TimeRecycleMode.OddAndEvenWeeks;
        // The day items must be rebuilt for the loaded cycle before SetItemChecked below.
        // Otherwise indexes 7 to 13 would not exist for a fortnightly scheme.
        IsSingleWeeksRbtn_CheckedChanged(null, null);

        // For a fortnightly scheme this reads 14 entries from ActiveDayArr, and for other cycles
        // it reads 7.
        for (int count = 0; count < 7 || (count < 14 && solution.RecycleMode == TimeRecycleMode.DoubleWeeks); count++)
            ActiveWeekCl.SetItemChecked(count, solution.ActiveDayArr[count]);

        // The NumericUpDown Value setter throws when a stored count is below 0 or above the
        // control's Maximum. That Maximum is 6 for controls 1, 3 and 4, and the default of 100 for
        // controls 0 and 2.
        LessonNumber0.Value = solution.SectionSizeArr[0];
        LessonNumber1.Value = solution.SectionSizeArr[1];
        LessonNumber2.Value = solution.SectionSizeArr[2];
        LessonNumber3.Value = solution.SectionSizeArr[3];
        LessonNumber4.Value = solution.SectionSizeArr[4];
    }

    /// <summary>
    /// 监视方案名称发生改变事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件参数</param>
    private void NameTb_TextChanged(object sender, EventArgs e)
    {
        // Setting NameTb.Text in LoadSolution also raises this event, so the button state follows
        // the loaded name.
        UpdateOkButtonState();
    }
    /// <summary>
    /// 根据方案名称设置确定按钮是否可用
    /// </summary>
    protected void UpdateOkButtonState()
    {
        // A name made only of spaces counts as empty, so OK stays disabled. The saved name is
        // trimmed the same way.
        OkBtn.Enabled = !String.IsNullOrEmpty(NameTb.Text.Trim());
    }
    /// <summary>
    /// 方案的基本设置信息变更事件
    /// </summary>
    private void IsSingleWeeksRbtn_CheckedChanged(object sender, EventArgs e)
    {
        // This set holds the indexes of the checked days so they can be restored after the list is
        // rebuilt.
        RBTreeSet20<int> hash = new RBTreeSet20<int>();
        for (int count = 0; count < ActiveWeekCl.Items.Count; count++)
        {
            if (ActiveWeekCl.GetItemChecked(count))
                hash.Add(count);
        }
        // Items are cleared, so the count check below always passes. Checked days are kept by
        // index through the set above, so going from 14 to 7 days keeps only indexes 0 to 6.
        ActiveWeekCl.Items.Clear();
        // Odd and even weeks is the fallback when neither the single nor the double radio is
        // checked.
        TimeRecycleMode recytleMode = IsSingleWeeksRbtn.Checked ? TimeRecycleMode.SingleWeek :
            (IsDoubleWeeksRbtn.Checked ? TimeRecycleMode.DoubleWeeks : TimeRecycleMode.OddAndEvenWeeks);
        if (ActiveWeekCl.Items.Count == 0)
        {
            // For DoubleWeeks, at count 7 the first test fails but count < 14 holds, so 14 items
            // are built. Every other cycle stops at 7.
            for (int count = 0; count < 7 || (count < 14 && recytleMode == TimeRecycleMode.DoubleWeeks); count++)
            {
                // Odd and even weeks uses single-week labels, because its 7 items stand for one
                // week that BuildSolution copies into both halves.
                ActiveWeekCl.Items.Add(VcTime.DayToText(count,
                    recytleMode == TimeRecycleMode.OddAndEvenWeeks ? TimeRecycleMode.SingleWeek : recytleMode));
                // When LoadSolution makes the first call, the list starts empty and nothing is
                // checked here. LoadSolution sets the checks itself afterwards.
                ActiveWeekCl.SetItemChecked(count, hash.Contains(count));
            }
        }
    }
    /// <summary>
    /// 获取编辑完成后的方案
    /// </summary>
    /// <returns>返回编辑完成后的方案，若不存在为自动编辑新增方案</returns>
    protected EnVCSolution BuildSolution()
    {
        // Starting from a default means any field not set below keeps its default value.
        VcSolution solution = VcSolution.GetDefaultSolution(null);
        solution.Name = NameTb.Text.Trim();
        solution.SectionSizeArr[0] = (int)LessonNumber0.Value;
        solution.SectionSizeArr[1] = (int)LessonNumber1.Value;
        solution.SectionSizeArr[2] = (int)LessonNumber2.Value;
        solution.SectionSizeArr[3] = (int)LessonNumber3.Value;
        solution.SectionSizeArr[4] = (int)LessonNumber4.Value;
        TimeRecycleMode recytleMode = IsSingleWeeksRbtn.Checked ? TimeRecycleMode.SingleWeek :
            (IsDoubleWeeksRbtn.Checked ? TimeRecycleMode.DoubleWeeks : TimeRecycleMode.OddAndEvenWeeks);
        // The counter is declared outside the loop so it can be reused by the odd-and-even copy
        // below.
        int count = 0;
        // The loop runs over 7 days, or 14 in the fortnightly cycle. This must match the item
        // count built in IsSingleWeeksRbtn_CheckedChanged, or GetItemChecked goes out of range.
        for (; count < 7 || (count < 14 && recytleMode == TimeRecycleMode.DoubleWeeks); count++)
            solution.ActiveDayArr[count] = ActiveWeekCl.GetItemChecked(count);
        if (recytleMode == TimeRecycleMode.OddAndEvenWeeks)
        {
            // This mirrors the first week into indexes 7 to 13, so the flag at index 2 is also
            // stored at index 9 and both halves of the array agree.
            for (count = 0; count < 7; count++)
                solution.ActiveDayArr[count + 7] = solution.ActiveDayArr[count];
        }
        // The mode is assigned last, after the day flags are filled for that mode.
        solution.RecycleMode = recytleMode;

        // A clone is returned, so the caller does not share state with the working VcSolution.
        return solution.GetSelutionClone();
    }
    /// <summary>
    /// 编辑窗口关闭事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">事件参数</param>
    private void SolutionEditFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancelling the close keeps the dialog open with the user's edits when saving fails or
        // the name is taken, so an OK result always means the save went through.
        if (this.DialogResult == DialogResult.OK && !SaveSolutionToDB())
            e.Cancel = true;
    }
    /// <summary>
    /// 保存或新增方案到数据库
    /// </summary>
    /// <returns>如果成功则返回TRUE否则返回FALSE</returns>
    private bool SaveSolutionToDB()
    {
        // The entity is rebuilt from the controls on every save attempt, so a retry after a failed
        // save picks up any further edits.
        EnVCSolution enNewVCSolution = BuildSolution();
        // The id comes from the original scheme, since BuildSolution always starts from a default
        // with no stored id.
        enNewVCSolution.AutoId = GetOriginalSolution() == null ? 0 : GetOriginalSolution().AutoId;

        WhereList list = new WhereList();
        // Leaving out the scheme's own row lets an edit keep its current name. A new scheme has
        // AutoId 0, so it is checked against every row with a non-zero id.
        list.Add(new WhereNodeInt("AutoId", enNewVCSolution.AutoId) { Compare = ValueCompare.UnEqual });
        // The name is compared in its trimmed form, the same form in which it is saved.
        list.Add(new WhereNodeString("Name", enNewVCSolution.Name));

        IList<EnVCSolution> list2 = VC4WinFmApp.SolutionMng.QuerySolution(list);
        // Any match counts as a duplicate. Returning false here cancels the close, and nothing is
        // written.
        if (list2.Count > 0)
        {
            ExUI.ShowErrInfo(LNText.VCSolutionEditFm_NameExistEdit);
            return false;
        }

        // AutoId 0 marks a scheme that has not been stored yet, so it is added rather than
        // updated.
        if (enNewVCSolution.AutoId == 0)
        {
            // AddSolution reports failure with a null Key, and its Text is appended to the error
            // message.
            KeyText<EnVCSolution> at = VC4WinFmApp.SolutionMng.AddSolution(enNewVCSolution);
            if (at.Key == null)
            {
                ExUI.ShowErrInfo(LNText.VCSolutionEditFm_AddSolutionFailMsg + at.Text);
                return false;
            }

            // The add keeps the entity returned by AddSolution rather than the one built here, and
            // GetSavedSolution hands out that entity.
            SetSolution(at.Key);
        }
        else
        {
            // UpdateSolution reports success through a bool Key, and its Text explains a failure.
            KeyText<bool> bt = VC4WinFmApp.SolutionMng.UpdateSolution(enNewVCSolution);
            if (bt.Key)
            {
                // After an update, the entity built here, carrying the original AutoId, becomes
                // the saved result.
                SetSolution(enNewVCSolution);
            }
            else
            {
                ExUI.ShowErrInfo(LNText.VCSolutionEditFm_UpdateSolutionFail + bt.Text);
                return false;
            }
        }
        // Returning true lets FormClosing finish, so the dialog closes with OK.
        return true;
    }

    protected override void Dispose(bool disposing)
    {
        // The container is disposed only when disposing is true and it was created.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// This builds the layout in code. Only the single and double radios are wired to the day-list
    /// rebuild. NameTb drives the OK state, and Load and FormClosing are hooked here. OkBtn and
    /// CancelBtn set DialogResult, so clicking either closes the form, and OK triggers the save in
    /// FormClosing.
    /// </summary>
    private void InitializeComponent()
    {
        this.SolutionInfoPnl = new System.Windows.Forms.Panel();
        this.SolutionIdLab = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.ActiveWeekCl = new System.Windows.Forms.CheckedListBox();
        this.IsSDWeeksRbtn = new System.Windows.Forms.RadioButton();
        this.IsDoubleWeeksRbtn = new System.Windows.Forms.RadioButton();
        this.IsSingleWeeksRbtn = new System.Windows.Forms.RadioButton();
        this.NameTb = new System.Windows.Forms.TextBox();
        this.groupLessonNumber = new System.Windows.Forms.GroupBox();
        this.label2 = new System.Windows.Forms.Label();
        this.LessonNumber2 = new System.Windows.Forms.NumericUpDown();
        this.lblLessonNumber3 = new System.Windows.Forms.Label();
        this.lblLessonNumber2 = new System.Windows.Forms.Label();
        this.lblLessonNumber1 = new System.Windows.Forms.Label();
        this.lblLessonNumber0 = new System.Windows.Forms.Label();
        this.LessonNumber4 = new System.Windows.Forms.NumericUpDown();
        this.LessonNumber3 = new System.Windows.Forms.NumericUpDown();
        this.LessonNumber1 = new System.Windows.Forms.NumericUpDown();
        this.LessonNumber0 = new System.Windows.Forms.NumericUpDown();
        this.label1 = new System.Windows.Forms.Label();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.panel1 = new System.Windows.Forms.Panel();
        this.InfoTb = new System.Windows.Forms.TextBox();
        this.SolutionInfoPnl.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.groupLessonNumber.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber0)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // SolutionInfoPnl
        // 
        this.SolutionInfoPnl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.SolutionInfoPnl.Controls.Add(this.InfoTb);
        this.SolutionInfoPnl.Controls.Add(this.SolutionIdLab);
        this.SolutionInfoPnl.Controls.Add(this.groupBox1);
        this.SolutionInfoPnl.Controls.Add(this.IsSDWeeksRbtn);
        this.SolutionInfoPnl.Controls.Add(this.IsDoubleWeeksRbtn);
        this.SolutionInfoPnl.Controls.Add(this.IsSingleWeeksRbtn);
        this.SolutionInfoPnl.Controls.Add(this.NameTb);
        this.SolutionInfoPnl.Controls.Add(this.groupLessonNumber);
        this.SolutionInfoPnl.Controls.Add(this.label1);
        this.SolutionInfoPnl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.SolutionInfoPnl.Location = new System.Drawing.Point(0, 0);
        this.SolutionInfoPnl.Name = StringTable.StringTable.x18ZyIKtY(29030);
        this.SolutionInfoPnl.Size = new System.Drawing.Size(501, 362);
        this.SolutionInfoPnl.TabIndex = 47;
        // 
        // SolutionIdLab
        // 
        this.SolutionIdLab.AutoSize = true;
        this.SolutionIdLab.Location = new System.Drawing.Point(61, 25);
        this.SolutionIdLab.Name = StringTable.StringTable.x18ZyIKtY(29064);
        this.SolutionIdLab.Size = new System.Drawing.Size(77, 12);
        this.SolutionIdLab.TabIndex = 45;
        this.SolutionIdLab.Text = StringTable.StringTable.x18ZyIKtY(29094);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.ActiveWeekCl);
        this.groupBox1.Location = new System.Drawing.Point(51, 122);
        this.groupBox1.Name = StringTable.StringTable.x18ZyIKtY(17966);
        this.groupBox1.Size = new System.Drawing.Size(186, 190);
        this.groupBox1.TabIndex = 44;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = StringTable.StringTable.x18ZyIKtY(29112);
        // 
        // ActiveWeekCl
        // 
        this.ActiveWeekCl.CheckOnClick = true;
        this.ActiveWeekCl.FormattingEnabled = true;
        this.ActiveWeekCl.Location = new System.Drawing.Point(23, 20);
        this.ActiveWeekCl.Name = StringTable.StringTable.x18ZyIKtY(29122);
        this.ActiveWeekCl.Size = new System.Drawing.Size(142, 148);
        this.ActiveWeekCl.TabIndex = 4;
        // 
        // IsSDWeeksRbtn
        // 
        this.IsSDWeeksRbtn.AutoSize = true;
        this.IsSDWeeksRbtn.Location = new System.Drawing.Point(242, 88);
        this.IsSDWeeksRbtn.Name = StringTable.StringTable.x18ZyIKtY(29150);
        this.IsSDWeeksRbtn.Size = new System.Drawing.Size(83, 16);
        this.IsSDWeeksRbtn.TabIndex = 3;
        this.IsSDWeeksRbtn.TabStop = true;
        this.IsSDWeeksRbtn.Text = StringTable.StringTable.x18ZyIKtY(29180);
        this.IsSDWeeksRbtn.UseVisualStyleBackColor = true;
        // 
        // IsDoubleWeeksRbtn
        // 
        this.IsDoubleWeeksRbtn.AutoSize = true;
        this.IsDoubleWeeksRbtn.Location = new System.Drawing.Point(152, 88);
        this.IsDoubleWeeksRbtn.Name = StringTable.StringTable.x18ZyIKtY(29194);
        this.IsDoubleWeeksRbtn.Size = new System.Drawing.Size(71, 16);
        this.IsDoubleWeeksRbtn.TabIndex = 2;
        this.IsDoubleWeeksRbtn.TabStop = true;
        this.IsDoubleWeeksRbtn.Text = StringTable.StringTable.x18ZyIKtY(29232);
        this.IsDoubleWeeksRbtn.UseVisualStyleBackColor = true;
        this.IsDoubleWeeksRbtn.CheckedChanged += new System.EventHandler(this.IsSingleWeeksRbtn_CheckedChanged);
        // 
        // IsSingleWeeksRbtn
        // 
        this.IsSingleWeeksRbtn.AutoSize = true;
        this.IsSingleWeeksRbtn.Location = new System.Drawing.Point(51, 88);
        this.IsSingleWeeksRbtn.Name = StringTable.StringTable.x18ZyIKtY(29244);
        this.IsSingleWeeksRbtn.Size = new System.Drawing.Size(71, 16);
        this.IsSingleWeeksRbtn.TabIndex = 1;
        this.IsSingleWeeksRbtn.TabStop = true;
        this.IsSingleWeeksRbtn.Text = StringTable.StringTable.x18ZyIKtY(29282);
        this.IsSingleWeeksRbtn.UseVisualStyleBackColor = true;
        this.IsSingleWeeksRbtn.CheckedChanged += new System.EventHandler(this.IsSingleWeeksRbtn_CheckedChanged);
        // 
        // NameTb
        // 
        this.NameTb.Location = new System.Drawing.Point(144, 50);
        this.NameTb.Name = StringTable.StringTable.x18ZyIKtY(11342);
        this.NameTb.Size = new System.Drawing.Size(251, 21);
        this.NameTb.TabIndex = 0;
        this.NameTb.TextChanged += new System.EventHandler(this.NameTb_TextChanged);
        // 
        // groupLessonNumber
        // 
        this.groupLessonNumber.Controls.Add(this.label2);
        this.groupLessonNumber.Controls.Add(this.LessonNumber2);
        this.groupLessonNumber.Controls.Add(this.lblLessonNumber3);
        this.groupLessonNumber.Controls.Add(this.lblLessonNumber2);
        this.groupLessonNumber.Controls.Add(this.lblLessonNumber1);
        this.groupLessonNumber.Controls.Add(this.lblLessonNumber0);
        this.groupLessonNumber.Controls.Add(this.LessonNumber4);
        this.groupLessonNumber.Controls.Add(this.LessonNumber3);
        this.groupLessonNumber.Controls.Add(this.LessonNumber1);
        this.groupLessonNumber.Controls.Add(this.LessonNumber0);
        this.groupLessonNumber.Location = new System.Drawing.Point(243, 122);
        this.groupLessonNumber.Name = StringTable.StringTable.x18ZyIKtY(29294);
        this.groupLessonNumber.Size = new System.Drawing.Size(210, 190);
        this.groupLessonNumber.TabIndex = 42;
        this.groupLessonNumber.TabStop = false;
        this.groupLessonNumber.Text = StringTable.StringTable.x18ZyIKtY(29332);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(17, 90);
        this.label2.Name = StringTable.StringTable.x18ZyIKtY(1792);
        this.label2.Size = new System.Drawing.Size(29, 12);
        this.label2.TabIndex = 37;
        this.label2.Text = StringTable.StringTable.x18ZyIKtY(29350);
        // 
        // LessonNumber2
        // 
        this.LessonNumber2.Location = new System.Drawing.Point(73, 86);
        this.LessonNumber2.Name = StringTable.StringTable.x18ZyIKtY(29358);
        this.LessonNumber2.Size = new System.Drawing.Size(120, 21);
        this.LessonNumber2.TabIndex = 36;
        // 
        // lblLessonNumber3
        // 
        this.lblLessonNumber3.AutoSize = true;
        this.lblLessonNumber3.Location = new System.Drawing.Point(18, 154);
        this.lblLessonNumber3.Name = StringTable.StringTable.x18ZyIKtY(29388);
        this.lblLessonNumber3.Size = new System.Drawing.Size(29, 12);
        this.lblLessonNumber3.TabIndex = 35;
        this.lblLessonNumber3.Text = StringTable.StringTable.x18ZyIKtY(29424);
        // 
        // lblLessonNumber2
        // 
        this.lblLessonNumber2.AutoSize = true;
        this.lblLessonNumber2.Location = new System.Drawing.Point(18, 122);
        this.lblLessonNumber2.Name = StringTable.StringTable.x18ZyIKtY(29432);
        this.lblLessonNumber2.Size = new System.Drawing.Size(29, 12);
        this.lblLessonNumber2.TabIndex = 34;
        this.lblLessonNumber2.Text = StringTable.StringTable.x18ZyIKtY(29468);
        // 
        // lblLessonNumber1
        // 
        this.lblLessonNumber1.AutoSize = true;
        this.lblLessonNumber1.Location = new System.Drawing.Point(18, 58);
        this.lblLessonNumber1.Name = StringTable.StringTable.x18ZyIKtY(29476);
        this.lblLessonNumber1.Size = new System.Drawing.Size(29, 12);
        this.lblLessonNumber1.TabIndex = 33;
        this.lblLessonNumber1.Text = StringTable.StringTable.x18ZyIKtY(29512);
        // 
        // lblLessonNumber0
        // 
        this.lblLessonNumber0.AutoSize = true;
        this.lblLessonNumber0.Location = new System.Drawing.Point(18, 26);
        this.lblLessonNumber0.Name = StringTable.StringTable.x18ZyIKtY(29520);
        this.lblLessonNumber0.Size = new System.Drawing.Size(29, 12);
        this.lblLessonNumber0.TabIndex = 32;
        this.lblLessonNumber0.Text = StringTable.StringTable.x18ZyIKtY(29556);
        // 
        // LessonNumber4
        // 
        this.LessonNumber4.Location = new System.Drawing.Point(74, 150);
        this.LessonNumber4.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
        this.LessonNumber4.Name = StringTable.StringTable.x18ZyIKtY(29564);
        this.LessonNumber4.Size = new System.Drawing.Size(120, 21);
        this.LessonNumber4.TabIndex = 8;
        // 
        // LessonNumber3
        // 
        this.LessonNumber3.Location = new System.Drawing.Point(74, 118);
        this.LessonNumber3.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
        this.LessonNumber3.Name = StringTable.StringTable.x18ZyIKtY(29594);
        this.LessonNumber3.Size = new System.Drawing.Size(120, 21);
        this.LessonNumber3.TabIndex = 7;
        // 
        // LessonNumber1
        // 
        this.LessonNumber1.Location = new System.Drawing.Point(74, 54);
        this.LessonNumber1.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
        this.LessonNumber1.Name = StringTable.StringTable.x18ZyIKtY(29624);
        this.LessonNumber1.Size = new System.Drawing.Size(120, 21);
        this.LessonNumber1.TabIndex = 6;
        // 
        // LessonNumber0
        // 
        this.LessonNumber0.Location = new System.Drawing.Point(74, 22);
        this.LessonNumber0.Name = StringTable.StringTable.x18ZyIKtY(29654);
        this.LessonNumber0.Size = new System.Drawing.Size(120, 21);
        this.LessonNumber0.TabIndex = 5;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(49, 54);
        this.label1.Name = StringTable.StringTable.x18ZyIKtY(774);
        this.label1.Size = new System.Drawing.Size(89, 12);
        this.label1.TabIndex = 43;
        this.label1.Text = StringTable.StringTable.x18ZyIKtY(29684);
        // 
        // CancelBtn
        // 
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(412, 17);
        this.CancelBtn.Name = StringTable.StringTable.x18ZyIKtY(1730);
        this.CancelBtn.Size = new System.Drawing.Size(75, 23);
        this.CancelBtn.TabIndex = 10;
        this.CancelBtn.Text = StringTable.StringTable.x18ZyIKtY(1752);
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(322, 17);
        this.OkBtn.Name = StringTable.StringTable.x18ZyIKtY(3088);
        this.OkBtn.Size = new System.Drawing.Size(75, 23);
        this.OkBtn.TabIndex = 9;
        this.OkBtn.Text = StringTable.StringTable.x18ZyIKtY(3102);
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 362);
        this.panel1.Name = StringTable.StringTable.x18ZyIKtY(296);
        this.panel1.Size = new System.Drawing.Size(501, 61);
        this.panel1.TabIndex = 48;
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = System.Drawing.SystemColors.Control;
        this.InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.InfoTb.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.InfoTb.Font = new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(1776), 10.5F);
        this.InfoTb.ForeColor = System.Drawing.Color.Blue;
        this.InfoTb.Location = new System.Drawing.Point(0, 332);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = StringTable.StringTable.x18ZyIKtY(3026);
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new System.Drawing.Size(497, 26);
        this.InfoTb.TabIndex = 46;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = StringTable.StringTable.x18ZyIKtY(29702);
        // 
        // SolutionEditFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(501, 423);
        this.Controls.Add(this.SolutionInfoPnl);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SolutionEditFm";
        this.Text = StringTable.StringTable.x18ZyIKtY(29746);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SolutionEditFm_FormClosing);
        this.Load += new System.EventHandler(this.SolutionEditFm_Load);
        this.SolutionInfoPnl.ResumeLayout(false);
        this.SolutionInfoPnl.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupLessonNumber.ResumeLayout(false);
        this.groupLessonNumber.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LessonNumber0)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// The item indexes in this list line up with ActiveDayArr: 0 to 6 for one week, and 0 to 13
    /// for double weeks.
    /// </summary>
    private System.Windows.Forms.CheckedListBox ActiveWeekCl;
    private System.Windows.Forms.TextBox NameTb;
    private System.Windows.Forms.GroupBox groupLessonNumber;
    private System.Windows.Forms.Label lblLessonNumber3;
    private System.Windows.Forms.Label lblLessonNumber2;
    private System.Windows.Forms.Label lblLessonNumber1;
    private System.Windows.Forms.Label lblLessonNumber0;
    private System.Windows.Forms.NumericUpDown LessonNumber4;
    private System.Windows.Forms.NumericUpDown LessonNumber3;
    private System.Windows.Forms.NumericUpDown LessonNumber1;
    private System.Windows.Forms.NumericUpDown LessonNumber0;
    private System.Windows.Forms.Label label1;
    protected System.Windows.Forms.Panel SolutionInfoPnl;
    private System.Windows.Forms.RadioButton IsDoubleWeeksRbtn;
    private System.Windows.Forms.RadioButton IsSingleWeeksRbtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Button OkBtn;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton IsSDWeeksRbtn;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown LessonNumber2;
    private System.Windows.Forms.Label SolutionIdLab;
    private System.Windows.Forms.TextBox InfoTb;
}
