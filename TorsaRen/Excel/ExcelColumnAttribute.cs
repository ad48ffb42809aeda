using System;
using System.Data.Linq.Mapping;

namespace TorsaRen.Excel
{
    /// <summary>
    /// Attribute to make column name maps to enumerable object.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ExcelColumnAttribute : Attribute
    {
        /// <summary>
        /// Excel列标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 只读标志
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// 排定Excel列顺序
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// 列默认值
        /// </summary>
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// Attribute to make column name maps to enumerable object.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ExcelColumnBooleanAttribute : ExcelColumnAttribute
    {
        /// <summary>
        /// Cell text that means true for this column.
        /// </summary>
        public string TrueString { get; set; }

        /// <summary>
        /// Cell text that means false for this column.
        /// </summary>
        public string FalseString { get; set; }
    }
}
