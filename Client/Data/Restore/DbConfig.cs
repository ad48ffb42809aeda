/*
 * Stores string key/value pairs in table TDbConfig, with Key as the primary key and Value indexed;
 * Clone gives an independent copy because both members are strings.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;

namespace Data.Restore
{
    /// <summary>
    /// jobid库中的配置
    /// </summary>
    [OrmEntity(TableName = "TDbConfig", FieldDefaultPrefix = "F")]
    public class DbConfig
    {
        /// <summary>
        ///zoneids 的一个版本集合
        /// </summary>
        [JsonProperty("FKey")]
        [OrmPK(IsCustomerBuild = true), OrmValue]
        public string Key { get; set; }
        [JsonProperty("FValue")]
        [OrmValue(Index = true)]
        public string Value { get; set; }

        public DbConfig Clone()
        {
            return MemberwiseClone() as DbConfig;
        }

        public override string ToString()
        {
            // For example, Key "a" and Value "b" give "a>>b"; a null part prints as empty.
            return this.Key + ">>" + this.Value;
        }


    }
}
