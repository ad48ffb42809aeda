/*
 * Maps table TVCMeetingAct. Each row links one time slot to a meeting through MeetingId and to a
 * solution through SolutionId, and both columns are indexed. The slot is stored as the integer
 * TimeValue. Time builds a new VcTime from it on every read and is not serialized, so changing the
 * returned object does not change TimeValue.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 活动时段表
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCMeetingAct", FieldDefaultPrefix = "F")]
    public class EnVCMeetingAct : ISlnEntity
    {
        /// <summary>
        /// ID
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// 活动安排表ID
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FMeetingId")]
        public Int64 MeetingId { get; set; }
        /// <summary>
        /// 活动时段
        /// </summary>
        [OrmValue, JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }


        /// <summary>
        /// 活动时段
        /// </summary>
        [JsonIgnore]
        public VcTime Time { get { return new VcTime(TimeValue); } }

        /// <summary>
        /// 时间戳
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public Int64 mTime { get; set; }
        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public EnVCMeetingAct Clone()
        {
            // Every field is a value type, so this shallow copy is fully independent of the
            // original.
            return MemberwiseClone() as EnVCMeetingAct;
        }
    }
}
