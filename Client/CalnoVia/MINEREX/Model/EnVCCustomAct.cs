/*
 * Persisted record of a custom placed act, mapped to table TVCCustomAct with F-prefixed column and
 * JSON names. Teachers are kept in twelve fixed slots, Teacher1Id to Teacher12Id. ExTeacherIdList,
 * TeacherCount and EachTeacherId all read those slots and treat any value at or below zero as
 * empty, and the ExTeacherIdList setter writes the slots back. Act, TheTypeText, OutAppId and Name
 * are left out of JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Model
{
    //课程安排
    [Serializable]
    [OrmEntity(TableName = "TVCCustomAct", FieldDefaultPrefix = "F")]
    public class EnVCCustomAct : ISlnEntity, IRootEntity
    {
        /// <summary>
        /// 教师列表
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public IList<long> ExTeacherIdList
        {
            // Builds a new list on every read by scanning slots 1 to 12 in order and skipping zero
            // or negative ids, so gaps close up. For example, Teacher1Id=5, Teacher2Id=0 and
            // Teacher3Id=9 give [5, 9]. Editing the returned list does not change the slots;
            // assign the property instead.
            get
            {
                var list = new List<long>();
                if (Teacher1Id > 0)
                {
                    list.Add(Teacher1Id);
                }
                if (Teacher2Id > 0)
                {
                    list.Add(Teacher2Id);
                }
                if (Teacher3Id > 0)
                {
                    list.Add(Teacher3Id);
                }
                if (Teacher4Id > 0)
                {
                    list.Add(Teacher4Id);
                }
                if (Teacher5Id > 0)
                {
                    list.Add(Teacher5Id);
                }
                if (Teacher6Id > 0)
                {
                    list.Add(Teacher6Id);
                }
                if (Teacher7Id > 0)
                {
                    list.Add(Teacher7Id);
                }
                if (Teacher8Id > 0)
                {
                    list.Add(Teacher8Id);
                }
                if (Teacher9Id > 0)
                {
                    list.Add(Teacher9Id);
                }
                if (Teacher10Id > 0)
                {
                    list.Add(Teacher10Id);
                }
                if (Teacher11Id > 0)
                {
                    list.Add(Teacher11Id);
                }
                if (Teacher12Id > 0)
                {
                    list.Add(Teacher12Id);
                }
                return list;
            }
            set
            {
                // Writes by position: entry i goes to slot i+1, and every slot past the list's end
                // is set to 0. A null value clears all twelve slots, and entries beyond the
                // twelfth are dropped. Reading and then writing back compacts gaps, so slots 5, 0,
                // 9 become 5, 9, 0.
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
        /// Counts positive slots with the same &gt;0 test, so it equals ExTeacherIdList.Count
        /// without building the list.
        /// </summary>
        [JsonIgnore]
        public int TeacherCount => (Teacher1Id > 0 ? 1 : 0) + (Teacher2Id > 0 ? 1 : 0) +
                                   (Teacher3Id > 0 ? 1 : 0) + (Teacher4Id > 0 ? 1 : 0) +
                                   (Teacher5Id > 0 ? 1 : 0) + (Teacher6Id > 0 ? 1 : 0) +
                                   (Teacher7Id > 0 ? 1 : 0) + (Teacher8Id > 0 ? 1 : 0) + (Teacher9Id > 0 ? 1 : 0) +
                                   (Teacher10Id > 0 ? 1 : 0) + (Teacher11Id > 0 ? 1 : 0) + (Teacher12Id > 0 ? 1 : 0);

        /// <summary>
        /// Linked act object, kept out of JSON and not mapped by the ORM attributes.
        /// </summary>
        [JsonIgnore]
        public EnVCLessonAct Act { get; set; }       

        /// <summary>
        /// Lazy form of ExTeacherIdList with the same slot order and &gt;0 filter. The slots are
        /// read during enumeration, so later slot changes show up in the next enumeration.
        /// </summary>
        public IEnumerable<long> EachTeacherId()
        {
            if (Teacher1Id > 0)
            {
                yield return Teacher1Id;
            }
            if (Teacher2Id > 0)
            {
                yield return Teacher2Id;
            }
            if (Teacher3Id > 0)
            {
                yield return Teacher3Id;
            }
            if (Teacher4Id > 0)
            {
                yield return Teacher4Id;
            }
            if (Teacher5Id > 0)
            {
                yield return Teacher5Id;
            }
            if (Teacher6Id > 0)
            {
                yield return Teacher6Id;
            }
            if (Teacher7Id > 0)
            {
                yield return Teacher7Id;
            }
            if (Teacher8Id > 0)
            {
                yield return Teacher8Id;
            }
            if (Teacher9Id > 0)
            {
                yield return Teacher9Id;
            }
            if (Teacher10Id > 0)
            {
                yield return Teacher10Id;
            }
            if (Teacher11Id > 0)
            {
                yield return Teacher11Id;
            }
            if (Teacher12Id > 0)
            {
                yield return Teacher12Id;
            }
        }

        /// <summary>
        /// 自增编号
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 课节编号
        /// </summary>
        [OrmValue, JsonProperty("FActId")]
        public long ActId { get; set; }

        /// <summary>
        /// 是否连堂
        /// </summary>
        [OrmValue, JsonProperty("FIsDblAct"), JsonConverter(typeof(BoolConverts))]
        public bool IsDblAct { get; set; }

        /// <summary>
        /// 课程编号
        /// </summary>
        [OrmValue, JsonProperty("FLessionId")]
        public long LessionId { get; set; }

        /// <summary>
        /// 科目一
        /// </summary>
        [OrmValue, JsonProperty("FSubject1Id")]
        public long Subject1Id { get; set; }

        /// <summary>
        /// 班级一
        /// </summary>
        [OrmValue, JsonProperty("FSquad1Id")]
        public long Squad1Id { get; set; }

        /// <summary>
        /// 教师一
        /// </summary>
        [OrmValue, JsonProperty("FTeacher1Id")]
        public long Teacher1Id { get; set; }
        /// <summary>
        /// 教师二
        /// </summary>
        [OrmValue, JsonProperty("FTeacher2Id")]
        public long Teacher2Id { get; set; }
        /// <summary>
        /// 教师三
        /// </summary>
        [OrmValue, JsonProperty("FTeacher3Id")]
        public long Teacher3Id { get; set; }
        /// <summary>
        /// 教师四
        /// </summary>
        [OrmValue, JsonProperty("FTeacher4Id")]
        public long Teacher4Id { get; set; }
        /// <summary>
        /// 教师五
        /// </summary>
        [OrmValue, JsonProperty("FTeacher5Id")]
        public long Teacher5Id { get; set; }
        /// <summary>
        /// 教师六
        /// </summary>
        [OrmValue, JsonProperty("FTeacher6Id")]
        public long Teacher6Id { get; set; }
        /// <summary>
        /// 教师七
        /// </summary>
        [OrmValue, JsonProperty("FTeacher7Id")]
        public long Teacher7Id { get; set; }
        /// <summary>
        /// 教师八
        /// </summary>
        [OrmValue, JsonProperty("FTeacher8Id")]
        public long Teacher8Id { get; set; }
        /// <summary>
        /// 教师九
        /// </summary>
        [OrmValue, JsonProperty("FTeacher9Id")]
        public long Teacher9Id { get; set; }
        /// <summary>
        /// 教师十
        /// </summary>
        [OrmValue, JsonProperty("FTeacher10Id")]
        public long Teacher10Id { get; set; }
        /// <summary>
        /// 教师十一
        /// </summary>
        [OrmValue, JsonProperty("FTeacher11Id")]
        public long Teacher11Id { get; set; }
        /// <summary>
        /// 教师十二
        /// </summary>
        [OrmValue, JsonProperty("FTeacher12Id")]
        public long Teacher12Id { get; set; }

        /// <summary>
        /// 教室一
        /// </summary>
        [OrmValue, JsonProperty("FClassroom1Id")]
        public long Classroom1Id { get; set; }

        /// <summary>
        /// //得到班级活动类型名
        /// </summary>
        [JsonIgnore]
        public string TheTypeText { get; }

        [OrmValue, JsonProperty("FSequence")]
        public string Sequence { get; set; }

        [JsonIgnore]
        public string OutAppId { get; }
        [JsonIgnore]
        public string Name { get; set; }
        /// <summary>
        /// MemberwiseClone copies fields one level deep. Ids and flags are independent in the copy,
        /// but Act still refers to the same EnVCLessonAct object.
        /// </summary>
        public EnVCCustomAct Clone()
        {
            return MemberwiseClone() as EnVCCustomAct;
        }
    }
}
