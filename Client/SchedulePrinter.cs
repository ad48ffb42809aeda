/*
 * Prints timetables for squads, teachers or classrooms through a print document. Each Print
 * overload drops repeated AutoIds, turns each remaining entity into a node via BuildEntityNode,
 * then points the document at the engine's solution and base data, names it, picks a view config
 * and prints. BuildEntityNode attaches related entities found through the engine's lesson data
 * provider, plus the entity's cell content matrix.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;
using System.Windows.Forms;
using System.Linq;
using TorsaRen.Extend;



static class SchedulePrinter
{
	public static void Print(IList<EnVCSquad> ilist, VcViewConfig config = null)
	{
		// Keeps the first occurrence of each AutoId in input order: ids 5, 7, 5 yield nodes for 5
		// and 7.
		RBTreeSet20<long> set = new RBTreeSet20<long>();
		List<EntityNode<IRootEntity>> eimatrix = new List<EntityNode<IRootEntity>>();
		foreach (EnVCSquad item in ilist)
		{
			if (set.Contains(item.AutoId))
			{
				continue;
			}
			set.Add(item.AutoId);
			eimatrix.Add(BuildEntityNode(item));
		}
		// Solution, data provider, name, entities and view config are all set on the instance
		// before printing.
		SchedulePrintDocument document = SchedulePrintDocument.Instance();
		document.SetSolution(VC4WinFmApp.SolutionEngine.Solution);
		document.SetDataProvider(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData());
		document.DocumentName = "班级课表";
		document.SetEntities(eimatrix);
		// A null config falls back to the print config of the solution settings.
		if (config == null)
		{
			document.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg);
		}
		else
		{
			document.SetViewConfig(config);
		}
		// An exception from printing is caught and shown as an error message with a fixed prefix,
		// so it does not reach the caller.
		try
		{
			document.Print();
		}
		catch (System.Exception ex)
		{
			ExUI.ShowErrInfo("打印失败:" + ex.Message);
		}
	}

	/// <summary>
	/// Same flow as the squad overload, with a different document name.
	/// </summary>
	public static void Print(IList<EnVCTeacher> ilist, VcViewConfig config = null)
	{
		RBTreeSet20<long> set = new RBTreeSet20<long>();
		List<EntityNode<IRootEntity>> eimatrix = new List<EntityNode<IRootEntity>>();
		foreach (EnVCTeacher item in ilist)
		{
			if (set.Contains(item.AutoId))
			{
				continue;
			}
			set.Add(item.AutoId);
			eimatrix.Add(BuildEntityNode(item));
		}
		SchedulePrintDocument document = SchedulePrintDocument.Instance();
		document.SetSolution(VC4WinFmApp.SolutionEngine.Solution);
		document.SetDataProvider(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData());
		document.DocumentName = "教师课表";
		document.SetEntities(eimatrix);
		if (config == null)
		{
			document.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg);
		}
		else
		{
			document.SetViewConfig(config);
		}
		try
		{
			document.Print();
		}
		catch (System.Exception ex)
		{
			ExUI.ShowErrInfo("打印失败:" + ex.Message);
		}
	}

	/// <summary>
	/// Same flow again, for classrooms.
	/// </summary>
	public static void Print(IList<EnVCClassroom> ilist, VcViewConfig config = null)
	{
		RBTreeSet20<long> set = new RBTreeSet20<long>();
		List<EntityNode<IRootEntity>> eimatrix = new List<EntityNode<IRootEntity>>();
		foreach (EnVCClassroom item in ilist)
		{
			if (set.Contains(item.AutoId))
			{
				continue;
			}
			set.Add(item.AutoId);
			eimatrix.Add(BuildEntityNode(item));
		}
		SchedulePrintDocument document = SchedulePrintDocument.Instance();
		document.SetSolution(VC4WinFmApp.SolutionEngine.Solution);
		document.SetDataProvider(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData());
		document.DocumentName = "场地课表";
		document.SetEntities(eimatrix);
		if (config == null)
		{
			document.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg);
		}
		else
		{
			document.SetViewConfig(config);
		}
		try
		{
			document.Print();
		}
		catch (System.Exception ex)
		{
			ExUI.ShowErrInfo("打印失败:" + ex.Message);
		}
	}

    /// <summary>
    /// Builds a node with a new VcSolution over the engine's solution and a time matrix for the
    /// entity; lessons are not set here.
    /// </summary>
    public static EntityNode<IRootEntity> BuildEntityNode(IRootEntity entity)
    {
        EntityNode<IRootEntity> node = new EntityNode<IRootEntity>();
        node.SetEntity(entity);
        node.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        if (entity is EnVCTeacher)
        {
            // Teachers get a list of every entity the lesson provider reports them as managing;
            // identifiers that resolve to null are skipped, and a null or empty lookup leaves the
            // list empty.
            node.SetRelatedEntities(new List<IRootEntity>());
            IList<EntityIdf> list = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetManagerOfList(new EntityIdf(entity), null);
            if (list != null && list.Count > 0)
            {
                foreach (EntityIdf idf in list)
                {
                    ISlnEntity entityFromIdf = CalnoVia.MINEREX5.SolutionEngine.EntityCommonFun.GetEntityFromIdf(VC4WinFmApp.SolutionEngine, idf);
                    if (entityFromIdf != null)
                    {
                        node.GetRelatedEntities().Add(entityFromIdf as IRootEntity);
                    }
                }
            }
        }
        else if (entity is EnVCSquad || entity is EnVCClassroom)
        {
            // Squads and classrooms get a one-item list holding their manager only if it resolves;
            // otherwise, as for any other entity type, related entities stay null.
            EntityIdf managerIdf = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetManagerByEntity(new EntityIdf(entity), null);
            ISlnEntity entityFromIdf = CalnoVia.MINEREX5.SolutionEngine.EntityCommonFun.GetEntityFromIdf(VC4WinFmApp.SolutionEngine, managerIdf);
            if (entityFromIdf != null)
            {
                node.SetRelatedEntities(new List<IRootEntity>
                {
                    entityFromIdf as IRootEntity
                });
            }
        }
        node.SetTimeMatrix(ScheduleHelpers.BuildCellContentMatrix(entity));
        return node;
    }
}
