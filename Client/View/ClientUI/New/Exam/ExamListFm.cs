using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// 安排考试: the exams of the open solution. The active one is the exam every other exam page
    /// works on.
    /// </summary>
    public class ExamListFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnActive;
        private DataGridView dgvExams;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 考试名称;
        private DataGridViewTextBoxColumn 开始日期;
        private DataGridViewTextBoxColumn 结束日期;
        private DataGridViewTextBoxColumn 当前考试;

        public ExamListFm()
        {
            InitializeComponent();
        }

        private void ExamListFm_Load(object sender, EventArgs e)
        {
            LoadData();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            this.dgvExams.Rows.Clear();
            int index = 1;
            foreach (EnVCExamination exam in VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Examinations())
            {
                int row = this.dgvExams.Rows.Add(index++, exam.Name, exam.BeginTimeStr, exam.EndTimeStr, exam.IsActiveStr);
                this.dgvExams.Rows[row].Tag = exam;
            }
            this.InitButtonStatus();
        }

        private EnVCExamination CurrentExam
        {
            get { return this.dgvExams.CurrentRow == null ? null : this.dgvExams.CurrentRow.Tag as EnVCExamination; }
        }

        private void InitButtonStatus()
        {
            this.btnEdit.Enabled = this.CurrentExam != null;
            this.btnDelete.Enabled = this.CurrentExam != null;
            this.btnActive.Enabled = this.CurrentExam != null && !this.CurrentExam.IsActive;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (new ExamEditFm().ShowDialog() == DialogResult.OK)
                this.LoadData();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.CurrentExam == null) return;
            var fm = new ExamEditFm();
            fm.Examination = this.CurrentExam;
            if (fm.ShowDialog() == DialogResult.OK)
                this.LoadData();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.CurrentExam == null) return;
            if (!ExUI.Confirm("删除考试后，该考试的场次、考场和考试安排都不能再使用，确定删除吗？", "提示")) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteExamination(this.CurrentExam);
            if (result.Key)
                this.LoadData();
            else
                ExUI.ShowErrInfo(result.Text);
        }

        /// <summary>
        /// Makes the chosen exam the only active one.
        /// </summary>
        private void btnActive_Click(object sender, EventArgs e)
        {
            EnVCExamination current = this.CurrentExam;
            if (current == null) return;
            foreach (EnVCExamination exam in VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Examinations())
            {
                if (exam.AutoId == current.AutoId || !exam.IsActive) continue;
                exam.IsActive = false;
                VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ModityExamination(exam);
            }
            current.IsActive = true;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ModityExamination(current);
            if (!result.Key)
                ExUI.ShowErrInfo(result.Text);
            this.LoadData();
        }

        private void dgvExams_SelectionChanged(object sender, EventArgs e)
        {
            this.InitButtonStatus();
        }

        private void dgvExams_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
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
            this.btnActive = new Button();
            this.dgvExams = new DataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.考试名称 = new DataGridViewTextBoxColumn();
            this.开始日期 = new DataGridViewTextBoxColumn();
            this.结束日期 = new DataGridViewTextBoxColumn();
            this.当前考试 = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvExams)).BeginInit();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "安排考试";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // panel1
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnActive);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Height = 40;
            // buttons
            this.btnAdd.Location = new Point(10, 6);
            this.btnAdd.Size = new Size(80, 28);
            this.btnAdd.Text = "新增";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnEdit.Location = new Point(100, 6);
            this.btnEdit.Size = new Size(80, 28);
            this.btnEdit.Text = "修改";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnDelete.Location = new Point(190, 6);
            this.btnDelete.Size = new Size(80, 28);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnActive.Location = new Point(280, 6);
            this.btnActive.Size = new Size(120, 28);
            this.btnActive.Text = "设为当前考试";
            this.btnActive.Click += new EventHandler(this.btnActive_Click);
            // dgvExams
            this.dgvExams.AllowUserToAddRows = false;
            this.dgvExams.AllowUserToDeleteRows = false;
            this.dgvExams.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvExams.BackgroundColor = Color.White;
            this.dgvExams.Columns.AddRange(new DataGridViewColumn[] { this.序号, this.考试名称, this.开始日期, this.结束日期, this.当前考试 });
            this.dgvExams.Dock = DockStyle.Fill;
            this.dgvExams.MultiSelect = false;
            this.dgvExams.ReadOnly = true;
            this.dgvExams.RowHeadersVisible = false;
            this.dgvExams.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvExams.SelectionChanged += new EventHandler(this.dgvExams_SelectionChanged);
            this.dgvExams.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvExams_CellDoubleClick);
            this.序号.HeaderText = "序号";
            this.序号.FillWeight = 10;
            this.考试名称.HeaderText = "考试名称";
            this.考试名称.FillWeight = 40;
            this.开始日期.HeaderText = "开始日期";
            this.开始日期.FillWeight = 20;
            this.结束日期.HeaderText = "结束日期";
            this.结束日期.FillWeight = 20;
            this.当前考试.HeaderText = "当前考试";
            this.当前考试.FillWeight = 10;
            // ExamListFm
            this.ClientSize = new Size(900, 560);
            this.Controls.Add(this.dgvExams);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ExamListFm";
            this.Text = "安排考试";
            this.Load += new EventHandler(this.ExamListFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvExams)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
