/*
 * Runs SQL through connections borrowed from an IDbConnProvider. Each public method asks the
 * provider for a connection, builds a command with CreateCmdAndSetPara, executes it, and hands the
 * connection back through CloseConn in a finally block, so the provider decides whether it is
 * really closed. Parameters arrive as name/value KeyValue pairs and become parameters created by
 * the command itself. Results come back as a scalar, a generated identity, a streamed reader or a
 * copied DataTable.
 */
using System.Collections.Generic;
using System.Data;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    public class DbAccessImpl : IDbAccess
    {
        /// <summary>
        /// Set once by the constructor; every query method relies on it to open and release
        /// connections, and FillData also uses it to build the adapter.
        /// </summary>
        protected IDbConnProvider ConnProvider { get; private set; }

        public DbAccessImpl(IDbConnProvider connProvider)
        {
            ConnProvider = connProvider;
        }

        public string GetConnStr()
        {
            return ConnProvider.GetConnStr();
        }

        /// <summary>
        /// The command's own factory method creates the parameter, so its type matches the
        /// provider; the name is used as given, so any prefix must already be part of it.
        /// </summary>
        protected IDbDataParameter NewParameter(IDbCommand command, string name, object Value)
        {
            IDbDataParameter NewPara = command.CreateParameter();
            NewPara.ParameterName = name;
            NewPara.Value = Value;
            return NewPara;
        }

        protected IDbCommand CreateCmdAndSetPara(IDbConnection conn, string Sql, KeyValue<string, object>[] Paras)
        {
            IDbCommand Command = conn.CreateCommand();
            Command.CommandText = Sql;
            // A null or empty array adds no parameters; a call through params that passes no pairs
            // gets an empty array.
            if (Paras != null)
                if (Paras.Length > 0)
                    for (int i = 0; i < Paras.Length; i++)
                    {
                        KeyValue<string, object> kv = Paras[i];
                        Command.Parameters.Add(NewParameter(Command, kv.Key, kv.Value));
                    }
            return Command;
        }

        public void ExecuteNonQuery(string Sql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand Command = CreateCmdAndSetPara(conn, Sql, Paras);
                Command.ExecuteNonQuery();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        public object ExecuteScalar(string Sql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand Command = CreateCmdAndSetPara(conn, Sql, Paras);
                return Command.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// The identity is read in the same batch as the insert: SCOPE_IDENTITY is tied to that
        /// batch, so an identity a trigger makes in another table is not returned.
        /// </summary>
        public object InsertAndReturnId_MS(string InsertSql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand Command = CreateCmdAndSetPara(conn, InsertSql, Paras);
                Command.CommandText += ";SELECT SCOPE_IDENTITY()";
                return Command.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// No connection is opened until enumeration starts, and the same reader object is yielded
        /// for every row, so values must be read before moving on. CloseConn runs only when the
        /// loop finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<IDataReader> EachRows(string Sql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                using (IDataReader r = CreateCmdAndSetPara(conn, Sql, Paras).ExecuteReader())
                {
                    while (r.Read())
                    {
                        yield return r;
                    }
                }
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        public DataTable FillData(string Sql, params KeyValue<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand Command = CreateCmdAndSetPara(conn, Sql, Paras);
                IDataAdapter adapter = ConnProvider.GetDataAdapter(Command);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                // A query that produces no result set gives null rather than an empty table;
                // otherwise only the first table is returned, copied so it is detached from the
                // local DataSet.
                if (ds.Tables.Count == 0) return null;
                return ds.Tables[0].Copy();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

    }
}
