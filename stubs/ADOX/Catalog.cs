// Stand-in for the ADOX COM library (Microsoft ADO Ext.): there is no Jet engine here, so Create always
// refuses to make an Access file; the client's database is MariaDB (see README).
using System;

namespace ADOX
{
    public interface Catalog
    {
        object ActiveConnection { get; }

        object Create(string connectString);
    }

    public class CatalogClass : Catalog
    {
        public object ActiveConnection { get { return null; } }

        public object Create(string connectString)
        {
            throw new NotSupportedException("ADOX is not available: no Access database file can be created here.");
        }
    }
}
