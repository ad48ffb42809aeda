/*
 * Holds one schedule cell's stop remarks and its list of atom entries.
 */
using System.Collections.Generic;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class SchCellDt
    {
        public string EstopRemarks { get; set; }

        public IList<ISchAtomDt> AtomList { get; set; }

    }
}
