/*
 * Represents one lesson act row of table TVCLessonAct, bound to the ORM by OrmValue attributes
 * with the F column prefix and to JSON by matching JsonProperty names. Length, IsFree and Time are
 * computed from the other fields on each read and carry no OrmValue attribute.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace Data.RecoveryData
{
    [Serializable]
    [OrmEntity(TableName = "TVCLessonAct", FieldDefaultPrefix = "F")]
    public class REnVCLessonAct : ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue(Index = true)]
        [JsonProperty("FLessonId")]
        public long LessonId { get; set; }

        /// <summary> 是否预排活动 </summary>
        [OrmValue]
        [JsonConverter(typeof(BoolConverts))]
        [JsonProperty("FIsPreSchedule")]
        public bool IsPreSchedule { get; set; }

        /// <summary> 是否双连堂 </summary>
        [OrmValue]
        [JsonConverter(typeof(BoolConverts))]
        [JsonProperty("FIsDblAct")]
        public bool IsDblAct { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>
        [OrmValue]
        [JsonConverter(typeof(BoolConverts))]
        [JsonProperty("FIsLocked")]
        public bool IsLocked { get; set; }

        [OrmValue]
        [JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }

        /// <summary>
        /// Returns 2 when IsDblAct is set, otherwise 1.
        /// </summary>
        public int Length
        {
            get { return IsDblAct ? 2 : 1; }
        }

        /// <summary>
        /// True only when neither IsPreSchedule nor IsLocked is set.
        /// </summary>
        public bool IsFree
        {
            get { return IsPreSchedule == false && IsLocked == false; }
        }

        /// <summary>
        /// Builds a fresh VcTime from TimeValue on each read.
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

        public REnVCLessonAct Clone()
        {
            // MemberwiseClone makes a shallow copy, and every field here is a value type, so the
            // copy shares nothing with the original.
            REnVCLessonAct newEn = this.MemberwiseClone() as REnVCLessonAct;
            return newEn;
        }

        public override string ToString()
        {
            VcTime value = new VcTime(TimeValue);
            // For example, AutoId 5 and LessonId 12, double and locked but not pre-scheduled,
            // prints "5  LessonId: 12  IsDbl: 1  IsPreSchedule: 0  IsLocked: 1  Time: " followed
            // by the VcTime text.
            return string.Concat(AutoId, "  LessonId: ", LessonId, "  IsDbl: ", IsDblAct ? "1" : "0", "  IsPreSchedule: ",
                IsPreSchedule ? "1" : "0", "  IsLocked: ", IsLocked ? "1" : "0", "  Time: ", value);
        }
    }
}
