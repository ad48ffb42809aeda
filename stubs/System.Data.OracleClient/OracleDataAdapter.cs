// Stand-in for System.Data.OracleClient.OracleDataAdapter: fills through the OracleCommand it is given.
using System.Data.Common;

namespace System.Data.OracleClient
{
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(OracleCommand selectCommand)
        {
            this.SelectCommand = selectCommand;
        }
    }
}
