// Stand-in for Aspose.Cells.Cells (a paid library): the cells, merges, row heights and column widths of a
// sheet, read from and written to an NPOI sheet.
using System;
using System.Collections.Generic;
using System.Data;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    public class Cells
    {
        /// <summary>
        /// Height in points of a row whose height was not set.
        /// </summary>
        private const double DefaultRowHeight = 12.75;

        /// <summary>
        /// Width in characters of a column whose width was not set.
        /// </summary>
        private const double DefaultColumnWidth = 8.43;

        private Dictionary<long, Cell> cells = new Dictionary<long, Cell>();
        private Dictionary<int, double> rowHeights = new Dictionary<int, double>();
        private Dictionary<int, double> columnWidths = new Dictionary<int, double>();
        private List<CellRangeAddress> merges = new List<CellRangeAddress>();

        public Cell this[int row, int column]
        {
            get
            {
                long key = ((long)row << 16) | (uint)column;
                Cell cell;
                if (!this.cells.TryGetValue(key, out cell))
                {
                    cell = new Cell(row, column);
                    this.cells.Add(key, cell);
                }
                return cell;
            }
        }

        /// <summary>
        /// Index of the last row that holds a value, -1 when none does.
        /// </summary>
        public int MaxDataRow
        {
            get
            {
                int max = -1;
                foreach (Cell cell in this.cells.Values)
                {
                    if (cell.Value != null && cell.Row > max)
                        max = cell.Row;
                }
                return max;
            }
        }

        /// <summary>
        /// Index of the last row that holds a cell, with or without a value.
        /// </summary>
        public int MaxRow
        {
            get
            {
                int max = -1;
                foreach (Cell cell in this.cells.Values)
                {
                    if (cell.Row > max)
                        max = cell.Row;
                }
                return max;
            }
        }

        /// <summary>
        /// Index of the last column that holds a cell, with or without a value.
        /// </summary>
        public int MaxColumn
        {
            get
            {
                int max = -1;
                foreach (Cell cell in this.cells.Values)
                {
                    if (cell.Column > max)
                        max = cell.Column;
                }
                return max;
            }
        }

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            this.merges.Add(new CellRangeAddress(firstRow, firstRow + totalRows - 1, firstColumn, firstColumn + totalColumns - 1));
        }

        /// <summary>
        /// Height in points.
        /// </summary>
        public void SetRowHeight(int row, double height)
        {
            this.rowHeights[row] = height;
        }

        /// <summary>
        /// Width in characters of the default font.
        /// </summary>
        public void SetColumnWidth(int column, double width)
        {
            this.columnWidths[column] = width;
        }

        public double GetColumnWidth(int column)
        {
            double width;
            return this.columnWidths.TryGetValue(column, out width) ? width : DefaultColumnWidth;
        }

        public int GetRowHeightPixel(int row)
        {
            double height;
            if (!this.rowHeights.TryGetValue(row, out height))
                height = DefaultRowHeight;
            return (int)Math.Round(height * 96 / 72);
        }

        /// <summary>
        /// A character is 7 pixels wide, and a visible column has 5 pixels of padding.
        /// </summary>
        public int GetColumnWidthPixel(int column)
        {
            double width = this.GetColumnWidth(column);
            return width <= 0 ? 0 : (int)Math.Round(width * 7 + 5);
        }

        /// <summary>
        /// Copies a block of values into a table. With exportColumnName the first row of the block names
        /// the columns (a blank or repeated title becomes "ColumnN") and is not copied as data.
        /// </summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            DataTable table = new DataTable();
            for (int c = 0; c < totalColumns; c++)
            {
                string name = exportColumnName ? Convert.ToString(this.ValueAt(firstRow, firstColumn + c)) : null;
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                    name = "Column" + (c + 1);
                table.Columns.Add(name, typeof(object));
            }
            for (int r = exportColumnName ? 1 : 0; r < totalRows; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < totalColumns; c++)
                {
                    row[c] = this.ValueAt(firstRow + r, firstColumn + c) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private object ValueAt(int row, int column)
        {
            Cell cell;
            return this.cells.TryGetValue(((long)row << 16) | (uint)column, out cell) ? cell.Value : null;
        }

        internal void Load(ISheet sheet)
        {
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                foreach (ICell cell in row.Cells)
                {
                    object value = ReadValue(cell, cell.CellType);
                    if (value != null)
                        this[r, cell.ColumnIndex].PutValue(value);
                }
            }
        }

        private static object ReadValue(ICell cell, CellType type)
        {
            switch (type)
            {
                case CellType.String:
                    return string.IsNullOrEmpty(cell.StringCellValue) ? null : cell.StringCellValue;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                        return cell.DateCellValue;
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.Formula:
                    return ReadValue(cell, cell.CachedFormulaResultType);
                default:
                    return null;
            }
        }

        internal void WriteTo(ISheet sheet, StyleCache styles)
        {
            foreach (KeyValuePair<int, double> item in this.columnWidths)
            {
                double width = item.Value <= 0 ? 0 : (item.Value * 7 + 5) / 7;
                sheet.SetColumnWidth(item.Key, (int)Math.Min(width * 256, 255 * 256));
            }
            foreach (Cell cell in this.cells.Values)
            {
                cell.WriteTo(GetRow(sheet, cell.Row), styles);
            }
            foreach (KeyValuePair<int, double> item in this.rowHeights)
            {
                GetRow(sheet, item.Key).HeightInPoints = (float)item.Value;
            }
            List<CellRangeAddress> written = new List<CellRangeAddress>();
            foreach (CellRangeAddress range in this.merges)
            {
                // A block of one cell is no merge, and a block that overlaps one merged before is left
                // out: Excel cannot open a file with overlapping merges.
                if (range.NumberOfCells < 2 || written.Exists(item => item.Intersects(range)))
                    continue;
                written.Add(range);
                sheet.AddMergedRegionUnsafe(range);
                // A merged block shows as one cell, so the style of its first cell is given to all of
                // its cells, borders included.
                ICell first = GetRow(sheet, range.FirstRow).GetCell(range.FirstColumn);
                if (first == null)
                    continue;
                for (int r = range.FirstRow; r <= range.LastRow; r++)
                {
                    IRow row = GetRow(sheet, r);
                    for (int c = range.FirstColumn; c <= range.LastColumn; c++)
                    {
                        (row.GetCell(c) ?? row.CreateCell(c)).CellStyle = first.CellStyle;
                    }
                }
            }
        }

        private static IRow GetRow(ISheet sheet, int row)
        {
            return sheet.GetRow(row) ?? sheet.CreateRow(row);
        }
    }
}
