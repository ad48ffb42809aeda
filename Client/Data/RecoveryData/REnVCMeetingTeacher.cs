/*
 * Represents one row of table TVCMeetingTeacher that pairs a MeetingId with a TeacherId, mapped
 * for the ORM and JSON, with a shallow Clone.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCMeetingTeacher", FieldDefaultPrefix = "F")]
    public class REnVCMeetingTeacher : ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// Not indexed, unlike SolutionId; both ids are plain longs, and nothing here checks that
        /// they refer to existing rows.
        /// </summary>
        [OrmValue]
        [JsonProperty("FMeetingId")]
        public long MeetingId { get; set; }

        [OrmValue]
        [JsonProperty("FTeacherId")]
        public long TeacherId { get; set; }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCMeetingTeacher Clone()
        {
            // The copy is fully independent because every field is a long.
            REnVCMeetingTeacher newEn = this.MemberwiseClone() as REnVCMeetingTeacher;
            return newEn;
        }
    }
}
