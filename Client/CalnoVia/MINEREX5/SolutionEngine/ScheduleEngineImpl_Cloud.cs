/*
 * Implements IScheduleEngine with a Schedule and a Clean method whose bodies are empty, so both
 * calls return without any effect.
 */
using System.Drawing.Design;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class ScheduleEngineImpl_Cloud : IScheduleEngine
    {
        public void Schedule(DtSchedulePara param)
        {
        }
#region IScheduleEngine Members

public void Clean(DtSchedulePara schedulePara)
{
}

#endregion
    }
}
