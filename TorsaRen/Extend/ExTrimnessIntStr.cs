/*
 * Formats short, int and long values as fixed-width strings and parses them back. Each width is
 * the length of the type's most negative value as text ("-32768" is 6, "-2147483648" is 11,
 * "-9223372036854775808" is 20). Formatting hands the padding to ExString.ToUniform_LFill_Tough,
 * with either spaces or zeros as the fill character. Parsing trims the padding before passing the
 * text to Convert or ExConvert.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public static class ExTrimnessIntStr
    {
        /// <summary>
        /// 返回各整数类型格式化为定长字符串时的宽度。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Length(short value) { return 6; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Length(int value) { return 11; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Length(long value) { return 20; }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(short value, bool fillZero)
        {
            // With zero fill, a negative value is split: the digits are padded to one less than
            // the width and the minus sign is put in front, so the sign stays ahead of the zeros.
            // With space fill, the sign is simply part of the padded text.
            if (fillZero) 
                if(value >= 0)return ExString.ToUniform_LFill_Tough(value.ToString(), 6,'0');
                else return "-" + ExString.ToUniform_LFill_Tough((-value).ToString(), 5,'0');
            return ExString.ToUniform_LFill_Tough(value.ToString(), 6 ,' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(int value, bool fillZero)
        {
            // The split here matches the short overload, with 10 digit positions after the sign.
            if (fillZero)
                if(value >= 0)return ExString.ToUniform_LFill_Tough(value.ToString(), 11,'0');
                else return "-" + ExString.ToUniform_LFill_Tough((-value).ToString(), 10,'0');
            return ExString.ToUniform_LFill_Tough(value.ToString(), 11,' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(long value, bool fillZero)
        {
            // The split here matches the short overload, with 19 digit positions after the sign.
            if (fillZero)
                if(value >= 0)return ExString.ToUniform_LFill_Tough(value.ToString(), 20,'0');
                else return "-" + ExString.ToUniform_LFill_Tough((-value).ToString(), 19,'0');
            return ExString.ToUniform_LFill_Tough(value.ToString(), 20,' ');
        }


        /// <summary>
        /// The single-argument overloads always pad with spaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(short value) { return ToString(value, false); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(int value) { return ToString(value, false); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(long value) { return ToString(value, false); }


        /// <summary>
        /// Zero-filled text with the sign before leading zeros parses as the plain number. A null
        /// strValue throws at Trim, before Convert runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static short ToInt16(String strValue) { return Convert.ToInt16(strValue.Trim()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ToInt32(String strValue) { return Convert.ToInt32(strValue.Trim()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long ToInt64(String strValue) { return Convert.ToInt64(strValue.Trim()); }


        /// <summary>
        /// The trimming matches the strict parsers, and fallback handling is left to ExConvert. A
        /// null strValue still throws at Trim instead of yielding defaultValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static short TryToInt16(String strValue, short defaultValue) 
        { 
            return ExConvert.TryToInt16(strValue.Trim(), defaultValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int TryToInt32(String strValue, int defaultValue) 
        {
            return ExConvert.TryToInt32(strValue.Trim(), defaultValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long TryToInt64(String strValue, long defaultValue) 
        { 
            return ExConvert.TryToInt64(strValue.Trim(), defaultValue);
        }

    }
}
