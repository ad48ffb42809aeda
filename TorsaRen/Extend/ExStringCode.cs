/*
 * Increments and validates "string codes" built from ASCII digits and letters, like an odometer.
 * GetNextStringCode walks the characters from the right and calls ToNextChar on each. ToNextChar
 * steps a character within its own range, or resets it to the range start through GetStartChar and
 * reports a carry that moves the walk one position left. Both validation and the increment path
 * use IsCodeChar for the range test.
 */
using System;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>
    ///静态类ExStringCode提供函数，用来生成和判断“字符串码”。
    /// 
    ///“字符串码”的表达式如下：
    ///String Code ::= <字母数字序列>
    ///<字母数字序列> ::= {<字母数字>}
    ///<字母数字>     ::= <数字> | <字母>
    ///<数字>         ::= {0-9}
    ///<字母>         ::= {a-z} | {A-Z}
    /// 
    ///例如，如下字符串都是合法的字符串码：
    /// “7777777777”， “aaaaaaaaaa”， “A1B2C3”等。
    /// 
    ///字符串码的每一位都由'0-9'、'a-z'、'A-Z'构成，
    ///每一位只在其所属的序列（'0--9'、'a--z'、'A--Z'）内依次增大，
    ///到达序列末尾时回到该序列的起点并向前一位进位。
    /// </summary>
    public static class ExStringCode
	{
        /// <summary>
        /// Human-readable list of the three character ranges that IsCodeChar accepts.
        /// </summary>
        public const string cEnabledCharInfo = "a--z, A--Z, 0--9";
        
		/// <summary>
		/// 返回比输入参数S所包含的字符串码大一个单位的字符串码，
		/// 如果输入参数为空，则返回defaultValue。
		/// 
        /// 注：
        /// 当最高位也需要进位时，在前面补上最高位所属序列的起点字符，
        /// 例如“9”的下一个为“00”，“Z”的下一个为“AA”。
		/// </summary>
		/// <param name="S"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNextStringCode(this string S, string defaultValue)
		{
			// Null and empty input return defaultValue without any validation.
			if (string.IsNullOrEmpty(S))
			{
				return defaultValue;
			}
			char[] array = S.ToCharArray();
			bool flag = false;
			// The carry moves right to left, and the loop stops at the first position that absorbs
			// it, so "a9" becomes "b0" while "ab" only changes its last character, giving "ac".
			for (int i = S.Length - 1; i >= 0; i--)
			{
				flag = ToNextChar(ref array[i]);
				if (!flag)
				{
					break;
				}
			}
			// A carry out of the leftmost position adds a character. By now array[0] has already
			// been reset, so for "Z9" the array holds "A0" and gets 'A' prepended, giving "AA0".
			if (flag)
			{
				if (IsCodeChar(array[0]))
				{
					return GetStartChar(array[0]) + new string(array);
				}
				// A leftmost character outside the ranges is kept as is but still passes the
				// carry, so 'a' is put in front of it.
				return "a" + new string(array);
			}
			return new string(array);
		}
		
		/// <summary>
		/// 判断输入参数是否字符串码，
		/// 即非空且每一位都是'0-9'、'a-z'或'A-Z'。
		/// </summary>
		/// <param name="S"></param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsCodeString(this string S)
		{
			if (string.IsNullOrEmpty(S)) return false;
			int length = S.Length;
			for (int i = 0; i < length; i++)
			{
				if (!IsCodeChar(S[i])) return false;
			}
			return true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsCodeChar(char c)
		{
			if (c >= '0' && c <= '9')
			{
				return true;
			}
			if (c >= 'a' && c <= 'z')
			{
				return true;
			}
			if (c >= 'A' && c <= 'Z')
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 将参数c的值设置成其当前值的下一个；
		/// 返回是否要进位；
		/// 如果参数c没有对应下一个的数值，则返回true;
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ToNextChar(ref char c)
		{
			// The upper bounds are exclusive, so '9', 'z' and 'Z' take the wrap branch instead of
			// stepping to the next code point.
			if ((c >= '0' && c < '9') || (c >= 'a' && c < 'z') || (c >= 'A' && c < 'Z'))
			{
				c += '\u0001';
				return false;
			}
			else
			{
				// Characters outside the ranges stay unchanged, yet a carry is still reported, so
				// the increment moves on to the next position.
				if (IsCodeChar(c))
				{
					c = GetStartChar(c);
				}
				return true;
			}
		}

		/// <summary>
		/// Pre: 参数c为'0-9'、'a-z'或'A-Z'中的字符;
		/// 获取按照“字符串码”规则定义的c对应的起点值即'0'，或者'a'，或者'A';
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static char GetStartChar(char c)
		{
			if (c >= '0' && c <= '9')
			{
				return '0';
			}
			if (c >= 'a' && c <= 'z')
			{
				return 'a';
			}
			if (c >= 'A' && c <= 'Z')
			{
				return 'A';
			}
			// The callers in this class test IsCodeChar before calling, so this is reached only
			// for other characters.
			throw new Exception("参数错误：c=" + c);
		}

    }

}
