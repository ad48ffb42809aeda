/*
 * Shows one lesson-act atom as a read-only, multiline, non-wrapping text box inside a schedule
 * edit cell. Setting the atom looks up its schedule view by the lesson act's id, installs a fresh
 * state object and refreshes. Refresh and painting hand text, colour, tooltip and cell drawing to
 * the shared cell renderer. The tooltip comes from the hosting form instead of being created here,
 * and the font is recomputed on resize.
 */
using CalnoVia.MINEREX.Model;

using CalnoVia.MINEREX4.ClientUI;

using CalnoVia.MINEREX5.ScheduleMng;

using System;

using System.Collections.Generic;

using System.Drawing;


using System.Reflection;

using System.Windows.Forms;

using TorsaRen;

using TorsaRen.Extend;

internal class LessonActTextBox : TextBox, ILessonCellHost, IEditCellHost
{

	private ToolTip toolTip;

	private SchAtomDt_LsnAct lessonAtom;

	private LessonActState lessonGroup;

	private ScheduleEditCell editCell;

	private ViewLessonActAtSchedule view;

	/// <summary>
	/// Delegate shared by all instances and built on the first tooltip lookup.
	/// </summary>
	private static PKFunc<FieldInfo, bool> toolTipFieldFilter;

	BorderStyle IEditCellHost.BorderStyle
	{
		get
		{
			return BorderStyle;
		}
		set
		{
			BorderStyle = value;
		}
	}

	public ScheduleEditCell GetEditCell()
	{
		return editCell;
	}

	public void SetEditCell(ScheduleEditCell value)
	{
		editCell = value;
	}

	public LessonActTextBox()
	{
		AutoSize = false;
		Multiline = true;
		ReadOnly = true;
		WordWrap = false;
		TextAlign = HorizontalAlignment.Left;
		Cursor = Cursors.Arrow;
	}

	private ViewLessonActAtSchedule GetView()
	{
		return view;
	}

	private void SetView(ViewLessonActAtSchedule value)
	{
		view = value;
	}

	private ToolTip GetToolTip()
	{
		if (toolTip != null)
		{
			return toolTip;
		}
		// Reflection scans the parent form's public fields and takes the first one whose type is
		// exactly ToolTip. When none exists, the null result is cached, so the scan runs again on
		// every later call.
		Form parentForm = ExControl.GetControlParentForm(this);
		IEnumerable<FieldInfo> fields = parentForm.GetType().GetFields();
		if (toolTipFieldFilter == null)
		{
			toolTipFieldFilter = IsToolTipField;
		}
		FieldInfo field = TelriRio2.FirstOrDefault(fields, toolTipFieldFilter);
		ToolTip result = ((field != null) ? (field.GetValue(parentForm) as ToolTip) : null);
		toolTip = result;
		return toolTip;
	}

	public SchAtomDt_LsnAct GetLessonAtom()
	{
		return lessonAtom;
	}

	public void SetLessonAtom(SchAtomDt_LsnAct value)
	{
		// The value must be non-null, because its lesson act id is read at once. Any earlier state
		// object is replaced by one whose display mode is Zero.
		lessonAtom = value;
		SetView(ViewBuilder.GetActViewAtSchedule(lessonAtom.LsnAct.AutoId, null));
		LessonActState state = new LessonActState();
		state.SetDisplayMode(CountStage.Zero);
		lessonGroup = state;
		Refresh();
	}

	public EnVCLessonAct GetLessonAct()
	{
		return lessonAtom.LsnAct;
	}

	public LessonActState GetLessonGroup()
	{
		return lessonGroup;
	}

	public void SetLessonGroup(LessonActState value)
	{
		lessonGroup = value;
		Refresh();
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		ScheduleCellRenderer.PaintLessonCell(this, GetView(), pevent);
		base.OnPaint(pevent);
	}

	public override void Refresh()
	{
		// Nothing happens while the control has no parent or is in design mode, so content set
		// before it is added shows up only at a later refresh.
		if (!base.DesignMode && !TorsaRen.Extend.ExComponentModel.DesignMode && Parent != null)
		{
			ScheduleCellRenderer.SetText(this, GetView().Value);
			ScheduleCellRenderer.SetBackColor(this);
			if (GetToolTip() != null)
			{
				ScheduleCellRenderer.SetToolTipText(this, GetToolTip());
			}
			base.Refresh();
		}
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		if (VC4WinFmApp.SolutionEngine != null && GetEditCell().GetSchedulePanel().Entity != null)
		{
			int textLineCount = ViewBuilder.GetTextLineCount(GetEditCell().GetSchedulePanel().Entity.GetType(), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
			textLineCount = Text.Split('\r').Count();
			// The edit cell must already be set, and the font size uses the height and the number
			// of lines in the current text.
			Font = new Font(Font.FontFamily, (float)GridPaint.ComputeFontSize(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg, Height, textLineCount), FontStyle.Bold);
		}
	}

	public override string ToString()
	{
		return GetEditCell().Time.ToString() + StringTable.StringTable.x18ZyIKtY(4468) + Text;
	}

	private static bool IsToolTipField(FieldInfo field)
	{
		return field.FieldType == typeof(ToolTip);
	}
}
