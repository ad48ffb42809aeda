/*
 * Reports the SQL Server DbKind and an at-sign parameter prefix, and maps a .NET type to the
 * column type text for SQL Server.
 */
using System.Runtime.CompilerServices;

namespace TorsaRen.DB {
    //微软SQL Server数据库特定语法
    public class DbDialect_SqlServer : IDbDialect {
        public DbKind Kind { [MethodImpl(MethodImplOptions.NoInlining)] get => DbKind.MicrosoftSqlServer; }
        public string ParaPrefix { [MethodImpl(MethodImplOptions.NoInlining)] get => "@"; }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDBDataTypeString(System.Type pt, int stringValueSize) {
            // The first matching branch wins, so an enum maps to int before the int check. Size 0
            // gives varchar(max) and size 200 gives varchar(200). decimal and double both become
            // decimal(38,18), so a double is stored at fixed scale. Any type without a branch,
            // Nullable types included, returns null, which the caller has to check.
            if (pt == typeof(string))
                if (stringValueSize == 0)
                    return "varchar(max)";//varchar(max)
                else return "varchar(" + stringValueSize + ")";
            else if (pt.IsEnum)
                return "int";
            else if (pt == typeof(int))
                return "int";
            else if (pt == typeof(long))
                return "bigint";
            else if (pt == typeof(System.DateTime))
                return "datetime";
            else if (pt == typeof(decimal))
                return "decimal(38,18)";
            else if (pt == typeof(double))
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
