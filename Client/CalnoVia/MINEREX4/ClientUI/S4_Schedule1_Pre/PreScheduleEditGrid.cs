/*
 * A WinForms control that lays out a timetable of pre-schedule edit cells for one solution and
 * view configuration, lets the user drag with the mouse to paint a rule onto cells, and collects
 * the non-default rules back out. DrawGridCells or ResetCells builds a TimetableGrid whose two
 * factories create the header button and the cells, all parented to the inner panel. Layout is
 * deferred: each resize request stamps a time and clears isLoad, and a 50 ms timer arranges the
 * controls once 300 ms pass with no further request, then shows the initially hidden panel. The
 * solution, view config and color config must be set before a grid is built, since cells read them
 * at creation. Lock suppresses mouse editing.
 */
namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
    using CalnoVia.MINEREX.Model;
    using CalnoVia.MINEREX4.ClientUI;
    using TorsaRen.Extend;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public class PreScheduleEditGrid : UserControl
    {
        /// <summary>
        /// Rule painted by a left-button drag; set through SetCellColor, which also colours the
        /// header to match.
        /// </summary>
        private AbsRule _absRule;
        /// <summary>
        /// Null until DrawGridCells or ResetCells builds it; disposed and replaced on every
        /// rebuild.
        /// </summary>
        private TimetableGrid<PreScheduleEditCell> allCell;
        private Panel panel1;
        private IContainer components;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// True once the timer has arranged the cells for the latest resize request; each request
        /// clears it so a later tick arranges again.
        /// </summary>
        private bool isLoad;
        private bool isLock;
        /// <summary>
        /// Starts at construction time, so the first arrangement happens at least 300 ms after the
        /// control is created.
        /// </summary>
        private DateTime lastReSize;
        /// <summary>
        /// Cells flagged IsDrop; a drag over any flagged cell clears every flag and empties this
        /// list.
        /// </summary>
        public List<PreScheduleEditCell> DropList;
        private EntityIdf entity;
        private VcSolution solution;
        private VcViewConfig viewConfig;
        private VcViewColorConfig vcViewColorConfig;

        public PreScheduleEditGrid()
        {
            this.lastReSize = DateTime.Now;
            this.DropList = new List<PreScheduleEditCell>();
            this.InitializeComponent();
        }

        /// <summary>
        /// The point is taken through screen coordinates into this control's client space, so the
        /// cell under the pointer is found even though a held button keeps mouse events going to
        /// the cell where the drag began.
        /// </summary>
        public void CellMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsLock() && ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right)))
            {
                Control child = this.panel1.GetChildAtPoint(this.PointToClient((sender as Control).PointToScreen(e.Location)));
                if (child is PreScheduleEditCell)
                {
                    // The cell's parent is panel1 and panel1's parent is this grid, so this
                    // focuses the grid itself.
                    child.Parent.Parent.Focus();
                    PreScheduleEditCell cell = child as PreScheduleEditCell;
                    // A click on a cell that holds an Act walks six parents up to the owning
                    // PreSchedulePanel and calls its EditGrid_Leave.
                    if ((e.Clicks > 0) && (cell.Act != null))
                    {
                        (child.Parent.Parent.Parent.Parent.Parent.Parent as PreSchedulePanel).EditGrid_Leave(null, null);
                    }
                    // Moving over a drop-flagged cell only clears the drop state and returns, so
                    // no rule is painted on that move.
                    if (cell.IsDrop)
                    {
                        using (IEnumerator<PreScheduleEditCell> enumerator = this.DropList.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                enumerator.Current.IsDrop = false;
                            }
                        }
                        this.DropList.Clear();
                        return;
                    }
                    // Left button paints the current rule; right button focuses the cell and
                    // resets it to Common.
                    if (e.Button == MouseButtons.Left)
                    {
                        cell.SetAbsRule(this.GetAbsRule());
                        return;
                    }
                    if (!cell.Focused)
                    {
                        cell.Focus();
                    }
                    cell.SetAbsRule(AbsRule.Common);
                }
            }
        }

        /// <summary>
        /// The old grid is disposed before the new solution and view config are stored; the resize
        /// call only schedules layout for the timer. The color config must already be set, because
        /// CreateCell hands it to every new cell.
        /// </summary>
        public void DrawGridCells(EnVCSolution solution, VcViewConfig viewCfg)
        {
            if (this.allCell != null)
            {
                this.allCell.Dispose();
            }
            this.SetSolution(new VcSolution(solution));
            this.SetViewConfig(viewCfg);
            this.allCell = new TimetableGrid<PreScheduleEditCell>(this.GetSolution(), this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd, new TextItemFactory(this.CreateHeaderItem), new TimedItemFactory(this.CreateCell));
            this.PreScheduleEditGrid_Resize(null, null);
        }

        /// <summary>
        /// Deferred: allCell is not read until the caller starts iterating.
        /// </summary>
        public IEnumerable<PreScheduleEditCell> EachCell()
        {
            using (IEnumerator<PreScheduleEditCell> enumerator = this.allCell.GetAllTimeControls().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
        }

        /// <summary>
        /// Yields only cells whose IsFocused is set, in the grid's own order.
        /// </summary>
        public IEnumerable<PreScheduleEditCell> EachFocusedCell()
        {
            using (IEnumerator<PreScheduleEditCell> enumerator = this.allCell.GetAllTimeControls().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PreScheduleEditCell col = enumerator.Current;
                    if (col.IsFocused)
                    {
                        yield return col;
                    }
                }
            }
        }

        public AbsRule GetAbsRule()
        {
            return this._absRule;
        }

        /// <summary>
        /// With no grid, InitSolution throws if any config is missing, otherwise an empty list is
        /// returned. Cells still at Common are left out: rules Common, X, Common give a one-entry
        /// list.
        /// </summary>
        public IList<VcTimeAbsRule> GetAllTimeAbsRule()
        {
            if (this.allCell == null)
            {
                this.InitSolution();
                return new List<VcTimeAbsRule>();
            }
            List<VcTimeAbsRule> source = new List<VcTimeAbsRule>();
            using (IEnumerator<PreScheduleEditCell> enumerator = this.allCell.GetAllTimeControls().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    VcTimeAbsRule timeAbsRule = enumerator.Current.GetTimeAbsRule();
                    if (timeAbsRule.RuleValue != AbsRule.Common)
                    {
                        source.Add(timeAbsRule);
                    }
                }
            }
            return source;
        }

        public bool IsLock()
        {
            return this.isLock;
        }

        public void Lock(bool locked)
        {
            this.isLock = locked;
        }

        /// <summary>
        /// Skipped in the designer. With no grid yet this only checks that the configs are present;
        /// it then schedules layout and starts the timer.
        /// </summary>
        private void PreScheduleEditGrid_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode && !ExComponentModel.DesignMode)
            {
                if (this.allCell == null)
                {
                    this.InitSolution();
                }
                this.PreScheduleEditGrid_Resize(null, null);
                this.timer1.Start();
            }
        }

        /// <summary>
        /// Public so other code can ask for a relayout. Calls 100 ms apart keep pushing layout back
        /// until 300 ms pass with none.
        /// </summary>
        public void PreScheduleEditGrid_Resize(object sender, EventArgs e)
        {
            this.isLoad = false;
            this.lastReSize = DateTime.Now;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public VcViewColorConfig GetColorConfig()
        {
            return this.vcViewColorConfig;
        }

        /// <summary>
        /// Runs on the UI thread, called by the tick handler; the panel's visibility change is
        /// posted via BeginInvoke, so the panel is shown asynchronously after the grid arranges
        /// its controls against the current client size minus padding.
        /// </summary>
        private void ArrangeCells(object ee)
        {
            // ShowPanel ignores its argument.
            this.panel1.BeginInvoke(new Action<bool>(this.ShowPanel), new object[] { false });
            // Padding is removed from every side: at the default width of 316 with a padding of 3
            // on left and right, the grid gets 310.
            this.allCell.ArrangeControls(new Rectangle(this.Padding.Left, this.Padding.Top, (this.Width - this.Padding.Left) - this.Padding.Right, (this.Height - this.Padding.Top) - this.Padding.Bottom));
        }

        private void ShowPanel(bool eee)
        {
            this.panel1.Visible = true;
        }

        private ITextItem CreateHeaderItem()
        {
            // SetCellColor casts the header to MultiLineButton, so this factory has to keep
            // producing that type.
            return new MultiLineButton { Parent = this.panel1 };
        }

        private ITimedItem CreateCell(VcTime time)
        {
            // Each cell receives the color config, view config and its time when it is created, so
            // later config changes do not reach existing cells.
            return new PreScheduleEditCell(this.GetColorConfig(), this.ViewCfg, time) { Parent = this.panel1 };
        }

        /// <summary>
        /// The rules are read out before ResetCells disposes the cells, because they are held only
        /// in the cells, and are then written into the new ones.
        /// </summary>
        internal void ReloadAbsRules()
        {
            IList<VcTimeAbsRule> list = this.GetAllTimeAbsRule();
            this.ResetCells();
            this.SetAbsRule(list);
            this.PreScheduleEditGrid_Resize(null, null);
        }

        /// <summary>
        /// Reuses the stored Solution and ViewCfg; the header colour is reapplied because the new
        /// header button starts without it.
        /// </summary>
        internal void ResetCells()
        {
            this.allCell.Dispose();
            this.allCell = null;
            this.InitSolution();
            this.allCell = new TimetableGrid<PreScheduleEditCell>(this.Solution, this.ViewCfg.IsColumnAtSectionsOrder, this.ViewCfg.IsSundayToEnd, new TextItemFactory(this.CreateHeaderItem), new TimedItemFactory(this.CreateCell));
            this.SetCellColor(this.GetAbsRule());
        }

        /// <summary>
        /// Every cell is first reset to Common with no remark, so a null list clears the grid. An
        /// entry is applied only when allCell.SetVcTime accepts its time; the rest are skipped.
        /// </summary>
        public void SetAbsRule(IList<VcTimeAbsRule> list)
        {
            if (!this.DesignMode && !ExComponentModel.DesignMode)
            {
                if (this.allCell == null)
                {
                    this.InitSolution();
                }
                foreach (PreScheduleEditCell cell in this.allCell.GetAllTimeControls())
                {
                    cell.SetAbsRule(AbsRule.Common);
                    cell.SetRemark(null);
                }
                if (list != null)
                {
                    using (IEnumerator<VcTimeAbsRule> enumerator2 = list.GetEnumerator())
                    {
                        while (true)
                        {
                            if (!enumerator2.MoveNext())
                            {
                                break;
                            }
                            VcTimeAbsRule current = enumerator2.Current;
                            VcTime time = new VcTime(current.TimeValue);
                            if (this.allCell.SetVcTime(time))
                            {
                                this.allCell.GetVcTime(time).SetAbsRule(current.RuleValue);
                                this.allCell.GetVcTime(time).SetRemark(current.Remark);
                                this.allCell.GetVcTime(time).SetVcTimeAbsRule(current);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The rule is stored even when no grid exists, but the header is coloured only when one
        /// does, which is why ResetCells calls this again.
        /// </summary>
        public void SetCellColor(AbsRule absRule)
        {
            this._absRule = absRule;
            if (this.allCell != null)
            {
                ((MultiLineButton) this.allCell.GetHeaderControl()).BackColor = this.GetColorConfig().RuleToColor(this._absRule);
            }
        }

        public void SetColorConfig(VcViewColorConfig vcViewColorConfig)
        {
            this.vcViewColorConfig = vcViewColorConfig;
        }

        public void SetViewConfig(VcViewConfig vcViewConfig)
        {
            this.ViewCfg = vcViewConfig;
        }

        public void SetSolution(VcSolution solution)
        {
            this.Solution = solution;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.panel1.AutoScroll = true;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x13c, 0x126);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            this.timer1.Interval = 50;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "PreScheduleEditGrid";
            this.Size = new Size(0x13c, 0x126);
            this.Load += new EventHandler(this.PreScheduleEditGrid_Load);
            this.Resize += new EventHandler(this.PreScheduleEditGrid_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Besides clearing rule and remark, each attached Act and Act2 has its current act's Time
        /// reset to default before the reference is dropped, so the act no longer points at this
        /// slot.
        /// </summary>
        public void InitDefaultStatus()
        {
            using (IEnumerator<PreScheduleEditCell> enumerator = this.allCell.GetAllTimeControls().GetEnumerator())
            {
                while (true)
                {
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }
                    PreScheduleEditCell current = enumerator.Current;
                    current.SetAbsRule(AbsRule.Common);
                    current.SetRemark(null);
                    if (current.Act != null)
                    {
                        current.Act.GetCurrentAct().Time = default(VcTime);
                        current.Act = null;
                    }
                    if (current.Act2 != null)
                    {
                        current.Act2.GetCurrentAct().Time = default(VcTime);
                        current.Act2 = null;
                    }
                }
            }
        }

        /// <summary>
        /// Only checks, never builds: throws when the solution, color config or view config is
        /// missing, with DesignMode in the message.
        /// </summary>
        private void InitSolution()
        {
            if (((this.GetSolution() == null) || (this.GetColorConfig() == null)) || (this.GetViewConfig() == null))
            {
                throw new Exception(this.GetType().Name + " InitAllInSystemOrLocal " + this.DesignMode.ToString());
            }
        }

        public VcSolution GetSolution()
        {
            return this.Solution;
        }

        public VcViewConfig GetViewConfig()
        {
            return this.ViewCfg;
        }

        /// <summary>
        /// Runs every 50 ms. isLoad is set even when the designer is active or no grid exists, so
        /// nothing is retried until the next resize request.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (((DateTime.Now - this.lastReSize).TotalMilliseconds > 300) && !this.isLoad)
            {
                if (!this.DesignMode && !Ex.DesignMode)
                {
                    if (this.allCell != null)
                    {
                        this.ArrangeCells(null);
                    }
                }
                this.isLoad = true;
            }
        }

        /// <summary>
        /// At design time the control's name is drawn centred in place of the grid.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (this.DesignMode || Ex.DesignMode)
            {
                pevent.Graphics.DrawString(this.Name, new Font("宋体", 12f, FontStyle.Regular), new SolidBrush(Color.Black), this.ClientRectangle, GridPaint.CenteredFormat);
            }
            base.OnPaint(pevent);
        }

        public EntityIdf Entity
        {
            get
            {
                return this.entity;
            }
            set
            {
                this.entity = value;
            }
        }

        /// <summary>
        /// Looks up the cell for a time through the grid.
        /// </summary>
        public PreScheduleEditCell this[VcTime time]
        {
            get
            {
                return this.allCell.GetVcTime(time);
            }
        }

        /// <summary>
        /// Read and written only through GetViewConfig and SetViewConfig outside this property.
        /// </summary>
        private VcViewConfig ViewCfg
        {
            get
            {
                return this.viewConfig;
            }
            set
            {
                this.viewConfig = value;
            }
        }

        private VcSolution Solution
        {
            get
            {
                return this.solution;
            }
            set
            {
                this.solution = value;
            }
        }
    }
}
