/*
 * Two TimeCell variants that draw free text instead of a time, sizing the font from their view
 * config and the number of lines in the text. They differ only in the character used to count
 * lines: one splits on line feeds, the other on carriage returns.
 */
using System;
using System.Drawing;
using CalnoVia.MINEREX.Model;

class NewlineTextCell : TimeCell
{
    private string _text;

    private VcViewConfig _VcViewCfg;

    public string GetContent()
    {
        return _text;
    }

    public void SetContent(string value)
    {
        _text = value;
    }

    public VcViewConfig GetViewConfig()
    {
        return _VcViewCfg;
    }

    public void SetViewConfig(VcViewConfig value)
    {
        _VcViewCfg = value;
    }

    public override void Paint(Graphics graphics)
    {
        Rectangle rect = new Rectangle(GetX(), GetY(), Size.Width, Size.Height);
        graphics.DrawRectangle(GridPaint.BlackPen, rect);
        // Null or empty content leaves only the border drawn.
        if (!string.IsNullOrEmpty(GetContent()))
        {
            // A string with n line feeds counts as n + 1 lines. "A\nB" in a 60-pixel cell gives 30
            // per line and, with no config, a 21-point font.
            int lineNum = GetContent().Split('\n').Length;
            graphics.DrawString(
                GetContent(),
                new Font("微软雅黑", GridPaint.ComputeFontSize(GetViewConfig(), rect.Height, lineNum), FontStyle.Regular),
                new SolidBrush(Color.Black), rect, GridPaint.CenteredFormat);
        }
    }
}

class CarriageReturnTextCell : TimeCell
{
    private string _text;

    private VcViewConfig _VcViewCfg;

    public string GetContent()
    {
        return _text;
    }

    public void SetContent(string value)
    {
        _text = value;
    }

    public VcViewConfig GetViewConfig()
    {
        return _VcViewCfg;
    }

    public void SetViewConfig(VcViewConfig value)
    {
        _VcViewCfg = value;
    }

    public override void Paint(Graphics graphics)
    {
        Rectangle rect = new Rectangle(GetX(), GetY(), Size.Width, Size.Height);
        graphics.DrawRectangle(GridPaint.BlackPen, rect);
        if (!string.IsNullOrEmpty(GetContent()))
        {
            // This variant counts carriage returns instead, so "A\r\nB" counts as two lines while
            // "A\nB" counts as one.
            int lineNum = GetContent().Split('\r').Length;
            graphics.DrawString(
                GetContent(),
                new Font("微软雅黑", GridPaint.ComputeFontSize(GetViewConfig(), rect.Height, lineNum), FontStyle.Regular),
                new SolidBrush(Color.Black), rect, GridPaint.CenteredFormat);
        }
    }
}
