/*
 * Saves a pair of entities of one type and links each with its entry in a list the caller holds.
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

        #region  排序

        //修改序号
        public KeyText<bool> UpdateSequence<T>(T current, T next, IList<T> source) where T : class,IRootEntity, new()
        {
            ThisModule.DbHelper.Update<T>(current);
            ThisModule.DbHelper.Update<T>(next);

            // When source is given, the entries carrying the AutoIds of current and next are
            // looked up, and each one is passed to CopyProperty together with its saved entity.
            if (source != null)
            {
                var temp1 = source.FirstOrDefault(item => item.AutoId == current.AutoId);
                current.CopyProperty<T, T>(temp1);

                var temp2 = source.FirstOrDefault(item => item.AutoId == next.AutoId);
                next.CopyProperty<T, T>(temp2);
            }
            return new KeyText<bool>(true);
        }

        #endregion
    }
}
