using System;
using System.Collections.Generic;
using System.IO;
using TorsaRen.Hzpy;
using Xunit;

public class HzpyTests
{
    private static string Shipped(string relative)
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relative.Replace('\\', '/'));
    }

    public static IEnumerable<object[]> Mappers()
    {
        string file = Shipped(HzPyCommon.cUnicodeFileName);
        yield return new object[] { new HzPyMapperImpl(file) };
        yield return new object[] { new HzPyMapperImpl_Array(file) };
        yield return new object[] { new HzPyMapperImpl_Dictionary(file) };
        yield return new object[] { new HzPyMapperImpl_Dictionary(Shipped(@"mdb\HzPyDict.csv")) };
    }

    [Theory]
    [MemberData(nameof(Mappers))]
    public void Mapper_GivesReadingsAndHanzi(IHzPyMapper mapper)
    {
        Assert.Equal(new[] { "zhong" }, mapper.GetPy('中'));
        Assert.Equal(new[] { "wang" }, mapper.GetPy('王'));
        Assert.Contains('国', mapper.GetHz("GUO"));
        Assert.True(mapper.IsHz('学'));
        Assert.False(mapper.IsHz('A'));
        Assert.Null(mapper.GetHz("xyzzy"));
    }

    [Fact]
    public void Convert_GivesInitialsAndMatchesThem()
    {
        IHzPyConvert convert = new HzPyConvertImpl(new HzPyMapperImpl(Shipped(HzPyCommon.cGBKFileName)));
        Assert.Equal("wxm", convert.GetPyFstChar("王小明", false));
        Assert.Equal("wxm2", convert.GetPyFstChar("王小明2", true));
        Assert.Equal("wangxiaoming", convert.GetPy("王小明"));
        Assert.True(convert.IsKnowTheHz("王小明", "XM", 1));
        Assert.False(convert.IsKnowTheHz("王小明", "xw", 1));
        Assert.False(convert.IsKnowTheHz("王小明", "w", 2));
    }

    [Fact]
    public void Reader_SkipsCommentAndBlankLines()
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "// 中 zhong", "", "   ", "王 wang" });
        foreach (IHzPyMapper mapper in new IHzPyMapper[] { new HzPyMapperImpl(file), new HzPyMapperImpl_Array(file), new HzPyMapperImpl_Dictionary(file) })
        {
            Assert.False(mapper.IsHz('/'));
            Assert.False(mapper.IsHz('中'));
            Assert.Equal(new[] { "wang" }, mapper.GetPy('王'));
        }
    }
}
