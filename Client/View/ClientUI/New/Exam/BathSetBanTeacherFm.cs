/*
 * Runs a dialog where the user picks teachers from a grouped tree and ticks one or more
 * screenings; on OK, each ticked screening's ban records are replaced by one record per picked
 * teacher. On load, the engine's teacher tree is copied into tvTeacher1, with leaves pre-checked
 * from Teachers. The screenings are laid out as a grid of check boxes, with the one matching
 * Screening pre-ticked. A user check spreads to children, parents and every other node holding the
 * same teacher, and the right-hand list is rebuilt from the checked leaves unless isDelete is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Data.Common;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using CalnoVia.MINEREX5.SolutionEngine;
using Helper;
using TorsaRen.Framework.Criterion;
using TorsaRen.Pub;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using View.ClientUI.NewControl;

namespace View.ClientUI.New.Exam
{
    public class BathSetBanTeacherFm : Form
    {
        /// <summary>
        /// Read only by BuildChildren during Load, so it must be assigned before the form is shown
        /// to have any effect.
        /// </summary>
        private List<EnVCTeacher> _Teachers;

        public List<EnVCTeacher> Teachers
        {
            get { return _Teachers; }
            set { _Teachers = value; }
        }
        private EnVCExamScreening _Screening;

        /// <summary>
        /// Matched by AutoId against the loaded screenings to pre-tick one check box; null leaves
        /// all unticked.
        /// </summary>
        public EnVCExamScreening Screening
        {
            get { return _Screening; }
            set { _Screening = value; }
        }

        /// <summary>
        /// Holds every screening check box made in Load, in grid order; btnOk_Click reads Checked
        /// and Tag from it.
        /// </summary>
        private List<CheckBox> CheckBoxList;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel panelScreeningList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnCancel;
        private View.ClientUI.NewControl.NoticeControl tvChooseList1;
        private System.Windows.Forms.LinkLabel linkClear1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TreeView tvTeacher1;

        public BathSetBanTeacherFm()
        {
            CheckBoxList = new List<CheckBox>();

            InitializeComponent();

        }
        private void BathSetBanTeacherFm_Load(object sender, EventArgs e)
        {
            IList<EnVCTeacher> teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            EntityTreeNode rootNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTeacherTree(EntityTreeTarget.AbsRuleMngSltMember, TeacherType.All);
            foreach (EntityTreeNode node in rootNode.Nodes)
            {
                TreeNode newNode = BuildChildren(node);
                tvTeacher1.Nodes.Add(newNode);
            }
            tvTeacher1.ExpandAll();
            if (tvTeacher1.Nodes.Count > 0)
                tvTeacher1.SelectedNode = tvTeacher1.Nodes[0];
            // Sorting by AutoId fixes the grid order, so the same screening lands in the same cell
            // on every load.
            System.Collections.Generic.List<EnVCExamScreening> screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false).OrderBy(item => item.AutoId).ToList();
            int totalCount = screenings.Count;

            int colCount = 4;
            // Rows needed for four columns, e.g. 10 screenings gives ceiling(2.5) = 3 rows.
            int tmpCount = (int)Math.Ceiling(totalCount / (colCount * 1.0));

            for (int i = 0; i < tmpCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    int lineFactor = i * colCount + j;
                    // Stops the last partial row: with 10 screenings, row 2 makes indexes 8 and 9
                    // and then breaks at 10.
                    if (lineFactor >= totalCount)
                    {
                        break;
                    }
                    CheckBox cb = new CheckBox();
                    // Cells are 100 by 25 pixels, offset by 30 and 15; e.g. index 5 is row 1,
                    // column 1, at (130, 40).
                    cb.Location = new Point(30 + j * 100, 15 + i * 25);
                    cb.Size = new Size(100, 20);
                    cb.Tag = screenings[lineFactor];
                    cb.Text = screenings[lineFactor].Name;
                    cb.Checked = Screening != null && screenings[lineFactor].AutoId == Screening.AutoId;
                    this.panelScreeningList.Controls.Add(cb);
                    CheckBoxList.Add(cb);
                }
            }

            // 刷新已选择的老师
            completeSelect(tvTeacher1);

            // 记录窗体
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Group nodes get only a name and no Tag, with their child groups added first and then
        /// their teacher leaves. Each leaf's Tag holds the teacher fetched by EntityId, and an
        /// EnVCTeacher Tag is how every handler here tells a teacher leaf from a group.
        /// </summary>
        private TreeNode BuildChildren(EntityTreeNode node)
        {
            TreeNode treeNode = new TreeNode()
            {
                Text = node.Name,
            };
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (EntityTreeNode item in node.Nodes)
                    treeNode.Nodes.Add(BuildChildren(item));
            }
            if (node.MemberList != null && node.MemberList.Count > 0)
            {
                foreach (EntityIdf item in node.MemberList)
                {
                    EnVCTeacher teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.EntityId);
                    TreeNode newNode = new TreeNode()
                    {
                        Text = teacher.Name,
                        Tag = teacher
                    };
                    // A null Teachers list leaves every leaf unchecked.
                    newNode.Checked = Teachers?.Any(x => x.AutoId == item.EntityId) ?? false;
                    treeNode.Nodes.Add(newNode);
                }
            }
            return treeNode;
        }

        private void tvTeacher1_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// 选取完了，刷新右侧的选中区域
        /// </summary>
        private void chooseComplete(IEnumerable<EnVCTeacher> teachers, NoticeControl chooseControl)
        {
            // The chosen list is replaced as a whole, so each call shows exactly the teachers
            // passed in.
            chooseControl.Clear();
            List<Control> buttons = new List<Control>();
            foreach (var item in teachers)
            {
                Button btn = new Button();
                btn.Text = item.Name;
                btn.Tag = item;
                btn.Name = chooseControl.Name;
                btn.Height = 35;
                // Clicking a chosen button removes that teacher again through chooseItemClick.
                btn.Click += new EventHandler(chooseItemClick);
                buttons.Add(btn);
            }
            chooseControl.Items = buttons;
        }

        private void chooseItemClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn.Tag != null && btn.Tag is EnVCTeacher)
            {
                // A teacher can sit under several groups, so every node with the button's AutoId
                // is unchecked, not just one.
                var tmp = Helper.TreeViewHepler.GetAllNodes(this.tvTeacher1.Nodes);
                var tns = tmp.Where(item => item.Tag != null && item.Tag is EnVCTeacher && ((item.Tag as EnVCTeacher).AutoId == (btn.Tag as EnVCTeacher).AutoId)).ToList();
                if (tns != null && tns.Count > 0)
                {
                    foreach (var o in tns)
                    {
                        // Setting Checked from code raises AfterCheck with TreeViewAction.Unknown;
                        // isDelete keeps that handler from rebuilding the list, which is then
                        // edited by removing just this button.
                        this.isDelete = true;
                        o.Checked = false;
                        Helper.TreeViewHepler.CheckParent(o);
                    }
                }
                this.isDelete = false;
                tvChooseList1.RemoveItems(btn);
            }
        }

        private void linkClear1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Unchecking every node would otherwise rebuild the list once per node; with isDelete
            // set, the list is cleared once instead.
            isDelete = true;
            tvChooseList1.Clear();
            var tmp = Helper.TreeViewHepler.GetAllNodes(this.tvTeacher1.Nodes);
            foreach (var o in tmp)
                o.Checked = false;
            this.isDelete = false;
            tvChooseList1.Invalidate();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Teachers come from the Tags that chooseComplete put on the buttons.
            var teachers = tvChooseList1.Items.Select(item => item.Tag as EnVCTeacher).ToList();
            if (teachers.Count == 0)
            {
                ExUI.ShowErrInfo("请添加教师");
                return;
            }

            // Validation order is teachers first, then screenings; either empty shows a message
            // and keeps the dialog open.
            var screenings = CheckBoxList.Where(item => item.Checked).Select(item => item.Tag as EnVCExamScreening).ToList();
            if (screenings.Count == 0)
            {
                ExUI.ShowErrInfo("请选择筛选器");
                return;
            }

            foreach (var screening in screenings)
            {
                List<EnVCScreeningBanTeacher> banTeachers = new List<EnVCScreeningBanTeacher>();
                foreach (var teacher in teachers)
                {
                    banTeachers.Add(new EnVCScreeningBanTeacher()
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine. Solution.AutoId,
                        ExamId = VC4WinFmApp.SolutionEngine.Examination.AutoId,
                        ScreeningId = screening.AutoId,
                        TeacherId = teacher.AutoId,
                    });
                }
                // The delete filter is solution, exam and screening, so the new list fully
                // replaces that screening's bans.
                WhereList wheres = new WhereList();
                wheres.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine. Solution.AutoId));
                wheres.Add(new WhereNodeInt("ExamId", VC4WinFmApp.SolutionEngine.Examination.AutoId));
                wheres.Add(new WhereNodeInt("ScreeningId", screening.AutoId));

                var result = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.DeleteWhereAndAddTeacherBans(wheres, banTeachers);
                // On a failure the message is shown and the dialog stays open; the loop does not
                // go back over screenings already written.
                if (!result.Key)
                {
                    ExUI.ShowErrInfo(result.Text);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// While true, AfterCheck skips rebuilding the chosen list, because the caller updates that
        /// list itself.
        /// </summary>
        private bool isDelete = false;

        private void tvTeacher1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            var tree = sender as TreeView;
            if (tree == null)
                return;

            // Only user clicks spread the check; the programmatic changes below arrive with
            // Unknown and go straight to the rebuild check.
            if (e.Action != TreeViewAction.Unknown)
            {
                lock (this)
                {
                    tree.SelectedNode = e.Node;
                    if (e.Node.Nodes.Count > 0)
                        TreeViewHepler.CheckChildren(e.Node);
                    TreeViewHepler.CheckParent(e.Node);
                    var tmp = Helper.TreeViewHepler.GetAllNodes(this.tvTeacher1.Nodes);
                    // For a group node the ?. gives null, which matches no teacher, so only a
                    // teacher leaf syncs its copies elsewhere in the tree.
                    var tns = tmp.Where(item => item.Tag != null && item.Tag is EnVCTeacher && ((item.Tag as EnVCTeacher).AutoId == (e.Node.Tag as EnVCTeacher)?.AutoId)).ToList();
                    if (tns != null && tns.Count > 0)
                    {
                        foreach (var o in tns)
                        {
                            // Each copy's change raises a nested AfterCheck with Unknown, which
                            // rebuilds the list again unless isDelete is set.
                            o.Checked = e.Node.Checked;
                            TreeViewHepler.CheckParent(o);
                        }
                    }
                }
            }
            if (!isDelete)
                completeSelect(tree);
        }

        /// <summary>
        /// Scans the whole tree, so group nodes and leaves alike are covered; the list therefore
        /// reflects the check state regardless of which path changed it.
        /// </summary>
        private void completeSelect(TreeView tree)
        {
            // 查找选中的老师
            // 已选择项
            var allNodes = Helper.TreeViewHepler.GetAllNodes(tree.Nodes);
            // Deduplicated by AutoId, so a teacher checked under two groups shows one button.
            var selectNodes = allNodes.Where(item => item.Tag != null && item.Tag is EnVCTeacher && item.Checked).Select(item => item.Tag as EnVCTeacher).Distinct(item => item.AutoId);
            // 添加右侧选中项
            chooseComplete(selectNodes, tvChooseList1);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called from Dispose(), not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Docks panel1 (tree and chosen list) at the top and panel3 (buttons) at the bottom, and
        /// fills the space between with panelScreeningList, which receives Load's check boxes.
        /// tvTeacher1 is created as a TreeViewEnhanced with check boxes on.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvChooseList1 = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear1 = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tvTeacher1 = new TorsaRen.Pub.TreeViewEnhanced();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelScreeningList = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tvChooseList1);
            this.panel1.Controls.Add(this.linkClear1);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.tvTeacher1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 261);
            this.panel1.TabIndex = 0;
            // 
            // tvChooseList1
            // 
            this.tvChooseList1.AutoScroll = true;
            this.tvChooseList1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList1.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList1.ItemHeight = 35;
            this.tvChooseList1.ItemPadding = 3;
            this.tvChooseList1.Items = null;
            this.tvChooseList1.Location = new System.Drawing.Point(244, 32);
            this.tvChooseList1.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.tvChooseList1.Name = "tvChooseList1";
            this.tvChooseList1.Size = new System.Drawing.Size(187, 213);
            this.tvChooseList1.TabIndex = 16;
            // 
            // linkClear1
            // 
            this.linkClear1.AutoSize = true;
            this.linkClear1.Location = new System.Drawing.Point(399, 14);
            this.linkClear1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear1.Name = "linkClear1";
            this.linkClear1.Size = new System.Drawing.Size(29, 12);
            this.linkClear1.TabIndex = 15;
            this.linkClear1.TabStop = true;
            this.linkClear1.Text = "清空";
            this.linkClear1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear1_LinkClicked);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(244, 14);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 13;
            this.label10.Text = "已选中老师";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 14);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 14;
            this.label9.Text = "全部老师列表";
            // 
            // tvTeacher1
            // 
            this.tvTeacher1.CheckBoxes = true;
            this.tvTeacher1.Location = new System.Drawing.Point(15, 32);
            this.tvTeacher1.Margin = new System.Windows.Forms.Padding(2);
            this.tvTeacher1.Name = "tvTeacher1";
            this.tvTeacher1.Size = new System.Drawing.Size(195, 213);
            this.tvTeacher1.TabIndex = 12;
            this.tvTeacher1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvTeacher1_AfterCheck);
            this.tvTeacher1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTeacher1_AfterSelect);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnOk.Location = new System.Drawing.Point(117, 15);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelScreeningList
            // 
            this.panelScreeningList.AutoScroll = true;
            this.panelScreeningList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelScreeningList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScreeningList.Location = new System.Drawing.Point(10, 271);
            this.panelScreeningList.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.panelScreeningList.Name = "panelScreeningList";
            this.panelScreeningList.Padding = new System.Windows.Forms.Padding(15);
            this.panelScreeningList.Size = new System.Drawing.Size(446, 77);
            this.panelScreeningList.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnCancel);
            this.panel3.Controls.Add(this.btnOk);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(10, 348);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(446, 64);
            this.panel3.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnCancel.Location = new System.Drawing.Point(243, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // BathSetBanTeacherFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(466, 422);
            this.Controls.Add(this.panelScreeningList);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "BathSetBanTeacherFm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "筛选器同一批设置回避老师";
            this.Load += new System.EventHandler(this.BathSetBanTeacherFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
