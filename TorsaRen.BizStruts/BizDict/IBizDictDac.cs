/*
 * Declares storage operations for dictionary entries: add, delete and modify single entries, and
 * query them by filter conditions and sort order.
 */
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.BizStruts.BizDict
{
    public interface IBizDictDac
    {
        EnBizDict AddBizDict(EnBizDict value);
        void DeleteBizDict(EnBizDict value);
        void ModifyBizDict(EnBizDict value);
        IList<EnBizDict> QueryBizDict(WhereList where, IList<OrderNode> order);
    }
}
