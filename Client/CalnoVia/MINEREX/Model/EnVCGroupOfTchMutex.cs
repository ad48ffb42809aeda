/*
 * Holds one teacher mutual-exclusion rule of a solution, mapped by the ORM attributes to table
 * TVCGroupOfTchMutex with the F column prefix. TheTypeText and OutAppId are computed and kept out
 * of JSON. The Ex subclass adds excluded times and teacher members, and its Clone gives the copy
 * lists of its own.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
	/// <summary>
	/// 实体对象(教师互斥)。
	/// 
	/// 作用：
	///		1.ORM要求一定要有一个Primary Key
	///		2.一一对应数据表的字段
	/// </summary>
	[OrmEntity(TableName = "TVCGroupOfTchMutex", FieldDefaultPrefix = "F")]
	[System.Serializable]
	public class EnVCGroupOfTchMutex : IRootEntity, ISlnEntity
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
		[JsonProperty("FOutAppId")]
		public string OutAppId
		{
			// Always null; [JsonIgnore] wins over the JsonProperty name, so this never reaches
			// JSON.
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
		/// 类型。
		/// </summary>
		[JsonIgnore]
		[GridBindColumn(Title = "类型")]
		public string TheTypeText => "教师互斥";

		/// <summary>
		/// 是否仅使用可用时间休息。
		/// </summary>
		[OrmValue]
		[JsonConverter(typeof(BoolConvert))]
		public bool IsMinByFree { get; set; }

		/// <summary>
		/// 最大允许冲突的教师数。
		/// </summary>
		[OrmValue]
		public int TeacherCount { get; set; }

		/// <summary>
		/// 比较结果的反应。
		/// </summary>
		[OrmValue]
		public RuleResponse Response { get; set; }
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
		public EnVCGroupOfTchMutex Clone()
		{
			// Field-by-field copy; any reference-typed value is shared with the source.
			return MemberwiseClone() as EnVCGroupOfTchMutex;
		}
	}
	/// <summary>
	/// 实体对象(教师互斥)。
	/// </summary>
	public class EnVCGroupOfTchMutexEx : EnVCGroupOfTchMutex
	{
		/// <summary>
		/// 不使用时段。
		/// </summary>
		public List<VcTime> ExTimes { get; set; }

		/// <summary>
		/// 成员。
		/// </summary>
		public List<EnVCTeacher> ExMembers { get; set; }

		public EnVCGroupOfTchMutexEx()
		{

		}
		public EnVCGroupOfTchMutexEx(EnVCGroupOfTchMutex value)
		{
			// Only inherited properties come from value; ExTimes and ExMembers stay null until
			// assigned.
			TorsaRen.Extend.ExClone.CopyProperty(value, this);
		}
		/// <summary>
		/// Hides the base Clone rather than overriding it, so a call through an EnVCGroupOfTchMutex
		/// reference runs the base copy, whose lists are shared.
		/// </summary>
		public new EnVCGroupOfTchMutexEx Clone()
		{
			var e = MemberwiseClone() as EnVCGroupOfTchMutexEx;
			if (ExMembers != null)
			{
				// Each teacher is replaced by its own Clone() result in a fresh list.
				e.ExMembers = new List<EnVCTeacher>();
				foreach (var x in ExMembers)
					e.ExMembers.Add(x.Clone());
			}
			// A new list over the same VcTime elements: adding or removing times on the copy is
			// independent, the elements are not cloned; a null list stays null.
			if (ExTimes != null)
				e.ExTimes = new List<VcTime>(ExTimes);
			return e;
		}
	}
}
