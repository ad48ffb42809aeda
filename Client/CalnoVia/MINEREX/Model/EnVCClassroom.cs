/*
 * Defines a venue record stored in table TVCClassroom, listed on the Excel sheet "教学场所" and shown
 * in grid columns. It refers to its area through the stored AreaId; AreaName and AreaSequence are
 * neither stored nor serialized, so they stay empty unless other code fills them. IsShare decides
 * both the type text and the capacity: a venue that is not shared always reports one class,
 * whatever capacity is stored. Through IViewEntity the venue returns itself as its value.
 */
using System;
using Newtonsoft.Json;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 场地
    /// </summary>
    [Serializable]
    [OrmEntity(TableName = "TVCClassroom", FieldDefaultPrefix = "F")]
    [ExcelSheet(Name = "教学场所")]
    public class EnVCClassroom : IRootEntity, ISlnEntity, IViewEntity, IReSequenceEntity
    {
        #region 独立于数据库

        /// <summary>
        /// Used only as the Excel "序号" column; it is kept out of the database and out of JSON.
        /// </summary>
        [JsonIgnore]
        [ExcelColumn(Title = "序号")]
        public int ReSequence
        {
            get;
            set;
        }

        #endregion
        #region 属性

        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public Int64 AutoId
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public Int64 SolutionId
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId
        {
            get;
            set;
        }
        /// <summary>
        /// JsonIgnore keeps this out of JSON despite the JsonProperty name, and with no OrmValue it
        /// is not stored either.
        /// </summary>
        [JsonIgnore]
        [JsonProperty("FAreaName")]
        public string AreaName
        {
            get;
            set;
        }
        [JsonIgnore]
        [JsonProperty("FAreaSequence")]
        public string AreaSequence
        {
            get;
            set;
        }

        /// <summary>
        /// The stored link to the area; the area name and sequence above are not saved with the
        /// venue.
        /// </summary>
        [OrmValue]
        [JsonProperty("FAreaId")]
        public Int64 AreaId
        {
            get;
            set;
        }

        [OrmValue(Width = 150, Size = 40)]
        [JsonProperty("FName")]
        [ExcelColumn(Title = "场地名称")]
        [GridBindColumn(Title = "场地名称")]
        public string Name
        {
            get;
            set;
        }
        [OrmValue(Size = 40)]
        [JsonProperty("FShortName")]
        public string ShortName
        {
            get;
            set;
        }
        [OrmValue(Size = 40)]
        [JsonProperty("FSequence")]
        public string Sequence
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FIsShare")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsShare
        {
            get;
            set;
        }

        [JsonIgnore]
        [GridBindColumn(Title = "类型")]
        [ExcelColumn(Title = "场地类型")]
        public string TheTypeText
        {
            get
            {
                // Maps the flag to one of the two display texts below.
                return this.IsShare ? CStr_IsShare : CStr_IsSpecial;
            }
            set
            {
                // Only the exact shared text sets IsShare; any other text, including null or a
                // mistyped Excel cell, marks the venue as special.
                this.IsShare = (value == CStr_IsShare);
            }
        }
        [JsonIgnore]
        public const string CStr_IsShare = "共享教学场所";
        [JsonIgnore]
        public const string CStr_IsSpecial = "专用教学场所";

        /// <summary>
        /// Keeps the stored capacity even while IsShare is false, so it comes back if the venue
        /// becomes shared again.
        /// </summary>
        private int _MaxShareSquadCount;

        [OrmValue]
        [ExcelColumn(Title = "容纳班级数")]
        [JsonProperty("FMaxShareSquadCount")]
        public int MaxShareSquadCount
        {
            // Example: with IsShare false and 5 stored, the getter gives 1; set IsShare to true
            // and it gives 5 again.
            get { return this.IsShare ? this._MaxShareSquadCount : 1; }
            set { this._MaxShareSquadCount = value; }
        }

        [JsonIgnore]
        public string MaxShareSquadCountStr
        {
            get
            {
                // Same rule as MaxShareSquadCount, written out as text.
                return this.IsShare ? this.MaxShareSquadCount.ToString() : "1";
            }
        }
        [JsonIgnore]
        public const string CStr_Reference = "参考";
        [JsonIgnore]
        public const string CStr_Promise = "约束";

        [OrmValue]
        [JsonProperty("FCountIsReference")]
        [JsonConverter(typeof(BoolConvert))]
        public bool CountIsReference
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public Int64 cTime
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FmTime")]
        public Int64 mTime
        {
            get;
            set;
        }


        #endregion
        #region 方法

        /// <summary>
        /// 克隆
        /// </summary>
        public EnVCClassroom Clone()
        {
            // Shallow copy; the copy also gets the hidden capacity field.
            return this.MemberwiseClone() as EnVCClassroom;
        }
        [JsonIgnore]
        ISlnEntity IViewEntity.Value
        {
            // Explicit interface member, so the self-reference is visible only through
            // IViewEntity.
            get { return this; }
        }

        /// <summary>
        /// 归纳
        /// </summary>
        public override string ToString()
        {
            // Example: id 1234, name "Lab 1", area 7 gives "1,234 Lab 1 areaId: 7" under an
            // English culture.
            return this.AutoId.ToString("N0") + " " + this.Name + " areaId: " + this.AreaId;
        }

        #endregion
    }
}
