/*
 * Converts between font representations for printing: it maps point sizes to named sizes, measures
 * a font's rendered pixel height, parses a pipe-separated descriptor back into a Font, and labels
 * a font's style. The methods are independent static helpers whose only shared state is the size
 * table in dict.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace View.ClientUI.Class.Print
{
    /// <summary>
    /// 字体大小和磅转换
    /// </summary>
    public class FontHelper
    {
        /// <summary>
        /// 磅
        /// </summary>
        public static Dictionary<float, string> dict = new Dictionary<float, string>
        {
            {42, "初号"},
            {36, "小初"},
            {26, "一号"},
            {24, "小一"},
            {22, "二号"},
            {18, "小二"},
            {16, "三号"},
            {15, "小三"},
            {14, "四号"},
            {12, "小四"},
            {10.5f, "五号"},
            {9, "小五"},
            {7.5f, "六号"},
            {6.5f, "七号"},
            {5.5f, "八号"},
            {5, "九号"}
        };

        public static string GetFontName(float fontsize)
        {
            // Pairs each table size with its distance from fontsize, sorts by that distance and
            // keeps the nearest entry.
            var fit = dict.Select(item =>
                new KeyValuePair<float, float>(item.Key, Math.Abs(item.Key - fontsize)))
                .OrderBy(item => item.Value).FirstOrDefault();
            // Only a match within 0.5 points gets a name: 10.3 is 0.2 from 10.5 and maps to its
            // entry, while 11 is exactly 0.5 from 10.5 and returns "11".
            if (fit.Value < 0.5) return dict[fit.Key];
            return fontsize.ToString();
        }
        
        public static int GetFontPx(Font font)
        {
            using (Button btn = new Button())
            using (Graphics g = btn.CreateGraphics())
            {
                // Measures one CJK character on the screen graphics of a throwaway Button and
                // truncates the height to whole pixels.
                int size = (int)g.MeasureString("一", font, int.MaxValue).Height;
                return size;
            }
        }

        public static Font GetFont(string str)
        {
            // Expects name|size|bold|italic, where a flag of "1" turns that style on; for example
            // "宋体|12|1|0" gives 12-point bold.
            string[] strs = str.Split(new char[] { '|' });
            if (strs.Length == 4)
            {
                // float.Parse reads the size in the current culture, and an unparsable size lands
                // in the fallback below.
                try
                {
                    if (strs[2] == "1" || strs[3] == "1")
                    {
                        if (strs[2] == "1" && strs[3] != "1")
                            return new Font(strs[0], float.Parse(strs[1]), FontStyle.Bold);
                        else if (strs[2] != "1" && strs[3] == "1")
                            return new Font(strs[0], float.Parse(strs[1]), FontStyle.Italic);
                        else return new Font(strs[0], float.Parse(strs[1]), FontStyle.Bold | FontStyle.Italic);
                    }
                    else return new Font(strs[0], float.Parse(strs[1]));
                }
                catch (Exception)
                {
                    //couldn't parse!
                    return new Font("宋体", 10.5f);
                }
            }
            else
            {
                // parse error
                return new Font("宋体", 10.5f);
            }
        }

        public static string GetFontShape(Font font)
        {
            string b = "";
            // The four tests cover every bold/italic combination, so b is always replaced.
            if (font.Bold == true && font.Italic == false) { b = "加粗"; }
            if (font.Bold == false && font.Italic == false) { b = "普通"; }
            if (font.Bold == false && font.Italic == true) { b = "倾斜"; }
            if (font.Bold == true && font.Italic == true) { b = "加粗倾斜"; }

            return b;
        }
    }
}
