/*
 * Holds one teacher timetable style rule of a solution, mapped by the ORM attributes to table
 * TVCGroupOfTchStyle with the F column prefix. Three settings (maximum consecutive lessons, action
 * synchronisation, action collection) each sit beside their own RuleResponse. LessonCategoryId is
 * declared as a join key to EnVCLessonCategory, and LessonCategoryName as the value taken from
 * that entity's Name through it, shown under the title 课别. The Ex subclass adds the teacher
 * members, and its Clone copies them into a list of its own.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
	/// <summary>
	/// 实体对象(教师课表风格)。
	/// 
	/// 作用：
	///		1.ORM要求一定要有一个Primary Key
	///		2.一一对应数据表的字段
	/// </summary>
	[OrmEntity(TableName = "TVCGroupOfTchStyle", FieldDefaultPrefix = "F")]
	[System.Serializable]
	public class EnVCGroupOfTchStyle : IRootEntity, ISlnEntity
	{
		/// <summary>
		/// 主键ID
		/// </summary>
		[JsonProperty("FAutoId")]
		[OrmPK, OrmValue]
		public long AutoId { get; set; }

		/// <summary>
		/// 方案ID
		/// </summary>
		[JsonProperty("FSolutionId")]
		[OrmValue(Index = true)]
		public long SolutionId { get; set; }
		/// <summary>
		/// 客户端数据库的自增Id
		/// </summary>
		[JsonIgnore]
		public string OutAppId
		{
			// Always null and marked [JsonIgnore], so it never appears in JSON.
			get { return null; }
		}

		/// <summary>
		/// 名称
		/// </summary>
		[JsonProperty("FName")]
		[OrmValue(Title = "名称", Width = 150, Size = 40)]
		public string Name { get; set; }

		/// <summary>
		/// 排序号
		/// </summary>
		[JsonProperty("FSequence")]
		[OrmValue(Title = "排序号", Size = 40)]
		public string Sequence { get; set; }

		/// <summary>
		/// 类型
		/// </summary>
		[JsonIgnore]
		[GridBindColumn(Title = "类型")]
		public string TheTypeText => "教师课表风格";

		/// <summary>
		/// 课别Id
		/// </summary>
		[JsonProperty("FLessonCategoryId")]
		[OrmJoinKey(JoinToEntity = typeof(EnVCLessonCategory))]
		public long LessonCategoryId { get; set; }

		/// <summary>
		/// 课别的名称。
		/// </summary>
		[JsonProperty("FLessonCategoryName")]
		[OrmJoinValue(JoinKeyPropertyName = nameof(LessonCategoryId), JoinToPropertyName = nameof(EnVCLessonCategory.Name), Title = "课别")]
		public string LessonCategoryName { get; set; }

		/// <summary>
		/// 最大连续节数。
		/// </summary>
		[JsonProperty("FMaxSeriesActCount")]
		[OrmValue()]
		public int MaxSeriesActCount { get; set; }

		/// <summary>
		/// 比较结果的反应。
		/// </summary>
		[JsonProperty("FMaxSeriesActCountResponse")]
		[OrmValue]
		public RuleResponse MaxSeriesActCountResponse { get; set; }

		/// <summary>
		/// 行动同步。
		/// [教师所有班同时上课]
		/// </summary>
		[JsonProperty("FActSynchro")]
		[OrmValue]
		public ActSynchroByTeam ActSynchro { get; set; }

		/// <summary>
		/// 比较结果的反应。
		/// </summary>
		[JsonProperty("FActSynchroResponse")]
		[OrmValue]
		public RuleResponse ActSynchroResponse { get; set; }

		/// <summary>
		/// 行动归类。
		/// </summary>
		[JsonProperty("FActCollect")]
		[OrmValue]
		public ActCollectByTch ActCollect { get; set; }

		/// <summary>
		/// 比较结果的反应。
		/// </summary>
		[JsonProperty("FActCollectResponse")]
		[OrmValue]
		public RuleResponse ActCollectResponse { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
		[JsonProperty("FRemark")]
		[OrmValue(Title = "备注", Size = 50)]
		public string Remark { get; set; }

		/// <summary>
		/// 生成时间
		/// </summary>
		[JsonProperty("FcTime")]
		[OrmValue]
		public long cTime { get; set; }

		/// <summary>
		/// 修改时间
		/// </summary>
		[JsonProperty("FmTime")]
		[OrmValue]
		public long mTime { get; set; }
		public EnVCGroupOfTchStyle Clone()
		{
			// Field-by-field copy: numbers, strings and the rule settings are copied as they are,
			// and any reference-typed value is shared with the source.
			return MemberwiseClone() as EnVCGroupOfTchStyle;
		}
	}
	/// <summary>
	/// 实体对象(教师课表风格)。
	/// </summary>
	public class EnVCGroupOfTchStyleEx : EnVCGroupOfTchStyle
	{

		/// <summary>
		/// 成员。
		/// </summary>
		public List<EnVCTeacher> ExMembers { get; set; }

		/// <summary>
		/// Leaves ExMembers null; Clone keeps a null list null in the copy.
		/// </summary>
		public EnVCGroupOfTchStyleEx()
		{

		}
		public EnVCGroupOfTchStyleEx(EnVCGroupOfTchStyle value)
		{
			// Copies only the inherited properties from value; ExMembers is not set here.
			TorsaRen.Extend.ExClone.CopyProperty(value, this);
		}
		/// <summary>
		/// Declared with new, not override: a call through an EnVCGroupOfTchStyle reference runs
		/// the base Clone, and that copy shares the ExMembers list with the source.
		/// </summary>
		public new EnVCGroupOfTchStyleEx Clone()
		{
			// The memberwise copy first points at the source's list; the next step swaps in a
			// fresh one.
			var e = MemberwiseClone() as EnVCGroupOfTchStyleEx;
			if (ExMembers != null)
			{
				// Each teacher is added as its own Clone() result, so adding, removing or
				// replacing members on the copy leaves the source list untouched.
				e.ExMembers = new List<EnVCTeacher>();
				foreach (var x in ExMembers)
					e.ExMembers.Add(x.Clone());
			}
			// When ExMembers was null, the copy's list is also null.
			return e;
		}
	}
}
