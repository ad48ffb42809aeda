/*
 * Declares the shared column description placed once on a property: title, width, alignment,
 * format, read-only flag and order. GridBindColumnMngImplV1 clones it into slot 0 of each
 * property's attribute set and uses it in the scene-0 list and in every scene that does not
 * override the property. When a GridBindBizSceneAttribute does override, its Alignment and
 * FormatString are still borrowed. The Boolean, Combobox and Lookup attributes derive from it.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 数据绑定成列的<br />
    /// 通用Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class GridBindColumnAttribute : Attribute
    {
        private string _propertyName;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName
        {
            // BuildMapsList overwrites this with the bound property's name, so a value given in
            // the declaration does not survive.
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        private string _formatString;
        /// <summary>
        /// 格式化格式。
        /// </summary>
        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; }
        }

        private GridBindColumnAlignment _alignment;
        /// <summary>
        /// 文本单元格对齐方式
        /// </summary>
        public GridBindColumnAlignment Alignment
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        private string _title;
        /// <summary>
        /// 表格的列名
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private bool _readOnly;
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        private int _width;
        /// <summary>
        /// 宽度
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Zero means unordered. If any column in a list has a non-zero value, the zeros are set to
        /// int.MaxValue and so sort last.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// 列显示顺序
        /// </summary>
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        public GridBindColumnAttribute Clone()
        {
            return this.MemberwiseClone() as GridBindColumnAttribute;
        }
    }
}
