/*
 * Hosts a borderless button group and routes each item click to HandleBaseHelper.ExecuteOpenForm,
 * with a numeric form id chosen by the clicked item's text.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Management;
using System.Runtime.ExceptionServices;

namespace Ed9Package.BaseData
{
    /// <summary>
    /// 前置基础数据导入分诊
    /// </summary>
    internal partial class BaseDataDirectFm : Form
    {
        public BaseDataDirectFm() {
            InitializeComponent();
        }

        private void shadowButtonGroup2_ItemClick(object sender, TorsaRen.Extend.ControlEx.ButtonGroupEventArgs e) {
            var type = e.Value;
            // Matching is an exact string comparison on e.Value, so an item whose text differs
            // from both literals falls to default and opens nothing.
            switch (type) {
                case "药品信息":
                    HandleBaseHelper.ExecuteOpenForm(3001);
                    break;
                case "检验项目":
                    HandleBaseHelper.ExecuteOpenForm(3009);
                    break;
                default:
                    return;
            }
        }
    }
}
