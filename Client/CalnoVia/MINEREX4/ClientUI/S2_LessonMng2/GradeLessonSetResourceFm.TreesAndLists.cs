/*
 * Part of the lesson resource-assignment form: it fills the teacher tree, the teacher and
 * classroom lists and the filtered lesson grid, and lets a double-clicked teacher be written onto
 * the chosen lessons. Lessons are ViewLessonAtSetResource objects held in LessonList, in the grid,
 * and in the Tag of the leaf nodes of SquadSubjectTree and SubjectSquadTree, so a change made in
 * one view shows in all of them. After an assignment, RefreshTreeNodeTexts rewrites the leaf
 * captions. When the lesson selection changes, the teacher query is re-run for the lesson's
 * subject and InitRightCheck marks that lesson's teachers in the teacher list and tree, using the
 * currentTeacher and autoCheck fields.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Extend;
using TorsaRen.Pub;
using System.Windows;
using System.Windows.Forms;
using Aspose.Cells;

using TorsaRen.Framework;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.SolutionEngine;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    internal partial class GradeLessonSetResourceFm : Form
    {
        /// <summary>
        /// Both trees are walked three levels deep, and only the third-level nodes are treated as
        /// lessons. Their captions are rebuilt from each lesson's current state, so this must run
        /// after any change to teachers or classrooms.
        /// </summary>
        private void RefreshTreeNodeTexts()
        {
            //实时回写【班级-科目】的资源安排情况
            foreach (TreeNode nodeSquad in SquadSubjectTree.Nodes)
            {
                foreach (TreeNode nodeSubject in nodeSquad.Nodes)
                {
                    foreach (TreeNode node in nodeSubject.Nodes)
                    {
                        ViewLessonAtSetResource res = node.Tag as ViewLessonAtSetResource;
                        // The caption starts with "* " for a modified lesson and an ideographic
                        // space otherwise. Then come the subject name and teacher name passed
                        // through ToUniform with 6 and 4 and the ideographic space, then the
                        // classroom name. This tree shows the subject, because the class is
                        // already given by the parent node.
                        string test = (res.IsModify ? "* " : "\u3000") + "\u3000" + res.SubjectName.ToUniform(6, '\u3000') + "\u3000" + res.TeacherName.ToUniform(4, '\u3000') + "\u3000" + res.ClassroomName;

                        // A caption is assigned only when it differs, so nodes whose text is
                        // already right are left untouched.
                        if (node.Text != test)
                            node.Text = test;
                    }
                }
            }
            //实时回写【科目-班级】的资源安排情况
            foreach (TreeNode nodeSubject in SubjectSquadTree.Nodes)
            {
                foreach (TreeNode nodeSquad in nodeSubject.Nodes)
                {
                    foreach (TreeNode node in nodeSquad.Nodes)
                    {
                        ViewLessonAtSetResource res = node.Tag as ViewLessonAtSetResource;
                        // Same layout as the class-subject tree, but this tree shows the class
                        // name, because here the subject comes from the grandparent node.
                        string test = (res.IsModify ? "* " : "\u3000") + "\u3000" + res.SquadName.ToUniform(6, '\u3000') + "\u3000" + res.TeacherName.ToUniform(4, '\u3000') + "\u3000" + res.ClassroomName;

                        if (node.Text != test)
                            node.Text = test;
                    }
                }
            }
        }

        private void LoadTeacherTree()
        {
            // The returned root itself is not shown. Each of its children becomes a top-level node
            // of TeacherTv.
            EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.LessonEdit, Data.Common.TeacherType.HasLesson);
            //添加闲置资源树
            root.Nodes.Insert(0, new EntityTreeNode() { Name = "未排名师闲置资源", MemberList = new List<EntityIdf>() { new EntityIdf(new EnVCTeacher() { Name = "闲置资源" }) } });
            // The idle-resource group inserted above is at index 0, so it becomes the first
            // top-level node and is selected by default below.
            foreach (EntityTreeNode child in root.Nodes)
                TeacherTv.Nodes.Add(BuildTeacherTreeNode(child));
            TeacherTv.ExpandAll();

            if ((TeacherTv.Nodes != null) && (TeacherTv.Nodes.Count > 0))
                TeacherTv.SelectedNode = TeacherTv.Nodes[0];
        }

        /// <summary>
        /// Recursively copies the entity tree into TreeNodes. Child groups are added first and
        /// member teachers after them, so within a group the subgroups come before the teachers.
        /// Only teacher nodes get a Tag, which the double-click handler uses to tell teachers from
        /// group nodes.
        /// </summary>
        private TreeNode BuildTeacherTreeNode(EntityTreeNode entityTreeNode)
        {
            TreeNode entityTreeNodeAdapter = new TreeNode() { Text = entityTreeNode.Name };

            if ((entityTreeNode.Nodes != null) && (entityTreeNode.Nodes.Count > 0))
            {
                foreach (EntityTreeNode child in entityTreeNode.Nodes)
                    entityTreeNodeAdapter.Nodes.Add(BuildTeacherTreeNode(child));
            }

            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf item in entityTreeNode.MemberList)
                {
                    //临时支持【闲置项目】通过名称初始化，而不是通过Id
                    EnVCTeacher team = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(item.EntityId);

                    // The idle entry's member is not found by TryGetTeacher, so a stand-alone
                    // teacher is built from the member's name. That teacher keeps AutoId 0, which
                    // the double-click handler reads as clearing the teacher.
                    if (team == null)
                        team = new EnVCTeacher() { Name = item.Name };

                    TreeNode planTeamTreeRoute = new TreeNode() { Text = team.Name, Tag = team };

                    entityTreeNodeAdapter.Nodes.Add(planTeamTreeRoute);
                }
            }

            return entityTreeNodeAdapter;
        }

        #region 根据年级，学科 显示课节
        private void SubjectCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            FilterLessons();
        }

        private void FilterLessons()
        {
            // Nothing is bound until LessonList exists, so a filter change before loading has no
            // effect.
            if (LessonList != null)
            {
                // A grade with AutoId 0 counts as no grade filter. A lesson with no grade is shown
                // only when no grade filter is set.
                var grade = GradeCb.SelectedItem == null || (GradeCb.SelectedItem as EnVCGrade).AutoId == 0 ? null : GradeCb.SelectedItem as EnVCGrade;
                var subject = SubjectCb.SelectedItem == null ? null : SubjectCb.SelectedItem as EnVCSubject;
                // "全部" is no filter; "无" (AutoId 0) keeps the class-manager rows.
                if (subject != null && subject.AutoId == 0 && subject.Name == "全部")
                    subject = null;
                // The combo items are copies of the base data the lessons hold, so they are matched
                // by AutoId.
                IEnumerable<ViewLessonAtSetResource> glist = LessonList.Where(x => (grade == null || (x.Grade != null && x.Grade.AutoId == grade.AutoId)) && (subject == null || x.Subject.AutoId == subject.AutoId));
                if (glist == null)
                    glist = new List<ViewLessonAtSetResource>();
                // The bound list is a fresh copy, so later filtering does not change what the grid
                // already holds. The second argument joins the solution name to a fixed label.
                LessonGridBind.Binding(glist.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "-资源安排-课节列表");

                // The teacher, classroom and export buttons are enabled only while the filtered
                // grid has at least one row.
                SltTeacherTs.Enabled = LessonGridBind.DataSource.Count > 0;
                SltClassroomTs.Enabled = LessonGridBind.DataSource.Count > 0;

                ExportTs.Enabled = LessonGridBind.DataSource.Count > 0;
            }
        }

        #endregion

        //查询教师列表
        private void RefreshTeacherList(object sender, QueryEventArgs2 e)
        {
            // The current row is saved before rebinding, because the query returns new objects.
            // After binding it is found again by AutoId.
            EnVCTeacher selected = TeacherGridBind.Current;
            IList<EnVCTeacher> teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(e.Name, e.GetSubject(), Data.Common.TeacherType.HasLesson);
            // isSearchTeacher is true only when a name filter was typed.
            isSearchTeacher = !string.IsNullOrEmpty(e.Name);
            // The idle entry goes at the end of the teacher list, while the classroom list below
            // puts it first.
            teachers.Add(new EnVCTeacher() { Name = "闲置资源" });

            //标记当前课节已安排的教师
            ViewLessonAtSetResource current = GetCurrentResource();
            // IsSelect is rewritten only when the current lesson has at least one teacher.
            // Otherwise the flags stay as the query returned them.
            if (current != null && current.AtEditTeachers != null && current.AtEditTeachers.Count > 0)
            {
                foreach (EnVCTeacher teacher in teachers)
                    teacher.IsSelect = current.AtEditTeachers.Any(x => x.AutoId == teacher.AutoId);
            }

            TeacherGridBind.Binding(SequenceHelper.ReSequence<EnVCTeacher>(teachers), VC4WinFmApp.SolutionEngine.Solution.Name + "-资源安排-教师列表");

            if (selected != null)
            {
                selected = teachers.FirstOrDefault(x => x.AutoId == selected.AutoId);
                if (selected != null)
                    TeacherGridBind.Current = selected;
            }
        }

        //查询教室列表
        private void RefreshClassroomList(object sender, QueryEventArgs e)
        {
            // Same pattern as the teacher list: remember the current row, re-query, and restore it
            // by AutoId if it is still present.
            EnVCClassroom selected = ClassroomGridBind.Current;
            IList<EnVCClassroom> classrooms = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.QueryClassroom(e.Name);
            classrooms.Insert(0, new EnVCClassroom() { Name = "闲置资源" });

            ClassroomGridBind.Binding(SequenceHelper.ReSequence<EnVCClassroom>(classrooms), VC4WinFmApp.SolutionEngine.Solution.Name + "-资源安排-教室列表");

            if (selected != null)
            {
                selected = classrooms.FirstOrDefault(x => x.AutoId == selected.AutoId);
                if (selected != null)
                    ClassroomGridBind.Current = selected;
            }
        }

        #region 查询优质教师

        private void TeacherGrid_SelectionChanged(object sender, EventArgs e)
        {
            var teacher = TeacherGridBind.Current;
            // A row with AutoId 0, such as the idle entry, gets no count, and the label goes back
            // to its default text.
            if (teacher == null || teacher.AutoId == 0)
            {
                TeacherActCountSi.Text = "统计模板";
                return;
            }

            //课节中已安排的课时
            double count = LessonList.Sum(x => x.AtEditTeachers != null && x.AtEditTeachers.Any(t => t.AutoId == teacher.AutoId) ? x.LessonActCount : 0);

            //加上自定义活动，并扣除与课节重复的部分
            List<EnVCCustomAct> customActs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(VC4WinFmApp.SolutionEngine.Solution.SolutionId);
            // Each custom activity whose first teacher is this teacher adds one.
            int actCount = customActs.Count(x => x.Teacher1Id == teacher.AutoId);
            count += actCount;
            List<long> lessonIds = customActs.Select(x => x.LessionId).ToList();
            // This subtracts one for each lesson that a custom activity refers to and whose first
            // teacher is this teacher. With 5 from lessons, 2 matching activities and 1 such
            // lesson, the label shows 5 + 2 - 1 = 6.
            int repeatCount = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(x => lessonIds.Contains(x.AutoId)).Count(x => x.Teacher1Id == teacher.AutoId);
            count -= repeatCount;

            TeacherActCountSi.Text = string.Concat(new object[] { "当前选中教师：", teacher.Name, "，已安排课节数：", count });
        }

        /// <summary>
        /// The six handlers below only expand or collapse one tree each.
        /// </summary>
        private void TreeExpandTx_Click(object sender, EventArgs e)
        {
            TeacherTv.ExpandAll();
        }

        private void TreeCollapseTs_Click(object sender, EventArgs e)
        {
            TeacherTv.CollapseAll();
        }

        private void SubjectSquadTreeExpandTx_Click(object sender, EventArgs e)
        {
            SubjectSquadTree.ExpandAll();
        }

        private void SubjectSquadTreeCollapseTs_Click(object sender, EventArgs e)
        {
            SubjectSquadTree.CollapseAll();
        }

        private void SquadSubjectTreeExpandTx_Click(object sender, EventArgs e)
        {
            SquadSubjectTree.ExpandAll();
        }

        private void SquadSubjectTreeCollapseTs_Click(object sender, EventArgs e)
        {
            SquadSubjectTree.CollapseAll();
        }

        private void TeacherTv_DoubleClick(object sender, EventArgs e)
        {
            // Group nodes have no Tag, so double-clicking a group does nothing.
            if ((TeacherTv.SelectedNode == null) || (TeacherTv.SelectedNode.Tag == null))
                return;

            //得到当前选中的教师
            EnVCTeacher currentTeacher = TeacherTv.SelectedNode.Tag as EnVCTeacher;
            // The idle entry has AutoId 0, so it assigns null and removes the teacher instead of
            // setting a placeholder teacher.
            if ((currentTeacher != null) && (currentTeacher.AutoId == 0))
                currentTeacher = null;

            if (LessonTc.SelectedTab == GridTp)
            {
                // On the grid tab, every selected row is changed, not only the current one.
                foreach (ViewLessonAtSetResource item in LessonGridBind.SelectedObjects)
                    item.AtEditTeacher = currentTeacher;
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                TreeNode root = SubjectSquadTree.SelectedNode;
                if (root == null)
                    return;

                //如果选中的是科目
                if (root.Tag is EnVCSubject)
                {
                    // When a subject node is selected, the teacher goes to each of its direct
                    // child lessons.
                    foreach (TreeNode node in root.Nodes)
                    {
                        ViewLessonAtSetResource lessonClass = node.Tag as ViewLessonAtSetResource;
                        lessonClass.AtEditTeacher = currentTeacher;
                    }
                }
                else if (root.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource lessonClass = root.Tag as ViewLessonAtSetResource;
                    lessonClass.AtEditTeacher = currentTeacher;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                TreeNode root = SquadSubjectTree.SelectedNode;
                if (root == null)
                    return;

                // On the class-subject tab, only a lesson node is changed. A selected class or
                // subject node leaves everything as it is.
                if (root.Tag is ViewLessonAtSetResource)
                {
                    (root.Tag as ViewLessonAtSetResource).AtEditTeacher = currentTeacher;
                }
            }

            // The grid is repainted and the tree captions are rebuilt, so the new teacher and the
            // "* " mark appear in every view.
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }

        /// <summary>
        /// 检查与教师矩阵与Grid的当前所选课节是否一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewBind_ViewLessonAtSetResource_SelectionChanged(object sender, EventArgs e)
        {
            // Only the grid tab is handled here. The class-subject tree has its own handler,
            // SquadSubjectTree_AfterSelect.
            if (LessonTc.SelectedTab == GridTp)
            {
                //获取当前Grid的选择科目
                EnVCSubject current = LessonGridBind.Current == null ? null : LessonGridBind.Current.Subject;

                //获取当前教师栏已选择科目
                EnVCSubject selected = NameQueryUc_Tch.GetSubject();

                //两个科目进行比较判断是否需要重新查询
                if ((selected == null ? -1 : selected.AutoId) != (current == null ? -1 : current.AutoId))
                {
                    NameQueryUc_Tch.ShowSubject(current);
                    NameQueryUc_Tch.RunQuery();
                }

                //查找教师矩阵需要检查的教师列表
                List<long> teachers = LessonGridBind.Current == null ? new List<long>() : LessonGridBind.Current.AtEditTeachers.Select(x => x.AutoId).ToList();
                InitRightCheck(teachers);
            }
        }

        private void InitRightCheck(List<long> teachers)
        {
            // Once currentTeacher has been set, this method changes nothing until something else
            // resets that field.
            if (currentTeacher != null)
            {
                return;
            }
            // autoCheck stays true for all of the updates below and is set back to false only at
            // the end.
            autoCheck = true;

            if (TeacherGridBind.DataSource != null)
            {
                foreach (EnVCTeacher item in TeacherGridBind.DataSource)
                    item.IsSelect = teachers.Contains(item.AutoId);
            }
            TeacherGrid.Invalidate();

            List<TreeNode> nodes = new List<TreeNode>();
            nodes = Helper.TreeViewHepler.GetAllNodes(TeacherTv);
            foreach (TreeNode node in nodes)
            {
                EnVCTeacher tea = node.Tag as EnVCTeacher;
                // Nodes without a teacher Tag, such as groups, are always unchecked. Teacher nodes
                // are checked only when their id is in the list.
                if (tea != null && teachers.Contains(tea.AutoId))
                    node.Checked = true;
                else
                    node.Checked = false;
            }

            // currentTeacher becomes the first list row that was marked above. If none is marked,
            // it stays null and the current row is cleared.
            if (currentTeacher == null)
                currentTeacher = TeacherGridBind.DataSource == null ? null : TeacherGridBind.DataSource.FirstOrDefault(x => x.IsSelect);
            TeacherGridBind.Current = currentTeacher;


            autoCheck = false;
        }

        private void SquadSubjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // When a subject node is selected, the teacher query switches to that subject every
            // time, without comparing first.
            if (e.Node.Tag is EnVCSubject)
            {
                NameQueryUc_Tch.ShowSubject(e.Node.Tag as EnVCSubject);
                NameQueryUc_Tch.RunQuery();


                //得到管理的所有课件的情况
                List<List<long>> nodes = new List<List<long>>();
                foreach (TreeNode child in e.Node.Nodes)
                {
                    if (child.Tag is ViewLessonAtSetResource)
                    {
                        var cc = (child.Tag as ViewLessonAtSetResource).AtEditTeachers.Select(x => x.AutoId).ToList();
                        nodes.Add(cc);
                    }
                }

                // This keeps only teacher ids found in every child lesson's list, so just the
                // teachers common to all of them are checked. For example, lists {1,2} and {2,3}
                // give {2}.
                var teachers = nodes.SelectAny(x => x).Distinct();
                var list = teachers.Where(x => nodes.TrueForAll(n => n.Contains(x))).ToList();
                InitRightCheck(list);
            }
            else if (e.Node.Tag is ViewLessonAtSetResource)
            {
                // A lesson node follows the same subject comparison and check-mark steps as the
                // grid handler.
                EnVCSubject current = (e.Node.Tag as ViewLessonAtSetResource).Subject;

                EnVCSubject selected = NameQueryUc_Tch.GetSubject();
                if ((selected == null ? -1 : selected.AutoId) != (current == null ? -1 : current.AutoId))
                {
                    NameQueryUc_Tch.ShowSubject(current);
                    NameQueryUc_Tch.RunQuery();
                }


                List<long> teachers = (e.Node.Tag as ViewLessonAtSetResource).AtEditTeachers.Select(x => x.AutoId).ToList();
                InitRightCheck(teachers);
            }
        }

        #endregion

        private void ExportTemplateTs_Click(object sender, EventArgs e)
        {
            // Dots in the product name become underscores before it is used in the suggested file
            // name. For example, "A.B" becomes "A_B".
            var name = AgencyInfo.ProductName;
            if (!string.IsNullOrEmpty(name))
                name = name.Replace('.', '_');

            string filePath = ExFileDialog.GetSaveFileName("导出文件到", name + " - 资源安排课节列表", VC4WinFmApp.Path_DataTemplate);
            if (!string.IsNullOrEmpty(filePath))
            {
                var res = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpLessonAtSetResource>(filePath);
                // Key reports whether the template file was written. On failure, Text is added to
                // the error message.
                if (res.Key)
                {
                    ExUI.ShowInfo("统计文件已导出到" + filePath);
                }
                else
                {
                    ExUI.ShowErrInfo("无法创建统计文件" + res.Text);
                }
            }
        }

    }


}
