/*
 * An ITransactionProvider whose transaction calls do no work, so callers can run the usual begin,
 * commit or rollback, end sequence without a real transaction. Begin always reports success, and
 * Commit, End, Rollback and Dispose are empty. Creating an instance runs
 * Startup.Bootstrapper.Initialize().
 */
using TorsaRen.Framework;
using System;
using System.Runtime.CompilerServices;
namespace CalnoVia.MINEREX.BizLogic
{
    public class AccessTransactionProvider : ITransactionProvider, IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccessTransactionProvider()
        {
            // Bootstrapping happens here, so every new provider instance calls Initialize again.
            Startup.Bootstrapper.Initialize();
        }

        #region ITransactionProvider 成员
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Begin()
        {
            // Returns true unconditionally, so a caller that checks Begin never takes its failure
            // path.
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit()
        {
            // do nothing
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End()
        {
            // do nothing
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Rollback()
        {
            // do nothing
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // do nothing
        }
        #endregion
    }
}
