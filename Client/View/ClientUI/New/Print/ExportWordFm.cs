/*
 * Lets the user pick a Word template and an output path, then exports timetables for the entities
 * in Entitys through a TimetableExporter method chosen by EntityType: teachers, classes or
 * teaching locations. Nothing here sets config or EntityType, and Entitys starts empty, so the
 * code that creates the form fills these public fields. Each file-picker click rechecks whether
 * the two export buttons are enabled. Both buttons trim the paths and call ExportWord; one shows a
 * message with the result, the other opens the written file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace View.ClientUI.New.Print
{
    public partial class ExportWordFm : Form
    {
        /// <summary>
        /// Passed unchanged to whichever exporter method ExportWord picks.
        /// </summary>
        public VcViewConfigItem config = null;
        public TreeTypeEnum EntityType;
        /// <summary>
        /// Must hold at least one item before InitBtnStatus enables the export buttons.
        /// </summary>
        public IList<EntityIdf> Entitys = new List<EntityIdf>();
        public ExportWordFm()
        {
            InitializeComponent();
        }

        private void TemplateFileNameBtn_Click(object sender, EventArgs e)
        {
            string t = ExFileDialog.GetOpenFileName("导出的Word模板文件|*.doc;*.docx", "", "");
            // An empty dialog result leaves the current path in the text box.
            if (!string.IsNullOrEmpty(t))
                TemplateFileNameTb.Text = t;
            InitBtnStatus();
        }

        private void ExportFileNameBtn_Click(object sender, EventArgs e)
        {
            string sname = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name;
            // Dots become underscores in the default name, so a solution "A.B" exported by class
            // suggests "A_B_课表（按班级）.doc".
            if (!string.IsNullOrEmpty(sname))
                sname = sname.Replace('.', '_');
            string t = ExFileDialog.GetSaveFileName("导出的Word模板文件|*.doc;*.docx", sname + "_课表" + 
                (EntityType == TreeTypeEnum.班级 ? "（按班级）" : EntityType == TreeTypeEnum.教师 ? "（按教师）" : "") + ".doc",
                CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(t))
                ExportFileNameTb.Text = t;
            InitBtnStatus();
        }

        private void InitBtnStatus()
        {
            // Paths made only of spaces count as empty because of Trim.
            bool b = (!string.IsNullOrEmpty(TemplateFileNameTb.Text.Trim()) && !string.IsNullOrEmpty(ExportFileNameTb.Text.Trim()) && Entitys.Count > 0);
            this.BuildBtn.Enabled = b;
            this.BuildAndOpenBtn.Enabled = b;
        }

        private void BuildBtn_Click(object sender, EventArgs e)
        {
            string stemp = TemplateFileNameTb.Text.Trim();
            string sexp = ExportFileNameTb.Text.Trim();
            KeyText<bool> kt = ExportWord(stemp, sexp);
            if (kt.Key)
                ExUI.ShowInfo("成功导出课表到文件：" + sexp);
            else
                ExUI.ShowErrInfo("导出课表的时候出现错误");
        }

        private void BuildAndOpenBtn_Click(object sender, EventArgs e)
        {
            string stemp = TemplateFileNameTb.Text.Trim();
            string sexp = ExportFileNameTb.Text.Trim();
            KeyText<bool> kt = ExportWord(stemp, sexp);
            // Only the Key flag of the result is checked here.
            if (kt.Key)
                System.Diagnostics.Process.Start(sexp);
            else
                ExUI.ShowErrInfo("成功导出课表到文件：");
        }

        private KeyText<bool> ExportWord(string templatePath,string outputPath)
        {
            // A single entry with an empty V0 label carries every entity in Entitys.
            List<Values<string, IList<EntityIdf>>> list = new List<Values<string, IList<EntityIdf>>>
            {
                new Values<string, IList<EntityIdf>>
                {
                    V0 = "",
                    V1 = Entitys
                }
            };
            bool isEmpty = list.Count == 0;KeyText<bool> key = null;
			if (isEmpty)
			{
				key = new KeyText<bool>(false, "没有可参与导出的数据");
			}
			else if (this.EntityType == TreeTypeEnum.教师)
			{
				// The exporter takes the output path first and the template path second, the
				// reverse of ExportWord's own parameter order.
				key = new TimetableExporter(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine).ExportTeacherDocument(outputPath, templatePath, list,this.config);
			}
			else if (this.EntityType == TreeTypeEnum.班级)
			{
				key = new TimetableExporter(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine).ExportSquadDocument(outputPath, templatePath, list,this.config);
			}
            else if (this.EntityType == TreeTypeEnum.教学场所)
            {
                key = new TimetableExporter(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine).ExportClassroomDocument(outputPath, templatePath, list, this.config);
            }
            return key;
        }
    }
}
