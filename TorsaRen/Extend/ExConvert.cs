/*
 * Turns strings and arbitrary objects into typed values without throwing: each TryTo method
 * returns the parsed value on success and the caller's default on any failure. Most go through the
 * target type's TryParse; the Guid and fromBase overloads wrap a constructor or Convert call in a
 * catch-all instead. Object overloads return the default for null and otherwise parse
 * value.ToString(), so a boxed value passes through its text form. The Boolean, DateTime, decimal,
 * double, Int32, Int64, float and Guid methods are extension methods, while the char, Int16, sbyte
 * and unsigned ones and StringIsTrue are called as plain static methods.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 实现类型转换，如失败自动返回默认值的快捷API
    /// </summary>
    public static class ExConvert
    {
        #region Boolean Type
        /// <summary>
        /// bool.TryParse accepts "True" or "false" in any casing, with white space around it; "1",
        /// "yes" and null give defValue. StringIsTrue below also accepts "1" and "t".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryToBoolean(this string value, bool defValue)
        {
            bool v;
            if (bool.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Same text rules as the overload above: "TRUE" gives true, and "0" gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryToBoolean(this string value, IFormatProvider provider, bool defValue)
        {
            bool v;
            if (bool.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// A boxed true becomes "True" and parses back to true; DBNull.Value gives an empty string
        /// and so the default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryToBoolean(this object value, bool defValue)
        {
            if (value == null) return defValue;
            bool v;
            if (bool.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Char Type
        /// <summary>
        /// Succeeds only when the string is exactly one character: "a" gives 'a', while "ab", the
        /// empty string and null give defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static char TryToChar(string value, char defValue)
        {
            char v;
            if (char.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Same one-character rule; "7" gives the character '7', not the number 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static char TryToChar(string value, IFormatProvider provider, char defValue)
        {
            char v;
            if (char.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Works on the text form, so a boxed int 5 gives '5', but 12 gives defValue because "12"
        /// has two characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static char TryToChar(object value, char defValue)
        {
            if (value == null) return defValue;
            char v;
            if (char.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region DateTime Type
        /// <summary>
        /// Parses with the current culture's date and time patterns, so the same day-month text can
        /// read differently under other culture settings; null or unrecognised text gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime TryToDateTime(this string value, DateTime defValue)
        {
            DateTime v;
            if (DateTime.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Parses through the same DateTime.TryParse call as the first overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime TryToDateTime(this string value, string formatStr, DateTime defValue)
        {
            DateTime v;
            if (DateTime.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime TryToDateTime(this string value, IFormatProvider provider, DateTime defValue)
        {
            DateTime v;
            if (DateTime.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// A boxed DateTime is turned into text by ToString and parsed back; under cultures whose
        /// long time pattern shows no fractions of a second, milliseconds are lost on the way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime TryToDateTime(this object value, DateTime defValue)
        {
            if (value == null) return defValue;
            DateTime v;
            if (DateTime.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Decimal Type
        /// <summary>
        /// decimal.TryParse uses the number style: group separators, one decimal point and a
        /// leading or trailing sign are accepted, but an exponent is not. So "1,234.5" gives 1234.5
        /// under an English-style culture, while "1e3" gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal TryToDecimal(this string value, decimal defValue)
        {
            decimal v;
            if (decimal.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal TryToDecimal(this string value, IFormatProvider provider, decimal defValue)
        {
            decimal v;
            if (decimal.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Boxed numbers go through their text form: a boxed int 42 gives 42m.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal TryToDecimal(this object value, decimal defValue)
        {
            if (value == null) return defValue;
            decimal v;
            if (decimal.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Double Type
        /// <summary>
        /// double.TryParse accepts exponents and group separators: "1e3" gives 1000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double TryToDouble(this string value, double defValue)
        {
            double v;
            if (double.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double TryToDouble(this string value, IFormatProvider provider, double defValue)
        {
            double v;
            if (double.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// Both the ToString and the parse follow the current culture, so the decimal and group
        /// separators of that culture decide how the text is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double TryToDouble(this object value, double defValue)
        {
            if (value == null) return defValue;
            double v;
            if (double.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Guid Type
        /// <summary>
        /// The Guid constructor accepts 32 hex digits bare, with hyphens, in braces or in
        /// parentheses. A boxed Guid comes back unchanged through its hyphenated text. Malformed
        /// text throws, and the catch turns that into defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Guid TryToGuid(this object value, Guid defValue)
        {
            if (value == null) return defValue;
            try
            {
                var rtn = new Guid(value.ToString());
                return rtn;
            }
            catch
            {
                return defValue;
            }
        }
        #endregion

        #region Int16 Type
        /// <summary>
        /// Int16.TryParse allows white space and a leading sign, but no decimal point or group
        /// separator; "40000" is above 32767 and gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 TryToInt16(string value, Int16 defValue)
        {
            Int16 v;
            if (Int16.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 TryToInt16(string value, IFormatProvider provider, Int16 defValue)
        {
            Int16 v;
            if (Int16.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 TryToInt16(string value, int fromBase, Int16 defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // Non-decimal bases read the digits as a raw 16-bit pattern, so "FFFF" in base 16
                // gives -1 and "7FFF" gives 32767.
                return Convert.ToInt16(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// A boxed 3.0 becomes "3" and gives 3, but 3.5 becomes "3.5", which fails, so no rounding
        /// happens and defValue comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 TryToInt16(object value, Int16 defValue)
        {
            if (value == null) return defValue;
            Int16 v;
            if (Int16.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Int32 Type
        /// <summary>
        /// "12.0" and "1,000" give defValue, because the default integer style allows only white
        /// space, an optional sign and digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 TryToInt32(this string value, Int32 defValue)
        {
            Int32 v;
            if (Int32.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 TryToInt32(this string value, IFormatProvider provider, Int32 defValue)
        {
            Int32 v;
            if (Int32.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 TryToInt32(this string value, int fromBase, Int32 defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // In base 16, "FFFFFFFF" gives -1 and "0x1A" gives 26; base 10 keeps the sign, so
                // "-5" gives -5.
                return Convert.ToInt32(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        /// <summary>
        /// A boxed long beyond Int32 range, such as 3000000000, fails TryParse and returns defValue
        /// instead of wrapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 TryToInt32(this object value, Int32 defValue)
        {
            if (value == null) return defValue;
            Int32 v;
            if (Int32.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Int64 Type
        /// <summary>
        /// Accepts -9223372036854775808 through 9223372036854775807; one past either end gives
        /// defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 TryToInt64(this string value, Int64 defValue)
        {
            Int64 v;
            if (Int64.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 TryToInt64(this string value, IFormatProvider provider, Int64 defValue)
        {
            Int64 v;
            if (Int64.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 TryToInt64(this string value, int fromBase, Int64 defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // "FFFFFFFFFFFFFFFF" in base 16 gives -1, since non-decimal text is read as a
                // 64-bit pattern.
                return Convert.ToInt64(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 TryToInt64(this object value, Int64 defValue)
        {
            if (value == null) return defValue;
            Int64 v;
            if (Int64.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Sbyte Type
        /// <summary>
        /// The range is -128 to 127: "127" gives 127, and "128" gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static sbyte TryToSByte(string value, sbyte defValue)
        {
            sbyte v;
            if (sbyte.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static sbyte TryToSByte(string value, IFormatProvider provider, sbyte defValue)
        {
            sbyte v;
            if (sbyte.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static sbyte TryToSByte(string value, int fromBase, sbyte defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // In base 16, "FF" gives -1 and "80" gives -128; "100" is out of range, so Convert
                // throws and defValue comes back.
                return Convert.ToSByte(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static sbyte TryToSByte(object value, sbyte defValue)
        {
            if (value == null) return defValue;
            sbyte v;
            if (sbyte.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region Single Type
        /// <summary>
        /// float.TryParse accepts exponents like double does; "0.1" gives the nearest float, not
        /// exactly 0.1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float TryToSingle(this string value, float defValue)
        {
            float v;
            if (float.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float TryToSingle(this string value, IFormatProvider provider, float defValue)
        {
            float v;
            if (float.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// A boxed double goes through its text and is then rounded to float precision.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float TryToSingle(this object value, float defValue)
        {
            if (value == null) return defValue;
            float v;
            if (float.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region UInt16 Type
        /// <summary>
        /// converts the specified string representation of a number to its 16-bit unsigned integer equivalent..
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort TryToUInt16(string value, ushort defValue)
        {
            // "-1" and "65536" give defValue; the accepted range is 0 to 65535.
            ushort v;
            if (ushort.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }
        /// <summary>
        /// converts the specified string representation of a number to its 16-bit unsigned integer equivalent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort TryToUInt16(string value, IFormatProvider provider, ushort defValue)
        {
            ushort v;
            if (ushort.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort TryToUInt16(string value, int fromBase, ushort defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // Non-decimal text fills the 16 bits directly: "FFFF" in base 16 gives 65535, and
                // "10" in base 2 gives 2.
                return Convert.ToUInt16(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ushort TryToUInt16(object value, ushort defValue)
        {
            if (value == null) return defValue;
            ushort v;
            if (ushort.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region UInt32 Type
        /// <summary>
        /// "4294967295" is the largest value accepted; "-1" gives defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint TryToUInt32(string value, uint defValue)
        {
            uint v;
            if (uint.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint TryToUInt32(string value, IFormatProvider provider, uint defValue)
        {
            uint v;
            if (uint.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint TryToUInt32(string value, int fromBase, uint defValue)
        {
            // fromBase is 2, 8, 10 or 16. Null, text not in that base, another base or a value out
            // of range give the default.
            if (value == null) return defValue;
            try
            {
                // "FFFFFFFF" in base 16 gives 4294967295; base 10 text with a minus sign makes
                // Convert throw, so the default comes back.
                return Convert.ToUInt32(value, fromBase);
            }
            catch
            {
                return defValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint TryToUInt32(object value, uint defValue)
        {
            if (value == null) return defValue;
            uint v;
            if (uint.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region UInt64 Type
        /// <summary>
        /// ulong.TryParse accepts 0 through 18446744073709551615; UInt64 has no provider or
        /// fromBase overload here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong TryToUInt64(string value, ulong defValue)
        {
            ulong v;
            if (ulong.TryParse(value, out v))
            {
                return v;
            }
            return defValue;
        }

        /// <summary>
        /// A boxed long -1 becomes "-1", which fails and returns defValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ulong TryToUInt64(object value, ulong defValue)
        {
            if (value == null) return defValue;
            ulong v;
            if (ulong.TryParse(value.ToString(), out v))
            {
                return v;
            }
            return defValue;
        }
        #endregion

        #region 字符串转bool
        /// <summary>
        /// 转换str为true/false/1/0，如果是true/1返回true
        /// </summary>
        /// <param name="str">true/false/1/0中的一个</param>
        /// <returns>bool值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StringIsTrue(string str)
        {
            // Null gives false rather than an error.
            if (str == null) return false;
            // Lowering first means any casing of "true" matches, and the ToUpper calls turn a
            // lowered "t" back into "T". The accepted inputs are "true", "t" and "1" in any
            // casing; " true" with spaces, "yes" and "0" all give false.
            str = str.ToLower();
            if ((str == "true") || (str.ToUpper() == "TRUE") || str.ToUpper() == "T" || (str == "1"))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
