/*
 * Windows helpers. One tells whether the current process identity belongs to the built-in
 * Administrators role. The other rewrites an OS version string by replacing the first matching
 * version fragment from a fixed table with a readable name. Both read only their own locals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 操作系统扩展类
    /// </summary>
    public static class ExOS
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // The role check uses the group membership of the current process token.
            return principal.IsInRole(WindowsBuiltInRole.Administrator); //只能是真正的管理员才行
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String OSVersionToOSName(String OSVersion)
        {
            //定义OS版本和OS名称对照表
            List<Values<String, String>> NameCache = new List<Values<String, String>> {
                new Values<String,String>{V0="NT 6.2",V1="Windows 8.0 家庭中文版"},
                new Values<String,String>{V0="NT 6.1",V1="Windows 7 家庭版"},
                new Values<String,String>{V0="NT 6.0",V1="Windows Vista 家庭模拟版"},
                new Values<String,String>{V0="NT 5.2",V1="Windows 2003"},
                new Values<String,String>{V0="NT 5.1",V1="Windows XP professional 中文版"},
                new Values<String,String>{V0="NT 5.0",V1="Windows XP professional 中文版"},
                new Values<String,String>{V0="NT 4.0",V1="Windows NT 4.0 家庭版"},
                new Values<String,String>{V0="98",V1="Windows 98"}
            };
            //判断OSVersion是否是有效的值
            String Version = OSVersion.SafeTrim().SafeToLower();
            // Input that is null, or empty after trimming, is returned as given.
            if (String.IsNullOrEmpty(Version)) return OSVersion;
            //开始进行名称转换
            foreach (Values<String, String> v in NameCache)
            {
                // Keys are lowercased so they can match the lowercased input.
                String key = v.V0.ToLower();
                if (Version.Contains(key))
                    return Version.Replace(key, v.V1);
            }
            return OSVersion; //查询失败，那么返回原来的值
        }
    }
}
