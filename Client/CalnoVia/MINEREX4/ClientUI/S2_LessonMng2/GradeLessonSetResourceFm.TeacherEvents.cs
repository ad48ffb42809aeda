/*
 * Handles the teacher side of assigning teachers to grade lessons. A pick in the teacher grid or
 * teacher tree is written to the AtEditTeacher of the lessons selected in whichever of the three
 * lesson tabs is active. TeacherGrid_CellClick queues LoadCurrentTeacherAsync, which later sets
 * currentTeacher on the UI thread and ends the edit, so TeacherGrid_CellEndEdit_1 can act. Clicks
 * on the lesson grid or lesson trees clear currentTeacher, so a pending end-edit from those clicks
 * is ignored. The autoCheck and reflashThis flags stop handlers from reacting to check or redraw
 * changes that this code makes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;
using TorsaRen.Pub.Helper;
using TorsaRen.Pub;
using TorsaRen.Extend.ControlEx;
using Helper;
using System.Threading;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
internal partial class GradeLessonSetResourceFm : Form
{
    /// <summary>
    /// A null Grade passes a null sequence to ToUniform through the null-conditional, so the key
    /// can still be built for lessons with no grade.
    /// </summary>
    static string GetLessonResourceKey(ViewLessonAtSetResource item)
    {
        return ExString.ToUniform(item.Grade?.Sequence, 40) + ExString.ToUniform(item.SubjectSequence, 40) + ExString.ToUniform(item.SquadSequence, 40);
    }

    static string GetGradeLessonKey(ViewGradeLesson item)
    {
        // Only the first two parts go through ToUniform; the category sequence is appended raw,
        // and a null LessonCategory adds nothing to the key.
        return ExString.ToUniform(item.GradeSequence, 40) + ExString.ToUniform(item.SubjectSequence, 40) + item.LessonCategory?.Sequence;
    }

    /// <summary>
    /// Both this and IsResourceModifiedFilter return the item's IsModify flag unchanged.
    /// </summary>
    static bool IsResourceModified(ViewLessonAtSetResource item)
    {
        return item.IsModify;
    }

    static bool IsResourceModifiedFilter(ViewLessonAtSetResource item)
    {
        return item.IsModify;
    }

    void SetBtn_TchGrid_Click_1(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Double-click acts as a single choice: every teacher row is deselected and only the current
    /// row is marked before its teacher is assigned.
    /// </summary>
    void TeacherGrid_DoubleClick(object sender, EventArgs e)
    {
        EnVCTeacher newVal = TeacherGridBind.Current;
        foreach (var item in TeacherGridBind.DataSource)
        {
            item.IsSelect = false;
        }
        if (newVal != null) { newVal.IsSelect = true; }
        TeacherGrid.Invalidate();

        if (newVal != null)
        {
            // A row with AutoId 0 stands for no teacher, so choosing it sets AtEditTeacher to null
            // and clears the assignment.
            newVal = (newVal.AutoId == 0) ? null : newVal;
            // On the grid tab the teacher goes to every selected lesson row, not just the current
            // one.
            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (var item in LessonGridBind.SelectedObjects)
                {
                    item.AtEditTeacher = newVal;
                }
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                TreeNode selectNode = SubjectSquadTree.SelectedNode;
                if (selectNode == null) { return; }
                // A subject node passes the teacher to each child node's lesson; a lesson node
                // gets it directly.
                if (selectNode.Tag is EnVCSubject)
                {
                    foreach (TreeNode node in selectNode.Nodes)
                    {
                        ((node.Tag as ViewLessonAtSetResource)).AtEditTeacher = newVal;
                    }
                }
                else if (selectNode.Tag is ViewLessonAtSetResource)
                {
                    ((selectNode.Tag as ViewLessonAtSetResource)).AtEditTeacher = newVal;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                TreeNode selectNode = SquadSubjectTree.SelectedNode;
                if (selectNode == null) { return; }
                // On this tab only lesson nodes are assigned; any other selected node leaves the
                // lessons unchanged.
                if (selectNode.Tag is ViewLessonAtSetResource)
                {
                    ((selectNode.Tag as ViewLessonAtSetResource)).AtEditTeacher = newVal;
                }
            }
            // The grid is redrawn and the tree texts are rebuilt so both views show the new
            // assignment.
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }
    }

    void TeacherTv_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Setting Checked on a node raises AfterCheck again, so while autoCheck is true the
        // changes this method makes are not handled a second time.
        if (!autoCheck)
        {
            List<EnVCTeacher> addItems = new List<EnVCTeacher>();
            EnVCTeacher teacher = e.Node.Tag as EnVCTeacher;
            // A node that holds no teacher stands for its direct children, and every teacher among
            // them is collected, one level deep only.
            if (teacher == null)
            {
                if (e.Node.Nodes.Count == 1)
                {
                    teacher = e.Node.Nodes[0].Tag as EnVCTeacher;
                    if (teacher != null)
                    { addItems.Add(teacher); }
                }
                else
                {
                    foreach (TreeNode item in e.Node.Nodes)
                    {
                        var it = item.Tag as EnVCTeacher;
                        if (it != null)
                        {
                            addItems.Add(it);
                        }
                    }
                }
            }
            else
            { addItems.Add(teacher); }
            if (addItems.Count == 0) { return; }
            if (addItems.Count > 1)
            {
                // A group holding several teachers cannot be checked while the current lesson is
                // the isSetBanzhuren case, so the node is unchecked again.
                if (e.Node.Checked && isSetBanzhuren())
                {
                    e.Node.Checked = false;
                    ExUI.ShowErrInfo("班主任记录不能设置到多个年级学科中");
                    TeacherTv.Invalidate();
                }
            }
            foreach (var item in addItems)
            {
                teacher = item;
                if (teacher != null && e.Node.Checked)
                {

                    // In the isSetBanzhuren case, or when the entry named "8795ca97" with AutoId 0
                    // is checked, every other checked teacher with a different AutoId is
                    // unchecked, so only one stays checked.
                    if (isSetBanzhuren() || (teacher.AutoId == 0 && teacher.Name == "8795ca97"))
                    {
                        List<TreeNode> nodes = Helper.TreeViewHepler.GetAllCheckNodes(TeacherTv);
                        foreach (TreeNode node in nodes)
                        {
                            var etNode = node.Tag as EnVCTeacher;
                            if (etNode == null) { continue; }
                            if (etNode.AutoId != teacher.AutoId)
                            {
                                node.Checked = false;
                            }
                        }
                        TeacherTv.Invalidate();
                    }


                }
                if (teacher != null && e.Node.Checked)
                {
                    // Checking any teacher other than that special entry unchecks the special
                    // entry, so the two never stay checked together.
                    if (teacher.AutoId != 0 || teacher.Name != "8795ca97")
                    {
                        TreeNode nn = Helper.TreeViewHepler.GetAllNodes(TeacherTv).FirstOrDefault(q1 => (q1.Tag as EnVCTeacher) != null && (q1.Tag as EnVCTeacher).AutoId == 0 && (q1.Tag as EnVCTeacher).Name == "8795ca97");
                        if (nn != null) { nn.Checked = false; }
                        TeacherTv.Invalidate();
                    }
                }

                // For a real teacher, the group nodes and the AutoId-0 entries other than "班主任"
                // follow the node's check state. autoCheck is raised around the loop so these
                // changes are not handled as user checks.
                if (teacher != null && teacher.AutoId > 0)
                {
                    //设置所有父级，班主任类型除外
                    List<TreeNode> nodes = Helper.TreeViewHepler.GetAllNodes(TeacherTv).Where(q1 => (q1.Tag as EnVCTeacher) == null || ((q1.Tag as EnVCTeacher).AutoId == 0 && (q1.Tag as EnVCTeacher).Name != "班主任")).ToList();
                    autoCheck = true;
                    foreach (var item1 in nodes)
                    {
                        item1.Checked = e.Node.Checked;
                    }
                    autoCheck = false;
                    TeacherTv.Invalidate();
                }
            }

            // The tree's check state is applied to the lessons once all collected teachers are
            // processed.
            SetBtn_TchTree_Click(null, null);
        }
    }

    void TeacherGrid_CellEndEdit_1(object sender, DataGridViewCellEventArgs e)
    {
        // Runs only after LoadCurrentTeacherAsync has set currentTeacher; removeTeacher is reset
        // so a value from an earlier edit is never reused.
        if (currentTeacher == null) { return; }
        removeTeacher = null;
        if (!autoCheck && isLoad && !reflashThis)
        {
            EnVCTeacher newVal = TeacherGridBind.DataSource[e.RowIndex];
            // The isSetBanzhuren case and the special "8795ca97" row allow one selection, so the
            // edited row becomes the only selected one.
            if (isSetBanzhuren() || (newVal.Name == "8795ca97" && newVal.AutoId == 0))
            {
                foreach (var item in TeacherGridBind.DataSource)
                {
                    item.IsSelect = false;
                }
                newVal.IsSelect = true;

                // reflashThis is raised during the redraw so a nested end-edit in that time is
                // skipped.
                reflashThis = true;
                TeacherGrid.Invalidate();
                reflashThis = false;

            }
            else {
                // In multi-select mode the edit counts as an add only when isSearchTeacher is set.
                isAddTeacher = isSearchTeacher;
            }
            // Selecting any ordinary teacher deselects the special row, matching the tree handler.
            if (!(newVal.Name == "8795ca97" && newVal.AutoId == 0))
            {
                var bz001 = TeacherGridBind.DataSource.FirstOrDefault(q1 => q1.Name == "8795ca97" && q1.AutoId == 0);
                if (bz001 != null)
                {
                    bz001.IsSelect = false;
                    reflashThis = true;
                    TeacherGrid.Invalidate();
                    reflashThis = false;
                }
            }

            // When adding, a row whose selection was just turned off is handed to
            // SetBtn_TchGrid_Click as removeTeacher.
            if(isAddTeacher &&!newVal.IsSelect)
            {
                removeTeacher = newVal;
            }


            SetBtn_TchGrid_Click(null, null);
            isAddTeacher = false;
            return;
        }

    }

    /// <summary>
    /// Tab index 0 is the lesson grid, 1 the subject-squad tree and 2 the squad-subject tree; for
    /// any other index it returns false.
    /// </summary>
    bool isSetBanzhuren() {
         //在年级学科一览中
        if(LessonTc.SelectedIndex ==0  ) {
        if(LessonGridBind.CurrentSelect?.Subject?.Name=="班主任记录"){
        return true;}
        }else
        if(LessonTc.SelectedIndex ==1) {
            if ((SubjectSquadTree.SelectedNode?.Tag as ViewLessonAtSetResource)?.Subject?.Name == "班主任记录") { return true; } 
        }else
        if(LessonTc.SelectedIndex ==2) {
            if ((SquadSubjectTree.SelectedNode?.Tag as ViewLessonAtSetResource)?.Subject?.Name == "班主任记录") { return true; }
        }
        return false;


    }

    /// <summary>
    /// Uses the same tab mapping as isSetBanzhuren, but any index other than 0 or 1 falls through
    /// to the squad-subject tree.
    /// </summary>
    ViewLessonAtSetResource GetCurrentResource() {
        if (LessonTc.SelectedIndex == 0)
        {
            return LessonGridBind.CurrentSelect;
        }
        else if (LessonTc.SelectedIndex == 1)
        {
            return SubjectSquadTree.SelectedNode?.Tag as ViewLessonAtSetResource;
        }
        else
        {
            return SquadSubjectTree.SelectedNode?.Tag as ViewLessonAtSetResource;
        }        
    }

    void TeacherGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
    }

    void TeacherGrid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // The work is queued off the UI thread, so the edit is committed only after this click
        // handler has returned.
        ThreadPool.QueueUserWorkItem(LoadCurrentTeacherAsync);
    }

    void LoadCurrentTeacherAsync(object ee)
    {
        // After a 50 ms pause, BeginInvoke puts the read of the current row and EndEdit back on
        // the UI thread.
        Thread.Sleep(50);
        TeacherGrid.BeginInvoke(new Action<string>((dd) => {
            // This assignment runs on the UI thread just before EndEdit, so CellEndEdit sees it.
            currentTeacher = TeacherGridBind.CurrentSelect;
            TeacherGrid.EndEdit();
        }), "测试");
    }


    void LessonGrid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Clearing currentTeacher makes the next TeacherGrid_CellEndEdit_1 return at once, so an
        // edit that ends because focus moved to the lessons is not applied.
        currentTeacher = null;
    }

    void TeacherTv_AfterSelect(object sender, TreeViewEventArgs e)
    {

    }

    void TeacherTv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {

    }

    void LessonGrid_Click(object sender, EventArgs e)
    {
        currentTeacher = null;
    }

    void LessonGrid_MouseClick(object sender, MouseEventArgs e)
    {

    }

    void LessonGrid_MouseDown(object sender, MouseEventArgs e)
    {
        // MouseDown clears it as well.
        currentTeacher = null;
    }
    void SubjectSquadTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Selecting in either lesson tree clears the pending teacher the same way the lesson grid
        // does.
        currentTeacher = null;
    }
    void SquadSubjectTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        currentTeacher = null;
    }
}
}
