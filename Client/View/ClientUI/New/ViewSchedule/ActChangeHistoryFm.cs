using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// 换课记录: lists the custom acts of the open solution; 删除 restores the selected acts.
    /// </summary>
    public class ActChangeHistoryFm : Form
    {
        private IContainer components = null;
        private DataGridView MainGrid;
        private Panel panel1;
        private Button DeleteBtn;
        protected Button CancelBtn;
        private List<EnVCCustomAct> customActs;

        public ActChangeHistoryFm()
        {
            InitializeComponent();
        }

        private void ActChangeHistoryFm_Load(object sender, EventArgs e)
        {
            LoadData();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            DataProviderBaseData baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            DataProviderLesson lessonData = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson();
            customActs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(VC4WinFmApp.SolutionEngine.Solution.AutoId);

            DataTable data = new DataTable();
            data.Columns.Add(new DataColumn("序号", typeof(int)));
            data.Columns.Add(new DataColumn("课节", typeof(string)));
            data.Columns.Add(new DataColumn("班级", typeof(string)));
            data.Columns.Add(new DataColumn("原课程", typeof(string)));
            data.Columns.Add(new DataColumn("科目", typeof(string)));
            data.Columns.Add(new DataColumn("教师", typeof(string)));
            data.Columns.Add(new DataColumn("教室", typeof(string)));
            int num = 1;
            foreach (EnVCCustomAct item in customActs)
            {
                EnVCLessonAct act = lessonData.TryGetLessonAct(item.ActId);
                EnVCLesson lesson = lessonData.TryGetLesson(item.LessionId);
                EnVCSquad squad = item.Squad1Id > 0 ? baseData.TryGetSquad(item.Squad1Id) : null;
                EnVCSubject subject = item.Subject1Id > 0 ? baseData.TryGetSubject(item.Subject1Id) : null;
                EnVCClassroom classroom = item.Classroom1Id > 0 ? baseData.TryGetClassroom(item.Classroom1Id) : null;
                data.Rows.Add(new object[]
                {
                    num++,
                    act == null ? null : act.Time.ToString(),
                    squad == null ? null : squad.Name,
                    lesson == null ? null : ViewBuilder.GetLessonView(lesson).SubjectNames,
                    subject == null ? null : subject.Name,
                    "、".Join(baseData.TryGetTeacherList(item.ExTeacherIdList), (EnVCTeacher t) => t.Name),
                    classroom == null ? null : classroom.Name
                });
            }
            MainGrid.DataSource = data;
            DeleteBtn.Enabled = customActs.Count > 0;
        }

        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            if (MainGrid.SelectedRows.Count == 0 || !ExUI.Confirm("确定删除选中的换课记录吗？")) return;
            foreach (DataGridViewRow row in MainGrid.SelectedRows)
            {
                KeyText<bool> ret = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomAct(customActs[row.Index]);
                if (!ret.Key)
                    ExUI.ShowErrInfo("删除失败：" + ret.Text);
            }
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(true);
            LoadData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MainGrid = new DataGridView();
            this.panel1 = new Panel();
            this.DeleteBtn = new Button();
            this.CancelBtn = new Button();
            ((ISupportInitialize)(this.MainGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGrid
            // 
            this.MainGrid.AllowUserToAddRows = false;
            this.MainGrid.AllowUserToDeleteRows = false;
            this.MainGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MainGrid.Dock = DockStyle.Fill;
            this.MainGrid.Name = "MainGrid";
            this.MainGrid.ReadOnly = true;
            this.MainGrid.RowHeadersVisible = false;
            this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MainGrid.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.DeleteBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(584, 53);
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.Location = new Point(12, 18);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new Size(66, 23);
            this.DeleteBtn.Text = "删除";
            this.DeleteBtn.UseVisualStyleBackColor = true;
            this.DeleteBtn.Click += new EventHandler(this.DeleteBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(506, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // ActChangeHistoryFm
            // 
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 413);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "ActChangeHistoryFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "换课记录";
            this.Load += new EventHandler(this.ActChangeHistoryFm_Load);
            ((ISupportInitialize)(this.MainGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
