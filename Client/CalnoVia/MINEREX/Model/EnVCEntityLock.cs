/*
 * Defines a record stored in table TVCEntityLock that names one entity by type name and id within
 * a solution, with create and modify times. The EntityIdf property rebuilds that identifier from
 * the three columns, and Clone gives a shallow copy.
 */
using System;
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
namespace CalnoVia.MINEREX.Model
{
    [OrmEntity(TableName = "TVCEntityLock", FieldDefaultPrefix = "F")]
    public class EnVCEntityLock : ISlnEntity
    {
        #region 属性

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
        [JsonProperty("FEntityTypeName")]
        public string EntityTypeName
        {
            get;
            set;
        }
        /// <summary>
        /// Together with EntityTypeName, this names the entity; both columns are indexed.
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FEntityId")]
        public Int64 EntityId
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
        public EntityIdf EntityIdf
        {
            get
            {
                // A new identifier is built on every read, so changes to it are not saved back to
                // the columns.
                return new EntityIdf()
                {
                    EntityTypeName = this.EntityTypeName,
                    EntityId = this.EntityId,
                    SolutionId = this.SolutionId
                };
            }
        }
        #endregion
        #region 方法

        /// <summary>
        /// 克隆
        /// </summary>
        public EnVCEntityLock Clone()
        {
            // All fields are value types or strings, so the shallow copy does not depend on the
            // original.
            return this.MemberwiseClone() as EnVCEntityLock;
        }
        #endregion
    }
}
