/*
 * Prints a list of entity schedules, one entity per page, through a single shared document.
 * Callers set the entities, solution, data provider and view config before printing. Each print
 * run restarts at the first entity, and each page builds the printer that matches the current
 * entity's type and draws into the page margins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

/// <summary>
/// 打印文档使用的文档类
/// </summary>
class SchedulePrintDocument : PrintDocument
{
    private static SchedulePrintDocument _doc=null;

    /// <summary>
    /// 构造函数
    /// </summary>
    SchedulePrintDocument()
    {
        _Entities = new List<EntityNode<IRootEntity>>();
    }

    /// <summary>
    /// Creates the shared instance on first use, so settings made earlier stay in place for the
    /// next caller.
    /// </summary>
    public static SchedulePrintDocument Instance()
    {
        if (_doc == null)
            _doc = new SchedulePrintDocument();
        return _doc;
    }

    private IList<EntityNode<IRootEntity>> _Entities;

    public IList<EntityNode<IRootEntity>> GetEntities()
    {
        return _Entities;
    }

    /// <summary>
    /// 要打印的全部班级
    /// </summary>
    public void SetEntities(IList<EntityNode<IRootEntity>> entities)
    {
        // The stored list is cleared and refilled rather than replaced, so a list returned earlier
        // by GetEntities sees the new content.
        _Entities.Clear();
        ExIList.Append(entities, _Entities);
    }

    /// <summary>
    /// 次方案
    /// </summary>
    public EnVCSolution GetSolution()
    {
        return solution;
    }

    public void SetSolution(EnVCSolution value)
    {
        solution = value;
    }
    private EnVCSolution solution;

    public DataProviderBaseData GetDataProvider()
    {
        return dataProvider;
    }

    public void SetDataProvider(DataProviderBaseData value)
    {
        dataProvider = value;
    }
    private DataProviderBaseData dataProvider;

    /// <summary>
    /// 视图配置
    /// </summary>
    public VcViewConfig GetViewConfig()
    {
        return viewConfig;
    }

    public void SetViewConfig(VcViewConfig value)
    {
        viewConfig = value;
    }
    private VcViewConfig viewConfig;

    private int curEntityIndex;
    protected override void OnBeginPrint(PrintEventArgs e)
    {
        // 转移到首页
        curEntityIndex = 0;
    }

    protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs ev)
    {
        if (curEntityIndex < _Entities.Count)
        {
            // Teachers, squads and classrooms get their own printers; any other entity falls back
            // to RoomSchedulePrinter.
            EntityNode<IRootEntity> curEntity = _Entities[curEntityIndex];
            IPdfPrintable ent = null;
            if (curEntity.GetEntity() is EnVCTeacher)
                ent = new TeacherSchedulePrinter(GetSolution(), GetDataProvider(), curEntity, GetViewConfig());
            else if (curEntity.GetEntity() is EnVCSquad)
                ent = new SquadSchedulePrinter(GetSolution(), GetDataProvider(), curEntity, GetViewConfig());
            else if (curEntity.GetEntity() is EnVCClassroom)
                ent = new ClassroomSchedulePrinter(GetSolution(), GetDataProvider(), curEntity, GetViewConfig());
            else ent = new RoomSchedulePrinter(GetSolution(), GetDataProvider(), curEntity, GetViewConfig());
            Rectangle rt = ev.MarginBounds;
            ent.PrintToPDF(this, ev.Graphics, rt);
            ++curEntityIndex;
            // With three entities the pages print indexes 0, 1 and 2; after the third the index is
            // 3 and printing stops. An empty list draws nothing and leaves HasMorePages at its
            // default of false.
            ev.HasMorePages = (curEntityIndex < _Entities.Count);
        }
    }
}
