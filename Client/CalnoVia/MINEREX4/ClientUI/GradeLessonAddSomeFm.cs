/*
 * Lists the grade and subject pairs that have no grade lesson yet, lets the user fill in counts in
 * the grid, and saves the filled rows as new grade lessons when the dialog closes with any result
 * other than Cancel. Load creates the grid binding first and then calls BindAddableLessons, which
 * builds the rows and hands them to that binding. SetGrade has to be called before the form loads,
 * because the grade filter is read only while the rows are built. CellPainting keeps each row's
 * ErrInfo in step with its counts and colours the cells, and FormClosing checks every row again
 * before it saves them all in one AddGradeLessonList call.
 */
namespace CalnoVia.MINEREX4.ClientUI
{
    using CalnoVia.MINEREX.BizLogic;
    using CalnoVia.MINEREX.Model;
    using CalnoVia.MINEREX4.ClientUI;
    using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;
    using TorsaRen.Extend;
    using TorsaRen.Extend.ControlEx;
    using TorsaRen.Framework.GridBind.WinForm;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that lists grade and subject pairs without a grade lesson yet, optionally for one
    /// grade only, and saves the rows given a lesson count when it closes.
    /// </summary>
    internal class GradeLessonAddSomeFm : Form
    {
        /// <summary>
        /// Created in the Load handler, and both BindAddableLessons and FormClosing read it.
        /// Calling BindAddableLessons before Load therefore finds no binding.
        /// </summary>
        private IGridViewBind<ViewGradeLessonAtAddSome> gridBind;
        private IContainer components;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private ExDataGridView GradeLessonGrid;
        private TextBox InfoTb;
        private EnVCLessonCategory lessonCategory;
        private DataGridViewTextBoxColumn 年级;
        private DataGridViewTextBoxColumn 学科名称;
        private DataGridViewTextBoxColumn 课节数;
        private DataGridViewTextBoxColumn 连堂次数;
        private DataGridViewTextBoxColumn 日课时均匀组;
        /// <summary>
        /// A null grade lists every grade, and any other value limits the rows to the grade with
        /// the same AutoId.
        /// </summary>
        private EnVCGrade grade;

        public GradeLessonAddSomeFm()
        {
            this.InitializeComponent();
        }

        public EnVCLessonCategory GetLessonCategory() => 
            this.lessonCategory;

        public void SetLessonCategory(EnVCLessonCategory value)
        {
            this.lessonCategory = value;
        }

        public EnVCGrade GetGrade() => 
            this.grade;

        /// <summary>
        /// Takes effect only the next time BindAddableLessons runs, so set it before the form is
        /// shown and Load will apply it.
        /// </summary>
        public void SetGrade(EnVCGrade value)
        {
            this.grade = value;
        }

        private void GradeLessonAddSomeFm_Load(object sender, EventArgs e)
        {
            // The binding must exist before BindAddableLessons, which hands the rows to it.
            this.gridBind = new GridViewBind<ViewGradeLessonAtAddSome>(this.GradeLessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            this.BindAddableLessons();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Rebuilds the grid from every grade and subject combination, skipping pairs that already
        /// have a grade lesson.
        /// </summary>
        public void BindAddableLessons()
        {
            List<ViewGradeLessonAtAddSome> rows = new List<ViewGradeLessonAtAddSome>();
            // Fetched once up front. Each pair scans this whole list, so the work grows with
            // grades times subjects times lessons.
            IList<EnVCGradeLesson> gradeLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();
            // Grades form the outer loop and subjects the inner loop, so rows come out grouped by
            // grade. For example, 3 grades and 4 subjects with no existing lessons give 12 rows.
            using (IEnumerator<EnVCGrade> enumerator = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachGrade().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // One GradeScope per grade, shared by reference by every SubjectScope built
                    // for that grade.
                    GradeScope gradeScope = new GradeScope {
                        Grade = enumerator.Current
                    };
                    // EachSubject is requested again for every grade, not once for the whole
                    // method.
                    using (IEnumerator<EnVCSubject> subjectEnumerator = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSubject().GetEnumerator())
                    {
                        while (subjectEnumerator.MoveNext())
                        {
                            SubjectScope subjectScope = new SubjectScope {
                                gradeScope = gradeScope,
                                subject = subjectEnumerator.Current
                            };
                            // With no grade set, every grade is listed. Otherwise only pairs whose
                            // grade AutoId matches are listed.
                            if (((this.GetGrade() == null) || (gradeScope.Grade.AutoId == this.GetGrade().AutoId)) && !TelriRio2.Any<EnVCGradeLesson>(gradeLessons, new PKFunc<EnVCGradeLesson, bool>(subjectScope.MatchesGradeSubject)))
                            {
                                // Only grade and subject are set here, and the remaining fields
                                // keep their defaults until the user edits the row.
                                ViewGradeLessonAtAddSome item = new ViewGradeLessonAtAddSome {
                                    Grade = gradeScope.Grade,
                                    Subject = subjectScope.subject
                                };
                                rows.Add(item);
                            }
                        }
                    }
                }
            }
            // Called once, after both loops have finished, with the complete list.
            this.gridBind.Binding(rows);
        }

        private void GradeLessonGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
            {
                ViewGradeLessonAtAddSome dataBoundItem = this.GradeLessonGrid.Rows[e.RowIndex].DataBoundItem as ViewGradeLessonAtAddSome;
                // A row is valid when both counts are non-negative and the lesson count is at
                // least twice the double count. For example, 5 lessons allow at most 2 doubles,
                // which take 4 periods.
                string str = (((dataBoundItem.LessonActCount >= 0) && ((dataBoundItem.DblLessonActCount >= 0) && (dataBoundItem.LessonActCount >= (dataBoundItem.DblLessonActCount * 2))))) ? null : StringTable.StringTable.x18ZyIKtY(0xb56);
                // ErrInfo changes only when the result differs, and the Refresh repaints every
                // cell. Without this comparison the repaint would keep calling Refresh.
                if (dataBoundItem.ErrInfo != str)
                {
                    dataBoundItem.ErrInfo = str;
                    // This pass leaves the cell unstyled. On the next paint ErrInfo already equals
                    // the new result, so the else branch runs and applies the colours.
                    this.GradeLessonGrid.Refresh();
                }
                else
                {
                    // Odd rows get the stripe colour and even rows white, before any column
                    // highlight.
                    e.CellStyle.BackColor = (e.RowIndex % 2) == 1 ? GridPaint.BackgroundColor : Color.White;
                    // Columns are told apart by their bound property name, so renaming a bound
                    // property means changing the matching string here as well.
                    string dataPropertyName = this.GradeLessonGrid.Columns[e.ColumnIndex].DataPropertyName;
                    if (dataPropertyName == StringTable.StringTable.x18ZyIKtY(0xb64))
                    {
                        // Marks lesson count cells that have been filled in.
                        if (dataBoundItem.LessonActCount != 0)
                        {
                            e.CellStyle.BackColor = Color.FromArgb(0xff, 0xff, 0xc0);
                        }
                    }
                    else if (dataPropertyName == StringTable.StringTable.x18ZyIKtY(0xb84))
                    {
                        // This column always gets light red text, whatever its value.
                        e.CellStyle.ForeColor = Color.FromArgb(0xff, 0x80, 0x80);
                    }
                }
            }
        }

        private void GradeLessonGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            ExUI.ShowInfo(StringTable.StringTable.x18ZyIKtY(0xb96));
            // Shown for any value the grid can't convert or commit, and the operation is cancelled
            // rather than passed on.
            e.Cancel = true;
        }

        private void GradeLessonAddSomeFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Cancel result skips the checks and the save, and CancelBtn sets that result.
            if (base.DialogResult != DialogResult.Cancel)
            {
                // Commits the cell still being edited, so its value is in the bound rows before
                // the checks.
                this.GradeLessonGrid.EndEdit();
                List<ViewGradeLessonAtAddSome> rows = new List<ViewGradeLessonAtAddSome>();
                // Grid edits live in the bound row objects, so the loop reads them from the
                // DataSource rather than from the cells.
                foreach (ViewGradeLessonAtAddSome row in this.gridBind.DataSource)
                {
                    // A single row with too many double periods cancels the close and nothing is
                    // saved, not even the valid rows. A row with 0 lessons and 0 doubles passes.
                    if ((row.DblLessonActCount * 2) > row.LessonActCount)
                    {
                        // For example, 3 lessons with 2 doubles gives 4 > 3, so the error shows
                        // and the dialog stays open. Negative counts are not tested here: -1
                        // lessons with -1 doubles gives -2 > -1, which is false, so the row passes
                        // and is then skipped by the next check.
                        ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(0xbae));
                        e.Cancel = true;
                        return;
                    }
                    // Rows left at zero or below are not saved, so the pair stays unplanned.
                    if (row.LessonActCount > 0)
                    {
                        // Trims the value on the bound row itself, so the grid row keeps the
                        // trimmed text too.
                        row.GroupForBalance = ExString.SafeTrim(row.GroupForBalance);
                        rows.Add(row);
                    }
                }
                // If no row has a lesson count, the dialog closes without saving.
                if (rows.Count > 0)
                {
                    List<EnVCGradeLesson> gradeLessons = new List<EnVCGradeLesson>();
                    foreach (ViewGradeLessonAtAddSome selected in rows)
                    {
                        // Each new lesson belongs to the currently open solution and refers to its
                        // grade and subject by AutoId.
                        gradeLessons.Add(new EnVCGradeLesson { 
                            SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                            SubjectId = selected.Subject.AutoId,
                            GradeId = selected.Grade.AutoId,
                            LessonActCount = selected.LessonActCount,
                            DblLessonActCount = selected.DblLessonActCount,
                            GroupForBalance = selected.GroupForBalance
                        });
                    }
                    // All rows are added in one call, and the dialog then closes normally.
                    VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(gradeLessons);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the button panel to the bottom and lets the grid fill the rest. Only the first two
        /// columns are read-only, and EditOnEnter opens a cell for editing as soon as it is
        /// entered. The CellPainting, DataError, FormClosing and Load handlers are attached here,
        /// so dropping those lines cuts off the dialog's logic.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.panel1 = new Panel();
            this.InfoTb = new TextBox();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.GradeLessonGrid = new ExDataGridView();
            this.年级 = new DataGridViewTextBoxColumn();
            this.学科名称 = new DataGridViewTextBoxColumn();
            this.课节数 = new DataGridViewTextBoxColumn();
            this.连堂次数 = new DataGridViewTextBoxColumn();
            this.日课时均匀组 = new DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.GradeLessonGrid).BeginInit();
            base.SuspendLayout();
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.InfoTb);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x126);
            this.panel1.Name = StringTable.StringTable.x18ZyIKtY(0x128);
            this.panel1.Padding = new Padding(4);
            this.panel1.Size = new Size(0x300, 100);
            this.panel1.TabIndex = 0x1d;
            this.InfoTb.BackColor = Color.White;
            this.InfoTb.BorderStyle = BorderStyle.None;
            this.InfoTb.Font = new Font(StringTable.StringTable.x18ZyIKtY(0x27e), 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.InfoTb.ForeColor = Color.Blue;
            this.InfoTb.Location = new Point(8, 7);
            this.InfoTb.Name = StringTable.StringTable.x18ZyIKtY(0xbd2);
            this.InfoTb.ReadOnly = true;
            this.InfoTb.Size = new Size(0x14b, 0x10);
            this.InfoTb.TabIndex = 0x5b;
            this.InfoTb.TabStop = false;
            this.InfoTb.Text = StringTable.StringTable.x18ZyIKtY(0xbe2);
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(0x174, 0x2a);
            this.CancelBtn.Name = StringTable.StringTable.x18ZyIKtY(0x6c2);
            this.CancelBtn.Size = new Size(0x5f, 0x20);
            this.CancelBtn.TabIndex = 4;
            this.CancelBtn.Text = StringTable.StringTable.x18ZyIKtY(0x6d8);
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(260, 0x2a);
            this.OkBtn.Name = StringTable.StringTable.x18ZyIKtY(0xc10);
            this.OkBtn.Size = new Size(0x5c, 0x20);
            this.OkBtn.TabIndex = 3;
            this.OkBtn.Text = StringTable.StringTable.x18ZyIKtY(0xc1e);
            this.OkBtn.UseVisualStyleBackColor = true;
            this.GradeLessonGrid.AllowUserToAddRows = false;
            this.GradeLessonGrid.AllowUserToDeleteRows = false;
            this.GradeLessonGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.GradeLessonGrid.BackgroundColor = Color.White;
            this.GradeLessonGrid.BorderStyle = BorderStyle.None;
            this.GradeLessonGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.GradeLessonGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style.BackColor = SystemColors.Control;
            style.Font = new Font(StringTable.StringTable.x18ZyIKtY(0x8fe), 12f);
            style.ForeColor = SystemColors.WindowText;
            style.SelectionBackColor = SystemColors.ActiveCaption;
            style.SelectionForeColor = SystemColors.Desktop;
            style.WrapMode = DataGridViewTriState.True;
            this.GradeLessonGrid.ColumnHeadersDefaultCellStyle = style;
            this.GradeLessonGrid.ColumnHeadersHeight = 50;
            this.GradeLessonGrid.Columns.AddRange(new DataGridViewColumn[] { this.年级, this.学科名称, this.课节数, this.连堂次数, this.日课时均匀组 });
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Window;
            style2.Font = new Font(StringTable.StringTable.x18ZyIKtY(0x8fe), 10.5f);
            style2.ForeColor = SystemColors.ControlText;
            style2.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            style2.SelectionForeColor = SystemColors.Desktop;
            style2.WrapMode = DataGridViewTriState.False;
            this.GradeLessonGrid.DefaultCellStyle = style2;
            this.GradeLessonGrid.Dock = DockStyle.Fill;
            this.GradeLessonGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            this.GradeLessonGrid.GridColor = SystemColors.ControlDarkDark;
            this.GradeLessonGrid.Location = new Point(0, 0);
            this.GradeLessonGrid.MultiSelect = false;
            this.GradeLessonGrid.Name = StringTable.StringTable.x18ZyIKtY(0xc26);
            style3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style3.BackColor = SystemColors.Control;
            style3.Font = new Font(StringTable.StringTable.x18ZyIKtY(0x8fe), 10.5f);
            style3.ForeColor = SystemColors.WindowText;
            style3.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            style3.SelectionForeColor = SystemColors.Desktop;
            style3.WrapMode = DataGridViewTriState.True;
            this.GradeLessonGrid.RowHeadersDefaultCellStyle = style3;
            this.GradeLessonGrid.RowHeadersVisible = false;
            style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style4.Font = new Font(StringTable.StringTable.x18ZyIKtY(0x8fe), 10.5f);
            style4.SelectionBackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            style4.WrapMode = DataGridViewTriState.True;
            this.GradeLessonGrid.RowsDefaultCellStyle = style4;
            this.GradeLessonGrid.RowTemplate.Height = 40;
            this.GradeLessonGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.GradeLessonGrid.ShowEditingIcon = false;
            this.GradeLessonGrid.Size = new Size(0x300, 0x126);
            this.GradeLessonGrid.TabIndex = 1;
            this.GradeLessonGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.GradeLessonGrid_CellPainting);
            this.GradeLessonGrid.DataError += new DataGridViewDataErrorEventHandler(this.GradeLessonGrid_DataError);
            this.年级.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = StringTable.StringTable.x18ZyIKtY(0xc48);
            this.年级.FillWeight = 15f;
            this.年级.HeaderText = StringTable.StringTable.x18ZyIKtY(0xc5e);
            this.年级.Name = StringTable.StringTable.x18ZyIKtY(0xc5e);
            this.年级.ReadOnly = true;
            this.学科名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.学科名称.DataPropertyName = StringTable.StringTable.x18ZyIKtY(0xc66);
            this.学科名称.FillWeight = 20f;
            this.学科名称.HeaderText = StringTable.StringTable.x18ZyIKtY(0xc80);
            this.学科名称.Name = StringTable.StringTable.x18ZyIKtY(0xc80);
            this.学科名称.ReadOnly = true;
            this.课节数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.课节数.DataPropertyName = StringTable.StringTable.x18ZyIKtY(0xb64);
            this.课节数.FillWeight = 15f;
            this.课节数.HeaderText = StringTable.StringTable.x18ZyIKtY(0xc8c);
            this.课节数.Name = StringTable.StringTable.x18ZyIKtY(0xc8c);
            this.连堂次数.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.连堂次数.DataPropertyName = StringTable.StringTable.x18ZyIKtY(0xc96);
            this.连堂次数.FillWeight = 15f;
            this.连堂次数.HeaderText = StringTable.StringTable.x18ZyIKtY(0xcbc);
            this.连堂次数.Name = StringTable.StringTable.x18ZyIKtY(0xcbc);
            this.日课时均匀组.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.日课时均匀组.DataPropertyName = StringTable.StringTable.x18ZyIKtY(0xcc8);
            this.日课时均匀组.FillWeight = 20f;
            this.日课时均匀组.HeaderText = StringTable.StringTable.x18ZyIKtY(0xcea);
            this.日课时均匀组.Name = StringTable.StringTable.x18ZyIKtY(0xcea);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x300, 0x18a);
            base.Controls.Add(this.GradeLessonGrid);
            base.Controls.Add(this.panel1);
            base.MinimizeBox = false;
            base.MinimumSize = new Size(0x217, 0x180);
            base.Name = "GradeLessonAddSomeFm";
            this.Text = StringTable.StringTable.x18ZyIKtY(0xcfa);
            base.FormClosing += new FormClosingEventHandler(this.GradeLessonAddSomeFm_FormClosing);
            base.Load += new EventHandler(this.GradeLessonAddSomeFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.GradeLessonGrid).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Carries the grade of the current outer-loop step into every SubjectScope built for it.
        /// </summary>
        private sealed class GradeScope
        {
            public EnVCGrade Grade;
        }

        /// <summary>
        /// Holds the grade and subject for the match predicate used by BindAddableLessons.
        /// </summary>
        private sealed class SubjectScope
        {
            /// <summary>
            /// A reference to the scope shared by all subjects of the same grade, not a copy of the
            /// grade.
            /// </summary>
            public GradeLessonAddSomeFm.GradeScope gradeScope;
            public EnVCSubject subject;

            /// <summary>
            /// Grade and subject are compared by AutoId only.
            /// </summary>
            public bool MatchesGradeSubject(EnVCGradeLesson lesson)
            {
                return ((lesson.GradeId == this.gradeScope.Grade.AutoId) && (lesson.SubjectId == this.subject.AutoId));
            }
        }
    }
}
