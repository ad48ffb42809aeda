/*
 * Declares business log management: set event ids per success flag, write entries for a user and
 * event, query by filter or business data, add and delete records.
 */
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.Log;

namespace TorsaRen.BizStruts.BizLog
{
    public interface IBizLogMng
    {
        void SetConfig(bool isSuccessfulEvent, IList<int> values);

        void WriteLog(IUser4Log user, int eventId, object data, bool isSuccessfulEvent, string eventContent);
        /// <summary>
        /// This overload takes no success flag and no event content.
        /// </summary>
        void WriteLog(IUser4Log user, int eventId, object data);

        IList<EnBizLog> QueryBizLog(WhereList where);

        void DeleteLog(IList<EnBizLog> values);

        void AddLog(EnBizLog value);
        IList<EnBizLog> QueryBizLog_BizData(object bizData);
    }
}
