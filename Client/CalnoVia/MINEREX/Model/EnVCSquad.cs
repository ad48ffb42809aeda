/*
 * Describes a class (squad) row within a timetable solution, mapped to TVCSquad by the ORM and to
 * the "年级班级信息" sheet for Excel import and export. Several members appear only in the grid or in
 * Excel and are neither stored nor serialized. NREnVCSquad is a variant whose primary key is
 * supplied by the caller.
 */
namespace CalnoVia.MINEREX.Model
{
	using Newtonsoft.Json;
	using TorsaRen;
	using TorsaRen.Excel;
	using TorsaRen.Extend;
	using TorsaRen.Framework;
	using TorsaRen.Framework.GridBind;
	using TorsaRen.Framework.ORM;
	using System;
	using System.Drawing;
	using System.Xml.Serialization;

	/// <summary>
	/// The `new` AutoId hides the base property instead of overriding it. Code that reaches an
	/// instance through an EnVCSquad reference reads and writes the base AutoId, not this one.
	/// </summary>
	public class NREnVCSquad : EnVCSquad
	{
		[OrmPK(IsCustomerBuild = true)]
		[OrmValue]
		[JsonProperty("FAutoId")]
		public new Int64 AutoId { get; set; }
	}

	[Serializable]
	[OrmEntity(TableName = "TVCSquad", FieldDefaultPrefix = "F")]
	[ExcelSheet(Name = "年级班级信息")]
	public class EnVCSquad : IRootEntity, ISlnEntity, IViewEntity, IReSequenceEntity
	{
		/// <summary>
		/// Row number used only in Excel; it is not persisted and not serialized.
		/// </summary>
		[JsonIgnore]
		[ExcelColumn(Title = "序号")]
		public Int32 ReSequence
		{
			get;
			set;
		}

		[OrmPK, OrmValue]
		[JsonProperty("FAutoId")]
		public Int64 AutoId { get; set; }

		[OrmValue(Index = true)]
		[JsonProperty("FSolutionId")]
		public Int64 SolutionId { get; set; }

		[OrmValue]
		[JsonProperty("FOutAppId")]
		public String OutAppId { get; set; }


		/// <summary>
		/// JsonIgnore keeps this property out of JSON even though it has a JsonProperty name, and
		/// it has no OrmValue, so it lives only in the grid and in Excel.
		/// </summary>
		[GridBindColumn(Title = "年级专业")]
		[JsonProperty("FGradeName")]
		[ExcelColumn(Title = "年级名称")]
		[JsonIgnore]
		public String GradeName { get; set; }

		[JsonIgnore]
		[JsonProperty("FGradeSequence")]
		public String GradeSequence { get; set; }

		[OrmValue]
		[JsonProperty("FGradeId")]
		public Int64 GradeId { get; set; }

		[OrmValue(Index = true, Width = 150, Size = 40)]
		[JsonProperty("FName")]
		[ExcelColumn(Title = "班级名称")]
		[GridBindColumn(Title = "班级名称")]
		public String Name { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FShortName")]
		public string ShortName { get; set; }

		[JsonIgnore]
		[ExcelColumn(Title = "班主任")]
		public String HeadTeacher { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FSequence")]
		public String Sequence { get; set; }

		[OrmValue(Title = "班级分类", Size = 40)]
		[JsonProperty("FSquadKind")]
		[ExcelColumn(Title = "班级分类")]
		public String SquadKind { get; set; }


		[JsonIgnore]
		[GridBindColumn(Title = "类型")]
		public String TheTypeText { get { return "班级"; } }

		/// <summary>
		/// The explicit implementation returns the squad itself, so view code gets the entity
		/// without a cast.
		/// </summary>
		[JsonIgnore]
		ISlnEntity IViewEntity.Value { get { return this; } }

		#region ==系统字段==


		[OrmValue]
		[JsonProperty("FcTime")]
		public long cTime
		{
			get;
			set;
		}

		[OrmValue]
		[JsonProperty("FmTime")]
		public long mTime
		{
			get;
			set;
		}
		#endregion
		/// <summary>
		/// MemberwiseClone makes a shallow copy, so any reference-type members are shared with the
		/// original.
		/// </summary>
		public EnVCSquad Clone()
		{
			return this.MemberwiseClone() as EnVCSquad;
		}

		[JsonIgnore]
		int DisplayNumber { get; set; }
		/// <summary>
		/// Returns Name directly, which is null if no name has been set.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
