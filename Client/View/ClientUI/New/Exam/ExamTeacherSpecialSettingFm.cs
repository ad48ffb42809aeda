using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using Data.Rule;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.New.Rule;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// 专职监考教师: the teachers set to invigilate each screening of the current exam, and the
    /// teacher rules the invigilator assignment must keep.
    /// </summary>
    public class ExamTeacherSpecialSettingFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private SplitContainer splitContainer1;
        private Panel panel1;
        private Button btnStatic;
        private DataGridView dgvStatic;
        private DataGridViewTextBoxColumn 场次名称;
        private DataGridViewTextBoxColumn 考试时间;
        private DataGridViewTextBoxColumn 专职监考教师;
        private Panel panel2;
        private Button btnAddRule;
        private Button btnEditRule;
        private Button btnDeleteRule;
        private DataGridView dgvRules;
        private DataGridViewTextBoxColumn 规则类型;
        private DataGridViewTextBoxColumn 描述;
        private DataGridViewTextBoxColumn 教师;

        public ExamTeacherSpecialSettingFm()
        {
            InitializeComponent();
        }

        private void ExamTeacherSpecialSettingFm_Load(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                this.panel1.Enabled = false;
                ExUI.ShowErrInfo("请先在“安排考试”中设置当前考试");
            }
            else
                this.LoadStatic();
            this.LoadRules();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private Dictionary<long, string> TeacherNames()
        {
            var names = new Dictionary<long, string>();
            foreach (EnVCTeacher teacher in VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher())
                names[teacher.AutoId] = teacher.Name;
            return names;
        }

        private void LoadStatic()
        {
            var names = this.TeacherNames();
            var statics = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.StaticTeachers();
            this.dgvStatic.Rows.Clear();
            foreach (EnVCExamScreening screening in VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false))
            {
                var teachers = new List<string>();
                foreach (EnVCScreeningStaticTeacher item in statics)
                    if (item.ScreeningId == screening.AutoId && names.ContainsKey(item.TeacherId))
                        teachers.Add(names[item.TeacherId]);
                int row = this.dgvStatic.Rows.Add(screening.Name, screening.ExamTimeStr + " " + screening.ScreeningTime, string.Join(",", teachers.ToArray()));
                this.dgvStatic.Rows[row].Tag = screening;
            }
        }

        private void LoadRules()
        {
            var names = this.TeacherNames();
            this.dgvRules.Rows.Clear();
            foreach (EnVCTeacherScreeningSpecialRule rule in VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListScreeningTeacherSpecialRule())
            {
                var teachers = new List<string>();
                foreach (long id in rule.ExTeacherIds)
                    if (names.ContainsKey(id)) teachers.Add(names[id]);
                int row = this.dgvRules.Rows.Add(rule.Type.ToString(), rule.Description, string.Join(",", teachers.ToArray()));
                this.dgvRules.Rows[row].Tag = rule;
            }
            this.btnEditRule.Enabled = this.CurrentRule != null;
            this.btnDeleteRule.Enabled = this.CurrentRule != null;
        }

        private EnVCTeacherScreeningSpecialRule CurrentRule
        {
            get { return this.dgvRules.CurrentRow == null ? null : this.dgvRules.CurrentRow.Tag as EnVCTeacherScreeningSpecialRule; }
        }

        private void btnStatic_Click(object sender, EventArgs e)
        {
            var fm = new BathSetStaticTeacherFm();
            if (this.dgvStatic.CurrentRow != null)
                fm.Screening = this.dgvStatic.CurrentRow.Tag as EnVCExamScreening;
            if (fm.ShowDialog() == DialogResult.OK)
                this.LoadStatic();
        }

        private void btnAddRule_Click(object sender, EventArgs e)
        {
            if (new TeacherScreeningSpecialRuleDetailsFm().ShowDialog() == DialogResult.OK)
                this.LoadRules();
        }

        private void btnEditRule_Click(object sender, EventArgs e)
        {
            if (this.CurrentRule == null) return;
            var fm = new TeacherScreeningSpecialRuleDetailsFm();
            fm.OldRule = this.CurrentRule;
            if (fm.ShowDialog() == DialogResult.OK)
                this.LoadRules();
        }

        private void btnDeleteRule_Click(object sender, EventArgs e)
        {
            if (this.CurrentRule == null) return;
            if (!ExUI.Confirm("确定删除选中的规则吗？", "提示")) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteScreeningTeacherSpecialRule(this.CurrentRule);
            if (result.Key)
                this.LoadRules();
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void dgvRules_SelectionChanged(object sender, EventArgs e)
        {
            this.btnEditRule.Enabled = this.CurrentRule != null;
            this.btnDeleteRule.Enabled = this.CurrentRule != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private static DataGridView NewGrid(DataGridViewColumn[] columns)
        {
            var grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = Color.White;
            grid.Columns.AddRange(columns);
            grid.Dock = DockStyle.Fill;
            grid.MultiSelect = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            return grid;
        }

        private static Button NewButton(string text, int x, int width)
        {
            return new Button { Location = new Point(x, 6), Size = new Size(width, 28), Text = text };
        }

        private void InitializeComponent()
        {
            this.labeltop = new Label();
            this.splitContainer1 = new SplitContainer();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.场次名称 = new DataGridViewTextBoxColumn { HeaderText = "场次名称", FillWeight = 25 };
            this.考试时间 = new DataGridViewTextBoxColumn { HeaderText = "考试时间", FillWeight = 30 };
            this.专职监考教师 = new DataGridViewTextBoxColumn { HeaderText = "专职监考教师", FillWeight = 45 };
            this.规则类型 = new DataGridViewTextBoxColumn { HeaderText = "规则类型", FillWeight = 20 };
            this.描述 = new DataGridViewTextBoxColumn { HeaderText = "描述", FillWeight = 40 };
            this.教师 = new DataGridViewTextBoxColumn { HeaderText = "教师", FillWeight = 40 };
            this.dgvStatic = NewGrid(new DataGridViewColumn[] { this.场次名称, this.考试时间, this.专职监考教师 });
            this.dgvRules = NewGrid(new DataGridViewColumn[] { this.规则类型, this.描述, this.教师 });
            this.dgvRules.SelectionChanged += new EventHandler(this.dgvRules_SelectionChanged);
            this.btnStatic = NewButton("设置专职监考教师", 10, 150);
            this.btnStatic.Click += new EventHandler(this.btnStatic_Click);
            this.btnAddRule = NewButton("新增规则", 10, 90);
            this.btnAddRule.Click += new EventHandler(this.btnAddRule_Click);
            this.btnEditRule = NewButton("修改规则", 110, 90);
            this.btnEditRule.Click += new EventHandler(this.btnEditRule_Click);
            this.btnDeleteRule = NewButton("删除规则", 210, 90);
            this.btnDeleteRule.Click += new EventHandler(this.btnDeleteRule_Click);
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "专职监考教师";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // panel1, panel2
            this.panel1.Controls.Add(this.btnStatic);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 40;
            this.panel2.Controls.AddRange(new Control[] { this.btnAddRule, this.btnEditRule, this.btnDeleteRule });
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Height = 40;
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.dgvStatic);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.dgvRules);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // ExamTeacherSpecialSettingFm
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ExamTeacherSpecialSettingFm";
            this.Text = "专职监考教师";
            this.Load += new EventHandler(this.ExamTeacherSpecialSettingFm_Load);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
