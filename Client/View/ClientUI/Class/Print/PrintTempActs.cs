/*
 * Turns a list of swap records into a six-column table and prints it through a PrintDocument once
 * the user confirms a print dialog. Print copies the records and texts into properties, fills a
 * DataTable and passes it to CreatePrintDocument, which reads the page settings, estimates a page
 * count and attaches DataTablePrinter_PrintPage. That handler is raised once per page and shares
 * its state through instance fields: column widths in XUnit, the vertical cursor PTop, and the
 * counters PrintRecordComplete and PrintingPageNumber. Those counters carry the position from one
 * page to the next and are reset after the last page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing; //打印命名空间
using System.Drawing; //图形图像引用命名空间
using System.Windows.Forms; //Windows窗体命名空间
using System.Data; //数据操作命名空间

namespace View.ClientUI.Class.Print
{
    #region 列表打印
    /// <summary>
    /// Draws the swap list as a ruled table over as many pages as it needs, with a title, a remark,
    /// two time notes and the manager line.
    /// </summary>
    public class PrintTempActs
    {
        public string Names
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The page-one drawing code adds a remark label in front of this value and writes the
        /// result back here, so after printing it holds the labelled text.
        /// </summary>
        public string Msgs
        {
            get
            {
                return msg;
            }
            set
            {
                msg = value;
            }
        }

        public IList<Data.EnVCTempChangeAct> Temps
        {
            get
            {
                return temps;
            }
            set
            {
                temps = value;
            }
        }

        public string Time1
        {
            get
            {
                return time1;
            }
            set
            {
                time1 = value;
            }
        }

        public string Time2
        {
            get
            {
                return time2;
            }
            set
            {
                time2 = value;
            }
        }

        public string Manager
        {
            get
            {
                return manager;
            }
            set
            {
                manager = value;
            }
        }

        /// <summary>
        /// Stores its arguments in the properties so the page handler can read them, then builds
        /// one table row per record in list order. Landscape defaults to true and is applied to the
        /// page settings.
        /// </summary>
        public void Print(IList<Data.EnVCTempChangeAct> temps, string name, string msg, string time1, string time2, string manager,bool Landscape= true)
        {
            // Any exception from building the table, the dialogs or printing lands in the single
            // catch below and is shown only as a no-data message. This includes a null list
            // reaching the foreach.
            try
            {
                Temps = temps;
                Names = name;
                Msgs = msg;
                Time1 = time1;
                Time2 = time2;
                Manager = manager;

                DataTable _Table = new DataTable(); // 用DataTable存储需要打印的数据
                _Table.Columns.AddRange(new System.Collections.Generic.List<System.Data.DataColumn>() { 
                    new System.Data.DataColumn("序号"),
                    new System.Data.DataColumn("老师"),
                    new System.Data.DataColumn("科目"),
                    new System.Data.DataColumn("班级"),
                    new System.Data.DataColumn("原时间"),
                    new System.Data.DataColumn("调课时间")}.ToArray());

                foreach (Data.EnVCTempChangeAct item in Temps)
                {
                    _Table.Rows.Add(new object[] {
                     item.ReSequence,
                     item.TeacherNames,
                     item.SubjectNames,
                     item.SquadNames,
                     item.TimeOldStr,
                     item.TimeNewStr
                      });
                }

                // The column names become the printed header texts, and each row's six values line
                // up with them by position.
                PrintDocument MyDoc = CreatePrintDocument(_Table, Landscape); // 获取PrintDocument类型的数据

                PrintDialog MyPrintDialog = new PrintDialog(); // 声明一个打印机对话框
                MyPrintDialog.Document = MyDoc; // 将打印机对话框的文档设置为要打印的文档
                // Printing runs only when the user confirms; cancelling leaves the document
                // unprinted and shows no message.
                if (MyPrintDialog.ShowDialog() == DialogResult.OK)
                    MyDoc.Print(); // 调用打印
            }
            catch (Exception)
            {
                MessageBox.Show("没有可用数据！");
            }
        }

        // 要求提供 DataTable 作为参数，返回值是 PrintDocument 类型的数据
        private PrintDocument CreatePrintDocument(DataTable dt,bool Landscape)
        {
            // The table is kept in a field because the page handler, raised during Print, reads it
            // from there rather than taking it as a parameter.
            DataTablePrint = dt;
            DataTablePrinter = new PrintDocument(); // 声明一个PrintDocument对象变量，准备创建PrintDocument类型的数据
            PageSetupDialog MyPageDialog = new PageSetupDialog(); // 声明一个页面设置对话框
            MyPageDialog.Document = DataTablePrinter; // 将页面对话框的文档设置为将要创建的文档
            
            // The page setup dialog is never shown; only its PageSettings object is taken as the
            // document's defaults before the orientation is set on it.
            DataTablePrinter.DefaultPageSettings = MyPageDialog.PageSettings; // 调用页面设置，将页面设置的数据设置到页面中去
            DataTablePrinter.DefaultPageSettings.Landscape = Landscape; // 设置是否横向打印
            
            // PTop becomes the running vertical cursor for the page handler, so it starts at the
            // top margin and moves down as text is drawn.
            PTop = DataTablePrinter.DefaultPageSettings.Margins.Top; // 用当前页面的上边距设置需要打印时的上边距
            PBottom = DataTablePrinter.DefaultPageSettings.Margins.Bottom; // 获取当前页底边绝对坐标
            PWidth = DataTablePrinter.DefaultPageSettings.Bounds.Width; // 获取当前页面的总宽度
            PHeigh = DataTablePrinter.DefaultPageSettings.Bounds.Height; // 获取当前页面的总高度

            // All widths start at zero; the page handler only ever widens them by measuring, then
            // scales them to the page.
            XUnit = new int[DataTablePrint.Columns.Count]; // 初始化每列的标准宽度

            // Rows per page are estimated in whole rows from the page height minus both margins
            // and one header row. Example: height 850, margins 100 and 100 and YUnit 30 give (850
            // - 200 - 30) / 30 = 20. Page one also loses HeadHeight, giving (850 - 200 - 20 - 30)
            // / 30 = 20.
            PrintRecordNumber = Convert.ToInt32((PHeigh - PTop - PBottom - YUnit) / YUnit); // 计算一页能打印的数据记录数（不包括首页）
            FirstPrintRecordNumber = Convert.ToInt32((PHeigh - PTop - PBottom - HeadHeight - YUnit) / YUnit); // 计算首页能打印的数据记录数
            // With 45 rows and 20 per page, 45 - 20 leaves 25, which is not a multiple of 20, so
            // TotalPage = 25 / 20 + 2 = 3. With 60 rows the remainder of 40 divides evenly, so
            // TotalPage = 40 / 20 + 1 = 3.
            if (DataTablePrint.Rows.Count > PrintRecordNumber) // 判断需要打印的记录数是否小于每页默认的打印记录数
            {
                if ((DataTablePrint.Rows.Count - FirstPrintRecordNumber) % PrintRecordNumber == 0) // 如果除首页外剩余的记录能被每页打印的数据平分，则总页面为(剩余的数据/每页能打印的数据的记录数)+1
                    TotalPage = (DataTablePrint.Rows.Count - FirstPrintRecordNumber) / PrintRecordNumber + 1; // 总页数是：不足一页的加1页，超过一页的加1页
                else
                    TotalPage = (DataTablePrint.Rows.Count - FirstPrintRecordNumber) / PrintRecordNumber + 2;
            }
            else
                TotalPage = 1; // 否则，可以在一页中能打完，直接是1页
           
            // Each call creates a new document, so the handler is attached once per document. The
            // page breaks it makes come from MarginBounds, not from TotalPage.
            DataTablePrinter.PrintPage += new PrintPageEventHandler(DataTablePrinter_PrintPage); // 注册 printDocument1 对象的PrintPage事件处理函数
            DataTablePrinter.DocumentName = "DataTablePrinter"; // 设置文档名称
           
            return DataTablePrinter; // 返回已经加载了数据的打印机对象
        }

        // 自定义方法，为 printDocument1 对象的 PrintPage 事件指定的事件处理函数
        private void DataTablePrinter_PrintPage(object sende, PrintPageEventArgs Ev)
        {
            // Each call draws one page. Column widths are measured from all rows and headers every
            // time, so they cover every row and not just the rows on this page.
            int ntmppWidth = 0; // 用于存储计算出的表格总宽度
            string strPrintText; // 忠实存储表格中列的标题或表格单元格的文本值
            StringFormat strFormat = new StringFormat(); // 文字格式化角色
            strFormat.Alignment = StringAlignment.Center;

            Pen blackPen = new Pen(Brushes.Black, 1); // 声明一个笔刷（要求提供颜色和宽度参数）
            
            foreach (DataRow var in DataTablePrint.Rows) // 取出需要打印的数据行记录
            {
                for (int i = 0; i < DataTablePrint.Columns.Count; i++) // 对表格进行循环遍历
                {
                    int column_width = Convert.ToInt32(Ev.Graphics.MeasureString(var[i].ToString().Trim(), TableFont).Width);
                    
                    if (column_width > XUnit[i]) // 逐列计算最宽值
                        XUnit[i] = column_width;
                }
            }

            for (int i = 0; i <= DataTablePrint.Columns.Count - 1; i++) // 循环遍历每列的列标题文本
            {
                strPrintText = DataTablePrint.Columns[i].ColumnName.ToString().Trim(); // 获取当前列的列标题文本
                int column_width = Convert.ToInt32(Ev.Graphics.MeasureString(strPrintText, TableFont).Width);
                if (column_width > XUnit[i])
                    XUnit[i] = column_width;
            }

           
            for (int i = 0; i < XUnit.Length; i++) // 取出数组历遍数组XUnit中的长度
                ntmppWidth += XUnit[i]; // 求和
            int mCellSumPrintUnit = ntmppWidth; // 用于存储需要输出的列的总长度

            // 计算缩放比
            double p_fScale = (double)(Ev.PageBounds.Width - (PLeft * 2)) / (double)ntmppWidth;
            // The scale factor fits the summed column widths to the page width less PLeft on both
            // sides. Example: a page 1100 wide, PLeft 100 and natural widths summing to 600 give a
            // factor of 900 / 600 = 1.5.
            for (int i = 0; i < XUnit.Length; i++)
                XUnit[i] = (int)(p_fScale * XUnit[i]);
            ntmppWidth = 0;
            for (int i = 0; i < XUnit.Length; i++)
                ntmppWidth += XUnit[i];
           
            // Truncating each scaled width can leave the sum a little under the target, so the
            // left edge is recomputed to centre the table as it actually comes out.
            PLeft = (Ev.PageBounds.Width - ntmppWidth) / 2; // 根据表格调整后的总宽度，重新确定左边界坐标值
           
            int PrintHeigh = 0;
            // The title and remark are drawn only on page one. Each is wrapped to the table width
            // and followed by a 30-unit gap that moves the cursor down.
            if (PrintingPageNumber == 1)
            {
            PrintHeigh = (int)Ev.Graphics.MeasureString(Names, HeadFont, ntmppWidth).Height; // 取得当前y轴坐标的偏移量
            
            Ev.Graphics.DrawString(Names, HeadFont, DrawBrush, new RectangleF(PLeft, PTop, ntmppWidth, PrintHeigh), new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
           
            PTop = PTop + PrintHeigh+30; // 计算打印此列后PTop的新的坐标

            Msgs = "备注：" + Msgs;
            PrintHeigh = (int)Ev.Graphics.MeasureString(Msgs, HeadFont, ntmppWidth).Height; // 取得当前y轴坐标的偏移量
           
            Ev.Graphics.DrawString(Msgs, HeadFont, DrawBrush, new RectangleF(PLeft, PTop, ntmppWidth, PrintHeigh), new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });

            PTop = PTop + PrintHeigh + 30; // 计算打印此列后PTop的新的坐标
            }

           
            int left = PLeft; // 设置表格打印时的左边距
            int tmpTop = PTop; // 把当前的Ptop的值赋给tmpTop
            // Row text starts half a font height down, since YUnit is twice the font height, which
            // centres it vertically in its cell.
            int cntTop = PTop + (YUnit - TableFont.Height) / 2; // 设置每一行起始的Y坐标值
            int lineY = PTop; // 设置黑笔打印的Y变量

            // Operator precedence groups the first two tests together, so headers appear on page
            // one in first-page mode, or on every page in every-page mode. When they are not
            // drawn, left stays at PLeft, and the header row's space is still taken below.
            if (ColumnTitle == PrintColumnTitle.第一页 && PrintingPageNumber == 1 || ColumnTitle == PrintColumnTitle.每页)
            {
                // 打印表格中的列标题
                for (int j = 0; j <= DataTablePrint.Columns.Count - 1; j++)
                {
                    strPrintText = DataTablePrint.Columns[j].ColumnName.ToString().Trim(); // 获取列标题文本值
                    int column_width = Convert.ToInt32(Ev.Graphics.MeasureString(strPrintText, TableFont).Width);
                    Ev.Graphics.DrawString(strPrintText, TableFont, DrawBrush, left, cntTop);
                    left += XUnit[j];
                }
            }
            // lineY marks the table's top edge and is reused later as the top end of the vertical
            // column lines.
            Ev.Graphics.DrawLine(blackPen, PLeft, lineY, left, lineY);

            cntTop += YUnit; // 以表格的打印单位为每行的行间距
            tmpTop += YUnit; // 以每列的行间距为打印距离
            Ev.Graphics.DrawLine(blackPen, PLeft, tmpTop, left, tmpTop); // 画表格的行标题的底部边框
            PTop += 20; 

            // 循环打印所有记录
            int footerHeight = 20 + (int)Ev.Graphics.MeasureString(Time2, TableFont).Height + (int)Ev.Graphics.MeasureString(Manager, TableFont, ntmppWidth).Height;
            // PrintRecordComplete carries over from the previous page, so this page resumes at the
            // first row not yet drawn.
            PageRecordNumber = PrintRecordComplete;
            // The first row of a page is always drawn. For a later row, tmpTop 400, YUnit 30,
            // footerHeight 60 and a margin bottom of 750 give 490, so that row still fits.
            for (int row = PageRecordNumber; row < DataTablePrint.Rows.Count; row++)
            {
                // A page takes at least one row; further rows stop where the footer space begins.
                if (row > PageRecordNumber && tmpTop + YUnit + footerHeight > Ev.MarginBounds.Bottom)
                    break;
                left = PLeft;
                DataGridRow = DataTablePrint.Rows[row];

                for (int j = 0; j <= DataTablePrint.Columns.Count - 1; j++)
                {
                    Ev.Graphics.DrawString(DataGridRow[j].ToString().Trim(), TableFont, DrawBrush, left, cntTop);
                    left += XUnit[j];
                }

                cntTop += YUnit;
                tmpTop += YUnit;
                Ev.Graphics.DrawLine(blackPen, PLeft, tmpTop, left, tmpTop);
                // PTop follows the rows so the footer starts below the table, while
                // PrintRecordComplete counts the rows done across all pages.
                PTop += YUnit;
                PrintRecordComplete++;
            }
            PTop += 20;

            // The vertical lines are drawn after the rows so they span from the top edge to the
            // final bottom line: one on the left, then one at the right edge of each column.
            Ev.Graphics.DrawLine(blackPen, PLeft, lineY, PLeft, tmpTop);
            left = PLeft;
            for (int i = 0; i < DataTablePrint.Columns.Count; i++)
            {
                left += XUnit[i];
                Ev.Graphics.DrawLine(blackPen, left, lineY, left, tmpTop);
            }

            // Rows left over mean another page. The cursor goes back to the top margin and the
            // handler returns before the footer, so the time and manager lines print only on the
            // last page.
            if (PrintRecordComplete < DataTablePrint.Rows.Count)
            {
                PrintingPageNumber++;
                PTop = DataTablePrinter.DefaultPageSettings.Margins.Top;
                Ev.HasMorePages = true;
                return;
            }

            //打印调课时间
            PrintHeigh = (int)Ev.Graphics.MeasureString(Time1, TableFont).Height;
            // The first time note gets a box 30 wider than its text; the second note starts 15
            // further right on the same line.
            int mWidth = (int)Ev.Graphics.MeasureString(Time1, TableFont).Width + 30;
            Ev.Graphics.DrawString(Time1, TableFont, DrawBrush, new RectangleF(PLeft, PTop, mWidth, PrintHeigh), new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });

            int mleft = PLeft;
            mleft = mleft + mWidth + 15;
            PrintHeigh = (int)Ev.Graphics.MeasureString(Time2, TableFont).Height;
            mWidth = (int)Ev.Graphics.MeasureString(Time2, TableFont).Width + 30;
            Ev.Graphics.DrawString(Time2, TableFont, DrawBrush, new RectangleF(mleft, PTop, mWidth, PrintHeigh), new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });

            // The manager line goes below the time line, moved down by the second note's height,
            // and is wrapped within the table width.
            PTop += PrintHeigh;
            PrintHeigh = (int)Ev.Graphics.MeasureString(Manager, TableFont, ntmppWidth).Height;
            Ev.Graphics.DrawString(Manager, TableFont, DrawBrush, new RectangleF(PLeft, PTop, ntmppWidth, PrintHeigh), new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
            PTop += PrintHeigh;

            // All rows and the footer are drawn, so the page count restarts for a later print and
            // TotalPage is not read here.
            PrintRecordComplete = 0;
            PrintingPageNumber = 1;
            Ev.HasMorePages = false;

        }

        /// <summary>
        /// Sets the defaults the page handler relies on: headers on every page, a 100-unit left
        /// offset, and a row height of twice the table font height. TableFont is static, so it is
        /// already set when YUnit is computed here.
        /// </summary>
        public PrintTempActs()
        {
            ColumnTitle = PrintColumnTitle.每页; // 设置表格列标题的打印方式为：每页都打印
            HeadFont = new Font("宋体", 12, System.Drawing.FontStyle.Regular); // 页眉页脚的字体
            HeadHeight = 20; // 设置首页打印列标题时的页眉的高度的绝对值（单位：1/100英寸）
            YUnit = TableFont.Height * 2; // 设置每一行的高度为单行文字的2倍
            PrintingPageNumber = 1; // 为充分保存打印绝对值，强制设置第一页打印的页码为1
            PLeft = 100; // 设置表格打印时左边距的偏移量
            DrawBrush = new SolidBrush(Color.Black); // 打印时的字体颜色
        }

        private string name;
        private string msg;
        private IList<Data.EnVCTempChangeAct> temps;
        private string time1;
        private string time2;
        private string manager;

        public PrintColumnTitle ColumnTitle; // 自定义的的枚举类型，设定列标题的打印方式
        /// <summary>
        /// Shared by all instances; its height sets YUnit and the vertical text offset inside each
        /// row.
        /// </summary>
        static private Font TableFont = new Font("宋体", 10, System.Drawing.FontStyle.Regular); // 表格正文的字体
         Font HeadFont; // 页眉页脚的字体
         int HeadHeight; // 定义页眉的高度，用于在有页眉时为数据留出空间
         /// <summary>
         /// One width per column, indexed like the table's columns; the array is kept across pages
         /// and rescaled on each page.
         /// </summary>
         int[] XUnit; // 定义每列的宽度，也就是最宽的列的宽度
         int YUnit; // 定义每行的值，也就是文本中的最高值

        PrintDocument DataTablePrinter; // 声明一个PrintDocument类的对象，用于实现打印功能
        DataRow DataGridRow; // 打印记录的行
        private DataTable DataTablePrint; // 用于接收需要打印的记录集

        /// <summary>
        /// Index of the first row drawn on the current page.
        /// </summary>
        int PageRecordNumber; // 当前页码打印记录位置
        int PrintingPageNumber; // 当前页的页码
        /// <summary>
        /// Rows drawn so far across all pages. It decides whether another page is needed and is
        /// reset to zero after the last page.
        /// </summary>
        int PrintRecordComplete; // 已经打印完成记录数

        int PLeft; // 页边距左边的偏移量
        /// <summary>
        /// The vertical cursor; it moves down while drawing and is reset to the top margin at each
        /// new page.
        /// </summary>
        int PTop; // 页边距上边的偏移量
        int PRight; // 页边距右边的偏移量
        int PBottom; // 页边距底边的偏移量
        int PWidth; // 页边的总宽度
        int PHeigh; // 页边的总高度
        SolidBrush DrawBrush; // 字体的颜色
        int PrintRecordNumber; // 每页预计打印的记录数
        int FirstPrintRecordNumber; // 首页打印的记录数
        /// <summary>
        /// Only an estimate; the page handler breaks pages by the measured space instead.
        /// </summary>
        int TotalPage; // 此次打印预计的总页面数
        public int TotalNum = 0;
    }
    #endregion 
}
