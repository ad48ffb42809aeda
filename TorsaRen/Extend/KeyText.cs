/*
 * Holds a key paired with display text that converts to and from KeyValuePair, with both
 * properties marked as grid columns.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend
{
    public class KeyText<T>
    {
        private T key;
        private string text;
        /// <summary>
        /// The getter builds a new pair from the current Key and Text on each read. The setter
        /// copies both parts in.
        /// </summary>
        public KeyValuePair<T, string> KeyValuePair
        {
            get
            {
                return new KeyValuePair<T, string>(Key, Text);
            }
            set
            {
                Key = value.Key;
                Text = value.Value;
            }
        }


        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "Key")]
        public T Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "显示")]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// 不带参数，用于序列化操作
        /// </summary>
        public KeyText()
        {
        }

        public KeyText(T key)
        {
            Key = key;
        }

        public KeyText(T key, string text)
        {
            Key = key;
            Text = text;
        }

        public KeyText(KeyValuePair<T, string> value)
        {
            Key = value.Key;
            Text = value.Value;
        }

        /// <summary>
        /// MemberwiseClone copies the fields, so a reference-type key is shared between the copy
        /// and the original.
        /// </summary>
        public KeyText<T> Clone()
        {
            return this.MemberwiseClone() as KeyText<T>;
        }

        /// <summary>
        /// Controls that call ToString show the text, not the key. A null Text gives null.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
