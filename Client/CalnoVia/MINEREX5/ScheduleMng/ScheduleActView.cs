/*
 * Presents a layered view of the schedule in which each layer applies one operation's act moves on
 * top of a parent layer or, at the root, the edit schedule of the root manager. Building a layer
 * clones every moved act, sets its time to the target, and records in a squad/slot tree which
 * slots were emptied (null) and which are now filled. Lookups check the layer's own changes first,
 * then fall through the parent chain to the root schedule's acts and matrices. Only a root view
 * stores a manager; child views reach it by walking up through GetRootScheduleMng.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX5.ScheduleMng
{
using StringTable;

[DefaultMember("Item")]
internal class ScheduleActView
{
	private ScheduleMngImpl scheduleMng;

	private ScheduleActView parent;

	private DtOperation operation;

	/// <summary>
	/// Clones of the moved acts keyed by act AutoId; stays null when the operation is null or has
	/// no details.
	/// </summary>
	private IDictionary<long, EnVCLessonAct> changedActs;

	/// <summary>
	/// Per (squad id, slot) overrides; a null value marks a slot as emptied, not as missing.
	/// </summary>
	private DoubleKeyRBTree<long, int, EnVCLessonAct> slotActs;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScheduleActView(ScheduleMngImpl scheduleMng, DtOperation operation)
	{
		this.SetScheduleMng(scheduleMng);
		this.SetOperation(operation);
		// Build reads the manager, parent and operation, so the setters must run first.
		this.Build();
	}

	/// <summary>
	/// Child view: its scheduleMng stays null and everything resolves through the parent.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScheduleActView(ScheduleActView parent, DtOperation operation)
	{
		this.SetParent(parent);
		this.SetOperation(operation);
		this.Build();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private ScheduleMngImpl GetScheduleMng()
	{
		return this.scheduleMng;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetScheduleMng(ScheduleMngImpl value)
	{
		this.scheduleMng = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private ScheduleActView GetParent()
	{
		return this.parent;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetParent(ScheduleActView value)
	{
		this.parent = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private DtOperation GetOperation()
	{
		return this.operation;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetOperation(DtOperation value)
	{
		this.operation = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private IDictionary<long, EnVCLessonAct> GetChangedActs()
	{
		return this.changedActs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetChangedActs(IDictionary<long, EnVCLessonAct> value)
	{
		this.changedActs = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private DoubleKeyRBTree<long, int, EnVCLessonAct> GetSlotActs()
	{
		return this.slotActs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetSlotActs(DoubleKeyRBTree<long, int, EnVCLessonAct> value)
	{
		this.slotActs = value;
	}

	/// <summary>
	/// Recurses up the parent chain and returns the top view's manager.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal ScheduleMngImpl GetRootScheduleMng()
	{
		if (this.GetParent() != null)
		{
			return this.GetParent().GetRootScheduleMng();
		}
		return this.GetScheduleMng();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Build()
	{
		// A view with no reachable manager cannot resolve acts or matrices, so construction fails
		// here.
		if (this.GetRootScheduleMng() == null)
		{
			throw new Exception(StringTable.x18ZyIKtY(18));
		}
		// With no operation or no details, both maps stay null and every lookup passes straight to
		// the parent or root.
		if (this.GetOperation() != null && this.GetOperation().Details.Count != 0)
		{
			this.SetChangedActs(new SortedDictionary<long, EnVCLessonAct>());
			this.SetSlotActs(new DoubleKeyRBTree<long, int, EnVCLessonAct>());
			List<DtOperationItem> list = new List<DtOperationItem>();
			foreach (DtOperationItem item in this.GetOperation().Details)
			{
				// The source act comes from the parent view, which may already hold its own clone,
				// else from the root schedule. Cloning leaves the source act untouched, and the
				// dictionary Add throws if the same act id appears twice in the details.
				EnVCLessonAct enVCLessonAct = ((this.GetParent() != null) ? this.GetParent().GetAct(item.Act.AutoId) : this.GetRootScheduleMng().AtEditSchedule.GetLessonActs()[item.Act.AutoId]).Clone();
				enVCLessonAct.TimeValue = item.To.Value;
				this.GetChangedActs().Add(item.Act.AutoId, enVCLessonAct);
				// Rebuilt item points at the clone so later passes place the changed act.
				list.Add(new DtOperationItem{ Act = enVCLessonAct, From = item.From, To = item.To});
			}
			// First pass empties every From slot before the second pass fills any To slot, so
			// swaps work in any detail order. For example, if A moves 3→5 and B moves 5→3, pass
			// one nulls slots 3 and 5, then pass two sets 5=A and 3=B.
			foreach (DtOperationItem item2 in list)
			{
				LessonBundle bundle = this.GetRootScheduleMng().LessonData.GetBundles()[item2.Act.LessonId];
				foreach (long item3 in bundle.GetLesson().EachSquadId())
				{
					// Only enabled times are marked; a double act also frees the following slot.
					if (this.GetRootScheduleMng().Solution.TimeIsEnabled(item2.From, item2.Act.IsDblAct))
					{
						this.GetSlotActs().Add(item3, item2.From.Value, null);
						if (item2.Act.IsDblAct)
						{
							this.GetSlotActs().Add(item3, item2.From.GetNext().Value, null);
						}
					}
				}
			}
			foreach (DtOperationItem item4 in list)
			{
				LessonBundle bundle = this.GetRootScheduleMng().LessonData.GetBundles()[item4.Act.LessonId];
				foreach (long item3 in bundle.GetLesson().EachSquadId())
				{
					if (this.GetRootScheduleMng().Solution.TimeIsEnabled(item4.To, item4.Act.IsDblAct))
					{
						// The slot may already hold a null marker from pass one, so it is
						// overwritten rather than added.
						if (this.GetSlotActs().ContainsKey(item3, item4.To.Value))
						{
							this.GetSlotActs()[item3, item4.To.Value] = item4.Act;
						}
						else
						{
							this.GetSlotActs().Add(item3, item4.To.Value, item4.Act);
						}
						if (item4.Act.IsDblAct)
						{
							int value = item4.To.GetNext().Value;
							if (this.GetSlotActs().ContainsKey(item3, value))
							{
								this.GetSlotActs()[item3, value] = item4.Act;
							}
							else
							{
								this.GetSlotActs().Add(item3, value, item4.Act);
							}
						}
					}
				}
			}
			// In testing mode the finished view is validated and the first reported problem is
			// thrown.
			if (VCClientAppCommon.IsApplicationTesting)
			{
				ScheduleValidator validator = new ScheduleValidator(this.GetRootScheduleMng(), this);
				IList<string> list2 = validator.CollectProblems();
				if (list2 != null && list2.Count > 0)
				{
					throw new Exception(list2[0]);
				}
			}
		}
	}

	/// <summary>
	/// Returns this layer's clone if the act moved here, otherwise the nearest ancestor's version,
	/// ending at the root schedule.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal EnVCLessonAct GetAct(long actId)
	{
		if (this.GetChangedActs() != null && this.GetChangedActs().ContainsKey(actId))
		{
			return this.GetChangedActs()[actId];
		}
		if (this.GetParent() == null)
		{
			return this.GetRootScheduleMng().AtEditSchedule.GetLessonActs()[actId];
		}
		return this.GetParent().GetAct(actId);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal EnVCLessonAct GetActAtTime(long squadId, VcTime time)
	{
		return this.GetActAtSlot(squadId, time.Value);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal EnVCLessonAct GetActAtSlot(long squadId, int slot)
	{
		// A present key with a null value returns null, so an emptied slot hides whatever the
		// parent holds there.
		if (this.GetSlotActs() != null && this.GetSlotActs().ContainsKey(squadId, slot))
		{
			return this.GetSlotActs()[squadId, slot];
		}
		if (this.GetParent() == null)
		{
			return this.GetRootScheduleMng().AtEditSchedule.GetMatrices()[squadId][slot];
		}
		return this.GetParent().GetActAtSlot(squadId, slot);
	}

	/// <summary>
	/// Order follows the root's act collection, and each layer swaps in its own clones. Acts are
	/// only replaced here, never added or removed.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IEnumerable<EnVCLessonAct> EnumerateActs()
	{
		if (this.GetParent() != null)
		{
			foreach (EnVCLessonAct parentAct in this.GetParent().EnumerateActs())
			{
				if (this.GetChangedActs() != null && this.GetChangedActs().ContainsKey(parentAct.AutoId))
				{
					yield return this.GetChangedActs()[parentAct.AutoId];
				}
				else
				{
					yield return parentAct;
				}
			}
		}
		else
		{
			foreach (EnVCLessonAct act in this.GetRootScheduleMng().AtEditSchedule.GetLessonActs().Values)
			{
				if (this.GetChangedActs() != null && this.GetChangedActs().ContainsKey(act.AutoId))
				{
					yield return this.GetChangedActs()[act.AutoId];
				}
				else
				{
					yield return act;
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IEnumerable<EnVCLessonAct> EnumerateActsInSlot(int slot)
	{
		// An act is found once per squad of its lesson, so ids are tracked to yield each act only
		// once. The set is new for each enumeration.
		RBTreeSet20<long> seenActIds = new RBTreeSet20<long>();
		foreach (long squadId in this.GetRootScheduleMng().AtEditSchedule.GetMatrices().Keys)
		{
			EnVCLessonAct act = this.GetActAtSlot(squadId, slot);
			if (act != null && !seenActIds.Contains(act.AutoId))
			{
				seenActIds.Add(act.AutoId);
				yield return act;
			}
		}
	}
}
}
