/*
 * Represents one pre-schedule row of table TVCPreSchedule that ties a GradeLessonId and a LessonId
 * to the text in ActTimeList, mapped for the ORM and JSON.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCPreSchedule", FieldDefaultPrefix = "F")]
    public class REnVCPreSchedule : ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue]
        [JsonProperty("FGradeLessonId")]
        public long GradeLessonId { get; set; }
        [OrmValue]
        [JsonProperty("FLessonId")]
        public long LessonId { get; set; }

        /// <summary>
        /// Kept as one opaque string; this class neither builds nor parses it.
        /// </summary>
        [OrmValue]
        [JsonProperty("FActTimeList")]
        public string ActTimeList { get; set; }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        public REnVCPreSchedule Clone()
        {
            // Shallow copy; the ActTimeList string is shared, which does no harm because strings
            // are immutable.
            REnVCPreSchedule newEn = this.MemberwiseClone() as REnVCPreSchedule;
            return newEn;
        }
    }
}
