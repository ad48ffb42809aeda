using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using View.ClientUI.Class;

namespace View.ClientUI.New.Exam
{
    /// <summary>
    /// 考试科目计划: for the class chosen in the tree, the subject examined in each screening of
    /// the current exam. Saving also gives the class its own exam room, as copying to other
    /// classes does.
    /// </summary>
    public class ExamSubjectListFm : Form
    {
        private IContainer components = null;
        private Label labeltop;
        private SplitContainer splitContainer1;
        private TreeView tvSquad;
        private Label labSquad;
        private Panel panel1;
        private Button btnSave;
        private Button btnCopy;
        private DataGridView dgvSubjects;
        private DataGridViewTextBoxColumn 场次名称;
        private DataGridViewTextBoxColumn 考试时间;
        private DataGridViewComboBoxColumn 考试科目;

        private const string NoSubject = "（不考）";

        public ExamSubjectListFm()
        {
            InitializeComponent();
        }

        private void ExamSubjectListFm_Load(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine.Examination == null)
            {
                this.panel1.Enabled = false;
                ExUI.ShowErrInfo("请先在“安排考试”中设置当前考试");
                return;
            }

            this.考试科目.Items.Add(NoSubject);
            foreach (EnVCSubject subject in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject())
                this.考试科目.Items.Add(subject.Name);

            EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
            if (root != null)
                this.tvSquad.Nodes.AddRange(new List<TreeNode>(TreeNodeHelper.CreateAllNodes(root.Nodes)).ToArray());
            this.tvSquad.ExpandAll();
            this.panel1.Enabled = false;

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private EntityIdf CurrentSquad
        {
            get { return this.tvSquad.SelectedNode == null ? null : this.tvSquad.SelectedNode.Tag as EntityIdf; }
        }

        private void tvSquad_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.LoadData();
        }

        private void LoadData()
        {
            this.dgvSubjects.Rows.Clear();
            EntityIdf squad = this.CurrentSquad;
            this.panel1.Enabled = squad != null;
            if (squad == null)
            {
                this.labSquad.Text = "请在左侧选择班级";
                return;
            }
            this.labSquad.Text = squad.Name + " 的考试科目";

            var subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QueryScreeningSubject(this.SquadWhere(squad.EntityId));
            foreach (EnVCExamScreening screening in VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false))
            {
                EnVCExamSubject subject = subjects.FirstOrDefault(item => item.ScreeningId == screening.AutoId);
                int row = this.dgvSubjects.Rows.Add(screening.Name, screening.ExamTimeStr + " " + screening.ScreeningTime, subject == null ? NoSubject : subject.Name);
                this.dgvSubjects.Rows[row].Tag = screening;
            }
        }

        private WhereList SquadWhere(long squadId)
        {
            return new WhereList
            {
                new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId),
                new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId),
                new WhereNodeInt("SquadId", squadId)
            };
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            EntityIdf squad = this.CurrentSquad;
            if (squad == null) return;
            this.dgvSubjects.EndEdit();

            var allSubjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            var list = new List<EnVCExamSubject>();
            foreach (DataGridViewRow row in this.dgvSubjects.Rows)
            {
                string name = row.Cells[2].Value as string;
                EnVCSubject subject = allSubjects.FirstOrDefault(item => item.Name == name);
                if (subject == null) continue;
                list.Add(new EnVCExamSubject
                {
                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                    ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId,
                    ScreeningId = (row.Tag as EnVCExamScreening).AutoId,
                    SquadId = squad.EntityId,
                    SubjectId = subject.AutoId,
                    Name = subject.Name
                });
            }

            KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAddScreeningSubject(this.SquadWhere(squad.EntityId), list);
            if (result.Key)
            {
                if (list.Count > 0)
                    ExamRoomHelper.AddExamRoomToSquad(squad.Name, squad.EntityId);
                ExUI.ShowInfo("保存成功");
                this.LoadData();
            }
            else
                ExUI.ShowErrInfo(result.Text);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (this.CurrentSquad == null) return;
            var fm = new CopyToOtherSquadFm();
            fm.Squad = this.CurrentSquad;
            fm.ShowDialog();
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
            this.splitContainer1 = new SplitContainer();
            this.tvSquad = new TreeView();
            this.labSquad = new Label();
            this.panel1 = new Panel();
            this.btnSave = new Button();
            this.btnCopy = new Button();
            this.dgvSubjects = new DataGridView();
            this.场次名称 = new DataGridViewTextBoxColumn();
            this.考试时间 = new DataGridViewTextBoxColumn();
            this.考试科目 = new DataGridViewComboBoxColumn();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvSubjects)).BeginInit();
            this.SuspendLayout();
            // labeltop
            this.labeltop.Dock = DockStyle.Top;
            this.labeltop.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.labeltop.Height = 40;
            this.labeltop.Text = "考试科目计划";
            this.labeltop.TextAlign = ContentAlignment.MiddleLeft;
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.Panel1.Controls.Add(this.tvSquad);
            this.splitContainer1.Panel2.Controls.Add(this.dgvSubjects);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.labSquad);
            // tvSquad
            this.tvSquad.Dock = DockStyle.Fill;
            this.tvSquad.HideSelection = false;
            this.tvSquad.AfterSelect += new TreeViewEventHandler(this.tvSquad_AfterSelect);
            // labSquad
            this.labSquad.Dock = DockStyle.Top;
            this.labSquad.Height = 30;
            this.labSquad.Text = "请在左侧选择班级";
            this.labSquad.TextAlign = ContentAlignment.MiddleLeft;
            // panel1
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnCopy);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 45;
            this.btnSave.Location = new Point(10, 9);
            this.btnSave.Size = new Size(80, 28);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCopy.Location = new Point(100, 9);
            this.btnCopy.Size = new Size(140, 28);
            this.btnCopy.Text = "复制到其他班级";
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // dgvSubjects
            this.dgvSubjects.AllowUserToAddRows = false;
            this.dgvSubjects.AllowUserToDeleteRows = false;
            this.dgvSubjects.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSubjects.BackgroundColor = Color.White;
            this.dgvSubjects.Columns.AddRange(new DataGridViewColumn[] { this.场次名称, this.考试时间, this.考试科目 });
            this.dgvSubjects.Dock = DockStyle.Fill;
            this.dgvSubjects.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgvSubjects.RowHeadersVisible = false;
            this.场次名称.HeaderText = "场次名称";
            this.场次名称.ReadOnly = true;
            this.考试时间.HeaderText = "考试时间";
            this.考试时间.ReadOnly = true;
            this.考试科目.HeaderText = "考试科目";
            this.考试科目.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // ExamSubjectListFm
            this.ClientSize = new Size(900, 560);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.labeltop);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "ExamSubjectListFm";
            this.Text = "考试科目计划";
            this.Load += new EventHandler(this.ExamSubjectListFm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvSubjects)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
