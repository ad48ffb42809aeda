using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using View.ClientUI.New.Exam.QueryDetails;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// 查看考试结果: the exam plan queries on one page, one tab each. A tab's query form is made
    /// when the tab is first shown.
    /// </summary>
    public class ExamPlanQueryMainFm : Form
    {
        private IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabRoom;
        private TabPage tabTeacher;
        private TabPage tabSquadAll;
        private TabPage tabTeacherAll;
        private TabPage tabRoomAll;

        public ExamPlanQueryMainFm()
        {
            InitializeComponent();
        }

        private void ExamPlanQueryMainFm_Load(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                this.tabControl1.Enabled = false;
                ExUI.ShowErrInfo("请先在“安排考试”中设置当前考试");
                return;
            }
            this.ShowTab(this.tabControl1.SelectedTab);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowTab(this.tabControl1.SelectedTab);
        }

        private void ShowTab(TabPage page)
        {
            if (page == null || page.Controls.Count > 0) return;
            Form form;
            if (page == this.tabRoom) form = new ExamPlanRoomQueryFm();
            else if (page == this.tabTeacher) form = new ExamPlanTeacherQueryFm();
            else if (page == this.tabSquadAll) form = new ExamPlanSquadAllQueryFm();
            else if (page == this.tabTeacherAll) form = new ExamPlanTeacherAllQueryFm();
            else form = new ExamPlanRoomAllQueryFm();
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            form.Parent = page;
            form.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabRoom = new TabPage { Text = "班级考场安排" };
            this.tabTeacher = new TabPage { Text = "教师监考安排" };
            this.tabSquadAll = new TabPage { Text = "全校班级考程" };
            this.tabTeacherAll = new TabPage { Text = "全校教师监考" };
            this.tabRoomAll = new TabPage { Text = "全校考场安排" };
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // tabControl1
            this.tabControl1.Controls.AddRange(new Control[] { this.tabRoom, this.tabTeacher, this.tabSquadAll, this.tabTeacherAll, this.tabRoomAll });
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // ExamPlanQueryMainFm
            this.ClientSize = new Size(1000, 600);
            this.Controls.Add(this.tabControl1);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ExamPlanQueryMainFm";
            this.Text = "查看考试结果";
            this.Load += new EventHandler(this.ExamPlanQueryMainFm_Load);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
