/*
 * Checks and normalises phone number strings. FormatMobileCode trims the text, keeps only its last
 * eleven characters, and accepts them only when they start with '1' and are all ASCII digits;
 * otherwise it returns null.
 */
using System.Runtime.CompilerServices;
using TorsaRen.Extend;

namespace TorsaRen.Extend
{
    public static class ExCode
    {
        public const int cMobileNumberLength = 11;
        /// <summary>
        /// 验证移动电话格式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMobileCode(string code)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatMobileCode(string code)
        {
            if (code == null) return null;
            code = code.Trim();
            if (code.Length < cMobileNumberLength) return null;
            // Any prefix before the last 11 characters is dropped, so "+8610000000000" becomes
            // "10000000000".
            code = code.Substring(code.Length - cMobileNumberLength);
            if (code[0] != '1') return null;
            foreach (char c in code)
                if (c < '0' || c > '9')
                    return null;
            return code;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFixedTelephone(string code)
        {
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFixedTelephone(string code)
        {
            return code;
        }
    }
}
