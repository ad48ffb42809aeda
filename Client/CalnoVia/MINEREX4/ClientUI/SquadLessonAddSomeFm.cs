/*
 * A dialog that lists each grade and subject where some class of the grade has no lesson in that
 * subject, lets the user enter a lesson count, a double-period count and a balance group per row,
 * and saves the filled rows as grade lessons when closed with OK. Load creates the grid binding
 * and then fills it through LoadGradeLessons. CellPainting checks each row as it is drawn and
 * keeps the result in the row's ErrInfo. FormClosing commits the open edit, checks every row and
 * sends the rows with lessons to the lesson manager in one call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI
{
    internal class SquadLessonAddSomeFm : Form
    {
        /// <summary>
        /// Created in Load; LoadGradeLessons binds through it, and FormClosing reads the rows back
        /// from its DataSource.
        /// </summary>
        private IGridViewBind<ViewSquadLessonAtAddSome> gridViewBind;

        public SquadLessonAddSomeFm()
        {
            InitializeComponent();
        }

        public EnVCLessonCategory GetLessonCategory()
        {
            return this.enVCLessonCategory;
        }
        public void SetLessonCategory(EnVCLessonCategory enVCLessonCategory)
        {
            this.enVCLessonCategory = enVCLessonCategory;
        }


        public EnVCGrade GetGrade()
        {
            return this.enVCGrade;
        }
        public void SetGrade(EnVCGrade enVCGrade)
        {
            this.enVCGrade = enVCGrade;
        }

        private EnVCLessonCategory enVCLessonCategory;

        private EnVCGrade enVCGrade;

        private void GradeLessonAddSomeFm_Load(object sender, EventArgs e)
        {
            // Must run before LoadGradeLessons, which binds through this field.
            gridViewBind = new GridViewBind<ViewSquadLessonAtAddSome>(this.GradeLessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            this.LoadGradeLessons();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        public void LoadGradeLessons()
        {
            List<ViewSquadLessonAtAddSome> viewVCGradeLessons = new List<ViewSquadLessonAtAddSome>();
            // Every lesson is fetched once up front, so each grade and subject check below filters
            // in memory.
            IList<EnVCLesson> allLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
            foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade())
            {
                foreach (var subject in VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject())
                {
                    List<EnVCSquad> squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad(grade.AutoId).ToList();
                    List<long> squadids = squads.Select(x => x.AutoId).ToList();
                    // Ids of this grade's classes that already have a lesson in this subject,
                    // matched on Subject1Id and Squad1Id.
                    List<long> squadids2 = allLessons.Where(item => item.Subject1Id == subject.AutoId && squadids.Contains(item.Squad1Id)).GroupBy(item => item.Squad1Id).Select(item => item.Key).ToList();

                    // List the grade and subject when at least one class of the grade has no
                    // lesson in that subject. GroupBy counts a class once however many lessons it
                    // has. A grade with 4 classes and lessons in 3 is listed; a grade with no
                    // classes never is.
                    if (squadids2.Count() < squadids.Count())
                    {
                        // Only grade and subject are set; the counts and the balance group start
                        // at the view type's defaults.
                        ViewSquadLessonAtAddSome viewGradeLessonAtAddSome = new ViewSquadLessonAtAddSome() { Grade = grade, Subject = subject };
                        viewVCGradeLessons.Add(viewGradeLessonAtAddSome);
                    }
                }
            }
            // The grid is given the whole list in one call; it is empty when every class already
            // has every subject.
            this.gridViewBind.Binding(viewVCGradeLessons);
        }


        private void GradeLessonGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells have index -1 and no bound item, so they keep default painting.
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex < 0)
                return;

            ViewSquadLessonAtAddSome viewGradeLessonAtAddSome = this.GradeLessonGrid.Rows[e.RowIndex].DataBoundItem as ViewSquadLessonAtAddSome;
            string errInfo = null;
            // A row is invalid if either count is negative or double periods need more than the
            // lessons. For example, 5 lessons allow at most 2 double periods, while 3 would need
            // 6.
            if (viewGradeLessonAtAddSome.LessonActCount < 0 || viewGradeLessonAtAddSome.DblLessonActCount < 0 || viewGradeLessonAtAddSome.LessonActCount < viewGradeLessonAtAddSome.DblLessonActCount * 2)
            {
                errInfo = "每个班，每学科，起码有2个课节，才有资格开展连堂教学！";
            }
            // Update ErrInfo only when it changes. Refresh repaints every cell and re-enters this
            // handler, so refreshing unconditionally would loop; the next paint sees the stored
            // value and falls through to the styling branch.
            if (viewGradeLessonAtAddSome.ErrInfo != errInfo)
            {
                viewGradeLessonAtAddSome.ErrInfo = errInfo;
                GradeLessonGrid.Refresh();
            }
            else
            {

                // Alternate rows are shaded: odd indices get the GridPaint background, so row 1 is
                // shaded and rows 0 and 2 are white.
                e.CellStyle.BackColor = e.RowIndex % 2 == 1 ? GridPaint.BackgroundColor : Color.White;

                var dataPropertyName = this.GradeLessonGrid.Columns[e.ColumnIndex].DataPropertyName;
                if (dataPropertyName == nameof(ViewSquadLessonAtAddSome.LessonActCount))
                {
                    // Only non-zero lesson counts are highlighted.
                    if (viewGradeLessonAtAddSome.LessonActCount == 0) return;
                    e.CellStyle.BackColor = Color.FromArgb(255, 255, 192);
                    return;
                }

                if (dataPropertyName == nameof(ViewSquadLessonAtAddSome.ErrInfo))
                {
                    // Error text is drawn in a light red.
                    e.CellStyle.ForeColor = Color.FromArgb(255, 128, 128);
                    return;
                }
            }
        }

        private void GradeLessonGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Any failed cell commit shows this message; cancelling keeps the value from reaching
            // the row.
            ExUI.ShowInfo("课节数不能为空！");
            // Cancelling the error stops the grid from raising its own exception dialog.
            e.Cancel = true;
        }

        private void GradeLessonAddSomeFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, which the close box also yields for a modal dialog, skips both validation
            // and saving.
            if (this.DialogResult == DialogResult.Cancel)
                return;

            // Commit the cell still being edited, or its last typed value would not reach the
            // bound row before validation.
            this.GradeLessonGrid.EndEdit();
            // Rows that pass validation and have at least one lesson.
            List<ViewSquadLessonAtAddSome> SaveList = new List<ViewSquadLessonAtAddSome>();

            foreach (ViewSquadLessonAtAddSome viewGradeLesson in gridViewBind.DataSource)
            {
                // One bad row cancels the close and saves nothing, including rows whose lesson
                // count is 0.
                if (viewGradeLesson.DblLessonActCount * 2 > viewGradeLesson.LessonActCount)
                {
                    // For example, 5 lessons with 3 double periods gives 6 > 5 and is rejected; 4
                    // lessons with 2 passes.
                    ExUI.ShowErrInfo("连堂次数超过了课节数的一半！");
                    // Setting Cancel keeps the dialog open with the entered values, so the user
                    // can correct the row and press OK again.
                    e.Cancel = true;
                    return;
                }
                // Rows left at 0 lessons are not saved, as the note under the grid says.
                if (viewGradeLesson.LessonActCount > 0)
                {
                    // The trimmed text is written back onto the bound row before it is copied into
                    // the entity below.
                    viewGradeLesson.GroupForBalance = viewGradeLesson.GroupForBalance.SafeTrim();
                    SaveList.Add(viewGradeLesson);
                }
            }

            // With nothing to save, the dialog closes without calling the lesson manager.
            if (SaveList.Count > 0)
            {
                // One EnVCGradeLesson per saved row, each tagged with the current solution's id.
                List<EnVCGradeLesson> enVCGradeLessons = new List<EnVCGradeLesson>();
                foreach (ViewSquadLessonAtAddSome view in SaveList)
                {
                    enVCGradeLessons.Add(new EnVCGradeLesson()
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        SubjectId = view.Subject.AutoId,
                        GradeId = view.Grade.AutoId,
                        LessonActCount = view.LessonActCount,
                        DblLessonActCount = view.DblLessonActCount,
                        GroupForBalance = view.GroupForBalance
                    });
                }
                // All rows go to the lesson manager in a single call after every row has passed
                // the check.
                VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(enVCGradeLessons);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the grid fills the form above a 100-pixel bottom panel that holds the
        /// note and the two buttons. The OK and Cancel buttons set DialogResult, and FormClosing
        /// reads it. EditOnEnter opens a cell for editing as soon as it is entered. The grade and
        /// subject columns are read-only and bind to nested names. This method also wires the
        /// CellPainting, DataError, FormClosing and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            panel1 = new Panel();
            InfoTb = new TextBox();
            CancelBtn = new Button();
            OkBtn = new Button();
            GradeLessonGrid = new ExDataGridView();
            年级 = new DataGridViewTextBoxColumn();
            学科名称 = new DataGridViewTextBoxColumn();
            课节数 = new DataGridViewTextBoxColumn();
            连堂次数 = new DataGridViewTextBoxColumn();
            日课时均匀组 = new DataGridViewTextBoxColumn();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GradeLessonGrid).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = Color.White;
            panel1.Controls.Add(InfoTb);
            panel1.Controls.Add(CancelBtn);
            panel1.Controls.Add(OkBtn);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 294);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(4);
            panel1.Size = new Size(768, 100);
            panel1.TabIndex = 29;
            // 
            // InfoTb
            // 
            InfoTb.BackColor = Color.White;
            InfoTb.BorderStyle = BorderStyle.None;
            InfoTb.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            InfoTb.ForeColor = Color.Blue;
            InfoTb.Location = new Point(8, 7);
            InfoTb.Name = "InfoTb";
            InfoTb.ReadOnly = true;
            InfoTb.Size = new Size(331, 16);
            InfoTb.TabIndex = 91;
            InfoTb.TabStop = false;
            InfoTb.Text = "课节数不填或为0的班级、科目，将不受连堂教学的影响";
            // 
            // CancelBtn
            // 
            CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(372, 42);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(95, 32);
            CancelBtn.TabIndex = 4;
            CancelBtn.Text = "取消(&C)";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(260, 42);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(92, 32);
            OkBtn.TabIndex = 3;
            OkBtn.Text = "确定(&S)";
            OkBtn.UseVisualStyleBackColor = true;
            // 
            // GradeLessonGrid
            // 
            GradeLessonGrid.AllowUserToAddRows = false;
            GradeLessonGrid.AllowUserToDeleteRows = false;
            GradeLessonGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            GradeLessonGrid.BackgroundColor = Color.White;
            GradeLessonGrid.BorderStyle = BorderStyle.None;
            GradeLessonGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            GradeLessonGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("微软雅黑", 12F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            GradeLessonGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            GradeLessonGrid.ColumnHeadersHeight = 50;
            GradeLessonGrid.Columns.AddRange(new DataGridViewColumn[] { 年级, 学科名称, 课节数, 连堂次数, 日课时均匀组 });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            GradeLessonGrid.DefaultCellStyle = dataGridViewCellStyle2;
            GradeLessonGrid.Dock = DockStyle.Fill;
            GradeLessonGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            GradeLessonGrid.GridColor = SystemColors.ControlDarkDark;
            GradeLessonGrid.Location = new Point(0, 0);
            GradeLessonGrid.MultiSelect = false;
            GradeLessonGrid.Name = "GradeLessonGrid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            GradeLessonGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            GradeLessonGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            GradeLessonGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            GradeLessonGrid.RowTemplate.Height = 40;
            GradeLessonGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GradeLessonGrid.ShowEditingIcon = false;
            GradeLessonGrid.Size = new Size(768, 294);
            GradeLessonGrid.TabIndex = 1;
            GradeLessonGrid.CellPainting += GradeLessonGrid_CellPainting;
            GradeLessonGrid.DataError += GradeLessonGrid_DataError;
            // 
            // 年级
            // 
            年级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            年级.DataPropertyName = "Grade.Name";
            年级.FillWeight = 12F;
            年级.HeaderText = "年级";
            年级.Name = "年级";
            年级.ReadOnly = true;
            // 
            // 学科名称
            // 
            学科名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            学科名称.DataPropertyName = "Subject.Name";
            学科名称.FillWeight = 12F;
            学科名称.HeaderText = "学科名称";
            学科名称.Name = "学科名称";
            学科名称.ReadOnly = true;
            // 
            // 课节数
            // 
            课节数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            课节数.DataPropertyName = "LessonActCount";
            课节数.FillWeight = 15F;
            课节数.HeaderText = "课节数";
            课节数.Name = "课节数";
            // 
            // 连堂次数
            // 
            连堂次数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            连堂次数.DataPropertyName = "DblLessonActCount";
            连堂次数.FillWeight = 15F;
            连堂次数.HeaderText = "连堂次数";
            连堂次数.Name = "连堂次数";
            // 
            // 日课时均匀组
            // 
            日课时均匀组.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            日课时均匀组.DataPropertyName = "GroupForBalance";
            日课时均匀组.FillWeight = 19F;
            日课时均匀组.HeaderText = "日课时均匀组";
            日课时均匀组.Name = "日课时均匀组";
            // 
            // SquadLessonAddSomeFm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(768, 394);
            Controls.Add(GradeLessonGrid);
            Controls.Add(panel1);
            MinimizeBox = false;
            MinimumSize = new Size(535, 384);
            Name = "SquadLessonAddSomeFm";
            Text = "设置班级的课表安排";
            FormClosing += GradeLessonAddSomeFm_FormClosing;
            Load += GradeLessonAddSomeFm_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GradeLessonGrid).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        /// <summary>
        /// Pressing either button closes the form with that button's DialogResult, and FormClosing
        /// then branches on that value.
        /// </summary>
        protected Button CancelBtn;
        protected Button OkBtn;
        private ExDataGridView GradeLessonGrid;
        private TextBox InfoTb;
        private DataGridViewTextBoxColumn 年级;
        private DataGridViewTextBoxColumn 学科名称;
        /// <summary>
        /// Bound to LessonActCount, which CellPainting highlights when non-zero and FormClosing
        /// uses to choose which rows to save.
        /// </summary>
        private DataGridViewTextBoxColumn 课节数;
        /// <summary>
        /// Bound to DblLessonActCount, which may be at most half of the lesson count in the same
        /// row.
        /// </summary>
        private DataGridViewTextBoxColumn 连堂次数;
        private DataGridViewTextBoxColumn 日课时均匀组;
    }
}
