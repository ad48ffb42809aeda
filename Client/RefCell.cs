/*
 * Shows the content of a schedule cell as read-only, bordered text that a schedule panel places at
 * a given time through ITimedItem. Changing the cell data or the selection flag triggers Refresh,
 * which looks only at the cell's first atom. A lesson act is shown as text relative to the panel's
 * entity, an estop-remarks atom shows its remarks, and any other atom type leaves the box blank.
 */
using CalnoVia.MINEREX.Model;

using CalnoVia.MINEREX4.ClientUI;

using CalnoVia.MINEREX5.ScheduleMng;

using System;


using System.Drawing;


using System.Windows.Forms;

internal class RefCell : TextBox, IScheduleCell, ITimedItem
{

	private SchCellDt cellData;

	private bool selected;

	private ISchedulePanel panel;

	private VcTime time;

	public RefCell()
	{
		AutoSize = false;
		Multiline = true;
		ReadOnly = true;
		WordWrap = false;
		TextAlign = HorizontalAlignment.Left;
		Cursor = Cursors.Arrow;
		BackColor = VcViewColorConfig.DefaultBackColor;
	}

	public ISchedulePanel GetPanel()
	{
		return panel;
	}

	public void SetPanel(ISchedulePanel value)
	{
		panel = value;
	}

	public void SetTime(VcTime value)
	{
		time = value;
	}

	public SchCellDt GetCellData()
	{
		return cellData;
	}

	public void SetCellData(SchCellDt value)
	{
		cellData = value;
		Refresh();
	}

	public bool IsSelected()
	{
		return selected;
	}

	public void SetSelected(bool value)
	{
		// Repaints only when the selection flag really changes.
		if (!(selected == value))
		{
			selected = value;
			Refresh();
		}
	}

	public override void Refresh()
	{
		if (!base.DesignMode && !TorsaRen.Extend.ExComponentModel.DesignMode)
		{
			// Null cell data, a null atom list and an empty list all clear the text.
			if (GetCellData() == null || GetCellData().AtomList == null || GetCellData().AtomList.Count == 0)
			{
				Text = null;
			}
			else
			{
				ISchAtomDt atom = GetCellData().AtomList[0];
				string text = null;
				if (atom is SchAtomDt_LsnAct)
				{
					// The panel must already be set, because its entity is read here to build the
					// identifier for the entity-relative text.
					text = ViewBuilder.GetLessonActEntityText((atom as SchAtomDt_LsnAct).LsnAct.AutoId, new EntityIdf((ISlnEntity)GetPanel().Entity), VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
				}
				else if (atom is SchAtomDt_EstopRemarks)
				{
					text = (atom as SchAtomDt_EstopRemarks).EstopRemarks;
				}
				Text = text;
			}
			BackColor = ((!selected) ? VcViewColorConfig.DefaultBackColor : VC4WinFmApp.ColorCfg.FocusedBackColor);
			base.Refresh();
		}
	}

	protected override void OnPaint(PaintEventArgs pevent)
	{
		GridPaint.DrawBorder(this, pevent.Graphics, BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Right | BorderLocationEnum.Bottom);
		base.OnPaint(pevent);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		if (VC4WinFmApp.SolutionEngine != null)
		{
			// The font is sized for two lines of text at the current height, in regular weight.
			Font = new Font(Font.FontFamily, (float)GridPaint.ComputeFontSize(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg, Height, 2), FontStyle.Regular);
		}
	}

	Point ITimedItem.Location
	{
		get
		{
			return Location;
		}
		set
		{
			Location = value;
		}
	}

	Size ITimedItem.Size
	{
		get
		{
			return Size;
		}
		set
		{
			Size = value;
		}
	}

	bool ITimedItem.Visible
	{
		get
		{
			return Visible;
		}
		set
		{
			Visible = value;
		}
	}

	public VcTime Time => time;
}
