/*
 * Builds a per-teacher summary from the current examination's subject acts and binds it to the
 * grid. The load handler creates the grid binding and fills it. The two sort links and the search
 * then read the binding's DataSource back, and export does the same, so none of them reloads data.
 * Which link's color is blue decides the sort order. The search steps through name matches,
 * starting after the selected row.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using Data.Exam;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;
using View.ClientUI.Class.ExamExport;

namespace View.ClientUI.New.Exam.QueryDetails
{
    public partial class TeacherExamStatisticsFm : Form
    {
        /// <summary>
        /// Created in the Load handler; every other handler reads its DataSource, so the handlers
        /// depend on Load having run first.
        /// </summary>
        IGridViewBind<TeacherExamStatistics> examTeacherStatisticssGridViewBind;
        public TeacherExamStatisticsFm()
        {
            InitializeComponent();
        }

        private void TeacherExamStatistics_Load(object sender, EventArgs e)
        {
            // The binding is created before LoadData because LoadStyle binds through it. With no
            // examination selected it stays empty.
            examTeacherStatisticssGridViewBind = new GridViewBind<TeacherExamStatistics>(dgvTeacherExamCount, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

            if (VC4WinFmApp.SolutionEngine.Examination != null)
                LoadData();
            else
            {
                // The form is disabled when no examination is selected, so the sort, search and
                // export controls cannot act on the empty binding.
                Enabled = false;
                ExUI.ShowErrInfo("未选中任何考试");
            }

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        void LoadData()
        {
            var list = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs();
            // Only teachers named in at least one act become rows, so no row ever has an ExamCount
            // of zero. Duplicate ids are harmless because the list is only used with Contains.
            var teacherids = list.SelectAny(item => item.TeacherIds).ToList();
            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng
                .ListTeacher(Data.Common.TeacherType.All).Where(item => teacherids.Contains(item.AutoId)).ToList();
            TeacherMsgHelper.InitTeacherSubject(teachers);
            TeacherMsgHelper.InitTeacherGroup(teachers);
            List<TeacherExamStatistics> result = new List<TeacherExamStatistics>();
            foreach (var teacher in teachers)
            {
                // This is a deferred query that is enumerated twice, once by Count and once by
                // Join. For example, a teacher in three acts gets 3 and three space-separated
                // segments, each built as screening-subject-squad-room.
                var reports = list.Where(item => item.TeacherIds.Contains(teacher.AutoId));
                result.Add(new TeacherExamStatistics()
                {
                    Teacher = teacher,
                    ExamCount = reports.Count(),
                    ExamDetails = string.Join(" ", reports.Select(item => "【" + item.ScreeningName + "-" + item.SubjectName + "-" + item.SquadName + "-" + item.RoomName).ToArray())
                });
            }
            LoadStyle(result);
        }

        void LoadStyle(List<TeacherExamStatistics> result)
        {
            // The subject link's color is the sort-mode flag. When it is blue, rows sort ascending
            // by subject and then teacher id. Otherwise they sort descending by group, id and
            // subject. The keys are joined strings, so they compare as text.
            if (linkSubject.LinkColor == Color.Blue)
                result = result.OrderBy(item => item.SubjectName + "_" + item.Teacher.AutoId).ToList();
            else
                result = result.OrderByDescending(item => item.TeacherGroup + "_" + item.Teacher.AutoId + "_" + item.SubjectName).ToList();

            examTeacherStatisticssGridViewBind.Binding(SequenceHelper.ReSequence(result));
        }

        private void linkGroup_Click(object sender, EventArgs e)
        {
            // The colors must change before LoadStyle runs, because LoadStyle reads them to choose
            // the order. The rows already bound are re-sorted without a reload.
            this.linkGroup.LinkColor = Color.Blue;
            this.linkSubject.LinkColor = Color.Black;
            LoadStyle(examTeacherStatisticssGridViewBind.DataSource.ToList());
        }

        private void linkSubject_Click(object sender, EventArgs e)
        {
            this.linkGroup.LinkColor = Color.Black;
            this.linkSubject.LinkColor = Color.Blue;
            LoadStyle(examTeacherStatisticssGridViewBind.DataSource.ToList());
        }

        private void btnSeach_Click(object sender, EventArgs e)
        {
            string text = txtName.Text;
            if (string.IsNullOrEmpty(text))
                return;
            // The search starts after the selected row, or after row 0 when nothing is selected.
            int index = 0;
            var current = examTeacherStatisticssGridViewBind.CurrentSelect;
            if (current != null)
                index = examTeacherStatisticssGridViewBind.DataSource.IndexOf(current);

            var results = examTeacherStatisticssGridViewBind.DataSource.Where(item =>
            {
                // A row matches on a case-insensitive substring of the name, or through
                // HzPyConvert when that converter exists.
                return item.TeacherName.ToLower().Contains(text.ToLower()) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(item.TeacherName, text, 1));
            }).ToList();

            if (results.Count == 0)
            {
                // When nothing matches, the selection is cleared.
                examTeacherStatisticssGridViewBind.Current = null;
                return;
            }

            // Example with matches at rows 2 and 5. If row 6 is selected, the last match (5) is
            // below 6, so the index resets and row 2 is chosen. If row 5 is selected, nothing lies
            // past 5, so the first row of the whole list is selected.
            var find = results.FindLast(item => true);
            int findindex = examTeacherStatisticssGridViewBind.DataSource.IndexOf(find);
            if (findindex < index)
                index = 0;
            var firstnext = results.FirstOrDefault(item => { return examTeacherStatisticssGridViewBind.DataSource.IndexOf(item) > index; });
            if (firstnext != null)
            {
                examTeacherStatisticssGridViewBind.Current = firstnext;
                return;
            }
            examTeacherStatisticssGridViewBind.Current = examTeacherStatisticssGridViewBind.DataSource.FirstOrDefault();
        }

        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.DesignMode || Ex.DesignMode)
                return;
            // Enter runs the same search, so repeated presses step through the matches.
            if (e.KeyChar == (char)13)//判断是否按下回车键
            {
                btnSeach_Click(null, null);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Dots in the solution name become underscores in the suggested file name.
            string solutionName = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(solutionName))
                solutionName = solutionName.Replace('.', '_');
            string path = ExFileDialog.GetSaveFileName("导出教师监考统计表", solutionName + "_教师监考统计表", VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(path))
            {

                var data = examTeacherStatisticssGridViewBind.DataSource;
                IExcelImportExport excel = new ExcelImportExportImpl();
                // The export writes the bound list in its current sort order. Key reports success,
                // and Text carries the failure message.
                KeyText<bool> result = excel.ExportPlane(path, data, true);
                if (result.Key)
                {
                    ExUI.ShowInfo("文件导出完毕：" + path);
                    return;
                }
                ExUI.ShowErrInfo("导出失败：" + result.Text);
            }
        }
    }
}
