/*
 * Reads Excel workbooks through the Jet OLE DB provider, with the same KeyText contract as the ACE
 * variant: failures come back as a null Key plus the exception message. ImportData resolves one
 * sheet per template type and maps each loaded table through ExcelDataMap.ImportData_Sheet.
 * LoadExcelData is a static alternative that throws instead, and it picks ACE or Jet from the file
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using TorsaRen.Extend;
using System.Collections;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Excel
{
    public class ExcelAccess_OledbJet : IExcelAccess
    {
        #region IExcelAccess 成员

        public KeyText<IList<ExcelSheetInfo>> TryListExcelSheets(string xlsFileName)
        {
            OleDbConnection cn = new OleDbConnection(string.Format(
                    @"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=""Excel 8.0;HDR=No;IMEX=1"";data source={0}",
                            xlsFileName));
            try
            {
                cn.Open();
                try
                {
                    // Each schema row describes one sheet or named range and is mapped to an
                    // ExcelSheetInfo.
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
                return new KeyText<IList<ExcelSheetInfo>>(null, ex.Message);
            }
        }

        public KeyText<DataTable> TryLoadExcelData(string xlsFileName, string sheetName)
        {
            //以下句子读出的数据没有标题行
            string safeSheetName = sheetName == null ? null : sheetName.Replace("]", "");
            string strCon = "SELECT * FROM [" + safeSheetName + "$] IN '' 'Excel 8.0;HDR=No;IMEX=1'";
            try
            {
                // Because the adapter gets a connection string instead of a connection, it opens
                // and closes its own connection inside Fill, so no finally block is needed here.
                OleDbDataAdapter olddap = new OleDbDataAdapter(strCon, String.Format(
                    @"Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=""Excel 8.0;HDR=No;IMEX=1"";data source={0}",
                            xlsFileName));
                DataSet ds = new DataSet();
                olddap.Fill(ds);
                // The sheet name is applied only when the filled table has no name of its own.
                if (string.IsNullOrEmpty(ds.Tables[0].TableName))
                    ds.Tables[0].TableName = sheetName;
                return new KeyText<DataTable>(ds.Tables[0]);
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
                // Same sheet resolution as the ACE variant: the attribute's Name, or the class
                // name when the attribute is absent.
                string sheetName = sheetAtt == null ? type.Name : sheetAtt.Name;
                var kt = TryLoadExcelData(fileName, sheetName);
                // Sheets that fail to load are skipped without their error text, so result
                // positions need not line up with temples.
                if (kt.Key != null)
                {
                    var list = ExcelDataMap.ImportData_Sheet(kt.Key, type, excelColumnMng, ref message);
                    resultList.Add(list);
                }
            }
            return new KeyText<IList<IList>>(resultList, message);
        }
        #endregion

        #region ImportData old version

        public static DataTable LoadExcelData(string fileName, string sheetName)
        {
            string strCon = "";
            // Files that ExcelConst classifies as XSSF go to ACE with Excel 12.0; every other name
            // falls back to Jet with Excel 8.0.
            if (ExcelConst.GetExcelVersionByFileName(fileName) == ExcelVersion.XSSF)
            {
                strCon = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + @";Extended Properties=Excel 12.0;";
            }
            else
            {
                // No HDR setting is given here, so the provider default applies and the first row
                // becomes column names, unlike the HDR=No queries above.
                strCon = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + @";Extended Properties=Excel 8.0;";
            }

            OleDbConnection strConn = new OleDbConnection(strCon);

            // Open sits outside the try, so an open failure reaches the caller, and this method
            // passes every exception on instead of wrapping it in a KeyText.
            strConn.Open();
            try
            {
                OleDbDataAdapter oleda = new OleDbDataAdapter();
                // The sheet name is trimmed and stripped of "]" before being bracketed with "$"; a
                // null sheetName throws here.
                oleda.SelectCommand = new OleDbCommand("Select * From [" + sheetName.Trim().Replace("]", "") + "$]", strConn);
                DataSet ds = new DataSet();
                // Fill names the resulting table after sheetName.
                oleda.Fill(ds, sheetName);
                return ds.Tables[0];
            }
            finally
            {
                strConn.Close();
            }
        }
        #endregion
    }
}
