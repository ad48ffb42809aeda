/*
 * Gives callers SQL Server access built on one connection string fixed at construction: opening
 * and closing connections, testing reachability, listing table names, and handing out a SqlClient
 * data adapter and the SQL Server dialect. Each method that touches the database creates its own
 * SqlConnection from the stored string, so no connection is shared between calls.
 */
namespace TorsaRen.DB
{
    public class DbConnProviderImpl_MSSQLServer : IDbConnProvider
    {
        public static string ConnStrtringTemplate;

           public int ConnectTimeOut { get; set; }

        /// <summary>
        /// Runs once, before the class is first used, loading the template from the project
        /// resources.
        /// </summary>
        static DbConnProviderImpl_MSSQLServer()
        {
            ConnStrtringTemplate = Properties.Resources.Template_DbProviderConnStr_MsSqlServer;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        protected string ConnStr { get; private set; }

        public DbConnProviderImpl_MSSQLServer(string connStr)
        {
            ConnStr = connStr;
        }


        #region IDbConnProvider 成员

        #region [Master MSSQLServer]

        public TorsaRen.DB.DbKind DBKind
        {
            get { return TorsaRen.DB.DbKind.MicrosoftSqlServer; }
        }

        /// <summary>
        /// Turns any exception from opening into a false result carrying the exception message,
        /// rather than throwing.
        /// </summary>
        public TorsaRen.Extend.KeyText<bool> TestDbConnection()
        {
            try
            {
                var conn = new System.Data.SqlClient.SqlConnection(ConnStr);
                conn.Open();
                conn.Close();

                return new TorsaRen.Extend.KeyText<bool>(true);
            }
            catch (System.Exception x)
            {
                return new TorsaRen.Extend.KeyText<bool>(false, x.Message);
            }
        }

        public string GetConnStr()
        {
            return ConnStr;
        }

        /// <summary>
        /// The caller owns the returned open connection and is expected to hand it back to
        /// CloseConn.
        /// </summary>
        public System.Data.IDbConnection OpenConn()
        {
            var conn = new System.Data.SqlClient.SqlConnection(ConnStr);
            conn.Open();

            return conn;
        }

        public void CloseConn(System.Data.IDbConnection conn)
        {
            conn.Close();
        }


        public System.Collections.Generic.IList<string> ListTableNames()
        {
            System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>();

            var conn = new System.Data.SqlClient.SqlConnection(ConnStr);
            var sql = "select name from sys.tables";

            // The finally block closes the connection whether reading succeeds or throws;
            // exceptions still reach the caller.
            try
            {
                conn.Open();

                var cmd = new System.Data.SqlClient.SqlCommand(sql, conn);
                var reader = cmd.ExecuteReader();

                while (reader.Read())
                    ret.Add(reader.GetString(0));

                return ret;
            }
            finally
            {
                conn.Close();
            }
        }


        public System.Data.IDataAdapter GetDataAdapter(System.Data.IDbCommand command)
        {
            // The as cast gives null for any command that is not a SqlCommand.
            return new System.Data.SqlClient.SqlDataAdapter(command as System.Data.SqlClient.SqlCommand);
        }


        public TorsaRen.DB.IDbDialect GetDbDialect()
        {
            return new TorsaRen.DB.DbDialect_SqlServer();
        }
        #endregion

        #endregion
    }
}
