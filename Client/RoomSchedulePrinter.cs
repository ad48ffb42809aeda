/*
 * Draws a room timetable page: the room entity's name as a centered title, then a timetable grid
 * laid out beneath it. The constructor stores four collaborators through private setters, and
 * PrintToPDF reads them back through the getters. The grid builds its cells through the
 * CreateTextItem and CreateTimedItem factories. Here the time cells receive only their VcTime; no
 * lesson content is assigned to them before they are painted.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;

class RoomSchedulePrinter : IPdfPrintable
{
    private CalnoVia.MINEREX.Model.EnVCSolution solution;
    private CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider;
    private EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode;
    private CalnoVia.MINEREX.Model.VcViewConfig viewConfig;
    public RoomSchedulePrinter(CalnoVia.MINEREX.Model.EnVCSolution solution, CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider, EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode, CalnoVia.MINEREX.Model.VcViewConfig viewConfig)
    {
        this.SetSolution(solution);
        this.SetDataProvider(dataProvider);
        this.SetEntityNode(entityNode);
        this.SetViewConfig(viewConfig);
    }

    public void PrintToPDF(PrintDocument printDocument, Graphics graphics, Rectangle bounds)
	{
        // The title band runs from 20 to 120 below bounds.Top, and the font size is computed from
        // its 100-unit height.
        Rectangle rectangle = new Rectangle(bounds.Left, bounds.Top + 20, bounds.Width, 100);
        graphics.DrawString(this.GetEntityNode().GetEntity().Name, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle, GridPaint.CenteredFormat);


        // The grid's type argument matches the TimeCell built by CreateTimedItem, and the painting
        // loop casts each time control to that type.
        TimetableGrid<TimeCell> grid = new TimetableGrid<TimeCell>(this.GetEntityNode().GetSolution(),
			this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd,
			new TextItemFactory(this.CreateTextItem), 
			new TimedItemFactory(this.CreateTimedItem)
		);

        // The grid starts at a fixed offset of 130, which is 10 below the title band. Its height
        // is the smaller of bounds.Height - 130 and the width. For example, 800 wide and 1000 tall
        // gives 870, which is capped to 800.
        grid.ArrangeControls(new Rectangle(bounds.Left, bounds.Top + 130, bounds.Width, bounds.Height - 130 > bounds.Width ? bounds.Width : bounds.Height - 130));

        // Text cells are drawn before the time cells, so the time cells land on top.
        foreach (TextCell current3 in grid.EnumerateCellControls())
        {
            current3.Draw(graphics);
        }

        foreach (TimeCell current4 in grid.GetAllTimeControls())
        {
            current4.Paint(graphics);
        }
    }

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private EnVCSolution GetSolution() => this.solution;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetSolution(EnVCSolution solution) => this.solution = solution;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private DataProviderBaseData GetDataProvider() => this.dataProvider;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetDataProvider(DataProviderBaseData dataProvider) => this.dataProvider = dataProvider;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private EntityNode<IRootEntity> GetEntityNode() => this.entityNode;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetEntityNode(EntityNode<IRootEntity> entityNode) => this.entityNode = entityNode;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private VcViewConfig GetViewConfig() => this.viewConfig;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetViewConfig(VcViewConfig viewConfig) => this.viewConfig = viewConfig;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private ITimedItem CreateTimedItem(VcTime time)
	{
        TimeCell cell = new TimeCell();
        cell.SetTime(time);
        return cell;
	}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private ITextItem CreateTextItem() => new TextCell();
}
