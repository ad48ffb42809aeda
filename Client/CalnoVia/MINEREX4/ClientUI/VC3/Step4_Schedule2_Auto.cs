/*
 * A Windows Forms panel that lets the user check squads and, optionally, subjects in two trees,
 * then start, stop, clean or save an automatic timetable run on the solution engine held by
 * VC4WinFmApp. StartBtn_Click builds a DtSchedulePara from the checked nodes and passes it to
 * scheduleMngImpl.Schedule. The engine reports progress through PrintDetailsLog, which calls
 * InitControlStatus on each message. InitControlStatus watches SchedulePara.AtSchedule, and once a
 * run has stopped while needReload is set, it calls the static TransAct to relink the child acts
 * of combined lessons to their parent acts. The results tab lists failed and warned acts, filtered
 * by the same tree selections, and shows a score. SchedulePara is shared by all the handlers,
 * while HasParentActs and SaveChange are static and outlive any single form instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using Aspose.Cells;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Framework.Criterion;
using CalnoVia.MINEREX5.SolutionEngine;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX4;
using Action;
using ScheduleKind = CalnoVia.MINEREX.Model.ScheduleKind;
using DtFailedAndWarnItem = CalnoVia.MINEREX4.ScheduleMng.DtFailedAndWarnItem;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    /// <summary>
    /// Implements ISchedulePanel. Entity and EntityText return null, and of the interface members
    /// shown, UIEventHandler is the only one that does any work; the other handlers have empty
    /// bodies.
    /// </summary>
    public class Step4_Schedule2_Auto : Form, ISchedulePanel
    {
        /// <summary>
        /// The constructor only builds the controls. The trees and the grid binding are filled
        /// later in the Load handler.
        /// </summary>
        public Step4_Schedule2_Auto()
        {
            InitializeComponent();
        }

        #region MyUisualEvent
        /// <summary>
        /// 加载事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Step4_Schedule2_Auto_Load(object sender, EventArgs e)
        {
            // The trees are built before InitControlStatus so the enabled state of Start and Clean
            // matches the starting check state. InitSquadTree(false) leaves every node unchecked,
            // so both buttons start disabled.
            InitTreeStatus();
            InitControlStatus();
            // The grid binding is made here, not in the constructor. LoadError calls Binding on
            // this field, so it depends on Load having run first.
            this.dutyFailGridViewBind = new GridViewBind<ViewFailedAndWarnItem>(dgvDutyFail, VCClientAppCommon.UserEnv.UserConfig
            , VCClientAppCommon.BindToExcel);
        }

        /// <summary>
        /// Rebuilds both trees from scratch. UIEventHandler also calls it on BaseDataChanged, so
        /// any checks the user made are lost and the squad tree goes back to all unchecked.
        /// </summary>
        private void InitTreeStatus()
        {
            // Both trees are cleared first so that calling this again does not add a second copy
            // of every node.
            SubjectTree.Nodes.Clear();
            SquadTree.Nodes.Clear();
            // InitSubjectTree returns early when SolutionEngine is null and leaves the subject
            // tree empty. InitSquadTree has no such guard.
            InitSubjectTree();
            InitSquadTree(false);

            // InitSquadTree always adds its root before anything else, so this holds whenever that
            // call returns. The root is then the selected node.
            if (this.SquadTree.Nodes.Count > 0)
                this.SquadTree.SelectedNode = SquadTree.Nodes[0];

            // IsPerfect is static and false, so ContinueScheduleRbtn is always chosen on load.
            if (IsPerfect)
                PerfectRbtn.Checked = true;
            else
                ContinueScheduleRbtn.Checked = true;
        }

        /// <summary>
        /// Fills SubjectTree with one top-level node for each group that the engine's subject tree
        /// builder returns, each built recursively by CreateNode. Unlike the squad tree, there is
        /// no single root node above the groups.
        /// </summary>
        private void InitSubjectTree()
        {
            if (VC4WinFmApp.SolutionEngine == null)
                return;

             // The returned root itself is not added. Only its direct child groups become
             // top-level nodes.
             EntityTreeNode map = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSubjectTree(EntityTreeTarget.Schedule) ;

             foreach (var subjectGroup in map.Nodes)
             {
                 SubjectTree.Nodes.Add(CreateNode(subjectGroup));

             }
        }                 
        /// <summary>
        /// Recursively mirrors an EntityTreeNode. Sub-groups become untagged child nodes first,
        /// then each member becomes a leaf tagged with its EnVCSubject. Since only member leaves
        /// carry a Tag, SubjectHelper, NodeIsCheck and LoadError tell subjects from groups by the
        /// Tag alone. Example: a group with one sub-group and two members gets three children, with
        /// the sub-group first.
        /// </summary>
        private TreeNode CreateNode(EntityTreeNode entityTreeNode)
        {
            TreeNode childNode;

            childNode = new TreeNode() { Text = entityTreeNode.Name };

            // A null Nodes or MemberList is handled the same as an empty one, so a bare group
            // becomes an untagged node with no children.
            if (entityTreeNode.Nodes != null && entityTreeNode.Nodes.Count > 0 )
            {
                foreach (EntityTreeNode childEntityTreeNode in entityTreeNode.Nodes)
                {
                    childNode.Nodes.Add(CreateNode(childEntityTreeNode));
                }
            }

            if ( entityTreeNode.MemberList != null && entityTreeNode.MemberList.Count >0)
            {
                foreach (EntityIdf entityIdf in entityTreeNode.MemberList)
                {
                    // The leaf text comes from the looked-up subject's Name, not from entityIdf.
                    // The squad tree does the opposite and uses entityIdf.Name.
                    EnVCSubject entitySubject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(entityIdf.EntityId);
                    
                    TreeNode info_node = new TreeNode() { Text = entitySubject.Name, Tag = entitySubject };
                    childNode.Nodes.Add(info_node);
                }
            }

            return childNode;
        }


        /// <summary>
        /// The tree has three levels: an untagged root, untagged grade nodes, and squad leaves
        /// tagged with EnVCSquad.
        /// </summary>
        private void InitSquadTree(bool isCheck)
        {
            // Every node this method creates gets the same Checked value as isCheck, so the tree
            // starts out all checked or all unchecked.
            TreeNode topNode = new TreeNode() { Text = "所有班级", Checked = isCheck } ;
            SquadTree.Nodes.Add(topNode);

            EntityTreeNode map = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSquadTree(EntityTreeTarget.Schedule, null);

            foreach (var gradeGroup in map.Nodes)
            {
                TreeNode parGrpNode = new TreeNode() { Text = gradeGroup.Name, Checked = isCheck };
                topNode.Nodes.Add(parGrpNode);

                // Each member of a grade group becomes a squad leaf. If TryGetSquad yields null,
                // the leaf has no Tag, and GetSquadList and NodeIsCheck then pass over it as if it
                // were a group node.
                foreach (EntityIdf entityIdf in gradeGroup.MemberList)
                {
                    EnVCSquad entitySquad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(entityIdf.EntityId);

                    TreeNode info_node = new TreeNode() { Text = entityIdf.Name, Checked = isCheck, Tag = entitySquad };
                    parGrpNode.Nodes.Add(info_node);
                }
            }
  
            // Only the root is expanded. The grade nodes stay collapsed until the user opens them.
            topNode.Expand();  
        }

        /// <summary>
        /// Passes each node that ExTreeView.ForEach visits to SquadHelper.AddCheckedSquad, which
        /// keeps the EnVCSquad of every checked, tagged leaf. When nothing is checked the result is
        /// an empty list, not null, and StartBtn_Click later turns that into an exception.
        /// </summary>
        private IList<EnVCSquad> GetSquadList()
        {
            SquadHelper helper = new SquadHelper();
            helper.SquadList = new List<EnVCSquad>();
            ExTreeView.ForEach(SquadTree.Nodes, helper.AddCheckedSquad);
            return helper.SquadList;
        }

        /// <summary>
        /// When subject choice is on, returns the ids of the checked subject leaves. If only group
        /// nodes are checked, or none at all, the set is empty. InitControlStatus keeps Start
        /// disabled in that case.
        /// </summary>
        private TorsaRen.Extend.HashSet20<long> GetSubjectIdSet()
        {
            SubjectHelper helper = new SubjectHelper();

            // A null result means no subject filter, that is, all subjects. This is different from
            // an empty set.
            if (!ChooseSubjectGroupCb.Checked)
                return null;

            helper.SubjectIdSet = new TorsaRen.Extend.HashSet20<long>();
            ExTreeView.ForEach(SubjectTree.Nodes, helper.GetSubjectId);
            

            return helper.SubjectIdSet;
        }
        /// <summary>
        /// ExTreeView.ForEach takes a callback for each node, so the collected list lives in this
        /// object. SquadList must be assigned before the callback runs, as GetSquadList does.
        /// </summary>
        private sealed class SquadHelper
        {
            public List<EnVCSquad> SquadList;
            public void AddCheckedSquad(TreeNode treeNode)
            {
                // Only leaves carry a Tag. The root "所有班级" node and the grade nodes are never
                // added.
                if (treeNode.Tag != null && treeNode.Checked)
                    SquadList.Add(treeNode.Tag as EnVCSquad);
            }
        }
        /// <summary>
        /// The subject counterpart of SquadHelper. SubjectIdSet must be assigned before ForEach
        /// runs, because the callback adds to it directly.
        /// </summary>
        class SubjectHelper
        {
            public HashSet20<long> SubjectIdSet; 
            public void GetSubjectId(TreeNode treeNode)
            {
                // In SubjectTree only subject leaves made by CreateNode carry a Tag, so the cast
                // finds an EnVCSubject. Duplicate ids collapse into one entry of the set.
                if (treeNode.Tag != null && treeNode.Checked)
                    SubjectIdSet.Add((treeNode.Tag as EnVCSubject).AutoId);
            }
        }

        /// <summary>
        /// Pushes a user's check down to descendants and up to ancestors, then recomputes the
        /// button states.
        /// </summary>
        private void SquadTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Programmatic checks made by SetChildChecked and SetParentChecked raise AfterCheck
            // with action Unknown. They are ignored here, so the cascade does not run again.
            if (e.Action != TreeViewAction.Unknown)
            {
                // The lock is taken on the form instance, the same object SubjectTree_AfterCheck
                // locks, so the two cascades do not overlap.
                lock (this)
                {
                    SquadTree.SelectedNode = e.Node;
                    // Only the root and grade nodes have children, so only they push their new
                    // state down to the squad leaves below them.
                    if (e.Node.Nodes.Count > 0)
                        ExTreeView.SetChildChecked(e.Node);
                    // This runs for leaves and groups alike, so ancestors are updated after either
                    // kind of change.
                    ExTreeView.SetParentChecked(e.Node);

                    // InitControlStatus recomputes Start and Clean from the new check state.
                    // Refresh then repaints the form.
                    InitControlStatus();
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Checks the time rules, builds the run parameters, prepares or cleans existing data, then
        /// hands control to the engine. Log events come back through PrintDetailsLog.
        /// </summary>
        private void StartBtn_Click(object sender, EventArgs e)
        {
            // The selection is read once here. The same list feeds both the rule check and the run
            // parameters.
            IList<EnVCSquad> selectedSquadList = GetSquadList();

            // The squad ids are put into a set through GetSquadId, so only the rules of the
            // selected squads are fetched.
            RBTreeSet20<long> squadIdSet = selectedSquadList.ToRBTreeSet<long, EnVCSquad>(GetSquadId);
            var squadRules =  VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetEntityAbsRules(squadIdSet);        

            // A rule counts as blocking only when its analysis result is Impossiblly. If the user
            // agrees to fix the rules, the time-rule dialog opens and the run is cancelled. If the
            // user declines, the run goes on.
            int impossibleCount = squadRules.Count(ResultIsImpossibly);

            if (impossibleCount > 0 && ExUI.Confirm("时间规则数据不够，会导致无法相应班级进行排课，是否立即进行修改【共有" + impossibleCount + "条时间规则需修改】？", "提示"))
            {
                ExControl.ControlClick(EntityAbsRuleAnalysisTs);
                return;
            }

            // Kind is chosen in order: Perfect, then ContinueSchedule, otherwise ReSchedule. With
            // only these two radio buttons on the form, ReSchedule is picked only when neither is
            // checked.
            SchedulePara = new DtSchedulePara()
            {
                //--输入初始化参数有排课类型、班级、排课科目
                SquadList = selectedSquadList,
                SubjectIdSet = GetSubjectIdSet(),
                Kind = PerfectRbtn.Checked ? ScheduleKind.Perfect : (ContinueScheduleRbtn.Checked ? ScheduleKind.ContinueSchedule : ScheduleKind.ReSchedule),
                IsDoContinueSchedule = ContinueScheduleCb.Checked,
                ScheduleEvent = PrintDetailsLog
            };

            // ReSchedule needs an extra confirmation. Declining returns before anything is logged,
            // cleaned or deleted.
            if (SchedulePara.Kind == ScheduleKind.ReSchedule
                && (!VC4WinFmApp.Confirm("将清除所有排课科目的课表，并完全重新安排。" + VC4WinFmApp.ProgrameConfirmStr)))
                return;
            
            // A blank entry separates this run's log from earlier ones, because new lines are
            // inserted at the top.
            listBox1.Items.Insert(0, "");

            // Teacher and subject special rules are ordered by Type. Shared classrooms are limited
            // to rooms flagged IsShare with a MaxShareSquadCount above zero, so a shared room with
            // a limit of zero is left out.
            SchedulePara.TeacherSpecialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListTeacherSpecialRule().OrderBy(item => item.Type).ToList();
            SchedulePara.ShareClassrooms = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ListClassroom().Where(item => item.IsShare && item.MaxShareSquadCount > 0).ToList();
            SchedulePara.SubjectSpecialRules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListSubjectSpecialRule().OrderBy(item => item.Type).ToList();

            // The log tab is shown so progress is visible. PrintDetailsLog switches to the results
            // tab once the run is no longer active.
            tabControl1.SelectedIndex = 0;

            // This check runs after the confirmation dialogs, so an empty selection ends in an
            // exception rather than a silent return.
            if (SchedulePara.SquadList == null || SchedulePara.SquadList.Count == 0)
                throw new Exception("没有选择排课班级！");

            // The comparison uses counts only. With 8 subjects in the solution and 5 checked, 5 ≠
            // 8 and the save prompt appears. With all 8 checked, or with subject choice off (a
            // null set), no save is asked.
            if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl != null && 
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified && SchedulePara.SubjectIdSet != null)
            {
                // A subject subset while there are unsaved changes requires a save first.
                // Cancelling, or a failed save, stops the run.
                if (SchedulePara.SubjectIdSet.Distinct().Count != VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().Select(item => item.AutoId).Distinct().Count())
                {
                    if (ExUI.Confirm("排课科目发生变化，系统会保存现有课表信息，并尝试重新合并课表信息。是否确定重排课表？", "提示"))
                    {
                        // SaveSolution is called with a null argument. Its bool result alone
                        // decides whether the run goes on.
                        bool saved = ScheduleHelpers.SaveSolution(null);

                        if (!saved)
                            return;
                    }
                    else
                    {
                        return;
                    }
                }
            }


            // Teacher special rules force a clean of the selected scope before scheduling.
            if (SchedulePara.TeacherSpecialRules.Count > 0)
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.Clean(SchedulePara);

            // Custom acts of every selected squad are deleted on each run that gets this far,
            // whatever the Kind.
            VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomActsBySquad(SchedulePara.SquadList.Select(item => item.AutoId).ToList());  

            // TransAct sets this flag back to false as its first step after reading the acts.
            DoHelper.IsSchdule = true;
            // A null subject set, or a set that covers every subject, counts as a full run and
            // resets the edit state and reloads the engine. Anything else is flagged as a partial
            // run, which TransAct uses later.
            if (SchedulePara.SubjectIdSet == null || SchedulePara.SubjectIdSet.Distinct().Count == VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().Select(item => item.AutoId).Distinct().Count())
            {
                // A fresh LessonActIndex replaces the edit schedule before the engine reload.
                // TransAct later reads squad schedules and lesson acts from AtEditSchedule.
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex(); 
                VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(false);
            }
            else
                SchedulePara.PartSchodule = true;
            

            // Both managers are marked modified and the client module is synchronised before the
            // lesson list below is read. TransAct repeats this same sequence around its relinking.
            VC4WinFmApp.SolutionEngine.BaseDataMng.IsModified = true;
            VC4WinFmApp.SolutionEngine.LessonMng.IsModified = true;
            VC4WinFmApp.TrySynchronizationClientModule();  

            // TransAct is passed to the engine so it can do the relinking itself. HasTransAct
            // starts false so the status refresh knows whether it still has to.
            SchedulePara.TransAct = TransAct;
            SchedulePara.HasTransAct = false;
            SchedulePara.HandEndSchedule = false;
            // The lesson list is read after the synchronisation, so the engine receives the
            // current lessons.
            SchedulePara.Lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().ToList();
            // The whole parameter object goes to the engine. Because ScheduleEvent is
            // PrintDetailsLog and TransAct is attached, the engine can call back into this form
            // during the run.
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.Schedule(SchedulePara); 
        }

        /// <summary>
        /// Runs once a schedule finishes. It links each combined lesson's parent acts back to child
        /// acts, one per squad part, and copies the parent's lock, pre-schedule and odd/even-week
        /// settings onto each child. A combined lesson is used only when every squad in its
        /// ExSquadIdList was selected for this run. The method always returns true.
        /// </summary>
        public static bool TransAct(DtSchedulePara dtPara)
        {
            // This snapshot drives the first loop. Parent acts found in it get their TimeValue
            // written before they are sorted.
            IList<EnVCLessonAct> oldLessonActs = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs(); 
            // This clears the flag that StartBtn_Click set before the run.
            DoHelper.IsSchdule = false;
            // Only lessons whose CombinedKind is Delamination are treated as combined lessons
            // here.
            var combiLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(item => item.CombinedKind == LessonCombinedKind.Delamination);
            // Maps a combined lesson id to its parent acts in time order. The first loop fills it
            // and the second loop reads it.
            Dictionary<long, IList<EnVCLessonAct>> comp_LessonToActs = new Dictionary<long, IList<EnVCLessonAct>>(); 
           
            List<long> squadIds = dtPara.SquadList.Select(item => item.AutoId).ToList();

            // lessonList is a separate copy, so lessons can be removed from it while combiLessons
            // is being enumerated.
            List<EnVCLesson> lessonList = combiLessons.ToList();

            // A snapshot of the lessons taken before relinking. The second loop finds sub-lessons
            // in it by AssemblageId.
            IList<EnVCLesson> oldLessens = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
            foreach (var lesson in combiLessons)
            {
                // If a combined lesson spans even one squad outside the selection, it is dropped
                // from lessonList, so its child acts are left as they are. Example: the lesson
                // covers squads {1,2} and only 1 is selected; 1 of 2 match, so it is skipped.
                if (lesson.ExSquadIdList.Count(squadIds.Contains) != lesson.ExSquadIdList.Count)
                {
                    lessonList.Remove(lessonList.FirstOrDefault(item => item.AutoId == lesson.AutoId));
                    continue;
                }

                // With a subject filter, a combined lesson whose subjects are all unselected stays
                // in lessonList but gets no entry in comp_LessonToActs, so the second loop passes
                // over it.
                if (dtPara.SubjectIdSet != null && !lesson.ExSubjectIdList.Any(item => dtPara.SubjectIdSet.Contains(item)))
                    continue;


                // Parent acts are the acts whose LessonId is the combined lesson itself.
                var parentActs = oldLessonActs.Where(item => item.LessonId == lesson.AutoId).ToList();

                
                foreach (EnVCLessonAct parAct in parentActs)
                {
                    // Each parent act takes its TimeValue from the edit schedule of a child's
                    // squad, found by the parent's own AutoId. The lookup needs each child's
                    // Lesson, so Lesson is filled in first.
                    foreach (var child in oldLessonActs.Where(item => item.ParentId == parAct.AutoId))
                    {
                        // Each child gets its Lesson from a fresh search of ListLesson, because
                        // Squad1Id is read from it on the next line.
                        child.Lesson = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().FirstOrDefault(item => item.AutoId == child.LessonId);
                        long squadId = child.Lesson.Squad1Id;

                        // The dictionary indexer below needs the child's squad to be present in
                        // the edit schedule. A missing squad raises KeyNotFoundException.
                        IDictionary<long, ADtSquadSchedule> squadScheduleDict = VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule.SquadSchedule();
                        ADtSquadSchedule squadSchedule = squadScheduleDict[squadId];

                        // With several children per parent, each pass writes TimeValue again, so
                        // the last child's squad schedule decides the value. A parent with no
                        // children keeps the TimeValue it already had.
                        parAct.TimeValue = squadSchedule.ActList.FirstOrDefault(lessonAct => lessonAct.AutoId == parAct.AutoId).TimeValue;
                    }
                } 
                // Parent acts are sorted by time so children are given out in period order. This
                // ordering decides which subject falls in which slot for each squad.
                parentActs = parentActs.OrderBy(item => item.TimeValue).ToList();

                // Lessons skipped earlier by the subject filter get no entry here.
                comp_LessonToActs[lesson.AutoId] = parentActs;
 
            }


            // The modified flags and the sync are set before relinking so the lesson acts read
            // below reflect the finished run.
            VC4WinFmApp.SolutionEngine.BaseDataMng.IsModified = true;
            VC4WinFmApp.SolutionEngine.LessonMng.IsModified = true;
            VC4WinFmApp.TrySynchronizationClientModule();

    
            // lessonList still holds lessons that the subject filter skipped. The ContainsKey
            // check below passes over them.
            foreach (EnVCLesson combiLessonKv in lessonList)
            {
                // Acts are read again for every combined lesson because earlier iterations insert,
                // delete or update child acts.
                oldLessonActs = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs();

                if (comp_LessonToActs.ContainsKey(combiLessonKv.AutoId))
                {

                    // These are the time-ordered parents stored by the first loop, so children are
                    // assigned in period order.
                    var parentActs = comp_LessonToActs[combiLessonKv.AutoId];
                    var parentIds = parentActs.Select(item => item.AutoId).ToList();
                    // These are the children currently under any of these parents, taken from the
                    // fresh snapshot.
                    var oldChildActs = oldLessonActs.Where(item => parentIds.Contains(item.ParentId)).ToList();
                    
                    // Each parent gets one child act for each squad of the combined lesson.
                    int childCount = combiLessonKv.ExSquadIdList.Count;
                    // The index persists across parents, and this is what rotates the subjects.
                    // Example with 3 squads and subjects {A,B,C}: parent 1 gives A, B, C to squads
                    // 0, 1, 2, parent 2 gives B, C, A, and parent 3 gives C, A, B, as long as each
                    // first try finds a match.
                    int childActIndex = 0;
                    // Sub-lessons are the per-squad, per-subject lessons whose AssemblageId points
                    // at the combined lesson.
                    var subLessens = oldLessens.Where(item => item.AssemblageId == combiLessonKv.AutoId);
                    bool hasInsert = false;

                    // A complete set has exactly parents × squads children. Example: 3 parent acts
                    // and 2 squads need 6. Any other count deletes every child under these parents
                    // from the database and rebuilds them with fresh inserts (hasInsert).
                    if(oldChildActs.Count != parentActs.Count() * childCount)
                    {
                        // Rows are deleted through DbHelper by SolutionId and by ParentId in the
                        // parent id list. oldChildActs still holds the deleted acts in memory, but
                        // in insert mode any match found there is replaced by a new act.
                        var dbHelper = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BizLogic.LessonMng.ThisModule.Business.DbHelper;
                        WhereList whereList = new WhereList();
                        whereList.Add(new WhereNodeInt("SolutionId", combiLessonKv.SolutionId));
                        whereList.Add(new WhereNodeIntIn("ParentId", parentActs.Select(item => item.AutoId).ToArray()));
                        dbHelper.Delete_Where<EnVCLessonAct>(whereList);
                        hasInsert = true;
                    }

                    foreach (var parAct in parentActs)
                    {
                        // Each parent is given the combined lesson as its Lesson before its
                        // children are built.
                        parAct.Lesson = combiLessonKv;

                        // One child is placed for each squad position in ExSquadIdList, in list
                        // order.
                        for (int squadIndex = 0; squadIndex < childCount; squadIndex++)
                        {
                            EnVCLesson lesson2;
                            EnVCLessonAct childAct;

                            // This searches for the child lesson of squad squadIndex. The subject
                            // index starts at the running childActIndex and wraps modulo
                            // childCount. Together with the extra increments below, this rotates
                            // subjects across parent acts: with 2 squads and subjects {A,B},
                            // consecutive parents pair squad 0 with A then B. Each squad must have
                            // a sub-lesson for each subject, or the search cannot end.
                            while (true)
                            {
                                // The wrap relies on ExSubjectIdList having at least childCount
                                // entries, because the index is used against the squad count.
                                childActIndex %= childCount;
                                long squad = combiLessonKv.ExSquadIdList[squadIndex];
                                long subject = combiLessonKv.ExSubjectIdList[childActIndex];

                                // The sub-lesson must match both the squad and the subject picked
                                // by the rotating index.
                                lesson2 = subLessens.FirstOrDefault(item => item.Squad1Id == squad && item.Subject1Id == subject);

                                // A child matches only if it has the same IsDblAct as its parent,
                                // so double acts pair only with double acts and single acts only
                                // with single acts.
                                childAct = oldChildActs.FirstOrDefault(item => item.IsDblAct == parAct.IsDblAct && item.LessonId == lesson2.AutoId); 
                                // In insert mode a new act is always made, so the loop exits on
                                // the first subject it tries.
                                if (hasInsert)
                                {
                                    childAct = new EnVCLessonAct()
                                                   {
                                                       SolutionId = combiLessonKv.SolutionId,
                                                       HasChild = false,
                                                       IsDblAct = parAct.IsDblAct,
                                                       LessonId = lesson2.AutoId,
                                                       Lesson = lesson2
                                                   };
                                }
                                // Otherwise no existing child of this squad and subject exists for
                                // this parent, so the next subject index is tried.
                                if (childAct != null)
                                    break;

                                childActIndex ++;
                            }

                            // ParentId is written to storage only when it actually changes, which
                            // avoids needless updates of existing children.
                            bool needUpdateParentId = false;
                            if(childAct.ParentId != parAct.AutoId)
                                needUpdateParentId = true;

                            childAct.ParentId = parAct.AutoId;
                            childAct.Lesson = lesson2;

                            // The child takes over the parent's lock, pre-schedule and
                            // odd/even-week settings, so these stay the same across the squads of
                            // one combined lesson.
                            childAct.IsLocked = parAct.IsLocked;
                            childAct.IsPreSchedule = parAct.IsPreSchedule;
                            childAct.OddEvenWeek = parAct.OddEvenWeek;
                            childAct.ParentId = parAct.AutoId;
                            if (hasInsert)
                            {
                                // In insert mode the new child is written directly. No ClearAct
                                // move runs for it.
                                CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BizLogic.LessonMng.ThisModule.Business.Insert(childAct);
                            }
                            else
                            {
                                // Existing children are moved to the parent's time slot through
                                // ClearAct, with From as their current time and To as the parent's
                                // time.
                                var operation = new DtOperation()
                                    {
                                        Details = new List<DtOperationItem>()
                                                      {
                                                          new DtOperationItem()
                                                              {
                                                                  Act = childAct,
                                                                  From = childAct.Time,
                                                                  To = parAct.Time
                                                              }
                                                      }
                                    };
                                // The move runs for every matched child. The storage update below
                                // runs only when ParentId changed, and it also writes the lock
                                // flags and TimeValue.
                                VC4WinFmApp.SolutionEngine.scheduleMngImpl.ClearAct(operation, false);
                                if (needUpdateParentId)
                                    CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BizLogic.LessonMng.ThisModule.Business.Update(childAct, "ParentId", "IsLocked", "IsPreSchedule", "OddEvenWeek", "TimeValue");
                                // A matched child is removed so the same act cannot be given to a
                                // second parent.
                                oldChildActs.Remove(childAct);
                            }
                            // Within one parent each squad moves on to the next subject. With 2
                            // squads and {A,B}, parent 1 gives squad 0 A and squad 1 B, and parent
                            // 2 gives squad 0 B and squad 1 A.
                            childActIndex ++;
                        }
                        // The extra step after each parent moves the rotation start. Example: with
                        // 2 squads, parent 1 uses subject indexes 0,1, and parent 2 starts at 3 %
                        // 2 = 1.
                        childActIndex ++;
                    }
                }
            }

            
            // The third synchronisation publishes the relinked, inserted and updated child acts.
            VC4WinFmApp.SolutionEngine.BaseDataMng.IsModified = true;
            VC4WinFmApp.SolutionEngine.LessonMng.IsModified = true;
            VC4WinFmApp.TrySynchronizationClientModule();  

            // oldLessonActs holds the snapshot read at the last relink iteration, or the one from
            // before the run if no combined lesson was processed. Only acts with a parent are
            // recorded.
            IList<long> ids = oldLessonActs.Where(item => item.ParentId > 0).Select(item => item.AutoId).ToList();

            // These are all lesson acts of the edit schedule, keyed by act id.
            var squadLessonActs = VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule.GetAllLessonActDict();

            // Keeps the edit-schedule versions of the child acts whose ids were gathered above.
            var squadLessonActs1 = squadLessonActs.Where(item => ids.Contains(item.Key)).Select(item => item.Value).ToList();

            // HasParentActs is static, so it collects child acts across runs and across instances
            // of this form. New keys are added, and existing entries are kept as they are.
            if (HasParentActs == null || HasParentActs.Count == 0)
            {
                HasParentActs = new Dictionary<long, EnVCLessonActEgn>();
                HasParentActs = squadLessonActs1.ToDictionary(item => item.AutoId );
            }
            else
            {
                foreach (var item in squadLessonActs1)
                {
                    // Existing entries are not refreshed, so an act keeps the Time it had when
                    // first recorded. The partial-run restore below moves the act back to that
                    // recorded Time.
                    if (!HasParentActs.ContainsKey(item.AutoId))
                        HasParentActs[item.AutoId] = item;
                }
            }

            // Only for partial runs: a child act whose subject was not selected and that is left
            // unscheduled (TimeValue 0) is put back at its recorded time.
            if (dtPara.PartSchodule)
            {
                bool isModified = false;
                foreach (var item in HasParentActs)
                {
                    // All three checks must hold: the act still exists, it is a current child act,
                    // and it currently has no time.
                    if (oldLessonActs.Any(i => i.AutoId == item.Key) && squadLessonActs1.Any(i => i.AutoId == item.Key) && squadLessonActs1.First(i => i.AutoId == item.Key).TimeValue == 0)
                    {
                        if (item.Value.Lesson == null)
                            item.Value.Lesson = VC4WinFmApp.SolutionEngine.LessonMng.GetLesson(item.Value.LessonId);

                        // Lesson is loaded lazily above because the entries stored in
                        // HasParentActs may not carry it.
                        if (!dtPara.SubjectIdSet.Contains(item.Value.Lesson.Subject1Id))
                        {
                            // From is an empty VcTime and To is the stored time, so the
                            // unscheduled act is placed back at the slot HasParentActs recorded
                            // for it.
                            VC4WinFmApp.SolutionEngine.scheduleMngImpl.ClearAct(new DtOperation()
                                                                                    {
                                                                                        Details
                                                                                            =
                                                                                            new List
                                                                                                <DtOperationItem>()
                                                                                                    {
                                                                                                        new
                                                                                                            DtOperationItem()
                                                                                                            {
                                                                                                                Act


                                                                                                                    =
                                                                                                                    item.
                                                                                                                        Value
                                                                                                                    ,
                                                                                                                From =
                                                                                                                    new VcTime
                                                                                                                        (),
                                                                                                                To =
                                                                                                                    item.
                                                                                                                        Value
                                                                                                                    .Time
                                                                                                            }
                                                                                                    }
                                                                                    }, false);
                            isModified = true;
                        }
                    }
                }

                // The sync is repeated only when at least one act was restored.
                if (isModified)
                {
                    VC4WinFmApp.SolutionEngine.BaseDataMng.IsModified = true;
                    VC4WinFmApp.SolutionEngine.LessonMng.IsModified = true;
                    VC4WinFmApp.TrySynchronizationClientModule();

                }
            }
            // The result is true on every path that reaches here. Exceptions from the engine or
            // storage propagate to the caller.
            return true;
        }

        /// <summary>
        /// Stopping only sets flags that the engine checks. HandEndSchedule marks the stop as a
        /// user action.
        /// </summary>
        private void StopBtn_Click(object sender, EventArgs e)
        {
            // StopBtn is enabled only while SchedulePara.AtSchedule is true, so SchedulePara is
            // set whenever this runs from the button.
            SchedulePara.EndSchedule = true;
            SchedulePara.HandEndSchedule = true;
        }
        /// <summary>
        /// 输出详细日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintDetailsLog(object sender, ScheduleEventArgs e)
        {
           
            // Detail messages are dropped when the checkbox is off, but the message queue is still
            // pumped so the UI stays responsive during the run.
            if (!IsShowDetailsInfoCb.Checked && e.IsDetailInfo)
            {
                
                Application.DoEvents();
                return;
            }

            // Messages with empty text skip the log and the tab switch, but they still trim the
            // list and pump messages.
            if (!string.IsNullOrEmpty(e.Info))
            {
                // Calling InitControlStatus on every message is how the end of a run is noticed.
                // needReload then triggers TransAct.
                InitControlStatus();
                listBox1.Items.Insert(0, e.Info);
                // Once the run is no longer active, the view switches to the results tab, which
                // loads the failed and warned list through SelectedIndexChanged.
                if (SchedulePara == null || !SchedulePara.AtSchedule)
                {
                    // Switching to tab 1 raises SelectedIndexChanged, which runs LoadError and
                    // fills the results grid and score.
                    if (e != null && !ScheduleEventArgs.NotStart)
                    {
                        tabControl1.SelectedIndex = 1;
                    }
                }
            }
            // The log keeps only the newest 100 lines. The oldest lines sit at the bottom.
            while (listBox1.Items.Count > 100)
            {
                listBox1.Items.RemoveAt(listBox1.Items.Count - 1);
            }
            // Application.DoEvents processes pending window messages, so clicks such as Stop can
            // be handled inside this callback while a run is active.
            Application.DoEvents();
        }
        /// <summary>
        /// 初始化功能按钮状态
        /// </summary>
        private void InitControlStatus()
        {
            // The subject tree and its expand/collapse toolbar can be used only while subject
            // choice is on.
            SubjectTree.Enabled = ChooseSubjectGroupCb.Checked;
            toolStrip1.Enabled = ChooseSubjectGroupCb.Checked;

            var subjectTres = SubjectTree.Nodes;
            var squadTreec = SquadTree.Nodes;

            // True if any tagged squad leaf is checked. Checked root or grade nodes alone do not
            // count.
            var squadSelected = ExTreeView.Any(squadTreec, NodeIsCheck);  


            // A run counts as active only when a parameter object exists and reports AtSchedule.
            var isSchedule = SchedulePara != null && SchedulePara.AtSchedule;

            // This is the only place TransAct runs after an engine-driven run. The first status
            // refresh after AtSchedule turns false, while needReload is set, triggers it once.
            // HasTransAct lets the engine skip it, and SaveChange marks the result as unsaved.
            if (!isSchedule && needReload)
            {
                SaveChange = true;
                needReload = false;
                // needReload is set only while isSchedule is true, which requires SchedulePara to
                // exist, so it is non-null here. ClearAll replaces it, but never with null.
                if (!SchedulePara.HasTransAct)
                    Step4_Schedule2_Auto.TransAct(SchedulePara); 
            }
            else if(isSchedule)
            {
                // needReload is set while a run is active so the end of the run can be detected on
                // the next refresh.
                needReload = true;
            }
            // The run options are locked while a run is active, so they cannot change mid-run.
            ContinueScheduleRbtn.Enabled = !isSchedule;
            PerfectRbtn.Enabled = !isSchedule;
            ContinueScheduleCb.Enabled = !isSchedule;
            // Save stays available only when not scheduling and the engine reports changes.
            SaveBtn.Enabled = !isSchedule && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified;

            // Clean needs only a squad selection. Subject choice has no effect on it.
            CleanBtn.Enabled = !isSchedule & squadSelected;
            // Start requires at least one squad leaf and, when subject choice is on, at least one
            // subject leaf. Group nodes have no Tag, so NodeIsCheck ignores them.
            StartBtn.Enabled = !isSchedule & squadSelected && (!ChooseSubjectGroupCb.Checked || ExTreeView.Any(subjectTres, NodeIsCheck));


            // Stop is the only button that is enabled during a run. Before any run it stays
            // disabled, as set in InitializeComponent.
            StopBtn.Enabled = isSchedule;
        }
        /// <summary>
        /// Shows a message and returns when there is no engine or nothing is modified. Otherwise it
        /// calls SaveSolution with a FormClosingEventArgs built from ApplicationExitCall and cancel
        /// false, and reports success only when that call returns true.
        /// </summary>
        private void SaveBtn_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine == null || VC4WinFmApp.SolutionEngine.scheduleMngImpl == null || 
                !VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            {
                ExUI.ShowInfo("排课信息没有改变。");
                return;
            }
            if (ScheduleHelpers.SaveSolution(new FormClosingEventArgs(CloseReason.ApplicationExitCall, false)))
                ExUI.ShowInfo("保存排课完成。");
        }

            
        /// <summary>
        /// Clears only after the user confirms. Clean is enabled only when a squad leaf is checked.
        /// </summary>
        private void CleanBtn_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.Confirm("将清除所有排课科目的课表。" + VC4WinFmApp.ProgrameConfirmStr))
                ClearAll();
        }

        /// <summary>
        /// Clearing uses the same parameters a run would, so the clean covers the squads and
        /// subjects currently checked.
        /// </summary>
        private void ClearAll()
        {
            // Builds Kind and the options the same way as StartBtn_Click, but with no rule lists,
            // Lessons or TransAct, and without the empty-squad check. The new object replaces
            // SchedulePara, so later status refreshes read its AtSchedule.
            SchedulePara = new DtSchedulePara()
            {
                SquadList = GetSquadList(),
                SubjectIdSet = GetSubjectIdSet(),
                Kind = PerfectRbtn.Checked ? ScheduleKind.Perfect : (ContinueScheduleRbtn.Checked ? ScheduleKind.ContinueSchedule : ScheduleKind.ReSchedule),
                IsDoContinueSchedule = ContinueScheduleCb.Checked,
                ScheduleEvent = PrintDetailsLog
            };
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.Clean(SchedulePara);
        }

        /// <summary>
        /// Closing during a run asks the engine to stop. It does not wait for it.
        /// </summary>
        private void Step4_Schedule2_Auto_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Before any run SchedulePara is null, and closing then does nothing here.
            if (SchedulePara != null && SchedulePara.AtSchedule)
                SchedulePara.EndSchedule = true;
        }
        /// <summary>
        /// Only InitTreeStatus reads this, and nothing in this file assigns it.
        /// </summary>
        private static bool IsPerfect = false;

        /// <summary>
        /// Opens a modal dialog limited to the squads currently checked.
        /// </summary>
        private void LessonAbsRuleAnalysisTs_Click(object sender, EventArgs e)
        {
            IList<EnVCSquad> selectedSquadList = GetSquadList();
            var form = new LessonAbsRuleAnalysisFm();
            form.SetSquads(selectedSquadList);
            form.ShowDialog();
        }

        /// <summary>
        /// Also reached from StartBtn_Click through ExControl.ControlClick when the user chooses to
        /// fix blocking time rules.
        /// </summary>
        private void EntityAbsRuleAnalysisTs_Click(object sender, EventArgs e)
        {
            IList<EnVCSquad> selectedSquadList = GetSquadList();
            var form = new EntityAbsRuleAnalysisFm();
            form.LimitSquadList = selectedSquadList;
            form.ShowDialog();
        }


        /// <summary>
        /// The key selector used to turn the selected squads into the id set for the rule lookup.
        /// </summary>
        private static long GetSquadId(EnVCSquad enVCSquad) { return enVCSquad.AutoId; }
        /// <summary>
        /// The predicate that StartBtn_Click counts to find blocking rules.
        /// </summary>
        private static bool ResultIsImpossibly(DtEntityAbsRule dtEntityAbsRule) { return dtEntityAbsRule.AnalysisResult == RuleAnalysisResult.Impossibly; }


        #region ISchedulePanel 成员

        public IRootEntity Entity
        {
            get { return null; }
        }

        public string EntityText
        {
            get { return null; }
        }

        /// <summary>
        /// After data changes the trees are cleared and built again.
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            // Other event kinds are ignored. Rebuilding the trees also clears every check.
            if(e.Kind == UIEventKind.BaseDataChanged)
            {
                InitTreeStatus();

            }
        }

        /// <summary>
        /// 处理单元格发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
        }


        #region IAfterChangedHandler 成员

        /// <summary>
        /// 删除关联课事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        #endregion
        public void RebuildScheduleAndLoadData()
        {
        }
        public void ReLoadScheduleData()
        {
        }

        #endregion

        /// <summary>
        /// Turning subject choice on or off enables the subject tree and recomputes whether Start
        /// is allowed.
        /// </summary>
        private void ChooseSubjectGroupCb_CheckedChanged(object sender, EventArgs e)
        {
            InitControlStatus();
        }

        private void SquadTreeExpandTs_Click(object sender, EventArgs e)
        {
            SquadTree.ExpandAll();
        }

        private void SquadTreeCollapseTs_Click(object sender, EventArgs e)
        {
            SquadTree.CollapseAll();
        }

        /// <summary>
        /// The subject-tree counterpart of SquadTree_AfterCheck, with the same cascade, the same
        /// lock and the same refresh.
        /// </summary>
        private void SubjectTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                lock (this)
                {
                    SubjectTree.SelectedNode = e.Node;
                    if (e.Node.Nodes.Count > 0)
                        ExTreeView.SetChildChecked(e.Node);
                    ExTreeView.SetParentChecked(e.Node);

                    InitControlStatus();
                    this.Refresh();
                }
            }

        }

        /// <summary>
        /// Used with ExTreeView.Any. Group nodes have no Tag and never count, so only checked
        /// leaves make a selection.
        /// </summary>
        private static bool NodeIsCheck(TreeNode treeNode)
        {
            if (treeNode.Tag == null)
                return false;
            else
                return treeNode.Checked;
        }

        #endregion

        /// <summary>
        /// Runs on every tab change. LoadError does its work only when the results tab is the one
        /// selected.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadError();
        }

        /// <summary>
        /// Rows come from failed acts first, then warned acts. Each list is filtered by the checked
        /// subjects and squads, and an empty selection means no filter.
        /// </summary>
        private void LoadError()
        {
            if (tabControl1.SelectedIndex == 1)
            {
                List<long> subjectIds = null;

                // With subject choice off, no subject filter applies even if leaves in the
                // disabled tree are still checked.
                if (ChooseSubjectGroupCb.Checked)
                    subjectIds = Helper.TreeViewHepler.GetAllCheckNodes(SubjectTree).Where(item => item.Tag != null && item.Tag is EnVCSubject).Select(item => (item.Tag as EnVCSubject).AutoId).ToList();

                List<long> squadIds = null;

                // If only untagged nodes are checked, squadIds ends up empty and, like null,
                // applies no filter.
                if (Helper.TreeViewHepler.GetAllCheckNodes(SquadTree).Count() > 0)
                    squadIds = Helper.TreeViewHepler.GetAllCheckNodes(SquadTree).Where(item => item.Tag != null && item.Tag is EnVCSquad).Select(item => (item.Tag as EnVCSquad).AutoId).ToList();

    
                IList<DtFailedAndWarnItem> failedList = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetFailedActList();

                // ContainsAny keeps an act whose lesson shares at least one id with the selection.
                // Example: a combined lesson over squads {1,2} stays when only squad 2 is checked.
                if (subjectIds != null && subjectIds.Count > 0)
                    failedList = failedList.Where(item => item.Act.Lesson.ExSubjectIdList.ContainsAny(subjectIds)).ToList();
                
                if (squadIds != null && squadIds.Count > 0)
                    failedList = failedList.Where(item => item.Act.Lesson.ExSquadIdList.ContainsAny(squadIds)).ToList();  

                // Rows are listed with failed acts first, then warned acts.
                List<ViewFailedAndWarnItem> itemList = new List<ViewFailedAndWarnItem>();

                foreach (var item in failedList)
                    itemList.Add(new ViewFailedAndWarnItem(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(), item));

                var warnList = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetWarnActList();


                if (subjectIds != null && subjectIds.Count > 0)
                    warnList = warnList.Where(item => item.Act.Lesson.ExSubjectIdList.ContainsAny(subjectIds)).ToList();

                if (squadIds != null && squadIds.Count > 0)
                    warnList = warnList.Where(item => item.Act.Lesson.ExSquadIdList.ContainsAny(squadIds)).ToList();  

                foreach (var item in warnList)
                    itemList.Add(new ViewFailedAndWarnItem(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData(), item));

                dutyFailGridViewBind.Binding(itemList.ReSequence());

                // count is the engine's total, while warnList is filtered by the selection, so a
                // narrow selection subtracts fewer warnings from the total.
                var count = VC4WinFmApp.SolutionEngine.scheduleMngImpl.ActCount;

                // A zero act count or any failure gives a score of 0 and the lowest grade, which
                // also avoids dividing by zero.
                bool isFull = count == 0 || failedList.Count > 0;
                string strGrade = "";
                if (isFull)
                    strGrade = string.Format(str, failedList.Count + warnList.Count, 0, "漏洞百出");
                else
                {

                    // The score is the share of acts without a warning, using integer division.
                    // Example: 200 acts and 12 warnings give 188 × 100 / 200 = 94, which is graded
                    // "完美无缺". Grades run ≥95, ≥90 and ≥85, and anything lower gets the lowest
                    // grade.
                    int score = (count - warnList.Count) * 100 / count;
                    // Integer division truncates. Example: 199 acts with 10 warnings give 189 ×
                    // 100 / 199 = 94 (94.97), which falls below 95.
                    strGrade = string.Format(str, failedList.Count + warnList.Count, score, score >= 95 ? "无懈可击" : (score >= 90 ? "完美无缺" : (score >= 85 ? "基本完美" : "漏洞百出")));
                }
                
                // No prefix is added while running or before any run. Afterwards the prefix shows
                // whether the run stopped or completed.
                if (SchedulePara == null || SchedulePara.AtSchedule)
                {
                    labScore.Text = strGrade;
                }
                else if (SchedulePara.EndSchedule)
                    labScore.Text = strStop + strGrade;
                else
                    labScore.Text = strComplete + strGrade;
            }
        }

        private string strComplete = "排课完成 ";
        private string strStop = "排课终止 ";
        /// <summary>
        /// The placeholders are filled as {0} the number of failed plus warned rows, {1} the score,
        /// and {2} the grade text.
        /// </summary>
        private string str = "总执行了 {0} 科目, 本次排课 {1}分 [{2}]";

        /// <summary>
        /// This is static, so it is shared across form instances and kept between runs.
        /// </summary>
        private static Dictionary<long, EnVCLessonActEgn> HasParentActs;//记录开始排课前存在父节点的课，排课结束未排课，则进行修改

        /// <summary>
        /// Set while a run is active and cleared on the first status refresh after it ends. This
        /// way TransAct runs once per run from InitControlStatus.
        /// </summary>
        private bool needReload = false;
        /// <summary>
        /// Set to true in InitControlStatus each time an engine-driven run ends. This file never
        /// reads it.
        /// </summary>
        public static bool SaveChange;
        /// <summary>
        /// Null until StartBtn_Click or ClearAll assigns a new object. Each of them replaces the
        /// previous one.
        /// </summary>
        private DtSchedulePara SchedulePara { get; set; }
        /// <summary>
        /// Created in the Load handler and rebound by LoadError each time the results tab is shown.
        /// </summary>
        private IGridViewBind<ViewFailedAndWarnItem> dutyFailGridViewBind;

        private void ts展开_Click(object sender, EventArgs e)
        {
            SubjectTree.ExpandAll();
        }

        private void ts折叠_Click(object sender, EventArgs e)
        {
            SubjectTree.CollapseAll();
            

        }

        /// <summary>
        /// Wired to the squad toolbar's first label in InitializeComponent.
        /// </summary>
        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
            SquadTree.ExpandAll();


        }

        private void toolStripLabel2_Click(object sender, EventArgs e)
        {
            SquadTree.CollapseAll();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ContinueScheduleRbtn starts checked and StopBtn starts disabled here,
        /// and every event handler in this file is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.IsShowDetailsInfoCb = new System.Windows.Forms.CheckBox();
            this.CleanBtn = new System.Windows.Forms.Button();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.StopBtn = new System.Windows.Forms.Button();
            this.ContinueScheduleCb = new System.Windows.Forms.CheckBox();
            this.StartBtn = new System.Windows.Forms.Button();
            this.PerfectRbtn = new System.Windows.Forms.RadioButton();
            this.ContinueScheduleRbtn = new System.Windows.Forms.RadioButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.SquadTree = new TorsaRen.Pub.TreeViewEnhanced();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labeltop = new System.Windows.Forms.Label();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.SubjectTree = new TorsaRen.Pub.TreeViewEnhanced();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ChooseSubjectGroupCb = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ts展开 = new System.Windows.Forms.ToolStripLabel();
            this.ts折叠 = new System.Windows.Forms.ToolStripLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabLog = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dgvDutyFail = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.原因 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.时间 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labScore = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.EntityAbsRuleAnalysisTs = new System.Windows.Forms.LinkLabel();
            this.LessonAbsRuleAnalysisTs = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabLog.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDutyFail)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Font = new System.Drawing.Font("新宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(3, 3);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(595, 209);
            this.listBox1.TabIndex = 0;
            this.listBox1.TabStop = false;
            // 
            // IsShowDetailsInfoCb
            // 
            this.IsShowDetailsInfoCb.AutoSize = true;
            this.IsShowDetailsInfoCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsShowDetailsInfoCb.Location = new System.Drawing.Point(10, 6);
            this.IsShowDetailsInfoCb.Name = "IsShowDetailsInfoCb";
            this.IsShowDetailsInfoCb.Size = new System.Drawing.Size(98, 17);
            this.IsShowDetailsInfoCb.TabIndex = 6;
            this.IsShowDetailsInfoCb.Text = "显示详细信息";
            this.IsShowDetailsInfoCb.UseVisualStyleBackColor = true;
            // 
            // CleanBtn
            // 
            this.CleanBtn.Location = new System.Drawing.Point(124, 108);
            this.CleanBtn.Name = "CleanBtn";
            this.CleanBtn.Size = new System.Drawing.Size(99, 23);
            this.CleanBtn.TabIndex = 14;
            this.CleanBtn.Text = "清除课表";
            this.CleanBtn.UseVisualStyleBackColor = true;
            this.CleanBtn.Click += new System.EventHandler(this.CleanBtn_Click);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(33, 108);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 10;
            this.SaveBtn.Text = "保存";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.Enabled = false;
            this.StopBtn.Location = new System.Drawing.Point(266, 72);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(99, 21);
            this.StopBtn.TabIndex = 6;
            this.StopBtn.Text = "停止排课";
            this.StopBtn.UseVisualStyleBackColor = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // ContinueScheduleCb
            // 
            this.ContinueScheduleCb.AutoSize = true;
            this.ContinueScheduleCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContinueScheduleCb.Location = new System.Drawing.Point(31, 74);
            this.ContinueScheduleCb.Name = "ContinueScheduleCb";
            this.ContinueScheduleCb.Size = new System.Drawing.Size(201, 17);
            this.ContinueScheduleCb.TabIndex = 4;
            this.ContinueScheduleCb.Text = "排课失败时继续排课";
            this.ContinueScheduleCb.UseVisualStyleBackColor = true;
            // 
            // StartBtn
            // 
            this.StartBtn.Location = new System.Drawing.Point(266, 48);
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.Size = new System.Drawing.Size(99, 21);
            this.StartBtn.TabIndex = 5;
            this.StartBtn.Text = "开始排课";
            this.StartBtn.UseVisualStyleBackColor = true;
            this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // PerfectRbtn
            // 
            this.PerfectRbtn.AutoSize = true;
            this.PerfectRbtn.Location = new System.Drawing.Point(31, 50);
            this.PerfectRbtn.Name = "PerfectRbtn";
            this.PerfectRbtn.Size = new System.Drawing.Size(215, 16);
            this.PerfectRbtn.TabIndex = 3;
            this.PerfectRbtn.Text = "完善排课（在现有课表基础上优化）";
            this.PerfectRbtn.UseVisualStyleBackColor = true;
            // 
            // ContinueScheduleRbtn
            // 
            this.ContinueScheduleRbtn.AutoSize = true;
            this.ContinueScheduleRbtn.Checked = true;
            this.ContinueScheduleRbtn.Location = new System.Drawing.Point(31, 26);
            this.ContinueScheduleRbtn.Name = "ContinueScheduleRbtn";
            this.ContinueScheduleRbtn.Size = new System.Drawing.Size(47, 16);
            this.ContinueScheduleRbtn.TabIndex = 2;
            this.ContinueScheduleRbtn.TabStop = true;
            this.ContinueScheduleRbtn.Text = "续排";
            this.ContinueScheduleRbtn.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(4, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(816, 448);
            this.splitContainer1.SplitterDistance = 203;
            this.splitContainer1.TabIndex = 17;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.SquadTree);
            this.splitContainer2.Panel1.Controls.Add(this.panel6);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.SubjectTree);
            this.splitContainer2.Panel2.Controls.Add(this.panel5);
            this.splitContainer2.Size = new System.Drawing.Size(203, 448);
            this.splitContainer2.SplitterDistance = 174;
            this.splitContainer2.TabIndex = 18;
            // 
            // SquadTree
            // 
            this.SquadTree.CheckBoxes = true;
            this.SquadTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SquadTree.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SquadTree.ItemHeight = 20;
            this.SquadTree.Location = new System.Drawing.Point(0, 30);
            this.SquadTree.Name = "SquadTree";
            this.SquadTree.Size = new System.Drawing.Size(203, 144);
            this.SquadTree.TabIndex = 0;
            this.SquadTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SquadTree_AfterCheck);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.labeltop);
            this.panel6.Controls.Add(this.toolStrip2);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(203, 30);
            this.panel6.TabIndex = 16;
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(-1, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(121, 25);
            this.labeltop.TabIndex = 18;
            this.labeltop.Text = "选择班级";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripLabel2});
            this.toolStrip2.Location = new System.Drawing.Point(124, 5);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(76, 25);
            this.toolStrip2.TabIndex = 14;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel1.Text = "展开";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(32, 22);
            this.toolStripLabel2.Text = "折叠";
            this.toolStripLabel2.Click += new System.EventHandler(this.toolStripLabel2_Click);
            // 
            // SubjectTree
            // 
            this.SubjectTree.CheckBoxes = true;
            this.SubjectTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubjectTree.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SubjectTree.ItemHeight = 20;
            this.SubjectTree.Location = new System.Drawing.Point(0, 26);
            this.SubjectTree.Name = "SubjectTree";
            this.SubjectTree.Size = new System.Drawing.Size(203, 244);
            this.SubjectTree.TabIndex = 13;
            this.SubjectTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SubjectTree_AfterCheck);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ChooseSubjectGroupCb);
            this.panel5.Controls.Add(this.toolStrip1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(203, 26);
            this.panel5.TabIndex = 15;
            // 
            // ChooseSubjectGroupCb
            // 
            this.ChooseSubjectGroupCb.AutoSize = true;
            this.ChooseSubjectGroupCb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChooseSubjectGroupCb.Location = new System.Drawing.Point(3, 5);
            this.ChooseSubjectGroupCb.Name = "ChooseSubjectGroupCb";
            this.ChooseSubjectGroupCb.Size = new System.Drawing.Size(117, 17);
            this.ChooseSubjectGroupCb.TabIndex = 6;
            this.ChooseSubjectGroupCb.Text = "选择排课科目";
            this.ChooseSubjectGroupCb.UseVisualStyleBackColor = true;
            this.ChooseSubjectGroupCb.CheckedChanged += new System.EventHandler(this.ChooseSubjectGroupCb_CheckedChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts展开,
            this.ts折叠});
            this.toolStrip1.Location = new System.Drawing.Point(113, 4);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(76, 25);
            this.toolStrip1.TabIndex = 14;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ts展开
            // 
            this.ts展开.Name = "ts展开";
            this.ts展开.Size = new System.Drawing.Size(32, 22);
            this.ts展开.Text = "展开";
            this.ts展开.Click += new System.EventHandler(this.ts展开_Click);
            // 
            // ts折叠
            // 
            this.ts折叠.Name = "ts折叠";
            this.ts折叠.Size = new System.Drawing.Size(32, 22);
            this.ts折叠.Text = "折叠";
            this.ts折叠.Click += new System.EventHandler(this.ts折叠_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabLog);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 207);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(609, 241);
            this.tabControl1.TabIndex = 21;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.listBox1);
            this.tabLog.Location = new System.Drawing.Point(4, 22);
            this.tabLog.Name = "tabLog";
            this.tabLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabLog.Size = new System.Drawing.Size(601, 215);
            this.tabLog.TabIndex = 0;
            this.tabLog.Text = "排课日志";
            this.tabLog.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(601, 215);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "排课结果";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dgvDutyFail);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(595, 209);
            this.panel3.TabIndex = 0;
            // 
            // dgvDutyFail
            // 
            this.dgvDutyFail.AllowUserToAddRows = false;
            this.dgvDutyFail.AllowUserToDeleteRows = false;
            this.dgvDutyFail.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDutyFail.BackgroundColor = System.Drawing.Color.White;
            this.dgvDutyFail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvDutyFail.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvDutyFail.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDutyFail.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDutyFail.ColumnHeadersHeight = 40;
            this.dgvDutyFail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.原因,
            this.年级,
            this.班级,
            this.科目,
            this.教师,
            this.时间});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDutyFail.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDutyFail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDutyFail.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvDutyFail.Location = new System.Drawing.Point(0, 32);
            this.dgvDutyFail.Name = "dgvDutyFail";
            this.dgvDutyFail.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDutyFail.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvDutyFail.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDutyFail.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvDutyFail.RowTemplate.Height = 40;
            this.dgvDutyFail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDutyFail.Size = new System.Drawing.Size(595, 177);
            this.dgvDutyFail.TabIndex = 1;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = "Sequence";
            this.序号.FillWeight = 10F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 原因
            // 
            this.原因.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.原因.DataPropertyName = "Reason";
            this.原因.FillWeight = 15F;
            this.原因.HeaderText = "原因";
            this.原因.Name = "原因";
            this.原因.ReadOnly = true;
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = "GradeName";
            this.年级.FillWeight = 15F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "SquadName";
            this.班级.FillWeight = 15F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 科目
            // 
            this.科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目.DataPropertyName = "SubjectName";
            this.科目.FillWeight = 15F;
            this.科目.HeaderText = "科目";
            this.科目.Name = "科目";
            this.科目.ReadOnly = true;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师.DataPropertyName = "TeacherName";
            this.教师.FillWeight = 15F;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 时间
            // 
            this.时间.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.时间.DataPropertyName = "TimeName";
            this.时间.FillWeight = 15F;
            this.时间.HeaderText = "时间";
            this.时间.Name = "时间";
            this.时间.ReadOnly = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.labScore);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(595, 32);
            this.panel4.TabIndex = 0;
            // 
            // labScore
            // 
            this.labScore.AutoSize = true;
            this.labScore.Location = new System.Drawing.Point(13, 9);
            this.labScore.Name = "labScore";
            this.labScore.Size = new System.Drawing.Size(29, 12);
            this.labScore.TabIndex = 0;
            this.labScore.Text = "得分";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.EntityAbsRuleAnalysisTs);
            this.panel2.Controls.Add(this.LessonAbsRuleAnalysisTs);
            this.panel2.Controls.Add(this.IsShowDetailsInfoCb);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 176);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(609, 31);
            this.panel2.TabIndex = 20;
            // 
            // EntityAbsRuleAnalysisTs
            // 
            this.EntityAbsRuleAnalysisTs.ActiveLinkColor = System.Drawing.Color.Blue;
            this.EntityAbsRuleAnalysisTs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EntityAbsRuleAnalysisTs.AutoSize = true;
            this.EntityAbsRuleAnalysisTs.Location = new System.Drawing.Point(525, 13);
            this.EntityAbsRuleAnalysisTs.Name = "EntityAbsRuleAnalysisTs";
            this.EntityAbsRuleAnalysisTs.Size = new System.Drawing.Size(77, 12);
            this.EntityAbsRuleAnalysisTs.TabIndex = 7;
            this.EntityAbsRuleAnalysisTs.TabStop = true;
            this.EntityAbsRuleAnalysisTs.Text = "时间规则分析";
            this.EntityAbsRuleAnalysisTs.VisitedLinkColor = System.Drawing.Color.Blue;
            this.EntityAbsRuleAnalysisTs.Click += new System.EventHandler(this.EntityAbsRuleAnalysisTs_Click);
            // 
            // LessonAbsRuleAnalysisTs
            // 
            this.LessonAbsRuleAnalysisTs.ActiveLinkColor = System.Drawing.Color.Blue;
            this.LessonAbsRuleAnalysisTs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LessonAbsRuleAnalysisTs.AutoSize = true;
            this.LessonAbsRuleAnalysisTs.Location = new System.Drawing.Point(431, 13);
            this.LessonAbsRuleAnalysisTs.Name = "LessonAbsRuleAnalysisTs";
            this.LessonAbsRuleAnalysisTs.Size = new System.Drawing.Size(77, 12);
            this.LessonAbsRuleAnalysisTs.TabIndex = 7;
            this.LessonAbsRuleAnalysisTs.TabStop = true;
            this.LessonAbsRuleAnalysisTs.Text = "课程规则分析";
            this.LessonAbsRuleAnalysisTs.VisitedLinkColor = System.Drawing.Color.Blue;
            this.LessonAbsRuleAnalysisTs.Click += new System.EventHandler(this.LessonAbsRuleAnalysisTs_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ContinueScheduleRbtn);
            this.panel1.Controls.Add(this.CleanBtn);
            this.panel1.Controls.Add(this.SaveBtn);
            this.panel1.Controls.Add(this.StopBtn);
            this.panel1.Controls.Add(this.PerfectRbtn);
            this.panel1.Controls.Add(this.StartBtn);
            this.panel1.Controls.Add(this.ContinueScheduleCb);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(609, 146);
            this.panel1.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(609, 30);
            this.label1.TabIndex = 18;
            this.label1.Text = "自动排课";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Step4_Schedule2_Auto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(824, 456);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Step4_Schedule2_Auto";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "自动排课";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Step4_Schedule2_Auto_FormClosing);
            this.Load += new System.EventHandler(this.Step4_Schedule2_Auto_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabLog.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDutyFail)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.CheckBox IsShowDetailsInfoCb;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.CheckBox ContinueScheduleCb;
        private System.Windows.Forms.RadioButton PerfectRbtn;
        private System.Windows.Forms.RadioButton ContinueScheduleRbtn;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button StopBtn;
        private System.Windows.Forms.Button StartBtn;
        private System.Windows.Forms.Button CleanBtn;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Declared as TreeView, while InitializeComponent creates a TreeViewEnhanced, so only
        /// TreeView members can be reached without a cast.
        /// </summary>
        private System.Windows.Forms.TreeView SquadTree;
        private System.Windows.Forms.TreeView SubjectTree;
        private System.Windows.Forms.CheckBox ChooseSubjectGroupCb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.LinkLabel EntityAbsRuleAnalysisTs;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabLog;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label labScore;
        private TorsaRen.Extend.ControlEx.ExDataGridView dgvDutyFail;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 原因;
        private System.Windows.Forms.DataGridViewTextBoxColumn 年级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 科目;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 时间;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel ts展开;
        private System.Windows.Forms.ToolStripLabel ts折叠;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.LinkLabel LessonAbsRuleAnalysisTs;

        #endregion

    }
}
