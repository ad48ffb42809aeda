/*
 * A WinForms control that lets the user paint rules onto a timetable of periods. The host must
 * hand in a solution, a color config and a view config through the setters before the grid is
 * first built. The grid is built lazily, on Load, GetAllTimeAbsRule or SetAbsRule, as a
 * TimetableGrid of RuleCell controls inside panel1. Unless locked, the left mouse button paints
 * the current rule onto cells and the right button resets them to Common. SetAbsRule loads stored
 * rules and records each cell's loaded value, which HasUnsavedChanges compares against and Undo
 * restores.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class RuleEditGrid : UserControl
{
    /// <summary>
    /// Rule painted by the left mouse button; it also sets the header button's color.
    /// </summary>
    private CalnoVia.MINEREX.Model.AbsRule _absRule;
    /// <summary>
    /// Null until InitSolution runs; RebuildCells disposes it and creates it again.
    /// </summary>
    private TimetableGrid<RuleCell> allCell;
    private IContainer components;
    /// <summary>
    /// When true, CellMouseMove ignores every button, so the grid cannot be edited with the mouse.
    /// </summary>
    private bool isLock;
    private CalnoVia.MINEREX.Model.VcViewColorConfig vcViewColorConfig;
    private CalnoVia.MINEREX.Model.VcViewConfig ViewCfg;
    private Panel panel1;
    private CalnoVia.MINEREX.Model.VcSolution vcSolution;

    public RuleEditGrid()
    {
        this.InitializeComponent();
    }
    public bool IsLock() => 
        this.isLock;

    public void Lock(bool locked)
    {
        this.isLock = locked;
    }
    public AbsRule GetAbsRule() =>
        this._absRule;

    /// <summary>
    /// Before the grid is built the rule is only stored; RebuildCells applies the color again
    /// later. The cast holds because CreateHeaderItem makes MultiLineButton headers.
    /// </summary>
    public void SetCellColor(AbsRule absRule)
    {
        this._absRule = absRule;
        if (this.allCell != null)
        {
            ((MultiLineButton) this.allCell.GetHeaderControl()).BackColor = this.GetColorConfig().RuleToColor(this._absRule);
        }
    }

    public VcViewColorConfig GetColorConfig() => 
        this.vcViewColorConfig;

    public void SetColorConfig(VcViewColorConfig colorConfig)
    {
        this.vcViewColorConfig = colorConfig;
    }
    public CalnoVia.MINEREX.Model.VcViewConfig GetViewConfig() =>
        this.ViewCfg;

    public void SetViewConfig(CalnoVia.MINEREX.Model.VcViewConfig viewConfig)
    {
        this.ViewCfg = viewConfig;
    }
    public VcSolution GetSolution() =>
        this.vcSolution;

    public void SetSolution(VcSolution solution)
    {
        this.vcSolution = solution;
    }

    private void RuleEditGrid_Load(object sender, EventArgs e)
    {
        // In the designer nothing is built; otherwise the grid is built once and then laid out at
        // the current size.
        if (!(base.DesignMode || ExComponentModel.DesignMode))
        {
            if (this.allCell == null)
            {
                this.InitSolution();
            }
            this.RuleEditGrid_Resize(null, null);
        }
    }
    private void InitSolution()
    {
        // Throws when any of the three settings is missing, so the setters must run before the
        // control loads or before SetAbsRule or GetAllTimeAbsRule is called.
        if (((this.GetSolution() == null) || (this.GetColorConfig() == null)) || (this.GetViewConfig() == null))
        {
            throw new Exception(base.GetType().Name + ".InitSolution失败：" + this.DesignMode);
        }
        this.allCell = new TimetableGrid<RuleCell>(this.GetSolution(), this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd, new TextItemFactory(this.CreateHeaderItem), new TimedItemFactory(this.CreateRuleCell));
        foreach (RuleCell cell in this.allCell.GetAllTimeControls())
        {
            // The same handler serves MouseDown and MouseMove, so a single click paints one cell
            // and a drag paints every cell it passes.
            cell.MouseMove += new MouseEventHandler(this.CellMouseMove);
            cell.MouseDown += new MouseEventHandler(this.CellMouseMove);
        }
    }

    private ITextItem CreateHeaderItem() => 
        new MultiLineButton { Parent = this.panel1 };

    /// <summary>
    /// Each cell takes the color config current at build time; a later SetColorConfig reaches cells
    /// only after RebuildCells.
    /// </summary>
    private ITimedItem CreateRuleCell(CalnoVia.MINEREX.Model.VcTime time) => 
        new RuleCell(this.GetColorConfig(), time) { Parent = this.panel1 };

    public IList<VcTimeAbsRule> GetAllTimeAbsRule()
    {
        if (this.allCell == null)
        {
            this.InitSolution();
        }
        List<VcTimeAbsRule> list = new List<VcTimeAbsRule>();
        foreach (RuleCell cell in this.allCell.GetAllTimeControls())
        {
            VcTimeAbsRule timeAbsRule = cell.GetTimeAbsRule();
            // Cells left at Common are not returned, so the caller receives only the periods that
            // carry a rule.
            if (timeAbsRule.RuleValue != CalnoVia.MINEREX.Model.AbsRule.Common)
            {
                list.Add(timeAbsRule);
                continue;
            }
        }
        return list;
    }
    /// <summary>
    /// Does nothing in design mode. A null list just leaves every cell cleared to Common with no
    /// remark.
    /// </summary>
    public void SetAbsRule(IList<VcTimeAbsRule> list)
    {
        if (!(this.DesignMode || ExComponentModel.DesignMode))
        {
            if (this.allCell == null)
            {
                this.InitSolution();
            }
            foreach (RuleCell cell in this.allCell.GetAllTimeControls())
            {
                cell.SetAbsRule(CalnoVia.MINEREX.Model.AbsRule.Common);
                cell.SetRemark(null);
            }
            if (list != null)
            {
                foreach (VcTimeAbsRule rule in list)
                {
                    // Entries whose time SetVcTime rejects are skipped; accepted ones set the
                    // shown rule and remark and store the entry as the cell's baseline for
                    // HasUnsavedChanges and Undo.
                    CalnoVia.MINEREX.Model.VcTime time = new CalnoVia.MINEREX.Model.VcTime(rule.TimeValue);
                    if (this.allCell.SetVcTime(time))
                    {
                        this.allCell.GetVcTime(time).SetAbsRule(rule.RuleValue);
                        this.allCell.GetVcTime(time).SetRemark(rule.Remark);
                        this.allCell.GetVcTime(time).SetVcTimeAbsRule(rule);
                    }
                }
            }
        }
    }

    private void CellMouseMove(object sender, MouseEventArgs e)
    {
        if (!this.IsLock() && ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right)))
        {
            // During a drag the sender stays the cell where the press began, so the pointer is
            // mapped through screen coordinates to find the cell actually under it.
            Control childAtPoint = this.panel1.GetChildAtPoint(this.PointToClient((sender as Control).PointToScreen(e.Location)));
            if (childAtPoint is RuleCell)
            {
                RuleCell cell = childAtPoint as RuleCell;
                if (e.Button == MouseButtons.Left)
                {
                    cell.SetAbsRule(this.GetAbsRule());
                    return;
                }
                // The right button focuses the cell before resetting it to Common.
                if (!cell.Focused)
                {
                    cell.Focus();
                }
                cell.SetAbsRule(CalnoVia.MINEREX.Model.AbsRule.Common);
            }
        }
    }
    /// <summary>
    /// Lays the grid out in the client area minus padding; for example, a width of 800 with padding
    /// 10 on each side gives a width of 780. Skipped until the grid exists.
    /// </summary>
    public void RuleEditGrid_Resize(object sender, EventArgs e)
    {
        if (!(base.DesignMode || (ExComponentModel.DesignMode || (this.allCell == null))))
        {
            this.allCell.ArrangeControls(new Rectangle(base.Padding.Left, base.Padding.Top, (base.Width - base.Padding.Left) - base.Padding.Right, (base.Height - base.Padding.Top) - base.Padding.Bottom));
            this.panel1.AutoScroll = true;
        }
    }
    /// <summary>
    /// Requires a built grid. Baselines are kept, so any cell loaded with a rule other than Common
    /// now counts as an unsaved change.
    /// </summary>
    public void InitDefaultStatus()
    {
        foreach (RuleCell cell in this.allCell.GetAllTimeControls())
        {
            cell.SetAbsRule(CalnoVia.MINEREX.Model.AbsRule.Common);
            cell.SetRemark(null);
        }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
        // In the designer no cells exist, so the control's name is drawn centered in their place.
        if (base.DesignMode || (ExComponentModel.DesignMode))
        {
            pevent.Graphics.DrawString(this.Name, new Font("宋体", 12f, FontStyle.Regular), new SolidBrush(Color.Black), this.ClientRectangle, GridPaint.CenteredFormat);
        }
        base.OnPaint(pevent);
    }
    /// <summary>
    /// Requires a built grid and returns at the first cell that differs.
    /// </summary>
    public bool HasUnsavedChanges()
    {
        foreach (RuleCell cell in this.allCell.GetAllTimeControls())
        {
            VcTimeAbsRule timeAbsRule = cell.GetTimeAbsRule();
            // The rule now shown in the cell is compared with the rule stored when the cell was
            // loaded. A remark change counts only when the cell holds a rule other than Common.
            if (timeAbsRule.RuleValue != cell.GetVcTimeAbsRule().RuleValue)
            {
                return true;
            }
            if ((timeAbsRule.RuleValue != CalnoVia.MINEREX.Model.AbsRule.Common) && (timeAbsRule.Remark != cell.GetVcTimeAbsRule().Remark))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Puts each cell's rule and remark back to the baseline stored by SetAbsRule.
    /// </summary>
    internal void Undo()
    {
        foreach (RuleCell cell in this.allCell.GetAllTimeControls())
        {
            cell.SetAbsRule(cell.GetVcTimeAbsRule().RuleValue);
            cell.SetRemark(cell.GetVcTimeAbsRule().Remark);
        }
    }

    /// <summary>
    /// The new cells take over no rules or baselines from the old ones, so the caller must call
    /// SetAbsRule again. The header color and the layout are applied again here.
    /// </summary>
    internal void RebuildCells()
    {
        this.allCell.Dispose();
        this.allCell = null;
        this.InitSolution();
        this.SetCellColor(this.GetAbsRule());
        this.RuleEditGrid_Resize(null, null);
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
    /// panel1 fills the control and is the parent of the header and every cell; the Load and Resize
    /// handlers wired here start the lazy build and the layout.
    /// </summary>
    private void InitializeComponent()
    {
        this.panel1 = new Panel();
        base.SuspendLayout();
        this.panel1.Dock = DockStyle.Fill;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(0x5ea, 0x3d2);
        this.panel1.TabIndex = 0;
        base.AutoScaleDimensions = new SizeF(14f, 26f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.panel1);
        base.Font = new Font("微软雅黑", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        base.Name = "RuleEditGrid";
        base.Size = new Size(0x5ea, 0x3d2);
        base.Load += new EventHandler(this.RuleEditGrid_Load);
        base.Resize += new EventHandler(this.RuleEditGrid_Resize);
        base.ResumeLayout(false);
    }
}
