/*
 * Records operations in an in-memory list, stamping each entry with the executed entity's
 * identity, the engine's current solution id and the local time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

class OperationHistoryLog
{
    IList<DtOperationHistory> _History = new List<DtOperationHistory>();

    SolutionEngine _Engine;

    internal OperationHistoryLog(SolutionEngine engine)
    {
        SetEngine(engine);
    }

    internal SolutionEngine GetEngine()
    {
        return _Engine;
    }

    private void SetEngine(SolutionEngine engine)
    {
        _Engine = engine;
    }

    /// <summary>
    /// Needs an engine with a loaded solution and a non-null operation; null or empty operation
    /// details give an entry with an empty details list.
    /// </summary>
    internal void AddHistory(IRootEntity entity, string actionInfo, DtOperation operation)
    {
        DtOperationHistory h = new DtOperationHistory();
        h.ActionInfo = actionInfo;
        h.EntityOfExecute = new EntityIdf(entity);
        h.SolutionId = GetEngine().Solution.AutoId;
        h.TimeOfExecute = DateTime.Now;
        // Items are copied into a new list, so the entry does not share the operation's list
        // object.
        h.Details = new List<DtOperationItem>();
        if (operation.Details != null && operation.Details.Count > 0)
        {
            foreach (DtOperationItem item in operation.Details)
                h.Details.Add(item);
        }

        _History.Add(h);
    }
}
