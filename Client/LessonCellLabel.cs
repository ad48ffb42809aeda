/*
 * A schedule grid cell shown as a Label that holds a lesson act state and its edit cell, and
 * paints status bars and a check mark around its text. SetLessonGroup stores the state and calls
 * Refresh. Refresh picks the text, hands colouring to ScheduleCellRenderer.SetBackColor, then
 * repaints. The edit cell must be set before Refresh or OnSizeChanged reach it, because both
 * dereference it.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class LessonCellLabel : Label, ILessonCellHost, IEditCellHost
{
	/// <summary>
	/// Read only by OnPaint, which draws a check mark when this is true; the setter does not
	/// repaint by itself.
	/// </summary>
	private bool allowChange;
	private LessonActState lessonActState;
	private ScheduleEditCell editCell;

	public bool IsAllowChange
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get => allowChange;
		[MethodImpl(MethodImplOptions.NoInlining)]
		set => allowChange=value;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LessonCellLabel()
	{
		// With AutoSize off, the label keeps the size it is given instead of fitting its text.
		base.AutoSize = false;
		base.TextAlign = ContentAlignment.MiddleCenter;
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
	public SchAtomDt_LsnAct GetLessonAtom()
	{
		// Always null, so SetBackColor sees no atom for this cell and uses the Best rule colour in
		// display modes other than Two, Three and Five.
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLessonAtom(SchAtomDt_LsnAct atom)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public EnVCLessonAct GetLessonAct()
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LessonActState GetLessonGroup()
	{
		return lessonActState;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetLessonGroup(LessonActState state)
	{
		lessonActState = state;
		Refresh();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnPaint(PaintEventArgs pevent)
	{
		// With no lesson state only the plain label is drawn, but the check mark below still
		// applies.
		if (GetLessonGroup() == null)
		{
			base.OnPaint(pevent);
		}
		else
		{
			if (GetEditCell().GetSchedulePanel().Entity is EnVCSquad)
			{
				if (GetLessonGroup().GetIsLocked())
				{
					Pen pen = new Pen(VC4WinFmApp.ColorCfg.DropSourceActs, 5f);
					pevent.Graphics.DrawLine(pen, 1, Height - 4, Width - 1, Height - 4);
				}
				else if (GetLessonGroup().GetIsExpanded())
				{
					Pen pen2 = new Pen(VC4WinFmApp.ColorCfg.DropTargetActs, 5f);
					// The expanded bar covers the middle half: Width 100 gives x 26 to 74, while
					// Width 4 gives 2 to 2, and the clamp keeps the end from falling before the
					// start.
					int barStart = Width / 4 + 1;
					int barEnd = Width / 4 * 3 - 1;
					barEnd = ((barEnd <= barStart) ? barStart : barEnd);
					pevent.Graphics.DrawLine(pen2, barStart, Height - 4, barEnd, Height - 4);
				}
			}
			// The label text is drawn after the bars, so it appears on top of them.
			base.OnPaint( pevent);
		}
		if (IsAllowChange)
        {
			// The check mark is placed 20 px from the right edge and 15 px from the bottom edge.
			pevent.Graphics.DrawString("√", new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.Black), Width - 20, Height - 15, StringFormat.GenericDefault);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Refresh()
	{
		bool flag = GetLessonGroup() != null && GetLessonGroup().GetLessonAct() != null;
		string text;
		if (flag)
		{
			// The text is built for a squad entity identity, whatever entity the panel shows.
			text = ViewBuilder.GetLessonActEntityText(lessonActState.GetLessonAct().AutoId, new EntityIdf(new EnVCSquad()), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
		}
		else if (GetLessonGroup() != null && (GetLessonGroup().GetDisplayMode() == CountStage.Three || GetLessonGroup().GetDisplayMode() == CountStage.Five))
		{
			text = "(有大关时段段)";
		}
		else
		{
			// Falls back to the edit cell's remarks, or to no text when the cell has no data; this
			// path needs an edit cell.
			text = ((GetEditCell().GetCellData() == null) ? null : GetEditCell().GetCellData().EstopRemarks);
		}
		base.Text=text;
		// Colours are set before base.Refresh so the repaint uses them.
		ScheduleCellRenderer.SetBackColor(this);
		base.Refresh();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		if (VC4WinFmApp.SolutionEngine != null && GetEditCell().GetSchedulePanel().Entity != null)
		{
			// A fixed 12 pt bold font is used whatever the new size is, applied only once an
			// engine and a panel entity exist.
			base.Font = new Font("仿宋", 12f, FontStyle.Bold);
		}
	}
}
