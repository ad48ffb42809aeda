/*
 * Maps table TVCMeetingTeacher. Each row links one teacher to one meeting within a solution, so a
 * meeting with several participants needs several rows. Only SolutionId is indexed; MeetingId and
 * TeacherId are plain columns. JSON names repeat the F-prefixed column names, and Clone returns a
 * shallow copy.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 活动参与人员表
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCMeetingTeacher", FieldDefaultPrefix = "F")]
    public class EnVCMeetingTeacher : ISlnEntity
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
        [OrmValue, JsonProperty("FMeetingId")]
        public Int64 MeetingId { get; set; }

        /// <summary>
        /// 教师ID
        /// </summary>
        [OrmValue, JsonProperty("FTeacherId")]
        public Int64 TeacherId { get; set; }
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
        public EnVCMeetingTeacher Clone()
        {
            // All fields are Int64, so the shallow copy shares no state with the original.
            return MemberwiseClone() as EnVCMeetingTeacher;
        }
    }
}
