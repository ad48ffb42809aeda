/*
 * Carries only an entity id and a solution id, implementing ISlnEntity with no other data or
 * behaviour.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ScheduleMng {
    /// <summary>
    /// 双次课开始时间错误
    /// </summary>
    public class DblLsnStartTimeError:ISlnEntity {
        long ix;
        public long AutoId { get => ix; set => ix = value; }

        long iy;
        public long SolutionId { get => iy; set => iy = value; }
    }
}
