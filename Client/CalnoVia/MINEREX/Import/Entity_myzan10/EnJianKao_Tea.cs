/*
 * Maps a JianKao_Tea row to five int properties, each a plain pass-through to its private field.
 * SelJiKeId and JianKaoID use the same column names as in EnJianKao_SelJiKe. RoomId differs in
 * letter case from RoomID in EnJianKao_SelRoom.
 */
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_Tea")]
    public class EnJianKao_Tea
    {
        private int _SelJiKeId;
        [OrmValue(FieldName = "SelJiKeId", Title = "SelJiKeId")]
        public int SelJiKeId
        {

            get { return _SelJiKeId; }

            set { _SelJiKeId = value; }

        }

        private int _RoomId;
        [OrmValue(FieldName = "RoomId", Title = "RoomId")]
        public int RoomId
        {

            get { return _RoomId; }

            set { _RoomId = value; }

        }

        private int _TeaID;
        [OrmValue(FieldName = "TeaID", Title = "TeaID")]
        public int TeaID
        {

            get { return _TeaID; }

            set { _TeaID = value; }

        }

        private int _JianKaoID;
        [OrmValue(FieldName = "JianKaoID", Title = "JianKaoID")]
        public int JianKaoID
        {

            get { return _JianKaoID; }

            set { _JianKaoID = value; }

        }

        /// <summary>
        /// IsNoPai is an int rather than a bool, so it accepts any integer, and a new instance
        /// holds 0.
        /// </summary>
        private int _IsNoPai;
        [OrmValue(FieldName = "IsNoPai", Title = "IsNoPai")]
        public int IsNoPai
        {

            get { return _IsNoPai; }

            set { _IsNoPai = value; }

        }
    }
}
