/*
 * A modal dialog for picking several teachers: a checkbox tree lists the available teachers, and a
 * list control shows one button for each checked teacher. A caller may fill Teachers before
 * showing the dialog. Load then builds the tree and checks the nodes that match those teachers
 * while isLoad mutes AfterCheck. It then clears isLoad and replays AfterCheck on a thread-pool
 * thread to fill the chosen list. Every check event rebuilds that list from all checked nodes,
 * clicking a chosen button unchecks its nodes, and OK copies the buttons' tags back into Teachers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using Helper;
using CalnoVia.MINEREX.BizLogic;
using View.ClientUI.Class;
using TorsaRen;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

namespace View.ClientUI.New.Common
{
    /// <summary>
    /// 教师多选
    /// </summary>
    public class TeacherChooseMul : Form
    {

        /// <summary>
        /// 已选择的教师清单
        /// </summary>
        public IList<EnVCTeacher> Teachers = new List<EnVCTeacher>();

        /// <summary>
        /// Set to true while Load fills and pre-checks the tree, so that tvTeacher_AfterCheck
        /// returns at once instead of rebuilding the chosen list for each change.
        /// </summary>
        bool isLoad;//数据是否正在加载


        public TeacherChooseMul()
        {
            InitializeComponent();

            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// 窗口加载
        /// </summary>
        private void TeacherChooseMul_Load(object sender, EventArgs e)
        {
            // Set before the tree is built so that every node.Checked assignment below raises
            // AfterCheck but is ignored.
            isLoad = true;
            LoadTeachers();

            // A tree node matches a preset teacher when its Tag is an EntityIdf whose EntityId
            // equals the teacher's AutoId, and one teacher can match several nodes.
            if (Teachers.Count>0)
            {
                var nodes = TreeViewHepler.GetAllNodes(tvTeacher);
                foreach (var item in Teachers)
                {
                    var list = nodes.ToList().Where(node => node.Tag != null && node.Tag is EntityIdf && (node.Tag as EntityIdf).EntityId == item.AutoId);
                    foreach (var node in list)
                    {
                        node.Checked = true;
                        // Children and parents are updated here by hand because the muted
                        // AfterCheck would not do it.
                        TreeViewHepler.CheckChildren(node);
                        TreeViewHepler.CheckParent(node);
                    }
                }
            }
             var cfg = new TorsaRen.Extend.ControlEx.FormMemoryImpl(this,VCClientAppCommon.ClientAppConfig);
             // Cleared before the queued work runs, so that the replayed AfterCheck calls are not
             // ignored.
             isLoad = false;
             // A TreeViewEventArgs built from a node alone has Action Unknown, so the replay only
             // rebuilds the list and does not cascade again. With three preset teachers, the list
             // is rebuilt three times and ends with the same three buttons.
             System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(o =>
             {
                 var finedTenode = TreeViewHepler.GetAllCheckNodes(tvTeacher).ToList().Where(item=>item.Tag!=null && item.Tag is EntityIdf);
                 foreach (var tnode in finedTenode)
                 {
                     tvTeacher_AfterCheck(tvTeacher, new TreeViewEventArgs(tnode));
                 }
             }));
        }



        /// <summary>
        /// 加载教师信息
        /// </summary>
        private void LoadTeachers()
        {
            var tm = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng;
            IList<EnVCTeacher> teachers = tm.ListTeacher();
            var entityTree = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForTeacherList();
            tvTeacher.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(entityTree.Nodes).ToArray());
            tvTeacher.ExpandAll();
            // On an empty tree the selection is left unset.
            if (tvTeacher.Nodes.Count > 0) tvTeacher.SelectedNode = tvTeacher.Nodes[0];
        }

        /// <summary>
        /// 确认按钮
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
           
            //形成返回至
            Teachers.Clear();
            // Teachers was already cleared, so an OK with nothing chosen leaves it empty and keeps
            // the dialog open, because DialogResult is not set.
            if (tvChooseList.Items.Count==0)
            {
                ExUI.ShowErrInfo("请至少选择一名老师！");
                return;
            }
            // Each item is a button made by chooseComplete with its EntityIdf in Tag, and only
            // EntityId and Name are copied into the result.
            foreach (Control ctrl in tvChooseList.Items)
            {
                var item = ctrl.Tag as EntityIdf;
                Teachers.Add(new EnVCTeacher() { AutoId=item.EntityId, Name=item.Name});
            }
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 清空已选
        /// </summary>
        private void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each uncheck raises AfterCheck, which rebuilds the list from the nodes still
            // checked, so the list is empty once the loop ends.
            tvChooseList.Clear();
            var nodes = TreeViewHepler.GetAllNodes(tvTeacher.Nodes);
            foreach (var node in nodes)
            {
                node.Checked = false;
            }
        }

        /// <summary>
        /// 树点击事件
        /// </summary>
        private void tvTeacher_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (isLoad) return;
            var treeView = sender as TreeView;
            if (treeView == null) return;
            // Only checks made by the user cascade to children and parents. The Checked changes
            // made inside the cascade raise AfterCheck again with Action Unknown, so they only
            // refresh the list.
            if (e.Action != TreeViewAction.Unknown)
            {
                lock(this)
                {
                    treeView.SelectedNode = e.Node;
                    TreeViewHepler.CheckChildren(e.Node);
                    TreeViewHepler.CheckParent(e.Node);
                }
            }
            var allNodes = TreeViewHepler.GetAllNodes(treeView.Nodes);
            // The whole chosen list is rebuilt on every event, in the order GetAllNodes walks the
            // tree, and it includes any node whose Tag is an EntityIdf.
            var checkedTeinfos = allNodes.ToList().Where(item => item.Tag is EntityIdf && item.Checked).Select(item => item.Tag as EntityIdf);
            chooseComplete(checkedTeinfos, this.tvChooseList);
        }

        /// <summary>
        /// 选择完成后
        /// </summary>
        /// <param name="teachers"></param>
        /// <param name="chooseControl"></param>
        private void chooseComplete(IEnumerable<EntityIdf> teachers, NewControl.NoticeControl chooseControl)
        {
            // Needed when the call comes from the thread-pool callback queued in Load.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    chooseComplete(teachers, chooseControl);
                }));
            }
            else
            {
                chooseControl.Clear();

                List<Control> ctrls = new List<Control>();
                foreach (EntityIdf teacher in teachers)
                {
                    Button btn = new Button();
                    btn.Text = teacher.Name;
                    btn.Tag = teacher;
                    // Every button shares the list control's Name, so buttons are told apart only
                    // by their Tag.
                    btn.Name = chooseControl.Name;
                    btn.Height = 35;
                    btn.Click += new EventHandler(chooseItemClick);
                    ctrls.Add(btn);
                }
                chooseControl.Items = ctrls;
            }
        }

        /// <summary>
        /// 点击某一个已选教师后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chooseItemClick(object sender, EventArgs e)
        {
            var btn = sender as Button;
            if (btn.Tag == null || (btn.Tag as EntityIdf) == null) return;
            var allNodes = TreeViewHepler.GetAllNodes(tvTeacher.Nodes);
            // Matching on EntityId unchecks every node for the same teacher, not just one.
            var selectedNodes = allNodes.Where(item => item.Tag != null && item.Tag is EntityIdf && (item.Tag as EntityIdf).EntityId == (btn.Tag as EntityIdf).EntityId).ToList();
            if (selectedNodes != null && selectedNodes.Count > 0)
            {
                foreach (var node in selectedNodes)
                {
                    // Each uncheck raises AfterCheck, which rebuilds the chosen list from the
                    // nodes still checked, before RemoveItems runs.
                    node.Checked = false;
                    TreeViewHepler.CheckParent(node);
                }
            }

            tvChooseList.RemoveItems(btn);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tvChooseList = new View.ClientUI.NewControl.NoticeControl();
            this.linkClear = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tvTeacher = new TorsaRen.Pub.TreeViewEnhanced();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 610);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(962, 154);
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(197, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(227, 78);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(500, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(227, 78);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tvChooseList
            // 
            this.tvChooseList.AutoScroll = true;
            this.tvChooseList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList.ItemHeight = 35;
            this.tvChooseList.ItemPadding = 3;
            this.tvChooseList.Items = null;
            this.tvChooseList.Location = new System.Drawing.Point(526, 96);
            this.tvChooseList.Margin = new System.Windows.Forms.Padding(13, 15, 13, 15);
            this.tvChooseList.Name = "tvChooseList";
            this.tvChooseList.Size = new System.Drawing.Size(383, 484);
            this.tvChooseList.TabIndex = 16;
            // 
            // linkClear
            // 
            this.linkClear.AutoSize = true;
            this.linkClear.Location = new System.Drawing.Point(827, 40);
            this.linkClear.Name = "linkClear";
            this.linkClear.Size = new System.Drawing.Size(58, 24);
            this.linkClear.TabIndex = 15;
            this.linkClear.TabStop = true;
            this.linkClear.Text = "清空";
            this.linkClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(522, 40);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(130, 24);
            this.label10.TabIndex = 13;
            this.label10.Text = "已选教师列表";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(58, 40);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(154, 24);
            this.label9.TabIndex = 14;
            this.label9.Text = "可选教师列表：";
            // 
            // tvTeacher
            // 
            this.tvTeacher.CheckBoxes = true;
            this.tvTeacher.Location = new System.Drawing.Point(54, 98);
            this.tvTeacher.Name = "tvTeacher";
            this.tvTeacher.Size = new System.Drawing.Size(386, 482);
            this.tvTeacher.TabIndex = 12;
            this.tvTeacher.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvTeacher_AfterCheck);
            // 
            // TeacherChooseMul
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(962, 764);
            this.Controls.Add(this.tvChooseList);
            this.Controls.Add(this.linkClear);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tvTeacher);
            this.Controls.Add(this.panel1);
            this.Name = "TeacherChooseMul";
            this.Text = "教师选择";
            this.Load += new System.EventHandler(this.TeacherChooseMul_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private View.ClientUI.NewControl.NoticeControl tvChooseList;
        private System.Windows.Forms.LinkLabel linkClear;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TreeView tvTeacher;


    }


}
