using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Rule;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.Rule
{
    /// <summary>
    /// 科目特殊规则. Lists the subject special rules of the open solution; adding and editing go
    /// through SubjectSpecialRuleDetailsFm.
    /// </summary>
    public class SubjectSpecialRuleFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private DataGridView dgvRules;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 规则类型;
        private DataGridViewTextBoxColumn 描述;
        private DataGridViewTextBoxColumn 科目;

        public SubjectSpecialRuleFm()
        {
            InitializeComponent();
        }

        private void SubjectSpecialRuleFm_Load(object sender, EventArgs e)
        {
            LoadData();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// 重新加载规则列表
        /// </summary>
        public void LoadData()
        {
            var subjects = new Dictionary<long, string>();
            foreach (EnVCSubject subject in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject())
                subjects[subject.AutoId] = subject.Name;

            this.dgvRules.Rows.Clear();
            int index = 1;
            foreach (EnVCSubjectSpecialRule rule in VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListSubjectSpecialRule())
            {
                var names = new List<string>();
                foreach (long id in rule.ExSubjectIds)
                    if (subjects.ContainsKey(id)) names.Add(subjects[id]);
                int row = this.dgvRules.Rows.Add(index++, rule.Type.ToString(), rule.Description, string.Join(",", names.ToArray()));
                this.dgvRules.Rows[row].Tag = rule;
            }
            this.InitButtonStatus();
        }

        private EnVCSubjectSpecialRule CurrentRule
        {
            get { return this.dgvRules.CurrentRow == null ? null : this.dgvRules.CurrentRow.Tag as EnVCSubjectSpecialRule; }
        }

        private void InitButtonStatus()
        {
            this.btnEdit.Enabled = this.CurrentRule != null;
            this.btnDelete.Enabled = this.CurrentRule != null;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var fm = new SubjectSpecialRuleDetailsFm();
            if (fm.ShowDialog() == DialogResult.OK)
                this.LoadData();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.CurrentRule == null) return;
            var fm = new SubjectSpecialRuleDetailsFm();
            fm.OldRule = this.CurrentRule;
            if (fm.ShowDialog() == DialogResult.OK)
                this.LoadData();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.CurrentRule == null) return;
            if (!ExUI.Confirm("确定删除选中的规则吗？", "提示")) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteSubjectSpecialRule(this.CurrentRule);
            if (result.Key)
            {
                VC4WinFmApp.SolutionEngine.Solution.SpecialModify = true;
                VC4WinFmApp.SolutionMng.UpdateSolution(VC4WinFmApp.SolutionEngine.Solution);
                VC4WinFmApp.TrySynchronizationClientModule();
                this.LoadData();
            }
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void dgvRules_SelectionChanged(object sender, EventArgs e)
        {
            this.InitButtonStatus();
        }

        private void dgvRules_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) this.btnEdit_Click(sender, e);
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
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnDelete = new Button();
            this.dgvRules = new DataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.规则类型 = new DataGridViewTextBoxColumn();
            this.描述 = new DataGridViewTextBoxColumn();
            this.科目 = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvRules)).BeginInit();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "科目特殊规则";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // panel1
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 40;
            // btnAdd
            this.btnAdd.Location = new Point(10, 6);
            this.btnAdd.Size = new Size(80, 28);
            this.btnAdd.Text = "新增";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // btnEdit
            this.btnEdit.Location = new Point(100, 6);
            this.btnEdit.Size = new Size(80, 28);
            this.btnEdit.Text = "修改";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // btnDelete
            this.btnDelete.Location = new Point(190, 6);
            this.btnDelete.Size = new Size(80, 28);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // dgvRules
            this.dgvRules.AllowUserToAddRows = false;
            this.dgvRules.AllowUserToDeleteRows = false;
            this.dgvRules.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRules.BackgroundColor = Color.White;
            this.dgvRules.Columns.AddRange(new DataGridViewColumn[] { this.序号, this.规则类型, this.描述, this.科目 });
            this.dgvRules.Dock = DockStyle.Fill;
            this.dgvRules.MultiSelect = false;
            this.dgvRules.ReadOnly = true;
            this.dgvRules.RowHeadersVisible = false;
            this.dgvRules.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRules.SelectionChanged += new EventHandler(this.dgvRules_SelectionChanged);
            this.dgvRules.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvRules_CellDoubleClick);
            // columns
            this.序号.HeaderText = "序号";
            this.序号.FillWeight = 10;
            this.规则类型.HeaderText = "规则类型";
            this.规则类型.FillWeight = 20;
            this.描述.HeaderText = "描述";
            this.描述.FillWeight = 30;
            this.科目.HeaderText = "科目";
            this.科目.FillWeight = 40;
            // SubjectSpecialRuleFm
            this.ClientSize = new Size(900, 560);
            this.Controls.Add(this.dgvRules);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "SubjectSpecialRuleFm";
            this.Text = "科目特殊规则";
            this.Load += new EventHandler(this.SubjectSpecialRuleFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvRules)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
