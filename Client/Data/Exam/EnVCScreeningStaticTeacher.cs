/*
 * Records a teacher who is fixed to one exam screening, stored in TVCScreeningStaticTeacher with
 * F-prefixed columns and JSON keys. Only the ids, OutAppId, Name and Sequence are stored or
 * serialized. Teacher and Screening are in-memory references that the caller attaches after
 * loading, and TeacherName and ScreeningName return null until that happens. The fields match
 * EnVCScreeningBanTeacher one for one; the two differ only in table name and TheTypeText.
 */
using Newtonsoft.Json;
using System;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;

namespace Data.Exam
{
    /// <summary>
    /// 考试场次固排教师表实体类
    /// </summary>

    [Serializable]
    [OrmEntity(TableName = "TVCScreeningStaticTeacher", FieldDefaultPrefix = "F")]
    public class EnVCScreeningStaticTeacher : IRootEntity, ISlnEntity
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 考试ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FExamId")]
        public long ExamId { get; set; }

        /// <summary>
        /// 考试场次ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FScreeningId")]
        public long ScreeningId { get; set; }
        /// <summary>
        /// 考试场次
        /// </summary>
        [JsonIgnore]
        public EnVCExamScreening Screening { get; set; }
        /// <summary>
        /// 考试场次
        /// </summary>
        [JsonIgnore]
        public string ScreeningName => Screening?.Name;

        /// <summary>
        /// 外部ID(一般用于关联导入，不可编辑)
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Size = 40)]
        [JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [OrmValue(Size = 40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 教师ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeacherId")]
        public long TeacherId { get; set; }
        /// <summary>
        /// 教师
        /// </summary>
        [JsonIgnore]
        public EnVCTeacher Teacher { get; set; }
        /// <summary>
        /// 教师
        /// </summary>
        [JsonIgnore]
        public string TeacherName => Teacher?.Name;
        /// <summary>
        /// 类型说明文字
        /// </summary>
        [JsonIgnore]
        public string TheTypeText => "场次固排教师";

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCScreeningStaticTeacher Clone()
        {
            // The copy is shallow: the clone shares the same Teacher and Screening objects as the
            // original, while ids and strings are copied.
            return MemberwiseClone() as EnVCScreeningStaticTeacher;
        }

        /// <summary>
        /// 字符串表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the row's own Name, not TeacherName, so an unset Name prints as null even
            // when a teacher is attached.
            return Name;
        }
    }
}
