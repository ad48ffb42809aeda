using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MySqlConnector;
using TorsaRen.DB;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using Xunit;

public class OrmTests
{
    [Fact]
    public void AddQueryUpdateDelete_OnMariaDB()
    {
        var db = new ORMDbHelperImpl(new DbConnProviderImpl_MySQL(TestDb.Create("t_orm")));
        db.TryCreateTable<EnWhereRemItem>();
        Assert.True(db.Add(new EnWhereRemItem { UserId = "u1", Key = "k", Name = "甲", MaxResultIdx = 3, Where = "<x/>" }).Key);
        Assert.True(db.Add(new EnWhereRemItem { UserId = "u2", Key = "k", Name = "乙", MaxResultIdx = 7 }).Key);

        IList<EnWhereRemItem> found = db.Query<EnWhereRemItem>(new WhereList(new WhereNodeString("UserId", "u1")));
        Assert.Equal(new[] { "甲" }, found.Select(x => x.Name));
        Assert.True(found[0].Id > 0);

        found[0].Name = "丙";
        Assert.True(db.Update(found[0]).Key);
        Assert.Equal("丙", db.Get<EnWhereRemItem>(found[0].Id).Name);

        var big = new WhereNodeInt { Bind = "MaxResultIdx", Compare = ValueCompare.StartsWith, CompareValueLow = 5, IncludeLow = true };
        Assert.Equal(new[] { "乙" }, db.Query<EnWhereRemItem>(new WhereList(big)).Select(x => x.Name));

        Assert.Equal(1, db.Delete_Where<EnWhereRemItem>(new WhereList(new WhereNodeString("UserId", "u2"))));
        Assert.True(db.Delete(found[0]));
        Assert.Equal(0, db.GetCount<EnWhereRemItem>(new WhereList()));
    }

    [Fact]
    public void QueryPaging_OnMariaDB_GivesTheAskedPageInOrder()
    {
        var db = new ORMDbHelperImpl(new DbConnProviderImpl_MySQL(TestDb.Create("t_orm_page")));
        db.TryCreateTable<EnWhereRemItem>();
        foreach (string name in new[] { "c", "a", "e", "b", "d" })
            db.Add(new EnWhereRemItem { UserId = name == "b" ? "u2" : "u1", Key = "k", Name = name });

        var page = db.Query_Paging<EnWhereRemItem>(new WhereList(new WhereNodeString("UserId", "u1")), new List<OrderNode> { new OrderNode("Name") }, 1, 2);
        Assert.Equal(new[] { "d", "e" }, page.Select(x => x.Name));
    }

    private class NameCutToThree : StrProperty2DbCheckImpl
    {
        protected override IList<StrProperty2DBCheckInfo> BuildStrPropertyCheckInfoMap(Type type) => type != typeof(EnWhereRemItem) ? null
            : new List<StrProperty2DBCheckInfo> { new StrProperty2DBCheckInfo { PropertyInfo = type.GetProperty("Name"), MaxLength = 3 } };
    }

    [Fact]
    public void StringPropertyAutoCut_OfAList_CutsEachItem()
    {
        var items = new List<EnWhereRemItem> { new EnWhereRemItem { Name = "abcdef" }, new EnWhereRemItem { Name = "xy" } };
        new NameCutToThree().StringPropertyAutoCut(items);
        Assert.Equal(new[] { "abc", "xy" }, items.Select(x => x.Name));
    }

    [Fact]
    public void AddForTransaction_OnMariaDB()
    {
        var db = new ORMDbHelperImpl(new DbConnProviderImpl_MySQL(TestDb.Create("t_orm_tx")));
        db.TryCreateTable<Data.Common.EnVcProvince>();
        Assert.True(db.AddForTransaction(new Data.Common.EnVcProvince { Id = 11, Province = "北京", ProvinceId = 110000 }).Key);
        Assert.Equal("北京", db.Get<Data.Common.EnVcProvince>(11).Province);
    }

    [Fact]
    public void AddForTransaction_OnAGoneDatabase_LeavesTheNextCallFree()
    {
        var db = new ORMDbHelperImpl(new DbConnProviderImpl_MySQL(TestDb.Create("t_orm_gone")));
        using (var conn = new MySqlConnection(TestDb.Server))
        {
            conn.Open();
            new MySqlCommand("DROP DATABASE t_orm_gone", conn).ExecuteNonQuery();
        }
        var province = new Data.Common.EnVcProvince { Id = 11, Province = "北京", ProvinceId = 110000 };
        Assert.ThrowsAny<Exception>(() => db.AddForTransaction(province));

        Task second = Task.Run(() => Assert.ThrowsAny<Exception>(() => db.AddForTransaction(province)));
        Assert.True(second.Wait(TimeSpan.FromSeconds(20)));
    }
}
