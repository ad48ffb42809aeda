/*
 * Extracts every entry of a zip file into a target directory and creates that directory and any
 * subfolders as needed. Each entry's folder and file paths are resolved against the target. If
 * either would land outside the target, an IOException is thrown before anything is written for
 * that entry. Entries with no file-name part only create a folder. Other entries are streamed to
 * disk in chunks of up to 2048 bytes, and File.Create overwrites any existing file.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace TorsaRen.Pub.Helper
{
    /// <summary>
    /// Summary description for UnZipClass.
    /// </summary>
    public class UnZipClass
    {
        #region 方法二
        /// <summary>
        /// 解压文件函数二 
        /// 
        /// 参数:sourceFile-待解压文件 targetPath-解压路径
        /// 返回:无
        /// </summary>
        public static void UnZip(string sourceFile, string targetPath)
        {
            if (!File.Exists(sourceFile))
                throw (new FileNotFoundException("The file " + sourceFile + " was not found."));

            if (!Directory.Exists(targetPath))
                Directory.CreateDirectory(targetPath);

            // A full path with a trailing separator, so a sibling folder such as out2 cannot pass
            // a prefix check against out followed by a separator.
            string baseDir = WithTrailingSeparator(Path.GetFullPath(targetPath));

            using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(sourceFile)))
            {
                ZipEntry theEntry;

                while ((theEntry = zipStream.GetNextEntry()) != null)
                {
                    string fileDir = Path.Combine(targetPath, Path.GetDirectoryName(theEntry.Name));
                    string fileName = Path.Combine(fileDir, Path.GetFileName(theEntry.Name));

                    // Example: an entry named ../x.txt resolves to the target's parent, fails the
                    // prefix test and stops the whole extraction.
                    if (!IsUnderDirectory(fileDir, baseDir) || !IsUnderDirectory(fileName, baseDir))
                        throw new IOException("The entry " + theEntry.Name + " resolves outside of " + targetPath + ".");

                    if (fileDir.Length > 0)
                        Directory.CreateDirectory(fileDir);

                    if (Path.GetFileName(theEntry.Name) != string.Empty)
                    {
                        using (FileStream streamWriter = File.Create(fileName))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, which ends this
                                // entry's copy loop; the next GetNextEntry call moves on.
                                size = zipStream.Read(data, 0, data.Length);

                                if (size > 0)
                                    streamWriter.Write(data, 0, size);
                                else
                                    break;
                            }
                        }
                    }
                }
            }
        }
        #endregion 方法二

        private static string WithTrailingSeparator(string path)
        {
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            return path;
        }

        private static bool IsUnderDirectory(string path, string baseDir)
        {
            string fullPath = WithTrailingSeparator(Path.GetFullPath(path));
            // The prefix comparison ignores case, and the trailing separator lets the base
            // directory itself match.
            return fullPath.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
