using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.Class;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// 生成考试计划: the invigilation settings and the classes to arrange, then ExamScheduleHelper
    /// assigns rooms and invigilators on a worker thread while its messages are listed here.
    /// </summary>
    public class ExamScheduleAutoFm : Form
    {
        private ExamScheduleParameters schedulePara;

        private IContainer components = null;
        private Label labeltop;
        private Panel panelSetting;
        private TreeView tvSquad;
        private Label label1;
        private NumericUpDown numSignal;
        private Label label2;
        private NumericUpDown numTimes;
        private Label label3;
        private ComboBox cbSubject;
        private Label label4;
        private ComboBox cbGrade;
        private Label label5;
        private ComboBox cbSquad;
        private CheckBox chkSameSubject;
        private CheckBox chkSameRoom;
        private CheckBox chkSameDay;
        private RadioButton radNoonFree;
        private RadioButton radOneNoon;
        private RadioButton radAllNoon;
        private CheckBox chkRebuild;
        private Button btnStart;
        private Button btnStop;
        private TextBox txtMsg;
        private Timer timer1;

        public ExamScheduleAutoFm()
        {
            InitializeComponent();
        }

        private void ExamScheduleAutoFm_Load(object sender, EventArgs e)
        {
            foreach (ComboBox cb in new ComboBox[] { this.cbSubject, this.cbGrade, this.cbSquad })
            {
                cb.Items.AddRange(new object[] { "不限", "优先", "禁止" });
                cb.SelectedIndex = 0;
            }
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                this.panelSetting.Enabled = false;
                ExUI.ShowErrInfo("请先在“安排考试”中设置当前考试");
            }
            else
            {
                EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
                if (root != null)
                    this.tvSquad.Nodes.AddRange(new List<TreeNode>(TreeNodeHelper.CreateAllNodes(root.Nodes)).ToArray());
                this.tvSquad.ExpandAll();
            }
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void tvSquad_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown) return;
            foreach (TreeNode node in e.Node.Nodes)
                node.Checked = e.Node.Checked;
        }

        private void CheckedSquads(TreeNodeCollection nodes, IList<EnVCSquad> squads)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is EntityIdf)
                {
                    EnVCSquad squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetSquad((node.Tag as EntityIdf).EntityId);
                    if (squad != null && !squads.Contains(squad)) squads.Add(squad);
                }
                this.CheckedSquads(node.Nodes, squads);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            var squads = new List<EnVCSquad>();
            this.CheckedSquads(this.tvSquad.Nodes, squads);
            if (squads.Count == 0)
            {
                ExUI.ShowErrInfo("请选择要排考的班级");
                return;
            }

            if (this.chkRebuild.Checked)
            {
                if (!ExUI.Confirm("重新生成会清除当前考试已有的考场和监考安排，确定继续吗？", "提示")) return;
                KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.CopySubjectToAct(null);
                if (!result.Key)
                {
                    ExUI.ShowErrInfo(result.Text);
                    return;
                }
            }

            this.txtMsg.Clear();
            this.schedulePara = new ExamScheduleParameters
            {
                Squads = squads,
                SignalExamTeachers = (int)this.numSignal.Value,
                TeacherExamTimes = (int)this.numTimes.Value,
                PrecedenceSubject = (TeacherPrecedenceSubject)this.cbSubject.SelectedIndex,
                PrecedenceGrade = (TeacherPrecedenceGrade)this.cbGrade.SelectedIndex,
                PrecedenceSquad = (TeacherPrecedenceSquad)this.cbSquad.SelectedIndex,
                SameSubject = this.chkSameSubject.Checked,
                SameRoom = this.chkSameRoom.Checked,
                SameDay = this.chkSameDay.Checked,
                OneNoon = this.radOneNoon.Checked,
                AllNoon = this.radAllNoon.Checked,
                ScheduleEvent = this.OnScheduleEvent
            };
            new ExamScheduleHelper(this.schedulePara).StartSchedule();
            this.timer1.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (this.schedulePara != null)
                this.schedulePara.EndSchedule = true;
        }

        /// <summary>
        /// The helper reports from its worker thread, so the text is added on the UI thread.
        /// </summary>
        private void OnScheduleEvent(object sender, ScheduleEventArgs e)
        {
            if (this.IsDisposed) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ScheduleEventArgs>(this.OnScheduleEvent), sender, e);
                return;
            }
            this.txtMsg.AppendText(e.Info + Environment.NewLine);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            bool running = this.schedulePara != null && this.schedulePara.AtSchedule;
            this.btnStart.Enabled = !running;
            this.btnStop.Enabled = running;
            if (!running) this.timer1.Stop();
        }

        private void ExamScheduleAutoFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.schedulePara != null && this.schedulePara.AtSchedule)
                this.schedulePara.EndSchedule = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labeltop = new Label { Dock = DockStyle.Top, Font = new Font("微软雅黑", 14F, FontStyle.Bold), Height = 40, Text = "生成考试计划", TextAlign = ContentAlignment.MiddleLeft };
            this.panelSetting = new Panel { Dock = DockStyle.Left, Width = 560 };
            this.tvSquad = new TreeView { CheckBoxes = true, Location = new Point(10, 10), Size = new Size(200, 420) };
            this.tvSquad.AfterCheck += new TreeViewEventHandler(this.tvSquad_AfterCheck);
            this.label1 = new Label { AutoSize = true, Location = new Point(225, 14), Text = "每个考场监考人数：" };
            this.numSignal = new NumericUpDown { Location = new Point(380, 10), Size = new Size(60, 25), Minimum = 1, Maximum = 7, Value = 1 };
            this.label2 = new Label { AutoSize = true, Location = new Point(225, 49), Text = "每位教师最多监考：" };
            this.numTimes = new NumericUpDown { Location = new Point(380, 45), Size = new Size(60, 25), Minimum = 1, Maximum = 100, Value = 10 };
            this.label3 = new Label { AutoSize = true, Location = new Point(225, 84), Text = "本科目教师监考：" };
            this.cbSubject = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(380, 80), Size = new Size(80, 25) };
            this.label4 = new Label { AutoSize = true, Location = new Point(225, 119), Text = "本年级教师监考：" };
            this.cbGrade = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(380, 115), Size = new Size(80, 25) };
            this.label5 = new Label { AutoSize = true, Location = new Point(225, 154), Text = "本班级教师监考：" };
            this.cbSquad = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(380, 150), Size = new Size(80, 25) };
            this.chkSameSubject = new CheckBox { AutoSize = true, Location = new Point(225, 190), Text = "同一场次优先安排监考过同科目的教师" };
            this.chkSameRoom = new CheckBox { AutoSize = true, Location = new Point(225, 220), Text = "优先安排在同一考场监考" };
            this.chkSameDay = new CheckBox { AutoSize = true, Location = new Point(225, 250), Text = "优先安排在同一天监考" };
            this.radNoonFree = new RadioButton { AutoSize = true, Checked = true, Location = new Point(225, 285), Text = "上下午不限" };
            this.radOneNoon = new RadioButton { AutoSize = true, Location = new Point(225, 312), Text = "同一天只在上午或下午监考" };
            this.radAllNoon = new RadioButton { AutoSize = true, Location = new Point(225, 339), Text = "优先安排全天监考" };
            this.chkRebuild = new CheckBox { AutoSize = true, Checked = true, Location = new Point(225, 375), Text = "按考试科目重新生成考场安排" };
            this.btnStart = new Button { Location = new Point(225, 405), Size = new Size(100, 28), Text = "开始排考" };
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.btnStop = new Button { Enabled = false, Location = new Point(335, 405), Size = new Size(100, 28), Text = "停止排考" };
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.panelSetting.Controls.AddRange(new Control[] { this.tvSquad, this.label1, this.numSignal, this.label2, this.numTimes, this.label3, this.cbSubject, this.label4, this.cbGrade, this.label5, this.cbSquad, this.chkSameSubject, this.chkSameRoom, this.chkSameDay, this.radNoonFree, this.radOneNoon, this.radAllNoon, this.chkRebuild, this.btnStart, this.btnStop });
            this.txtMsg = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BackColor = Color.White };
            this.timer1 = new Timer(this.components) { Interval = 500 };
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.SuspendLayout();
            this.ClientSize = new Size(1000, 500);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.panelSetting);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ExamScheduleAutoFm";
            this.Text = "生成考试计划";
            this.Load += new EventHandler(this.ExamScheduleAutoFm_Load);
            this.FormClosing += new FormClosingEventHandler(this.ExamScheduleAutoFm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
