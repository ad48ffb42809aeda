// Stand-in for System.Data.OracleClient.OracleDataReader: reads a MariaDB result through MySqlConnector.
using MySqlConnector;

namespace System.Data.OracleClient
{
    public sealed class OracleDataReader
    {
        private readonly MySqlDataReader inner;

        internal OracleDataReader(MySqlDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read() => this.inner.Read();
        public string GetString(int i) => this.inner.GetString(i);
    }
}
