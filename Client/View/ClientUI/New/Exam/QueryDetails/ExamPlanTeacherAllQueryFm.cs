/*
 * Builds a grid of exam duties with one row per teacher and one column per exam screening, and
 * exports or prints the same content. LoadData rebuilds everything from the exam data each time
 * the form loads or a display option changes. It stores the column headers and cell texts in
 * fields as well as in the grid. The Excel export and the print both read those fields, not the
 * grid, so they match whatever LoadData last built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Exam;
using Aspose.Cells;
using Data.Common;
using CalnoVia.MINEREX.Model;

namespace View.ClientUI.New.Exam.QueryDetails
{
    public partial class ExamPlanTeacherAllQueryFm : Form
    {
        /// <summary>
        /// Column header texts in grid order, one per screening; each is the screening name and
        /// time joined by a newline, which the export splits apart again.
        /// </summary>
        IList<string> Headers;
        IList<EnVCExamScreening> Screenings;
        /// <summary>
        /// One list per teacher; item 0 is the teacher name and the rest follow Headers, so a row
        /// has Headers.Count + 1 items.
        /// </summary>
        IList<List<string>> Rows;
        public ExamPlanTeacherAllQueryFm()
        {
            InitializeComponent();
        }

        private void ExamPlanTeacherAllQueryFm_Load(object sender, EventArgs e)
        {
            // Seller agencies can view the grid, but export and print stay disabled.
            if (CalnoVia.MINEREX.BizLogic.AgencyInfo.IsSeller)
            {
                this.btnExport.Enabled = false;
                this.btnPrint.Enabled = false;
            }

            LoadData();
        }

        private void LoadData()
        {
            // The counter never changes: column 1 is removed until only the designer's teacher
            // column at index 0 is left.
            for (int i = 1; i < dgvAllTeacher.Columns.Count; )
                dgvAllTeacher.Columns.RemoveAt(1);
            dgvAllTeacher.Rows.Clear();
            this.Rows = new List<List<string>>();
            this.Headers = new List<string>();
            this.Screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);
            // Screenings are grouped by exam time string, ordered by that key; the rows below walk
            // the same byTime order so every cell lines up with its column.
            var byTime = Screenings.GroupBy(item => item.ExamTimeStr).OrderBy(item => item.Key);
            int idx = 1;
            foreach (var item in byTime)
            {
                foreach (var screen in item.Value)
                {
                    dgvAllTeacher.Columns.Add(screen.Name + screen.AutoId, screen.Name + System.Environment.NewLine + screen.ScreeningTime);
                    this.Headers.Add(screen.Name + System.Environment.NewLine + screen.ScreeningTime);
                }
                // The group key becomes a header spanning that group's columns; with groups of 3
                // and 2 screenings, idx goes 1, 4, 6 and the spans cover columns 1 to 3 and 4 to
                // 5.
                dgvAllTeacher.AddSpanHeader(idx, item.Value.Count, item.Key);
                idx = idx + item.Value.Count;
            }
            foreach (DataGridViewColumn col in this.dgvAllTeacher.Columns)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.FillWeight = 10;
            }

            var list = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            var source = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs();
            // Only teachers whose id appears in at least one subject act get a row.
            var tid = source.SelectAny(item => item.TeacherIds).ToList();
            list = list.Where(item => tid.Contains(item.AutoId)).ToList();
            foreach (var teacher in list)
            {
                List<string> row = new List<string>();
                // In short-name mode a null ShortName falls back to the full name.
                row.Add(radTeacherFullName.Checked ? teacher.Name : teacher.ShortName ?? teacher.Name);
                foreach (var item in byTime)
                {
                    foreach (var screen in item.Value)
                    {
                        // If several acts match the teacher and screening, only the first is
                        // shown.
                        EnVCExamSubjectAct act = source.FirstOrDefault(a => a.TeacherIds.Contains(teacher.AutoId) && a.ScreeningId == screen.AutoId);
                        if (null != act)
                        {
                            List<string> ss = new List<string>();
                            if(cbSubject.Checked) ss.Add(act.SubjectName);
                            if (cbRoom.Checked) ss.Add(act.RoomName);
                            if (cbSquad.Checked) ss.Add(act.SquadName);
                            // The checked parts go on separate lines; with all three boxes cleared
                            // the cell is empty, the same as when there is no duty.
                            row.Add(string.Join(System.Environment.NewLine, ss.ToArray()));
                        }
                        else
                            row.Add(string.Empty);
                    }
                }
                this.Rows.Add(row);
                this.dgvAllTeacher.Rows.Add(row.ToArray());
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The default file name is solution and examination name with dots replaced by
            // underscores; the "-" keeps it from being empty.
            string name = VC4WinFmApp.SolutionEngine.Solution.Name + "-" + VC4WinFmApp.SolutionEngine.Examination.Name;
            if (!string.IsNullOrEmpty(name))
                name = name.Replace('.', '_');
            string fileName = ExFileDialog.GetSaveFileName("保存文件", name + ".xlsx", VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(fileName))
            {
                string sheetName = "老师考试安排";
                string newFileName = fileName;
                Workbook book = new Workbook();
                // Clearing first leaves the added sheet as the only worksheet in the book.
                book.Worksheets.Clear();
                int index = book.Worksheets.Add();
                Aspose.Cells.Worksheet sheet = book.Worksheets[index];
                sheet.Name = sheetName;
                sheet.Cells[0, 0].PutValue(VC4WinFmApp.SolutionEngine.Examination.Name + "-老师考试安排");
                sheet.Cells[0, 0].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[0, 0].Style.IsTextWrapped = true;
                sheet.Cells[0, 0].Style.Font.Name = "微软雅黑";
                sheet.Cells[0, 0].Style.Font.Size = 14;
                sheet.Cells[0, 0].Style.Font.IsBold = true;
                // The title row spans the teacher column plus one column per screening.
                sheet.Cells.Merge(0, 0, 1, (Screenings.Count + 1));
                sheet.Cells.SetRowHeight(0, 35);
                sheet.Cells[1, 0].PutValue("老师");
                sheet.Cells[1, 0].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[1, 0].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[1, 0].Style.IsTextWrapped = true;
                sheet.Cells[1, 0].Style.Font.Name = "微软雅黑";
                sheet.Cells[1, 0].Style.Font.Size = 11;
                sheet.Cells[1, 0].Style.Font.IsBold = true;
                // The teacher header fills column 0 across sheet rows 1 to 3, which hold the time
                // group, screening name and screening time.
                sheet.Cells.Merge(1, 0, 3, 1);
                sheet.Cells.SetRowHeight(1, 25);
                sheet.Cells.SetRowHeight(2, 20);
                sheet.Cells.SetRowHeight(3, 20);
                sheet.Cells.SetColumnWidth(0, 25);
                int cidx = 1, ridx = 1;
                cidx = 1;
                // Regrouped the same way LoadData grouped, so each merged time header sits above
                // its screening columns.
                foreach (var item in Screenings.GroupBy(i => i.ExamTimeStr).OrderBy(item => item.Key))
                {
                    sheet.Cells[ridx, cidx].PutValue(item.Key);
                    sheet.Cells[ridx, cidx].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx, cidx].Style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx, cidx].Style.IsTextWrapped = true;
                    sheet.Cells[ridx, cidx].Style.Font.Name = "微软雅黑";
                    sheet.Cells[ridx, cidx].Style.Font.Size = 11;
                    sheet.Cells[ridx, cidx].Style.Font.IsBold = true;
                    sheet.Cells.Merge(ridx, cidx, 1, item.Value.Count());
                    cidx = cidx + item.Value.Count();
                }
                ridx = 2; cidx = 1;
                foreach (var header in Headers)
                {
                    // Turns the stored "name newline time" header back into its two parts: hd[0]
                    // goes to row 2 and hd[1] to row 3.
                    var hd = header.Replace(System.Environment.NewLine, "*").Split('*');
                    sheet.Cells[ridx, cidx].PutValue(hd[0]);
                    sheet.Cells[ridx, cidx].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx, cidx].Style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx, cidx].Style.IsTextWrapped = true;
                    sheet.Cells[ridx, cidx].Style.Font.Name = "微软雅黑";
                    sheet.Cells[ridx, cidx].Style.Font.Size = 11;
                    sheet.Cells[ridx, cidx].Style.Font.IsBold = true;
                    sheet.Cells[ridx + 1, cidx].PutValue(hd[1]);
                    sheet.Cells[ridx + 1, cidx].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx + 1, cidx].Style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[ridx + 1, cidx].Style.IsTextWrapped = true;
                    sheet.Cells[ridx + 1, cidx].Style.Font.Name = "微软雅黑";
                    sheet.Cells[ridx + 1, cidx].Style.Font.Size = 11;
                    sheet.Cells[ridx + 1, cidx].Style.Font.IsBold = true;
                    cidx++;
                }
                // Teacher rows start at sheet row 4, under the three header rows.
                ridx = 4;
                foreach (var row in Rows)
                {
                    cidx = 0;
                    foreach (var cell in row)
                    {
                        sheet.Cells[ridx, cidx].PutValue(cell);
                        sheet.Cells[ridx, cidx].Style.IsTextWrapped = true;
                        sheet.Cells[ridx, cidx].Style.VerticalAlignment = TextAlignmentType.Center;
                        sheet.Cells[ridx, cidx].Style.HorizontalAlignment = TextAlignmentType.Center;
                        // Every filled column gets width 25, matching the width of column 0.
                        sheet.Cells.SetColumnWidth(cidx, 25);
                        cidx++;
                    }
                    sheet.Cells.SetRowHeight(ridx, 50);
                    ridx++;
                }
                // Only the save is guarded; a failure is reported with the exception message.
                try
                {
                    book.Save(newFileName);
                    ExUI.ShowInfo("导出完成：" + fileName);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("导出失败：" + ex.Message);
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Builds a DataTable from the cached Headers and Rows, so the print shows the same
            // choices as the grid.
            PrintDataTable print = new PrintDataTable();
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new List<DataColumn>() { new DataColumn("老师") }.ToArray());
            // Screenings of one name and time on different days share a header: a trailing space keeps
            // the column names apart, and the print trims it.
            foreach (string item in this.Headers)
            {
                string name = item;
                while (dt.Columns.Contains(name)) name += " ";
                dt.Columns.Add(name);
            }
            foreach (List<string> item in this.Rows)
            {
                dt.Rows.Add(item.ToArray());
            }
            print.YUnit = 60;
            print.Print(dt, "老师考试安排", true);
        }

        /// <summary>
        /// Shared by all three content checkboxes: each change rebuilds the grid with the new cell
        /// content.
        /// </summary>
        private void cbSquad_CheckedChanged(object sender, EventArgs e)
        {
            this.LoadData();
        }

        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// Switching either radio button changes radTeacherFullName.Checked, so this single handler
        /// rebuilds the grid with the other name form.
        /// </summary>
        private void radTeacherFullName_CheckedChanged_1(object sender, EventArgs e)
        {
            this.LoadData();
        }
    }
}
