/*
 * Draws one classroom's timetable page onto a supplied Graphics: a centered title line, then a
 * heading built from the classroom name, then a timetable grid filled from the entity node's time
 * matrix. The constructor stores four collaborators through private setters, and PrintToPDF reads
 * them back through the matching getters. Layout runs top to bottom on a running offset, num, so
 * each block starts below the one before it. CreateTextItem and CreateTimedItem are handed to the
 * grid as factories, so the grid's cells are the TextCell and NewlineTextCell instances built
 * here.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

class ClassroomSchedulePrinter : IPdfPrintable
{
    private CalnoVia.MINEREX.Model.EnVCSolution solution;
    private CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider;
    private EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode;
    private CalnoVia.MINEREX.Model.VcViewConfig viewConfig;
    public ClassroomSchedulePrinter(CalnoVia.MINEREX.Model.EnVCSolution solution, CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider, EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode, CalnoVia.MINEREX.Model.VcViewConfig viewConfig)
    {
        this.SetSolution(solution);
        this.SetDataProvider(dataProvider);
        this.SetEntityNode(entityNode);
        this.SetViewConfig(viewConfig);
    }

    public void PrintToPDF(PrintDocument printDocument, Graphics graphics, Rectangle bounds)
	{
        // num holds the vertical offset from bounds.Top where the next block starts; each step
        // below adds the height of what was just placed.
        int num = 20;

        // The title band starts 20 units below the top edge and is 80 tall, so num becomes 100
        // once it is placed.
        Rectangle rectangle = new Rectangle(bounds.Left, bounds.Top + 20, bounds.Width, 80);
        num = 20 + rectangle.Height;
        // GridPaint.ComputeFontSize takes the band height, so a taller rectangle gives larger
        // title text.
        graphics.DrawString(AgencyInfo.LicenseName, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle, GridPaint.CenteredFormat);

        num += 10;
        // The heading band starts after a 10-unit gap, so with the title ending at 100 it spans
        // 110 to 190.
        Rectangle rectangle2 = new Rectangle(bounds.Left, bounds.Top + num, bounds.Width, 80);
        num += rectangle2.Height;

        string className = this.GetEntityNode().GetEntity().Name;
        // With related entities, the heading is the name, then a squad suffix, then the related
        // names joined by "，". Without them, a classroom suffix is added only when the classroom
        // list holds a matching AutoId; otherwise the plain name stays.
        if (this.GetEntityNode().GetRelatedEntities() != null
            && this.GetEntityNode().GetRelatedEntities().Count > 0)
        {
			string str_xb = "（班";
			// The cast assumes the node's entity is an EnVCClassroom; any other entity type throws
			// InvalidCastException here.
			EnVCClassroom enclass = (EnVCClassroom)this.GetEntityNode().GetEntity();
			
			// The squad is looked up by the classroom's AutoId. A null result drops both the
			// opening text and the squad name, leaving only the closing text.
			EnVCSquad enVCSquad = this.GetDataProvider().GetSquad(enclass.AutoId);
			if(enVCSquad!=null){
			   str_xb = str_xb + enVCSquad.Name;
				 str_xb += "级）";
			}else{
				str_xb = "级）";
			}
			
            // No separator sits between the suffix and the first related name. For example, name
            // "101", squad "3" and related "A" and "B" give "101" + "（班3级）" + "A，B".
            className = className + str_xb + ExString.Join("，", this.GetEntityNode().GetRelatedEntities(), (IRootEntity entity) => 
				           {
				return entity.Name;
			               });
        }
        else
        {
			
			string dis = "（教室）";
            IList<EnVCClassroom> classrooms = this.GetDataProvider().ListClassroom();
            bool flag = classrooms != null;
            if (flag)
            {
                // The loop stops at the first classroom whose AutoId matches, so any later entries
                // with the same id are not reached.
                foreach (EnVCClassroom current in classrooms)
                {
                    bool flag2 = current.AutoId == this.GetEntityNode().GetEntity().AutoId;
                    if (flag2)
                    {
                        className += string.Format(dis, current.Name);
                        break;
                    }
                }
            }
        }

        graphics.DrawString(className, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle2.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle2, GridPaint.CenteredFormat);

        // The grid's type argument must match the cell type CreateTimedItem builds, because both
        // loops below cast each time control to NewlineTextCell.
        TimetableGrid<NewlineTextCell> DisplayRowSet = new TimetableGrid<NewlineTextCell>(this.GetEntityNode().GetSolution(),
			this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd,
			new TextItemFactory(this.CreateTextItem),
			new TimedItemFactory(this.CreateTimedItem)
		);

        foreach (NewlineTextCell current2 in DisplayRowSet.GetAllTimeControls())
        {
			// Each time cell looks up its lesson block by its own VcTime; a null block leaves that
			// cell with no content set.
			LessonBlockContent dictionary = this.GetEntityNode().GetTimeMatrix()[current2.Time];

            bool dictionary_is_Null = (dictionary == null);
            if (!dictionary_is_Null)
            {
                current2.SetContent(dictionary.Render(this.GetEntityNode().GetEntity(), this.GetViewConfig()));
            }
        }

        // A 30-unit gap separates the heading from the grid, so the grid starts 220 below
        // bounds.Top.
        num += 30;

        // The grid height is the smaller of the remaining height and the page width. For example,
        // bounds 800 wide and 1100 tall leave 880, which is capped to 800.
        int gridHeight = bounds.Height - num > bounds.Width ? bounds.Width : bounds.Height - num;
        DisplayRowSet.ArrangeControls(new Rectangle(bounds.Left, bounds.Top + num, bounds.Width, gridHeight));

        // Grid text cells are drawn first and the time cells are painted after them, so the time
        // cells appear on top.
        foreach (TextCell current3 in DisplayRowSet.EnumerateCellControls())
        {
            current3.Draw(graphics);
        }

        foreach (NewlineTextCell current4 in DisplayRowSet.GetAllTimeControls())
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
        NewlineTextCell cell = new NewlineTextCell();
        cell.SetTime(time);
        cell.SetViewConfig(this.viewConfig);
        return cell;
	}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private ITextItem CreateTextItem() => new TextCell();
}
