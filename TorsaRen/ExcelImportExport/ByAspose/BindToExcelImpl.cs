using System;
using System.Collections;
using System.Data;
using System.IO;
using Aspose.Cells;
using TorsaRen.Excel;
using TorsaRen.Extend;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    /// <summary>
    /// 将表格数据导出到Excel文件：每个DataTable一个工作表，首行为列标题。
    /// </summary>
    public class BindToExcelImpl : IBindToExcel
    {
        #region IBindToExcel 成员

        /// <summary>
        /// On success the text holds the file name.
        /// </summary>
        public KeyText<bool> DataTableToExcel(DataTable table, string fileName)
        {
            return Save(new DataTable[] { table }, fileName);
        }

        public KeyText<bool> DataSetToExcel(DataSet dataSet, string fileName)
        {
            return Save(dataSet.Tables, fileName);
        }

        #endregion

        /// <summary>
        /// The workbook in the .xls format.
        /// </summary>
        public MemoryStream DataTableToExcel(DataTable table)
        {
            MemoryStream stream = new MemoryStream();
            ToWorkbook(new DataTable[] { table }).Save(stream);
            return stream;
        }

        /// <summary>
        /// The workbook in the .xls format.
        /// </summary>
        public MemoryStream DataSetToExcel(DataSet dataSet)
        {
            MemoryStream stream = new MemoryStream();
            ToWorkbook(dataSet.Tables).Save(stream);
            return stream;
        }

        private static KeyText<bool> Save(IEnumerable tables, string fileName)
        {
            try
            {
                ToWorkbook(tables).Save(fileName);
                return new KeyText<bool>(true, fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
        }

        /// <summary>
        /// A table without a name keeps the default sheet name.
        /// </summary>
        private static Workbook ToWorkbook(IEnumerable tables)
        {
            Workbook workbook = new Workbook();
            workbook.Worksheets.Clear();
            foreach (DataTable table in tables)
            {
                Worksheet sheet = workbook.Worksheets[workbook.Worksheets.Add()];
                if (!string.IsNullOrEmpty(table.TableName))
                    sheet.Name = ExcelConst.EscapeSheetName(table.TableName);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    sheet.Cells[0, c].PutValue(table.Columns[c].Caption);
                }
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        sheet.Cells[r + 1, c].PutValue(ExcelImportExportImpl.CellValue(table.Rows[r][c]));
                    }
                }
            }
            return workbook;
        }
    }
}
