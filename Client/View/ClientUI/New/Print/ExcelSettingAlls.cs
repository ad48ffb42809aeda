/*
 * Holds fixed layout presets for Excel print output: fonts for three header levels and three
 * content levels, plus row heights and column widths. A static constructor runs once, before first
 * use of ExcelSettingAlls, and fills the shared AllSetting dictionary with five ExcelSetting
 * entries keyed by ExcelSettingType. AllSetting and the A3 and A4 size fields are public mutable
 * statics, so any change to them is seen by every later reader. ExcelSetting and MyFont are plain
 * property bags.
 */
using System.Collections.Generic;

namespace View.ClientUI.New.Print
{
    public class ExcelSettingAlls
    {
        /// <summary>
        /// A3 limits: minimum width and height are 20, and the default width is 30.
        /// </summary>
        public static double A3MinWidth = 20;
        public static double A3DefaultWidth = 30;
        public static double A3MinHeight = 20;

        /// <summary>
        /// For A4, the default width equals the minimum width, 20.
        /// </summary>
        public static double A4MinWidth = 20;
        public static double A4DefaultWidth = 20;
        public static double A4MinHeight = 20;

        /// <summary>
        /// Only the five types assigned in the static constructor are present at start. Reading any
        /// other type through the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<ExcelSettingType,ExcelSetting> AllSetting = new Dictionary<ExcelSettingType, ExcelSetting>();
        /// <summary>
        /// The two full-page presets set PublicHeight to 0 and never set PublicWidth, so it keeps
        /// the double default of 0. The other three presets set PublicWidth to 2.
        /// </summary>
        static ExcelSettingAlls()
        {
            // Single A4 landscape: Header3Height equals CellHeight at 48, and cells are 21 wide
            // against 12 in the portrait preset.
            AllSetting[ExcelSettingType.单A4横向] = new ExcelSetting
            {
                SettingType = ExcelSettingType.单A4横向,
                Header1Font = new MyFont { Name = "微软雅黑", Size = 16, IsBold = true },
                Header2Font = new MyFont { Name = "微软雅黑", Size = 12 },
                Header3Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content1Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content2Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Content3Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Header1Height = 30,
                Header2Height = 20,
                Header3Height = 48,
                PublicHeight = 18,
                PublicWidth = 2,
                CellHeight = 48,
                CellWidth = 21,
                HeaderWidth = 15,
            };
            // Differs from the landscape preset only in Header3Height and CellHeight (43 each),
            // PublicHeight 16 and CellWidth 12. The fonts and HeaderWidth are the same.
            AllSetting[ExcelSettingType.单A4纵向] = new ExcelSetting
            {
                SettingType = ExcelSettingType.单A4纵向,
                Header1Font = new MyFont { Name = "微软雅黑", Size = 16, IsBold = true  },
                Header2Font = new MyFont { Name = "微软雅黑", Size = 12 },
                Header3Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content1Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content2Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Content3Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Header1Height = 30,
                Header2Height = 20,
                Header3Height = 43,
                PublicHeight = 16,
                PublicWidth = 2,
                CellHeight = 43,
                CellWidth = 12,
                HeaderWidth = 15,
            };
            //A3横向维度
            AllSetting[ExcelSettingType.全A3横向] = new ExcelSetting
            {
                SettingType = ExcelSettingType.全A3横向,
                Header1Font = new MyFont { Name = "微软雅黑", Size = 18, IsBold = true  },
                Header2Font = new MyFont { Name = "微软雅黑", Size = 16 },
                Header3Font = new MyFont { Name = "微软雅黑", Size = 15 },
                Content1Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content2Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Content3Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Header1Height = 25,
                Header2Height = 20,
                Header3Height = 18,
                PublicHeight = 0,
                CellHeight = 15,
                CellWidth = 26,
                HeaderWidth = 15,
            };
            //A4横向维度
            AllSetting[ExcelSettingType.全A4横向] = new ExcelSetting
            {
                SettingType = ExcelSettingType.全A4横向,
                Header1Font = new MyFont { Name = "微软雅黑", Size = 16, IsBold = true  },
                Header2Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Header3Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content1Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content2Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Content3Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Header1Height = 25,
                Header2Height = 20,
                Header3Height = 18,
                PublicHeight = 0,
                CellHeight = 15,
                CellWidth = 19,
                HeaderWidth = 10,
            };
            // Same fonts, header heights and cell width as the portrait preset, but CellHeight is
            // 40 instead of 43. HeaderWidth is 9.29, the only fractional size among the presets.
            AllSetting[ExcelSettingType.横向双排] = new ExcelSetting
            {
                SettingType = ExcelSettingType.横向双排,
                Header1Font = new MyFont { Name = "微软雅黑", Size = 16, IsBold = true },
                Header2Font = new MyFont { Name = "微软雅黑", Size = 12 },
                Header3Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content1Font = new MyFont { Name = "微软雅黑", Size = 10 },
                Content2Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Content3Font = new MyFont { Name = "微软雅黑", Size = 8 },
                Header1Height = 30,
                Header2Height = 20,
                Header3Height = 43,
                PublicHeight = 16,
                PublicWidth = 2,
                CellHeight = 40,
                CellWidth = 12,
                HeaderWidth = 9.29,
            };

        }
    }

    /// <summary>
    /// One layout preset. The three header heights are set separately from CellHeight, and the font
    /// properties stay null unless assigned, as in a hand-built instance.
    /// </summary>
    public class ExcelSetting
    {
        /// <summary>
        /// 模块名称
        /// </summary>
        public ExcelSettingType SettingType { get; set; }
        /// <summary>
        /// 第一标题字体
        /// </summary>
        public MyFont Header1Font { get; set; }
        /// <summary>
        /// 第二标题字体
        /// </summary>
        public MyFont Header2Font { get; set; }
        /// <summary>
        /// 第三标题字体
        /// </summary>
        public MyFont Header3Font { get; set; }
        /// <summary>
        /// 内容-段落1字体
        /// </summary>
        public MyFont Content1Font { get; set; }
        /// <summary>
        /// 内容-段落2字体
        /// </summary>
        public MyFont Content2Font { get; set; }
        /// <summary>
        /// 内容-段落3字体
        /// </summary>
        public MyFont Content3Font { get; set; }

        /// <summary>
        /// 第一标题高度
        /// </summary>
        public double Header1Height { get; set; }
        /// <summary>
        /// 第二标题高度
        /// </summary>
        public double Header2Height { get; set; }
        /// <summary>
        /// 第三标题高度
        /// </summary>
        public double Header3Height { get; set; }
        /// <summary>
        /// 标题单元格宽度
        /// </summary>
        public double HeaderWidth { get; set; }
        /// <summary>
        /// 单元格宽度
        /// </summary>
        public double CellWidth { get; set; }
        /// <summary>
        /// 单元格高度
        /// </summary>
        public double CellHeight { get; set; }
        /// <summary>
        /// 公共列高度
        /// </summary>
        public double PublicHeight { get; set; }
        /// <summary>
        /// 公共列宽度
        /// </summary>
        public double PublicWidth { get; set; }
    }
    /// <summary>
    /// Size is an int, so fractional point sizes cannot be expressed. IsBold defaults to false,
    /// which is why only the Header1Font entries set it.
    /// </summary>
    public class MyFont
    {
        /// <summary>
        /// 字体名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        public int Size { get; set; }
        /// <summary>
        /// 是否加粗
        /// </summary>
        public bool IsBold { get; set; }
    }
}
