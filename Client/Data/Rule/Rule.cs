/*
 * Defines special-rule entities for scheduling: teacher screening rules, subject rules and teacher
 * rules, plus detail rows that link a rule to a teacher through RuleId and TeacherId. Each class
 * maps to its own table with F-prefixed columns and JSON names. The teacher rule classes keep an
 * in-memory ExTeacherIds list that is neither serialized nor stored as a column. The subject rule
 * stores its subjects as a comma-separated string of signed ids and decodes that string on every
 * read into Before and After lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework;
using CalnoVia.MINEREX.Model;

namespace Data.Rule
{
    /// <summary>
    /// 特殊考试安排-教师考试安排特殊规则
    /// </summary>
    [OrmEntity(TableName="TVCTeacherScreeningSpecialRule", FieldDefaultPrefix="F")]
    [Serializable]
    public class EnVCTeacherScreeningSpecialRule : ISlnEntity
    {
        /// <summary>
        /// Creates the list up front so ExTeacherIds is not null on a newly constructed rule.
        /// </summary>
        public EnVCTeacherScreeningSpecialRule()
        {
            this.ExTeacherIds = new List<long>();
        }

        /// <summary>
        /// 主键-自增
        /// </summary>
        [OrmValue]
        [OrmPK]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 考试安排特殊规则类型
        /// </summary>
        [OrmValue(Title = "规则类型")]
        [JsonProperty("FType")]
        public TeacherScreeningSpecialRuleType Type { get; set; }

        /// <summary>
        /// Free-text description limited by Size=40 in the mapping.
        /// </summary>
        [OrmValue(Title = "描述", Width = 150, Size = 40)]
        [JsonProperty("FDescription")]
        public string Description { get; set; }

        /// <summary>
        /// 规则配置数值
        /// </summary>
        [OrmValue(Title = "教考场数")]
        [JsonProperty("FTimes")]
        public long Times { get; set; }



        /// <summary>
        /// 排除的教师Ids
        /// </summary>
        [JsonIgnore]
        public List<long> ExTeacherIds { get; set; }

        public EnVCTeacherScreeningSpecialRule Clone()
        {
            // Shallow copy: the clone and the source share the same ExTeacherIds list, so adding
            // to one shows up in the other.
            return this.MemberwiseClone() as EnVCTeacherScreeningSpecialRule;
        }
    }

    /// <summary>
    /// 特殊考试安排-教师考试安排规则明细
    /// </summary>
    [OrmEntity(TableName="TVCTeacherScreeningSpecialRuleDetails", FieldDefaultPrefix="F")]
    [Serializable]
    public class EnVCTeacherScreeningSpecialRuleDetails : ISlnEntity
    {
        /// <summary>
        /// 主键-自增
        /// </summary>
        [OrmValue]
        [OrmPK]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// 考试安排特殊规则Id
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FRuleId")]
        public long RuleId { get; set; }
        /// <summary>
        /// 单属性ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeacherId")]
        public long TeacherId { get; set; }
    }

    /// <summary>
    /// 特殊排课参数
    /// </summary>
    [OrmEntity(TableName="TVCSubjectSpecialRule", FieldDefaultPrefix="F")]
    [Serializable]
    public class EnVCSubjectSpecialRule : ISlnEntity
    {
        /// <summary>
        /// Leaves all fields at their defaults; SubjectIds starts null, which AllExSubjectIds
        /// treats as an empty list.
        /// </summary>
        public EnVCSubjectSpecialRule()
        {
          
        }
        /// <summary>
        /// 主键-自增
        /// </summary>
        [OrmValue]
        [OrmPK]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 考试安排特殊规则类型
        /// </summary>
        [OrmValue(Title = "规则类型")]
        [JsonProperty("FType")]
        public SubjectSpecialRuleType Type { get; set; }

        [OrmValue(Title = "描述", Width = 150, Size = 40)]
        [JsonProperty("FDescription")]
        public string Description { get; set; }

        [OrmValue(Title = "科目1")]
        [JsonProperty("FSubject1")]
        public long Subject1 { get; set; }
        [OrmValue(Title = "科目2")]
        [JsonProperty("FSubject2")]
        public long Subject2 { get; set; }

        /// <summary>
        /// Stored as a memo string of comma-separated signed subject ids; the sign marks which side
        /// of the rule each subject belongs to.
        /// </summary>
        [OrmValue(Title = "科目id数组", ValueKind = OrmValueKind.Memo)]
        [JsonProperty("FSubjectIds")]
        public string SubjectIds { get; set; }
        [JsonIgnore]
        public List<long> ExSubjectIds
        {
            get
            {
                // Drops the sign, so "3,-5,7" gives [3, 5, 7] and keeps the same order as
                // AllExSubjectIds.
                return (from item in AllExSubjectIds select (item < 0 ? -item : item)).ToList();
            }
        }
        [JsonIgnore]
        public List<long> AllExSubjectIds
        {
            get
            {
                if (Type == SubjectSpecialRuleType.科目前后限制 && string.IsNullOrEmpty(SubjectIds))
                {
                    // For this rule type with no id string, falls back to the two single-subject
                    // columns: Subject1 goes positive (Before) and Subject2 is negated (After).
                    return (new List<long>() { Subject1, -Subject2 });
                }
                else
                {
                    // Null is treated as empty, empty entries such as in "3,,5" are skipped, and
                    // any non-numeric token makes long.Parse throw.
                    return (from item in (SubjectIds ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries) select long.Parse(item)).ToList();
                }
            }
        }
        [JsonIgnore]
        public List<long> After
        {
            get
            {
                // Keeps the negative ids and negates them, so "3,-5,7" gives [5]; a stored 0 lands
                // in neither After nor Before.
                return (from item in AllExSubjectIds where item < 0 select -item).ToList();
            }
        }
        [JsonIgnore]
        public List<long> Before
        {
            get
            {
                // Keeps the positive ids unchanged, so "3,-5,7" gives [3, 7].
                return (from item in AllExSubjectIds where item > 0 select item).ToList();
            }
        }

        public EnVCSubjectSpecialRule Clone()
        {
            // All fields are value types or strings, and the lists are rebuilt on each read, so
            // the copy shares no mutable state.
            return this.MemberwiseClone() as EnVCSubjectSpecialRule;
        }
    }


    /// <summary>
    /// 特殊考试安排-教师考试安排特殊规则
    /// </summary>
    [OrmEntity(TableName="TVCTeacherSpecialRule", FieldDefaultPrefix="F")]
    [Serializable]
    public class EnVCTeacherSpecialRule : ISlnEntity
    {
        public EnVCTeacherSpecialRule()
        {
            // Same as the screening rule: the list exists from construction and is not serialized.
            this.ExTeacherIds = new List<long>();
        }

        /// <summary>
        /// 主键-自增
        /// </summary>
        [OrmValue]
        [OrmPK]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 考试安排特殊规则类型
        /// </summary>
        [OrmValue(Title = "规则类型")]
        [JsonProperty("FType")]
        public TeacherSpecialRuleType Type { get; set; }

        [OrmValue(Title = "描述", Width = 150, Size = 40)]
        [JsonProperty("FDescription")]
        public string Description { get; set; }

        /// <summary>
        /// Each count column carries its own title; TimesAllDay and TimesNight use JSON names
        /// without the F prefix, unlike the other fields.
        /// </summary>
        [OrmValue(Title = "课节位置")]
        [JsonProperty("FTimeValue")]
        public long TimeValue { get; set; }

        [OrmValue(Title = "上课次数、上午")]
        [JsonProperty("FTimes")]
        public long Times { get; set; }
        [OrmValue(Title = "下午上课次数")]
        [JsonProperty("FTimes2")]
        public long Times2 { get; set; }

        [OrmValue(Title = "全天上课次数")]
        [JsonProperty("TimesAllDay")]
        public long TimesAllDay { get; set; }

        [OrmValue(Title = "晚自习上课次数")]
        [JsonProperty("TimesNight")]
        public long TimesNight { get; set; }

        /// <summary>
        /// 排除的教师Ids
        /// </summary>
        [JsonIgnore]
        public List<long> ExTeacherIds { get; set; }

        public EnVCTeacherSpecialRule Clone()
        {
            // The clone shares ExTeacherIds with the source, just as in the screening rule's
            // Clone.
            return this.MemberwiseClone() as EnVCTeacherSpecialRule;
        }
    }

    /// <summary>
    /// 特殊考试安排-教师考试安排规则明细
    /// </summary>
    [OrmEntity(TableName="TVCTeacherSpecialRuleDetails", FieldDefaultPrefix="F")]
    [Serializable]
    public class EnVCTeacherSpecialRuleDetails : ISlnEntity
    {
        /// <summary>
        /// 主键-自增
        /// </summary>
        [OrmValue]
        [OrmPK]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        /// <summary>
        /// 考试安排特殊规则Id
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FRuleId")]
        public long RuleId { get; set; }
        /// <summary>
        /// 单属性ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeacherId")]
        public long TeacherId { get; set; }
    }
}
