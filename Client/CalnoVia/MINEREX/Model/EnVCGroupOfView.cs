/*
 * Holds one display group of a solution, mapped by the ORM attributes to table TVCGroupOfView with
 * the F column prefix and carrying only name, order, remark and time stamps. TheTypeText is a
 * fixed grid caption, and OutAppId is always null and kept out of JSON. The Ex subclass adds a
 * member list of EntityIdf values, which its Clone copies item by item.
 */
using Newtonsoft.Json;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using System.Collections.Generic;

namespace CalnoVia.MINEREX.Model
{
	/// <summary>
	/// 实体对象(显示分组)。
	/// 
	/// 作用：
	///		1.ORM要求一定要有一个Primary Key
	///		2.一一对应数据表的字段
	/// </summary>
	[OrmEntity(TableName = "TVCGroupOfView", FieldDefaultPrefix = "F")]
	[System.Serializable]
	public class EnVCGroupOfView : IRootEntity, ISlnEntity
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
		public string TheTypeText => "显示分组";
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
		public EnVCGroupOfView Clone()
		{
			// Field-by-field copy; no property here holds a collection.
			return MemberwiseClone() as EnVCGroupOfView;
		}
	}
	/// <summary>
	/// 实体对象(显示分组)。
	/// </summary>
	public class EnVCGroupOfViewEx : EnVCGroupOfView
	{
		/// <summary>
		/// 成员。
		/// </summary>
		public List<EntityIdf> ExMembers { get; set; }

		public EnVCGroupOfViewEx()
		{

		}
		/// <summary>
		/// Takes the stored properties from a plain entity; ExMembers stays null until assigned.
		/// </summary>
		public EnVCGroupOfViewEx(EnVCGroupOfView value)
		{
			TorsaRen.Extend.ExClone.CopyProperty(value, this);
		}
		/// <summary>
		/// Hides the base Clone, so a call made through an EnVCGroupOfView reference returns a copy
		/// that shares ExMembers.
		/// </summary>
		public new EnVCGroupOfViewEx Clone()
		{
			var e = MemberwiseClone() as EnVCGroupOfViewEx;
			if (ExMembers != null)
			{
				// A fresh list filled with each member's Clone() result; a null ExMembers stays
				// null in the copy.
				e.ExMembers = new List<EntityIdf>();
				foreach (var x in ExMembers)
					e.ExMembers.Add(x.Clone());
			}
			return e;
		}
	}
}
