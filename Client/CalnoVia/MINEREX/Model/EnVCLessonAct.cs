/*
 * Represents one scheduled placement of a lesson within a solution, stored in table TVCLessonAct
 * and serialized to JSON under the same F-prefixed names as its columns. Members marked OrmValue
 * hold ids, flags and a packed time number. The JsonIgnore members hold runtime-only state, such
 * as the linked lesson objects and temporary-change data. Length, IsFree and Time are computed
 * from the stored fields on every read. Clone makes a shallow copy, so the copy shares Lesson,
 * OldLesson and TempAct with the original.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace CalnoVia.MINEREX.Model
{
    [Serializable]
    [OrmEntity(TableName = "TVCLessonAct", FieldDefaultPrefix = "F")]
    public class EnVCLessonAct : ISlnEntity
    {
        /// <summary>
        /// 接口调用用的记录关联ID定义
        /// </summary>
        [JsonIgnore]
        public Int64 RefActId { get; set; }

        /// <summary>
        /// AutoId is the primary key and is written as FAutoId in JSON.
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// Indexed so that placements can be looked up by the solution they belong to.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// Indexed link to the lesson this placement schedules.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FLessonId")]
        public Int64 LessonId { get; set; }

        /// <summary>
        /// A placement is free to move only when both IsPreSchedule and IsLocked are false. If
        /// either is set, IsFree is false.
        /// </summary>
        [OrmValue]
        [JsonProperty("FIsPreSchedule")]
        [JsonConverter(typeof(BoolConverts))]
        public bool IsPreSchedule { get; set; }

        /// <summary>
        /// 是否为跨节课
        /// </summary>
        [OrmValue]
        [JsonProperty("FIsDblAct")]
        [JsonConverter(typeof(BoolConverts))]
        public bool IsDblAct { get; set; }

        /// <summary>
        /// 单双周
        /// </summary>
        [OrmValue]
        [JsonProperty("FOddEvenWeek")]
        public TimeOddEven OddEvenWeek { get; set; }

        /// <summary>
        /// 该安排已被锁定 
        /// </summary>
        [OrmValue]
        [JsonProperty("FIsLocked")]
        [JsonConverter(typeof(BoolConverts))]
        public bool IsLocked { get; set; }

        /// <summary>
        /// Packed schedule slot. Time builds a new VcTime from this int on each read, so changing
        /// the slot means assigning TimeValue itself. Length follows IsDblAct: a double placement
        /// counts as 2 periods and any other as 1.
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }

        /// <summary>
        /// 是否有子课
        /// </summary>
        [OrmValue]
        [JsonProperty("FHasChild")]
        [JsonConverter(typeof(BoolConverts))]
        public bool HasChild { get; set; }

        /// <summary>
        /// 所属父课(子课专属)
        /// </summary>
        [OrmValue]
        [JsonProperty("FParentId")]
        public Int64 ParentId { get; set; }

        /// <summary>
        /// 子单元的课时
        /// </summary>
        [JsonIgnore]
        public Int32 Length => IsDblAct == false ? 1 : 2;

        /// <summary>
        /// 该课程的基础信息
        /// </summary>
        [JsonIgnore]
        public EnVCLesson Lesson { get; set; }

        /// <summary>
        /// 该课程变换前安排
        /// </summary>
        [JsonIgnore]
        public EnVCLesson OldLesson { get; set; }

        /// <summary>
        /// 课程是否是可自由排课的
        /// </summary>
        [JsonIgnore]
        public bool IsFree => this.IsPreSchedule == false && this.IsLocked == false;

        /// <summary>
        /// 对像化的安排时间
        /// </summary>
        [JsonIgnore]
        public VcTime Time => new VcTime(TimeValue);

        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FmTime")]
        public Int64 mTime { get; set; }

        /// <summary>
        /// 标记是否为临时迁移课程
        /// </summary>
        [JsonIgnore]
        public bool IsTemp { get; set; }

        /// <summary>
        /// 标记是否为固定关联记忆安排
        /// </summary>
        [JsonIgnore]
        public bool IsMemTemp { get; set; }

        /// <summary>
        /// 记忆安排类型
        /// </summary>
        [JsonIgnore]
        public Data.TempActType TempType { get; set; }

        /// <summary>
        /// 若是临时安排则附加关联临时安排数据
        /// </summary>
        [JsonIgnore]
        public Data.EnVCTempChangeAct TempAct { get; set; }

        /// <summary>
        /// 弹性编班使用 获取班级迁移班级安排id
        /// </summary>
        [JsonIgnore]
        public Int64 CustomId { get; set; }

        /// <summary>
        /// 弹性编班使用 获取班级迁移目标课程id
        /// </summary>
        [JsonIgnore]
        public Int64 TempSubjectId { get; set; }

        /// <summary>
        /// 弹性编班使用 获取班级迁移目标抛讲老师id
        /// </summary>
        [JsonIgnore]
        public Int64 TempTeacherId { get; set; }

        /// <summary>
        /// 浅表克隆
        /// </summary>
        /// <returns></returns>
        public EnVCLessonAct Clone() => base.MemberwiseClone() as EnVCLessonAct;


        /// <summary>
        /// Builds a one-line text for debugging from the id, lesson, flags and slot. For example,
        /// AutoId 5, LessonId 12, double and locked gives "5  LessonId: 12  IsDbl: 1
        /// IsPreSchedule: 0  IsLocked: 1  Time: " followed by the Time text.
        /// </summary>
        public override String ToString()
        {
            return this.AutoId + "  LessonId: " + this.LessonId
                + "  IsDbl: " + (this.IsDblAct ? "1" : "0")
                + "  IsPreSchedule: " + (this.IsPreSchedule ? "1" : "0")
                + "  IsLocked: " + (this.IsLocked ? "1" : "0")
                + "  Time: " + this.Time;
        }
    }
}
