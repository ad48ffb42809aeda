/*
 * Builds a table of exam rooms against exam screenings, and lets the user export it to an Excel
 * workbook or print it. LoadData fetches screenings, exam rooms and subject assignments from the
 * examination manager. It groups the screenings by exam time into spanned header bands and fills
 * one row per room, with one cell per screening. It also keeps the header texts and row strings in
 * Headers and Rows, which the export and print handlers read instead of the grid, so those
 * handlers rely on LoadData having run. The check boxes and the full or short name radios choose
 * what each cell shows, and any change rebuilds everything.
 */
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using Data.Exam;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;
using System;
using System.Collections.Generic;
namespace View.ClientUI.New.Exam.QueryDetails
{
    public partial class ExamPlanRoomAllQueryFm : Form
    {
        public ExamPlanRoomAllQueryFm()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Column header texts for the screenings, in grid order, each holding the name, a line
        /// break, then the screening time.
        /// </summary>
        IList<string> Headers;
        /// <summary>
        /// Screenings as last loaded; export uses their count to size the title merge and regroups
        /// them for the time bands.
        /// </summary>
        IList<EnVCExamScreening> Screenings;
        IList<EnVCExamSubject> Subjects; 

        /// <summary>
        /// One list per displayed room: the room name, then one cell text per screening, in the
        /// same order as Headers.
        /// </summary>
        IList<List<string>> Rows;
        private void ExamPlanRoomAllQueryFm_Load(object sender, EventArgs e)
        {
            // Seller agencies still see the grid but cannot export or print it.
            if (AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;

                btnPrint.Enabled = false;
            }
            LoadData();
        }
        private void LoadData()
        {
            // Removes index 1 until only the fixed room column remains; the counter never changes,
            // so the condition tracks the shrinking column count.
            for (int i = 1; i < dgvAllRoom.Columns.Count; i = i)
                dgvAllRoom.Columns.RemoveAt(1);
            dgvAllRoom.Rows.Clear();
            // Rows and Headers are replaced rather than cleared, so each reload starts from empty
            // lists.
            Rows = new List<List<string>>();
            Headers = new List<string>();

            Screenings = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Screenings(false);

            Subjects = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.Subjects();

            // The same grouped and ordered sequence is walked again when filling rows, so cell
            // positions line up with the columns added here.
            var dc = Screenings.GroupBy(item => item.ExamTimeStr).OrderBy(item => item.Key);
            // Column 0 holds the room names, so the first screening column is at index 1.
            int index = 1;
            foreach (var row in dc)
            {
                foreach (var item in row.Value)
                {
                    // The column name appends AutoId, so two screenings with the same name still
                    // get distinct columns; the header text puts the time on a second line.
                    dgvAllRoom.Columns.Add(item.Name + item.AutoId, item.Name + Environment.NewLine + item.ScreeningTime);
                    Headers.Add(item.Name + Environment.NewLine + item.ScreeningTime);
                }

                // Spans the group's time key across its columns; for example, groups of 2 and 3
                // screenings give a span at 1 covering 2 columns, then a span at 3 covering 3.
                dgvAllRoom.AddSpanHeader(index, row.Value.Count,row.Key);
                index += row.Value.Count;
            }
            // Gives every column, the room column included, the same fill weight, so all columns
            // share the width evenly.
            foreach (DataGridViewColumn col in dgvAllRoom.Columns)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                col.FillWeight = 10;
            }

            var rooms = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.ExamRooms(false);


            var subjectActs = VC4WinFmApp.SolutionEngine.BaseDataMng.ExaminationMng.SubjectActs();
            // Only rooms that appear in at least one subject assignment are listed.
            var roomid = subjectActs.Select(t => t.RoomId).ToList();
            rooms = rooms.Where(item => roomid.Contains(item.AutoId)).ToList();

            foreach (var room in rooms)
            {
                var strr = new List<string>();
                strr.Add(room.Name);
                foreach (var row in dc)
                {
                    foreach (var screen in row.Value)
                    {
                        // Only the first assignment for this room and screening is shown; a
                        // screening with no assignment gets an empty cell, so the row keeps one
                        // cell per column.
                        var act = subjectActs.FirstOrDefault(a => a.RoomId == room.AutoId && a.ScreeningId == screen.AutoId);
                        if (act != null)
                        {
                            var strl = new List<string>();
                            // Each checked part becomes its own line in the cell; with all three
                            // boxes unchecked, assigned cells come out empty too.
                            if (this.cbSubject.Checked) strl.Add(act.SubjectName);
                            if (this.cbSquad.Checked) strl.Add(act.SquadName);
                            if (this.cbTeacher.Checked) strl.Add(this.radTeacherFullName.Checked ? act.TeacherNames : act.TeacherShortNames);
                            strr.Add(string.Join(Environment.NewLine, strl.ToArray()));
                        }
                        else strr.Add(string.Empty);
                    }
                }
                Rows.Add(strr);
                // The same strings go into Rows for export and print, and into the grid for
                // display.
                dgvAllRoom.Rows.Add(strr.ToArray());
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string defaultFileName = VC4WinFmApp.SolutionEngine.Solution.Name + "_" + VC4WinFmApp.SolutionEngine.Examination.Name;
            // Dots become underscores, so the appended .xlsx is the only dot in the default name.
            if (!string.IsNullOrEmpty(defaultFileName)) defaultFileName = defaultFileName.Replace('.', '_');
            string saveFilePath = ExFileDialog.GetSaveFileName("Excel", defaultFileName + ".xlsx",
                VC4WinFmApp.Path_ScheduleOutput);
            // An empty path skips the export entirely.
            if (!string.IsNullOrEmpty(saveFilePath))
            {
                string worksheetName = "数据表";
                string defaultPath = saveFilePath;
                Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook();
                // Clears the default sheets, so the workbook holds just the one named sheet.
                workbook.Worksheets.Clear();
                Aspose.Cells.Worksheet worksheet = workbook.Worksheets[workbook.Worksheets.Add()];
                worksheet.Name = worksheetName;

                worksheet.Cells[0, 0].PutValue(VC4WinFmApp.SolutionEngine.Examination.Name + "安排表");
                worksheet.Cells[0, 0].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[0, 0].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[0, 0].Style.IsTextWrapped = true;
                //设置字体属性   
                worksheet.Cells[0, 0].Style.Font.Name = "微软雅黑";//文字字体
                worksheet.Cells[0, 0].Style.Font.Size = 14;//文字大小
                worksheet.Cells[0, 0].Style.Font.IsBold = true;//粗体
                // The title spans the room column plus one column per screening.
                worksheet.Cells.Merge(0, 0, 1, Screenings.Count + 1);
                worksheet.Cells.SetRowHeight(0, 35);



                worksheet.Cells[1, 0].PutValue("教室/时段");
                worksheet.Cells[1, 0].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[1, 0].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[1, 0].Style.IsTextWrapped = true;
                //设置字体属性   
                worksheet.Cells[1, 0].Style.Font.Name = "微软雅黑";//文字字体
                worksheet.Cells[1, 0].Style.Font.Size = 11;//文字大小
                worksheet.Cells[1, 0].Style.Font.IsBold = true;//粗体
                // The corner label covers rows 1 to 3 of column 0, matching the three header rows:
                // time band, screening name, screening time.
                worksheet.Cells.Merge(1, 0, 3, 1);

                worksheet.Cells.SetRowHeight(1, 25);
                worksheet.Cells.SetRowHeight(2, 20);
                worksheet.Cells.SetRowHeight(3, 20);
                worksheet.Cells.SetColumnWidth(0, 25);

                int y = 1;
                int x = 1;
                y = 1;
                // Row 1 repeats the grid's time bands from column 1, each merged across its
                // group's screening count.
                foreach (var row in Screenings.GroupBy(item => item.ExamTimeStr).OrderBy(item => item.Key))
                {
                    worksheet.Cells[x, y].PutValue(row.Key);
                    worksheet.Cells[x, y].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x, y].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x, y].Style.IsTextWrapped = true;
                    //设置字体属性   
                    worksheet.Cells[x, y].Style.Font.Name = "微软雅黑";//文字字体
                    worksheet.Cells[x, y].Style.Font.Size = 11;//文字大小
                    worksheet.Cells[x, y].Style.Font.IsBold = true;//粗体
                    worksheet.Cells.Merge(x, y, 1, row.Value.Count());
                    y += row.Value.Count();
                }
                x = 2;
                y = 1;
                foreach (var row in Headers)
                {
                    // Splits a header back into name and time at the line break LoadData inserted;
                    // the name goes to row 2 and the time to row 3.
                    var strs = row.Replace(Environment.NewLine, "*").Split('*');
                    worksheet.Cells[x, y].PutValue(strs[0]);
                    worksheet.Cells[x, y].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x, y].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x, y].Style.IsTextWrapped = true;
                    //设置字体属性   
                    worksheet.Cells[x, y].Style.Font.Name = "微软雅黑";//文字字体
                    worksheet.Cells[x, y].Style.Font.Size = 11;//文字大小
                    worksheet.Cells[x, y].Style.Font.IsBold = true;//粗体

                    worksheet.Cells[x + 1, y].PutValue(strs[1]);
                    worksheet.Cells[x + 1, y].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x + 1, y].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[x + 1, y].Style.IsTextWrapped = true;
                    //设置字体属性   
                    worksheet.Cells[x + 1, y].Style.Font.Name = "微软雅黑";//文字字体
                    worksheet.Cells[x + 1, y].Style.Font.Size = 11;//文字大小
                    worksheet.Cells[x + 1, y].Style.Font.IsBold = true;//粗体
                    y++;
                }

                // Room rows start at row 4, below the header rows, with the room name in column 0.
                x = 4;
                foreach (var row in Rows)
                {
                    y = 0;
                    foreach (var item in row)
                    {
                        worksheet.Cells[x, y].PutValue(item);
                        worksheet.Cells[x, y].Style.IsTextWrapped = true;
                        worksheet.Cells[x, y].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[x, y].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        //设置字体属性   
                        worksheet.Cells[x, y].Style.Font.Name = "微软雅黑";//文字字体
                        worksheet.Cells[x, y].Style.Font.Size = 11;//文字大小
                        // Sets the width of each column the row reaches, so every used column ends
                        // up 25 wide.
                        worksheet.Cells.SetColumnWidth(y, 25);
                        y++;
                    }
                    worksheet.Cells.SetRowHeight(x, 50);
                    x++;
                }
                // Save failures are reported with their message instead of propagating.
                try
                {
                    workbook.Save(defaultPath);
                    ExUI.ShowInfo("导出成功！文件已保存到：" + saveFilePath);
                }
                catch (Exception ies)
                {
                    ExUI.ShowErrInfo("导出失败！" + ies.Message);
                    return;
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintDataTable printclass = new PrintDataTable();
            DataTable dt = new DataTable();
            // The first column is for the room names; the screening columns follow in Headers
            // order, so each row's strings match by position.
            dt.Columns.AddRange(new List<DataColumn>() { new DataColumn("教室/时段") }.ToArray());
            // Screenings of one name and time on different days share a header: a trailing space keeps
            // the column names apart, and the print trims it.
            foreach (string item in Headers)
            {
                string name = item;
                while (dt.Columns.Contains(name)) name += " ";
                dt.Columns.Add(name);
            }

            foreach (var row in Rows)
            {
                // Each Rows entry has one value per column, with the room name first.
                dt.Rows.Add(row.ToArray());
            }
            printclass.YUnit = 60;
            printclass.Print(dt, "考场安排表", true);
        }

        private void dgvAllRoom_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Shared handler for the subject, squad and teacher check boxes; any toggle rebuilds the
        /// grid and the stored rows.
        /// </summary>
        private void cbSquad_CheckedChanged(object sender, EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// Only the full-name radio has this handler. The two radios share a panel, so switching
        /// either one changes this radio's state, and the table reloads once per switch.
        /// </summary>
        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            this.LoadData();
        }
    }
}
