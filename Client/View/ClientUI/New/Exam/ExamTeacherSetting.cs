/*
 * Lets the user pick invigilating teachers for one exam subject act. It builds a checkbox tree of
 * teachers and, depending on the two check boxes, leaves out teachers already scheduled elsewhere.
 * Checked teachers are mirrored as buttons in tvChooseList1. The caller sets Ids, and Act when
 * either box is checked, before showing the form. Tree check changes only set isChange1, and the
 * running timer rebuilds the button list on its next tick. The first button is the main teacher,
 * and OK writes Ids in button order, so Ids[0] is read back as the main teacher on the next load.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.SolutionEngine;
using Data.Exam;
using Helper;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Pub;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.NewControl;

namespace View.ClientUI.New.Exam
{
    public partial class ExamTeacherSetting : Form
    {
        /// <summary>
        /// The timer starts before Load, but each tick returns at once until isChange1 is set.
        /// </summary>
        public ExamTeacherSetting()
        {
            InitializeComponent();
            timer1.Start();
        }
        public EnVCExamSubjectAct Act { get; set; }
        public List<EnVCTeacher> Teachers { get; set; }
        /// <summary>
        /// Ids of teachers hidden from the tree, or null when neither filter box is checked.
        /// </summary>
        public List<long> NoIds { get; set; }
        /// <summary>
        /// Input: the teachers to pre-check, with the main teacher first. Output: the ids from the
        /// button list after OK.
        /// </summary>
        public List<long> Ids { get; set; }

        private void ExamTeacherSetting_Load(object sender, EventArgs e)
        {
            LoadTeachers();
            FormMemoryImpl memry = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }
        private void LoadTeachers() {
            // Teachers follows the order of allTeachers, not the order of Ids.
            IList<EnVCTeacher> allTeachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All);
            Teachers = allTeachers.Where(item => Ids.Contains(item.AutoId)).ToList();//本次设置已设置的老师
            // An empty Ids gives 0 here, so mainTeacher is null unless some teacher has AutoId 0.
            long mainId = Ids.Count > 0 ? Ids[0] : 0l;
            mainTeacher = Teachers.FirstOrDefault(item => item.AutoId == mainId);
            EntityTreeNode tree = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForTeacherList();
            NoIds = null;
            // Collects teacher ids from every subject act, except those already on this Act, so
            // this act's own teachers stay visible and can remain checked. The current-subject
            // branch below does the same, limited to acts with the same ScreeningId, and
            // overwrites this result if both boxes are checked.
            if (cbAllNoSchedule.Checked) NoIds = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs().SelectAny(item => item.TeacherIds).Where(item => Act.TeacherIds.Contains(item)== false).ToList();
            if (cbCurrentNoSchedule.Checked) NoIds = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs().Where(item => item.ScreeningId == Act.ScreeningId)
                    .SelectAny(item => item.TeacherIds).ToList()
                    .Where(item=> Act.TeacherIds.Contains(item) == false)
                    .Where(item => Act.TeacherIds.Contains(item) == false).ToList();
            if (NoIds != null)
            {
                // Filters the member lists of the top-level nodes only.
                foreach (EntityTreeNode node in tree.Nodes)
                    node.MemberList = node.MemberList.Where(item => NoIds.Contains(item.EntityId) == false).ToList();
            }
            tvTeacher1.Nodes.Clear();
            foreach (EntityTreeNode node in tree.Nodes)
            {
                TreeNode treenode = BuildChildren(node);
                // Groups with neither sub-groups nor remaining members are not shown.
                if (treenode.Nodes.Count != 0)
                    tvTeacher1.Nodes.Add(treenode);
            }
            tvTeacher1.ExpandAll();
            // Setting Checked in code raises AfterCheck with Action Unknown, which
            // MainTv_AfterCheck ignores, so parents are fixed here and isChange1 is set by hand.
            // The checks come from Ids, so checks made in the dialog since it opened are replaced
            // on each reload.
            if (allTeachers.Count > 0){
                foreach (TreeNode node in TreeViewHepler.GetAllNodes(tvTeacher1.Nodes)){
                    if (node.Tag != null && node.Tag is EnVCTeacher && Ids.Contains((node.Tag as EnVCTeacher).AutoId))
                    {
                        node.Checked = true;
                        CheckParent(node);
                    }
                }
                isChange1 = true;
            }
        }

        /// <summary>
        /// Recursively converts an entity tree. Group nodes carry no Tag. Member nodes carry the
        /// EnVCTeacher fetched by EntityId. Sub-groups are added before members.
        /// </summary>
        private TreeNode BuildChildren(EntityTreeNode entityTreeNode)
        {
            TreeNode treenode = new TreeNode
            {
                Text = entityTreeNode.Name
            };
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0)
            {
                foreach (EntityTreeNode node in entityTreeNode.Nodes)
                    treenode.Nodes.Add(BuildChildren(node));
            }
            if (entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count > 0)
            {
                foreach (EntityIdf entity in entityTreeNode.MemberList)
                {
                    EnVCTeacher teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(entity.EntityId);
                    TreeNode itemTreenode = new TreeNode
                    {
                        Text = teacher.Name,
                        Tag = teacher
                    };
                    treenode.Nodes.Add(itemTreenode);
                }
            }
            return treenode;
        }

        /// <summary>
        /// Moves one node forward in preorder, wrapping to the first root after the last node, then
        /// reruns the match from there. Repeated clicks therefore step through later matches.
        /// </summary>
        private void btnSeach1_Click(object sender, EventArgs e)
        {
            TreeNode node = tvTeacher1.SelectedNode;
            if (node != null)
                node = GetNextNode(node);
            if (node == null)
                node = tvTeacher1.Nodes.Count == 0 ? null : tvTeacher1.Nodes[0];
            if (node != null)
            {
                tvTeacher1.SelectedNode = node;
                txtName1_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Preorder successor: the first child, else the next sibling, else the next sibling of the
        /// nearest ancestor that has one. Returns null after the last node.
        /// </summary>
        private TreeNode GetNextNode(TreeNode treeNode)
        {
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
                return treeNode.Nodes[0];
            else if (treeNode.NextNode != null)
                return treeNode.NextNode;
            else
            {
                treeNode = treeNode.Parent;
                while (treeNode != null)
                {
                    if (treeNode.NextNode != null)
                        return treeNode.NextNode;
                    treeNode = treeNode.Parent;
                }
                return null;
            }
        }

        private void txtName1_TextChanged(object sender, EventArgs e)
        {
            // Blank text does nothing. Otherwise the search starts at the selected node itself, so
            // typing more letters keeps the current node while it still matches.
            string txt = txtName1.Text.Trim();
            if (string.IsNullOrEmpty(txt) ==false)
            {
                txt = txt.ToLower();
                TreeNode node = tvTeacher1.SelectedNode;
                if (node == null) node = tvTeacher1.Nodes.Count == 0 ? null : tvTeacher1.Nodes[0];
                if (node != null)
                {
                    do
                    {
                        string item = node.Text;
                        // The match is a case-insensitive substring, or HzPyConvert.IsKnowTheHz
                        // when a converter is set.
                        if (item.ToLower().Contains(txt) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(item, txt, 1)))
                        {
                            break;
                        }
                        node = GetNextNode(node);
                    } while (node != null);
                    // When no node from the start onward matches, node is null and the selection
                    // is cleared.
                    tvTeacher1.SelectedNode = node;
                }
            }
        }

        private void tvTeacher1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            {
                // The state comparison is exact, so a state that combines Selected with other
                // flags gets the default drawing.
                e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
                if (e.State == TreeNodeStates.Selected)
                {
                    e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                    e.Graphics.DrawString(e.Node.Text, tvTeacher1.Font, Brushes.White, e.Bounds);
                }
                else{
                    e.DrawDefault = true;
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            TreeView tv = null;
            // Reads and clears the flag, so one rebuild covers all checks made since the last
            // tick.
            if (isChange1) { tv = tvTeacher1; isChange1 = false;  }
            if (tv == null) return;
            List<TreeNode> allnodes1 = TreeViewHepler.GetAllNodes(tv.Nodes);
            //老师
            IEnumerable<EnVCTeacher> teachers = (from item in allnodes1 where item.Checked && item.Tag is EnVCTeacher select item.Tag as EnVCTeacher).ToList().Distinct(item=>item.AutoId);
            if (tv == tvTeacher1)
                chooseComplete(teachers, tvChooseList1, 1);      
        }

        /// <summary>
        /// 刷新监考老师选中列表
        /// </summary>
        private void chooseComplete(IEnumerable<EnVCTeacher> teachers, NoticeControl chooseControl, int type)
        { 
            // Rebuilt from scratch in tree preorder. Any order the user set is lost, except that
            // the main teacher is moved back to the front.
            chooseControl.Clear();
            List<Control> btns = new List<Control>();
            foreach (EnVCTeacher teacher in teachers)
            {
                Button btn = new Button();
                btn.Text = teacher.Name;
                btn.Tag = teacher;
                btn.Name = chooseControl.Name;
                // Matches the ItemHeight of 35 set on tvChooseList1.
                btn.Height = 35;
                if (type == 1)
                    btn.Click += chooseItemClick;
                btns.Add(btn);
            }
            // Moves the main teacher to the front, highlights it and makes it currentBtn. A main
            // teacher who is no longer checked simply has no button.
            if (mainTeacher != null)
            {
                Control item = btns.FirstOrDefault<Control>(control => ((control as Button).Tag as EnVCTeacher).AutoId == mainTeacher.AutoId);
                if (item != null)
                {
                    btns.Remove(item);
                    btns.Insert(0, item);
                    item.BackColor = Color.Yellow;
                    currentBtn = item as Button;
                    mainTeacher = currentBtn.Tag as EnVCTeacher;
                }
            }
            chooseControl.Items = btns;
        }

        /// <summary>
        /// Marks one button as current, for Remove and Set-main, by turning it yellow and every
        /// other button back to the control color.
        /// </summary>
        private void chooseItemClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null || btn.Tag == null || btn.Tag is EnVCTeacher == false) return;
            currentBtn = btn;
            tvChooseList1.Items.ForEach(item => item.BackColor = SystemColors.Control);
            btn.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Set by user checks and LoadTeachers, and cleared by timer1_Tick.
        /// </summary>
        bool isChange1 { get; set; }
        /// <summary>
        /// The last clicked button, or the main teacher's button after a rebuild. Null after
        /// Remove.
        /// </summary>
        Button currentBtn { get; set; }
        EnVCTeacher mainTeacher { get; set; }
        /// <summary>
        /// 选中子节点操作父节点
        /// </summary>
        private void CheckParent(TreeNode childNode)
        {
            // A parent is checked only when all its children are. For example, 2 of 3 checked
            // leaves it unchecked, and checking the third checks it. The rule is repeated up to
            // the root.
            if (childNode.Parent != null)
            {
                int count = 0;
                foreach (TreeNode node in childNode.Parent.Nodes)
                {
                    if (node.Checked) count++;
                }
                childNode.Parent.Checked = childNode.Parent.Nodes.Count == count;
                CheckParent(childNode.Parent);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            Button btn = currentBtn;
            if (btn == null || btn.Tag == null || btn.Tag is EnVCTeacher == false) return;
            List<TreeNode> allnodes1 = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
            // Unchecks every tree node for this teacher, because one teacher can sit in several
            // groups.
            List<TreeNode> nodes = allnodes1.Where(item => item.Tag !=null && item.Tag is EnVCTeacher && (item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId).ToList();
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeNode n in nodes){ n.Checked = false; CheckParent(n); }
            }
            // The button is removed directly. These code-set checks do not set isChange1, so the
            // timer does not rebuild the list.
            tvChooseList1.RemoveItems(btn);
            currentBtn = null;
        }
        
        /// <summary>
        /// Copies the node's checked state down its whole subtree.
        /// </summary>
        private void CheckChildren(TreeNode rootNode)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                node.Checked = rootNode.Checked;
                if (node.Nodes.Count > 0)
                {
                    CheckChildren(node);
                }
            }
        }
        
        private void MainTv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeView tv = sender as TreeView;
            if (tv == null) return;
            // Only user checks are handled. The Checked changes made by CheckChildren and
            // CheckParent report Action Unknown, which stops them from re-entering this handler.
            if (e.Action != TreeViewAction.Unknown)
            {
                lock (this)
                {
                    tv.SelectedNode = e.Node;
                    if (e.Node.Nodes.Count > 0)
                        CheckChildren(e.Node);
                    CheckParent(e.Node);
                }
                if (tv == tvTeacher1)
                    isChange1 = true;
            }
        }
        
        private void linkClear1_Click(object sender, EventArgs e)
        {
            if (sender is LinkLabel)
            {
                LinkLabel lklabel = sender as LinkLabel;
                if (lklabel == linkClear1)
                {
                    // The unchecks are code-set, so isChange1 stays false and the list stays empty
                    // until the next user check.
                    tvChooseList1.Clear();
                    List<TreeNode> nodes = TreeViewHepler.GetAllNodes(tvTeacher1.Nodes);
                    foreach (TreeNode t in nodes)
                        t.Checked = false;
                }
            }         
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Button btn = currentBtn;
            if (btn == null || btn.Tag == null || btn.Tag is EnVCTeacher == false) return;
            // Stored so that later rebuilds in chooseComplete keep this teacher first.
            mainTeacher = btn.Tag as EnVCTeacher;
            tvChooseList1.RemoveItems(btn);
            tvChooseList1.Items.Insert(0, btn);
            // Assigning the list to itself passes it through the Items setter again, so the
            // reordered list is applied.
            tvChooseList1.Items = tvChooseList1.Items;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Button order is kept, so the main teacher comes first in both Teachers and Ids.
            var teachers = tvChooseList1.Items.Select(item => item.Tag as EnVCTeacher);
            var tids = teachers.Where(item => item != null).Select(item => item.AutoId);
            Teachers = teachers.ToList();
            Ids = tids.ToList();
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        private void cbAllNoSchedule_CheckedChanged(object sender, EventArgs e)
        {
            // The boxes exclude each other. Unchecking the other box raises its handler, which
            // also reloads, so LoadTeachers can run twice for one click.
            if (cbAllNoSchedule.Checked) cbCurrentNoSchedule.Checked = false;
            LoadTeachers();
        }

        private void cbCurrentNoSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (cbCurrentNoSchedule.Checked) cbAllNoSchedule.Checked = false;
            LoadTeachers();
        }
    }
}
