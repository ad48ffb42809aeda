/*
 * Maps CLR types to Microsoft Access column type names for building tables, with @ as the
 * parameter prefix.
 */
using System;
using System.Windows.Forms;
namespace TorsaRen.DB
{
    public class DbDialect_Access : IDbDialect
    {
        public DbKind Kind
        {
            get { return DbKind.MicrosoftAccess; }
        }

        public string ParaPrefix
        {
            get { return "@"; }
        }

        public string GetDBDataTypeString(Type pt, int stringValueSize)
        {
            // A size of 0 means unbounded text (MEMO); any other size gives a fixed width, so 50
            // gives CHAR(50). Types not listed below return null.
            if (pt == typeof(string))
                if (stringValueSize == 0)
                    return "MEMO";
                else
                    return "CHAR(" + stringValueSize + ")";
            else if (pt.IsEnum)
                return "INTEGER";
            else if (pt == typeof(int))
                return "INTEGER";
            else if (pt == typeof(long))
                return "INTEGER";
            else if (pt == typeof(DateTime))
                return "DATE";
            else if (pt == typeof(decimal) || pt == typeof(Double))
                return "FLOAT";
            else if (pt == typeof(bool))
                return "Yes/No";
            return null;
        }
    }
}
