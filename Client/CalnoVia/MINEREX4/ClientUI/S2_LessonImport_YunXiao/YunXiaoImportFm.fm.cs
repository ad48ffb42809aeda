/*
 * A dialog that loads a lesson sheet from a chosen file into a read-only grid and then imports
 * those rows into the current scheduling solution. Load builds the grid binding, and the other
 * handlers rely on it, so Load must run before them. The load button replaces the bound rows with
 * what the file yields. RefreshUI turns Import on only when rows are bound. Import can first save
 * a backup copy of the solution, then runs the base-data, lesson-arrangement and squad-teacher
 * steps in that order, with one progress window shared by all steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorsaRen.Framework;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;

using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Excel;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_YunXiao
{
    public partial class YunXiaoImportFm : Form
    {

        // 一个表格绑定对象, 用来将从 excel 文件读取的课程数据绑定到表格上.
        IGridViewBind<YunXiaoItem> _GradeLessonBind;


        /// <summary>
        /// Name derived from the last chosen path; it labels the grid binding and becomes part of
        /// the backup solution name.
        /// </summary>
        private string _FileName;



        public YunXiaoImportFm()
        {
            InitializeComponent();

        }



        private void YunXiaoImportFm_Load(object sender, EventArgs e)
        {
            // Every handler and RefreshUI uses _GradeLessonBind, so creating it here must come
            // before anything else touches the grid.
            _GradeLessonBind = new GridViewBind<YunXiaoItem>(LessonGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
            RefreshUI();
        }

        #region 加载文件事件
        private void LoadDataTs_Click(object sender, EventArgs e)
        {
            // 打开文件
            string fileName = ExFileDialog.GetOpenFileName("请指定班级数据文件", null, VC4WinFmApp.Path_DataImport);
            // A cancelled dialog returns here, so the rows already bound stay in place.
            if (string.IsNullOrEmpty(fileName)) return;

            // 加载文件
            _GradeLessonBind.Binding(null);
            _FileName = ExIO.GetNameFromFileName(fileName);

            // Key is null when reading fails, and Text then carries the reason.
            KeyText<IList<YunXiaoItem>> prop = LessonImportHelper.ReadSheetItems(fileName);

            // The grid was unbound just before the read, so a failed read leaves it empty and
            // RefreshUI disables Import.
            if (prop.Key == null)
            {
                ExUI.ShowErrInfo("导入设置数据失败. " + prop.Text);
                RefreshUI();
                return;
            }
            _GradeLessonBind.Binding(prop.Key, _FileName);
            RefreshUI();
        }
        #endregion
        // 刷新界面
        private void RefreshUI()
        {
            // For example, a file that yields zero rows binds an empty list, so Import stays
            // disabled.
            this.ImportBtn.Enabled = _GradeLessonBind.DataSource != null && _GradeLessonBind.DataSource.Count > 0;
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {

        }


        // 导出模板
        private void ExportTempletTs_Click(object sender, EventArgs e)
        {
            LessonImportHelper.CopyTemplateFile();
        }



        // 导入选中的数据
        private void ImportBtn_Click(object sender, EventArgs e)
        {

            // 首先备份一份排课体系
            if (BackupSlnCb.Enabled && BackupSlnCb.Checked)
            {
                DateTime now = DateTime.Now;
                // Solution "S1" with file "a" gives "S1_备份于<now.ToString()>_以导入a", where the time
                // uses the current culture's format.
                string newName = VC4WinFmApp.SolutionEngine.Solution.Name + "_备份于" + now.ToString() + "_以导入" + _FileName;
                KeyText<EnVCSolution> saveAsResult = VC4WinFmApp.SolutionEngine.SaveAs(newName);
                // A failed backup stops here, before any import step has changed the solution.
                if (saveAsResult.Key == null)
                {
                    ExUI.ShowErrInfo("排课体系保存失败: " + saveAsResult.Text);
                    return;
                }
            }

            // The progress window is shown modeless and its Progress is passed to each import
            // step; the finally block closes it on every exit, including early returns and
            // exceptions.
            ProgressFm fm = new ProgressFm();
            fm.Text = "数据导入，请稍后...";
            fm.Show();
            try
            {
                // 导入基础数据
                ImportDataContainerBaseData baseDataContainer = LessonImportHelper.BuildBaseDataContainer(_GradeLessonBind.DataSource);
                // The base-data step runs only when the container HasData; if it fails, the lesson
                // arrangement is never attempted.
                if (baseDataContainer.HasData)
                {
                    KeyText<bool> reuslt_bd = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportBaseData(baseDataContainer, fm.Progress);
                    if (!reuslt_bd.Key)
                    {
                        ExUI.ShowErrInfo("导入基础数据失败 : " + reuslt_bd.Text);
                        RefreshUI();
                        return;
                    }
                }

                // 导入课时安排
                ImportDataContainerLsnArrange lessonArrangeContainer = LessonImportHelper.BuildLessonImportContainer(_GradeLessonBind.DataSource);
                KeyText<bool> reuslt_la = VC4WinFmApp.SolutionEngine.GetSolutionImportMng().ImportLsnArrange(lessonArrangeContainer, fm.Progress);

                if (!reuslt_la.Key)
                {
                    RefreshUI();
                    ExUI.ShowErrInfo("导入年级课程表失败 : " + reuslt_la.Text);
                    return;
                }

                // 导入 班级-教师 数据
                IList<KeyValue<EnVCSquad, EnVCTeacher>> squadSubjTeaPairList = LessonImportHelper.BuildSquadTeacherLinks(_GradeLessonBind.DataSource);
                // Teacher links are optional: a null or empty list skips this step.
                if (squadSubjTeaPairList != null && squadSubjTeaPairList.Count > 0)
                    VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(squadSubjTeaPairList);
            }
            finally
            {
                fm.Close();
            }

            // Reached only when no step returned early; an exception skips this message after the
            // finally block closes the progress window.
            ExUI.ShowInfo("导入成功.");
            this.Close();
        }
    }



    #region 辅助类
    /// <summary>
    /// One grid row per squad and subject; GridBindColumn titles set the column headers.
    /// </summary>
    public class YunXiaoItem
    {

        #region 表格列

        [GridBindColumn(Title = "年级")]
        public string GradeName { get; set; }

        [GridBindColumn(Title = "班级")]
        public string SquadName { get; set; }
         
        [GridBindColumn(Title = "科目")]
        public string SubjectName { get; set; }

        [GridBindColumn(Title = "总课时")]
        public int ActCount { get; set; }

        [GridBindColumn(Title = "连堂次数")]
        public int DblActCount { get; set; }

        [GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                // Names are joined with commas, e.g. ["A","B"] gives "A,B"; a null list shows as
                // an empty cell.
                if (TeacherNameList != null)
                    return string.Join(",", TeacherNameList.ToArray());
                return null;
            }
        }




        public IList<string> TeacherNameList { get; set; }
        #endregion



        /// <summary> 获取此对象的副本
        /// </summary>
        public YunXiaoItem Clone()
        {
            // Shallow copy: the clone shares the same TeacherNameList with the original.
            return this.MemberwiseClone() as YunXiaoItem;
        }
    }
    #endregion
}
