/*
 * Defines the stored record for a rule group inside a timetable solution, mapped to table
 * TVCGroupOfRule with F-prefixed fields and JSON keys. Most members are plain stored properties.
 * TheTypeText turns MemberTypeName into a display label for grid columns, and IViewEntity.Value
 * exposes the record itself as the viewed entity. Clone gives a field-by-field copy for editing
 * apart from the original.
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
	[OrmEntity(TableName = "TVCGroupOfRule", FieldDefaultPrefix = "F")]
	[Serializable]
	public class REnVCGroupOfRule : IRootEntity, ISlnEntity, IViewEntity
	{
		/// <summary>
		/// 自增ID
		/// </summary>
		[JsonProperty("FAutoId")]
		[OrmValue]
		public Int64 AutoId { get; set; }

        /// <summary>
        /// 课表方案ID
        /// </summary>
        [JsonProperty("FSolutionId")]
		[OrmValue(Index = true)]
		public Int64 SolutionId { get; set; }

        /// <summary>
        /// 外界应用程序自编码
        /// </summary>
        [JsonProperty("FOutAppId")]
        [OrmValue]
        public String OutAppId { get; set; }
		
		/// <summary>
		/// 分组对象类型
		/// </summary>
		[JsonProperty("FMemberTypeName")]
		[OrmValue]
		public String MemberTypeName { get; set; }

		/// <summary>
		/// 名称
		/// </summary>
		[JsonProperty("FName")]
		[OrmValue(Title = "名称", Width = 150, Size = 40)]
		public String Name { get; set; }

		/// <summary>
		/// 排序号
		/// </summary>
		[JsonProperty("FSequence")]
		[OrmValue(Title = "排序号", Size = 40)]
		public String Sequence { get; set; }

        /// <summary>
        /// 选择/显示作废
        /// </summary>
        [JsonProperty("FIsInvalidAtSltAndOutput")]
        [OrmValue(Title = "不用于选择与显示")]
        [JsonConverter(typeof(BoolConvert))]
        public Boolean IsInvalidAtSltAndOutput { get; set; }

		#region 非持久性属性

		/// <summary>
		/// 类型 [非持久性属性]
		/// </summary>
		[GridBindColumn(Title = "类型")]
		public string TheTypeText
		{
			get
			{
				// Each test compares against typeof(...).Name, which is the bare class name with
				// no namespace, using ordinal, case-sensitive ==, so MemberTypeName must match
				// that name exactly. Anything else falls through to name plus "组": "Foo" gives
				// "Foo组", and null gives just "组" because a null string concatenates as empty.
				if (MemberTypeName == typeof(EnVCClassroom).Name) return CStr_ClassroomGroup;
				else if (MemberTypeName == typeof(EnVCSubject).Name) return CStr_SubjectGroup;
				else if (MemberTypeName == typeof(EnVCSquad).Name) return CStr_SquadGroup;
				else if (MemberTypeName == typeof(EnVCTeacher).Name) return CStr_TeacherGroup;
				else if (MemberTypeName == typeof(EnVCResource).Name) return CStr_ResourceGroup;
				else if (MemberTypeName == typeof(EnVCLesson).Name) return CStr_LessonGroup;
				else return MemberTypeName + "组";
			}
		}
		/// <summary>
		/// Labels returned by TheTypeText; as const fields their text is copied into any assembly
		/// that references them, so changing one requires rebuilding those callers.
		/// </summary>
		public const string CStr_ClassroomGroup = "教学场所组";
		public const string CStr_SubjectGroup = "科目组";
		public const string CStr_SquadGroup = "班级组";
		public const string CStr_TeacherGroup = "教师组";
		public const string CStr_ResourceGroup = "资源组";
		public const string CStr_LessonGroup = "课务安排组";

		/// <summary>
		/// Explicit implementation, reachable only through an IViewEntity reference; it returns
		/// this same instance, not a copy.
		/// </summary>
		ISlnEntity IViewEntity.Value
		{
			get { return this; }
		}

		#endregion

		/// <summary>
		/// 64-bit value stored under FcTime; nothing in this class sets it.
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
		public REnVCGroupOfRule Clone()
		{
			// MemberwiseClone returns an object of this instance's runtime type, so the as-cast
			// does not yield null.
			return this.MemberwiseClone() as REnVCGroupOfRule;
		}
	}
}
