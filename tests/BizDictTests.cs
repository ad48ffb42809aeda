using System.Collections.Generic;
using System.Linq;
using TorsaRen.BizStruts.BizDict;
using TorsaRen.Framework.Criterion;
using Xunit;

public class BizDictTests
{
    /// <summary>Rows of one kind kept in memory, each AddBizDict numbering its entry as an identity would; an update of a missing row changes nothing.</summary>
    private class ListDac : IBizDictDac
    {
        public readonly List<EnBizDict> Rows = new List<EnBizDict>();
        public EnBizDict AddBizDict(EnBizDict value) { value.AutoId = Rows.Count + 1; Rows.Add(value.Clone()); return value; }
        public void DeleteBizDict(EnBizDict value) { Rows.RemoveAll(x => x.AutoId == value.AutoId); }
        public void ModifyBizDict(EnBizDict value) { int i = Rows.FindIndex(x => x.AutoId == value.AutoId); if (i >= 0) Rows[i] = value.Clone(); }
        public IList<EnBizDict> QueryBizDict(WhereList where, IList<OrderNode> order) { return Rows.Select(x => x.Clone()).ToList(); }
    }

    [Fact]
    public void ModifyBizDict_KeepsAnEditedEntryAndDropsAnOmittedOne()
    {
        var mng = new BizDictMngImpl(new ListDac());
        mng.ModifyBizDict("职称", new List<EnBizDict> {
            new EnBizDict { Kind = "职称", KeyInt32 = 1, ValueString = "一级" },
            new EnBizDict { Kind = "职称", KeyInt32 = 2, ValueString = "二级" } });

        EnBizDict first = mng.GetBizDict("职称", 1);
        first.ValueString = "高级";
        mng.ModifyBizDict("职称", new List<EnBizDict> { first });

        Assert.Equal(new[] { "高级" }, mng.ListBizDict("职称").Select(x => x.ValueString));
    }
}
