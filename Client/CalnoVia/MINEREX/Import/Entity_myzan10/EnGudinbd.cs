/*
 * Holds one row of the gudinbd table with five auto-properties, each tagged by an OrmValue
 * attribute whose field name and title repeat the property name. theday has the byte type of
 * EnDaybd.dayid, and theban has the int type of EnBanbd.banid, so values copy between them without
 * a cast.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "gudinbd")]
    public class EnGudinbd
    {

        /// <summary>
        /// 字段：gudinid，标题：gudinid，
        /// </summary>
        [OrmValue(FieldName = "gudinid", Title = "gudinid")]
        public int gudinid
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：gudinname，标题：gudinname，
        /// </summary>
        [OrmValue(FieldName = "gudinname", Title = "gudinname")]
        public string gudinname
        {
            // gudinname is a reference type, so an unset name stays null, while the numeric
            // properties default to 0.
            get;
            set;
        }



        /// <summary>
        /// 字段：theday，标题：theday，
        /// </summary>
        [OrmValue(FieldName = "theday", Title = "theday")]
        public byte theday
        {
            // Being a byte, theday holds 0 to 255, so an int must be cast explicitly before it is
            // assigned here.
            get;
            set;
        }



        /// <summary>
        /// 字段：thejie，标题：thejie，
        /// </summary>
        [OrmValue(FieldName = "thejie", Title = "thejie")]
        public int thejie
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：theban，标题：theban，
        /// </summary>
        [OrmValue(FieldName = "theban", Title = "theban")]
        public int theban
        {
            get;
            set;
        }

    }
}
