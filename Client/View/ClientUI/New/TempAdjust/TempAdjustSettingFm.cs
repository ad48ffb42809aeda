using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;
using CalnoVia.MINEREX5.SolutionEngine;
using Data;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.Class;

namespace View.ClientUI.New.TempAdjust
{
    /// <summary>
    /// 调课设置: lessons of a class are moved for a date range only. While the page is open the
    /// engine runs in adjust mode with the changes already saved for the range; saving stores the
    /// moves as temporary changes, and leaving restores the normal timetable. The page does not
    /// close while moves are unsaved and the user cancels.
    /// </summary>
    public class TempAdjustSettingFm : Form, ISchedulePanel
    {
        /// <summary>
        /// False when closing was cancelled, so the page stays shown.
        /// </summary>
        public bool IsClosed { get; private set; }

        private IContainer components = null;
        private Label labeltop;
        private Panel panel1;
        private Label label1;
        private DateTimePicker dtpBegin;
        private Label label2;
        private DateTimePicker dtpEnd;
        private Button btnSave;
        private Button btnCancel;
        private SplitContainer splitContainer1;
        private TreeView tvSquad;
        private SchedulePanel schedulePanel;

        private bool isLoading;

        public TempAdjustSettingFm()
        {
            InitializeComponent();
        }

        private void TempAdjustSettingFm_Load(object sender, EventArgs e)
        {
            this.isLoading = true;
            this.dtpBegin.Value = DateTime.Now.Date;
            this.dtpEnd.Value = DateTime.Now.Date.AddDays(6);
            this.isLoading = false;

            EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
            if (root != null)
                this.tvSquad.Nodes.AddRange(new List<TreeNode>(TreeNodeHelper.CreateAllNodes(root.Nodes)).ToArray());
            this.tvSquad.ExpandAll();

            this.EnterAdjust();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Reloads the engine in adjust mode with the temporary changes of the chosen dates.
        /// </summary>
        private void EnterAdjust()
        {
            SolutionDataReaderImpl.BeginTime = this.dtpBegin.Value.Date;
            SolutionDataReaderImpl.EndTime = this.dtpEnd.Value.Date;
            VC4WinFmApp.SolutionEngine.IsAdjust = true;
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(false);
            this.ShowSquad();
        }

        private void LeaveAdjust()
        {
            VC4WinFmApp.SolutionEngine.IsAdjust = false;
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(false);
        }

        private void ShowSquad()
        {
            EntityIdf idf = this.tvSquad.SelectedNode == null ? null : this.tvSquad.SelectedNode.Tag as EntityIdf;
            if (idf == null || this.schedulePanel.EditPanel == null) return;
            this.schedulePanel.EditPanel.IsAdjust = true;
            this.schedulePanel.Entity = idf.GetEntity() as IRootEntity;
        }

        private void tvSquad_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.ShowSquad();
        }

        /// <summary>
        /// One temporary change per moved lesson: from its time in the saved timetable to its
        /// time now.
        /// </summary>
        private List<EnVCTempChangeAct> GetChanges()
        {
            var list = new List<EnVCTempChangeAct>();
            DataProviderLesson provider = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson();
            foreach (EnVCLessonAct act in VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleTransient().ActList)
            {
                EnVCLessonAct old = provider.TryGetLessonAct(act.AutoId);
                if (old == null || old.TimeValue == act.TimeValue) continue;
                EnVCLesson lesson = VC4WinFmApp.SolutionEngine.LessonMng.GetLesson(act.LessonId);
                list.Add(new EnVCTempChangeAct
                {
                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                    ActId = act.AutoId,
                    TimeOldValue = old.TimeValue,
                    TimeNewValue = act.TimeValue,
                    Type = TempActType.临时调课,
                    TeacherId = lesson == null ? 0 : lesson.Teacher1Id,
                    SubjectId = lesson == null ? 0 : lesson.Subject1Id
                });
            }
            return list;
        }

        private bool Save()
        {
            if (this.dtpEnd.Value.Date < this.dtpBegin.Value.Date)
            {
                ExUI.ShowErrInfo("结束日期不能早于开始日期");
                return false;
            }
            List<EnVCTempChangeAct> changes = this.GetChanges();
            if (changes.Count == 0)
            {
                ExUI.ShowInfo("没有需要保存的调课");
                return true;
            }
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.SaveAdjustSolutionChange(this.dtpBegin.Value.Date, this.dtpEnd.Value.Date, changes);
            if (!result.Key)
            {
                ExUI.ShowErrInfo(result.Text);
                return false;
            }
            ExUI.ShowInfo("调课已保存");
            return true;
        }

        /// <summary>
        /// Asks what to do with unsaved moves; false means stay.
        /// </summary>
        private bool ConfirmLeave()
        {
            if (this.GetChanges().Count == 0) return true;
            DialogResult result = MessageBox.Show("调课尚未保存，是否保存？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel) return false;
            if (result == DialogResult.Yes) return this.Save();
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.Save())
                this.EnterAdjust();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (ExUI.Confirm("放弃未保存的调课吗？", "提示"))
                this.EnterAdjust();
        }

        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            if (this.isLoading) return;
            if (this.ConfirmLeave())
                this.EnterAdjust();
        }

        private void TempAdjustSettingFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.ConfirmLeave())
            {
                e.Cancel = true;
                this.IsClosed = false;
                return;
            }
            this.LeaveAdjust();
            this.IsClosed = true;
        }

        #region ISchedulePanel 成员

        public IRootEntity Entity
        {
            get { return this.schedulePanel.Entity; }
        }

        public string EntityText
        {
            get { return this.schedulePanel.EntityText; }
        }

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            this.schedulePanel.UIEventHandler(sender, e);
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            this.schedulePanel.FocusedCellEventHandler(sender, e);
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        public void RebuildScheduleAndLoadData()
        {
            this.schedulePanel.RebuildScheduleAndLoadData();
        }

        public void ReLoadScheduleData()
        {
            this.schedulePanel.ReLoadScheduleData();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labeltop = new Label { Dock = DockStyle.Top, Font = new Font("微软雅黑", 14F, FontStyle.Bold), Height = 40, Text = "调课设置", TextAlign = ContentAlignment.MiddleLeft };
            this.label1 = new Label { AutoSize = true, Location = new Point(10, 12), Text = "调课日期：" };
            this.dtpBegin = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(85, 8), Size = new Size(120, 25) };
            this.dtpBegin.ValueChanged += new EventHandler(this.dtp_ValueChanged);
            this.label2 = new Label { AutoSize = true, Location = new Point(212, 12), Text = "至" };
            this.dtpEnd = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(235, 8), Size = new Size(120, 25) };
            this.dtpEnd.ValueChanged += new EventHandler(this.dtp_ValueChanged);
            this.btnSave = new Button { Location = new Point(375, 6), Size = new Size(90, 28), Text = "保存调课" };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel = new Button { Location = new Point(475, 6), Size = new Size(90, 28), Text = "放弃调课" };
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.panel1 = new Panel { Dock = DockStyle.Top, Height = 40 };
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.dtpBegin, this.label2, this.dtpEnd, this.btnSave, this.btnCancel });
            this.tvSquad = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            this.tvSquad.AfterSelect += new TreeViewEventHandler(this.tvSquad_AfterSelect);
            this.schedulePanel = new SchedulePanel { Dock = DockStyle.Fill };
            this.splitContainer1 = new SplitContainer();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.Panel1.Controls.Add(this.tvSquad);
            this.splitContainer1.Panel2.Controls.Add(this.schedulePanel);
            this.ClientSize = new Size(1000, 600);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "TempAdjustSettingFm";
            this.Text = "调课设置";
            this.Load += new EventHandler(this.TempAdjustSettingFm_Load);
            this.FormClosing += new FormClosingEventHandler(this.TempAdjustSettingFm_FormClosing);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
