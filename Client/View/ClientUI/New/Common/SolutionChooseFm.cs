using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;

namespace View.ClientUI.New.Common
{
    /// <summary>
    /// 选择方案: picks one stored solution; with ExcludeThis the open solution is not offered.
    /// </summary>
    public class SolutionChooseFm : Form
    {
        private IGridViewBind<EnVCSolution> mainGridViewBind;
        private IContainer components = null;
        protected DataGridView MainGrid;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;

        public SolutionChooseFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 不列出当前打开的方案
        /// </summary>
        public bool ExcludeThis { get; set; }

        /// <summary>
        /// 选中的方案, 确定关闭时才有值
        /// </summary>
        public EnVCSolution Solution { get; private set; }

        private void SolutionChooseFm_Load(object sender, EventArgs e)
        {
            mainGridViewBind = new GridViewBind<EnVCSolution>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            IList<EnVCSolution> solutions = VC4WinFmApp.SolutionMng.QuerySolution(new WhereList());
            if (ExcludeThis && VC4WinFmApp.SolutionEngine != null)
                solutions = TelriRio2.ToList(TelriRio2.Where(solutions, item => item.AutoId != VC4WinFmApp.SolutionEngine.Solution.AutoId));
            mainGridViewBind.Binding(solutions, "方案");
            OkBtn.Enabled = mainGridViewBind.IsOnlyOneSelect;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void MainGrid_SelectionChanged(object sender, EventArgs e)
        {
            if (mainGridViewBind != null) OkBtn.Enabled = mainGridViewBind.IsOnlyOneSelect;
        }

        private void MainGrid_DoubleClick(object sender, EventArgs e)
        {
            if (OkBtn.Enabled) ExWinFm.ControlClick(OkBtn);
        }

        private void SolutionChooseFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Solution = DialogResult == DialogResult.OK ? mainGridViewBind.CurrentSelect : null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MainGrid = new DataGridView();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            ((ISupportInitialize)(this.MainGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGrid
            // 
            this.MainGrid.AllowUserToAddRows = false;
            this.MainGrid.AllowUserToDeleteRows = false;
            this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MainGrid.Dock = DockStyle.Fill;
            this.MainGrid.MultiSelect = false;
            this.MainGrid.Name = "MainGrid";
            this.MainGrid.ReadOnly = true;
            this.MainGrid.RowTemplate.Height = 23;
            this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MainGrid.TabIndex = 0;
            this.MainGrid.SelectionChanged += new EventHandler(this.MainGrid_SelectionChanged);
            this.MainGrid.DoubleClick += new EventHandler(this.MainGrid_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(492, 53);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(414, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(342, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // SolutionChooseFm
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 373);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 300);
            this.Name = "SolutionChooseFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择方案";
            this.FormClosing += new FormClosingEventHandler(this.SolutionChooseFm_FormClosing);
            this.Load += new EventHandler(this.SolutionChooseFm_Load);
            ((ISupportInitialize)(this.MainGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
