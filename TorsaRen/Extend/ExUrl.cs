/*
 * Normalizes web-service addresses held as strings. It trims them with ExString.SafeTrim, forces
 * exactly one trailing slash on folder paths, and splits a URL into its folder part and its last
 * segment. UpdateWebServiceUrl moves a service file name onto a new folder, and GetServicePath
 * extracts that folder.
 */
using System;
using System.Web;
using System.Runtime.CompilerServices;
namespace TorsaRen.Extend
{
    public static class ExUrl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatPath(string path)
        {
            path = ExString.SafeTrim(path);
            if (!string.IsNullOrEmpty(path))
                path = path.TrimEnd('/') + "/";
            return path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string UpdateWebServiceUrl(string path, string oldUrl)
        {
            string fileName = null;
            oldUrl = ExString.SafeTrim(oldUrl);
            if (!string.IsNullOrEmpty(oldUrl))
            {
                oldUrl = oldUrl.TrimEnd('/');
                int k = oldUrl.LastIndexOf("/");
                fileName = k >= 0 ? oldUrl.Substring(k + 1) : oldUrl;
            }

            path = ExString.SafeTrim(path);
            if (!string.IsNullOrEmpty(path))
                path = path.TrimEnd('/') + "/";
            return path + fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetServicePath(string url)
        {
            url = ExString.SafeTrim(url);
            if (string.IsNullOrEmpty(url)) return url;//必须返回原始值
            url = url.TrimEnd('/');
            int k = url.LastIndexOf("/");
            return k >= 0 ? url.Substring(0, k + 1) : "";
        }
    }
}
