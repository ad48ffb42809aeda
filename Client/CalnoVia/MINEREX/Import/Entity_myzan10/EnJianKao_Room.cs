/*
 * Holds one row of the JianKao_Room table, with OrmValue attributes that name each field and title
 * after its property. JianKaoID has the same field name and int type here as in EnJianKao_List,
 * EnJianKao_Ruler, EnJianKao_RulerTeaIsPai and EnJianKao_RulerXorKe.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_Room")]
    public class EnJianKao_Room
    {

        /// <summary>
        /// 字段：RoomID，标题：RoomID，
        /// </summary>
        [OrmValue(FieldName = "RoomID", Title = "RoomID")]
        public int RoomID
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：RoomName，标题：RoomName，
        /// </summary>
        [OrmValue(FieldName = "RoomName", Title = "RoomName")]
        public string RoomName
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：TeaNum，标题：TeaNum，
        /// </summary>
        [OrmValue(FieldName = "TeaNum", Title = "TeaNum")]
        public int TeaNum
        {
            // TeaNum is a plain int with no range check here, and an unset value reads as 0.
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
