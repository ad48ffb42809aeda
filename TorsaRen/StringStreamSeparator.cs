/*
 * Accumulates pushed text and hands each piece that ends in the separator to the overridable Pop.
 * The unterminated tail stays buffered until more text arrives or PopAll flushes it. Subclasses
 * override Pop to receive the sections.
 */
using System;

namespace TorsaRen
{
    /// <summary>
    /// 字符串分隔器,将连续的字符串分割为不同的段落。
    /// </summary>
    public class StringStreamSeparator
    {
        /// <summary>
        /// 获取分隔符。
        /// </summary>
        public string Separator { get; private set; }

        /// <summary>
        /// 缓冲区
        /// </summary>
        private string Buffer { get; set; }

        public StringStreamSeparator(string separator)
        {
            Separator = separator;
        }

        /// <summary>
        /// 发现一个段落。
        /// </summary>
        /// <param name="section">段落的字符串</param>
        public virtual void Pop(string section)
        {
        }

        /// <summary>
        /// 推入字符串。
        /// </summary>
        /// <param name="value">字符串</param>
        public void Push(string value)
        {
            int start = (Buffer == null) ? 0 : Buffer.Length;
            Buffer += value;

            if (!string.IsNullOrEmpty(Separator))
            {
                // The search starts Separator.Length - 1 characters before the new text, so a
                // separator split across two pushes is still found. For example, with separator
                // ";;", buffer "ab;" and push ";cd", start is 3 and index is 2; the match at 2
                // gives Pop("ab") and leaves Buffer as "cd".
                int index = start - Separator.Length + 1;
                if (index < 0)
                    index = 0;

                int position;
                do
                {
                    position = (string.IsNullOrEmpty(Buffer)) ? -1 : Buffer.IndexOf(Separator, index);
                    // A separator at position 0 produces no Pop, so empty sections are dropped.
                    if (position >= 0)
                    {
                        // 找到新段落。
                        if (position > 0)
                        {
                            string section = Buffer.Substring(0, position);
                            Pop(section);
                        }

                        Buffer = Buffer.Substring(position + Separator.Length);
                    }

                    // The matched part has already been cut off, so later searches restart at the
                    // beginning of the buffer.
                    index = 0;
                }
                while (position >= 0);
            }
        }

        /// <summary>
        /// 弹出所有剩余的段落。
        /// </summary>
        public void PopAll()
        {
            if (!string.IsNullOrEmpty(Buffer))
            {
                Pop(Buffer);
                Buffer = null;
            }
        }
    }
}
