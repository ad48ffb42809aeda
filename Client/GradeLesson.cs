/*
 * Holds a grade lesson id and a list of squad ids behind plain getters and setters. A new instance
 * starts with the id at zero and the list null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal class GradeLesson
{
	private long GradeLessonId;

	private IList<long> squads;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public long GetGradeLessonId()
	{
		return this.GradeLessonId;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetGradeLessonId(long value)
	{
		this.GradeLessonId = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<long> GetSquads()
	{
		return this.squads;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetSquads(IList<long> value)
	{
		this.squads = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public GradeLesson()
	{
	}
}
