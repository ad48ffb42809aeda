using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 字段信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential), SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public struct FieldInfo
    {
        /// <summary>
        /// 默认情况下，Equal(null)是否被替换为Equal(DBnull),对于不允许设置为Equal(null)的属性，可通过设该字段为true避免错误。
        /// </summary>
        public bool IsDefaultEqsDBNull;
        /// <summary>
        /// 字段的全名。eg: "S.F_Where"
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "有string类型就没法做到readonly?郁闷。。。")]
        public string FieldFullName;

        /// <summary>
        /// 字段的在Where中时的字符格式化(兼容下：ADO.NET3.0)
        /// </summary>
        /// <returns>
        /// 字段的全名。eg: "S.F_Where"
        /// </returns>
        // ----增加此方法，用简洁的方法写一行式的代码可以多使用这个方法
        // ReSharper disable RedundantOverridenMember
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public override string ToString()
        {
            // Returning the full column name lets a FieldInfo be dropped directly into string
            // concatenation or formatting when building SQL.
            return FieldFullName;
        }
        // ReSharper restore RedundantOverridenMember
    }
}
