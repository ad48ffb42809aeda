/*
 * Runs a COM+ transaction through ServiceDomain. Begin enters a new context that requires a
 * transaction, Commit or Rollback sets the outcome, and End leaves the context, which ends the
 * transaction. The sc field records whether a context is open, so Dispose calls End only when one
 * is.
 */
using System;
using System.EnterpriseServices;

namespace TorsaRen.Framework
{
    public class TransactionProvider_EnterpriseServices : ITransactionProvider, IDisposable
    {
        System.EnterpriseServices.ServiceConfig sc;

        public bool Begin()
        {
            if (sc != null) throw new Exception("已经启动");
            sc = new ServiceConfig();
            sc.Transaction = TransactionOption.Required;
            ServiceDomain.Enter(sc);
            return true;
        }

        public void Commit()
        {
            if (sc == null) throw new Exception("未启动");
            ContextUtil.SetComplete();
        }

        public void Rollback()
        {
            if (sc == null) throw new Exception("未启动");
            ContextUtil.SetAbort();
        }

        public void End()
        {
            if (sc == null) throw new Exception("未启动");
            ServiceDomain.Leave();
            sc = null;
        }

        public void Dispose()
        {
            if (sc != null) End();
        }
    }
}
