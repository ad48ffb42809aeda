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
    /// 读取Excel文件（.xls或.xlsx）。TABLE_NAME为工作表名，读出的表以首行为列名。
    /// </summary>
    public class ExcelAccess_Aspose : IExcelAccess
    {
        #region IExcelAccess 成员

        public KeyText<IList<ExcelSheetInfo>> TryListExcelSheets(string xlsFileName)
        {
            try
            {
                Workbook workbook = new Workbook();
                workbook.Open(xlsFileName);
                IList<ExcelSheetInfo> sheetList = new List<ExcelSheetInfo>();
                foreach (Worksheet sheet in workbook.Worksheets)
                {
                    sheetList.Add(new ExcelSheetInfo { TABLE_NAME = sheet.Name });
                }
                return new KeyText<IList<ExcelSheetInfo>>(sheetList);
            }
            catch (Exception ex)
            {
                return new KeyText<IList<ExcelSheetInfo>>(null, ex.Message);
            }
        }

        /// <summary>
        /// A sheet not in the file gives an empty table.
        /// </summary>
        public KeyText<DataTable> TryLoadExcelData(string xlsFileName, string sheetName)
        {
            try
            {
                return new KeyText<DataTable>(ExcelDataMap_OleDb.ExcelToDataTable(xlsFileName, sheetName));
            }
            catch (Exception ex)
            {
                return new KeyText<DataTable>(null, ex.Message);
            }
        }

        public KeyText<IList<IList>> ImportData(string fileName, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            return ExcelDataMap_OleDb.ImportData(fileName, excelColumnMng, temples);
        }

        #endregion
    }
}
