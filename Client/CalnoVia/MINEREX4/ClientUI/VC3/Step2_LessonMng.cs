/*
 * Manages lesson hours for the open solution through two grids. The first tab lists lessons from
 * ListLesson_GradeLesson, narrowed by the grade, squad and subject boxes. Its toolbar adds, edits,
 * deletes, imports and exports grade lessons and sets teachers or classrooms through dialogs and
 * LessonMng calls. The second tab lists atypical lessons of Standard or MultiResource kind and has
 * its own add, edit and delete actions. Each data-changing action ends by rebuilding one or both
 * grids, and BindData always reloads the second grid before the first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;
using static CalnoVia.MINEREX.BizLogic.VCClientAppCommon;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng2;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    /// <summary>
    /// 第2步：课时安排
    /// </summary>
    public partial class Step2_LessonMng : Form
    {
        #region 变量
        /// <summary>
        /// Binder for the first grid, created in the load handler; BindData and BindButtonState
        /// read it, so neither may run before that handler.
        /// </summary>
        IGridViewBind<ViewLesson> GradeStandardGridViewBind;
        /// <summary>
        /// Binder for the second tab's grid; only LoadSpecialData fills it, but BindData reaches it
        /// through that method.
        /// </summary>
        IGridViewBind<ViewLesson> GradeSpecialGridViewBind;
        List<ViewLesson> list2s = new List<ViewLesson>();
        #endregion

        #region 窗体加载
        /// <summary>
        /// 构造函数
        /// </summary>
        public Step2_LessonMng()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void Step2_LessonMng_Load(object sender, EventArgs e)
        {
            // Both binders are created before LoadGradeSubject because assigning
            // SquadCb.DataSource can raise SelectedIndexChanged, whose handler calls BindData and
            // reads both binders.
            GradeStandardGridViewBind = new GridViewBind<ViewLesson>(GradeStandardGrid, UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            GradeSpecialGridViewBind = new GridViewBind<ViewLesson>(GradeSpecialGrid, UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            // Fills the three filter boxes; the squad box starts with only a show-all entry until
            // a grade is committed.
            LoadGradeSubject();

            // First fill of both grids, with no row to make current afterwards.
            BindData(null);

            new FormMemoryImpl(this, ClientAppConfig);
        }
        void LoadGradeSubject()
        {
            // The returned grade list is changed in place: a show-all entry goes to index 0, and
            // the filter code treats AutoId 0 as that choice.
            IList<EnVCGrade> grades = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
            grades.Insert(0, new EnVCGrade() { Name = ServerHelper.CbShowAllStr });
            GradeCb.DataSource = grades;

            // No grade is chosen yet, so the squad box holds only the show-all entry;
            // GradeCb_SelectionChangeCommitted replaces this list later.
            List<EnVCSquad> squads = new List<EnVCSquad>();
            squads.Add(new EnVCSquad() { Name = ServerHelper.CbShowAllStr });
            SquadCb.DataSource = squads;

            IList<EnVCSubject> subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
            subjects.Insert(0, new EnVCSubject() { Name = ServerHelper.CbShowAllStr });
            SubjectCb.DataSource = subjects;
        }
        #endregion

        #region 事件相应
        private void GradeCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            EnVCGrade enVCGrade = GradeCb.SelectedItem as EnVCGrade;
            // A missing item or the show-all entry (AutoId 0) both count as no grade.
            enVCGrade = (enVCGrade != null && enVCGrade.AutoId != 0) ? enVCGrade : null;

            // With no grade the squad box goes back to a single show-all entry; otherwise it lists
            // only that grade's squads after a show-all entry, so a squad from another grade
            // cannot stay selected.
            if (enVCGrade == null)
            {
                List<EnVCSquad> enVCSquads = new List<EnVCSquad>();
                enVCSquads.Add(new EnVCSquad() { Name = ServerHelper.CbShowAllStr });
                SquadCb.DataSource = enVCSquads;
            }
            else
            {
                IList<EnVCSquad> squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GetDataProvider().ListSquad(enVCGrade.AutoId);
                squads.Insert(0, new EnVCSquad() { Name = ServerHelper.CbShowAllStr });
                SquadCb.DataSource = squads;
            }

            // Replacing SquadCb.DataSource above can already have rebuilt the grids through
            // SquadCb_SelectedIndexChanged; this call rebuilds once more with the final state.
            BindData(null);
        }

        private void SubjectCb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The designer routes both this box's and SquadCb's SelectionChangeCommitted here.
            BindData(null);
        }
        private void SquadCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on any index change, including those caused by replacing the data source, so
            // programmatic squad list changes also rebuild both grids.
            BindData(null);
        }
        #endregion

        #region 事件相应（标准数据）
        /// <summary>
        /// 绑定操作按钮的状态
        /// </summary>
        private void BindButtonState()
        {
            // Only edit, delete, set teacher and set classroom depend on a selection; add, batch
            // add, batch resource and the import/export menu stay as they are.
            bool enableItem = GradeStandardGridViewBind.HasSelected;

            EditGradeStandardTs.Enabled = enableItem;
            DeleteGradeStandardTs.Enabled = enableItem;
            SltTeacherTs.Enabled = enableItem;
            SltClassroomTs.Enabled = enableItem;
        }
        private void GradeStandardGrid_SelectionChanged(object sender, EventArgs e)
        {
            BindButtonState();
        }

        private void GradeStandardGrid_DoubleClick(object sender, EventArgs e)
        {
        }
        #endregion

        #region 事件相应（特殊数据）
        /// <summary>
        /// 加载特殊数据
        /// </summary>
        void LoadSpecialData()
        {
            // Ids of the rows the second grid shows now, in display order, so a reload keeps that
            // order.
            List<long> curGradeIds = new List<long>();
            if (GradeSpecialGridViewBind.DataSource != null)
            {
                ///当前数据源里的班级
                foreach (ViewLesson item in GradeSpecialGridViewBind.DataSource)
                {
                    curGradeIds.Add(item.Value.AutoId);
                }
            }


            IEnumerable<EnVCLesson> finalList = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical();
            // Only lessons whose CombinedKind is Standard or MultiResource reach this grid.
            finalList = finalList.Where(kk => kk.CombinedKind == LessonCombinedKind.Standard || kk.CombinedKind == LessonCombinedKind.MultiResource);

            List<ViewLesson> finalViewList = new List<ViewLesson>();

            ///重新生成已有班级的项，主要是处理班级名变更的情况
            foreach (long ng in curGradeIds)
            {
                // Each id already shown is rebuilt from the fresh entity so changed names appear;
                // ids missing from the new query are dropped. Example: shown 7, 3 and query
                // returns 3, 9, 7 gives rows 7, 3, 9.
                EnVCLesson tmp = finalList.FirstOrDefault(kk => kk.AutoId == ng);
                if (tmp != null) finalViewList.Add(ViewBuilder.BuilderViewLesson(tmp, null, 0));
            }
            ///处理新添加进来的班级
            foreach (EnVCLesson item in finalList)
            {
                // Lessons not shown before are appended in query order.
                if (!curGradeIds.Contains(item.AutoId))
                {
                    finalViewList.Add(ViewBuilder.BuilderViewLesson(item, null, 0));
                    list2s.Add(ViewBuilder.BuilderViewLesson(item, null, 0));
                }
            }
            // The grid receives a copy of the built list.
            GradeSpecialGridViewBind.Binding(finalViewList.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "\\管理——班级——班级管理—第3步");
        }
        #endregion

        #region 外部调用
        /// <summary>
        /// 绑定数数据
        /// </summary>
        private void BindData(EnVCLesson enVCLesson)
        {
            // The second grid reloads on every BindData call, so each filter change and each
            // first-tab action refreshes it too.
            LoadSpecialData();
            ///标准行政班数据
            List<long> curGradeIds = new List<long>();
            if (GradeStandardGridViewBind.DataSource != null)
            {
                ///当前数据源里的班级
                foreach (ViewLesson item in GradeStandardGridViewBind.DataSource)
                {
                    // Rows whose grade name is the literal "已弃用班级" are left out of the kept order;
                    // if they still match the filters they are placed after the kept rows, subject
                    // to the check further down.
                    if (item.GradeName != "已弃用班级") curGradeIds.Add(item.Value.AutoId);
                }
            }
            EnVCGrade enVCGrade = GradeCb.SelectedItem as EnVCGrade;
            EnVCSubject enVCSubject = SubjectCb.SelectedItem as EnVCSubject;
            // A subject with AutoId 0 means no subject filter.
            enVCSubject = (enVCSubject != null && enVCSubject.AutoId != 0) ? enVCSubject : null;

            HashSet20<long> squadIds = null;
            EnVCSquad squad = SquadCb.SelectedItem as EnVCSquad;
            // A chosen squad wins; otherwise a chosen grade expands to all its squads; with
            // neither, squadIds stays null and no squad filter applies. Example: a grade with
            // squads 11 and 12 and the squad box on show-all keeps only lessons whose Squad1Id is
            // 11 or 12.
            if (squad != null && squad.AutoId != 0)
            {
                squadIds = new HashSet20<long>() { squad.AutoId };
            }
            else
            {
                squadIds = (enVCGrade == null || enVCGrade.AutoId == 0) ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad(enVCGrade.AutoId).Select(kk=>kk.AutoId).ToHashSet();
            }

            IEnumerable<EnVCLesson> enVCLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_GradeLesson();
            // A lesson must pass both filters; Where is deferred, so this filter runs again on
            // each enumeration below, including each FirstOrDefault per kept id.
            enVCLessons = enVCLessons.Where(lesson => (squadIds == null || squadIds.Contains(lesson.Squad1Id)) && (enVCSubject == null || lesson.Subject1Id == enVCSubject.AutoId));

            List<ViewLesson> finalViewList = new List<ViewLesson>();
            ///重新生成已有班级的项，主要是处理班级名变更的情况
            foreach (long ng in curGradeIds)
            {
                EnVCLesson tmp = enVCLessons.FirstOrDefault(kk => kk.AutoId == ng);
                // Kept rows keep their position whatever their CombinedKind, because only newly
                // added rows face the check below.
                if (tmp != null) finalViewList.Add(ViewBuilder.BuilderViewLesson(tmp,null,0));
            }
            ///处理新添加进来的班级
            foreach (EnVCLesson item in enVCLessons)
            {
                // New rows whose built view reports CombinedKind "平行班" are left out; the view is
                // built once for the check and again for the row.
                if (!curGradeIds.Contains(item.AutoId) && ViewBuilder.BuilderViewLesson(item, null, 0).CombinedKind != "平行班")
                {                    
                    finalViewList.Add(ViewBuilder.BuilderViewLesson(item, null, 0));
                }
            }

            // Looked up before rebinding so the row for the passed lesson can be made current
            // after the rebuild; with null or no match nothing is reselected.
            ViewLesson curLesson = enVCLesson == null ? null : finalViewList.FirstOrDefault(viewLesson => viewLesson.Value.AutoId == enVCLesson.AutoId);
            GradeStandardGridViewBind.Binding(finalViewList.ToList(), VC4WinFmApp.SolutionEngine.Solution.Name + "\\课时——标准数据");

            if (curLesson != null) GradeStandardGridViewBind.Current = curLesson;

            // With no grade the count label is cleared. Otherwise it sums LessonActCount over all
            // grade lessons of that grade, ignoring the squad and subject filters; lessons of 5, 4
            // and 2 give the grade name, the label text and 11.
            if (enVCGrade == null || enVCGrade.AutoId == 0)
            {
                GradeStandardCountLab.Text = null;
            }
            else
            {
                int gradeLessonLength = 0;
                foreach (EnVCGradeLesson gradeLesson in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(enVCGrade)) gradeLessonLength += gradeLesson.LessonActCount;
                GradeStandardCountLab.Text = enVCGrade.Name + "年级课时数统计：" + gradeLessonLength;
            }
        }
        #endregion

        #region 标准行政班 点击行政班操作按钮
        /// <summary>
        /// 添加行政班
        /// </summary>
        private void AddGradeStandardTs_Click(object sender, EventArgs e)
        {
            EnVCGrade grade = GradeCb.SelectedItem as EnVCGrade;
            // The show-all entry reaches the dialog as null.
            grade = (grade != null && grade.AutoId != 0) ? grade : null;

            GradeLessonEditFm fm = new GradeLessonEditFm();
            fm.Grade = grade;
            fm.StartPosition = FormStartPosition.CenterParent;
            fm.ShowDialog();
            // The dialog result is not checked; the grids are rebuilt after every close.
            BindData(null);
            BindButtonState();

        }

        private void AddSomeGradeStandardTs_Click(object sender, EventArgs e)
        {
            EnVCGrade grade = GradeCb.SelectedItem as EnVCGrade;
            // Same grade handling as single add, passed through SetGrade.
            grade = (grade != null && grade.AutoId != 0) ? grade : null;

            GradeLessonAddSomeFm fm = new GradeLessonAddSomeFm();
            fm.SetGrade(grade);
            fm.StartPosition = FormStartPosition.CenterParent;
            fm.ShowDialog();
            BindData(null);
            BindButtonState();

        }
        /// <summary>
        /// 修改行政班
        /// </summary>
        private void EditGradeStandardTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeStandardGridViewBind.Current;
            if (viewLesson == null) return;
            // The grid row holds an EnVCLesson; its GradeLessonId loads the grade lesson that the
            // dialog edits.
            EnVCGradeLesson gradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(viewLesson.Value.GradeLessonId);

            GradeLessonEditFm fm = new GradeLessonEditFm();
            fm.OldLesson = gradeLesson;
            fm.StartPosition = FormStartPosition.CenterParent;
            fm.ShowDialog();
            BindData(null);
            BindButtonState();

        }

        /// <summary>
        /// 删除行政班
        /// </summary>
        private void DeleteGradeStandardTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeStandardGridViewBind.Current;
            if (viewLesson == null) return;
            EnVCGradeLesson enVCGradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(viewLesson.Value.GradeLessonId);

            // Confirmation is asked only when the lesson's grade has at least one squad; with
            // none, deletion goes ahead without a prompt.
            IList<EnVCSquad> squads = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSquad(enVCGradeLesson.GradeId);
            if (squads.Count > 0)
            {
                if (!VC4WinFmApp.Confirm($"删除年级【{viewLesson.GradeName}】\\科目【{viewLesson.SubjectNames}" + VC4WinFmApp.ProgrameConfirmStr))
                {
                    return;
                }
            }

            // On failure the reason is shown; the grids are rebuilt either way.
            KeyText<bool> rslt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeLesson(enVCGradeLesson);
            if (!rslt.Key) ExUI.ShowErrInfo("删除年级课时信息失败，原因：" + rslt.Text);
            BindData(null);
            BindButtonState();
        }

        /// <summary>
        /// 导出模板
        /// </summary>
        private void GradeStandardExportTemplateTs_Click(object sender, EventArgs e)
        {
            string ProductName = AgencyInfo.ProductName;

            // Dots become underscores, so a product name "X.Y" suggests "X_Y_标准班课时导入模板.xlsx"; an
            // empty name leaves only the fixed suffix.
            if (!string.IsNullOrEmpty(ProductName)) ProductName = ProductName.Replace('.', '_');

            string fileName = ExFileDialog.GetSaveFileName("保存普通标准班级课时数据模板", ProductName + "_标准班课时导入模板.xlsx", VC4WinFmApp.Path_DataTemplate);

            // Nothing is written when the dialog returns no file name.
            if (!string.IsNullOrEmpty(fileName))
            {
                KeyText<bool> ktRslt = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpGradeLesson>(fileName);
                if (ktRslt.Key) ExUI.ShowInfo("数据模板已导出到文件\r\n" + fileName);
                else ExUI.ShowErrInfo("数据模板导出失败，原因：" + ktRslt.Text);
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        private void GradeStandardExportTs_Click(object sender, EventArgs e)
        {
            // The joined text always contains the underscore, so the check below always passes and
            // the replacement always runs.
            string ProductName = AgencyInfo.ProductName + "_" + VC4WinFmApp.SolutionEngine.Solution.Name;

            if (!string.IsNullOrEmpty(ProductName)) ProductName = ProductName.Replace('.', '_');

            string fileName = ExFileDialog.GetSaveFileName("保存普通班级课时数据", ProductName + "_标准班课时数据.xls", VC4WinFmApp.Path_DataExport);

            if (!string.IsNullOrEmpty(fileName))
            {
                // Export follows the grade and subject boxes but not the squad box; show-all grade
                // or subject is passed on as null.
                EnVCGrade grade = GradeCb.SelectedItem as EnVCGrade;
                grade = (grade != null && grade.AutoId != 0) ? grade : null;

                EnVCSubject subject = SubjectCb.SelectedItem as EnVCSubject;
                subject = (subject != null && subject.AutoId != 0) ? subject : null;

                List<EtpGradeLesson> tmps = new List<EtpGradeLesson>();
                foreach (EnVCGradeLesson bigTmp in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson_Sort(grade))
                {
                    if (subject == null || bigTmp.SubjectId == subject.AutoId)
                    {
                        ViewGradeLesson tmp = new ViewGradeLesson(bigTmp);

                        // Exported rows use EtpGradeLesson, the same type the template and import
                        // use, with names taken from ViewGradeLesson.
                        EtpGradeLesson etpTmp = new EtpGradeLesson()
                        {
                            DblLessonActCount = tmp.DblLessonActCount,
                            GradeName = tmp.GradeName,
                            LessonActCount = tmp.LessonActCount,
                            SubjectName = tmp.SubjectName
                        };

                        tmps.Add(etpTmp);
                    }
                }

                KeyText<bool> ktRslt = VCClientAppCommon.ExcelImportExport.ExportPlane(fileName, tmps, true);
                if (ktRslt.Key) ExUI.ShowInfo("数据已导出到【" + fileName);
                else ExUI.ShowErrInfo("数据导出失败，原因：" + ktRslt.Text);
            }
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        private void GradeStandardImportTs_Click(object sender, EventArgs e)
        {
            string fileName = ExFileDialog.GetOpenFileName("打开文件，导入普通班级课时数据", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(fileName))
            {
                KeyText<IList<EtpGradeLesson>> ktRslt = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpGradeLesson>(fileName);

                // A null list means the file could not be read; an empty list is reported
                // separately below.
                if (ktRslt.Key == null)
                {
                    ExUI.ShowErrInfo("数据导入失败，原因：" + ktRslt.Text);
                    return;
                }

                if (ktRslt.Key.Count == 0)
                {
                    ExUI.ShowErrInfo("数据导入失败，原因：文件中没有任何数据！");
                    return;
                }

                IList<EtpGradeLesson> tmps = ktRslt.Key;
                foreach(EtpGradeLesson tmp in tmps)
                {
                    // Names are trimmed in place before the checks below, so padded names still
                    // match.
                    tmp.GradeName = tmp.GradeName.SafeTrim();
                    tmp.SubjectName = tmp.SubjectName.SafeTrim();
                }

                int okCount = 0;
                List<EnVCGradeLesson> enGradeLessons = new List<EnVCGradeLesson>();

                foreach (EtpGradeLesson tmp in tmps)
                {
                    // A row is skipped when either name is empty, LessonActCount is outside 1 to
                    // 60, or it is less than twice DblLessonActCount. Example: 5 hours with 3
                    // doubles needs 6 and is skipped; 6 with 3 passes.
                    if (string.IsNullOrEmpty(tmp.GradeName) || string.IsNullOrEmpty(tmp.SubjectName) || tmp.LessonActCount <= 0 || tmp.LessonActCount > 60 || tmp.LessonActCount < tmp.DblLessonActCount * 2) continue;

                    EnVCGrade grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(tmp.GradeName);
                    EnVCSubject subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(tmp.SubjectName);

                    // Rows whose grade or subject name matches nothing are skipped silently and
                    // not counted.
                    if (grade != null && subject != null)
                    {
                        EnVCGradeLesson enGradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(grade, subject);

                        // New pairs are only queued; the lookup runs before the queue is saved, so
                        // two rows for the same new grade and subject are both queued.
                        if (enGradeLesson == null)
                        {
                            EnVCGradeLesson enVCGradeLesson = new EnVCGradeLesson()
                            {
                                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                                GradeId = grade.AutoId,
                                SubjectId = subject.AutoId,
                                LessonActCount = tmp.LessonActCount,
                                DblLessonActCount = tmp.DblLessonActCount,
                            };
                            enGradeLessons.Add(enVCGradeLesson);
                            okCount++;
                        }
                        else
                        {//更新
                            // An existing lesson is saved at once only when a count differs.
                            // Example: stored 5/1 and file 5/1 is skipped and not counted; file
                            // 6/2 is modified and counted.
                            if (enGradeLesson.LessonActCount != tmp.LessonActCount || enGradeLesson.DblLessonActCount != tmp.DblLessonActCount)
                            {
                                enGradeLesson.LessonActCount = tmp.LessonActCount;
                                enGradeLesson.DblLessonActCount = tmp.DblLessonActCount;
                                VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(enGradeLesson);
                                okCount++;
                            }
                        }
                    }
                }
                // All queued new grade lessons are saved in one call after the loop.
                if (enGradeLessons.Count > 0) VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(enGradeLessons);

                // The count covers both added and modified lessons.
                ExUI.ShowInfo("批量导入完成，成功" + okCount);
                BindData(null);
                BindButtonState();
            }
        }

        /// <summary>
        /// 批量设置资源
        /// </summary>
        private void GradeStandardSetResourceTs_Click(object sender, EventArgs e)
        {
            // The dialog gets none of the current filters; the grids are rebuilt once it closes.
            GradeLessonSetResourceFm fm = new GradeLessonSetResourceFm();
            fm.ShowDialog();
            BindData(null);
            BindButtonState();

        }
        #endregion

        #region 标准行政班 点击其它资源操作按钮
        /// <summary>
        /// 设置选定行政班的包班主任
        /// </summary>
        private void SltTeacherTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null) return;

            // The current row's lesson sets the selector's starting state and is made current
            // again after the rebuild.
            EnVCLesson enVCLesson = GradeStandardGridViewBind.Current.Value;

            // A placeholder teacher is passed only when the current lesson already has one
            // (Teacher1Id above 0); the subject object carries only that lesson's subject id.
            EnVCTeacher enVCTeacher = enVCLesson.Teacher1Id > 0 ? new EnVCTeacher() : null;
            EnVCSubject Subject = new EnVCSubject() { AutoId = enVCLesson.Subject1Id };

            KeyValue<bool, EnVCTeacher> selectValue = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, Subject, enVCTeacher, true);

            // A null result or a false Key leaves everything unchanged.
            if (selectValue != null && selectValue.Key)
            {
                List<EnVCLesson> enVCLessons = new List<EnVCLesson>();
                // Applies to every selected row, not just the current one; each lesson is cloned
                // and the clone gets the new Teacher1Id, with 0 when no teacher was chosen.
                foreach (ViewLesson viewLesson in GradeStandardGridViewBind.SelectedObjects)
                {
                    EnVCLesson enVCLesson2 = viewLesson.Value.Clone();
                    enVCLesson2.Teacher1Id = selectValue.Value == null ? 0 : selectValue.Value.AutoId;
                    enVCLessons.Add(enVCLesson2);
                }
                // One call sends the whole batch, then BindData makes the original current row
                // current again.
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(enVCLessons);
                BindData(enVCLesson);
            }
        }

        /// <summary>
        /// 设置选定班级的课室
        /// </summary>
        private void SltClassroomTs_Click(object sender, EventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null) return;

            EnVCLesson enVCLesson = GradeStandardGridViewBind.Current.Value;

            // Same pattern as the teacher action, for Classroom1Id and with no subject passed.
            EnVCClassroom enVCClassroom = enVCLesson.Classroom1Id > 0 ? new EnVCClassroom() : null;

            KeyValue<bool, EnVCClassroom> selectValue = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, enVCClassroom, true);

            if (selectValue != null && selectValue.Key)
            {
                List<EnVCLesson> enVCLessons = new List<EnVCLesson>();
                foreach (ViewLesson viewLesson in GradeStandardGridViewBind.SelectedObjects)
                {
                    EnVCLesson enVCLesson2 = viewLesson.Value.Clone();
                    enVCLesson2.Classroom1Id = selectValue.Value == null ? 0 : selectValue.Value.AutoId;
                    enVCLessons.Add(enVCLesson2);
                }
                // One batch call, then the original current row is reselected.
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(enVCLessons);
                BindData(enVCLesson);
            }
        }

        private void GradeStandardGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (GradeStandardGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeStandardGridViewBind.Current;
            // A negative ColumnIndex means the row header was clicked, which does nothing.
            if (viewLesson == null || e.ColumnIndex < 0) return;
            DataGridViewColumn cell = GradeStandardGrid.Columns[e.ColumnIndex];
            // The column is chosen by DataPropertyName: teacher and classroom columns open their
            // selectors, any other column opens the edit dialog through its button.
            if (cell.DataPropertyName == "包班主任姓名") { SltTeacherTs.ControlClick(); return; }
            if (cell.DataPropertyName == "课室名称") { SltClassroomTs.ControlClick(); return; }
            EditGradeStandardTs.ControlClick();
        }

        #endregion

        #region 特殊的班级 点击按钮事件
        /// <summary>
        /// 新增
        /// </summary>
        private void AddSquadLessonTs_Click(object sender, EventArgs e)
        {
            LessonEditFm_Standard fm = new LessonEditFm_Standard();
            fm.StartPosition = FormStartPosition.CenterParent;
            fm.ShowDialog();

            // BindData already calls LoadSpecialData, so the second grid loads twice here.
            BindData(null);
            LoadSpecialData();
            BindButtonState();

        }

        /// <summary>
        /// 编辑
        /// </summary>
        private void EditSquadLessonTs_Click(object sender, EventArgs e)
        {
            if (GradeSpecialGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeSpecialGridViewBind.Current;

            if (viewLesson != null)
            {

                LessonEditFm_Standard fm = new LessonEditFm_Standard();
                // The dialog starts from the selected lesson.
                fm.SetInitialLesson(viewLesson.Value);
                fm.StartPosition = FormStartPosition.CenterParent;
                fm.ShowDialog();

                BindData(null);
                LoadSpecialData();
                BindButtonState();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteSquadLessonTs_Click(object sender, EventArgs e)
        {
            if (GradeSpecialGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeSpecialGridViewBind.Current;

            // Deletion needs a confirmation naming the lesson's squads and subjects.
            if (viewLesson != null && VC4WinFmApp.Confirm($"删除班级【{viewLesson.SquadNames}】\\科目【{viewLesson.SubjectNames}" + VC4WinFmApp.ProgrameConfirmStr))
            {
                KeyText<bool> rslt = VC4WinFmApp.SolutionEngine.LessonMng.DeleteLesson(viewLesson.Value);
                if (!rslt.Key) ExUI.ShowErrInfo("删除班级课时信息失败，原因：" + rslt.Text);
                // Only the second grid reloads; the first grid keeps its rows until the next
                // BindData.
                LoadSpecialData();
                BindButtonState();
            }
        }

        private void GradeSpecialGrid_DoubleClick(object sender, EventArgs e)
        {
        }

        private void GradeSpecialGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (GradeSpecialGridViewBind.Current == null) return;

            ViewLesson viewLesson = GradeSpecialGridViewBind.Current;
            if (viewLesson == null || e.ColumnIndex < 0) return;
            DataGridViewColumn cell = GradeSpecialGrid.Columns[e.ColumnIndex];
            // Unlike the first grid, teacher and classroom cells here change only the clicked
            // row's lesson, not every selected row.
            if (cell.DataPropertyName == "包班主任姓名") { SltSpecialTeacher(viewLesson.Value); return; }
            if (cell.DataPropertyName == "课室名称") { SltSpecialClassroom(viewLesson.Value); return; }
            EditSquadLessonTs.ControlClick();
        }

        private void SltSpecialTeacher(EnVCLesson enVCLesson)
        {
            // Single-lesson form of the first grid's teacher action; a null or false result
            // changes nothing, and only the second grid reloads, with no row reselected.
            EnVCTeacher enVCTeacher = enVCLesson.Teacher1Id > 0 ? new EnVCTeacher() : null;
            KeyValue<bool, EnVCTeacher> selectValue = EntitySelectors.SelectTeacher(null, EntityTreeTarget.LessonEdit, new EnVCSubject() { AutoId = enVCLesson.Subject1Id }, enVCTeacher, true);
            if (selectValue == null || !selectValue.Key) return;
            EnVCLesson enVCLesson2 = enVCLesson.Clone();
            enVCLesson2.Teacher1Id = selectValue.Value == null ? 0 : selectValue.Value.AutoId;
            VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(new List<EnVCLesson>() { enVCLesson2 });
            LoadSpecialData();
        }

        private void SltSpecialClassroom(EnVCLesson enVCLesson)
        {
            // Single-lesson form of the first grid's classroom action; 0 clears the classroom,
            // then only the second grid reloads.
            EnVCClassroom enVCClassroom = enVCLesson.Classroom1Id > 0 ? new EnVCClassroom() : null;
            KeyValue<bool, EnVCClassroom> selectValue = EntitySelectors.SelectClassroom(null, EntityTreeTarget.LessonEdit, enVCClassroom, true);
            if (selectValue == null || !selectValue.Key) return;
            EnVCLesson enVCLesson2 = enVCLesson.Clone();
            enVCLesson2.Classroom1Id = selectValue.Value == null ? 0 : selectValue.Value.AutoId;
            VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(new List<EnVCLesson>() { enVCLesson2 });
            LoadSpecialData();
        }


        #endregion      

        private void Step2_LessonMng_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every FormClosing event; e.Cancel is never set here, so this handler never
            // blocks closing.
            VC4WinFmApp.TrySynchronizationClientModule();
        }
    }
}
