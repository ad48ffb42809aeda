/*
 * Reports whether the process runs as a Windows Forms program and builds paths around the running
 * executable. IsWinFormApp compares the app domain base directory with Application.StartupPath
 * after both pass through ExIO.GetFormatDir. GetAssistFileName joins the base directory, an
 * optional subfolder, the name ExIO.GetNameFromFileName gives for the executable, and an optional
 * extension. GetFullName cuts the drive root off the executable's full path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    public class ExApp
    {
        /// <summary>
        /// 判断此程序是否是Windows 程序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWinFormApp()
        {
            return ExIO.GetFormatDir(AppDomain.CurrentDomain.BaseDirectory) == ExIO.GetFormatDir(Application.StartupPath);
        }
    }

    public static class ExApp_WinFm
    {
        /// <summary>
        /// 获取此类程序指定扩展名的配置文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetAssistFileName(string SubFolder, string Extension)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The trailing backslash makes the subfolder or file name start a new path segment.
            folder = folder.EndsWith("\\") ? folder : folder + "\\";
            if (!string.IsNullOrEmpty(SubFolder))
                folder = folder + SubFolder + "\\";
            string fileName = ExIO.GetNameFromFileName(Application.ExecutablePath);
            if (!string.IsNullOrEmpty(Extension))
                fileName += Extension.StartsWith(".") ? Extension : "." + Extension;
            return folder + fileName;
        }
        /// <summary>
        /// 获取不带盘符的本程序路径
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFullName()
        {
            FileInfo fi = new FileInfo(Application.ExecutablePath);
            string Drive = Path.GetPathRoot(fi.FullName).TrimEnd('\\');
            // Cuts off the drive, so for "C:\App\Run.exe" this returns "\App\Run.exe" with its
            // leading separator.
            return fi.FullName.Substring(Drive.Length);
        }
    }
}
