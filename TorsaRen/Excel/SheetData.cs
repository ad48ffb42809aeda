/*
 * Pairs a sheet name with the typed rows read from it; both properties are plain settable fields
 * and stay null until assigned.
 */
using System.Collections.Generic;

namespace TorsaRen.Excel
{
    public class SheetData<T>
    {
        private string _SheetName;
        private IList<T> _Data;

        /// <summary>
        /// Sheet页的名字，也是数据库中的表名。
        /// </summary>
        public string SheetName { get => _SheetName; set => _SheetName = value; }

        /// <summary>
        /// Sheet数据列表的集合
        /// </summary>
        public IList<T> Data { get => _Data; set => _Data = value; }
    }


}
