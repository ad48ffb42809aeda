/*
 * Lets the user assign teachers and classrooms to lessons shown in a grid and two trees, then
 * persist those choices. Every edit is written onto a lesson view object's AtEdit fields, and the
 * grid and tree text are then repainted to show the pending change. Export and import move the
 * grid rows through an .xls file, and import matches rows by squad and subject name. Saving splits
 * the modified rows into squad-manager pairs and lesson resources, sends them in that order, then
 * rebuilds the rows, trees and filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Aspose.Words;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Pub;
using TorsaRen;
using System.Xml.Linq;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using System.Runtime;
using System.Security.Cryptography;
using CalnoVia.MINEREX4.ClientUI;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    partial class GradeLessonSetResourceFm : Form
    {
        void ExportTs_Click(object sender, EventArgs e)
        {
            // Dots in the product or solution name become underscores, so the only dot in the
            // suggested file name is the one before the .xls extension.
            string fileName = AgencyInfo.ProductName + "调课单_" + VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!String.IsNullOrEmpty(fileName))
                fileName = fileName.Replace('.', '_');
            // An empty path ends the handler with nothing written.
            string path = ExFileDialog.GetSaveFileName("xls文件(.xls)|*.xls", fileName + ".xls",VC4WinFmApp.Path_DataExport);
            if (!string.IsNullOrEmpty(path))
            {
                List<EtpLessonAtSetResource> lessons = new List<EtpLessonAtSetResource>();
                // Exports only the rows held by LessonGridBind.DataSource, copied into flat
                // records with names and sequence numbers ready for the sheet.
                foreach (ViewLessonAtSetResource obj in LessonGridBind.DataSource)
                {
                    EtpLessonAtSetResource etp = new EtpLessonAtSetResource()
                    {
                        GradeName = obj.GradeName,
                        SquadName = obj.SquadName,
                        SquadSequence = obj.SquadSequence,
                        SubjectName = obj.SubjectName,
                        SubjectSequence = obj.SubjectSequence,
                        LessonActCount = obj.LessonActCount,
                        TeacherName = obj.TeacherName,
                        ClassroomName = obj.ClassroomName
                    };
                    lessons.Add(etp);
                }
                // r.Key reports success, and r.Text carries the error message shown on failure.
                var r = VCClientAppCommon.ExcelImportExport.ExportPlane<EtpLessonAtSetResource>(path, lessons, true);
                if (r.Key)
                    ExUI.ShowInfo("导出成功！文件：" + path);
                else
                    ExUI.ShowErrInfo("数据导出失败. " + r.Text);
            }
        }
        void ImportTs_Click(object sender, EventArgs e)
        {
            string path = ExFileDialog.GetOpenFileName("xls文件(.xls)|*.xls",null,VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(path))
            {
                // A null list means the file could not be parsed. That case is reported separately
                // from a file that parsed but yielded no rows.
                var ret = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpLessonAtSetResource>(path);
                if (ret.Key == null)
                {
                    ExUI.ShowErrInfo("导入文件解析失败. " + ret.Text);
                    return;
                }
                if (ret.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("文件为空或没有可使用的数据.");
                    return;
                }
                int num = 0;
                foreach (EtpLessonAtSetResource etp in ret.Key)
                {
                    // Each file row updates the first lesson with the same squad name and subject
                    // name; rows with no match are skipped silently. If the file holds two rows
                    // for one lesson, the later row wins and both are counted, so num can exceed
                    // the number of lessons changed.
                    var le = LessonList.FirstOrDefault(m => m.SquadName == etp.SquadName && m.Subject.Name == etp.SubjectName);
                    if (le != null)
                    {
                        // An empty cell clears the teacher or classroom. A name the lookup cannot
                        // resolve skips the row, and the count does not include it.
                        EnVCTeacher t = String.IsNullOrEmpty(etp.TeacherName) ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(etp.TeacherName);
                        EnVCClassroom c = String.IsNullOrEmpty(etp.ClassroomName) ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(etp.ClassroomName);
                        if ((t == null && !String.IsNullOrEmpty(etp.TeacherName)) || (c == null && !String.IsNullOrEmpty(etp.ClassroomName)))
                            continue;
                        // Import sets the single AtEditTeacher field, while the teacher-grid and
                        // teacher-tree buttons set the AtEditTeachers list.
                        le.AtEditTeacher = t;
                        le.AtEditClassroom = c;
                        num++;
                    }
                }
                LessonGrid.Invalidate();
                RefreshTreeNodeTexts();
                ExUI.ShowInfo("共更新 " + num);
            }
        }
        void SltTeacherTs_Click(object sender, EventArgs e)
        {
            // The selector is narrowed by the subject chosen in the combo box. If nothing is
            // chosen or the choice has AutoId 0, the current row's subject is used instead.
            var subject = SubjectCb.SelectedItem == null ? null : SubjectCb.SelectedItem as EnVCSubject;
            if (subject == null || subject.AutoId == 0)
                subject = LessonGridBind.Current == null ? null : LessonGridBind.Current.Subject;
            var teacher = LessonGridBind.Current == null ? null : LessonGridBind.Current.AtEditTeacher;
            var ret = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, teacher, true);
            if (ret != null && ret.Key)
            {
                // The chosen teacher goes to every selected row, not just the current one. Rows of
                // any subject get it, unlike classrooms.
                foreach (ViewLessonAtSetResource lesson in LessonGridBind.SelectedObjects)
                    lesson.AtEditTeacher = ret.Value;
            }
            // The repaint runs even when the selector was dismissed.
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }
        void SltClassroomTs_Click(object sender, EventArgs e)
        {
            var cls = LessonGridBind.Current == null ? null : LessonGridBind.Current.AtEditClassroom;
            var ret = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, cls, true);
            if (ret != null && ret.Key)
            {
                // Rows whose subject AutoId is not positive keep their classroom; rows with AutoId
                // 0 are the ones SaveChanges sends as squad-manager pairs.
                foreach (ViewLessonAtSetResource lesson in LessonGridBind.SelectedObjects)
                    if (lesson.Subject.AutoId > 0)
                        lesson.AtEditClassroom = ret.Value;
            }
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }

        /// <summary>
        /// Acts on LessonGridBind.Current. A negative column index (the row header) does nothing.
        /// The teacher column opens the teacher selector, and the classroom column opens the
        /// classroom selector only when the subject AutoId is not 0. Any other column, or a
        /// dismissed selector, returns before the repaint.
        /// </summary>
        void LessonGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ViewLessonAtSetResource lesson = LessonGridBind.Current;
            if (lesson != null && e.ColumnIndex >= 0)
            {
                var col = LessonGrid.Columns[e.ColumnIndex];
                if (col.DataPropertyName == "ExTeacherNameDisplay")
                {
                    var ret = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, lesson.Subject, lesson.AtEditTeacher, true);
                    if (ret == null || !ret.Key)
                    {
                        return;
                    }
                    lesson.AtEditTeacher = ret.Value;
                }
                else if (col.DataPropertyName == "ExClassroomNameDisplay" && lesson.Subject.AutoId != 0)
                {
                    var ret = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, lesson.AtEditClassroom, true);
                    if (ret != null && ret.Key)
                        lesson.AtEditClassroom = ret.Value;
                    else
                        return;
                }
                else
                    return;
                LessonGrid.Invalidate();
                RefreshTreeNodeTexts();
            }
        }

        void SetBtn_TchGrid_Click(object sender, EventArgs e)
        {
            // autoCheck stays true while the lesson lists are rewritten and is cleared at the end.
            autoCheck = true;
            // Takes every teacher in the teacher grid's data source except the entries with AutoId
            // 0 or -1.
            var teachers= TeacherGridBind.DataSource.Where(t => t.AutoId != 0).Where(t=>t.AutoId!=-1).ToList();
            // The active tab picks the targets: the grid's selected rows, every lesson under a
            // subject node or one lesson node in the subject tree, or one lesson node in the squad
            // tree.
            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (ViewLessonAtSetResource lesson in LessonGridBind.SelectedObjects)
                {
					// With isAddTeacher set, the checked teachers are merged into each lesson's
					// list, de-duplicated by AutoId, or, when removeTeacher is set, only that one
					// teacher is taken out. Otherwise the list is replaced outright, and each
					// lesson gets its own copy of the list.
					if (isAddTeacher)
					{
						if (removeTeacher==null)
						{
							lesson.AtEditTeachers?.AddRange(teachers);
							// Example: a lesson holding teacher 5, given teachers 5 and 7, becomes
							// 5, 5, 7 after AddRange and then has one entry per AutoId, 5 and 7.
							lesson.AtEditTeachers = lesson.AtEditTeachers.Distinct(t => t.AutoId);
						}
						else
						{
						// Only the first entry with the same AutoId as removeTeacher is taken out.
						lesson.AtEditTeachers?.Remove(lesson.AtEditTeachers?.FirstOrDefault(t=>t.AutoId==removeTeacher.AutoId));
						}
					}
					else
					lesson.AtEditTeachers = teachers.ToList();
				}
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                TreeNode node = SubjectSquadTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is EnVCSubject)
                {
                    foreach (TreeNode tn in node.Nodes)
                    {
                        ViewLessonAtSetResource lesson = tn.Tag as ViewLessonAtSetResource;
						if (isAddTeacher)
						{
						if (removeTeacher==null)
						{
						lesson.AtEditTeachers?.AddRange(teachers);
							lesson.AtEditTeachers = lesson.AtEditTeachers.Distinct(t => t.AutoId);

						}
						else
						{
lesson.AtEditTeachers?.Remove(lesson.AtEditTeachers?.FirstOrDefault(t=>t.AutoId==removeTeacher.AutoId));
						}
					}
					else
                        lesson.AtEditTeachers = teachers.ToList();
                    }
                }
                else if (node.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource lesson = node.Tag as ViewLessonAtSetResource;
					if (isAddTeacher)
					{
					if (removeTeacher==null)
						{
				lesson.AtEditTeachers?.AddRange(teachers);
							lesson.AtEditTeachers = lesson.AtEditTeachers.Distinct(t => t.AutoId);
						}
						else
						{
lesson.AtEditTeachers?.Remove(lesson.AtEditTeachers?.FirstOrDefault(t=>t.AutoId==removeTeacher.AutoId));
						}
					}
					else
                    lesson.AtEditTeachers = teachers;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                TreeNode node = SquadSubjectTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource lesson = node.Tag as ViewLessonAtSetResource;
					if (isAddTeacher)
					{
						if (removeTeacher==null)
						{
lesson.AtEditTeachers?.AddRange(teachers);
							lesson.AtEditTeachers = lesson.AtEditTeachers.Distinct(t => t.AutoId);
						}
						else
						{
lesson.AtEditTeachers?.Remove(lesson.AtEditTeachers?.FirstOrDefault(t=>t.AutoId==removeTeacher.AutoId));
						}
					}
					else
                    lesson.AtEditTeachers = teachers;
                }
            }
            // Passing true also repaints the grid's child controls.
            LessonGrid.Invalidate(true);
            RefreshTreeNodeTexts();
            autoCheck = false;
        }
        void SetBtn_Cls_Click(object sender, EventArgs e)
        {
            // With no current classroom nothing changes. A current entry with AutoId 0 becomes
            // null, so assigning it clears the classroom on the targeted lessons.
            EnVCClassroom cls = ClassroomGridBind.Current;
            if (cls == null) return;
            cls = cls.AutoId == 0 ? null : cls;
            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (ViewLessonAtSetResource lesson in LessonGridBind.SelectedObjects)
                {
                    // Only lessons with a positive subject AutoId get the classroom, as in the
                    // other classroom handlers.
                    if (lesson.Subject.AutoId > 0)
                        lesson.AtEditClassroom = cls;
                }
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                TreeNode node = SubjectSquadTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is EnVCSubject)
                {
                    foreach (TreeNode nd in node.Nodes)
                    {
                        ViewLessonAtSetResource lesson = nd.Tag as ViewLessonAtSetResource;
                        if (lesson.Subject.AutoId > 0)
                            lesson.AtEditClassroom = cls;
                    }
                }
                else if (node.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource lesson = node.Tag as ViewLessonAtSetResource;
                    if (lesson.Subject.AutoId > 0)
                        lesson.AtEditClassroom = cls;
                }
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                TreeNode node = SquadSubjectTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is ViewLessonAtSetResource)
                {
                    ViewLessonAtSetResource lesson = node.Tag as ViewLessonAtSetResource;
                    if (lesson.Subject.AutoId > 0)
                        lesson.AtEditClassroom = cls;
                }
            }
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }
        void SetBtn_TchTree_Click(object sender, EventArgs e)
        {
            // Collects the checked nodes of TeacherTv as teachers, drops repeats and drops nodes
            // without a teacher or with AutoId 0. The lists below are replaced outright, with no
            // merging.
            var teachers = Helper.TreeViewHepler.GetAllCheckNodes(TeacherTv).Select(n => n.Tag as EnVCTeacher).Distinct().Where(t => t != null && t.AutoId != 0).ToList();
            if (LessonTc.SelectedTab == GridTp)
            {
                foreach (ViewLessonAtSetResource lesson in LessonGridBind.SelectedObjects)
                    lesson.AtEditTeachers = teachers.ToList();
            }
            else if (LessonTc.SelectedTab == SubjectSquadTp)
            {
                TreeNode node = SubjectSquadTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is EnVCSubject)
                {
                    foreach (TreeNode tn in node.Nodes)
                        (tn.Tag as ViewLessonAtSetResource).AtEditTeachers = teachers.ToList();
                }
                else if (node.Tag is ViewLessonAtSetResource)
                    (node.Tag as ViewLessonAtSetResource).AtEditTeachers = teachers;
            }
            else if (LessonTc.SelectedTab == SquadSubjectTp)
            {
                TreeNode node = SquadSubjectTree.SelectedNode;
                if (node == null) return;
                if (node.Tag is ViewLessonAtSetResource)
                    (node.Tag as ViewLessonAtSetResource).AtEditTeachers = teachers;
            }
            LessonGrid.Invalidate();
            RefreshTreeNodeTexts();
        }

        void SaveBtn_Click(object sender, EventArgs e)
        {
            // Nothing is saved and no message is shown when no lesson reports a resource change.
            if (LessonList.Any(IsResourceModified))
            {
                var ret = SaveChanges();
                if (!ret.Key)
                {
                    ExUI.ShowErrInfo("保存调课数据发生故障!" + ret.Text);
                    return;
                }

                // After a successful save the client module is synchronised, and then the lesson
                // rows, resource trees and filter are rebuilt in that order.
                VC4WinFmApp.TrySynchronizationClientModule();
                BuildLessonRows();
                BuildResourceTrees();
                FilterLessons();

            }
        }

        /// <summary>
        /// Returns the result of the first failing call, or the result of the lesson call when both
        /// succeed.
        /// </summary>
        KeyText<bool> SaveChanges()
        {
            List<KeyValue<EnVCSquad, EnVCTeacher>> squadTeachers = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
            List<EnVCLesson> lessons = new List<EnVCLesson>();
            KeyText<bool> ret;
            foreach (ViewLessonAtSetResource v in LessonList)
            {
                // Only rows flagged IsModify are sent.
                if (v.IsModify)
                {
                    // A row whose subject AutoId is 0 stands for its squad and saves only the
                    // single AtEditTeacher as that squad's manager.
                    if (v.Subject.AutoId == 0)
                        squadTeachers.Add(new KeyValue<EnVCSquad, EnVCTeacher>() { Key = v.Squad, Value = v.AtEditTeacher });
                    else
                    {
                        // The lesson is cloned, so the view's Value keeps its old data until the
                        // rows are rebuilt.
                        EnVCLesson l = v.Value.Clone();
                        // Teacher AutoIds of 0 are dropped, and a null teacher list is saved as an
                        // empty list.
                        l.ExTeacherIdList = v.AtEditTeachers?.Select(t => t.AutoId).Where(id => id != 0).ToList() ?? new List<long>();
                        // A cleared classroom is stored as id 0.
                        l.Classroom1Id = v.AtEditClassroom == null ? 0 : v.AtEditClassroom.AutoId;
                        lessons.Add(l);
                    }
                }
            }
            // Squad managers are saved first, and lesson resources are saved only if that
            // succeeds. Both calls are made even when their lists are empty.
            ret = VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(squadTeachers);
            if (ret.Key)
                ret = VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(lessons);
            return ret;
        }
    }
}
