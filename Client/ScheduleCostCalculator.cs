/*
 * Scores each candidate operation by how much it would lower the summed timetable penalty of the
 * teachers on its lessons. BuildMatrix first gathers the teachers tied to enabled operations and
 * caches each one's penalty on the schedule as it stands. Then, for each time holding an
 * operation, it rebuilds those teachers' matrices with the operation applied and stores before
 * minus after. The penalty adds three private counters (long consecutive runs, uneven daily load,
 * scattered or gapped lessons), and all of them read section sizes and active days from the shared
 * schedule manager.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

internal class ScheduleCostCalculator : IMatrixBuilder
{
	private ScheduleMngImplV4 scheduleMng;

	internal ScheduleMngImplV4 scheduleMngImpl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return scheduleMng;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			scheduleMng = value;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScheduleCostCalculator(ScheduleMngImplV4 scheduleMngImplV4)
	{
		scheduleMngImpl = scheduleMngImplV4;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn lessonAct, VcTimeMatrix<DtOperation> operations)
	{
		// Built without an operation, so its matrices show the current schedule; they give the
		// "before" cost that every operation is compared against.
		ScheduleTimeMatrixBuilder baseBuilder = new ScheduleTimeMatrixBuilder(scheduleMngImpl);
		// The set keeps each teacher once even when several operations share a lesson, so
		// baseCosts.Add below never sees a repeated key.
		RBTreeSet20<long> teacherIds = new RBTreeSet20<long>();
		foreach (VcTimeValue<DtOperation> timeValue in operations.EachEnabled())
		{
			foreach (DtOperationItem detail in timeValue.Value.Details)
			{
				foreach (ISlnEntity entity in scheduleMngImpl.LessonData.LessonsDict()[detail.Act.LessonId].EachEntitys)
				{
					if (entity is EnVCTeacher)
					{
						teacherIds.Add(entity.AutoId);
					}
				}
			}
		}
		SortedDictionary<long, int> baseCosts = new SortedDictionary<long, int>();
		// A section takes part in run counting only when it holds at least three slots, since a
		// run shorter than three is never penalised.
		bool[] longRunSections = new bool[5];
		for (int i = 0; i < scheduleMngImpl.Solution.SectionSizeArr.Length; i++)
		{
			longRunSections[i] = scheduleMngImpl.Solution.SectionSizeArr[i] >= 3;
		}
		// Imbalance is weighed over sections 0 to 3 that hold more than one slot; index 4 is
		// excluded by the explicit false below.
		bool[] balanceSections = new bool[5];
		for (int j = 0; j < scheduleMngImpl.Solution.SectionSizeArr.Length - 1; j++)
		{
			balanceSections[j] = scheduleMngImpl.Solution.SectionSizeArr[j] > 1;
		}
		balanceSections[4] = false;
		// Stays null unless section 4 has more than one slot, and the subtraction below runs only
		// when it is set.
		bool[] eveningSections = null;
		if (scheduleMngImpl.Solution.SectionSizeArr[4] > 1)
		{
			eveningSections = new bool[5];
		}
		foreach (long teacherId in teacherIds)
		{
			VcTimeMatrix<EnVCLessonAct> teacherMatrix = baseBuilder.BuildTimeMatrix(new EnVCTeacher
			{
				AutoId = teacherId
			});
			int cost = CountLongRuns(teacherMatrix, longRunSections);
			// Integer division softens the imbalance term: a raw value of 2 adds 0, and 5 adds 1.
			cost += CountDayImbalance(teacherMatrix, balanceSections) / 3;
			if (eveningSections != null)
			{
				cost -= CountDayImbalance(teacherMatrix, eveningSections);
			}
			cost += CountScatter(teacherMatrix);
			baseCosts.Add(teacherId, cost);
		}
		VcTimeMatrix<int> result = new VcTimeMatrix<int>(scheduleMngImpl.Solution);
		// Only times with a non-null operation get a value; other cells keep the matrix default.
		foreach (int time in scheduleMngImpl.Solution.EachTimeValue())
		{
			if (operations[time] == null)
			{
				continue;
			}
			DtOperation operation = operations[time];
			// This builder applies the operation, so its matrices show the schedule as it would be
			// after the change.
			ScheduleTimeMatrixBuilder builder = new ScheduleTimeMatrixBuilder(scheduleMngImpl, operation);
			RBTreeSet20<long> affectedTeacherIds = new RBTreeSet20<long>();
			foreach (DtOperationItem operationItem in operation.Details)
			{
				foreach (ISlnEntity affectedEntity in scheduleMngImpl.LessonData.LessonsDict()[operationItem.Act.LessonId].EachEntitys)
				{
					if (affectedEntity is EnVCTeacher)
					{
						affectedTeacherIds.Add(affectedEntity.AutoId);
					}
				}
			}
			int costBefore = 0;
			int costAfter = 0;
			foreach (long affectedTeacherId in affectedTeacherIds)
			{
				// Only teachers on this operation's lessons enter the difference; each must
				// already be in baseCosts from the first pass.
				costBefore += baseCosts[affectedTeacherId];
				VcTimeMatrix<EnVCLessonAct> changedMatrix = builder.BuildTimeMatrix(new EnVCTeacher
				{
					AutoId = affectedTeacherId
				});
				int changedCost = CountLongRuns(changedMatrix, longRunSections);
				changedCost += CountDayImbalance(changedMatrix, balanceSections) / 3;
				if (eveningSections != null)
				{
					changedCost -= CountDayImbalance(changedMatrix, eveningSections);
				}
				changedCost += CountScatter(changedMatrix);
				costAfter += changedCost;
			}
			// Positive means the operation lowers the penalty: a before of 7 and an after of 4
			// store 3.
			result[time] = costBefore - costAfter;
		}
		return result;
	}

	/// <summary>
	/// Scans each masked section of more than two slots on every active day for back-to-back
	/// occupied slots. A run of length n ≥ 3 costs (n-2)², so runs of 3, 4 and 5 cost 1, 4 and 9.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountLongRuns(VcTimeMatrix<EnVCLessonAct> teacherMatrix, bool[] sectionMask)
	{
		int penalty = 0;
		for (int day = 0; day < scheduleMngImpl.Solution.ActiveDayArr.Length; day++)
		{
			if (!(!scheduleMngImpl.Solution.ActiveDayArr[day]))
			{
				for (int section = 0; section < scheduleMngImpl.Solution.SectionSizeArr.Length; section++)
				{
					if (scheduleMngImpl.Solution.SectionSizeArr[section] <= 2 || !sectionMask[section])
					{
						continue;
					}
					int run = 0;
					for (int order = 1; order <= scheduleMngImpl.Solution.SectionSizeArr[section]; order++)
					{
						VcTime key = new VcTime
						{
							Day = day,
							Section = (TimeDaysSection)section,
							SectionsOrder = order
						};
						// An empty slot closes the current run; the check after the loop settles a
						// run that reaches the section's end.
						if (teacherMatrix[key] == null)
						{
							if (run >= 3)
							{
								penalty += (run - 2) * (run - 2);
							}
							run = 0;
						}
						else
						{
							run++;
						}
					}
					if (run >= 3)
					{
						penalty += (run - 2) * (run - 2);
					}
				}
			}
		}
		return penalty;
	}

	/// <summary>
	/// Counts the masked slots per day and how many the teacher fills. Each day with masked slots
	/// is then charged by how far it falls below maxBusy, less one of leeway. For example, busy
	/// counts 4, 1 and 3 give maxBusy 4: the second day adds 2, and the third adds nothing because
	/// its gap is only 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountDayImbalance(VcTimeMatrix<EnVCLessonAct> teacherMatrix, bool[] sectionMask)
	{
		// One counter per day index 0 to 29.
		int[] slotsPerDay = new int[30];
		int[] busyPerDay = new int[30];
		foreach (VcTime time in scheduleMngImpl.Solution.EachTime())
		{
			if (sectionMask[(int)time.Section])
			{
				slotsPerDay[time.Day]++;
				if (teacherMatrix[time] != null)
				{
					busyPerDay[time.Day]++;
				}
			}
		}
		int penalty = 0;
		int maxBusy = TelriRio2.Max((IEnumerable<int>)busyPerDay);
		for (int i = 0; i < 30; i++)
		{
			if (slotsPerDay[i] > 0 && maxBusy - busyPerDay[i] > 1)
			{
				penalty += maxBusy - busyPerDay[i] - 1;
			}
		}
		return penalty;
	}

	/// <summary>
	/// Adds cost per active day for lessons that are spread out, in two passes over that day's
	/// slots.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountScatter(VcTimeMatrix<EnVCLessonAct> teacherMatrix)
	{
		int penalty = 0;
		for (int day = 0; day < scheduleMngImpl.Solution.ActiveDayArr.Length; day++)
		{
			if (!scheduleMngImpl.Solution.ActiveDayArr[day])
			{
				continue;
			}
			VcTime lastTime = default(VcTime);
			EnVCLessonActEgn lastAct = null;
			int forenoonCount = 0;
			int afternoonCount = 0;
			foreach (VcTime time in scheduleMngImpl.Solution.EachTime_Day(day))
			{
				// This pass stops once either half holds two lessons, so +2 applies only when the
				// teacher has exactly one forenoon and one afternoon lesson.
				if (teacherMatrix[time] != null && (time.Section == TimeDaysSection.Forenoon || time.Section == TimeDaysSection.Afternoon))
				{
					if (time.Section == TimeDaysSection.Forenoon)
					{
						forenoonCount++;
					}
					else
					{
						afternoonCount++;
					}
					if (forenoonCount > 1 || afternoonCount > 1)
					{
						break;
					}
				}
			}
			if (forenoonCount == 1 && afternoonCount == 1)
			{
				penalty += 2;
			}
			foreach (VcTime slot in scheduleMngImpl.Solution.EachTime_Day(day))
			{
				if (teacherMatrix[slot] == null)
				{
					continue;
				}
				EnVCLessonActEgn act = scheduleMngImpl.AtEditSchedule.GetAllLessonActDict()[teacherMatrix[slot].AutoId];
				// lastTime still at default means no occupied slot has been seen today; the first
				// one, and any slot that directly follows the last, costs nothing.
				if (lastTime == default(VcTime) || lastTime == slot.GetPrevious())
				{
					lastTime = slot;
					lastAct = act;
				}
				else if (lastTime.Section == TimeDaysSection.Morn && scheduleMngImpl.Solution.SectionSizeArr[0] == 1 && slot.Section == TimeDaysSection.Forenoon)
				{
					// After a single-slot Morn section, a lesson in forenoon slot 1 earns a
					// one-point credit when its Squad1Id matches the morning lesson's. A later
					// forenoon slot leaves a gap and costs one.
					if (slot.SectionsOrder == 1)
					{
						if (act.Lesson.Squad1Id == lastAct.Lesson.Squad1Id)
						{
							penalty--;
						}
					}
					else
					{
						penalty++;
					}
					lastTime = slot;
					lastAct = act;
				}
				else if (lastTime.Section == TimeDaysSection.Noon && scheduleMngImpl.Solution.SectionSizeArr[2] == 1 && slot.Section == TimeDaysSection.Afternoon)
				{
					// Same rule across a single-slot Noon section into the afternoon.
					if (slot.SectionsOrder == 1)
					{
						if (act.Lesson.Squad1Id == lastAct.Lesson.Squad1Id)
						{
							penalty--;
						}
					}
					else
					{
						penalty++;
					}
					lastTime = slot;
					lastAct = act;
				}
				else
				{
					// Any other gap costs one only inside one section: forenoon slots 1 and 3 add
					// 1, while a forenoon lesson followed later by an afternoon one adds nothing.
					if (lastTime.Section == slot.Section)
					{
						penalty++;
					}
					lastTime = slot;
					lastAct = act;
				}
			}
		}
		return penalty;
	}
}
