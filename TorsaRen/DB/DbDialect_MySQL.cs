/*
 * Maps .NET property types to MySQL column type names and gives this dialect's parameter prefix.
 * Enums are stored as INT, and decimal and double both map to DECIMAL(38,18).
 */
using System;
using System.Windows.Forms;
namespace TorsaRen.DB
{
    public class DbDialect_MySQL : IDbDialect
    {
        public DbKind Kind
        {
            get { return DbKind.MySQL; }
        }

        public string ParaPrefix
        {
            get { return "@"; }
        }

        /// <summary>
        /// Tests run in order against exact types, so float or a nullable such as int? falls
        /// through to null; a null type passes the string test and then throws on IsEnum. Guid uses
        /// CHAR(36), the length of its hyphenated text.
        /// </summary>
        public string GetDBDataTypeString(Type pt, int stringValueSize)
        {
            // A size of 0 means unbounded text and maps to LONGTEXT; otherwise NVARCHAR of that
            // length, e.g. 50 gives NVARCHAR(50).
            if (pt == typeof(string))
                if (stringValueSize == 0)
                    return "LONGTEXT";
                else
                    return "NVARCHAR(" + stringValueSize + ")";
            else if (pt.IsEnum)
                return "INT";
            else if (pt == typeof(int))
                return "INT";
            else if (pt == typeof(long))
                return "BIGINT";
            else if (pt == typeof(DateTime))
                return "DATETIME";
            else if (pt == typeof(decimal))
                return "DECIMAL(38,18)";
            else if (pt == typeof(Double))
                return "DECIMAL(38,18)";
            else if (pt == typeof(bool))
                return "BIT";
            else if (pt == typeof(Guid))
                return "CHAR(36)";
            else if (pt == typeof(Byte[]))
                return "LONGBLOB";
            // Any type not matched above gives null.
            return null;
        }
    }
}
