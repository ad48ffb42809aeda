/*
 * Shows the first atom of a schedule cell as centred label text, with a four-sided border, a focus
 * color and a font sized to the label's height. SetCellData and SetSelected both refresh the text
 * and color. For lesson act atoms SetPanel must be called first, because the text is built from
 * the panel's Entity. ITimedItem is implemented by forwarding to the Label's own position, size
 * and visibility.
 */
using System;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;
using System.Windows.Forms;
using System.Drawing;

class ScheduleCellLabel : System.Windows.Forms.Label, IScheduleCell, ITimedItem
{
    public ScheduleCellLabel()
    {
        this.AutoSize = false;
        this.TextAlign = ContentAlignment.MiddleCenter;
        this.BackColor = VcViewColorConfig.DefaultBackColor;
    }

    SchCellDt cellData;

    public ISchedulePanel GetPanel()
    {
        return _schPanel;
    } ISchedulePanel _schPanel;

    public void SetPanel(ISchedulePanel panel)
    {
        _schPanel = panel;
    }

    VcTime _timeSpan;

    public void SetCellTime(VcTime time)
    {
        _timeSpan = time;
    }

    public SchCellDt GetCellData()
    {
        return cellData;
    }

    public void SetCellData(SchCellDt value)
    {
        cellData = value;
        this.Refresh();
    }

    public bool IsSelected()
    {
        return isFocused;
    }
    bool isFocused = false;

    /// <summary>
    /// Repaints only when the selection actually changes.
    /// </summary>
    public void SetSelected(bool selected)
    {
        if (!(isFocused == selected))
        {
            isFocused = selected;
            this.Refresh();
        }
    }

    public override void Refresh()
    {
        if (!DesignMode && !ExComponentModel.DesignMode)
        {
            // Text is cleared when there is no cell data, no atom list or an empty list; otherwise
            // only the first atom counts. A lesson act gets its text from ViewBuilder, a remarks
            // atom shows its remarks, and any other atom type leaves the text null.
            if (!(this.GetCellData() != null && this.GetCellData().AtomList != null) || this.GetCellData().AtomList.Count == 0)
                this.Text = null;
            else
            {
                var atom = this.GetCellData().AtomList[0];
                string text = null;
                if (atom is SchAtomDt_LsnAct)
                {
                    text = ViewBuilder.GetLessonActEntityText((atom as SchAtomDt_LsnAct).LsnAct.AutoId, new EntityIdf((ISlnEntity)GetPanel().Entity), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
                }
                else if (atom is SchAtomDt_EstopRemarks)
                {
                    text = (atom as SchAtomDt_EstopRemarks).EstopRemarks;
                }
                this.Text = text;
            }

            this.BackColor = this.isFocused ? VC4WinFmApp.ColorCfg.FocusedBackColor : VcViewColorConfig.DefaultBackColor;
            base.Refresh();
        }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
        // Borders are drawn first, on all four sides, and then the Label paints its text over
        // them.
        GridPaint.DrawBorder(this, pevent.Graphics, BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Right | BorderLocationEnum.Bottom);
        base.OnPaint(pevent);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        // Rebuilt on each resize from UICfg, the new height and 2, keeping the current font
        // family; skipped while no SolutionEngine exists.
        if (VC4WinFmApp.SolutionEngine != null)
            this.Font = new Font(this.Font.FontFamily, GridPaint.ComputeFontSize(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg, this.Height, 2));
    }

    #region 实现接口

    Point ITimedItem.Location
    {
        get
        {
            return this.Location;
        }
        set
        {
            this.Location = value;
        }
    }

    Size ITimedItem.Size
    {
        get
        {
            return this.Size;
        }
        set
        {
            this.Size = value;
        }
    }

    bool ITimedItem.Visible
    {
        get
        {
            return this.Visible;
        }
        set
        {
            this.Visible = value;
        }
    }

    #endregion


    /// <summary>
    /// Holds whatever SetCellTime last stored, or the default VcTime until it is called.
    /// </summary>
    public VcTime Time
    {
        get { return _timeSpan; }
    }
}
