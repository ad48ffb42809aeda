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

/// <summary>
/// 按时间查询教师: for one period of the week, the teachers who have a lesson then (with the
/// class and subject) and the teachers who are free, e.g. to find a substitute.
/// </summary>
internal class QueryTeacherByTimeFm : Form
{
    private VcSolution solution;

    private IContainer components = null;
    private Label labeltop;
    private Panel panel1;
    private Label label1;
    private ComboBox cbDay;
    private Label label2;
    private ComboBox cbTime;
    private Button btnQuery;
    private SplitContainer splitContainer1;
    private DataGridView dgvBusy;
    private DataGridView dgvFree;

    public QueryTeacherByTimeFm()
    {
        InitializeComponent();
    }

    private void QueryTeacherByTimeFm_Load(object sender, EventArgs e)
    {
        this.solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
        foreach (int day in this.solution.EachDay())
            this.cbDay.Items.Add(new KeyValuePair<int, string>(day, VcTime.DayToText(day, this.solution.RecycleMode, this.solution.ActiveDayCount)));
        this.cbDay.DisplayMember = "Value";
        if (this.cbDay.Items.Count > 0) this.cbDay.SelectedIndex = 0;
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private void cbDay_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.cbTime.Items.Clear();
        if (!(this.cbDay.SelectedItem is KeyValuePair<int, string>)) return;
        foreach (VcTime time in this.solution.EachTime_Day(((KeyValuePair<int, string>)this.cbDay.SelectedItem).Key))
            this.cbTime.Items.Add(time);
        if (this.cbTime.Items.Count > 0) this.cbTime.SelectedIndex = 0;
    }

    private void cbTime_Format(object sender, ListControlConvertEventArgs e)
    {
        if (e.ListItem is VcTime) e.Value = ((VcTime)e.ListItem).ToStringNoDay();
    }

    private void btnQuery_Click(object sender, EventArgs e)
    {
        if (!(this.cbTime.SelectedItem is VcTime)) return;
        int timeValue = ((VcTime)this.cbTime.SelectedItem).Value;

        var lessons = new Dictionary<long, EnVCLesson>();
        foreach (EnVCLesson lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
            lessons[lesson.AutoId] = lesson;
        var squads = new Dictionary<long, string>();
        foreach (EnVCSquad squad in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad())
            squads[squad.AutoId] = squad.Name;
        var subjects = new Dictionary<long, string>();
        foreach (EnVCSubject subject in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject())
            subjects[subject.AutoId] = subject.Name;

        // A double period also occupies the slot after its start.
        var busy = new Dictionary<long, List<string>>();
        foreach (EnVCLessonAct act in VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs())
        {
            if (act.TimeValue <= 0 || !lessons.ContainsKey(act.LessonId)) continue;
            if (act.TimeValue != timeValue && !(act.IsDblAct && VcTime.GetNext(act.TimeValue) == timeValue)) continue;
            EnVCLesson lesson = lessons[act.LessonId];
            var text = new List<string>();
            foreach (long id in lesson.ExSquadIdList) if (squads.ContainsKey(id)) text.Add(squads[id]);
            foreach (long id in lesson.ExSubjectIdList) if (subjects.ContainsKey(id)) text.Add(subjects[id]);
            foreach (long teacherId in lesson.ExTeacherIdList)
            {
                if (!busy.ContainsKey(teacherId)) busy[teacherId] = new List<string>();
                busy[teacherId].Add(string.Join(" ", text.ToArray()));
            }
        }

        this.dgvBusy.Rows.Clear();
        this.dgvFree.Rows.Clear();
        foreach (EnVCTeacher teacher in VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.InJob))
        {
            if (busy.ContainsKey(teacher.AutoId))
                this.dgvBusy.Rows.Add(teacher.Name, string.Join("；", busy[teacher.AutoId].ToArray()));
            else
                this.dgvFree.Rows.Add(teacher.Name, teacher.MainSubject);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private static DataGridView NewGrid(string title1, string title2)
    {
        var grid = new DataGridView();
        grid.AllowUserToAddRows = false;
        grid.AllowUserToDeleteRows = false;
        grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        grid.BackgroundColor = Color.White;
        grid.Columns.Add("c1", title1);
        grid.Columns.Add("c2", title2);
        grid.Dock = DockStyle.Fill;
        grid.ReadOnly = true;
        grid.RowHeadersVisible = false;
        grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        return grid;
    }

    private void InitializeComponent()
    {
        this.labeltop = new Label { Dock = DockStyle.Top, Font = new Font("微软雅黑", 14F, FontStyle.Bold), Height = 40, Text = "按时间查询教师", TextAlign = ContentAlignment.MiddleLeft };
        this.label1 = new Label { AutoSize = true, Location = new Point(10, 12), Text = "星期：" };
        this.cbDay = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(60, 8), Size = new Size(120, 25) };
        this.cbDay.SelectedIndexChanged += new EventHandler(this.cbDay_SelectedIndexChanged);
        this.label2 = new Label { AutoSize = true, Location = new Point(195, 12), Text = "节次：" };
        this.cbTime = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true, Location = new Point(245, 8), Size = new Size(140, 25) };
        this.cbTime.Format += new ListControlConvertEventHandler(this.cbTime_Format);
        this.btnQuery = new Button { Location = new Point(400, 6), Size = new Size(80, 28), Text = "查询" };
        this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
        this.panel1 = new Panel { Dock = DockStyle.Top, Height = 40 };
        this.panel1.Controls.AddRange(new Control[] { this.label1, this.cbDay, this.label2, this.cbTime, this.btnQuery });
        this.dgvBusy = NewGrid("上课教师", "班级与科目");
        this.dgvFree = NewGrid("空闲教师", "任教科目");
        this.splitContainer1 = new SplitContainer();
        ((ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.SuspendLayout();
        this.SuspendLayout();
        this.splitContainer1.Dock = DockStyle.Fill;
        this.splitContainer1.Panel1.Controls.Add(this.dgvBusy);
        this.splitContainer1.Panel2.Controls.Add(this.dgvFree);
        this.ClientSize = new Size(900, 560);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.labeltop);
        this.Font = new Font("微软雅黑", 10F);
        this.Name = "QueryTeacherByTimeFm";
        this.Text = "按时间查询教师";
        this.Load += new EventHandler(this.QueryTeacherByTimeFm_Load);
        ((ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
