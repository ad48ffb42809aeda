/*
 * Holds one schedule cell's acts and stop remarks.
 */
using System.Collections.Generic;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class DtScheduleCell
    {
        public IList<DtScheduleAct> Items { get; set; }

        public string EstopRemarks { get; set; }

        public DtScheduleCell Clone()
        {
            DtScheduleCell ret = new DtScheduleCell
                                     {
                                         EstopRemarks = this.EstopRemarks
                                     };

            // The clone gets its own list but the same DtScheduleAct objects, so changing an item
            // affects both cells; a null list stays null.
            if (Items != null)
                ret.Items = new List<DtScheduleAct>(Items);

            return ret;
        }
    }
}
