/*
 * Defines the stored record for a teacher timetable-style rule group, mapped to table
 * TVCGroupOfTchStyle. It links to one lesson category through LessonCategoryId, and it holds three
 * style settings: maximum consecutive activities, team synchronisation and collection by teacher.
 * Each setting is paired with its own RuleResponse field. OutAppId and TheTypeText are fixed
 * values. Clone copies all fields, including the joined category name.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System;
using System.Linq.Expressions;

namespace Data.RecoveryData
{
	/// <summary>
	/// 规则分组
	/// </summary>
	[OrmEntity(TableName = "TVCGroupOfTchStyle", FieldDefaultPrefix = "F")]
	[Serializable]
	public class REnVCGroupOfTchStyle : IRootEntity, ISlnEntity
    {
		/// <summary>
        /// 自增ID
        /// </summary>
        [JsonProperty("FAutoId")]
		[OrmValue]
        public Int64 AutoId {get;set;}
		
		/// <summary>
        /// 课表方案ID
        /// </summary>
        [JsonProperty("FSolutionId")]
		[OrmValue(Index = true)]
        public Int64 SolutionId {get;set;}
		
		/// <summary>
		/// 外界应用程序自编码
		/// </summary>
		public String OutAppId
		{
			// No JsonProperty or OrmValue attribute and no setter. It always returns null, and
			// Newtonsoft writes it under the key "OutAppId".
			get
			{
				return null;
			}
		}

        /// <summary>
        /// 名称
        /// </summary>
        [JsonProperty("FName")]
		[OrmValue(Title = "名称", Width = 150, Size = 40)]
        public String Name {get;set;}

        /// <summary>
        /// 排序号
        /// </summary>
        [JsonProperty("FSequence")]		
		[OrmValue(Title = "排序号", Size = 40)]
        public String Sequence {get;set;}

        #region 非持久性属性

        /// <summary>
        /// 类型 [非持久性属性]
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText 
        { 
            get
            {
                // Same label for every instance of this class.
                return "教师课表风格";
            }
        }

		/// <summary>
		/// Join key to EnVCLessonCategory, declared through OrmJoinKey rather than OrmValue.
		/// </summary>
		[JsonProperty("FLessonCategoryId")]
		[OrmJoinKey(JoinToEntity = typeof(EnVCLessonCategory))]
		public Int64 LessonCategoryId { get; set; }

		/// <summary>
		/// Declared as the Name of the EnVCLessonCategory row picked by LessonCategoryId. It is not
		/// a plain stored value, so setting it directly does not change which category is linked.
		/// </summary>
		[JsonProperty("FLessonCategoryName")]
		[OrmJoinValue(JoinKeyPropertyName = "LessonCategoryId", JoinToPropertyName = "Name", Title = "课别")]
		public string LessonCategoryName { get; set; }

		/// <summary>
		/// Count limit paired with MaxSeriesActCountResponse, which is stored separately.
		/// </summary>
		[JsonProperty("FMaxSeriesActCount")]
		[OrmValue]
		public Int32 MaxSeriesActCount { get; set; }

		/// <summary>
		/// Response tied only to the MaxSeriesActCount setting.
		/// </summary>
		[JsonProperty("FMaxSeriesActCountResponse")]
		[OrmValue]
		public RuleResponse MaxSeriesActCountResponse { get; set; }

		/// <summary>
		/// Enumeration-typed setting whose response is held in ActSynchroResponse.
		/// </summary>
		[JsonProperty("FActSynchro")]
		[OrmValue]
		public ActSynchroByTeam ActSynchro { get; set; }

		/// <summary>
		/// Response tied only to ActSynchro.
		/// </summary>
		[JsonProperty("FActSynchroResponse")]
		[OrmValue]
		public RuleResponse ActSynchroResponse { get; set; }

		/// <summary>
		/// Setting whose response is held in ActCollectResponse.
		/// </summary>
		[JsonProperty("FActCollect")]
		[OrmValue]
		public ActCollectByTch ActCollect { get; set; }

		/// <summary>
		/// Response tied only to ActCollect.
		/// </summary>
		[JsonProperty("FActCollectResponse")]
		[OrmValue]
		public RuleResponse ActCollectResponse { get; set; }

		#endregion

		/// <summary>
        /// 备注
        /// </summary>
		[JsonProperty("FRemark")]
		[OrmValue(Title = "备注", Size = 50)]		
        public String Remark { get; set; }

		/// <summary>
		/// 64-bit value under FcTime; this class never assigns it.
		/// </summary>
		[JsonProperty("FcTime")]
        [OrmValue]
        public Int64 cTime
        { get; set; }

        [JsonProperty("FmTime")]
        [OrmValue]
        public Int64 mTime
        { get; set; }

		/// <summary>
		/// 克隆。 由于本类不包含引用类型，所以可浅拷贝
		/// </summary> 
		public REnVCGroupOfTchStyle Clone()
		{
			// The result has the same runtime type as this instance, so the cast succeeds.
			return this.MemberwiseClone() as REnVCGroupOfTchStyle;
		}
    }
}
