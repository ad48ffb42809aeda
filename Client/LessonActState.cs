/*
 * Plain mutable holder for how a lesson act is shown and constrained in a schedule cell, with one
 * getter and setter per field and no validation, events or refresh of its own. Until a setter
 * runs, every field keeps its default value.
 */
using CalnoVia.MINEREX.Model;

internal class LessonActState
{

	private CountStage displayMode;

	private EnVCLessonAct lessonAct;

	private AbsRule rule;

	private bool isPinned;

	private bool isLocked;

	private bool isExpanded;

	internal CountStage GetDisplayMode()
	{
		return displayMode;
	}

	internal void SetDisplayMode(CountStage value)
	{
		displayMode = value;
	}

	internal EnVCLessonAct GetLessonAct()
	{
		return lessonAct;
	}

	internal void SetLessonAct(EnVCLessonAct value)
	{
		lessonAct = value;
	}

	internal AbsRule GetRule()
	{
		return rule;
	}

	internal void SetRule(AbsRule value)
	{
		rule = value;
	}

	internal bool GetIsPinned()
	{
		return isPinned;
	}

	internal void SetIsPinned(bool value)
	{
		isPinned = value;
	}

	internal bool GetIsLocked()
	{
		return isLocked;
	}

	internal void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	internal bool GetIsExpanded()
	{
		return isExpanded;
	}

	internal void SetIsExpanded(bool value)
	{
		isExpanded = value;
	}
}
