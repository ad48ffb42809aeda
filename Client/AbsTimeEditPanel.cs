/*
 * Implements a bordered user control that hosts one AbsTimeEditGrid inside a scrolling panel and
 * passes its settings and selection calls through to it. The grid is created in
 * InitializeComponent, so it exists from construction onward. Getters fall back to false or null
 * and setters do nothing when the grid is null, while the selection and sizing methods call it
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

class AbsTimeEditPanel : UserControl
{
    private IContainer components;
    private Panel panel1;
    /// <summary>
    /// Internal so other code in the assembly can reach the grid directly.
    /// </summary>
    internal AbsTimeEditGrid absTimeEditGrid1;

    //初始化
    public AbsTimeEditPanel()
    {
        this.InitializeComponent();
    }
    public bool GetReadOnly()
    {
        // Returns false when no grid exists, matching the grid's own default.
        if (this.absTimeEditGrid1 != null)
        {
            return this.absTimeEditGrid1.GetReadOnly();
        }
        return false;
    }
    //属性
    public void SetReadOnly(bool value)
    {
        if (this.absTimeEditGrid1 != null)
        {
            this.absTimeEditGrid1.SetReadOnly(value);
        }
    }
    //属性
    public VcViewColorConfig GetColorConfig()
    {
        if (this.absTimeEditGrid1 != null)
        {
            return this.absTimeEditGrid1.GetColorConfig();
        }
        return null;
    }
    //属性
    public void SetColorConfig(VcViewColorConfig value)
    {
        if (this.absTimeEditGrid1 != null)
        {
            this.absTimeEditGrid1.SetColorConfig(value);
        }
    }
    //属性
    public VcViewConfig GetViewConfig()
    {
        if (this.absTimeEditGrid1 != null)
        {
            return this.absTimeEditGrid1.GetViewConfig();
        }
        return null;
    }
    //属性
    public void SetViewConfig(VcViewConfig value)
    {
        if (this.absTimeEditGrid1 != null)
        {
            this.absTimeEditGrid1.SetViewConfig(value);
        }
    }
    //属性
    public VcSolution GetSolution()
    {
        if (this.absTimeEditGrid1 != null)
        {
            return this.absTimeEditGrid1.GetSolution();
        }
        return null;
    }
    //属性
    public void SetSolution(VcSolution value)
    {
        if (this.absTimeEditGrid1 != null)
        {
            this.absTimeEditGrid1.SetSolution(value);
        }
    }
    /// <summary>
    /// 得到节点列表
    /// </summary>
    /// <returns>节点列表</returns>
    public IList<VcTime> GetAllSelect()
    {
        // The grid builds itself here if needed, so the solution and both configs must already be
        // set through this panel.
        return this.absTimeEditGrid1.GetAllSelect();
    }
    /// <summary>
    /// 设置节点列表
    /// </summary>
    /// <param name="times">节点列表</param>
    public void SetSelectedTimes(IList<VcTime> times)
    {
        this.absTimeEditGrid1.SetSelectedTimes(times);
    }
    /// <summary>
    /// Re-yields the grid's own deferred sequence, so nothing runs until the caller iterates.
    /// </summary>
    internal IEnumerable<AbsTimeEditGridItem> EnumerateCells()
    {
        foreach (AbsTimeEditGridItem absTimeEditGridItem in this.absTimeEditGrid1.EnumerateCells())
        {
            yield return absTimeEditGridItem;
        }
    }
    /// <summary>
    /// 清空选择状态
    /// </summary>
    public void FocusGrid()
    {
        // Clearing does not build the grid, so this needs it already built. The flags are left as
        // they are, so HasPendingChanges will report cleared cells that started selected.
        this.absTimeEditGrid1.ClearSelection();
        this.absTimeEditGrid1.Focus();
    }
    /// <summary>
    /// 设置格子的尺寸
    /// </summary>
    /// <param name="titleWidth"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    public void SetCellSize(int titleWidth, int cellWidth, int cellHeight)
    {
        // Passes through to the grid, which needs its inner TimetableGrid already built.
        this.absTimeEditGrid1.SetCellSize(titleWidth, cellWidth, cellHeight);
    }
    public EventHandler<TorsaRen.Extend.EventArgs<bool>> GetSelectionChangedHandler()
    {
        if (this.absTimeEditGrid1 != null)
        {
            return this.absTimeEditGrid1.GetSelectionChangedHandler();
        }
        return null;
    }

    public void SetSelectionChangedHandler(EventHandler<TorsaRen.Extend.EventArgs<bool>> handler)
    {
        if (this.absTimeEditGrid1 != null)
        {
            // The grid keeps the handler and applies it to cells it creates later, so this can be
            // called before or after the grid is built.
            this.absTimeEditGrid1.SetSelectionChangedHandler(handler);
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
    /// absTimeEditGrid1 fills panel1, which fills this control; both panels scroll, and the outer
    /// control adds a 3D border.
    /// </summary>
    private void InitializeComponent()
    {
        this.absTimeEditGrid1 = new AbsTimeEditGrid();
        this.panel1 = new Panel();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // absTimeEditGrid1
        // 
        this.absTimeEditGrid1.AutoScroll = true;
        this.absTimeEditGrid1.Dock = DockStyle.Fill;
        this.absTimeEditGrid1.Location = new Point(0, 0);
        this.absTimeEditGrid1.Margin = new Padding(6);
        this.absTimeEditGrid1.Name = "absTimeEditGrid1";
        this.absTimeEditGrid1.Size = new Size(371, 311);
        this.absTimeEditGrid1.TabIndex = 28;
        // 
        // panel1
        // 
        this.panel1.AutoScroll = true;
        this.panel1.Controls.Add(this.absTimeEditGrid1);
        this.panel1.Dock = DockStyle.Fill;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(371, 311);
        this.panel1.TabIndex = 29;
        // 
        // AbsTimeEditPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BorderStyle = BorderStyle.Fixed3D;
        this.Controls.Add(this.panel1);
        this.Name = "AbsTimeEditPanel";
        this.Size = new Size(371, 311);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
