/*
 * Draws a button caption as several stacked lines. On first paint, the designer Text is moved into
 * NewText and cleared, so the base button paints no caption. After each WM_PAINT, the lines of
 * NewText are drawn over the control, the first in bold at 11 points and the others at 10.
 * Location, Size and Visible are exposed to ITextItem by forwarding to the control's own
 * properties.
 */
using TorsaRen.Extend;
using System;
using System.Drawing;
using System.Windows.Forms;

class MultiLineButton : Button, ITextItem
{
    private string newText;

    protected override void OnSizeChanged(EventArgs e) => base.OnSizeChanged(e);
    public string NewText { get => newText; set => newText = value; }

    protected override void WndProc(ref Message m)
    {
        // base.WndProc runs first so the base paint, including OnPaint, finishes before the lines
        // are drawn on top; NewText stays null until OnPaint has copied Text into it.
        base.WndProc(ref m);
        if (NewText == null) return;

        if (m.Msg == ExWinFm.WM_PAINT)
        {
            // Empty entries are dropped, so a "\r\n" pair or a blank line never becomes an empty
            // row.
            var text = NewText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            var lineCount = text.Count();
            var g = CreateGraphics();

            // Each line gets an equal band of the height, rounded up. With Height 50 and three
            // lines, h is 17; the first band grows to 21 and the others shrink to 13, placing rows
            // at y 0, 21 and 34.
            var h = (int)Math.Ceiling((double)Height / lineCount);
            float curChY = 0;

            for (int i = 0; i < lineCount; i++)
            {
                var chT = text[i];
                var rectF = new RectangleF(0, curChY, Width, h);
                if (i == 0)
                {
                    rectF.Height += 4;
                    g.DrawString(chT, new Font(StringTable.StringTable.x18ZyIKtY(2302), 11, FontStyle.Bold), new SolidBrush(ForeColor), rectF, new StringFormat
                    {

                        FormatFlags = StringFormatFlags.FitBlackBox,
                        LineAlignment = lineCount == 1 ? StringAlignment.Center : StringAlignment.Far,
                        Alignment = StringAlignment.Center
                    });
                }
                else if (i == lineCount - 1)
                {
                    rectF.Height -= 4;
                    g.DrawString(chT, new Font(StringTable.StringTable.x18ZyIKtY(2302), 10), new SolidBrush(ForeColor), rectF, new StringFormat
                    {
                        FormatFlags = StringFormatFlags.NoWrap,
                        LineAlignment = StringAlignment.Near,
                        Alignment = StringAlignment.Center
                    });
                }
                else
                {
                    rectF.Height -= 4;

                    g.DrawString(chT, new Font(StringTable.StringTable.x18ZyIKtY(2302), 10), new SolidBrush(ForeColor), rectF, new StringFormat
                    {
                        FormatFlags = StringFormatFlags.NoWrap,
                        LineAlignment = StringAlignment.Center,
                        Alignment = StringAlignment.Center
                    });
                }
                // Advances by the adjusted height, so the 4 pixels added to the first line are
                // taken back from the later ones.
                curChY += rectF.Height;
            }
            g.Dispose();
        }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
        if (string.IsNullOrEmpty(NewText))
        {
            NewText = Text ?? "";
            Text = "";
        }

        base.OnPaint(pevent);
    }

    Point ITextItem.Location { get => Location; set => Location = value; }
    Size ITextItem.Size { get => Size; set => Size = value; }
    bool ITextItem.Visible { get => Visible; set => Visible = value; }

    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.BackColor = System.Drawing.SystemColors.Control;
        this.UseVisualStyleBackColor = false;
        this.ResumeLayout(false);

    }
}
