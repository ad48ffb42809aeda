/*
 * Declares a sink for business log records: write one record, query by filter, delete a list.
 */
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.BizStruts.BizLog
{
    public interface IBizLogAppender
    {
        void WriteLog(EnBizLog log);
        IList<EnBizLog> QueryLog(WhereList where);
        void DeleteLog(IList<EnBizLog> values);
    }
}
