/*
 * Declares a per-scene column override that can be stacked on a property, one for each business
 * scene. GridBindColumnMngImplV1 reads these alongside the property's shared
 * GridBindColumnAttribute. Each BizSceneId on a property must be non-zero and distinct, or
 * building the maps throws. In that scene, its Title, Width, ReadOnly and Sequence replace the
 * shared column's values.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 数据绑定成列的<br/>
    /// 业务场景Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
    public class GridBindBizSceneAttribute : Attribute
    {
        private int _bizSceneId;
        /// <summary>
        /// 业务场景ID
        /// </summary>
        public int BizSceneId
        {
            get { return _bizSceneId; }
            set { _bizSceneId = value; }
        }

        private bool _hide;
        /// <summary>
        /// 是否要隐藏该列<para />
        /// true=隐藏<para />
        /// false=显示
        /// </summary>
        public bool Hide
        {
            get { return _hide; }
            set { _hide = value; }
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

        private int _sequence;
        /// <summary>
        /// 列显示顺序
        /// </summary>
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy. Every field here is a value type or an immutable
        /// string, so the copy can be changed without touching the original.
        /// </summary>
        public GridBindBizSceneAttribute Clone()
        {
            return this.MemberwiseClone() as GridBindBizSceneAttribute;
        }
    }
}
