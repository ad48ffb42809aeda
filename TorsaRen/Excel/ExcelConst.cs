/*
 * Helpers for Excel export that clean sheet names and pick the workbook format from a file name.
 */
using System;
using TorsaRen.Extend;


namespace TorsaRen.Excel
{
    public class ExcelConst
    {
        public static string DateTimeStyle = ExDateTime.FormatStr_DateTimeML;


        /// <summary>
        /// Slashes become full-width forms, ? * : [ ] are removed, and the result is cut to 25
        /// characters; for example "a/b?c" gives "a／bc".
        /// </summary>
        public static string EscapeSheetName(string sheetName)
        {
            string str = sheetName.Replace("/", "／").Replace(@"\", "＼")
                   .Replace("?", "").Replace("*", "")
                   .Replace(":", "").Replace("[", "")
                   .Replace("]", "");

            if (str.Length > 25)
                str = str.Substring(0, 25);
            return str;

        }


        /// <summary>
        /// Case-insensitive; any name not ending in .xlsx maps to HSSF.
        /// </summary>
        public static ExcelVersion GetExcelVersionByFileName(string fileName)
        {
            string name = fileName.ToLower();
            if (!name.EndsWith(".xlsx"))
                return ExcelVersion.HSSF; //.xls
            return ExcelVersion.XSSF; //.xlsx
        }
    }
}
