/*
 * Converts values to and from fixed-width uppercase hexadecimal text, most significant digit
 * first. Numbers, Boolean and Char go out through BitConverter.GetBytes and ByteArrToHexStr, and
 * Color goes out through its ARGB integer. They come back through HexStrToByteArr and the matching
 * BitConverter reader, and both sides reverse the byte order on little-endian machines, so a round
 * trip restores the value. Strings are written as four digits per UTF-16 unit. GetHexLen gives the
 * digit count each type produces, and the TryCut methods use it to read values one after another
 * off the front of a concatenated string, falling back to a default; the shared builder TBuf is
 * locked by every method that writes to it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Data;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public static partial class ExConvertHex
    {
        /// <summary>
        /// One builder shared by all callers. Each user locks on it, empties it, fills it and calls
        /// ToString() before releasing the lock, so the returned string is independent of later
        /// reuse.
        /// </summary>
        private static StringBuilder TBuf = new StringBuilder();

        /// <summary>
        /// 16进制数字字符
        /// </summary>
        private static readonly Char[] HexChars = "0123456789ABCDEF".ToCharArray();

        /// <summary>
        /// Uses the machine's byte order, which is the order BitConverter.GetBytes produces, so the
        /// output of the GetHexStr overloads reads most significant byte first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ByteArrToHexStr(Byte[] value)
        {
            return ByteArrToHexStr(value, BitConverter.IsLittleEndian);
        }

        /// <summary>
        /// isLittleEndian tells how value is ordered, and true walks it from last to first. Example
        /// on a little-endian machine: Int32 0x12345678 gives bytes {78,56,34,12}, which are read
        /// backwards as "12345678". An empty array yields an empty string, and a null array throws
        /// at value.Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String ByteArrToHexStr(Byte[] value, Boolean isLittleEndian)
        {
            // Locks on the builder itself because TBuf is static and shared with GetHexStr(String)
            // and HexStrToString.
            lock (TBuf) // 全局使用
            {
                TBuf.Remove(0, TBuf.Length); // 清空缓存
                if (isLittleEndian) // 小端(小数部分在先; 与平常的习惯相反)
                    for (Int32 i = value.Length - 1; i >= 0; i--)
                    {
                        // Each byte becomes two digits: 0xAB / 0x10 = 10 selects 'A', and 0xAB %
                        // 0x10 = 11 selects 'B'.
                        TBuf.Append(HexChars[value[i] / 0x10]); // 转为16进制
                        TBuf.Append(HexChars[value[i] % 0x10]);
                    }
                else // 大端(与平常的习惯一致)
                    for (Int32 i = 0; i < value.Length; i++)
                    {
                        TBuf.Append(HexChars[value[i] / 0x10]); // 转为16进制
                        TBuf.Append(HexChars[value[i] % 0x10]);
                    }
                return TBuf.ToString();
            }
        }

        /// <summary>
        /// 16进制字符转换为字节
        /// </summary>
        /// <param name="c">需要转换的字符</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Byte HexCharToByte(Char c)
        {
            // Expects '0'-'9' or uppercase 'A'-'F'. Any other character goes through the letter
            // formula, so lowercase 'f' gives 102 - 65 + 10 = 47, which is not a nibble. Nothing
            // is thrown here; only the Convert.ToByte in HexStrToByteArr can reject the result.
            return (Byte)((c >= '0' && c <= '9') ? (c - '0') : (c - 'A' + 10));
        }

        /// <summary>
        /// Reads two digits per byte, high nibble first. An odd final character is ignored because
        /// the length is halved with integer division, and a null string throws. Convert.ToByte
        /// throws OverflowException when a pair works out above 255; for example, a lowercase 'f'
        /// in the high position gives 47 * 16 = 752. The TryCut methods catch that exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Byte[] HexStrToByteArr(String HexStr)
        {
            Byte[] buf = new Byte[HexStr.Length / 2]; // 2个字符表示一个字节
            // On little-endian machines the first pair lands in the last slot, so "12345678"
            // becomes {78,56,34,12} and BitConverter.ToInt32 reads it back as 0x12345678. This
            // mirrors the reversal in ByteArrToHexStr.
            for (Int32 i = 0; i < buf.Length; i++)
                buf[BitConverter.IsLittleEndian ? (buf.Length - i - 1) : i] = Convert.ToByte(HexCharToByte(HexStr[i * 2]) * 0x10 + HexCharToByte(HexStr[i * 2 + 1])); // 大端
            return buf;
        }

        /// <summary>
        /// 将16进制字符串标准化为指定长度的字符串(在前面补0)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String UniformHexNumStr(String Value, Int16 Len)
        {
            // Pads on the left with '0' or keeps only the last Len characters. Examples: ("1A", 4)
            // -> "00001A" -> "001A", and ("123456", 4) -> "0000123456" -> "3456". A null Value
            // concatenates as empty, giving "0000", and a negative Len throws from the String
            // constructor.
            if (Value == null || Value.Length != Len)
            {
                var str = new String('0', Len) + Value;
                return str.Substring(str.Length - Len, Len); // 如果 Value 的长度超过 Len 则只取后面的值，如果是小于 Len 则在前面补上 0
            }
            else return Value;
        }

        /// <summary>
        /// Encodes each UTF-16 code unit as four digits by masking and shifting its 16 bits one
        /// nibble at a time, high nibble first: 'A' (0x0041) becomes "0041". Null or empty input is
        /// returned unchanged. The output is four times the input length, which is what
        /// GetHexLen(String) reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this String value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            lock (TBuf) // 全局使用
            {
                TBuf.Remove(0, TBuf.Length); // 清空缓存
                for (Int32 i = 0; i < value.Length; i++)
                {
                    Int32 c = value[i];
                    TBuf.Append(HexChars[(c & 0xF000) >> 0x0C]);
                    TBuf.Append(HexChars[(c & 0x0F00) >> 0x08]);
                    TBuf.Append(HexChars[(c & 0x00F0) >> 0x04]);
                    TBuf.Append(HexChars[(c & 0x000F) >> 0x00]);
                }
                return TBuf.ToString();
            }
        }

        /// <summary>
        /// Reverses GetHexStr(String): every fourth digit emits one character, and trailing digits
        /// that do not complete a group of four are dropped. Null or empty input is returned
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String HexStrToString(this String HexStr)
        {
            if (String.IsNullOrEmpty(HexStr)) return HexStr;
            lock (TBuf) // 全局使用
            {
                TBuf.Remove(0, TBuf.Length); // 清空缓存
                UInt32 i = 0, val = 0;
                foreach (var c in HexStr)
                {
                    i++;
                    // val is never reset. The (Char) cast keeps only the low 16 bits, and those
                    // hold just the last four digits because each earlier group has been shifted
                    // up by 16 bits. Trace of "00410042": after four digits val = 0x41 -> 'A', and
                    // after eight val = 0x00410042 -> 'B'. Longer input wraps UInt32 in the
                    // default unchecked context without disturbing those low bits.
                    val = val * 0x10 + HexCharToByte(c);
                    if (i % 0x04 == 0x00)
                        TBuf.Append((Char)val);
                }
                return TBuf.ToString();
            }
        }

        /// <summary>
        /// ToArgb puts alpha in the top byte, so the eight digits read AARRGGBB; opaque red gives
        /// "FFFF0000".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Color value)
        {
            return GetHexStr(value.ToArgb());
        }

        /// <summary>
        /// BitConverter.GetBytes(Boolean) yields one byte, 1 for true and 0 for false, so the
        /// result is "01" or "00". Each overload below produces the digit count that its GetHexLen
        /// overload returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Boolean value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Char value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Double value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Single value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Int16 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Int32 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this Int64 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this UInt16 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this UInt32 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetHexStr(this UInt64 value)
        {
            return ByteArrToHexStr(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// No padding is applied here, so at least eight digits are needed. A shorter string yields
        /// fewer than four bytes and BitConverter.ToInt32 throws. The Boolean, Char, Double and
        /// Float readers behave the same way with 2, 4, 16 and 8 digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color HexStrToColor(String HexStr)
        {
            Int32 value = BitConverter.ToInt32(HexStrToByteArr(HexStr), 0);
            return Color.FromArgb(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean HexStrToBoolean(String HexStr)
        {
            return BitConverter.ToBoolean(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Char HexStrToChar(String HexStr)
        {
            return BitConverter.ToChar(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double HexStrToDouble(String HexStr)
        {
            return BitConverter.ToDouble(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Single HexStrToFloat(String HexStr)
        {
            return BitConverter.ToSingle(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// Padding first lets short input work: "FF" becomes "00FF" and returns 255. Input longer
        /// than four digits keeps its last four, and null becomes "0000", which is 0. The other
        /// integer readers do the same with 8 and 16 digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 HexStrToInt16(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 4);
            return BitConverter.ToInt16(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 HexStrToInt32(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 8);
            return BitConverter.ToInt32(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 HexStrToInt64(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 16);
            return BitConverter.ToInt64(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 HexStrToUInt16(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 4);
            return BitConverter.ToUInt16(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 HexStrToUInt32(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 8);
            return BitConverter.ToUInt32(HexStrToByteArr(HexStr), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt64 HexStrToUInt64(String HexStr)
        {
            HexStr = UniformHexNumStr(HexStr, 16);
            return BitConverter.ToUInt64(HexStrToByteArr(HexStr), 0);
        }

        /// <summary>
        /// The argument is ignored. GetHexLen(0) picks the Int32 overload, which matches the eight
        /// digits that GetHexStr(Color) produces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Color value)
        {
            return GetHexLen(0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Boolean value)
        {
            return 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Char value)
        {
            return 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Double value)
        {
            return 16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Single value)
        {
            return 8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Int16 value)
        {
            return 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Int32 value)
        {
            return 8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(Int64 value)
        {
            return 16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(UInt16 value)
        {
            return 4;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(UInt32 value)
        {
            return 8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(UInt64 value)
        {
            return 16;
        }

        /// <summary>
        /// Four digits per character, as GetHexStr(String) writes them; null counts as zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetHexLen(String value)
        {
            if (value == null) return 0;
            return value.Length * 4;
        }

        /// <summary>
        /// Reads one value from the front of a concatenated hex string and advances the caller's
        /// string. When no more than len digits remain, the whole remainder is parsed and HexStr
        /// becomes null, so every later TryCut call on it returns its default. Otherwise the piece
        /// comes from ExString.SafeCut, which receives HexStr by ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color TryCutColor(ref String HexStr, Color Default)
        {
            Int32 len = GetHexLen(Default);
            // A null string means the input is used up, either as passed by the caller or because
            // an earlier call consumed the last digits.
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToColor(s);
            }
            catch
            {
                // Any parse failure, such as a digit pair above 255 or too few bytes for the type,
                // yields Default. Digits already taken from HexStr stay consumed.
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean TryCutBoolean(ref String HexStr, Boolean Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                // A remainder shorter than two digits, including "", gives an empty byte array, so
                // BitConverter.ToBoolean throws and Default is returned.
                return HexStrToBoolean(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Char TryCutChar(ref String HexStr, Char Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToChar(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Double TryCutDouble(ref String HexStr, Double Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToDouble(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Single TryCutFloat(ref String HexStr, Single Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToFloat(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int16 TryCutInt16(ref String HexStr, Int16 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToInt16(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 TryCutInt32(ref String HexStr, Int32 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                // Unlike the Boolean case, an empty remainder "" is padded to "00000000" and
                // returns 0 rather than Default, because only null returns the default before
                // parsing.
                return HexStrToInt32(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int64 TryCutInt64(ref String HexStr, Int64 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToInt64(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt16 TryCutUInt16(ref String HexStr, UInt16 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToUInt16(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TryCutUInt32(ref String HexStr, UInt32 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToUInt32(s);
            }
            catch
            {
                return Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt64 TryCutUInt64(ref String HexStr, UInt64 Default)
        {
            Int32 len = GetHexLen(Default);
            if (HexStr == null) return Default;
            String s;
            if (HexStr.Length <= len)
            {
                s = HexStr;
                HexStr = null;
            }
            else s = ExString.SafeCut(ref HexStr, len);
            try
            {
                return HexStrToUInt64(s);
            }
            catch
            {
                return Default;
            }
        }
    }
}
