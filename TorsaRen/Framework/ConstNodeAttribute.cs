using System;

namespace TorsaRen.Framework
{
    /// <summary>
    /// ConstNode 客户端显示用 特性
    /// 【用于记录 **常量** 在客户端的显示样式】
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class ConstNodeAttribute : System.Attribute
    {
        /// <summary>
        /// 要显示的值
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 鼠标停在上面的时候的提示文字
        /// </summary>
        public string ToolTipText { get; set; }
        /// <summary>
        /// 位置
        /// </summary>
        public int Sequence { get; set; }
        /// <summary>
        /// 克隆
        /// </summary>	
        public ConstNodeAttribute Clone()
        {
            // The copy is shallow; the string fields are shared with the original, and the int is
            // copied.
            return MemberwiseClone() as ConstNodeAttribute;
        }
    }
}
