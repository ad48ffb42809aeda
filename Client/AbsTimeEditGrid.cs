/*
 * Implements a user control that shows a timetable of selectable time cells, lets the user mark
 * cells with the mouse, and reports which times are selected. The grid itself is built lazily by
 * BuildGrid, on Load, GetAllSelect or SetSelectedTimes, and only after the solution, color config
 * and view config have been set. TimetableGrid creates the cells through CreateTextItem and
 * CreateTimedItem, which place them on panel1, so the mouse handler can find them with
 * panel1.GetChildAtPoint. SetSelectedTimes records each cell's starting state in its flag, and
 * HasPendingChanges compares the current selection against it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

class AbsTimeEditGrid : UserControl
{
    /// <summary>
    /// Null until BuildGrid runs. SetCellSize, EnumerateCells, HasPendingChanges and ClearSelection
    /// use it without building it, so they need the grid to exist already.
    /// </summary>
    private TimetableGrid<AbsTimeEditGridItem> timetableGrid;
    /// <summary>
    /// Only blocks mouse edits; SetSelectedTimes and ClearSelection still change the selection.
    /// </summary>
    private bool readOnly = false;

    private IContainer components;
    private Panel panel1;
    private VcSolution solution;
    private VcViewColorConfig colorConfig;
    private VcViewConfig viewConfig;
    /// <summary>
    /// Kept so that cells created by a later BuildGrid also receive the handler, whether it is set
    /// before or after the grid exists.
    /// </summary>
    private EventHandler<TorsaRen.Extend.EventArgs<bool>> selectionChangedHandler;
    public bool IsDblLessonStart = false;
    /// <summary>
    /// When true, a left click selects nothing while any cell is already selected, so the user can
    /// pick at most one cell.
    /// </summary>
    public bool IsSignalSelect = false;
    /// <summary>
    /// 设置格子的尺寸
    /// </summary>
    /// <param name="titleWidth"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    public void SetCellSize(int titleWidth, int cellWidth, int cellHeight)
    {
        this.timetableGrid.HeaderWidth = titleWidth;
        this.timetableGrid.CellHeight = cellHeight;
        this.timetableGrid.CellWidth = cellWidth;
    }
    //初始化
    public AbsTimeEditGrid()
    {
        InitializeComponent();
    }
    //属性
    public bool GetReadOnly()
    {
        return this.readOnly;
    }
    //属性
    public void SetReadOnly(bool value)
    {
        this.readOnly = value;
    }
    //属性
    public VcSolution GetSolution()
    {
        return this.solution;
    }
    //属性
    public void SetSolution(VcSolution value)
    {
        this.solution = value;
    }
    //属性
    public VcViewColorConfig GetColorConfig()
    {
        return this.colorConfig;
    }
    //属性
    public void SetColorConfig(VcViewColorConfig value)
    {
        this.colorConfig = value;
    }
    //属性
    public VcViewConfig GetViewConfig()
    {
        return this.viewConfig;
    }
    //属性
    public void SetViewConfig(VcViewConfig value)
    {
        this.viewConfig = value;
    }
    //加载
    void AbsTimeEditGrid_Load(object sender, EventArgs e)
    {
        // Both checks must pass, since the grid needs runtime data that the designer does not
        // have.
        if (!this.DesignMode && !ExComponentModel.DesignMode)
        {
            if (this.timetableGrid == null)
            {
                BuildGrid();
            }

            // Lays the grid out for the current size even when it was already built earlier, for
            // example by SetSelectedTimes before Load.
            AbsTimeEditGrid_Resize(null, null);
        }
    }

    private void BuildGrid()
    {

        // All three values go into the TimetableGrid constructor or into each cell, so the
        // matching setters must be called before the first build.
        if ((GetSolution() == null) || (GetColorConfig() == null) || GetViewConfig() == null)
        {
            throw new Exception(this.GetType().Name + "AbsTimeEditGrid_Load参数不足:调用者::" + this.DesignMode.ToString());
        }

        this.timetableGrid = new TimetableGrid<AbsTimeEditGridItem>(this.GetSolution(), this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd, new TextItemFactory(this.CreateTextItem), new TimedItemFactory(this.CreateTimedItem), new CalnoVia.MINEREX.Model.VcViewConfigItem() { Resource = CalnoVia.MINEREX.Model.ViewPropertyKind.Name });

        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
        {
            // Hooked to both events so that holding a button while dragging paints or erases every
            // cell the pointer crosses.
            absTimeEditGridItem.MouseMove += MouseDownOrMouseMove;
            absTimeEditGridItem.MouseDown += MouseDownOrMouseMove;
        }
        // Applies a handler that was set before the grid existed; later calls to
        // SetSelectionChangedHandler update the cells directly.
        if (selectionChangedHandler != null)
        {
            foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
                absTimeEditGridItem.SetSelectChanged(selectionChangedHandler);
        }


        this.AbsTimeEditGrid_Resize(null, null);

    }
    private ITextItem CreateTextItem()
    {
        // Parenting to panel1 is what lets MouseDownOrMouseMove find cells through
        // panel1.GetChildAtPoint.
        return new MultiLineButton
        {
            Parent = panel1
        };
    }
    private ITimedItem CreateTimedItem(VcTime time)
    {
        return new AbsTimeEditGridItem(this.GetColorConfig(), time)
        {
            Parent = panel1
        };
    }
    /// <summary>
    /// 获取所有节点关系
    /// </summary>
    /// <returns></returns>
    public IList<VcTime> GetAllSelect()
    {

        if (this.timetableGrid == null)
        {
            this.BuildGrid();
        }
        List<VcTime> list = new List<VcTime>();
        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
        {
            // Returns times in the order GetAllTimeControls yields the cells, not in the order
            // they were selected.
            if (absTimeEditGridItem.IsSelect())
            {
                list.Add(absTimeEditGridItem.Time);
            }
        }
        return list;
    }
    /// <summary>
    /// 所有节点关系初始化
    /// </summary>
    /// <param name="times">节点列表</param>
    public void SetSelectedTimes(IList<VcTime> times)
    {
        if (this.timetableGrid == null)
        {
            this.BuildGrid();
        }
        // Resetting every cell first makes the call replace the previous selection and baseline
        // rather than add to them.
        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
        {
            absTimeEditGridItem.Select(false);
            //把初始默认选中节点备份起来，在比较时备份节点和选中节点进行比较，如果不相同则是被修改
            absTimeEditGridItem.SetFlagged(false);
        }
        if (times != null)
        {
            foreach (VcTime vcTime in times)
            {
                // Only times the grid accepts and, for double-lesson starts, whose next time the
                // solution reports as enabled are selected; others in the list are skipped silently.
                if (this.timetableGrid.SetVcTime(vcTime) && (!this.IsDblLessonStart || this.solution.TimeIsEnabled(vcTime.GetNext(), false)))
                {
                    this.timetableGrid.GetVcTime(vcTime).Select(true);
                    //把初始默认选中节点备份起来，在比较时备份节点和选中节点进行比较，如果不相同则是被修改
                    this.timetableGrid.GetVcTime(vcTime).SetFlagged(true);
                }
            }
        }
    }
    /// <summary>
    /// Deferred: the grid is read when the caller starts iterating, not when this is called.
    /// </summary>
    internal IEnumerable<AbsTimeEditGridItem> EnumerateCells()
    {
        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
        {
            yield return absTimeEditGridItem;
        }
        yield break;
    }
    /// <summary>
    /// 当前界面上的选择状态是否不等于初始状态
    /// </summary>
    /// <returns></returns>
    public Boolean HasPendingChanges()
    {
        // True as soon as one cell differs from the flag stored by SetSelectedTimes; cells never
        // passed to that method have their flag at its initial value.
        foreach (AbsTimeEditGridItem current in this.timetableGrid.GetAllTimeControls())
        {
            if (current.IsSelect() != current.IsFlagged())
            {
                return true;
            }
        }
        return false;
    }
    private void MouseDownOrMouseMove(object sender, MouseEventArgs e)
    {
        if ((!this.GetReadOnly()) && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
        {
            // Converts the point from the sender's coordinates to screen coordinates and then back
            // to this control's coordinates, so a drag that started on one cell still hits the
            // cell now under the pointer.
            Control control = this.panel1.GetChildAtPoint(this.PointToClient((sender as Control).PointToScreen(e.Location)));
            if (control is AbsTimeEditGridItem)
            {
                AbsTimeEditGridItem ent = (control as AbsTimeEditGridItem);

                if (e.Button == MouseButtons.Left)
                {
                    // GetAllSelect is called on every left-button move, so each step walks all
                    // cells; with one cell selected, dragging over others leaves them unselected.
                    if (IsSignalSelect && GetAllSelect().Count > 0)
                        return;
                    ent.Select(true);
                }
                else
                {
                    // A right click also focuses the cell before clearing it; a left click never
                    // moves focus.
                    if (!ent.Focused)
                        ent.Focus();
                    ent.Select(false);

                }

            }
        }
    }

    private void AbsTimeEditGrid_Resize(object sender, EventArgs e)
    {
        if (!DesignMode)
        {
            if (this.timetableGrid != null)
            {
                // Lays out inside the area left after Padding; for example a width of 368 with
                // left and right padding of 5 gives a 358-pixel-wide area starting at x = 5.
                timetableGrid.ArrangeControls(new Rectangle(this.Padding.Left, this.Padding.Top, this.Width - this.Padding.Left - this.Padding.Right, this.Height - this.Padding.Top - this.Padding.Bottom));
            }
        }
    }
    public void ClearSelection()
    {
        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
        {
            absTimeEditGridItem.Select(false);
        }
    }
    //绘制
    protected override void OnPaint(PaintEventArgs pevent)
    {
        // In the designer the grid is never built, so the control's name is drawn centered as a
        // placeholder.
        if (this.DesignMode || Ex.DesignMode)
        {
            pevent.Graphics.DrawString(this.Name, new Font("宋体", 12f, FontStyle.Regular), new SolidBrush(Color.Black), this.ClientRectangle, GridPaint.CenteredFormat);
        }
        base.OnPaint(pevent);
    }
    public EventHandler<TorsaRen.Extend.EventArgs<bool>> GetSelectionChangedHandler()
    {
        return this.selectionChangedHandler;
    }

    public void SetSelectionChangedHandler(EventHandler<TorsaRen.Extend.EventArgs<bool>> handler)
    {
        // Replaces any earlier handler on every existing cell rather than adding to it.
        this.selectionChangedHandler = handler;

        if (this.timetableGrid != null)
        {
            foreach (AbsTimeEditGridItem absTimeEditGridItem in this.timetableGrid.GetAllTimeControls())
            {
                absTimeEditGridItem.SetSelectChanged(handler);
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// panel1 fills the control and scrolls, so a grid larger than the control can be scrolled.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel1 = new Panel();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.AutoScroll = true;
        this.panel1.Dock = DockStyle.Fill;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(368, 278);
        this.panel1.TabIndex = 0;
        // 
        // AbsTimeEditGrid
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoScroll = true;
        this.Controls.Add(this.panel1);
        this.Name = "AbsTimeEditGrid";
        this.Size = new Size(368, 278);
        this.Load += new EventHandler(this.AbsTimeEditGrid_Load);
        this.Resize += new EventHandler(this.AbsTimeEditGrid_Resize);
        this.ResumeLayout(false);
    }
}
