/*
 * Shows one entity's timetable as a grid of edit cells inside ScheduleGrid and keeps the cells'
 * highlighting in step with focus events shared across panels. Rebuild replaces the grid handler
 * and uses factory methods that create the cells as children of ScheduleGrid, then lays them out
 * at the current size. ReLoadScheduleData fills each cell from the entity's schedule by its time,
 * so Rebuild must run first. A click on a cell clears the swap flag and raises focus and reference
 * events through the application UI root, and FocusedCellEventHandler marks cells differently
 * depending on whether the focus came from this panel or another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using CalnoVia.MINEREX5.ScheduleMng;


namespace CalnoVia.MINEREX4.Forms
{
    public partial class AdjustPanle : UserControl, ISchedulePanel
    {
        public AdjustPanle()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Null until the first Rebuild; every method that walks the cells depends on it being set.
        /// </summary>
        TimetableGrid<ScheduleEditCell> scheduleCellHandler;
        EditPanelDragStruct dragHandler;
        VcSolution _solution;
        public VcSolution Solution { get { return _solution; } set { _solution = value; } }

        /// <summary>
        /// 主体，容纳空间
        /// </summary>
        IRootEntity entity;
        public IRootEntity Entity { get { return entity; } set { this.entity = value; } }

        /// <summary>
        /// Gives an empty string when no entity is assigned, so callers never get null.
        /// </summary>
        public String EntityText
        {
            get
            {
                if (Entity != null)
                {
                    return Entity.Name;
                }
                return "";
            }
        }

        /// <summary>
        /// Focus events that arrive before the first Rebuild are dropped by the null check below.
        /// </summary>
        public void FocusedCellEventHandler(Object sender, FocusedCellEventArgs e)
        {
            if (scheduleCellHandler != null)
            {
                if (sender == this)
                {
                    // A focus raised by this panel itself is ignored while a swap is active;
                    // EditCellMouseClick clears the flag before raising the event, so a click
                    // always gets through.
                    if (SwapState.IsSwapActive())
                    {
                        return;
                    }
                    FocuseScheduleCell(e);
                }
                else 
                {
                    foreach (var ecell in scheduleCellHandler.GetAllTimeControls())
                {
                    // Only the time matters for focus from another panel: cells whose time equals
                    // the focused time are marked and all others are reset, so no lesson or
                    // course match applies here.
                    foreach (var item in ecell.GetCellControls())
                    {
                        if (item is ILessonCellHost)
                        {
                            LessonActState tagInfo = new LessonActState();
                            // For example, a focus on time T gives every lesson host in the cell
                            // at T display mode One and every other host mode Zero.
                            tagInfo.SetDisplayMode(ecell.Time == e.FocuseToTime ? CountStage.One : CountStage.Zero);
                            (item as ILessonCellHost).SetLessonGroup(tagInfo);
                        }
                    }
                }
                }
            }
        }

        /// <summary>
        /// Re-enables every cell and gives each lesson host a fresh state. It reads the handler
        /// without a null check, so it relies on FocusedCellEventHandler having checked it.
        /// </summary>
        internal void FocuseScheduleCell(FocusedCellEventArgs focus)
        {
            foreach (var ecell in scheduleCellHandler.GetAllTimeControls())
            {
                ecell.Enabled = true;

                foreach (var item in ecell.GetCellControls())
                {
                    if (item is ILessonCellHost)
                    {
                        LessonActState tag = new LessonActState();
                        // The cases are tested in order: no focus resets all hosts; a focus with
                        // no act matches by the cell's time; a host without a lesson is reset; the
                        // same act (equal AutoId) gets mode One; any other act only has its pinned
                        // flag set, true when its LessonId equals the focused act's.
                        if (focus == null)
                            tag.SetDisplayMode(CountStage.Zero);
                        else if (focus.FocuseToAct == null)
                            tag.SetDisplayMode(item.GetEditCell().Time == focus.FocuseToTime ? CountStage.One : CountStage.Zero);
                        else if ((item as ILessonCellHost).GetLessonAct() == null)
                            tag.SetDisplayMode(CountStage.Zero);
                        else
                        {
                            EnVCLessonAct selEntity = (item as ILessonCellHost).GetLessonAct();
                            if (selEntity.AutoId == focus.FocuseToAct.AutoId)
                                tag.SetDisplayMode(CountStage.One);
                            else
                                tag.SetIsPinned(selEntity.LessonId == focus.FocuseToAct.LessonId);
                        }
                        (item as ILessonCellHost).SetLessonGroup(tag);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuild comes first because ReLoadScheduleData walks the cells that Rebuild creates.
        /// </summary>
        public void RebuildScheduleAndLoadData()
        {
            Rebuild();
            ReLoadScheduleData();
        }

        internal TimetableGrid<ScheduleEditCell> ScheduleCellHandler { get { return scheduleCellHandler; } private set { scheduleCellHandler = value; } }

        public void Rebuild()
        {
            // The grid stays hidden while the old controls are disposed and new ones are created,
            // and is shown again once they are laid out.
            ScheduleGrid.Visible = false;
            if (ScheduleCellHandler != null)
                ScheduleCellHandler.Dispose();
            // Without a solution engine a default solution is used, and the line-config lookup
            // below is skipped.
            Solution = (VC4WinFmApp.SolutionEngine != null) ? (new VcSolution(VC4WinFmApp.SolutionEngine.Solution)) : (VcSolution.GetDefaultSolution("课表面板无法获得方案配置,已赋予默认配置"));
            // Both layout options fall back to false without a solution engine.
            bool haveTeacherArrange = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;
            bool haveWeekendArrange = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

            //获得行配置
            VcViewConfigItem entityVcViewConfig = null;
            if (Entity != null && VC4WinFmApp.SolutionEngine != null)
            {
                entityVcViewConfig = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg[Entity.GetType()];
            }

            ScheduleCellHandler = new TimetableGrid<ScheduleEditCell>(Solution, haveTeacherArrange, haveWeekendArrange, new TextItemFactory(CreateCellFactory), new TimedItemFactory(MatrixCell_CreateHandler), entityVcViewConfig);

            // Lays out the new cells at the panel's current size, because a rebuild raises no
            // SizeChanged event of its own.
            ScheduleGrid_SizeChanged(null, null);

            ScheduleGrid.Visible = true;
        }

 

        /// <summary>
        /// Called by the grid for each time slot; each cell is bound to its time, to this panel, to
        /// ScheduleGrid as parent and to the drag handler.
        /// </summary>
        private ITimedItem MatrixCell_CreateHandler(VcTime time)
        {
            ScheduleEditCell ecell = new ScheduleEditCell();
            ecell.SetTime(time);
            ecell.SetSchedulePanel(this);
            ecell.Parent = ScheduleGrid;
            ecell.SetDragStruct(dragHandler);
            return ecell;
        }

        /// <summary>
        /// Text factory for the grid: each text item is a MultiLineButton parented to ScheduleGrid.
        /// </summary>
        private ITextItem CreateCellFactory()
        {
            MultiLineButton tc = new MultiLineButton();
            tc.Parent = ScheduleGrid;
            return tc;
        }

        public              void ReferenceActEventHandler(Object sender, CalnoVia.MINEREX.Model.ReferenceActEventArgs e)
        {
            ;
        }
        public              void ReLoadScheduleData()
        {
            ScheduleEntity = (VC4WinFmApp.SolutionEngine == null || Entity == null) ? null : VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(Entity, true);
            // With no engine, no entity or no schedule found, every cell gets an empty atom list,
            // so no earlier data stays shown.
            if (ScheduleEntity == null)
            {
                foreach (ScheduleEditCell ecell in ScheduleCellHandler.GetAllTimeControls())
                {
                    ecell.SetCellData(new SchCellDt() { AtomList = new List<ISchAtomDt>() });
                }
                
                ScheduleGrid.Refresh();
                return;
            }
            
            foreach (ScheduleEditCell ecell in ScheduleCellHandler.GetAllTimeControls())
            {
                // Each cell reads its own slot from the schedule's matrix, keyed by the cell's
                // time.
                ecell.SetCellData(ScheduleEntity.CellMatrix[ecell.Time]);
            }
            ScheduleGrid.Refresh();
        }
              ScheduleByEntity ScheduleEntity;
        public              void UIEventHandler(Object sender, UIEventArgs e) {/*无关时间*/}

        private void ScheduleGrid_SizeChanged(object sender, EventArgs e)
        {
            if (ScheduleCellHandler != null)
            {
                // Before the first Rebuild there is nothing to arrange; Rebuild also calls this
                // directly with null arguments.
                ScheduleCellHandler.ArrangeControls(new Rectangle(0, 0, ScheduleGrid.Width, ScheduleGrid.Height));
            }
        }

        private void AdjustPanle_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so the click hook is wired only at runtime.
            if (!DesignMode && !ExComponentModel.DesignMode)
            {
                dragHandler.EditCellMouseClick = EditCellMouseClick;
            }
        }

        /// <summary>
        /// 学管逻辑
        /// </summary>
        private void EditCellMouseClick(object sender, EventArgs e)
        {
            SwapState.SetSwapActive(false);
            // The sender must be an edit cell host; any other sender leaves ecell null and the
            // next statement throws.
            IEditCellHost ecell = sender as IEditCellHost;
            FocusedCellEventArgs focusedCellEventArgs = new FocusedCellEventArgs()
            {
                FocuseToTime = ecell.GetEditCell().Time
            };
            if (ecell is ILessonCellHost)
            {
                // Hosts without a lesson leave FocuseToAct null, which makes other panels match
                // by time only.
                focusedCellEventArgs.FocuseToAct = (ecell as ILessonCellHost).GetLessonAct();
            }
            // The event carries this panel as sender, so if it reaches this panel's
            // FocusedCellEventHandler it takes the own-panel path, which the cleared swap flag
            // lets through.
            VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, focusedCellEventArgs);

            // Pairs this panel's entity with the same act as the focus event, which may be null.
            VC4WinFmApp.UIRoot.OnReferenceActEvent(this,new ReferenceActEventArgs
                {
                    CurrentEntity = Entity,
                    CurrentAct = focusedCellEventArgs.FocuseToAct
                }) ;

        }
    }
}
