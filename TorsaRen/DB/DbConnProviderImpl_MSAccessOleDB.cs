/*
 * Supplies one shared OleDb connection to a Microsoft Access database and keeps it open between
 * uses, counting outstanding OpenConn calls in OpenCount. OpenConn opens the connection only when
 * it is closed and resets the count, while CloseConn either decrements the count or closes the
 * connection once the count exceeds MaxOpenCount. TestDbConnection and ListTableNames open the
 * same connection directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TorsaRen.Extend;
using OleDb = System.Data.OleDb;

namespace TorsaRen.DB
{
    public class DbConnProviderImpl_MSAccessOleDB : IDbConnProvider, IDisposable
    {
        public int ConnectTimeOut { get; set; }
        OleDb.OleDbConnection Conn;
        int MaxOpenCount;

        public DbKind DBKind
        {
            get { return DbKind.MicrosoftAccess; }
        }

        int OpenCount;

        public DbConnProviderImpl_MSAccessOleDB(string connStr,int maxOpenCount = 1)
        {
            Conn = new OleDb.OleDbConnection(connStr);
            MaxOpenCount = maxOpenCount;
            // Values below 1 are raised to 1, so CloseConn's threshold is at least 1.
            if (MaxOpenCount < 1) MaxOpenCount = 1;
        }

        public KeyText<bool> TestDbConnection()
        {
            try
            {
                if (Conn.State != ConnectionState.Open)
                {
                    Conn.Open();
                    OpenCount = 0;
                }
            }
            catch (Exception ex)
            {
                return new KeyText<bool>(false, ex.Message);
            }
            return new KeyText<bool>(true);
        }

        public string GetConnStr()
        {
            return Conn.ConnectionString;
        }

        /// <summary>
        /// Has an event-handler signature so it can be subscribed to an event; it closes the shared
        /// connection regardless of OpenCount.
        /// </summary>
        public void Close(object sender, EventArgs e)
        {
            Conn.Close();
        }

        IDbConnection IDbConnProvider.OpenConn()
        {
            if (Conn.State != ConnectionState.Open &&Conn != null)
            {
                Conn.ConnectionString = GetConnStr();
                // An empty connection string falls back to a built-in ACE OLE DB string that
                // points at Data.mdb.
                if (string.IsNullOrEmpty(Conn.ConnectionString))
                    Conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Password=;User ID=Admin;Persist Security Info=True;Data Source=Data.mdb;Mode=Share Deny None;Extended Properties=;Jet OLEDB:System database=;Jet OLEDB:SFP=False;Jet OLEDB:Database Password=;";
                Conn.Open();
                OpenCount = 0;
            }
            OpenCount++;
            return Conn;
        }

        public void CloseConn(IDbConnection conn)
        {
            // With MaxOpenCount 1, one open then one close takes the count from 1 to 0 and leaves
            // the connection open. Two nested opens reach 2, so the first close shuts the
            // connection and returns without decrementing, and the next OpenConn reopens it and
            // restarts the count at 1.
            if (OpenCount > this.MaxOpenCount)
            {
                Conn.Close();
                return;
            }
            OpenCount--;
        }

        public void Dispose()
        {
            Conn.Close();
        }

        
        
        #region 实现其他接口

        public IList<string> ListTableNames()
        {
            IList<string> lst = new List<string>();
            if (Conn.State != ConnectionState.Open) Conn.Open();
            DataTable dt = Conn.GetOleDbSchemaTable(OleDb.OleDbSchemaGuid.Tables,null);
            DataRow[] drs = dt.Select();
            // Drops any table whose name contains MSys, which leaves out Access system tables; the
            // connection opened here stays open.
            foreach (DataRow dr in drs)
                if (!dr["TABLE_NAME"].ToString().Contains("MSys"))
                    lst.Add(dr["TABLE_NAME"].ToString());
            return lst;
        }

        public IDataAdapter GetDataAdapter(IDbCommand command)
        {
            return new OleDb.OleDbDataAdapter(command as OleDb.OleDbCommand);
        }

        public IDbDialect GetDbDialect()
        {
            return new DbDialect_Access();
        }
        
        #endregion
    }
}
