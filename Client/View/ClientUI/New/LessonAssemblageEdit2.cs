/*
 * Lets the user pick classes of one grade and matching subjects, then creates or updates a
 * combined "selective" lesson built from the existing single-class lessons. On load the class tree
 * is filled and, when OldLesson is set, its classes and subjects are checked again. Each class
 * check goes through tvSquad_AfterCheck, which keeps all checked classes in one grade through the
 * shared GradeId field and rebuilds the subject tree. btnOk_Click validates the selection, adds or
 * modifies the combined lesson, and then writes its id into AssemblageId of each source lesson.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX;using CalnoVia.MINEREX.BizLogic;using CalnoVia.MINEREX.Model;using CalnoVia.MINEREX4.ClientUI;using CalnoVia.MINEREX5.SolutionEngine;using TorsaRen.Extend;using TorsaRen.Extend.ControlEx;using TorsaRen.Pub;using Helper;using View.ClientUI.Class;

namespace View.ClientUI.New
{
    /// <summary>
    /// 课时合班编辑窗口,在课时合班的指定的班级/科目中创建选课程列表
    /// </summary>
    public class LessonAssemblageEdit2 : Form
    {
        /// <summary>
        /// Set by the caller before showing the form. Null means a new combined lesson is created;
        /// otherwise its class and subject ids are pre-checked on load, and its AutoId and Sequence
        /// are reused on save.
        /// </summary>
        public EnVCLesson OldLesson;
        /// <summary>
        /// Zero means no grade is fixed yet. The first checked class sets it, and it is reset to
        /// zero when no class is left checked.
        /// </summary>
        long GradeId;//合作班必须同年级

        private IContainer components;
        private Label label9;
        private TreeView tvSquad;
        private Button btnCancel;
        private Button btnOk;
        private Label label2;
        private TreeView tvSubject;
        private Label label3;

        public LessonAssemblageEdit2()
        {
            InitializeComponent();
        }

        private void LessonAssemblageEdit_Load( object sender , EventArgs e )
        {
            LoadSquads();

            // Classes are checked before subjects on purpose: each class check raises AfterCheck,
            // which rebuilds the subject tree, so the old subjects can only be found and checked
            // once all classes are in.
            if (OldLesson != null)
            {
                var sqds = tvSquad.GetAllNodes().Where( _ => _.Tag is EntityIdf ).Where(item =>OldLesson.ExSquadIdList.Contains((item.Tag as EntityIdf).EntityId));
                foreach (var q in sqds)
                {
                    q.Checked = true;
                    q.CheckChildren( );
                    q.CheckParent( );
                }

                var subs = tvSubject.GetAllNodes().Where( _ => _.Tag is ISlnEntity ).Where(item => OldLesson.ExSubjectIdList.Contains((item.Tag as ISlnEntity).AutoId));
                foreach (var q in subs)
                {
                    q.Checked = true;
                    q.CheckChildren();
                    q.CheckParent();
                }
            }
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig) ;

        }

        //加载班级列表
        void LoadSquads()
        {
            var root = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileTreeForSquadList();
            tvSquad.Nodes.AddRange(TreeNodeHelper.CreateAllNodes(root.Nodes).ToArray());
            tvSquad.ExpandAll( );
            // Selects the first root node only when the builder returned any nodes.
            if (tvSquad.Nodes.Count > 0)
                tvSquad.SelectedNode = tvSquad.Nodes[0];
        }

        private void tvSquad_AfterCheck( object sender , TreeViewEventArgs e )
        {
            var squadTreeView = sender as TreeView;
            if (squadTreeView == null)
                return;

            //1.班级校验.一个课时合班只能针对于同一个年级,所以校验同是的班级必须在同一个年级
            if (e.Node.Checked)
            {
                var sqdNode = e.Node;
                // When a non-class node (such as a group) is checked, the grade is taken from its
                // first direct child that is tagged as a class.
                if (!(sqdNode.Tag is EntityIdf))
                    sqdNode = (TreeNode)e.Node.Nodes.FirstOrDefault( item => ((TreeNode)item).Tag is EntityIdf );
                if (sqdNode != null && sqdNode.Tag is EntityIdf)
                {
                    var s  = sqdNode.Tag as EntityIdf ;
                    var squad = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().FirstOrDefault( item => item.AutoId == s.EntityId );
                    // If the class id is not found in the squad list, no grade check is made.
                    if( squad != null )
                        if( GradeId == 0 )
                            GradeId = squad.GradeId;
                        else if( GradeId != squad.GradeId ) {
                            ExUI.ShowErrInfo( "要创建课时合班的班级必须在同一个年级下" );
                            e.Node.Checked = false;
                            e.Node.CheckChildren( );
                            e.Node.CheckParent( );
                            return;
                        }
                }
            }


            //使根节点下的所有班级节点都对应的被选择
            var sqdnodes = squadTreeView.GetAllNodes();
            lock (this)
            {
                // Programmatic check changes arrive with TreeViewAction.Unknown. They skip this
                // block, so setting Checked on the nodes below does not cascade through it again.
                if (e.Action != TreeViewAction.Unknown )
                {
                    squadTreeView.SelectedNode = e.Node;

                    e.Node.CheckChildren( );
                    e.Node.CheckParent( );
                    if (e.Node.Tag != null && e.Node.Tag is  EntityIdf )
                    {
                        // The same class may appear under several nodes. Every node with the same
                        // EntityId is given the clicked node's check state.
                        var nodes = sqdnodes.Where(item => item.Tag is EntityIdf && (item.Tag as EntityIdf).EntityId == (e.Node.Tag as EntityIdf).EntityId);
                        foreach (var node in nodes)
                        {
                            node.Checked = e.Node.Checked;
                            node.CheckChildren( );
                            node.CheckParent( );
                        }
                    }
                }
            }
           
            //加载科目列表

            var squadIds = sqdnodes.Where( _ => _.Tag is EntityIdf && _.Checked ).Select( _ => _.Tag as EntityIdf ).Distinct().ToList();
            // With no class checked, the grade lock is released so a class of any grade can be
            // chosen next.
            if (squadIds.Count == 0)
            {
                GradeId = 0;
                tvSubject.Nodes.Clear();
                return;
            }
            // 只显示所选班级中已有独立课时的科目
            var squadids = squadIds.Select( item => item.EntityId ).ToList();
            // Only lessons with exactly one class count as standalone. Example: class A has maths
            // and English lessons, class B has maths only, and both are checked; the subject ids
            // are then maths and English.
            var sujids = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => item.ExSquadIdList.Count == 1 && squadids.Contains(item.Squad1Id)).GroupBy(item => item.Subject1Id).Select(item => item.Key).ToList();

            var subs = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().Where(item => sujids.Contains(item.AutoId));

            // The subject tree is rebuilt from scratch, so earlier subject checks are lost on
            // every class change.
            tvSubject.Nodes.Clear();
            var root = new TreeNode() { Text = "科目列表" };
            foreach (var sub in subs)
                root.Nodes.Add(new TreeNode() { Text = sub.Name, Tag = sub });
            tvSubject.Nodes.Add( root );
            root.ExpandAll( );
        }

        /// <summary>
        /// 根据产品编辑的3个规划1.课时合班课程只能是独立排课  2.科目不重  3.教师相同 4.教室相同  5.时间相同 创建课时合班课程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click( object sender , EventArgs e )
        {
            var squads = tvSquad.GetAllCheckNodes().Where( _ => _.Tag is EntityIdf ).Select( _ => _.Tag as EntityIdf ).ToList();
            if( squads.Count <2 )
            {
                ExUI.ShowErrInfo( "至少选择两个班级创建课时合班" );
                return;
            }
            var subs = tvSubject.GetAllCheckNodes().Where( _ => _.Tag is EnVCSubject ).Select( _ => _.Tag as EnVCSubject ).ToList();
            if (subs.Count < 2)
            {
                ExUI.ShowErrInfo( "至少选择两个科目创建课时合班" );
                return;
            }

            //非独立排课的课时,在班级和科目的选择中  1.已无课时班级将消失. 2.班级依旧存在则科目将消失.
            var subjectids = subs.Select( item => item.AutoId ).Distinct().ToList();
            var squadIds = squads.Select( item => item.EntityId ).Distinct().ToList();
            //创建课时
            var lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();

            // Collects the existing lessons whose first class and first subject are both selected.
            // When editing, the combined lesson itself is excluded; when creating, the comparison
            // is with 0.
            var lessonssel = lessons.Where( item => squadIds.Contains( item.Squad1Id ) && subjectids.Contains( item.Subject1Id ) && item.AutoId != ( OldLesson == null ? 0 : OldLesson.AutoId ) ).ToList ();

            #region 验证是否课时合法-科目不重复初，课时的安排时间不能冲突
            // Lessons with teacher 0 are ignored. If any one teacher's lessons cover more than one
            // subject, the save is rejected. Example: teacher 5 teaches maths in A and English in
            // B, giving two subject groups.
            var teacher = lessonssel.Where( item => item.Teacher1Id != 0 ).GroupBy( item => item.Teacher1Id );
            if( teacher.Count ( ) > 0 )
            if( teacher.Max(item => item.Value.GroupBy( i => i.Subject1Id ).Count) > 1)
                {
                    ExUI.ShowErrInfo("班级和科目中的课时安排的主讲老师不同无法满足课时合班");
                    return;
                }

            // The same rule as for teachers applies per classroom, and classroom 0 is ignored.
            var lessonGroups = lessonssel.Where( item => item.Classroom1Id != 0 ).GroupBy(item => item.Classroom1Id);
            if (lessonGroups.Count() > 0)
                if (lessonGroups.Max(item => item.Value.GroupBy( i => i.Subject1Id ).Count) > 1)
                {
                    ExUI.ShowErrInfo("班级和科目中的课时安排的主讲教室不同无法满足课时合班");
                    return;
                }

            // Every selected lesson must share one combination of LessonActCount,
            // DblLessonActCount and OddEvenWeek. An empty selection forms no group and passes.
            var lessontime = lessonssel.GroupBy(v => new
                    {
                        LessonActCount = v.LessonActCount,/*课时上课是依据于单双双周的区分 为了上课满足最大的条件和时间范围,是两次课程的大集合.*/
                        DblLessonActCount = v.DblLessonActCount,
                        OddEvenWeek = v.OddEvenWeek
                    });
            if (lessontime.Count() > 1)
            {
                ExUI.ShowErrInfo("班级和科目中的课时安排的上课时间不同无法满足课时合班");
                return;
            }
            #endregion

            //分组课时已经添加的判断
            var grSubject1 = lessonssel.Any(item => item.OddEvenWeek != 0);
            // Any lesson with a nonzero OddEvenWeek rejects the save, even when the timing check
            // above passed.
            if( grSubject1  )
            {
                ExUI.ShowErrInfo("班级列表中含有分组课时,请选择其他班级");
                return;
            }

            //课时合班中,是根据Squad1Id来判断课表展示的.所以,选班级的时候若取其中的一个班级就是选一个班级
            if (subjectids.Count != squadIds.Count)
            {
                ExUI.ShowErrInfo("班级和科目选择的个数不匹配,无法自动生成新增课时");
                return;
            }
            var squadId = squadIds.First();
            //在所有的课时中,由于选班级表示,这个课时是可以选择的.则直接自动生成课时. 班级.老师.教室.课时(为0)
            var lesson = lessons.FirstOrDefault( item => item.Squad1Id == squadId && subjectids.Contains( item.Subject1Id ) && item.ExSquadIdList.Count == 1 );
            if( lesson != null )
            {
                // Counts are scaled by the number of subjects. Example: a template LessonActCount
                // of 3 with 2 subjects gives 6. Teachers are flattened from every source lesson,
                // and GroupForBalance gets a fresh GUID on each save.
                var newLesson = new EnVCLesson {
                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                    ExSquadIdList =  squadIds,
                    ExClassroomIdList = lessonssel.Select( item => item.Classroom1Id ).Distinct( ).ToList() ,
                    ExTeacherIdList = lessonssel.SelectAny( item => item.ExTeacherIdList ).Distinct( ).ToList() ,
                    ExSubjectIdList = subjectids,
                    CombinedKind = LessonCombinedKind.Selective,
                    DblLessonActCount = lesson.DblLessonActCount * subjectids.Count,
                    GroupForBalance = System.Guid.NewGuid( ).ToString( ),
                    LessonActCount = lesson.LessonActCount * subjectids.Count,
                    OddEvenWeek = lesson.OddEvenWeek,
                    GradeLessonId = lesson.GradeLessonId,
                    AssemblageLessonIds = lessonssel.Select( _ => _.AutoId ).Distinct( ).ToList( ) ,
                    Sequence = OldLesson == null ? "":OldLesson.Sequence,
                };
                if (OldLesson != null)
                {
                    newLesson.AutoId = OldLesson.AutoId;
                    // A source lesson that already belongs to a different combined lesson blocks
                    // the edit.
                    var others = lessonssel.Where(item => item.AssemblageId > 0 && item.AssemblageId != newLesson.AutoId);
                    if (others.Count() > 0)
                    {
                        ExUI.ShowErrInfo("要修改的课时被其它课时合班,不能修改");
                        return;
                    }                    
                    var ret  = VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(newLesson, true);
                    if (ret.Key)
                    {
                        // Only after the combined lesson saves successfully, lessons that pointed
                        // to it but are no longer selected are released by setting AssemblageId to
                        // 0. The selected ones not yet linked are then pointed at it.
                        foreach (var item in lessons.Where(_ => _.AssemblageId == newLesson.AutoId && _.AutoId != newLesson.AutoId && !lessonssel.Any(s => s.AutoId == _.AutoId)).ToList())
                        {
                            item.AssemblageId = 0;
                            VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(item, true);
                        }
                        foreach (var item in lessonssel.Where(_ => _.AssemblageId != newLesson.AutoId))
                        {
                            item.AssemblageId = newLesson.AutoId;
                            VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(item, true);
                        }
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        return;
                    }
                    // Reached only when ModifyLesson reports failure; ret.Text is appended to the
                    // message.
                    ExUI.ShowErrInfo("修改失败."+ret.Text);
                }
                else
                {
                    // When creating, any source lesson already in a combined lesson blocks the
                    // save.
                    var others = lessonssel.Where(item => item.AssemblageId > 0);
                    if (others.Count() > 0)
                    {
                        ExUI.ShowErrInfo("要修改的课时被其它课时合班,不能修改");
                        return;
                    }                    
                    var ret = VC4WinFmApp.SolutionEngine.LessonMng.AddLesson(newLesson);
                    // A null Key means the add failed. Otherwise Key is the stored lesson, and its
                    // AutoId links each source lesson.
                    if (ret.Key != null)
                    {
                        foreach (var item in lessonssel)
                        {
                            item.AssemblageId = ret.Key.AutoId;
                            VC4WinFmApp.SolutionEngine.LessonMng.ModifyLesson(item, true);
                        }
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                        return;
                    }
                    ExUI.ShowErrInfo("修改失败." + ret.Text);
                }
            }
        }

        private void btnCancel_Click( object sender , EventArgs e )
        {
            // Closes the dialog without saving; no lesson is changed.
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose( bool disposing )
        {
            // Releases the designer container only on explicit disposal, then lets the base form
            // free its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both trees are created as TreeViewEnhanced with check boxes. Only the class tree gets an
        /// AfterCheck handler, so checking a subject has no side effect until OK is pressed.
        /// </summary>
        private void InitializeComponent()
        {
            this.label9 = new Label();
            this.tvSquad = new TreeViewEnhanced();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.label2 = new Label();
            this.tvSubject = new TreeViewEnhanced();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(23, 15);
            this.label9.Margin = new Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(77, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "";
            // 
            // tvSquad
            // 
            this.tvSquad.CheckBoxes = true;
            this.tvSquad.Location = new Point(21, 44);
            this.tvSquad.Margin = new Padding(2);
            this.tvSquad.Name = "tvSquad";
            this.tvSquad.Size = new Size(195, 243);
            this.tvSquad.TabIndex = 17;
            this.tvSquad.AfterCheck += new TreeViewEventHandler(this.tvSquad_AfterCheck);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(257, 348);
            this.btnCancel.Margin = new Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(114, 39);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(105, 348);
            this.btnOk.Margin = new Padding(2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(114, 39);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // label2
            // 
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(25, 297);
            this.label2.Name = "label2";
            this.label2.Size = new Size(410, 33);
            this.label2.TabIndex = 26;
            this.label2.Text = "";
            // 
            // tvSubject
            // 
            this.tvSubject.CheckBoxes = true;
            this.tvSubject.Indent = 19;
            this.tvSubject.ItemHeight = 14;
            this.tvSubject.Location = new Point(240, 44);
            this.tvSubject.Margin = new Padding(2);
            this.tvSubject.Name = "tvSubject";
            this.tvSubject.Size = new Size(195, 243);
            this.tvSubject.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(242, 15);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(77, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "";
            // 
            // LessonAssemblageEdit2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(471, 406);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tvSubject);
            this.Controls.Add(this.tvSquad);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LessonAssemblageEdit2";
            this.Text = "";
            this.Load += new EventHandler(this.LessonAssemblageEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
