using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace SwiftKits
{
    /// <summary>
    /// 全局变量. The two update-server settings of the installation's ini file, still encrypted;
    /// empty until the start-up code reads them.
    /// </summary>
    public static class PublicVars
    {
        /// <summary>
        /// 文件根目录（简单偏移加密）
        /// </summary>
        public static string InItName = "";

        /// <summary>
        /// 服务器地址（DES加密）
        /// </summary>
        public static string InItType = "";
    }

    /// <summary>
    /// 程序路径
    /// </summary>
    public static class SkitPath
    {
        /// <summary>
        /// 拼接程序根目录下的相对路径
        /// </summary>
        public static string TogetherRootPath(string relativePath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }
    }

    /// <summary>
    /// 简单加密
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// 简单偏移解密：每个字节减去它在数组中的位置
        /// </summary>
        public static byte[] SimpleOffsetDecrypt(byte[] data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = (byte)(data[i] - i);
            return result;
        }
    }
}

namespace SwiftKits.API
{
    public static class Win32API
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, StringBuilder lpOperation, StringBuilder lpFile, StringBuilder lpParameters, StringBuilder lpDirectory, int nShowCmd);
    }
}
