/*
 * Builds signatures as MD5 digests of UTF-8 text, each byte formatted with a looked-up format
 * string and the result lowercased. One overload signs a time value with LicenseSalt and
 * LicenseId, and the other signs any strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.IO;

namespace Action
{
    public class SignHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MakeSign(long time)
        {
            // Salt, id and time are joined with no separator, so their order changes the digest.
            var plainText = CalnoVia.MINEREX.BizLogic.AgencyInfo.LicenseSalt + CalnoVia.MINEREX.BizLogic.AgencyInfo.LicenseId + time;
            var m5 = MD5.Create();
            byte[] btr = m5.ComputeHash(Encoding.UTF8.GetBytes(plainText));
            var builder = new StringBuilder();
            foreach (byte b in btr)
                builder.Append(b.ToString(StringTable.Strings.x18ZyIKtY(8516)));
            return builder.ToString().ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MakeSign(params string[] strs)
        {
            // No separator: ("ab","c") and ("a","bc") give the same sign.
            var json = String.Concat(strs);
            var m5 = MD5.Create();
            byte[] btr = m5.ComputeHash(Encoding.UTF8.GetBytes(json));
            var builder = new StringBuilder();
            foreach (byte b in btr)
                builder.Append(b.ToString(StringTable.Strings.x18ZyIKtY(8516)));
            return builder.ToString().ToLower();
        }

    }
}
