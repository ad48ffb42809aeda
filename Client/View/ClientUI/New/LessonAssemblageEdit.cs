/*
 * Provides a Windows Forms dialog that creates or edits a joint lesson shared by several classes.
 * On load it fills a checkable class tree and, when editing, re-checks the classes of OldLesson.
 * Every check change in the tree rebuilds two things: the row of chosen-class buttons, and the
 * subject list offered from single-class lessons. OK checks that at least two classes and a
 * subject are chosen, gathers the matching lessons and requires their room, hours, week pattern
 * and balance group to agree, then saves through ModifyLesson or AddLesson. It may then offer to
 * join a paired alternating-week subject the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX5.SolutionEngine;
using View.ClientUI.Class;
using View.ClientUI.NewControl;
using Helper;

namespace View.ClientUI.New
{
    /// <summary>
    /// 课程合班编辑窗体
    /// </summary>
    public class LessonAssemblageEdit : Form
    {

        /// <summary>
        /// The joint lesson being edited, or null for a new one. Load checks its classes and
        /// selects its subject, and OK reuses its AutoId and Sequence on the first save.
        /// </summary>
        public EnVCLesson OldLesson;

        private long GradeId;

        public LessonAssemblageEdit()
        {
            InitializeComponent();
        }

        private void LessonAssemblageEdit_Load(object sender, EventArgs e)
        {
            // The tree must be filled first, since the loop below looks up OldLesson's classes
            // among its nodes.
            LoadSquads();
            if(OldLesson != null)
            {
                // Checking these nodes from code raises AfterCheck, which fills the subject list.
                // That is why the subject is selected after this loop.
                var nodes = tvSquad.GetAllNodes().Where(item => item.Tag is EntityIdf).Where(item => OldLesson.ExSquadIdList.Contains((item.Tag as EntityIdf).EntityId));
                foreach(var node in nodes)
                {
                    node.Checked = true;
                    node.CheckChildren();
                    node.CheckParent();
                }

                // FirstOrDefault yields null when OldLesson's subject is not among the offered
                // subjects, and then no subject is selected.
                if(cbSubject.DataSource != null)
                    cbSubject.SelectedItem = (cbSubject.DataSource as List<EnVCSubject>).FirstOrDefault(item => item.AutoId == OldLesson.Subject1Id);
            }
            //让窗体具有拥有位置、大小记忆功能
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// Fills the class tree from the engine's squad tree. Nodes whose Tag is an EntityIdf are
        /// treated as classes everywhere in this form, and other nodes act as groups. The first
        /// root node is selected when there is one.
        /// </summary>
        private void LoadSquads()
        {
            EntityTreeNode root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList(null);
            tvSquad.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(root.Nodes).ToArray());
            tvSquad.ExpandAll();
            if(tvSquad.Nodes.Count > 0)
                tvSquad.SelectedNode = tvSquad.Nodes[0];
        }

        /// <summary>
        /// Empties the button list and unchecks every node. Each uncheck from code raises
        /// AfterCheck with Unknown, which rebuilds the subject list and buttons without spreading
        /// the change further.
        /// </summary>
        private void linkClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tvChooseList.Clear();

            List<TreeNode> nodes = tvSquad.Nodes.GetAllNodes();

            foreach(var node in nodes)
                node.Checked = false;
        }

        /// <summary>
        /// Runs for user clicks and for checks set from code. Only user clicks spread the change
        /// through the tree. Every call then recomputes the checked classes, resets the subject
        /// list and rebuilds the buttons.
        /// </summary>
        private void tvSquad_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeView selectNode = sender as TreeView;
            if(selectNode == null)
            {
                return;
            }
            if(e.Node.Checked)
            {
                TreeNode squadNode = e.Node;
                // When a group node is checked, its first class child is used instead.
                if(!(squadNode.Tag is EntityIdf))
                    squadNode = e.Node.Nodes.FirstOrDefault(b => ((TreeNode)b).Tag is EntityIdf) as TreeNode;
                if(squadNode != null && squadNode.Tag is EntityIdf)
                {
                    var s = squadNode.Tag as EntityIdf;
                    EnVCSquad squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().FirstOrDefault(item => item.AutoId == s.EntityId);
                }
            }
            // All nodes of the tree are gathered once and used both for spreading the check and
            // for finding the checked classes.
            List<TreeNode> nodes = selectNode.Nodes.GetAllNodes();
            // Checks set from code raise this event with Unknown. Only user clicks spread checks,
            // which keeps the handler from re-entering itself for every node it changes.
            if(e.Action != TreeViewAction.Unknown)
            {
                lock(this)
                {
                    selectNode.SelectedNode = e.Node;
                    e.Node.CheckChildren();
                    e.Node.CheckParent();
                    if(e.Node.Tag != null && e.Node.Tag is EntityIdf)
                    {
                        // One class can appear under several tree nodes, so every copy takes the
                        // clicked node's state.
                        var node = nodes.Where(item => item.Tag is EntityIdf && (item.Tag as EntityIdf).EntityId == (e.Node.Tag as EntityIdf).EntityId);
                        foreach(TreeNode n in node)
                        {
                            {
                                n.Checked = e.Node.Checked;
                                n.CheckChildren();
                                n.CheckParent();
                            }
                        }
                    }
                }
            }
            // Takes the Tag of each checked class node. Distinct depends on EntityIdf's own
            // equality to merge copies of one class.
            var squads = nodes.Where(item => item.Tag is EntityIdf && item.Checked)
                .Select(item => item.Tag as EntityIdf).Distinct();

            // The subject list is rebuilt on every check change, and any earlier choice is
            // dropped.
            cbSubject.SelectedIndex = -1;
            // With no class checked, the grade is reset and the subject list is emptied.
            if(squads.Count() == 0)
            {
                GradeId = 0;
                cbSubject.DataSource = null;
            }
            else
            {
                var squadids = squads.Select(item => item.EntityId).ToList();

                // Only subjects that still have a single-class lesson in a checked class are
                // offered.
                var subjectids = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => item.ExSquadIdList.Count() == 1 && squadids.Contains(item.Squad1Id))
                    .GroupBy(item => item.Subject1Id)
                    .Select(item => item.Key)
                    .ToList();

                // Turns the subject ids into subject records for the combo box, keeping the order
                // ListSubject returns.
                var subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().Where(item => subjectids.Contains(item.AutoId));

                cbSubject.DisplayMember = "Name";
                cbSubject.ValueMember = "AutoId";
                // Binding a non-empty list makes the combo box select its first item, so the reset
                // above stays in effect only when no subject matches.
                cbSubject.DataSource = subjects.ToList();
            };
            // The buttons follow the checked classes, so the button row always mirrors the tree
            // after any check change.
            chooseComplete(squads, tvChooseList);
        }

        /// <summary>
        /// Rebuilds one button per chosen class. Clicking a button removes that class again.
        /// </summary>
        private void chooseComplete(IEnumerable<EntityIdf> squads, NoticeControl chooseControl)
        {
            chooseControl.Clear();
            List<Control> c = new List<Control>();
            foreach(var item in squads)
            {
                Button btn = new Button();
                btn.Text = item.Name;
                btn.Tag = item;
                // Each button takes the list control's name, and its Height matches the list's
                // ItemHeight of 35.
                btn.Name = chooseControl.Name;
                btn.Height = 35;
                btn.Click += new EventHandler(chooseItemClick);
                c.Add(btn);
            }

            chooseControl.Items = c;
        }

        /// <summary>
        /// Removes a class when its button is clicked by unchecking its tree nodes. A button whose
        /// Tag is not an EntityIdf is ignored.
        /// </summary>
        private void chooseItemClick(object sender, EventArgs e)
        {
            Button btn = sender as Button;

            if(btn.Tag == null || !(btn.Tag as EntityIdf != null)) return;

            List<TreeNode> nodes = tvSquad.Nodes.GetAllNodes();

            List<TreeNode> si = nodes.Where(item => item.Tag != null && item.Tag is EntityIdf && (item.Tag as EntityIdf).EntityId == (btn.Tag as EntityIdf).EntityId).ToList();

            if(si != null && si.Count > 0)
            {
                // A class can have several copies in the tree, so all of them are unchecked.
                foreach(TreeNode node in si)
                {
                    // This uncheck from code raises AfterCheck, which rebuilds the subject list
                    // and the buttons for the remaining classes.
                    node.Checked = false;
                    node.CheckParent();
                }
            }

            tvChooseList.RemoveItems(btn);
        }

        /// <summary>
        /// Validates the choice, builds the joint lesson and saves it. It may loop once more for a
        /// paired subject. Any failed check shows a message and leaves the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // A joint lesson needs at least two classes.
            if(tvChooseList.Items.Count < 2)
            {
                ExUI.ShowErrInfo("合班课程必须选择至少两个班级");
                return;
            }
            if(cbSubject.SelectedIndex < 0)
            {
                ExUI.ShowErrInfo("请选择合班后的课程学科");
                return;
            }
            long subjectid = (cbSubject.SelectedItem as EnVCSubject).AutoId;

            // Class ids come from the buttons in button order, so squadIds.First() is the class of
            // the first button.
            var squadIds = tvChooseList.Items.Select(item => (item.Tag as EntityIdf).EntityId).ToList();

            // Leaves out the joint lesson being edited so it is not counted as one of its own
            // members. For a new lesson the comparison is against 0.
            List<EnVCLesson> lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => squadIds.Contains(item.Squad1Id) && item.Subject1Id == subjectid && item.AutoId != (OldLesson == null ? 0 : OldLesson.AutoId)).ToList();

            bool merged = false;

            // Runs at most twice. The first pass joins the chosen subject. A second pass happens
            // only if the user accepts joining the paired alternating-week subject in the same
            // way.
            while(true)
            {
                // Example: chosen classes 5 and 7 with lessons in rooms 12 and 14 give two groups,
                // so the save is refused.
                if(lessons.GroupBy(item => item.Classroom1Id).Count() > 1)
                {
                    ExUI.ShowErrInfo("合班课程的教室必须一致");
                    return;
                }

                // Weekly hours, double periods and week pattern must all match together.
                if(lessons.GroupBy(item => new { LessonActCount = item.LessonActCount, DblLessonActCount = item.DblLessonActCount, OddEvenWeek = item.OddEvenWeek }).Count() > 1)
                {
                    ExUI.ShowErrInfo("合班课程的周课时、双课时课时、出现频率（单周、双周、每周）必须一致");
                    return;
                }

                // Null and empty balance groups count as the same group here.
                if(lessons.GroupBy(item => item.GroupForBalance ?? "").Count() > 1)
                {
                    ExUI.ShowErrInfo("参与合班的各班级的课程的平衡组必须一致");
                    return;
                }

                // All lessons passed the check above, so the first group's key is the shared
                // balance group.
                var fuxun = lessons.GroupBy(item => item.GroupForBalance).FirstOrDefault();

                // The first chosen class's single-class lesson for the subject is the template for
                // hours, week pattern and grade lesson. If there is none, the loop ends without
                // saving.
                var l = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().FirstOrDefault(item => item.Squad1Id == squadIds.First() && item.Subject1Id == subjectid && item.ExSquadIdList.Count == 1);
                if(l == null)
                    break;

                // The new lesson carries all chosen classes and one subject, and is marked as an
                // Assemblage. Its counts and week pattern are copied from the template l.
                EnVCLesson lesson = new EnVCLesson();
                lesson.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
                lesson.ExSquadIdList = squadIds;
                // After the room check this list holds at most one room.
                lesson.ExClassroomIdList = lessons.Select(item => item.Classroom1Id).Distinct().ToList();
                // Teacher ids are gathered from all member lessons through SelectAny, with
                // duplicates removed.
                lesson.ExTeacherIdList = lessons.SelectAny(item => item.ExTeacherIdList).Distinct().ToList();
                lesson.ExSubjectIdList = new List<long> { subjectid };
                lesson.CombinedKind = LessonCombinedKind.Assemblage;
                lesson.DblLessonActCount = l.DblLessonActCount;
                lesson.GroupForBalance = fuxun.Key;
                lesson.LessonActCount = l.LessonActCount;
                lesson.OddEvenWeek = l.OddEvenWeek;
                lesson.GradeLessonId = l.GradeLessonId;
                // Records which lessons make up the joint lesson.
                lesson.AssemblageLessonIds = lessons.Select(item => item.AutoId).ToList().Distinct().ToList();
                // Editing keeps the existing sequence, and a new joint lesson starts with an empty
                // one.
                lesson.Sequence = OldLesson == null ? "" : OldLesson.Sequence;
                // Only the first pass of an edit modifies the existing lesson. A second pass,
                // marked by merged, always adds a new one.
                if(OldLesson != null && !merged)
                {
                    lesson.AutoId = OldLesson.AutoId;
                    // Members may already point at the joint lesson being edited, but not at any
                    // other joint lesson.
                    if(lessons.Count(item => item.AssemblageId > 0 && item.AssemblageId != lesson.AutoId) > 0)
                    {
                        ExUI.ShowErrInfo("参与合班的其他课程已存在合班课程");
                        return;
                    }
                    // ModifyLesson reports success through a bool Key, and AddLesson below reports
                    // it through a non-null Key.
                    var rr = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(lesson, true);
                    if(rr.Key)
                        this.DialogResult = DialogResult.OK;
                    else
                    {
                        ExUI.ShowErrInfo("课程相关改动内容保存失败！" + rr.Text);
                    }
                }
                else
                {
                    // A new joint lesson is refused if any member already belongs to a joint
                    // lesson.
                    if(lessons.Count(item => item.AssemblageId > 0) > 0)
                    {
                        ExUI.ShowErrInfo("参与合班的其他课程已存在合班课程");
                        return;
                    }
                    var jh = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(lesson);
                    if(jh.Key != null)
                        this.DialogResult = DialogResult.OK;
                    else
                    {
                        ExUI.ShowErrInfo("课程相关改动内容保存失败！" + jh.Text);
                    }
                }

                // The second pass stops after saving, so the pairing is followed only one step.
                if(merged)
                    return;

                // The first member lesson decides whether a paired alternating-week subject is
                // looked for.
                var lesson1 = lessons.First();

                // Pairing is tried only for a single-class lesson on an odd or even week that has
                // a remark.
                if(lesson1.OddEvenWeek == TimeOddEven.EveryWeek || string.IsNullOrEmpty(lesson1.Remark) || lesson1.ExSquadIdList.Count != 1)
                    break;

                var squadId = lesson1.Squad1Id;

                // The partner is the same class's lesson in another subject on the opposite
                // alternating week with an equal remark. It must be unique.
                var lessons2 = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => squadId == item.Squad1Id && item.Subject1Id != subjectid && item.OddEvenWeek != TimeOddEven.EveryWeek && item.OddEvenWeek != lesson1.OddEvenWeek && string.Equals(item.Remark, lesson1.Remark)).ToList();

                if(lessons2.Count != 1)
                    break;

                var l2 = lessons2.First();

                if(l2.ExSubjectIdList.Count != 1)
                    break;

                // The partner's subject becomes the candidate subject for the second pass.
                long suId1 = l2.Subject1Id;

                // Collects the partner subject's single-class lessons in the chosen classes. Their
                // count must equal the first set's, so that each class has a counterpart.
                lessons2 = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => (item.ExSubjectIdList.Count == 1 && item.Subject1Id == suId1 && item.ExSquadIdList.Count == 1 && string.Equals(item.Remark, l2.Remark) && item.OddEvenWeek != TimeOddEven.EveryWeek && item.ExSquadIdList.Any(ss => squadIds.Contains(ss)))).ToList();

                // Example: three chosen classes with lessons in the first subject but partner
                // lessons in only two give counts 3 and 2, so no pairing is offered.
                if(lessons2.Count != lessons.Count)
                    break;

                // The partner subject's name appears in the confirmation, and answering no ends
                // the loop after the first save.
                var subj = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(suId1);
                if(!ExUI.Confirm("经系统判断，你正在编辑的课程跟【" + subj.Name + "】学科课程的合班关系相同，可选择【是】以继续合班，或选择【否】取消此次合班。", "提示"))
                    break;

                // The next pass checks the partner lessons again for room, hours, week pattern and
                // balance group before saving them.
                subjectid = suId1;

                // The partner lessons replace the member set, and the template lookup above then
                // uses suId1.
                lessons = lessons2;

                // On the next pass this flag forces AddLesson and ends the handler after saving.
                merged = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without saving.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Disposes the designer components container when it was created, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls. tvSquad is created as a TreeViewEnhanced with check boxes.
        /// AfterCheck, Load and the button and link handlers are wired here, so the logic above
        /// runs only through these subscriptions.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkClear = new System.Windows.Forms.LinkLabel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tvSquad = new TorsaRen.Pub.TreeViewEnhanced();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSubject = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tvChooseList = new View.ClientUI.NewControl.NoticeControl();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // linkClear
            // 
            this.linkClear.AutoSize = true;
            this.linkClear.Location = new System.Drawing.Point(408, 15);
            this.linkClear.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkClear.Name = "linkClear";
            this.linkClear.Size = new System.Drawing.Size(29, 12);
            this.linkClear.TabIndex = 20;
            this.linkClear.TabStop = true;
            this.linkClear.Text = "清空";
            this.linkClear.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClear_LinkClicked);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(255, 15);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(23, 15);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "";
            // 
            // tvSquad
            // 
            this.tvSquad.CheckBoxes = true;
            this.tvSquad.Location = new System.Drawing.Point(21, 44);
            this.tvSquad.Margin = new System.Windows.Forms.Padding(2);
            this.tvSquad.Name = "tvSquad";
            this.tvSquad.Size = new System.Drawing.Size(195, 243);
            this.tvSquad.TabIndex = 17;
            this.tvSquad.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSquad_AfterCheck);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 297);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 22;
            this.label1.Text = "";
            // 
            // cbSubject
            // 
            this.cbSubject.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbSubject.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbSubject.FormattingEnabled = true;
            this.cbSubject.Location = new System.Drawing.Point(21, 314);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new System.Drawing.Size(195, 20);
            this.cbSubject.TabIndex = 23;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(257, 348);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(114, 39);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(105, 348);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(114, 39);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tvChooseList
            // 
            this.tvChooseList.AutoScroll = true;
            this.tvChooseList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tvChooseList.CpntentPadding = new System.Windows.Forms.Padding(0);
            this.tvChooseList.ItemHeight = 35;
            this.tvChooseList.ItemPadding = 3;
            this.tvChooseList.Items = null;
            this.tvChooseList.Location = new System.Drawing.Point(257, 43);
            this.tvChooseList.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.tvChooseList.Name = "tvChooseList";
            this.tvChooseList.Size = new System.Drawing.Size(194, 244);
            this.tvChooseList.TabIndex = 21;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(255, 297);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(180, 49);
            this.label2.TabIndex = 26;
            this.label2.Text = "";
            // 
            // LessonAssemblageEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(471, 406);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cbSubject);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvChooseList);
            this.Controls.Add(this.linkClear);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tvSquad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonAssemblageEdit";
            this.Text = "";
            this.Load += new System.EventHandler(this.LessonAssemblageEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Holds designer components, which Dispose frees.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shows one button per chosen class. btnOk reads the chosen class ids from the Tags of
        /// these buttons.
        /// </summary>
        private View.ClientUI.NewControl.NoticeControl tvChooseList;
        private System.Windows.Forms.LinkLabel linkClear;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Declared as TreeView but holds a TreeViewEnhanced, whose nodes carry EntityIdf Tags for
        /// classes.
        /// </summary>
        private System.Windows.Forms.TreeView tvSquad;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Offers only subjects that have a single-class lesson in a checked class. Its selected
        /// item is the joint lesson's subject.
        /// </summary>
        private System.Windows.Forms.ComboBox cbSubject;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label2;
    }
}
