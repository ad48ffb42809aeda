using System;
using System.Configuration;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;

internal static class Program
{
    /// <summary>
    /// The client's start: fills the agency store from the program's settings (the licence fields
    /// are not among them) and runs the main window, whose Load does the rest of the start-up.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        var settings = ConfigurationManager.AppSettings;
        AgencyInfo.ClientAppId = settings["ClientAppId"];
        AgencyInfo.ProductName = settings["ProductName"];
        AgencyInfo.CompanyName = settings["CompanyName"];
        AgencyInfo.CompanyHomePage = settings["CompanyHomePage"];
        AgencyInfo.ProductCopyrightInfo = settings["ProductCopyrightInfo"];
        AgencyInfo.ProductSupportInfo = settings["ProductSupportInfo"];
        AgencyInfo.Url_ProductHomeSite = settings["Url_ProductHomeSite"];
        AgencyInfo.Url_KB = settings["Url_KB"];
        AgencyInfo.GetAboutFm = () => new AboutFm();

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        var main = new CalnoVia.MINEREX4.ClientUI.VC3.VC3MainFm();
        // Once the window shows, the solution open when the client last closed opens again.
        main.Shown += (s, e) => CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.OpenLastSolution();
        Application.Run(main);
    }
}
