// Stand-in for Aspose.Cells.WorksheetCollection (a paid library): the sheets of a Workbook, in order.
using System.Collections;

namespace Aspose.Cells
{
    public class WorksheetCollection : CollectionBase
    {
        public Worksheet this[int index]
        {
            get { return (Worksheet)this.InnerList[index]; }
        }

        /// <summary>
        /// Appends a sheet named "SheetN" and returns its index.
        /// </summary>
        public int Add()
        {
            Worksheet worksheet = new Worksheet();
            worksheet.Name = "Sheet" + (this.Count + 1);
            return this.InnerList.Add(worksheet);
        }
    }
}
