/*
 * Holds a description of one DataColumn: its position in the table, name, caption and type name
 * are copied when it is constructed. The two record counters and the set of sample values start
 * empty and are filled in by callers. ValueExamples turns the samples into one text block of at
 * most 20 lines.
 */
using System.Data;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    ///  数据列信息
    /// </summary>
    public class DataColumnInfo
    {
        /// <summary>
        /// 列，索引ID
        /// </summary>
        private int _ClmIdx;
        /// <summary>
        /// 源列值
        /// </summary>
        private DataColumn _Value;

        /// <summary>
        /// 列名
        /// </summary>
        private string _ColumnName;
        /// <summary>
        /// 标题
        /// </summary>
        private string _Caption;
        /// <summary>
        /// 值类型
        /// </summary>
        private string _DataType;
        /// <summary>
        /// 有效记录总数
        /// </summary>
        private int _ValueCountByEnabled;
        /// <summary>
        /// 空值的记录总数
        /// </summary>
        private int _ValueCountByEmpty;
        /// <summary>
        /// 样例
        /// </summary>
        private HashSet20<string> _ValueSet;


        public int ClmIdx { get => _ClmIdx; set => _ClmIdx = value; }
        public DataColumn Value { get => _Value; set => _Value = value; }

        public string ColumnName { get => _ColumnName; set => _ColumnName = value; }
        public string Caption { get => _Caption; set => _Caption = value; }
        public string DataType { get => _DataType; set => _DataType = value; }

        /// <summary>
        /// Neither counter is updated by this class; both stay 0 until a caller assigns them.
        /// </summary>
        public int ValueCountByEnabled { get => _ValueCountByEnabled; set => _ValueCountByEnabled = value; }
        public int ValueCountByEmpty { get => _ValueCountByEmpty; set => _ValueCountByEmpty = value; }
        public string ValueExamples
        {
            get
            {
                if (ValueSet != null)
                {
                    // Take(20) keeps the first 20 entries in the set's enumeration order, so 25
                    // collected samples yield 20 lines joined by CRLF.
                    return ExString.Join("\r\n", ValueSet.Take(20));
                }
                return null;
            }
        }
        public HashSet20<string> ValueSet { get => _ValueSet; set => _ValueSet = value; }

        /// <summary>
        /// value is dereferenced at once, so a null column throws here; name, caption and type are
        /// copied now, so later changes to the column are not reflected.
        /// </summary>
        public DataColumnInfo(int clmIdx, DataColumn value)
        {
            this.ClmIdx = clmIdx;
            this.Value = value;
            this.ColumnName = value.ColumnName;
            // Type.ToString gives the full type name, e.g. "System.String" rather than "String".
            this.DataType = value.DataType.ToString();
            this.Caption = value.Caption;
            // Because the set starts empty, ValueExamples returns null only after the setter
            // assigns null.
            this.ValueSet = new HashSet20<string>();
        }
        public override string ToString()
        {
            return "ClmIdx:" + ClmIdx + "    :" + ColumnName + "    Caption:" + Caption + "    DataType:" + DataType;
        }
    }
}
