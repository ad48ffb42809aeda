/*
 * Defines a rule record stored in table TVCEntityCombTimeAbsRule that ties two entities to a time
 * value and an AbsRule value. Each entity is stored flat as a type name plus an id, within the
 * rule's solution. Entity1 and Entity2 rebuild EntityIdf objects from those columns, and Time
 * rebuilds a VcTime from TimeValue, each time they are read. Unlike the area and venue records,
 * this class carries no Serializable attribute.
 */
using System;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// K12时间排斥规则
    /// </summary>
    [OrmEntity(TableName = "TVCEntityCombTimeAbsRule", FieldDefaultPrefix = "F")]
    public class EnVCEntityCombTimeAbsRule : ISlnEntity
    {
        #region 属性

        /// <summary>
        /// Primary key of the rule row.
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
        public Int64 AutoId
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public Int64 SolutionId
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FKind")]
        public Int32 Kind
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FEntity1TypeName")]
        public string Entity1TypeName
        {
            get;
            set;
        }
        /// <summary>
        /// Together with Entity1TypeName, this names the first entity; both columns are indexed.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FEntity1Id")]
        public Int64 Entity1Id
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FEntity2TypeName")]
        public string Entity2TypeName
        {
            get;
            set;
        }
        [OrmValue(Index = true)]
        [JsonProperty("FEntity2Id")]
        public Int64 Entity2Id
        {
            get;
            set;
        }
        /// <summary>
        /// The raw stored number; the Time property below wraps it.
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeValue")]
        public Int32 TimeValue
        {
            get;
            set;
        }
        [OrmValue(InterdictNull = true)]
        [JsonProperty("FRuleValue")]   
        public AbsRule RuleValue
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FRemark")]
        public string Remark
        {
            get;
            set;
        }
        /// <summary>
        /// 类新建时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FcTime")]
        public Int64 cTime
        {
            get;
            set;
        }
        [OrmValue]
        [JsonProperty("FmTime")]
        public Int64 mTime
        {
            get;
            set;
        }

        [JsonIgnore]
        public VcTime Time
        {
            get
            {
                // Each read builds a new VcTime, so changing the returned value never changes
                // TimeValue; set TimeValue to change the rule's time.
                return new VcTime(this.TimeValue);
            }
        }

        [JsonIgnore]
        public EntityIdf Entity1
        {
            get
            {
                // Builds a new identifier on every read and copies the rule's SolutionId into it;
                // editing the result does not write back to Entity1TypeName or Entity1Id.
                return new EntityIdf()
                {
                    SolutionId = this.SolutionId,
                    EntityTypeName = this.Entity1TypeName,
                    EntityId = this.Entity1Id,
                };
            }
        }
        [JsonIgnore]
        public EntityIdf Entity2
        {
            get
            {
                // Same as Entity1, but built from the second pair of columns.
                return new EntityIdf()
                {
                    SolutionId = this.SolutionId,
                    EntityTypeName = this.Entity2TypeName,
                    EntityId = this.Entity2Id,
                };
            }
        }

        #endregion
        #region 方法

        /// <summary>
        /// 克隆
        /// </summary>
        public EnVCEntityCombTimeAbsRule Clone()
        {
            // Shallow copy; RuleValue is copied as a reference, so if AbsRule is a reference type
            // both rules share the same object.
            return this.MemberwiseClone() as EnVCEntityCombTimeAbsRule;
        }
        #endregion
    }
}
