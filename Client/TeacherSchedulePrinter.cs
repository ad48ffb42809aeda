/*
 * Draws a teacher timetable page onto a supplied Graphics: a centered title, a heading built from
 * the teacher's name, then a timetable grid filled from the entity node's time matrix. The
 * constructor stores four collaborators through private setters, and PrintToPDF reads them back
 * through the getters. Vertical placement is tracked in num so each block sits below the previous
 * one. The heading depends on whether the node has related entities and on the teacher list from
 * the data provider. Grid cells come from the CreateTextItem and CreateTimedItem factories.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

class TeacherSchedulePrinter : IPdfPrintable
{
    private CalnoVia.MINEREX.Model.EnVCSolution solution;
    private CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider;
    private EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode;
    private CalnoVia.MINEREX.Model.VcViewConfig viewConfig;
    public TeacherSchedulePrinter(CalnoVia.MINEREX.Model.EnVCSolution solution, CalnoVia.MINEREX.Model.DataProviderBaseData dataProvider, EntityNode<CalnoVia.MINEREX.Model.IRootEntity> entityNode, CalnoVia.MINEREX.Model.VcViewConfig viewConfig)
    {
        this.SetSolution(solution);
        this.SetDataProvider(dataProvider);
        this.SetEntityNode(entityNode);
        this.SetViewConfig(viewConfig);
    }

    public void PrintToPDF(PrintDocument printDocument, Graphics graphics, Rectangle bounds)
	{
        int num = 20;

        // The title band runs from 20 to 100 below bounds.Top, and the font size is computed from
        // its 80-unit height.
        Rectangle rectangle = new Rectangle(bounds.Left, bounds.Top + 20, bounds.Width, 80);
        num = 20 + rectangle.Height;
        graphics.DrawString(AgencyInfo.LicenseName, new Font(("黑体"), GridPaint.ComputeFontSize(this.GetViewConfig(), rectangle.Height, 1), FontStyle.Bold), new SolidBrush(Color.Black), rectangle, GridPaint.CenteredFormat);

        num += 10;
        // The heading band follows a 10-unit gap and spans 110 to 170.
        Rectangle rectangle2 = new Rectangle(bounds.Left, bounds.Top + num, bounds.Width, 60);
        num += rectangle2.Height;

        string className = this.GetEntityNode().GetEntity().Name;
        // In the related-entities branch this suffix is always appended. In the other branch it is
        // appended only when the teacher list holds a matching AutoId.
        string dis = "（教师）";
        if (this.GetEntityNode().GetRelatedEntities() != null
            && this.GetEntityNode().GetRelatedEntities().Count > 0)
        {
			// The cast assumes the node's entity is an EnVCTeacher; any other entity type throws
			// InvalidCastException here.
			EnVCTeacher teacher = (EnVCTeacher)this.GetEntityNode().GetEntity();
			IList<EnVCTeacher> teachers = this.GetDataProvider().ListTeacher();
			if (teachers != null)
            {
                // The search stops at the first teacher whose AutoId matches, and a null list
                // skips it entirely.
                foreach (EnVCTeacher current in teachers)
                {
                    if (current.AutoId == teacher.AutoId)
                    {
                        dis = string.Format(dis, current.Name);
                        break;
                    }
                }
			}
			
            // No separator sits between the suffix and the first related name, so related "A" and
            // "B" give name + suffix + "A，B".
            className = className + dis + ExString.Join("，", this.GetEntityNode().GetRelatedEntities(), (IRootEntity entity) => 
				           {
				return entity.Name;
			               });
        }
        else
        {
            // If the list is null or holds no matching AutoId, the heading stays the plain teacher
            // name.
            IList<EnVCTeacher> teachers = this.GetDataProvider().ListTeacher();
            bool flag = teachers != null;
            if (flag)
            {
                foreach (EnVCTeacher current in teachers)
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

        // The grid's type argument must match the NewlineTextCell built by CreateTimedItem,
        // because both loops below cast each time control to that type.
        TimetableGrid<NewlineTextCell> grid = new TimetableGrid<NewlineTextCell>(this.GetEntityNode().GetSolution(),
			this.GetViewConfig().IsColumnAtSectionsOrder, this.GetViewConfig().IsSundayToEnd,
			new TextItemFactory(this.CreateTextItem),
			new TimedItemFactory(this.CreateTimedItem)
		);

        foreach (NewlineTextCell current2 in grid.GetAllTimeControls())
        {
            // Each cell looks up its lesson block by its VcTime; a null block leaves the cell
            // without content.
            LessonBlockContent dictionary = this.GetEntityNode().GetTimeMatrix()[current2.Time];

            bool dictionary_is_Null = (dictionary == null);
            if (!dictionary_is_Null)
            {
                current2.SetContent(dictionary.Render(this.GetEntityNode().GetEntity(), this.GetViewConfig()));
            }
        }

        // After a 30-unit gap the grid starts at 200. Its height is the smaller of bounds.Height -
        // 200 and the width; for example, 800 wide and 1000 tall gives 800.
        num += 30;
        int gridHeight = bounds.Height - num > bounds.Width ? bounds.Width : bounds.Height - num;
        grid.ArrangeControls(new Rectangle(bounds.Left, bounds.Top + num, bounds.Width, gridHeight));

        // Text cells are drawn before the time cells, so the time cells are painted on top.
        foreach (TextCell current3 in grid.EnumerateCellControls())
        {
            current3.Draw(graphics);
        }

        foreach (NewlineTextCell current4 in grid.GetAllTimeControls())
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
