using System.Reflection;

namespace TorsaRen.Excel
{
    /// <summary>
    /// Excel列与属性对应
    /// </summary>
    public class ExcelColumnAndPropertyMap
    {
        private PropertyInfo _propertyInfo;
        /// <summary>
        /// 属性
        /// </summary>
        public PropertyInfo PropertyInfo
        {
            get { return _propertyInfo; }
            set { _propertyInfo = value; }
        }

        private ExcelColumnAttribute _columnInfo;
        /// <summary>
        /// 列信息
        /// </summary>
        public ExcelColumnAttribute ColumnInfo
        {
            get { return _columnInfo; }
            set { _columnInfo = value; }
        }
    }
}
