/*
 * Describes a teacher row within a timetable solution, mapped to TVCTeacher by the ORM and to the
 * "教师信息" Excel sheet. IsAdmin and InJobStatus are the stored fields. IsAdminStr and InJobStr
 * convert them to and from Chinese text for Excel columns. Several other members are UI-only or
 * Excel-only and are never persisted.
 */
namespace CalnoVia.MINEREX.Model
{
	using Newtonsoft.Json;
	using TorsaRen.Excel;
	using TorsaRen.Framework;
	using TorsaRen.Framework.GridBind;
	using TorsaRen.Framework.ORM;
	using System;
	using System.Xml.Serialization;

	[Serializable]
	[OrmEntity(TableName = "TVCTeacher", FieldDefaultPrefix = "F")]
	[ExcelSheet(Name = "教师信息")]
	public class EnVCTeacher : IRootEntity, ISlnEntity, IViewEntity, IReSequenceEntity
	{
		/// <summary>
		/// Selection flag for the UI only: it has no OrmValue and is JsonIgnore, so it is lost on
		/// save and on reload.
		/// </summary>
		private bool _IsSelect;
		[JsonIgnore]
		public bool IsSelect
		{
			get { return _IsSelect; }
			set { _IsSelect = value; }
		}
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


		[OrmValue(Width = 150, Size = 40)]
		[JsonProperty("FName")]
		[ExcelColumn(Title = "姓名")]
		public String Name { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FShortName")]
		[ExcelColumn(Title = "简称")]
		public String ShortName { get; set; }

		[OrmValue(Size = 40)]
		[JsonProperty("FSequence")]
		public String Sequence { get; set; }


		[JsonIgnore]
		[GridBindColumn(Title = "类型")]
		public String TheTypeText { get { return "教师"; } }

		/// <summary>
		/// Filled only from Excel or by the UI; this property is not stored.
		/// </summary>
		[JsonIgnore]
		[ExcelColumn(Title = "所属组别")]
		public String GroupNames { get; set; }


		[OrmValue(Width = 150, Size = 50)]
		[JsonProperty("FMainSubject")]
		[ExcelColumn(Title = "主授科目")]
		public String MainSubject { get; set; }

		[ExcelColumn(Title = "现授科目")]
		[JsonIgnore]
		public String NowSubject { get; set; }


		[OrmValue]
		[JsonProperty("FIsAdmin")]
		public bool IsAdmin { get; set; }

		[OrmValue]
		[JsonProperty("FInJobStatus")]
		public Int32 InJobStatus { get; set; }

		[OrmValue]
		[ExcelColumn(Title = "手机号码")]
		[JsonProperty("FTelephone")]
		public string Telephone { get; set; }


		/// <summary>
		/// Any text other than exactly "管理员", including null or text with extra spaces, clears
		/// IsAdmin.
		/// </summary>
		[ExcelColumn(Title = "身份")]
		[JsonIgnore]
		public string IsAdminStr
		{
			get
			{
				if (!this.IsAdmin)
					return "教师";
				return "管理员";
			}
			set
			{
				if (value == "管理员")
					this.IsAdmin = true;
				else
					this.IsAdmin = false;
			}
		}

		/// <summary>
		/// InJobStatus 0 means in service, and any nonzero value reads as "离职". The setter writes
		/// only 0 or 1, so a status of 2 that goes out to Excel and back returns as 1.
		/// </summary>
		[ExcelColumn(Title = "在职状态")]
		[JsonIgnore]
		public string InJobStr
		{
			get
			{
				if (this.InJobStatus != 0)
					return "离职";
				return "在职";
			}
			set
			{
				if (value == "在职")
					this.InJobStatus = 0;
				else
					this.InJobStatus = 1;
			}
		}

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
		/// Not persisted and not serialized, so it must be filled in again after loading.
		/// </summary>
		[JsonIgnore]
		public string PinYinName { get; set; }

		/// <summary>
		/// 克隆
		/// </summary>
		/// <returns></returns>
		public EnVCTeacher Clone()
		{
			// Shallow copy; the IsSelect backing field is copied along with everything else.
			return this.MemberwiseClone() as EnVCTeacher;
		}
		public override string ToString()
		{
			// Formats the id with culture grouping, so id 1234 named Li prints as "1234" with the
			// current culture's thousands separator, followed by a space and the name.
			return this.AutoId.ToString("N0") + " " + this.Name;
		}

	}
}
