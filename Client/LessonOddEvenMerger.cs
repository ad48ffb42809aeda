/*
 * Classifies imported odd/even-week lesson rows against the lessons already stored with that
 * combined kind. LoadOddEvenWeekLessons turns the stored lessons into rows whose ids are replaced
 * by names. MergeLessons wraps each imported row in a merge entry and builds a lesson from it with
 * BuildLesson, which resolves names back to ids. It then finds a stored counterpart through
 * IsSameSlot and records whether the row should be added, updated, deleted, left alone or
 * rejected. ActBag holds a grade lesson, a lesson and two act lists, and reports whether any act's
 * Time moved. ScheduleActLabels holds label texts and renders the odd/even-week description of its
 * current act.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EtpOddEvenWeekLsn = CalnoVia.MINEREX4.ClientUI.S2_LessonMng2.EtpOddEvenWeekLsn;
using EtpOddEvenWeekLsnMerge = CalnoVia.MINEREX4.ClientUI.S2_LessonMng2.EtpOddEvenWeekLsnMerge;
using S4_Schedule1_Pre = CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre;
using VC4WinFmApp = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp;

internal static class LessonOddEvenMerger
{
	/// <summary>
	/// Carries one merge entry into the predicate that searches the stored rows, so that IsSameSlot
	/// can see the imported values it must match.
	/// </summary>
	private sealed class MergeMatchContext
	{
		/// <summary>
		/// Must be set before IsSameSlot is called, because every comparison reads
		/// mergeItem.NewValue.
		/// </summary>
		public EtpOddEvenWeekLsnMerge mergeItem;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsSameSlot(EtpOddEvenWeekLsn row)
		{
			// The squad pair matches either in the same order or swapped, and null counts as
			// empty. For example, stored squads (X, Y) match imported squads (Y, X). Teachers and
			// classrooms are not considered when finding a slot.
			if (((row.Squad1Name ?? "") == (mergeItem.NewValue.Squad1Name ?? "") && (row.Squad2Name ?? "") == (mergeItem.NewValue.Squad2Name ?? "")) || ((row.Squad1Name ?? "") == (mergeItem.NewValue.Squad2Name ?? "") && (row.Squad2Name ?? "") == (mergeItem.NewValue.Squad1Name ?? "")))
			{
				// The subject pair is checked separately from the squad pair, so swapped squads
				// with unswapped subjects still match.
				if ((row.SubjectAName ?? "") == (mergeItem.NewValue.SubjectAName ?? "") && (row.SubjectBName ?? "") == (mergeItem.NewValue.SubjectBName ?? ""))
				{
					return true;
				}
				return (row.SubjectAName ?? "") == (mergeItem.NewValue.SubjectBName ?? "") && (row.SubjectBName ?? "") == (mergeItem.NewValue.SubjectAName ?? "");
			}
			return false;
		}
	}

	/// <summary>
	/// Returns only the stored lessons of the OddEvenWeek kind. Each one comes with its names
	/// resolved for comparison with imported rows.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static IList<EtpOddEvenWeekLsn> LoadOddEvenWeekLessons()
	{
		IList<EnVCLesson> list = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.OddEvenWeek);
		List<EtpOddEvenWeekLsn> list2 = new List<EtpOddEvenWeekLsn>();
		foreach (EnVCLesson item in list)
		{
			EtpOddEvenWeekLsn item2 = ToOddEvenWeekLsn(item);
			list2.Add(item2);
		}
		return list2;
	}

	/// <summary>
	/// Copies both counts and replaces each positive id with the name of the looked-up entity. An
	/// id of zero or less leaves its name null, which the merge comparisons treat as empty.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static EtpOddEvenWeekLsn ToOddEvenWeekLsn(EnVCLesson lesson)
	{
		EtpOddEvenWeekLsn etpOddEvenWeekLsn = new EtpOddEvenWeekLsn
		{
			Value = lesson,
			LessonActCount = lesson.LessonActCount,
			DblLessonActCount = lesson.DblLessonActCount
		};
		if (lesson.Squad1Id > 0)
		{
			etpOddEvenWeekLsn.Squad1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id).Name;
		}
		if (lesson.Squad2Id > 0)
		{
			etpOddEvenWeekLsn.Squad2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad2Id).Name;
		}
		if (lesson.Subject1Id > 0)
		{
			etpOddEvenWeekLsn.SubjectAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id).Name;
		}
		if (lesson.Subject2Id > 0)
		{
			etpOddEvenWeekLsn.SubjectBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject2Id).Name;
		}
		if (lesson.Teacher1Id > 0)
		{
			etpOddEvenWeekLsn.TeacherAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
		}
		if (lesson.Teacher2Id > 0)
		{
			etpOddEvenWeekLsn.TeacherBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher2Id).Name;
		}
		if (lesson.Classroom1Id > 0)
		{
			etpOddEvenWeekLsn.ClassroomAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
		}
		if (lesson.Classroom2Id > 0)
		{
			etpOddEvenWeekLsn.ClassroomBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom2Id).Name;
		}
		return etpOddEvenWeekLsn;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void NumberAndTrimLessons(IList<EtpOddEvenWeekLsn> rows)
	{
		// Order is 1-based by list position, so rows[0] gets Order 1.
		for (int i = 0; i < rows.Count; i++)
		{
			EtpOddEvenWeekLsn etpOddEvenWeekLsn = rows[i];
			etpOddEvenWeekLsn.Order = i + 1;
			// The names are passed through SafeTrim here. MergeLessons later compares them with
			// exact string equality.
			etpOddEvenWeekLsn.Squad1Name = etpOddEvenWeekLsn.Squad1Name.SafeTrim();
			etpOddEvenWeekLsn.Squad2Name = etpOddEvenWeekLsn.Squad2Name.SafeTrim();
			etpOddEvenWeekLsn.SubjectAName = etpOddEvenWeekLsn.SubjectAName.SafeTrim();
			etpOddEvenWeekLsn.TeacherAName = etpOddEvenWeekLsn.TeacherAName.SafeTrim();
			etpOddEvenWeekLsn.ClassroomAName = etpOddEvenWeekLsn.ClassroomAName.SafeTrim();
			etpOddEvenWeekLsn.SubjectBName = etpOddEvenWeekLsn.SubjectBName.SafeTrim();
			etpOddEvenWeekLsn.TeacherBName = etpOddEvenWeekLsn.TeacherBName.SafeTrim();
			etpOddEvenWeekLsn.ClassroomBName = etpOddEvenWeekLsn.ClassroomBName.SafeTrim();
		}
	}

	/// <summary>
	/// Returns one merge entry per input row in input order, each with a MergeResult set. Every
	/// imported row is compared against the same snapshot of stored lessons, loaded once, so two
	/// imported rows can both pair with one stored lesson.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static KeyText<IList<EtpOddEvenWeekLsnMerge>> MergeLessons(IList<EtpOddEvenWeekLsn> rows)
	{
		List<EtpOddEvenWeekLsnMerge> list = new List<EtpOddEvenWeekLsnMerge>();
		foreach (EtpOddEvenWeekLsn item in rows)
		{
			list.Add(new EtpOddEvenWeekLsnMerge
			{
				NewValue = item
			});
		}
		IList<EtpOddEvenWeekLsn> list2 = LoadOddEvenWeekLessons();
		foreach (EtpOddEvenWeekLsnMerge merge in list)
		{
			MergeMatchContext context = new MergeMatchContext();
			context.mergeItem = merge;
			// A row with neither squad name is rejected before any lookup is done.
			if (string.IsNullOrEmpty(context.mergeItem.NewValue.Squad1Name) && string.IsNullOrEmpty(context.mergeItem.NewValue.Squad2Name))
			{
				context.mergeItem.MergeResult = DataMergeResult.NewValueIsFail;
				continue;
			}
			// BuildLesson returns a null Key together with a message on the first check that
			// fails. That message is kept as Infomation under RelationIsFail.
			KeyText<EnVCLesson> keyText = BuildLesson(context.mergeItem.NewValue);
			if ((object)keyText.Key == null)
			{
				context.mergeItem.MergeResult = DataMergeResult.RelationIsFail;
				context.mergeItem.Infomation = keyText.Text;
				continue;
			}
			context.mergeItem.Value = keyText.Key;
			// IsSameSlot is passed as the predicate over the stored rows. The Value built above is
			// kept even when no stored counterpart is found.
			context.mergeItem.OldValue = TelriRio2.FirstOrDefault(list2, context.IsSameSlot);
			if (context.mergeItem.OldValue == null)
			{
				// A new slot with LessonActCount 0 has nothing to add, so it is marked
				// NewValueIsFail; any other count becomes ToAdd.
				context.mergeItem.MergeResult = ((!(context.mergeItem.NewValue.LessonActCount == 0)) ? DataMergeResult.ToAdd : DataMergeResult.NewValueIsFail);
				continue;
			}
			// Giving the built lesson the stored AutoId makes a later update or delete refer to
			// the existing record.
			context.mergeItem.Value.AutoId = context.mergeItem.OldValue.Value.AutoId;
			// A count of 0 for an existing slot means remove it.
			if (context.mergeItem.NewValue.LessonActCount == 0)
			{
				context.mergeItem.MergeResult = DataMergeResult.ToDelete;
			}
			else
			{
				// The names are compared position by position. A row that matched only through a
				// swapped squad or subject pair therefore comes out as ToUpdate. LessonActCount
				// and DblLessonActCount are not part of this comparison.
				bool sameNames = (context.mergeItem.NewValue.Squad1Name ?? "") == (context.mergeItem.OldValue.Squad1Name ?? "") && (context.mergeItem.NewValue.Squad2Name ?? "") == (context.mergeItem.OldValue.Squad2Name ?? "") && (context.mergeItem.NewValue.SubjectAName ?? "") == (context.mergeItem.OldValue.SubjectAName ?? "") && (context.mergeItem.NewValue.SubjectBName ?? "") == (context.mergeItem.OldValue.SubjectBName ?? "") && (context.mergeItem.NewValue.TeacherAName ?? "") == (context.mergeItem.OldValue.TeacherAName ?? "") && (context.mergeItem.NewValue.TeacherBName ?? "") == (context.mergeItem.OldValue.TeacherBName ?? "") && (context.mergeItem.NewValue.ClassroomAName ?? "") == (context.mergeItem.OldValue.ClassroomAName ?? "");
				if (sameNames && (context.mergeItem.NewValue.ClassroomBName ?? "") == (context.mergeItem.OldValue.ClassroomBName ?? ""))
				{
					context.mergeItem.MergeResult = DataMergeResult.IsSame;
				}
				else
				{
					context.mergeItem.MergeResult = DataMergeResult.ToUpdate;
				}
			}
		}
		return new KeyText<IList<EtpOddEvenWeekLsnMerge>>(list);
	}

	/// <summary>
	/// Checks run in a fixed order, and the first failure ends the method. The checks are the count
	/// range, the double-count limit, the squads, the subjects, a required subject, the teachers
	/// and then the classrooms. On success the message is null.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static KeyText<EnVCLesson> BuildLesson(EtpOddEvenWeekLsn row)
	{
		// The range is inclusive: 0 and 60 pass, -1 and 61 fail. The message appends the bound as
		// text.
		if (row.LessonActCount < 0 || row.LessonActCount > 60)
		{
			return new KeyText<EnVCLesson>(null, "课节数必须在0到" + 60);
		}
		// A DblLessonActCount of 5 with a LessonActCount of 4 fails here, while 4 with 4 passes.
		if (row.DblLessonActCount > row.LessonActCount)
		{
			return new KeyText<EnVCLesson>(null, "双课节数不能超过课节数！");
		}
		// The new lesson takes the current solution's AutoId, and its kind is always OddEvenWeek,
		// whatever the row held.
		EnVCLesson enVCLesson = new EnVCLesson
		{
			SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
			CombinedKind = LessonCombinedKind.OddEvenWeek,
			LessonActCount = row.LessonActCount,
			DblLessonActCount = row.DblLessonActCount
		};
		// An empty name is skipped and leaves its id at the default. A non-empty name that is not
		// found fails the whole row.
		if (!string.IsNullOrEmpty(row.Squad1Name))
		{
			EnVCSquad enVCSquad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(row.Squad1Name);
			if ((object)enVCSquad == null)
			{
				return new KeyText<EnVCLesson>(null, "班级A不存在！");
			}
			enVCLesson.Squad1Id = enVCSquad.AutoId;
		}
		if (!string.IsNullOrEmpty(row.Squad2Name))
		{
			EnVCSquad enVCSquad2 = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(row.Squad2Name);
			if ((object)enVCSquad2 == null)
			{
				return new KeyText<EnVCLesson>(null, "班级B不存在！");
			}
			enVCLesson.Squad2Id = enVCSquad2.AutoId;
		}
		if (!string.IsNullOrEmpty(row.SubjectAName))
		{
			EnVCSubject enVCSubject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(row.SubjectAName);
			if ((object)enVCSubject == null)
			{
				return new KeyText<EnVCLesson>(null, "科目A不存在！");
			}
			enVCLesson.Subject1Id = enVCSubject.AutoId;
		}
		if (!string.IsNullOrEmpty(row.SubjectBName))
		{
			EnVCSubject enVCSubject2 = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(row.SubjectBName);
			if ((object)enVCSubject2 == null)
			{
				return new KeyText<EnVCLesson>(null, "科目B不存在！");
			}
			enVCLesson.Subject2Id = enVCSubject2.AutoId;
		}
		// This runs after both subject lookups, so it rejects only rows where both subject names
		// were empty.
		if (enVCLesson.Subject1Id == 0 && enVCLesson.Subject2Id == 0)
		{
			return new KeyText<EnVCLesson>(null, "科目A和科目B不能同时为空！");
		}
		if (!string.IsNullOrEmpty(row.TeacherAName))
		{
			EnVCTeacher enVCTeacher = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(row.TeacherAName);
			if ((object)enVCTeacher == null)
			{
				return new KeyText<EnVCLesson>(null, "教师A不存在！");
			}
			enVCLesson.Teacher1Id = enVCTeacher.AutoId;
		}
		if (!string.IsNullOrEmpty(row.TeacherBName))
		{
			EnVCTeacher enVCTeacher2 = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(row.TeacherBName);
			if ((object)enVCTeacher2 == null)
			{
				return new KeyText<EnVCLesson>(null, "教师B不存在！");
			}
			enVCLesson.Teacher2Id = enVCTeacher2.AutoId;
		}
		if (!string.IsNullOrEmpty(row.ClassroomAName))
		{
			EnVCClassroom enVCClassroom = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(row.ClassroomAName);
			if ((object)enVCClassroom == null)
			{
				return new KeyText<EnVCLesson>(null, "教室A不存在！");
			}
			enVCLesson.Classroom1Id = enVCClassroom.AutoId;
		}
		if (!string.IsNullOrEmpty(row.ClassroomBName))
		{
			EnVCClassroom enVCClassroom2 = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(row.ClassroomBName);
			if ((object)enVCClassroom2 == null)
			{
				return new KeyText<EnVCLesson>(null, "教室B不存在！");
			}
			enVCLesson.Classroom2Id = enVCClassroom2.AutoId;
		}
		return new KeyText<EnVCLesson>(enVCLesson, null);
	}
}
/// <summary>
/// Plain holder of one grade lesson, one lesson and two act lists that are compared by position.
/// </summary>
internal class ActBag
{
	private EnVCGradeLesson gradelesson;

	private EnVCLesson lesson;

	private IList<S4_Schedule1_Pre.PreScheduleAct4UI> originalActs;

	private IList<S4_Schedule1_Pre.PreScheduleAct4UI> currentActs;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCGradeLesson GetGradeLesson()
	{
		return gradelesson;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetGradeLesson(EnVCGradeLesson gl)
	{
		gradelesson = gl;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public long GetGradeLessonID()
	{
		// A null grade lesson gives 0 instead of throwing.
		if ((object)GetGradeLesson() != null)
		{
			return GetGradeLesson().AutoId;
		}
		return 0L;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCLesson GetLesson()
	{
		return lesson;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLesson(EnVCLesson l)
	{
		lesson = l;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public long GetLessonID()
	{
		// A null lesson gives 0 instead of throwing.
		if ((object)GetLesson() != null)
		{
			return GetLesson().AutoId;
		}
		return 0L;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<S4_Schedule1_Pre.PreScheduleAct4UI> GetOriginalActs()
	{
		return originalActs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetOriginalActs(IList<S4_Schedule1_Pre.PreScheduleAct4UI> acts)
	{
		originalActs = acts;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<S4_Schedule1_Pre.PreScheduleAct4UI> GetCurrentActs()
	{
		return currentActs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCurrentActs(IList<S4_Schedule1_Pre.PreScheduleAct4UI> acts)
	{
		currentActs = acts;
	}

	/// <summary>
	/// Walks the original list and compares Time at the same index in the current list. It returns
	/// true at the first difference. The current list must be at least as long as the original one,
	/// and entries beyond the original count are not examined. An empty original list gives false.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool HasTimeChanged()
	{
		for (int i = 0; i < GetOriginalActs().Count; i++)
		{
			if (GetCurrentActs()[i].Time != GetOriginalActs()[i].Time)
			{
				return true;
			}
		}
		return false;
	}
}
internal class ScheduleActLabels
{
	/// <summary>
	/// Storage for five label texts and a current act. Only OddWeekStr1 and OddWeekStr compute
	/// anything, and both read currentAct.
	/// </summary>
	private string title;

	private string subtitle;

	private string note;

	private string remark;

	private string footer;

	private CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre.PreScheduleAct4UI currentAct;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetTitle()
	{
		return title;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetTitle(string value)
	{
		title = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetSubtitle()
	{
		return subtitle;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSubtitle(string value)
	{
		subtitle = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetNote()
	{
		return note;
	}

	public string OddWeekStr1
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// The lesson's setting takes precedence; a value of 0 is treated as unset, so the
			// grade lesson is tried next. When neither has a non-zero value, the result is an
			// empty string.
			if (currentAct != null && (object)currentAct.Lesson != null && currentAct.Lesson.OddEvenWeek != 0)
			{
				// The enum description is wrapped in fixed text before and after.
				return "第" + currentAct.Lesson.OddEvenWeek.GetDescription() + "周生效";
			}
			if ((object)currentAct != null && (object)currentAct.GradeLesson != null && currentAct.GradeLesson.OddEvenWeek != 0)
			{
				return "第" + currentAct.GradeLesson.OddEvenWeek.GetDescription() + "周生效";
			}
			return "";
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetNote(string value)
	{
		note = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetRemark()
	{
		return remark;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetRemark(string value)
	{
		remark = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetFooter()
	{
		return footer;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetFooter(string value)
	{
		footer = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre.PreScheduleAct4UI GetCurrentAct()
	{
		return currentAct;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void SetCurrentAct(CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre.PreScheduleAct4UI act)
	{
		currentAct = act;
	}

	/// <summary>
	/// Unlike OddWeekStr1, the grade lesson's value wins here when both the lesson and the grade
	/// lesson are present. A zero value is not skipped.
	/// </summary>
	public string OddWeekStr
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			// Starts from the enum's default, which is what gets described when neither the lesson
			// nor the grade lesson is set.
			CalnoVia.MINEREX.Model.TimeOddEven oddEvenWeek = default(CalnoVia.MINEREX.Model.TimeOddEven);
			if ((object)currentAct.Lesson != null)
			{
				oddEvenWeek = currentAct.Lesson.OddEvenWeek;
			}
			if ((object)currentAct.GradeLesson != null)
			{
				oddEvenWeek = currentAct.GradeLesson.OddEvenWeek;
			}
			return oddEvenWeek.GetDescription();
		}
	}
}
