// Stand-in for System.Data.OracleClient.OracleConnection: a MariaDB connection through MySqlConnector, so the
// connection string is MySqlConnector's (Server=...;Database=...), see README.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleConnection : DbConnection
    {
        internal readonly MySqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            this.Inner = new MySqlConnection(connectionString);
        }

        public override string ConnectionString { get => this.Inner.ConnectionString; set => this.Inner.ConnectionString = value; }
        public override string Database => this.Inner.Database;
        public override string DataSource => this.Inner.DataSource;
        public override string ServerVersion => this.Inner.ServerVersion;
        public override ConnectionState State => this.Inner.State;

        public override void ChangeDatabase(string databaseName) => this.Inner.ChangeDatabase(databaseName);
        public override void Open() => this.Inner.Open();
        public override void Close() => this.Inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => this.Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new OracleCommand(null, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
