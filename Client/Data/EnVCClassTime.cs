/*
 * Defines the persisted record for one class period within a solution. The ORM maps it to table
 * TVCClassTime with field names prefixed F. Each JSON name carries that same prefix, so JSON keys
 * and column names line up.
 */
namespace Data
{
    using CalnoVia.MINEREX.Model;
    using TorsaRen.Framework.ORM;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// 节次时间
    /// </summary>
    [Serializable, OrmEntity(TableName = "TVCClassTime", FieldDefaultPrefix = "F")]
    public class EnVCClassTime : IRootEntity, ISlnEntity
    {
        [Newtonsoft.Json.JsonProperty("FAutoId"), OrmPK, OrmValue]
        public long AutoId { get; set; }

        [Newtonsoft.Json.JsonProperty("FSolutionId"), OrmValue(Index = true)]
        public long SolutionId { get; set; }

        [Newtonsoft.Json.JsonProperty("FOutAppId"), OrmValue]
        public string OutAppId { get; set; }

        /// <summary>
        /// 节次名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FName"), OrmValue(Width = 150, Size = 40)]
        public string Name { get; set; }

        /// <summary>
        /// 节次序号名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FSequence"), OrmValue(Size = 40)]
        public string Sequence { get; set; }

        /// <summary>
        /// 节次索引
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FTimeValue"), OrmValue]
        public int TimeValue { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FBeginTime"), OrmValue(Size = 40)]
        public string BeginTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FEndTime"), OrmValue(Size = 40)]
        public string EndTime { get; set; }

        /// <summary>
        /// Marked JsonIgnore and carrying no OrmValue attribute, unlike the mapped properties, this
        /// constant label stays out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string TheTypeText
        {
            get { return "节次时间设置"; }
        }

        public EnVCClassTime Clone()
        {
            // Every property is a number or a string, so the shallow copy shares nothing mutable.
            return this.MemberwiseClone() as EnVCClassTime;
        }

        public override string ToString()
        {
            // Returns null when Name is unset.
            return this.Name;
        }
    }
}
