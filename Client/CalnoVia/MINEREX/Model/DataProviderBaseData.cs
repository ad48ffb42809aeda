/*
 * Builds an ordered, in-memory view of base data (grades, squads, subjects, teachers, areas,
 * classrooms and resources) from a DataContainerBaseData and answers lookups against it. The
 * constructor does all the work once. It orders each list, builds id dictionaries for squads,
 * subjects and teachers, and copies grade and area names and sequences onto squads and classrooms.
 * After that the lists are only read: List methods hand out copies, Each methods stream them, and
 * TryGet methods find entities by id, by name or through an EntityIdf. GetEntity turns a miss into
 * an exception.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX.Model
{
	/// <summary>
	/// 基础数据提供器数据（基础数据：年级、班级、学科、教师等）
	/// 负责基础数据的构造与修改，并提供数据访问的各类便捷方法
	/// </summary>
	public class DataProviderBaseData
	{
		/// <summary>
		/// Each list holds the same entity objects as Data, reordered once in the constructor and
		/// never reassigned afterwards. An absent source list becomes an empty list, so readers
		/// need no null checks.
		/// </summary>
		private IList<EnVCGrade> GradeSortedList { get; set; }
		private IList<EnVCSquad> SquadSortedList { get; set; }
		private IList<EnVCSubject> SubjectSortedList { get; set; }
		private IList<EnVCTeacher> TeacherSortedList { get; set; }
		private IList<EnVCArea> AreaSortedList { get; set; }
		private IList<EnVCClassroom> ClassroomSortedList { get; set; }
		private IList<EnVCResource> ResourceSortedList { get; set; }

		/// <summary>
		/// Id indexes exist only for squads, subjects and teachers; the other kinds are found by a
		/// linear scan of their sorted list. When the source list is null, an empty
		/// SortedDictionary stands in so that TryGetValue still works.
		/// </summary>
		private IDictionary<long, EnVCSquad> SquadDict { get; set; }
		private IDictionary<long, EnVCSubject> SubjectDict { get; set; }
		private IDictionary<long, EnVCTeacher> TeacherDict { get; set; }

		/// <summary>
		/// 获取包含数据的数据容器
		/// </summary>
		public DataContainerBaseData Data { get; private set; }

		/// <summary>
		/// 初始化基础数据提供器的基础信息
		/// </summary>
		public DataProviderBaseData(DataContainerBaseData dataContainer, bool cloneEntity)
		{
			// With cloneEntity false, Data is the caller's own container, so the name copying at
			// the end of the constructor writes onto the caller's squad and classroom objects.
			Data = cloneEntity ? dataContainer.Clone() : dataContainer;
			if (Data.AreaList == null)
				AreaSortedList = new List<EnVCArea>();
			else
				AreaSortedList = Data.AreaList.OrderBy(x => x.Sequence).ToList();
			// Must run after the area list is built, because the sort key calls TryGetArea, which
			// scans AreaSortedList. A classroom with AreaId 0 or an unknown area gets a 40-space
			// prefix instead of its area's padded sequence, so classrooms group by area and then
			// by their own sequence.
			if (Data.ClassroomList == null)
				ClassroomSortedList = new List<EnVCClassroom>();
			else
				ClassroomSortedList = Data.ClassroomList.OrderBy(x =>
					((x.AreaId == 0 || TryGetArea(x.AreaId) == null) ? new string(' ', 40) : TryGetArea(x.AreaId).Sequence.ToUniform(40)) + x.Sequence).ToList();
			// Grades must be ordered before squads, because the squad sort key below reads
			// GradeSortedList through TryGetGrade.
			if (Data.GradeList == null)
				GradeSortedList = new List<EnVCGrade>();
			else
				GradeSortedList = Data.GradeList.OrderBy(x => x.Sequence).ToList();
			if (Data.SquadList == null)
			{
				SquadSortedList = new List<EnVCSquad>();
				SquadDict = new SortedDictionary<long, EnVCSquad>();
			}
			else
			{
				// Same scheme as classrooms: padded grade sequence plus squad sequence, squads
				// without a grade first, and an unmatched nonzero GradeId sorts with them.
				SquadSortedList = Data.SquadList.OrderBy(x => 
					((x.GradeId == 0 || TryGetGrade(x.GradeId) == null) ? new string(' ', 40) : TryGetGrade(x.GradeId).Sequence.ToUniform(40)) + x.Sequence).ToList();
				// The index is filled from the already sorted list; how TryToDictionary handles
				// repeated AutoIds is decided by that extension.
				SquadDict = SquadSortedList.TryToDictionary(x => x.AutoId);
			}
			if (Data.SubjectList == null)
			{
				SubjectSortedList = new List<EnVCSubject>();
				SubjectDict = new SortedDictionary<long, EnVCSubject>();
			}
			else
			{
				SubjectSortedList = Data.SubjectList.OrderBy(x => x.Sequence).ToList();
				SubjectDict = SubjectSortedList.TryToDictionary(x => x.AutoId);
			}
			if (Data.TeacherList == null)
			{
				TeacherSortedList = new List<EnVCTeacher>();
				TeacherDict = new SortedDictionary<long, EnVCTeacher>();
			}
			else
			{
				TeacherSortedList = Data.TeacherList.OrderBy(x => x.Sequence).ToList();
				TeacherDict = TeacherSortedList.TryToDictionary(x => x.AutoId);
			}
			if (Data.ResourceList == null)
				ResourceSortedList = new List<EnVCResource>();
			else
				ResourceSortedList = Data.ResourceList.OrderBy(x => x.Sequence).ToList();

			// Copies each squad's grade name and sequence onto the squad. Squads with a GradeId of
			// 0 or below are skipped, and a GradeId that matches no grade leaves the squad's
			// GradeName and GradeSequence unchanged.
			foreach (var squad in SquadSortedList)
			{
				if (squad.GradeId <= 0)
					continue;
				var grade = GradeSortedList.FirstOrDefault(x => x.AutoId == squad.GradeId);
				if (grade != null)
				{
					squad.GradeName = grade.Name;
					squad.GradeSequence = grade.Sequence;
				}
			}
			// Same copying for classrooms from their area, with the same skipping of AreaId 0 or
			// below and of unmatched ids.
			foreach (var classroom in ClassroomSortedList)
			{
				if (classroom.AreaId <= 0)
					continue;
				var area = AreaSortedList.FirstOrDefault(x => x.AutoId == classroom.AreaId);
				if (area != null)
				{
					classroom.AreaName = area.Name;
					classroom.AreaSequence = area.Sequence;
				}
			}
		}

		#region GetXxx – 获取数据

		/// <summary>
		/// 获取年级列表
		/// </summary>
		public IList<EnVCGrade> ListGrade()
		{
			// Returns a new list, so callers may add, remove or reorder items without disturbing
			// the provider; the entities inside are still the shared ones.
			return new List<EnVCGrade>(GradeSortedList);
		}

		/// <summary>
		/// 获取班级列表
		/// </summary>
		public IList<EnVCSquad> ListSquad()
		{
			return new List<EnVCSquad>(SquadSortedList);
		}

		/// <summary>
		/// 根据年级ID获取班级列表
		/// </summary>
		public IList<EnVCSquad> ListSquad(long gradeId)
		{
			// Linear filter that keeps the sorted order. An unknown gradeId gives an empty list,
			// and passing 0 returns the squads that have no grade.
			var list = new List<EnVCSquad>();
			foreach (var squad in SquadSortedList)
				if (squad.GradeId == gradeId)
					list.Add(squad);
			return list;
		}

		/// <summary>
		/// 根据班级AutoId获取班级
		/// </summary>
		public EnVCSquad GetSquad(long AutoId)
		{
			// Uses a linear scan rather than the SquadDict lookup that TryGetSquad(long) uses, and
			// returns null when no squad has that AutoId.
			EnVCSquad squad = null;
			foreach (var squ in SquadSortedList)
			{
				if (squ.AutoId == AutoId)
				{
					squad = squ;
					break;
				}
			}
			return squad;
		}

		/// <summary>
		/// 获取学科列表
		/// </summary>
		public IList<EnVCSubject> ListSubject()
		{
			return new List<EnVCSubject>(SubjectSortedList);
		}

		/// <summary>
		/// 获取教师列表
		/// </summary>
		public IList<EnVCTeacher> ListTeacher()
		{
			return new List<EnVCTeacher>(TeacherSortedList);
		}

		/// <summary>
		/// 获取教室列表
		/// </summary>
		public IList<EnVCClassroom> ListClassroom()
		{
			return new List<EnVCClassroom>(ClassroomSortedList);
		}

		/// <summary>
		/// 获取音视区域列表
		/// </summary>
		public IList<EnVCArea> ListArea()
		{
			return new List<EnVCArea>(AreaSortedList);
		}

		/// <summary>
		/// 获取资源活动列表
		/// </summary>
		public IList<EnVCResource> ListResource()
		{
			return new List<EnVCResource>(ResourceSortedList);
		}

		/// <summary>
		/// 对所有年级做迭代集
		/// </summary>
		public IEnumerable<EnVCGrade> EachGrade()
		{
			// Lazy iterator: nothing runs until enumeration starts, and callers walk the
			// provider's own sorted list without a copy being made.
			foreach (var grade in GradeSortedList)
				yield return grade;
		}

		/// <summary>
		/// 对所有班级做迭代集
		/// </summary>
		public IEnumerable<EnVCSquad> EachSquad()
		{
			foreach (var squad in SquadSortedList)
				yield return squad;
		}

		/// <summary>
		/// 对指定年级做迭代集
		/// </summary>
		public IEnumerable<EnVCSquad> EachSquad(long gradeId)
		{
			// Same filter as ListSquad(gradeId), but yielded lazily instead of collected.
			foreach (var squad in SquadSortedList)
				if (squad.GradeId == gradeId)
					yield return squad;
		}

		/// <summary>
		/// 对所有学科做迭代集
		/// </summary>
		public IEnumerable<EnVCSubject> EachSubject()
		{
			foreach (var subject in SubjectSortedList)
				yield return subject;
		}

		/// <summary>
		/// 对所有教师做迭代集
		/// </summary>
		public IEnumerable<EnVCTeacher> EachTeacher()
		{
			foreach (var teacher in TeacherSortedList)
				yield return teacher;
		}

		/// <summary>
		/// 对所有教室做迭代集
		/// </summary>
		public IEnumerable<EnVCClassroom> EachClassroom()
		{
			foreach (var classroom in ClassroomSortedList)
				yield return classroom;
		}

		/// <summary>
		/// 对所有区域做迭代集
		/// </summary>
		public IEnumerable<EnVCArea> EachArea()
		{
			foreach (var area in AreaSortedList)
				yield return area;
		}

		/// <summary>
		/// 对所有资源活动做迭代集
		/// </summary>
		public IEnumerable<EnVCResource> EachResource()
		{
			foreach (var resource in ResourceSortedList)
				yield return resource;
		}

		#endregion

		#region - 尝试性地获取实体对象 ♦

		/// <summary>
		/// 试图获取指定的班级
		/// </summary>
		/// <param name="id">班级ID</param>
		/// <returns>
		/// 若获取成功则返回该班级
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCSquad TryGetSquad(long id)
		{
			EnVCSquad squad;
			// On a miss, TryGetValue sets squad to null, and that null is returned as is.
			SquadDict.TryGetValue(id, out squad);
			return squad;
		}

		/// <summary>
		/// 试图获取指定的班级
		/// </summary>
		/// <param name="idList">ID列表</param>
		/// <returns>
		/// 若成功则返回其列表（空列表表示一个都没命中）
		/// 否则不会触发任何异常，而是返回一个空的集合
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IList<EnVCSquad> TryGetSquadList(IList<long> idList)
		{
			// Ids with no match are dropped, and a null or empty idList yields an empty list. The
			// result is reordered by Sequence, so input order is lost: ids [7, 3] whose squads
			// have sequences 2 and 1 come back as squad 3, then squad 7. A repeated id adds the
			// same squad twice.
			var list = new List<EnVCSquad>();
			if (idList != null && idList.Count > 0)
			{
				foreach (var id in idList)
				{
					EnVCSquad squad;
					if (SquadDict.TryGetValue(id, out squad))
						list.Add(squad);
				}
			}
			list = list.OrderBy(x => x.Sequence).ToList();
			return list;
		}

		/// <summary>
		/// 试图获取指定的学科
		/// </summary>
		/// <param name="id">学科ID</param>
		/// <returns>
		/// 若获取成功则返回该学科
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCSubject TryGetSubject(long id)
		{
			EnVCSubject subject;
			// A miss leaves subject null, which is returned.
			SubjectDict.TryGetValue(id, out subject);
			return subject;
		}

		/// <summary>
		/// 试图获取指定的学科
		/// </summary>
		/// <param name="idList">ID列表</param>
		/// <returns>
		/// 若成功则返回其列表（空列表表示一个都没命中）
		/// 否则不会触发任何异常，而是返回一个空的集合
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IList<EnVCSubject> TryGetSubjectList(IList<long> idList)
		{
			// Same rules as TryGetSquadList: misses are dropped, duplicates are kept, and the
			// result is ordered by Sequence.
			var list = new List<EnVCSubject>();
			if (idList != null && idList.Count > 0)
			{
				foreach (var id in idList)
				{
					EnVCSubject subject;
					if (SubjectDict.TryGetValue(id, out subject))
						list.Add(subject);
				}
			}
			list = list.OrderBy(x => x.Sequence).ToList();
			return list;
		}

		/// <summary>
		/// 试图获取指定的教师
		/// </summary>
		/// <param name="id">教师ID</param>
		/// <returns>
		/// 若获取成功则返回该教师
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCTeacher TryGetTeacher(long id)
		{
			EnVCTeacher teacher;
			TeacherDict.TryGetValue(id, out teacher);
			return teacher;
		}

		/// <summary>
		/// 试图获取指定的教师
		/// </summary>
		/// <param name="idList">ID列表</param>
		/// <returns>
		/// 若成功则返回其列表（空列表表示一个都没命中）
		/// 否则不会触发任何异常，而是返回一个空的集合
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IList<EnVCTeacher> TryGetTeacherList(IList<long> idList)
		{
			// Same rules again: unmatched ids are skipped and the result is sorted by Sequence,
			// not by input order.
			var list = new List<EnVCTeacher>();
			if (idList != null && idList.Count > 0)
			{
				foreach (var id in idList)
				{
					EnVCTeacher teacher;
					if (TeacherDict.TryGetValue(id, out teacher))
						list.Add(teacher);
				}
			}
			list = list.OrderBy(x => x.Sequence).ToList();
			return list;
		}

		/// <summary>
		/// 试图获取指定的教室
		/// </summary>
		/// <param name="id">教室ID</param>
		/// <returns>
		/// 若获取成功则返回该教室
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCClassroom TryGetClassroom(long id)
		{
			// Classrooms, grades, areas and resources have no dictionary, so these id lookups scan
			// the sorted list and return the first match or null.
			return ClassroomSortedList.FirstOrDefault(x => x.AutoId == id);
		}

		/// <summary>
		/// 试图获取指定的年级
		/// </summary>
		/// <param name="id">年级ID</param>
		/// <returns>
		/// 若获取成功则返回该年级
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCGrade TryGetGrade(long id)
		{
			return GradeSortedList.FirstOrDefault(x => x.AutoId == id);
		}

		/// <summary>
		/// 试图获取指定的音视区域
		/// </summary>
		/// <param name="id">音视区域ID</param>
		/// <returns>
		/// 若获取成功则返回该音视区域
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCArea TryGetArea(long id)
		{
			return AreaSortedList.FirstOrDefault(x => x.AutoId == id);
		}

		/// <summary>
		/// 试图获取指定的资源活动
		/// </summary>
		/// <param name="id">资源活动ID</param>
		/// <returns>
		/// 若获取成功则返回该资源活动
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCResource TryGetResource(long id)
		{
			return ResourceSortedList.FirstOrDefault(x => x.AutoId == id);
		}

		/// <summary>
		/// 根据班级名称试图获取班级
		/// </summary>
		/// <param name="name">班级名称（长名与短名均考虑）</param>
		/// <returns>
		/// 若成功则返回这个班级
		/// 否则返回 null
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public EnVCSquad TryGetSquad(string name)
		{
			// Both sides are trimmed and lower-cased, so " Class1 " matches a squad named
			// "class1". Either Name or ShortName may match, and when several squads match, the
			// first in sorted order wins.
			name = name.SafeTrim().SafeToLower();
			return SquadSortedList.FirstOrDefault(x => (x.Name.SafeTrim().SafeToLower() == name) || (x.ShortName.SafeTrim().SafeToLower() == name));
		}

		/// <summary>
		/// Subjects match on Name or ShortName, using the same trimming and case folding as squads.
		/// </summary>
		public EnVCSubject TryGetSubject(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return SubjectSortedList.FirstOrDefault(x => (x.Name.SafeTrim().SafeToLower() == name) || (x.ShortName.SafeTrim().SafeToLower() == name));
		}

		/// <summary>
		/// Unlike squads and subjects, teachers match on Name only.
		/// </summary>
		public EnVCTeacher TryGetTeacher(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return TeacherSortedList.FirstOrDefault(x => x.Name.SafeTrim().SafeToLower() == name);
		}

		/// <summary>
		/// Classrooms, grades, areas and resources likewise compare only the trimmed, lower-cased
		/// Name, returning the first hit in sorted order or null.
		/// </summary>
		public EnVCClassroom TryGetClassroom(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return ClassroomSortedList.FirstOrDefault(x => x.Name.SafeTrim().SafeToLower() == name);
		}

		public EnVCGrade TryGetGrade(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return GradeSortedList.FirstOrDefault(x => x.Name.SafeTrim().SafeToLower() == name);
		}

		public EnVCArea TryGetArea(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return AreaSortedList.FirstOrDefault(x => x.Name.SafeTrim().SafeToLower() == name);
		}

		public EnVCResource TryGetResource(string name)
		{
			name = name.SafeTrim().SafeToLower();
			return ResourceSortedList.FirstOrDefault(x => x.Name.SafeTrim().SafeToLower() == name);
		}

		/// <summary>
		/// 获取指定的基础数据实体对象（若找不到，则会触发异常）
		/// </summary>
		/// <param name="entityIdf">指定的基础数据实体信息</param>
		/// <returns>
		/// 若获取成功则返回该基础数据实体对象
		/// 若获取失败则会触发异常
		/// 
		/// 1、若封装的类型不在本容器的数据集内，则会触发异常。
		/// 2、若封装的类型不是基础数据类型，则会触发异常。
		/// </returns>
		/// <related>
		/// TryGetEntity(EntityIdf)
		/// </related>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IRootEntity GetEntity(EntityIdf entityIdf)
		{
			// Any null from TryGetEntity becomes an exception here, whether the type is
			// unsupported or the id is simply not found. The message always quotes the type name.
			var entity = TryGetEntity(entityIdf);
			if (entity == null)
				throw new Exception("不能识别的类型：" + entityIdf.EntityTypeName);
			return entity;
		}

		/// <summary>
		/// 试图获取指定的基础数据实体对象
		/// </summary>
		/// <param name="entityIdf">指定的基础数据实体信息</param>
		/// <returns>
		/// 若获取成功则返回该基础数据实体对象
		/// 若获取失败（无法获取、不是基础数据类型等）则返回空
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IRootEntity TryGetEntity(EntityIdf entityIdf)
		{
			// 若没指定实体信息则返回空
			if (entityIdf == null || !entityIdf.HasValue)
				return null;

			// Dispatch compares exact Type objects, so a subclass of one of these entity types
			// falls through to the final null. Each branch delegates to the id-based TryGet
			// method, so a known type with an unknown id also yields null.
			var type = entityIdf.EntityType;

			#region ◊ 年级
			if (type == typeof(EnVCGrade))
				return TryGetGrade(entityIdf.EntityId);
			#endregion

			#region ◊ 班级
			if (type == typeof(EnVCSquad))
				return TryGetSquad(entityIdf.EntityId);
			#endregion

			#region ◊ 学科
			if (type == typeof(EnVCSubject))
				return TryGetSubject(entityIdf.EntityId);
			#endregion

			#region ◊ 教师
			if (type == typeof(EnVCTeacher))
				return TryGetTeacher(entityIdf.EntityId);
			#endregion

			#region ◊ 区域
			if (type == typeof(EnVCArea))
				return TryGetArea(entityIdf.EntityId);
			#endregion

			#region ◊ 教室
			if (type == typeof(EnVCClassroom))
				return TryGetClassroom(entityIdf.EntityId);
			#endregion

			#region ◊ 资源
			if (type == typeof(EnVCResource))
				return TryGetResource(entityIdf.EntityId);
			#endregion

			// Any type other than the seven base-data kinds checked above ends here.
			return null;
		}

		/// <summary>
		/// 试图获取指定的基础数据实体对象列表
		/// </summary>
		/// <param name="entityIdfList">指定的基础数据实体信息列表</param>
		/// <returns>
		/// 若能够执行则返回基础数据实体对象列表，其中若某项无效则不包含在内
		/// 否则不会触发任何异常，而是返回一个空的集合
		/// </returns>
		/// <history>
		/// 2013-01-07
		/// </history>
		public IList<IRootEntity> TryGetEntityList(IList<EntityIdf> entityIdfList)
		{
			// Null, empty or unmatched items are skipped rather than failing the whole call; a
			// null or empty input gives an empty list.
			var list = new List<IRootEntity>();
			if (entityIdfList != null && entityIdfList.Count > 0)
			{
				foreach (var entityIdf in entityIdfList)
				{
					var entity = TryGetEntity(entityIdf);
					if (entity != null)
						list.Add(entity);
				}
			}
			// The sort key is a string made of the type text, a space and then the sequence.
			// Entities therefore group by type text and, within a type, order by the text form of
			// Sequence.
			list = list.OrderBy(x => x.TheTypeText + " " + x.Sequence).ToList();
			return list;
		}

		#endregion
	}
}
