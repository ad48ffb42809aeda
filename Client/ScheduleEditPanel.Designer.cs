using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using AC = CalnoVia.MINEREX.BizLogic.VCClientAppCommon;
using CalnoVia.MINEREX.BizLogic;
using View.ClientUI.Class.Export;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX4.ClientUI;
using System.Threading;
using View.ClientUI.New.ViewSchedule;

internal class ScheduleEditPanel : UserControl, ISchedulePanel
{
    private EditPanelDragStruct dragHandler;
    internal IGridViewBind<ViewLessonActAtSchedule> taskGridViewBind;
    internal IGridViewBind<ViewLessonActRuleSource> ruleGridViewBind;
    internal ScheduleMoveController FocusManager;
    internal ScheduleDragHandler DragDropHandler;
    private IRootEntity entity;
    private string entityText;
    private EventHandler emptyStateHandler;
    private EventHandler closeOthersHandler;
    private VcSolution solution;
    private CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity entitySchedule;
    private TimetableGrid<ScheduleEditCell> cellLayout;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    internal ExDataGridView TaskGrid;
    private CheckBox IsTodoListViewCb;
    private SplitContainer MainSplit;
    private ContextMenuStrip ScheduleGridMenu;
    private ToolStripMenuItem OpenRefScheduleMItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem LockMItem;
    private ToolStripMenuItem LockLikeActMItem;
    private ToolStripMenuItem UnLockMItem;
    private ToolStripMenuItem UnLockLikeActMItem;
    private Panel panel2;
    private CheckBox cbZiXi;
    /// <summary>
    /// 教学场地选择
    /// </summary>
    private CheckBox cbClassroom;
    /// <summary>
    /// 班级选择
    /// </summary>
    private CheckBox cbSquad;
    /// <summary>
    /// 学科选择
    /// </summary>
    private CheckBox cbSubject;
    private Button btnPrint;
    private Button btnExpExcel;
    private Button btnUnLock;
    private Button btnLock;
    private Button btnClear;
    private ToolTip toolTip_0;
    private Button btnReSchedule;
    private CheckBox cbTeacher;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private TabPage tabPage2;
    internal ExDataGridView RuleGrid;
    private DataGridViewTextBoxColumn 序号;
    private DataGridViewTextBoxColumn 规则来源;
    private DataGridViewTextBoxColumn 规则名称;
    private DataGridViewTextBoxColumn 规则值;
    private DataGridViewTextBoxColumn 班级名称;
    private DataGridViewTextBoxColumn 学科名称;
    private DataGridViewTextBoxColumn 任课教师;
    private DataGridViewTextBoxColumn 连堂;
    private DataGridViewTextBoxColumn 单双周;
    private DataGridViewTextBoxColumn 日均匀课时组;
    private DataGridViewTextBoxColumn 教学场地;
    private Panel ScheduleGrid;
    /// <summary>
    /// 时间选择
    /// </summary>
    private CheckBox cbTime;
    private CheckBox refSchedule;
    private Panel panelRef;
    private Splitter splitter1;
    private LinkLabel linkHelp;
    private Button btnSet;
    private bool IsInitCheckBox = false;
    public EnVCLessonAct CurrentAct= null;
    private View.ClientUI.New.ViewSchedule.ReScheduleFm reSchedule;
    private DtSchedulePara SchedulePara;
    private Button btnHistory;
    private bool CheckChange;

    public void SetShowHistoryBtn(bool show)
    {
        btnHistory.Visible = show;
    }

    public bool IsRefSchedule { get; set; }

    public bool IsAdjust { get; set; }

    public bool NoChangeAct { get; set; }

    public TreeTypeEnum TreeTypeEnum { get; set; }

    public IRootEntity Entity
    {
        get { return entity; }
    }

    public string EntityText
    {
        get { return entityText; }
    }

    public ScheduleEditPanel()
    {
        InitializeComponent();
    }

    internal string SaveLayoutState()
    {
        return ExConvertHex.GetHexStr(IsTodoListViewCb.Checked) + ExConvertHex.GetHexStr(MainSplit.SplitterDistance);
    }

    internal void RestoreLayoutState(ref string state)
    {
        IsTodoListViewCb.Checked = ExConvertHex.TryCutBoolean(ref state, IsTodoListViewCb.Checked);
        int distance = ExConvertHex.TryCutInt32(ref state, MainSplit.Panel1MinSize);
        MainSplit.SplitterDistance = distance;
    }

    public void BindEntity(IRootEntity rootEntity)
    {
        IsInitCheckBox = true;
        entity = rootEntity;
        if (rootEntity == null)
        {
            cbSquad.Enabled = false;
            cbSubject.Enabled = false;
            cbTeacher.Enabled = false;
            cbZiXi.Enabled = false;
            cbClassroom.Enabled = false;
            cbTime.Enabled = false;
            refSchedule.Enabled = false;
        }
        else
        {
            cbSquad.Enabled = true;
            cbSubject.Enabled = true;
            cbTeacher.Enabled = true;
            cbZiXi.Enabled = true;
            cbClassroom.Enabled = true;
            cbTime.Enabled = true;
            refSchedule.Enabled = true;
            VcViewConfig cfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg;
            VcViewConfigItem item = null;
            item = cfg[Entity.GetType()];
            if (IsAdjust)
            {
                cbSquad.Checked = true;
                cbSubject.Checked = true;
                cbTeacher.Checked = true;
                cbZiXi.Checked = true;
                cbClassroom.Checked = true;
                cbTime.Checked = true;
                refSchedule.Visible = false;
                panelRef.Visible = false;
                splitter1.Visible = false;
            }
            else if (item != null)
            {
                cbSquad.Checked = item.Squad == ViewPropertyKind.Name;
                cbSubject.Checked = item.Subject == ViewPropertyKind.Name;
                cbTeacher.Checked = item.Teacher == ViewPropertyKind.Name;
                cbZiXi.Checked = item.Resource == ViewPropertyKind.Name;
                cbClassroom.Checked = item.Classroom == ViewPropertyKind.Name;
                cbTime.Checked = item.ClassTime == ViewPropertyKind.Name;
            }
        }
        IsInitCheckBox = false;
        switch (this.TreeTypeEnum)
        {
            case TreeTypeEnum.班级:
                cbSquad.Checked = false;
                cbSquad.Enabled = false;
                cbSquad.Visible = false;
                cbTeacher.Left = 58;
                cbClassroom.Left = 114;
                cbZiXi.Left = 170;
                cbTime.Left = 254;
                refSchedule.Left = 340;
                break;
            case TreeTypeEnum.教师:
                cbTeacher.Checked = false;
                cbTeacher.Enabled = false;
                cbTeacher.Visible = false;
                cbSquad.Left = 58;
                cbClassroom.Left = 114;
                cbZiXi.Left = 170;
                cbTime.Left = 254;
                refSchedule.Left = 340;
                break;
            case TreeTypeEnum.教学场所:
                cbClassroom.Checked = false;
                cbClassroom.Enabled = false;
                cbClassroom.Visible = false;
                cbSquad.Left = 58;
                cbTeacher.Left = 114;
                cbZiXi.Left = 170;
                cbTime.Left = 254;
                refSchedule.Left = 340;
                break;
        }
    }

    public void SetEntityText(string text)
    {
        entityText = text;
    }

    internal EventHandler GetEmptyStateHandler()
    {
        return emptyStateHandler;
    }

    internal void SetEmptyStateHandler(EventHandler handler)
    {
        emptyStateHandler = handler;
    }

    internal EventHandler GetCloseOthersHandler()
    {
        return closeOthersHandler;
    }

    internal void SetCloseOthersHandler(EventHandler handler)
    {
        closeOthersHandler = handler;
    }

    internal VcSolution GetSolution()
    {
        return solution;
    }

    private void SetSolution(VcSolution value)
    {
        solution = value;
    }

    public CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity GetEntitySchedule()
    {
        return entitySchedule;
    }

    private void SetEntitySchedule(CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity value)
    {
        entitySchedule = value;
    }

    internal TimetableGrid<ScheduleEditCell> GetCellLayout()
    {
        return cellLayout;
    }

    private void SetCellLayout(TimetableGrid<ScheduleEditCell> value)
    {
        cellLayout = value;
    }

    private void ScheduleEditPanel_Load(object sender, EventArgs e)
    {
        if (!this.DesignMode && !ExComponentModel.DesignMode)
        {
            FocusManager = new ScheduleMoveController(this);
            DragDropHandler = new ScheduleDragHandler(this);
            WriteLog(null);
            taskGridViewBind = new GridViewBind<ViewLessonActAtSchedule>(TaskGrid, AC.UserEnv.UserConfig, AC.BindToExcel, 0, null);
            ruleGridViewBind = new GridViewBind<ViewLessonActRuleSource>(RuleGrid, AC.UserEnv.UserConfig, AC.BindToExcel, 0, null);
            dragHandler.ContextMenu = ScheduleGridMenu;
            if (!NoChangeAct)
            {
                dragHandler.EditCellMouseClick = new MouseEventHandler(EditCellMouseClick);
                dragHandler.MouseDown = new MouseEventHandler(DragDropHandler.MouseDown);
                dragHandler.MouseMove = new MouseEventHandler(DragDropHandler.MouseMove);
                dragHandler.DragEnter = new DragEventHandler(DragDropHandler.DragEnter);
                dragHandler.DragDrop = new DragEventHandler(DragDropHandler.DragDrop);
                dragHandler.QueryContinueDrag = new QueryContinueDragEventHandler(DragDropHandler.QueryContinueDrag);
                TaskGrid.DragEnter += dragHandler.DragEnter;
                TaskGrid.QueryContinueDrag += dragHandler.QueryContinueDrag;
                TaskGrid.DragDrop += dragHandler.DragDrop;
                TaskGrid.MouseDown += dragHandler.MouseDown;
                TaskGrid.MouseMove += dragHandler.MouseMove;
            }
            MainSplit.Panel1Collapsed = IsTodoListViewCb.Visible && !IsTodoListViewCb.Checked;
            SetEntityText(StringTable.StringTable.Get(26414));
        }
        if (IsRefSchedule || IsAdjust)
        {
            panel2.Visible = false;
            MainSplit.Panel2Collapsed = true;
        }
        if (!IsRefSchedule)
        {
            TaskGrid.AllowDrop = true;
            dragHandler.EditCellDoubleClick = new EventHandler(EditCellDoubleClick);
        }
    }

    public void RebuildScheduleAndLoadData()
    {
        RebuildCellLayout();
        ReLoadScheduleData();
        InitBtnStatus();
    }

    private void IsTodoListViewCb_CheckedChanged(object sender, EventArgs e)
    {
        InitBtnStatus();
    }

    private void InitBtnStatus()
    {
        MainSplit.Panel1Collapsed = IsTodoListViewCb.Visible && !IsTodoListViewCb.Checked;
        btnUnLock.Enabled = GetEntitySchedule() != null;
        btnLock.Enabled = GetEntitySchedule() != null;
        btnExpExcel.Enabled = GetEntitySchedule() != null;
        btnPrint.Enabled = GetEntitySchedule() != null;
        btnClear.Enabled = GetEntitySchedule() != null;
        btnReSchedule.Enabled = GetEntitySchedule() != null;
        btnHistory.Enabled = GetEntitySchedule() != null;
    }

    public bool GetTodoListVisible()
    {
        return IsTodoListViewCb.Visible;
    }

    public void SetTodoListVisible(bool visible)
    {
        IsTodoListViewCb.Visible = visible;
    }

    public void RebuildCellLayout()
    {
        ScheduleGrid.Visible = false;
        if (GetCellLayout() != null)
            GetCellLayout().Dispose();
        SetSolution(VC4WinFmApp.SolutionEngine == null ? VcSolution.GetDefaultSolution(StringTable.StringTable.Get(25416)) : new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        bool isColumnAtSectionsOrder = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;
        bool isSundayToEnd = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;
        VcViewConfigItem item = null;
        if (Entity != null)
        {
            VcViewConfig cfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg;
            item = cfg[Entity.GetType()];
        }
        else
        {
            item = new VcViewConfigItem()
            {
                Classroom = ViewPropertyKind.Name,
                ClassTime = ViewPropertyKind.Name,
                Squad = ViewPropertyKind.Name,
                Subject = ViewPropertyKind.Name,
                Teacher = ViewPropertyKind.Name,
                Resource = ViewPropertyKind.Name,
            };
        }
        SetCellLayout(new TimetableGrid<ScheduleEditCell>(GetSolution(), isColumnAtSectionsOrder, isSundayToEnd, new TextItemFactory(CreateTextItem), new TimedItemFactory(CreateTimedItem), item));
        ScheduleGrid_SizeChanged(null, null);
        ScheduleGrid.Visible = true;
    }

    internal void ScheduleGrid_SizeChanged(object sender, EventArgs e)
    {
        if (CheckChange)
        {
            CheckChange = false;
            return;
        }
        WriteLog(null);
        if (GetCellLayout() != null)
        {
            GetCellLayout().ArrangeControls(new Rectangle(0, 0, ScheduleGrid.Width, ScheduleGrid.Height));
            ScheduleGrid.AutoScroll = true;
        }
    }

    private ITextItem CreateTextItem()
    {
        return new MultiLineButton() { Parent = ScheduleGrid };
    }

    private ITimedItem CreateTimedItem(VcTime time)
    {
        ScheduleEditCell cell = new ScheduleEditCell();
        cell.SetTime(time);
        cell.SetSchedulePanel(this);
        cell.Parent = ScheduleGrid;
        cell.SetDragStruct(dragHandler);
        return cell;
    }

    private void ClearSchedule()
    {
        SetEntityText(StringTable.StringTable.Get(26414));
        BindEntity(null);
        SetEntitySchedule(null);
        foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
            cell.SetCellData(null);
        taskGridViewBind.Binding((IList<ViewLessonActAtSchedule>)null);
        ruleGridViewBind.Binding((IList<ViewLessonActRuleSource>)null);
        ScheduleGrid.Refresh();
        InitBtnStatus();
    }

    public void ReLoadScheduleData()
    {
        if (ScheduleDragHandler.scheduleEditPanel_main == this)
            ScheduleDragHandler.CurrentAct = null;
        if (Entity != null && Entity.GetType() == typeof(EnVCSquad))
        {
            if (!btnReSchedule.Visible)
            {
                btnClear.Left += 77;
                btnExpExcel.Left += 77;
                btnPrint.Left += 77;
                btnLock.Left += 77;
                btnUnLock.Left += 77;
                btnHistory.Left += 77;
                btnReSchedule.Visible = true;
            }
        }
        else if (btnReSchedule.Visible)
        {
            btnClear.Left -= 77;
            btnExpExcel.Left -= 77;
            btnPrint.Left -= 77;
            btnLock.Left -= 77;
            btnUnLock.Left -= 77;
            btnHistory.Left -= 77;
            btnReSchedule.Visible = false;
        }
        WriteLog(null);
        SetEntitySchedule(VC4WinFmApp.SolutionEngine != null && Entity != null ? VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(Entity, true) : null);
        if (GetEntitySchedule() == null)
        {
            if (GetEmptyStateHandler() == null)
                ClearSchedule();
            else
                GetEmptyStateHandler().Invoke(this, null);
        }
        else
        {
            CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity schedule = GetEntitySchedule();
            BindEntity(schedule.Entity);
            EnVCSquad squad = schedule.Entity as EnVCSquad;
            SetEntityText(schedule.Entity.Name
                + (squad != null && !string.IsNullOrEmpty(squad.SquadKind) ? StringTable.StringTable.Get(4468) + squad.SquadKind : null)
                + (string.IsNullOrEmpty(schedule.ManagerInfo) ? null : StringTable.StringTable.Get(4468) + schedule.ManagerInfo));
            foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
                cell.SetCellData(schedule.CellMatrix[cell.Time]);
            List<ViewLessonActAtSchedule> tasks = new List<ViewLessonActAtSchedule>();
            if (schedule.TaskActList != null && schedule.TaskActList.Count > 0)
            {
                foreach (EnVCLessonAct act in schedule.TaskActList)
                {
                    if (DoHelper.IsSchdule || act.Lesson.CombinedKind != LessonCombinedKind.Delamination)
                        tasks.Add(new ViewLessonActAtSchedule(act));
                }
            }
            int oldCount = taskGridViewBind.Count;
            int position = taskGridViewBind.Position;
            taskGridViewBind.Binding(tasks);
            if (taskGridViewBind.Count == oldCount - 1)
                position--;
            else if (taskGridViewBind.Count == oldCount + 1)
                position = taskGridViewBind.Count - 1;
            taskGridViewBind.Position = position;
            IsTodoListViewCb.Text = StringTable.StringTable.Get(26560) + tasks.Count + StringTable.StringTable.Get(26574);
            ScheduleGrid.Refresh();
            ruleGridViewBind.Binding((IList<ViewLessonActRuleSource>)null);
            InitBtnStatus();
        }
        ScheduleDragHandler.List = GetCellLayout().GetAllTimeControls();
    }

    private void LockTs_Click(object sender, EventArgs e)
    {
        List<EnVCLessonAct> acts = new List<EnVCLessonAct>();
        foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
        {
            if (cell.GetCellControls() != null && cell.GetCellControls().Count > 0)
            {
                foreach (IEditCellHost control in cell.GetCellControls())
                {
                    ILessonCellHost host = control as ILessonCellHost;
                    if (host != null && host.GetLessonAct() != null && host.GetLessonAct().IsFree)
                        acts.Add(host.GetLessonAtom().LsnAct);
                }
            }
        }
        if (acts.Count > 0)
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.LockActs(acts);
    }

    private void UnLockTs_Click(object sender, EventArgs e)
    {
        List<EnVCLessonAct> acts = new List<EnVCLessonAct>();
        foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
        {
            if (cell.GetCellControls() != null && cell.GetCellControls().Count > 0)
            {
                foreach (IEditCellHost control in cell.GetCellControls())
                {
                    ILessonCellHost host = control as ILessonCellHost;
                    if (host != null && host.GetLessonAct() != null && host.GetLessonAct().IsLocked)
                        acts.Add(host.GetLessonAtom().LsnAct);
                }
            }
        }
        if (acts.Count > 0)
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.UnLockActs(acts);
    }

    private void ScheduleGridMenu_Opening(object sender, CancelEventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        if (host == null)
        {
            e.Cancel = true;
            return;
        }
        if (host.GetLessonAct() == null)
        {
            e.Cancel = true;
            return;
        }
        EnVCLesson lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(host.GetLessonAtom().LsnAct.LessonId);
        OpenRefScheduleMItem.Enabled = (Entity is EnVCSquad && lesson.TeacherCount > 0) || (!(Entity is EnVCSquad) && lesson.SquadCount > 0);
        LockMItem.Enabled = host.GetLessonAtom().LsnAct.IsFree;
        UnLockMItem.Enabled = host.GetLessonAtom().LsnAct.IsLocked;
    }

    private void OpenRefScheduleMItem_Click(object sender, EventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        OpenRefSchedule(host.GetLessonAct(), host.GetLessonAtom().LsnAct.Time);
    }

    private EnVCLesson doCusAct(EnVCLessonAct act)
    {
        EnVCLesson lesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(act.LessonId);
        if (act.CustomId > 0L)
        {
            EnVCCustomAct customAct = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(act.SolutionId).FirstOrDefault(p => p.AutoId == act.CustomId);
            if (customAct != null)
            {
                lesson = lesson.Clone();
                lesson.ExClassroomIdList = new List<long>() { customAct.Classroom1Id };
                lesson.ExTeacherIdList = customAct.ExTeacherIdList;
                lesson.ExSubjectIdList = new List<long>() { customAct.Subject1Id };
            }
        }
        return lesson;
    }

    private void OpenRefSchedule(EnVCLessonAct act, VcTime time)
    {
        WriteLog(null);
        EnVCLesson lesson = doCusAct(act);
        RefScheduleArgs args = new RefScheduleArgs() { Value = new List<IRootEntity>() };
        args.SetVcTime(time);
        if (Entity is EnVCSquad)
        {
            foreach (long teacherId in lesson.EachTeacherId())
                args.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(teacherId));
        }
        else
        {
            foreach (long squadId in lesson.EachSquadId())
                args.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(squadId));
        }
        if (args.Value.Count == 0)
            return;
        View.ClientUI.New.Lesson.RefScheduleAllFm fm = new View.ClientUI.New.Lesson.RefScheduleAllFm() { Entitys = args.Value.ToList() };
        fm.ShowDialog();
    }

    private void LockMItem_Click(object sender, EventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        VC4WinFmApp.SolutionEngine.scheduleMngImpl.LockActs(new List<EnVCLessonAct>() { host.GetLessonAct() });
    }

    private void LockLikeActMItem_Click(object sender, EventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        List<EnVCLessonAct> acts = new List<EnVCLessonAct>();
        foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
        {
            if (cell.GetCellControls() != null && cell.GetCellControls().Count > 0)
            {
                foreach (IEditCellHost control in cell.GetCellControls())
                {
                    ILessonCellHost other = control as ILessonCellHost;
                    if (other != null && other.GetLessonAct() != null && other.GetLessonAct().LessonId == host.GetLessonAct().LessonId && other.GetLessonAct().IsFree)
                        acts.Add(other.GetLessonAct());
                }
            }
        }
        if (acts.Count > 0)
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.LockActs(acts);
    }

    private void UnLockMItem_Click(object sender, EventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        VC4WinFmApp.SolutionEngine.scheduleMngImpl.UnLockActs(new List<EnVCLessonAct>() { host.GetLessonAct() });
    }

    private void UnLockLikeActMItem_Click(object sender, EventArgs e)
    {
        ILessonCellHost host = ScheduleGridMenu.SourceControl as ILessonCellHost;
        List<EnVCLessonAct> acts = new List<EnVCLessonAct>();
        foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
        {
            if (cell.GetCellControls() != null && cell.GetCellControls().Count > 0)
            {
                foreach (IEditCellHost control in cell.GetCellControls())
                {
                    ILessonCellHost other = control as ILessonCellHost;
                    if (other != null && other.GetLessonAct() != null && other.GetLessonAct().LessonId == host.GetLessonAct().LessonId && other.GetLessonAct().IsLocked)
                        acts.Add(other.GetLessonAct());
                }
            }
        }
        if (acts.Count > 0)
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.UnLockActs(acts);
    }

    public void UIEventHandler(object sender, UIEventArgs e)
    {
        WriteLog(null);
        switch (e.Kind)
        {
            case UIEventKind.NowSolutionChanged:
            case UIEventKind.NowSolutionScheduleChanged:
                if (VC4WinFmApp.SolutionEngine == null)
                {
                    if (GetEmptyStateHandler() == null)
                    {
                        ClearSchedule();
                        return;
                    }
                    GetEmptyStateHandler().Invoke(this, null);
                    return;
                }
                RebuildCellLayout();
                ReLoadScheduleData();
                break;
            case UIEventKind.ScheduleChanged:
            case UIEventKind.ScheduleIsModifiedChanged:
            case UIEventKind.LessonChanged:
            case UIEventKind.RuleChanged:
                ReLoadScheduleData();
                break;
            case UIEventKind.ViewStyleChanged:
                RebuildCellLayout();
                ReLoadScheduleData();
                break;
        }
    }

    public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
    {
        if (GetCellLayout() != null)
        {
            if (sender == this)
            {
                if (SwapState.IsSwapActive())
                    return;
                FocusManager.RefreshFocusedCells(e, false);
                return;
            }
            foreach (ScheduleEditCell cell in GetCellLayout().GetAllTimeControls())
            {
                foreach (IEditCellHost control in cell.GetCellControls())
                {
                    if (control is ILessonCellHost)
                    {
                        CountStage stage = cell.Time == e.FocuseToTime ? CountStage.One : CountStage.Zero;
                        ILessonCellHost host = control as ILessonCellHost;
                        LessonActState state = new LessonActState();
                        state.SetDisplayMode(stage);
                        host.SetLessonGroup(state);
                    }
                }
            }
        }
    }

    public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
    {
    }

    private void RuleGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && RuleGrid.Columns[e.ColumnIndex].DataPropertyName == StringTable.StringTable.Get(26590))
        {
            ViewLessonActRuleSource source = RuleGrid.Rows[e.RowIndex].DataBoundItem as ViewLessonActRuleSource;
            if (source.ClashItem != null)
            {
                e.CellStyle.BackColor = VC4WinFmApp.ColorCfg.ClashColor;
                return;
            }
            e.CellStyle.BackColor = VC4WinFmApp.ColorCfg.RuleToColor(source.RuleItem.Rule);
        }
    }

    private void RuleGrid_DoubleClick(object sender, EventArgs e)
    {
        WriteLog(null);
        ViewLessonActRuleSource source = ruleGridViewBind.Current;
        if (source != null)
        {
            if (source.ClashItem != null)
            {
                IRootEntity clashEntity = source.ClashItem.ClashEntity;
                if (clashEntity == null)
                    return;
                View.ClientUI.New.ViewSchedule.RefScheduleFm refFm = new View.ClientUI.New.ViewSchedule.RefScheduleFm() { Entity = clashEntity };
                refFm.ShowDialog();
                return;
            }
            ISlnEntity ruleEntity = source.RuleItem.RuleEntity;
            if (ruleEntity is DblLsnStartTimeError)
            {
                HandleBaseHelper.ExecuteOpenForm(5002);
                return;
            }
            string title = source.Source;
            if (ruleEntity is EnVCLesson)
            {
                ViewLesson viewLesson = ViewBuilder.BuilderViewLesson(ruleEntity as EnVCLesson, null, 0);
                title = title + StringTable.StringTable.Get(4468) + viewLesson.SquadNames + StringTable.StringTable.Get(4468) + viewLesson.SubjectNames;
            }
            else if (ruleEntity is EnVCGradeLesson)
            {
                ViewGradeLesson viewGradeLesson = new ViewGradeLesson(ruleEntity as EnVCGradeLesson);
                title = title + StringTable.StringTable.Get(4468) + viewGradeLesson.GradeName + StringTable.StringTable.Get(4468) + viewGradeLesson.SubjectName;
            }
            else if (ruleEntity is IViewEntity)
            {
                title = title + StringTable.StringTable.Get(4468) + (ruleEntity as IViewEntity).Name;
            }
            if (!(ruleEntity is EnVCPreSchedule))
            {
                EntityRuleFm ruleFm = new EntityRuleFm();
                ruleFm.SetEntity(ruleEntity);
                ruleFm.Text = title;
                ruleFm.ShowDialog();
            }
        }
    }

    private void EditCellMouseClick(object sender, EventArgs e)
    {
        ScheduleDragHandler.List = GetCellLayout().GetAllTimeControls();
        WriteLog(null);
        SwapState.SetSwapActive(false);
        IEditCellHost host = sender as IEditCellHost;
        FocusedCellEventArgs args = new FocusedCellEventArgs() { FocuseToTime = host.GetEditCell().Time };
        if (host is ILessonCellHost)
        {
            args.FocuseToAct = (host as ILessonCellHost).GetLessonAct();
            CurrentAct = args.FocuseToAct;
        }
        VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, args);
        VC4WinFmApp.UIRoot.OnReferenceActEvent(this, new ReferenceActEventArgs() { CurrentEntity = Entity, CurrentAct = args.FocuseToAct });
        BindRuleGrid(args.FocuseToAct);
        if (refSchedule.Checked)
        {
            for (int i = 0; i < panelRef.Controls.Count; i++)
            {
                Panel panel = panelRef.Controls[i] as Panel;
                if (panel != null)
                {
                    try
                    {
                        View.ClientUI.New.ViewSchedule.RefScheduleFm oldFm = panel.Controls[0] as View.ClientUI.New.ViewSchedule.RefScheduleFm;
                        oldFm.Close();
                        oldFm.Dispose();
                        panel.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            panelRef.Controls.Clear();
            GC.Collect();
            EnVCLessonAct act = (sender as ILessonCellHost).GetLessonAct();
            VcTime time = (sender as ILessonCellHost).GetEditCell().Time;
            if (act != null)
            {
                EnVCLesson lesson = doCusAct(act);
                RefScheduleArgs refArgs = new RefScheduleArgs() { Value = new List<IRootEntity>() };
                refArgs.SetVcTime(time);
                if (Entity is EnVCSquad)
                {
                    foreach (long teacherId in lesson.EachTeacherId())
                        refArgs.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(teacherId));
                }
                else
                {
                    foreach (long squadId in lesson.EachSquadId())
                        refArgs.Value.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(squadId));
                }
                if (refArgs.Value.Count == 0)
                    return;
                List<Control> controls = new List<Control>();
                foreach (IRootEntity refEntity in refArgs.Value)
                {
                    Panel panel = new Panel();
                    if (refArgs.Value.Count == 1)
                        panel.Dock = DockStyle.Fill;
                    else
                        panel.Dock = DockStyle.Top;
                    panel.AutoScroll = true;
                    panel.Height = refArgs.Value.Count == 1 ? ScheduleGrid.Height : ScheduleGrid.Height / 3 * 2;
                    View.ClientUI.New.ViewSchedule.RefScheduleFm refFm = new View.ClientUI.New.ViewSchedule.RefScheduleFm();
                    refFm.Entity = refEntity;
                    refFm.FormBorderStyle = FormBorderStyle.None;
                    refFm.TopLevel = false;
                    refFm.Parent = panel;
                    refFm.Dock = DockStyle.Fill;
                    Label label = new Label();
                    label.Text = refEntity.Name;
                    label.Dock = DockStyle.Top;
                    controls.Insert(0, label);
                    controls.Insert(0, panel);
                }
                foreach (Control control in controls)
                {
                    panelRef.Controls.Add(control);
                    if (control is Panel)
                        (control.Controls[0] as Form).Show();
                }
            }
        }
    }

    private void EditCellDoubleClick(object sender, EventArgs e)
    {
        WriteLog(null);
        SwapState.SetSwapActive(false);
        if (sender is ILessonCellHost && (sender as ILessonCellHost).GetLessonAct() != null)
            OpenRefSchedule((sender as ILessonCellHost).GetLessonAct(), (sender as ILessonCellHost).GetEditCell().Time);
    }

    private void TaskGrid_DoubleClick(object sender, EventArgs e)
    {
        ViewLessonActAtSchedule current = taskGridViewBind.Current;
        if (current != null)
            OpenRefSchedule(current.Value, default(VcTime));
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg != 1124)
        {
            base.WndProc(ref m);
            return;
        }
        EndSwap();
    }

    /// <summary>
    /// Ends a swap that is still marked active; queued by the drag handler after a drop.
    /// </summary>
    internal void EndSwap()
    {
        if (SwapState.IsSwapActive())
        {
            DragDropHandler.MouseDownPoint = default(Point);
            SwapState.SetSwapActive(false);
            SwapState.SetSwapAnalysis(null);
            SwapState.SetSwapControl(null);
            FocusManager.RefreshFocusedCells(null, false);
        }
    }

    internal void BindRuleGrid(EnVCLessonAct act)
    {
        if (act == null || !GetSolution().TimeIsEnabled(act.Time, act.IsDblAct))
        {
            ruleGridViewBind.Binding((IList<ViewLessonActRuleSource>)null);
            return;
        }
        List<ViewLessonActRuleSource> sources = new List<ViewLessonActRuleSource>();
        if (VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsEditPre(new EnVCLessonActEgn(act)))
            sources.Add(new ViewLessonActRuleSource(new VcLsnActRuleSourceItem() { Rule = AbsRule.PreEdit, RuleEntity = new EnVCPreSchedule() }));
        IList<VcLsnActClashSourceItem> clashItems = VC4WinFmApp.SolutionEngine.scheduleMngImpl.ListClashSource(act);
        if (clashItems != null)
        {
            foreach (VcLsnActClashSourceItem clashItem in clashItems)
                sources.Add(new ViewLessonActRuleSource(clashItem));
        }
        IList<VcLsnActRuleSourceItem> ruleItems = VC4WinFmApp.SolutionEngine.scheduleMngImpl.ListRuleSource(act);
        foreach (VcLsnActRuleSourceItem ruleItem in ruleItems)
            if (ruleItem.Rule != AbsRule.Common)
                sources.Add(new ViewLessonActRuleSource(ruleItem));
        foreach (VcLsnActRuleSourceItem ruleItem in ruleItems)
            if (ruleItem.Rule == AbsRule.Common)
                sources.Add(new ViewLessonActRuleSource(ruleItem));
        ruleGridViewBind.Binding(SequenceHelper.ReSequence<ViewLessonActRuleSource>(sources));
    }

    public override string ToString()
    {
        return (SwapState.IsSwapActive() ? StringTable.StringTable.Get(26624) : StringTable.StringTable.Get(26604))
            + StringTable.StringTable.Get(7374)
            + (GetEntitySchedule() == null ? StringTable.StringTable.Get(26694) : StringTable.StringTable.Get(26644))
            + StringTable.StringTable.Get(7374)
            + (SwapState.GetSwapAnalysis() == null ? StringTable.StringTable.Get(26782) : StringTable.StringTable.Get(26732));
    }

    internal void WriteLog(string message)
    {
        Console.WriteLine(message);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
        this.IsTodoListViewCb = new System.Windows.Forms.CheckBox();
        this.MainSplit = new System.Windows.Forms.SplitContainer();
        this.ScheduleGrid = new System.Windows.Forms.Panel();
        this.splitter1 = new System.Windows.Forms.Splitter();
        this.panelRef = new System.Windows.Forms.Panel();
        this.tabControl1 = new System.Windows.Forms.TabControl();
        this.tabPage1 = new System.Windows.Forms.TabPage();
        this.TaskGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
        this.班级名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.学科名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.任课教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.连堂 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.单双周 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.日均匀课时组 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.教学场地 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.tabPage2 = new System.Windows.Forms.TabPage();
        this.RuleGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
        this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.规则来源 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.规则名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.规则值 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.ScheduleGridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.OpenRefScheduleMItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.LockMItem = new System.Windows.Forms.ToolStripMenuItem();
        this.LockLikeActMItem = new System.Windows.Forms.ToolStripMenuItem();
        this.UnLockMItem = new System.Windows.Forms.ToolStripMenuItem();
        this.UnLockLikeActMItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolTip_0 = new System.Windows.Forms.ToolTip(this.components);
        this.panel2 = new System.Windows.Forms.Panel();
        this.btnHistory = new System.Windows.Forms.Button();
        this.btnSet = new System.Windows.Forms.Button();
        this.linkHelp = new System.Windows.Forms.LinkLabel();
        this.refSchedule = new System.Windows.Forms.CheckBox();
        this.cbTime = new System.Windows.Forms.CheckBox();
        this.cbTeacher = new System.Windows.Forms.CheckBox();
        this.btnReSchedule = new System.Windows.Forms.Button();
        this.cbZiXi = new System.Windows.Forms.CheckBox();
        this.cbClassroom = new System.Windows.Forms.CheckBox();
        this.cbSquad = new System.Windows.Forms.CheckBox();
        this.cbSubject = new System.Windows.Forms.CheckBox();
        this.btnPrint = new System.Windows.Forms.Button();
        this.btnExpExcel = new System.Windows.Forms.Button();
        this.btnUnLock = new System.Windows.Forms.Button();
        this.btnLock = new System.Windows.Forms.Button();
        this.btnClear = new System.Windows.Forms.Button();
        this.MainSplit.Panel1.SuspendLayout();
        this.MainSplit.Panel2.SuspendLayout();
        this.MainSplit.SuspendLayout();
        this.tabControl1.SuspendLayout();
        this.tabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.TaskGrid)).BeginInit();
        this.tabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RuleGrid)).BeginInit();
        this.ScheduleGridMenu.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // IsTodoListViewCb
        // 
        this.IsTodoListViewCb.AutoSize = true;
        this.IsTodoListViewCb.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.IsTodoListViewCb.ForeColor = System.Drawing.Color.Blue;
        this.IsTodoListViewCb.Location = new System.Drawing.Point(448, 37);
        this.IsTodoListViewCb.Name = StringTable.StringTable.Get(26820);
        this.IsTodoListViewCb.Size = new System.Drawing.Size(177, 18);
        this.IsTodoListViewCb.TabIndex = 4;
        this.IsTodoListViewCb.Text = StringTable.StringTable.Get(26856);
        this.IsTodoListViewCb.UseVisualStyleBackColor = true;
        this.IsTodoListViewCb.Visible = false;
        this.IsTodoListViewCb.CheckedChanged += new System.EventHandler(this.IsTodoListViewCb_CheckedChanged);
        // 
        // MainSplit
        // 
        this.MainSplit.BackColor = System.Drawing.Color.DarkGray;
        this.MainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainSplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.MainSplit.Location = new System.Drawing.Point(0, 56);
        this.MainSplit.Name = StringTable.StringTable.Get(26882);
        this.MainSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // MainSplit.Panel1
        // 
        this.MainSplit.Panel1.BackColor = System.Drawing.Color.White;
        this.MainSplit.Panel1.Controls.Add(this.ScheduleGrid);
        this.MainSplit.Panel1.Controls.Add(this.splitter1);
        this.MainSplit.Panel1.Controls.Add(this.panelRef);
        this.MainSplit.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.MainSplit.Panel1MinSize = 120;
        // 
        // MainSplit.Panel2
        // 
        this.MainSplit.Panel2.AllowDrop = true;
        this.MainSplit.Panel2.BackColor = System.Drawing.Color.White;
        this.MainSplit.Panel2.Controls.Add(this.tabControl1);
        this.MainSplit.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.MainSplit.Panel2MinSize = 100;
        this.MainSplit.Size = new System.Drawing.Size(940, 467);
        this.MainSplit.SplitterDistance = 365;
        this.MainSplit.SplitterWidth = 2;
        this.MainSplit.TabIndex = 7;
        // 
        // ScheduleGrid
        // 
        this.ScheduleGrid.AllowDrop = true;
        this.ScheduleGrid.AutoScroll = true;
        this.ScheduleGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.ScheduleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ScheduleGrid.Location = new System.Drawing.Point(0, 0);
        this.ScheduleGrid.Name = StringTable.StringTable.Get(25436);
        this.ScheduleGrid.Size = new System.Drawing.Size(633, 365);
        this.ScheduleGrid.TabIndex = 3;
        this.ScheduleGrid.SizeChanged += new System.EventHandler(this.ScheduleGrid_SizeChanged);
        this.ScheduleGrid.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ScheduleGrid_GiveFeedback);
        this.ScheduleGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScheduleGrid_MouseDown);
        this.ScheduleGrid.Resize += new System.EventHandler(this.panelRef_Resize);
        // 
        // splitter1
        // 
        this.splitter1.BackColor = System.Drawing.SystemColors.AppWorkspace;
        this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
        this.splitter1.Location = new System.Drawing.Point(633, 0);
        this.splitter1.Name = StringTable.StringTable.Get(26904);
        this.splitter1.Size = new System.Drawing.Size(5, 365);
        this.splitter1.TabIndex = 2;
        this.splitter1.TabStop = false;
        // 
        // panelRef
        // 
        this.panelRef.AutoScroll = true;
        this.panelRef.Dock = System.Windows.Forms.DockStyle.Right;
        this.panelRef.Location = new System.Drawing.Point(638, 0);
        this.panelRef.Name = StringTable.StringTable.Get(26926);
        this.panelRef.Size = new System.Drawing.Size(302, 365);
        this.panelRef.TabIndex = 4;
        this.panelRef.Visible = false;
        // 
        // tabControl1
        // 
        this.tabControl1.Controls.Add(this.tabPage1);
        this.tabControl1.Controls.Add(this.tabPage2);
        this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl1.Location = new System.Drawing.Point(0, 0);
        this.tabControl1.Name = StringTable.StringTable.Get(1446);
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(940, 100);
        this.tabControl1.TabIndex = 1;
        // 
        // tabPage1
        // 
        this.tabPage1.Controls.Add(this.TaskGrid);
        this.tabPage1.Location = new System.Drawing.Point(4, 22);
        this.tabPage1.Name = StringTable.StringTable.Get(4550);
        this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage1.Size = new System.Drawing.Size(932, 74);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = StringTable.StringTable.Get(26946);
        this.tabPage1.UseVisualStyleBackColor = true;
        // 
        // TaskGrid
        // 
        this.TaskGrid.AllowDrop = true;
        this.TaskGrid.AllowUserToAddRows = false;
        this.TaskGrid.AllowUserToDeleteRows = false;
        this.TaskGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.TaskGrid.BackgroundColor = System.Drawing.Color.White;
        this.TaskGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.TaskGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
        this.TaskGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.TaskGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.TaskGrid.ColumnHeadersHeight = 40;
        this.TaskGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.班级名称,
        this.学科名称,
        this.任课教师,
        this.连堂,
        this.单双周,
        this.日均匀课时组,
        this.教学场地});
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.TaskGrid.DefaultCellStyle = dataGridViewCellStyle2;
        this.TaskGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TaskGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
        this.TaskGrid.Location = new System.Drawing.Point(3, 3);
        this.TaskGrid.MultiSelect = false;
        this.TaskGrid.Name = StringTable.StringTable.Get(26958);
        this.TaskGrid.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.TaskGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.TaskGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.TaskGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        this.TaskGrid.RowTemplate.Height = 40;
        this.TaskGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.TaskGrid.Size = new System.Drawing.Size(926, 68);
        this.TaskGrid.TabIndex = 0;
        this.TaskGrid.DoubleClick += new System.EventHandler(this.TaskGrid_DoubleClick);
        // 
        // 班级名称
        // 
        this.班级名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.班级名称.DataPropertyName = StringTable.StringTable.Get(4650);
        this.班级名称.FillWeight = 15F;
        this.班级名称.HeaderText = StringTable.StringTable.Get(2126);
        this.班级名称.Name = StringTable.StringTable.Get(2126);
        this.班级名称.ReadOnly = true;
        // 
        // 学科名称
        // 
        this.学科名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.学科名称.DataPropertyName = StringTable.StringTable.Get(4622);
        this.学科名称.FillWeight = 15F;
        this.学科名称.HeaderText = StringTable.StringTable.Get(3200);
        this.学科名称.Name = StringTable.StringTable.Get(3200);
        this.学科名称.ReadOnly = true;
        // 
        // 任课教师
        // 
        this.任课教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.任课教师.DataPropertyName = StringTable.StringTable.Get(4686);
        this.任课教师.FillWeight = 15F;
        this.任课教师.HeaderText = StringTable.StringTable.Get(6422);
        this.任课教师.Name = StringTable.StringTable.Get(6422);
        this.任课教师.ReadOnly = true;
        // 
        // 连堂
        // 
        this.连堂.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.连堂.DataPropertyName = StringTable.StringTable.Get(26978);
        this.连堂.FillWeight = 15F;
        this.连堂.HeaderText = StringTable.StringTable.Get(26998);
        this.连堂.Name = StringTable.StringTable.Get(26998);
        this.连堂.ReadOnly = true;
        // 
        // 单双周
        // 
        this.单双周.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.单双周.DataPropertyName = StringTable.StringTable.Get(5808);
        this.单双周.FillWeight = 15F;
        this.单双周.HeaderText = StringTable.StringTable.Get(6470);
        this.单双周.Name = StringTable.StringTable.Get(6470);
        this.单双周.ReadOnly = true;
        // 
        // 日均匀课时组
        // 
        this.日均匀课时组.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.日均匀课时组.DataPropertyName = StringTable.StringTable.Get(3272);
        this.日均匀课时组.FillWeight = 20F;
        this.日均匀课时组.HeaderText = StringTable.StringTable.Get(27006);
        this.日均匀课时组.Name = StringTable.StringTable.Get(27006);
        this.日均匀课时组.ReadOnly = true;
        // 
        // 教学场地
        // 
        this.教学场地.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.教学场地.DataPropertyName = StringTable.StringTable.Get(27022);
        this.教学场地.FillWeight = 20F;
        this.教学场地.HeaderText = StringTable.StringTable.Get(6506);
        this.教学场地.Name = StringTable.StringTable.Get(6506);
        this.教学场地.ReadOnly = true;
        // 
        // tabPage2
        // 
        this.tabPage2.Controls.Add(this.RuleGrid);
        this.tabPage2.Location = new System.Drawing.Point(4, 22);
        this.tabPage2.Name = StringTable.StringTable.Get(4876);
        this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage2.Size = new System.Drawing.Size(932, 74);
        this.tabPage2.TabIndex = 1;
        this.tabPage2.Text = StringTable.StringTable.Get(27046);
        this.tabPage2.UseVisualStyleBackColor = true;
        // 
        // RuleGrid
        // 
        this.RuleGrid.AllowUserToAddRows = false;
        this.RuleGrid.AllowUserToDeleteRows = false;
        this.RuleGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.RuleGrid.BackgroundColor = System.Drawing.Color.White;
        this.RuleGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.RuleGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
        this.RuleGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle5.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 12F);
        dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
        dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.RuleGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
        this.RuleGrid.ColumnHeadersHeight = 40;
        this.RuleGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.序号,
        this.规则来源,
        this.规则名称,
        this.规则值});
        dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle6.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.RuleGrid.DefaultCellStyle = dataGridViewCellStyle6;
        this.RuleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.RuleGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
        this.RuleGrid.Location = new System.Drawing.Point(3, 3);
        this.RuleGrid.MultiSelect = false;
        this.RuleGrid.Name = StringTable.StringTable.Get(27058);
        this.RuleGrid.ReadOnly = true;
        dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle7.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.RuleGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
        this.RuleGrid.RowHeadersVisible = false;
        dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle8.Font = new System.Drawing.Font(StringTable.StringTable.Get(2302), 10.5F);
        dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.RuleGrid.RowsDefaultCellStyle = dataGridViewCellStyle8;
        this.RuleGrid.RowTemplate.Height = 40;
        this.RuleGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.RuleGrid.Size = new System.Drawing.Size(926, 68);
        this.RuleGrid.TabIndex = 0;
        this.RuleGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.RuleGrid_CellPainting);
        this.RuleGrid.DoubleClick += new System.EventHandler(this.RuleGrid_DoubleClick);
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = StringTable.StringTable.Get(2728);
        this.序号.FillWeight = 10F;
        this.序号.HeaderText = StringTable.StringTable.Get(2752);
        this.序号.Name = StringTable.StringTable.Get(2752);
        this.序号.ReadOnly = true;
        // 
        // 规则来源
        // 
        this.规则来源.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.规则来源.DataPropertyName = StringTable.StringTable.Get(27078);
        this.规则来源.FillWeight = 30F;
        this.规则来源.HeaderText = StringTable.StringTable.Get(21356);
        this.规则来源.Name = StringTable.StringTable.Get(21356);
        this.规则来源.ReadOnly = true;
        // 
        // 规则名称
        // 
        this.规则名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.规则名称.DataPropertyName = StringTable.StringTable.Get(2760);
        this.规则名称.FillWeight = 30F;
        this.规则名称.HeaderText = StringTable.StringTable.Get(27094);
        this.规则名称.Name = StringTable.StringTable.Get(27094);
        this.规则名称.ReadOnly = true;
        // 
        // 规则值
        // 
        this.规则值.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.规则值.DataPropertyName = StringTable.StringTable.Get(26590);
        this.规则值.FillWeight = 30F;
        this.规则值.HeaderText = StringTable.StringTable.Get(27106);
        this.规则值.Name = StringTable.StringTable.Get(27106);
        this.规则值.ReadOnly = true;
        // 
        // ScheduleGridMenu
        // 
        this.ScheduleGridMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
        this.ScheduleGridMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.OpenRefScheduleMItem,
        this.toolStripSeparator3,
        this.LockMItem,
        this.LockLikeActMItem,
        this.UnLockMItem,
        this.UnLockLikeActMItem});
        this.ScheduleGridMenu.Name = StringTable.StringTable.Get(27116);
        this.ScheduleGridMenu.Size = new System.Drawing.Size(173, 120);
        this.ScheduleGridMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ScheduleGridMenu_Opening);
        // 
        // OpenRefScheduleMItem
        // 
        this.OpenRefScheduleMItem.Name = StringTable.StringTable.Get(27152);
        this.OpenRefScheduleMItem.Size = new System.Drawing.Size(172, 22);
        this.OpenRefScheduleMItem.Text = StringTable.StringTable.Get(27196);
        this.OpenRefScheduleMItem.Click += new System.EventHandler(this.OpenRefScheduleMItem_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = StringTable.StringTable.Get(19256);
        this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
        // 
        // LockMItem
        // 
        this.LockMItem.Name = StringTable.StringTable.Get(27212);
        this.LockMItem.Size = new System.Drawing.Size(172, 22);
        this.LockMItem.Text = StringTable.StringTable.Get(27234);
        this.LockMItem.Click += new System.EventHandler(this.LockMItem_Click);
        // 
        // LockLikeActMItem
        // 
        this.LockLikeActMItem.Name = StringTable.StringTable.Get(27242);
        this.LockLikeActMItem.Size = new System.Drawing.Size(172, 22);
        this.LockLikeActMItem.Text = StringTable.StringTable.Get(27278);
        this.LockLikeActMItem.Click += new System.EventHandler(this.LockLikeActMItem_Click);
        // 
        // UnLockMItem
        // 
        this.UnLockMItem.Name = StringTable.StringTable.Get(27298);
        this.UnLockMItem.Size = new System.Drawing.Size(172, 22);
        this.UnLockMItem.Text = StringTable.StringTable.Get(27324);
        this.UnLockMItem.Click += new System.EventHandler(this.UnLockMItem_Click);
        // 
        // UnLockLikeActMItem
        // 
        this.UnLockLikeActMItem.Name = StringTable.StringTable.Get(27332);
        this.UnLockLikeActMItem.Size = new System.Drawing.Size(172, 22);
        this.UnLockLikeActMItem.Text = StringTable.StringTable.Get(27372);
        this.UnLockLikeActMItem.Click += new System.EventHandler(this.UnLockLikeActMItem_Click);
        // 
        // toolTip_0
        // 
        this.toolTip_0.AutoPopDelay = 10000;
        this.toolTip_0.InitialDelay = 500;
        this.toolTip_0.ReshowDelay = 100;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.btnHistory);
        this.panel2.Controls.Add(this.btnSet);
        this.panel2.Controls.Add(this.linkHelp);
        this.panel2.Controls.Add(this.refSchedule);
        this.panel2.Controls.Add(this.cbTime);
        this.panel2.Controls.Add(this.cbTeacher);
        this.panel2.Controls.Add(this.btnReSchedule);
        this.panel2.Controls.Add(this.cbZiXi);
        this.panel2.Controls.Add(this.cbClassroom);
        this.panel2.Controls.Add(this.cbSquad);
        this.panel2.Controls.Add(this.IsTodoListViewCb);
        this.panel2.Controls.Add(this.cbSubject);
        this.panel2.Controls.Add(this.btnPrint);
        this.panel2.Controls.Add(this.btnExpExcel);
        this.panel2.Controls.Add(this.btnUnLock);
        this.panel2.Controls.Add(this.btnLock);
        this.panel2.Controls.Add(this.btnClear);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel2.Location = new System.Drawing.Point(0, 0);
        this.panel2.Margin = new System.Windows.Forms.Padding(2);
        this.panel2.Name = StringTable.StringTable.Get(556);
        this.panel2.Size = new System.Drawing.Size(940, 56);
        this.panel2.TabIndex = 9;
        // 
        // btnHistory
        // 
        this.btnHistory.Location = new System.Drawing.Point(403, 7);
        this.btnHistory.Margin = new System.Windows.Forms.Padding(2);
        this.btnHistory.Name = StringTable.StringTable.Get(27392);
        this.btnHistory.Size = new System.Drawing.Size(71, 20);
        this.btnHistory.TabIndex = 13;
        this.btnHistory.Text = StringTable.StringTable.Get(27416);
        this.btnHistory.UseVisualStyleBackColor = true;
        this.btnHistory.Visible = false;
        this.btnHistory.Click += new System.EventHandler(this.btnHistory_Click);
        // 
        // btnSet
        // 
        this.btnSet.Location = new System.Drawing.Point(633, 7);
        this.btnSet.Margin = new System.Windows.Forms.Padding(2);
        this.btnSet.Name = StringTable.StringTable.Get(27428);
        this.btnSet.Size = new System.Drawing.Size(71, 20);
        this.btnSet.TabIndex = 12;
        this.btnSet.Text = StringTable.StringTable.Get(27444);
        this.btnSet.UseVisualStyleBackColor = true;
        this.btnSet.Visible = false;
        this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
        // 
        // linkHelp
        // 
        this.linkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.linkHelp.AutoSize = true;
        this.linkHelp.Location = new System.Drawing.Point(844, 34);
        this.linkHelp.Name = StringTable.StringTable.Get(27456);
        this.linkHelp.Size = new System.Drawing.Size(77, 12);
        this.linkHelp.TabIndex = 11;
        this.linkHelp.TabStop = true;
        this.linkHelp.Text = StringTable.StringTable.Get(27476);
        this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
        // 
        // refSchedule
        // 
        this.refSchedule.AutoSize = true;
        this.refSchedule.Enabled = false;
        this.refSchedule.Location = new System.Drawing.Point(381, 37);
        this.refSchedule.Margin = new System.Windows.Forms.Padding(2);
        this.refSchedule.Name = StringTable.StringTable.Get(27492);
        this.refSchedule.Size = new System.Drawing.Size(72, 16);
        this.refSchedule.TabIndex = 10;
        this.refSchedule.Text = StringTable.StringTable.Get(27518);
        this.refSchedule.UseVisualStyleBackColor = true;
        this.refSchedule.CheckedChanged += new System.EventHandler(this.refSchedule_CheckedChanged);
        // 
        // cbTime
        // 
        this.cbTime.AutoSize = true;
        this.cbTime.Enabled = false;
        this.cbTime.Location = new System.Drawing.Point(305, 37);
        this.cbTime.Margin = new System.Windows.Forms.Padding(2);
        this.cbTime.Name = StringTable.StringTable.Get(27530);
        this.cbTime.Size = new System.Drawing.Size(72, 16);
        this.cbTime.TabIndex = 10;
        this.cbTime.Text = StringTable.StringTable.Get(27546);
        this.cbTime.UseVisualStyleBackColor = true;
        this.cbTime.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // cbTeacher
        // 
        this.cbTeacher.AutoSize = true;
        this.cbTeacher.Location = new System.Drawing.Point(168, 37);
        this.cbTeacher.Margin = new System.Windows.Forms.Padding(2);
        this.cbTeacher.Name = StringTable.StringTable.Get(4154);
        this.cbTeacher.Size = new System.Drawing.Size(48, 16);
        this.cbTeacher.TabIndex = 10;
        this.cbTeacher.Text = StringTable.StringTable.Get(1542);
        this.cbTeacher.UseVisualStyleBackColor = true;
        this.cbTeacher.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // btnReSchedule
        // 
        this.btnReSchedule.Location = new System.Drawing.Point(7, 7);
        this.btnReSchedule.Margin = new System.Windows.Forms.Padding(2);
        this.btnReSchedule.Name = StringTable.StringTable.Get(27558);
        this.btnReSchedule.Size = new System.Drawing.Size(64, 20);
        this.btnReSchedule.TabIndex = 9;
        this.btnReSchedule.Text = StringTable.StringTable.Get(27588);
        this.btnReSchedule.UseVisualStyleBackColor = true;
        this.btnReSchedule.Click += new System.EventHandler(this.btnReSchedule_Click);
        // 
        // cbZiXi
        // 
        this.cbZiXi.AutoSize = true;
        this.cbZiXi.Location = new System.Drawing.Point(222, 37);
        this.cbZiXi.Margin = new System.Windows.Forms.Padding(2);
        this.cbZiXi.Name = StringTable.StringTable.Get(27596);
        this.cbZiXi.Size = new System.Drawing.Size(72, 16);
        this.cbZiXi.TabIndex = 8;
        this.cbZiXi.Text = StringTable.StringTable.Get(27612);
        this.cbZiXi.UseVisualStyleBackColor = true;
        this.cbZiXi.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // cbClassroom
        // 
        this.cbClassroom.AutoSize = true;
        this.cbClassroom.Location = new System.Drawing.Point(114, 37);
        this.cbClassroom.Margin = new System.Windows.Forms.Padding(2);
        this.cbClassroom.Name = StringTable.StringTable.Get(21856);
        this.cbClassroom.Size = new System.Drawing.Size(48, 16);
        this.cbClassroom.TabIndex = 7;
        this.cbClassroom.Text = StringTable.StringTable.Get(27624);
        this.cbClassroom.UseVisualStyleBackColor = true;
        this.cbClassroom.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // cbSquad
        // 
        this.cbSquad.AutoSize = true;
        this.cbSquad.Location = new System.Drawing.Point(58, 37);
        this.cbSquad.Margin = new System.Windows.Forms.Padding(2);
        this.cbSquad.Name = StringTable.StringTable.Get(4110);
        this.cbSquad.Size = new System.Drawing.Size(48, 16);
        this.cbSquad.TabIndex = 6;
        this.cbSquad.Text = StringTable.StringTable.Get(1490);
        this.cbSquad.UseVisualStyleBackColor = true;
        this.cbSquad.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // cbSubject
        // 
        this.cbSubject.AutoSize = true;
        this.cbSubject.Location = new System.Drawing.Point(4, 37);
        this.cbSubject.Margin = new System.Windows.Forms.Padding(2);
        this.cbSubject.Name = StringTable.StringTable.Get(21882);
        this.cbSubject.Size = new System.Drawing.Size(48, 16);
        this.cbSubject.TabIndex = 5;
        this.cbSubject.Text = StringTable.StringTable.Get(1598);
        this.cbSubject.UseVisualStyleBackColor = true;
        this.cbSubject.CheckedChanged += new System.EventHandler(this.cbSubject_CheckedChanged);
        // 
        // btnPrint
        // 
        this.btnPrint.Location = new System.Drawing.Point(325, 7);
        this.btnPrint.Margin = new System.Windows.Forms.Padding(2);
        this.btnPrint.Name = StringTable.StringTable.Get(6720);
        this.btnPrint.Size = new System.Drawing.Size(65, 20);
        this.btnPrint.TabIndex = 4;
        this.btnPrint.Text = StringTable.StringTable.Get(27632);
        this.btnPrint.UseVisualStyleBackColor = true;
        this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
        // 
        // btnExpExcel
        // 
        this.btnExpExcel.Location = new System.Drawing.Point(708, 7);
        this.btnExpExcel.Margin = new System.Windows.Forms.Padding(2);
        this.btnExpExcel.Name = StringTable.StringTable.Get(27644);
        this.btnExpExcel.Size = new System.Drawing.Size(71, 20);
        this.btnExpExcel.TabIndex = 3;
        this.btnExpExcel.Text = StringTable.StringTable.Get(27670);
        this.btnExpExcel.UseVisualStyleBackColor = true;
        this.btnExpExcel.Visible = false;
        this.btnExpExcel.Click += new System.EventHandler(this.btnExpExcel_Click);
        // 
        // btnUnLock
        // 
        this.btnUnLock.Location = new System.Drawing.Point(245, 7);
        this.btnUnLock.Margin = new System.Windows.Forms.Padding(2);
        this.btnUnLock.Name = StringTable.StringTable.Get(27688);
        this.btnUnLock.Size = new System.Drawing.Size(65, 20);
        this.btnUnLock.TabIndex = 2;
        this.btnUnLock.Text = StringTable.StringTable.Get(24938);
        this.btnUnLock.UseVisualStyleBackColor = true;
        this.btnUnLock.Click += new System.EventHandler(this.UnLockTs_Click);
        // 
        // btnLock
        // 
        this.btnLock.Location = new System.Drawing.Point(163, 7);
        this.btnLock.Margin = new System.Windows.Forms.Padding(2);
        this.btnLock.Name = StringTable.StringTable.Get(27710);
        this.btnLock.Size = new System.Drawing.Size(65, 20);
        this.btnLock.TabIndex = 1;
        this.btnLock.Text = StringTable.StringTable.Get(24874);
        this.btnLock.UseVisualStyleBackColor = true;
        this.btnLock.Click += new System.EventHandler(this.LockTs_Click);
        // 
        // btnClear
        // 
        this.btnClear.Location = new System.Drawing.Point(85, 7);
        this.btnClear.Margin = new System.Windows.Forms.Padding(2);
        this.btnClear.Name = StringTable.StringTable.Get(5286);
        this.btnClear.Size = new System.Drawing.Size(64, 20);
        this.btnClear.TabIndex = 0;
        this.btnClear.Text = StringTable.StringTable.Get(5306);
        this.btnClear.UseVisualStyleBackColor = true;
        this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
        // 
        // ScheduleEditPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.MainSplit);
        this.Controls.Add(this.panel2);
        this.DoubleBuffered = true;
        this.Name = "ScheduleEditPanel";
        this.Size = new System.Drawing.Size(940, 523);
        this.Load += new System.EventHandler(this.ScheduleEditPanel_Load);
        this.Click += new System.EventHandler(this.ScheduleEditPanel_Click);
        this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ScheduleEditPanel_DragEnter);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScheduleEditPanel_MouseDown);
        this.MouseEnter += new System.EventHandler(this.ScheduleEditPanel_MouseEnter);
        this.MouseHover += new System.EventHandler(this.ScheduleEditPanel_MouseHover);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScheduleEditPanel_MouseMove);
        this.MainSplit.Panel1.ResumeLayout(false);
        this.MainSplit.Panel2.ResumeLayout(false);
        this.MainSplit.ResumeLayout(false);
        this.tabControl1.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.TaskGrid)).EndInit();
        this.tabPage2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.RuleGrid)).EndInit();
        this.ScheduleGridMenu.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private void btnReSchedule_Click(object sender, EventArgs e)
    {
        SchedulePara = new DtSchedulePara()
        {
            SquadList = new List<EnVCSquad>()
            {
                Entity as EnVCSquad
            },
            SubjectIdSet = null,
            Kind = ScheduleKind.ReSchedule,
            IsDoContinueSchedule = false,
            ScheduleEvent = PrintDetailsLog,
        };
        bool confirm2 = VC4WinFmApp.Confirm("是否重排此班级？");
        if (confirm2)
        {
            if (reSchedule == null)
            {
                reSchedule = new View.ClientUI.New.ViewSchedule.ReScheduleFm();
                reSchedule.SchedulePara = SchedulePara;                    
                //手动创建的自定义活动清空
                VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomActsBySquad(SchedulePara.SquadList.Select(p => p.AutoId).ToList());
                //排课规则集合
                SchedulePara.TeacherSpecialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListTeacherSpecialRule().OrderBy(p => p.Type).ToList();
                SchedulePara.ShareClassrooms = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom().Where(p => p.IsShare).ToList();
                SchedulePara.SubjectSpecialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListSubjectSpecialRule().OrderBy(p => p.Type).ToList();
                SchedulePara.TransAct = CalnoVia.MINEREX4.ClientUI.VC3.Step4_Schedule2_Auto.TransAct;
                SchedulePara.HasTransAct = false;
                SchedulePara.HandEndSchedule = false;
                SchedulePara.Lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().ToList();
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.Schedule(SchedulePara);                   
            }
        }
    }
    private void PrintDetailsLog(Object sender, ScheduleEventArgs e)
    {
       
        loadData(e);
    }
    public delegate void SetTextHandler(ScheduleEventArgs e);
    private void loadData(ScheduleEventArgs e)
    {
        try
        {
            Application.DoEvents();
            // The run still reports (its time taken) after the progress form is closed and the
            // timetable reloaded; those messages have nothing left to do.
            if (reSchedule == null)
                return;
            if (!SchedulePara.AtSchedule && e != null && !ScheduleEventArgs.NotStart)//不是一次排课则重排结束后打开主界面
            {
                reSchedule.Close();
                reSchedule = null;
                ExUI.ShowInfo("班级重排成功,点击【确定】加载课表界面！");
                RebuildScheduleAndLoadData();
            }
            else if (SchedulePara.EndSchedule)
            {
                reSchedule.Close();
                reSchedule = null;
                ExUI.ShowInfo("课表计算成功,点击【确定】加载课表界面！");
                RebuildScheduleAndLoadData();
            }
            else
            {
                // The progress form is shown on this thread, which keeps it painted through the
                // DoEvents above; Mono cannot show a form on a pool thread and close it from here.
                reSchedule.Show();
            }
        }
        catch (Exception ee)
        {
            ExUI.ShowErrInfo(ee.Message);
        }
    }

    private void btnClear_Click(object sender, EventArgs e)
    {
        if (Entity == null)
            return;
        SchedulePara = new DtSchedulePara()
        {
            SubjectIdSet = null,
            Kind = ScheduleKind.ReSchedule,
            IsDoContinueSchedule = false,
            ScheduleEvent = PrintDetailsLog,
        };
        if (Entity.GetType() == typeof(EnVCSquad))
        {
            SchedulePara.SquadList = new List<EnVCSquad>()
            {
                Entity as EnVCSquad
            };
            SchedulePara.CleanType = CleanType.班级;
        }
        if (Entity.GetType() == typeof(EnVCTeacher))
        {
            SchedulePara.TeacherList = new List<EnVCTeacher>()
            {
                Entity as EnVCTeacher
            };
            SchedulePara.CleanType = CleanType.教师;
        }
        if (Entity.GetType() == typeof(EnVCClassroom))
        {
            SchedulePara.ClassroomList = new List<EnVCClassroom>()
            {
                Entity as EnVCClassroom
            };
            SchedulePara.CleanType = CleanType.教学场所;
        }
        bool confirm2 = VC4WinFmApp.Confirm("【清空】将会删除数据源为排课的活动实例!!!" + VC4WinFmApp.ProgrameConfirmStr);
        if (confirm2)
        {
            try
            {
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.Clean(SchedulePara);
                RebuildScheduleAndLoadData();
            }
            catch (Exception ee)
            {
                ExUI.ShowErrInfo(ee.Message);
            }
        }

    }


    private void cbSubject_CheckedChanged(object sender, EventArgs e)
    {
        if (Entity == null || IsInitCheckBox)
            return;
        VcViewConfig cfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg;
        VcViewConfigItem item = null;
        CheckBox cb = sender as CheckBox;
        item = cfg[Entity.GetType()];
        if (item != null)
        {
            string text = cb.Text;
            if (text == StringTable.StringTable.Get(1542))
                item.Teacher = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
            else if (text == StringTable.StringTable.Get(1490))
                item.Squad = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
            else if (text == StringTable.StringTable.Get(1598))
                item.Subject = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
            else if (text == StringTable.StringTable.Get(27624))
                item.Classroom = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
            else if (text == StringTable.StringTable.Get(27612))
                item.Resource = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
            else if (text == StringTable.StringTable.Get(27546))
                item.ClassTime = cb.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
        }
        CheckChange = true;
        VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg = cfg;
        RebuildScheduleAndLoadData();
        ScheduleGrid_SizeChanged(null, null);
    }

    private void btnExpExcel_Click(object sender, EventArgs e)
    {
        if (Entity is EnVCClassroom || Entity is EnVCSquad || Entity is EnVCTeacher)
        {
            string filename = VC4WinFmApp.SolutionEngine.Solution.Name + StringTable.StringTable.Get(1044) + Entity.Name + StringTable.StringTable.Get(25416);
            string fname = ExFileDialog.GetSaveFileName(StringTable.StringTable.Get(878), filename, VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(fname))
            {
                VcViewConfig UICfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg;
                VcViewConfigItem cfg = null;
                cfg = UICfg[Entity.GetType()];
                if (ExportHelper.ExportToExcel(Entity, cfg, "", this.TreeTypeEnum, fname))
                    ExUI.ShowInfo(StringTable.StringTable.Get(27892) + fname);
            }
        }
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
        if (Entity is EnVCClassroom || Entity is EnVCSquad || Entity is EnVCTeacher)
        {
            if (Entity is EnVCClassroom)
                AC.UserEnv.UserConfig.WriteString(StringTable.StringTable.Get(27912), StringTable.StringTable.Get(27948), (cbSubject.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbTeacher.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbClassroom.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbSquad.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (0), StringTable.StringTable.Get(27984));
            else if (Entity is EnVCSquad)
                AC.UserEnv.UserConfig.WriteString(StringTable.StringTable.Get(27912), StringTable.StringTable.Get(28000), (cbSubject.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbTeacher.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbClassroom.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbSquad.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (0), StringTable.StringTable.Get(28028));
            else if (Entity is EnVCTeacher)
                AC.UserEnv.UserConfig.WriteString(StringTable.StringTable.Get(27912), StringTable.StringTable.Get(28044), (cbSubject.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbTeacher.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbClassroom.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (cbSquad.Checked ? 1 : 0) + StringTable.StringTable.Get(2502) + (0), StringTable.StringTable.Get(28076));
            View.ClientUI.New.Print.PrintPreviewFm prefm = new View.ClientUI.New.Print.PrintPreviewFm();
            prefm.Entitys.Add(Entity);
            prefm.EntityType = this.TreeTypeEnum;
            prefm.ShowDialog();
        }
    }

    private void ScheduleEditPanel_MouseDown(object sender, MouseEventArgs e)
    {

    }

    private void ScheduleEditPanel_MouseEnter(object sender, EventArgs e)
    {

    }

    private void ScheduleGrid_MouseDown(object sender, MouseEventArgs e)
    {

    }

    private void ScheduleGrid_GiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
    }

    private void ScheduleEditPanel_Click(object sender, EventArgs e)
    {

    }

    private void ScheduleEditPanel_DragEnter(object sender, DragEventArgs e)
    {

    }

    private void ScheduleEditPanel_MouseHover(object sender, EventArgs e)
    {

    }

    private void ScheduleEditPanel_MouseMove(object sender, MouseEventArgs e)
    {

    }

    private void refSchedule_CheckedChanged(object sender, EventArgs e)
    {
        if (refSchedule.Checked)
        {
            panelRef.Visible = true;
        }
        else
        {
            panelRef.Visible = false;
        }
    }

    private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        View.ClientUI.New.ViewSchedule.ScheduleHelpFm helpfm = new View.ClientUI.New.ViewSchedule.ScheduleHelpFm();
        helpfm.ShowDialog();
    }

    private void panelRef_Resize(object sender, EventArgs e)
    {
        if (panelRef.Controls.Count > 0)
        {
            int height = panelRef.Controls.Count == 1 ? ScheduleGrid.Height : ScheduleGrid.Height / 3 * 2;
            foreach (var item in panelRef.Controls)
            {
                if (item is Panel)
                    (item as Panel).Height = height;
            }
        }
    }

    private void btnSet_Click(object sender, EventArgs e)
    {
        EnVCLessonAct currentAct = ScheduleDragHandler.CurrentAct;
        if (currentAct == null)
        {
            ExUI.ShowInfo("没有选择任何课表单元！");
            return;
        }
        if (currentAct.Lesson.CombinedKind == LessonCombinedKind.Assemblage)
        {
            ExUI.ShowErrInfo("联堂课不支持换课！");
            return;
        }
        // 变更前，需要先保存一次
        if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
        {
            DialogResult res = ExUI.ConfirmYesNoCancel("课表信息发生变化，是否需要先保存?");
            if (res == DialogResult.Yes)
            {
                if (!ScheduleHelpers.SaveSolution(null))
                    return;
            }
            else
            {
                return;
            }
        }
        View.ClientUI.New.Lesson.ActChangeFm changeFm = new View.ClientUI.New.Lesson.ActChangeFm(currentAct);
        if (changeFm.ShowDialog() == DialogResult.OK)
        {
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(true);
            RebuildScheduleAndLoadData();
        }
    }

    private void btnHistory_Click(object sender, EventArgs e)
    {
        new View.ClientUI.New.ViewSchedule.ActChangeHistoryFm().ShowDialog();
    }
}
