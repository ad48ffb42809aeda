/*
 * Holds one row of the banbd table as a plain property bag. The OrmEntity attribute names the
 * table, and each OrmValue attribute gives a property's field name and title, both equal to the
 * property name.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "banbd")]
    public class EnBanbd
    {

        /// <summary>
        /// 字段：banid，标题：banid，
        /// </summary>
        [OrmValue(FieldName = "banid", Title = "banid")]
        public int banid
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：banname，标题：banname，
        /// </summary>
        [OrmValue(FieldName = "banname", Title = "banname")]
        public string banname
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：jiid，标题：jiid，
        /// </summary>
        [OrmValue(FieldName = "jiid", Title = "jiid")]
        public int jiid
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：islock，标题：islock，
        /// </summary>
        [OrmValue(FieldName = "islock", Title = "islock")]
        public byte islock
        {
            // islock is a byte, so only 0 through 255 fit, and an unset value reads as 0.
            get;
            set;
        }

    }
}
