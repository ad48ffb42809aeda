using Newtonsoft.Json;
using TorsaRen.Framework.ORM;
using System;
using CalnoVia.MINEREX.Model;
namespace Data.TeacherLesson
{
	/// <summary>
	/// 不带课时间设置
	/// </summary>
	[Serializable]
	[OrmEntity(TableName = "TEnVCNoTimeSetting", FieldDefaultPrefix = "F")]
	public class EnVCNoTimeSetting : ISlnEntity
	{
         /// <summary>
        ///ID
        /// </summary>
        [OrmPK, OrmValue]
        [JsonProperty("FAutoId")]
		public Int64 AutoId {get;set;}
        /// <summary>
        ///课表ID
        /// </summary>
        [OrmValue]
        [JsonProperty("FSolutionId")]
		public Int64 SolutionId {get;set;}
        /// <summary>
        ///时间
        /// </summary>
        [OrmValue]
        [JsonProperty("FTime")]
		public DateTime Time {get;set;}
         /// <summary>
        ///设置项
        /// </summary>
        [OrmValue(ValueKind = OrmValueKind.Memo)]
        [JsonProperty("FSetting")]
		public String Setting {get;set;}
	}
}
