/*
 * Lets the user pick a solution file, parses it with ImportImpl_myzan10.LoadSolutionData, and
 * shows its nine lists in read-only grid tabs. On load it creates one grid binding per list, then
 * simulates a click on the browse button so the file picker opens at once. Each new file choice
 * clears the previous data before parsing, so a failed parse leaves the grids bound to null. The
 * OK button is enabled only while parsed data exists and the solution-name box is not blank.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.Import.Entity_myzan10;
using System;
using System.Windows.Forms;
using TorsaRen.Extend;

using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Import
{
    public partial class ImportImpl_myzan10_Fm : Form
    {
        /// <summary>
        /// Each binding pairs one grid with one entity type; they are created in Load, so BindGrids
        /// cannot run before Load.
        /// </summary>
        private IGridViewBind<EnJibd> jiBind;
        private IGridViewBind<EnBanbd> banBind;
        private IGridViewBind<EnKemubd> keMuBind;
        private IGridViewBind<EnTeabd> teaBind;
        private IGridViewBind<EnRoombd> roomBind;
        private IGridViewBind<EnGudinbd> guDinBind;
        private IGridViewBind<EnKemujieshu> keMuJieShuBind;
        private IGridViewBind<EnRenkebd> renKeBind;
        private IGridViewBind<EnKechenbd> keChenBind;

        public ImportImpl_myzan10_Fm()
        {
            InitializeComponent();
        }

        private void ImportImpl_myzan10_Fm_Load(object sender, EventArgs e)
        {
            jiBind = new GridViewBind<EnJibd>(JiGrid, null, null, 0, null);
            banBind = new GridViewBind<EnBanbd>(BanGrid, null, null, 0, null);
            keMuBind = new GridViewBind<EnKemubd>(KeMuGrid, null, null, 0, null);
            teaBind = new GridViewBind<EnTeabd>(TeaGrid, null, null, 0, null);
            roomBind = new GridViewBind<EnRoombd>(RoomGrid, null, null, 0, null);
            guDinBind = new GridViewBind<EnGudinbd>(GuDinGrid, null, null, 0, null);
            keMuJieShuBind = new GridViewBind<EnKemujieshu>(KeMuJieShuGrid, null, null, 0, null);
            renKeBind = new GridViewBind<EnRenkebd>(RenKeGrid, null, null, 0, null);
            keChenBind = new GridViewBind<EnKechenbd>(KeChenGrid, null, null, 0, null);

            InfoLab.Text = "请选择一个kc.txt文件，导入解决方案到该地区。";

            UpdateOkButton();
            // This must come after the bindings are created, because SourceBtn_Click ends by
            // calling BindGrids, which uses them.
            ExControl.ControlClick(SourceBtn);//模拟点击事件
        }

        private void SourceBtn_Click(object sender, EventArgs e)
        {
            string str = ExFileDialog.GetOpenFileName("选择选课文件", null, null);
            // Cancelling the picker returns here and keeps the previously loaded file and data.
            if (string.IsNullOrEmpty(str)) return;

            // Old state is cleared first so that a failed parse does not leave the prior file's
            // data bound or OK enabled.
            SourceTb.Text = "";
            SolutionTb.Text = "";
            Data = null;

            var kv = ImportImpl_myzan10.LoadSolutionData(str);
            // A null Key signals failure, and its Text carries the error message.
            if (kv.Key == null)
                ExUI.ShowErrInfo("解析数据失败：" + kv.Text);
            else
            {
                SourceTb.Text = str;
                Data = kv.Key;
                SolutionTb.Text = Data.Name;
            }
            BindGrids();
            UpdateOkButton();
        }


        private Solution_myzan10 Data { get; set; }
        private void UpdateOkButton()
        {
            // Because of Trim, a name made only of spaces keeps OK disabled.
            OkBtn.Enabled = Data != null && !string.IsNullOrEmpty(SolutionTb.Text.Trim());
        }

        private void BindGrids()
        {
            // With no data, each grid is bound to null instead of a list.
            jiBind.Binding(this.Data == null ? null : this.Data.JiList);
            banBind.Binding(this.Data == null ? null : this.Data.BanList);
            keMuBind.Binding(this.Data == null ? null : this.Data.KeMuList);
            teaBind.Binding(this.Data == null ? null : this.Data.TeaList);
            roomBind.Binding(this.Data == null ? null : this.Data.RoomList);
            guDinBind.Binding(this.Data == null ? null : this.Data.GuDinList);
            keMuJieShuBind.Binding(this.Data == null ? null : this.Data.KeMuJieShuList);
            renKeBind.Binding(this.Data == null ? null : this.Data.RenKeList);
            keChenBind.Binding(this.Data == null ? null : this.Data.KeChenList);            
        }

        public KeyText<EnVCSolution> Result { get; set; }

        private void ImportImpl_myzan10_Fm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
    }
}
