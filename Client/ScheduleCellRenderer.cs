/*
 * Painting and colouring helpers shared by lesson cell controls that implement ILessonCellHost.
 * Each method casts the host to Control and works on its size, text, colours or tooltip.
 * PaintLessonCell draws status bars, marker strings and lock images over a cell, and SetText
 * chooses the cell text. SetBackColor sets the fore and back colours from the display mode of the
 * lesson state, and SetToolTipText reports clash and rule problems. The methods read the host's
 * lesson state, atom and edit cell, so each of these must be set wherever a method dereferences
 * it.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal static class ScheduleCellRenderer
{
	private static double fadeRatio = 0.7;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void PaintLessonCell(ILessonCellHost host, ViewLessonActAtSchedule view, PaintEventArgs e)
	{
		// The host must be a Control, because its Width and Height position every mark below.
		Control control = host as Control;
		// Bars appear only when the panel shows a squad, and a locked state wins over an expanded
		// one. A locked state draws a full-width bar, an expanded one a bar over the middle half,
		// both 4 px above the bottom, the same geometry as LessonCellLabel.OnPaint.
		if (host.GetEditCell().GetSchedulePanel().Entity is EnVCSquad)
		{
			if (host.GetLessonGroup().GetIsLocked())
			{
				Pen pen = new Pen(VC4WinFmApp.ColorCfg.DropSourceActs, 5f);
				e.Graphics.DrawLine(pen, 1, control.Height - 4, control.Width - 1, control.Height - 4);
			}
			else if (host.GetLessonGroup().GetIsExpanded())
			{
				Pen pen2 = new Pen(VC4WinFmApp.ColorCfg.DropTargetActs, 5f);
				int barStart = control.Width / 4 + 1;
				int barEnd = control.Width / 4 * 3 - 1;
				barEnd = ((barEnd <= barStart) ? barStart : barEnd);
				e.Graphics.DrawLine(pen2, barStart, control.Height - 4, barEnd, control.Height - 4);
			}
		}
		bool isPreSchedule = host.GetLessonAtom().LsnAct.IsPreSchedule;
		// The pre-scheduled image is hidden while the engine is in adjust mode.
		if (isPreSchedule && !VC4WinFmApp.SolutionEngine.IsAdjust)
		{
			GridPaint.SetFixedActImg(control, e.Graphics);
		}
		// Combined kinds above Standard get a short label from ShortValues, indexed by the enum
		// value and drawn at the bottom left; a null entry draws nothing.
		if (view.Lesson.Value.CombinedKind > LessonCombinedKind.Standard)
		{
			string text = LessonCombinedKindStr.ShortValues[(int)view.Lesson.Value.CombinedKind];
			if (text != null)
			{
				Pen pen3 = new Pen(Color.Blue);
				e.Graphics.DrawString(text, new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.Blue), 2f, (float) (control.Height - 15), StringFormat.GenericDefault);
			}
		}
		if (view.Value.IsTemp)
		{
			bool isHasNext = false;
			// The top-left marker is the first string for the substitute type and the second
			// string for any other temporary type.
			string text = ((view.Value.TempType == TempActType.代课) ? "临" : "调");
			// A temporary adjustment linked to a further temporary act shows the first string at
			// the top left and the second at the bottom left, so both markers appear.
			if (view.Value.TempType == TempActType.临时调课 && view.Value.TempAct != null && view.Value.TempAct.LinkTempAct != null)
			{
				text = "临";
				isHasNext = true;
			}
			Pen pen4 = new Pen(Color.DeepSkyBlue);
			e.Graphics.DrawString(text, new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.DeepSkyBlue), 2f, 10f, StringFormat.GenericDefault);
			if (isHasNext)
			{
				text = "调";
				e.Graphics.DrawString(text, new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.DeepSkyBlue), 2f, (float) (control.Height - 15), StringFormat.GenericDefault);
			}
		}
		if (!string.IsNullOrEmpty(view.LessonCategoryScript))
		{
			// The category script sits about halfway down, with 2 as the lowest value: Height 40
			// gives 14, and Height 12 gives 0, which is raised to 2.
			int num = (control.Height - 12) / 2;
			if (num < 2)
			{
				num = 2;
			}
			string text = view.LessonCategoryScript;
			Pen pen5 = new Pen(Color.Blue);
			e.Graphics.DrawString(text, new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.Blue), 2f, (float) num, StringFormat.GenericDefault);
		}
		// Lock images start 18 px above the bottom but never higher than y 2.
		int lockTop = control.Height - 18;
		if (lockTop < 2)
		{
			lockTop = 2;
		}
		// An act-level lock takes precedence. Otherwise the member lock image is shown, except in
		// adjust mode.
		if (host.GetLessonAtom().LsnAct.IsLocked)
		{
			GridPaint.SetLockedByActImg(control, e.Graphics, lockTop);
		}
		else
		{
			bool isLockedByMember = host.GetLessonAtom().IsLockedByMember;
			if (isLockedByMember && !VC4WinFmApp.SolutionEngine.IsAdjust)
			{
				GridPaint.SetLockedByEntityImg(control, e.Graphics, lockTop);
			}
		}
		// Only LessonActCell hosts get the check mark here; LessonCellLabel draws its own in
		// OnPaint.
		if(control is LessonActCell)
        {
			LessonActCell cell = control as LessonActCell;
			if(cell.IsAllowChange)
            {
				e.Graphics.DrawString("√", new Font("song", 9f, FontStyle.Bold), new SolidBrush(Color.Black), control.Width - 20, control.Height - 15, StringFormat.GenericDefault);
			}
        }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetText(ILessonCellHost host, EnVCLessonAct lessonAct)
	{
		Control control = host as Control;
		string cellText;
		// The text comes from the state's own act when three things hold: the state has an act,
		// the panel shows a squad, and the display mode is Two to Five. Otherwise it comes from
		// the given lessonAct with the panel's entity, so lessonAct must then be non-null.
		if (host.GetLessonGroup() != null && host.GetLessonGroup().GetLessonAct() != null && host.GetEditCell().GetSchedulePanel().Entity is EnVCSquad && (host.GetLessonGroup().GetDisplayMode() == CountStage.Two || host.GetLessonGroup().GetDisplayMode() == CountStage.Three || host.GetLessonGroup().GetDisplayMode() == CountStage.Four || host.GetLessonGroup().GetDisplayMode() == CountStage.Five))
		{
			cellText = ViewBuilder.GetLessonActEntityText(host.GetLessonGroup().GetLessonAct().AutoId, new EntityIdf(new EnVCSquad()), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
		}
		else
		{
			cellText = ViewBuilder.GetLessonActEntityText(lessonAct.AutoId, new EntityIdf(host.GetEditCell().GetSchedulePanel().Entity), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
		}
		control.Text = cellText;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetBackColor(ILessonCellHost host)
	{
		Control control = host as Control;
		if (host.GetLessonGroup() != null)
		{
			bool flag = host.GetLessonGroup().GetLessonAct() != null && host.GetEditCell().GetSchedulePanel().Entity is EnVCSquad && (host.GetLessonGroup().GetDisplayMode() == CountStage.Two || host.GetLessonGroup().GetDisplayMode() == CountStage.Three || host.GetLessonGroup().GetDisplayMode() == CountStage.Four || host.GetLessonGroup().GetDisplayMode() == CountStage.Five);
			// For the foreground, Three and Five use the state's rule colour, Two uses a fixed mid
			// grey, and the other modes use the atom's colour.
			if (host.GetLessonGroup().GetDisplayMode() == CountStage.Three || host.GetLessonGroup().GetDisplayMode() == CountStage.Five)
			{
				control.ForeColor = VC4WinFmApp.ColorCfg.AdvantageToColor(host.GetLessonGroup().GetRule());
			}
			else if (host.GetLessonGroup().GetDisplayMode() == CountStage.Two)
			{
				control.ForeColor = Color.FromArgb(128, 128, 128);
			}
			else
			{
				// A clash colour takes precedence over the rule colour. With no atom, the colour
				// for the Best rule is used.
				Color color = ((host.GetLessonAtom() != null) ? (host.GetLessonAtom().IsClash ? VC4WinFmApp.ColorCfg.ClashColor : VC4WinFmApp.ColorCfg.AdvantageToColor(host.GetLessonAtom().RuleValue)) : VC4WinFmApp.ColorCfg.AdvantageToColor(AbsRule.Best));
				if (flag && !(host.GetLessonGroup().GetDisplayMode() == CountStage.Four))
				{
					color = Color.FromArgb((int) (255.0 - (double) (255 - color.R) * fadeRatio), (int) (255.0 - (double) (255 - color.G) * fadeRatio), (int) (255.0 - (double) (255 - color.B) * fadeRatio));
				}
				control.ForeColor = color;
			}
			// Zero, Two, Three and Five use the default back colour, and One and Four use the
			// focused colour; any other value leaves BackColor as it was.
			switch (host.GetLessonGroup().GetDisplayMode())
			{
			case CountStage.Zero:
			case CountStage.Two:
			case CountStage.Three:
				control.BackColor = VcViewColorConfig.DefaultBackColor;
				break;
			case CountStage.One:
			case CountStage.Four:
				control.BackColor = VC4WinFmApp.ColorCfg.FocusedBackColor;
				break;
			case CountStage.Five:
				control.BackColor = VcViewColorConfig.DefaultBackColor;
				break;
			}
			// A locked or pinned state outside modes One and Four replaces the back colour set
			// above with the focus-like colour.
			if (host.GetLessonGroup().GetDisplayMode() != CountStage.One && host.GetLessonGroup().GetDisplayMode() != CountStage.Four && (host.GetLessonGroup().GetIsLocked() || host.GetLessonGroup().GetIsPinned()))
			{
				control.BackColor = VC4WinFmApp.ColorCfg.LikeFocusedBackColor;
			}
		}
		else
		{
			// With no lesson state both colours go back to their defaults.
			control.ForeColor = VcViewColorConfig.DefaultForeColor;
			control.BackColor = VcViewColorConfig.DefaultBackColor;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetToolTipText(ILessonCellHost host, ToolTip toolTip)
	{
		// When the float-info setting is off, the tooltip is left unchanged.
		if (VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsShowScheduleFloatInfo)
		{
			Control control = host as Control;
			// A missing state or atom clears the tooltip.
			if (host.GetLessonGroup() == null || host.GetLessonAtom() == null)
			{
				toolTip.SetToolTip(control, null);
				return;
			}
			// Only modes Zero and One get messages, checked in the order clash, Estop, Ill; other
			// modes leave the current tooltip unchanged.
			if (host.GetLessonGroup().GetDisplayMode() == CountStage.Zero || host.GetLessonGroup().GetDisplayMode() == CountStage.One)
			{
				if (host.GetLessonAtom().IsClash)
				{
					toolTip.SetToolTip(control, "时间冲突");
					return;
				}
				if (host.GetLessonAtom().RuleValue == AbsRule.Estop)
				{
					toolTip.SetToolTip(control, "无老师权限");
					return;
				}
				if (host.GetLessonAtom().RuleValue == AbsRule.Ill)
				{
					toolTip.SetToolTip(control, "此行为不推荐。");
					return;
				}
				toolTip.SetToolTip(control, null);
			}
		}
	}
}
