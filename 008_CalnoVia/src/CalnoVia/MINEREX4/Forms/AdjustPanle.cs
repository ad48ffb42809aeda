using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Controls;
using TorsaRen.Extend;
using TorsaRen.Utilities;
using CalnoVia.MINEREX5.ScheduleMng;


namespace CalnoVia.MINEREX4.Forms
{
    public partial class AdjustPanle : UserControl, ISchedulePanel
    {
        public AdjustPanle()
        {
            InitializeComponent();
        }
        ScheduleCellMatrix<ScheduleEditCell> scheduleCellHandler;
        EditPanelDragStruct dragHandler;
        VcSolution _solution;
        public VcSolution Solution { get { return _solution; } set { _solution = value; } }

        /// <summary>
        /// 主体，容纳空间
        /// </summary>
        IRootEntity entity;
        public IRootEntity Entity { get { return entity; } set { this.entity = value; } }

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

        public void FocusedCellEventHandler(Object sender, FocusedCellEventArgs e)
        {
            if (scheduleCellHandler != null)
            {
                if (sender == this)
                {
                    // A focus raised by this panel itself is ignored while
                    // SvnMngHelper.isRuningSvn is set; EditCellMouseClick clears the flag before
                    // raising the event, so a click always gets through.
                    if (SvnMngHelper.isRuningSvn)
                    {
                        return;
                    }
                    FocuseScheduleCell(e);
                }
                else 
                {
                    foreach (var ecell in scheduleCellHandler.CellList)
                {
                    // Only the time matters for focus from another panel: cells whose time equals
                    // the focused time are tagged sameLine and all others are reset to none, so no
                    // lesson or course match applies here.
                    foreach (var item in ecell.AtomList)
                    {
                        if (item is ISelectEntity)
                        {
                            SelectEntityTagInfo tagInfo = new SelectEntityTagInfo();
                            tagInfo.SetTag(ecell.Time == e.FocuseToTime ? SelectEntityTagType.sameLine : SelectEntityTagType.none);
                            (item as ISelectEntity).SelectEntityTag = tagInfo;
                        }
                    }
                }
                }
            }
        }

        internal void FocuseScheduleCell(FocusedCellEventArgs focusedCellEventArgs_0)
        {
            foreach (var ecell in scheduleCellHandler.CellList)
            {
                // Every cell is re-enabled each time, so a focus change also undoes any earlier
                // disabling.
                ecell.Enabled = true;

                foreach (var item in ecell.AtomList)
                {
                    if (item is ISelectEntity)
                    {
                        SelectEntityTagInfo tag = new SelectEntityTagInfo();
                        // Tag order: a null argument clears every tag, a time-only focus marks
                        // same-time atoms, and a lesson focus marks the same act (equal AutoId)
                        // before checking for the same LessonId.
                        if (focusedCellEventArgs_0 == null)
                            tag.SetTag(SelectEntityTagType.none);
                        else if (focusedCellEventArgs_0.FocuseToAct == null)
                            tag.SetTag(item.EntityAtom.Time == focusedCellEventArgs_0.FocuseToTime ? SelectEntityTagType.sameLine : SelectEntityTagType.none);
                        else if ((item as ISelectEntity).SelectEntityAtom == null)
                            tag.SetTag(SelectEntityTagType.none);
                        else
                        {
                            EnVCLessonAct selEntity = (item as ISelectEntity).SelectEntityAtom;
                            if (selEntity.AutoId == focusedCellEventArgs_0.FocuseToAct.AutoId)
                                tag.SetTag(SelectEntityTagType.sameEntity);
                            else
                                tag.SetSameLesson(selEntity.LessonId == focusedCellEventArgs_0.FocuseToAct.LessonId);
                        }
                        (item as ISelectEntity).SelectEntityTag = tag;
                    }
                }
            }
        }
        /// <summary>
        /// Rebuild must come first: ReLoadScheduleData fills the CellList of the matrix that
        /// Rebuild creates.
        /// </summary>
        public void RebuildScheduleAndLoadData()
        {
            Rebuild();
            ReLoadScheduleData();
        }

        internal ScheduleCellMatrix<ScheduleEditCell> ScheduleCellHandler { get { return scheduleCellHandler; } private set { scheduleCellHandler = value; } }

        public void Rebuild()
        {
            // The grid stays hidden while the old matrix is disposed and a new one built, and is
            // shown again only after sizing.
            ScheduleGrid.Visible = false;
            if (ScheduleCellHandler != null)
                ScheduleCellHandler.Dispose();
            // Without a solution engine a default solution is used, but the line-config lookup
            // below still reads SolutionEngine whenever Entity is set.
            Solution = (VC4WinFmApp.SolutionEngine != null) ? (new VcSolution(VC4WinFmApp.SolutionEngine.Solution)) : (VcSolution.GetDefaultSolution("课表面板无法获得方案配置,已赋予默认配置"));
            bool haveTeacherArrange = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;
            bool haveWeekendArrange = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;

            //获得行配置
            VcViewConfigItem entityVcViewConfig = null;
            if (Entity != null)
            {
                entityVcViewConfig = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg[Entity.GetType()];
            }

            // Each title and matrix cell is created through the factory methods below and parented
            // to ScheduleGrid.
            ScheduleCellHandler = new ScheduleCellMatrix<ScheduleEditCell>(Solution, haveTeacherArrange, haveWeekendArrange, new CreateTitleCellHandler(CreateCellFactory), new CreateMatrixCellHandler(MatrixCell_CreateHandler), entityVcViewConfig);

            // The new matrix needs the current grid size, and SizeChanged does not fire on a
            // rebuild alone.
            ScheduleGrid_SizeChanged(null, null);

            ScheduleGrid.Visible = true;
        }

 

        private IScheduleMatrixCell MatrixCell_CreateHandler(VcTime vcTime_0)
        {
            // dragHandler is assigned in AdjustPanle_Load, so cells built before Load receive the
            // unassigned value.
            ScheduleEditCell ecell = new ScheduleEditCell();
            ecell.SetTime(vcTime_0);
            ecell.SetPanle(this);
            ecell.Parent = ScheduleGrid;
            ecell.SetDragStruct(dragHandler);
            return ecell;
        }

        private IScheduleTitleCell CreateCellFactory()
        {
            TitleCell tc = new TitleCell();
            tc.Parent = ScheduleGrid;
            return tc;
        }

        public              void ReferenceActEventHandler(Object sender, CalnoVia.MINEREX.Model.ReferenceActEventArgs e)
        {
            ;
        }
        public              void ReLoadScheduleData()
        {
            // No engine or no entity leaves every cell with an empty atom list instead of the
            // previous data.
            ScheduleEntity = (VC4WinFmApp.SolutionEngine == null || Entity == null) ? null : VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(Entity, true);
            if (ScheduleEntity == null)
            {
                foreach (ScheduleEditCell ecell in ScheduleCellHandler.CellList)
                {
                    ecell.ScheduleCellDt = new SchCellDt() { AtomList = new List<ISchAtomDt>() };                 
                }
                
                ScheduleGrid.Refresh();
                return;
            }
            
            foreach (ScheduleEditCell ecell in ScheduleCellHandler.CellList)
            {
                // The cell's time is the key into the schedule's CellMatrix.
                ecell.ScheduleCellDt = ScheduleEntity.CellMatrix[ecell.Time];
            }
            ScheduleGrid.Refresh();
        }
              ScheduleByEntity ScheduleEntity;
        public              void UIEventHandler(Object sender, UIEventArgs e) {/*无关时间*/}

        private void ScheduleGrid_SizeChanged(object sender, EventArgs e)
        {
            if (ScheduleCellHandler != null)
            {
                ScheduleCellHandler.SetRec(new Rectangle(0, 0, ScheduleGrid.Width, ScheduleGrid.Height));
            }
        }

        private void AdjustPanle_Load(object sender, EventArgs e)
        {
            // The click handler is wired only at run time, not inside the designer.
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
            SvnMngHelper.isRuningSvn = false;
            ISchAtomCell ecell = sender as ISchAtomCell;
            FocusedCellEventArgs focusedCellEventArgs = new FocusedCellEventArgs()
            {
                FocuseToTime = ecell.EntityAtom.Time
            };
            if (ecell is ISelectEntity)
            {
                // Atoms that are not ISelectEntity leave FocuseToAct null, which makes other
                // panels match by time only.
                focusedCellEventArgs.FocuseToAct = (ecell as ISelectEntity).SelectEntityAtom;
            }
            VC4WinFmApp.UIRoot.OnFocusedCellEvent(this, focusedCellEventArgs);

            // After focusing, the clicked entity and act are published for the reference-act
            // listeners.
            VC4WinFmApp.UIRoot.OnReferenceActEvent(this,new ReferenceActEventArgs
                {
                    CurrentEntity = Entity,
                    CurrentAct = focusedCellEventArgs.FocuseToAct
                }) ;

        }
    }
}
