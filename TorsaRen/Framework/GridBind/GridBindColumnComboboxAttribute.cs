/*
 * Extends the shared column attribute with the fixed list of choices offered by a drop-down
 * column.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 数据绑定成列的<br />
    /// 下拉框列Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class GridBindColumnComboboxAttribute : GridBindColumnAttribute
    {
        private string[] _items;
        /// <summary>
        /// 下拉项
        /// </summary>
        public string[] Items
        {
            get { return _items; }
            set { _items = value; }
        }
        /// <summary>
        /// The copy shares the same Items array, so changing an element through either object
        /// changes both.
        /// </summary>
        public new GridBindColumnComboboxAttribute Clone()
        {
            return this.MemberwiseClone() as GridBindColumnComboboxAttribute;
        }
    }
}
