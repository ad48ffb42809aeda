/*
 * Profiles a DataTable: the constructor builds one DataColumnInfo per column in ordinal order,
 * then walks every row once, counting rows and sorting each cell into an empty or an enabled
 * count. Enabled cells also have their string form added to the column's ValueSet. ToString and
 * ColumnInfoString then summarise the collected figures.
 */
using System.Data;
using System.Collections.Generic;

using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// 數據表 架構信息
    /// </summary>
    public class DataTableInfo
    {
        /// <summary>
        /// 數據表结构
        /// </summary>
        public DataTable Value { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// 列名的信息列表
        /// </summary>
        public IList<DataColumnInfo> ColumnInfoList { get; set; }
        /// <summary>
        /// 記錄量
        /// </summary>
        public int RowsCount { get; set; }
        /// <summary>
        /// 表頭列信息字符串
        /// </summary>
        public string ColumnInfoString { get { return "_".Join(ColumnInfoList, x => x.ClmIdx + ":" + x.DataType + ":" + x.ColumnName + "(" + x.ValueCountByEnabled); } }

        /// <summary>
        /// 類 構造函數
        /// </summary>
        /// <param name="value"></param>
        public DataTableInfo(DataTable value)
        {
            Value = value;
            // The name is copied once here, so renaming the table later does not change TableName.
            TableName = value.TableName;
            ColumnInfoList = new List<DataColumnInfo>();
            // List position equals column ordinal, which the row loop relies on when it reads
            // ColumnInfoList[ii].
            for(int ii = 0; ii < value.Columns.Count; ii++)
            {
                DataColumnInfo colInfo = new DataColumnInfo(ii, value.Columns[ii]);
                ColumnInfoList.Add(colInfo);
            }
            foreach(DataRow dr in value.Rows)
            {
                RowsCount++;
                for(int ii = 0; ii < value.Columns.Count; ii++)
                {
                    var colInfo = ColumnInfoList[ii];
                    // DBNull and an empty ToString result both count as empty, so each column's
                    // empty and enabled counts add up to RowsCount; a column holding null, "" and
                    // "a" gets 2 empty and 1 enabled.
                    if(dr[ii] == System.DBNull.Value)
                    {
                        colInfo.ValueCountByEmpty++;
                        continue;
                    }
                    string value2 = dr[ii].ToString();
                    // Whitespace such as " " is not empty here and counts as enabled.
                    if(string.IsNullOrEmpty(value2))
                    {
                        colInfo.ValueCountByEmpty++;
                        continue;
                    }
                    colInfo.ValueSet.Add(value2);
                    colInfo.ValueCountByEnabled++;
                }
            }
        }

        /// <summary>
        /// 獲取 數據表 架構信息
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A table named Orders with 3 rows and 2 columns gives "Tbl:Orders-3;Cols:2".
            return "Tbl:" + TableName + "-" + RowsCount + ";Cols:" + ColumnInfoList.Count;
        }
    }
}
