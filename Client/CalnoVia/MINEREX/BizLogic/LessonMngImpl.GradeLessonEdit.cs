/*
 * Manages grade lessons within a solution. A grade lesson is one record for a grade, subject and
 * lesson category that groups per-class lesson rows, which point to it through GradeLessonId.
 * Validation checks the act counts and that the category and grade belong to the lesson's
 * solution. Deletion removes the grade lesson, its child lessons and their dependent rows.
 * Expansion unlinks the children and copies the grade lesson's pre-schedule times onto each child.
 * Collapse builds a grade lesson from one standard lesson per class of a grade. Each write runs in
 * a transaction that is rolled back and rethrown on any exception.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using System.Collections.Generic;

using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;

using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX.BizLogic
{
	public partial class LessonMngImpl
	{
		/// <summary>
		/// Runs each check in turn, reading the category, grade and subject from the database, and
		/// returns false with a message at the first failure. LessonActCount must be 1 to 60.
		/// DblLessonActCount must not be negative and, when it is positive, may be at most half of
		/// LessonActCount. For example, 7 acts allow 3 double acts, but 4 fail because 4*2=8&gt;7.
		/// </summary>
		KeyText<bool> ValidateGradeLesson(EnVCGradeLesson enVCGradeLesson)
		{
			if (enVCGradeLesson.LessonActCount <= 0 || enVCGradeLesson.LessonActCount > 60
				|| enVCGradeLesson.DblLessonActCount < 0
				|| enVCGradeLesson.DblLessonActCount > 0 && enVCGradeLesson.DblLessonActCount * 2 > enVCGradeLesson.LessonActCount)
				return new KeyText<bool>(false, "课次频率 或 双课次课次频率错误。");

			// Category id 0 means no category, so the solution match is checked only when a
			// category is set.
			if (enVCGradeLesson.LessonCategoryId != 0)
			{
				EnVCLessonCategory enLessonCategory = ThisModule.DbHelper.Get<EnVCLessonCategory>(enVCGradeLesson.LessonCategoryId);
				if (enLessonCategory == null || enVCGradeLesson.SolutionId != enLessonCategory.SolutionId)
					return new KeyText<bool>(false, "排课方案与课次类型不匹配，不能修改。");
			}

			// The grade must exist and share the solution, while the subject only has to exist.
			EnVCGrade enGrade = ThisModule.DbHelper.Get<EnVCGrade>(enVCGradeLesson.GradeId);
			if (enGrade == null || enVCGradeLesson.SolutionId != enGrade.SolutionId)
				return new KeyText<bool>(false, "排课方案与年级不匹配，不能修改。");
			EnVCSubject enSubject = ThisModule.DbHelper.Get<EnVCSubject>(enVCGradeLesson.SubjectId);
			if (enSubject == null)
				return new KeyText<bool>(false, "指定的科目不存在。");

			return new KeyText<bool>(true);
		}

		public KeyText<bool> DeleteGradeLesson(EnVCGradeLesson value)
		{
			// The child lessons are read before the transaction starts, and the same whereList
			// later deletes them.
			WhereList whereList = new WhereList();
			whereList.Add(new WhereNodeInt("SolutionId", value.SolutionId));
			whereList.Add(new WhereNodeInt("GradeLessonId", value.AutoId));
			IList<EnVCLesson> lessons = ThisModule.DbHelper.Query<EnVCLesson>(whereList);
			using (ITransactionProvider trans = ThisModule.GetTransactionProvider())
			{
				trans.Begin();
				try
				{
					// Act rows and pre-schedule rows keyed by the child lesson ids go first.
					// Relation and rule cleanup then runs per lesson, followed by the lessons
					// themselves, the grade lesson's own pre-schedule row and rules, and finally
					// the grade lesson.
					ThisModule.DbHelper.Delete_Where<EnVCLessonAct>(
						new WhereList(
							new WhereNodeInt("SolutionId", value.SolutionId),
							new WhereNodeIntIn("LessonId", from e in lessons select e.AutoId)));
					ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(
						new WhereList(
							new WhereNodeInt("SolutionId", value.SolutionId),
							new WhereNodeIntIn("LessonId", from e in lessons select e.AutoId)));
					foreach (var lesson in lessons)
					{
						ThisModule.RlnAndRuleMng.DeleteLessons(lesson);
					}
					ThisModule.DbHelper.Delete_Where<EnVCLesson>(whereList);
					ThisModule.DbHelper.Delete_Where<EnVCPreSchedule>(new WhereList(new WhereNodeInt("SolutionId", value.SolutionId), new WhereNodeInt("GradeLessonId", value.AutoId)));
					ThisModule.RlnAndRuleMng.DeleteLessons(value);
					ThisModule.DbHelper.Delete<EnVCGradeLesson>(value);

					trans.Commit();

					return new KeyText<bool>(true);
				}
				catch (Exception ex)
				{
					// After rollback the exception reaches the caller, so a failure never comes
					// back as a false result.
					trans.Rollback();
					throw ex;
				}
			}
		}

		public KeyText<bool> ModifyGradeLesson(EnVCGradeLesson value)
		{
			// Doubling DblLessonActCount must not exceed LessonActCount, so 10 acts allow at most
			// 5 double acts.
			if (value.LessonActCount <= 0 || value.LessonActCount > 60 || value.DblLessonActCount * 2 > value.LessonActCount)
				return new KeyText<bool>(false, "课次频率 或 双课次课次频率错误。");

			// Compares the stored row with the incoming one. The grade may not change. If subject,
			// category, both counts, balance group and remark are all equal, it reports success
			// without writing, and otherwise SaveGradeLesson performs the save.
			EnVCGradeLesson enVCGradeLesson = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.AutoId);
			if (enVCGradeLesson.GradeId != value.GradeId)
				return new KeyText<bool>(false, "年级不支持修改。");
			if (enVCGradeLesson.SubjectId == value.SubjectId && enVCGradeLesson.LessonCategoryId == value.LessonCategoryId
				&& enVCGradeLesson.LessonActCount == value.LessonActCount && enVCGradeLesson.DblLessonActCount == value.DblLessonActCount
				&& enVCGradeLesson.GroupForBalance == value.GroupForBalance && enVCGradeLesson.Remark == value.Remark)
				return new KeyText<bool>(true);
			return SaveGradeLesson(value);
		}

		/// <summary>
		/// 拆分
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public KeyText<bool> ExpandGradeLesson(EnVCGradeLesson value)
		{
			// Only grade and subject are compared with the stored row, and other field changes in
			// value are not applied here.
			EnVCGradeLesson enVCGradeLesson = ThisModule.DbHelper.Get<EnVCGradeLesson>(value.AutoId);
			if (enVCGradeLesson.GradeId != value.GradeId || enVCGradeLesson.SubjectId != value.SubjectId)
				return new KeyText<bool>(false, "不支持修改年级、科目。");

			EnVCPreSchedule enPreSchedule = null;
			IList<EnVCPreSchedule> listPreSchedules = null;
			enPreSchedule = ThisModule.DbHelper.Get_Where<EnVCPreSchedule>(
				new WhereList(
					new WhereNodeInt("SolutionId", value.SolutionId),
					new WhereNodeInt("GradeLessonId", value.AutoId)));
			// Times are pushed down only when the grade lesson has a pre-schedule with a non-empty
			// ActTimeList. A child without its own pre-schedule gets a new one carrying that list.
			// A child that has one gets the grade list prepended with a comma, so "a" and "b"
			// become "a,b".
			if (enPreSchedule != null && !string.IsNullOrEmpty(enPreSchedule.ActTimeList))
			{
				IList<EnVCLesson> enVCLessons = ThisModule.DbHelper.Query<EnVCLesson>(
					new WhereList(
						new WhereNodeInt("SolutionId", enVCGradeLesson.SolutionId),
						new WhereNodeInt("GradeLessonId", enVCGradeLesson.AutoId)));
				listPreSchedules = ThisModule.DbHelper.Query<EnVCPreSchedule>(
					new WhereList(
						new WhereNodeInt("SolutionId", enVCGradeLesson.SolutionId),
						new WhereNodeIntIn("LessonId", from e in enVCLessons select e.AutoId)));
				var tList = enPreSchedule.ActTimeList;
				foreach (var lesson in enVCLessons)
				{
					var temp = listPreSchedules.FirstOrDefault(p => p.LessonId == lesson.AutoId);
					if (temp == null)
						listPreSchedules.Add(new EnVCPreSchedule()
						{
							ActTimeList = tList,
							LessonId = lesson.AutoId,
							SolutionId = lesson.SolutionId
						});
					else
						temp.ActTimeList = tList + "," + temp.ActTimeList;
				}
			}
			using (ITransactionProvider trans = ThisModule.GetTransactionProvider())
			{
				trans.Begin();
				try
				{
					// Setting GradeLessonId to 0 keeps the child lessons but makes them
					// standalone.
					ThisModule.DbHelper.Update_Where<EnVCLesson>(new WhereList(new WhereNodeInt("SolutionId", enVCGradeLesson.SolutionId), new WhereNodeInt("GradeLessonId", enVCGradeLesson.AutoId)), new KeyValue<string, object>("GradeLessonId", 0));
					if (enPreSchedule != null)
						ThisModule.DbHelper.Delete<EnVCPreSchedule>(enPreSchedule);
					if (listPreSchedules != null)
						foreach (var enVCPreSchedule in listPreSchedules)
						{
							// AutoId 0 marks pre-schedules built above and not yet stored. These
							// are inserted with a creation time, while existing ones update only
							// ActTimeList with a modification time.
							if (enVCPreSchedule.AutoId == 0)
							{
								enVCPreSchedule.cTime = Data.TimeHelper.GetTime();
								ThisModule.Business.Insert<EnVCPreSchedule>(enVCPreSchedule);
							}
							else
							{
								enVCPreSchedule.mTime = Data.TimeHelper.GetTime();
								ThisModule.Business.Update<EnVCPreSchedule>(enVCPreSchedule, "ActTimeList");
							}
						}
					// The grade lesson is removed last, inside the same transaction as the
					// unlinking.
					ThisModule.DbHelper.Delete<EnVCGradeLesson>(enVCGradeLesson);
					trans.Commit();
					return new KeyText<bool>(true);
				}
				catch (Exception ex)
				{
					trans.Rollback();
					throw ex;
				}
			}
		}

		/// <summary>
		/// 合并课次
		/// </summary>
		/// <param name="solution"></param>
		/// <param name="values"></param>
		/// <returns></returns>
		public KeyText<EnVCGradeLessonEx> CollapseLesson(EnVCSolution solution, IList<EnVCLesson> values)
		{
			// At least two lessons are required. Every one must be found in the solution, so the
			// number found has to equal the number passed.
			if (values == null || values.Count <= 1)
				return new KeyText<EnVCGradeLessonEx>(null, "传入的课次不足以合并。");
			IList<EnVCLesson> enVCLessons = ThisModule.DbHelper.Query<EnVCLesson>(new WhereList(new WhereNodeInt("SolutionId", solution.AutoId), new WhereNodeIntIn(nameof(EnVCLesson.AutoId), from e in values select e.AutoId)));
			if (enVCLessons.Count != values.Count)
				return new KeyText<EnVCGradeLessonEx>(null, "传入的课次包含无效课次。");
			long gradeId = 0;
			// The grade comes from the class (Squad1Id) of the first found lesson, and 0 means
			// that class was not found.
			var pLesson = ThisModule.DbHelper.Get_Where<EnVCSquad>(new WhereList(new WhereNodeInt("SolutionId", solution.AutoId), new WhereNodeInt(nameof(EnVCSquad.AutoId), enVCLessons[0].Squad1Id)));
			if (pLesson != null)
				gradeId = pLesson.GradeId;
			if (gradeId == 0)
				return new KeyText<EnVCGradeLessonEx>(null, "传入的课次包含无效课次。");
			IList<EnVCSquad> pSquads = ThisModule.DbHelper.Query<EnVCSquad>(new WhereList(new WhereNodeInt("SolutionId", solution.AutoId), new WhereNodeInt("GradeId", gradeId)));
			// The lesson count must equal the number of classes in the grade, so a grade with 4
			// classes needs exactly 4 lessons.
			if (pSquads.Count != enVCLessons.Count)
				return new KeyText<EnVCGradeLessonEx>(null, "合并失败，班级数量不匹配。");
			// Settings are copied from the first lesson, and the loop below requires every lesson
			// to match them.
			EnVCGradeLesson enNew = new EnVCGradeLesson()
			{
				DblLessonActCount = enVCLessons[0].DblLessonActCount,
				GradeId = gradeId,
				GroupForBalance = enVCLessons[0].GroupForBalance,
				LessonActCount = enVCLessons[0].LessonActCount,
				LessonCategoryId = enVCLessons[0].LessonCategoryId,
				SolutionId = solution.AutoId,
				SubjectId = enVCLessons[0].Subject1Id
			};
			// Refuses to proceed if a grade lesson already exists for the same solution, category,
			// grade and subject.
			if (ThisModule.DbHelper.GetCount<EnVCGradeLesson>(new WhereList(new WhereNodeInt("SolutionId", enNew.SolutionId), new WhereNodeInt("LessonCategoryId", enNew.LessonCategoryId), new WhereNodeInt("GradeId", enNew.GradeId), new WhereNodeInt("SubjectId", enNew.SubjectId))) > 0)
				return new KeyText<EnVCGradeLessonEx>(null, "要合并的数据已经存在。");

			foreach (var enVCLesson in enVCLessons)
			{
				// Each lesson must be unlinked and of Standard kind, and must match the new grade
				// lesson's category, subject and counts. A null and an empty balance group count
				// as equal.
				if (enVCLesson.GradeLessonId != 0 || enVCLesson.CombinedKind != LessonCombinedKind.Standard ||
					enVCLesson.LessonCategoryId != enNew.LessonCategoryId ||
					enVCLesson.Subject1Id != enNew.SubjectId ||
					enVCLesson.LessonActCount != enNew.LessonActCount ||
					enVCLesson.DblLessonActCount != enNew.DblLessonActCount ||
					(enVCLesson.GroupForBalance ?? "") != (enNew.GroupForBalance ?? ""))
					return new KeyText<EnVCGradeLessonEx>(null, "传入的课次存在问题。");
				// Each matched class is removed from pSquads so it cannot match twice. Since the
				// counts are equal, every class of the grade is then covered exactly once.
				var enPSquad = pSquads.FirstOrDefault(p => p.AutoId == enVCLesson.Squad1Id);
				if (enPSquad == null)
					return new KeyText<EnVCGradeLessonEx>(null, "传入的课次存在问题。");
				pSquads.Remove(enPSquad);
			}
			using (ITransactionProvider trans = ThisModule.GetTransactionProvider())
			{
				trans.Begin();
				try
				{
					enNew.cTime = Data.TimeHelper.GetTime();
					ThisModule.Business.Insert<EnVCGradeLesson>(enNew);
					// The lessons are linked to enNew.AutoId as it stands after the Insert above.
					ThisModule.DbHelper.Update_Where<EnVCLesson>(new WhereList(new WhereNodeInt("SolutionId", solution.AutoId), new WhereNodeIntIn(nameof(EnVCLesson.AutoId), from e in enVCLessons select e.AutoId)), new KeyValue<string, object>("GradeLessonId", enNew.AutoId));
					trans.Commit();
					// The result wraps the new grade lesson and the lesson rows read from the
					// database, not the objects passed in.
					return new KeyText<EnVCGradeLessonEx>(new EnVCGradeLessonEx(enNew)
					{
						ExItems = enVCLessons.ToList()
					});
				}
				catch (Exception ex)
				{
					trans.Rollback();
					throw ex;
				}
			}
		}
	}
}
