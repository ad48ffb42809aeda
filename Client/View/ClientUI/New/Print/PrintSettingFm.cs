using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.Print
{
    /// <summary>
    /// Printer, paper, orientation and margins of a print. The page settings are edited on a copy
    /// and handed back through Setting when OK is pressed. Margins are in hundredths of an inch.
    /// </summary>
    public class PrintSettingFm : Form
    {
        private PageSettings setting;
        /// <summary>
        /// 页面设置
        /// </summary>
        public PageSettings Setting
        {
            get { return setting; }
            set { setting = value == null ? null : (PageSettings)value.Clone(); }
        }

        private IContainer components = null;
        private Label label1;
        private ComboBox cbPrinter;
        private Label label2;
        private ComboBox cbPaper;
        private RadioButton radPortrait;
        private RadioButton radLandscape;
        private GroupBox groupMargin;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private NumericUpDown numTop;
        private NumericUpDown numBottom;
        private NumericUpDown numLeft;
        private NumericUpDown numRight;
        private Button btnOk;
        private Button btnCancel;

        public PrintSettingFm()
        {
            InitializeComponent();
        }

        private void PrintSettingFm_Load(object sender, EventArgs e)
        {
            if (this.Setting == null)
                this.Setting = new PageSettings();
            foreach (string printer in PrinterSettings.InstalledPrinters)
                this.cbPrinter.Items.Add(printer);
            this.cbPrinter.SelectedItem = this.Setting.PrinterSettings.PrinterName;
            this.LoadPapers();

            this.radLandscape.Checked = this.Setting.Landscape;
            this.radPortrait.Checked = !this.Setting.Landscape;
            this.numTop.Value = this.Setting.Margins.Top;
            this.numBottom.Value = this.Setting.Margins.Bottom;
            this.numLeft.Value = this.Setting.Margins.Left;
            this.numRight.Value = this.Setting.Margins.Right;

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadPapers()
        {
            this.cbPaper.Items.Clear();
            foreach (PaperSize paper in this.Setting.PrinterSettings.PaperSizes)
            {
                this.cbPaper.Items.Add(paper);
                if (paper.PaperName == this.Setting.PaperSize.PaperName)
                    this.cbPaper.SelectedItem = paper;
            }
            this.cbPaper.DisplayMember = "PaperName";
        }

        private void cbPrinter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.Setting.PrinterSettings.PrinterName = this.cbPrinter.SelectedItem as string;
            this.LoadPapers();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.cbPaper.SelectedItem is PaperSize)
                this.Setting.PaperSize = this.cbPaper.SelectedItem as PaperSize;
            this.Setting.Landscape = this.radLandscape.Checked;
            this.Setting.Margins = new Margins((int)this.numLeft.Value, (int)this.numRight.Value, (int)this.numTop.Value, (int)this.numBottom.Value);
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private NumericUpDown NewMargin(int x, int y)
        {
            return new NumericUpDown { Location = new Point(x, y), Size = new Size(70, 25), Maximum = 1000 };
        }

        private void InitializeComponent()
        {
            this.label1 = new Label { AutoSize = true, Location = new Point(20, 22), Text = "打印机：" };
            this.cbPrinter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 18), Size = new Size(250, 25) };
            this.cbPrinter.SelectionChangeCommitted += new EventHandler(this.cbPrinter_SelectionChangeCommitted);
            this.label2 = new Label { AutoSize = true, Location = new Point(20, 57), Text = "纸张：" };
            this.cbPaper = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 53), Size = new Size(250, 25) };
            this.radPortrait = new RadioButton { AutoSize = true, Location = new Point(90, 90), Text = "纵向" };
            this.radLandscape = new RadioButton { AutoSize = true, Location = new Point(170, 90), Text = "横向" };
            this.groupMargin = new GroupBox { Location = new Point(20, 120), Size = new Size(320, 95), Text = "页边距（1/100英寸）" };
            this.label3 = new Label { AutoSize = true, Location = new Point(15, 28), Text = "上：" };
            this.numTop = this.NewMargin(50, 24);
            this.label4 = new Label { AutoSize = true, Location = new Point(165, 28), Text = "下：" };
            this.numBottom = this.NewMargin(200, 24);
            this.label5 = new Label { AutoSize = true, Location = new Point(15, 60), Text = "左：" };
            this.numLeft = this.NewMargin(50, 56);
            this.label6 = new Label { AutoSize = true, Location = new Point(165, 60), Text = "右：" };
            this.numRight = this.NewMargin(200, 56);
            this.groupMargin.Controls.AddRange(new Control[] { this.label3, this.numTop, this.label4, this.numBottom, this.label5, this.numLeft, this.label6, this.numRight });
            this.btnOk = new Button { Location = new Point(170, 230), Size = new Size(80, 28), Text = "确定" };
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = new Button { Location = new Point(260, 230), Size = new Size(80, 28), Text = "取消" };
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.SuspendLayout();
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 275);
            this.Controls.AddRange(new Control[] { this.label1, this.cbPrinter, this.label2, this.cbPaper, this.radPortrait, this.radLandscape, this.groupMargin, this.btnOk, this.btnCancel });
            this.Font = new Font("微软雅黑", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSettingFm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "打印设置";
            this.Load += new EventHandler(this.PrintSettingFm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
