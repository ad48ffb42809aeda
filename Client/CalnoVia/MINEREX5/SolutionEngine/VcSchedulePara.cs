/*
 * Plain parameter bag for a scheduling run, carrying the squads, kind, attempt and time limits,
 * fuzzy-logic entries, two run-state flags and a string event handler.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class VcSchedulePara
    {
        public IList<EnVCSquad> squadList { get; set; }
        public ScheduleKind Kind { get; set; }
        public int ScheduleAttempts { get; set; }
        public int MaxTotalSeconds { get; set; }
        public IList<string> FuzzyLogicList { get; set; }
        public bool AtSchedule { get; set; }
        public bool EndSchedule { get; set; }
        public EventHandler<TorsaRen.Extend.EventArgs<string>> ScheduleEvent { get; set; }
    }
}
