// Stand-in for Aspose.Cells.Workbook (a paid library): the sheets are kept in memory and NPOI reads and
// writes the file, HSSF for .xls and XSSF for .xlsx.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    public class Workbook
    {
        private WorksheetCollection worksheets = new WorksheetCollection();

        /// <summary>
        /// A new workbook holds one empty sheet.
        /// </summary>
        public Workbook()
        {
            this.worksheets.Add();
        }

        public WorksheetCollection Worksheets
        {
            get { return this.worksheets; }
        }

        /// <summary>
        /// Reads the values of every sheet of an .xls or .xlsx file in place of the sheets held so far.
        /// </summary>
        public void Open(string fileName)
        {
            IWorkbook book;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(stream);
            }
            this.worksheets.Clear();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet sheet = book.GetSheetAt(i);
                Worksheet worksheet = this.worksheets[this.worksheets.Add()];
                worksheet.Name = sheet.SheetName;
                worksheet.Cells.Load(sheet);
            }
        }

        /// <summary>
        /// A name ending in .xlsx is written as XSSF, any other as .xls (HSSF).
        /// </summary>
        public void Save(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            IWorkbook book = (ext == ".xlsx" || ext == ".xlsm") ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            this.Build(book);
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(stream, false);
            }
        }

        /// <summary>
        /// Writes the .xls (HSSF) format to the stream and leaves it open.
        /// </summary>
        public void Save(Stream stream)
        {
            IWorkbook book = new HSSFWorkbook();
            this.Build(book);
            book.Write(stream, true);
        }

        private void Build(IWorkbook book)
        {
            StyleCache styles = new StyleCache(book);
            foreach (Worksheet worksheet in this.worksheets)
            {
                worksheet.WriteTo(book, styles);
            }
        }
    }
}
