// Stand-in for Aspose.Words.Document (a paid library): a Word document held in memory and edited with the
// Open XML SDK. A .doc or .wps template is first turned into .docx by LibreOffice, when it is installed.
using System;
using System.Diagnostics;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Words
{
    public class Document
    {
        private MemoryStream stream = new MemoryStream();
        private WordprocessingDocument package;
        private MailMerge mailMerge;

        public Document(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            // An Open XML file is a zip, which starts with "PK".
            if (data.Length < 2 || data[0] != 'P' || data[1] != 'K')
                data = ConvertToDocx(fileName);
            this.stream.Write(data, 0, data.Length);
            this.package = WordprocessingDocument.Open(this.stream, true);
            this.mailMerge = new MailMerge(this.package.MainDocumentPart.Document.Body);
        }

        public MailMerge MailMerge
        {
            get { return this.mailMerge; }
        }

        /// <summary>
        /// The document is written in the .docx format whatever the extension; Word opens a .doc named
        /// file of that format as well.
        /// </summary>
        public void Save(string fileName)
        {
            this.package.Save();
            File.WriteAllBytes(fileName, this.stream.ToArray());
        }

        private static byte[] ConvertToDocx(string fileName)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("soffice", "--headless --convert-to docx --outdir \"" + dir + "\" \"" + fileName + "\"");
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (Process process = Process.Start(info))
                {
                    process.WaitForExit();
                }
                return File.ReadAllBytes(Path.Combine(dir, Path.GetFileNameWithoutExtension(fileName) + ".docx"));
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Word模板须为.docx格式，或安装LibreOffice以转换：" + fileName, ex);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
