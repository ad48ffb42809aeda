using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// A DataGridView that shows runs of equal cells in the columns named in MergeColumnNames as
    /// one cell, and can put a header spanning several columns above their own headers.
    /// </summary>
    public class RowMergeView : DataGridView
    {
        /// <summary>
        /// The text over a run of columns and the first and last column of the run.
        /// </summary>
        private class SpanInfo
        {
            public string Text;
            public int Left;
            public int Right;
        }

        private readonly Dictionary<int, SpanInfo> spanInfos = new Dictionary<int, SpanInfo>();

        /// <summary>
        /// 需要合并相同单元格的列名
        /// </summary>
        public List<string> MergeColumnNames { get; set; }

        /// <summary>
        /// 合并列头的背景色
        /// </summary>
        public Color MergeColumnHeaderBackColor { get; set; } = SystemColors.Control;

        /// <summary>
        /// 从第colIndex列起的colCount列上加一个共同的列头
        /// </summary>
        public void AddSpanHeader(int colIndex, int colCount, string text)
        {
            for (int i = colIndex; i < colIndex + colCount; i++)
                spanInfos[i] = new SpanInfo { Text = text, Left = colIndex, Right = colIndex + colCount - 1 };
            this.Invalidate();
        }

        /// <summary>
        /// 清除所有合并列头
        /// </summary>
        public void ClearSpanInfo()
        {
            spanInfos.Clear();
            this.Invalidate();
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex > -1 && spanInfos.ContainsKey(e.ColumnIndex))
            {
                PaintSpanHeader(e);
                e.Handled = true;
            }
            else if (e.RowIndex > -1 && e.ColumnIndex > -1 && MergeColumnNames != null && MergeColumnNames.Contains(this.Columns[e.ColumnIndex].Name))
            {
                PaintMergedCell(e);
                e.Handled = true;
            }
            base.OnCellPainting(e);
        }

        private void PaintSpanHeader(DataGridViewCellPaintingEventArgs e)
        {
            SpanInfo span = spanInfos[e.ColumnIndex];
            Rectangle cell = e.CellBounds;
            int half = cell.Height / 2;
            using (Brush back = new SolidBrush(MergeColumnHeaderBackColor))
            using (Brush fore = new SolidBrush(this.ColumnHeadersDefaultCellStyle.ForeColor))
            using (Pen grid = new Pen(this.GridColor))
            {
                e.Graphics.FillRectangle(back, cell);

                // The span text is drawn centred over the whole run; each cell paints only its part.
                int spanLeft = cell.Left;
                for (int i = e.ColumnIndex - 1; i >= span.Left; i--)
                    if (this.Columns[i].Visible) spanLeft -= this.Columns[i].Width;
                int spanWidth = 0;
                for (int i = span.Left; i <= span.Right && i < this.Columns.Count; i++)
                    if (this.Columns[i].Visible) spanWidth += this.Columns[i].Width;
                StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                Font font = e.CellStyle.Font ?? this.Font;
                e.Graphics.DrawString(span.Text, font, fore, new RectangleF(spanLeft, cell.Top, spanWidth, half), format);
                e.Graphics.DrawString(Convert(e.FormattedValue), font, fore, new RectangleF(cell.Left, cell.Top + half, cell.Width, cell.Height - half), format);

                e.Graphics.DrawLine(grid, cell.Left, cell.Top + half, cell.Right, cell.Top + half);
                e.Graphics.DrawLine(grid, cell.Left, cell.Bottom - 1, cell.Right, cell.Bottom - 1);
                if (e.ColumnIndex == span.Right)
                    e.Graphics.DrawLine(grid, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom);
                else
                    e.Graphics.DrawLine(grid, cell.Right - 1, cell.Top + half, cell.Right - 1, cell.Bottom);
            }
        }

        private void PaintMergedCell(DataGridViewCellPaintingEventArgs e)
        {
            string value = Convert(e.Value);
            // Count the equal cells above and below this one.
            int up = 0;
            for (int i = e.RowIndex - 1; i >= 0 && Convert(this.Rows[i].Cells[e.ColumnIndex].Value) == value; i--)
                up++;
            int down = 0;
            for (int i = e.RowIndex + 1; i < this.Rows.Count && Convert(this.Rows[i].Cells[e.ColumnIndex].Value) == value; i++)
                down++;

            Rectangle cell = e.CellBounds;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (Brush back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor))
            using (Brush fore = new SolidBrush(selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor))
            using (Pen grid = new Pen(this.GridColor))
            {
                e.Graphics.FillRectangle(back, cell);

                // The text is drawn centred over the whole run; each cell paints only its part.
                int top = cell.Top;
                for (int i = 1; i <= up; i++)
                    top -= this.Rows[e.RowIndex - i].Height;
                int height = 0;
                for (int i = e.RowIndex - up; i <= e.RowIndex + down; i++)
                    height += this.Rows[i].Height;
                StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                e.Graphics.DrawString(value, e.CellStyle.Font ?? this.Font, fore, new RectangleF(cell.Left, top, cell.Width, height), format);

                e.Graphics.DrawLine(grid, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom);
                if (down == 0)
                    e.Graphics.DrawLine(grid, cell.Left, cell.Bottom - 1, cell.Right, cell.Bottom - 1);
            }
        }

        private static string Convert(object value)
        {
            return value == null ? "" : value.ToString();
        }
    }
}
