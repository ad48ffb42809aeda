/*
 * A text cell that draws itself with a bold two-pixel border and bold centred text, at the
 * position and size set by its caller.
 */
using System.Drawing;
using CalnoVia.MINEREX.Model;

class TextCell : ITextItem
{
    public string Text
    {
        get;
        set;
    }

    public bool Visible
    {
        get;
        set;
    }

    public Point Location
    {
        get;
        set;
    }

    public Size Size
    {
        get;
        set;
    }

    protected int GetX()
    {
        return Location.X;
    }

    protected int GetY()
    {
        return Location.Y;
    }

    public void Draw(Graphics graphics)
    {
        Rectangle rect = new Rectangle(GetX(), GetY(), Size.Width, Size.Height);
        graphics.DrawRectangle(GridPaint.BoldBlackPen, rect);
        // The font is sized for two lines with no config, so a 40-pixel cell gets 20 × 0.7 = 14.
        graphics.DrawString(Text, new Font("微软雅黑", GridPaint.ComputeFontSize(null, rect.Height, 2), FontStyle.Bold), new SolidBrush(Color.Black), rect, GridPaint.CenteredFormat);
    }
}
