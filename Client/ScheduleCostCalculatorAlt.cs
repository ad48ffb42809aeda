/*
 * Rates each candidate operation by the drop it would cause in the summed penalty of the teachers
 * on its lessons. Base penalties are computed once per teacher from the unchanged schedule. Each
 * operation's teachers are then rescored with the operation applied, and before minus after is
 * stored at its time. Here run counting covers every section of three or more slots, daily
 * imbalance counts all sections and divides by three inside its counter, and no evening term is
 * subtracted.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

internal class ScheduleCostCalculatorAlt : IMatrixBuilder
{
	/// <summary>
	/// Set once by the constructor; every method reads Solution and lesson data through
	/// GetScheduleMng.
	/// </summary>
	private ScheduleMngImplV4 scheduleMng;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScheduleCostCalculatorAlt(ScheduleMngImplV4 scheduleMngImplV4)
	{
		SetScheduleMng(scheduleMngImplV4);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal ScheduleMngImplV4 GetScheduleMng()
	{
		return scheduleMng;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetScheduleMng(ScheduleMngImplV4 scheduleMngImplV4)
	{
		scheduleMng = scheduleMngImplV4;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VcTimeMatrix<int> BuildMatrix(EnVCLessonActEgn lessonAct, VcTimeMatrix<DtOperation> operations)
	{
		// Without an operation, its matrices give each teacher's current penalty.
		ScheduleTimeMatrixBuilder baseBuilder = new ScheduleTimeMatrixBuilder(GetScheduleMng());
		// Deduplicates teachers shared by several operations, so each base cost is computed once
		// and added without a key clash.
		RBTreeSet20<long> teacherIds = new RBTreeSet20<long>();
		foreach (VcTimeValue<DtOperation> timeValue in operations.EachEnabled())
		{
			foreach (DtOperationItem detail in timeValue.Value.Details)
			{
				foreach (ISlnEntity entity in GetScheduleMng().LessonData.LessonsDict()[detail.Act.LessonId].EachEntitys)
				{
					if (entity is EnVCTeacher)
					{
						teacherIds.Add(entity.AutoId);
					}
				}
			}
		}
		SortedDictionary<long, int> baseCosts = new SortedDictionary<long, int>();
		foreach (long teacherId in teacherIds)
		{
			VcTimeMatrix<EnVCLessonAct> teacherMatrix = baseBuilder.BuildTimeMatrix(new EnVCTeacher
			{
				AutoId = teacherId
			});
			int cost = CountLongRuns(teacherMatrix);
			// Added unscaled, because CountDayImbalance already divides by three.
			cost += CountDayImbalance(teacherMatrix);
			cost += CountScatter(teacherMatrix);
			baseCosts.Add(teacherId, cost);
		}
		VcTimeMatrix<int> result = new VcTimeMatrix<int>(GetScheduleMng().Solution);
		foreach (int time in GetScheduleMng().Solution.EachTimeValue())
		{
			// Times without an operation keep the matrix default.
			if (operations[time] == null)
			{
				continue;
			}
			DtOperation operation = operations[time];
			// This builder applies the operation, giving the "after" matrices.
			ScheduleTimeMatrixBuilder builder = new ScheduleTimeMatrixBuilder(GetScheduleMng(), operation);
			RBTreeSet20<long> affectedTeacherIds = new RBTreeSet20<long>();
			foreach (DtOperationItem operationItem in operation.Details)
			{
				foreach (ISlnEntity affectedEntity in GetScheduleMng().LessonData.LessonsDict()[operationItem.Act.LessonId].EachEntitys)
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
				// The teacher's cached cost from the first pass; teachers not on this operation's
				// lessons stay out of the difference.
				costBefore += baseCosts[affectedTeacherId];
				VcTimeMatrix<EnVCLessonAct> changedMatrix = builder.BuildTimeMatrix(new EnVCTeacher
				{
					AutoId = affectedTeacherId
				});
				int changedCost = CountLongRuns(changedMatrix);
				changedCost += CountDayImbalance(changedMatrix);
				changedCost += CountScatter(changedMatrix);
				costAfter += changedCost;
			}
			// Positive means improvement: a before of 10 and an after of 6 store 4.
			result[time] = costBefore - costAfter;
		}
		return result;
	}

	/// <summary>
	/// For every active day and every section longer than two slots, a run of n ≥ 3 consecutive
	/// occupied slots adds (n-2)², so a run of 4 adds 4.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountLongRuns(VcTimeMatrix<EnVCLessonAct> teacherMatrix)
	{
		int penalty = 0;
		for (int day = 0; day < GetScheduleMng().Solution.ActiveDayArr.Length; day++)
		{
			if (!(!GetScheduleMng().Solution.ActiveDayArr[day]))
			{
				for (int section = 0; section < GetScheduleMng().Solution.SectionSizeArr.Length; section++)
				{
					if (GetScheduleMng().Solution.SectionSizeArr[section] <= 2)
					{
						continue;
					}
					int run = 0;
					for (int order = 1; order <= GetScheduleMng().Solution.SectionSizeArr[section]; order++)
					{
						VcTime key = new VcTime
						{
							Day = day,
							Section = (TimeDaysSection)section,
							SectionsOrder = order
						};
						// A free slot ends the run; a run still open at the section's end is
						// settled after the loop.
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
	/// Charges each day by its shortfall from maxBusy beyond one slot, across all sections, then
	/// floors the total divided by three: a raw sum of 5 returns 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountDayImbalance(VcTimeMatrix<EnVCLessonAct> teacherMatrix)
	{
		int[] slotsPerDay = new int[30];
		int[] busyPerDay = new int[30];
		foreach (VcTime time in GetScheduleMng().Solution.EachTime())
		{
			// No section mask here: every slot of the day counts.
			slotsPerDay[time.Day]++;
			if (teacherMatrix[time] != null)
			{
				busyPerDay[time.Day]++;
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
		return penalty / 3;
	}

	/// <summary>
	/// Per active day, adds 2 for exactly one forenoon and one afternoon lesson, and 1 for each gap
	/// inside a section. Right after a single-slot Morn or Noon section, it subtracts 1 when
	/// forenoon or afternoon slot 1 holds the same squad, and adds 1 when the lesson comes later.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private int CountScatter(VcTimeMatrix<EnVCLessonAct> teacherMatrix)
	{
		int penalty = 0;
		for (int day = 0; day < GetScheduleMng().Solution.ActiveDayArr.Length; day++)
		{
			if (!GetScheduleMng().Solution.ActiveDayArr[day])
			{
				continue;
			}
			VcTime lastTime = default(VcTime);
			EnVCLessonActEgn lastAct = null;
			int forenoonCount = 0;
			int afternoonCount = 0;
			foreach (VcTime time in GetScheduleMng().Solution.EachTime_Day(day))
			{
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
					// Stopping early is enough, because only counts of exactly one in each half
					// add cost.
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
			foreach (VcTime slot in GetScheduleMng().Solution.EachTime_Day(day))
			{
				if (teacherMatrix[slot] == null)
				{
					continue;
				}
				EnVCLessonActEgn act = GetScheduleMng().AtEditSchedule.GetAllLessonActDict()[teacherMatrix[slot].AutoId];
				// A default lastTime means no earlier lesson today; adjacent lessons cost nothing.
				if (lastTime == default(VcTime) || lastTime == slot.GetPrevious())
				{
					lastTime = slot;
					lastAct = act;
				}
				else if (lastTime.Section == TimeDaysSection.Morn && GetScheduleMng().Solution.SectionSizeArr[0] == 1 && slot.Section == TimeDaysSection.Forenoon)
				{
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
				else if (lastTime.Section == TimeDaysSection.Noon && GetScheduleMng().Solution.SectionSizeArr[2] == 1 && slot.Section == TimeDaysSection.Afternoon)
				{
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
					// Gaps between different sections are not charged.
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
