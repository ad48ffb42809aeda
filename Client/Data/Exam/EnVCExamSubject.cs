/*
 * Holds one subject scheduled in an exam screening, stored in TVCExamSubject, sent as JSON under
 * F-prefixed keys and exported as the 考试科目安排表 sheet. Only the id and text properties are stored or
 * serialized. Screening and Subject are in-memory references that the caller must fill, and the
 * display properties read through them. With Screening unset, ScreeningName is null and
 * ScreeningTime is just a line break, because null strings concatenate as empty.
 */
using Newtonsoft.Json;
using System;
using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.ORM;

namespace Data.Exam
{
    /// <summary>
    /// The F field prefix matches the F used in every JsonProperty name below, so stored columns
    /// and JSON keys are spelled alike.
    /// </summary>
    [OrmEntity(TableName = "TVCExamSubject", FieldDefaultPrefix = "F")]
    [ExcelSheet(Name = "考试科目安排表")]
    [Serializable]
    public class EnVCExamSubject : IRootEntity, ISlnEntity, IReSequenceEntity
    {
        /// <summary>
        /// Used only as the 序号 export column: it has no OrmValue and is JsonIgnored, so it is
        /// neither stored nor serialized, and every row shows 0 unless it is set before export.
        /// </summary>
        [ExcelColumn(Title = "序号")]
        [JsonIgnore]
        public int ReSequence { get; set; }

        /// <summary>
        /// 考试场次ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FScreeningId")]
        public long ScreeningId { get; set; }

        /// <summary>
        /// 考试安排科目ID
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
        /// 外部ID(一般用于关联导入，不可编辑)
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [OrmValue(Size = 40)]
        [JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        /// 考试顺序
        /// </summary>
        [OrmValue(Size = 40)]
        [JsonProperty("FSequence")]
        public string Sequence { get; set; }


        /// <summary>
        /// 科目ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FSubjectId")]
        public long SubjectId { get; set; }

        /// <summary>
        /// 班级ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FSquadId")]
        public long SquadId { get; set; }

        /// <summary>
        ///  考试时间 
        /// </summary>
        [JsonIgnore]
        public string ExamTimeStr => Screening?.ExamTimeStr;

        /// <summary>
        /// 考试场次
        /// </summary>
        [JsonIgnore]
        public EnVCExamScreening Screening { get; set; }
        /// <summary>
        /// 考试场次
        /// </summary>
        [JsonIgnore]
        [ExcelColumn(Title = "场次名称")]
        public string ScreeningName => Screening?.Name;

        /// <summary>
        /// 场次时间 
        /// </summary>
        [ExcelColumn(Title = "考试时间")]
        [JsonIgnore]
        public string ScreeningTime => ExamTimeStr + Environment.NewLine + Screening?.ScreeningTime;

        /// <summary>
        /// 用于显示的 考试科目
        /// </summary>
        [JsonIgnore]
        public EnVCSubject Subject { get; set; }

        /// <summary>
        /// 考试科目
        /// </summary>
        [JsonIgnore]
        [ExcelColumn(Title = "考试科目")]
        public string SubjectName => Subject?.Name;

        /// <summary>
        /// 类型说明文字
        /// </summary>
        [JsonIgnore]
        public string TheTypeText => "场次科目";

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCExamSubject Clone()
        {
            // The copy is shallow: value and string fields are copied, but the clone shares the
            // same Screening and Subject objects with the original.
            return MemberwiseClone() as EnVCExamSubject;
        }

        /// <summary>
        /// 字符串表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the subject name, so a row with no Name set prints as null.
            return Name;
        }
    }
}
