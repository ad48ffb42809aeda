/*
 * Reads and rewrites the log file path inside a log4net config file, handled as plain text lines
 * rather than as XML. Both methods load the file through ExIO.ListTextFileLine and look for lines
 * whose trimmed, lower-cased text starts with the File param element. The path is cut out between
 * that prefix and the closing quote. SetLogDirectory replaces the directory on every such line and
 * writes all lines back. GetLogDirectory returns the directory of the first match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// log4net的配置文件辅助器
    /// </summary>
    public static class Log4netConfig
    {
        /// <summary>
        /// 设置log4net的配置文件的日志文件存放目录
        /// </summary>
        /// <param name="log4netConfigFileName"></param>
        /// <param name="newDirectory"></param>
        /// <returns></returns>
        public static bool SetLogDirectory(string log4netConfigFileName, string newDirectory)
        {
            IList<string> lstStr = ExIO.ListTextFileLine(log4netConfigFileName);
            // An unreadable file gives a null list, and the call fails before anything is written.
            if (lstStr == null) return false;
            List<string> lstResult = new List<string>();
            foreach (string lineStr in lstStr)
            {
                string TruimedLeft = ExString.SafeToLower(ExString.SafeTrim(lineStr));
                // Both sides are lower-cased, so the match ignores case.
                if (TruimedLeft != null && TruimedLeft.StartsWith("<param name=\"File\" value=\"".ToLower()))
                {
                    // Because TruimedLeft is already lower-case, the file name taken from it, and
                    // so the one written back, comes out in lower case.
                    ExString.SafeCut(ref TruimedLeft, "<param name=\"File\" value=\"".Length);
                    string fileName = ExString.SafeCut(ref TruimedLeft, TruimedLeft.IndexOf("\" />"));
                    FileInfo info = new FileInfo(fileName);
                    // Keeps the line's original leading whitespace and rebuilds the element from
                    // the new directory (formatted by ExIO.GetFormatDir) plus only the old file
                    // name, so a path logs\app.log keeps app.log under the new directory.
                    lstResult.Add(new string(' ', lineStr.Length - lineStr.TrimStart().Length) + "<param name=\"File\" value=\"" + ExIO.GetFormatDir(newDirectory) + info.Name + "\" />");
                }
                else lstResult.Add(lineStr);
            }
            // The whole file is written back, including the unchanged lines.
            return ExIO.WriteStrToFile(log4netConfigFileName, lstResult);
        }
        /// <summary>
        /// 获取log4net的配置文件的日志文件存放目录
        /// </summary>
        /// <param name="log4netConfigFileName"></param>
        /// <returns></returns>
        public static string GetLogDirectory(string log4netConfigFileName)
        {
            IList<string> lstStr = ExIO.ListTextFileLine(log4netConfigFileName);
            if (lstStr == null) return null;
            foreach (string lineStr in lstStr)
            {
                string TruimedLeft = ExString.SafeTrim(lineStr);
                // Matching uses the lower-cased copy, but the path is cut from the trimmed
                // original so its case is kept.
                string TruimedLeftLower = ExString.SafeToLower(TruimedLeft);
                if (TruimedLeftLower != null && TruimedLeftLower.StartsWith("<param name=\"File\" value=\"".ToLower()))
                {
                    ExString.SafeCut(ref TruimedLeft, "<param name=\"File\" value=\"".Length);
                    string fileName = ExString.SafeCut(ref TruimedLeft, TruimedLeft.IndexOf("\" />"));
                    FileInfo info = new FileInfo(fileName);
                    // Only the first File param line counts.
                    return info.DirectoryName;
                }
            }
            // A file with no File param line gives an empty string, while an unreadable file gives
            // null.
            return "";
        }
    }
}
