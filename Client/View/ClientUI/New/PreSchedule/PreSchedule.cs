using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre;
using TorsaRen;
using TorsaRen.Extend;

namespace View.ClientUI.New.PreSchedule
{
    /// <summary>
    /// 预排课表: time rules and pre-placed lessons for one kind of entity, edited in a
    /// PreSchedulePanel. Changes are saved when the page closes or the main window saves it.
    /// </summary>
    public class PreSchedule : Form, ISchedulePanel
    {
        private IContainer components = null;
        private PreSchedulePanel preSchedulePanel;

        public PreSchedule(TreeTypeEnum treeType)
        {
            InitializeComponent();
            // The panel reads TreeType when it loads, so it is set before the page is shown.
            this.preSchedulePanel.TreeType = treeType;
        }

        /// <summary>
        /// 保存预排和时间规则
        /// </summary>
        public void Save()
        {
            if (!this.preSchedulePanel.IsChanged) return;
            KeyText<bool> result = this.preSchedulePanel.Save();
            if (!result.Key)
                ExUI.ShowErrInfo(result.Text);
        }

        private void PreSchedule_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Save();
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        #region ISchedulePanel 成员

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            this.preSchedulePanel.UIEventHandler(sender, e);
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        public void RebuildScheduleAndLoadData()
        {
        }

        public void ReLoadScheduleData()
        {
        }

        public IRootEntity Entity
        {
            get { return null; }
        }

        public string EntityText
        {
            get { return null; }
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
            this.preSchedulePanel = new PreSchedulePanel();
            this.SuspendLayout();
            // preSchedulePanel
            this.preSchedulePanel.Dock = DockStyle.Fill;
            this.preSchedulePanel.Name = "preSchedulePanel";
            // PreSchedule
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.preSchedulePanel);
            this.Name = "PreSchedule";
            this.Text = "预排课表";
            this.FormClosing += new FormClosingEventHandler(this.PreSchedule_FormClosing);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// 班级预排
    /// </summary>
    public class SquadPreSchedule : PreSchedule
    {
        public SquadPreSchedule() : base(TreeTypeEnum.班级) { }
    }

    /// <summary>
    /// 教师预排
    /// </summary>
    public class TeacherPreSchedule : PreSchedule
    {
        public TeacherPreSchedule() : base(TreeTypeEnum.教师) { }
    }

    /// <summary>
    /// 科目预排
    /// </summary>
    public class SubjectPreSchedule : PreSchedule
    {
        public SubjectPreSchedule() : base(TreeTypeEnum.科目) { }
    }

    /// <summary>
    /// 教学场所预排
    /// </summary>
    public class ClassroomPreSchedule : PreSchedule
    {
        public ClassroomPreSchedule() : base(TreeTypeEnum.教学场所) { }
    }
}
