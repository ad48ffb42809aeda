/*
 * Maps one row of table TVCPublicTime, with F-prefixed columns, to an entity scoped to a solution,
 * and uses the same F-prefixed names as JSON keys. Two read-only properties build display text and
 * are left out of JSON. Clone gives an independent copy because every stored member is a value
 * type or a string.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;
using CalnoVia.MINEREX.Model;
namespace Data
{
	[Serializable]
	[OrmEntity(TableName = "TVCPublicTime", FieldDefaultPrefix = "F")]
	public class EnVCPublicTime : IRootEntity, ISlnEntity
	{
         /// <summary>
        ///排序号
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
		public Int64 AutoId {get;set;}
        /// <summary>
        ///课表ID
        /// </summary>
        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
		public Int64 SolutionId {get;set;}
         /// <summary>
        ///方案关联ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FOutAppId")]
		public String OutAppId {get;set;}
         /// <summary>
        ///名称
        /// </summary>
        [OrmValue(Width = 150, Size = 40)]
        [JsonProperty("FName")]
		public String Name {get;set;}
         /// <summary>
        ///排序号
        /// </summary>
        [OrmValue(Size = 40)]
        [JsonProperty("FSequence")]
		public String Sequence {get;set;}
        /// <summary>
        ///时间位置N
        /// </summary>
        [OrmValue]
        [JsonProperty("FTimeValue")]
		public Int32 TimeValue {get;set;}
        /// <summary>
        ///上下位置
        /// </summary>
        [OrmValue]
        [JsonProperty("FLocationType")]
		public LocationTypeEnum LocationType {get;set;}

        [JsonIgnore]
        public string DisplayTime
        {
            // The suffix is "之前" only when LocationType equals 之前, and every other enum value
            // yields "之后". The time part comes from a VcTime built from TimeValue, shown without
            // the day.
            get { return new VcTime(TimeValue).ToStringNoDay() + (LocationType == LocationTypeEnum.之前 ? "之前" : "之后"); }
        }
        /// <summary>
        /// 方案类型
        /// </summary>
        [JsonIgnore]
        public string TheTypeText
        {
            get
            {
                // Fixed text, the same for every instance.
                return "公共时段设置";
            }
        }
        public EnVCPublicTime Clone()
        {
            return MemberwiseClone() as EnVCPublicTime;
        }

        public override string ToString()
        {
            // Returns Name unchanged, so an entry whose Name was never set prints as null.
            return Name;
        }
    }
}
