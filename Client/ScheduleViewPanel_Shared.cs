/*
 * Shows one entity's timetable as a grid of time-slot cells, with two lesson lists above it: every
 * lesson of the entity, and the lessons in the last clicked slot. Load creates the grid bindings,
 * which the data methods need first. After that, RebuildScheduleAndLoadData builds the cells from
 * the current solution, and ReLoadScheduleData fetches the ScheduleByEntity for Entity and gives
 * each cell its entry by time. If there is no schedule, or the entity is a classroom that is not
 * shared, the owner's reload handler runs, or the panel is reset when none is set. UIEventHandler
 * rebuilds or reloads on application-wide changes, and cell clicks broadcast the focused time that
 * FocusedCellEventHandler highlights.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using System.Drawing;
using TorsaRen.Framework.GridBind.WinForm;

/// <summary>
/// Entity, EntitySchedule and the cell controls of MAtrixPanel make up the shared state that the
/// load, reset and event methods read and write together.
/// </summary>
internal class ScheduleViewPanel_Shared : UserControl, ISchedulePanel
{

    #region 构造

    public ScheduleViewPanel_Shared()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Fills LessonGrid with every lesson of the entity; it stays null until Load runs.
    /// </summary>
    private IGridViewBind<ViewLesson> IGridViewBind;
    /// <summary>
    /// Fills NowCellLsnGrid with the lessons of the last clicked cell; it stays null until Load
    /// runs.
    /// </summary>
    private IGridViewBind<ViewLesson> NowCellBind;

    #endregion

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// ReLoadScheduleData reads this to choose the schedule, then replaces it with the schedule's
    /// own entity; ResetViewDataAll clears it.
    /// </summary>
    public IRootEntity Entity { get; private set; }

    /// <summary>
    /// Reset to the default caption on load and on reset; a successful reload builds it from the
    /// entity's name, squad kind and manager info.
    /// </summary>
    public string EntityText { get; private set; }

    internal string SerializeLayout()
    {
        // The write order, flag then splitter distance, must match the read order in
        // RestoreLayout.
        return ExConvertHex.GetHexStr(IsLessonInfoViewCb.Checked)
            + ExConvertHex.GetHexStr(MainSplit.SplitterDistance);
    }

    /// <summary>
    /// Reads the flag and then the splitter distance, in the order SerializeLayout wrote them; Hex
    /// is passed by ref to the cutting reads.
    /// </summary>
    internal void RestoreLayout(ref string Hex)
    {
        IsLessonInfoViewCb.Checked = ExConvertHex.TryCutBoolean(ref Hex, IsLessonInfoViewCb.Checked);
        // A missing or short string keeps the checkbox state and falls back to the minimum
        // top-panel height.
        int spd = ExConvertHex.TryCutInt32(ref Hex, MainSplit.Panel1MinSize);
        MainSplit.SplitterDistance = spd;
    }


    /// <summary>
    /// 设置它的Entity属性。
    /// </summary>
    public void SetEntity(IRootEntity Entity) 
    { 
        this.Entity = Entity; 
    }
    public void SetEntityText(string Name) 
    {
        this.EntityText = Name; 
    }

    /// <summary>
    /// Runs in place of ResetViewDataAll whenever no schedule can be shown; while it is null, the
    /// panel clears itself.
    /// </summary>
    EventHandler ReloadDelegate;
    internal EventHandler GetReloadHandler()
    {
        return ReloadDelegate;
    }
    internal void SetReloadHandler(EventHandler value)
    {
        ReloadDelegate = value;
    }

    /// <summary>
    /// Raised by the close button, which RefreshPageElements disables while this is null.
    /// </summary>
    EventHandler CloseOthersDelegate;
    internal EventHandler GetCloseOthersHandler()
    {
        return CloseOthersDelegate;
    }
    internal void SetCloseOthersHandler(EventHandler value)
    {
        CloseOthersDelegate = value;
    }


    //专属某个实体的实例
    VcSolution VcSolutionBegin;
    /// <summary>
    /// The schedule loaded for Entity; null means nothing is shown, and the rules button is
    /// disabled.
    /// </summary>
    ScheduleByEntity EntitySchedule;
    internal void SetScheduleData(ScheduleByEntity value)
    {
        EntitySchedule = value;
    }

    /// <summary>
    /// The current cell grid, replaced on every rebuild; the methods that enumerate its time
    /// controls need it to be built first.
    /// </summary>
    TimetableGrid<CellCountLabel> MAtrixPanel;

    private void ScheduleViewPanel_Shared_Load(object sender, EventArgs e)
    {
        if (DesignMode || ExComponentModel.DesignMode)
        {
            return;
        }

        // Bindings are created here, not in the constructor, and not at all in design mode; the
        // data methods below rely on them.
        IGridViewBind = new GridViewBind<ViewLesson>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        NowCellBind = new GridViewBind<ViewLesson>(NowCellLsnGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        MainSplit.Panel1Collapsed = !IsLessonInfoViewCb.Checked;
        SetEntityText("课时安排");
    }

    /// <summary>
    /// The grid is rebuilt first because loading fills the cells of the current grid.
    /// </summary>
    public void RebuildScheduleAndLoadData()
    {
        RebuildScheduleByMatrixView();
        ReLoadScheduleData();
        RefreshPageElements();
    }

    /// <summary>
    /// Brings the info panel and toolbar buttons in line with the current state; it runs after
    /// every reload and reset.
    /// </summary>
    void RefreshPageElements()
    {
        MainSplit.Panel1Collapsed = !IsLessonInfoViewCb.Checked;
        // The rules button needs a loaded schedule, since RuleTs_Click reads Entity.Name.
        RuleTs.Enabled = EntitySchedule != null;
        // The close button calls the delegate directly, so it is enabled only when one is set.
        CloseOthersTs.Enabled = CloseOthersDelegate != null;
    }

    void RebuildScheduleByMatrixView()
    {
        MScheduleView.Visible = false;
            // The old grid is disposed before a new one is built, and the view stays hidden until
            // the new controls are parented and arranged.
            if (MAtrixPanel != null) MAtrixPanel.Dispose();
            // Without a solution engine, a default solution is used and both layout flags below
            // are false.
            VcSolutionBegin = VC4WinFmApp.SolutionEngine == null
                ? VcSolution.GetDefaultSolution("默认") : new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

           bool IsColumnAtOrder = VC4WinFmApp.SolutionEngine != null
                && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;

            bool IsSundayToEnd = VC4WinFmApp.SolutionEngine!=null 
                && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

            // The first factory makes MultiLineButton controls and the second makes one
            // CellCountLabel per VcTime, all parented to MScheduleView.
            MAtrixPanel = new TimetableGrid<CellCountLabel>(VcSolutionBegin,
                IsColumnAtOrder, IsSundayToEnd,
                delegate
                {
                    return new MultiLineButton()
                    {
                        Parent = MScheduleView
                    };
                }
                , delegate(VcTime Time)
                {
                    CellCountLabel ce = new CellCountLabel();
                    // The cell keeps a reference to this panel.
                    ce.SetPanel(this);
                    ce.SetTime(Time);
                    CellCountLabel ccd = ce;
                    ccd.SetTime(Time);
                    
                    ccd.Parent = MScheduleView;
                    // Besides broadcasting focus, each click refills the slot grid.
                    ccd.MouseClick += delegate(object sender, MouseEventArgs e)
                    {
                        CellCountLabel clickCell = sender as CellCountLabel;
                        // The focus is broadcast to all panels, so FocusedCellEventHandler does
                        // the highlighting, here too.
                        VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, new FocusedCellEventArgs() { FocuseToTime = clickCell.Time });
                        // An empty or unset cell clears the slot grid instead of keeping the last
                        // slot's lessons.
                        if (clickCell.GetCellData() == null || clickCell.GetCellData().AtomList == null || clickCell.GetCellData().AtomList.Count == 0)
                        {
                            NowCellBind.Binding(null);
                            return;
                        }
                        // Lessons are not deduplicated, so a lesson with several atoms in the slot
                        // appears once per atom.
                        List<ViewLesson> nl = new List<ViewLesson>();
                        foreach (ISchAtomDt a in clickCell.GetCellData().AtomList)
                        {
                            // Only lesson-activity atoms are listed; other atom kinds in the cell
                            // are skipped.
                            if (a is SchAtomDt_LsnAct)
                                nl.Add(ViewBuilder.GetLessonViewById((a as SchAtomDt_LsnAct).LsnAct.LessonId));
                        }
                        NowCellBind.Binding(nl);
                    };

                    return ccd;
                });
            // Lays out the new grid at the current size, since no SizeChanged follows a rebuild.
            MScheduleView_SizeChanged(null, null);
            MScheduleView.Visible = true;
    }

    private void MScheduleView_SizeChanged(object sender, EventArgs e)
    {
        if (MAtrixPanel != null)
            MAtrixPanel.ArrangeControls(new Rectangle(0, 0, MScheduleView.Width, MScheduleView.Height));
    }

    /// <summary>
    /// //重置课表数据与显示数据
    /// </summary>
    void ResetViewDataAll()
    {
        SetEntityText("课时安排");
        // The entity is cleared first so a later reload finds no schedule.
        SetEntity(null);
        EntitySchedule = null;
        // Requires a built grid; every cell loses its data.
        foreach (CellCountLabel clickPanel in MAtrixPanel.GetAllTimeControls())
        {
            clickPanel.SetCellData(null);
        }
        IGridViewBind.Binding(null);
        NowCellBind.Binding(null);

        MScheduleView.Refresh();
        RefreshPageElements();
    }

    //加载数据
    public void ReLoadScheduleData()
    {
        // Null when either the engine or Entity is missing, which sends control to the no-schedule
        // branch below.
        EntitySchedule = VC4WinFmApp.SolutionEngine == null || this.Entity == null ? null
            : VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(this.Entity, true);

        // A classroom that is not shared counts as having no schedule here. The owner's reload
        // handler takes over if one is set; otherwise the panel is cleared.
        if (EntitySchedule == null ||
            (EntitySchedule.Entity is EnVCClassroom && !((EnVCClassroom)EntitySchedule.Entity).IsShare))
        {
            if (ReloadDelegate == null)
            {
                ResetViewDataAll();
            }
            else
            {
                ReloadDelegate(this, null);
            }
            return;
        }

        // From here on, Entity is the schedule's own entity, and the lesson lookup below uses it.
        SetEntity(EntitySchedule.Entity);
        // Empty parts drop out with their dash: Name "X", SquadKind "K" and ManagerInfo "M" give
        // "X-K-M"; with no SquadKind it is "X-M".
        SetEntityText(EntitySchedule.Entity.Name
            + (EntitySchedule.Entity is EnVCSquad && !string.IsNullOrEmpty((EntitySchedule.Entity as EnVCSquad).SquadKind) ? "-" + (EntitySchedule.Entity as EnVCSquad).SquadKind : "")
            + (string.IsNullOrEmpty(EntitySchedule.ManagerInfo) ? null : "-" + EntitySchedule.ManagerInfo));

        //显示该实体相关的所有课时

        IList<EnVCLesson> la = VC4WinFmApp.SolutionEngine.scheduleMngImpl.TryGetLsnListByMember(new EntityIdf((ISlnEntity)Entity));
        // Rows follow the order in which TryGetLsnListByMember returns the lessons.
        List<ViewLesson> nl = new List<ViewLesson>();
        foreach (EnVCLesson l in la)
        {
            nl.Add(ViewBuilder.GetLessonView(l));
        }
        IGridViewBind.Binding(nl);

        foreach (CellCountLabel clickCell in MAtrixPanel.GetAllTimeControls())
        {
            // Each cell takes the matrix entry for its own time.
            clickCell.SetCellData(EntitySchedule.CellMatrix[clickCell.Time]);
        }

        RefreshPageElements();
    }

    /// <summary>
    /// 共享实例的刷新接口实现
    /// </summary>
    public void UIEventHandler(object sender, UIEventArgs e)
    {
        #region classroom
        // Solution and view-style changes rebuild the grid as well as the data; without a
        // solution engine they fall back as ReLoadScheduleData does. Lesson, base-data and
        // schedule changes only reload data.
        switch (e.Kind)
        {
            case UIEventKind.NowSolutionChanged:
            case UIEventKind.ViewStyleChanged:
                if (VC4WinFmApp.SolutionEngine == null)
                {
                    if (ReloadDelegate == null)
                    {
                        ResetViewDataAll();
                    }
                    else
                    {
                        ReloadDelegate(this, null);
                    }
                }
                else
                {
                    RebuildScheduleByMatrixView();
                    ReLoadScheduleData();
                }
                break;
            case UIEventKind.LessonChanged:
            case UIEventKind.BaseDataChanged:
            case UIEventKind.ScheduleChanged:
                ReLoadScheduleData();
                break;
        }
        #endregion

        #region special
        // Unlike the cases above, this one rebuilds without checking for a solution engine, so the
        // rebuild may use the default solution before the reload falls back.
        switch (e.Kind)
        {
            case UIEventKind.NowSolutionScheduleChanged:
                RebuildScheduleByMatrixView();
                ReLoadScheduleData();
                break;
        }
        #endregion

    }

    /// <summary>
    /// Compares each cell's Time with the focused time; a time that is not in this grid leaves
    /// every cell unfocused.
    /// </summary>
    public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
    {
        foreach (CellCountLabel clickPanel in MAtrixPanel.GetAllTimeControls())
        {
            // Exactly the cells at the given time are marked; all others are cleared.
            clickPanel.SetFocused(clickPanel.Time == e.FocuseToTime);
        }
    }

    /// <summary>
    /// Reference events cause no change in this panel.
    /// </summary>
    public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
    {
    }

    private void InfoCfgCb_CheckedChanged(object sender, EventArgs e)
    {
        RefreshPageElements();

    }

    #region 单条班级操作-班规，关闭页签
    /// <summary>
    /// Opens the entity's rule dialog modally, with the entity name as its title.
    /// </summary>
    private void RuleTs_Click(object sender, EventArgs e)
    {
        EntityRuleFm rf = new EntityRuleFm();
        rf.SetEntity(this.Entity);
        rf.Text = this.Entity.Name;
        rf.ShowDialog();
    }

    private void CloseOthersTs_Click(object sender, EventArgs e)
    {
        CloseOthersDelegate(this, e);
    }

    #endregion

    #region 选中行联动课表
    /// <summary>
    /// Opens the schedules of every squad taking the double-clicked lesson, then raises this
    /// panel's focused time again so the opened view can highlight the same slot.
    /// </summary>
    private void NowCellLsnGrid_DoubleClick(object sender, EventArgs e)
    {
        // Both lesson grids share this handler, so the sender picks which binding's current row is
        // used.
        ViewLesson dv = sender == LessonGrid ? IGridViewBind.Current : NowCellBind.Current;
        if (dv != null)
        {
            RefScheduleArgs ea = new RefScheduleArgs() { Value = (IList<IRootEntity>)new List<IRootEntity>() };
            // Each squad id is looked up in the base data, and whatever the lookup returns is
            // added to the list.
            foreach (long sid in dv.Value.EachSquadId())
            {
                ea.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(sid));
            }
            VC4WinFmApp.OpenScheduleFm(this, ea);
            //等页签显示后再设置课表上的选中的单元格。
            VcTime focusTime = default(VcTime);
            // The focused time is read before DoEvents, while this panel's cells still hold it.
            foreach (CellCountLabel clickCell in MAtrixPanel.GetAllTimeControls())
            {
                if (clickCell.IsFocused())
                {
                    focusTime = clickCell.Time;
                    break;
                }
            }
            // Lets the opened tab show before the focus event is raised.
            Application.DoEvents();
            // With no focused cell, focusTime stays at its default and no event is raised.
            if (focusTime != default(VcTime))
                VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, new FocusedCellEventArgs() { FocuseToTime = focusTime });
        }
    }
    #endregion
        
    /// <summary>
    /// Disposes the designer container only when disposing is true, then disposes the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.IsLessonInfoViewCb = new System.Windows.Forms.CheckBox();
            this.MTool = new System.Windows.Forms.ToolStrip();
            this.CloseOthersTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.RuleTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MainSplit = new System.Windows.Forms.SplitContainer();
            this.InfoSplit = new System.Windows.Forms.SplitContainer();
            this.LessonGroupBox = new System.Windows.Forms.GroupBox();
            this.LessonGrid = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NowCellLsnGrid = new System.Windows.Forms.DataGridView();
            this.MScheduleView = new System.Windows.Forms.Panel();
            this.MTool.SuspendLayout();
            this.MainSplit.Panel1.SuspendLayout();
            this.MainSplit.Panel2.SuspendLayout();
            this.MainSplit.SuspendLayout();
            this.InfoSplit.Panel1.SuspendLayout();
            this.InfoSplit.Panel2.SuspendLayout();
            this.InfoSplit.SuspendLayout();
            this.LessonGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NowCellLsnGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // IsLessonInfoViewCb
            // 
            this.IsLessonInfoViewCb.AutoSize = true;
            this.IsLessonInfoViewCb.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsLessonInfoViewCb.ForeColor = System.Drawing.Color.Blue;
            this.IsLessonInfoViewCb.Location = new System.Drawing.Point(176, 16);
            this.IsLessonInfoViewCb.Margin = new System.Windows.Forms.Padding(6);
            this.IsLessonInfoViewCb.Name = "IsLessonInfoViewCb";
            this.IsLessonInfoViewCb.Size = new System.Drawing.Size(218, 32);
            this.IsLessonInfoViewCb.TabIndex = 5;
            this.IsLessonInfoViewCb.Text = "显示课时面板模式";
            this.IsLessonInfoViewCb.UseVisualStyleBackColor = true;
            this.IsLessonInfoViewCb.Visible = false;
            this.IsLessonInfoViewCb.CheckedChanged += new System.EventHandler(this.InfoCfgCb_CheckedChanged);
            // 
            // MTool
            // 
            this.MTool.BackColor = System.Drawing.SystemColors.Control;
            this.MTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseOthersTs,
            this.toolStripSeparator1,
            this.RuleTs,
            this.toolStripSeparator2});
            this.MTool.Location = new System.Drawing.Point(0, 0);
            this.MTool.Name = "MTool";
            this.MTool.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.MTool.Size = new System.Drawing.Size(800, 38);
            this.MTool.TabIndex = 4;
            this.MTool.Text = "toolStrip1";
            this.MTool.Visible = false;
            // 
            // CloseOthersTs
            // 
            this.CloseOthersTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CloseOthersTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CloseOthersTs.Name = "CloseOthersTs";
            this.CloseOthersTs.Size = new System.Drawing.Size(23, 35);
            this.CloseOthersTs.Text = "关闭";
            this.CloseOthersTs.Click += new System.EventHandler(this.CloseOthersTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // RuleTs
            // 
            this.RuleTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RuleTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RuleTs.Name = "RuleTs";
            this.RuleTs.Size = new System.Drawing.Size(23, 35);
            this.RuleTs.Text = "打开本班课表规则";
            this.RuleTs.ToolTipText = "打开本班课表规则";
            this.RuleTs.Click += new System.EventHandler(this.RuleTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 38);
            // 
            // MainSplit
            // 
            this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplit.Location = new System.Drawing.Point(0, 0);
            this.MainSplit.Margin = new System.Windows.Forms.Padding(6);
            this.MainSplit.Name = "MainSplit";
            this.MainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // MainSplit.Panel1
            // 
            this.MainSplit.Panel1.Controls.Add(this.InfoSplit);
            this.MainSplit.Panel1MinSize = 120;
            // 
            // MainSplit.Panel2
            // 
            this.MainSplit.Panel2.AllowDrop = true;
            this.MainSplit.Panel2.Controls.Add(this.MScheduleView);
            this.MainSplit.Panel2MinSize = 100;
            this.MainSplit.Size = new System.Drawing.Size(800, 640);
            this.MainSplit.SplitterDistance = 150;
            this.MainSplit.SplitterWidth = 8;
            this.MainSplit.TabIndex = 6;
            // 
            // InfoSplit
            // 
            this.InfoSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoSplit.Location = new System.Drawing.Point(0, 0);
            this.InfoSplit.Margin = new System.Windows.Forms.Padding(6);
            this.InfoSplit.Name = "InfoSplit";
            // 
            // InfoSplit.Panel1
            // 
            this.InfoSplit.Panel1.Controls.Add(this.LessonGroupBox);
            // 
            // InfoSplit.Panel2
            // 
            this.InfoSplit.Panel2.Controls.Add(this.groupBox1);
            this.InfoSplit.Size = new System.Drawing.Size(800, 150);
            this.InfoSplit.SplitterDistance = 386;
            this.InfoSplit.SplitterWidth = 8;
            this.InfoSplit.TabIndex = 0;
            // 
            // LessonGroupBox
            // 
            this.LessonGroupBox.Controls.Add(this.LessonGrid);
            this.LessonGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonGroupBox.Location = new System.Drawing.Point(0, 0);
            this.LessonGroupBox.Margin = new System.Windows.Forms.Padding(6);
            this.LessonGroupBox.Name = "LessonGroupBox";
            this.LessonGroupBox.Padding = new System.Windows.Forms.Padding(6);
            this.LessonGroupBox.Size = new System.Drawing.Size(386, 150);
            this.LessonGroupBox.TabIndex = 1;
            this.LessonGroupBox.TabStop = false;
            this.LessonGroupBox.Text = "本年部都在上这些课  （双击可联动该课所在的单元课表）";
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowDrop = true;
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.LessonGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.LessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LessonGrid.Location = new System.Drawing.Point(6, 34);
            this.LessonGrid.Margin = new System.Windows.Forms.Padding(6);
            this.LessonGrid.MultiSelect = false;
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            this.LessonGrid.RowTemplate.Height = 23;
            this.LessonGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.LessonGrid.Size = new System.Drawing.Size(374, 110);
            this.LessonGrid.TabIndex = 0;
            this.LessonGrid.DoubleClick += new System.EventHandler(this.NowCellLsnGrid_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NowCellLsnGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(406, 150);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "本节课正在上课的课（双击可联动该课所在单元课表）";
            // 
            // NowCellLsnGrid
            // 
            this.NowCellLsnGrid.AllowUserToAddRows = false;
            this.NowCellLsnGrid.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.NowCellLsnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.NowCellLsnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NowCellLsnGrid.Location = new System.Drawing.Point(6, 34);
            this.NowCellLsnGrid.Margin = new System.Windows.Forms.Padding(6);
            this.NowCellLsnGrid.Name = "NowCellLsnGrid";
            this.NowCellLsnGrid.ReadOnly = true;
            this.NowCellLsnGrid.RowTemplate.Height = 23;
            this.NowCellLsnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.NowCellLsnGrid.Size = new System.Drawing.Size(394, 110);
            this.NowCellLsnGrid.TabIndex = 1;
            this.NowCellLsnGrid.DoubleClick += new System.EventHandler(this.NowCellLsnGrid_DoubleClick);
            // 
            // MScheduleView
            // 
            this.MScheduleView.AllowDrop = true;
            this.MScheduleView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MScheduleView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MScheduleView.Location = new System.Drawing.Point(0, 0);
            this.MScheduleView.Margin = new System.Windows.Forms.Padding(6);
            this.MScheduleView.Name = "MScheduleView";
            this.MScheduleView.Size = new System.Drawing.Size(800, 482);
            this.MScheduleView.TabIndex = 3;
            this.MScheduleView.SizeChanged += new System.EventHandler(this.MScheduleView_SizeChanged);
            // 
            // ScheduleViewPanel_Shared
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainSplit);
            this.Controls.Add(this.IsLessonInfoViewCb);
            this.Controls.Add(this.MTool);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ScheduleViewPanel_Shared";
            this.Size = new System.Drawing.Size(800, 640);
            this.Load += new System.EventHandler(this.ScheduleViewPanel_Shared_Load);
            this.MTool.ResumeLayout(false);
            this.MTool.PerformLayout();
            this.MainSplit.Panel1.ResumeLayout(false);
            this.MainSplit.Panel2.ResumeLayout(false);
            this.MainSplit.ResumeLayout(false);
            this.InfoSplit.Panel1.ResumeLayout(false);
            this.InfoSplit.Panel2.ResumeLayout(false);
            this.InfoSplit.ResumeLayout(false);
            this.LessonGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NowCellLsnGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    /// <summary>
    /// Hidden, but its Checked state still decides whether MainSplit.Panel1 is shown, and it is
    /// saved in the layout string.
    /// </summary>
    private System.Windows.Forms.CheckBox IsLessonInfoViewCb;
    /// <summary>
    /// Hidden toolbar that holds the close and rules buttons.
    /// </summary>
    private System.Windows.Forms.ToolStrip MTool;
    private System.Windows.Forms.ToolStripButton CloseOthersTs;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton RuleTs;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    /// <summary>
    /// Panel1 holds the two lesson grids and Panel2 holds the timetable; RestoreLayout sets its
    /// splitter distance.
    /// </summary>
    private System.Windows.Forms.SplitContainer MainSplit;
    private System.Windows.Forms.SplitContainer InfoSplit;
    private System.Windows.Forms.GroupBox LessonGroupBox;
    /// <summary>
    /// Shares its double-click handler with NowCellLsnGrid; the sender picks the binding.
    /// </summary>
    private System.Windows.Forms.DataGridView LessonGrid;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.DataGridView NowCellLsnGrid;
    /// <summary>
    /// Hosts the timetable controls; each size change arranges the grid to fill it.
    /// </summary>
    private System.Windows.Forms.Panel MScheduleView;

    #endregion
}
