/*
 * Holds one room assignment for an exam subject, with up to seven invigilating teachers, stored in
 * TVCExamSubjectAct and exported as the 考试监场安排表 sheet. A row is usually built from an
 * EnVCExamSubject, which copies that subject's ids and keeps its key in ExamSubjectId. The seven
 * Teacher columns are fixed slots where 0 means empty, and TeacherIds reads and writes them as a
 * packed list. Room, Screening, Subject, Squad and Teachers are unsaved references that the caller
 * fills. Rule and IsFirst are working values that are never stored. The display properties return
 * null or an empty string when those references are missing.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Excel;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;

namespace Data.Exam
{
    [Serializable]
    [OrmEntity(TableName = "TVCExamSubjectAct", FieldDefaultPrefix = "F")]
    [ExcelSheet(Name = "考试监场安排表")]
    public class EnVCExamSubjectAct : IRootEntity, ISlnEntity
    {
        /// <summary>
        /// Leaves every id at 0, every reference null and all seven teacher slots empty.
        /// </summary>
        public EnVCExamSubjectAct()
        {

        }
        /// <summary>
        /// The subject must not be null, because its members are read directly. AutoId, RoomId and
        /// the teacher slots are not taken from it and stay 0. Subject and Squad are not copied
        /// either.
        /// </summary>
        public EnVCExamSubjectAct(EnVCExamSubject subject)
        {
            ExamId = subject.ExamId;
            Name = subject.Name;
            OutAppId = subject.OutAppId;
            // The reference itself is shared, so both rows point at the same screening object.
            Screening = subject.Screening;
            ScreeningId = subject.ScreeningId;
            Sequence = subject.Sequence;
            SolutionId = subject.SolutionId;
            SquadId = subject.SquadId;
            SubjectId = subject.SubjectId;
            // The subject's own key goes into ExamSubjectId, while this row's AutoId stays 0, so
            // the new row does not take over the subject's key.
            ExamSubjectId = subject.AutoId;
        }

        /// <summary>
        /// 考试场次ID
        /// </summary>
        [OrmValue][JsonProperty("FScreeningId")]
        [ExcelColumn(Title = "序号")]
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
        /// 考试科目ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FExamSubjectId")]
        public long ExamSubjectId { get; set; }

        /// <summary>
        /// 外部ID(一般用于关联导入，不可编辑)
        /// </summary>
        [OrmValue][JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 科目名称
        /// </summary>
        [OrmValue(Size = 40)][JsonProperty("FName")]
        public string Name { get; set; }
        /// <summary>
        /// 考试顺序
        /// </summary>
        [OrmValue(Size = 40)][JsonProperty("FSequence")]
        public string Sequence { get; set; }


        /// <summary>
        /// 科目ID
        /// </summary>
        [OrmValue(Index = true)][JsonProperty("FSubjectId")]
        public long SubjectId { get; set; }

        /// <summary>
        /// 班级ID
        /// </summary>
        [OrmValue(Index = true)][JsonProperty("FSquadId")]
        public long SquadId { get; set; }

        /// <summary>
        /// 考场ID
        /// </summary>
        [OrmValue(Index = true)][JsonProperty("FRoomId")]
        public long RoomId { get; set; }

        /// <summary>
        /// 考场
        /// </summary>
        [JsonIgnore]
        public EnVCExamRoom Room { get; set; }
        /// <summary>
        /// 考场规则(标准,较差,较合适,无法排)
        /// </summary>
        [JsonIgnore]
        public int Rule { get; set; }
        /// <summary>
        /// 是否第一个安排考场
        /// </summary>
        [JsonIgnore]
        public bool IsFirst { get; set; }
        /// <summary>
        /// 考场
        /// </summary>
        [JsonIgnore]
        public string RoomName => Room == null ? null : Room.Name;

        /// <summary>
        /// These are fixed slots in stored order, and 0 marks an empty one. Writing through
        /// TeacherIds keeps the filled slots at the front without gaps or repeats.
        /// </summary>
        [OrmValue][JsonProperty("FTeacher1Id")]
        public long Teacher1Id { get; set; }
        [OrmValue][JsonProperty("FTeacher2Id")]
        public long Teacher2Id { get; set; }
        [OrmValue][JsonProperty("FTeacher3Id")]
        public long Teacher3Id { get; set; }
        [OrmValue][JsonProperty("FTeacher4Id")]
        public long Teacher4Id { get; set; }
        [OrmValue][JsonProperty("FTeacher5Id")]
        public long Teacher5Id { get; set; }
        [OrmValue][JsonProperty("FTeacher6Id")]
        public long Teacher6Id { get; set; }
        [OrmValue][JsonProperty("FTeacher7Id")]
        public long Teacher7Id { get; set; }

        /// <summary>
        /// Each get builds a new array, so changing its elements leaves the slots as they were.
        /// Because an array is fixed-size, calling Add on it throws. To change teachers, assign a
        /// whole new list back.
        /// </summary>
        [JsonIgnore]
        public IList<long> TeacherIds
        {
            // Keeps slot order and skips zeros and negatives. For example, slots 5,0,9,0,0,0,0
            // give [5,9]. Duplicates that were written straight into the slots are kept.
            get => new long[] { Teacher1Id, Teacher2Id, Teacher3Id, Teacher4Id, Teacher5Id, Teacher6Id, Teacher7Id }.Where(item => item > 0L).ToArray();
            set
            {
                // A null list clears all seven slots instead of failing.
                if (value == null)
                {
                    InitTeachers();
                    return;
                }
                // Drops non-positive ids and repeats, keeping first-seen order. For example,
                // [9,0,9,4] becomes [9,4].
                var ids = value.Where(item => item > 0L).Distinct().ToList();
                var count = ids.Count;
                // Pads with zeros up to seven entries so every index below exists. With more than
                // seven distinct ids the loop does not run, and ids after the seventh are not
                // stored.
                for (var i = 0; i < 7 - count; i++) ids.Add(0L);
                Teacher1Id = ids[0];
                Teacher2Id = ids[1];
                Teacher3Id = ids[2];
                Teacher4Id = ids[3];
                Teacher5Id = ids[4];
                Teacher6Id = ids[5];
                Teacher7Id = ids[6];
            }
        }

        /// <summary>
        /// Sets all seven slots to 0 in one chained assignment.
        /// </summary>
        private void InitTeachers() => Teacher6Id = Teacher7Id = Teacher5Id = Teacher4Id = Teacher3Id = Teacher2Id = Teacher1Id = 0L;

        /// <summary>
        /// 场次教师本地数据
        /// </summary>
        [JsonIgnore]
        public List<EnVCTeacher> Teachers { get; set; }
        
        /// <summary>
        /// 教师姓名
        /// </summary>
        [JsonIgnore]
        public string TeacherNames
        {
            // The names come from the Teachers list, not from the id slots, so they match only if
            // the caller fills Teachers to agree with TeacherIds.
            get
            {
                // Joins the names in list order with commas. A null list gives an empty string
                // rather than null.
                if (Teachers != null)
                    return string.Join(",", Teachers.Select(item => item.Name).ToArray());
                return "";
            }
        }
        /// <summary>
        /// 教师姓名
        /// </summary>
        [JsonIgnore]
        public string TeacherShortNames
        {
            // Uses the same Teachers list as TeacherNames, so the same caveat holds.
            get
            {
                // Falls back to Name only when ShortName is null. An empty ShortName is used as it
                // is.
                if (Teachers != null)
                    return string.Join(",", Teachers.Select(item => (item.ShortName ?? item.Name)).ToArray());
                return "";
            }
        }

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
        [JsonIgnore]
        [ExcelColumn(Title = "考试时间")]
        public string ScreeningTime => ExamTimeStr + Environment.NewLine + Screening?.ScreeningTime;

        /// <summary>
        /// 用于显示的 考试科目
        /// </summary>
        [JsonIgnore]
        public EnVCSubject Subject { get; set; }

        /// <summary>
        /// 考试班级
        /// </summary>
        [JsonIgnore]
        public EnVCSquad Squad { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        [JsonIgnore]
        public string SquadName => Squad?.Name;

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
        public string TheTypeText => ("考场安排表");

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCExamSubjectAct Clone()
        {
            // The copy is shallow: the teacher slot values are copied, but the Teachers list and
            // the Room, Screening, Subject and Squad objects are shared, so adding to the clone's
            // Teachers also changes the original's.
            return MemberwiseClone() as EnVCExamSubjectAct;
        }

        /// <summary>
        /// 字符串表示
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the subject name copied from the exam subject, not the room or the teachers.
            return Name;
        }
    }
}
