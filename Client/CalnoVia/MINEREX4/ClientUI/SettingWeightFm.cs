using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using Data.Exam;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 权重系数设置: one page per entity kind (teacher, subject, class) listing every entity with
    /// its weight. OK replaces all stored weights of the open solution.
    /// </summary>
    internal class SettingWeightFm : Form
    {
        private IContainer components = null;
        private TabControl MainTc;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private Dictionary<EntityType, List<EnVCEntityWeight>> weights;
        private Dictionary<EntityType, DataGridView> grids = new Dictionary<EntityType, DataGridView>();

        public SettingWeightFm()
        {
            InitializeComponent();
        }

        private void SettingWeightFm_Load(object sender, EventArgs e)
        {
            weights = VC4WinFmApp.SolutionMng.GetAllWeightWithEntity();
            foreach (KeyValuePair<EntityType, List<EnVCEntityWeight>> pair in weights)
            {
                DataGridView grid = CreateGrid();
                foreach (EnVCEntityWeight weight in pair.Value)
                {
                    int index = grid.Rows.Add(weight.Entity == null ? null : weight.Entity.Name, weight.Weight);
                    grid.Rows[index].Tag = weight;
                }
                TabPage page = new TabPage(pair.Key.ToString());
                page.Controls.Add(grid);
                MainTc.TabPages.Add(page);
                grids[pair.Key] = grid;
            }
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private DataGridView CreateGrid()
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Dock = DockStyle.Fill;
            grid.RowHeadersVisible = false;
            grid.Columns.Add("名称", "名称");
            grid.Columns.Add("权重", "权重");
            grid.Columns[0].ReadOnly = true;
            grid.CellValidating += new DataGridViewCellValidatingEventHandler(this.Grid_CellValidating);
            return grid;
        }

        private void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double value;
            if (e.ColumnIndex == 1 && !double.TryParse(Convert.ToString(e.FormattedValue), out value))
            {
                ExUI.ShowErrInfo("权重必须是数字");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// OK writes every weight back and saves the whole set; a failed save keeps the form open.
        /// </summary>
        private void SettingWeightFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK) return;

            List<EnVCEntityWeight> list = new List<EnVCEntityWeight>();
            foreach (DataGridView grid in grids.Values)
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    EnVCEntityWeight weight = row.Tag as EnVCEntityWeight;
                    weight.Weight = Convert.ToDouble(row.Cells[1].Value);
                    weight.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
                    list.Add(weight);
                }
            }
            KeyText<bool> ret = VC4WinFmApp.SolutionMng.DeleteAndUpdateAllWeight(list);
            if (!ret.Key)
            {
                ExUI.ShowErrInfo("权重保存失败：" + ret.Text);
                e.Cancel = true;
            }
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
            this.MainTc = new TabControl();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTc
            // 
            this.MainTc.Dock = DockStyle.Fill;
            this.MainTc.Name = "MainTc";
            this.MainTc.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(392, 53);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(314, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(242, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // SettingWeightFm
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 453);
            this.Controls.Add(this.MainTc);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "SettingWeightFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "权重系数设置";
            this.FormClosing += new FormClosingEventHandler(this.SettingWeightFm_FormClosing);
            this.Load += new EventHandler(this.SettingWeightFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
