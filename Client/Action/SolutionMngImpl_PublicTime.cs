/*
 * Thin wrappers that add, delete and query public time rows directly through DbHelper. Add and
 * delete report true once DbHelper returns, and the query passes the caller's condition list
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Framework.Criterion;

namespace Action
{
    public partial class SolutionMngImpl
    {
        #region  PublicTime
        public KeyText<bool> AddPublicTime(EnVCPublicTime value)
        {
            ThisModule.DbHelper.Add(value);

            return new KeyText<bool>(true);
        }
        public KeyText<bool> DeletePublicTime(EnVCPublicTime value)
        {
            ThisModule.DbHelper.Delete(value);

            return new KeyText<bool>(true);
        }

        public IList<EnVCPublicTime> QueryPublicTime(WhereList where)
        {
            return ThisModule.DbHelper.Query<EnVCPublicTime>(where);
        }

        #endregion
    }
}
