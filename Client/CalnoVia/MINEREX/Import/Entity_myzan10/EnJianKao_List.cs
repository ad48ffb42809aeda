/*
 * Holds one row of the JianKao_List table: an int id, a name and two DateTime stamps, each mapped
 * by an OrmValue attribute whose field name and title repeat the property name.
 */
using System;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_List")]
    public class EnJianKao_List
    {

        /// <summary>
        /// 字段：JianKaoID，标题：JianKaoID，
        /// </summary>
        [OrmValue(FieldName = "JianKaoID", Title = "JianKaoID")]
        public int JianKaoID
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：JianKaoName，标题：JianKaoName，
        /// </summary>
        [OrmValue(FieldName = "JianKaoName", Title = "JianKaoName")]
        public string JianKaoName
        {
            get;
            set;
        }



        /// <summary>
        /// 字段：CrtTime，标题：CrtTime，
        /// </summary>
        [OrmValue(FieldName = "CrtTime", Title = "CrtTime")]
        public System.DateTime CrtTime
        {
            // DateTime is a value type, so an unset CrtTime reads as DateTime.MinValue rather than
            // null, and the same holds for ChnTime.
            get;
            set;
        }



        /// <summary>
        /// 字段：ChnTime，标题：ChnTime，
        /// </summary>
        [OrmValue(FieldName = "ChnTime", Title = "ChnTime")]
        public System.DateTime ChnTime
        {
            get;
            set;
        }

    }
}
