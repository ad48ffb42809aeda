/*
 * Reports the Oracle DbKind and a colon parameter prefix, and maps a .NET type to the column type
 * text a caller can place in SQL.
 */
using System.Runtime.CompilerServices;

namespace TorsaRen.DB {
    //Oracle数据库特定语法
    public class DbDialect_Oracle : IDbDialect {
        public DbKind Kind { [MethodImpl(MethodImplOptions.NoInlining)] get => DbKind.Oracle; }
        public string ParaPrefix { [MethodImpl(MethodImplOptions.NoInlining)] get => ":"; }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDBDataTypeString(System.Type pt, int stringValueSize) {
            // Tests run in order and the first match wins, so any enum maps to int before the int
            // check, whatever its underlying type. A size of 0 means no length limit and yields
            // LONG, while size 50 gives varchar(50). A type with no branch, Nullable<int>
            // included, returns null, and a null pt fails the string test and throws at pt.IsEnum.
            if (pt == typeof(string))
                if (stringValueSize == 0)
                    return "LONG";//varchar(max)
                else return "varchar(" + stringValueSize + ")";
            else if (pt.IsEnum)
                return "int";
            else if (pt == typeof(int))
                return "int";
            else if (pt == typeof(long))
                return "bigint";
            else if (pt == typeof(System.DateTime))
                return "datetime";
            else if (pt == typeof(decimal) || pt == typeof(double))
                return "decimal(38,18)";
            else if (pt == typeof(bool))
                return "bit";
            else if (pt == typeof(System.Guid))
                return "uniqueidentifier";
            else if (pt == typeof(byte[]))
                return "image";
            else return null;
        }
    }
}
