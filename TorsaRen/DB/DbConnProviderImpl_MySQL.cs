using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    /// <summary>
    /// MySQL/MariaDB: every open creates a new connection (reused through the driver's pooling)
    /// and sets the session sql_mode to MSSQL, so [bracketed] names and "select @@identity" run as
    /// written for SQL Server and Access.
    /// </summary>
    public class DbConnProviderImpl_MySQL : IDbConnProvider
    {
        public int ConnectTimeOut { get; set; }
        protected string ConnStr { get; private set; }

        public DbKind DBKind
        {
            get { return DbKind.MySQL; }
        }

        public DbConnProviderImpl_MySQL(string connStr)
        {
            ConnStr = connStr;
            CreateDatabaseIfMissing();
        }

        /// <summary>
        /// The program's own database is made (utf8mb4) when the server has none of that name.
        /// </summary>
        private void CreateDatabaseIfMissing()
        {
            MySqlConnectionStringBuilder csb = new MySqlConnectionStringBuilder(ConnStr);
            string database = csb.Database;
            if (string.IsNullOrEmpty(database)) return;
            csb.Database = "";
            using (MySqlConnection conn = new MySqlConnection(csb.ConnectionString))
            {
                conn.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + database.Replace("`", "``") + "` CHARACTER SET utf8mb4", conn).ExecuteNonQuery();
            }
        }

        public KeyText<bool> TestDbConnection()
        {
            try
            {
                MySqlConnection conn = new MySqlConnection(ConnStr);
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
            MySqlConnection conn = new MySqlConnection(ConnStr);
            conn.Open();
            new MySqlCommand("SET SESSION sql_mode='MSSQL'", conn).ExecuteNonQuery();
            return conn;
        }

        public void CloseConn(IDbConnection conn)
        {
            conn.Close();
        }

        public IList<string> ListTableNames()
        {
            IList<string> lst = new List<string>();
            MySqlConnection conn = new MySqlConnection(ConnStr);
            try
            {
                conn.Open();
                MySqlDataReader dr = new MySqlCommand("SHOW TABLES", conn).ExecuteReader();
                while (dr.Read())
                    lst.Add(dr.GetString(0));
                return lst;
            }
            finally
            {
                conn.Close();
            }
        }

        public IDataAdapter GetDataAdapter(IDbCommand command)
        {
            return new MySqlDataAdapter(command as MySqlCommand);
        }

        public IDbDialect GetDbDialect()
        {
            return new DbDialect_MySQL();
        }
    }
}
