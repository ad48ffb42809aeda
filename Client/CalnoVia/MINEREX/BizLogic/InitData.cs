using System.Drawing;
using System.Windows.Forms;

namespace CalnoVia.MINEREX.BizLogic
{
    /// <summary>
    /// 初始化数据时的提示窗口
    /// </summary>
    public class InitData : Form
    {
        private Label MsgLbl;

        public InitData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Msg
        {
            get { return MsgLbl.Text; }
            set
            {
                MsgLbl.Text = value;
                // The caller works on the UI thread, so the label is repainted at once.
                MsgLbl.Refresh();
            }
        }

        private void InitializeComponent()
        {
            this.MsgLbl = new Label();
            this.SuspendLayout();
            this.MsgLbl.Dock = DockStyle.Fill;
            this.MsgLbl.Name = "MsgLbl";
            this.MsgLbl.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(360, 80);
            this.Controls.Add(this.MsgLbl);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "InitData";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "初始化数据";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
