using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.DB;
using TorsaRen.Framework.Criterion;
using Xunit;

public class WhereNodeTests
{
    private static string Sql(WhereNodeBase node, out List<KeyValue<string, object>> paras)
    {
        paras = new List<KeyValue<string, object>>();
        return node.GetSqlWhere(new DbDialect_MySQL(), b => new FieldInfo { FieldFullName = "a." + b }, paras);
    }

    [Fact]
    public void IntNode_SqlTextForEachCompareKind()
    {
        List<KeyValue<string, object>> p;
        Assert.Equal("a.Age = @a_Age_0", Sql(new WhereNodeInt("Age", 3), out p));
        Assert.Equal(3L, p[0].Value);
        Assert.Equal("a.Age <> @a_Age_0", Sql(new WhereNodeInt { Bind = "Age", Compare = ValueCompare.UnEqual, CompareValue = 3 }, out p));
        Assert.Equal("a.Age > @a_Age_0", Sql(new WhereNodeInt { Bind = "Age", Compare = ValueCompare.StartsWith, CompareValueLow = 1 }, out p));
        Assert.Equal("(a.Age >= @a_Age_0_0 and a.Age <= @a_Age_0_1)", Sql(new WhereNodeInt("Age", 1, 5), out p));
        Assert.Equal(new object[] { 1L, 5L }, new[] { p[0].Value, p[1].Value });
        Assert.Equal("a.Age < @a_Age_0", Sql(new WhereNodeInt { Bind = "Age", Compare = ValueCompare.EndsWith, CompareValueTop = 9 }, out p));
        Assert.Null(Sql(new WhereNodeInt { Bind = "Age" }, out p));
    }

    [Fact]
    public void WhereList_JoinsEnabledNodesAndNumbersParameters()
    {
        var paras = new List<KeyValue<string, object>>();
        var list = new WhereList(new WhereNodeInt("Age", 3), new WhereNodeString("Name", "x"), new WhereNodeInt { Bind = "Off" });
        string sql = list.GetSqlWhere(new DbDialect_MySQL(), b => new FieldInfo { FieldFullName = "a." + b }, paras);
        Assert.Contains("a.Age = @a_Age_0", sql);
        Assert.Contains("@a_Name_1", sql);
        Assert.DoesNotContain("Off", sql);
        Assert.Equal(2, paras.Count);
    }
}
