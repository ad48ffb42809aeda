/*
 * Reads worksheets from an Excel file with Aspose.Cells and maps them to typed lists. ImportData
 * picks each template type's sheet name, asks ExcelToDataTable for that sheet and hands the table
 * to ExcelDataMap.ImportData_Sheet. One resultInfo text is shared across all sheets, so missing
 * columns from every sheet end up in a single message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TorsaRen.Extend;

namespace TorsaRen.Excel
{
    public static class ExcelDataMap_OleDb
    {
        /// <summary>
        /// excel转换为datatable
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataTable ExcelToDataTable(string fileName, string sheetName)
        {
            try
            {
                Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook();
                workbook.Open(fileName);
                Aspose.Cells.Worksheet sheet = (Aspose.Cells.Worksheet)TelriRio2.FirstOrDefault((ICollection)workbook.Worksheets, new PKFunc<object, bool>(item => {
                    Aspose.Cells.Worksheet sheet2 = (Aspose.Cells.Worksheet)item;
                    return sheet2.Name == sheetName;
                }));
                if (sheet == null)
                {
                    // A missing sheet yields an empty table, so every mapped column is reported
                    // missing and the sheet contributes an empty list.
                    return new DataTable();
                }
                Aspose.Cells.Cells cells = sheet.Cells;
                // The first row becomes column names; MaxDataRow and MaxColumn are zero-based, so
                // data in rows 0-9 exports 10 rows, giving 9 data rows.
                DataTable dt = cells.ExportDataTable(0, 0, cells.MaxDataRow + 1, cells.MaxColumn + 1, true);
                return dt;
            }
            catch (OleDbException)
            {
                MessageBox.Show("Excel格式异常");
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyText<IList<IList>> ImportData(string fileName, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            List<IList> list = new List<IList>();
            string resultInfo = "";
            foreach (Type type in temples)
            {
                ExcelSheetAttribute attr = (ExcelSheetAttribute)Attribute.GetCustomAttribute(type, typeof(ExcelSheetAttribute));
                string sheetName = (attr == null) ? type.Name : attr.Name;
                DataTable table = ExcelToDataTable(fileName, sheetName);
                // A null table adds no entry, so the returned list can be shorter than temples and
                // positions no longer match.
                if (table != null)
                {
                    IList lt = ExcelDataMap.ImportData_Sheet(table, type, excelColumnMng, ref resultInfo);
                    list.Add(lt);
                }
            }
            return new KeyText<IList<IList>>(list, resultInfo);
        }
    }
}
