/*
 * Integer helpers for keeping a value inside a range, either by falling back to a default or by
 * clamping, for reading and writing one decimal digit of an Int64 by its position, and for cutting
 * a string down to its leading numeric part. The methods share no state and do not call each
 * other.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public static class ExMath
    {
        /// <summary>
        /// Value comes back unchanged only when Min &lt;= Value &lt;= Max, both ends inclusive; any
        /// other value gives Default, which is not itself checked against the range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 Bound(Int32 Value, Int32 Min, Int32 Max, Int32 Default)
        {
            if ((Value >= Min) && (Value <= Max))
                return Value;
            else
                return Default;
        }

        /// <summary>
        /// Clamps to the range: Bound(15, 0, 10) gives 10 and Bound(-3, 0, 10) gives 0. Min is
        /// tested first, so if Min &gt; Max, a value below Min still returns Min.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 Bound(Int32 Value, Int32 Min, Int32 Max)
        {
            if (Value < Min)
                return Min;
            else if (Value > Max)
                return Max;
            else
                return Value;
        }

        /// <summary>
        /// site counts from 0 at the units digit, and zoom becomes 10^site. For 12345 at site 2,
        /// zoom is 100 and 12345 % 1000 = 345, so 345 / 100 = 3. C# % keeps the sign of value, so a
        /// negative value yields a negative digit. At site 16, zoom * 10 is 10^17, which still fits
        /// in Int64.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetDecimalBit(Int64 value, Int32 site)
        {
            if (site < 0 || site > 16) throw new Exception("site参数错误");
            Int64 zoom = 1;
            for (Int32 i = 0; i < site; i++) //计算倍率
                zoom = zoom * 10;
            return (Int32)((value % (zoom * 10)) / zoom);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 SetDecimalBit(Int64 value, Int32 site, Int32 bitValue)
        {
            if (site < 0 || site > 16) throw new Exception("site参数错误");
            if (bitValue < 0 || bitValue > 9) throw new Exception("bitValue参数错误");
            Int64 zoom = 1;
            for (Int32 i = 0; i < site; i++) //计算倍率
                zoom = zoom * 10;
            // The result is rebuilt from the digits above site, then the new digit times zoom,
            // then the digits below site. For 12345, site 2 and bitValue 7, this gives 12000 + 700
            // + 45 = 12745.
            return (value / (zoom * 10)) * (zoom * 10) + bitValue * zoom + value % zoom;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String CutNumberString(String text)
        {
            text = text.SafeTrim();
            // A trimmed text that is null or empty is returned as it is.
            if (String.IsNullOrEmpty(text)) return text;
            Boolean point = false; //是否出现了小数点
            // The scan keeps the longest prefix made of an optional sign in first place, digits,
            // and at most one dot. "-12.5.3kg" stops at the second dot and gives "-12.5", and
            // "12abc" gives "12".
            for (Int32 i = 0; i < text.Length; i++) //遍历所有位置的检测
            {
                if (text[i] >= '0' && text[i] <= '9') continue; //如果是合法的数字，那么跳过
                if (i == 0 && (text[i] == '+' || text[i] == '-')) continue; //如果是开头的符号的话，那么跳过
                if (text[i] != '.') return text.Substring(0, i); //如果不是小数点，那么返回已经截取了的部分
                if (point) return text.Substring(0, i); //如果小数点不是第一次出现，那么返回已经截取了的部分
                point = true; //设置小数点已经存在
            }
            return text; //返回文本
        }
    }
}
