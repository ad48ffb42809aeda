/*
 * Converts lists of booleans, chars, floating-point and integer values to and from one hex string,
 * passing each element through ExConvertHex. The GetHexStr extensions append every element's hex
 * text back to back with no separator. The HexStrTo*List methods walk a string in fixed-width
 * slices chosen by the element type: 2 characters for bool, 4 for char and 16-bit integers, 8 for
 * float and 32-bit integers, and 16 for double and 64-bit integers. A string decodes correctly
 * only with the list method whose slice width matches how its values were written.
 */
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 以16进制表示转换成列表，列表数据种类有限：整数，字符，浮点数
    /// </summary>
    public static class ExBuildListWithHexChar
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<bool> value)
        {
            // One builder collects every element's hex text, giving the plain concatenation that
            // the HexStrTo*List methods slice apart. An empty list yields an empty string.
            StringBuilder sb = new StringBuilder();
            // A null list throws here when enumeration starts, rather than returning null or an
            // empty string.
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<char> value)
        {
            // Pairs with HexStrToCharList, which reads 4 hex characters per char.
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<double> value)
        {
            StringBuilder sb = new StringBuilder();
            // Reading this string with HexStrToFloatList would cut each 16-character slice in two,
            // giving twice as many values that no longer match the doubles written.
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<float> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<short> value)
        {
            StringBuilder sb = new StringBuilder();
            // The result is read back by HexStrToInt16List, whose 4-character slices line up with
            // one value each.
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<int> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<long> value)
        {
            StringBuilder sb = new StringBuilder();
            // Pairs with HexStrToInt64List, which reads 16 characters per value.
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<ushort> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<uint> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHexStr(this IList<ulong> value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in value)
                sb.Append(ExConvertHex.GetHexStr(item));
            return sb.ToString();
        }
        /// <summary>
        /// Each value takes exactly 2 hex characters; trailing characters shorter than one value
        /// are dropped without error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<bool> HexStrToBooleanList(string HexStr)
        {
            // A new list is built on every call, so the caller owns it and may change it freely.
            IList<bool> result = new List<bool>();
            // With width 2, the input "0100" is sliced as "01" at i=0 and "00" at i=2. At i=4 the
            // check 4+2<=4 fails and the loop ends.
            int HexLen = 2;
            // Stepping by a fixed width means the input must be the plain concatenation written by
            // GetHexStr, with no separators.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToBoolean(HexStr.Substring(i, HexLen)));
            // A null input throws at HexStr.Length. An empty or one-character input returns an
            // empty list.
            return result;
        }
        /// <summary>
        /// Each char takes 4 hex characters, so "00410042" gives two entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<char> HexStrToCharList(string HexStr)
        {
            IList<char> result = new List<char>();
            int HexLen = 4;
            // For a 5-character input only i=0 passes, because at i=4 the check 4+4<=5 fails. The
            // trailing character is ignored.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToChar(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each double takes 16 hex characters; a 20-character input gives one value and ignores
        /// the last 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<double> HexStrToDoubleList(string HexStr)
        {
            IList<double> result = new List<double>();
            int HexLen = 16;
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToDouble(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each float takes 8 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<float> HexStrToFloatList(string HexStr)
        {
            IList<float> result = new List<float>();
            int HexLen = 8;
            // The bound i + HexLen <= HexStr.Length keeps Substring inside the string, so a short
            // tail never causes an out-of-range error.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToFloat(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 4 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<short> HexStrToInt16List(string HexStr)
        {
            IList<short> result = new List<short>();
            int HexLen = 4;
            // Slices are read left to right, so the list keeps the order in which GetHexStr wrote
            // the values.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToInt16(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 8 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<int> HexStrToInt32List(string HexStr)
        {
            IList<int> result = new List<int>();
            int HexLen = 8;
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToInt32(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 16 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<long> HexStrToInt64List(string HexStr)
        {
            IList<long> result = new List<long>();
            int HexLen = 16;
            // A 32-character input gives slices at i=0 and i=16. At i=32 the check 48<=32 fails,
            // so the result has two values.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToInt64(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 4 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<ushort> HexStrToUInt16List(string HexStr)
        {
            IList<ushort> result = new List<ushort>();
            int HexLen = 4;
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToUInt16(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 8 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<uint> HexStrToUInt32List(string HexStr)
        {
            IList<uint> result = new List<uint>();
            int HexLen = 8;
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToUInt32(HexStr.Substring(i, HexLen)));
            return result;
        }
        /// <summary>
        /// Each value takes 16 hex characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<ulong> HexStrToUInt64List(string HexStr)
        {
            IList<ulong> result = new List<ulong>();
            int HexLen = 16;
            // Uses the same 16-character width as the long and double decoders, so the slicing
            // alone cannot tell which type wrote the string.
            for (int i = 0; i + HexLen <= HexStr.Length; i += HexLen)
                result.Add(ExConvertHex.HexStrToUInt64(HexStr.Substring(i, HexLen)));
            return result;
        }
    }
}
