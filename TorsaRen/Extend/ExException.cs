/*
 * Tells whether an exception looks like an MS-DTC failure by matching ct text in its own message
 * or its inner exception's message.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend
{
    /// <summary>异常扩展
    /// </summary>
    public static class ExException
    {
        /// <summary>是否 MS-DTC异常
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMSDTCException(Exception e)
        {
            if (e.Message.Contains(ct.MSDTCException))
                return true;

            // Only one level down is checked.
            if (e.InnerException != null)
                return e.InnerException.Message.Contains(ct.MSDTCAvailability);

            return false;
        }
    }
}
