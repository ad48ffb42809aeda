/*
 * Keeps three sorted lookups: lesson bundles by id, and two maps from an entity identifier to
 * lists of long ids. The constructor creates all three as empty SortedList instances, so the
 * getters return non-null collections unless a setter replaces them with null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;

internal class LessonBundleIndex
{
	private IDictionary<long, LessonBundle> bundles;

	private IDictionary<EntityIdf, IList<long>> entityIdfSquads;

	private IDictionary<EntityIdf, IList<long>> squadEntityIdfs;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LessonBundleIndex()
	{
		this.SetBundles(new SortedList<long, LessonBundle>());
		// No comparer is passed, so once a map holds more than one key, EntityIdf must be
		// comparable through the default comparer or inserts throw.
		this.SetEntityIdfSquads(new SortedList<EntityIdf, IList<long>>());
		this.SetSquadEntityIdfs(new SortedList<EntityIdf, IList<long>>());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IDictionary<long, LessonBundle> GetBundles()
	{
		return this.bundles;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void SetBundles(IDictionary<long, LessonBundle> value)
	{
		this.bundles = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IDictionary<EntityIdf, IList<long>> GetEntityIdfSquads()
	{
		return this.entityIdfSquads;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void SetEntityIdfSquads(IDictionary<EntityIdf, IList<long>> value)
	{
		this.entityIdfSquads = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal IDictionary<EntityIdf, IList<long>> GetSquadEntityIdfs()
	{
		return this.squadEntityIdfs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal void SetSquadEntityIdfs(IDictionary<EntityIdf, IList<long>> value)
	{
		this.squadEntityIdfs = value;
	}
}
