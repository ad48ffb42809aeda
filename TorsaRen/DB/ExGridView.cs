/*
 * Converts a WinForms DataGridView's contents into a DataTable or a string grid, and manages
 * selection and visibility. It can locate a row by id, read 64-bit ids from selected rows, delete
 * selected rows and hide rows that fail a text filter. Each method works directly on the grid
 * passed in and keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.DB {
    public static class ExGridView {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ToDataTable(DataGridView Grd) {
            // A grid with no DataSource returns null even when it holds rows. Only visible columns
            // are copied, named by header text, so two visible columns with the same header make
            // Columns.Add throw.
            if (Grd.DataSource == null) return null;
            DataTable dt = new DataTable();
            for (int r = 0; r < Grd.ColumnCount; r++) {
                // Mono leaves ValueType unset on a designer column bound to a property.
                if (Grd.Columns[r].Visible)
                    dt.Columns.Add(new DataColumn(Grd.Columns[r].HeaderText, Grd.Columns[r].ValueType ?? typeof(object)));
            }
            // c counts only visible columns, which keeps each value aligned with the DataTable
            // column built for it above.
            for (int r = 0; r < Grd.RowCount; r++) {
                object[] values = new object[dt.Columns.Count];
                int c = 0;
                for (int r2 = 0; r2 < Grd.ColumnCount; r2++) {
                    if (Grd.Columns[r2].Visible)
                        values[c++] = Grd[r2, r].Value;
                }
                dt.Rows.Add(values);
            }
            return dt;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[,] ToStringArray(DataGridView Grd) {
            // Every column index is listed here, hidden columns included.
            List<int> clmIdx = new List<int>();
            for (int idx = 0; idx < Grd.ColumnCount; idx++) {
                clmIdx.Add(idx);
            }
            // Row 0 holds header texts and data rows move down by one. A null cell leaves its slot
            // null rather than an empty string.
            string[,] values = new string[Grd.RowCount + 1, clmIdx.Count];
            for (int c = 0; c < clmIdx.Count; c++) {
                values[0, c] = Grd.Columns[clmIdx[c]].HeaderText;
            }
            for (int r = 0; r < Grd.RowCount; r++) {
                for (int c = 0; c < clmIdx.Count; c++) {
                    var val = Grd[clmIdx[c], r].Value;
                    if (val != null)
                        values[r + 1, c] = val.ToString();
                }
            }
            return values;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool positionToId(DataGridView Grd, long Id, int ColumnIdx) {
            string strId = Id.ToString();
            foreach (DataGridViewRow row in Grd.Rows) {
                // The as-cast yields null for any non-string value, so only a cell holding the
                // exact decimal text of Id matches: Id 42 matches "42" but not a boxed 42. The
                // first match is selected and made current, and the search stops there.
                if (row.Cells[ColumnIdx].Value as string == strId) {
                    row.Selected = true;
                    Grd.CurrentCell = row.Cells[1];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 当选择了正好一行时，返回第columnIdx个字段代表的整数Id，否则返回0
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetSelectInt64Id(DataGridView Grd, int ColumnIdx) {
            if (Grd.SelectedRows.Count != 1) return 0;
            // Convert.ToInt64 turns a null cell value into 0, which matches the result for no
            // selection.
            return Convert.ToInt64(Grd.SelectedRows[0].Cells[ColumnIdx].Value);
        }

        /// <summary>
        /// 枚举每一行已选择的行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<long> EachSelectInt64Id(DataGridView Grd, int ColumnIdx) {
            // Iteration is deferred, so the selection is read when the caller enumerates, not when
            // the method is called.
            foreach (DataGridViewRow row in Grd.SelectedRows) {
                yield return Convert.ToInt64(row.Cells[ColumnIdx].Value);
            }
        }

        /// <summary>
        /// 反序删除所有已选择的行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveAllSelected(DataGridView Grd) {
            IList<int> sel = new List<int>();
            // Indices are gathered from last to first so each RemoveAt leaves the pending indices
            // valid. In ascending order every removal would shift later rows down.
            for (int c = Grd.Rows.Count - 1; c >= 0; c--) {
                if (Grd.Rows[c].Selected) sel.Add(c);
            }
            foreach (int row in sel) {
                Grd.Rows.RemoveAt(row);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GridFilter(DataGridView Grid, string Filter) {
            // A null or empty filter makes every row visible again.
            if (string.IsNullOrEmpty(Filter)) {
                foreach (DataGridViewRow row in Grid.Rows)
                    row.Visible = true;
            }
            else {
                foreach (DataGridViewRow row in Grid.Rows) {
                    bool isMatch = false;
                    foreach (DataGridViewCell cell in row.Cells) {
                        // A case-sensitive ordinal substring test on the ToString of cells in
                        // visible columns only.
                        if (cell.OwningColumn.Visible && cell.Value != null && cell.Value.ToString().Contains(Filter)) {
                            isMatch = true;
                            break;
                        }
                    }
                    // The current row and the new-row placeholder stay visible whatever the
                    // filter. A hidden row is also deselected, so SelectedRows no longer includes
                    // it.
                    row.Visible = object.ReferenceEquals(row, Grid.CurrentRow) || row.IsNewRow || isMatch;
                    if (!row.Visible) row.Selected = false;
                }
            }
        }
    }
}
