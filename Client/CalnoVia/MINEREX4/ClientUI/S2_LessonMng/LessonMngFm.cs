/*
 * Shows a filterable grid of the solution's lessons and sends add, edit, delete and import actions
 * to the matching editor dialogs. On load the kind combo is filled and a first query runs.
 * QueryUc_Query then rebuilds the grid from the lesson engine each time, applying the kind filter
 * and then the squad, subject, teacher and classroom entities that the selector buttons store in
 * the text boxes' Tag properties. Editor dialogs report back through added and modified callbacks,
 * which append rows to viewBind or replace its current row, so the grid changes without a full
 * requery. UpdateToolbarState runs after selection changes and after most actions, keeping Edit
 * and Delete in step with the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    /// <summary>
    /// Lists lessons, filters them by kind, class, subject, teacher and classroom, and opens the
    /// editor that matches each lesson's type.
    /// </summary>
    class LessonMngFm : Form
    {
        // 不按课务构成筛选的三项, 取负值以区别于课务构成.
        private const LessonCombinedKind KindAll = (LessonCombinedKind)(-1);
        private const LessonCombinedKind KindFromGradeLesson = (LessonCombinedKind)(-2);
        private const LessonCombinedKind KindNotFromGradeLesson = (LessonCombinedKind)(-3);

        /// <summary>
        /// Binding over LessonGrid, created in the Load handler. Handlers read the selection
        /// through it and add, replace or remove rows through it rather than touching the grid
        /// directly.
        /// </summary>
        IGridViewBind<ViewLesson> viewBind;

        private System.ComponentModel.IContainer components = null;
        protected ToolStrip MainTs;
        protected ToolStripButton EditTs;
        protected ToolStripButton DeleteTs;
        private DataGridView LessonGrid;
        private ToolStripSeparator toolStripSeparator1;
        private WhereEdit QueryUc;
        private TextBox ClassroomTbx;
        private TextBox TeacherTbx;
        private Button ClassroomSltBtn;
        private Button TeacherSltBtn;
        private Label label6;
        private Label label5;
        private TextBox SquadTbx;
        private Button SquadSltBtn;
        private Label label2;
        private Button SubjectSltBtn;
        private Label label1;
        private TextBox SubjectTbx;
        private Label label3;
        private ComboBox LessonCombinedKindCb;
        private ToolStripDropDownButton AddTs;
        private ToolStripMenuItem AddStandardTs;
        private ToolStripMenuItem AddAssemblageTs;
        private ToolStripMenuItem AddOddEvenWeekTs;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ImportOddEvenWeekTs;

        public LessonMngFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Edit needs exactly one selected row. Delete is enabled only when the current row has
        /// GradeLessonId 0, because lessons with a grade lesson id are never deleted from this
        /// screen.
        /// </summary>
        protected void UpdateToolbarState()
        {
            EditTs.Enabled = viewBind.IsOnlyOneSelect;
            // With several rows selected, only the current row is checked here, so DeleteTs_Click
            // filters the whole selection again before deleting.
            DeleteTs.Enabled = viewBind.HasSelected && viewBind.Current.Value.GradeLessonId == 0;
        }

        private void LessonMngFm_Load(object sender, EventArgs e)
        {
            // Adding an alternating-week lesson is offered only when the solution recycles on a
            // one-week cycle.
            AddOddEvenWeekTs.Enabled = VC4WinFmApp.SolutionEngine.Solution.RecycleMode == TimeRecycleMode.SingleWeek;
            // The binding is built after the grid exists and before the first query, because
            // QueryUc_Query and UpdateToolbarState both use it.
            viewBind = new GridViewBind<ViewLesson>(this.LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // The combo items pair a lesson kind with its display text, and QueryUc_Query reads
            // the selected key back from them.
            List<KeyText<LessonCombinedKind>> kindItems = new List<KeyText<LessonCombinedKind>>();
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = KindAll, Text = "只看周上课课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = KindFromGradeLesson, Text = "只看教室替换课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = KindNotFromGradeLesson, Text = "只看排版课课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = LessonCombinedKind.Standard, Text = "只看常规课课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = LessonCombinedKind.MultiResource, Text = "只看合班课课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = LessonCombinedKind.Assemblage, Text = "只看条件合班课课程" });
            kindItems.Add(new KeyText<LessonCombinedKind>() { Key = LessonCombinedKind.OddEvenWeek, Text = "只看单周双周课课程" });

            // The data source must be set before the first query runs, because QueryUc_Query
            // dereferences SelectedItem without a null check.
            LessonCombinedKindCb.DataSource = kindItems;
            
            // The grid starts empty until this first query runs.
            this.QueryUc.DoQuery();
            // The instance is not stored. It is only constructed with this form and the client
            // application configuration.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void LessonGrid_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no current row does nothing. Otherwise it goes through the Edit
            // button.
            if (viewBind.Current != null)
            {
                ExWinFm.ControlClick(this.EditTs);
            }
        }

        private void AddAssemblageTs_Click(object sender, EventArgs e)
        {
            // The editor is created with no lesson, so it starts empty for a new assemblage
            // lesson.
            LessonEditFm_Assemblage_1 fm = new LessonEditFm_Assemblage_1();

            // Rows the editor creates are appended to the grid.
            fm.LessonAdded += (sender1, e1) =>
            {
                viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
            };
            // Rows the editor saves replace the current grid row.
            fm.LessonModified += (sender1, e1) =>
            {
                viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
            };
            // ShowDialog blocks until the editor closes, and the handlers above run during that
            // time, changing the grid behind the dialog.
            fm.ShowDialog();

            // The selection may have changed while the dialog was open, so the toolbar is
            // refreshed afterwards.
            UpdateToolbarState();
        }

        private void AddStandardTs_Click(object sender, EventArgs e)
        {
            // Same wiring as the assemblage editor: created lessons are appended and saved ones
            // replace the current row.
            LessonEditFm_Standard fm = new LessonEditFm_Standard();

            fm.LessonAdded += (sender1, e1) =>
            {
                viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
            };
            fm.LessonModified += (sender1, e1) =>
            {
                viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
            };
            fm.ShowDialog();

            UpdateToolbarState();
        }

        private void AddOddEvenWeekTs_Click(object sender, EventArgs e)
        {
            // The editor is created with no lesson, for a new alternating-week lesson. The menu
            // item is disabled on load unless the solution uses the single-week recycle mode.
            LessonEditFm_OddEvenWeek_1 fm = new LessonEditFm_OddEvenWeek_1();
            // This editor exposes its handlers through Get/Set accessors rather than events, so
            // the existing delegate is read, combined with the new one and written back.
            fm.SetLessonAdded(fm.GetLessonAdded() + new EventHandler<EventArgs<EnVCLesson>>((sender1, e1) =>
            {
                viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
            }));
            fm.SetLessonModified(fm.GetLessonModified() + new EventHandler<EventArgs<EnVCLesson>>((sender1, e1) =>
            {
                viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
            }));
            fm.ShowDialog();

            UpdateToolbarState();
        }

        private void EditTs_Click(object sender, EventArgs e)
        {
            // Current is dereferenced without a check. The Edit button is enabled only when
            // exactly one row is selected, and a double-click reaches this method only when
            // Current is not null.
            EnVCLesson lesson = viewBind.Current.Value;

            // Lessons with a grade lesson id always open in the grade editor, whatever their
            // combined kind.
            if (lesson.GradeLessonId > 0)
            {
                LessonEditFm_GradeLsn fm = new LessonEditFm_GradeLsn();
                // This editor reports only LessonSaved, so a grade lesson edit can replace the
                // current row but never appends a new one.
                fm.SetSourceLesson(viewBind.Current.Value);
                fm.LessonSaved += (sender1, e1) =>
                {
                    viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
                };
                fm.ShowDialog();
            }
            else
            {
                // Ordinary and 联排课 lessons share the standard editor. Kinds not matched by any
                // branch below open no editor.
                if (lesson.CombinedKind == LessonCombinedKind.Standard || lesson.CombinedKind == LessonCombinedKind.MultiResource)
                {
                    LessonEditFm_Standard fm = new LessonEditFm_Standard();
                    // The standard editor can still raise LessonAdded while editing an existing
                    // lesson, and such lessons are appended as new rows.
                    fm.SetInitialLesson(viewBind.Current.Value);
                    fm.LessonAdded += (sender1, e1) =>
                    {
                        viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
                    };
                    fm.LessonModified += (sender1, e1) =>
                    {
                        viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
                    };
                    fm.ShowDialog();
                }
                else if (lesson.CombinedKind == LessonCombinedKind.Assemblage)
                {
                    LessonEditFm_Assemblage_1 fm = new LessonEditFm_Assemblage_1();
                    // Unlike the other editors, this one receives the lesson through a property
                    // instead of a setter method.
                    fm.Lesson = viewBind.Current.Value;
                    fm.LessonAdded += (sender1, e1) =>
                    {
                        viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
                    };
                    fm.LessonModified += (sender1, e1) =>
                    {
                        viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
                    };
                    fm.ShowDialog();
                }
                else if (lesson.CombinedKind == LessonCombinedKind.OddEvenWeek)
                {
                    LessonEditFm_OddEvenWeek_1 fm = new LessonEditFm_OddEvenWeek_1();
                    // The odd/even editor takes the lesson through SetLesson and gets the same
                    // combined-handler wiring as in AddOddEvenWeekTs_Click.
                    fm.SetLesson(viewBind.Current.Value);
                    fm.SetLessonAdded(fm.GetLessonAdded() + new EventHandler<EventArgs<EnVCLesson>>((sender1, e1) =>
                    {
                        viewBind.Add(ViewBuilder.BuilderViewLesson(e1.Value));
                    }));
                    fm.SetLessonModified(fm.GetLessonModified() + new EventHandler<EventArgs<EnVCLesson>>((sender1, e1) =>
                    {
                        viewBind.Current = ViewBuilder.BuilderViewLesson(e1.Value);
                    }));
                    fm.ShowDialog();
                }
            }
        }

        private void DeleteTs_Click(object sender, EventArgs e)
        {
            // Selected lessons that carry a grade lesson id are dropped, so the confirmation count
            // covers only the lessons that will actually be deleted.
            IList<ViewLesson> selects = viewBind.SelectedObjects;
            if (selects != null)
            {
                // The filtered list replaces selects, so the engine calls and viewBind.Remove
                // below both see only lessons with GradeLessonId 0. For example, with 5 rows
                // selected and 2 of them carrying a grade lesson id, the prompt counts 3.
                selects = selects.Where(r => r.Value.GradeLessonId == 0).ToList();
            }

            // If nothing deletable remains, the method returns without asking for confirmation.
            if (selects == null || selects.Count == 0) return;
            // The prompt joins the count with ProgrameConfirmStr. Cancelling leaves both the
            // engine and the grid unchanged.
            if (VC4WinFmApp.Confirm("确定要删除选中的" + selects.Count + VC4WinFmApp.ProgrameConfirmStr))
            {
                foreach (ViewLesson view in selects)
                {
                    // Every lesson is deleted through the engine first, and then the matching rows
                    // are removed from the grid in one call.
                    VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(view.Value);
                }
                // Rows are removed only after every engine delete call has returned.
                viewBind.Remove(selects);
                UpdateToolbarState();
            }
        }

        private void LessonGrid_SelectionChanged(object sender, EventArgs e)
        {
            UpdateToolbarState();
        }

        private void SquadSltBtn_Click(object sender, EventArgs e)
        {
            // The selector returns Key false when the user cancels, and the previous filter is
            // then kept. When Key is true, a null Value clears the filter, and the Tag holds the
            // entity that QueryUc_Query reads.
            KeyValue<bool, EnVCSquad> sltsquad = EntitySelectors.SelectSquad(null, EntityTreeTarget.LessonEdit,
                                                                          this.SquadTbx.Tag as EnVCSquad, true);
            if (sltsquad.Key)
            {
                this.SquadTbx.Tag = sltsquad.Value;
                this.SquadTbx.Text = sltsquad.Value == null ? null : sltsquad.Value.Name;
            }
        }

        private void SubjectSltBtn_Click(object sender, EventArgs e)
        {
            // Same Key/Value contract as the squad selector. The subject selector takes no tree
            // target argument.
            KeyValue<bool, EnVCSubject> sltsubject = EntitySelectors.SelectSubject(null,
                                                                                 this.SubjectTbx.Tag as EnVCSubject,
                                                                                 true);
            if (sltsubject.Key)
            {
                this.SubjectTbx.Tag = sltsubject.Value;
                this.SubjectTbx.Text = sltsubject.Value == null ? null : sltsubject.Value.Name;
            }
        }

        private void TeacherSltBtn_Click(object sender, EventArgs e)
        {
            // Same Key/Value contract as the squad selector, with an extra null argument before
            // the current teacher.
            KeyValue<bool, EnVCTeacher> sltteacher = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit,
                                                                                 null, this.TeacherTbx.Tag as EnVCTeacher,
                                                                                 true);
            if (sltteacher.Key)
            {
                this.TeacherTbx.Tag = sltteacher.Value;
                this.TeacherTbx.Text = sltteacher.Value == null ? null : sltteacher.Value.Name;
            }
        }

        private void ClassroomSltBtn_Click(object sender, EventArgs e)
        {
            // Same Key/Value contract as the squad selector.
            KeyValue<bool, EnVCClassroom> sltclassroom = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit,
                                                                                       this.ClassroomTbx.Tag as EnVCClassroom,
                                                                                       true);
            if (sltclassroom.Key)
            {
                this.ClassroomTbx.Tag = sltclassroom.Value;
                this.ClassroomTbx.Text = sltclassroom.Value == null ? null : sltclassroom.Value.Name;
            }
        }

        private void QueryUc_Query(object sender, WhereEventArgs e)
        {
            // Kind filtering comes first, then the entity filters. Each filter narrows the
            // previous sequence, so all of them must match.
            KeyText<LessonCombinedKind> kindKt = this.LessonCombinedKindCb.SelectedItem as KeyText<LessonCombinedKind>;

            // Starts from the engine's full lesson list on every query, so earlier filtering never
            // carries over.
            IEnumerable<EnVCLesson> enlessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
            // The three negative keys skip the combined-kind test. KindAll (-1) matches neither
            // this test nor the chain below, so all lessons pass. KindFromGradeLesson (-2) is
            // filtered only here, because -2 is neither -3 nor non-negative.
            if (kindKt.Key == KindFromGradeLesson)
            {
                enlessons = enlessons.Where(r => r.GradeLessonId > 0);
            }
            // KindNotFromGradeLesson keeps every lesson without a grade lesson id, whatever its combined kind. Any
            // other non-negative key also requires the combined kind to equal that key.
            if (kindKt.Key == KindNotFromGradeLesson)
            {
                enlessons = enlessons.Where(r => r.GradeLessonId == 0);
            }
            else if (kindKt.Key >= 0)
            {
                // The three sentinel keys are negative, so only the real kinds added to the combo
                // reach this branch. For example, Assemblage keeps lessons with GradeLessonId 0
                // and CombinedKind Assemblage.
                enlessons = enlessons.Where(r => r.GradeLessonId == 0).Where(r => r.CombinedKind == kindKt.Key);
            }


            // A null Tag, either never set or cleared through a selector, applies no filter for
            // that entity.
            EnVCSquad squd = this.SquadTbx.Tag as EnVCSquad;
            EnVCSubject subj = this.SubjectTbx.Tag as EnVCSubject;
            EnVCTeacher teac = this.TeacherTbx.Tag as EnVCTeacher;
            EnVCClassroom clss = this.ClassroomTbx.Tag as EnVCClassroom;

            // A lesson matches an entity when it is either the primary id or appears in the
            // matching Ex…IdList. For example, a lesson with Squad1Id 3 and ExSquadIdList [7]
            // matches both squad 3 and squad 7.
            if (squd != null)
            {
                enlessons = enlessons.Where(r => r.Squad1Id == squd.AutoId || r.ExSquadIdList.Contains(squd.AutoId));
            }
            if (subj != null)
            {
                enlessons = enlessons.Where(r => r.Subject1Id == subj.AutoId || r.ExSubjectIdList.Contains(subj.AutoId));
            }
            if (teac != null)
            {
                enlessons = enlessons.Where(r => r.Teacher1Id == teac.AutoId || r.ExTeacherIdList.Contains(teac.AutoId));
            }
            if (clss != null)
            {
                enlessons = enlessons.Where(r => r.Classroom1Id == clss.AutoId || r.ExClassroomIdList.Contains(clss.AutoId));
            }

            // The filtered sequence is lazy, so the lesson list is read and filtered here, while
            // the views are built.
            List<ViewLesson> views = new List<ViewLesson>();
            // The filter lambdas capture the local entities and kindKt, and they are evaluated
            // only here.
            foreach (EnVCLesson en in enlessons)
            {
                views.Add(ViewBuilder.BuilderViewLesson(en));
            }
            // The solution name and suffix are passed to the grid binding together with the rows.
            viewBind.Binding(views.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "_年级课程表_");
            // Rebinding replaces the rows, so the Edit and Delete states are recalculated against
            // the new selection.
            this.UpdateToolbarState();
        }

        private void ImportOddEvenWeekTs_Click(object sender, EventArgs e)
        {
            // The import dialog works on its own and reports no lessons back to this form, which
            // is why the grid is refreshed afterwards.
            CalnoVia.MINEREX4.ClientUI.S2_LessonMng.Import.OddEvenWeekLsnImportFm fm = new CalnoVia.MINEREX4.ClientUI.S2_LessonMng.Import.OddEvenWeekLsnImportFm();
            fm.ShowDialog();

            // An import can add many lessons at once, so the whole list is queried again rather
            // than adding rows one by one. Passing null arguments is acceptable because the
            // handler does not use them.
            QueryUc_Query(null, null);
        }

        /// <summary>
        /// Disposes the designer container when disposing from code, then the base form, which
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The query panel is docked at the top and holds the kind combo plus
        /// four read-only, non-tab-stop text boxes, so filters change only through their selector
        /// buttons. The toolbar sits below it, and a read-only, full-row-select grid fills the
        /// rest. The grid is added to Controls first, so it docks last and takes only the space the
        /// other two leave. All toolbar, grid, selector, query and load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainTs = new ToolStrip();
            this.AddTs = new ToolStripDropDownButton();
            this.AddStandardTs = new ToolStripMenuItem();
            this.AddAssemblageTs = new ToolStripMenuItem();
            this.AddOddEvenWeekTs = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.EditTs = new ToolStripButton();
            this.DeleteTs = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ImportOddEvenWeekTs = new ToolStripButton();
            this.LessonGrid = new DataGridView();
            this.QueryUc = new WhereEdit();
            this.label3 = new Label();
            this.LessonCombinedKindCb = new ComboBox();
            this.ClassroomTbx = new TextBox();
            this.TeacherTbx = new TextBox();
            this.ClassroomSltBtn = new Button();
            this.TeacherSltBtn = new Button();
            this.label6 = new Label();
            this.label5 = new Label();
            this.SquadTbx = new TextBox();
            this.SquadSltBtn = new Button();
            this.label2 = new Label();
            this.SubjectSltBtn = new Button();
            this.label1 = new Label();
            this.SubjectTbx = new TextBox();
            this.MainTs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).BeginInit();
            this.QueryUc.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new ToolStripItem[] {
            this.AddTs,
            this.toolStripSeparator1,
            this.EditTs,
            this.DeleteTs,
            this.toolStripSeparator2,
            this.ImportOddEvenWeekTs});
            this.MainTs.Location = new Point(0, 135);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new Size(632, 25);
            this.MainTs.TabIndex = 0;
            // 
            // AddTs
            // 
            this.AddTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.AddTs.DropDownItems.AddRange(new ToolStripItem[] {
            this.AddStandardTs,
            this.AddAssemblageTs,
            this.AddOddEvenWeekTs});
            this.AddTs.ImageTransparentColor = Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new Size(78, 22);
            // 
            // AddStandardTs
            // 
            this.AddStandardTs.Name = "AddStandardTs";
            this.AddStandardTs.Size = new Size(178, 22);
            this.AddStandardTs.Click += new EventHandler(this.AddStandardTs_Click);
            // 
            // AddAssemblageTs
            // 
            this.AddAssemblageTs.Name = "AddAssemblageTs";
            this.AddAssemblageTs.Size = new Size(178, 22);
            this.AddAssemblageTs.Click += new EventHandler(this.AddAssemblageTs_Click);
            // 
            // AddOddEvenWeekTs
            // 
            this.AddOddEvenWeekTs.Name = "AddOddEvenWeekTs";
            this.AddOddEvenWeekTs.Size = new Size(178, 22);
            this.AddOddEvenWeekTs.Click += new EventHandler(this.AddOddEvenWeekTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // EditTs
            // 
            this.EditTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.EditTs.ImageTransparentColor = Color.Magenta;
            this.EditTs.Name = "EditTs";
            this.EditTs.Size = new Size(33, 22);
            this.EditTs.Click += new EventHandler(this.EditTs_Click);
            // 
            // DeleteTs
            // 
            this.DeleteTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.DeleteTs.ImageTransparentColor = Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new Size(33, 22);
            this.DeleteTs.Click += new EventHandler(this.DeleteTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // ImportOddEvenWeekTs
            // 
            this.ImportOddEvenWeekTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ImportOddEvenWeekTs.ImageTransparentColor = Color.Magenta;
            this.ImportOddEvenWeekTs.Name = "ImportOddEvenWeekTs";
            this.ImportOddEvenWeekTs.Size = new Size(123, 22);
            this.ImportOddEvenWeekTs.Click += new EventHandler(this.ImportOddEvenWeekTs_Click);
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            this.LessonGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonGrid.Dock = DockStyle.Fill;
            this.LessonGrid.Location = new Point(0, 160);
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            this.LessonGrid.RowTemplate.Height = 23;
            this.LessonGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.LessonGrid.Size = new Size(632, 258);
            this.LessonGrid.TabIndex = 1;
            this.LessonGrid.SelectionChanged += new EventHandler(this.LessonGrid_SelectionChanged);
            this.LessonGrid.DoubleClick += new EventHandler(this.LessonGrid_DoubleClick);
            // 
            // QueryUc
            // 
            this.QueryUc.BorderStyle = BorderStyle.FixedSingle;
            this.QueryUc.Controls.Add(this.label3);
            this.QueryUc.Controls.Add(this.LessonCombinedKindCb);
            this.QueryUc.Controls.Add(this.ClassroomTbx);
            this.QueryUc.Controls.Add(this.TeacherTbx);
            this.QueryUc.Controls.Add(this.ClassroomSltBtn);
            this.QueryUc.Controls.Add(this.TeacherSltBtn);
            this.QueryUc.Controls.Add(this.label6);
            this.QueryUc.Controls.Add(this.label5);
            this.QueryUc.Controls.Add(this.SquadTbx);
            this.QueryUc.Controls.Add(this.SquadSltBtn);
            this.QueryUc.Controls.Add(this.label2);
            this.QueryUc.Controls.Add(this.SubjectSltBtn);
            this.QueryUc.Controls.Add(this.label1);
            this.QueryUc.Controls.Add(this.SubjectTbx);
            this.QueryUc.DefaultResults = 500;
            this.QueryUc.Dock = DockStyle.Top;
            this.QueryUc.Location = new Point(0, 0);
            this.QueryUc.Name = "QueryUc";
            this.QueryUc.Padding = new Padding(1);
            this.QueryUc.QuerySleep = 500;
            this.QueryUc.Size = new Size(632, 135);
            this.QueryUc.TabIndex = 2;
            this.QueryUc.Query += new EventHandler<WhereEventArgs>(this.QueryUc_Query);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(18, 49);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 105;
            // 
            // LessonCombinedKindCb
            // 
            this.LessonCombinedKindCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.LessonCombinedKindCb.FormattingEnabled = true;
            this.LessonCombinedKindCb.Location = new Point(89, 45);
            this.LessonCombinedKindCb.Name = "LessonCombinedKindCb";
            this.LessonCombinedKindCb.Size = new Size(135, 20);
            this.LessonCombinedKindCb.TabIndex = 0;
            // 
            // ClassroomTbx
            // 
            this.ClassroomTbx.BackColor = SystemColors.Window;
            this.ClassroomTbx.Location = new Point(376, 98);
            this.ClassroomTbx.Name = "ClassroomTbx";
            this.ClassroomTbx.ReadOnly = true;
            this.ClassroomTbx.Size = new Size(135, 21);
            this.ClassroomTbx.TabIndex = 100;
            this.ClassroomTbx.TabStop = false;
            // 
            // TeacherTbx
            // 
            this.TeacherTbx.BackColor = SystemColors.Window;
            this.TeacherTbx.Location = new Point(376, 71);
            this.TeacherTbx.Name = "TeacherTbx";
            this.TeacherTbx.ReadOnly = true;
            this.TeacherTbx.Size = new Size(135, 21);
            this.TeacherTbx.TabIndex = 98;
            this.TeacherTbx.TabStop = false;
            // 
            // ClassroomSltBtn
            // 
            this.ClassroomSltBtn.Location = new Point(517, 98);
            this.ClassroomSltBtn.Name = "ClassroomSltBtn";
            this.ClassroomSltBtn.Size = new Size(29, 21);
            this.ClassroomSltBtn.TabIndex = 4;
            this.ClassroomSltBtn.UseVisualStyleBackColor = true;
            this.ClassroomSltBtn.Click += new EventHandler(this.ClassroomSltBtn_Click);
            // 
            // TeacherSltBtn
            // 
            this.TeacherSltBtn.Location = new Point(517, 71);
            this.TeacherSltBtn.Name = "TeacherSltBtn";
            this.TeacherSltBtn.Size = new Size(29, 21);
            this.TeacherSltBtn.TabIndex = 3;
            this.TeacherSltBtn.UseVisualStyleBackColor = true;
            this.TeacherSltBtn.Click += new EventHandler(this.TeacherSltBtn_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(305, 102);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 103;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(329, 74);
            this.label5.Name = "label5";
            this.label5.Size = new Size(41, 12);
            this.label5.TabIndex = 102;
            // 
            // SquadTbx
            // 
            this.SquadTbx.BackColor = SystemColors.Window;
            this.SquadTbx.Location = new Point(89, 71);
            this.SquadTbx.Name = "SquadTbx";
            this.SquadTbx.ReadOnly = true;
            this.SquadTbx.Size = new Size(135, 21);
            this.SquadTbx.TabIndex = 92;
            this.SquadTbx.TabStop = false;
            // 
            // SquadSltBtn
            // 
            this.SquadSltBtn.Location = new Point(230, 71);
            this.SquadSltBtn.Name = "SquadSltBtn";
            this.SquadSltBtn.Size = new Size(29, 21);
            this.SquadSltBtn.TabIndex = 1;
            this.SquadSltBtn.UseVisualStyleBackColor = true;
            this.SquadSltBtn.Click += new EventHandler(this.SquadSltBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(42, 75);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 97;
            // 
            // SubjectSltBtn
            // 
            this.SubjectSltBtn.Location = new Point(230, 98);
            this.SubjectSltBtn.Name = "SubjectSltBtn";
            this.SubjectSltBtn.Size = new Size(29, 21);
            this.SubjectSltBtn.TabIndex = 2;
            this.SubjectSltBtn.UseVisualStyleBackColor = true;
            this.SubjectSltBtn.Click += new EventHandler(this.SubjectSltBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(42, 102);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 96;
            // 
            // SubjectTbx
            // 
            this.SubjectTbx.BackColor = SystemColors.Window;
            this.SubjectTbx.Location = new Point(89, 98);
            this.SubjectTbx.Name = "SubjectTbx";
            this.SubjectTbx.ReadOnly = true;
            this.SubjectTbx.Size = new Size(135, 21);
            this.SubjectTbx.TabIndex = 94;
            this.SubjectTbx.TabStop = false;
            // 
            // LessonMngFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(632, 418);
            this.Controls.Add(this.LessonGrid);
            this.Controls.Add(this.MainTs);
            this.Controls.Add(this.QueryUc);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(640, 445);
            this.Name = "LessonMngFm";
            this.Load += new EventHandler(this.LessonMngFm_Load);
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LessonGrid)).EndInit();
            this.QueryUc.ResumeLayout(false);
            this.QueryUc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
