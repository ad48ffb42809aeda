/*
 * Persisted lesson record (TVCLesson) that keeps its subjects, squads, teachers, classrooms and
 * resources in fixed numbered id slots, six or twelve per kind. The Ex*IdList properties, the
 * *Count properties and the Each*Id iterators all read those slots and accept only positive ids.
 * EachEntity combines the iterators into typed EntityIdf values. GroupForBalance holds a group key
 * whose default form, "subjectIds_actCount", is built by InitDefaultGroupBalance and recognised by
 * GetNoDefaultGroupBalance. Both methods must stay in step with ExSubjectIdList and
 * LessonActCount.
 */
using TorsaRen.Framework.ORM;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Serialization;
using TorsaRen.Extend;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 课次表
    /// </summary>
    [Serializable]
    [OrmEntity(TableName = "TVCLesson", FieldDefaultPrefix = "F")]
    public class EnVCLesson : ISlnEntity, IRootEntity
    {
        /// <summary>
        /// 未设置分组时，初始化为默认合班课分组
        /// </summary>
        public void InitDefaultGroupBalance()
        {
            // Only fills a null or empty key, so a key that is already set survives. The key joins
            // the positive subject ids with commas and appends "_" plus LessonActCount. For
            // example, subjects 3 and 7 with 4 acts give "3,7_4", and no subjects with 4 acts give
            // "_4".
            if (string.IsNullOrEmpty(GroupForBalance))
                GroupForBalance = string.Join(",", ExSubjectIdList.Select(item => item.ToString()).ToArray()) + "_" + LessonActCount;
        }
        /// <summary>
        /// 不是默认合班课分组的分组
        /// </summary>
        /// <returns></returns>
        public string GetNoDefaultGroupBalance(List<long> oldSubject = null, int oldCount = 0)
        {
            // With no arguments, a key equal to the default built from the current subjects and
            // act count is treated as default, and the method returns "".
            if (oldSubject == null && oldCount == 0)
                if (GroupForBalance == string.Join(",", ExSubjectIdList.Select(item => item.ToString()).ToArray()) + "_" + LessonActCount)
                    return "";
            // When both the old subject list and a non-zero old count are passed, the key is
            // checked against the default those values would have produced. This covers lessons
            // whose subjects or count have since changed. For example, key "3,7_4" with subjects
            // now 3 and 8 still gives "" when called with [3,7] and 4. Passing only one of the two
            // arguments skips both default checks.
            if (oldSubject != null && oldCount != 0)
                if (GroupForBalance == string.Join(",", oldSubject.Select(item => item.ToString()).ToArray()) + "_" + oldCount)
                    return "";
            // Keys starting with "跨科目合班课" also give "". Any other key, including null, is returned
            // unchanged.
            if (GroupForBalance != null && GroupForBalance.StartsWith("跨科目合班课"))
                return "";
            return GroupForBalance;
        }
        /// <summary>
        /// 扩展属性。所有的班级。
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public IList<long> ExSquadIdList
        {
            // Returns a fresh list per read of the positive Squad1Id to Squad12Id values in slot
            // order. Edits to the returned list are not written back.
            get
            {
                var r = new List<long>();
                if (Squad1Id > 0)
                    r.Add(Squad1Id);
                if (Squad2Id > 0)
                    r.Add(Squad2Id);
                if (Squad3Id > 0)
                    r.Add(Squad3Id);
                if (Squad4Id > 0)
                    r.Add(Squad4Id);
                if (Squad5Id > 0)
                    r.Add(Squad5Id);
                if (Squad6Id > 0)
                    r.Add(Squad6Id);
                if (Squad7Id > 0)
                    r.Add(Squad7Id);
                if (Squad8Id > 0)
                    r.Add(Squad8Id);
                if (Squad9Id > 0)
                    r.Add(Squad9Id);
                if (Squad10Id > 0)
                    r.Add(Squad10Id);
                if (Squad11Id > 0)
                    r.Add(Squad11Id);
                if (Squad12Id > 0)
                    r.Add(Squad12Id);
                return r;
            }
            set
            {
                // Slot i+1 takes entry i. Slots past the list's end, or all twelve slots when
                // value is null, become 0, and entries past the twelfth are lost.
                Squad1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Squad2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Squad3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Squad4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Squad5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Squad6Id = value != null && value.Count >= 6 ? value[5] : 0;
                Squad7Id = value != null && value.Count >= 7 ? value[6] : 0;
                Squad8Id = value != null && value.Count >= 8 ? value[7] : 0;
                Squad9Id = value != null && value.Count >= 9 ? value[8] : 0;
                Squad10Id = value != null && value.Count >= 10 ? value[9] : 0;
                Squad11Id = value != null && value.Count >= 11 ? value[10] : 0;
                Squad12Id = value != null && value.Count >= 12 ? value[11] : 0;
            }
        }
        /// <summary>
        /// 扩展属性。所有的学科。
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public IList<long> ExSubjectIdList
        {
            // Same scheme as ExSquadIdList with six slots. The group-key methods build their keys
            // in this order, so reordering the subjects changes the default key.
            get
            {
                var r = new List<long>();
                if (Subject1Id > 0)
                    r.Add(Subject1Id);
                if (Subject2Id > 0)
                    r.Add(Subject2Id);
                if (Subject3Id > 0)
                    r.Add(Subject3Id);
                if (Subject4Id > 0)
                    r.Add(Subject4Id);
                if (Subject5Id > 0)
                    r.Add(Subject5Id);
                if (Subject6Id > 0)
                    r.Add(Subject6Id);
                return r;
            }
            set
            {
                // Entries past the sixth are dropped without notice, and a null value clears all
                // six slots.
                Subject1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Subject2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Subject3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Subject4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Subject5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Subject6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }
        /// <summary>
        /// 扩展属性。所有的教师。
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public IList<long> ExTeacherIdList
        {
            // Same twelve-slot read as ExSquadIdList, applied to Teacher1Id to Teacher12Id.
            get
            {
                var r = new List<long>();
                if (Teacher1Id > 0)
                    r.Add(Teacher1Id);
                if (Teacher2Id > 0)
                    r.Add(Teacher2Id);
                if (Teacher3Id > 0)
                    r.Add(Teacher3Id);
                if (Teacher4Id > 0)
                    r.Add(Teacher4Id);
                if (Teacher5Id > 0)
                    r.Add(Teacher5Id);
                if (Teacher6Id > 0)
                    r.Add(Teacher6Id);
                if (Teacher7Id > 0)
                    r.Add(Teacher7Id);
                if (Teacher8Id > 0)
                    r.Add(Teacher8Id);
                if (Teacher9Id > 0)
                    r.Add(Teacher9Id);
                if (Teacher10Id > 0)
                    r.Add(Teacher10Id);
                if (Teacher11Id > 0)
                    r.Add(Teacher11Id);
                if (Teacher12Id > 0)
                    r.Add(Teacher12Id);
                return r;
            }
            set
            {
                // Writes by position like the squad setter. Assigning the getter's result back
                // shifts later ids down over any zero slots.
                Teacher1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Teacher2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Teacher3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Teacher4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Teacher5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Teacher6Id = value != null && value.Count >= 6 ? value[5] : 0;
                Teacher7Id = value != null && value.Count >= 7 ? value[6] : 0;
                Teacher8Id = value != null && value.Count >= 8 ? value[7] : 0;
                Teacher9Id = value != null && value.Count >= 9 ? value[8] : 0;
                Teacher10Id = value != null && value.Count >= 10 ? value[9] : 0;
                Teacher11Id = value != null && value.Count >= 11 ? value[10] : 0;
                Teacher12Id = value != null && value.Count >= 12 ? value[11] : 0;
            }
        }
        /// <summary>
        /// 扩展属性。所有的教室。
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public IList<long> ExClassroomIdList
        {
            // Six classroom slots, read in order with non-positive ids skipped. The resource list
            // below follows the same rules.
            get
            {
                var r = new List<long>();
                if (Classroom1Id > 0)
                    r.Add(Classroom1Id);
                if (Classroom2Id > 0)
                    r.Add(Classroom2Id);
                if (Classroom3Id > 0)
                    r.Add(Classroom3Id);
                if (Classroom4Id > 0)
                    r.Add(Classroom4Id);
                if (Classroom5Id > 0)
                    r.Add(Classroom5Id);
                if (Classroom6Id > 0)
                    r.Add(Classroom6Id);
                return r;
            }
            set
            {
                // Null clears all six classroom slots, and a list longer than six keeps only its
                // first six ids.
                Classroom1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Classroom2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Classroom3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Classroom4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Classroom5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Classroom6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }
        /// <summary>
        /// 扩展属性。所有的资源。
        /// </summary>
        [XmlIgnore, JsonIgnore]
        public IList<long> ExResourceIdList
        {
            get
            {
                var r = new List<long>();
                if (Resource1Id > 0)
                    r.Add(Resource1Id);
                if (Resource2Id > 0)
                    r.Add(Resource2Id);
                if (Resource3Id > 0)
                    r.Add(Resource3Id);
                if (Resource4Id > 0)
                    r.Add(Resource4Id);
                if (Resource5Id > 0)
                    r.Add(Resource5Id);
                if (Resource6Id > 0)
                    r.Add(Resource6Id);
                return r;
            }
            set
            {
                // Entry i goes to Resource(i+1)Id, and unused slots are reset to 0.
                Resource1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Resource2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Resource3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Resource4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Resource5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Resource6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }
        /// <summary>
        /// 附加字段。学科数量。
        /// </summary>
        [JsonIgnore]
        public int SubjectCount
        {
            get
            {
                // Counts slots holding a positive id, so it matches ExSubjectIdList.Count without
                // allocating. A negative id counts as empty here too.
                return (Subject1Id > 0 ? 1 : 0) + (Subject2Id > 0 ? 1 : 0) + (Subject3Id > 0 ? 1 : 0)
                    + (Subject4Id > 0 ? 1 : 0) + (Subject5Id > 0 ? 1 : 0) + (Subject6Id > 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// 附加字段。班级数量。
        /// </summary>
        [JsonIgnore]
        public int SquadCount
        {
            get
            {
                // Counts the same twelve slots that ExSquadIdList reads, so the two always agree.
                return (Squad1Id > 0 ? 1 : 0) + (Squad2Id > 0 ? 1 : 0) + (Squad3Id > 0 ? 1 : 0)
                    + (Squad4Id > 0 ? 1 : 0) + (Squad5Id > 0 ? 1 : 0) + (Squad6Id > 0 ? 1 : 0)
                    + (Squad7Id > 0 ? 1 : 0) + (Squad8Id > 0 ? 1 : 0) + (Squad9Id > 0 ? 1 : 0)
                    + (Squad10Id > 0 ? 1 : 0) + (Squad11Id > 0 ? 1 : 0) + (Squad12Id > 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// 附加字段。教师数量。
        /// </summary>
        [JsonIgnore]
        public int TeacherCount
        {
            get
            {
                // Counts the same twelve slots that ExTeacherIdList reads, with the same >0 test.
                return (Teacher1Id > 0 ? 1 : 0) + (Teacher2Id > 0 ? 1 : 0) + (Teacher3Id > 0 ? 1 : 0)
                    + (Teacher4Id > 0 ? 1 : 0) + (Teacher5Id > 0 ? 1 : 0) + (Teacher6Id > 0 ? 1 : 0)
                    + (Teacher7Id > 0 ? 1 : 0) + (Teacher8Id > 0 ? 1 : 0) + (Teacher9Id > 0 ? 1 : 0)
                    + (Teacher10Id > 0 ? 1 : 0) + (Teacher11Id > 0 ? 1 : 0) + (Teacher12Id > 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// 附加字段。教室数量。
        /// </summary>
        [JsonIgnore]
        public int ClassroomCount
        {
            get
            {
                // Counts the six classroom slots, matching ExClassroomIdList.Count.
                return (Classroom1Id > 0 ? 1 : 0) + (Classroom2Id > 0 ? 1 : 0) + (Classroom3Id > 0 ? 1 : 0)
                    + (Classroom4Id > 0 ? 1 : 0) + (Classroom5Id > 0 ? 1 : 0) + (Classroom6Id > 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// 附加字段。资源数量。
        /// </summary>
        [JsonIgnore]
        public int ResourceCount
        {
            get
            {
                // Counts the six resource slots, matching ExResourceIdList.Count.
                return (Resource1Id > 0 ? 1 : 0) + (Resource2Id > 0 ? 1 : 0) + (Resource3Id > 0 ? 1 : 0)
                    + (Resource4Id > 0 ? 1 : 0) + (Resource5Id > 0 ? 1 : 0) + (Resource6Id > 0 ? 1 : 0);
            }
        }
        /// <summary>
        /// 附加字段。是否被删除。
        /// </summary>
        [JsonIgnore]
        public bool IsDel { get; set; }
        /// <summary>
        /// Primary key and stored value, serialized as FAutoId.
        /// </summary>
        [JsonProperty("FAutoId"), OrmPK, OrmValue]
        public long AutoId { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        [JsonProperty("FSolutionId"), OrmValue(Index = true)]
        public long SolutionId { get; set; }
        /// <summary>
        /// 课次分类
        /// </summary>
        [JsonProperty("FLessonCategoryId"), OrmJoinKey(JoinToEntity = typeof(EnVCLessonCategory))]
        public long LessonCategoryId { get; set; }

        /// <summary>
        /// Filled through the ORM join on LessonCategoryId, which takes the category's Name.
        /// JsonIgnore keeps it out of JSON even though a JSON name is also given.
        /// </summary>
        [JsonProperty("FLessonCategoryName"), OrmJoinValue(JoinKeyPropertyName = "LessonCategoryId", JoinToPropertyName = "Name")]
        [JsonIgnore]
        public string LessonCategoryName { get; set; }
        /// <summary>
        /// RefGradeId and RefLessonId carry no Orm attribute and are left out of JSON.
        /// </summary>
        [JsonIgnore]
        public long RefGradeId { get; set; }
        [JsonIgnore]
        public long RefLessonId { get; set; }
        /// <summary>
        /// 班级课次点
        /// </summary>
        [JsonProperty("FGradeLessonId"), OrmValue]
        public long GradeLessonId { get; set; }
        /// <summary>
        /// 课次类型
        /// </summary>
        [JsonProperty("FCombinedKind"), OrmValue(InterdictNull = true)]
        public LessonCombinedKind CombinedKind { get; set; }
        /// <summary>
        /// 累加活动次数
        /// </summary>
        [JsonProperty("FLessonActCount"), OrmValue(InterdictNull = true)]
        public int LessonActCount { get; set; }
        /// <summary>
        /// 双活动次数
        /// </summary>
        [JsonProperty("FDblLessonActCount"), OrmValue(InterdictNull = true)]
        public int DblLessonActCount { get; set; }
        /// <summary>
        /// 跨科目课次。分班组。对应TVCApartGroup
        /// </summary>
        [JsonProperty("FGroupForBalance"), OrmValue(Size = 40)]
        public string GroupForBalance { get; set; }
        /// <summary>
        /// 课程周次
        /// </summary>
        [JsonProperty("FOddEvenWeek"), OrmValue]
        public TimeOddEven OddEvenWeek { get; set; }
        /// <summary>
        /// 课次别名
        /// </summary>
        [JsonProperty("FLessonAlias"), OrmValue]
        public string LessonAlias { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        [JsonProperty("FSequence"), OrmValue]
        public string Sequence { get; set; }
        /// <summary>
        /// 备注字段
        /// </summary>
        [JsonProperty("FRemark"), OrmValue(Size = 50)]
        public string Remark { get; set; }
        /// <summary>
        /// Read and written through the BoolConvert JSON converter rather than the default bool
        /// handling.
        /// </summary>
        [JsonProperty("FIsOutOfSync"), OrmValue]
        [Newtonsoft.Json.JsonConverter(typeof(BoolConvert))]
        public bool IsOutOfSync { get; set; }

        /// <summary>
        /// Getter-only and kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public string OutAppId { get; }

        // 以下是历代整合过来的
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject1Id"), OrmValue]
        public long Subject1Id { get; set; }
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject2Id"), OrmValue]
        public long Subject2Id { get; set; }
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject3Id"), OrmValue]
        public long Subject3Id { get; set; }
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject4Id"), OrmValue]
        public long Subject4Id { get; set; }
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject5Id"), OrmValue]
        public long Subject5Id { get; set; }
        /// <summary>
        /// TVCSubject.FAutoId, 因使用得太频繁，而不使用OtherValue属性
        /// </summary>
        [JsonProperty("FSubject6Id"), OrmValue]
        public long Subject6Id { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination1"), OrmValue]
        public string Delamination1 { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination2"), OrmValue]
        public string Delamination2 { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination3"), OrmValue]
        public string Delamination3 { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination4"), OrmValue]
        public string Delamination4 { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination5"), OrmValue]
        public string Delamination5 { get; set; }
        /// <summary>
        /// 分层
        /// </summary>
        [JsonProperty("FDelamination6"), OrmValue]
        public string Delamination6 { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad1Id"), OrmValue]
        public long Squad1Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad2Id"), OrmValue]
        public long Squad2Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad3Id"), OrmValue]
        public long Squad3Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad4Id"), OrmValue]
        public long Squad4Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad5Id"), OrmValue]
        public long Squad5Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad6Id"), OrmValue]
        public long Squad6Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad7Id"), OrmValue]
        public long Squad7Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad8Id"), OrmValue]
        public long Squad8Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad9Id"), OrmValue]
        public long Squad9Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad10Id"), OrmValue]
        public long Squad10Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad11Id"), OrmValue]
        public long Squad11Id { get; set; }
        /// <summary>
        /// (按班级编排时才启用)
        /// TVCSquad.FAutoId
        /// </summary>
        [JsonProperty("FSquad12Id"), OrmValue]
        public long Squad12Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher1Id"), OrmValue]
        public long Teacher1Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher2Id"), OrmValue]
        public long Teacher2Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher3Id"), OrmValue]
        public long Teacher3Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher4Id"), OrmValue]
        public long Teacher4Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher5Id"), OrmValue]
        public long Teacher5Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher6Id"), OrmValue]
        public long Teacher6Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher7Id"), OrmValue]
        public long Teacher7Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher8Id"), OrmValue]
        public long Teacher8Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher9Id"), OrmValue]
        public long Teacher9Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher10Id"), OrmValue]
        public long Teacher10Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher11Id"), OrmValue]
        public long Teacher11Id { get; set; }
        /// <summary>
        /// TVCTeacher.FAutoId
        /// </summary>
        [JsonProperty("FTeacher12Id"), OrmValue]
        public long Teacher12Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom1Id"), OrmValue]
        public long Classroom1Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom2Id"), OrmValue]
        public long Classroom2Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom3Id"), OrmValue]
        public long Classroom3Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom4Id"), OrmValue]
        public long Classroom4Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom5Id"), OrmValue]
        public long Classroom5Id { get; set; }
        /// <summary>
        /// TVCClassroom.FAutoId
        /// </summary>
        [JsonProperty("FClassroom6Id"), OrmValue]
        public long Classroom6Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource1Id"), OrmValue]
        public long Resource1Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource2Id"), OrmValue]
        public long Resource2Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource3Id"), OrmValue]
        public long Resource3Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource4Id"), OrmValue]
        public long Resource4Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource5Id"), OrmValue]
        public long Resource5Id { get; set; }
        /// <summary>
        /// TVCResource.FAutoId
        /// </summary>
        [JsonProperty("FResource6Id"), OrmValue]
        public long Resource6Id { get; set; }
        /// <summary>
        /// 活动时间点列表
        /// </summary>
        [JsonProperty("FActTimeList"), OrmValue]
        public string ActTimeList { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty("FcTime"), OrmValue]
        public long cTime { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        [JsonProperty("FmTime"), OrmValue]
        public long mTime { get; set; }
        /// <summary>
        /// 组课ID
        /// </summary>
        [JsonProperty("FAssemblageId"), OrmValue]
        public long AssemblageId { get; set; }
        /// <summary>
        /// 组课包含的单课ID
        /// </summary>
        [JsonIgnore]
        public List<long> AssemblageLessonIds { get; set; }

        /// <summary>
        /// 是否客户化课次
        /// </summary>
        [JsonIgnore]
        public bool IsCustom { get; set; }

        /// <summary>
        /// Name and TheTypeText are left out of JSON; TheTypeText has only a getter.
        /// </summary>
        [JsonIgnore]
        public string Name { get; set; }
        [JsonIgnore]
        public string TheTypeText { get; }

        // 组课是没有组课包含的课次列表的。所以需要分别找相关数据
        // 按班级排，组课没有班级数据，适合直接获取就能全了，手动组课才需要依赖组课里边的数据

        public IEnumerable<long> EachSubjectId()
        {
            // Lazy iterator over the positive subject slots in order 1 to 6. Unlike
            // ExSubjectIdList, it allocates no list and reads the slots at the time of
            // enumeration.
            if (Subject1Id > 0)
                yield return Subject1Id;
            if (Subject2Id > 0)
                yield return Subject2Id;
            if (Subject3Id > 0)
                yield return Subject3Id;
            if (Subject4Id > 0)
                yield return Subject4Id;
            if (Subject5Id > 0)
                yield return Subject5Id;
            if (Subject6Id > 0)
                yield return Subject6Id;
        }

        public IEnumerable<long> EachSquadId()
        {
            // Yields positive squad ids from slots 1 to 12 in order, using the same filter as
            // ExSquadIdList.
            if (Squad1Id > 0)
                yield return Squad1Id;
            if (Squad2Id > 0)
                yield return Squad2Id;
            if (Squad3Id > 0)
                yield return Squad3Id;
            if (Squad4Id > 0)
                yield return Squad4Id;
            if (Squad5Id > 0)
                yield return Squad5Id;
            if (Squad6Id > 0)
                yield return Squad6Id;
            if (Squad7Id > 0)
                yield return Squad7Id;
            if (Squad8Id > 0)
                yield return Squad8Id;
            if (Squad9Id > 0)
                yield return Squad9Id;
            if (Squad10Id > 0)
                yield return Squad10Id;
            if (Squad11Id > 0)
                yield return Squad11Id;
            if (Squad12Id > 0)
                yield return Squad12Id;
        }

        public IEnumerable<long> EachTeacherId()
        {
            // Yields positive teacher ids from slots 1 to 12 in order.
            if (Teacher1Id > 0)
                yield return Teacher1Id;
            if (Teacher2Id > 0)
                yield return Teacher2Id;
            if (Teacher3Id > 0)
                yield return Teacher3Id;
            if (Teacher4Id > 0)
                yield return Teacher4Id;
            if (Teacher5Id > 0)
                yield return Teacher5Id;
            if (Teacher6Id > 0)
                yield return Teacher6Id;
            if (Teacher7Id > 0)
                yield return Teacher7Id;
            if (Teacher8Id > 0)
                yield return Teacher8Id;
            if (Teacher9Id > 0)
                yield return Teacher9Id;
            if (Teacher10Id > 0)
                yield return Teacher10Id;
            if (Teacher11Id > 0)
                yield return Teacher11Id;
            if (Teacher12Id > 0)
                yield return Teacher12Id;
        }

        public IEnumerable<long> EachClassroomId()
        {
            // Yields positive classroom ids from slots 1 to 6.
            if (Classroom1Id > 0)
                yield return Classroom1Id;
            if (Classroom2Id > 0)
                yield return Classroom2Id;
            if (Classroom3Id > 0)
                yield return Classroom3Id;
            if (Classroom4Id > 0)
                yield return Classroom4Id;
            if (Classroom5Id > 0)
                yield return Classroom5Id;
            if (Classroom6Id > 0)
                yield return Classroom6Id;
        }

        public IEnumerable<long> EachResourceId()
        {
            // Yields positive resource ids from slots 1 to 6.
            if (Resource1Id > 0)
                yield return Resource1Id;
            if (Resource2Id > 0)
                yield return Resource2Id;
            if (Resource3Id > 0)
                yield return Resource3Id;
            if (Resource4Id > 0)
                yield return Resource4Id;
            if (Resource5Id > 0)
                yield return Resource5Id;
            if (Resource6Id > 0)
                yield return Resource6Id;
        }

        public IEnumerable<EntityIdf> EachEntity()
        {
            // Any CombinedKind other than the enum's zero value yields every linked id, grouped as
            // classrooms, resources, squads, subjects, then teachers.
            if (this.CombinedKind != default(LessonCombinedKind))
            {
                foreach (var id in this.EachClassroomId())
                    yield return new EntityIdf(typeof(EnVCClassroom), id);
                foreach (var id in this.EachResourceId())
                    yield return new EntityIdf(typeof(EnVCResource), id);
                foreach (var id in this.EachSquadId())
                    yield return new EntityIdf(typeof(EnVCSquad), id);
                foreach (var id in this.EachSubjectId())
                    yield return new EntityIdf(typeof(EnVCSubject), id);
                foreach (var id in this.EachTeacherId())
                    yield return new EntityIdf(typeof(EnVCTeacher), id);
                // Stops here so the slot-1 block below does not yield the first id of each kind a
                // second time.
                yield break;
            }
            // For the default kind, only slot 1 of each kind is yielded, in the same type order.
            // For example, Squad1Id=4 with Squad2Id=6 yields only squad 4.
            if (this.Classroom1Id > 0)
                yield return new EntityIdf(typeof(EnVCClassroom), this.Classroom1Id);
            if (this.Resource1Id > 0)
                yield return new EntityIdf(typeof(EnVCResource), this.Resource1Id);
            if (this.Squad1Id > 0)
                yield return new EntityIdf(typeof(EnVCSquad), this.Squad1Id);
            if (this.Subject1Id > 0)
                yield return new EntityIdf(typeof(EnVCSubject), this.Subject1Id);
            if (this.Teacher1Id > 0)
                yield return new EntityIdf(typeof(EnVCTeacher), this.Teacher1Id);
        }

        /// <summary>
        /// Runtime flag left out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsUpdate { get; set; }

        /// <summary>
        /// Shallow copy: number and string fields are independent, but AssemblageLessonIds is the
        /// same List object in both lessons, so changes to it show in both.
        /// </summary>
        public EnVCLesson Clone()
        {
            var en = this.MemberwiseClone() as EnVCLesson;
            return en;
        }

    }
}
