using System;

namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库特定语法
    /// </summary>
    public interface IDbDialect
    {
        DbKind Kind { get; }

        /// <summary>
        /// 参数名前缀
        /// </summary>
        string ParaPrefix { get; }

        /// <summary>
        /// 取得属性类型对应的数据库列类型（无对应类型时返回null）
        /// </summary>
        string GetDBDataTypeString(Type pt, int stringValueSize);
    }
}
