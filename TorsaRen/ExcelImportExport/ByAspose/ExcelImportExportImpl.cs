using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Aspose.Cells;
using TorsaRen.Excel;
using TorsaRen.Extend;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    /// <summary>
    /// 列表与Excel文件之间的导入导出。每个类型一个工作表，表名与列标题取自ExcelSheet、ExcelColumn特性，
    /// 首行为列标题，其后每行一个对象。
    /// </summary>
    public class ExcelImportExportImpl : IExcelImportExport
    {
        private ExcelColumnMngImpl excelColumnMng = new ExcelColumnMngImpl();

        #region IExcelImportExport 成员

        public KeyText<bool> CreateTempletPlane<T>(string fileName)
        {
            return CreateTempletHeterogeneity(fileName, new List<Type> { typeof(T) });
        }

        /// <summary>
        /// Without withTitle no title row is written; the rows then start at the top of the sheet.
        /// </summary>
        public KeyText<bool> ExportPlane<T>(string fileName, IList<T> values, bool withTitle)
        {
            try
            {
                Workbook workbook = NewWorkbook();
                WriteSheet(workbook, typeof(T), values, withTitle);
                workbook.Save(fileName);
                return new KeyText<bool>(true, fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
        }

        public KeyText<IList<T>> ImportPlane<T>(string fileName)
        {
            KeyText<IList<IList>> kt = ImportHeterogeneity(fileName, new List<Type> { typeof(T) });
            if (kt.Key == null)
                return new KeyText<IList<T>>(null, kt.Text);
            return new KeyText<IList<T>>(FindTList<T>(kt.Key), kt.Text);
        }

        public KeyText<bool> CreateTempletHeterogeneity(string fileName, IList<Type> types)
        {
            try
            {
                Workbook workbook = NewWorkbook();
                foreach (Type type in types)
                {
                    WriteSheet(workbook, type, null, true);
                }
                workbook.Save(fileName);
                return new KeyText<bool>(true, fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
        }

        /// <summary>
        /// Each list goes to the sheet of its element type; a null list is skipped.
        /// </summary>
        public KeyText<bool> ExportHeterogeneity(string fileName, IList<IList> values)
        {
            try
            {
                Workbook workbook = NewWorkbook();
                foreach (IList list in values)
                {
                    if (list != null)
                        WriteSheet(workbook, GetItemType(list), list, true);
                }
                workbook.Save(fileName);
                return new KeyText<bool>(true, fileName);
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
        }

        /// <summary>
        /// A file that cannot be read gives a null key and the reason as text. Titles missing from a sheet
        /// are listed in the text of a result that still holds the lists.
        /// </summary>
        public KeyText<IList<IList>> ImportHeterogeneity(string fileName, IList<Type> types)
        {
            try
            {
                return ExcelDataMap_OleDb.ImportData(fileName, excelColumnMng, types);
            }
            catch (Exception ex)
            {
                return new KeyText<IList<IList>>(null, ex.Message);
            }
        }

        public IList<T> FindTList<T>(IList<IList> lists)
        {
            foreach (IList list in lists)
            {
                if (list is IList<T>)
                    return (IList<T>)list;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// 一个DataTable导出为一个工作表，首行为列标题
        /// </summary>
        public KeyText<bool> ExportDateTable(DataTable table, string fileName)
        {
            return new BindToExcelImpl().DataTableToExcel(table, fileName);
        }

        /// <summary>
        /// 整个工作表加边框
        /// </summary>
        public static void AddBorders(Worksheet sheet)
        {
            AddBorders(sheet, 0, 0);
        }

        /// <summary>
        /// Every cell from firstRow, firstColumn to the last row and column in use gets a thin border,
        /// empty cells included, so the table shows as a full grid.
        /// </summary>
        public static void AddBorders(Worksheet sheet, int firstRow, int firstColumn)
        {
            int maxRow = sheet.Cells.MaxRow;
            int maxColumn = sheet.Cells.MaxColumn;
            for (int r = firstRow; r <= maxRow; r++)
            {
                for (int c = firstColumn; c <= maxColumn; c++)
                {
                    ExcelCellBorder.AddBorders(sheet.Cells[r, c]);
                }
            }
        }

        /// <summary>
        /// The value written for a property or field: dates in ExcelConst.DateTimeStyle, null for
        /// DBNull.
        /// </summary>
        internal static object CellValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return null;
            if (value is DateTime)
                return ((DateTime)value).ToString(ExcelConst.DateTimeStyle);
            return value;
        }

        private static Workbook NewWorkbook()
        {
            Workbook workbook = new Workbook();
            workbook.Worksheets.Clear();
            return workbook;
        }

        private void WriteSheet(Workbook workbook, Type type, IEnumerable values, bool withTitle)
        {
            IList<ExcelColumnAndPropertyMap> maps = excelColumnMng.ListClmPropertyMap(type);
            Worksheet sheet = workbook.Worksheets[workbook.Worksheets.Add()];
            sheet.Name = ExcelConst.EscapeSheetName(excelColumnMng.GetSheetName(type));
            int row = 0;
            if (withTitle)
            {
                for (int c = 0; c < maps.Count; c++)
                {
                    sheet.Cells[row, c].PutValue(maps[c].ColumnInfo.Title);
                }
                row++;
            }
            if (values == null)
                return;
            foreach (object item in values)
            {
                for (int c = 0; c < maps.Count; c++)
                {
                    sheet.Cells[row, c].PutValue(CellValue(maps[c].PropertyInfo.GetValue(item, null)));
                }
                row++;
            }
        }

        /// <summary>
        /// The T of a list that is an IList&lt;T&gt;, else the type of its first item.
        /// </summary>
        private static Type GetItemType(IList list)
        {
            foreach (Type face in list.GetType().GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IList<>))
                    return face.GetGenericArguments()[0];
            }
            return list.Count > 0 ? list[0].GetType() : typeof(object);
        }
    }
}
