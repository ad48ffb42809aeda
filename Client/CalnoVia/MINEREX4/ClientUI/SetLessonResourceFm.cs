/*
 * Loads every class-lesson pairing into the in-memory list ilist_lessonAll and shows it three
 * ways: a filterable grid, a class→subject tree and a subject→class tree, whose leaf nodes hold
 * the same row objects as the list. The user assigns teachers and classrooms to those rows from a
 * teacher grid, a teacher tree, a classroom grid, picker dialogs, a random fill or an Excel
 * import. Each path sets AtEditTeacher or AtEditClassroom on the shared rows and then refreshes
 * the grid and the node texts, so all three views agree. Saving splits the modified rows into
 * class-manager pairs and lesson copies, sends them in that order, and on success rebuilds the
 * list, both trees and the grid. Load must finish first, because nearly every handler reads
 * ilist_lessonAll.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX5.SolutionEngine;

namespace CalnoVia.MINEREX4.ClientUI
{
	/// <summary>
	/// Dialog for assigning a teacher and a classroom to each class lesson. All edits stay in
	/// memory in ilist_lessonAll until they are saved.
	/// </summary>
	internal class SetLessonResourceFm : Form
	{
        /// <summary>
        /// Binder for the lesson grid. Its DataSource is the filtered subset of ilist_lessonAll,
        /// its Current row drives the teacher query panel, and its SelectedObjects receive grid-tab
        /// assignments.
        /// </summary>
        private GridViewBind<ViewLessonAtSetResource> _GridViewBind;
        /// <summary>
        /// Binder for the teacher grid. After each query, its list starts with a 未授权 entry with
        /// AutoId 0, which the assign and random-teacher handlers rely on.
        /// </summary>
        private IGridViewBind<EnVCTeacher> _igridViewBind_Tchs;
        /// <summary>
        /// Binder for the classroom grid. It is rebound on each classroom query, with a 未授权 entry
        /// with AutoId 0 at the top.
        /// </summary>
        private IGridViewBind<EnVCClassroom> _igridViewBind_Clss;

        /// <summary>
        /// Only builds the controls. All data is loaded later, in the Load handler.
        /// </summary>
        public SetLessonResourceFm()
        {
            InitializeComponent();
        }

        #region 加载

        /// <summary>
        /// The order matters here. ilist_lessonAll is built before the trees and the lesson grid
        /// because both read from it. Those calls also have to come after the grid binder exists,
        /// since bind_GridBindLesson binds into it.
        /// </summary>
        private void SetLessonResourceFm_Load(object sender, EventArgs e)
        {
            // The combo boxes are filled before the lesson list exists. bind_GridBindLesson checks
            // for the null list, so an early selection event does nothing.
            加载下拉框数据();
            // The lesson grid binder is created before anything calls Binding or Refresh on it.
            _GridViewBind = new GridViewBind<ViewLessonAtSetResource>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            // The SelectionChanged subscription is made here in code, not in InitializeComponent,
            // because the binder only exists from this point.
            _GridViewBind.SelectionChanged += new EventHandler(_GridViewBind_SelectionChanged);

            _igridViewBind_Tchs = new GridViewBind<EnVCTeacher>(TeacherGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            _igridViewBind_Clss = new GridViewBind<EnVCClassroom>(ClassroomGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            list_gridViewLessonAtSetResource();
            list_tree();
            // The teacher tree does not read ilist_lessonAll, so its place in this sequence only
            // needs to come after InitializeComponent.
            bind_Tchtree();
            bind_GridBindLesson();
            // Called by hand once so the teacher query panel starts on the subject of the current
            // row.
            _GridViewBind_SelectionChanged(null, null);

            // RunQuery raises the panel's Query event, which binds the teacher grid through
            // NameQueryUc_Tch_QueryClick with the 未授权 row at the top.
            NameQueryUc_Tch.RunQuery();
            // Binds the classroom grid the same way, through NameQueryUc_Cls_QueryClick.
            NameQueryUc_Cls.RunQuery();

            // The returned object is not stored in a field.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Fills the filter combo boxes. Each insert goes at index 0, so the subject list ends up
        /// as 全部, 公共, then the real subjects. Both inserted items have AutoId 0. Only their names
        /// tell them apart, and bind_GridBindLesson relies on that.
        /// </summary>
        private void 加载下拉框数据()
        {
            // ListGrade returns a list that is changed here by inserting. The placeholder grade
            // has AutoId 0, which bind_GridBindLesson reads as no grade filter.
            var ilist_Grade = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            ilist_Grade.Insert(0, new EnVCGrade { Name = "全部" });
            // The list is assigned only after the inserts, so the placeholder items are part of
            // the bound data.
            GradeCb.DataSource = ilist_Grade;
            // Example of the final order, with subjects 语文 and 数学: 全部, 公共, 语文, 数学.
            var ilist_Sbj = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            ilist_Sbj.Insert(0, new EnVCSubject { Name = "公共" });
            ilist_Sbj.Insert(0, new EnVCSubject { Name = "全部" });
             SubjectCb.DataSource=ilist_Sbj;
        }

        
        /// <summary>
        /// The master list of lesson rows. It is null until Load and is replaced by each reload
        /// after saving. The grid, both trees, the teacher totals, the import, the random fill and
        /// save all read it, and the tree Tags point at its objects.
        /// </summary>
        List<ViewLessonAtSetResource> ilist_lessonAll;
        /// <summary>
        /// 得到所有班级授课关系集合，此集合只能初始加载一次，以后也不应该刷新，只要保存就要对他进行更新
        /// </summary>
        private void list_gridViewLessonAtSetResource()
        {
            // A fresh list is created, so rows and their IsModify state from any earlier load are
            // dropped.
            ilist_lessonAll = new List<ViewLessonAtSetResource>();
            // The common-subject placeholder keeps AutoId 0. Later code treats Subject.AutoId == 0
            // as a class-manager row, not a lesson.
            EnVCSubject subjectCommon = new EnVCSubject { Name = "公共" };
            //班级授课
            var ilist_Mng = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager();
            // Holds the unsorted rows only until they are reordered into a new list below.
            IEnumerable<ViewLessonAtSetResource> temp_allLessons;
            //保证不论关系表有没有值，班级集合中有几个班级，我们界面上就有几行数据，方便用户编辑增加。
            foreach (var item in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad())
            {
                // Finds this class's manager entry by class AutoId. A class with no entry gets a
                // null teacher and Teacher1Id 0.
                var squadTeacher = ilist_Mng.FirstOrDefault(p => p.Key.AutoId == item.AutoId);
                var atEditTeacher = squadTeacher == null ? null : squadTeacher.Value; ;
                // One common-subject row per class. Grade is null when the class's GradeId is 0,
                // which is the case the tree's 公共 grade matches. AtEditTeacher starts as the
                // loaded manager.
                ViewLessonAtSetResource model = new ViewLessonAtSetResource
                {
                    Value = new EnVCLesson { Teacher1Id = atEditTeacher == null ? 0 : atEditTeacher.AutoId },
                    Grade=item.GradeId==0?null:new EnVCGrade { AutoId = item.GradeId, Name = item.GradeName }, Subject = subjectCommon, Squad = item, AtEditTeacher = atEditTeacher
                };
                // Every class gets its common row, even when no manager has been stored for it.
                ilist_lessonAll.Add(model);
            }

            // Lesson rows come from the grade-lesson data and are added after all the per-class
            // common rows.
            foreach (var item in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_GradeLesson())
            {
                var temp=ViewLessonAtSetResource.CreateFromLesson(item);
                ilist_lessonAll.Add(temp);
            }
            // The sort below builds one string key per row. The grade sequence (or null), subject
            // sequence and class sequence are each passed through ToUniform(40) and joined, so
            // rows are ordered by comparing that string.
            temp_allLessons = ilist_lessonAll;
            
            //把集合按年级科目班级排序
            ilist_lessonAll = temp_allLessons.OrderBy(p => (p.Grade == null ? null : (object)p.Grade.Sequence).ToUniform(40) + p.SubjectSequence.ToUniform(40) + p.SquadSequence.ToUniform(40)).ToList();
        }

        /// <summary>
        /// 加载班级授课的Tree，
        /// </summary>
        private void list_tree()
        {
            //函数内的资源千万别clone，不用clone，因为不修改。
            SquadSubjectTree.Nodes.Clear();
            // Both trees are rebuilt from scratch and hidden while nodes are added. Node Tags
            // point at the same row objects as ilist_lessonAll, so an edit made through a tree
            // shows up in the grid.
            SubjectSquadTree.Nodes.Clear();
            // Hidden while thousands of nodes may be added, and shown again at the end of the
            // method.
            SquadSubjectTree.Visible = false;
            SubjectSquadTree.Visible = false;
            // Every class from the base data, matched to grades by GradeId below.
            var ilist_squad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSquad();
            // This grade list is also changed by the insert below.
            var ilist_grade=VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListGrade();
            // The extra grade has AutoId 0 and collects classes whose GradeId is 0, matching rows
            // whose Grade is null.
            ilist_grade.Insert(0, new EnVCGrade {  Name = "公共" });
            // Each grade-lesson entry is wrapped in a ViewGradeLesson so it can be sorted and
            // labelled by subject and category.
            var ilist_lessonCategory = new List<ViewGradeLesson>();
            foreach (var item in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson())
                ilist_lessonCategory.Add(new ViewGradeLesson(item));
            
            
            // The grade-lesson categories are sorted by grade, subject, then category, so the tree
            // children appear in that order.
            ilist_lessonCategory = ilist_lessonCategory.OrderBy(p => p.GradeSequence.ToUniform(40) + p.SubjectSequence.ToUniform(40) + (p.LessonCategory == null ? null : (object)p.LessonCategory.Sequence)).ToList();
            // Runs once per grade, including the 公共 grade with AutoId 0 that was inserted first.
            foreach (var grade in ilist_grade)
            {
                // For the 公共 grade, this picks the classes whose GradeId is 0.
                var ilist_squadGrade = ilist_squad.Where(p => p.GradeId == grade.AutoId).ToList();
                // A grade with no classes gets no node in either tree.
                if (ilist_squadGrade.Count == 0) continue;   //如果没符合该年级的班级，不生成该年级节点。
                // Only the categories of this grade. After the insert below, the list holds the 公共
                // entry followed by these.
                var ilist_lessonCategorygrade = ilist_lessonCategory.Where(p => p.Value.GradeId == grade.AutoId).ToList();
                // A common-subject entry is put first under each grade. Its LessonCategoryId and
                // Subject.AutoId match the per-class rows built in
                // list_gridViewLessonAtSetResource.
                ilist_lessonCategorygrade.Insert(0, new ViewGradeLesson { Value=new EnVCGradeLesson { GradeId = grade.AutoId}, Subject = new EnVCSubject { Name = "公共" }, Grade = grade });

                // Separate node objects are made for each tree, because a WinForms TreeNode can
                // belong to only one tree at a time.
                TreeNode treeGrade = new TreeNode
                {
                    Text = grade.Name,
                    Tag =grade
                };
                SquadSubjectTree.Nodes.Add(treeGrade);
                
                TreeNode treeGrade2 = new TreeNode
                {
                    Text = grade.Name,
                    Tag = grade
                };
                SubjectSquadTree.Nodes.Add(treeGrade2);
                
                // Class→subject direction: grade, then class, then one leaf per category.
                foreach (var squad in ilist_squadGrade)
                {
                    TreeNode treeSquad = new TreeNode
                    {
                        Text = squad.Name,
                        Tag = squad
                    };
                    treeGrade.Nodes.Add(treeSquad);
                    foreach (var gradeSubject in ilist_lessonCategorygrade)
                    {
                        // A row must exist for every class and every lesson category of its grade,
                        // matched on grade, class, category and subject. If any pair is missing,
                        // the whole load throws.
                        ViewLessonAtSetResource vl = ilist_lessonAll.FirstOrDefault(p => (grade.AutoId == 0 && p.Grade == null || p.Grade != null && p.Grade.AutoId == grade.AutoId)
                            && p.Squad.AutoId == squad.AutoId && p.Value.LessonCategoryId == gradeSubject.Value.LessonCategoryId && p.Subject.AutoId == gradeSubject.Subject.AutoId);
                        if (vl == null) throw new Exception("此过程不应该发生的，数据有问题。");
                        // The leaf is created without text. 尝试更新_treeNodes fills the text later.
                        TreeNode treeSquadLesson = new TreeNode
                        {
                            Tag = vl
                        };
                        treeSquad.Nodes.Add(treeSquadLesson);
                    }
                }

                //科目  -- 反向
                foreach (var gradeSubject in ilist_lessonCategorygrade)
                {
                    // The subject node text is the subject name and category name joined by "|".
                    // Its Tag is an EnVCSubject, which the assign handlers and AfterSelect treat
                    // as a group of class leaves.
                    TreeNode treeSubject = new TreeNode
                    {
                        Text = gradeSubject.SubjectName + "|" + gradeSubject.LessonCategoryName,
                        Tag = gradeSubject.Subject
                    };
                    treeGrade2.Nodes.Add(treeSubject);
                    // Subject→class direction: the same rows as in the other tree, with the leaves
                    // grouped by category instead of by class.
                    foreach (var squad in ilist_squadGrade)
                    {
                        // The same linear search over ilist_lessonAll is repeated for each pair,
                        // so load time grows with rows × classes × categories.
                        ViewLessonAtSetResource vl = ilist_lessonAll.FirstOrDefault(p => (grade.AutoId == 0 && p.Grade == null || p.Grade != null && p.Grade.AutoId == grade.AutoId)
                            && p.Squad.AutoId == squad.AutoId && p.Value.LessonCategoryId == gradeSubject.Value.LessonCategoryId && p.Subject.AutoId == gradeSubject.Subject.AutoId);
                        if (vl == null) throw new Exception("此过程不应该发生的，数据有问题。");
                        TreeNode treeSubjectLesson = new TreeNode
                        {
                            Tag = vl
                        };
                        // This leaf holds the same row object as the matching leaf in the other
                        // tree, so an assignment through either tree changes both.
                        treeSubject.Nodes.Add(treeSubjectLesson);
                    }
                }
            }
            // Node texts are filled here, not where the nodes are created, because the same
            // routine refreshes them after every edit.
            尝试更新_treeNodes();
            // Selecting the first root after ExpandAll leaves the tree scrolled to the top.
            SquadSubjectTree.ExpandAll();
            if (SquadSubjectTree.Nodes != null && SquadSubjectTree.Nodes.Count > 0)
                SquadSubjectTree.SelectedNode = SquadSubjectTree.Nodes[0];
            SquadSubjectTree.Visible = true;
            SubjectSquadTree.ExpandAll();
            if (SubjectSquadTree.Nodes != null && SubjectSquadTree.Nodes.Count > 0)
                SubjectSquadTree.SelectedNode = SubjectSquadTree.Nodes[0];
            SubjectSquadTree.Visible = true;
        }

        /// <summary>
        /// 每次建立两个树后，刷新一下结点文本（因为保存或类似后也要刷新）
        /// </summary>
        private void 尝试更新_treeNodes()
        {
            // Assumes exactly three levels (grade, class, row leaf). Every third-level node's Tag
            // is a ViewLessonAtSetResource, so the cast below is not null.
            foreach (TreeNode treeGradeNode in SquadSubjectTree.Nodes)
            {
                foreach (TreeNode treeSquadNode in treeGradeNode.Nodes)
                {
                    foreach (TreeNode treeSubjectLesson in treeSquadNode.Nodes)
                    {
                        // The leaf reads the live row, so edits made anywhere show up here.
                        var modle = treeSubjectLesson.Tag as ViewLessonAtSetResource;
                        var text = (modle.IsModify ? "*" : "　") + "　" + modle.SubjectName.ToUniform(6,'　')+ "　" + modle.TeacherName.ToUniform(4, '　') + "　" + modle.ClassroomName;
                        // Unchanged nodes are skipped, so only rows whose text differs are
                        // written.
                        if (treeSubjectLesson.Text == text) continue;
                        treeSubjectLesson.Text = text;
                    }
                }
            }

            // Second tree: grade, subject, then class leaves. The text uses the class name where
            // the first tree uses the subject name.
            foreach (TreeNode treeGradeNode in SubjectSquadTree.Nodes)
            {
                foreach (TreeNode treeSubjectNode in treeGradeNode.Nodes)
                {
                    foreach (TreeNode treeSquadLesson in treeSubjectNode.Nodes)
                    {
                        var modle = treeSquadLesson.Tag as ViewLessonAtSetResource;
                        // The same layout as in the first tree, with SquadName in the first padded
                        // column.
                        var text = (modle.IsModify ? "*" : "　") + "　" + modle.SquadName.ToUniform(6, '　')+ "　" + modle.TeacherName.ToUniform(4, '　')+ "　" + modle.ClassroomName;
                        if (treeSquadLesson.Text == text) continue;
                        treeSquadLesson.Text = text;
                    }
                }
            }
        }


        /// <summary>
        /// Builds the teacher tree. A 未授权 group is put first, holding a teacher with AutoId 0;
        /// assigning it clears the teacher.
        /// </summary>
        private void bind_Tchtree()
        {
            // The teacher tree built for lesson editing, limited to teachers of type HasLesson.
            var tb_tch = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.LessonEdit, Data.Common.TeacherType.HasLesson);
            // The inserted group sits at index 0, so it becomes the first root node in TeacherTv.
            tb_tch.Nodes.Insert(0, new EntityTreeNode { Name = "未授权", MemberList = new List<EntityIdf> { new EntityIdf(new EnVCTeacher { Name = "未授权" }) } });

            // Each top-level group becomes a root node, converted recursively by create_TreeView.
            foreach (EntityTreeNode item in tb_tch.Nodes)
                TeacherTv.Nodes.Add(create_TreeView(item));
            TeacherTv.ExpandAll();
            // The first root, the 未授权 group, starts selected. Its Tag is null, so pressing assign
            // right away does nothing.
            if (TeacherTv.Nodes != null && TeacherTv.Nodes.Count > 0)
                TeacherTv.SelectedNode = TeacherTv.Nodes[0];
        }

        /// <summary>
        /// Recursive. Child groups are added before member teachers. Group nodes have no Tag, so
        /// SetBtn_TchTree_Click ignores them.
        /// </summary>
        private TreeNode create_TreeView(EntityTreeNode entityTreeNode)
        {
            // The group node's text is the group name. It is given no Tag.
            var tn_head = new TreeNode { Text = entityTreeNode.Name };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (EntityTreeNode item in entityTreeNode.Nodes)
                    tn_head.Nodes.Add(create_TreeView(item));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var item in entityTreeNode.MemberList)
                {
                    // Looks up the full teacher by the member's EntityId, so the node's Tag is the
                    // base-data teacher object when one is found.
                    var tchModle = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(item.EntityId);  //尝试得到老师的详细信息
                    // Members not found in the base data, including 未授权, get a new teacher with
                    // AutoId 0.
                    if (tchModle == null)  //如果没得到老师详细信息，则new一个对象，包括未授权。
                        tchModle = new EnVCTeacher { Name = item.Name };
                    // Member nodes carry the teacher in Tag. That is what SetBtn_TchTree_Click
                    // reads.
                    TreeNode tn = new TreeNode { Text = tchModle.Name, Tag = tchModle };
                    tn_head.Nodes.Add(tn);
                }
            }
            return tn_head;
        }
        #endregion

        #region 界面事件操作－下拉框

        /// <summary>
        /// Wired to both GradeCb and SubjectCb, so a change to either combo re-filters the grid.
        /// </summary>
        private void SubjectCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bind_GridBindLesson();
        }

        /// <summary>
        /// Rebinds the lesson grid to the rows of ilist_lessonAll that match the grade and subject
        /// combos.
        /// </summary>
        private void bind_GridBindLesson()
        {
            // A null list means loading has not finished yet. The combo boxes can raise events
            // before then. An empty list must still rebind, so that the grid is cleared.
            if (ilist_lessonAll == null) return;//判断界面是否加载完毕，注：只能是集合为NULL，不能是count<0，count=0要显示所有执行一遍方法
            // The 全部 grade has AutoId 0 and means no grade filter. When a grade is chosen, rows
            // with a null Grade are left out.
            var gradeModle = (GradeCb.SelectedItem == null || (GradeCb.SelectedItem as EnVCGrade).AutoId == 0) ? null : GradeCb.SelectedItem as EnVCGrade;

            // The subject item may be a real subject, 全部 or 公共. The next check tells the two
            // AutoId 0 items apart by name.
            var subjetModle = SubjectCb.SelectedItem == null ? null : SubjectCb.SelectedItem as EnVCSubject;
            // The 全部 item is turned into "no filter". 公共 also has AutoId 0 but is kept, so it
            // matches only the common rows.
            if (subjetModle == null || subjetModle.AutoId == 0 && subjetModle.Name != "公共") subjetModle = null;  //使公共科目视为所有科目（符合所有）。
            // Example: grade AutoId 3 with subject 公共 keeps only the class-manager rows of grade
            // 3, whose Subject.AutoId is 0. Grade 全部 with subject 全部 keeps every row.
            var ilist_At = ilist_lessonAll.Where(p => (gradeModle==null || p.Grade !=null && p.Grade.AutoId == gradeModle.AutoId) && (subjetModle == null || p.Subject != null && p.Subject.AutoId == subjetModle.AutoId));
            // ToList gives the grid its own list, but it holds the same row objects as
            // ilist_lessonAll, so edits through the grid reach the master list.
            _GridViewBind.Binding(ilist_At.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "教师班级授课界面");
            // Selecting, choosing classrooms and exporting act on the bound rows, so they are
            // disabled when the filter leaves none.
            SltTeacherTs.Enabled = _GridViewBind.DataSource.Count > 0;
            SltClassroomTs.Enabled = _GridViewBind.DataSource.Count > 0;
            ExportTs.Enabled = _GridViewBind.DataSource.Count > 0;
        }

        #endregion

        #region 查询面板

        /// <summary>
        /// Requeries teachers with 未授权 (AutoId 0) at the top. After rebinding, the previously
        /// selected teacher is selected again by AutoId if it is still in the result.
        /// </summary>
        private void NameQueryUc_Tch_QueryClick(object sender, QueryEventArgs2 e)
        {
            // The current teacher is read before Binding replaces the grid's rows.
            var currTch=_igridViewBind_Tchs.Current;

            // The query uses the name and subject from the panel, limited to HasLesson teachers.
            var ilist_tchs = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, e.GetSubject(), Data.Common.TeacherType.HasLesson);
            // Inserted on every query, so the 未授权 row is always at index 0 of the bound list.
            ilist_tchs.Insert(0, new EnVCTeacher { Name = "未授权" });
            _igridViewBind_Tchs.Binding(ilist_tchs, VC4WinFmApp.SolutionEngine.Solution.Name + "教师班级授课界面_老师表格");
            if (currTch != null)
            {
                // Matched by AutoId, not by reference. If 未授权 (AutoId 0) was selected, the new 未授权
                // entry is selected again.
                var fitst = ilist_tchs.FirstOrDefault(t => t.AutoId == currTch.AutoId);
                if (fitst != null)
                {
                    _igridViewBind_Tchs.Current = fitst;
                } 
            }
        }

        /// <summary>
        /// Same pattern as the teacher query, for classrooms.
        /// </summary>
        private void NameQueryUc_Cls_QueryClick(object sender, QueryEventArgs e)
        {
            // The current classroom is read before rebinding.
            var currCls = _igridViewBind_Clss.Current;
            // Classrooms are queried by name only.
            var ilist_tchs = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.QueryClassroom(e.Name);
            ilist_tchs.Insert(0, new EnVCClassroom { Name = "未授权" });
            _igridViewBind_Clss.Binding(ilist_tchs, VC4WinFmApp.SolutionEngine.Solution.Name + "教师班级授课界面_班级表格");
            if (currCls != null)
            {
                // A previously selected 未授权 (AutoId 0) matches the newly inserted 未授权 row.
                var fitst = ilist_tchs.FirstOrDefault(t => t.AutoId == currCls.AutoId);
                if (fitst != null)
                {
                    _igridViewBind_Clss.Current = fitst;
                }
            }
        }

        #endregion

        #region 授权左侧老师表格，当选中老师表格一行时，右侧班级授课表格显示当前此老师的班级授课集合和课时的总和

        /// <summary>
        /// Shows the selected teacher's total lesson count in the status bar.
        /// </summary>
        private void TeacherGrid_SelectionChanged(object sender, EventArgs e)
        {
            var enVCTeacher = _igridViewBind_Tchs.Current;
            // AutoId 0 is the 未授权 row, so no total is shown for it.
            if (enVCTeacher == null || enVCTeacher.AutoId == 0)
            {
                TeacherActCountSi.Text = "";
                return;
            }
            // Lesson counts are summed over all rows, not only the filtered ones, using the
            // teacher currently being edited. Unsaved edits are included.
            var actCount = ilist_lessonAll.Sum(p => (p.AtEditTeacher != null && p.AtEditTeacher.AutoId == enVCTeacher.AutoId) ? p.LessonActCount : 0);
            // Example: a teacher being edited on two rows with LessonActCount 4 and 6 shows a
            // total of 10.
            TeacherActCountSi.Text = "『"+ enVCTeacher.Name +"』" + "的课时总和为：" + actCount;
        }

        #endregion

        #region 右侧树－展开 收缩
        /// <summary>
        /// Expand and collapse for the teacher tree.
        /// </summary>
        private void TreeExpandTx_Click(object sender, EventArgs e)
        {
            TeacherTv.ExpandAll();
        }

        private void TreeCollapseTs_Click(object sender, EventArgs e)
        {
            TeacherTv.CollapseAll();
        }
        /// <summary>
        /// Expand and collapse for the subject→class tree.
        /// </summary>
        private void SubjectSquadTreeExpandTx_Click(object sender, EventArgs e)
        {
            SubjectSquadTree.ExpandAll();
        }

        private void SubjectSquadTreeCollapseTs_Click(object sender, EventArgs e)
        {
            SubjectSquadTree.CollapseAll();
        }

        /// <summary>
        /// Expand and collapse for the class→subject tree.
        /// </summary>
        private void SquadSubjectTreeExpandTx_Click(object sender, EventArgs e)
        {
            SquadSubjectTree.ExpandAll();
        }

        private void SquadSubjectTreeCollapseTs_Click(object sender, EventArgs e)
        {
            SquadSubjectTree.CollapseAll();
        }
        #endregion

        #region  双击老师树，相当于点击授权按钮
        /// <summary>
        /// Simulates a click on the tree's assign button, so a double-click behaves exactly like
        /// SetBtn_TchTree_Click.
        /// </summary>
        private void TeacherTv_DoubleClick(object sender, EventArgs e)
        {
            ExControl.ControlClick(SetBtn_TchTree);
        }

        #endregion

        #region 头部 公用区

        
        #region 得到右侧TabPage当前选中左侧班级授课表格

        /// <summary>
        /// Only reacts while the grid tab is shown. The query panel is reset only when the subject
        /// changes; -1 stands for no subject on either side.
        /// </summary>
        private void _GridViewBind_SelectionChanged(object sender, EventArgs e)
        {
            // Load calls this with null arguments. The lesson tab control starts on GridTp
            // (SelectedIndex 0), so the check passes then.
            if (LessonTc.SelectedTab == GridTp)
            {
                // Current is null when the grid has no rows, which becomes -1 in the comparison.
                var sltSubject = _GridViewBind.Current == null ? null : _GridViewBind.Current.Subject;
                var nameQuerySubject = NameQueryUc_Tch.GetSubject();
                // Example: if both sides are null, -1 equals -1 and no requery runs. A change from
                // 语文 to 数学 shows the new subject and requeries.
                if ((nameQuerySubject == null ? -1 : nameQuerySubject.AutoId) != (sltSubject == null ? -1 : sltSubject.AutoId))
                {
                    NameQueryUc_Tch.ShowSubject(sltSubject);
                    NameQueryUc_Tch.RunQuery();
                }
            }
        }
        #endregion


        /// <summary>
        /// Shared by both lesson trees. On a subject node, the subject is set without calling RunQuery.
        /// </summary>
        private void SquadSubjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A subject node from the subject→class tree.
            if (e.Node.Tag is EnVCSubject)
            {
                NameQueryUc_Tch.ShowSubject(e.Node.Tag as EnVCSubject);
                return;
            }
            // Grade and class nodes carry other Tag types and fall through without a change.
            if (e.Node.Tag is ViewLessonAtSetResource)
            {
                var subject = (e.Node.Tag as ViewLessonAtSetResource).Subject;
                var nameQuerySubject = NameQueryUc_Tch.GetSubject();
                // The same -1 convention as in _GridViewBind_SelectionChanged, so selecting
                // another leaf of the same subject does not requery.
                if ((nameQuerySubject == null ? - 1 : nameQuerySubject.AutoId) != (subject == null ? -1 : subject.AutoId))
                {
                    NameQueryUc_Tch.ShowSubject(subject);
                    NameQueryUc_Tch.RunQuery();
                }
            }
        }

        #endregion

        #region 头部-模板 导出 导入

        /// <summary>
        /// Saves an empty Excel template laid out for EtpLessonAtSetResource.
        /// </summary>
        private void ExportTemplateTs_Click(object sender, EventArgs e)
        {
            string prefix = AgencyInfo.ProductName;
            // If the product name is empty, the file name is just 模板.xls.
            if (!string.IsNullOrEmpty(prefix)) prefix = prefix.Replace('.', '_');
            // Export file names replace '.' in the product name with '_'.
            var path = ExFileDialog.GetSaveFileName(ExFileDialog.FileFilter_Excel03, prefix + "模板.xls", VC4WinFmApp.Path_DataTemplate);
            if (!string.IsNullOrEmpty(path))
            {
                // result.Key is the success flag and result.Text carries the error message.
                var result = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<S2_LessonMng2.EtpLessonAtSetResource>(path);
                if (result.Key) ExUI.ShowInfo("模板导出成功：" + path);
                else ExUI.ShowErrInfo("模板导出失败：" + result.Text);
            }
        }

        /// <summary>
        /// Only the rows shown in the grid under the current filter are exported.
        /// </summary>
        private void ExportTs_Click(object sender, EventArgs e)
        {
            // The prefix always contains the space, so the replace on the next line always runs.
            string prefix = AgencyInfo.ProductName+" "+ VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(prefix)) prefix = prefix.Replace('.', '_');
            var path = ExFileDialog.GetSaveFileName(ExFileDialog.FileFilter_Excel03, prefix + "数据.xls", VC4WinFmApp.Path_DataExport);
            if (!string.IsNullOrEmpty(path))
            {
                var tempList = new List<S2_LessonMng2.EtpLessonAtSetResource>();
                // Reads the grid binder's filtered rows, not ilist_lessonAll.
                foreach (ViewLessonAtSetResource item in _GridViewBind.DataSource)
                {
                    // Only names, sequences and the count are exported, without ids. Import
                    // matches rows back by class and subject name.
                    S2_LessonMng2.EtpLessonAtSetResource tempItem = new S2_LessonMng2.EtpLessonAtSetResource
                    {
                        GradeName = item.GradeName,
                        SquadName = item.SquadName,
                        SquadSequence = item.SquadSequence,
                        SubjectName = item.SubjectName,
                        SubjectSequence = item.SubjectSequence,
                        LessonActCount = item.LessonActCount,
                        TeacherName = item.TeacherName,
                        ClassroomName = item.ClassroomName
                    };
                    tempList.Add(tempItem);
                }
                // The outcome is reported the same way as for the template export.
                var result = VCClientAppCommon.ExcelImportExport.ExportPlane<S2_LessonMng2.EtpLessonAtSetResource>(path, tempList, true);
                if (result.Key) ExUI.ShowInfo("数据导出成功：" + path);
                else ExUI.ShowErrInfo("数据导出失败：" + result.Text);
            }
        }

        /// <summary>
        /// 导入到表格（发生修改，未保存到数据库
        /// </summary>
        private void ImportTs_Click(object sender, EventArgs e)
        {
            // The path is null or empty when the dialog is cancelled, and then nothing happens.
            string path = ExFileDialog.GetOpenFileName(ExFileDialog.FileFilter_Excel03, null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(path))
            {
                // Reads the sheet into EtpLessonAtSetResource items. result.Key is the list and
                // result.Text the error.
                var result = VCClientAppCommon.ExcelImportExport.ImportPlane<S2_LessonMng2.EtpLessonAtSetResource>(path);
                // A null list means the file could not be read. An empty list means it was read
                // but held no rows.
                if (result.Key == null)
                {
                    ExUI.ShowErrInfo("导入失败，文件出现格式错误:" + result.Text);
                    return;
                }
                if (result.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("导入失败，Excel文件非任何可识别的数据。");
                    return;
                }

                int c = 0;
                // Only the in-memory rows change. Nothing reaches the database until save.
                foreach (var firstInfo in result.Key)
                {
                    // Only the class name and subject name are compared, and the first row in
                    // sorted order wins. If two rows share both names, for example in different
                    // grades or categories, only the first one receives the imported values.
                    var first = ilist_lessonAll.FirstOrDefault(p => p.SquadName == firstInfo.SquadName && p.SubjectName == firstInfo.SubjectName);

                    if (first != null)
                    {
                        // An empty name clears the field. A name not found in the base data also
                        // leaves it null.
                        var tchModle = string.IsNullOrEmpty(firstInfo.TeacherName) ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(firstInfo.TeacherName);
                        // This path does not check Subject.AutoId, so a common-subject row matched
                        // here also receives the classroom.
                        var classroomModle = string.IsNullOrEmpty(firstInfo.ClassroomName) ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(firstInfo.ClassroomName); 
                        first.AtEditTeacher = tchModle;
                        first.AtEditClassroom = classroomModle;
                        // c counts matched sheet rows, whether or not the values changed.
                        c++;
                    }
                }
                // The grid and trees are refreshed once, after all rows are applied.
                _GridViewBind.Refresh();
                尝试更新_treeNodes();
                // The count shown is the number of matched sheet rows.
                ExUI.ShowInfo("导入完成，共影响" + c);
            }
        }
        #endregion

        #region 表格-选择老师 选择班级按钮事件

        /// <summary>
        /// Opens the teacher picker and applies the choice to every selected grid row.
        /// </summary>
        private void SltTeacherTs_Click(object sender, EventArgs e)
        {
            // Uses the subject from the filter when one is chosen. Otherwise, including 公共, it
            // uses the subject of the current row.
            var subject = (SubjectCb.SelectedItem == null) ? null : SubjectCb.SelectedItem  as EnVCSubject;
            if (subject == null || subject.AutoId == 0)
                subject = (_GridViewBind.Current == null) ? null : _GridViewBind.Current.Subject;
            // The current row's teacher is passed as the picker's initial value.
            var atEditTeacher = (_GridViewBind.Current == null) ? null : _GridViewBind.Current.AtEditTeacher;
            // result.Key true means the user confirmed, and result.Value is the chosen teacher.
            var result = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, atEditTeacher, true);
            if (result != null && result.Key == true)
            {
                // The chosen teacher is applied to every selected row, not only the current one.
                foreach (ViewLessonAtSetResource item in _GridViewBind.SelectedObjects)
                    item.AtEditTeacher = result.Value;
            }
            // Refreshes even when the picker was cancelled.
            _GridViewBind.Refresh();
            尝试更新_treeNodes();
        }

        /// <summary>
        /// Opens the classroom picker and applies the choice to the selected rows.
        /// </summary>
        private void SltClassroomTs_Click(object sender, EventArgs e)
        {
            // The current row's classroom is passed as the picker's initial value.
            var atEditClassroom = (_GridViewBind.Current == null) ? null : _GridViewBind.Current.AtEditClassroom;
            var result = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, atEditClassroom, true);
            if (result != null && result.Key == true)
            {
                // Rows whose Subject.AutoId is 0 or less keep their classroom.
                foreach (ViewLessonAtSetResource item in _GridViewBind.SelectedObjects)
                    if (item.Subject.AutoId > 0)  //不是公共的科目才能授权
                        item.AtEditClassroom = result.Value;
            }
            _GridViewBind.Refresh();
            尝试更新_treeNodes();
        }
        #endregion

        #region 表格-双击老师 班级单元格事件

        /// <summary>
        /// Double-clicking the teacher or classroom cell opens the matching picker for that one
        /// row.
        /// </summary>
        private void LessonGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var currentViewModel = _GridViewBind.Current;
            // A negative column index means the header row was double-clicked.
            if (currentViewModel == null || e.ColumnIndex < 0) return;
            // The column is identified by its DataPropertyName, so renaming those properties would
            // break this.
            var column = LessonGrid.Columns[e.ColumnIndex];
            if (column.DataPropertyName == "AtEditTeacher")
            {
                // Unlike the toolbar button, this always uses the row's own subject.
                var result = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, currentViewModel.Subject, currentViewModel.AtEditTeacher, true);
                if (result == null || result.Key == false) return;
                currentViewModel.AtEditTeacher = result.Value;
                _GridViewBind.Refresh();
                尝试更新_treeNodes();
            }
            else if (column.DataPropertyName == "AtEditClassroom" && currentViewModel.Subject.AutoId != 0) //不是公共的科目才能授权
            {
                // Only reached for non-common rows, because of the subject check in the condition
                // above.
                var result = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, currentViewModel.AtEditClassroom, true);
                if (result != null && result.Key == true)
                {
                    currentViewModel.AtEditClassroom = result.Value;
                    _GridViewBind.Refresh();
                    尝试更新_treeNodes();
                }
            }
        }
        #endregion

        #region 授权按钮 事件
        /// <summary>
        /// Also wired to the teacher grid's double-click. Choosing 未授权 (AutoId 0) becomes null,
        /// which clears the teacher. What receives the change depends on the open lesson tab.
        /// </summary>
        private void SetBtn_TchGrid_Click(object sender, EventArgs e)
        {
            // The selected row of the teacher grid. The grid is single-select, so there is at most
            // one.
            var tch = _igridViewBind_Tchs.Current;
            if (tch == null) return;
            tch = (tch.AutoId == 0) ? null : tch;

            // Grid tab: every selected lesson row receives the teacher.
            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (ViewLessonAtSetResource item in _GridViewBind.SelectedObjects)
                    item.AtEditTeacher = tch;
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                // In the subject-class tree, a subject node assigns to all of its class leaves.
                var t = SubjectSquadTree.SelectedNode;
                // With no tree node selected, nothing changes and no refresh runs.
                if (t == null) return;
                if (t.Tag is EnVCSubject)
                {
                    foreach (TreeNode item in t.Nodes)
                        (item.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                }
                else if (t.Tag is ViewLessonAtSetResource)
                {
                    (t.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                // On the class→subject tab, grade and class nodes do nothing.
                var t = SquadSubjectTree.SelectedNode;
                if (t == null) return;
                // In the class-subject tree, class and grade nodes have other Tag types and are
                // ignored, so only a single leaf is changed.
                if (t.Tag is ViewLessonAtSetResource)
                {
                    (t.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                }
            }
            _GridViewBind.Refresh();
            尝试更新_treeNodes();
        }

        /// <summary>
        /// Mirrors SetBtn_TchGrid_Click for classrooms. Common-subject rows are skipped on every
        /// path.
        /// </summary>
        private void SetBtn_Cls_Click(object sender, EventArgs e)
        {
            // The selected row of the classroom grid. Wired to the classroom grid's double-click
            // as well as the button.
            var cls = _igridViewBind_Clss.Current;
            if (cls == null) return;
            // 未授权 (AutoId 0) becomes null, which clears the classroom.
            cls = (cls.AutoId == 0) ? null : cls; ;

            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (ViewLessonAtSetResource item in _GridViewBind.SelectedObjects)
                    if (item.Subject.AutoId > 0)  //不是公共的科目才能授权
                        item.AtEditClassroom = cls;
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                // A subject node applies the classroom to all its class leaves, skipping common
                // rows.
                var t = SubjectSquadTree.SelectedNode;
                if (t == null) return;
                if (t.Tag is EnVCSubject)
                {
                    foreach (TreeNode item in t.Nodes)
                    {
                        ViewLessonAtSetResource gridItem = item.Tag as ViewLessonAtSetResource;
                        if (gridItem.Subject.AutoId > 0)  //不是公共的科目才能授权
                            gridItem.AtEditClassroom = cls;
                    }
                }
                else if (t.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource gridItem = t.Tag as ViewLessonAtSetResource;
                    if (gridItem.Subject.AutoId > 0)  //不是公共的科目才能授权
                        gridItem.AtEditClassroom = cls;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                // On the class→subject tab, only a leaf row can receive the classroom.
                var t = SquadSubjectTree.SelectedNode;
                if (t == null) return;
                if (t.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource gridItem = t.Tag as ViewLessonAtSetResource;
                    if (gridItem.Subject.AutoId > 0)  //不是公共的科目才能授权
                        gridItem.AtEditClassroom = cls;
                }
            }
            _GridViewBind.Refresh();
            尝试更新_treeNodes();
        }

        /// <summary>
        /// Assigns the teacher selected in TeacherTv to the target that the open lesson tab
        /// defines.
        /// </summary>
        private void SetBtn_TchTree_Click(object sender, EventArgs e)
        {
            // Group nodes have a null Tag and do nothing. The 未授权 member has AutoId 0 and clears
            // the teacher.
            if (TeacherTv.SelectedNode != null && TeacherTv.SelectedNode.Tag != null)
            {
                // A member node's Tag is always an EnVCTeacher set by create_TreeView, so the cast
                // yields a teacher whenever Tag is not null.
                EnVCTeacher tch = TeacherTv.SelectedNode.Tag as EnVCTeacher;
                tch = tch.AutoId == 0 ? null : tch;

                // The same three target rules as SetBtn_TchGrid_Click.
                if (LessonTc.SelectedTab == GridTp)
                {
                    foreach (ViewLessonAtSetResource item in _GridViewBind.SelectedObjects)
                        item.AtEditTeacher = tch;
                }
                else if (LessonTc.SelectedTab == SubjectSquadTp)
                {
                    var t = SubjectSquadTree.SelectedNode;
                    if (t == null) return;
                    if (t.Tag is EnVCSubject)
                    {
                        foreach (TreeNode item in t.Nodes)
                            (item.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                    }
                    else if (t.Tag is ViewLessonAtSetResource)
                    {
                            (t.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                    }
                }
                else if (LessonTc.SelectedTab == SquadSubjectTp)
                {
                    var t = SquadSubjectTree.SelectedNode;
                    if (t == null) return;
                    if (t.Tag is ViewLessonAtSetResource)
                    {
                        (t.Tag as ViewLessonAtSetResource).AtEditTeacher = tch;
                    }
                }
                // Refresh only runs when a teacher node was selected.
                _GridViewBind.Refresh();
                尝试更新_treeNodes();
            }
        }

        #endregion
        #region 保存 关闭检查 关闭按钮 事件

        /// <summary>
        /// Does nothing when no row is modified. After a successful save, all data is reloaded so
        /// IsModify starts clean. A failed save keeps the edits in memory.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            // 有修改了的才提交
            if (ilist_lessonAll.Any(r=>r.IsModify))
            {
                // save sends both change sets and returns the first failure, if any.
                var resault=save();
                if (!resault.Key)
                {
                    ExUI.ShowErrInfo("保存过程出现错误："+resault.Text);
                    return;
                }
                // Runs only after a successful save.
                VC4WinFmApp.TrySynchronizationClientModule();
                // Rebuilding the list from the database drops the old row objects. The trees and
                // grid then have to be rebuilt, in this order, to point at the new rows.
                list_gridViewLessonAtSetResource();
                list_tree();
                bind_GridBindLesson();
            }
        }

        /// <summary>
        /// 保存过程
        /// </summary>
        private TorsaRen.Extend.KeyText<bool> save()
        {
            // Common rows (subject AutoId 0) become class-manager pairs. Other modified rows
            // become lesson copies with teacher and classroom ids, where 0 means none.
            List<KeyValue<EnVCSquad, EnVCTeacher>> ilist_Mng = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
            // Lessons to update, one clone per modified non-common row.
            List<EnVCLesson> ilist_discipline = new List<EnVCLesson>();
            // Unmodified rows are not sent.
            foreach (var item in ilist_lessonAll)
            {
                if (!item.IsModify)
                    continue;
                // AutoId 0 marks the common row made per class in
                // list_gridViewLessonAtSetResource. A null AtEditTeacher is sent as is.
                if (item.Subject.AutoId == 0)
                {
                    ilist_Mng.Add(new KeyValue<EnVCSquad, EnVCTeacher> { Key = item.Squad, Value = item.AtEditTeacher });
                }
                else
                {
                    // The clone is sent, so item.Value keeps its loaded ids until the reload after
                    // saving.
                    var newItem = item.Value.Clone();
                    // Example: a teacher with AutoId 12 and no classroom gives Teacher1Id 12 and
                    // Classroom1Id 0.
                    newItem.Teacher1Id = (item.AtEditTeacher == null) ? 0 : item.AtEditTeacher.AutoId;
                    newItem.Classroom1Id = (item.AtEditClassroom == null) ? 0 : item.AtEditClassroom.AutoId;
                    ilist_discipline.Add(newItem);
                }
            }
            //提交2个数据集合
            var result0 = VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(ilist_Mng);
            // Lessons are sent only if the class-manager save succeeded. The first failure is what
            // gets returned.
            if (result0.Key)
                result0 = VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(ilist_discipline);
            // A KeyText with Key false and the failing call's Text, or the lesson call's result
            // when both succeed.
            return result0;
        }


        /// <summary>
        /// The check is skipped only when DialogResult is Cancel and CloseReason is None. The user
        /// is asked only on a Cancel-result UserClosing close: Yes saves, No closes without saving,
        /// and Cancel keeps the form open. Other closes with edits, such as OK, save without
        /// asking.
        /// </summary>
        private void SetLessonResourceFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Called before any check reads DialogResult or CloseReason.
            ExWinFm.ResetCloseReason(this);
            // Example: closing with OK and edits saves without asking. The close box with Cancel
            // asks first.
            if (this.DialogResult != DialogResult.Cancel || e.CloseReason != CloseReason.None)
                if (ilist_lessonAll.Any(r => r.IsModify))
                {
                    // Only this combination shows the Yes/No/Cancel prompt.
                    if (this.DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                    {
                        var result = ExUI.ConfirmYesNoCancel("您已修改了授课资料，有未提交的新增或修改，要保存吗？");
                        // Yes falls through to save. No returns with e.Cancel false, so the form
                        // closes and the edits are discarded. Cancel sets e.Cancel and keeps the
                        // form open.
                        if (result != DialogResult.Yes) { e.Cancel = (result == DialogResult.Cancel); return; }
                    }
                    // Saves without reloading, since the form is closing.
                    var result0 = save();
                    if (!result0.Key)
                    {
                        ExUI.ShowErrInfo("保存过程出现错误：" + result0.Text);
                        // A failed save keeps the form open so the edits are not lost.
                        e.Cancel = true;
                    }
                }
        }
        #endregion

        #region 头部-模拟查找树结点

        /// <summary>
        /// Searches forward in pre-order from the selected node, which is itself checked first. A
        /// match is either a case-insensitive substring or a pinyin match. With no match, the first
        /// root node is selected; it does not wrap to look again.
        /// </summary>
        private void FindItemTb_TextChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text does nothing, so clearing the box keeps the selection.
            var str = FindItemTb.Text.Trim();
            if (!string.IsNullOrEmpty(str))
            {
                // Lower-cased once. The node text is lower-cased for each comparison.
                str = str.ToLower();
                // The search starts at the current selection, so typing more letters refines the
                // search from there.
                TreeNode selecttn = TeacherTv.SelectedNode;
                if (selecttn == null) selecttn = TeacherTv.Nodes.Count == 0 ? null : TeacherTv.Nodes[0];
                while (selecttn != null)
                {
                    string treenodetxt = selecttn.Text;
                    // The pinyin check is skipped when HzPyConvert is null.
                    if (treenodetxt.ToLower().Contains(str) || VCClientAppCommon.HzPyConvert != null &&
                                                               VCClientAppCommon.HzPyConvert.IsKnowTheHz(treenodetxt, str, 1))
                    {
                        TeacherTv.SelectedNode = selecttn;
                        return;
                    }
                    selecttn = get_NextTreeNode(selecttn);
                }
                // With no match, selection goes to the first root, or to null for an empty tree.
                TreeNode firsttn = TeacherTv.Nodes.Count == 0 ? null : TeacherTv.Nodes[0];
                TeacherTv.SelectedNode = firsttn;
            }
        }



        /// <summary>
        /// Returns the next node in pre-order: first child, then next sibling, then the next
        /// sibling of the nearest ancestor that has one. Returns null after the last node.
        /// </summary>
        private TreeNode get_NextTreeNode(TreeNode treeNode)
        {
            // A child is returned before a sibling, regardless of whether the node is expanded.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0) return treeNode.Nodes[0];
            if (treeNode.NextNode != null) return treeNode.NextNode;
            treeNode = treeNode.Parent;

            // Example: from the last member of the first group, this climbs to the group node and
            // returns the second group.
            while (treeNode != null)
            {
                if (treeNode.NextNode != null)
                {
                    return treeNode.NextNode;
                }
                treeNode = treeNode.Parent;
            }

            return null;
        }

        /// <summary>
        /// Steps one node past the current node before searching, so repeated presses move on to
        /// later matches. Past the end, it restarts at the first root node.
        /// </summary>
        private void FindItemNextTs_Click(object sender, EventArgs e)
        {
            // Steps one node past the current selection.
            TreeNode selecttn = TeacherTv.SelectedNode;
            if (selecttn != null)
                selecttn = get_NextTreeNode(selecttn);
            // Past the last node, or with nothing selected, restarts at the first root.
            if (selecttn == null)
                selecttn = TeacherTv.Nodes.Count == 0 ? null : TeacherTv.Nodes[0];
            if (selecttn != null)
            {
                TeacherTv.SelectedNode = selecttn;
                // Searches from the new position with the current text. With an empty search box,
                // the selection just moves one node.
                FindItemTb_TextChanged(null, null);
            }
        }
        /// <summary>
        /// Form-level key handler. KeyPreview is set in InitializeComponent.
        /// </summary>
        private void SetLessonResourceFm_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 only acts while the teacher tree tab is shown. KeyPreview lets the form see the
            // key first.
            if (((TabPage)ResourceTc.TabPages[ResourceTc.SelectedIndex]) == TeacherTreeTp)
            {
                // Only F3 is handled here.
                if (e.KeyCode == Keys.F3)
                    FindItemNextTs_Click(null, null);
            }
        }

        private void FindItemTb_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box behaves like the find-next button.
            if (e.KeyCode == Keys.Return)
                FindItemNextTs_Click(null, null);
        }

        /// <summary>
        /// TeacherTv uses OwnerDrawText, so this handler paints every node's text area.
        /// </summary>
        private void TeacherTv_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The selected node is painted white on dark blue so it stays visible while the tree
            // has no focus. Other states use default drawing.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            // State is a flag set, so a selected node in a focused tree also carries Focused. It
            // fails this equality and gets default drawing instead.
            if (e.State == TreeNodeStates.Selected)
            {
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                // The text is drawn in the tree's own font inside e.Bounds.
                e.Graphics.DrawString(e.Node.Text, TeacherTv.Font, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }
        #endregion

        #region 随机老师
        /// <summary>
        /// Only rows in the current grid view with no teacher are changed.
        /// </summary>
        private void RandomTeacherTs_Click(object sender, EventArgs e)
        {
            // The user must confirm before any row changes.
            var confirmResult = ExUI.Confirm("随机老师过程，可能会使部分课时对应到错误的老师身上，注意检查！"
                , "+随机授权老师+");
            if (confirmResult == false) return;
            // The teacher grid's current query results, so a name or subject filter there limits
            // which teachers can be drawn.
            var o1 = _igridViewBind_Tchs.DataSource;
            // The list always holds 未授权 at index 0, so a count of 1 means there are no real
            // teachers.
            if (o1.Count > 1)  //我们知道，至少有一个未授权老师，所以大于1表示除了未授权以外，还有若于真正的老师，才执行
            {
                    // A new Random is created for each click.
                    var rand = new Random();
                    // Only rows in the current grid filter are considered. Rows that already have
                    // a teacher are left alone.
                    foreach (ViewLessonAtSetResource item in _GridViewBind.DataSource)
                    {
                        if (item.AtEditTeacher == null)
                        {
                            // 未授权 can be drawn too; the row then stays empty. Example: with 4 real
                            // teachers, each empty row has a 1 in 5 chance of staying unassigned.
                            var tch = o1[rand.Next(o1.Count)];
                            if (tch.AutoId != 0)
                                item.AtEditTeacher = tch;
                        }
                    }
                    // Refreshes even when no row changed.
                    _GridViewBind.Refresh();
                    尝试更新_treeNodes();
            }
        }
        #endregion

        #region 窗体设计

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes components when the form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires events. Both combos share
        /// SubjectCb_SelectionChangeCommitted, the teacher and classroom grids' double-clicks go to
        /// their assign handlers, OK and Cancel set DialogResult for FormClosing, and KeyPreview
        /// lets F3 reach the form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle lessonGridHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle teacherGridHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle classroomGridHeaderStyle = new DataGridViewCellStyle();
            this.splitContainer1 = new SplitContainer();
            this.LessonTc = new TabControl();
            this.GridTp = new TabPage();
            this.LessonGrid = new DataGridView();
            this.MainTs = new ToolStrip();
            this.SltTeacherTs = new ToolStripButton();
            this.SltClassroomTs = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ImportExportTs = new ToolStripDropDownButton();
            this.ExportTemplateTs = new ToolStripMenuItem();
            this.ExportTs = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ImportTs = new ToolStripMenuItem();
            this.panel3 = new Panel();
            this.GradeCb = new ComboBox();
            this.label5 = new Label();
            this.SubjectCb = new ComboBox();
            this.label3 = new Label();
            this.SubjectSquadTp = new TabPage();
            this.SubjectSquadTree = new TreeView();
            this.SubjectSquadTreeTs = new ToolStrip();
            this.SubjectSquadTreeExpandTx = new ToolStripButton();
            this.SubjectSquadTreeCollapseTs = new ToolStripButton();
            this.SquadSubjectTp = new TabPage();
            this.SquadSubjectTree = new TreeView();
            this.SquadSubjectTreeTs = new ToolStrip();
            this.SquadSubjectTreeExpandTx = new ToolStripButton();
            this.SquadSubjectTreeCollapseTs = new ToolStripButton();
            this.ResourceTc = new TabControl();
            this.TeacherGridTp = new TabPage();
            this.TeacherGrid = new DataGridView();
            this.statusStrip2 = new StatusStrip();
            this.TeacherActCountSi = new ToolStripStatusLabel();
            this.SetBtn_TchGrid = new Button();
            this.NameQueryUc_Tch = new NameQueryPanel_Tch();
            this.TeacherTreeTp = new TabPage();
            this.TeacherTv = new TreeView();
            this.SetBtn_TchTree = new Button();
            this.TreeTs = new ToolStrip();
            this.TreeExpandTx = new ToolStripButton();
            this.TreeCollapseTs = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripLabel2 = new ToolStripLabel();
            this.FindItemTb = new ToolStripTextBox();
            this.FindItemNextTs = new ToolStripButton();
            this.tabPage4 = new TabPage();
            this.ClassroomGrid = new DataGridView();
            this.SetBtn_Cls = new Button();
            this.NameQueryUc_Cls = new NameQueryPanel();
            this.panel1 = new Panel();
            this.SaveBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.RandomTeacherTs = new ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.LessonTc.SuspendLayout();
            this.GridTp.SuspendLayout();
            ((ISupportInitialize)this.LessonGrid).BeginInit();
            this.MainTs.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SubjectSquadTp.SuspendLayout();
            this.SubjectSquadTreeTs.SuspendLayout();
            this.SquadSubjectTp.SuspendLayout();
            this.SquadSubjectTreeTs.SuspendLayout();
            this.ResourceTc.SuspendLayout();
            this.TeacherGridTp.SuspendLayout();
            ((ISupportInitialize)this.TeacherGrid).BeginInit();
            this.statusStrip2.SuspendLayout();
            this.TeacherTreeTp.SuspendLayout();
            this.TreeTs.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((ISupportInitialize)this.ClassroomGrid).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.LessonTc);
            this.splitContainer1.Panel2.Controls.Add(this.ResourceTc);
            this.splitContainer1.Size = new Size(692, 420);
            this.splitContainer1.SplitterDistance = 376;
            this.splitContainer1.TabIndex = 34;
            // 
            // LessonTc
            // 
            this.LessonTc.Controls.Add(this.GridTp);
            this.LessonTc.Controls.Add(this.SubjectSquadTp);
            this.LessonTc.Controls.Add(this.SquadSubjectTp);
            this.LessonTc.Dock = DockStyle.Fill;
            this.LessonTc.Location = new Point(0, 0);
            this.LessonTc.Name = "LessonTc";
            this.LessonTc.SelectedIndex = 0;
            this.LessonTc.Size = new Size(376, 420);
            this.LessonTc.TabIndex = 39;
            // 
            // GridTp
            // 
            this.GridTp.Controls.Add(this.LessonGrid);
            this.GridTp.Controls.Add(this.MainTs);
            this.GridTp.Controls.Add(this.panel3);
            this.GridTp.Location = new Point(4, 22);
            this.GridTp.Name = "GridTp";
            this.GridTp.Padding = new Padding(3);
            this.GridTp.Size = new Size(368, 394);
            this.GridTp.TabIndex = 0;
            this.GridTp.Text = "表格";
            this.GridTp.UseVisualStyleBackColor = true;
            // 
            // LessonGrid
            // 
            this.LessonGrid.AllowUserToAddRows = false;
            this.LessonGrid.AllowUserToDeleteRows = false;
            lessonGridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            lessonGridHeaderStyle.BackColor = SystemColors.Control;
            lessonGridHeaderStyle.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            lessonGridHeaderStyle.ForeColor = SystemColors.WindowText;
            lessonGridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            lessonGridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            lessonGridHeaderStyle.WrapMode = DataGridViewTriState.False;
            this.LessonGrid.ColumnHeadersDefaultCellStyle = lessonGridHeaderStyle;
            this.LessonGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.LessonGrid.Dock = DockStyle.Fill;
            this.LessonGrid.Location = new Point(3, 110);
            this.LessonGrid.Name = "LessonGrid";
            this.LessonGrid.ReadOnly = true;
            this.LessonGrid.RowTemplate.Height = 23;
            this.LessonGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.LessonGrid.Size = new Size(362, 281);
            this.LessonGrid.TabIndex = 2;
            this.LessonGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.LessonGrid_CellDoubleClick);
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new ToolStripItem[] {
            this.SltTeacherTs,
            this.SltClassroomTs,
            this.RandomTeacherTs,
            this.toolStripSeparator1,
            this.ImportExportTs});
            this.MainTs.Location = new Point(3, 85);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new Size(362, 25);
            this.MainTs.TabIndex = 38;
            this.MainTs.Text = "toolStrip1";
            // 
            // SltTeacherTs
            // 
            this.SltTeacherTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SltTeacherTs.ImageTransparentColor = Color.Magenta;
            this.SltTeacherTs.Name = "SltTeacherTs";
            this.SltTeacherTs.Size = new Size(45, 22);
            this.SltTeacherTs.Text = "选老师";
            this.SltTeacherTs.Click += new EventHandler(this.SltTeacherTs_Click);
            // 
            // SltClassroomTs
            // 
            this.SltClassroomTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SltClassroomTs.ImageTransparentColor = Color.Magenta;
            this.SltClassroomTs.Name = "SltClassroomTs";
            this.SltClassroomTs.Size = new Size(69, 22);
            this.SltClassroomTs.Text = "选择教室";
            this.SltClassroomTs.ToolTipText = "选择教室";
            this.SltClassroomTs.Click += new EventHandler(this.SltClassroomTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // ImportExportTs
            // 
            this.ImportExportTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ImportExportTs.DropDownItems.AddRange(new ToolStripItem[] {
            this.ExportTemplateTs,
            this.ExportTs,
            this.toolStripSeparator2,
            this.ImportTs});
            this.ImportExportTs.ImageTransparentColor = Color.Magenta;
            this.ImportExportTs.Name = "ImportExportTs";
            this.ImportExportTs.Size = new Size(42, 22);
            this.ImportExportTs.Text = "导入导出";
            // 
            // ExportTemplateTs
            // 
            this.ExportTemplateTs.Name = "ExportTemplateTs";
            this.ExportTemplateTs.Size = new Size(160, 22);
            this.ExportTemplateTs.Text = "导出模板";
            this.ExportTemplateTs.Click += new EventHandler(this.ExportTemplateTs_Click);
            // 
            // ExportTs
            // 
            this.ExportTs.Name = "ExportTs";
            this.ExportTs.Size = new Size(160, 22);
            this.ExportTs.Text = "导出数据";
            this.ExportTs.Click += new EventHandler(this.ExportTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(157, 6);
            // 
            // ImportTs
            // 
            this.ImportTs.Name = "ImportTs";
            this.ImportTs.Size = new Size(160, 22);
            this.ImportTs.Text = "导入数据";
            this.ImportTs.Click += new EventHandler(this.ImportTs_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GradeCb);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.SubjectCb);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(362, 82);
            this.panel3.TabIndex = 1;
            // 
            // GradeCb
            // 
            this.GradeCb.DisplayMember = "Name";
            this.GradeCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.ItemHeight = 12;
            this.GradeCb.Location = new Point(101, 18);
            this.GradeCb.MaxDropDownItems = 20;
            this.GradeCb.Name = "GradeCb";
            this.GradeCb.Size = new Size(153, 20);
            this.GradeCb.TabIndex = 8;
            this.GradeCb.ValueMember = "AutoId";
            this.GradeCb.SelectionChangeCommitted += new EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(30, 22);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "所属年级：";
            // 
            // SubjectCb
            // 
            this.SubjectCb.DisplayMember = "Name";
            this.SubjectCb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SubjectCb.FormattingEnabled = true;
            this.SubjectCb.ItemHeight = 12;
            this.SubjectCb.Location = new Point(101, 44);
            this.SubjectCb.MaxDropDownItems = 20;
            this.SubjectCb.Name = "SubjectCb";
            this.SubjectCb.Size = new Size(153, 20);
            this.SubjectCb.TabIndex = 3;
            this.SubjectCb.ValueMember = "AutoId";
            this.SubjectCb.SelectionChangeCommitted += new EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(54, 47);
            this.label3.Name = "label3";
            this.label3.Size = new Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "科目：";
            // 
            // SubjectSquadTp
            // 
            this.SubjectSquadTp.Controls.Add(this.SubjectSquadTree);
            this.SubjectSquadTp.Controls.Add(this.SubjectSquadTreeTs);
            this.SubjectSquadTp.Location = new Point(4, 22);
            this.SubjectSquadTp.Name = "SubjectSquadTp";
            this.SubjectSquadTp.Padding = new Padding(3);
            this.SubjectSquadTp.Size = new Size(368, 394);
            this.SubjectSquadTp.TabIndex = 2;
            this.SubjectSquadTp.Text = "科目班级";
            this.SubjectSquadTp.UseVisualStyleBackColor = true;
            // 
            // SubjectSquadTree
            // 
            this.SubjectSquadTree.Dock = DockStyle.Fill;
            this.SubjectSquadTree.Font = new Font(DefaultFont.FontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SubjectSquadTree.HideSelection = false;
            this.SubjectSquadTree.ItemHeight = 20;
            this.SubjectSquadTree.Location = new Point(3, 28);
            this.SubjectSquadTree.Name = "SubjectSquadTree";
            this.SubjectSquadTree.Size = new Size(362, 363);
            this.SubjectSquadTree.TabIndex = 12;
            this.SubjectSquadTree.AfterSelect += new TreeViewEventHandler(this.SquadSubjectTree_AfterSelect);
            // 
            // SubjectSquadTreeTs
            // 
            this.SubjectSquadTreeTs.Items.AddRange(new ToolStripItem[] {
            this.SubjectSquadTreeExpandTx,
            this.SubjectSquadTreeCollapseTs});
            this.SubjectSquadTreeTs.Location = new Point(3, 3);
            this.SubjectSquadTreeTs.Name = "SubjectSquadTreeTs";
            this.SubjectSquadTreeTs.Size = new Size(362, 25);
            this.SubjectSquadTreeTs.TabIndex = 11;
            this.SubjectSquadTreeTs.Text = "toolStrip1";
            // 
            // SubjectSquadTreeExpandTx
            // 
            this.SubjectSquadTreeExpandTx.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SubjectSquadTreeExpandTx.ImageTransparentColor = Color.Magenta;
            this.SubjectSquadTreeExpandTx.Name = "SubjectSquadTreeExpandTx";
            this.SubjectSquadTreeExpandTx.Size = new Size(33, 22);
            this.SubjectSquadTreeExpandTx.Text = "展开";
            this.SubjectSquadTreeExpandTx.Click += new EventHandler(this.SubjectSquadTreeExpandTx_Click);
            // 
            // SubjectSquadTreeCollapseTs
            // 
            this.SubjectSquadTreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SubjectSquadTreeCollapseTs.ImageTransparentColor = Color.Magenta;
            this.SubjectSquadTreeCollapseTs.Name = "SubjectSquadTreeCollapseTs";
            this.SubjectSquadTreeCollapseTs.Size = new Size(33, 22);
            this.SubjectSquadTreeCollapseTs.Text = "收缩";
            this.SubjectSquadTreeCollapseTs.Click += new EventHandler(this.SubjectSquadTreeCollapseTs_Click);
            // 
            // SquadSubjectTp
            // 
            this.SquadSubjectTp.Controls.Add(this.SquadSubjectTree);
            this.SquadSubjectTp.Controls.Add(this.SquadSubjectTreeTs);
            this.SquadSubjectTp.Location = new Point(4, 22);
            this.SquadSubjectTp.Name = "SquadSubjectTp";
            this.SquadSubjectTp.Padding = new Padding(3);
            this.SquadSubjectTp.Size = new Size(368, 394);
            this.SquadSubjectTp.TabIndex = 1;
            this.SquadSubjectTp.Text = "班级科目";
            this.SquadSubjectTp.UseVisualStyleBackColor = true;
            // 
            // SquadSubjectTree
            // 
            this.SquadSubjectTree.Dock = DockStyle.Fill;
            this.SquadSubjectTree.Font = new Font(DefaultFont.FontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.SquadSubjectTree.HideSelection = false;
            this.SquadSubjectTree.ItemHeight = 20;
            this.SquadSubjectTree.Location = new Point(3, 28);
            this.SquadSubjectTree.Name = "SquadSubjectTree";
            this.SquadSubjectTree.Size = new Size(362, 363);
            this.SquadSubjectTree.TabIndex = 12;
            this.SquadSubjectTree.AfterSelect += new TreeViewEventHandler(this.SquadSubjectTree_AfterSelect);
            // 
            // SquadSubjectTreeTs
            // 
            this.SquadSubjectTreeTs.Items.AddRange(new ToolStripItem[] {
            this.SquadSubjectTreeExpandTx,
            this.SquadSubjectTreeCollapseTs});
            this.SquadSubjectTreeTs.Location = new Point(3, 3);
            this.SquadSubjectTreeTs.Name = "SquadSubjectTreeTs";
            this.SquadSubjectTreeTs.Size = new Size(362, 25);
            this.SquadSubjectTreeTs.TabIndex = 11;
            this.SquadSubjectTreeTs.Text = "toolStrip1";
            // 
            // SquadSubjectTreeExpandTx
            // 
            this.SquadSubjectTreeExpandTx.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SquadSubjectTreeExpandTx.ImageTransparentColor = Color.Magenta;
            this.SquadSubjectTreeExpandTx.Name = "SquadSubjectTreeExpandTx";
            this.SquadSubjectTreeExpandTx.Size = new Size(33, 22);
            this.SquadSubjectTreeExpandTx.Text = "展开";
            this.SquadSubjectTreeExpandTx.Click += new EventHandler(this.SquadSubjectTreeExpandTx_Click);
            // 
            // SquadSubjectTreeCollapseTs
            // 
            this.SquadSubjectTreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.SquadSubjectTreeCollapseTs.ImageTransparentColor = Color.Magenta;
            this.SquadSubjectTreeCollapseTs.Name = "SquadSubjectTreeCollapseTs";
            this.SquadSubjectTreeCollapseTs.Size = new Size(33, 22);
            this.SquadSubjectTreeCollapseTs.Text = "收缩";
            this.SquadSubjectTreeCollapseTs.Click += new EventHandler(this.SquadSubjectTreeCollapseTs_Click);
            // 
            // ResourceTc
            // 
            this.ResourceTc.Controls.Add(this.TeacherGridTp);
            this.ResourceTc.Controls.Add(this.TeacherTreeTp);
            this.ResourceTc.Controls.Add(this.tabPage4);
            this.ResourceTc.Dock = DockStyle.Fill;
            this.ResourceTc.Location = new Point(0, 0);
            this.ResourceTc.Name = "ResourceTc";
            this.ResourceTc.SelectedIndex = 0;
            this.ResourceTc.Size = new Size(312, 420);
            this.ResourceTc.TabIndex = 6;
            // 
            // TeacherGridTp
            // 
            this.TeacherGridTp.Controls.Add(this.TeacherGrid);
            this.TeacherGridTp.Controls.Add(this.statusStrip2);
            this.TeacherGridTp.Controls.Add(this.SetBtn_TchGrid);
            this.TeacherGridTp.Controls.Add(this.NameQueryUc_Tch);
            this.TeacherGridTp.Location = new Point(4, 22);
            this.TeacherGridTp.Name = "TeacherGridTp";
            this.TeacherGridTp.Padding = new Padding(3);
            this.TeacherGridTp.Size = new Size(304, 394);
            this.TeacherGridTp.TabIndex = 0;
            this.TeacherGridTp.Text = "老师表格";
            this.TeacherGridTp.UseVisualStyleBackColor = true;
            // 
            // TeacherGrid
            // 
            this.TeacherGrid.AllowUserToAddRows = false;
            this.TeacherGrid.AllowUserToDeleteRows = false;
            teacherGridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            teacherGridHeaderStyle.BackColor = SystemColors.Control;
            teacherGridHeaderStyle.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            teacherGridHeaderStyle.ForeColor = SystemColors.WindowText;
            teacherGridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            teacherGridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            teacherGridHeaderStyle.WrapMode = DataGridViewTriState.False;
            this.TeacherGrid.ColumnHeadersDefaultCellStyle = teacherGridHeaderStyle;
            this.TeacherGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TeacherGrid.Dock = DockStyle.Fill;
            this.TeacherGrid.Location = new Point(33, 85);
            this.TeacherGrid.MultiSelect = false;
            this.TeacherGrid.Name = "TeacherGrid";
            this.TeacherGrid.ReadOnly = true;
            this.TeacherGrid.RowTemplate.Height = 23;
            this.TeacherGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.TeacherGrid.Size = new Size(268, 284);
            this.TeacherGrid.TabIndex = 9;
            this.TeacherGrid.SelectionChanged += new EventHandler(this.TeacherGrid_SelectionChanged);
            this.TeacherGrid.DoubleClick += new EventHandler(this.SetBtn_TchGrid_Click);
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new ToolStripItem[] {
            this.TeacherActCountSi});
            this.statusStrip2.Location = new Point(33, 369);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new Size(268, 22);
            this.statusStrip2.TabIndex = 6;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // TeacherActCountSi
            // 
            this.TeacherActCountSi.Name = "TeacherActCountSi";
            this.TeacherActCountSi.Size = new Size(65, 17);
            this.TeacherActCountSi.Text = "";
            // 
            // SetBtn_TchGrid
            // 
            this.SetBtn_TchGrid.BackColor = Color.LightSteelBlue;
            this.SetBtn_TchGrid.Dock = DockStyle.Left;
            this.SetBtn_TchGrid.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_TchGrid.Location = new Point(3, 85);
            this.SetBtn_TchGrid.Name = "SetBtn_TchGrid";
            this.SetBtn_TchGrid.Size = new Size(30, 306);
            this.SetBtn_TchGrid.TabIndex = 8;
            this.SetBtn_TchGrid.Text = "授权";
            this.SetBtn_TchGrid.UseVisualStyleBackColor = false;
            this.SetBtn_TchGrid.Click += new EventHandler(this.SetBtn_TchGrid_Click);
            // 
            // NameQueryUc_Tch
            // 
            this.NameQueryUc_Tch.Dock = DockStyle.Top;
            this.NameQueryUc_Tch.Location = new Point(3, 3);
            this.NameQueryUc_Tch.Name = "NameQueryUc_Tch";
            this.NameQueryUc_Tch.Size = new Size(298, 82);
            this.NameQueryUc_Tch.TabIndex = 7;
            this.NameQueryUc_Tch.Query += new EventHandler<QueryEventArgs2>(this.NameQueryUc_Tch_QueryClick);
            // 
            // TeacherTreeTp
            // 
            this.TeacherTreeTp.Controls.Add(this.TeacherTv);
            this.TeacherTreeTp.Controls.Add(this.SetBtn_TchTree);
            this.TeacherTreeTp.Controls.Add(this.TreeTs);
            this.TeacherTreeTp.Location = new Point(4, 22);
            this.TeacherTreeTp.Name = "TeacherTreeTp";
            this.TeacherTreeTp.Padding = new Padding(3);
            this.TeacherTreeTp.Size = new Size(304, 394);
            this.TeacherTreeTp.TabIndex = 3;
            this.TeacherTreeTp.Text = "老师树";
            this.TeacherTreeTp.UseVisualStyleBackColor = true;
            // 
            // TeacherTv
            // 
            this.TeacherTv.Dock = DockStyle.Fill;
            this.TeacherTv.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.TeacherTv.Font = new Font(DefaultFont.FontFamily, 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.TeacherTv.HideSelection = false;
            this.TeacherTv.ItemHeight = 20;
            this.TeacherTv.Location = new Point(33, 28);
            this.TeacherTv.Name = "TeacherTv";
            this.TeacherTv.Size = new Size(268, 363);
            this.TeacherTv.TabIndex = 11;
            this.TeacherTv.DrawNode += new DrawTreeNodeEventHandler(this.TeacherTv_DrawNode);
            this.TeacherTv.DoubleClick += new EventHandler(this.TeacherTv_DoubleClick);
            // 
            // SetBtn_TchTree
            // 
            this.SetBtn_TchTree.BackColor = Color.LightSteelBlue;
            this.SetBtn_TchTree.Dock = DockStyle.Left;
            this.SetBtn_TchTree.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_TchTree.Location = new Point(3, 28);
            this.SetBtn_TchTree.Name = "SetBtn_TchTree";
            this.SetBtn_TchTree.Size = new Size(30, 363);
            this.SetBtn_TchTree.TabIndex = 9;
            this.SetBtn_TchTree.Text = "授权";
            this.SetBtn_TchTree.UseVisualStyleBackColor = false;
            this.SetBtn_TchTree.Click += new EventHandler(this.SetBtn_TchTree_Click);
            // 
            // TreeTs
            // 
            this.TreeTs.Items.AddRange(new ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs,
            this.toolStripSeparator3,
            this.toolStripLabel2,
            this.FindItemTb,
            this.FindItemNextTs});
            this.TreeTs.Location = new Point(3, 3);
            this.TreeTs.Name = "TreeTs";
            this.TreeTs.Size = new Size(298, 25);
            this.TreeTs.TabIndex = 13;
            this.TreeTs.Text = "toolStrip2";
            // 
            // TreeExpandTx
            // 
            this.TreeExpandTx.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TreeExpandTx.ImageTransparentColor = Color.Magenta;
            this.TreeExpandTx.Name = "TreeExpandTx";
            this.TreeExpandTx.Size = new Size(33, 22);
            this.TreeExpandTx.Text = "展开";
            this.TreeExpandTx.Click += new EventHandler(this.TreeExpandTx_Click);
            // 
            // TreeCollapseTs
            // 
            this.TreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.TreeCollapseTs.ImageTransparentColor = Color.Magenta;
            this.TreeCollapseTs.Name = "TreeCollapseTs";
            this.TreeCollapseTs.Size = new Size(33, 22);
            this.TreeCollapseTs.Text = "收缩";
            this.TreeCollapseTs.Click += new EventHandler(this.TreeCollapseTs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new Size(41, 22);
            this.toolStripLabel2.Text = "查找：";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new Size(100, 25);
            this.FindItemTb.ToolTipText = "输入名称或拼音首字母查找";
            this.FindItemTb.KeyDown += new KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.TextChanged += new EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new Size(23, 22);
            this.FindItemNextTs.Text = "↓";
            this.FindItemNextTs.ToolTipText = "查找下一个(F3)";
            this.FindItemNextTs.Click += new EventHandler(this.FindItemNextTs_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.ClassroomGrid);
            this.tabPage4.Controls.Add(this.SetBtn_Cls);
            this.tabPage4.Controls.Add(this.NameQueryUc_Cls);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(304, 394);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "教室";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // ClassroomGrid
            // 
            this.ClassroomGrid.AllowUserToAddRows = false;
            this.ClassroomGrid.AllowUserToDeleteRows = false;
            classroomGridHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            classroomGridHeaderStyle.BackColor = SystemColors.Control;
            classroomGridHeaderStyle.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            classroomGridHeaderStyle.ForeColor = SystemColors.WindowText;
            classroomGridHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            classroomGridHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            classroomGridHeaderStyle.WrapMode = DataGridViewTriState.False;
            this.ClassroomGrid.ColumnHeadersDefaultCellStyle = classroomGridHeaderStyle;
            this.ClassroomGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ClassroomGrid.Dock = DockStyle.Fill;
            this.ClassroomGrid.Location = new Point(33, 53);
            this.ClassroomGrid.MultiSelect = false;
            this.ClassroomGrid.Name = "ClassroomGrid";
            this.ClassroomGrid.ReadOnly = true;
            this.ClassroomGrid.RowTemplate.Height = 23;
            this.ClassroomGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ClassroomGrid.Size = new Size(268, 338);
            this.ClassroomGrid.TabIndex = 13;
            this.ClassroomGrid.DoubleClick += new EventHandler(this.SetBtn_Cls_Click);
            // 
            // SetBtn_Cls
            // 
            this.SetBtn_Cls.BackColor = Color.LightSteelBlue;
            this.SetBtn_Cls.Dock = DockStyle.Left;
            this.SetBtn_Cls.Font = new Font(DefaultFont.FontFamily, 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.SetBtn_Cls.Location = new Point(3, 53);
            this.SetBtn_Cls.Name = "SetBtn_Cls";
            this.SetBtn_Cls.Size = new Size(30, 338);
            this.SetBtn_Cls.TabIndex = 12;
            this.SetBtn_Cls.Text = "授权";
            this.SetBtn_Cls.UseVisualStyleBackColor = false;
            this.SetBtn_Cls.Click += new EventHandler(this.SetBtn_Cls_Click);
            // 
            // NameQueryUc_Cls
            // 
            this.NameQueryUc_Cls.Dock = DockStyle.Top;
            this.NameQueryUc_Cls.Location = new Point(3, 3);
            this.NameQueryUc_Cls.Name = "NameQueryUc_Cls";
            this.NameQueryUc_Cls.Size = new Size(298, 50);
            this.NameQueryUc_Cls.TabIndex = 14;
            this.NameQueryUc_Cls.Query += new EventHandler<QueryEventArgs>(this.NameQueryUc_Cls_QueryClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SaveBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 420);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(692, 53);
            this.panel1.TabIndex = 44;
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new Point(77, 18);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new Size(75, 23);
            this.SaveBtn.TabIndex = 9;
            this.SaveBtn.Text = "保存";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new EventHandler(this.SaveBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(614, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.TabIndex = 8;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(542, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.TabIndex = 7;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // RandomTeacherTs
            // 
            this.RandomTeacherTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.RandomTeacherTs.ImageTransparentColor = Color.Magenta;
            this.RandomTeacherTs.Name = "RandomTeacherTs";
            this.RandomTeacherTs.Size = new Size(81, 22);
            this.RandomTeacherTs.Text = "随机授权老师";
            this.RandomTeacherTs.Click += new EventHandler(this.RandomTeacherTs_Click);
            // 
            // SetLessonResourceFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(692, 473);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(700, 500);
            this.Name = "SetLessonResourceFm";
            this.Text = "设置授课老师和教室";
            this.FormClosing += new FormClosingEventHandler(this.SetLessonResourceFm_FormClosing);
            this.Load += new EventHandler(this.SetLessonResourceFm_Load);
            this.KeyDown += new KeyEventHandler(this.SetLessonResourceFm_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.LessonTc.ResumeLayout(false);
            this.GridTp.ResumeLayout(false);
            this.GridTp.PerformLayout();
            ((ISupportInitialize)this.LessonGrid).EndInit();
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.SubjectSquadTp.ResumeLayout(false);
            this.SubjectSquadTp.PerformLayout();
            this.SubjectSquadTreeTs.ResumeLayout(false);
            this.SubjectSquadTreeTs.PerformLayout();
            this.SquadSubjectTp.ResumeLayout(false);
            this.SquadSubjectTp.PerformLayout();
            this.SquadSubjectTreeTs.ResumeLayout(false);
            this.SquadSubjectTreeTs.PerformLayout();
            this.ResourceTc.ResumeLayout(false);
            this.TeacherGridTp.ResumeLayout(false);
            this.TeacherGridTp.PerformLayout();
            ((ISupportInitialize)this.TeacherGrid).EndInit();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.TeacherTreeTp.ResumeLayout(false);
            this.TeacherTreeTp.PerformLayout();
            this.TreeTs.ResumeLayout(false);
            this.TreeTs.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            ((ISupportInitialize)this.ClassroomGrid).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private SplitContainer splitContainer1;
        /// <summary>
        /// Read-only with cell selection, so values change only through the handlers, and a
        /// multi-cell selection can cover several rows.
        /// </summary>
        private DataGridView LessonGrid;
        private Panel panel3;
        /// <summary>
        /// Grade filter. Item 0 is 全部 with AutoId 0.
        /// </summary>
        private ComboBox GradeCb;
        private Label label5;
        /// <summary>
        /// Subject filter. Items 0 and 1 are 全部 and 公共, both with AutoId 0.
        /// </summary>
        private ComboBox SubjectCb;
        private Label label3;
        private TabControl ResourceTc;
        private TabPage TeacherGridTp;
        /// <summary>
        /// Single-row selection. Its SelectionChanged updates the lesson total, and its
        /// double-click assigns.
        /// </summary>
        private DataGridView TeacherGrid;
        private Button SetBtn_TchGrid;
        private StatusStrip statusStrip2;
        /// <summary>
        /// Status text set by TeacherGrid_SelectionChanged. It is empty for 未授权 or when no teacher
        /// is selected.
        /// </summary>
        private ToolStripStatusLabel TeacherActCountSi;
        /// <summary>
        /// Teacher query panel. Its subject follows the current lesson row or tree node.
        /// </summary>
        private NameQueryPanel_Tch NameQueryUc_Tch;
        private TabPage tabPage4;
        private Button SetBtn_Cls;
        private DataGridView ClassroomGrid;
        private NameQueryPanel NameQueryUc_Cls;
        private Panel panel1;
        /// <summary>
        /// DialogResult Cancel, which FormClosing treats as the case that asks before saving.
        /// </summary>
        protected Button CancelBtn;
        /// <summary>
        /// DialogResult OK, which saves pending edits without asking.
        /// </summary>
        protected Button OkBtn;
        private TabPage TeacherTreeTp;
        private Button SetBtn_TchTree;
        protected Button SaveBtn;
        /// <summary>
        /// Group nodes have no Tag, and member nodes carry an EnVCTeacher.
        /// </summary>
        private TreeView TeacherTv;
        protected ToolStrip MainTs;
        protected ToolStripButton SltTeacherTs;
        private ToolStripButton SltClassroomTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripDropDownButton ImportExportTs;
        private ToolStripMenuItem ExportTemplateTs;
        private ToolStripMenuItem ExportTs;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ImportTs;
        /// <summary>
        /// Its selected tab decides which lesson rows the assign buttons change.
        /// </summary>
        private TabControl LessonTc;
        private TabPage GridTp;
        private TabPage SquadSubjectTp;
        /// <summary>
        /// Class→subject tree. Its leaves are tagged with rows from ilist_lessonAll.
        /// </summary>
        private TreeView SquadSubjectTree;
        private ToolStrip SquadSubjectTreeTs;
        private ToolStripButton SquadSubjectTreeExpandTx;
        private ToolStripButton SquadSubjectTreeCollapseTs;
        private TabPage SubjectSquadTp;
        /// <summary>
        /// Subject→class tree. Its subject nodes are tagged with EnVCSubject and its leaves with
        /// rows.
        /// </summary>
        private TreeView SubjectSquadTree;
        private ToolStrip SubjectSquadTreeTs;
        private ToolStripButton SubjectSquadTreeExpandTx;
        private ToolStripButton SubjectSquadTreeCollapseTs;
        private ToolStrip TreeTs;
        private ToolStripButton TreeExpandTx;
        private ToolStripButton TreeCollapseTs;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel toolStripLabel2;
        /// <summary>
        /// Its TextChanged searches forward, and Enter finds the next match.
        /// </summary>
        private ToolStripTextBox FindItemTb;
        private ToolStripButton FindItemNextTs;
        /// <summary>
        /// Sits in MainTs after the classroom button and fills only empty teacher slots.
        /// </summary>
        private ToolStripButton RandomTeacherTs;

        #endregion

    }
}
