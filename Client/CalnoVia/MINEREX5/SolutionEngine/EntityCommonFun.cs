/*
 * Resolves an entity identifier to the matching entity held by a solution engine, and checks names
 * and assigns Sequence codes for root entities. The lookup picks a manager method from the
 * identifier's type, returns null for a null or zero-id identifier, and throws for a type it does
 * not list. The Sequence helpers take the largest existing Sequence string and pass it to
 * GetNextStringCode with width SystemConfig.KeyCodeWidth. The batch helper chains these codes so
 * each newly coded item follows the one coded before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 封装公共方法
    /// </summary>
   public static class EntityCommonFun
    {
        /// <summary>
        /// Types are matched by exact Type equality, so a type derived from one of the listed
        /// classes is not matched and falls through to the exception.
        /// </summary>
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISlnEntity GetEntityFromIdf(ISolutionEngine solutionEngine,EntityIdf entityIdf)
        {
            // A zero EntityId means no entity and returns null before the type is checked, so an
            // unlisted type does not throw in that case.
            if (entityIdf==null || entityIdf.EntityId==0) return null;
            System.Type entityType = entityIdf.EntityType;

            // The solution is a single object rather than a lookup, so it is returned only when
            // the id equals its AutoId.
            if (entityType == typeof(EnVCSolution))
                if (entityIdf.EntityId == solutionEngine.Solution.AutoId)
                    return solutionEngine.Solution;
                else
                    return null;
            // What comes back for an id the manager does not hold is up to that manager.
            if (entityType == typeof(EnVCGrade))
                return solutionEngine.BaseDataMng.GradeAndSquadMng.GetGrade(entityIdf.EntityId);
            if (entityType == typeof(EnVCSquad))
                return solutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad(entityIdf.EntityId);
            if (entityType == typeof(EnVCSubject))
                return solutionEngine.BaseDataMng.SubjectMng.GetSubject(entityIdf.EntityId);
            if (entityType == typeof(EnVCTeacher))
                return solutionEngine.BaseDataMng.TeacherMng.GetTeacher(entityIdf.EntityId);
            if (entityType == typeof(EnVCArea))
                return solutionEngine.BaseDataMng.AreaAndClassroomMng.GetArea(entityIdf.EntityId);
            if (entityType == typeof(EnVCClassroom))
                return solutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(entityIdf.EntityId);
            if (entityType == typeof(EnVCResource))
                return solutionEngine.BaseDataMng.ResourceMng.GetResource(entityIdf.EntityId);

            if (entityType == typeof(EnVCLessonCategory))
                return solutionEngine.LessonMng.GetLessonCategory(entityIdf.EntityId);
            if (entityType == typeof(EnVCGradeLesson))
                return solutionEngine.LessonMng.GetGradeLesson(entityIdf.EntityId);
            if (entityType == typeof(EnVCLesson))
                return solutionEngine.LessonMng.GetLesson(entityIdf.EntityId);

            if (entityType == typeof(EnVCGroupOfRule))
                return solutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(entityIdf.EntityId);
            if (entityType == typeof(EnVCGroupOfLsnSeries))
                return solutionEngine.RlnAndRuleMng.GetGroupOfLsnSeries(entityIdf.EntityId);
            if (entityType == typeof(EnVCGroupOfTchActSumSmooth))
                return solutionEngine.RlnAndRuleMng.GetGroupOfTchActSumSmooth(entityIdf.EntityId);
            if (entityType == typeof(EnVCGroupOfTchMutex))
                return solutionEngine.RlnAndRuleMng.GetGroupOfTchMutex(entityIdf.EntityId);
            if (entityType == typeof(EnVCGroupOfTchStyle))
                return solutionEngine.RlnAndRuleMng.GetGroupOfTchStyle(entityIdf.EntityId);
            if (entityType == typeof(EnVCGroupOfView))
                return solutionEngine.RlnAndRuleMng.GetGroupOfView(entityIdf.EntityId);

            // Reached only when no listed type matched; the message carries EntityTypeName.
            throw new Exception("类名不匹配！" + entityIdf.EntityTypeName);
        }

        #region Sequence管理

        // 该方法用于创建实体时校验名称，并对未赋值Sequence的值进行赋值
        // 1. 先获取当前最大的Sequence,基于该值+1赋值
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static KeyText<bool> ValidateAndLoadSequence<T>(IEnumerable<T> entities, T entity)where T : IRootEntity
		{
			// The trimmed name is written back to the entity, so the caller sees it even when
			// validation fails.
			entity.Name = entity.Name.SafeTrim();
			if (string.IsNullOrEmpty (entity.Name))
			{
				return new KeyText<bool> (false, "名称为空。");
			}
			string lower = entity.Name.SafeToLower ();
			// Names are compared case-insensitively, and an item with the same AutoId is skipped
			// so an entity already in the collection does not clash with itself.
			if (entities.Any ((T other) => other.Name.SafeToLower () == lower && other.AutoId != entity.AutoId))
			{
				return new KeyText<bool> (false, "名称与其它数据重复。");
			}
			if (string.IsNullOrEmpty (entity.Sequence))
			{
				// For strings, Max skips null values and returns null on an empty collection, so
				// text may be null when it is passed to GetNextStringCode.
				string text = entities.Max ((T other) => other.Sequence);
				entity.Sequence = text.GetNextStringCode (SystemConfig.KeyCodeWidth);
			}
			return new KeyText<bool> (true);
		}

        // 该方法用于创建实体时对未赋值Sequence的值进行赋值
        // 1. 先获取当前最大的Sequence,基于该值+1赋值
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static KeyText<bool> LoadSequence<T>(IEnumerable<T> entities, T entity) where T : IRootEntity
        {
            // An existing Sequence is kept, and no name check is made here.
            if (string.IsNullOrEmpty(entity.Sequence))
            {
                string maxSequence = entities.Max(other => other.Sequence);
                entity.Sequence = maxSequence.GetNextStringCode(SystemConfig.KeyCodeWidth);
            }
            return new KeyText<bool>(true);
        }

        // 该方法用于 对新创建的实体集合 或者 修改过的实体集合 赋值Sequence
        [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static KeyText<bool> ValidateAndLoadSequences<T>(IEnumerable<T> entities, IEnumerable<T> changedEntities) where T : IRootEntity
        {
            // Keys are the lower-cased names, each mapped to its item. Items added inside the loop
            // also land in the map, so later changed items are checked against earlier ones. A
            // name match is a duplicate unless both items share the same nonzero AutoId.
            Dictionary<string, T> set = new Dictionary<string, T>();
            // When two existing items share a lowered name, the later one wins the slot.
            foreach (T existing in entities) set[existing.Name.SafeToLower()] = existing;
            // This is computed once from entities only; after that, text moves to each newly
            // assigned code.
            string text = entities.Max(existing => existing.Sequence);
            foreach (T current in changedEntities)
            {
                current.Name = current.Name.SafeTrim();
                if (string.IsNullOrEmpty(current.Name))
                {
                    return new KeyText<bool>(false, "名称为空。");
                }
                string item = current.Name.SafeToLower();
                T other;
                // AutoId 0 marks an unsaved item, so any name match rejects it; with AutoId 7 on
                // both sides the match is the same record and passes.
                if (set.TryGetValue(item, out other) && (other.AutoId != current.AutoId || current.AutoId == 0))
                {
                    // Items handled before this return keep their trimmed names and any Sequence
                    // already assigned.
                    return new KeyText<bool>(false, "名称与其它数据重复：" + current.Name);
                }
                set[item] = current;
                if (string.IsNullOrEmpty(current.Sequence))
                {
                    current.Sequence = text.GetNextStringCode(SystemConfig.KeyCodeWidth);
                    // For example, with a maximum of M, the first blank item gets
                    // GetNextStringCode(M) and the second gets the code after that.
                    text = current.Sequence;
                }
        }
        return new KeyText<bool>(true);
		}

	#endregion

	}
}
