using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace View.ClientUI
{
    #region 表格打印
    /// <summary>
    /// Prints a DataTable as a ruled table over as many pages as it needs, with the title above the
    /// first page. Columns are as wide as their widest text, scaled to the page width.
    /// </summary>
    public class PrintDataTable
    {
        /// <summary>
        /// 列标题的打印方式
        /// </summary>
        public PrintColumnTitle ColumnTitle;
        /// <summary>
        /// 每行的高度（单位：1/100英寸）
        /// </summary>
        public int YUnit;

        static private Font TableFont = new Font("宋体", 10, FontStyle.Regular); // 表格正文的字体
        Font HeadFont; // 标题的字体
        SolidBrush DrawBrush; // 字体的颜色
        int PLeft; // 页边距左边的偏移量
        int[] XUnit; // 每列的宽度

        string Title; // 标题
        DataTable DataTablePrint; // 需要打印的记录集
        int PrintingPageNumber; // 当前页的页码
        int PrintRecordComplete; // 已经打印完成记录数

        public PrintDataTable()
        {
            ColumnTitle = PrintColumnTitle.每页;
            HeadFont = new Font("宋体", 14, FontStyle.Bold);
            YUnit = TableFont.Height * 2;
            PLeft = 50;
            DrawBrush = new SolidBrush(Color.Black);
        }

        /// <summary>
        /// Prints the table after the printer dialog is confirmed.
        /// </summary>
        public void Print(DataTable dt, string title, bool landscape)
        {
            try
            {
                DataTablePrint = dt;
                Title = title;
                PrintingPageNumber = 1;
                PrintRecordComplete = 0;
                XUnit = null;

                PrintDocument MyDoc = new PrintDocument();
                MyDoc.DefaultPageSettings.Landscape = landscape;
                MyDoc.DocumentName = title;
                MyDoc.PrintPage += new PrintPageEventHandler(DataTablePrinter_PrintPage);

                PrintDialog MyPrintDialog = new PrintDialog();
                MyPrintDialog.Document = MyDoc;
                if (MyPrintDialog.ShowDialog() == DialogResult.OK)
                    MyDoc.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印失败：" + ex.Message);
            }
        }

        private void DataTablePrinter_PrintPage(object sender, PrintPageEventArgs Ev)
        {
            Rectangle bounds = Ev.MarginBounds;
            Pen blackPen = new Pen(Brushes.Black, 1);
            StringFormat cellFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

            // Column widths are measured once, on the first page, and scaled to the printable width.
            if (XUnit == null)
            {
                XUnit = new int[DataTablePrint.Columns.Count];
                for (int i = 0; i < DataTablePrint.Columns.Count; i++)
                {
                    XUnit[i] = (int)Ev.Graphics.MeasureString(DataTablePrint.Columns[i].ColumnName.Trim(), TableFont).Width + 10;
                    foreach (DataRow row in DataTablePrint.Rows)
                    {
                        int width = (int)Ev.Graphics.MeasureString(row[i].ToString().Trim(), TableFont).Width + 10;
                        if (width > XUnit[i]) XUnit[i] = width;
                    }
                }
                int sum = 0;
                foreach (int width in XUnit) sum += width;
                double scale = sum == 0 ? 1 : (double)bounds.Width / sum;
                sum = 0;
                for (int i = 0; i < XUnit.Length; i++)
                {
                    XUnit[i] = (int)(XUnit[i] * scale);
                    sum += XUnit[i];
                }
                PLeft = bounds.Left + (bounds.Width - sum) / 2;
            }

            int tableWidth = 0;
            foreach (int width in XUnit) tableWidth += width;
            int top = bounds.Top;

            if (PrintingPageNumber == 1 && !string.IsNullOrEmpty(Title))
            {
                int titleHeight = (int)Ev.Graphics.MeasureString(Title, HeadFont, tableWidth).Height;
                Ev.Graphics.DrawString(Title, HeadFont, DrawBrush, new RectangleF(PLeft, top, tableWidth, titleHeight), new StringFormat { Alignment = StringAlignment.Center });
                top += titleHeight + 20;
            }

            int tableTop = top;
            int left = PLeft;
            Ev.Graphics.DrawLine(blackPen, PLeft, top, PLeft + tableWidth, top);
            if (ColumnTitle == PrintColumnTitle.第一页 && PrintingPageNumber == 1 || ColumnTitle == PrintColumnTitle.每页)
            {
                for (int j = 0; j < DataTablePrint.Columns.Count; j++)
                {
                    Ev.Graphics.DrawString(DataTablePrint.Columns[j].ColumnName.Trim(), TableFont, DrawBrush, new RectangleF(left, top, XUnit[j], YUnit), cellFormat);
                    left += XUnit[j];
                }
                top += YUnit;
                Ev.Graphics.DrawLine(blackPen, PLeft, top, PLeft + tableWidth, top);
            }

            // Rows are printed until the page is full; the rest go on the next page. A page always
            // takes at least one row.
            int firstRow = PrintRecordComplete;
            while (PrintRecordComplete < DataTablePrint.Rows.Count && (top + YUnit <= bounds.Bottom || PrintRecordComplete == firstRow))
            {
                DataRow row = DataTablePrint.Rows[PrintRecordComplete];
                left = PLeft;
                for (int j = 0; j < DataTablePrint.Columns.Count; j++)
                {
                    Ev.Graphics.DrawString(row[j].ToString().Trim(), TableFont, DrawBrush, new RectangleF(left, top, XUnit[j], YUnit), cellFormat);
                    left += XUnit[j];
                }
                top += YUnit;
                Ev.Graphics.DrawLine(blackPen, PLeft, top, PLeft + tableWidth, top);
                PrintRecordComplete++;
            }

            left = PLeft;
            Ev.Graphics.DrawLine(blackPen, left, tableTop, left, top);
            for (int i = 0; i < XUnit.Length; i++)
            {
                left += XUnit[i];
                Ev.Graphics.DrawLine(blackPen, left, tableTop, left, top);
            }

            string pageText = "第" + PrintingPageNumber + "页";
            Ev.Graphics.DrawString(pageText, TableFont, DrawBrush, new RectangleF(bounds.Left, bounds.Bottom, bounds.Width, TableFont.Height * 2), new StringFormat { Alignment = StringAlignment.Center });

            PrintingPageNumber++;
            Ev.HasMorePages = PrintRecordComplete < DataTablePrint.Rows.Count;
            if (!Ev.HasMorePages)
            {
                // Ready for a second pass, as the print preview and the printer each run the pages.
                PrintingPageNumber = 1;
                PrintRecordComplete = 0;
            }
        }
    }
    #endregion
}
