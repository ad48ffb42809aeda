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

namespace View.ClientUI.New.Statistics
{
    /// <summary>
    /// 学科分布: how the scheduled periods of each subject spread over the days of the week or
    /// over the periods of the day, for the whole school or one grade. A double period counts 2.
    /// </summary>
    public class SubjectDistribute : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private Label label1;
        private ComboBox cbGrade;
        private RadioButton radDay;
        private RadioButton radSection;
        private DataGridView dgvDistribute;

        public SubjectDistribute()
        {
            InitializeComponent();
        }

        private void SubjectDistribute_Load(object sender, EventArgs e)
        {
            this.cbGrade.Items.Add("全校");
            foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade())
                this.cbGrade.Items.Add(grade);
            this.cbGrade.SelectedIndex = 0;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            if (sender is RadioButton && !(sender as RadioButton).Checked) return;
            this.LoadData();
        }

        private void LoadData()
        {
            if (this.cbGrade.SelectedIndex < 0) return;
            EnVCGrade grade = this.cbGrade.SelectedItem as EnVCGrade;
            var squadIds = new List<long>();
            foreach (EnVCSquad squad in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad())
                if (grade == null || squad.GradeId == grade.AutoId) squadIds.Add(squad.AutoId);

            var lessons = new Dictionary<long, EnVCLesson>();
            foreach (EnVCLesson lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
                lessons[lesson.AutoId] = lesson;

            // Column keys: the day index, or the period within the day (TimeValue without the day).
            bool byDay = this.radDay.Checked;
            var keys = new SortedDictionary<int, string>();
            var counts = new Dictionary<long, Dictionary<int, int>>();
            foreach (EnVCLessonAct act in VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs())
            {
                if (act.TimeValue <= 0 || !lessons.ContainsKey(act.LessonId)) continue;
                EnVCLesson lesson = lessons[act.LessonId];
                if (!lesson.ExSquadIdList.ContainsAny(squadIds)) continue;
                VcTime time = new VcTime(act.TimeValue);
                int key = byDay ? time.Day : time.ValueNoDay;
                if (!keys.ContainsKey(key))
                    keys[key] = byDay ? VcTime.DayToText(time.Day, VC4WinFmApp.SolutionEngine.Solution.RecycleMode, VC4WinFmApp.SolutionEngine.Solution.ActiveDays) : time.ToStringNoDay();
                foreach (long subjectId in lesson.ExSubjectIdList)
                {
                    if (!counts.ContainsKey(subjectId)) counts[subjectId] = new Dictionary<int, int>();
                    counts[subjectId][key] = (counts[subjectId].ContainsKey(key) ? counts[subjectId][key] : 0) + act.Length;
                }
            }

            this.dgvDistribute.Rows.Clear();
            this.dgvDistribute.Columns.Clear();
            this.dgvDistribute.Columns.Add("科目", "科目");
            foreach (var key in keys)
                this.dgvDistribute.Columns.Add(key.Key.ToString(), key.Value);
            this.dgvDistribute.Columns.Add("合计", "合计");
            foreach (EnVCSubject subject in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject())
            {
                if (!counts.ContainsKey(subject.AutoId)) continue;
                var row = new List<object> { subject.Name };
                int sum = 0;
                foreach (var key in keys)
                {
                    int count = counts[subject.AutoId].ContainsKey(key.Key) ? counts[subject.AutoId][key.Key] : 0;
                    row.Add(count == 0 ? "" : count.ToString());
                    sum += count;
                }
                row.Add(sum);
                this.dgvDistribute.Rows.Add(row.ToArray());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labeltop = new Label { Dock = DockStyle.Top, Font = new Font("微软雅黑", 14F, FontStyle.Bold), Height = 40, Text = "学科分布", TextAlign = ContentAlignment.MiddleLeft };
            this.label1 = new Label { AutoSize = true, Location = new Point(10, 12), Text = "范围：" };
            this.cbGrade = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(60, 8), Size = new Size(150, 25) };
            this.cbGrade.SelectedIndexChanged += new EventHandler(this.Setting_Changed);
            this.radDay = new RadioButton { AutoSize = true, Checked = true, Location = new Point(240, 10), Text = "按星期" };
            this.radDay.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.radSection = new RadioButton { AutoSize = true, Location = new Point(320, 10), Text = "按节次" };
            this.radSection.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.panel1 = new Panel { Dock = DockStyle.Top, Height = 40 };
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.cbGrade, this.radDay, this.radSection });
            this.dgvDistribute = new DataGridView();
            ((ISupportInitialize)(this.dgvDistribute)).BeginInit();
            this.dgvDistribute.AllowUserToAddRows = false;
            this.dgvDistribute.AllowUserToDeleteRows = false;
            this.dgvDistribute.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDistribute.BackgroundColor = Color.White;
            this.dgvDistribute.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvDistribute.Dock = DockStyle.Fill;
            this.dgvDistribute.ReadOnly = true;
            this.dgvDistribute.RowHeadersVisible = false;
            this.SuspendLayout();
            this.ClientSize = new Size(1000, 560);
            this.Controls.Add(this.dgvDistribute);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "SubjectDistribute";
            this.Text = "学科分布";
            this.Load += new EventHandler(this.SubjectDistribute_Load);
            ((ISupportInitialize)(this.dgvDistribute)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
