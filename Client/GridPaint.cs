/*
 * Shared drawing helpers for the schedule grid cells: common pens, a StringFormat centred both
 * ways, font sizing from a view config and a height, light-and-dark border lines, and three status
 * images read from embedded resources. The Set...Img methods load the images on their first call
 * and draw them on later calls.
 */
using System;
using CalnoVia.MINEREX.Model;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;


class GridPaint
{
    public static Pen BlackPen = new Pen(Color.Black);

    public static Pen BoldBlackPen = new Pen(Color.Black, 2.0f);

    /// <summary>
    /// 单元格的背景色
    /// </summary>
    public static Color BackgroundColor = Color.AliceBlue;

    private static Image fixedActImg;

    private static Image lockedByActImg;

    private static Image lockedByEntityImg;

    /// <summary>
    /// 通用文字对齐方式
    /// </summary>
    public static StringFormat CenteredFormat = new StringFormat();
    static GridPaint()
    {
        CenteredFormat.Alignment = StringAlignment.Center;
        CenteredFormat.LineAlignment = StringAlignment.Center;
    }

    /// <summary>
    /// 根据正文的字体大小配置，控件高度和显示的文字线数计算最适合的字体大小
    /// </summary>
    /// <param name="config">显示配置</param>
    /// <param name="height">控件高度</param>
    /// <param name="textline">文字线数</param>
    /// <returns></returns>
    public static float ComputeFontSize(VcViewConfig config, double height, int textline)
    {
        // Each text line gets an equal share of the height, scaled by 0.3 plus the configured
        // adjustment and floored at 5. For height 60 and two lines with no config, this gives 30 ×
        // (0.3 + 0.4) = 21. With FontSizeCfg 10 the factor is 0.5, giving 15.
        float size = (float)height / textline;
        float adjust = config == null ? 0.4f : config.FontSizeCfg / 50f;
        float result = size * (0.3f + adjust);

        if (result > 5f)
            return result;
        return 5f;
    }

    public static Font ComputeFittingFont(Control control, VcViewConfig config)
    {
        // Only this fraction of the control height counts as room for text. FontSizeCfg 15 gives
        // 0.2 + 0.6 = 0.8, the same as no config, so a 100-pixel control allows 80 pixels.
        float ratio = config == null ? 0.8f : 0.2f + config.FontSizeCfg / 25f;
        RectangleF layoutRect = new RectangleF(0, 0, control.Width, control.Height * ratio);
        string text = control.Text;

        Graphics g = control.CreateGraphics();
        var f = control.Font;
        // Shrinks one point at a time until the wrapped text fits or the size reaches one point;
        // the style of the original font is lost after the first step.
        while (f.Size > 1f && g.MeasureString(text, f, (int)layoutRect.Width).Height > layoutRect.Height)
            f = new Font(control.Font.Name, f.Size - 1);
        g.Dispose();
        return f;
    }

    public static void DrawBorder(ITimedItem ctrl, Graphics graphics, BorderLocationEnum locationEnum)
    {
        // Lines use coordinates local to the item, with the far edges at Width − 1 and Height − 1
        // so they fall on the last pixel inside. Left and top are white, right and bottom black,
        // and each edge is drawn only if its flag is set in locationEnum.
        Rectangle rectangle = new Rectangle(0, 0, ctrl.Size.Width, ctrl.Size.Height);
        Pen p = new Pen(System.Drawing.Color.White, 1f);
        if ((locationEnum & BorderLocationEnum.Left) > 0)
            graphics.DrawLine(p, 0, 0, 0, rectangle.Height - 1);
        if ((locationEnum & BorderLocationEnum.Top) > 0)
            graphics.DrawLine(p, 0, 0, rectangle.Width - 1, 0);
        p = new Pen(System.Drawing.Color.Black, 1f);
        if ((locationEnum & BorderLocationEnum.Right)>0)
            graphics.DrawLine( p, rectangle.Width - 1, 0, rectangle.Width - 1, rectangle.Height - 1);
        if ((locationEnum & BorderLocationEnum.Bottom) > 0)
            graphics.DrawLine(p, 0, rectangle.Height - 1, rectangle.Width - 1, rectangle.Height - 1);

    }

    private static void LoadImages()
    {
        Assembly caller = Assembly.GetExecutingAssembly();
        string callingDomainName = caller.FullName;
        // The simple assembly name is the full name up to its first comma, so an assembly called
        // App looks for App.res.minerex.fixedact.gif and the two other files under the same
        // prefix.
        string callingDomainAssemblyName = callingDomainName.Substring(0, callingDomainName.IndexOf(','));
        string basePath = callingDomainAssemblyName + ".res.minerex.";
        fixedActImg = Image.FromStream(caller.GetManifestResourceStream(basePath + "fixedact.gif"));
        lockedByActImg = Image.FromStream(caller.GetManifestResourceStream(basePath + "lockedbyact.gif"));
        lockedByEntityImg = Image.FromStream(caller.GetManifestResourceStream(basePath + "lockedbyentity.gif"));
    }

    public static void SetFixedActImg(Control ctrl, Graphics g)
    {
        // While the image is not loaded, the call fills all three image fields and returns without
        // drawing; later calls draw at (2, 2).
        if (fixedActImg == null)
        {
            LoadImages();
            return;
        }

        g.DrawImage(fixedActImg, 2, 2);
    }

    public static void SetLockedByActImg(Control ctrl, Graphics g, int height)
    {
        if (lockedByActImg == null)
        {
            LoadImages();
            return;
        }

        g.DrawImage(lockedByActImg, 2, height);
    }
    public static void SetLockedByEntityImg(Control ctrl, Graphics g, int height)
    {
        if (lockedByActImg == null)
        {
            LoadImages();
            return;
        }

        g.DrawImage(lockedByEntityImg, 2, height);
    }
}
