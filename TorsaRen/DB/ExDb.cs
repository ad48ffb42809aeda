/*
 * Static helpers for ADO.NET data. They provide fixed lower-bound DateTime values, a guess at the
 * database kind from a connection string, a copy of an open data reader into a DataTable, and a
 * swap of a DataTable's rows and columns. The helpers share no state and can be called in any
 * order.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.DB {
    public static class ExDb {
        public static DateTime TransactSqlMinDateTime {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return new DateTime(1753, 1, 1, 0, 0, 0, 0); }
        }

        public static DateTime OleDbMinDateTime {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return new DateTime(1900, 1, 1, 0, 0, 0, 0); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DbKind GetDbKind(string connStr) {
            // Detection is a case-sensitive substring search for a provider name, with Jet tried
            // before SqlClient. Every other string, null or empty included, gives Unknow, so no
            // other kind is ever detected here.
            if (string.IsNullOrEmpty(connStr))
                return DbKind.Unknow;
            else if (connStr.IndexOf("Microsoft.Jet.OLEDB.4.0") >= 0)
                return DbKind.MicrosoftAccess;
            else if (connStr.IndexOf("System.Data.SqlClient") >= 0)
                return DbKind.MicrosoftSqlServer;
            else return DbKind.Unknow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ConvertDataReaderToDataTable(IDataReader reader, string tableName) {
            // Columns copy the reader's names and field types in ordinal order. Reading continues
            // from the reader's current position, so rows it has already passed are left out.
            DataTable objDataTable = new DataTable(tableName);
            int i = 0;
            for (; i < reader.FieldCount; i++) {
                objDataTable.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
            }
            object[] values = new object[reader.FieldCount];
            // BeginLoadData suspends notifications, index upkeep and constraints while rows stream
            // in, and the finally ends it even if a read throws. Passing true leaves each row
            // Unchanged, and with no primary key each LoadDataRow appends a row. The reader is
            // closed only after a full read and stays open if an exception escapes.
            objDataTable.BeginLoadData();
            try {
                while (reader.Read()) {
                    reader.GetValues(values);
                    objDataTable.LoadDataRow(values, true);
                }
                reader.Close();
            }
            finally {
                objDataTable.EndLoadData();
            }
            return objDataTable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable DataTableTranspose(DataTable values, int newClmNameFromOldClmIdx, string oldClmNameClmName) {
            // Example: columns Name, Q1, Q2 with rows (A,1,2) and (B,3,4), index 0 and header
            // "Field", give columns Field, A, B and rows (Q1,1,3) and (Q2,2,4). Every new column
            // is typed string.
            if (newClmNameFromOldClmIdx < 0 || newClmNameFromOldClmIdx >= values.Columns.Count)
                throw new System.Exception("数据表转置错误，新字段名没有在旧列找到对应的列名。");

            var rows = new List<object[]>();
            foreach (DataRow row in values.Rows) {
                rows.Add(row.ItemArray);
            }
            TorsaRen.Extend.HashSet20<string> colsOfName = new Extend.HashSet20<string>();
            string nextColStr = null;
            var data = new DataTable();
            data.Columns.Add(new DataColumn(oldClmNameClmName, typeof(string)));
            colsOfName.Add(oldClmNameClmName);
            foreach (var row in rows) {
                var name = TorsaRen.Extend.Ex.ToStr(row[newClmNameFromOldClmIdx]);
                // A key that is empty or already taken, including the header column's own name, is
                // replaced by codes from GetNextStringCode. Each code is seeded with the last one
                // generated, and this repeats until a name is unused.
                while (colsOfName.Contains(name) || string.IsNullOrEmpty(name)) {
                    name = TorsaRen.Extend.ExStringCode.GetNextStringCode(nextColStr, "\t ,.\t ꘌ！０123456789___<_<!_/* *\\/");
                    nextColStr = name;
                };
                colsOfName.Add(name);
                data.Columns.Add(new DataColumn(name, typeof(string)));
            }

            for (int iOldClmIdx = 0; iOldClmIdx < values.Columns.Count; iOldClmIdx++) {
                if (iOldClmIdx == newClmNameFromOldClmIdx)
                    continue;
                // Slot 0 holds the old column name under the header column, and slot r+1 holds row
                // r's value for that column.
                var fields = new object[values.Rows.Count + 1];
                fields[0] = values.Columns[iOldClmIdx].ColumnName;
                for (int iRow = 0; iRow < values.Rows.Count; iRow++)
                    fields[iRow + 1] = rows[iRow][iOldClmIdx];

                data.Rows.Add(fields);
            }
            return data;
        }
    }
}
