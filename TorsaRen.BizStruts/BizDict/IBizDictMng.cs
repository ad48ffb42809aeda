/*
 * Declares dictionary management grouped by a kind string, with bulk modification per kind and
 * single-entry lookups by string or integer key.
 */
using System.Collections.Generic;

namespace TorsaRen.BizStruts.BizDict
{
    public interface IBizDictMng
    {
        void ModifyBizDict(string kind, IList<EnBizDict> values);
        IList<EnBizDict> ListBizDict_All(string kind);
        IList<EnBizDict> ListBizDict(string kind);

        EnBizDict GetBizDict(string kind, string key);
        EnBizDict GetBizDict(string kind, int key);
    }
}
