// Stand-in for Aspose.Cells.Style, Font and FontSetting (a paid library): the alignment, wrapping, font and
// border of a cell, turned into shared NPOI cell styles and fonts on save.
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Style
    {
        private Font font = new Font();

        /// <summary>
        /// Left unset, the cell keeps Excel's general alignment.
        /// </summary>
        public TextAlignmentType? HorizontalAlignment { get; set; }

        public TextAlignmentType? VerticalAlignment { get; set; }

        public bool IsTextWrapped { get; set; }

        /// <summary>
        /// A thin line on all four sides of the cell.
        /// </summary>
        public bool IsBordered { get; set; }

        public Font Font
        {
            get { return this.font; }
        }
    }

    public class Font
    {
        private bool? isBold;

        /// <summary>
        /// Left null, the workbook's default font name is used.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Size in points; left at 0, the workbook's default size is used.
        /// </summary>
        public int Size { get; set; }

        public bool IsBold
        {
            get { return this.isBold == true; }
            set { this.isBold = value; }
        }

        /// <summary>
        /// Whether IsBold was set, so that a run of characters can keep the weight of its cell.
        /// </summary>
        internal bool IsBoldSet
        {
            get { return this.isBold.HasValue; }
        }
    }

    /// <summary>
    /// A run of characters in a cell and its font. What the font leaves unset comes from the cell's font.
    /// </summary>
    public class FontSetting
    {
        private int startIndex;
        private int length;
        private Font font = new Font();

        internal FontSetting(int startIndex, int length)
        {
            this.startIndex = startIndex;
            this.length = length;
        }

        internal int StartIndex
        {
            get { return this.startIndex; }
        }

        internal int Length
        {
            get { return this.length; }
        }

        public Font Font
        {
            get { return this.font; }
        }
    }

    /// <summary>
    /// One NPOI style per distinct cell look and one NPOI font per distinct font, as a workbook holds only a
    /// few thousand of each.
    /// </summary>
    internal class StyleCache
    {
        private IWorkbook book;
        private Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
        private Dictionary<string, IFont> fonts = new Dictionary<string, IFont>();

        public StyleCache(IWorkbook book)
        {
            this.book = book;
        }

        /// <summary>
        /// The font of a run: its own settings where set, else those of the cell's font (which may be null).
        /// </summary>
        public IFont GetFont(Font font, Font cellFont)
        {
            string name = font.Name ?? (cellFont == null ? null : cellFont.Name);
            int size = font.Size > 0 ? font.Size : (cellFont == null ? 0 : cellFont.Size);
            bool bold = font.IsBoldSet ? font.IsBold : (cellFont != null && cellFont.IsBold);
            string key = name + "|" + size + "|" + bold;
            IFont result;
            if (!this.fonts.TryGetValue(key, out result))
            {
                result = this.book.CreateFont();
                if (name != null)
                    result.FontName = name;
                if (size > 0)
                    result.FontHeightInPoints = size;
                result.IsBold = bold;
                this.fonts.Add(key, result);
            }
            return result;
        }

        public ICellStyle GetStyle(Style style)
        {
            string key = style.HorizontalAlignment + "|" + style.VerticalAlignment + "|" + style.IsTextWrapped + "|" + style.IsBordered
                + "|" + style.Font.Name + "|" + style.Font.Size + "|" + style.Font.IsBold;
            ICellStyle result;
            if (!this.styles.TryGetValue(key, out result))
            {
                result = this.book.CreateCellStyle();
                switch (style.HorizontalAlignment)
                {
                    case TextAlignmentType.Center: result.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center; break;
                    case TextAlignmentType.Left: result.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left; break;
                    case TextAlignmentType.Right: result.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right; break;
                }
                switch (style.VerticalAlignment)
                {
                    case TextAlignmentType.Center: result.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center; break;
                    case TextAlignmentType.Top: result.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top; break;
                    case TextAlignmentType.Bottom: result.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom; break;
                }
                result.WrapText = style.IsTextWrapped;
                if (style.IsBordered)
                {
                    result.BorderTop = BorderStyle.Thin;
                    result.BorderBottom = BorderStyle.Thin;
                    result.BorderLeft = BorderStyle.Thin;
                    result.BorderRight = BorderStyle.Thin;
                }
                result.SetFont(this.GetFont(style.Font, null));
                this.styles.Add(key, result);
            }
            return result;
        }
    }
}
