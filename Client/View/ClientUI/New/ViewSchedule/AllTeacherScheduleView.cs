/*
 * Shows every teacher's weekly timetable in one grid and can export it to an .xls workbook. There
 * are two layouts. In style 1 each teacher is a row and each day's periods are columns. In style 2
 * each day and period is a row and each teacher is a column. ReadLoadData rebuilds the grid
 * through LoadStyle1 or LoadStyle2, which fill the static Headers, Rows and public-course maps;
 * the static OutExcel then reads that shared state, so an export always reflects the grid as it
 * was last built. Each option checkbox or radio button saves its state to the user config and
 * rebuilds the grid.
 */
using System;
using CalnoVia.MINEREX.Model;
using System.Collections.Generic;
using TorsaRen.Extend;
using System.Windows.Forms;
using View.ClientUI.New.Print;
using CalnoVia.MINEREX.BizLogic;
using Data;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen;
using Data.Common;
using View.ClientUI.Class.Export;
using static CalnoVia.MINEREX.BizLogic.VCClientAppCommon;

namespace View.ClientUI.New.ViewSchedule
{
    public partial class AllTeacherScheduleView : Form
    {
        /// <summary>
        /// Header texts in export order, cleared on each rebuild. Style 1 holds the period and
        /// public-course column titles but not the teacher column; style 2 holds the teacher names.
        /// </summary>
        static IList<string> Headers = new List<string>();
        /// <summary>
        /// Teachers shown and exported, set on load and replaced by the teacher filter button.
        /// </summary>
        static IList<EnVCTeacher> Teachers = null;
        static IList<EnVCPublicTime> PublicTimes = null;
        /// <summary>
        /// Cell text of each grid row in the same order as the grid, kept so OutExcel can write the
        /// sheet without reading the grid control.
        /// </summary>
        static IList<List<string>> Rows = null;
        /// <summary>
        /// Solution wrapper created on load; OutExcel divides by its SectionSizeSum, so OutExcel
        /// needs the form to have loaded first.
        /// </summary>
        static VcSolution vcSolution = null;
        /// <summary>
        /// Class time entries whose begin and end times are appended to period names when the time
        /// checkbox is on.
        /// </summary>
        public IList<EnVCClassTime> Times;
        /// <summary>
        /// rdbStyle1Check is assigned only in btnExp_Click just before OutExcel runs, because
        /// OutExcel is static and reads this flag instead of the radio button. hasPublicTime
        /// mirrors cbPublicTime and decides whether public-course columns or rows are added.
        /// </summary>
        public static bool rdbStyle1Check = true, hasPublicTime = false;
        /// <summary>
        /// Stays false until the Load handler finishes, so change handlers raised while settings
        /// are restored do not rebuild the grid early.
        /// </summary>
        bool isLoaded = false;
        /// <summary>
        /// Cache of teacher AutoId to schedule used by GetSchedule; it is static and is emptied
        /// only by the constructor.
        /// </summary>
        static Dictionary<long, ScheduleByEntity> TeacherSchedule = new Dictionary<long, ScheduleByEntity>();
        //合并项
        //公共课程映射，键是课程的对应列索引
        static Dictionary<int, string> Style1Publics = new Dictionary<int, string>();
        /// <summary>
        /// Public-course rows of style 2, keyed by the 1-based position of the row in Rows;
        /// OutExcel turns key K into sheet row K + 1.
        /// </summary>
        static Dictionary<int, string> Style2Publics = new Dictionary<int, string>();
        public AllTeacherScheduleView()
        {
            InitializeComponent();

            // Emptying the shared cache makes each newly opened form fetch fresh schedules instead
            // of reusing those of an earlier instance.
            TeacherSchedule.Clear();
        }

        /// <summary>
        /// Switching the radio pair raises this handler for both the check and the uncheck.
        /// rdbShortName's handler is empty, so each switch saves and rebuilds through here.
        /// </summary>
        private void rdbFullName_CheckedChanged(object sender, EventArgs e)
        {
            // Stores 1 for full names and 0 for short names under rdbFullName's key, which the
            // Load handler reads back for both radio buttons.
            UserEnv.UserConfig.WriteInt64(this.Name, rdbFullName.Name, rdbFullName.Checked ? 1 : 0, "是否启用教师全称");

            ReadLoadData();
        }

        /// <summary>
        /// Left empty; the partner rdbFullName handler covers this button's changes.
        /// </summary>
        private void rdbShortName_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each checkbox handler saves its state under the control's name and then rebuilds the
        /// grid; before loading finishes the rebuild is skipped.
        /// </summary>
        private void cbSquad_CheckedChanged(object sender, EventArgs e)
        {
            UserEnv.UserConfig.WriteInt64(this.Name, cbSquad.Name, cbSquad.Checked ? 1 : 0, "是否启用班级");
            ReadLoadData();
        }

        private void cbClassroom_CheckedChanged(object sender, EventArgs e)
        {
            UserEnv.UserConfig.WriteInt64(this.Name, cbClassroom.Name, cbClassroom.Checked ? 1 : 0, "是否启用教室");
            ReadLoadData();
        }

        private void cbTime_CheckedChanged(object sender, EventArgs e)
        {
            UserEnv.UserConfig.WriteInt64(this.Name, cbTime.Name, cbTime.Checked ? 1 : 0, "是否启用时间");
            ReadLoadData();
        }

        private void cbPublicTime_CheckedChanged(object sender, EventArgs e)
        {
            UserEnv.UserConfig.WriteInt64(this.Name, cbPublicTime.Name, cbPublicTime.Checked ? 1 : 0, "是否启用公共课程");
            // Set before the rebuild, because LoadStyle1 and LoadStyle2 read hasPublicTime to
            // decide whether to add public-course columns or rows.
            hasPublicTime = cbPublicTime.Checked;
            ReadLoadData();
        }

        /// <summary>
        /// The style radio pair works like the name pair: only rdbStyle1's handler saves and
        /// rebuilds, and it fires on both the check and the uncheck.
        /// </summary>
        private void rdbStyle1_CheckedChanged(object sender, EventArgs e)
        {
            UserEnv.UserConfig.WriteInt64(this.Name, rdbStyle1.Name, rdbStyle1.Checked ? 1 : 0, "启用天数显示表1");
            ReadLoadData();
        }

        /// <summary>
        /// Left empty; rdbStyle1_CheckedChanged handles both directions of the switch.
        /// </summary>
        private void rdbStyle2_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sizes the A3 and A4 landscape page settings from the displayed options and hands the
        /// current teacher list to OutExcel.
        /// </summary>
        private void btnExp_Click(object sender, EventArgs e)
        {
            // When activities have started to be placed in the solution, only an information
            // message is shown and nothing is exported.
            if (VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("操作提示：学校方案已经开始排入教学活动。如果现在导出课表数据，只会导出还未排入教学计划的课程，已经排入教学计划的活动将看不到。");
                return;
            }
            // The A3 and A4 cell sizes are first reset to their defaults, so widening from an
            // earlier export does not build up across repeated clicks.
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)ExcelSettingAlls.A3DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight = (int)ExcelSettingAlls.A3MinHeight;

            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)ExcelSettingAlls.A4DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight = (int)ExcelSettingAlls.A4MinHeight;

            // Same choice of names and optional parts as ReadLoadData, so the sheet matches the
            // on-screen cell text; PagerType fixes the export to the A3 landscape setting.
            VcViewConfigItem ConfigItem = new VcViewConfigItem()
            {
                PagerType = ExcelSettingType.全A3横向,
                Teacher = ViewPropertyKind.Name,
                //简称还是全称
                Subject = this.rdbFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName,
                Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                Squad = this.cbSquad.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                ClassTime = this.cbTime.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid
            };

            // Showing full names, classrooms or classes makes cells hold more text; the time
            // checkbox is not part of this test.
            if (rdbFullName.Checked || cbClassroom.Checked || cbSquad.Checked)
            {
                // The width is scaled by the total section count so that OutExcel, which divides
                // CellWidth by SectionSizeSum, gives each period column the default width. For
                // example, with 8 sections and a default width of 20, CellWidth becomes 160 and
                // each column gets 160 / 8 = 20.
                ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(vcSolution.SectionSizeSum * ExcelSettingAlls.A3DefaultWidth);
                ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;

                ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(vcSolution.SectionSizeSum * ExcelSettingAlls.A4MinWidth);
                ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
            }

            // Passes the chosen layout to the static OutExcel through the shared flag.
            rdbStyle1Check = this.rdbStyle1.Checked;
            AllTeacherScheduleView.OutExcel(ConfigItem, Teachers);
        }

        /// <summary>
        /// Writes the grid state in Headers and Rows to a single-sheet workbook. Row 0 is the
        /// title, rows 1 and 2 hold the corner cell and headers, and content rows follow. It
        /// returns without writing when no file name is chosen.
        /// </summary>
        public static void OutExcel(VcViewConfigItem config, IList<EnVCTeacher> teachers)
        {
            ExcelSetting Setting = ExcelSettingAlls.AllSetting[config.PagerType];
            // Column width per period. Without the widening in btnExp_Click, CellWidth stays at
            // the default and each period column gets only default / SectionSizeSum; for example
            // 20 / 8 = 2.5.
            double colWidth = Setting.CellWidth / (double)vcSolution.SectionSizeSum;

            // Dots in the solution name are replaced with underscores before the name becomes the
            // suggested file name.
            string solutionName = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(solutionName))
                solutionName = solutionName.Replace('.', '_');
            string fileName = ExFileDialog.GetSaveFileName("Microsoft Office Excel|*.xls", solutionName + "总课表.xls", VC4WinFmApp.Path_ScheduleOutput);
            // An empty name from the save dialog skips the whole export.
            if (!string.IsNullOrEmpty(fileName))
            {
                string sheetName = "总课表";
                string filePath = fileName;
                var workbook = new Aspose.Cells.Workbook();
                // Removes the default sheets so the workbook holds only the schedule sheet added
                // next.
                workbook.Worksheets.Clear();

                var worksheet = workbook.Worksheets[workbook.Worksheets.Add()];
                worksheet.Name = sheetName;
                //标题
                int col = 0, row = 0;
                worksheet.Cells[row, col].PutValue(vcSolution.SchoolName + vcSolution.Name + "总课表");
                worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.IsTextWrapped = true;
                worksheet.Cells[row, col].Style.Font.Size = Setting.Header1Font.Size;
                worksheet.Cells[row, col].Style.Font.IsBold = Setting.Header1Font.IsBold;
                worksheet.Cells[row, col].Style.Font.Name = Setting.Header1Font.Name;
                worksheet.Cells.SetRowHeight(row, Setting.Header1Height);
                //合并并居中
                int colSpan = vcSolution.SectionSizeSum + (hasPublicTime ? PublicTimes.Count() : 0);
                // Columns per day are the sections plus every public course when those are shown.
                // For example, with 8 sections, 1 public course and 5 days, colSpan is 9 and the
                // style 1 title spans 1 + 5 * 9 = 46 columns; in style 2 the title spans the day
                // and time columns plus one column per teacher.
                if (rdbStyle1Check)
                    worksheet.Cells.Merge(row, col, 1, 1 + vcSolution.ActiveDayCount * colSpan);
                else
                    worksheet.Cells.Merge(row, col, 1, 2 + teachers.Count);
                row = 1;
                // Corner cell: style 1 merges it down over rows 1 and 2, and style 2 merges it
                // across columns 0 and 1. addTitleImage later draws the diagonal labels over it.
                worksheet.Cells[row, col].PutValue("班级");
                worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.IsTextWrapped = true;
                //合并并居中
                if (rdbStyle1Check)
                    worksheet.Cells.Merge(row, col, 2, 1);
                else
                    worksheet.Cells.Merge(row, col, 1, 2);

                // Row 1 holds day names in style 1 or teacher names in style 2; row 2 holds period
                // names in style 1.
                worksheet.Cells.SetRowHeight(row, Setting.Header2Height);
                worksheet.Cells.SetRowHeight(row + 1, Setting.Header3Height);
                worksheet.Cells.SetColumnWidth(0, Setting.HeaderWidth);

                #region 填充表头
                col = 1;
                row = 1;
                //天
                if (rdbStyle1Check)
                {
                    // Style 1 only: each day title goes in row 1 and is merged across that day's
                    // colSpan columns starting at column 1, so day i starts at column 1 + i *
                    // colSpan.
                    for (int i = 0; i < vcSolution.ActiveDayCount; i++)
                    {
                        worksheet.Cells[row, col].PutValue(VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
                        worksheet.Cells[row, col].Style.Font.Size = Setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = Setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = Setting.Header2Font.Name;
                        worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        // Always true inside this branch, so every day title is merged and
                        // advanced by colSpan.
                        if (rdbStyle1Check)
                        {
                            worksheet.Cells.Merge(row, col, 1, colSpan);
                            col += colSpan;
                        }
                    }
                }
                //header
                col = rdbStyle1Check ? 1 : 2;   //0,0单元格涉及了左右合并.
                // Style 1 writes period headers under the day titles in row 2 from column 1; style
                // 2 writes teacher names in row 1 from column 2, after the day and time columns.
                row = rdbStyle1Check ? 2 : 1;

                foreach (string headerName in Headers)
                {
                    worksheet.Cells[row, col].PutValue(headerName);
                    worksheet.Cells[row, col].Style.Font.Size = Setting.Header3Font.Size;
                    worksheet.Cells[row, col].Style.Font.IsBold = Setting.Header3Font.IsBold;
                    worksheet.Cells[row, col].Style.Font.Name = Setting.Header3Font.Name;
                    worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                    worksheet.Cells[row, col].Style.IsTextWrapped = true;
                    // A header containing a line break doubles the height of its header row.
                    if (headerName.Contains(Environment.NewLine))
                        worksheet.Cells.SetRowHeight(row, Setting.Header3Height * 2);
                    col++;
                }
                // row now points at the first content row: 3 in style 1 and 2 in style 2. The
                // corner image is placed relative to it.
                row++;
                col = 0;
                // The three corner labels are listed in the order of the axes of each layout;
                // style 2 swaps the first and last label to match its rotated grid.
                List<string> El = new List<string>() { "班级", "时间", "教师" };
                if (rdbStyle1Check)
                    ExportHelper.addTitleImage(worksheet, row - 2, col, 2, 1, El);
                else
                {
                    El = new List<string>() { "教师", "时间", "班级" };
                    ExportHelper.addTitleImage(worksheet, row - 1, col, 1, 2, El);
                }
                #endregion


                #region 填充内容
                foreach (var row1 in Rows)
                {
                    // Style 1 writes only rows whose first cell matches the name of a passed
                    // teacher; style 2 writes every row, including public-course rows.
                    bool isShow = !rdbStyle1Check || teachers.Any(item => item.Name == row1[0]);
                    if (isShow)
                    {
                        col = 0;
                        foreach (var cell in row1)
                        {
                            worksheet.Cells[row, col].PutValue(cell);
                            worksheet.Cells[row, col].Style.Font.Size = Setting.Content1Font.Size;
                            worksheet.Cells[row, col].Style.Font.IsBold = Setting.Content1Font.IsBold;
                            worksheet.Cells[row, col].Style.Font.Name = Setting.Content1Font.Name;
                            // Column 0 holds the teacher or day name and keeps a single font.
                            // Other cells may have several lines, and every line after the first
                            // gets the Content2 font.
                            if (col != 0)
                            {
                                // Only leading and trailing line feeds and carriage returns are
                                // trimmed here. The first line ends at the first carriage return;
                                // for example, in "语文\r\n一班" it is "语文", and characters from 2 to
                                // the end get the Content2 font.
                                var trimmedCell = cell.Trim('\n').Trim('\r');
                                var firstLine = trimmedCell.Split('\r')[0];
                                if (firstLine.Length < trimmedCell.Length)
                                {
                                    // The start and length are measured on the untrimmed cell.
                                    // This matches firstLine only because the row builders already
                                    // trim leading and trailing line breaks.
                                    worksheet.Cells[row, col].Characters(firstLine.Length, cell.Length - firstLine.Length).Font.Size = Setting.Content2Font.Size;
                                    worksheet.Cells[row, col].Characters(firstLine.Length, cell.Length - firstLine.Length).Font.IsBold = Setting.Content2Font.IsBold;
                                    worksheet.Cells[row, col].Characters(firstLine.Length, cell.Length - firstLine.Length).Font.Name = Setting.Content2Font.Name;
                                }
                            }
                            worksheet.Cells[row, col].Style.IsTextWrapped = true;
                            worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                            worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                            // Column 0 uses the header width and the rest use the per-period
                            // width; style 2's time column is corrected after the content loop.
                            if (col == 0)
                                worksheet.Cells.SetColumnWidth(col, Setting.HeaderWidth);
                            else
                                worksheet.Cells.SetColumnWidth(col, colWidth);
                            col++;
                        }
                        // Every written content row gets the configured cell height; rows skipped
                        // by the style 1 filter take no sheet row.
                        worksheet.Cells.SetRowHeight(row, Setting.CellHeight);
                        row++;
                    }
                }
                #endregion
                #region 横向合并天数
                // Style 2 post-processing: day labels down column 0 and public-course rows merged
                // across the teacher columns.
                if (!rdbStyle1Check)
                {
                    col = 0;
                    row = 2;
                    // Each day label starts at sheet row 2 and is merged down colSpan rows. This
                    // lines up only when each day produced exactly SectionSizeSum plus
                    // PublicTimes.Count rows in LoadStyle2.
                    for (int i = 0; i < vcSolution.ActiveDayCount; i++)
                    {
                        worksheet.Cells[row, col].PutValue(VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
                        worksheet.Cells[row, col].Style.Font.Size = Setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = Setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = Setting.Header2Font.Name;
                        worksheet.Cells[row, col].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        worksheet.Cells.Merge(row, col, colSpan, 1);

                        row += colSpan;
                    }

                    // Key K is the 1-based row position in Rows and content starts at sheet row 2,
                    // so the public row sits at sheet row K + 1; for example, the first row (K =
                    // 1) is sheet row 2. Its name is merged across all teacher columns starting at
                    // column 2.
                    foreach (var KV in Style2Publics)
                    {
                        worksheet.Cells[KV.Key + 1, 2].PutValue(KV.Value);
                        worksheet.Cells[KV.Key + 1, 2].Style.Font.Size = Setting.Header2Font.Size;
                        worksheet.Cells[KV.Key + 1, 2].Style.Font.IsBold = Setting.Header2Font.IsBold;
                        worksheet.Cells[KV.Key + 1, 2].Style.Font.Name = Setting.Header2Font.Name;
                        worksheet.Cells[KV.Key + 1, 2].Style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[KV.Key + 1, 2].Style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
                        worksheet.Cells[KV.Key + 1, 2].Style.IsTextWrapped = true;
                        worksheet.Cells.Merge(KV.Key + 1, 2, 1, teachers.Count);
                    }

                    // The time column gets the same width as the day column instead of the
                    // per-period width set in the content loop.
                    worksheet.Cells.SetColumnWidth(1, worksheet.Cells.GetColumnWidth(0));
                }
                else
                {
                    // 设置头泄漏的部分
                    foreach (var KV in Style1Publics)
                    {
                        // Key K was the column count right after that public column was added, so
                        // its index is K - 1 in both the grid and the sheet. That column is
                        // narrowed to a third and merged from the first content row (3) down over
                        // Rows.Count rows.
                        worksheet.Cells.SetColumnWidth(KV.Key - 1, worksheet.Cells.GetColumnWidth(KV.Key - 1) / 3);
                        worksheet.Cells.Merge(3, KV.Key - 1, Rows.Count, 1);
                    }
                }
                #endregion

                //边框
                TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl.AddBorders(worksheet, 0, 0);
                // Saving fails when the target file is still open in another program; the error
                // message asks the user to close it and retry.
                try
                {
                    workbook.Save(filePath);
                    ExUI.ShowInfo("文件已经成功保存到\r\n" + fileName);
                }
                catch (Exception ex)
                {
                    ExUI.ShowErrInfo("尝试关闭相关Excel文件后重试\r\n" + ex.Message);
                }

            }
        }

        /// <summary>
        /// Loads solution data and saved options, builds the grid once, and only then allows option
        /// changes to trigger rebuilds.
        /// </summary>
        private void AllTeacherScheduleView_Load(object sender, EventArgs e)
        {
            vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // The default list is every teacher ordered by Sequence; button1_Click restores the
            // same order when its selection comes back empty.
            Teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).OrderBy(item => item.Sequence).ToList();
            PublicTimes = VC4WinFmApp.SolutionMng.GetPublishTimes();

            // Setting Checked here can raise the change handlers. They store the value again, but
            // ReadLoadData returns at once because isLoaded is still false.
            rdbFullName.Checked = UserEnv.UserConfig.LoadInt64(this.Name, rdbFullName.Name, 1, "是否启用教师全称") == 1;
            // Both radio buttons read rdbFullName's key: a stored 1 checks full names and a stored
            // 0 checks short names.
            rdbShortName.Checked = UserEnv.UserConfig.LoadInt64(this.Name, rdbFullName.Name, 0, "是否启用教师全称") == 0;

            rdbStyle1.Checked = UserEnv.UserConfig.LoadInt64(this.Name, rdbStyle1.Name, 1, "启用天数显示表1") == 1;
            // Reads the same key as rdbStyle1, so the two style buttons follow one stored value.
            rdbStyle2.Checked = UserEnv.UserConfig.LoadInt64(this.Name, rdbStyle1.Name, 1, "启用天数显示表1") == 0;

            cbSquad.Checked = UserEnv.UserConfig.LoadInt64(this.Name, cbSquad.Name, 1, "是否显示班级") == 1;
            cbClassroom.Checked = UserEnv.UserConfig.LoadInt64(this.Name, cbClassroom.Name, 0, "是否启用教室") == 1;
            cbTime.Checked = UserEnv.UserConfig.LoadInt64(this.Name, cbTime.Name, 0, "是否启用时间") == 1;
            cbPublicTime.Checked = UserEnv.UserConfig.LoadInt64(this.Name, cbPublicTime.Name, 0, "是否启用公共课程") == 1;

            // Class times must be loaded before the first build, because LoadStyle1 and LoadStyle2
            // read Times when the time checkbox is on.
            Times = VC4WinFmApp.SolutionMng.GetClassTimes();
            // The forced build ignores the isLoaded guard; setting isLoaded afterwards is what
            // turns on rebuilds from the option handlers.
            ReadLoadData(true);
            isLoaded = true;
            // For seller agencies the export button is disabled.
            if (AgencyInfo.IsSeller)
                this.btnPrint.Enabled = false;
        }
        /// <summary>
        /// Rebuilds the grid for the current options. The load flag forces a build during Load;
        /// otherwise nothing happens until loading has finished.
        /// </summary>
        void ReadLoadData(bool load = false)
        {
            if (!load && !isLoaded)
                return;
            VcViewConfigItem config = new VcViewConfigItem()
            {
                PagerType = ExcelSettingType.全A3横向,
                Teacher = ViewPropertyKind.Name,
                Subject = this.rdbFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName,
                Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                Squad = this.cbSquad.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                ClassTime = this.cbTime.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid
            };

            // Headers and the grid columns are cleared before either layout adds its own.
            Headers.Clear();
            dgvAllTeacher.Columns.Clear();
            // Clears the merge settings of the other layout before building: merge column names
            // for style 1, span information for style 2.
            if (this.rdbStyle1.Checked)
            {
                dgvAllTeacher.MergeColumnNames?.Clear();
                LoadStyle1(config);
            }
            else
            {
                dgvAllTeacher.ClearSpanInfo();
                LoadStyle2(config);
            }
        }
        /// <summary>
        /// Style 1: one row per teacher with a schedule, and one column per section of every active
        /// day, with public-course columns before or after a period. Cell text is built the same
        /// way as in LoadStyle2.
        /// </summary>
        void LoadStyle1(VcViewConfigItem config)
        {
            // A fresh list collects the names of public-course columns so their widths can be
            // fixed after the rows are added.
            dgvAllTeacher.MergeColumnNames = new List<string>();
            Style1Publics.Clear();
            this.dgvAllTeacher.Columns.Add("教师", "教师");


            #region 行头
            // Column order follows vcSolution.EachTime; the day span headers below assume every
            // day takes the same run of colSpan columns.
            foreach (var time in vcSolution.EachTime())
            {
                // "Before" public courses are looked up only at the first section of a period and
                // matched on the time value without the day.
                if (hasPublicTime && time.SectionsOrder == 1)
                {
                    //这个时间有特殊的课程，列增加
                    var publicInfos = PublicTimes.Where(item => item.TimeValue == time.ValueNoDay && item.LocationType == LocationTypeEnum.之前);
                    if (publicInfos.Count() > 0)
                        foreach (var publicInfo in publicInfos)
                        {
                            // Adding time.Value keeps the column name unique for each day and
                            // section, since the same public course repeats every day.
                            string columnName = publicInfo.Name + publicInfo.AutoId + "" + time.Value;
                            Headers.Add(publicInfo.Name);
                            this.dgvAllTeacher.Columns.Add(columnName, publicInfo.Name);
                            // The key is the column count right after adding, that is the column's
                            // index plus one; OutExcel and the row builder below rely on this
                            // offset.
                            Style1Publics[this.dgvAllTeacher.Columns.Count] = publicInfo.Name;
                            dgvAllTeacher.MergeColumnNames.Add(columnName);
                        }
                }
                //替换时间段
                string timeName = VC4WinFmApp.SolutionMng.GetClassTimeName((int)time.Section, time.SectionsOrder).Name;
                // Period title from the section and its order, optionally followed by two spaces
                // and the begin and end time.
                string columnName2 = timeName;
                if (this.cbTime.Checked)    //显示时间
                {
                    if (Times != null && Times.Count > 0)
                    {
                        // The class time lookup value is 100 + section * 10 + order; for example,
                        // section 1 order 2 gives 112.
                        EnVCClassTime time1 = Times.FirstOrDefault(item => item.TimeValue == 100 + (int)time.Section * 10 + time.SectionsOrder);
                        if (time1 != null)
                            columnName2 += "  " + time1.BeginTime + '~' + time1.EndTime;
                    }
                }
                Headers.Add(columnName2);
                // Column names get time.Value added so that identical period names on different
                // days do not clash.
                this.dgvAllTeacher.Columns.Add(columnName2 + time.Value, columnName2);
                // Unlike "before" courses, "after" courses are checked for every section of the
                // period.
                if (hasPublicTime)
                {
                    var publicInfos = PublicTimes.Where(item => item.TimeValue == time.ValueNoDay && item.LocationType == LocationTypeEnum.之后);
                    if (publicInfos.Count() > 0)
                        foreach (var publicInfo in publicInfos)
                        {
                            string columnName = publicInfo.Name + publicInfo.AutoId + "" + time.Value;
                            Headers.Add(publicInfo.Name);
                            //公共课不显示天数
                            this.dgvAllTeacher.Columns.Add(columnName, publicInfo.Name);
                            Style1Publics[this.dgvAllTeacher.Columns.Count] = publicInfo.Name;
                            dgvAllTeacher.MergeColumnNames.Add(columnName);
                        }
                }
            }
            #endregion
            //表头>1行
            if (this.cbTime.Checked)
                this.dgvAllTeacher.ColumnHeadersHeight = 80;
            else
                this.dgvAllTeacher.ColumnHeadersHeight = 60;
            // Adds one header spanning each day's columns, starting after the teacher column. For
            // example, with colSpan 9, day 0 covers columns 1 to 9 and day 1 covers columns 10 to
            // 18.
            for (int i = 0; i < vcSolution.ActiveDayCount; i++)
            {
                int colSpan = vcSolution.SectionSizeSum;
                if (hasPublicTime)
                    colSpan += PublicTimes.Count;
                dgvAllTeacher.AddSpanHeader(i * colSpan + 1, colSpan, VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
            }
            #region ddd
            // Rows is replaced rather than cleared, and each list added to it is the one passed to
            // the grid, so grid and export stay in the same order.
            Rows = new List<List<string>>();
            this.dgvAllTeacher.Rows.Clear();
            // The teacher column is 80 wide; period columns are 50, or 100 when the time,
            // classroom or class checkbox is on.
            int ww = 80, hh = 50;
            if (cbTime.Checked) hh = 100;
            if (cbClassroom.Checked) hh = 100;
            if (cbSquad.Checked) hh = 100;
            int i2 = 0;
            foreach (DataGridViewColumn col in this.dgvAllTeacher.Columns)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.Width = i2++ == 0 ? ww : hh;
            }
            // Sets the grid width with public columns counted at 50 each and the other columns at
            // their assigned widths.
            this.dgvAllTeacher.Width = hh * (this.dgvAllTeacher.Columns.Count - 1 - Style1Publics.Count) + ww + Style1Publics.Count * 50;

            foreach (var teacher in Teachers)
            {
                // Teachers whose schedule is null get no row.
                var sch = GetSchedule(teacher);
                if (sch != null)
                {
                    var row = new List<string>();
                    row.Add(teacher.Name);
                    foreach (var time in vcSolution.EachTime())
                    {
                        // row.Count is the index of the next column, so row.Count + 1 is the key
                        // that column would have in Style1Publics. Public names are added until
                        // the next column is a period column, which keeps cells aligned with the
                        // headers.
                        while (hasPublicTime && Style1Publics.ContainsKey(row.Count + 1))
                        {
                            row.Add(Style1Publics[row.Count + 1]);
                        }
                        // CellMatrix is indexed by time.Value; a missing cell or an empty atom
                        // list gives an empty string.
                        if (sch.CellMatrix[time.Value] != null)
                        {
                            var cell = sch.CellMatrix[time.Value];
                            if (cell.AtomList != null && cell.AtomList.Count > 0)
                            {
                                string oneCellInfo = "";
                                string subjectClassInfo = "";
                                string ClassRoomInfo = "";
                                string squadinfo = "";
                                foreach (var atom in cell.AtomList)
                                    if (atom is SchAtomDt_LsnAct)
                                    {
                                        // Each lesson activity atom adds its subject, class and
                                        // classroom parts, joined with '|' when several activities
                                        // share the cell.
                                        var act = (atom as SchAtomDt_LsnAct).LsnAct;
                                        var lesson = act.Lesson;
                                        var viewlesson = new ViewLesson(lesson);
                                        // The activity is fetched again by AutoId from the current
                                        // lesson data provider, and its CustomId is read from that
                                        // copy.
                                        act = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(act.AutoId);
                                        // CustomId greater than zero marks a 组课 activity. It is
                                        // shown only when this teacher is in the group's
                                        // ExTeacherIdList, and then with the group's first subject
                                        // and classroom; otherwise the atom adds nothing.
                                        if (act.CustomId > 0)
                                        {
                                            //组课
                                            var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(act.CustomId);
                                            if (cumstom.ExTeacherIdList.Contains(teacher.AutoId))
                                            {
                                                //该课程已经经过了组课，说明它不是组课的主成员
                                                squadinfo += (string.IsNullOrEmpty(squadinfo) ? "" : "|") + (config.Squad == ViewPropertyKind.Invalid ? "" : viewlesson.SquadShortNames);

                                                //得到组课主成员的信息
                                                EnVCClassroom classroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                                IEnumerable<EnVCTeacher> teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                                EnVCSubject subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                                                // Lessons that do not run every week get their odd
                                                // or even week marker added to the subject text.
                                                subjectClassInfo += (string.IsNullOrEmpty(subjectClassInfo) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName)
                                                    + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? viewlesson.GetOddEvenWeek(config.Subject) : "");
                                                ClassRoomInfo += (string.IsNullOrEmpty(ClassRoomInfo) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : classroom?.Name ?? "");
                                            }
                                        }
                                        else
                                        {
                                            // A hidden part still adds a separator, so hidden
                                            // classes leave strings such as "||"; those are
                                            // reduced to empty text below.
                                            squadinfo += (string.IsNullOrEmpty(squadinfo) ? "" : "|") + (config.Squad == ViewPropertyKind.Invalid ? "" : viewlesson.SquadShortNames);
                                            subjectClassInfo += (string.IsNullOrEmpty(subjectClassInfo) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? viewlesson.SubjectNames : viewlesson.SubjectShortNames)
                                                + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? viewlesson.GetOddEvenWeek(config.Subject) : "");
                                            ClassRoomInfo += (string.IsNullOrEmpty(ClassRoomInfo) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : viewlesson.ClassroomNames);
                                        }
                                    }
                                // The subject line is always kept. The class and classroom lines
                                // are dropped when they hold only separators, otherwise their
                                // trailing '|' is trimmed and a line break added. For example,
                                // subjects "语文|数学" with classes hidden give "语文|数学\r\n", and the
                                // trim below leaves "语文|数学".
                                subjectClassInfo = subjectClassInfo.TrimEnd('|') + Environment.NewLine;
                                squadinfo = squadinfo.Replace("|", "").Length == 0 ? "" : squadinfo.TrimEnd('|') + Environment.NewLine;
                                ClassRoomInfo = ClassRoomInfo.Replace("|", "").Length == 0 ? "" : ClassRoomInfo.TrimEnd('|') + Environment.NewLine;
                                oneCellInfo = subjectClassInfo + squadinfo + ClassRoomInfo;
                                // Removes the trailing line break so no cell ends in an empty
                                // line; OutExcel's font split depends on this.
                                oneCellInfo = oneCellInfo.Trim('\n').Trim('\r');
                                row.Add(oneCellInfo);
                            }
                            else
                                row.Add("");
                        }
                        else
                            row.Add("");
                        // Adds public-course columns that follow this section, such as "after"
                        // courses.
                        while (hasPublicTime && Style1Publics.ContainsKey(row.Count + 1))
                        {
                            row.Add(Style1Publics[row.Count + 1]);
                        }
                    }

                    // The same list goes into the grid and into Rows for export.
                    this.dgvAllTeacher.Rows.Add(row.ToArray());
                    Rows.Add(row);
                }
            }

            // Row height is 25, plus 25 each for shown classes and classrooms, fitting up to three
            // text lines.
            int pader = 25;
            if (cbSquad.Checked) pader += 25;
            if (cbClassroom.Checked) pader += 25;
            foreach (DataGridViewColumn col in this.dgvAllTeacher.Columns)
                if (dgvAllTeacher.MergeColumnNames?.Contains(col.Name) ?? false)
                    col.Width = 50;

            // Applies the same height to every teacher row.
            foreach (DataGridViewRow row in this.dgvAllTeacher.Rows)
                row.Height = pader;
            #endregion
        }
        /// <summary>
        /// Returns the cached schedule of a teacher, fetching and storing it on first use. A null
        /// result is cached too, so it is not fetched again until the cache is cleared.
        /// </summary>
        static ScheduleByEntity GetSchedule(EnVCTeacher teacher)
        {
            if (!TeacherSchedule.ContainsKey(teacher.AutoId))
            {
                var sch = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(teacher, true);
                TeacherSchedule[teacher.AutoId] = sch;
            }
            // Lookups are keyed by AutoId, so teachers with the same name keep separate schedules.
            return TeacherSchedule[teacher.AutoId];
        }

        /// <summary>
        /// Style 2: one row per day and section, with day and period columns followed by one column
        /// per teacher, and public-course rows inserted around periods.
        /// </summary>
        void LoadStyle2(VcViewConfigItem config)
        {
            // Style2Publics is replaced with a new dictionary each build; OutExcel reads whichever
            // one is current.
            Style2Publics = new Dictionary<int, string>();
            this.dgvAllTeacher.Columns.Add("Time", "");
            this.dgvAllTeacher.Columns.Add("TimeInterval", "");
            // Only the day column is listed as a merge column.
            dgvAllTeacher.MergeColumnNames = new List<string>() { "Time" };
            #region 行头teachers
            foreach (var teacher in Teachers)
            {
                string columnName = teacher.Name;
                Headers.Add(columnName);
                // Adding AutoId keeps the column names unique for teachers who share a name.
                this.dgvAllTeacher.Columns.Add(columnName + teacher.AutoId, columnName);
            }
            #endregion

            int ww = 80, hh = 50;
            if (cbTime.Checked) hh = 100;
            if (cbClassroom.Checked) hh = 100;
            if (cbSquad.Checked) hh = 100;
            int i2 = 0;
            foreach (DataGridViewColumn col in this.dgvAllTeacher.Columns)
            {
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                col.Width = i2++ == 0 ? ww : hh;
            }
            // The first column is 80 wide and every other column, including the time column, gets
            // hh.
            this.dgvAllTeacher.Width = hh * (this.dgvAllTeacher.Columns.Count - 1) + ww;


            Rows = new List<List<string>>();
            this.dgvAllTeacher.Rows.Clear();
            // The periods are fixed at five (j from 0 to 4), each with SectionSizeArr[j] sections
            // numbered from 1.
            for (int i = 0; i < vcSolution.ActiveDayCount; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    for (int k = 1; k < vcSolution.SectionSizeArr[j] + 1; k++)
                    {
                        // timeValue has no day part (j * 10 + k) and is used only to match public
                        // courses.
                        int timeValue = j * 10 + k;
                        // As in style 1, "before" public rows are checked only at the first
                        // section of a period, and each holds just the day and the course name.
                        if (hasPublicTime && k == 1)
                        {
                            var publicInfos = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之前);
                            if (publicInfos.Count() > 0)
                                foreach (var publicInfo in publicInfos)
                                {
                                    var publicRow = new List<string>() { VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount), publicInfo.Name };
                                    this.dgvAllTeacher.Rows.Add(publicRow.ToArray());
                                    Rows.Add(publicRow);
                                    // The key is the row's 1-based position in Rows; the height
                                    // loop below and OutExcel rely on it.
                                    Style2Publics[Rows.Count] = publicInfo.Name;
                                }
                        }
                        var rowDt = new List<string>();
                        rowDt.Add(VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
                        // The class time lookup uses 100 + j * 10 + k.
                        int timevalue = 100 + j * 10 + k;
                        var time = new VcTime(timevalue);
                        string timeName = VC4WinFmApp.SolutionMng.GetClassTimeName(j, k).Name;
                        string columnName2 = timeName;
                        if (this.cbTime.Checked)    //显示时间
                        {
                            if (Times != null && Times.Count > 0)
                            {
                                EnVCClassTime time1 = Times.FirstOrDefault(item => item.TimeValue == timevalue);
                                if (time1 != null)
                                    columnName2 += "  " + time1.BeginTime + '~' + time1.EndTime;
                            }
                        }
                        rowDt.Add(columnName2);
                        foreach (var teacher in Teachers)
                        {
                            var sch = GetSchedule(teacher);
                            if (sch != null)
                            {
                                // The schedule index includes the day as i * 100 + j * 10 + k; for
                                // example, day 2, period 1, section 3 gives 213. This overwrites
                                // the lookup value used above.
                                int value = i * 100 + j * 10 + k;
                                timevalue = value;
                                // A missing cell or an empty atom list gives an empty cell for
                                // this teacher.
                                if (sch.CellMatrix[timevalue] != null)
                                {
                                    var cell = sch.CellMatrix[timevalue];
                                    if (cell.AtomList != null && cell.AtomList.Count > 0)
                                    {
                                        string oneCellInfo = "";
                                        string subjectClassInfo = "";
                                        string ClassRoomInfo = "";
                                        string squadinfo = "";
                                        foreach (var atom in cell.AtomList)
                                            if (atom is SchAtomDt_LsnAct)
                                            {
                                                var act = (atom as SchAtomDt_LsnAct).LsnAct;
                                                var lesson = act.Lesson;
                                                var viewlesson = new ViewLesson(lesson);
                                                act = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(act.AutoId);
                                                if (act.CustomId > 0)
                                                {
                                                    //组课
                                                    var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(act.CustomId);
                                                    // A 组课 activity counts only for teachers in its
                                                    // ExTeacherIdList and is then shown with the group's
                                                    // first subject and classroom.
                                                    if (cumstom.ExTeacherIdList.Contains(teacher.AutoId))
                                                    {
                                                        //该课程已经经过了组课，说明它不是组课的主成员
                                                        squadinfo += (string.IsNullOrEmpty(squadinfo) ? "" : "|") + (config.Squad == ViewPropertyKind.Invalid ? "" : viewlesson.SquadShortNames);

                                                        //得到组课主成员的信息
                                                        EnVCClassroom classroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                                        IEnumerable<EnVCTeacher> teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                                        EnVCSubject subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                                                        subjectClassInfo += (string.IsNullOrEmpty(subjectClassInfo) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName)
                                                            + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? viewlesson.GetOddEvenWeek(config.Subject) : "");
                                                        ClassRoomInfo += (string.IsNullOrEmpty(ClassRoomInfo) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : classroom?.Name ?? "");
                                                    }
                                                }
                                                else
                                                {
                                                    squadinfo += (string.IsNullOrEmpty(squadinfo) ? "" : "|") + (config.Squad == ViewPropertyKind.Invalid ? "" : viewlesson.SquadShortNames);
                                                    subjectClassInfo += (string.IsNullOrEmpty(subjectClassInfo) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? viewlesson.SubjectNames : viewlesson.SubjectShortNames)
                                                        + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? viewlesson.GetOddEvenWeek(config.Subject) : "");
                                                    ClassRoomInfo += (string.IsNullOrEmpty(ClassRoomInfo) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : viewlesson.ClassroomNames);
                                                }
                                            }
                                        // Same cell text assembly as in LoadStyle1: the subject
                                        // line, then class and classroom lines only when they hold
                                        // more than separators, with trailing line breaks trimmed.
                                        subjectClassInfo = subjectClassInfo.TrimEnd('|') + Environment.NewLine;
                                        squadinfo = squadinfo.Replace("|", "").Length == 0 ? "" : squadinfo.TrimEnd('|') + Environment.NewLine;
                                        ClassRoomInfo = ClassRoomInfo.Replace("|", "").Length == 0 ? "" : ClassRoomInfo.TrimEnd('|') + Environment.NewLine;
                                        oneCellInfo = subjectClassInfo + squadinfo + ClassRoomInfo;
                                        oneCellInfo = oneCellInfo.Trim('\n').Trim('\r');
                                        rowDt.Add(oneCellInfo);
                                    }
                                    else
                                        rowDt.Add("");
                                }
                                else
                                    rowDt.Add("");
                            }
                        }

                        // The grid and Rows receive the same list, in the same order as public
                        // rows, so row indexes match.
                        this.dgvAllTeacher.Rows.Add(rowDt.ToArray());
                        Rows.Add(rowDt);


                        // "After" public rows follow every section that has one, not only the
                        // first.
                        if (hasPublicTime)
                        {
                            var publicInfos = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之后);
                            if (publicInfos.Count() > 0)
                                foreach (var publicInfo in publicInfos)
                                {
                                    var publicRow = new List<string>() { VcTime.DayToText(i, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount), publicInfo.Name };
                                    this.dgvAllTeacher.Rows.Add(publicRow.ToArray());
                                    Rows.Add(publicRow);
                                    Style2Publics[Rows.Count] = publicInfo.Name;
                                }
                        }
                    }
                }
            }

            // Regular rows use the 25 / 50 / 75 height that depends on the options; public rows
            // stay at 25.
            int pader = 25;
            if (cbSquad.Checked) pader += 25;
            if (cbClassroom.Checked) pader += 25;
            // row.Index + 1 matches the Style2Publics keys because grid rows and Rows were added
            // in step after clearing.
            foreach (DataGridViewRow row in this.dgvAllTeacher.Rows)
                if (Style2Publics.ContainsKey(row.Index + 1) && cbPublicTime.Checked)
                    row.Height = 25;
                else
                    row.Height = pader;
        }

        /// <summary>
        /// Restricts the displayed and exported teachers to a selection and rebuilds the grid.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var leftTeacher = EntitySelectors.SelectTeachers("选择老师", EntityTreeTarget.ScheduleList, null, null, 0, TeacherType.All);
            // A null result leaves the list unchanged; an empty selection restores all teachers in
            // Sequence order; otherwise the selection is used in the order returned.
            if (leftTeacher == null)
                return;
            else if (leftTeacher.Count == 0)
                Teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).OrderBy(item => item.Sequence).ToList();
            else
                Teachers = leftTeacher;
            // The rebuild uses the new list, and the next export passes it to OutExcel.
            ReadLoadData();
        }
    }
}
