/*
 * Maps one row of the JianKao_SelJiKe table onto seven plain properties. Each property is backed
 * by a private field and tagged with its column through OrmValue. The accessors hold no logic, so
 * values pass through unchanged in both directions. The column names SelJiKeId, jiid and JianKaoID
 * also appear in other entities of this namespace.
 */
using System;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Import.Entity_myzan10
{
    [OrmEntity(TableName = "JianKao_SelJiKe")]
    public class EnJianKao_SelJiKe
    {

        private int _SelJiKeId;
        [OrmValue(FieldName = "SelJiKeId", Title = "SelJiKeId")]
        public int SelJiKeId
        {

            get { return _SelJiKeId; }

            set { _SelJiKeId = value; }

        }

        private int _jiid;
        [OrmValue(FieldName = "jiid", Title = "jiid")]
        public int jiid
        {

            get { return _jiid; }

            set { _jiid = value; }

        }

        private int _kemuid;
        [OrmValue(FieldName = "kemuid", Title = "kemuid")]
        public int kemuid
        {

            get { return _kemuid; }

            set { _kemuid = value; }

        }

        private DateTime _theDate;
        [OrmValue(FieldName = "theDate", Title = "theDate")]
        public DateTime theDate
        {

            get { return _theDate; }

            set { _theDate = value; }

        }

        /// <summary>
        /// The property is named romTime and its Title is romTime, but it stores into _FromTime and
        /// its attribute names the FromTime column. Code that refers to it by property name must
        /// use romTime.
        /// </summary>
        private DateTime _FromTime;
        [OrmValue(FieldName = "FromTime", Title = "romTime")]
        public DateTime romTime
        {

            get { return _FromTime; }

            set { _FromTime = value; }

        }

        private DateTime _ToTime;
        [OrmValue(FieldName = "ToTime", Title = "ToTime")]
        public DateTime ToTime
        {

            get { return _ToTime; }

            set { _ToTime = value; }

        }

        private int _JianKaoID;
        [OrmValue(FieldName = "JianKaoID", Title = "JianKaoID")]
        public int JianKaoID
        {

            get { return _JianKaoID; }

            set { _JianKaoID = value; }

        }


    }
}
