using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.New.BaseMsg;

namespace View.ClientUI.New
{
    /// <summary>
    /// 方案基础信息: the open solution's properties, with the dialogs that change them and the
    /// class times.
    /// </summary>
    public class SolutionBaseMng : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private Button btnEdit;
        private Button btnClassTime;
        private ListView lvInfo;
        private ColumnHeader colName;
        private ColumnHeader colValue;

        public SolutionBaseMng()
        {
            InitializeComponent();
        }

        private void SolutionBaseMng_Load(object sender, EventArgs e)
        {
            LoadData();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            EnVCSolution solution = VC4WinFmApp.SolutionEngine.Solution;
            VcSolution vcSolution = new VcSolution(solution);
            this.lvInfo.Items.Clear();
            this.AddInfo("方案名称", solution.Name);
            this.AddInfo("学校名称", solution.SchoolName);
            this.AddInfo("学校简称", solution.SchoolJian);
            this.AddInfo("所在地区", solution.Province + solution.City + solution.Area);
            this.AddInfo("每周上课天数", vcSolution.ActiveDayCount.ToString());
            this.AddInfo("每天节数", vcSolution.SectionSizeSum.ToString());
            this.AddInfo("循环方式", solution.RecycleModeTxt);
            this.AddInfo("方案状态", solution.SolutionStateTxt);
            this.AddInfo("创建时间", solution.TimeOfCreate.ToString("yyyy-MM-dd HH:mm"));
        }

        private void AddInfo(string name, string value)
        {
            this.lvInfo.Items.Add(new ListViewItem(new string[] { name, value }));
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            VC4WinFmApp.TrySynchronizationClientModule();
            var fm = new SolutionEditFmVC3();
            fm.SetOldSolution(VC4WinFmApp.SolutionEngine.Solution);
            if (fm.ShowDialog() != DialogResult.OK) return;
            KeyText<bool> result = VC4WinFmApp.SolutionMng.UpdateSolution(fm.GetNewSolution());
            if (result.Key)
            {
                VC4WinFmApp.SolutionEngine.ReloadSolution();
                this.LoadData();
            }
            else
                ExUI.ShowErrInfo("保存方案属性失败：" + result.Text);
        }

        private void btnClassTime_Click(object sender, EventArgs e)
        {
            new ClassTimeMsgFm().ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labeltop = new Label();
            this.panel1 = new Panel();
            this.btnEdit = new Button();
            this.btnClassTime = new Button();
            this.lvInfo = new ListView();
            this.colName = new ColumnHeader();
            this.colValue = new ColumnHeader();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "方案基础信息";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // panel1
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnClassTime);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 40;
            // btnEdit
            this.btnEdit.Location = new Point(10, 6);
            this.btnEdit.Size = new Size(120, 28);
            this.btnEdit.Text = "修改方案属性";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // btnClassTime
            this.btnClassTime.Location = new Point(140, 6);
            this.btnClassTime.Size = new Size(120, 28);
            this.btnClassTime.Text = "课时时间设置";
            this.btnClassTime.Click += new EventHandler(this.btnClassTime_Click);
            // lvInfo
            this.colName.Text = "项目";
            this.colName.Width = 160;
            this.colValue.Text = "内容";
            this.colValue.Width = 400;
            this.lvInfo.Columns.AddRange(new ColumnHeader[] { this.colName, this.colValue });
            this.lvInfo.Dock = DockStyle.Fill;
            this.lvInfo.FullRowSelect = true;
            this.lvInfo.GridLines = true;
            this.lvInfo.View = System.Windows.Forms.View.Details;
            // SolutionBaseMng
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.lvInfo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "SolutionBaseMng";
            this.Text = "方案基础信息";
            this.Load += new EventHandler(this.SolutionBaseMng_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
