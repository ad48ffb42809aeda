/*
 * Shows the schedule of one reference entity as a grid of cell controls inside ScheduleGrid.
 * RebuildModel disposes the old TimetableGrid, takes a solution from the engine (or a default
 * one), and creates one cell control per time. ReLoadScheduleData then fills each cell from the
 * schedule of Entity, or clears every cell when there is no engine, entity or schedule. The
 * ISchedulePanel handlers decide whether to rebuild, reload or only move the selection. Any reload
 * or selection change walks MainCells, so RebuildModel must have run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;

/// <summary>
/// 参考课表的 格子对照 控件
/// </summary>
internal partial class RefPanel : UserControl, ISchedulePanel
{

    #region 参考课表
    /// <summary>
    /// The entity whose schedule is shown; null means the grid shows the cleared state. It is
    /// changed only by ReferenceActEventHandler and SetEntityAndReload.
    /// </summary>
    private IRootEntity _ReferenceEntity = null;

    /// <summary>
    /// 参考课表的实体
    /// </summary>
    public IRootEntity Entity
    {
        get { return _ReferenceEntity; }
    }
    #endregion 参考课表
 


    #region 设置尺寸
    /// <summary>
    /// 设置尺寸数据
    /// </summary>
    /// <param name="titleWidth"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    public void SetCellSize(int titleWidth, int cellWidth, int cellHeight)
    {
        // The three sizes are stored on MainCells, which is null until RebuildModel has run, so
        // this must be called after Load.
        MainCells.HeaderWidth = titleWidth;
        MainCells.CellHeight = cellHeight;
        MainCells.CellWidth = cellWidth;
    }
    #endregion 设置尺寸

    /// <summary>
    /// 参考スケジュールの名
    /// </summary>
    private string _strReferenceScheduleName = null;

    /// <summary>
    /// 参考スケジュールのタイトル文字
    /// </summary>
    public string EntityText
    {
        get
        {
            // Holds the loaded schedule's entity name, or VC4Strings.RefScheduleNothing after a
            // clear; it is null before the first load.
            return _strReferenceScheduleName;
        }
    }
    public RefPanel()
    {
        InitializeComponent();
    }
    private void RefPanel_Load(object sender, EventArgs e)
    {
        // In the designer the panel stays empty: no grid is built and no data is loaded.
        if (DesignMode || ExComponentModel.DesignMode)
        {
            return;
        }

        RebuildScheduleAndLoadData();
    }

    /// <summary>
    /// 構成を作り直して課表データを読み込む
    /// </summary>
    public void RebuildScheduleAndLoadData()
    {
        // 表のサイズを作り直す
        RebuildModel();

        // The reload must follow the rebuild, because the new cells are created without data.
        ReLoadScheduleData();
    }

    /// <summary>
    /// ref_solution_mini supplies the periods and days that lay out the grid, MainCells maps each
    /// time to its cell control, and CurrentFocusedActTime remembers the last highlighted act time
    /// so an unchanged time is not reselected.
    /// </summary>
    private VcSolution ref_solution_mini = null;
    private TimetableGrid<IScheduleCell> MainCells = null;
    private VcTime CurrentFocusedActTime;

    private void RebuildModel()
    {
        // The grid is hidden while the old cells are disposed and the new ones are created, then
        // shown again at the end.
        ScheduleGrid.Visible = false;

        #region 建立方案选项
        if (MainCells != null)
        {
            MainCells.Dispose();
        }

        // Without a loaded engine, the solution named by the string is used, so the grid still
        // gets a layout.
        ref_solution_mini = (VC4WinFmApp.SolutionEngine == null
            ? VcSolution.GetDefaultSolution("Convert4教師")
            : new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        #endregion 建立方案选项

        // Both layout flags fall back to false when no engine is loaded.
        bool colAtSec = VC4WinFmApp.SolutionEngine != null &&
            VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;

        bool isSunToEnd = VC4WinFmApp.SolutionEngine != null &&
            VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

        // The first factory makes the MultiLineButton controls and the second makes one cell for
        // each VcTime v; all of them are parented to ScheduleGrid.
        MainCells = new TimetableGrid<IScheduleCell>(ref_solution_mini, colAtSec, isSunToEnd,
            () =>
            {
                return new MultiLineButton { Parent = ScheduleGrid };
            },
            (v) =>
            {
                IScheduleCell cell = null;


                // Each cell is a RefCell when the personalize setting IsRefAtLeftAndCut is on, and
                // a ScheduleCellLabel otherwise. RefCell takes its time through SetTime, while
                // ScheduleCellLabel takes it through SetCellTime.
                if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsRefAtLeftAndCut)
                {
                    RefCell refCell = new RefCell();
                    refCell.SetPanel(this);
                    refCell.SetTime(v);
                    cell = refCell;
                }
                else
                {
                    ScheduleCellLabel labelCell = new ScheduleCellLabel();
                    labelCell.SetPanel(this);
                    labelCell.SetCellTime(v);
                    cell = labelCell;
                }
                (cell as Control).Parent = ScheduleGrid;
                (cell as Control).MouseClick += SCell_MouseClick;
                return cell;
            },
            new VcViewConfigItem { Resource = ViewPropertyKind.Name });

        // Calling the size handler directly places the new cells at once instead of waiting for
        // the next resize.
        ScheduleGrid_SizeChanged(null, null);

        ScheduleGrid.Visible = true;
    }
    private void ScheduleGrid_SizeChanged(object sender, EventArgs e)
    {
        if (MainCells != null)
        {
            // The cells are arranged over the full current area of ScheduleGrid.
            MainCells.ArrangeControls(new Rectangle(0, 0, ScheduleGrid.Width, ScheduleGrid.Height));
        }

        this.AutoScroll = true;
        ScheduleGrid.AutoScroll = true;
    }

    /// <summary>
    /// 课表格子被单击
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SCell_MouseClick(object sender, EventArgs e)
    {
        // Only cells created in RebuildModel subscribe to this handler. The click's time is sent
        // through UIRoot; it does not select the cell here.
        IScheduleCell focusedxCell = sender as IScheduleCell;
        VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, new FocusedCellEventArgs
        {
            FocuseToTime = focusedxCell.Time,
        });
    }


    /// <summary>
    /// 将课表重新刷到 清空状态
    /// </summary>
    private void ReLoadScheduleDataToClear()
    {
        // Every cell loses its data and its selection, and the title becomes the no-schedule text.
        _strReferenceScheduleName = VC4Strings.RefScheduleNothing;
        foreach (IScheduleCell time in MainCells.GetAllTimeControls())
        {
            time.SetCellData(null);
            time.SetSelected(false);
        }
    }

    /// <summary>
    /// 将课表重新刷到 引用数据
    /// </summary>
    public void ReLoadScheduleData()
    {
        if (VC4WinFmApp.SolutionEngine == null || this.Entity == null)
        {
            ReLoadScheduleDataToClear();
            return;
        }

        // If no schedule is found for Entity, the grid is cleared instead.
        var schedule = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(this.Entity, true);

        if (schedule == null)
        {
            ReLoadScheduleDataToClear();
            return;
        }

        _strReferenceScheduleName = schedule.Entity.Name;

        foreach (IScheduleCell time in MainCells.GetAllTimeControls())
        {
            time.SetPanel(this);
            // Each cell reads its data from CellMatrix by its own time, and SetPanel binds it to
            // this panel again.
            time.SetCellData(schedule.CellMatrix[time.Time]);
        }
    }


    #region ISchedulePanel 成员

    public void UIEventHandler(object sender, UIEventArgs e)
    {
        // Events that arrive after the control is disposed are ignored.
        if (this.IsDisposed)
        {
            return;
        }
        if (e.Kind == UIEventKind.BaseDataChanged || e.Kind == UIEventKind.NowSolutionChanged)
        {
            if (VC4WinFmApp.SolutionEngine == null)
            {
                // If no grid was ever built, there are no cells to clear.
                if (MainCells == null)
                {
                    return;
                }
                ReLoadScheduleDataToClear();
                return;
            }
            // A base-data change or solution switch can change the periods and days, so the grid is
            // rebuilt before the data is reloaded.
            RebuildModel();
            ReLoadScheduleData();
            return;
        }
        if (e.Kind == UIEventKind.NowSolutionScheduleChanged)
        {
            RebuildModel();
            ReLoadScheduleData();
            return;
        }
        if (e.Kind == UIEventKind.LessonChanged || e.Kind == UIEventKind.ScheduleChanged || e.Kind == UIEventKind.ViewStyleChanged)
        {
            // These kinds change only the cell contents, so the layout is kept and only the data
            // is reloaded.
            ReLoadScheduleData();
            return;
        }
    }

    public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
    {
        #region 回避非法空值
        // When the engine, entity or act is missing, the grid is cleared only if an entity is
        // currently shown; otherwise there is nothing to do.
        if (VC4WinFmApp.SolutionEngine == null || e.CurrentEntity == null || e.CurrentAct == null)
        {
            //直接表示 该科目无课 
            if (this.Entity == null)
            {
                return;
            }
            _ReferenceEntity = null;
            ReLoadScheduleDataToClear();
            return;
        }
        #endregion

        #region 建立快捷数据引用
        var datalesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson();
        EnVCLesson xlesson = datalesson.TryGetLesson(e.CurrentAct.LessonId);

        IRootEntity loadTarget;
        // The reference is the other side of the current act's lesson. For a squad it is the first
        // teacher in ExTeacherIdList; for any other entity it is the first squad in ExSquadIdList.
        // An empty list gives null, and the reload then clears the grid.
        if (e.CurrentEntity is EnVCSquad)
        {
            var list = xlesson.ExTeacherIdList;
            if (list == null || list.Count == 0)
            {
                loadTarget = null;
            }
            else
            {
                loadTarget = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(list[0]);
            }
        }
        else
        {
            var list = xlesson.ExSquadIdList;
            if (list == null || list.Count == 0)
            {
                loadTarget = null;
            }
            else
            {
                loadTarget = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(list[0]);
            }
        }
        #endregion 建立快捷数据引用

        // Comparing through EntityIdf reloads only when the target has changed, so moving between
        // acts that share a target keeps the loaded data.
        if (new EntityIdf(this.Entity) != new EntityIdf(loadTarget))
        {
            _ReferenceEntity = loadTarget;
            ReLoadScheduleData();
        }

        // 焦点を当てるセルを変更
        if (CurrentFocusedActTime != e.CurrentAct.Time)
        {
            // The selection is redrawn only when the act's time differs from the last one.
            CurrentFocusedActTime = e.CurrentAct.Time;
            SetFocusedTime(e.CurrentAct.Time, e.CurrentAct.IsDblAct);
        }

    }

    #region 内部方法

    /// <summary>
    /// 设置参考课表的实体并重新加载
    /// </summary>
    /// <param name="referEntity"></param>
    public void SetEntityAndReload(IRootEntity referEntity)
    {
        // The grid layout is kept; only the data is reloaded for the new entity.
        _ReferenceEntity = referEntity;
        ReLoadScheduleData();
    }

    private void SetFocusedTime(VcTime focusTime, bool isDblAct)
    {
        foreach (IScheduleCell time in MainCells.GetAllTimeControls())
        {
            // For example, with focusTime at period 3 and isDblAct true, both period 3 and period
            // 3's GetNext() are selected. The default check keeps a default time from also
            // selecting the time after it.
            time.SetSelected(time.Time == focusTime
                || (
                    focusTime != default(VcTime)
                    && isDblAct && time.Time == focusTime.GetNext()
                )
            );
        }
    }

    #endregion


    #region ISchedulePanel 成员

    public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
    {
        // Only the clicked time is selected; unlike SetFocusedTime, a following double-act time is
        // not included.
        foreach (IScheduleCell time in MainCells.GetAllTimeControls())
        {
            time.SetSelected(time.Time == e.FocuseToTime);
        }
    }
    #endregion
    #endregion
}
