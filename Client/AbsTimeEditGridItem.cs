/*
 * A label that serves as one selectable time cell in an edit grid. It exposes its Location, Size
 * and Visible through ITimedItem and keeps the VcTime it stands for. When selected it shows a
 * check mark. Its background switches between the Common rule colour from the VcViewColorConfig
 * passed in and a grey while disabled. Selection changes go to a single handler stored by
 * SetSelectChanged, and a separate flag is kept by SetFlagged and read by IsFlagged.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System;
using System.Drawing;
using System.Windows.Forms;

class AbsTimeEditGridItem : Label, ITimedItem
{
    #region ITimedItem 成员

    /// <summary>
    /// Explicit implementations forward to the Control members, so the grid can place the item
    /// through the interface without hiding the label's own properties.
    /// </summary>
    Point ITimedItem.Location
    {
        get { return base.Location; }
        set { base.Location = value; }
    }

    Size ITimedItem.Size
    {
        get { return base.Size; }
        set { base.Size = value; }
    }

    bool ITimedItem.Visible
    {
        get { return base.Visible; }
        set { base.Visible = value; }
    }

    #endregion

    public VcTime Time
    {
        get { return vcTime; }
    }

    private bool IsSelected;

    private VcViewColorConfig vcViewColorConfig;

    private VcTime vcTime;

    private EventHandler<EventArgs<bool>> onSelectChanged;

    public AbsTimeEditGridItem(VcViewColorConfig vcViewColorConfig, VcTime vcTime)
    {
        // The config must be stored before the BackColor line below, which reads it through
        // GetColorConfig.
        setConfig(vcViewColorConfig);
        setTime(vcTime);
        this.AutoSize = false;
        this.TextAlign = ContentAlignment.MiddleCenter;
        this.BackColor = GetColorConfig().RuleToColor(AbsRule.Common);
        this.ForeColor = System.Drawing.Color.Black;
        this.Font = new Font(this.Font, FontStyle.Bold);
        this.BorderStyle = BorderStyle.Fixed3D;
        this.Cursor = Cursors.Arrow;

        EnabledChanged += new EventHandler(label1_EnabledChanged);
    }

    /// <summary>
    /// Disabled cells are greyed; re-enabling restores the Common rule colour.
    /// </summary>
    void label1_EnabledChanged(object sender, EventArgs e)
    {
        if (this.Enabled)
            this.BackColor = GetColorConfig().RuleToColor(AbsRule.Common);
        else
            this.BackColor = SystemColors.ControlLight;
    }

    public VcViewColorConfig GetColorConfig()
    {
        return vcViewColorConfig;
    }

    private void setConfig(VcViewColorConfig config)
    {
        vcViewColorConfig = config;
    }

    private void setTime(VcTime time)
    {
        vcTime = time;
    }

    public bool IsSelect()
    {
        return IsSelected;
    }

    public void Select(bool selected)
    {
        // Only a change of requested state does anything, and a disabled item cannot become
        // selected. Select(true) on a disabled, unselected item leaves IsSelected false, clears
        // the text and still passes false to the handler.
        if (!(this.IsSelected == selected))
        {
            this.IsSelected = selected && Enabled;
            this.Text = IsSelected ? "√" : null;
            if (GetSelectChanged() != null)
                GetSelectChanged()(this, new EventArgs<bool>(this.IsSelected));
        }
    }

    public EventHandler<EventArgs<bool>> GetSelectChanged()
    {
        return onSelectChanged;
    }

    public void SetSelectChanged(EventHandler<EventArgs<bool>> value)
    {
        // Replaces any earlier handler rather than adding to it.
        onSelectChanged = value;
    }

    private bool _selectedEnabled = false;

    public bool IsFlagged()
    {
        return this._selectedEnabled;
    }

    public void SetFlagged(bool value)
    {
        this._selectedEnabled = value;
    }
}
