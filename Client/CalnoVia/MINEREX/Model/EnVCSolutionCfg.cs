/*
 * Maps table TVCSolutionCfg, a per-solution key-value store where each row has a Key plus both a
 * string value and an integer value. BooleanValue has no column of its own; it reads Int32Value
 * and is true only when that value is 1, so 2 or -1 read as false. Writing it stores 1 or 0. JSON
 * and XML both ignore it, so the flag travels only as Int32Value when serialized.
 */
using System;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using Newtonsoft.Json;
using System.Xml.Serialization;
using TorsaRen;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 课表方案设置表
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCSolutionCfg", FieldDefaultPrefix = "F")]
    public class EnVCSolutionCfg : ISlnEntity
    {
        /// <summary>
        /// ID
        /// </summary>
        [OrmPK, OrmValue, JsonProperty("FAutoId")]
        public Int64 AutoId { get; set; }

        /// <summary>
        /// 方案ID
        /// </summary>
        [OrmValue(Index = true), JsonProperty("FSolutionId")]
        public Int64 SolutionId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue, JsonProperty("FKey")]
        public string Key {get;set;}

        /// <summary>
        /// 字符串值
        /// </summary>
        [OrmValue, JsonProperty("FStringValue")]
        public string StringValue { get; set; }
        /// <summary>
        /// 整型值
        /// </summary>
        [OrmValue, JsonProperty("FInt32Value")]
        public int Int32Value { get; set; }
        /// <summary>
        /// 布尔值
        /// </summary>
        [JsonIgnore, XmlIgnore, JsonConverter(typeof(BoolConvert))]
        public bool BooleanValue { get { return Int32Value == 1; } set { Int32Value = value ? 1 : 0; } }


        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FcTime")]
        public Int64 cTime { get; set; }

        /// <summary>
        /// TIMESTAMP
        /// </summary>
        [OrmValue, JsonProperty("FmTime")]
        public Int64 mTime { get; set; }

        /// <summary>
        /// 克隆对象
        /// </summary>
        /// <returns></returns>
        public EnVCSolutionCfg Clone()
        {
            // The copy is shallow, but every field is a value type or a string, so the clone is
            // independent.
            return MemberwiseClone() as EnVCSolutionCfg;
        }
    }

    
}
