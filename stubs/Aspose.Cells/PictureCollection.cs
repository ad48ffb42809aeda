// Stand-in for Aspose.Cells.PictureCollection (a paid library): images placed over a block of cells, written
// as NPOI pictures on save.
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public class PictureCollection
    {
        private List<int[]> anchors = new List<int[]>();
        private List<byte[]> images = new List<byte[]>();

        public int Count
        {
            get { return this.images.Count; }
        }

        /// <summary>
        /// Places a PNG or JPEG image from the top left of the first cell to the top left of the second.
        /// The whole stream is read, wherever its position stands.
        /// </summary>
        public int Add(int upperLeftRow, int upperLeftColumn, int lowerRightRow, int lowerRightColumn, Stream stream)
        {
            MemoryStream data = new MemoryStream();
            if (stream.CanSeek)
                stream.Position = 0;
            stream.CopyTo(data);
            this.anchors.Add(new int[] { upperLeftRow, upperLeftColumn, lowerRightRow, lowerRightColumn });
            this.images.Add(data.ToArray());
            return this.images.Count - 1;
        }

        internal void WriteTo(IWorkbook book, IDrawing drawing)
        {
            for (int i = 0; i < this.images.Count; i++)
            {
                byte[] image = this.images[i];
                int[] a = this.anchors[i];
                bool jpeg = image.Length > 1 && image[0] == 0xFF && image[1] == 0xD8;
                int index = book.AddPicture(image, jpeg ? PictureType.JPEG : PictureType.PNG);
                drawing.CreatePicture(drawing.CreateAnchor(0, 0, 0, 0, a[1], a[0], a[3], a[2]), index);
            }
        }
    }
}
