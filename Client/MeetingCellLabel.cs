/*
 * A schedule grid cell shown as a Label that displays a meeting. SetMeetingAtom stores the atom
 * and calls Refresh, which looks up the meeting name and appends the classroom name when there is
 * one. OnSizeChanged rescales the bold font from the label height once an engine and a panel
 * entity exist, so the edit cell must be set by then.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class MeetingCellLabel : Label, IEditCellHost
{
	private SchAtomDt_Meeting meetingAtom;
	private ScheduleEditCell editCell;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public MeetingCellLabel()
	{
		base.AutoSize = false;
		base.TextAlign = ContentAlignment.MiddleCenter;
		base.ForeColor = VcViewColorConfig.DefaultForeColor;
		base.BackColor = VcViewColorConfig.DefaultBackColor;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public ScheduleEditCell GetEditCell()
	{
		return editCell;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetEditCell(ScheduleEditCell cell)
	{
		editCell = cell;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public SchAtomDt_Meeting GetMeetingAtom()
	{
		return meetingAtom;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetMeetingAtom(SchAtomDt_Meeting atom)
	{
		meetingAtom = atom;
		Refresh();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Refresh()
	{
		if (GetMeetingAtom() == null)
		{
			// With no atom the text is cleared.
			Text = null;
		}
		else
		{
			EnVCMeetingEx enVCMeetingEx = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetMeeting(GetMeetingAtom().MtnAct.MeetingId);
			string text = enVCMeetingEx.Name;
			// A ClassroomId of zero or less means no classroom, so only a positive id is looked
			// up.
			if (enVCMeetingEx.ClassroomId > 0L)
			{
				EnVCClassroom enVCClassroom = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(enVCMeetingEx.ClassroomId);
				// The separator comes from the UI configuration's entry for the ClassroomName
				// property, so the text reads meeting name, separator, classroom name.
				text = text + VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.GetSplitOfPropertyStr("ClassroomName") + enVCClassroom.Name;
			}
			Text = text;
		}
		base.Refresh();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnSizeChanged(System.EventArgs e)
	{
		base.OnSizeChanged(e);
		if (VC4WinFmApp.SolutionEngine != null && GetEditCell().GetSchedulePanel().Entity != null)
		{
			// Keeps the current font family and derives the size from Height through
			// GridPaint.ComputeFontSize.
			base.Font = new Font(Font.FontFamily, GridPaint.ComputeFontSize(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg, Height, 2), FontStyle.Bold);
		}
	}
}
