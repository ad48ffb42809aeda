/*
 * Holds a user's setting for one grid column and turns it into, and back from, a compact string.
 * ValueStr writes a visibility digit, then the width in ExTrimnessIntStr's fixed-length form, then
 * the property name, and the string constructor reads the three parts back in that order. Only
 * Visible and HeaderText carry GridBindColumn attributes, so a grid built over this type shows
 * just those two, with the header not editable.
 */
using System;
using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 表格列配置
    /// </summary>
    public class GridBindColumnCfg
    {
        private bool _visible;
        /// <summary>
        /// 是否可见
        /// </summary>
        [GridBindColumn(Title = "是否显示", Width = 60)]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        private string _headerText;
        /// <summary>
        /// The header text sting
        /// </summary>
        [GridBindColumn(Title = "表格的列名", Width = 240, ReadOnly = true)]
        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; }
        }

        private short _width;
        /// <summary>
        /// 宽度
        /// </summary>
        public short Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public string ValueStr
        {
            get
            {
                return (this.Visible ? "1" : "0") + ExTrimnessIntStr.ToString(this.Width) + this.DataPropertyName;
            }
        }

        private string _dataPropertyName;
        /// <summary>
        /// Gets or sets name of the property to bind column.<br />
        /// 对应数据类型中的属性名
        /// </summary>
        public string DataPropertyName
        {
            get { return _dataPropertyName; }
            set { _dataPropertyName = value; }
        }

        public GridBindColumnCfg()
        {
        }

        public GridBindColumnCfg(string value)
        {
            // A null string, or one shorter than the flag plus the width segment, is ignored,
            // leaving Visible false, Width 0 and no property name.
            if (!String.IsNullOrEmpty(value) && value.Length >= ExTrimnessIntStr.Length(Width) + 1)
            {
                this.Visible = (ExString.SafeCut(ref value,1) == "1");
                string widthStr = ExString.SafeCut(ref value, ExTrimnessIntStr.Length(Width));
                this.Width = ExTrimnessIntStr.TryToInt16(widthStr,100);
                // A width that comes out zero or negative is replaced by 100, the same value
                // passed as TryToInt16's fallback.
                if (this.Width <= 0) this.Width = 100;
                this.DataPropertyName = ExString.SafeTrim(value);
            }
        }
    }
}
