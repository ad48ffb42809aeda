// Stand-in for Aspose.Cells.Worksheet (a paid library): one sheet, written to an NPOI sheet on save.
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    public class Worksheet
    {
        private Cells cells = new Cells();
        private PictureCollection pictures = new PictureCollection();
        private TextBoxCollection textBoxes = new TextBoxCollection();

        public string Name { get; set; }

        public Cells Cells
        {
            get { return this.cells; }
        }

        public PictureCollection Pictures
        {
            get { return this.pictures; }
        }

        public TextBoxCollection TextBoxes
        {
            get { return this.textBoxes; }
        }

        internal void WriteTo(IWorkbook book, StyleCache styles)
        {
            ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(this.Name));
            this.cells.WriteTo(sheet, styles);
            // Pictures go first, so the text boxes lie on top of them.
            if (this.pictures.Count > 0 || this.textBoxes.Count > 0)
            {
                IDrawing drawing = sheet.CreateDrawingPatriarch();
                this.pictures.WriteTo(book, drawing);
                this.textBoxes.WriteTo(drawing, this.cells);
            }
        }
    }
}
