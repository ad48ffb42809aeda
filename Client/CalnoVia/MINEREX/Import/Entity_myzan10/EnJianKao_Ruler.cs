/*
 * Holds one row of the JianKao_Ruler table: an id and an int RulerVar under a JianKaoID. Each
 * property carries an OrmValue attribute that reuses its name as field and title.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_Ruler")]
    public class EnJianKao_Ruler
    {

        /// <summary>
        /// 字段：RulerID，标题：RulerID，
        /// </summary>
        [OrmValue(FieldName = "RulerID", Title = "RulerID")]
        public int RulerID
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：RulerVar，标题：RulerVar，
        /// </summary>
        [OrmValue(FieldName = "RulerVar", Title = "RulerVar")]
        public int RulerVar
        {
            // No range is enforced on RulerVar, so any int, including a negative one, can be
            // stored.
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
