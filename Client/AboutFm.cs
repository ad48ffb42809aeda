using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;

/// <summary>
/// 关于窗体：产品、版本与公司信息（取自 AgencyInfo）
/// </summary>
internal class AboutFm : Form
{
    public AboutFm()
    {
        Text = "关于 " + AgencyInfo.ProductName;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ClientSize = new Size(360, 170);
        string[] lines =
        {
            AgencyInfo.ProductName,
            "版本 " + Assembly.GetEntryAssembly().GetName().Version,
            AgencyInfo.CompanyName + "  " + AgencyInfo.CompanyHomePage,
            AgencyInfo.ProductCopyrightInfo,
            AgencyInfo.ProductSupportInfo,
        };
        for (int i = 0; i < lines.Length; i++)
            Controls.Add(new Label { Text = lines[i], AutoSize = true, Location = new Point(16, 14 + i * 22) });
        Button okBtn = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(270, 135) };
        Controls.Add(okBtn);
        AcceptButton = okBtn;
    }
}
