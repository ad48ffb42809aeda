using System.Collections.Generic;
using System.Data;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库访问
    /// </summary>
    public interface IDbAccess
    {
        string GetConnStr();

        void ExecuteNonQuery(string Sql, params KeyValue<string, object>[] Paras);

        object ExecuteScalar(string Sql, params KeyValue<string, object>[] Paras);

        object InsertAndReturnId_MS(string InsertSql, params KeyValue<string, object>[] Paras);

        IEnumerable<IDataReader> EachRows(string Sql, params KeyValue<string, object>[] Paras);

        DataTable FillData(string Sql, params KeyValue<string, object>[] Paras);
    }
}
