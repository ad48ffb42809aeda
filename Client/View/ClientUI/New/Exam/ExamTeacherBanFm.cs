/*
 * Shows each screening of the current examination with the teachers banned from it, and lets the
 * user set or clear that ban list per screening. On load the screenings are fetched once, then
 * LoadData queries the ban records for the current solution and exam, groups them by screening in
 * memory, binds one row per screening and overlays a "设置" and a "删除" button on each visible row's
 * action cell. Both buttons call DeleteWhereAndAddTeacherBans with a filter on the row's
 * screening, then reload and reselect that screening's row. Screenings must be set before LoadData
 * runs, because LoadData iterates it.
 */
using Data.Common;
using Data.Exam;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;

using CalnoVia.MINEREX4.ClientUI;
using System.Resources;
using CalnoVia.MINEREX.Model;
using View.ClientUI.Class;

namespace View.ClientUI.New.Exam
{
    public class ExamTeacherBanFm : Form
    {
        /// <summary>
        /// Set once on load. LoadData builds one row per entry, so a screening with no ban records
        /// still gets a row with an empty teacher list.
        /// </summary>
        IList<EnVCExamScreening> Screenings;
        /// <summary>
        /// Bound in LoadData. Its DataSource and Current are used after a save to put the selection
        /// back on the edited screening.
        /// </summary>
        IGridViewBind<ExamBanTeacher> examBanTeachertGridViewBind;

        public ExamTeacherBanFm()
        {
            InitializeComponent();
        }

        private void ExamTeacherBanFm_Load(object sender, EventArgs e)
        {
           
            // Created before LoadData is called, since LoadData binds through it.
            examBanTeachertGridViewBind = new GridViewBind<ExamBanTeacher>(dgvTeacherBan, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            // With no examination, Screenings stays null and nothing is bound; only the error
            // message is shown.
            if (VC4WinFmApp.SolutionEngine.Examination != null)
            {
                Screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false).ToList();
                LoadData();
            }
            else
            {
                "未获取考试，可行操作无法进行!".ShowErrInfo();
            }

            //注册页面缓存管理
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LoadData()
        {
            // Only solution and exam go into the query; the split by screening happens in the loop
            // below.
            var whereList = new WhereList()
                {
                    new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId),
                    new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId)
                };
            var teacherBan = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.QueryTeacherBan(whereList);
            var tempData = new List<ExamBanTeacher>();
            foreach (var screening in Screenings)
            {
                // For example, records for screening 1 with teachers A, B, A become A, B after
                // Distinct by AutoId; the ?. lets a record with no teacher through.
                var banTeachers = teacherBan.Where(item => item.ScreeningId == screening.AutoId)
                    .Select(item => item.Teacher).ToList();
                var banTeacher = new ExamBanTeacher()
                    {
                        Screening = screening,
                        Teachers = banTeachers.Distinct(item => item?.AutoId)
                    };
                tempData.Add(banTeacher);
            }
            examBanTeachertGridViewBind.Binding(tempData.ReSequence());

            // Rebinding replaces the rows, so the overlay buttons must be rebuilt to point at the
            // new bound items; the handler ignores its arguments.
            dgvTeacherBan_SizeChanged(null, null);
        }

        private void dgvTeacherBan_SizeChanged(object sender, EventArgs e)
        {
            // Each pass disposes the first child whose type name contains "Button", and disposing
            // removes it from Controls, so the loop ends once none are left.
            while (dgvTeacherBan.Controls.FirstOrDefault(item => item.GetType().Name.Contains("Button")) != null)
            {
                ((Control)dgvTeacherBan.Controls.FirstOrDefault(item => item.GetType().Name.Contains("Button"))).Dispose();
            }
            dgvTeacherBan.Controls.Clear();

            for (int i = 0; i < dgvTeacherBan.Rows.Count; i++)
            {
                // A row whose action cell is scrolled out of view has an empty rectangle and gets
                // no buttons. With 20 rows and 8 visible, only 8 pairs are created.
                if (dgvTeacherBan.GetCellDisplayRectangle(3, i, true).IsEmpty) continue;
                var button1 = new Button();
                button1.Text = "设置";
                button1.BackColor = Color.Transparent;
                button1.FlatStyle = FlatStyle.Flat;
                button1.FlatAppearance.BorderSize = 0;
                // The bound ExamBanTeacher rides on the button so the click handlers know which
                // screening was clicked.
                button1.Tag = dgvTeacherBan.Rows[i].DataBoundItem;
                button1.Cursor = Cursors.Hand;
                button1.Click += btnSetting_Click;
                var button2 = new Button();
                button2.Text = "删除";
                button2.BackColor = Color.Transparent;
                button2.FlatStyle = FlatStyle.Flat;
                button2.FlatAppearance.BorderSize = 0;
                button2.Tag = dgvTeacherBan.Rows[i].DataBoundItem;
                button2.Cursor = Cursors.Hand;
                button2.Click += btnClean_Click;
                //使button位置和dgview对上
                dgvTeacherBan.Controls.Add(button1);
                dgvTeacherBan.Controls.Add(button2);
                // The width is set before positioning, because a width change moves the cell
                // rectangle that the locations are read from.
                dgvTeacherBan.Columns[3].Width = button1.Width + button2.Width + 30;
                // Inset 10 px from the cell's left and top; the second button is aligned 10 px in
                // from the right edge.
                button1.Location = new Point(dgvTeacherBan.GetCellDisplayRectangle(3, i, true).Left + 10, dgvTeacherBan.GetCellDisplayRectangle(3, i, true).Y + 10);
                button2.Location = new Point(dgvTeacherBan.GetCellDisplayRectangle(3, i, true).Right - 10- button2.Width, dgvTeacherBan.GetCellDisplayRectangle(3, i, true).Y + 10);
            }
        }

        private void btnClean_Click(object sender, EventArgs e)
        {
            // If the user declines, nothing is deleted.
            if ("是否清空【场次禁排教师】数据".Confirm("提示"))
            {
                var whereList = new WhereList()
                {
                    new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId),
                    new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId),
                    new WhereNodeInt("ScreeningId", ((sender as Button).Tag as ExamBanTeacher).ScreeningId)
                };
                // Passing null as the list deletes this screening's bans and adds none.
                var result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAndAddTeacherBans(whereList, null);
                if (result.Key)
                {
                    LoadData();
                    // LoadData built new row objects, so the match is by ScreeningId, read from
                    // the old object still held in the button's Tag.
                    examBanTeachertGridViewBind.Current = examBanTeachertGridViewBind.DataSource.FirstOrDefault(item => item.ScreeningId == ((sender as Button).Tag as ExamBanTeacher).ScreeningId) ;
                }
                else
                {
                    result.Text.ShowErrInfo();
                }
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            var curData = (sender as Button).Tag as ExamBanTeacher;
            // The row's current teachers are passed as the preselection. A null result skips the
            // whole save.
            var selectedTeacher = EntitySelectors.SelectTeachers("选择禁排教师", EntityTreeTarget.AbsRuleMngSltMember, null, curData.Teachers, 0, TeacherType.All);
            if (selectedTeacher != null)
            {
                var tempData = (sender as Button).Tag as ExamBanTeacher;
                var banTeachers = new List<EnVCScreeningBanTeacher>();
                foreach (var item in selectedTeacher)
                {
                    banTeachers.Add(new EnVCScreeningBanTeacher()
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId,
                        ScreeningId = tempData.ScreeningId,
                        TeacherId = item.AutoId
                    });
                }

                var whereList = new WhereList()
                {
                    new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId),
                    new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId),
                    new WhereNodeInt("ScreeningId", ((sender as Button).Tag as ExamBanTeacher).ScreeningId)
                };
                // Replaces the screening's bans: every record matching the filter is deleted, then
                // the selected teachers are added.
                var result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAndAddTeacherBans(whereList, banTeachers);
                if (result.Key)
                {
                    LoadData();
                    examBanTeachertGridViewBind.Current = examBanTeachertGridViewBind.DataSource.FirstOrDefault(item => item.ScreeningId == ((sender as Button).Tag as ExamBanTeacher).ScreeningId);
                }
                else
                {
                    result.Text.ShowErrInfo();
                }
            }
        }

        private void btnBathSet_Click(object sender, EventArgs e)
        {
            // The dialog is seeded from the selected row, else the first row. Both stay null when
            // the grid is empty.
            var select = examBanTeachertGridViewBind.CurrentSelect ?? examBanTeachertGridViewBind.DataSource.FirstOrDefault();
            var frm = new BathSetBanTeacherFm()
            {
                Teachers = select?.Teachers,
                Screening = select?.Screening
            };
            // Only an OK result reloads the grid.
            if (frm.ShowDialog() == DialogResult.OK) LoadData();
        }

        /// <summary>
        /// Scrolling moves the cells but not the overlay buttons, so they are rebuilt at the new
        /// positions.
        /// </summary>
        private void dgvTeacherBan_Scroll(object sender, ScrollEventArgs e)
        {
            dgvTeacherBan_SizeChanged(sender, e);
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order matters: index 3 is 操作, the cell that the button code measures and resizes.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.btnBathSet = new Button();
            this.dgvTeacherBan = new ExDataGridView();
            this.序号 = new DataGridViewTextBoxColumn();
            this.场次 = new DataGridViewTextBoxColumn();
            this.禁排教师 = new DataGridViewTextBoxColumn();
            this.操作 = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvTeacherBan)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnBathSet);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(698, 38);
            this.panel1.TabIndex = 25;
            // 
            // btnBathSet
            // 
            this.btnBathSet.Location = new Point(17, 4);
            this.btnBathSet.Name = "btnBathSet";
            this.btnBathSet.Size = new Size(128, 29);
            this.btnBathSet.TabIndex = 0;
            this.btnBathSet.Text = "批量设置";
            this.btnBathSet.UseVisualStyleBackColor = true;
            this.btnBathSet.Click += new EventHandler(this.btnBathSet_Click);
            // 
            // dgvTeacherBan
            // 
            this.dgvTeacherBan.AllowUserToAddRows = false;
            this.dgvTeacherBan.AllowUserToDeleteRows = false;
            this.dgvTeacherBan.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTeacherBan.BackgroundColor = Color.White;
            this.dgvTeacherBan.BorderStyle = BorderStyle.None;
            this.dgvTeacherBan.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvTeacherBan.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 10.5F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvTeacherBan.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTeacherBan.ColumnHeadersHeight = 30;
            this.dgvTeacherBan.Columns.AddRange(new DataGridViewColumn[] {
            this.序号,
            this.场次,
            this.禁排教师,
            this.操作});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvTeacherBan.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTeacherBan.Dock = DockStyle.Fill;
            this.dgvTeacherBan.GridColor = SystemColors.ControlDarkDark;
            this.dgvTeacherBan.Location = new Point(0, 38);
            this.dgvTeacherBan.Margin = new Padding(2);
            this.dgvTeacherBan.Name = "dgvTeacherBan";
            this.dgvTeacherBan.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dgvTeacherBan.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTeacherBan.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvTeacherBan.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTeacherBan.RowTemplate.Height = 40;
            this.dgvTeacherBan.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTeacherBan.Size = new Size(698, 368);
            this.dgvTeacherBan.TabIndex = 0;
            this.dgvTeacherBan.Scroll += new ScrollEventHandler(this.dgvTeacherBan_Scroll);
            this.dgvTeacherBan.SizeChanged += new EventHandler(this.dgvTeacherBan_SizeChanged);
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.序号.DataPropertyName = "Sequence";
            this.序号.FillWeight = 15F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            this.序号.Width = 50;
            // 
            // 场次
            // 
            this.场次.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.场次.DataPropertyName = "ScreeningName";
            this.场次.FillWeight = 20F;
            this.场次.HeaderText = "场次";
            this.场次.Name = "场次";
            this.场次.ReadOnly = true;
            this.场次.Width = 180;
            // 
            // 禁排教师
            // 
            this.禁排教师.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.禁排教师.DataPropertyName = "TeacherNames";
            this.禁排教师.FillWeight = 45F;
            this.禁排教师.HeaderText = "禁排教师";
            this.禁排教师.Name = "禁排教师";
            this.禁排教师.ReadOnly = true;
            // 
            // 操作
            // 
            this.操作.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.操作.FillWeight = 20F;
            this.操作.HeaderText = "操作";
            this.操作.Name = "操作";
            this.操作.ReadOnly = true;
            this.操作.Resizable = DataGridViewTriState.True;
            this.操作.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.操作.Width = 150;
            // 
            // ExamTeacherBanFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(698, 406);
            this.Controls.Add(this.dgvTeacherBan);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "ExamTeacherBanFm";
            this.Text = "场次禁排教师";
            this.Load += new EventHandler(this.ExamTeacherBanFm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvTeacherBan)).EndInit();
            this.ResumeLayout(false);
        }

        private Panel panel1;
        private Button btnBathSet;
        private ExDataGridView dgvTeacherBan;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 场次;
        private DataGridViewTextBoxColumn 禁排教师;
        private DataGridViewTextBoxColumn 操作;
    }
}
