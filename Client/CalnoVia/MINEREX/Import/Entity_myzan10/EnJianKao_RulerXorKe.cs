/*
 * Holds one row of the JianKao_RulerXorKe table, just a kemuid and a JianKaoID, both int and both
 * mapped by OrmValue attributes named after the properties.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_RulerXorKe")]
    public class EnJianKao_RulerXorKe
    {

        /// <summary>
        /// 字段：kemuid，标题：kemuid，
        /// </summary>
        [OrmValue(FieldName = "kemuid", Title = "kemuid")]
        public int kemuid
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：JianKaoID，标题：JianKaoID，
        /// </summary>
        [OrmValue(FieldName = "JianKaoID", Title = "JianKaoID")]
        public int JianKaoID
        {
            get;
            set;
        }

    }
}
