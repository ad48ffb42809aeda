/*
 * Maps table TVCPreSchedule. Each row names a grade-lesson id and a lesson id within a solution,
 * and carries ActTimeList as text in a column declared with size 255 and the title 预排列表. Nothing
 * here parses that list, so callers read and write it as a plain string. Only SolutionId is
 * indexed.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using TorsaRen;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 课节预排表
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCPreSchedule", FieldDefaultPrefix = "F")]
    public class EnVCPreSchedule : ISlnEntity
    {
        #region 基础属性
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
        /// 年级、课程
        /// </summary>
        [OrmValue, JsonProperty("FGradeLessonId")]
        public Int64 GradeLessonId { get; set; }

        /// <summary>
        /// 课程ID
        /// </summary>
        [OrmValue, JsonProperty("FLessonId")]
        public Int64 LessonId { get; set; }

        /// <summary>
        /// 活动时间列表 
        /// </summary>
        [OrmValue(Title = "预排列表", Size = 255), JsonProperty("FActTimeList")]
        public string ActTimeList { get; set; }

        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public Int64 mTime { get; set; }
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public EnVCPreSchedule Clone()
        {
            // A shallow copy is enough here, because the only reference fields are immutable
            // strings.
            return MemberwiseClone() as EnVCPreSchedule;
        }
    }
}
