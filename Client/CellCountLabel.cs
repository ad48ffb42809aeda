/*
 * Shows how many atoms a schedule cell holds, as a bordered, centred label that a schedule panel
 * places at a given time through ITimedItem. Setting the cell data or changing the focus triggers
 * Refresh, which rebuilds the text and the background colour. Resizing recomputes a bold font
 * sized for a single line of text at the new height.
 */
using CalnoVia.MINEREX.Model;

using CalnoVia.MINEREX4.ClientUI;

using CalnoVia.MINEREX5.ScheduleMng;

using System;

using System.Drawing;


using System.Windows.Forms;

internal class CellCountLabel : Label, ITimedItem
{

	private SchCellDt cellData;

	private bool focused;

	private ISchedulePanel panel;

	private VcTime time;

	public CellCountLabel()
	{
		AutoSize = false;
		TextAlign = ContentAlignment.MiddleCenter;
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

	public bool IsFocused()
	{
		return focused;
	}

	/// <summary>
	/// Refreshes only when the flag actually changes, so repeated calls with the same value cause
	/// no repainting.
	/// </summary>
	public void SetFocused(bool value)
	{
		if (!(focused == value))
		{
			focused = value;
			Refresh();
		}
	}

	public override void Refresh()
	{
		if (!base.DesignMode && !TorsaRen.Extend.ExComponentModel.DesignMode)
		{
			// A cell with three atoms shows "3", while a null cell, a null atom list or an empty
			// list all give blank text rather than "0".
			string text = ((cellData != null && cellData.AtomList != null && cellData.AtomList.Count != 0) ? cellData.AtomList.Count.ToString() : null);
			Text = text;
			BackColor = ((!focused) ? VcViewColorConfig.DefaultBackColor : VC4WinFmApp.ColorCfg.FocusedBackColor);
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
			// The font size comes from the UI configuration and the current height, for one line
			// of text, and is skipped until a solution engine exists.
			Font = new Font(Font.FontFamily, (float)GridPaint.ComputeFontSize(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg, Height, 1), FontStyle.Bold);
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
