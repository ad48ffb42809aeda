/*
 * Holds one process-wide switch, AutoIdEnable, which the static constructor turns on before the
 * type is first used.
 */
using System.Runtime.CompilerServices;


namespace TorsaRen.Framework.ORM
{
    public class OrmPlanar2
    {
        /// <summary>
        /// Public and writable, so callers can clear it after the static constructor has run.
        /// </summary>
        public static bool AutoIdEnable;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrmPlanar2()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static OrmPlanar2()
        {
            AutoIdEnable = true;
        }
    }
}
