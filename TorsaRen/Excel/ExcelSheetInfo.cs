/*
 * Plain holder whose properties match the columns of the OLE DB TABLES schema rowset, from catalog
 * and schema through the creation and modification dates; it only stores values a caller assigns.
 */
using System;

namespace TorsaRen.Excel
{
    public class ExcelSheetInfo
    {
        private string _TABLE_CATALOG;
        private string _TABLE_SCHEMA;
        private string _TABLE_NAME;
        private string _TABLE_TYPE;
        private string _TABLE_GUID;
        private string _DESCRIPTION;
        private string _TABLE_PROPID;
        /// <summary>
        /// Unlike the string fields, these dates are value types, so an instance that is never
        /// filled holds DateTime.MinValue, not null.
        /// </summary>
        private DateTime _DATE_CREATED;
        private DateTime _DATE_MODIFIED;

        public string TABLE_CATALOG { get => _TABLE_CATALOG; set => _TABLE_CATALOG = value; }
        public string TABLE_SCHEMA { get => _TABLE_SCHEMA; set => _TABLE_SCHEMA = value; }
        public string TABLE_NAME { get => _TABLE_NAME; set => _TABLE_NAME = value; }
        public string TABLE_TYPE { get => _TABLE_TYPE; set => _TABLE_TYPE = value; }
        public string TABLE_GUID { get => _TABLE_GUID; set => _TABLE_GUID = value; }
        public string DESCRIPTION { get => _DESCRIPTION; set => _DESCRIPTION = value; }
        public string TABLE_PROPID { get => _TABLE_PROPID; set => _TABLE_PROPID = value; }
        public DateTime DATE_CREATED { get => _DATE_CREATED; set => _DATE_CREATED = value; }
        public DateTime DATE_MODIFIED { get => _DATE_MODIFIED; set => _DATE_MODIFIED = value; }

        public ExcelSheetInfo()
        {
        }
    }
}
