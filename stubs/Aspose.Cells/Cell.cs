// Stand-in for Aspose.Cells.Cell (a paid library): a value with a live Style and rich-text character runs,
// written to an NPOI cell on save.
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class Cell
    {
        private int row;
        private int column;
        private object value;
        private Style style;
        private List<FontSetting> characters;

        internal Cell(int row, int column)
        {
            this.row = row;
            this.column = column;
        }

        internal int Row
        {
            get { return this.row; }
        }

        internal int Column
        {
            get { return this.column; }
        }

        internal object Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Created on first use; changes to it show in the saved file.
        /// </summary>
        public Style Style
        {
            get
            {
                if (this.style == null)
                    this.style = new Style();
                return this.style;
            }
        }

        public void PutValue(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// The font of a run of the cell's text. Asking again for the same run gives the same setting, so
        /// its size, weight and name can be set one at a time.
        /// </summary>
        public FontSetting Characters(int startIndex, int length)
        {
            if (this.characters == null)
                this.characters = new List<FontSetting>();
            FontSetting setting = this.characters.Find(item => item.StartIndex == startIndex && item.Length == length);
            if (setting == null)
            {
                setting = new FontSetting(startIndex, length);
                this.characters.Add(setting);
            }
            return setting;
        }

        internal void WriteTo(IRow row, StyleCache styles)
        {
            ICell cell = row.GetCell(this.column) ?? row.CreateCell(this.column);
            string text = this.value as string;
            if (text != null && this.characters != null)
            {
                IRichTextString rich = row.Sheet.Workbook.GetCreationHelper().CreateRichTextString(text);
                foreach (FontSetting setting in this.characters)
                {
                    // A run reaching past the text is cut at its end; an empty run is skipped.
                    int end = Math.Min(text.Length, setting.StartIndex + setting.Length);
                    if (setting.StartIndex >= 0 && end > setting.StartIndex)
                        rich.ApplyFont(setting.StartIndex, end, styles.GetFont(setting.Font, this.style == null ? null : this.style.Font));
                }
                cell.SetCellValue(rich);
            }
            else if (text != null)
                cell.SetCellValue(text);
            else if (this.value is bool)
                cell.SetCellValue((bool)this.value);
            else if (this.value != null && !(this.value is Enum) && Convert.GetTypeCode(this.value) >= TypeCode.SByte && Convert.GetTypeCode(this.value) <= TypeCode.Decimal)
                cell.SetCellValue(Convert.ToDouble(this.value));
            else if (this.value != null)
                cell.SetCellValue(this.value.ToString());
            if (this.style != null)
                cell.CellStyle = styles.GetStyle(this.style);
        }
    }
}
