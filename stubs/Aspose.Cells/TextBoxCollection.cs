// Stand-in for Aspose.Cells.TextBoxCollection and TextBox (a paid library): text boxes over a sheet, written
// as NPOI text box shapes on save.
using System.Collections.Generic;
using NPOI.HSSF.Record;
using NPOI.HSSF.UserModel;
using NPOI.OpenXmlFormats.Dml;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public class TextBoxCollection
    {
        private List<TextBox> items = new List<TextBox>();

        public TextBox this[int index]
        {
            get { return this.items[index]; }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// A box whose top left is the top left of the cell, sized in pixels.
        /// </summary>
        public int Add(int upperLeftRow, int upperLeftColumn, int height, int width)
        {
            this.items.Add(new TextBox(upperLeftRow, upperLeftColumn, height, width));
            return this.items.Count - 1;
        }

        internal void WriteTo(IDrawing drawing, Cells cells)
        {
            foreach (TextBox box in this.items)
            {
                string text = box.Text ?? "";
                IClientAnchor anchor = Anchor(drawing, cells, box);
                HSSFPatriarch patriarch = drawing as HSSFPatriarch;
                if (patriarch != null)
                {
                    HSSFTextbox shape = (HSSFTextbox)patriarch.CreateTextbox(anchor);
                    shape.String = new HSSFRichTextString(text);
                    shape.HorizontalAlignment = box.TextHorizontalAlignment == TextAlignmentType.Center ? HorizontalTextAlignment.Center
                        : box.TextHorizontalAlignment == TextAlignmentType.Right ? HorizontalTextAlignment.Right : HorizontalTextAlignment.Left;
                    shape.VerticalAlignment = box.TextVerticalAlignment == TextAlignmentType.Center ? VerticalTextAlignment.Center
                        : box.TextVerticalAlignment == TextAlignmentType.Bottom ? VerticalTextAlignment.Bottom : VerticalTextAlignment.Top;
                    if (!box.LineFormat.IsVisible)
                        shape.LineStyle = LineStyle.None;
                    shape.IsNoFill = !box.FillFormat.IsVisible;
                }
                else
                {
                    XSSFTextBox shape = ((XSSFDrawing)drawing).CreateTextbox(anchor);
                    // Each line of the text is a paragraph of the shape.
                    string[] lines = text.Replace("\r\n", "\n").Split('\n');
                    shape.SetText(lines[0]);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        shape.AddNewTextParagraph(lines[i]);
                    }
                    foreach (XSSFTextParagraph paragraph in shape.TextParagraphs)
                    {
                        paragraph.TextAlign = box.TextHorizontalAlignment == TextAlignmentType.Center ? TextAlign.CENTER
                            : box.TextHorizontalAlignment == TextAlignmentType.Right ? TextAlign.RIGHT : TextAlign.LEFT;
                    }
                    shape.VerticalAlignment = box.TextVerticalAlignment == TextAlignmentType.Center ? VerticalAlignment.Center
                        : box.TextVerticalAlignment == TextAlignmentType.Bottom ? VerticalAlignment.Bottom : VerticalAlignment.Top;
                    if (!box.LineFormat.IsVisible)
                    {
                        NPOI.OpenXmlFormats.Dml.Spreadsheet.CT_ShapeProperties properties = shape.GetCTShape().spPr;
                        CT_LineProperties line = properties.IsSetLn() ? properties.ln : properties.AddNewLn();
                        line.solidFill = null;
                        line.noFill = new CT_NoFillProperties();
                    }
                    shape.IsNoFill = !box.FillFormat.IsVisible;
                }
            }
        }

        /// <summary>
        /// Turns the pixel size into the cell and the offset within it where the box ends.
        /// </summary>
        private static IClientAnchor Anchor(IDrawing drawing, Cells cells, TextBox box)
        {
            int column2 = box.Column;
            int dx2 = box.Width;
            while (dx2 >= cells.GetColumnWidthPixel(column2))
            {
                dx2 -= cells.GetColumnWidthPixel(column2);
                column2++;
            }
            int row2 = box.Row;
            int dy2 = box.Height;
            while (dy2 >= cells.GetRowHeightPixel(row2))
            {
                dy2 -= cells.GetRowHeightPixel(row2);
                row2++;
            }
            if (drawing is HSSFPatriarch)
            {
                // .xls offsets are fractions of the cell: 1/1024 of its width, 1/256 of its height.
                dx2 = dx2 * 1023 / cells.GetColumnWidthPixel(column2);
                dy2 = dy2 * 255 / cells.GetRowHeightPixel(row2);
            }
            else
            {
                // .xlsx offsets are EMUs, 9525 to a pixel.
                dx2 *= 9525;
                dy2 *= 9525;
            }
            return drawing.CreateAnchor(0, 0, dx2, dy2, box.Column, box.Row, column2, row2);
        }
    }

    public class TextBox
    {
        private int row;
        private int column;
        private int height;
        private int width;
        private LineFormat lineFormat = new LineFormat();
        private FillFormat fillFormat = new FillFormat();

        internal TextBox(int row, int column, int height, int width)
        {
            this.row = row;
            this.column = column;
            this.height = height;
            this.width = width;
        }

        internal int Row { get { return this.row; } }

        internal int Column { get { return this.column; } }

        internal int Height { get { return this.height; } }

        internal int Width { get { return this.width; } }

        public string Text { get; set; }

        /// <summary>
        /// Left unset, the text sits at the top left.
        /// </summary>
        public TextAlignmentType? TextHorizontalAlignment { get; set; }

        public TextAlignmentType? TextVerticalAlignment { get; set; }

        public LineFormat LineFormat
        {
            get { return this.lineFormat; }
        }

        public FillFormat FillFormat
        {
            get { return this.fillFormat; }
        }
    }

    /// <summary>
    /// The outline of a text box.
    /// </summary>
    public class LineFormat
    {
        private bool isVisible = true;

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }
    }

    /// <summary>
    /// The background of a text box.
    /// </summary>
    public class FillFormat
    {
        private bool isVisible = true;

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }
    }
}
