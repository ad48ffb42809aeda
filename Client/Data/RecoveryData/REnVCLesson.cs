/*
 * Holds one lesson row as a flat set of fixed, numbered slots: six subject, twelve squad, twelve
 * teacher, six classroom and six resource ids. The class maps that row both to an ORM table and to
 * JSON under F-prefixed names. The Ex...IdList properties, the ...Count properties and the
 * Each...Id iterators all read those same slots, and each treats a value of zero or below as an
 * empty slot, so they agree on which ids are present. EachEntity builds on the iterators to turn
 * the slots into typed entity references, and Clone makes a field-by-field copy. Only the class's
 * own properties are shared, and no call order is required.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.ORM;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Data.RecoveryData
{
    /// <summary>
    /// Every JsonProperty name below is the F prefix plus the property name, written as a fixed
    /// string, so renaming a C# property does not change its JSON key unless that string is edited
    /// too.
    /// </summary>
    [Serializable]
    [OrmEntity(TableName = "TVCLesson", FieldDefaultPrefix = "F")]
    public class REnVCLesson : ISlnEntity
    {
        #region 数据库字段

        [OrmValue]
        [JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// Marked Index = true; it is the only property in this class given that flag.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId
        {
            get;
            set;
        }

        /// <summary>
        /// LessonCategoryName below refers to this property by the string "LessonCategoryId", so
        /// renaming this property means updating that string as well.
        /// </summary>
        [OrmJoinKey(JoinToEntity = typeof (EnVCLessonCategory))]
        [JsonProperty("FLessonCategoryId")]
        public long LessonCategoryId { get; set; }


        /// <summary>
        /// Declared as a join value: LessonCategoryId is named as its key and Name on the joined
        /// EnVCLessonCategory as its source, and it carries no OrmValue attribute of its own.
        /// </summary>
        [OrmJoinValue(JoinKeyPropertyName = "LessonCategoryId", JoinToPropertyName = "Name")]
        [JsonProperty("FLessonCategoryName")]
        public string LessonCategoryName { get; set; }

        /// <summary>
        /// Unlike the properties around it, this one carries only a JSON name and no Orm attribute.
        /// </summary>
        [JsonProperty("FRefGradeId")]
        public long RefGradeId { get; set; }

        [OrmValue]
        [JsonProperty("FGradeLessonId")]
        public long GradeLessonId
        {
            get;
            set;
        }

        /// <summary>
        /// EachEntity reads this value to decide whether every slot or only slot 1 of each category
        /// is reported; the enum's default (zero) value selects the slot-1-only path.
        /// </summary>
        [OrmValue(InterdictNull = true)]
        [JsonProperty("FCombinedKind")]
        public LessonCombinedKind CombinedKind
        {
            get;
            set;
        }

        /// <summary>
        /// InterdictNull is set here, on DblLessonActCount and on CombinedKind. All three are value
        /// types, so a C# instance always holds a number for them.
        /// </summary>
        [OrmValue(InterdictNull = true)]
        [JsonProperty("FLessonActCount")]
        public int LessonActCount
        {
            get;
            set;
        }

        [OrmValue(InterdictNull = true)]
        [JsonProperty("FDblLessonActCount")]
        public int DblLessonActCount
        {
            get;
            set;
        }

        [OrmValue(Size = 40)]
        [JsonProperty("FGroupForBalance")]
        public string GroupForBalance
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FLessonAlias")]
        public string LessonAlias
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSequence")]
        public string Sequence
        {
            get;
            set;
        }

        [OrmValue(Size = 50)]
        [JsonProperty("FRemark")]
        public string Remark
        {
            get;
            set;
        }

        /// <summary>
        /// This value is read and written through BoolConvert instead of Newtonsoft's default bool
        /// handling.
        /// </summary>
        [OrmValue]
        [JsonProperty("FIsOutOfSync")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsOutOfSync
        {
            get;
            set;
        }

        /// <summary>
        /// Subject slots 1 to 6 are read in ascending order, and a value of 0 or less counts as
        /// empty in every list, count and iterator below. So a gap, such as Subject1Id = 0 and
        /// Subject2Id = 8, yields just [8].
        /// </summary>
        [OrmValue]
        [JsonProperty("FSubject1Id")]
        public long Subject1Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSubject2Id")]
        public long Subject2Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSubject3Id")]
        public long Subject3Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSubject4Id")]
        public long Subject4Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSubject5Id")]
        public long Subject5Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSubject6Id")]
        public long Subject6Id
        {
            get;
            set;
        }

        /// <summary>
        /// No list, count or iterator in this class reads these six string slots.
        /// </summary>
        [OrmValue]
        [JsonProperty("FDelamination1")]
        public string Delamination1
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FDelamination2")]
        public string Delamination2
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FDelamination3")]
        public string Delamination3
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FDelamination4")]
        public string Delamination4
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FDelamination5")]
        public string Delamination5
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FDelamination6")]
        public string Delamination6
        {
            get;
            set;
        }

        /// <summary>
        /// Squad slots 1 to 12 are the largest group, matched only by the teacher slots.
        /// ExSquadIdList's setter can fill at most these twelve.
        /// </summary>
        [OrmValue]
        [JsonProperty("FSquad1Id")]
        public long Squad1Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad2Id")]
        public long Squad2Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad3Id")]
        public long Squad3Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad4Id")]
        public long Squad4Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad5Id")]
        public long Squad5Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad6Id")]
        public long Squad6Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad7Id")]
        public long Squad7Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad8Id")]
        public long Squad8Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad9Id")]
        public long Squad9Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad10Id")]
        public long Squad10Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad11Id")]
        public long Squad11Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FSquad12Id")]
        public long Squad12Id
        {
            get;
            set;
        }

        /// <summary>
        /// The twelve teacher slots are handled exactly like the squad slots: only positive values
        /// are read, in slot order.
        /// </summary>
        [OrmValue]
        [JsonProperty("FTeacher1Id")]
        public long Teacher1Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher2Id")]
        public long Teacher2Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher3Id")]
        public long Teacher3Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher4Id")]
        public long Teacher4Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher5Id")]
        public long Teacher5Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher6Id")]
        public long Teacher6Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher7Id")]
        public long Teacher7Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher8Id")]
        public long Teacher8Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher9Id")]
        public long Teacher9Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher10Id")]
        public long Teacher10Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher11Id")]
        public long Teacher11Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FTeacher12Id")]
        public long Teacher12Id
        {
            get;
            set;
        }

        /// <summary>
        /// EachEntity yields the six classroom slots first, ahead of resources, squads, subjects
        /// and teachers.
        /// </summary>
        [OrmValue]
        [JsonProperty("FClassroom1Id")]
        public long Classroom1Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FClassroom2Id")]
        public long Classroom2Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FClassroom3Id")]
        public long Classroom3Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FClassroom4Id")]
        public long Classroom4Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FClassroom5Id")]
        public long Classroom5Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FClassroom6Id")]
        public long Classroom6Id
        {
            get;
            set;
        }

        /// <summary>
        /// The six resource slots are read and written in the same positional way as the classroom
        /// slots.
        /// </summary>
        [OrmValue]
        [JsonProperty("FResource1Id")]
        public long Resource1Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FResource2Id")]
        public long Resource2Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FResource3Id")]
        public long Resource3Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FResource4Id")]
        public long Resource4Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FResource5Id")]
        public long Resource5Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FResource6Id")]
        public long Resource6Id
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FActTimeList")]
        public string ActTimeList
        {
            get;
            set;
        }

        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        #endregion

        #region 外部数据

        /// <summary>
        /// Builds a new List from the positive squad slots, in slot order, on every read. Adding to
        /// or removing from the returned list does not change the entity; assign a list back to
        /// store changes. XmlIgnore keeps this derived view out of XmlSerializer output, while the
        /// twelve slots remain the stored form.
        /// </summary>
        [XmlIgnore]
        public IList<long> ExSquadIdList
        {
            get
            {
                var res = new List<long>();
                // Example: Squad1Id = 3, Squad2Id = 0, Squad3Id = 5 gives [3, 5]. The empty slot
                // is skipped rather than kept as 0, so a list index need not match its slot
                // number.
                if (Squad1Id > 0) res.Add(Squad1Id);
                if (Squad2Id > 0) res.Add(Squad2Id);
                if (Squad3Id > 0) res.Add(Squad3Id);
                if (Squad4Id > 0) res.Add(Squad4Id);
                if (Squad5Id > 0) res.Add(Squad5Id);
                if (Squad6Id > 0) res.Add(Squad6Id);
                if (Squad7Id > 0) res.Add(Squad7Id);
                if (Squad8Id > 0) res.Add(Squad8Id);
                if (Squad9Id > 0) res.Add(Squad9Id);
                if (Squad10Id > 0) res.Add(Squad10Id);
                if (Squad11Id > 0) res.Add(Squad11Id);
                if (Squad12Id > 0) res.Add(Squad12Id);
                return res;
            }
            set
            {
                // Assignment is positional and overwrites all twelve slots. Item i goes to slot
                // i+1, slots past the list's end become 0, a null list clears them all, and items
                // past the twelfth are dropped. Writing [4, 0, 6] stores 0 in Squad2Id, so reading
                // back returns only [4, 6]. Non-positive items are stored but never read back.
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
        /// Uses the same read and write scheme as ExSquadIdList over the six subject slots: a new
        /// filtered list on read, and a positional overwrite on write that ignores anything past
        /// the sixth item.
        /// </summary>
        [XmlIgnore]
        public IList<long> ExSubjectIdList
        {
            get
            {
                var res = new List<long>();
                if (Subject1Id > 0) res.Add(Subject1Id);
                if (Subject2Id > 0) res.Add(Subject2Id);
                if (Subject3Id > 0) res.Add(Subject3Id);
                if (Subject4Id > 0) res.Add(Subject4Id);
                if (Subject5Id > 0) res.Add(Subject5Id);
                if (Subject6Id > 0) res.Add(Subject6Id);
                return res;
            }
            set
            {
                Subject1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Subject2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Subject3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Subject4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Subject5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Subject6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }

        /// <summary>
        /// Uses the same scheme over the twelve teacher slots. For example, assigning a 13-item
        /// list stores the first twelve items and discards the last.
        /// </summary>
        [XmlIgnore]
        public IList<long> ExTeacherIdList
        {
            get
            {
                List<long> res = new List<long>();
                if (Teacher1Id > 0) res.Add(Teacher1Id);
                if (Teacher2Id > 0) res.Add(Teacher2Id);
                if (Teacher3Id > 0) res.Add(Teacher3Id);
                if (Teacher4Id > 0) res.Add(Teacher4Id);
                if (Teacher5Id > 0) res.Add(Teacher5Id);
                if (Teacher6Id > 0) res.Add(Teacher6Id);
                if (Teacher7Id > 0) res.Add(Teacher7Id);
                if (Teacher8Id > 0) res.Add(Teacher8Id);
                if (Teacher9Id > 0) res.Add(Teacher9Id);
                if (Teacher10Id > 0) res.Add(Teacher10Id);
                if (Teacher11Id > 0) res.Add(Teacher11Id);
                if (Teacher12Id > 0) res.Add(Teacher12Id);
                return res;
            }
            set
            {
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
        /// Uses the same scheme over the six classroom slots. Assigning an empty list sets all six
        /// to 0, just as null does.
        /// </summary>
        [XmlIgnore]
        public IList<long> ExClassroomIdList
        {
            get
            {
                var res = new List<long>();
                if (Classroom1Id > 0) res.Add(Classroom1Id);
                if (Classroom2Id > 0) res.Add(Classroom2Id);
                if (Classroom3Id > 0) res.Add(Classroom3Id);
                if (Classroom4Id > 0) res.Add(Classroom4Id);
                if (Classroom5Id > 0) res.Add(Classroom5Id);
                if (Classroom6Id > 0) res.Add(Classroom6Id);
                return res;
            }
            set
            {
                Classroom1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Classroom2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Classroom3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Classroom4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Classroom5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Classroom6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }

        /// <summary>
        /// Uses the same scheme over the six resource slots, so the getter's result holds between 0
        /// and 6 items.
        /// </summary>
        [XmlIgnore]
        public IList<long> ExResourceIdList
        {
            get
            {
                var res = new List<long>();
                if (Resource1Id > 0) res.Add(Resource1Id);
                if (Resource2Id > 0) res.Add(Resource2Id);
                if (Resource3Id > 0) res.Add(Resource3Id);
                if (Resource4Id > 0) res.Add(Resource4Id);
                if (Resource5Id > 0) res.Add(Resource5Id);
                if (Resource6Id > 0) res.Add(Resource6Id);
                return res;
            }
            set
            {
                Resource1Id = value != null && value.Count >= 1 ? value[0] : 0;
                Resource2Id = value != null && value.Count >= 2 ? value[1] : 0;
                Resource3Id = value != null && value.Count >= 3 ? value[2] : 0;
                Resource4Id = value != null && value.Count >= 4 ? value[3] : 0;
                Resource5Id = value != null && value.Count >= 5 ? value[4] : 0;
                Resource6Id = value != null && value.Count >= 6 ? value[5] : 0;
            }
        }

        #endregion

        #region 附加属性

        /// <summary>
        /// Counts the slots holding a positive id, so it equals ExSubjectIdList.Count and the
        /// number of items EachSubjectId yields. Example: subjects 7, 0, 9, 0, 0, 0 give 2.
        /// </summary>
        public int SubjectCount => (Subject1Id > 0 ? 1 : 0) + (Subject2Id > 0 ? 1 : 0) + (Subject3Id > 0 ? 1 : 0) +
                                   (Subject4Id > 0 ? 1 : 0) + (Subject5Id > 0 ? 1 : 0) +
                                   (Subject6Id > 0 ? 1 : 0);

        /// <summary>
        /// Gives the same positive-slot count over the twelve squads, from 0 to 12, without
        /// building a list as ExSquadIdList does.
        /// </summary>
        public int SquadCount => (Squad1Id > 0 ? 1 : 0) + (Squad2Id > 0 ? 1 : 0) + (Squad3Id > 0 ? 1 : 0) +
                                 (Squad4Id > 0 ? 1 : 0) + (Squad5Id > 0 ? 1 : 0) + (Squad6Id > 0 ? 1 : 0) +
                                 (Squad7Id > 0 ? 1 : 0) + (Squad8Id > 0 ? 1 : 0) + (Squad9Id > 0 ? 1 : 0) +
                                 (Squad10Id > 0 ? 1 : 0) + (Squad11Id > 0 ? 1 : 0) + (Squad12Id > 0 ? 1 : 0);

        /// <summary>
        /// Gives the same positive-slot count over the twelve teacher slots, matching
        /// ExTeacherIdList.Count.
        /// </summary>
        public int TeacherCount => (Teacher1Id > 0 ? 1 : 0) + (Teacher2Id > 0 ? 1 : 0) + (Teacher3Id > 0 ? 1 : 0) +
                                   (Teacher4Id > 0 ? 1 : 0) + (Teacher5Id > 0 ? 1 : 0) + (Teacher6Id > 0 ? 1 : 0) +
                                   (Teacher7Id > 0 ? 1 : 0) + (Teacher8Id > 0 ? 1 : 0) + (Teacher9Id > 0 ? 1 : 0) +
                                   (Teacher10Id > 0 ? 1 : 0) + (Teacher11Id > 0 ? 1 : 0) + (Teacher12Id > 0 ? 1 : 0);

        /// <summary>
        /// Gives the same positive-slot count over the six classroom slots, matching
        /// ExClassroomIdList.Count.
        /// </summary>
        public int ClassroomCount => (Classroom1Id > 0 ? 1 : 0) + (Classroom2Id > 0 ? 1 : 0) +
                                     (Classroom3Id > 0 ? 1 : 0) + (Classroom4Id > 0 ? 1 : 0) +
                                     (Classroom5Id > 0 ? 1 : 0) + (Classroom6Id > 0 ? 1 : 0);

        /// <summary>
        /// Gives the same positive-slot count over the six resource slots, matching
        /// ExResourceIdList.Count.
        /// </summary>
        public int ResourceCount => (Resource1Id > 0 ? 1 : 0) + (Resource2Id > 0 ? 1 : 0) + (Resource3Id > 0 ? 1 : 0) +
                                    (Resource4Id > 0 ? 1 : 0) + (Resource5Id > 0 ? 1 : 0) + (Resource6Id > 0 ? 1 : 0);

        #endregion

        #region public Functions

        /// <summary>
        /// This iterator is lazy: the slots are read when the sequence is enumerated, not when the
        /// method is called, so changes made between the call and the loop are seen. It yields only
        /// positive ids, in slot order.
        /// </summary>
        public IEnumerable<long> EachSubjectId()
        {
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

        /// <summary>
        /// Walks the twelve squad slots in the same lazy, positive-only way; enumerating twice
        /// reads the slots twice.
        /// </summary>
        public IEnumerable<long> EachSquadId()
        {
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

        /// <summary>
        /// Walks the twelve teacher slots in the same lazy, positive-only way, in slot order.
        /// </summary>
        public IEnumerable<long> EachTeacherId()
        {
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

        /// <summary>
        /// Walks the six classroom slots in the same lazy, positive-only way.
        /// </summary>
        public IEnumerable<long> EachClassroomId()
        {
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

        /// <summary>
        /// Walks the six resource slots in the same lazy, positive-only way.
        /// </summary>
        public IEnumerable<long> EachResourceId()
        {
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

        /// <summary>
        /// Lists each id this lesson references as an EntityIdf paired with its entity type, in a
        /// fixed category order: classroom, resource, squad, subject, teacher. Like the Each...Id
        /// iterators it calls, it is lazy, so CombinedKind and the slots are read at enumeration
        /// time.
        /// </summary>
        public IEnumerable<EntityIdf> EachEntity()
        {
            // A non-default CombinedKind reports every positive slot in each category. For
            // example, Teacher1Id = 2 and Teacher2Id = 5 yield two teacher references.
            if (CombinedKind != default(LessonCombinedKind))
            {
                foreach (var y in EachClassroomId())
                {
                    yield return new EntityIdf(typeof (EnVCClassroom), y);
                }

                foreach (var y in EachResourceId())
                {
                    yield return new EntityIdf(typeof (EnVCResource), y);
                }

                foreach (var y in EachSquadId())
                {
                    yield return new EntityIdf(typeof (EnVCSquad), y);
                }

                foreach (var y in EachSubjectId())
                {
                    yield return new EntityIdf(typeof (EnVCSubject), y);
                }

                foreach (var y in EachTeacherId())
                {
                    yield return new EntityIdf(typeof (EnVCTeacher), y);
                }
            }
            else
            {
                // With the default CombinedKind, only slot 1 of each category is checked, so ids
                // in higher slots are not reported. For example, Squad1Id = 0 with Squad2Id = 9
                // yields no squad at all. At most five references come out on this path.
                if (Classroom1Id > 0)
                    yield return new EntityIdf(typeof (EnVCClassroom), Classroom1Id);

                if (Resource1Id > 0)
                    yield return new EntityIdf(typeof (EnVCResource), Resource1Id);

                if (Squad1Id > 0)
                    yield return new EntityIdf(typeof (EnVCSquad), Squad1Id);

                if (Subject1Id > 0)
                    yield return new EntityIdf(typeof (EnVCSubject), Subject1Id);

                if (Teacher1Id > 0)
                    yield return new EntityIdf(typeof (EnVCTeacher), Teacher1Id);
            }
        }

        /// <summary>
        /// Returns a shallow copy. Every property here is a value type, an enum or an immutable
        /// string, so the copy's slots can be changed without touching the source.
        /// </summary>
        public REnVCLesson Clone()
        {
            // MemberwiseClone keeps the runtime type, so the as cast does not produce null here.
            return MemberwiseClone() as REnVCLesson;
        }

        #endregion
    }
}
