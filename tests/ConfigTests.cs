using System.IO;
using TorsaRen.Framework.Config;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void ConfigImpl_XML_WritesAndReadsBackAcrossInstances()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cfg.xml");
        IConfig cfg = new ConfigImpl_XML(file, false);
        Assert.Equal("d", cfg.LoadString("Sec", "Name", "d"));
        cfg.WriteString("Sec", "Name", "课表");
        cfg.WriteInt32("Sec", "Days", 5);
        cfg.WriteBoolean("Other", "On", true);

        IConfig again = new ConfigImpl_XML(file, false);
        Assert.Equal("课表", again.ReadString("Sec", "Name"));
        Assert.Equal(5, again.ReadInt32("Sec", "Days", 0));
        Assert.True(again.ReadBoolean("Other", "On", false));
        Assert.Equal(7, again.ReadInt32("Sec", "Missing", 7));
    }
}
