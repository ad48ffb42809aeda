using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace TorsaRen.Pub.Helper
{
    /// <summary>
    /// 压缩目录，UnZipClass.UnZip 可将其解压回原来的目录结构
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// 压缩目录下的所有文件（含子目录），文件以相对于该目录的路径存入压缩文件
        /// 
        /// 参数:dirToZip-待压缩目录 zipedFile-压缩文件 compressionLevel-压缩级别(0-9)
        /// </summary>
        public static void ZipDir(string dirToZip, string zipedFile, int compressionLevel)
        {
            if (!Directory.Exists(dirToZip))
                throw (new DirectoryNotFoundException("The directory " + dirToZip + " was not found."));

            string baseDir = Path.GetFullPath(dirToZip);

            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipedFile)))
            {
                zipStream.SetLevel(compressionLevel);
                byte[] data = new byte[2048];
                foreach (string file in Directory.GetFiles(baseDir, "*", SearchOption.AllDirectories))
                {
                    ZipEntry entry = new ZipEntry(ZipEntry.CleanName(file.Substring(baseDir.Length)));
                    entry.DateTime = File.GetLastWriteTime(file);
                    zipStream.PutNextEntry(entry);
                    using (FileStream streamReader = File.OpenRead(file))
                    {
                        int size;
                        while ((size = streamReader.Read(data, 0, data.Length)) > 0)
                            zipStream.Write(data, 0, size);
                    }
                }
            }
        }
    }
}
