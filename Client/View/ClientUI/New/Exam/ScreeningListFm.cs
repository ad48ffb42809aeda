using System;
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
    /// 考试限制: the screenings (date and time of each sitting) of the current exam, edited in the
    /// panel below the list, and the teachers barred from each screening.
    /// </summary>
    public class ScreeningListFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panelEdit;
        private Label label1;
        private TextBox txtName;
        private Label label2;
        private DateTimePicker dtpDate;
        private Label label3;
        private DateTimePicker dtpBegin;
        private Label label4;
        private DateTimePicker dtpEnd;
        private Label label5;
        private TextBox txtGroup;
        private Button btnAdd;
        private Button btnModify;
        private Button btnDelete;
        private Button btnBanTeacher;
        private DataGridView dgvScreenings;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 场次名称;
        private DataGridViewTextBoxColumn 考试日期;
        private DataGridViewTextBoxColumn 考试时间;
        private DataGridViewTextBoxColumn 分组;

        public ScreeningListFm()
        {
            InitializeComponent();
        }

        private void ScreeningListFm_Load(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                this.panelEdit.Enabled = false;
                ExUI.ShowErrInfo("请先在“安排考试”中设置当前考试");
            }
            else
                LoadData();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            this.dgvScreenings.Rows.Clear();
            int index = 1;
            foreach (EnVCExamScreening screening in VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false))
            {
                int row = this.dgvScreenings.Rows.Add(index++, screening.Name, screening.ExamTimeStr, screening.ScreeningTime, screening.GroupName);
                this.dgvScreenings.Rows[row].Tag = screening;
            }
            this.InitButtonStatus();
        }

        private EnVCExamScreening CurrentScreening
        {
            get { return this.dgvScreenings.CurrentRow == null ? null : this.dgvScreenings.CurrentRow.Tag as EnVCExamScreening; }
        }

        private void InitButtonStatus()
        {
            this.btnModify.Enabled = this.CurrentScreening != null;
            this.btnDelete.Enabled = this.CurrentScreening != null;
        }

        private void dgvScreenings_SelectionChanged(object sender, EventArgs e)
        {
            EnVCExamScreening screening = this.CurrentScreening;
            if (screening != null)
            {
                this.txtName.Text = screening.Name;
                this.dtpDate.Value = screening.ExamTime.Date;
                DateTime time;
                if (DateTime.TryParse(screening.BeginTime, out time)) this.dtpBegin.Value = DateTime.Today.Add(time.TimeOfDay);
                if (DateTime.TryParse(screening.EndTime, out time)) this.dtpEnd.Value = DateTime.Today.Add(time.TimeOfDay);
                this.txtGroup.Text = screening.GroupName;
            }
            this.InitButtonStatus();
        }

        /// <summary>
        /// Fills a screening from the edit panel; returns false with a message when the input is
        /// not usable.
        /// </summary>
        private bool FillScreening(EnVCExamScreening screening)
        {
            if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                ExUI.ShowErrInfo("场次名称不能为空");
                return false;
            }
            if (this.dtpEnd.Value.TimeOfDay <= this.dtpBegin.Value.TimeOfDay)
            {
                ExUI.ShowErrInfo("结束时间必须晚于开始时间");
                return false;
            }
            screening.Name = this.txtName.Text.Trim();
            screening.ExamTime = this.dtpDate.Value.Date;
            screening.BeginTime = this.dtpBegin.Value.ToString("HH:mm");
            screening.EndTime = this.dtpEnd.Value.ToString("HH:mm");
            screening.GroupName = this.txtGroup.Text.Trim();
            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var screening = new EnVCExamScreening
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId
            };
            if (!this.FillScreening(screening)) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.AddScreening(screening);
            if (result.Key)
                this.LoadData();
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (this.CurrentScreening == null) return;
            EnVCExamScreening screening = this.CurrentScreening.Clone();
            if (!this.FillScreening(screening)) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ModityScreening(screening, false);
            if (result.Key)
                this.LoadData();
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.CurrentScreening == null) return;
            if (!ExUI.Confirm("确定删除场次“" + this.CurrentScreening.Name + "”吗？", "提示")) return;
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteScreening(this.CurrentScreening);
            if (result.Key)
                this.LoadData();
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void btnBanTeacher_Click(object sender, EventArgs e)
        {
            new ExamTeacherBanFm().ShowDialog();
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
            this.panelEdit = new Panel();
            this.label1 = new Label();
            this.txtName = new TextBox();
            this.label2 = new Label();
            this.dtpDate = new DateTimePicker();
            this.label3 = new Label();
            this.dtpBegin = new DateTimePicker();
            this.label4 = new Label();
            this.dtpEnd = new DateTimePicker();
            this.label5 = new Label();
            this.txtGroup = new TextBox();
            this.btnAdd = new Button();
            this.btnModify = new Button();
            this.btnDelete = new Button();
            this.btnBanTeacher = new Button();
            this.dgvScreenings = new DataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.场次名称 = new DataGridViewTextBoxColumn();
            this.考试日期 = new DataGridViewTextBoxColumn();
            this.考试时间 = new DataGridViewTextBoxColumn();
            this.分组 = new DataGridViewTextBoxColumn();
            this.panelEdit.SuspendLayout();
            ((ISupportInitialize)(this.dgvScreenings)).BeginInit();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "考试场次";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // panelEdit
            this.panelEdit.Controls.AddRange(new Control[] { this.label1, this.txtName, this.label2, this.dtpDate, this.label3, this.dtpBegin, this.label4, this.dtpEnd, this.label5, this.txtGroup, this.btnAdd, this.btnModify, this.btnDelete, this.btnBanTeacher });
            this.panelEdit.Dock = DockStyle.Bottom;
            this.panelEdit.Height = 90;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 14);
            this.label1.Text = "场次名称：";
            this.txtName.Location = new Point(85, 10);
            this.txtName.Size = new Size(140, 25);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(240, 14);
            this.label2.Text = "日期：";
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(290, 10);
            this.dtpDate.Size = new Size(120, 25);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(425, 14);
            this.label3.Text = "时间：";
            this.dtpBegin.CustomFormat = "HH:mm";
            this.dtpBegin.Format = DateTimePickerFormat.Custom;
            this.dtpBegin.ShowUpDown = true;
            this.dtpBegin.Location = new Point(475, 10);
            this.dtpBegin.Size = new Size(70, 25);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(550, 14);
            this.label4.Text = "~";
            this.dtpEnd.CustomFormat = "HH:mm";
            this.dtpEnd.Format = DateTimePickerFormat.Custom;
            this.dtpEnd.ShowUpDown = true;
            this.dtpEnd.Location = new Point(570, 10);
            this.dtpEnd.Size = new Size(70, 25);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(655, 14);
            this.label5.Text = "分组：";
            this.txtGroup.Location = new Point(705, 10);
            this.txtGroup.Size = new Size(100, 25);
            this.btnAdd.Location = new Point(85, 50);
            this.btnAdd.Size = new Size(80, 28);
            this.btnAdd.Text = "新增";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnModify.Location = new Point(175, 50);
            this.btnModify.Size = new Size(80, 28);
            this.btnModify.Text = "修改";
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnDelete.Location = new Point(265, 50);
            this.btnDelete.Size = new Size(80, 28);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnBanTeacher.Location = new Point(355, 50);
            this.btnBanTeacher.Size = new Size(120, 28);
            this.btnBanTeacher.Text = "场次禁排教师";
            this.btnBanTeacher.Click += new EventHandler(this.btnBanTeacher_Click);
            // dgvScreenings
            this.dgvScreenings.AllowUserToAddRows = false;
            this.dgvScreenings.AllowUserToDeleteRows = false;
            this.dgvScreenings.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvScreenings.BackgroundColor = Color.White;
            this.dgvScreenings.Columns.AddRange(new DataGridViewColumn[] { this.序号, this.场次名称, this.考试日期, this.考试时间, this.分组 });
            this.dgvScreenings.Dock = DockStyle.Fill;
            this.dgvScreenings.MultiSelect = false;
            this.dgvScreenings.ReadOnly = true;
            this.dgvScreenings.RowHeadersVisible = false;
            this.dgvScreenings.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvScreenings.SelectionChanged += new EventHandler(this.dgvScreenings_SelectionChanged);
            this.序号.HeaderText = "序号";
            this.序号.FillWeight = 10;
            this.场次名称.HeaderText = "场次名称";
            this.场次名称.FillWeight = 30;
            this.考试日期.HeaderText = "考试日期";
            this.考试日期.FillWeight = 20;
            this.考试时间.HeaderText = "考试时间";
            this.考试时间.FillWeight = 20;
            this.分组.HeaderText = "分组";
            this.分组.FillWeight = 20;
            // ScreeningListFm
            this.ClientSize = new Size(900, 560);
            this.Controls.Add(this.dgvScreenings);
            this.Controls.Add(this.panelEdit);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ScreeningListFm";
            this.Text = "考试限制";
            this.Load += new EventHandler(this.ScreeningListFm_Load);
            this.panelEdit.ResumeLayout(false);
            this.panelEdit.PerformLayout();
            ((ISupportInitialize)(this.dgvScreenings)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
