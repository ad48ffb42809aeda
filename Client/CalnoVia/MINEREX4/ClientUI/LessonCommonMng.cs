/*
 * Provides a screen that lists the solution's per-class lessons of one combined kind, with grade,
 * class and subject filters, and lets the user add, edit, delete, reorder, assign teachers or
 * classrooms, and move lessons to and from Excel. Load reloads the module, creates the grid
 * binding, fetches the custom activities, fills the three combo boxes and then calls BindData.
 * Most actions that change data end by calling BindData again, usually with null, and then
 * BindButtonState. BindData rebuilds every row from the solution engine and splits each lesson's
 * custom activities off into extra rows placed directly after it. It then filters the rows,
 * updates the total label and binds the result. Two fields are shared across handlers: the grid
 * binding, which every handler reads for the current or selected rows, and the cached
 * custom-activity list, which BindData reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Framework.GridBind.WinForm;
using System.Drawing;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;
using TorsaRen.Extend;
using Data.Common;
using View.ClientUI.New.Lesson;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;


namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// Holds both the event logic and the designer layout in one class. InitializeComponent has to
    /// run before any handler touches a control, and Load has to run before any handler touches the
    /// grid binding.
    /// </summary>
    public class LessonCommonMng : Form
    {
        /// <summary>
        /// The grid binding is created in Load and is null until then. Handlers read Current,
        /// CurrentSelect, SelectedObjects and DataSource from it, and each call to Load replaces it
        /// with a new instance.
        /// </summary>
        IGridViewBind<ViewLesson> GradeStandardGridViewBind;
        /// <summary>
        /// Custom activities for the whole solution, cached between binds. BindData uses this list
        /// to split lessons into extra rows. It is refreshed only in Load and after custom rows are
        /// deleted, so activities changed elsewhere show up only after one of those points.
        /// </summary>
        List<EnVCCustomAct> CustomActs;

        /// <summary>
        /// Only the controls are built here. All data loading waits for the Load event.
        /// </summary>
        public LessonCommonMng()
        {
            InitializeComponent();
        }

        #region  增 删 改    教师，教室

        /// <summary>
        /// Opens the single-lesson editor with the selected grade filled in. The dialog result
        /// isn't checked, so the grid is rebound and the buttons are refreshed even after a cancel.
        /// </summary>
        private void AddGradeStandardTs_Click(object sender, EventArgs e)
        {
            EnVCGrade grade = GradeCb.SelectedItem as EnVCGrade;
            // The first "all" item in the combo box has AutoId 0, so it is treated the same as
            // having no grade.
            grade = grade == null || grade.AutoId == 0 ? null : grade;

            LessonEditFm_Standard Fm = new LessonEditFm_Standard();
            Fm.BaseForm = this;
            Fm.Grade = grade;
            Fm.StartPosition = FormStartPosition.CenterParent;
            Fm.ShowDialog();
            BindData(null);
            BindButtonState();
        }

        /// <summary>
        /// Opens the batch-add dialog with the same grade handling as the single add. The grid is
        /// refreshed afterwards whatever the dialog returned.
        /// </summary>
        private void AddSomeGradeStandardTs_Click(object sender, EventArgs e)
        {
            EnVCGrade grade = GradeCb.SelectedItem as EnVCGrade;
            grade = grade == null || grade.AutoId == 0 ? null : grade;

            SquadLessonAddSomeFm Fm = new SquadLessonAddSomeFm();
            Fm.SetGrade(grade);
            Fm.StartPosition = FormStartPosition.CenterParent;
            Fm.ShowDialog();
            BindData(null);
            BindButtonState();
        }

        /// <summary>
        /// Editing works on one row at a time. Rows produced from custom activities, and parent
        /// rows that have had custom activities split off, are refused before the editor opens.
        /// </summary>
        private void EditGradeStandardTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null)
                return;
            var current = GradeStandardGridViewBind.Current;

            //不能编辑自定义活动
            if (current.IsCustom)
            {
                ExUI.ShowInfo("此分班课程不能编辑！");
                return;
            }
            if (current.HasCustom)
            {
                ExUI.ShowInfo("此分班课程为“可以包含自定义活动”课程，不能编辑！");
                return;
            }

            if (current != null)
            {
                LessonEditFm_Standard Fm = new LessonEditFm_Standard();
                Fm.BaseForm = this;
                // The editor receives the underlying lesson entity, not the view row.
                Fm.SetInitialLesson(current.Value);
                Fm.StartPosition = FormStartPosition.CenterParent;
                if (Fm.ShowDialog() == DialogResult.OK)
                {
                    BindData(null);
                    // The grid is rebuilt, so the row is found again by AutoId to restore the
                    // selection.
                    GradeStandardGridViewBind.Current = GradeStandardGridViewBind.DataSource.FirstOrDefault(item => item.AutoId == current.AutoId);
                }
                BindButtonState();
            }
        }

        /// <summary>
        /// Assigns teachers to every selected row through one save call. The custom-row checks are
        /// made against the current row.
        /// </summary>
        private void SltTeacherTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null)
                return;

            EnVCLesson lesson = GradeStandardGridViewBind.Current.Value;

            //不能编辑自定义活动
            if (GradeStandardGridViewBind.Current.IsCustom)
            {
                ExUI.ShowInfo("此分班课程不能编辑！");
                return;
            }
            if (GradeStandardGridViewBind.Current.HasCustom)
            {
                ExUI.ShowInfo("此分班课程为“可以包含自定义活动”课程，不能编辑！");
                return;
            }


            // The picker is given a subject entity that carries only the lesson's Subject1Id.
            // Because this is taken from the current row, the same subject applies to the whole
            // multi-selection.
            EnVCSubject subject = new EnVCSubject { AutoId = lesson.Subject1Id };
            // The picker call and the field written depend on this mode flag. One branch writes
            // the whole teacher id list, and the other writes a single Teacher1Id.
            if (DoHelper.IsV5)
            {
                //教师
                var vec_sigleteaOld = lesson.ExTeacherIdList.Select(item => new EnVCTeacher { AutoId = item }).ToList();
                // In V5 mode a lesson can have several teachers. In the other mode it keeps a
                // single Teacher1Id.
                var vec_siggleteatow = EntitySelectors.SelectTeachers("选择教师", EntityTreeTarget.LessonEdit, subject, vec_sigleteaOld, 0, TeacherType.HasLesson);
                // A null result from the multi-teacher picker means nothing is saved and the grid
                // is left as it is.
                if (vec_siggleteatow == null)
                    return;

                var lessons = new List<EnVCLesson>();
                // The chosen teachers are applied to every selected row, not only the current one.
                // Each lesson is cloned so the bound view objects aren't changed before the save.
                foreach (var vLesson in GradeStandardGridViewBind.SelectedObjects)
                {
                    EnVCLesson lesson_new = vLesson.Value.Clone();
                    lesson_new.ExTeacherIdList = vec_siggleteatow.Select(ii => ii.AutoId).ToList();
                    lessons.Add(lesson_new);
                }
                // All the cloned lessons go to the engine in a single LessonSetResource call.
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(lessons);

                // Passing the original lesson lets BindData reselect its row after the rebuild, as
                // long as the filters still show it. BindButtonState is not called on this path.
                BindData(lesson);
            }
            else
            {
                //教师
                EnVCTeacher vecteaOld = lesson.Teacher1Id > 0 ? new EnVCTeacher { AutoId = lesson.Teacher1Id } : null;
                KeyValue<bool, EnVCTeacher> vec_sigleteatow = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, subject, vecteaOld, true);
                // Key false means the picker was cancelled. A true Key with a null Value clears
                // the teacher by writing 0.
                if (vec_sigleteatow != null && vec_sigleteatow.Key == true)
                {
                    List<EnVCLesson> lessons = new List<EnVCLesson>();
                    foreach (var vLesson in GradeStandardGridViewBind.SelectedObjects)
                    {
                        EnVCLesson lesson_new = vLesson.Value.Clone();
                        lesson_new.Teacher1Id = vec_sigleteatow.Value == null ? 0 : vec_sigleteatow.Value.AutoId; ;
                        lessons.Add(lesson_new);
                    }
                    VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(lessons);

                    BindData(lesson);
                }
            }

        }

        /// <summary>
        /// Assigns one classroom to every selected row. It uses the same current-row checks and
        /// clone-then-save pattern as the teacher assignment, and has no mode switch.
        /// </summary>
        private void SltClassroomTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null)
                return;

            EnVCLesson lesson = GradeStandardGridViewBind.Current.Value;

            //不能编辑自定义活动
            if (GradeStandardGridViewBind.Current.IsCustom)
            {
                ExUI.ShowInfo("此分班课程不能编辑！");
                return;
            }
            if (GradeStandardGridViewBind.Current.HasCustom)
            {
                ExUI.ShowInfo("此分班课程为“可以包含自定义活动”课程，不能编辑！");
                return;
            }


            // No current classroom is passed when the lesson's Classroom1Id is 0 or below, so the
            // picker opens without a preselection.
            EnVCClassroom vec_classrommOld = lesson.Classroom1Id > 0 ? new EnVCClassroom { AutoId = lesson.Classroom1Id } : null;
            var vec_sigle_classrom = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, vec_classrommOld, true);
            // Key false means the picker was cancelled. A true Key with a null Value clears the
            // classroom by writing 0.
            if (vec_sigle_classrom != null && vec_sigle_classrom.Key == true)
            {
                List<EnVCLesson> lessons = new List<EnVCLesson>();
                foreach (var vLesson in GradeStandardGridViewBind.SelectedObjects)
                {
                    EnVCLesson lesson_new = vLesson.Value.Clone();
                    lesson_new.Classroom1Id = vec_sigle_classrom.Value == null ? 0 : vec_sigle_classrom.Value.AutoId; ;
                    lessons.Add(lesson_new);
                }
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(lessons);

                BindData(lesson);

            }

        }

        /// <summary>
        /// Opens the grade-level resource form and rebuilds the grid when it closes, whatever the
        /// result.
        /// </summary>
        private void GradeStandardSetResourceTs_Click(object sender, EventArgs e)
        {
            GradeLessonSetResourceFm Fm = new GradeLessonSetResourceFm();
            Fm.ShowDialog();
            BindData(null);
            BindButtonState();
        }

        /// <summary>
        /// Custom rows and ordinary rows are deleted along separate paths. The custom path returns
        /// early and does not call BindButtonState.
        /// </summary>
        private void DeleteGradeStandardTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null)
                return;
            var current = GradeStandardGridViewBind.Current;

            //自定义活动
            if (current.IsCustom)
            {
                if (!VC4WinFmApp.Confirm("删除以后不能恢复，您确定要删除这个课节吗"))
                    return;
                // A custom row stands for several activities (CustomIds), and all of them are
                // deleted together.
                VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.DeleteCustomActs(current.CustomIds);
                // After custom activities are deleted, the schedule engine's edit state is reset
                // and reloaded, and the cached CustomActs list is fetched again. BindData(null)
                // depends on that list, so the steps must stay in this order.
                VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
                VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(true);
                CustomActs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(VC4WinFmApp.SolutionEngine.Solution.SolutionId);
                BindData(null);
                return;
            }

            //不是自定义活动
            if (current != null)
            {
                // The class is looked up in base data first. Because of the || short-circuit, the
                // confirmation dialog only appears when that lookup finds the class.
                EnVCLesson lesson = current.Value;
                // If the lesson's class no longer exists, no confirmation is asked.
                if (VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().GetSquad(lesson.Squad1Id) == null
                     || VC4WinFmApp.Confirm("您确定要从" + current.SquadNames + "删除" + current.SubjectNames + "这门课程吗？" + VC4WinFmApp.ProgrameConfirmStr))
                {
                    KeyText<bool> retResult = null;
                    // A lesson that came from a grade-level lesson is deleted through that grade
                    // lesson. Otherwise only the single lesson is deleted.
                    if (lesson.GradeLessonId > 0)
                        retResult = VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeLesson(new EnVCGradeLesson { AutoId = lesson.GradeLessonId, SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId });
                    else
                        retResult = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(lesson);

                    // A failed delete shows the engine's message text. The grid is rebuilt either
                    // way, so partial changes still appear.
                    if (retResult.Key == false)
                        ExUI.ShowErrInfo("删除失败！" + retResult.Text);
                    BindData(null);
                    BindButtonState();
                }
            }
        }

        /// <summary>
        /// Writes an empty import template for the EtpGradeLesson layout. The suggested file name
        /// starts with the product name with its dots replaced, so a.b becomes a_b.
        /// </summary>
        private void GradeStandardExportTemplateTs_Click(object sender, EventArgs e)
        {
            // An empty or null product name is left as it is and simply gives a shorter suggested
            // file name.
            string cc = AgencyInfo.ProductName;
            if (!string.IsNullOrEmpty(cc))
                cc = cc.Replace('.', '_');
            string fileTmp = ExFileDialog.GetSaveFileName("Excel文件|*.xls", cc + "_测试数据", VC4WinFmApp.Path_DataTemplate);
            if (!string.IsNullOrEmpty(fileTmp))
            {
                var retResult = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpGradeLesson>(fileTmp);
                if (retResult.Key == true)
                {
                    ExUI.ShowInfo("导出模板成功！文件保存为:" + fileTmp);
                    return;
                }
                else
                    ExUI.ShowErrInfo("导出模板失败！" + retResult.Text);
            }
        }

        /// <summary>
        /// The suggested file name is built from the solution name with dots replaced by
        /// underscores, in the same way as the template export.
        /// </summary>
        private void GradeStandardExportTs_Click(object sender, EventArgs e)
        {
            string cc = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(cc))
                cc = cc.Replace('.', '_');
            // Only the rows currently shown are exported, so filters and the split-out custom rows
            // affect the file.
            string fileName = ExFileDialog.GetSaveFileName("Excel文件|*.xls", cc + "_" + CalnoVia.MINEREX4.Properties.Resources._6f74625, VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(fileName))
            {

                var vec = GradeStandardGridViewBind.DataSource;
                // This export builds its own Aspose-based exporter. The template export and the
                // import go through VCClientAppCommon.ExcelImportExport instead.
                TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl xx = new TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl();
                var retResult = xx.ExportPlane<CalnoVia.MINEREX4.ClientUI.ViewLesson>(fileName, vec, true);
                if (retResult.Key == true)
                {
                    ExUI.ShowInfo("导出分班课程完成！文件保存为:" + fileName);
                    return;
                }
                else
                    ExUI.ShowErrInfo("导出分班课程失败！" + retResult.Text);
            }
        }

        /// <summary>
        /// Imports grade-level lesson counts from Excel. Each valid row either creates a grade
        /// lesson or updates the counts on an existing one, and the grid is refreshed at the end.
        /// </summary>
        private void GradeStandardImportTs_Click(object sender, EventArgs e)
        {

            //选择要导入的Excel文件的路径
            string fileXls = ExFileDialog.GetOpenFileName("Excel文件|*.xls", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(fileXls))
            {

                // The result pairs a list of parsed rows (Key) with an error text (Text) that is
                // shown when the list is null.
                var retResult = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpGradeLesson>(fileXls);
                // A null result means the file could not be read. An empty list means it was read
                // but held no rows.
                if (retResult.Key == null)
                {
                    ExUI.ShowErrInfo("导入分班课程失败！" + retResult.Text);
                    return;
                }
                if (retResult.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("导入文件中没有分班课程！请检查文件格式是否正确！");
                    return;
                }
                else
                {
                    var datasSrc = retResult.Key;
                    foreach (var vItem in datasSrc)
                    {
                        // Names are trimmed before both the blank check and the base-data lookup,
                        // so padding around a grade or subject name doesn't stop a match.
                        vItem.GradeName = ExString.SafeTrim(vItem.GradeName);
                        vItem.SubjectName = ExString.SafeTrim(vItem.SubjectName);
                    }
                    int countSucc = 0;
                    List<EnVCGradeLesson> dds=new List<EnVCGradeLesson>();
                    foreach (var vv in datasSrc)
                    {
                        // Rows are skipped without a message when grade or subject is blank, when
                        // the period count is outside 1 to 60, or when double periods need more
                        // than the total: 3 doubles need at least 6 periods. The count shown at
                        // the end therefore only counts accepted rows.
                        if (string.IsNullOrEmpty(vv.GradeName)
                            || string.IsNullOrEmpty(vv.SubjectName)
                            || vv.LessonActCount <= 0//课节数
                            || vv.LessonActCount > 60
                            || vv.LessonActCount < vv.DblLessonActCount * 2
                            )
                            continue;

                        // The lookup is by name, so two grades or subjects that share a name
                        // resolve to whichever entity these lookups return.
                        EnVCGrade gg = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(vv.GradeName);
                        EnVCSubject sub = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(vv.SubjectName);
                        // Grade and subject are matched by their trimmed names. A name that
                        // doesn't match existing base data drops the row.
                        if (gg == null || sub == null)
                            continue;

                        //按年段加入   需要再根据班级生成课节。
                        if (gg.AutoId > 0 && sub.AutoId > 0)
                        {
                            // The lookup goes to the engine, not to the dds batch. Rows collected
                            // earlier in this loop are not visible to it.
                            var lo = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(gg, sub);
                            // Lessons that are new for a grade are collected and added in one
                            // batch after the loop. Lessons that already exist are written one at
                            // a time, and only when a count actually changed, so rows that are
                            // unchanged don't add to countSucc.
                            if (lo == null)
                            {
                                EnVCGradeLesson dd = new EnVCGradeLesson
                                {
                                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                                    GradeId = gg.AutoId,                                    
                                    SubjectId = sub.AutoId,
                                    LessonActCount = vv.LessonActCount,
                                    DblLessonActCount = vv.DblLessonActCount
                                };
                                dds.Add(dd);                                
                                countSucc++;
                            }
                            else if (lo.LessonActCount != vv.LessonActCount || lo.DblLessonActCount != vv.DblLessonActCount)
                            {
                                lo.LessonActCount = vv.LessonActCount;
                                lo.DblLessonActCount = vv.DblLessonActCount;
                                VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(lo);                                
                                countSucc++;
                            }

                        }
                    }
                    // The batch add is skipped when no new grade lessons were collected. Updates
                    // to existing lessons have already been saved one by one inside the loop.
                    if(dds.Count>0)
                        VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(dds);

                    // The message shows the accepted count only and says nothing about rows that
                    // were skipped.
                    ExUI.ShowInfo("一共导入了分班课程 " + countSucc);
                    BindData(null);
                    BindButtonState();
                }
            }
        }

        #endregion

        /// <summary>
        /// This is also called directly after the Excel import dialog, with null arguments. The
        /// arguments are never read, so the whole setup runs again.
        /// </summary>
        private void LessonCommonMng_Load(object sender, EventArgs e)
        {
            // This reloads the module before the grid is built. FormClosing sends the matching
            // update with Reload(20).
            VCClientAppCommon.BizLogic.SolutionMng.ThisModule.Reload(1);

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
            
            // The binding connects the grid to the user's saved configuration and to the Excel
            // binding service.
            GradeStandardGridViewBind = new GridViewBind<ViewLesson>(GradeStandardGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // CustomActs has to be loaded before BindData runs, which reads it without checking
            // for null.
            CustomActs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(VC4WinFmApp.SolutionEngine.Solution.AutoId);

            // The combo boxes are filled only after the binding and CustomActs exist. Setting
            // SquadCb.DataSource can raise SelectedIndexChanged, and that handler calls BindData,
            // which needs both.
            LoadComboboxData();
            BindData(null);
            BindButtonState();

        }

        /// <summary>
        /// 加载筛选表格的数据源
        /// </summary>
        private void LoadComboboxData()
        {
            // The three filter lists are built the same way: the list is fetched from base data, a
            // placeholder is put at index 0, and the list is bound to its combo box.
            IList<EnVCGrade> vgvrde = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            // A placeholder with AutoId 0 goes first. Every filter reads AutoId 0 as "no filter".
            vgvrde.Insert(0, new EnVCGrade { Name = Properties.Resources._cdc682b });
            GradeCb.DataSource = vgvrde;

            IList<EnVCSquad> vfee = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
            vfee.Insert(0, new EnVCSquad { Name = Properties.Resources._cdc682b });
            SquadCb.DataSource = vfee;
            
            IList<EnVCSubject> vsssue = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            vsssue.Insert(0, new EnVCSubject { Name = Properties.Resources._cdc682b });
            SubjectCb.DataSource = vsssue;

        }

        /// <summary>
        /// 绑定分班课程表格显示的数据
        /// </summary>
        /// <param name="lesson">用于定位数据的课程</param>
        public void BindData(EnVCLesson lesson)
        {
            // Client-module changes are synchronised before the lessons are read, so the list
            // reflects the latest state.
            CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.TrySynchronizationClientModule();

            //分班课程
            LessonFilter filter = new LessonFilter();
            // The filter holds the lesson to reselect. MatchesLesson uses it after filtering to
            // find that row again.
            filter.Lesson = lesson;

            #region 筛选 年级，班级

            // The grade is not put on the filter directly. It only counts through the class ids
            // derived from it below, and only when no class is selected.
            EnVCGrade chosseGrade = GradeCb.SelectedItem as EnVCGrade;

            // The subject placeholder (AutoId 0) is turned into null here, so no subject
            // restriction applies.
            filter.Subject = SubjectCb.SelectedItem as EnVCSubject;
            filter.Subject = filter.Subject == null || filter.Subject.AutoId == 0 ? null : filter.Subject;

            // A selected class takes priority over the selected grade. A null set means no class
            // restriction.
            HashSet20<long> useSquadIds = null;
            string lablestr = Properties.Resources._cdc682b;
            var chosseSquad = SquadCb.SelectedItem as EnVCSquad;
            if (chosseSquad != null && chosseSquad.AutoId != 0)
            {
                HashSet20<long> vec = new HashSet20<long>();
                vec.Add(chosseSquad.AutoId);
                useSquadIds = vec;
                lablestr = chosseSquad.Name;
            }
            else if (chosseGrade != null && chosseGrade.AutoId != 0)
            {
                lablestr = chosseGrade.Name;
                // The grade becomes the set of ids of all its classes. MatchesFilter then checks
                // each lesson against that set.
                useSquadIds = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad(chosseGrade.AutoId).Select(ii => ii.AutoId).ToHashSet();
            }

            filter.SquadIds = useSquadIds;


            #endregion

            // Only lessons whose CombinedKind is Common are listed on this screen.
            IEnumerable<EnVCLesson> PageLessons_temp = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical().Where(item => item.CombinedKind == LessonCombinedKind.Standard);
            // Each lesson becomes a view row built from its subject id list and its own period
            // count.
            var vog = new List<ViewLesson>();
            foreach (var ii in PageLessons_temp)
                vog.Add(ViewBuilder.BuilderViewLesson(ii, ii.ExSubjectIdList.ToList(), ii.LessonActCount));

            #region 自定义活动，放到对应的课程后边

            //取得自定义活动筛选条件
            List<long> lessonids = vog.Select(item => item.Value.AutoId).ToList();

            //有自定义活动
            if (CustomActs.Any(ii => lessonids.Contains(ii.LessionId)))
            {
                //按照分班课程分组
                var customAtsGroups = CustomActs.GroupBy(item => item.LessionId);
                // The grouping runs over all cached activities. Groups whose lesson isn't in the
                // current list find no row and are skipped by the null check below.
                foreach (var group in customAtsGroups)
                {
                    //找到这个分班课程
                    var il = vog.FirstOrDefault(item => item.Value.AutoId == group.Key);
                    if (il != null)
                    {
                        //要插入的位置
                        int ll = vog.IndexOf(il) + 1;

                        //先减去连堂活动
                        int LessonActCountOld = il.LessonActCount;

                        //设置原课节总数
                        il.LessonActCount = il.LessonActCount - group.Value.Sum(item => item.IsDblAct ? 2 : 1);
                        // The double-period count drops by the number of double activities only;
                        // single activities don't change it.
                        il.DblLessonActCount = il.DblLessonActCount - group.Value.Count(item => item.IsDblAct);
                        // Worked example: a parent with 6 periods and 1 double, plus a double
                        // activity and a single activity that share teacher, classroom and
                        // subject. The parent drops to 6 − (2 + 1) = 3 periods and 1 − 1 = 0
                        // doubles. One custom row is added with 3 periods and 1 double.
                        il.HasCustom = true;

                        //按每个可能不同的教师和教室，拆分新的课节，再添加入 分班课程数据源
                        var vv = group.Value.GroupBy(item => item.Subject1Id + "_" + item.Classroom1Id + "_" + string.Join(",", item.ExTeacherIdList.Select(ii => ii.ToString()).ToArray()));
                        // Teacher ids are joined in their stored order. The same teachers listed
                        // in a different order therefore form separate groups and separate rows.
                        foreach (var groupii in vv)
                        {
                            // Cloning the parent carries its grade, class and other settings over
                            // to the split row. Only counts, teachers, classroom and subject are
                            // overwritten.
                            EnVCLesson lesson_newii = il.Value.Clone();
                            // The subject id list is taken from the clone before Subject1Id is
                            // overwritten, and it is what the view row is built from.
                            List<long> eeee = lesson_newii.ExSubjectIdList.ToList();

                            //按新的课节数量，连堂数量，教师，教室拆分课节
                            lesson_newii.LessonActCount = groupii.Value.Sum(item => item.IsDblAct ? 2 : 1);
                            lesson_newii.DblLessonActCount = groupii.Value.Count(item => item.IsDblAct);
                            // Teacher, classroom and subject are taken from the first activity in
                            // the group, which matches the rest because they share the grouping
                            // key.
                            lesson_newii.ExTeacherIdList = groupii.Value.First().ExTeacherIdList;
                            lesson_newii.Classroom1Id = groupii.Value.First().Classroom1Id;
                            lesson_newii.Subject1Id = groupii.Value.First().Subject1Id;


                            lesson_newii.IsCustom = true;
                            // The third argument is the parent's period count from before the
                            // reduction, whereas ordinary rows pass their own count.
                            var viewItemCustom = ViewBuilder.BuilderViewLesson(lesson_newii, eeee, LessonActCountOld);
                            // These ids are what a delete on this row removes, so one row deletes
                            // all of its grouped activities.
                            viewItemCustom.CustomIds = groupii.Value.Select(item => item.AutoId).ToList();
                            viewItemCustom.IsCustom = true;

                            // Every insert uses the same index right after the parent. Later
                            // groups therefore push earlier ones down, and all split rows stay
                            // between the parent and the next lesson.
                            vog.Insert(ll, viewItemCustom);
                        }
                    }
                }
            }

            #endregion

            //筛选年级班级
            vog = vog.Where(item => filter.MatchesFilter(item.Value)).ToList();


            // The row to reselect is looked up after filtering. If the filter hides the given
            // lesson, the selection is left as the grid sets it.
            ViewLesson selectedLesson2 = lesson == null ? null : vog.FirstOrDefault(filter.MatchesLesson);

            // Lessons on alternate weeks count as half. Example: an all-weeks lesson with 4
            // periods plus an odd-week lesson with 2 gives 4 + 2 / 2 = 5. The cast to double keeps
            // odd counts exact, so 3 alternate-week periods count as 1.5.
            lablestr = lablestr + "总课节数：" + vog.Sum(item => item.OddEvenWeek == TimeOddEven.EveryWeek ? item.LessonActCount : (double)item.LessonActCount / 2);
            // The label starts with the selected class name, the grade name, or the placeholder,
            // and then shows the total for the filtered rows.
            labClassNum.Text = lablestr;

            
            // Rows are renumbered before binding, so custom rows inserted above get sequence
            // numbers in display order.
            GradeStandardGridViewBind.Binding(SequenceHelper.ReSequence(vog).ToList());
            // When the lesson isn't found after filtering, the selection the binding chose is left
            // unchanged.
            if (selectedLesson2 != null)
                GradeStandardGridViewBind.Current = selectedLesson2;
       
        }

        /// <summary>
        /// Only the selection-dependent controls are toggled. Add, batch add, import, export and
        /// grade resources stay enabled at all times.
        /// </summary>
        private void BindButtonState()
        {
            bool hasSel = GradeStandardGridViewBind.HasSelected;
            EditGradeStandardBtn.Enabled = hasSel;
            DeleteGradeStandardBtn.Enabled = hasSel;
            SltTeacherBtn.Enabled = hasSel;
            SltClassroomBtn.Enabled = hasSel;
            linkDown.Enabled = hasSel;
            linkUp.Enabled = hasSel;
        }

        /// <summary>
        /// Double-click handling is done in the cell-level handler below, which knows which column
        /// was clicked.
        /// </summary>
        private void GradeStandardGrid_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the buttons in step with the selection, including selection changes made by
        /// rebinding.
        /// </summary>
        private void GradeStandardGrid_SelectionChanged(object sender, EventArgs e)
        {
            BindButtonState();
        }

        /// <summary>
        /// Grade changes are handled in SelectionChangeCommitted, which runs only when the user
        /// makes a choice, not when DataSource is set from code.
        /// </summary>
        private void GradeCb_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Unlike grade and subject, class also reacts to index changes made from code, such as
        /// resetting its DataSource. A single user pick can therefore trigger BindData twice.
        /// </summary>
        private void SquadCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData(null);
        }

        /// <summary>
        /// Subject changes are handled in SubjectCb_SelectionChangeCommitted.
        /// </summary>
        private void SubjectCb_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void GradeCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // When the grade changes, the class list is limited to that grade. A class that was
            // chosen before is then replaced by the list's first item.
            EnVCGrade chosseGrade = GradeCb.SelectedItem as EnVCGrade;
            chosseGrade = chosseGrade == null || chosseGrade.AutoId == 0 ? null : chosseGrade;

            //班级
            if (chosseGrade == null)
            {
                // These lists come from GetDataProvider(), while LoadComboboxData uses
                // GradeAndSquadMng. Both get the same placeholder at index 0.
                IList<EnVCSquad> vfee = VC4WinFmApp.SolutionEngine.BaseDataMng.GetDataProvider().ListSquad();
                vfee.Insert(0, new EnVCSquad { Name = Properties.Resources._cdc682b });
                SquadCb.DataSource = vfee;
            }
            else
            {
                IList<EnVCSquad> vfee = VC4WinFmApp.SolutionEngine.BaseDataMng.GetDataProvider().ListSquad(chosseGrade.AutoId);
                vfee.Insert(0, new EnVCSquad { Name = Properties.Resources._cdc682b });
                SquadCb.DataSource = vfee;
            }

            // Rebinds once more after the class list reset, so the grid always reflects the new
            // grade even if setting DataSource did not raise an index change.
            BindData(null);
        }

        private void SquadCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            BindData(null);
        }

        private void SubjectCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            BindData(null);
        }

        private void LessonCommonMng_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pending client-module changes are synchronised first, so they are saved before the
            // module reload message is sent.
            VC4WinFmApp.TrySynchronizationClientModule();

            VCClientAppCommon.BizLogic.SolutionMng.ThisModule.Reload(20);//发送进度更新消息;            
        }

        /// <summary>
        /// Sends a double-click to the button whose action matches the clicked column. The handlers
        /// for those buttons then run their own checks on the current row.
        /// </summary>
        private void GradeStandardGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null)
                return;

            ViewLesson vItemForZero = GradeStandardGridViewBind.Current;

            // Only ColumnIndex is range-checked here. The header row is excluded earlier through
            // the Current check.
            if (vItemForZero != null && e.ColumnIndex >= 0)
            {
                // The column is identified by DataPropertyName. These literal names have to stay
                // the same as the ones set in InitializeComponent.
                DataGridViewColumn vDgvcCurrent = GradeStandardGrid.Columns[e.ColumnIndex];

                // A double-click opens the editor for the column that was clicked: the teacher
                // column opens the teacher picker, the classroom column opens the classroom
                // picker, and any other column opens the lesson editor.
                if (vDgvcCurrent.DataPropertyName == "DisplayTeacher")
                    SltTeacherBtn.ControlClick();
                else if (vDgvcCurrent.DataPropertyName == "DisplayClassroom")
                    SltClassroomBtn.ControlClick();
                else
                    EditGradeStandardBtn.ControlClick();
            }
        }

        /// <summary>
        /// Moves the selected lesson one place up in the sequence.
        /// </summary>
        private void linkUp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeSquence(true);
        }

        /// <summary>
        /// Moves the selected lesson one place down in the sequence.
        /// </summary>
        private void linkDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeSquence(false);
        }


        /// <summary>
        /// Swaps the sequence of the selected lesson with its neighbour, rebinds, and reselects the
        /// moved lesson.
        /// </summary>
        private void ChangeSquence(bool isUp = true)
        {
            // CurrentSelect is read without a null check, so this depends on linkUp and linkDown
            // being disabled when nothing is selected (see BindButtonState).
            var current = GradeStandardGridViewBind.CurrentSelect.Value;
            if (current != null)
            {
                // The neighbour is looked for among the rows currently shown. With a filter on, it
                // is the next visible row, which is not always the next lesson overall.
                var changeLesson = SequenceHelper.GetChangeItem(current, GradeStandardGridViewBind.DataSource.Select(item => item.Value).ToList(), isUp);
                // GetChangeItem returns the current lesson itself when there is no neighbour to
                // swap with, for example the first row moving up.
                if (changeLesson.AutoId != current.AutoId)
                {
                    // Sequence numbers are updated against the full buffered list of Common
                    // lessons, not only the filtered grid rows.
                    var retResult = SequenceHelper.UpdateSequence(current, changeLesson, VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_AtypicalBuf(LessonCombinedKind.Standard).ToList());
                    // The grid is rebuilt only when the sequence update succeeds. On failure the
                    // rows stay as they were and no message is shown.
                    if (retResult.Key == true)
                    {
                        BindData(null);
                        // The moved lesson is found again by AutoId because BindData(null) does no
                        // reselecting of its own.
                        GradeStandardGridViewBind.Current = GradeStandardGridViewBind.DataSource.FirstOrDefault(item => item.AutoId == current.AutoId);
                    }
                }
            }
        }

        /// <summary>
        /// Only an OK result triggers the reload. Because the full Load runs again, the combo
        /// boxes, custom activities and grid binding are all rebuilt.
        /// </summary>
        private void btnImpExcel_Click(object sender, EventArgs e)
        {
            LessonImpFm Fm = new LessonImpFm();
            if (Fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                LessonCommonMng_Load(null, null);
        }

        /// <summary>
        /// Recolours only the odd/even-week column. Every other cell keeps the grid's default
        /// style.
        /// </summary>
        private void GradeStandardGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewColumn vDgvcCurrent = GradeStandardGrid.Columns[e.ColumnIndex];
                if (vDgvcCurrent.DataPropertyName == "OddEvenWeek1")
                {
                    // The row's bound object is cast to ViewLesson and used straight away, so
                    // every bound row is expected to be a ViewLesson.
                    var v = GradeStandardGrid.Rows[e.RowIndex].DataBoundItem as ViewLesson;
                    // Only lessons on alternate weeks are shown in black. Lessons held every week
                    // are shown in gray.
                    if (v.OddEvenWeek != TimeOddEven.EveryWeek)
                    {
                        e.CellStyle.ForeColor = Color.Black;
                    }
                    else
                    {
                        e.CellStyle.ForeColor = Color.Gray;
                    }
                }
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Container for designer components. Dispose releases it when it has been created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components and then lets the base form release its controls.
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
        /// Builds the layout: a title label, a button panel, and a filter panel above the grid. The
        /// teacher, classroom and odd/even column binding names are plain strings that the
        /// double-click and painting handlers compare against.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labClassNum = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.linkDown = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.linkUp = new System.Windows.Forms.LinkLabel();
            this.SquadCb = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GradeCb = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SubjectCb = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SltClassroomBtn = new System.Windows.Forms.Button();
            this.SltTeacherBtn = new System.Windows.Forms.Button();
            this.GradeStandardSetResourceBtn = new System.Windows.Forms.Button();
            this.AddSomeGradeStandardBt = new System.Windows.Forms.Button();
            this.btnImpExcel = new System.Windows.Forms.Button();
            this.btnGradeStandardExport = new System.Windows.Forms.Button();
            this.DeleteGradeStandardBtn = new System.Windows.Forms.Button();
            this.EditGradeStandardBtn = new System.Windows.Forms.Button();
            this.AddGradeStandardBtn = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GradeStandardGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.labeltop = new System.Windows.Forms.Label();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.类型 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.年级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.学科名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.任课教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.课节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.连堂次数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupForBalance2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.单双周 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.匹配组 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教学场地 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GradeStandardGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labClassNum);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.SquadCb);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.GradeCb);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.SubjectCb);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(954, 49);
            this.panel3.TabIndex = 7;
            // 
            // labClassNum
            // 
            this.labClassNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labClassNum.AutoSize = true;
            this.labClassNum.ForeColor = System.Drawing.Color.Red;
            this.labClassNum.Location = new System.Drawing.Point(693, 31);
            this.labClassNum.Name = "labClassNum";
            this.labClassNum.Size = new System.Drawing.Size(101, 12);
            this.labClassNum.TabIndex = 21;
            this.labClassNum.Text = global::StringTable.StringTable.x18ZyIKtY(5866);
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.linkDown);
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.linkUp);
            this.panel4.Location = new System.Drawing.Point(806, 22);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(148, 24);
            this.panel4.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(20, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = global::StringTable.StringTable.x18ZyIKtY(2462);
            // 
            // linkDown
            // 
            this.linkDown.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkDown.AutoSize = true;
            this.linkDown.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkDown.LinkColor = System.Drawing.Color.Blue;
            this.linkDown.Location = new System.Drawing.Point(103, 9);
            this.linkDown.Name = "linkDown";
            this.linkDown.Size = new System.Drawing.Size(41, 12);
            this.linkDown.TabIndex = 7;
            this.linkDown.TabStop = true;
            this.linkDown.Text = global::StringTable.StringTable.x18ZyIKtY(2492);
            this.linkDown.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkDown.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDown_LinkClicked);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(92, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = global::StringTable.StringTable.x18ZyIKtY(2502);
            // 
            // linkUp
            // 
            this.linkUp.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkUp.AutoSize = true;
            this.linkUp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkUp.LinkColor = System.Drawing.Color.Blue;
            this.linkUp.Location = new System.Drawing.Point(54, 9);
            this.linkUp.Name = "linkUp";
            this.linkUp.Size = new System.Drawing.Size(41, 12);
            this.linkUp.TabIndex = 7;
            this.linkUp.TabStop = true;
            this.linkUp.Text = global::StringTable.StringTable.x18ZyIKtY(2524);
            this.linkUp.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkUp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUp_LinkClicked);
            // 
            // SquadCb
            // 
            this.SquadCb.DisplayMember = global::StringTable.StringTable.x18ZyIKtY(2760);
            this.SquadCb.FormattingEnabled = true;
            this.SquadCb.ItemHeight = 12;
            this.SquadCb.Location = new System.Drawing.Point(311, 8);
            this.SquadCb.MaxDropDownItems = 20;
            this.SquadCb.Name = "SquadCb";
            this.SquadCb.Size = new System.Drawing.Size(135, 20);
            this.SquadCb.TabIndex = 9;
            this.SquadCb.ValueMember = global::StringTable.StringTable.x18ZyIKtY(3350);
            this.SquadCb.SelectedIndexChanged += new System.EventHandler(this.SquadCb_SelectedIndexChanged);
            this.SquadCb.SelectionChangeCommitted += new System.EventHandler(this.SquadCb_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(264, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = global::StringTable.StringTable.x18ZyIKtY(3394);
            // 
            // GradeCb
            // 
            this.GradeCb.DisplayMember = global::StringTable.StringTable.x18ZyIKtY(2760);
            this.GradeCb.FormattingEnabled = true;
            this.GradeCb.ItemHeight = 12;
            this.GradeCb.Location = new System.Drawing.Point(92, 8);
            this.GradeCb.MaxDropDownItems = 20;
            this.GradeCb.Name = "GradeCb";
            this.GradeCb.Size = new System.Drawing.Size(135, 20);
            this.GradeCb.TabIndex = 8;
            this.GradeCb.ValueMember = global::StringTable.StringTable.x18ZyIKtY(3350);
            this.GradeCb.SelectedIndexChanged += new System.EventHandler(this.GradeCb_SelectedIndexChanged);
            this.GradeCb.SelectionChangeCommitted += new System.EventHandler(this.GradeCb_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = global::StringTable.StringTable.x18ZyIKtY(5906);
            // 
            // SubjectCb
            // 
            this.SubjectCb.DisplayMember = global::StringTable.StringTable.x18ZyIKtY(2760);
            this.SubjectCb.FormattingEnabled = true;
            this.SubjectCb.ItemHeight = 12;
            this.SubjectCb.Location = new System.Drawing.Point(526, 8);
            this.SubjectCb.MaxDropDownItems = 20;
            this.SubjectCb.Name = "SubjectCb";
            this.SubjectCb.Size = new System.Drawing.Size(135, 20);
            this.SubjectCb.TabIndex = 3;
            this.SubjectCb.ValueMember = global::StringTable.StringTable.x18ZyIKtY(3350);
            this.SubjectCb.SelectedIndexChanged += new System.EventHandler(this.SubjectCb_SelectedIndexChanged);
            this.SubjectCb.SelectionChangeCommitted += new System.EventHandler(this.SubjectCb_SelectionChangeCommitted);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(479, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = global::StringTable.StringTable.x18ZyIKtY(5920);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SltClassroomBtn);
            this.panel1.Controls.Add(this.SltTeacherBtn);
            this.panel1.Controls.Add(this.GradeStandardSetResourceBtn);
            this.panel1.Controls.Add(this.AddSomeGradeStandardBt);
            this.panel1.Controls.Add(this.btnImpExcel);
            this.panel1.Controls.Add(this.btnGradeStandardExport);
            this.panel1.Controls.Add(this.DeleteGradeStandardBtn);
            this.panel1.Controls.Add(this.EditGradeStandardBtn);
            this.panel1.Controls.Add(this.AddGradeStandardBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(954, 50);
            this.panel1.TabIndex = 9;
            // 
            // SltClassroomBtn
            // 
            this.SltClassroomBtn.Location = new System.Drawing.Point(378, 12);
            this.SltClassroomBtn.Margin = new System.Windows.Forms.Padding(2);
            this.SltClassroomBtn.Name = "SltClassroomBtn";
            this.SltClassroomBtn.Size = new System.Drawing.Size(90, 28);
            this.SltClassroomBtn.TabIndex = 14;
            this.SltClassroomBtn.Text = global::StringTable.StringTable.x18ZyIKtY(5964);
            this.SltClassroomBtn.UseVisualStyleBackColor = true;
            this.SltClassroomBtn.Click += new System.EventHandler(this.SltClassroomTs_Click);
            // 
            // SltTeacherBtn
            // 
            this.SltTeacherBtn.Location = new System.Drawing.Point(284, 12);
            this.SltTeacherBtn.Margin = new System.Windows.Forms.Padding(2);
            this.SltTeacherBtn.Name = "SltTeacherBtn";
            this.SltTeacherBtn.Size = new System.Drawing.Size(79, 28);
            this.SltTeacherBtn.TabIndex = 13;
            this.SltTeacherBtn.Text = global::StringTable.StringTable.x18ZyIKtY(6010);
            this.SltTeacherBtn.UseVisualStyleBackColor = true;
            this.SltTeacherBtn.Click += new System.EventHandler(this.SltTeacherTs_Click);
            // 
            // GradeStandardSetResourceBtn
            // 
            this.GradeStandardSetResourceBtn.Location = new System.Drawing.Point(481, 12);
            this.GradeStandardSetResourceBtn.Margin = new System.Windows.Forms.Padding(2);
            this.GradeStandardSetResourceBtn.Name = "GradeStandardSetResourceBtn";
            this.GradeStandardSetResourceBtn.Size = new System.Drawing.Size(113, 28);
            this.GradeStandardSetResourceBtn.TabIndex = 12;
            this.GradeStandardSetResourceBtn.Text = global::StringTable.StringTable.x18ZyIKtY(6080);
            this.GradeStandardSetResourceBtn.UseVisualStyleBackColor = true;
            this.GradeStandardSetResourceBtn.Click += new System.EventHandler(this.GradeStandardSetResourceTs_Click);
            // 
            // AddSomeGradeStandardBt
            // 
            this.AddSomeGradeStandardBt.Location = new System.Drawing.Point(99, 12);
            this.AddSomeGradeStandardBt.Margin = new System.Windows.Forms.Padding(2);
            this.AddSomeGradeStandardBt.Name = "AddSomeGradeStandardBt";
            this.AddSomeGradeStandardBt.Size = new System.Drawing.Size(79, 28);
            this.AddSomeGradeStandardBt.TabIndex = 9;
            this.AddSomeGradeStandardBt.Text = global::StringTable.StringTable.x18ZyIKtY(3322);
            this.AddSomeGradeStandardBt.UseVisualStyleBackColor = true;
            this.AddSomeGradeStandardBt.Click += new System.EventHandler(this.AddSomeGradeStandardTs_Click);
            // 
            // btnImpExcel
            // 
            this.btnImpExcel.Location = new System.Drawing.Point(709, 12);
            this.btnImpExcel.Margin = new System.Windows.Forms.Padding(2);
            this.btnImpExcel.Name = "btnImpExcel";
            this.btnImpExcel.Size = new System.Drawing.Size(79, 28);
            this.btnImpExcel.TabIndex = 5;
            this.btnImpExcel.Text = global::StringTable.StringTable.x18ZyIKtY(6148);
            this.btnImpExcel.UseVisualStyleBackColor = true;
            this.btnImpExcel.Click += new System.EventHandler(this.btnImpExcel_Click);
            // 
            // btnGradeStandardExport
            // 
            this.btnGradeStandardExport.Location = new System.Drawing.Point(811, 12);
            this.btnGradeStandardExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnGradeStandardExport.Name = "btnGradeStandardExport";
            this.btnGradeStandardExport.Size = new System.Drawing.Size(79, 28);
            this.btnGradeStandardExport.TabIndex = 5;
            this.btnGradeStandardExport.Text = global::StringTable.StringTable.x18ZyIKtY(6208);
            this.btnGradeStandardExport.UseVisualStyleBackColor = true;
            this.btnGradeStandardExport.Click += new System.EventHandler(this.GradeStandardExportTs_Click);
            // 
            // DeleteGradeStandardBtn
            // 
            this.DeleteGradeStandardBtn.Location = new System.Drawing.Point(611, 12);
            this.DeleteGradeStandardBtn.Margin = new System.Windows.Forms.Padding(2);
            this.DeleteGradeStandardBtn.Name = "DeleteGradeStandardBtn";
            this.DeleteGradeStandardBtn.Size = new System.Drawing.Size(79, 28);
            this.DeleteGradeStandardBtn.TabIndex = 6;
            this.DeleteGradeStandardBtn.Text = global::StringTable.StringTable.x18ZyIKtY(2604);
            this.DeleteGradeStandardBtn.UseVisualStyleBackColor = true;
            this.DeleteGradeStandardBtn.Click += new System.EventHandler(this.DeleteGradeStandardTs_Click);
            // 
            // EditGradeStandardBtn
            // 
            this.EditGradeStandardBtn.Location = new System.Drawing.Point(194, 12);
            this.EditGradeStandardBtn.Margin = new System.Windows.Forms.Padding(2);
            this.EditGradeStandardBtn.Name = "EditGradeStandardBtn";
            this.EditGradeStandardBtn.Size = new System.Drawing.Size(79, 28);
            this.EditGradeStandardBtn.TabIndex = 7;
            this.EditGradeStandardBtn.Text = global::StringTable.StringTable.x18ZyIKtY(2648);
            this.EditGradeStandardBtn.UseVisualStyleBackColor = true;
            this.EditGradeStandardBtn.Click += new System.EventHandler(this.EditGradeStandardTs_Click);
            // 
            // AddGradeStandardBtn
            // 
            this.AddGradeStandardBtn.Location = new System.Drawing.Point(7, 12);
            this.AddGradeStandardBtn.Margin = new System.Windows.Forms.Padding(2);
            this.AddGradeStandardBtn.Name = "AddGradeStandardBtn";
            this.AddGradeStandardBtn.Size = new System.Drawing.Size(79, 28);
            this.AddGradeStandardBtn.TabIndex = 8;
            this.AddGradeStandardBtn.Text = global::StringTable.StringTable.x18ZyIKtY(2690);
            this.AddGradeStandardBtn.UseVisualStyleBackColor = true;
            this.AddGradeStandardBtn.Click += new System.EventHandler(this.AddGradeStandardTs_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.GradeStandardGrid);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 80);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(954, 286);
            this.panel2.TabIndex = 10;
            // 
            // GradeStandardGrid
            // 
            this.GradeStandardGrid.AllowUserToAddRows = false;
            this.GradeStandardGrid.AllowUserToDeleteRows = false;
            this.GradeStandardGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.GradeStandardGrid.BackgroundColor = System.Drawing.Color.White;
            this.GradeStandardGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GradeStandardGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.GradeStandardGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(global::StringTable.StringTable.x18ZyIKtY(2302), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GradeStandardGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.GradeStandardGrid.ColumnHeadersHeight = 40;
            this.GradeStandardGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.类型,
            this.年级,
            this.班级,
            this.学科名称,
            this.任课教师,
            this.课节数,
            this.连堂次数,
            this.GroupForBalance2,
            this.单双周,
            this.匹配组,
            this.教学场地});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font(global::StringTable.StringTable.x18ZyIKtY(2302), 12F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GradeStandardGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.GradeStandardGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeStandardGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.GradeStandardGrid.Location = new System.Drawing.Point(0, 49);
            this.GradeStandardGrid.Name = "GradeStandardGrid";
            this.GradeStandardGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font(global::StringTable.StringTable.x18ZyIKtY(2302), 12F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GradeStandardGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GradeStandardGrid.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font(global::StringTable.StringTable.x18ZyIKtY(2302), 12F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GradeStandardGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.GradeStandardGrid.RowTemplate.Height = 40;
            this.GradeStandardGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GradeStandardGrid.Size = new System.Drawing.Size(954, 237);
            this.GradeStandardGrid.TabIndex = 8;
            this.GradeStandardGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GradeStandardGrid_CellDoubleClick);
            this.GradeStandardGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.GradeStandardGrid_CellPainting);
            this.GradeStandardGrid.SelectionChanged += new System.EventHandler(this.GradeStandardGrid_SelectionChanged);
            this.GradeStandardGrid.DoubleClick += new System.EventHandler(this.GradeStandardGrid_DoubleClick);
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font(global::StringTable.StringTable.x18ZyIKtY(2302), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(954, 30);
            this.labeltop.TabIndex = 17;
            this.labeltop.Text = global::StringTable.StringTable.x18ZyIKtY(2716);
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.序号.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(2728);
            this.序号.FillWeight = 8F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 类型
            // 
            this.类型.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.类型.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(6398);
            this.类型.FillWeight = 10F;
            this.类型.HeaderText = "类型";
            this.类型.Name = "类型";
            this.类型.ReadOnly = true;
            // 
            // 年级
            // 
            this.年级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.年级.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(3144);
            this.年级.FillWeight = 10F;
            this.年级.HeaderText = "年级";
            this.年级.Name = "年级";
            this.年级.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(4650);
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 学科名称
            // 
            this.学科名称.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.学科名称.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(4622);
            this.学科名称.FillWeight = 8F;
            this.学科名称.HeaderText = "学科名称";
            this.学科名称.Name = "学科名称";
            this.学科名称.ReadOnly = true;
            // 
            // 任课教师
            // 
            this.任课教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.任课教师.DataPropertyName = "DisplayTeacher";
            this.任课教师.FillWeight = 8F;
            this.任课教师.HeaderText = "任课教师";
            this.任课教师.Name = "任课教师";
            this.任课教师.ReadOnly = true;
            // 
            // 课节数
            // 
            this.课节数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.课节数.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(2916);
            this.课节数.FillWeight = 6F;
            this.课节数.HeaderText = "课节数";
            this.课节数.Name = "课节数";
            this.课节数.ReadOnly = true;
            // 
            // 连堂次数
            // 
            this.连堂次数.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.连堂次数.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(3222);
            this.连堂次数.FillWeight = 8F;
            this.连堂次数.HeaderText = "连堂次数";
            this.连堂次数.Name = "连堂次数";
            this.连堂次数.ReadOnly = true;
            // 
            // GroupForBalance2
            // 
            this.GroupForBalance2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GroupForBalance2.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(3272);
            this.GroupForBalance2.FillWeight = 10F;
            this.GroupForBalance2.HeaderText = global::StringTable.StringTable.x18ZyIKtY(3306);
            this.GroupForBalance2.Name = "GroupForBalance2";
            this.GroupForBalance2.ReadOnly = true;
            // 
            // 单双周
            // 
            this.单双周.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.单双周.DataPropertyName = "OddEvenWeek1";
            this.单双周.FillWeight = 10F;
            this.单双周.HeaderText = "单双周";
            this.单双周.Name = "单双周";
            this.单双周.ReadOnly = true;
            // 
            // 匹配组
            // 
            this.匹配组.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.匹配组.DataPropertyName = global::StringTable.StringTable.x18ZyIKtY(6480);
            this.匹配组.FillWeight = 10F;
            this.匹配组.HeaderText = "匹配组";
            this.匹配组.Name = "匹配组";
            this.匹配组.ReadOnly = true;
            // 
            // 教学场地
            // 
            this.教学场地.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教学场地.DataPropertyName = "DisplayClassroom";
            this.教学场地.FillWeight = 8F;
            this.教学场地.HeaderText = "教学场地";
            this.教学场地.Name = "教学场地";
            this.教学场地.ReadOnly = true;
            // 
            // LessonCommonMng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(954, 366);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "LessonCommonMng";
            this.Text = global::StringTable.StringTable.x18ZyIKtY(6518);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LessonCommonMng_FormClosing);
            this.Load += new System.EventHandler(this.LessonCommonMng_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GradeStandardGrid)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer-created controls. Handlers refer to them by these names, so renaming one here
        /// means updating those handlers too.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox SquadCb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox GradeCb;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox SubjectCb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// The lesson grid. It is read-only, selects whole rows, and is filled only through
        /// GradeStandardGridViewBind.
        /// </summary>
        private TorsaRen.Extend.ControlEx.ExDataGridView GradeStandardGrid;
        private System.Windows.Forms.Button GradeStandardSetResourceBtn;
        private System.Windows.Forms.Button AddSomeGradeStandardBt;
        private System.Windows.Forms.Button btnGradeStandardExport;
        private System.Windows.Forms.Button DeleteGradeStandardBtn;
        private System.Windows.Forms.Button EditGradeStandardBtn;
        private System.Windows.Forms.Button AddGradeStandardBtn;
        private System.Windows.Forms.Button btnImpExcel;
        private System.Windows.Forms.Button SltClassroomBtn;
        private System.Windows.Forms.Button SltTeacherBtn;
        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkDown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.LinkLabel linkUp;
        /// <summary>
        /// Shows the filter name followed by the weighted period total that BindData computes.
        /// </summary>
        private System.Windows.Forms.Label labClassNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 类型;
        private System.Windows.Forms.DataGridViewTextBoxColumn 年级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 学科名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 任课教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 课节数;
        private System.Windows.Forms.DataGridViewTextBoxColumn 连堂次数;
        private System.Windows.Forms.DataGridViewTextBoxColumn GroupForBalance2;
        private System.Windows.Forms.DataGridViewTextBoxColumn 单双周;
        private System.Windows.Forms.DataGridViewTextBoxColumn 匹配组;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教学场地;

        #endregion

    }
}
