using System;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.DB;

/// <summary>One BizLogicImpl on its own MariaDB database, shared by the tests of a class.</summary>
public class BizLogicFixture
{
    public BizLogicImpl BizLogic { get; private set; }

    public BizLogicFixture()
    {
        BizLogic = Start(TestDb.Create("t_bizlogic"));
    }

    /// <summary>
    /// Built as VCClientAppCommon.WinFmAppInit builds it. The start reads data\*.json from the working
    /// folder, so it runs from the output folder the client's data files are copied to.
    /// </summary>
    public static BizLogicImpl Start(string connString)
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        return new BizLogicImpl(AgencyInfo.ClientAppId, connString, DbKind.MySQL, null, null);
    }

    public EnVCSolution AddSolution(string name)
    {
        return BizLogic.SolutionMng.AddSolution(new EnVCSolution { Name = name, ActiveDays = 5, SectionSizeArrRv = "0,4,0,3,0" }).Key;
    }
}
