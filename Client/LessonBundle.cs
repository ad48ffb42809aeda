/*
 * Groups one lesson with its category, grade lesson, acts and two lists of entity identifiers
 * behind plain getters and setters. The constructor sets nothing, so every member is null until
 * its setter is called. ScheduleActView takes bundles by lesson id and walks
 * GetLesson().EachSquadId() to find the squads whose slots an act affects.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX5.ScheduleMng;

internal class LessonBundle
{
	/// <summary>
	/// ScheduleActView.Build dereferences this without a null check, so it must be set on any
	/// bundle an operation touches.
	/// </summary>
	private EnVCLesson lesson;

	private EnVCLessonCategory category;

	private EnVCGradeLesson gradeLesson;

	private IList<EnVCLessonAct> lessonacts;

	private IList<EntityIdf> entityidfs;

	private IList<EntityIdf_Exclusive> EntityIdfExclusives;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCLesson GetLesson()
	{
		return this.lesson;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLesson(EnVCLesson value)
	{
		this.lesson = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCLessonCategory GetCategory()
	{
		return this.category;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetCategory(EnVCLessonCategory value)
	{
		this.category = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCGradeLesson GetGradeLesson()
	{
		return this.gradeLesson;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetGradeLesson(EnVCGradeLesson value)
	{
		this.gradeLesson = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<EnVCLessonAct> GetLessonActs()
	{
		return this.lessonacts;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLessonActs(IList<EnVCLessonAct> value)
	{
		this.lessonacts = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<EntityIdf> GetEntityidfs()
	{
		return this.entityidfs;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetEntityidfs(IList<EntityIdf> value)
	{
		this.entityidfs = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IList<EntityIdf_Exclusive> Getentityexclusives()
	{
		return this.EntityIdfExclusives;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Setentityexclusives(IList<EntityIdf_Exclusive> value)
	{
		this.EntityIdfExclusives = value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LessonBundle()
	{
	}
}
