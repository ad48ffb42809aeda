/*
 * Collects file-system helpers used by the other classes here: name checks for dialogs, recursive
 * listing, folder creation, path splitting, and whole-file reading and writing. The path helpers
 * build on GetFormatDir, which returns a directory string that ends in exactly one separator. The
 * string writers call MakeReadyFileDir first, so missing folders are created. Each method reports
 * failure in its own way: false, null, a KeyText carrying the exception message, or an exception
 * left to the caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 操作文件的帮助类
    /// </summary>
    public static class ExIO
    {
        /// <summary>
        /// 使用正则表达式检验是否是合法的文件名称
        /// 文件名中不包含\/:*?"<>|这些非法字符
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidFileName_Regex(string value)
        {
            // value must not be null, because Length is read before any other check. Names longer
            // than 255 characters are rejected outright.
            if (value.Length > 255) return false;
            // 以下字符不能用于命名文件
            string regExp = @"(/|\\|:|\*|\?|""|<|>|\|)";

            Regex r = new Regex(regExp);

            // A name is valid when the pattern finds none of the listed characters, so report.xlsx
            // passes while a:b.txt and C:\x.doc fail.
            return !r.IsMatch(value);
        }

        /// <summary>
        /// 枚举某一个目录下的所有文件
        /// </summary>
        /// <param name="directory">要进行枚举的文件目录</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ListFiles(DirectoryInfo directory, IList<FileInfo> fileinfo)
        {
            if (directory != null && fileinfo != null)
            {
                // Lists depth-first: files are appended in the order GetFileSystemInfos returns
                // them, and a subdirectory's files are inserted where that directory is met. A
                // null directory or list does nothing.
                FileSystemInfo[] fileSystemInfo = directory.GetFileSystemInfos();

                foreach (FileSystemInfo i in fileSystemInfo)
                {
                    if (i is FileInfo)
                        fileinfo.Add(i as FileInfo);
                    else if (i is DirectoryInfo)
                        ListFiles(i as DirectoryInfo, fileinfo);
                }
            }
        }

        /// <summary>
        /// 准备一个文件所在的文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MakeReadyFileDir(this string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            // Uses the directory part of the path, so C:\a\b.txt prepares C:\a.
            return MakeReadyDir(fi.DirectoryName);
        }

        /// <summary>
        /// 准备一个文件所在的文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MakeReadyDir(string directoryName)
        {
            // An existing folder returns true without a create call. CreateDirectory builds every
            // missing level, and any exception becomes false.
            if (Directory.Exists(directoryName)) return true;
            try
            {
                Directory.CreateDirectory(directoryName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 对DIR进行格式化处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFormatDir(string directoryName)
        {
            directoryName = ExString.SafeTrim(directoryName);
            if (String.IsNullOrEmpty(directoryName)) return directoryName;

            char Find = '\\';
            // The separator is '/' whenever the text contains any '/', otherwise '\'. C:\data
            // becomes C:\data\, ftp/a becomes ftp/a/, and a string already ending in that
            // separator is returned unchanged.
            if (directoryName.Contains('/'.ToString())) Find = '/';

            if (directoryName[directoryName.Length - 1] == Find) return directoryName;
            return directoryName + Find;
        }

        /// <summary>
        /// 从文件名(包含路径)中截取文件名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetNameFromFileName(this string aFileName)
        {
            FileInfo fi = new FileInfo(aFileName);
            string myDir = GetFormatDir(fi.DirectoryName);
            // The name is the full path minus the formatted directory prefix and the extension.
            // For C:\a\b.txt, the prefix C:\a\ has length 5, the full name has length 10 and .txt
            // has length 4, so Substring(5, 1) gives b. GetFormatDir keeps a root such as C:\ from
            // gaining a second separator.
            return fi.FullName.Substring(myDir.Length, fi.FullName.Length - myDir.Length - fi.Extension.Length);
        }

        /// <summary>
        /// 从文件名(包含路径)中取出文件的扩展名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetExtFromFileName(string aFileName)
        {
            FileInfo fi = new FileInfo(aFileName);
            return fi.Extension;
        }

        /// <summary>
        /// 取得某文件的完整名称文件名称(包含路径信息)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ChangeNameToFileName(string aFileName, string aName)
        {
            FileInfo fi = new FileInfo(aFileName);
            // Keeps the folder and the extension and swaps the base name: C:\a\b.txt with c gives
            // C:\a\c.txt.
            return GetFormatDir(fi.DirectoryName) + aName + fi.Extension;
        }
        /// <summary>
        /// 输出一个流到文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteStrToFile(string fileName, string value)
        {
            try
            {
                if (!MakeReadyFileDir(fileName)) return false;
                // Passing false for append replaces any existing content, and WriteLine adds a
                // line break after value.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    sw.WriteLine(value);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 输出一个流到文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteStrToFile(string fileName, IList<string> value)
        {
            try
            {
                if (!MakeReadyFileDir(fileName)) return false;
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    // A null list still creates or empties the file and returns true.
                    if (value != null)
                    {
                        foreach (String s in value)
                            sw.WriteLine(s);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 将一个文本文件中的内容全部读取
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadTextFile(string fileName)
        {
            // Decodes with Encoding.Default, unlike the line readers below, which use the
            // StreamReader default. The constructor sits outside the try, so a failure to open
            // throws to the caller.
            StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default);
            try
            {
                return sr.ReadToEnd();
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// 将一个二进制文件中的内容全部读取
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<byte[]> ReadBinaryFile(string fileName)
        {
            try
            {
                // FileShare.ReadWrite lets other handles keep the file open for reading or writing
                // during the read. The whole length is requested in a single Read call.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] value = new byte[fs.Length];
                    fs.Read(value, 0, (int)fs.Length);
                    return new KeyText<byte[]>(value);
                }
            }
            catch (Exception ex)
            {
                // Failure is reported in the return value as a null payload together with the
                // exception message.
                return new KeyText<byte[]>(null, ex.Message);
            }
        }

        /// <summary>
        /// 将内容全部写入一个二进制文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<bool> WriteBinaryFile(string fileName, byte[] value)
        {
            try
            {
                // FileMode.Create replaces an existing file or makes a new one. Unlike
                // WriteStrToFile, no folder is prepared here, so a missing directory ends in the
                // catch with false.
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    fs.Write(value, 0, value.Length);
                    return new KeyText<bool>(true);
                }
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
        }

        /// <summary>
        /// 逐行枚举一个文本文件中的内容
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<string> EachTextFileLine(this string fileName)
        {
            // Because this is an iterator, the file is not opened until enumeration starts. The
            // finally closes the reader when the loop ends or the enumerator is disposed, for
            // instance on a break out of a foreach.
            StreamReader sr = new StreamReader(fileName);
            try
            {
                while (!sr.EndOfStream)
                {
                    yield return sr.ReadLine();
                }
            }
            finally
            {
                sr.Close();
            }
        }

        /// <summary>
        /// 将一个文本文件中的内容全部读取
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<string> ListTextFileLine(string fileName)
        {
            List<string> result = new List<string>();
            try
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (!sr.EndOfStream)
                    {
                        result.Add(sr.ReadLine());
                    }
                }
                // An empty file gives an empty list; any failure gives null.
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 检验文件是否是否存在
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FileExist(string fileName)
        {
            fileName = ExString.SafeTrim(fileName);
            // Input that is blank after SafeTrim counts as missing.
            if (String.IsNullOrEmpty(fileName)) return false;
            FileInfo fi = new FileInfo(fileName);
            return fi.Exists;
        }

        /// <summary>
        /// 检验文件的目录是否是否存在
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectoryExist(string fileName)
        {
            fileName = ExString.SafeTrim(fileName);
            if (String.IsNullOrEmpty(fileName)) return false;
            FileInfo fi = new FileInfo(fileName);
            // Checks the folder that would hold fileName, not fileName itself: C:\a\b.txt checks
            // C:\a.
            return Directory.Exists(fi.DirectoryName);
        }
    }
}
