/*
 * Converts Size and Point to and from text made of two hex integers, and draws one-pixel 3D
 * borders with fixed colors into a Graphics. Reading passes the string by ref, so the second parse
 * call works on whatever the first one left.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;

namespace TorsaRen.Extend
{
    /// <summary>图形 扩展接口
    /// </summary>
    public static class ExDrawing
    {
        public const int cPointStrLen = 16;
        public const int cSizeStrLen = 16;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String SizeToStr(System.Drawing.Size Value)
        {
            return ExConvertHex.GetHexStr(Value.Width) + ExConvertHex.GetHexStr(Value.Height);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String PointToStr(System.Drawing.Point Value)
        {
            return ExConvertHex.GetHexStr(Value.X) + ExConvertHex.GetHexStr(Value.Y);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Size GetSizeFromStr(string S)
        {
            // C# evaluates arguments left to right, so the first value read becomes Width and the
            // second Height, the same order SizeToStr writes them.
            return new Size(ExConvertHex.TryCutInt32(ref S, 0), ExConvertHex.TryCutInt32(ref S, 0));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point GetPointFromStr(string S)
        {
            return new Point(ExConvertHex.TryCutInt32(ref S, 0), ExConvertHex.TryCutInt32(ref S, 0));
        }
        /// <summary>绘制凸起的边框
        /// </summary>
        /// <param name="rect">要绘制的边框位置</param>
        /// <param name="g">当前GDI绘图对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawBorder_3D_Protruding(System.Drawing.Rectangle rect, Graphics g)
        {
            // Lines start at the Graphics origin; rect supplies only Width and Height, not its
            // position. Top and left are white, the bottom and right are black on the outer edge
            // with SlateGray one pixel inside. For a 100×20 rect, black runs along y = 19 and x =
            // 99, and SlateGray along y = 18 and x = 98.
            Pen P = new Pen(Color.White, 1);
            g.DrawLine(P, 0, 0, 0, rect.Height - 2);
            g.DrawLine(P, 0, 0, rect.Width - 2, 0);
            P = new Pen(Color.SlateGray, 1);
            g.DrawLine(P, 1, rect.Height - 2, rect.Width - 2, rect.Height - 2);
            g.DrawLine(P, rect.Width - 2, 1, rect.Width - 2, rect.Height - 2);
            P = new Pen(Color.Black, 1);
            g.DrawLine(P, 0, rect.Height - 1, rect.Width - 1, rect.Height - 1);
            g.DrawLine(P, rect.Width - 1, 0, rect.Width - 1, rect.Height - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DrawBorder_3D_Concave(System.Drawing.Rectangle rect, Graphics g)
        {
            // Reversed shading: SlateGray on top and left, white on the outer bottom and right,
            // with no inner line.
            Pen P = new Pen(Color.SlateGray, 1);
            g.DrawLine(P, 0, 0, 0, rect.Height - 2);
            g.DrawLine(P, 0, 0, rect.Width - 2, 0);
            P = new Pen(Color.White, 1);
            g.DrawLine(P, 0, rect.Height - 1, rect.Width - 1, rect.Height - 1);
            g.DrawLine(P, rect.Width - 1, 0, rect.Width - 1, rect.Height - 1);
        }
    }
}
