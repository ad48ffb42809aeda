/*
 * A painted grid cell tied to a VcTime that draws a thin border with the time's text centred in
 * its rectangle. Subclasses override Paint to draw other content in the same frame.
 */
using CalnoVia.MINEREX.Model;
using System.Drawing;

class TimeCell : ITimedItem
{
    private VcTime vcTime;

    #region ITimedItem 成员

    public Color BackColor { get; set; }

    public VcTime Time
    {
        get { return vcTime; }
    }

    public bool Visible { get; set; }

    public Point Location { get; set; }

    public Size Size { get; set; }

    #endregion

    public void SetTime(VcTime vcTime)
    {
        this.vcTime = vcTime;
    }

    protected int GetX()
    {
        return Location.X;
    }

    protected int GetY()
    {
        return Location.Y;
    }

    public virtual void Paint(Graphics graphics)
    {
        Rectangle rect = new Rectangle(GetX(), GetY(), Size.Width, Size.Height);
        graphics.DrawRectangle(GridPaint.BlackPen, rect);
        // SetTime must be called before painting, because Time is read here. The font is sized as
        // for two lines with no config.
        graphics.DrawString(this.Time.ToString(), new Font("微软雅黑", GridPaint.ComputeFontSize(null, rect.Height, 2), FontStyle.Regular), new SolidBrush(Color.Black), rect, GridPaint.CenteredFormat);
    }
}
