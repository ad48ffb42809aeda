/*
 * Builds SQL fragments whose syntax differs between database kinds. Static string tables hold
 * per-database function names, concatenation operators and column type names, each ordered Access,
 * SQL Server, Oracle, unknown as their inline comments mark. Instance methods switch on the DbKind
 * fixed at construction, either passed in or derived from a connection string, to format date
 * literals and date-to-text expressions. For any kind other than Access, SQL Server or Oracle,
 * those methods throw.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace TorsaRen.DB
{
    #region class ExSql
    public class ExSql
    {
        /// <summary>
        /// Substring function names, one entry per database in the order of the inline comments.
        /// </summary>
        public static String[] cSubStrFun = new String[] 
        {
            /*oaAccess */                    "MID"
        ,   /*oaSqlServer*/                   "SUBSTRING"
        ,   /*oaOracle*/                      "SUBSTR"
        ,   /*oaUnknow*/                      "MID"
        };

        /// <summary>
        /// Unlike the other tables, this one has a fifth entry, for MySQL, so a lookup past index
        /// three only succeeds here.
        /// </summary>
        public static String[] cStrLengthFun = new String[] 
        {
            /*oaAccess */                  "Len"             //Len(DESCRIPTION)
        ,   /*oaSqlServer*/                 "LEN"             //LEN(DESCRIPTION)
        ,   /*oaOracle*/                    "LEN"             //LEN(DESCRIPTION)
        ,   /*oaUnknow*/                    "Len"             //Len(DESCRIPTION)
        ,   /*oaMySql*/                     "Len"             //Len(DESCRIPTION)
        };

        /// <summary>
        /// Operator placed between two string operands to concatenate them; the unknown kind uses
        /// the ampersand.
        /// </summary>
        public static String[] cStrLinkSymbol = new String[] 
        {
            /*oaAccess */                    "+"       //ABC + 'ABC'
        ,   /*oaSqlServer*/                 "+"       //ABC + 'ABC'
        ,   /*oaOracle*/                    "+"       //ABC + 'ABC'
        ,   /*oaUnknow*/                    "&"       //ABC & 'ABC'
        };

        /// <summary>
        /// Column type name used for large binary or text columns; only SQL Server differs.
        /// </summary>
        public static String[] cBlobFieldName = new String[] 
        {
            /*oaAccess */                    "MEMO"            
        ,   /*oaSqlServer*/                 "IMAGE"           
        ,   /*oaOracle*/                    "MEMO"    
        ,   /*oaUnknow*/                    "MEMO"      
        };

        public static String[] cDateTimeFieldName = new String[] 
        {
            /*oaAccess */                    "DATETIME"            
        ,   /*oaSqlServer*/                 "DATETIME"           
        ,   /*oaOracle*/                    "DATETIME"    
        ,   /*oaUnknow*/                    "DATE"      
        };

        public static String[] cVarCharFieldName = new String[] 
        {
            /*oaAccess */                    "VARCHAR"            
        ,   /*oaSqlServer*/                 "VARCHAR"         
        ,   /*oaOracle*/                    "VARCHAR"   
        ,   /*oaUnknow*/                    "TEXT"      
        };

        /// <summary>
        /// Separate from cStrLengthFun: SQL Server maps to DATALENGTH here, which measures bytes
        /// rather than characters.
        /// </summary>
        public static String[] cLengthFunName = new String[] 
        {
            /*oaAccess */                    "LEN"            
        ,   /*oaSqlServer*/                 "DATALENGTH"         
        ,   /*oaOracle*/                    "LEN"   
        ,   /*oaUnknow*/                    "LEN"      
        };

        /// <summary>
        /// Set once by a constructor and read by every instance method's switch.
        /// </summary>
        protected DbKind _DBKind;

        public DbKind DBKind
        {
            get
            {
                return _DBKind;
            }
        }

        /// <summary>
        /// A positive count yields a TOP clause with a trailing space, so it can sit directly
        /// before the column list: 10 gives "TOP 10 ". Zero or negative gives an empty string, so
        /// no row limit is added.
        /// </summary>
        public static String GetTopSQLStr(int value)
        {
            if (value > 0)
                return "TOP " + value + " ";
            else
                return "";
        }

        /// <summary>
        /// 取得时间字串（Date转换成字串SQL）
        /// Acc：#2008/11/15#
        /// Ms：'2008-11-15'
        /// Ora：TO_DATE('2008-11-15 00:00:00','YYYY-MM-DD HH24:MI:SS')
        /// </summary>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public String GetToDateSql(String dateStr)
        {
            // The Access branch wraps the text in hashes without escaping, while the quoted
            // branches pass it through EscapeQuote first.
            switch (_DBKind)
            {
                case DbKind.MicrosoftAccess:
                    return "#" + dateStr + "#"; //Acc：#2008/11/15#
                case DbKind.MicrosoftSqlServer:
                    return "'" + EscapeQuote(dateStr) + "'";
                case DbKind.Oracle:
                    // The format mask expects the caller's text in year-month-day 24-hour form,
                    // for example "2008-11-15 00:00:00".
                    return "TO_DATE('" + EscapeQuote(dateStr) + "','YYYY-MM-DD HH24:MI:SS')";
                default:
                    throw new Exception("不能识别该类型的数据库：" + _DBKind);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal: O'Neil becomes
        /// O''Neil. Null is returned unchanged.
        /// </summary>
        private static String EscapeQuote(String value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// The date is turned into text by DateTime's default string conversion, which follows the
        /// current culture, not by an explicit format.
        /// </summary>
        public String GetToDateSql(DateTime date)
        {
            switch (_DBKind)
            {
                case DbKind.MicrosoftAccess:
                    return "#" + date + "#";
                case DbKind.MicrosoftSqlServer:
                    return "'" + date + "'";
                case DbKind.Oracle:
                    return "TO_DATE('" + date + "','YYYY-MM-DD HH24:MI:SS')";
                default:
                    throw new Exception("不能识别该类型的数据库：" + _DBKind);
            }
        }

        /// <summary>
        /// 取得时间转换成字串
        /// ACC：FORMAT(start_date,"YYYY-MM-DD")
        /// SQLSERVER：CONVERT(CHAR(10),start_date,120)
        /// ORACLE：TO_CHAR(S_DATE,'YY-MM-DD')
        /// </summary>
        public String getDateTimeToStrSql(String dateTimeFieldName)
        {
            switch (_DBKind)
            {
                case DbKind.MicrosoftAccess:
                    return "FORMAT(" + dateTimeFieldName + ",\"YYYY-MM-DD\")"; 
                case DbKind.MicrosoftSqlServer:
                    // Style 120 is the yyyy-mm-dd hh:mi:ss form; CHAR(10) keeps only the date
                    // part, for example 2008-11-15.
                    return "CONVERT(CHAR(10)," + dateTimeFieldName + ",120)";
                case DbKind.Oracle:
                    // This mask gives a two-digit year, so its output is shorter than the Access
                    // and SQL Server forms.
                    return "TO_CHAR(" + dateTimeFieldName + ",'YY-MM-DD')";
                default:
                    throw new Exception("不能识别该类型的数据库：" + _DBKind);
            }
        }

        /// <summary>
        /// Uses the given kind as is, with no check against the kinds the methods support.
        /// </summary>
        public ExSql(DbKind DBKind)
        {
            _DBKind = DBKind;
        }

        /// <summary>
        /// Lets callers that only have a connection string obtain the kind through ExDb.GetDbKind.
        /// </summary>
        public ExSql(String connStr)
        {
            _DBKind = ExDb.GetDbKind(connStr);
        }

    }
    #endregion
}
