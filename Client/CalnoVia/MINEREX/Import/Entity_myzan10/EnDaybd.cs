/*
 * Plain property bag for the daybd table, tagged with OrmEntity and OrmValue attributes whose
 * field names and titles equal the property names.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "daybd")]
    public class EnDaybd
    {

        /// <summary>
        /// 字段：dayid，标题：dayid，
        /// </summary>
        [OrmValue(FieldName = "dayid", Title = "dayid")]
        public byte dayid
        {
            // dayid is a byte, so ids range only from 0 to 255.
            get;
            set;
        }



        /// <summary>
        /// 字段：dayname，标题：dayname，
        /// </summary>
        [OrmValue(FieldName = "dayname", Title = "dayname")]
        public string dayname
        {
            get;
            set;
        }

    }
}
