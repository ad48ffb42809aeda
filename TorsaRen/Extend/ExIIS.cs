/*
 * Reads and changes IIS sites and virtual directories through ADSI metabase paths, using
 * System.DirectoryServices; each public method takes such a path string. Enumeration walks the
 * tree under a root and collects each site or virtual directory together with its physical path.
 * GetWebServer then searches that list for the entry that holds a local folder. The state methods
 * first climb from the given entry to its enclosing web server, read its ServerState, and invoke
 * Start, Continue, Pause or Stop as needed. Most public methods catch every exception and answer
 * null, false or WebServerState.Invalid instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.DirectoryServices;

namespace TorsaRen.Extend
{
    /// <summary>
    /// WEB虚拟目录服务器信息
    /// </summary>
    public static class ExIIS
    {
        /// <summary>
        /// 返回IIS的版本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIISVersion()
        {
            DirectoryEntry w3svc = new DirectoryEntry("IIS://LocalHost/W3SVC/INFO");
            // There is no try here, so a missing IIS or metabase entry reaches the caller as an
            // exception.
            return w3svc.Properties["MajorIISVersionNumber"].Value.ToString();
        }

        /// <summary>
        /// 枚举出所有的虚拟WEB服务和对应的物理路径
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<KeyText<string>> EachWebServerAndWebVirtualDir(string root)
        {
            try
            {
                List<KeyText<string>> result = new List<KeyText<string>>();
                EachWebServerAndWebVirtualDir(new DirectoryEntry(root), result);
                return result;
            }
            catch
            {
                // Any failure during the walk discards the partial list, so callers get either the
                // complete result or null.
                return null;
            }
        }

        /// <summary>
        /// search web servers, web virtual dirs
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EachWebServerAndWebVirtualDir(DirectoryEntry parent, IList<KeyText<string>> result)
        {
            foreach (DirectoryEntry child in parent.Children)
            {
                // Only web servers and virtual directories are descended into. Other child types
                // are skipped together with their whole subtree.
                if (child.SchemaClassName == StringConst.IIs_WebServer || child.SchemaClassName == StringConst.IIs_WebVirtualDir)
                {
                    PropertyValueCollection pvc = child.Properties["Path"];
                    // An entry is recorded only when its Path property holds exactly one value,
                    // but its children are searched either way.
                    if (pvc != null && pvc.Count == 1)
                    {
                        result.Add(new KeyText<string>(child.Path, pvc[0].ToString()));
                    }
                    EachWebServerAndWebVirtualDir(child, result);
                }
            }
        }

        /// <summary>
        /// 得到对应目录的web server
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<string> GetWebServer(string root, string localDir)
        {
            IList<KeyText<string>> result = EachWebServerAndWebVirtualDir(root);
            if (result == null) return null;

            KeyText<string> kt = null;
            foreach (KeyText<string> d in result)
            {
                // An entry matches when localDir begins with the entry's Text followed by
                // StringConst.ChChange_Xie_Line.
                if (localDir.StartsWith(d.Text + StringConst.ChChange_Xie_Line))
                {
                    // A later match replaces the current pick only when its Text begins with the
                    // pick's Text, so a nested entry wins over its parent. Take C:\web and
                    // C:\web\app, both matching a folder under C:\web\app. If C:\web is met first,
                    // C:\web\app then replaces it. In the reverse order, C:\web does not begin
                    // with C:\web\app, so the first pick stays.
                    if (kt == null || d.Text.StartsWith(kt.Text))
                        kt = d;
                }
            }
            return kt;
        }

        /// <summary>
        /// 取得WEB虚拟目录的本地目录地址
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWebSiteLocalDirectory(string virtualDirName)
        {
            try
            {
                DirectoryEntry Dic = new DirectoryEntry(virtualDirName);
                PropertyValueCollection pvc = Dic.Properties["Path"];
                // A Path with zero or several values gives null, the same answer as a failed
                // lookup.
                return pvc != null && pvc.Count == 1 ? pvc[0].ToString() : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 设置WEB虚拟目录的本地目录地址
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DirectoryEntry SetWebSiteLocalDirectory(string virtualDirName, string localDirectoryName)
        {
            try
            {
                DirectoryEntry Dic = new DirectoryEntry(virtualDirName);
                PropertyValueCollection pvc = Dic.Properties["Path"];
                // If Path already has a value, its first slot is overwritten; if it is empty, the
                // new value is appended. CommitChanges then writes the change to the metabase.
                if (pvc != null)
                {
                    if (pvc.Count >= 1)
                        pvc[0] = localDirectoryName;
                    else
                        pvc.Add(localDirectoryName);
                }
                Dic.CommitChanges();
                return Dic;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 寻找IIs中的web server
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DirectoryEntry FindIIsWebServer(DirectoryEntry de)
        {
            // Walks up through Parent until it reaches an entry whose schema class is a web
            // server. A site path therefore returns itself, and a virtual directory below a site
            // returns that site. If the walk reaches null, null is returned.
            while (de != null && de.SchemaClassName != StringConst.IIs_WebServer)
            {
                de = de.Parent;
            }
            return de;
        }

        /// <summary>
        /// 得到该虚拟目录的状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WebServerState GetServerState(string virtualDirName)
        {
            try
            {
                DirectoryEntry de = new DirectoryEntry(virtualDirName);
                de = FindIIsWebServer(de);
                if (de == null) return WebServerState.Invalid;
                return GetServerState(de);
            }
            catch
            {
                return WebServerState.Invalid;
            }
        }

        /// <summary>
        /// 得到该虚拟目录的状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WebServerState GetServerState(DirectoryEntry de)
        {
            // InvokeGet reads ServerState from the ADSI object. A null answer means Invalid, and
            // the unboxing cast below expects any other value to be an int.
            object state = de.InvokeGet("ServerState");

            if (state == null) return WebServerState.Invalid;

            int v = (int)state;
            // Only 2, 6 and 4 map to Run, Pause and Stop; every other number is Invalid.
            if (v == 2) return WebServerState.Run;
            else if (v == 6) return WebServerState.Pause;
            else if (v == 4) return WebServerState.Stop;

            return WebServerState.Invalid;
        }
        /// <summary>
        /// 设置虚拟目录状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetServerState(string virtualDirName, WebServerState value)
        {
            try
            {
                DirectoryEntry de = new DirectoryEntry(virtualDirName);
                de = FindIIsWebServer(de);
                if (de == null) return false;

                // The current state decides which command is sent, so requesting the state the
                // server already has sends nothing.
                WebServerState sp = GetServerState(de);

                if (value == WebServerState.Run && sp != WebServerState.Run)
                {
                    // A paused server is resumed with Continue. A stopped or Invalid one is
                    // started with Start.
                    if (sp == WebServerState.Pause)
                        de.Invoke("Continue", new object[0]);
                    else
                        de.Invoke("Start", new object[0]);
                }
                else if (value == WebServerState.Pause && sp != WebServerState.Pause && sp != WebServerState.Stop)
                {
                    // Pause is sent only when the server is neither paused nor stopped, so a
                    // stopped server stays stopped when Pause is requested.
                    de.Invoke("Pause", new object[0]);
                }
                else if (value == WebServerState.Stop && sp != WebServerState.Stop)
                {
                    de.Invoke("Stop", new object[0]);
                }

                // CommitChanges and the true result follow even when no branch ran, for example
                // when Invalid is requested.
                de.CommitChanges();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 检查WEB虚拟目录是否存在
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VirtualDirExist(string virtualDirName)
        {
            try
            {
                DirectoryEntry Dic = new DirectoryEntry(virtualDirName);
                // DirectoryEntry binds only when first used, so a missing path throws on reading
                // SchemaClassName and is caught as false.
                return Dic.SchemaClassName == StringConst.IIs_WebServer || Dic.SchemaClassName == StringConst.IIs_WebVirtualDir;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取得WEB站点的虚拟目录名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWebSiteVirtualDirName(string webSiteName)
        {
            return null;
        }

        /// <summary>
        /// 创建WEB虚拟目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DirectoryEntry CreateWebVirtualDir(string virtualDirName)
        {
            return null;
        }

        /// <summary>
        /// 删除WEB虚拟目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DeleteWebVirtualDir(string virtualDirName)
        {
            return false;
        }
    }
}
