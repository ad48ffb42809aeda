/*
 * Records one time-cell rule for a single entity in a solution: the entity's type name and id, the
 * cell as the integer TimeValue, the AbsRule applied there and a remark. It is mapped to table
 * TVCEntityTimeAbsRule with F-prefixed JSON keys. Time decodes TimeValue on demand but is neither
 * mapped nor serialized, so only the integer is persisted.
 */
using System;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using TorsaRen.Framework.ORM;
using Newtonsoft.Json;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 实体时间禁排
    /// </summary>
    [OrmEntity(TableName = "TVCEntityTimeAbsRule", FieldDefaultPrefix = "F")]
    public class EnVCEntityTimeAbsRule : ISlnEntity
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
        /// 类型
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FKind")]
        public EntityTimeCellKind Kind { get; set; }
        
        /// <summary>
        /// 对象类型名称 - 空为主校区 CampusTime
        /// </summary>
        [OrmValue(Index = true, InterdictNull=true), JsonProperty("FEntityTypeName")]
        public string EntityTypeName
        {
            // This is a plain auto-property, so nothing here rejects null or empty. The
            // InterdictNull flag on the mapping attribute is the only marker of that rule.
            get;
            set;
        }

        /// <summary>
        /// 对象编号 - 主校区为0
        /// </summary>
        [OrmValue(Index = true, InterdictNull = true), JsonProperty("FEntityId")]
        public long EntityId
        {
            // Nothing ties this id to EntityTypeName, and zero is accepted like any other value.
            get;
            set;
        }

        /// <summary>
        /// 时间值 - 时间表为(周开始年*100+年中周)*1000+星期*10+第几节
        /// </summary>
        [OrmValue, JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }

        /// <summary>
        /// 时间单元类型
        /// </summary>
        [OrmValue(InterdictNull=true), JsonProperty("FRuleValue")]
        public AbsRule RuleValue { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [OrmValue, JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// 所属时间
        /// </summary>
        [JsonIgnore]
        public VcTime Time
        {
            get
            {
                // A new VcTime is built from TimeValue on every read, so changes to the returned
                // object are not written back. Set TimeValue to move the rule to another cell.
                return new VcTime(TimeValue);
            }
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
        public EnVCEntityTimeAbsRule Clone()
        {
            // This shallow copy keeps AutoId, so it still names the same row until the key is
            // changed.
            return MemberwiseClone() as EnVCEntityTimeAbsRule;
        }
    }
}
