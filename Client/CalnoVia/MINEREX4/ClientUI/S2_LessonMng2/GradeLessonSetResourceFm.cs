/*
 * Builds a form for assigning teachers and classrooms to lessons, with one grid of lesson rows and
 * two trees over the same rows. Load wires the query panels, fills the grade and subject combos,
 * and creates grid binders for lessons, teachers and classrooms. It then builds LessonList and
 * sorts it, and builds both trees, whose leaf nodes are tagged with rows from that list, so the
 * list must exist before the trees. After that it loads the teacher tree, filters lessons, runs
 * both queries and syncs the current selection. autoCheck stays true until the end of Load, and
 * isLoad becomes true only after all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Pub;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    internal partial class GradeLessonSetResourceFm : Form
    {
        /// <summary>
        /// Holds the rows shown in the grid and looked up by both trees. It is replaced with a new
        /// sorted list at the end of BuildLessonRows, so any reference taken before that point
        /// points at the unsorted list.
        /// </summary>
        private IList<ViewLessonAtSetResource> LessonList;
        private GridViewBind<ViewLessonAtSetResource> LessonGridBind;
        private IGridViewBind<EnVCTeacher> TeacherGridBind;
        private IGridViewBind<EnVCClassroom> ClassroomGridBind;
        private System.ComponentModel.IContainer DesignContainer;
        private SplitContainer splitContainer1;
        private ExDataGridView LessonGrid;
        private Panel panel3;
        private ComboBox GradeCb;
        private Label label5;
        private ComboBox SubjectCb;
        private Label label3;
        private TabControl ResourceTc;
        private TabPage TeacherGridTp;
        private ExDataGridView TeacherGrid;
        private Button SetBtn_TchGrid;
        private StatusStrip statusStrip2;
        private ToolStripStatusLabel TeacherActCountSi;
        private NameQueryPanel_Tch NameQueryUc_Tch;
        private TabPage tabPage4;
        private Button SetBtn_Cls;
        private ExDataGridView ClassroomGrid;
        private NameQueryPanel NameQueryUc_Cls;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private TabPage TeacherTreeTp;
        private Button SetBtn_TchTree;
        protected Button SaveBtn;
        private TreeViewEnhanced TeacherTv;
        protected ToolStrip MainTs;
        protected ToolStripButton SltTeacherTs;
        private ToolStripButton SltClassroomTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton ImportExportTs;
        private ToolStripMenuItem ExportTemplateTs;
        private ToolStripMenuItem ExportTs;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ImportTs;
        private TabControl LessonTc;
        private TabPage GridTp;
        private TabPage SquadSubjectTp;
        private TreeViewEnhanced SquadSubjectTree;
        private ToolStrip SquadSubjectTreeTs;
        private ToolStripButton SquadSubjectTreeExpandTx;
        private ToolStripButton SquadSubjectTreeCollapseTs;
        private TabPage SubjectSquadTp;
        private TreeViewEnhanced SubjectSquadTree;
        private ToolStrip SubjectSquadTreeTs;
        private ToolStripButton SubjectSquadTreeExpandTx;
        private ToolStripButton SubjectSquadTreeCollapseTs;
        private ToolStrip TreeTs;
        private ToolStripButton TreeExpandTx;
        private ToolStripButton TreeCollapseTs;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox FindItemTb;
        private ToolStripButton FindItemNextTs;
        private ToolStripButton RandomTeacherTs;
        /// <summary>
        /// Static, so it is shared by every instance of the form. It is set to GetLessonResourceKey
        /// the first time BuildLessonRows runs and reused after that.
        /// </summary>
        private static PKFunc<ViewLessonAtSetResource, string> LessonSortKey;
        private static PKFunc<ViewLessonAtSetResource, bool> LessonMatchFilter;
        private DataGridViewTextBoxColumn 年级;
        private DataGridViewTextBoxColumn 科目;
        private DataGridViewTextBoxColumn 班级;
        private DataGridViewTextBoxColumn 教师;
        private DataGridViewTextBoxColumn 教学场所;
        private DataGridViewCheckBoxColumn 已修改;
        private DataGridViewTextBoxColumn 教室序号;
        private DataGridViewTextBoxColumn 教室名称;
        private DataGridViewTextBoxColumn 教室类型;
        private DataGridViewCheckBoxColumn 选择;
        private DataGridViewTextBoxColumn 教师序号;
        private DataGridViewTextBoxColumn 教师姓名;
        private DataGridViewTextBoxColumn 主授科目;
        private System.ComponentModel.IContainer components;
        private static PKFunc<ViewLessonAtSetResource, bool> LessonCheckFilter;
        private EnVCTeacher currentTeacher;
        /// <summary>
        /// Becomes true only as the last step of Load.
        /// </summary>
        private bool isLoad = false;
        /// <summary>
        /// True from the constructor until near the end of Load, then false.
        /// </summary>
        private bool autoCheck;
        private bool reflashThis;//本界面需要跟刷LessonGridBind
        private bool isAddTeacher;
        private bool isSearchTeacher;
        private EnVCTeacher removeTeacher;

        public GradeLessonSetResourceFm()
        {
            // Set before InitializeComponent so the flag is already true while the designer code
            // runs.
            autoCheck = true;
            InitializeComponent();
        }

        private void GradeLessonSetResourceFm_Load(object sender, EventArgs e)
        {
            autoCheck = true;

            NameQueryUc_Tch.Query += RefreshTeacherList;
            NameQueryUc_Cls.Query += RefreshClassroomList;

            BindFilterCombos();

            // All three binders use the same user config and Excel binding from VCClientAppCommon.
            LessonGridBind = new GridViewBind<ViewLessonAtSetResource>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            LessonGridBind.SelectionChanged += gridViewBind_ViewLessonAtSetResource_SelectionChanged;

            TeacherGridBind = new GridViewBind<EnVCTeacher>(TeacherGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            ClassroomGridBind = new GridViewBind<EnVCClassroom>(ClassroomGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // Must run before BuildResourceTrees, because every tree leaf looks up its row in
            // LessonList and the build throws if a row is missing.
            BuildLessonRows();
            BuildResourceTrees();

            LoadTeacherTree();
            FilterLessons();

            NameQueryUc_Tch.RunQuery();
            NameQueryUc_Cls.RunQuery();

            // Called directly with null arguments so the panes match whatever row is selected
            // after loading, even though no selection event has fired yet.
            gridViewBind_ViewLessonAtSetResource_SelectionChanged(null, null);

            // Cleared only after the initial load calls above have run.
            autoCheck = false;

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

            // Marks the load as complete once every step above has run.
            isLoad = true;
        }

        #region 操作班级

        #region 筛选控件

        /// <summary>
        /// Index 0 of each combo is a placeholder. For subjects, "无" is inserted first and then
        /// "全部" goes in front of it, so the order is 全部, 无, then the real subjects.
        /// </summary>
        private void BindFilterCombos()
        {
            var ilist_x = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            ilist_x.Insert(0, new EnVCGrade() { Name = "全部" });
            GradeCb.DataSource = ilist_x;

            var slist_kmlb = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            slist_kmlb.Insert(0, new EnVCSubject() { Name = "无" });
            slist_kmlb.Insert(0, new EnVCSubject() { Name = "全部" });
            SubjectCb.DataSource = slist_kmlb;
        }

        #endregion

        #region 加载班级

        /// <summary>
        /// 第一次加载LessonGrid，加载整个
        /// </summary>
        private void BuildLessonRows()
        {
            // Squad rows are added first and lesson rows after them. The whole list is re-sorted
            // at the end, so the order of insertion does not decide the final order.
            LessonList = new List<ViewLessonAtSetResource>();

            // One shared "无" subject instance is used for every squad row. Because it is never
            // given an id, it matches the "无" entries the trees create.
            EnVCSubject kmall = new EnVCSubject() { Name = "无" };

            var vclist = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager();

            foreach (var squad in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad().ToList().OrderBy(s => s.Name))
            {
                // Finds this squad's manager entry by squad id. If there is no entry, the teacher
                // is null and Teacher1Id stays 0.
                var kp = vclist.FirstOrDefault(s => s.Key.AutoId == squad.AutoId);

                EnVCTeacher tch = kp == null ? null : kp.Value;

                var vlsn = new ViewLessonAtSetResource
                {
                    Value = new EnVCLesson()
                    {
                        Teacher1Id = tch == null ? 0 : tch.AutoId,
                    },
                    Grade = squad.GradeId == 0 ? null : new EnVCGrade { AutoId = squad.GradeId, Name = squad.GradeName },
                    Subject = kmall,
                    Squad = squad,
                    AtEditTeacher = tch
                };

                LessonList.Add(vlsn);
            }

            // Only lessons with AssemblageId == 0 are kept; one lesson may expand into several
            // rows.
            foreach (EnVCLesson lsn in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(s => s.AssemblageId == 0))//只留下非标课的 一对多的课
            {
                var lls = ViewLessonAtSetResource.FromLesson(lsn);
                foreach (var ll in lls)
                    LessonList.Add(ll);
            }

            // Lazy one-time setup of the static sort key. Later builds, from this form or any
            // other instance, reuse the same delegate.
            if (LessonSortKey == null)
                LessonSortKey = GetLessonResourceKey;
            LessonList = LessonList.OrderBy(LessonSortKey).ToList();
        }

        /// <summary>
        /// 刷新科目/班级树
        /// </summary>
        private void BuildResourceTrees()
        {
            //已选择的班级科目树

            SquadSubjectTree.Nodes.Clear();
            SubjectSquadTree.Nodes.Clear();

            // Both trees are hidden while their nodes are cleared and rebuilt, and shown again at
            // the end.
            SquadSubjectTree.Visible = false;
            SubjectSquadTree.Visible = false;

            var aSquadList = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSquad().OrderBy(s => s.Name).ToList();
            var aGradeList = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListGrade().OrderBy(s => s.Name).ToList();
            // Uses the same AssemblageId == 0 filter as BuildLessonRows, so trees and rows
            // describe the same lessons.
            var aLessonList = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(s => s.AssemblageId == 0).ToList().OrderBy(lsn => lsn.Name).ToList();

            var aSubjectList = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().OrderBy(s => s.Name).ToList();

            foreach (var grade in aGradeList)
            {
                TreeNode gradenode = new TreeNode()
                {
                    Text = grade.Name,
                    Tag = grade,
                };
                SquadSubjectTree.Nodes.Add(gradenode);

                TreeNode gradenode1 = new TreeNode()
                {
                    Text = grade.Name,
                    Tag = grade,
                };
                SubjectSquadTree.Nodes.Add(gradenode1);

                var cgsquads = aSquadList.Where(cg => cg.GradeId == grade.AutoId);

                foreach (var squad in cgsquads)
                {
                    // Collects this squad's subject ids from its lessons. Duplicates are harmless,
                    // because the filter on the next line yields each subject once. For example,
                    // lessons with subjects 3, 3 and 7 give the subjects 无, 3 and 7, in the name
                    // order of aSubjectList.
                    var subjectids = aLessonList.Where(lsn => lsn.Squad1Id == squad.AutoId).Select(s => s.Subject1Id).ToList();

                    var subjects = aSubjectList.Where(s => subjectids.Contains(s.AutoId)).ToList();
                    // "无" is always the first leaf, and its row is the squad row created in
                    // BuildLessonRows.
                    subjects.Insert(0, new EnVCSubject() { Name = "无" });

                    TreeNode squadnode = new TreeNode()
                    {
                        Text = squad.Name,
                        Tag = squad,
                    };
                    gradenode.Nodes.Add(squadnode);

                    foreach (var subject in subjects)
                    {
                        // Each subject leaf needs a row for this subject and squad, matched by id
                        // (the "无" subject has id 0); if none is found, the build stops with an exception.
                        var vv = LessonList.Where(v => v.Subject != null && v.Subject.AutoId == subject.AutoId && v.Squad.AutoId == squad.AutoId).FirstOrDefault();

                        if (vv == null)
                            throw new Exception("");

                        // Leaf nodes carry only their row as Tag. RefreshTreeNodeTexts runs after
                        // both trees are fully built.
                        TreeNode subjectnode = new TreeNode()
                        {
                            Tag = vv,
                        };

                        squadnode.Nodes.Add(subjectnode);
                    }
                }

                // A fresh copy is made for each grade, so inserting "无" never changes
                // aSubjectList, which the squad loop of the next grade still reads.
                var kmsubjectlist = aSubjectList.ToList();
                kmsubjectlist.Insert(0, new EnVCSubject() { Name = "无" });//无

                foreach (var subject in kmsubjectlist)
                {
                    TreeNode subjectnode = new TreeNode()
                    {
                        Text = subject.Name,
                        Tag = subject,
                    };

                    List<EnVCSquad> csquads;

                    // The "无" entry lists every squad of the grade, since each squad has a "无"
                    // row. Any other subject lists only the squads of this grade that have a
                    // lesson with that subject.
                    if (subject.AutoId == 0)
                        csquads = aSquadList.Where(s => s.GradeId == grade.AutoId).ToList();
                    else
                    {
                        var squadids = aLessonList.Where(lsn => lsn.Subject1Id == subject.AutoId).Select(s => s.Squad1Id).Distinct().ToList();
                        csquads = aSquadList.Where(s => s.GradeId == grade.AutoId && squadids.Contains(s.AutoId)).ToList();
                    }

                    // A subject with no squads in this grade gets no node, so the subject-first
                    // tree can show fewer subjects than the combo does.
                    if (csquads.Count > 0)//点开是班级
                    {
                        gradenode1.Nodes.Add(subjectnode);

                        foreach (var squad in csquads)
                        {
                            // As in the first tree, the row is matched by subject and squad id.
                            var vv = LessonList.Where(v => v.Subject != null && v.Subject.AutoId == subject.AutoId && v.Squad.AutoId == squad.AutoId).FirstOrDefault();

                            if (vv == null)
                                throw new Exception("");
                            TreeNode squadnode = new TreeNode()
                            {
                                Tag = vv,
                            };

                            subjectnode.Nodes.Add(squadnode);
                        }
                    }
                }
            }

            // Runs only after both trees are complete, so it sees every node.
            RefreshTreeNodeTexts();

            // Each tree is fully expanded and its first grade node selected before it becomes
            // visible again. An empty tree stays without a selection.
            SquadSubjectTree.ExpandAll();
            if (SquadSubjectTree.Nodes != null && SquadSubjectTree.Nodes.Count > 0)
                SquadSubjectTree.SelectedNode = SquadSubjectTree.Nodes[0];
            SquadSubjectTree.Visible = true;

            SubjectSquadTree.ExpandAll();
            if (SubjectSquadTree.Nodes != null && SubjectSquadTree.Nodes.Count > 0)
                SubjectSquadTree.SelectedNode = SubjectSquadTree.Nodes[0];
            SubjectSquadTree.Visible = true;
        }
        #endregion
        #endregion
    }
}
