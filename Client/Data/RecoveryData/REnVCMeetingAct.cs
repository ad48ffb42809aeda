/*
 * Represents one meeting act row of table TVCMeetingAct that links a meeting by MeetingId to a
 * TimeValue, mapped for the ORM and JSON.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCMeetingAct", FieldDefaultPrefix = "F")]
    public class REnVCMeetingAct : ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// Indexed, so acts can be found by meeting as well as by solution.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FMeetingId")]
        public long MeetingId { get; set; }

        [OrmValue]
        [JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }

        /// <summary>
        /// Computed on each read from TimeValue, the same way as on the lesson act entity.
        /// </summary>
        public VcTime Time
        {
            get { return new VcTime(TimeValue); }
        }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCMeetingAct Clone()
        {
            REnVCMeetingAct newEn = this.MemberwiseClone() as REnVCMeetingAct;
            return newEn;
        }
    }
}
