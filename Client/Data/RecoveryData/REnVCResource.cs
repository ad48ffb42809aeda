/*
 * Represents one resource row of table TVCResource for the ORM and JSON. Four string constants
 * supply display text, and TheTypeText picks one of two of them from IsShare; the other members
 * are plain columns.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCResource", FieldDefaultPrefix = "F")]
    public class REnVCResource : IRootEntity, ISlnEntity
    {
        /// <summary>
        /// Display labels; TheTypeText returns one of the first two, depending on IsShare.
        /// </summary>
        public const string CStr_IsShare = "共享设备";
        public const string CStr_IsSpecial = "专用设备";
        public const string CStr_Reference = "参考";
        public const string CStr_Promise = "约束";

        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public String OutAppId { get; set; }

        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [JsonProperty("FName")]
        public String Name { get; set; }

        [OrmValue(Title = "简称", Size = 40)]
        [JsonProperty("FShortName")]
        public String ShortName { get; set; }

        [OrmValue(Title = "排序号", Size = 40)]
        [JsonProperty("FSequence")]
        public String Sequence { get; set; }

        [OrmValue]
        [JsonProperty("FIsShare")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsShare { get; set; }
        [GridBindColumn(Title = "类型")]
        public String TheTypeText
        {
            get
            {
                // IsShare true yields CStr_IsShare and false yields CStr_IsSpecial, so the label
                // always matches the current flag.
                return IsShare ? CStr_IsShare : CStr_IsSpecial;
            }
        }

        /// <summary>
        /// Stored as a plain int; this class puts no bound on it, so zero or negative values pass
        /// through unchanged.
        /// </summary>
        [OrmValue(Title = "最大班级数")]
        [JsonProperty("FMaxShareSquadCount")]
        public int MaxShareSquadCount { get; set; }

        /// <summary>
        /// A separate flag beside MaxShareSquadCount; nothing in this class combines the two.
        /// </summary>
        [OrmValue(Title = "最大班级数为参考")]
        [JsonProperty("FCountIsReference")]
        [JsonConverter(typeof(BoolConvert))]
        public bool CountIsReference { get; set; }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCResource Clone()
        {
            REnVCResource newEn = this.MemberwiseClone() as REnVCResource;
            return newEn;
        }

        public override string ToString()
        {
            // N0 inserts culture group separators, so AutoId 25000 with Name R gives "25,000 R"
            // under en-US.
            return AutoId.ToString("N0") + " " + Name;
        }
    }
}
