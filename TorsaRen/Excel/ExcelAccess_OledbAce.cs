/*
 * Reads Excel workbooks through the ACE OLE DB provider and maps sheet rows onto typed lists.
 * TryListExcelSheets and TryLoadExcelData each open their own connection per call and report
 * failures as a KeyText with a null Key and the exception message instead of throwing. ImportData
 * calls TryLoadExcelData once per template type and hands each loaded table to
 * ExcelDataMap.ImportData_Sheet.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Data.OleDb;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Excel
{
    public class ExcelAccess_OledbAce : IExcelAccess
    {
        public const string SheetsTableColumnName_Ace = "Table_Name";

        #region IExcelAccess 成员

        public KeyText<IList<ExcelSheetInfo>> TryListExcelSheets(string xlsFileName)
        {
            OleDbConnection cn = new OleDbConnection(string.Format(
                @"Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=""Excel 8.0;HDR=No;IMEX=1"";data source={0}",
                xlsFileName));
            try
            {
                cn.Open();
                try
                {
                    // Each row of the Tables schema describes one sheet or named range;
                    // ORConvertImpl maps those rows to ExcelSheetInfo objects.
                    DataTable schema = cn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    ORConvertImpl<ExcelSheetInfo> ormConvert = new ORConvertImpl<ExcelSheetInfo>();
                    IList<ExcelSheetInfo> sheetList = ormConvert.ToEntityList(schema);
                    return new KeyText<IList<ExcelSheetInfo>>(sheetList);
                }
                catch (Exception ex)
                {
                    return new KeyText<IList<ExcelSheetInfo>>(null, ex.Message);
                }
                finally
                {
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                // Reached when Open fails, such as for a missing file or an absent provider.
                // Errors after Open go to the inner catch, and the finally block closes the
                // connection before that result is returned.
                return new KeyText<IList<ExcelSheetInfo>>(null, ex.Message);
            }
        }

        public KeyText<DataTable> TryLoadExcelData(string xlsFileName, string sheetName)
        {
            OleDbConnection cn = new OleDbConnection(string.Format(
                       @"Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=""Excel 8.0;HDR=No;IMEX=1"";data source={0}",
                               xlsFileName));
            try
            {
                cn.Open();
                try
                {
                    //以下句子读出的数据没有标题行
                    string safeSheetName = sheetName == null ? null : sheetName.Replace("]", "");
                    // With HDR=No the header row comes back as an ordinary first data row, and the
                    // trailing "$" addresses the whole worksheet, e.g. sheet "Fund" becomes
                    // [Fund$].
                    string strQuery = "SELECT * FROM [" + safeSheetName + "$] IN '' 'Excel 8.0;HDR=No;IMEX=1'";
                    OleDbCommand cmd = new OleDbCommand(strQuery, cn);
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    DataTable dt = new DataTable(sheetName);
                    da.Fill(dt);
                    return new KeyText<DataTable>(dt);
                }
                catch (Exception ex)
                {
                    return new KeyText<DataTable>(null, ex.Message);
                }
                finally
                {
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                return new KeyText<DataTable>(null, ex.Message);
            }
        }

        public KeyText<IList<IList>> ImportData(string fileName, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            List<IList> resultList = new List<IList>();
            string message = "";
            foreach (var type in temples)
            {
                //多表模板，Sheet使用特性定义
                //Sheet_Fund的手工配置，可以直接使用类名，并且优化配置内容和维护流程
                ExcelSheetAttribute sheetAtt = (ExcelSheetAttribute)Attribute.GetCustomAttribute(type, typeof(ExcelSheetAttribute));
                // A type without ExcelSheetAttribute is read from the sheet named after the class,
                // e.g. type Fund reads sheet "Fund".
                string sheetName = sheetAtt == null ? type.Name : sheetAtt.Name;
                var kt = TryLoadExcelData(fileName, sheetName);
                // A sheet that fails to load is skipped and its error text is dropped, so
                // resultList can be shorter than temples and its positions need not match them.
                if (kt.Key != null)
                {
                    // The same message variable is passed by ref for every sheet, and whatever it
                    // holds at the end is returned with the whole result.
                    var list = ExcelDataMap.ImportData_Sheet(kt.Key, type, excelColumnMng, ref message);
                    resultList.Add(list);
                }
            }
            return new KeyText<IList<IList>>(resultList, message);
        }
        #endregion
    }
}
