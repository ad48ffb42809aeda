/*
 * Represents one meeting row of table TVCMeeting for the ORM and JSON. Unlike the category entity,
 * OutAppId here is a settable, indexed column.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCMeeting", FieldDefaultPrefix = "F")]
    public class REnVCMeeting : IRootEntity, ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        [OrmValue]
        [JsonProperty("FName")]
        public string Name { get; set; }

        [OrmValue]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        [OrmValue]
        [JsonProperty("FClassroomId")]
        public long ClassroomId { get; set; }

        /// <summary>
        /// Read and written through the BoolConvert JSON converter rather than the default bool
        /// handling.
        /// </summary>
        [OrmValue]
        [JsonConverter(typeof(BoolConvert))]
        [JsonProperty("FIsInvalidAtSltAndOutput")]
        public bool IsInvalidAtSltAndOutput { get; set; }

        [OrmValue]
        [JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// Fixed grid label, the same for every instance; it carries no OrmValue or JsonProperty
        /// attribute.
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "教师活动"; } }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        /// <summary>
        /// Shallow copy of longs, bools and immutable strings, so the clone can be changed freely
        /// without affecting the original.
        /// </summary>
        public REnVCMeeting Clone()
        {
            REnVCMeeting retVal = this.MemberwiseClone() as REnVCMeeting;
            return retVal;
        }
    }
}
