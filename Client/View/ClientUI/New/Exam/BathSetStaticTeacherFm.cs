/*
 * Shows a dialog that assigns a set of teachers to one or more screenings. On load it fills a
 * checkbox tree of teachers, pre-checking those in Teachers, and a grid of screening checkboxes,
 * pre-checking the one matching Screening. Every change to a check mark rebuilds a list of teacher
 * buttons in tvChooseList1, unless isDelete is set. Clicking a button or the clear link unchecks
 * nodes with isDelete raised, so the list is edited directly instead of rebuilt. OK reads that
 * button list and the checked screenings, then replaces the stored teacher rows of each screening.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Common;
using Data.Exam;
using Helper;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.Criterion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.NewControl;

namespace View.ClientUI.New.Exam
{
    public partial class BathSetStaticTeacherFm : Form
    {
        /// <summary>
        /// 已选的教师
        /// </summary>
        public List<EnVCTeacher> Teachers { get; set; }

        /// <summary>
        /// 要查看内容的截屏
        /// </summary>
        public EnVCExamScreening Screening { get; set; }

        public BathSetStaticTeacherFm()
        {
            // Created before InitializeComponent so the list exists before the Load handler fills
            // it.
            CheckBoxList = new List<CheckBox>();
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BathSetBanTeacherFm_Load(object sender, EventArgs e)
        {
            //初始化学校教师树
            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            // The engine builds a grouped tree, and each top-level node is converted into a
            // WinForms TreeNode by BuildChildren.
            var entityTreeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.AbsRuleMngSltMember, TeacherType.All);
            foreach (var item in entityTreeNode.Nodes)
            {
                var node = BuildChildren(item);
                tvTeacher1.Nodes.Add(node);
            }
            tvTeacher1.ExpandAll();
            tvTeacher1.SelectedNode = tvTeacher1.Nodes[0];

            //初始化截屏列表
            var items = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng
                .Screenings(false).OrderBy(x => x.AutoId).ToList();

            int count = items.Count;
            // The grid has four boxes per row, so 10 screenings give Ceiling(2.5) = 3 rows, and
            // the third row stops after indexes 8 and 9.
            int rowCount = (int)Math.Ceiling((double)count / 4);
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    int index = i * 4 + j;
                    if (index >= count)
                        break;
                    CheckBox check = new CheckBox();
                    // Column j sets x = 30 + 100j and row i sets y = 15 + 25i, so index 5 (i=1,
                    // j=1) lands at (130, 40).
                    check.Location = new Point(30 + j * 100, 15 + i * 25);
                    check.Size = new Size(100, 20);
                    check.Tag = items[index];
                    check.Text = items[index].Name;
                    // Only the box whose AutoId equals the passed-in Screening starts checked, and
                    // a null Screening leaves all unchecked.
                    check.Checked = Screening != null && items[index].AutoId == Screening.AutoId;
                    panelScreeningList.Controls.Add(check);
                    CheckBoxList.Add(check);
                }
            }

            //生成已选列表
            completeSelect(tvTeacher1);
            FormMemoryImpl fmo = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// 构建树的子节点
        /// </summary>
        /// <param name="entityTreeNode"></param>
        /// <returns></returns>
        private TreeNode BuildChildren(EntityTreeNode entityTreeNode)
        {
            // Group nodes get only Text and no Tag, while teacher leaves carry their EnVCTeacher
            // in Tag; later code tells them apart by that Tag.
            TreeNode node = new TreeNode() { Text = entityTreeNode.Name };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (var childNode in entityTreeNode.Nodes)
                    node.Nodes.Add(BuildChildren(childNode));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (var item in entityTreeNode.MemberList)
                {
                    // A teacher can appear under several groups, which is why the check and remove
                    // handlers match nodes by AutoId rather than by node.
                    var t = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.EntityId);
                    TreeNode childnode = new TreeNode()
                    {
                        Text = t.Name,
                        Tag = t,
                        Checked = Teachers?.Any(p => p.AutoId == item.EntityId) == true
                    };
                    node.Nodes.Add(childnode);
                }
            }
            return node;
        }

        /// <summary>
        /// 当树节点选择发生改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvTeacher1_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// 已选列表生成
        /// </summary>
        /// <param name="teachers"></param>
        /// <param name="chooseControl"></param>
        private void chooseComplete(IEnumerable<EnVCTeacher> teachers, NoticeControl chooseControl)
        {
            // The list is cleared and replaced in one assignment to Items rather than appended to.
            chooseControl.Clear();
            List<Control> controls = new List<Control>();

            foreach (var item in teachers)
            {
                Button button = new Button();
                button.Text = item.Name;
                button.Tag = item;
                button.Name = chooseControl.Name;
                // The height of 35 matches the ItemHeight of 35 set on tvChooseList1 in the
                // designer.
                button.Height = 35;
                button.Click += chooseItemClick;
                controls.Add(button);
            }
            chooseControl.Items = controls;
        }

        /// <summary>
        /// 已选列表按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chooseItemClick(object sender, EventArgs e)
        {
            var btn = sender as Button;
            // Ignores buttons whose Tag is not a teacher.
            if (btn.Tag == null || !(btn.Tag is EnVCTeacher))
                return;
            var nodes = tvTeacher1.Nodes.GetAllNodes();
            var deleteNodes = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();
            if (deleteNodes != null && deleteNodes.Count > 0)
            {
                foreach (var node in deleteNodes)
                {
                    // With isDelete set, the AfterCheck events raised by the unchecking skip the
                    // full rebuild, and only this button is removed below.
                    isDelete = true;
                    // A programmatic Checked change reaches AfterCheck with action Unknown, so the
                    // cascade there is skipped and CheckParent is called here instead.
                    node.Checked = false;
                    node.CheckParent();
                }
            }
            isDelete = false;
            this.tvChooseList1.RemoveItems(btn);
        }

        /// <summary>
        /// 清空已选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkClear1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Raised for the whole loop so that unchecking each node does not rebuild the list
            // that was just cleared.
            isDelete = true;
            this.tvChooseList1.Clear();
            //思路：获得所有节点的选择状态，找出选择为“true”的节点，触发其勾选框事件
            var nodes = tvTeacher1.Nodes.GetAllNodes();
            foreach (var node in nodes)
                node.Checked = false;
            isDelete = false;
            this.tvChooseList1.Invalidate();
        }

        /// <summary>
        /// 取消按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it was opened with ShowDialog.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Holds the screening checkboxes made in Load, each with its EnVCExamScreening in Tag;
        /// btnOk_Click reads them.
        /// </summary>
        List<CheckBox> CheckBoxList;
        /// <summary>
        /// 确定按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            //所有已选的员工
            var teachers = tvChooseList1.Items.Select(item => item.Tag as EnVCTeacher).ToList();
            // The teachers come from the buttons in tvChooseList1, not from the tree.
            if (teachers.Count == 0)
            {
                ExUI.ShowErrInfo("至少要选择一名教师");
                return;
            }
            var screenings = CheckBoxList.Where(item => item.Checked).Select(item => item.Tag as EnVCExamScreening).ToList();
            if (screenings.Count == 0)
            {
                ExUI.ShowErrInfo("必须要选择一个截屏");
                return;
            }
            // Screenings are saved one at a time. On the first failure the error is shown and the
            // method returns, so screenings already handled stay saved and the dialog stays open.
            foreach (var screen in screenings)
            {
                //删除该试卷的该截屏的静态查看老师
                List<EnVCScreeningStaticTeacher> list = new List<EnVCScreeningStaticTeacher>();
                foreach (var t in teachers)
                    list.Add(new EnVCScreeningStaticTeacher()
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId,
                        ScreeningId = screen.AutoId,
                        TeacherId = t.AutoId
                    });
                // The filter selects the existing rows for this solution, exam and screening,
                // which are deleted before the new list is added.
                WhereList where = new WhereList();
                where.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
                where.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
                where.Add(new WhereNodeInt("ScreeningId", screen.AutoId));
                var result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAndAddTeacherStatics(where, list);
                // Key false marks a failed save, and Text carries the message shown to the user.
                if (result.Key == false)
                {
                    ExUI.ShowErrInfo(result.Text);
                    return;
                }
            }

            // Reached only after every selected screening saved successfully.
            DialogResult = DialogResult.OK;
        }

        private void tvTeacher1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!(sender is TreeView tree))
                return;
            // Only user clicks and keys run the cascade. The Checked changes it makes raise
            // AfterCheck again with action Unknown, so they do not recurse into this block.
            if (e.Action != TreeViewAction.Unknown)
            {
                lock (this)
                {
                    tree.SelectedNode = e.Node;
                    // A checked or unchecked group passes its state down to its children, and then
                    // CheckParent is called for the node's ancestors.
                    if (e.Node.Nodes.Count > 0)
                        e.Node.CheckChildren();
                    e.Node.CheckParent();
                    var nodes = tvTeacher1.Nodes.GetAllNodes();
                    // For a group node the Tag is not a teacher and the ?. yields null, so only
                    // leaves sharing the clicked teacher's AutoId are synced.
                    var sameNodes = nodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (e.Node.Tag as EnVCTeacher)?.AutoId).ToList();
                    if (sameNodes != null && sameNodes.Count > 0)
                    {
                        foreach (var node in sameNodes)
                        {
                            node.Checked = e.Node.Checked;
                            node.CheckParent();
                        }
                    }
                }
            }

            // This also runs for each cascaded Unknown event, so the list can be rebuilt several
            // times for one click.
            if (isDelete == false)
            {
                //所有选中的员工
                completeSelect(tree);
            }
        }

        /// <summary>
        /// Set while nodes are unchecked from the button list or the clear link, to stop
        /// completeSelect from running on every resulting event.
        /// </summary>
        bool isDelete = false;
        /// <summary>
        /// 生成已选节点列表
        /// </summary>
        /// <param name="tree"></param>
        private void completeSelect(TreeView tree)
        {
            var nodes = tree.Nodes.GetAllNodes();
            // Group nodes are excluded by the Tag test, and a teacher checked under two groups
            // yields one entry because of the Distinct on AutoId.
            List<EnVCTeacher> teacherList = nodes.Where(item => item.Tag is EnVCTeacher && item.Checked).Select(item => item.Tag as EnVCTeacher).Distinct(p => p.AutoId).ToList();
            chooseComplete(teacherList, tvChooseList1);
        }
    }
}
