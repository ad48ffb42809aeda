// Stand-in for System.Data.OracleClient.OracleCommand: runs on MariaDB through a MySqlCommand; Oracle's :name
// parameters are handed on as MariaDB's @name.
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private OracleConnection connection;

        public OracleCommand(string commandText, OracleConnection connection)
        {
            this.CommandText = commandText;
            this.Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => this.inner.CommandTimeout; set => this.inner.CommandTimeout = value; }
        public override CommandType CommandType { get => this.inner.CommandType; set => this.inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => this.inner.UpdatedRowSource; set => this.inner.UpdatedRowSource = value; }

        protected override DbConnection DbConnection
        {
            get => this.connection;
            set
            {
                this.connection = (OracleConnection)value;
                this.inner.Connection = this.connection?.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection => this.inner.Parameters;
        protected override DbTransaction DbTransaction { get => this.inner.Transaction; set => this.inner.Transaction = (MySqlTransaction)value; }

        public override void Cancel() => this.inner.Cancel();
        public override void Prepare() => this.ToMySql().Prepare();
        protected override DbParameter CreateDbParameter() => this.inner.CreateParameter();
        public override int ExecuteNonQuery() => this.ToMySql().ExecuteNonQuery();
        public override object ExecuteScalar() => this.ToMySql().ExecuteScalar();
        public new OracleDataReader ExecuteReader() => new OracleDataReader(this.ToMySql().ExecuteReader());
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => this.ToMySql().ExecuteReader(behavior);

        // ":name" outside quotes becomes "@name" in the text and in the parameter names.
        private MySqlCommand ToMySql()
        {
            this.inner.CommandText = Regex.Replace(this.CommandText, @"('[^']*'|""[^""]*"")|(?<![:\w]):(\w+)",
                m => m.Groups[1].Success ? m.Value : "@" + m.Groups[2].Value);
            foreach (MySqlParameter p in this.inner.Parameters)
                if (p.ParameterName.StartsWith(":"))
                    p.ParameterName = "@" + p.ParameterName.Substring(1);
            return this.inner;
        }
    }
}
