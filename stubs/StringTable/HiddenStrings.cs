// Stand-in for the hidden string tables the code calls (StringTable.StringTable, StringTable.Strings, their Get/GetString,
// ResourceText.StringTable, PRyNfW6mjuaTGj2S0j.x2e4SAFyXo7xT4t2H1) and for the hidden resources
// CalnoVia.MINEREX4.Properties.Resources._cdc682b/_6f74625 and CalnoVia.MINEREX.Model.StringResource. The texts are not in the code base and are
// not decoded: every call returns a placeholder made from its id, the same id giving the same text.
namespace StringTable
{
    public static class StringTable
    {
        public static string x18ZyIKtY(int id) { return "S" + id; }

        public static string Get(int id) { return x18ZyIKtY(id); }

        public static string GetString(int id) { return x18ZyIKtY(id); }
    }

    public static class Strings
    {
        public static string x18ZyIKtY(int id) { return StringTable.x18ZyIKtY(id); }

        public static string Get(int id) { return StringTable.x18ZyIKtY(id); }
    }
}

namespace ResourceText
{
    public static class StringTable
    {
        public static string x18ZyIKtY(int id) { return global::StringTable.StringTable.x18ZyIKtY(id); }
    }
}

namespace PRyNfW6mjuaTGj2S0j
{
    public static class x2e4SAFyXo7xT4t2H1
    {
        public static string x18ZyIKtY(int id) { return global::StringTable.StringTable.x18ZyIKtY(id); }
    }
}

namespace CalnoVia.MINEREX4.Properties
{
    public static class Resources
    {
        public static string _cdc682b { get { return "R_cdc682b"; } }

        public static string _6f74625 { get { return "R_6f74625"; } }
    }
}

namespace CalnoVia.MINEREX.Model
{
    // Hidden resource strings read by name (005 BaseDataMngImpl_Resource, 011 ScheduleMngImpl_DealRule).
    public static class StringResource
    {
        public static string Get(string name) { return "R_" + name; }

        public static string method_4() { return Get("method_4"); }

        public static string method_18() { return Get("method_18"); }
    }
}

namespace Startup
{
    // Stand-in for the start-up hook of the runtime that hid the strings above (called by
    // AccessTransactionProvider). That runtime is not in the code base; there is nothing for it to
    // prepare here, and it sets no licence or agency value.
    public static class Bootstrapper
    {
        public static void Initialize() { }
    }
}
