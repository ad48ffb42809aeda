/*
 * Describes a subject row within a timetable solution, mapped to TVCSubject by the ORM and to the
 * "科目信息" Excel sheet. ReSequence and TheTypeText exist only for Excel and the grid and are not
 * stored.
 */
namespace CalnoVia.MINEREX.Model
{
	using Newtonsoft.Json;
	using TorsaRen;
	using TorsaRen.Excel;
	using TorsaRen.Framework;
	using TorsaRen.Framework.GridBind;
	using TorsaRen.Framework.ORM;
	using System;
	using System.Drawing;
	using System.Xml.Serialization;

	[Serializable]
	[OrmEntity(TableName = "TVCSubject", FieldDefaultPrefix = "F")]
	[ExcelSheet(Name = "科目信息")]
	public class EnVCSubject : IRootEntity, ISlnEntity, IViewEntity, IReSequenceEntity
	{
		[JsonIgnore]
		[ExcelColumn(Title = "序号")]
		public Int32 ReSequence { get; set; }

		[OrmPK, OrmValue]
		[JsonProperty("FAutoId")]
		public Int64 AutoId { get; set; }


		[OrmValue(Index = true)]
		[JsonProperty("FSolutionId")]
		public Int64 SolutionId { get; set; }

		[OrmValue]
		[JsonProperty("FOutAppId")]
		public String OutAppId { get; set; }

		[OrmValue(Index = true, Width = 150, Size = 40)]
		[JsonProperty("FName")]
		[ExcelColumn(Title = "科目全称")]
		public String Name { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FShortName")]
		[ExcelColumn(Title = "科目简称")]
		public String ShortName { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FSequence")]
		public String Sequence { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FSubjectType")]
		[ExcelColumn(Title = "学科类别")]
		public String SubjectType { get; set; }


		/// <summary>
		/// A fixed label that lets mixed grids of subjects, squads and teachers tell the row kinds
		/// apart.
		/// </summary>
		[JsonIgnore]
		[GridBindColumn(Title = "类型")]
		public String TheTypeText { get { return "科目"; } }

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
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public EnVCSubject Clone()
		{
			// Shallow copy; changing a field on the clone does not affect the original.
			return this.MemberwiseClone() as EnVCSubject;
		}
		public override string ToString()
		{
			// The "N0" format uses group separators from the current culture, so under such a
			// culture id 12345 named Math prints as "12,345 Math".
			return this.AutoId.ToString("N0") + " " + this.Name;
		}

	}
}
