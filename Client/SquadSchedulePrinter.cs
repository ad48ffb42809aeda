/*
 * Draws a squad timetable page: a centered title, a heading made of the squad name, its related
 * names and a squad suffix, and then a grid filled from the entity node's time matrix. The
 * constructor stores four collaborators through private setters, and PrintToPDF reads them through
 * the getters while tracking vertical placement in num. The grid's cells come from the
 * CreateTextItem and CreateTimedItem factories, which build TextCell and CarriageReturnTextCell
 * instances.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

class SquadSchedulePrinter : IPdfPrintable
{
    private CalnoVia.MINEREX.Model.EnVCSolution solution;
    private CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider;
    private EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode;
    private CalnoVia.MINEREX.Model.VcViewConfig viewConfig;
    public SquadSchedulePrinter(CalnoVia.MINEREX.Model.EnVCSolution solution, CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider, EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode, CalnoVia.MINEREX.Model.VcViewConfig viewConfig)
    {
        this.SetSolution(solution);
        this.SetDataProvider(dataProvider);
        this.SetEntityNode(entityNode);
        this.SetViewConfig(viewConfig);
    }

    public void PrintToPDF(PrintDocument printDocument, Graphics graphics, Rectangle rectangle)
	{
        int num = 20;

        // The title band begins 20 units above rectangle.Top and is 80 tall. num is then set to
        // the band height, 80, and later blocks are offset from rectangle.Top by that amount.
        Rectangle rectangle2 = new Rectangle(rectangle.Left, rectangle.Top - 20, rectangle.Width, 80);
        num = rectangle2.Height;

        graphics.DrawString(AgencyInfo.LicenseName, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle2.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle2, GridPaint.CenteredFormat);

        // The heading band spans 80 to 140 from rectangle.Top and is 60 tall, with no gap after
        // the title.
        Rectangle rectangle3 = new Rectangle(rectangle.Left, rectangle.Top + num, rectangle.Width, 60);
        num += rectangle3.Height;

        string className = this.GetEntityNode().GetEntity().Name;
        // The heading text changes only when related entities exist; otherwise it is the plain
        // entity name.
        if (this.GetEntityNode().GetRelatedEntities() != null
            && this.GetEntityNode().GetRelatedEntities().Count > 0)
        {
            string str_xb = string.Empty;
			// The cast assumes the node's entity is an EnVCSquad; any other entity type throws
			// InvalidCastException here.
			EnVCSquad enclass = (EnVCSquad)this.GetEntityNode().GetEntity();
			
			// When the squad is found, the suffix opens with "（班", adds the squad name and closes
			// with "）". When none is found, the suffix is only "）".
			EnVCSquad enVCSquad = this.GetDataProvider().GetSquad(enclass.AutoId);
			if(enVCSquad!=null){
			   str_xb = str_xb + "（班" + enVCSquad.Name;
			   str_xb += "）";
			}else{
				str_xb = "）";
			}
			
            // The format "{1}{0}" puts the second argument first: the name, directly followed by
            // the joined related names, then the suffix. For example, name "S", related "A" and
            // "B", and a squad named "S" give "SA，B（班S）".
            className = string.Format("{1}{0}", str_xb, className +
				ExString.Join("，", this.GetEntityNode().GetRelatedEntities(), (IRootEntity entity) =>
				           {
			                	return entity.Name;
				              }));
			
        }

        graphics.DrawString(className, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle3.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle3, GridPaint.CenteredFormat);

        // The type argument must match the CarriageReturnTextCell built by CreateTimedItem,
        // because both loops below cast each time control to that type.
        TimetableGrid<CarriageReturnTextCell> grid = new TimetableGrid<CarriageReturnTextCell>(this.GetEntityNode().GetSolution(),
            this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd,
                    new TextItemFactory(this.CreateTextItem),
                    new TimedItemFactory(this.CreateTimedItem)
		);

        foreach (CarriageReturnTextCell current2 in grid.GetAllTimeControls())
        {
            // A null lesson block leaves that cell without content.
            LessonBlockContent dictionary = this.GetEntityNode().GetTimeMatrix()[current2.Time];

            bool dictionary_is_Null = (dictionary == null);
            if (!dictionary_is_Null)
            {
                current2.SetContent(dictionary.Render(this.GetEntityNode().GetEntity(), this.GetViewConfig()));
            }
        }

        // After a 30-unit gap the grid starts at 170. Its height is the smaller of
        // rectangle.Height - 170 and the width; for example, 800 wide and 1100 tall gives 930,
        // which is capped to 800.
        num += 30;
        int gridHeight = rectangle.Height - num > rectangle.Width ? rectangle.Width : rectangle.Height - num;
        grid.ArrangeControls(new Rectangle(rectangle.Left, rectangle.Top + num, rectangle.Width, gridHeight));

        // Text cells are drawn before the time cells, so the time cells are painted over them.
        foreach (TextCell current3 in grid.EnumerateCellControls())
        {
            current3.Draw(graphics);
        }

        foreach (CarriageReturnTextCell current4 in grid.GetAllTimeControls())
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
        CarriageReturnTextCell cell = new CarriageReturnTextCell();
        cell.SetTime(time);
        cell.SetViewConfig(this.viewConfig);
        return cell;
	}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private ITextItem CreateTextItem() => new TextCell();
}
