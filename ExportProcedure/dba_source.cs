/*
 * Maps a record of owner, name, type, line number and text through ORM attributes, each column a
 * settable property.
 */
using Helper;
using TorsaRen.Framework.ORM;
namespace ExportProcedure
{
    [OrmEntity]
    public class dba_source
    {
        [OrmValue]
        public string OWNER { get; set; }
        [OrmValue]
        public string NAME { get; set; }
        [OrmValue]
        public string TYPE { get; set; }
        [OrmValue]
        public int LINE { get; set; }
        [OrmValue]
        public string TEXT { get; set; }
    }
}
