/*
 * Extends the shared column attribute with the texts a grid shows for the true and false values of
 * a bool property.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 数据绑定成列的<br />
    /// 真值转换为字符串类型的Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class GridBindColumnBooleanAttribute : GridBindColumnAttribute
    {
        private string _trueString;
        /// <summary>
        /// 真值字符串
        /// </summary>
        public string TrueString
        {
            get { return _trueString; }
            set { _trueString = value; }
        }

        private string _falseString;
        /// <summary>
        /// 假值字符串
        /// </summary>
        public string FalseString
        {
            get { return _falseString; }
            set { _falseString = value; }
        }

        /// <summary>
        /// Hides the base Clone only to return the derived type. MemberwiseClone already copies the
        /// runtime type, so the base Clone keeps both strings too.
        /// </summary>
        public new GridBindColumnBooleanAttribute Clone()
        {
            return this.MemberwiseClone() as GridBindColumnBooleanAttribute;
        }
    }
}
