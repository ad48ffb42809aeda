/*
 * Maps table TVCTempChangeAct to an entity that holds an activity's old and new time values, its
 * date range, type, teacher and subject, with JSON keys matching the F-prefixed columns. Members
 * marked JsonIgnore hold display and selection data that callers fill in, such as names, squads,
 * teachers, ActiveDays and Act, and they are not serialized. TimeOldStr and TimeNewStr turn the
 * stored time values into text through VcTime, so Act and ActiveDays must be set before either is
 * read. The date and status strings format the other fields under their Excel column titles.
 */
using Newtonsoft.Json;
using TorsaRen.Excel;
using TorsaRen.Framework.ORM;
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
namespace Data
{
	[Serializable]
	[OrmEntity(TableName = "TVCTempChangeAct", FieldDefaultPrefix = "F")]
	public class EnVCTempChangeAct : ISlnEntity, IReSequenceEntity
	{
        /// <summary>
        /// 排序用
        /// </summary>
         [ExcelColumn(Title = "序号")]
        [JsonIgnore]
        public int ReSequence { get; set; }

        /// <summary>
        ///排序号
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }
        /// <summary>
        ///活动ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FActId")]
        public Int64 ActId { get; set; }
        /// <summary>
        ///课表ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }
        /// <summary>
        ///调前时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeOldValue")]
        public Int64 TimeOldValue { get; set; }
        /// <summary>
        ///调后时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeNewValue")]
        public Int64 TimeNewValue { get; set; }
        /// <summary>
        ///生效日期
        /// </summary>
        [OrmValue]
        [JsonProperty("FBeginTime")]
        public DateTime BeginTime { get; set; }
        /// <summary>
        ///结束时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FEndTime")]
        public DateTime EndTime { get; set; }
        /// <summary>
        ///id
        /// </summary>
        [OrmValue(Size = 100)]
        [JsonProperty("FTempId")]
        public String TempId { get; set; }
        /// <summary>
        ///类型
        /// </summary>
        [OrmValue(Size = 100)]
        [JsonProperty("FType")]
        public TempActType Type { get; set; }

        /// <summary>
        ///教师
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeacherId")]
        public Int64 TeacherId { get; set; }
        /// <summary>
        ///科目
        /// </summary>
        [OrmValue]
        [JsonProperty("FSubjectId")]
        public Int64 SubjectId { get; set; }
        /// <summary>
        /// An in-memory flag only; it is not written to JSON.
        /// </summary>
        [JsonIgnore]
        public bool Checked { get; set; }
        [JsonIgnore]
        public List<Int64> SquadIds { get; set; }
        [JsonIgnore]
        [ExcelColumn(Title = "教师")]
        public String TeacherNames { get; set; }
        [JsonIgnore]
        public String OldTeacherNames { get; set; }
        [JsonIgnore]
        [ExcelColumn(Title = "科目")]
        public String SubjectNames { get; set; }
        /// <summary>
        /// Filled by the caller; the constructor starts it as an empty list.
        /// </summary>
        [JsonIgnore]
        public List<EnVCSquad> Squads { get; set; }
        [JsonIgnore]
        [ExcelColumn(Title = "班级")]
        public String SquadNames { get; set; }
        [JsonIgnore]
        [ExcelColumn(Title = "原位置")]
        public String TimeOldStr
        {
            get
            {
                // Entries of type 代课 skip time formatting entirely, so for them neither Act nor
                // ActiveDays is read.
                if (Type == TempActType.代课)
                {
                    return "代课/" + OldTeacherNames;
                }
                // The Int64 value is narrowed to int for VcTime. A value equal to default(VcTime)
                // gives an empty string and no second slot.
                VcTime time = new VcTime((int)TimeOldValue);
                // ActiveDays is passed to VcTime.ToString. Act must already be set, because the
                // next step reads Act.IsDblAct.
                var str = time == default(VcTime) ? "" : time.ToString(ActiveDays);
                //如果这个活动是双节活动，就显示下一节的时间
                if (Act.IsDblAct)
                {
                    if (time != default(VcTime))
                    {
                        var time2 = time.GetNext();
                        // Only the text after the first '/' of the next slot is kept, so the next
                        // time's string must contain a '/'. For example, "A/B" with a next slot of
                        // "C/D" gives "A/B,D".
                        var tempStr = time2.ToString(ActiveDays).Split('/')[1];
                        str = str + "," + tempStr;
                    }

                }

                return str;

            }
        }
        [JsonIgnore]
        [ExcelColumn(Title = "调后位置")]
        public String TimeNewStr
        {
            get
            {
                // Same steps as TimeOldStr but without the 代课 branch, so Act is read for every
                // type.
                VcTime time = new VcTime((int)TimeNewValue);
                var str = time == default(VcTime) ? "" : time.ToString(ActiveDays);
                //如果这个活动是双节活动，就显示下一节的时间
                if (Act.IsDblAct)
                {
                    if (time != default(VcTime))
                    {
                        var time2 = time.GetNext();
                        var tempStr = time2.ToString(ActiveDays).Split('/')[1];
                        str = str + "," + tempStr;
                    }

                }

                return str;
            }
        }
        [JsonIgnore]
        [ExcelColumn(Title = "生效日期")]
        public String BeginTimeStr
        {
            // Formats the date as a four-digit year, a two-digit month and a two-digit day joined
            // by hyphens, with no time part.
            get { return BeginTime.ToString("yyyy-MM-dd"); }
        }
        [JsonIgnore]
        [ExcelColumn(Title = "结束日期")]
        public String EndTimeStr
        {
            get { return EndTime.ToString("yyyy-MM-dd"); }
        }
        [JsonIgnore]
        [ExcelColumn(Title = "状态")]
        public String EffectiveStatusStr
        {
            // Uses the enum member's name as the text.
            get { return EffectiveStatus.ToString(); }
        }
        [JsonIgnore]
        public EffectiveStatus EffectiveStatus { get; set; }
        [JsonIgnore]
        public List<EnVCTeacher> Teachers { get; set; }
        /// <summary>
        /// Both position strings pass this to VcTime.ToString, so it must be set before they are
        /// read.
        /// </summary>
        [JsonIgnore]
        public int ActiveDays { get; set; }
        public EnVCTempChangeAct()
        {
            // Squads and Teachers start empty so callers can add to them at once; SquadIds gets no
            // default.
            Squads = new List<EnVCSquad>();
            Teachers = new List<EnVCTeacher>();
        }
        public EnVCTempChangeAct Clone()
        {
            // A shallow copy: Squads, Teachers, SquadIds, Act and LinkTempAct stay shared with the
            // original, so changing a list through the copy also changes it in the original.
            return MemberwiseClone() as EnVCTempChangeAct;
        }
        /// <summary>
        /// 调课主表
        /// </summary>
        public EnVCLessonAct Act { get; set; }

        /// <summary>
        /// 班级
        /// </summary>
        public long SquadId { get; set; }


        /// <summary>
        /// 关联的临时调代课表 
        /// </summary>
        public EnVCTempChangeAct LinkTempAct { get; set; }
    }
}
