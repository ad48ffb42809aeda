/*
 * Builds a TimetableGrid of cell controls inside ScheduleGrid from the current solution, then
 * fills each cell with one entity's schedule from the solution engine's schedule manager. Solution
 * or view style changes rebuild the grid, while data-only events just reload cell contents.
 * ReferenceActEventHandler switches the shown entity to the teacher or squad related to the acted
 * lesson and highlights its time. Cell clicks are reported through VC4WinFmApp.UIRoot as
 * focused-cell events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;

namespace View.ClientUI.New.ViewSchedule
{
    public partial class RefSchedulePanel : UserControl, ISchedulePanel
    {
        /// <summary>
        /// 数据节点
        /// </summary>
        private IRootEntity privateEntity;
        /// <summary>
        /// Setting Entity alone does not refresh the cells; ChangeEntity or ReLoadScheduleData must
        /// follow.
        /// </summary>
        public IRootEntity Entity
        {
            get { return privateEntity; }
            set { privateEntity = value; }
        }

        /// <summary>
        /// Null until the first load, then the entity name, or empty after the cells are cleared.
        /// </summary>
        string entityText = null;
        public string EntityText
        {
            get { return entityText; }
        }

        /// <summary>
        /// 引用数据节点
        /// </summary>
        VcSolution dtSolution;
        /// <summary>
        /// Slot last highlighted by ReferenceActEventHandler, so the selection is only redrawn when
        /// the slot changes.
        /// </summary>
        public VcTime CurrentTime = default(VcTime);

        /// <summary>
        /// 绘制引擎
        /// </summary>
        TimetableGrid<IScheduleCell> VcSchedulePanel;

        int TitleWidth = 0, CellWidth = 0, CellHeight = 0;
        /// <summary>
        /// Values are only stored and take effect at the next BuildVcSchedule, so call this before
        /// load or before a rebuild; LoadDecimalData does not apply them.
        /// </summary>
        public void SetCellSize(int titleWidth, int cellWidth, int cellHeight)
        {
            TitleWidth = titleWidth;
            CellWidth = cellWidth;
            CellHeight = cellHeight;
        }

        /// <summary>
        ///     构造引用课程节点
        /// </summary>
        public RefSchedulePanel()
        {
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer |
                ControlStyles.OptimizedDoubleBuffer,
                true);
            this.UpdateStyles();

            InitializeComponent();

            // Runs alongside the designer's RefSchedulePanel_Load; resizing this control re-lays
            // out the grid, which is docked to fill it.
            this.Load += new EventHandler(RefPanel_Load);
            this.SizeChanged += new EventHandler(ScheduleGrid_SizeChanged);

        }

        private void RefPanel_Load(object sender, EventArgs e)
        {
            // Skips building when hosted in the designer.
            if (this.DesignMode || ExComponentModel.DesignMode)
                return;
            this.RebuildScheduleAndLoadData();
        }

        #region ISchedulePanel 成员

        public void RebuildScheduleAndLoadData()
        {
            this.BuildVcSchedule();
            this.ReLoadScheduleData();

        }
        /// <summary>
        /// Builds the grid from a caller-supplied solution instead of the engine's, but still reads
        /// layout flags from the engine config and cell data through ReLoadScheduleData.
        /// </summary>
        public void LoadDecimalData(EnVCSolution solution)
        {
            // Hidden while the old grid is disposed and new cells are created, and shown again
            // before the data reload.
            this.ScheduleGrid.Visible = false;

            if (VcSchedulePanel != null)
                VcSchedulePanel.Dispose();

            this.dtSolution = new VcSolution(solution);

            // Both layout flags fall back to false when no solution engine exists.
            bool isColumnAtSectionsOrder = (VC4WinFmApp.SolutionEngine != null) &&
                VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;

            bool issunndaytoend = (VC4WinFmApp.SolutionEngine != null) &&
    VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

            // The second factory makes one cell per time slot: a RefCell when IsRefAtLeftAndCut is
            // set, otherwise a ScheduleCellLabel, each tied to this panel and its time.
            this.VcSchedulePanel = new TimetableGrid<IScheduleCell>(this.dtSolution, isColumnAtSectionsOrder, issunndaytoend,
                () => new MultiLineButton() { Parent = this.ScheduleGrid },
                (vcTime) =>
                {
                    IScheduleCell r;
                    if ((VC4WinFmApp.SolutionEngine != null) && (VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsRefAtLeftAndCut))
                    {
                        RefCell refCell = new RefCell();
                        refCell.SetPanel(this);
                        refCell.SetTime(vcTime);
                        r = refCell;
                    }
                    else
                    {
                        ScheduleCellLabel labelCell = new ScheduleCellLabel();
                        labelCell.SetPanel(this);
                        labelCell.SetCellTime(vcTime);
                        r = labelCell;
                    }

                    ((Control)r).Parent = this.ScheduleGrid;
                    ((Control)r).MouseClick += new MouseEventHandler((s, evt) =>
                    {
                        // The sender is the clicked cell, so its Time is published as the focused
                        // slot with this panel as sender.
                        IScheduleCell cell = (IScheduleCell)s;
                        VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, new FocusedCellEventArgs
                        {
                            FocuseToTime = cell.Time
                        });
                    });

                    return r;
                });

            // Lays out the new controls at the grid's current size without waiting for a resize.
            this.ScheduleGrid_SizeChanged(null, null);

            this.ScheduleGrid.Visible = true;
            this.ReLoadScheduleData();
        }





        private void BuildVcSchedule()
        {
            this.ScheduleGrid.Visible = false;

            if (VcSchedulePanel != null)
                VcSchedulePanel.Dispose();

            // Without a solution engine a default solution is built from a fixed string, so the
            // grid still shows empty slots.
            this.dtSolution =
                (VC4WinFmApp.SolutionEngine == null) ?
                VcSolution.GetDefaultSolution("1,5,8") :
                new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

            bool isColumnAtSectionsOrder = (VC4WinFmApp.SolutionEngine != null) &&
                VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;

            bool issunndaytoend = (VC4WinFmApp.SolutionEngine != null) &&
    VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

            this.VcSchedulePanel = new TimetableGrid<IScheduleCell>(this.dtSolution, isColumnAtSectionsOrder, issunndaytoend,
                () => new MultiLineButton() { Parent = this.ScheduleGrid },
                (vcTime) =>
                {
                    IScheduleCell r;
                    if ((VC4WinFmApp.SolutionEngine != null) && (VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsRefAtLeftAndCut))
                    {
                        RefCell refCell = new RefCell();
                        refCell.SetPanel(this);
                        refCell.SetTime(vcTime);
                        r = refCell;
                    }
                    else
                    {
                        ScheduleCellLabel labelCell = new ScheduleCellLabel();
                        labelCell.SetPanel(this);
                        labelCell.SetCellTime(vcTime);
                        r = labelCell;
                    }

                    ((Control)r).Parent = this.ScheduleGrid;
                    ((Control)r).MouseClick += new MouseEventHandler((s, evt) =>
                    {
                        IScheduleCell cell = (IScheduleCell)s;
                        VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, new FocusedCellEventArgs
                        {
                            FocuseToTime = cell.Time
                        });
                    });

                    return r;
                });
            // A zero title width means no custom sizes; for example SetCellSize(120, 80, 40) gives
            // a 120 header and 80 by 40 cells, while SetCellSize(0, 80, 40) is ignored entirely.
            if (TitleWidth != 0)
            {
                VcSchedulePanel.HeaderWidth = TitleWidth;
                VcSchedulePanel.CellHeight = CellHeight;
                VcSchedulePanel.CellWidth = CellWidth;
            }

            this.ScheduleGrid_SizeChanged(null, null);

            this.ScheduleGrid.Visible = true;
        }

        private void ScheduleGrid_SizeChanged(object sender, EventArgs e)
        {
            // Arranges the controls in a rectangle from the origin sized to ScheduleGrid; does
            // nothing before the first build.
            if (VcSchedulePanel != null)
                VcSchedulePanel.ArrangeControls(new Rectangle(0, 0, this.ScheduleGrid.Width, this.ScheduleGrid.Height));
        }

        /// <summary>
        /// Empties every cell and its selection; needs a built grid, since it enumerates
        /// VcSchedulePanel directly.
        /// </summary>
        private void InitEditableCell()
        {
            entityText = "";

            foreach (IScheduleCell c in VcSchedulePanel.GetAllTimeControls())
            {
                c.SetCellData(null);
                c.SetSelected(false);
            }
        }

        public void ReLoadScheduleData()
        {
            // With no engine or no entity there is nothing to show, so the cells are cleared.
            if ((VC4WinFmApp.SolutionEngine == null) || (this.Entity == null))
            {
                this.InitEditableCell();
                return;
            }

            // A null result means no schedule for this entity, and the cells are cleared as well.
            ScheduleByEntity scheduleByEntity = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(this.Entity, true);
            if (scheduleByEntity == null)
            {
                this.InitEditableCell();
                return;
            }

            this.entityText = scheduleByEntity.Entity.Name;

            foreach (IScheduleCell c in VcSchedulePanel.GetAllTimeControls())
            {
                c.SetPanel(this);
                // Each cell is re-bound to this panel and given the matrix entry for its own time
                // slot.
                c.SetCellData(scheduleByEntity.CellMatrix[c.Time]);
            }
        }

        /// <summary>
        /// 响应数据节点操作事件
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs eventargs)
        {
            // Events arriving after disposal are ignored, so no disposed controls are touched.
            if (this.IsDisposed)
                return;

            if (eventargs.Kind == UIEventKind.NowSolutionChanged)
            {
                if (VC4WinFmApp.SolutionEngine == null)
                {
                    // If the grid was never built there are no cells to clear, and
                    // InitEditableCell needs VcSchedulePanel.
                    if (VcSchedulePanel == null)
                        return;

                    this.InitEditableCell();
                    return;
                }

                this.BuildVcSchedule();
                this.ReLoadScheduleData();
            }
            else if (eventargs.Kind == UIEventKind.ViewStyleChanged)
            {
                // Layout flags are read only at build time, so a view style change needs a full
                // rebuild.
                this.BuildVcSchedule();
                this.ReLoadScheduleData();
            }
            else if ((eventargs.Kind == UIEventKind.ScheduleChanged) || (eventargs.Kind == UIEventKind.LessonChanged)
                 || (eventargs.Kind == UIEventKind.NowSolutionScheduleChanged)
                )
            {
                this.ReLoadScheduleData();
            }
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs eventargs)
        {
            //1.换引用到某页面
            if ((VC4WinFmApp.SolutionEngine != null) && (eventargs.CurrentEntity != null) && (eventargs.CurrentAct != null))
            {
                EnVCLesson vcLesson = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLesson(eventargs.CurrentAct.LessonId);
                //当前节点
                IRootEntity currentRelatedEntity = null;
                // For a squad the panel follows the lesson's first ex-teacher, otherwise its first
                // ex-squad; an unknown lesson or empty list leaves null, which clears the cells.
                if ((vcLesson != null) && (eventargs.CurrentEntity is EnVCSquad))
                {
                    IList<long> exTeacherIdList = vcLesson.ExTeacherIdList;
                    if ((exTeacherIdList != null) && (exTeacherIdList.Count > 0))
                        currentRelatedEntity = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(exTeacherIdList[0]);
                }
                else if (vcLesson != null)
                {
                    IList<long> exSquadIdList = vcLesson.ExSquadIdList;
                    if ((exSquadIdList != null) && (exSquadIdList.Count > 0))
                        currentRelatedEntity = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(exSquadIdList[0]);
                }

                // Compared through EntityIdf so the schedule is reloaded only when the related
                // entity changes.
                if (new EntityIdf(this.Entity) != new EntityIdf(currentRelatedEntity))
                {
                    this.Entity = currentRelatedEntity;
                    this.ReLoadScheduleData();
                }

                // For example, a double act moves the highlight to its slot and the next one.
                if (this.CurrentTime != eventargs.CurrentAct.Time)
                {
                    this.CurrentTime = eventargs.CurrentAct.Time;
                    this.RefreshFocusedCellLook(
                        eventargs.CurrentAct.Time, eventargs.CurrentAct.IsDblAct);
                }
            }
            else
            {
                // Without an engine, entity or act, a panel still showing an entity is reset to
                // empty; an already empty panel is left alone.
                if (new EntityIdf(this.Entity) != new EntityIdf((ISlnEntity)null))
                {
                    this.Entity = null;
                    this.InitEditableCell();
                }
            }
        }
        public void ChangeEntity(IRootEntity fEntity)
        {
            this.Entity = fEntity;
            this.ReLoadScheduleData();
        }

        private void RefreshFocusedCellLook(VcTime vcTime, bool fIsDoubleLesson)
        {
            // Selects the cell at vcTime and, for a double lesson with a non-default time, also
            // the one at vcTime.GetNext(); every other cell is deselected.
            foreach (IScheduleCell c in VcSchedulePanel.GetAllTimeControls())
                c.SetSelected(
                    (c.Time == vcTime) ||
                    ((vcTime != default(VcTime)) && fIsDoubleLesson && (c.Time == vcTime.GetNext())));
        }




        #endregion

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            // Highlights only the cell matching the focused time and deselects the rest; assumes
            // the grid has been built.
            foreach (IScheduleCell cell in VcSchedulePanel.GetAllTimeControls())
                cell.SetSelected(cell.Time == e.FocuseToTime);
        }

        private void RefSchedulePanel_Load(object sender, EventArgs e)
        {

        }
    }
}
