using System;

namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// 携带HandyTextBox的值，处理者可以改写Value
    /// </summary>
    public class ValueEventArgs : EventArgs
    {
        public ValueEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    /// <summary>
    /// 携带HandyTextBox的值和它的显示文本：
    /// 由值取文本时处理者设置KeyStr，由文本查值时处理者设置Value
    /// </summary>
    public class KeyStrEventArgs : EventArgs
    {
        public KeyStrEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public string KeyStr { get; set; }
    }
}
