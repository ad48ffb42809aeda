/*
 * Holds a directed link between two entities of one solution. It stores a kind, plus a type name
 * and id for each end, and is mapped to table TVCEntityRelation with F-prefixed JSON keys. From
 * and To build a fresh EntityIdf for each end on every read, adding the shared SolutionId. They
 * have no setter and are left out of JSON, so editing a returned EntityIdf never changes the
 * relation. Clone gives a separate copy to edit instead.
 */
using System;
using TorsaRen;
using TorsaRen.Extend;
using System.Xml.Serialization;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 解决方案实例 - 实体关系
    /// </summary>
    [OrmEntity(TableName = "TVCEntityRelation", FieldDefaultPrefix = "F")]
    public class EnVCEntityRelation : ISlnEntity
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
        public EntityRelationKind Kind { get; set; }

        /// <summary>
        /// 源实体名称
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FFromEntityTypeName")]
        public string FromEntityTypeName { get; set; }

        /// <summary>
        /// 源实体编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FFromEntityId")]
        public long FromEntityId { get; set; }

        /// <summary>
        /// 目标实体名称
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FToEntityTypeName")]
        public string ToEntityTypeName { get; set; }

        /// <summary>
        /// 目标实体编号
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FToEntityId")]
        public long ToEntityId { get; set; }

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
        /// 起点标识
        /// </summary>
        [JsonIgnore]
        public EntityIdf From { get { return new EntityIdf { SolutionId = SolutionId, EntityTypeName = FromEntityTypeName, EntityId = FromEntityId }; } }

        /// <summary>
        /// 目标标识
        /// </summary>
        [JsonIgnore]
        public EntityIdf To { get { return new EntityIdf { SolutionId = SolutionId, EntityTypeName = ToEntityTypeName, EntityId = ToEntityId }; } }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public EnVCEntityRelation Clone()
        {
            // MemberwiseClone copies each field as it stands. The ids and names are numbers and
            // immutable strings, so reassigning them on the copy leaves the original untouched,
            // and Kind is copied as whatever value it holds. The cast cannot fail, because the
            // copy has the runtime type of this instance.
            return MemberwiseClone() as EnVCEntityRelation;
        }
    }
}
