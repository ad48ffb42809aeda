/*
 * Stores a rule pairing two grade lessons of one solution, referenced by GradeLesson1Id and
 * GradeLesson2Id. It carries flags for sequence and nearness, a RuleResponse level, a remark, a
 * name and a text sort key, and is mapped to table TVCGroupOfLsnSeries. As a root entity it offers
 * a fixed type label for grid display. Its OutAppId has no setter and always returns null, so this
 * record never has an external id and never emits one in JSON.
 */
using System;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 课务序列组
    /// </summary>
    [OrmEntity(TableName = "TVCGroupOfLsnSeries", FieldDefaultPrefix = "F")]
    [Serializable]
    public class EnVCGroupOfLsnSeries : IRootEntity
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
        /// 外部系统编号
        /// </summary>
        [JsonIgnore]
        [JsonProperty("FOutAppId")]
        public string OutAppId { get { return null; } }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Width = 150, Size = 40), JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40), JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 根实体类型的友好文本
        /// </summary>
        [JsonIgnore, GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "课务序列"; } }

        /// <summary>
        /// 课务序列成员 - 课务一编号
        /// </summary>
        [OrmValue, JsonProperty("FGradeLesson1Id")]
        public long GradeLesson1Id { get; set; }

        /// <summary>
        /// 课务序列成员 - 课务二编号
        /// </summary>
        [OrmValue, JsonProperty("FGradeLesson2Id")]
        public long GradeLesson2Id { get; set; }

        /// <summary>
        /// 是序列
        /// </summary>
        [OrmValue, JsonProperty("FIsSequence"), JsonConverter(typeof(BoolConvert))]
        public bool IsSequence { get; set; }

        /// <summary>
        /// 临近 - 是序列时保存，包含跨主场所临近
        /// </summary>
        [OrmValue, JsonProperty("FIsNear"), JsonConverter(typeof(BoolConvert))]
        public bool IsNear { get; set; }

        /// <summary>
        /// 规则的反馈（关闭、警告、阻止排课）
        /// </summary>
        [OrmValue, JsonProperty("FResponse")]
        public RuleResponse Response { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [OrmValue(Title = "备注", Size = 50), JsonProperty("FRemark")]
        public string Remark { get; set; }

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
        public EnVCGroupOfLsnSeries Clone()
        {
            // MemberwiseClone gives a shallow copy. Every stored field is a number, bool, string
            // or the Response value, so the copy can be edited on its own. AutoId is copied as
            // well, so the copy keeps the original's primary key unless that is changed before
            // saving.
            return MemberwiseClone() as EnVCGroupOfLsnSeries;
        }
    }
}
