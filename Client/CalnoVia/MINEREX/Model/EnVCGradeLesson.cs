using System;
using System.Collections.Generic;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 年级专业课务
    /// </summary>
    [OrmEntity(TableName = "TVCGradeLesson", FieldDefaultPrefix = "F")]
    [Serializable]
    public class EnVCGradeLesson : ISlnEntity
    {
        /// <summary>
        /// 通用自增主键
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 所属解决方案编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 课务类别编号
        /// </summary>
        [OrmJoinKey(JoinToEntity = typeof(EnVCLessonCategory))]
        [JsonProperty("FLessonCategoryId")]
        public long LessonCategoryId { get; set; }

        /// <summary>
        /// 课务类别名称 - 连接
        /// </summary>
        [OrmJoinValue(JoinKeyPropertyName = "LessonCategoryId", JoinToPropertyName = "Name")]
        [JsonIgnore, JsonProperty("FLessonCategoryName")]
        public string LessonCategoryName { get; set; }

        /// <summary>
        /// 年级编号
        /// </summary>
        [OrmValue, JsonProperty("FGradeId")]
        public long GradeId { get; set; }

        /// <summary>
        /// 科目编号
        /// </summary>
        [OrmValue, JsonProperty("FSubjectId")]
        public long SubjectId { get; set; }

        /// <summary>
        /// 脱离主干同步的体质（即行政班走班）
        /// </summary>
        [OrmValue, JsonProperty("FIsOutOfSync"), JsonConverter(typeof(BoolConverts))]
        public bool IsOutOfSync { get; set; }

        /// <summary>
        /// 每周课次数
        /// </summary>
        [OrmValue, JsonProperty("FLessonActCount")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 每周2节课的次数（在活动数之内）
        /// </summary>
        [OrmValue, JsonProperty("FDblLessonActCount")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 平衡分组名称
        /// </summary>
        [OrmValue(Size = 40), JsonProperty("FGroupForBalance")]
        public string GroupForBalance { get; set; }

        /// <summary>
        /// 单双周
        /// </summary>
        [OrmValue, JsonProperty("FOddEvenWeek")]
        public TimeOddEven OddEvenWeek { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonIgnore]
        public string Remark
        {
            // JsonIgnore keeps Remark out of the JSON form, and unlike the stored fields it
            // carries no OrmValue mark.
            get;
            set;
        }

        #region ISlnEntity 成员

        /// <summary>
        /// 创建时间
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public long cTime { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCGradeLesson Clone()
        {
            // Shallow copy: the Grade, Subject and TeacherIds references are shared. Adding a
            // teacher id to the copy's list also changes the original's list.
            return MemberwiseClone() as EnVCGradeLesson;
        }

        #region 自定义代码

        /// <summary>
        /// 扩展 -年级专业
        /// </summary>
        [JsonIgnore]
        public EnVCGrade Grade { get; set; }

        /// <summary>
        /// 扩展 -科目
        /// </summary>
        [JsonIgnore]
        public EnVCSubject Subject { get; set; }

        /// <summary>
        /// 扩展 -教师编号集合
        /// </summary>
        [JsonIgnore]
        public IList<long> TeacherIds { get; set; }

        /// <summary>
        /// 扩展 - 课务编号
        /// </summary>
        [JsonIgnore]
        public long LessonId { get; set; }

        /// <summary>
        /// 初始化平衡分组
        /// </summary>
        public void InitDefaultGroupBalance()
        {
            // Only a null or empty name is filled; a name already set is kept. The default joins
            // subject and weekly count, e.g. SubjectId 12 with LessonActCount 5 gives "12_5". It
            // is fixed when set and does not follow later changes to either field.
            if (string.IsNullOrEmpty(GroupForBalance))
                GroupForBalance = SubjectId + "_" + LessonActCount;
        }

        /// <summary>
        /// 取平衡分组名称非默认生成 -大于40长度
        /// </summary>
        /// <returns></returns>
        public string GetNoDefaultGroupBalance()
        {
            // A name equal to the current default counts as generated and gives "". A null
            // GroupForBalance gives null. After LessonActCount changes, an old default such as
            // "12_5" no longer matches and is returned as if set by hand.
            if (GroupForBalance == SubjectId + "_" + LessonActCount)
                return "";
            return GroupForBalance;
        }
        #endregion
    }

    #region 扩展
    /// <summary>
    /// 解决方案实例 - 年级专业课务 -管理扩展类
    /// </summary>
    public class EnVCGradeLessonEx : EnVCGradeLesson
    {
        /// <summary>
        /// 扩展 -序列名称
        /// </summary>
        public string ExSequence { get; set; }

        /// <summary>
        /// 扩展 -课务集合 - 连堂
        /// </summary>
        public List<EnVCLesson> ExItems { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public EnVCGradeLessonEx()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="value"></param>
        public EnVCGradeLessonEx(EnVCGradeLesson value)
        {
            TorsaRen.Extend.ExClone.CopyProperty(value, this);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public new EnVCGradeLessonEx Clone()
        {
            // The memberwise copy shares TeacherIds, Grade and Subject; only ExItems is rebuilt
            // below. Clone is hidden with new, so calling it through an EnVCGradeLesson reference
            // runs the base method, which shares ExItems.
            EnVCGradeLessonEx retV = MemberwiseClone() as EnVCGradeLessonEx;
            if (ExItems != null)
            {
                // Each lesson is cloned into a new list, so edits to the copy's lessons stay off
                // the original. A null ExItems stays null.
                retV.ExItems = new List<EnVCLesson>();
                foreach (EnVCLesson en in ExItems)
                    retV.ExItems.Add(en.Clone());
            }

            return retV;
        }
    }
    #endregion
}
