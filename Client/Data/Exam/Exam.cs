/*
 * Defines four entities for weights, examinations, exam rooms and screenings. Each is mapped by
 * the ORM to its own table with F-prefixed columns and serialized to JSON under matching
 * F-prefixed names. Persisted members carry OrmValue. Members marked JsonIgnore hold derived
 * display text, resequencing state, or references to related objects that callers must attach
 * themselves. Rooms and screenings store an indexed ExamId beside an attachable Exam object, and
 * their name properties read through the attached object rather than the id. Clone in every class
 * makes a shallow MemberwiseClone copy, so attached references are shared with the source.
 */
using System;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace Data.Exam
{
    /// <summary>
    /// 权重配置实体类
    /// </summary>
    [Serializable]
    [OrmEntity(TableName="TVCEntityWeight", FieldDefaultPrefix="F")]
    public class EnVCEntityWeight : IRootEntity,ISlnEntity,IReSequenceEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [OrmValue]
        [OrmPK()]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// 外部数据源名称ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }
        /// <summary>
        /// 单属性名称
        /// </summary>
        [OrmValue(Width=150,Size=40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        ///  单属性排序码
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// Stored type and id pair for this weight; the Entity property further down has no
        /// OrmValue and is ignored by JSON, so callers must fill it in separately.
        /// </summary>
        [OrmValue]
        [JsonProperty("FEntityType")]
        public EntityType EntityType { get; set; }

        [OrmValue]
        [JsonProperty("FEntityId")]
        public long EntityId { get; set; }

        /// <summary>
        /// Stored as a double with no range check, so negative or zero weights pass through
        /// unchanged.
        /// </summary>
        [OrmValue]
        [JsonProperty("FWeight")]
        public double Weight { get; set; }

        /// <summary>
        /// Fixed label, identical for every instance, used as type text for this entity.
        /// </summary>
        [JsonIgnore]
        public string TheTypeText
        {
            get { return "权重系数"; }
        }

        /// <summary>
        /// Has neither OrmValue nor JSON serialization, so it lives only in memory on this object.
        /// </summary>
        [JsonIgnore]
        public int ReSequence { get; set; }

        [JsonIgnore]
        public IRootEntity Entity { get; set;}




        
        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public EnVCEntityWeight Clone()
        {
            // Shallow copy; Entity stays shared with the source.
            return this.MemberwiseClone() as EnVCEntityWeight;
        }
        /// <summary>
        /// Returns Name directly, so it yields null when no name is set.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
    /// <summary>
    /// 考试实体类
    /// </summary>
    [Serializable]
    [OrmEntity(TableName="TVCExamination", FieldDefaultPrefix="F")]
    public class EnVCExamination : IRootEntity,ISlnEntity,IReSequenceEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [OrmValue]
        [OrmPK()]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// 外部数据源名称ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }
        /// <summary>
        /// 单属性名称
        /// </summary>
        [OrmValue(Width=150,Size=40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        ///  单属性排序码
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// Stored as a full DateTime even though the display text below shows only the date.
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FBeginTime")]
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// Formats with Chinese year, month and day markers and drops the time of day.
        /// </summary>
        [JsonIgnore]
        public string BeginTimeStr { get { return this.BeginTime.ToString("yyyy年MM月dd日"); } }
        [OrmValue(Size=40)]
        [JsonProperty("FEndTime")]
        public DateTime EndTime { get; set; }
        [JsonIgnore]
        public string EndTimeStr { get { return this.EndTime.ToString("yyyy年MM月dd日"); } }

        /// <summary>
        /// Read and written through BoolConvert instead of the default boolean handling of
        /// Json.NET.
        /// </summary>
        [OrmValue]
        [JsonProperty("FIsActive")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsActive { get; set; }
        [JsonIgnore]
        public string IsActiveStr
        {
            get
            {
                // Yields an empty string for inactive records and a check mark for active ones,
                // for display.
                if (!IsActive) return "";
                return "√";
            }
        }

        [JsonIgnore]
        public string TheTypeText
        {
            get { return "考试数据"; }
        }

        [JsonIgnore]
        public int ReSequence { get; set; }





        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public EnVCExamination Clone()
        {
            // Every copied field is a value type or string, so the copy shares no mutable state
            // with the source.
            return this.MemberwiseClone() as EnVCExamination;
        }
        public override string ToString()
        {
            return this.Name;
        }      
        /// <summary>
        /// 操作符==
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator ==(EnVCExamination d1, EnVCExamination d2)
        {
            //句柄为null的情况
            if (object.Equals(d1, null) || object.Equals(d2, null))
            {
                // object.Equals is used instead of == so that the null test does not re-enter this
                // operator; two nulls are equal and one null against an instance is not.
                return object.Equals(d1, d2);
            }
            // Only AutoId, Name, BeginTime, EndTime and IsActive are compared, so records that
            // differ only in SolutionId, OutAppId or Sequence count as equal.
            if (d1.AutoId == d2.AutoId && d1.Name == d2.Name && d1.BeginTime == d2.BeginTime && d1.EndTime == d2.EndTime && d1.IsActive == d2.IsActive)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 操作符!=
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator !=(EnVCExamination d1, EnVCExamination d2)
        {
          //句柄为null的情况
            if (object.Equals(d1, null) || object.Equals(d2, null))
            {
                // Mirrors operator == exactly, so the two operators always give opposite results
                // for the same pair.
                return !object.Equals(d1, d2);
            }
            if (d1.AutoId == d2.AutoId && d1.Name == d2.Name && d1.BeginTime == d2.BeginTime && d1.EndTime == d2.EndTime && d1.IsActive == d2.IsActive)
            {
                return false;
            }
            return true;
        }

    }
    /// <summary>
    /// 考场实体类
    /// </summary>
    [Serializable]
    [OrmEntity(TableName="TVCExamRoom", FieldDefaultPrefix="F")]
    public class EnVCExamRoom : IRootEntity,ISlnEntity,IReSequenceEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [OrmValue]
        [OrmPK()]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// Indexed column that is stored independently of the Exam object below; setting one does
        /// not update the other.
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FExamId")]
        public long ExamId { get; set; }
        /// <summary>
        /// 外部数据源名称ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }
        /// <summary>
        /// 单属性名称
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        ///  单属性排序码
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// Only the id is persisted; the Squad object next to it must be attached by the caller.
        /// </summary>
        [OrmValue]
        [JsonProperty("FSquadId")]
        public long SquadId { get; set; }

        [JsonIgnore]
        public EnVCSquad Squad { get; set; }
        [JsonIgnore]
        public string SquadName
        {
            get
            {
                // Returns null whenever Squad is not attached, even if SquadId is set.
                if (Squad != null) return Squad.Name;
                return null;
            }
        }

        [JsonIgnore]
        public EnVCExamination Exam { get; set; }
        [JsonIgnore]
        public string ExamName
        {
            get
            {
                // Same pattern as SquadName: null until an Exam object is attached.
                if (Exam != null) return Exam.Name;
                return null;
            }
        }
        
        [JsonIgnore]
        public string TheTypeText
        {
            get { return "考场数据"; }
        }

        [JsonIgnore]
        public int ReSequence { get; set; }

        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public EnVCExamRoom Clone()
        {
            return this.MemberwiseClone() as EnVCExamRoom;
        }
        public override string ToString()
        {
            return this.Name;
        }
        /// <summary>
        /// 操作符==
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator ==(EnVCExamRoom d1, EnVCExamRoom d2)
        {
            //句柄为null的情况
            if (object.Equals(d1, null) || object.Equals(d2, null))
            {
                return object.Equals(d1, d2);
            }
            // Compares only AutoId, Name and SquadId, so rooms in different exams with those three
            // fields equal are reported as equal.
            if (d1.AutoId == d2.AutoId && d1.Name == d2.Name && d1.SquadId == d2.SquadId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 操作符!=
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator !=(EnVCExamRoom d1, EnVCExamRoom d2)
        {
            //句柄为null的情况
            if (object.Equals(d1, null) || object.Equals(d2, null))
            {
                // Same null handling as operator ==, negated.
                return !object.Equals(d1,d2);
            }
            if (d1.AutoId == d2.AutoId && d1.Name == d2.Name && d1.SquadId == d2.SquadId )
            {
                return false;
            }
            return true;
        }
    }    
    /// <summary>
    /// 场次实体类
    /// </summary>
    [Serializable]
    [OrmEntity(TableName="TVCExamScreening", FieldDefaultPrefix="F")]
    public class EnVCExamScreening : IRootEntity,ISlnEntity,IReSequenceEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [OrmValue]
        [OrmPK()]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index=true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue(Index=true)]
        [JsonProperty("FExamId")]
        public long ExamId { get; set; }
        /// <summary>
        /// 外部数据源名称ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }
        /// <summary>
        /// 单属性名称
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        ///  单属性排序码
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// Only the date part of this value is used by Day, minMinute and maxMinute.
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FExamTime")]
        public DateTime ExamTime { get; set; }
        [JsonIgnore]
        public string ExamTimeStr { get { return this.ExamTime.ToString("yyyy年MM月dd日"); } }

        /// <summary>
        /// Time-of-day text such as "08:30"; minMinute, maxMinute and IsAfterNoon parse it, so it
        /// must stay in an hour:minute form.
        /// </summary>
        [OrmValue(Size=40)]
        [JsonProperty("FBeginTime")]
        public string BeginTime { get; set; }
        [OrmValue(Size=40)]
        [JsonProperty("FEndTime")]
        public string EndTime { get; set; }

        [OrmValue(Size=40)]
        [JsonProperty("FGroupName")]
        public string GroupName { get; set; }

        /// <summary>
        /// Joins the two time strings with a tilde, e.g. "08:30" and "10:30" give "08:30~10:30".
        /// </summary>
        [JsonIgnore]
        public string ScreeningTime { get { return BeginTime + "~" + EndTime;}}

        [JsonIgnore]
        public EnVCExamination Exam { get; set; }
        
        [JsonIgnore]
        public int Day
        {
            get
            {
                // Whole days from DateTime.MinValue to the exam date, ignoring time of day, so
                // screenings on the same calendar day share one Day value.
                return (int)(this.ExamTime.Date - DateTime.MinValue.Date).TotalDays;
            }
        }

        [JsonIgnore]
        public double minMinute
        {
            get
            {
                // Builds "yyyy-MM-dd " plus BeginTime, parses it and counts minutes from
                // DateTime.MinValue; for Day value D and BeginTime "08:30", the result is D*1440 +
                // 510. Convert.ToDateTime throws FormatException if the combined text cannot be
                // parsed.
                return (Convert.ToDateTime(this.ExamTime.ToString("yyyy-MM-dd ")+ BeginTime) - DateTime.MinValue.Date).TotalMinutes;
            }
        }
        [JsonIgnore]
        public double maxMinute
        {
            get
            {
                // Same calculation as minMinute using EndTime, so for the same Day an EndTime of
                // "10:30" gives D*1440 + 630.
                return (Convert.ToDateTime(this.ExamTime.ToString("yyyy-MM-dd ") + EndTime) - DateTime.MinValue.Date).TotalMinutes;
            }
        }
        [JsonIgnore]
        public bool IsAfterNoon
        {
            get
            {
                // Parses the hour before the first colon of EndTime; "13:00" gives true, while
                // "12:30" gives false because 12 is not greater than 12. A null EndTime or a
                // non-numeric hour throws.
                return int.Parse(this.EndTime.Split(':')[0]) > 12;
            }
        }
        [JsonIgnore]
        public string ExamName
        {
            get
            {
                if (Exam != null) return Exam.Name;
                return null;
            }
        }

        [JsonIgnore]
        public string TheTypeText
        {
            get { return "场次数据"; }
        }

        [JsonIgnore]
        public int ReSequence { get; set; }





        /// <summary>
        /// 克隆实体
        /// </summary>
        /// <returns></returns>
        public EnVCExamScreening Clone()
        {
            // The copy shares the attached Exam object with the source.
            return this.MemberwiseClone() as EnVCExamScreening;
        }
        public override string ToString()
        {
            return this.Name;
        }
    }
}
