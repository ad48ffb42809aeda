/*
 * Extends the shared column attribute for a lookup column, naming two properties of the lookup
 * data type: one whose value is displayed and one whose value is used for conversion.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 数据绑定成列的<br />
    /// 查找列Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class GridBindColumnLookupAttribute : GridBindColumnAttribute
    {
        private string _displayMember;
        /// <summary>
        /// 在界面上显示的文本所来自数据类型的属性名称
        /// </summary>
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }

        private string _valueMember;
        /// <summary>
        /// 用于类型转换的值来自数据类型的属性名称
        /// </summary>
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }
        /// <summary>
        /// Returns a shallow copy of the same runtime type, with both member names carried over.
        /// </summary>
        public new GridBindColumnLookupAttribute Clone()
        {
            return this.MemberwiseClone() as GridBindColumnLookupAttribute;
        }
    }
}
