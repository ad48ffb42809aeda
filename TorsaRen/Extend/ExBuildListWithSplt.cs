/*
 * Converts a list to one string joined by a single separator character and back again. The
 * abstract base does the joining and splitting, and each subclass supplies the conversion of one
 * item through Encode and Decode. The generic subclass uses ToString and Convert.ChangeType for
 * value types. The string subclass can pass every item through ExConvertHex in both directions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public class ExBuildListWithSplt<T> : ExBuildListWithSpltBase<T> where T : struct
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExBuildListWithSplt(char aSpliter) :
            base(aSpliter)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Encode(T t)
        {
            return t.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override T Decode(string Value)
        {
            // Convert.ChangeType parses with the current culture, as ToString formats with it, and
            // throws when the text is not a valid T, for example "abc" for int.
            return (T)Convert.ChangeType(Value, typeof(T));
        }
    }

    public abstract class ExBuildListWithSpltBase<T>
    {
        protected char Spliter;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExBuildListWithSpltBase(char Spliter)
        {
            this.Spliter = Spliter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ListToStr(IList<T> list)
        {
            if (list == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (var t in list)
                sb.Append(Encode(t)).Append(Spliter);
            // Every item appends a separator, so the last character is always a surplus separator;
            // an empty list leaves nothing to remove and gives "".
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
        protected abstract string Encode(T t);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<T> StrToList(string value)
        {
            // Null passes through as null; an empty string gives an empty list.
            if (value == null) return null;
            IList<T> result = new List<T>();
            if (value.Length == 0) return result;
            // Split keeps empty entries, so with ',' the text "1,,2" yields three items and the
            // middle one is decoded from "".
            foreach (var v in value.Split(Spliter))
                result.Add(this.Decode(v));
            return result;
        }
        protected abstract T Decode(string Value);
    }

    /// <summary>
    /// 以分隔符连接的字符串组
    /// </summary>
    public class ExBuildStrListWithSplt : ExBuildListWithSpltBase<string>
    {
        protected bool EncodeStr;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExBuildStrListWithSplt(char Spliter, bool EncodeStr)
            : base(Spliter)
        {
            this.EncodeStr = EncodeStr;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Encode(string s)
        {
            // With EncodeStr false, items are stored as they are, so an item that contains the
            // separator comes back as several items after decoding.
            if (!EncodeStr) return s;
            return ExConvertHex.GetHexStr(s);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string Decode(string Value)
        {
            if (!EncodeStr) return Value;
            return ExConvertHex.HexStrToString(Value);
        }
    }
}
