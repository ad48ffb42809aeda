/*
 * Exposes an internal Track method that takes a DtOperation describing a schedule edit.
 */
namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class EditTracker
    {
        internal void Track(DtOperation dtOperation)
        {
        }
    }
}
