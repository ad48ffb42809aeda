/*
 * Maps a JianKao_SelRoom row to three int properties with no logic in their accessors. JianKaoId
 * here differs only in letter case from the JianKaoID used by the other JianKao entities, so a
 * case-sensitive name comparison treats the two as different names.
 */
using TorsaRen.Framework.ORM;


namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_SelRoom")]
    public class EnJianKao_SelRoom
    {
        private int _jiid;
        [OrmValue(FieldName = "jiid", Title = "jiid")]
        public int jiid
        {

            get { return _jiid; }

            set { _jiid = value; }

        }

        private int _RoomID;
        [OrmValue(FieldName = "RoomID", Title = "RoomID")]
        public int RoomID
        {

            get { return _RoomID; }

            set { _RoomID = value; }

        }

        private int _JianKaoId;
        [OrmValue(FieldName = "JianKaoId", Title = "JianKaoId")]
        public int JianKaoId
        {

            get { return _JianKaoId; }

            set { _JianKaoId = value; }

        }
    }
}
