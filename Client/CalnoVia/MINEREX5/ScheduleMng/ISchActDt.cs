/*
 * Marker interface with no members, implemented by the schedule activity data types.
 */
namespace CalnoVia.MINEREX5.ScheduleMng

{
    public interface ISchActDt
    {
    }
}
