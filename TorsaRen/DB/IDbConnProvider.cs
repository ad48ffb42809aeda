using System.Collections.Generic;
using System.Data;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库连接提供者
    /// </summary>
    public interface IDbConnProvider
    {
        int ConnectTimeOut { get; set; }

        DbKind DBKind { get; }

        KeyText<bool> TestDbConnection();

        string GetConnStr();

        IDbConnection OpenConn();

        void CloseConn(IDbConnection conn);

        IList<string> ListTableNames();

        IDataAdapter GetDataAdapter(IDbCommand command);

        IDbDialect GetDbDialect();
    }
}
