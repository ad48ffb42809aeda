/*
 * Holds one row of the JianKao_RulerTeaIsPai table: teaid and ispai under a JianKaoID. All three
 * are int properties mapped by OrmValue attributes that repeat each property name as field and
 * title.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_RulerTeaIsPai")]
    public class EnJianKao_RulerTeaIsPai
    {

        /// <summary>
        /// 字段：teaid，标题：teaid，
        /// </summary>
        [OrmValue(FieldName = "teaid", Title = "teaid")]
        public int teaid
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：ispai，标题：ispai，
        /// </summary>
        [OrmValue(FieldName = "ispai", Title = "ispai")]
        public int ispai
        {
            // ispai is typed int rather than bool, so the type does not rule out values other than
            // 0 and 1.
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
