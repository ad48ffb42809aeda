/*
 * Provides Oracle connections through System.Data.OracleClient. Every OpenConn creates a fresh
 * connection from the stored string and CloseConn closes it, so no connection state is shared
 * between calls. TestDbConnection and ListTableNames each open and close their own connection, and
 * GetDataAdapter and GetDbDialect supply the Oracle-specific adapter and dialect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.DirectoryServices;
using System.Security;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    public class DbConnProviderImpl_Oracle_MS:IDbConnProvider
    {
        public int ConnectTimeOut { get; set; }
        protected string ConnStr { get; private set; }

        public DbKind DBKind
        {
            get { return DbKind.Oracle; }
        }

        public DbConnProviderImpl_Oracle_MS(string connStr)
        {
            ConnStr = connStr;
        }

        /// <summary>
        /// Opens and closes a throwaway connection; any exception becomes a false result carrying
        /// the exception message instead of being thrown.
        /// </summary>
        public KeyText<bool> TestDbConnection()
        {
            try
            {
                System.Data.OracleClient.OracleConnection
                  conn = new System.Data.OracleClient.OracleConnection(ConnStr);
                conn.Open();
                conn.Close();
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
            return new KeyText<bool>(true);
        }

        public string GetConnStr()
        {
            return ConnStr;
        }

        public IDbConnection OpenConn()
        {
            System.Data.OracleClient.OracleConnection conn
                        = new System.Data.OracleClient.OracleConnection(ConnStr);
            conn.Open();
            return conn;
        }

        public void CloseConn(IDbConnection conn)
        {
            conn.Close();
        }

        public IList<string> ListTableNames()
        {
            IList<string> lst = new List<string>();

            System.Data.OracleClient.OracleConnection
            conn = new System.Data.OracleClient.OracleConnection(ConnStr);
            // user_tables lists only the tables owned by the connected user.
            string sql = "SELECT table_name FROM user_tables ";
            try
            {
                conn.Open();
                System.Data.OracleClient.OracleCommand cmd
                   = new System.Data.OracleClient.OracleCommand(sql, conn);

                System.Data.OracleClient.OracleDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                    lst.Add(dr.GetString(0));
                return lst;
            }
            finally
            {
                // Runs after the return value is set, so the list is returned with the connection
                // already closed.
                conn.Close();
            }
        }

        #region 实现其他接口
        
        public IDataAdapter GetDataAdapter(IDbCommand command)
        {
            // The as cast gives null if the command is not an OracleCommand.
            return new System.Data.OracleClient.OracleDataAdapter(command as System.Data.OracleClient.OracleCommand);
        }

        public IDbDialect GetDbDialect()
        {
            return new DbDialect_Oracle();
        }
        #endregion
    }
}
