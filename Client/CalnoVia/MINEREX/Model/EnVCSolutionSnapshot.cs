/*
 * Holds one saved snapshot of a timetable solution and packs its lock and lesson-act state into
 * two memo text columns. The ORM and JSON attributes map each property to an F-prefixed column or
 * key. BuildEntityLockValues and BuildActValues flatten lists into ';'-separated records before
 * saving. UnBuildEntityLockValues and UnBuildActValues parse those strings back into objects after
 * loading.
 */
namespace CalnoVia.MINEREX.Model
{
	using Newtonsoft.Json;
	using TorsaRen.Extend;
	using TorsaRen.Framework.ORM;
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;


	[OrmEntity(TableName = "TVCSolutionSnapshot", FieldDefaultPrefix = "F")]
	public class EnVCSolutionSnapshot : ISlnEntity
	{
		[OrmPK, OrmValue]
		[JsonProperty("FAutoId")]
		public Int64 AutoId { get; set; }

		[OrmValue(Index = true)]
		[JsonProperty("FSolutionId")]
		public Int64 SolutionId { get; set; }

		[OrmValue(Title = "时间")]
		[JsonProperty("FSnapshotTime")]
		public DateTime SnapshotTime { get; set; }

		[OrmValue(Title = "日志")]
		[JsonProperty("FIsLogOfRollback")]
		[JsonConverter(typeof(BoolConvert))]
		public bool IsLogOfRollback { get; set; }


		[OrmValue(Title = "保存数")]
		[JsonProperty("FCountOfActModified")]
		public Int32 CountOfActModified { get; set; }

		[OrmValue(Title = "描述")]
		[JsonProperty("FDescription")]
		public String Description { get; set; }


		[OrmValue(ValueKind = OrmValueKind.Memo)]
		[JsonProperty("FEntityLockValues")]
		public String EntityLockValues { get; set; }

		[OrmValue(ValueKind = OrmValueKind.Memo)]
		[JsonProperty("FActValues")]
		public String ActValues { get; set; }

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

		#region ==辅助方法==

		/// <summary>
		/// Writes one "TypeName:Id;" record per lock, so a lock of type T with id 5 gives "T:5;".
		/// Since r starts as null, an empty list returns null rather than an empty string; both
		/// unbuild methods treat null and empty the same way.
		/// </summary>
		public static string BuildEntityLockValues(IList<EnVCEntityLock> values)
		{
			string r = null;
			foreach (var s in values)
			{
				r += s.EntityTypeName + ":" + s.EntityId + ";";
			}
			return r;
		}
		public static string BuildActValues(IList<EnVCLessonAct> values)
		{
			string r = null;
			foreach (var s in values)
			{
				// Acts that are unlocked and have a zero TimeValue are skipped, so the string
				// holds only acts whose state differs from that default. For example, act 42,
				// locked at time 3, becomes "42:1:3;".
				if (s.IsLocked || s.TimeValue != 0)
					r += s.AutoId + ":" + (s.IsLocked ? "1" : "0") + ":" + s.TimeValue + ";";
			}
			return r;
		}

		/// <summary>
		/// Every parsed entry comes back with IsLocked set to true, because only locks are ever
		/// stored. Null or empty input gives an empty list, never null.
		/// </summary>
		public static IList<EntityLock> UnBuildEntityLockValues(string values)
		{
			List<EntityLock> r = new List<EntityLock>();
			if (string.IsNullOrEmpty(values)) return r;
			string[] ks = values.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string k in ks)
			{
				string s = k;
				string entityType = ExString.SafeCut(ref s, ":");
				Int64 entityId = s.TryToInt64(0);
				var ev = new EntityLock();
				ev.Entity = new EntityIdf(entityType, entityId);
				ev.IsLocked = true;
				// Entries whose entity does not report HasValue are dropped, so malformed records
				// vanish silently instead of raising an error.
				if (ev.Entity.HasValue)
					r.Add(ev);
			}
			return r;
		}
		/// <summary>
		/// Reads the fields in the order BuildActValues writes them: id, then the "1"/"0" lock
		/// flag, then the time value. Null or empty input gives an empty list.
		/// </summary>
		public static IList<EnVCLessonAct> UnBuildActValues(string values)
		{
			List<EnVCLessonAct> r = new List<EnVCLessonAct>();
			if (string.IsNullOrEmpty(values)) return r;
			string[] ks = values.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string k in ks)
			{
				string s = k;
				EnVCLessonAct ev = new EnVCLessonAct();
				ev.AutoId = ExString.SafeCut(ref s, ":").TryToInt64(0);
				ev.IsLocked = ExString.SafeCut(ref s, ":") == "1";
				ev.TimeValue = s.TryToInt32(0);
				// Entries whose id parses to zero are discarded. Acts left out of the string are
				// not recreated, so callers must treat them as unlocked with time 0.
				if (ev.AutoId != 0)
					r.Add(ev);
			}
			return r;
		}
		#endregion

	}
}
