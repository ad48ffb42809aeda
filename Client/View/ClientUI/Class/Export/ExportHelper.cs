/*
 * Builds timetable workbooks with Aspose.Cells for squads, teachers or classrooms and saves them
 * to a file. ExportToExcel first drops entities that repeat a name and picks an ExcelSetting. It
 * then hands off to SignalEntity, which writes one worksheet per entity with optional date and
 * remark rows below, or to DoubleEntity, which packs all entities onto one sheet, two tables per
 * band of rows. Both draw the same table: two merged title rows, a corner cell decorated by
 * addTitleImage, a day header, then one row or column per lesson slot with public-time bands and
 * group spacers. Each slot's code is recorded in a list so the schedule fill can find its row or
 * column, and vcSolution.NewStyle switches between days-as-columns and days-as-rows. A failed save
 * shows an error and yields false.
 */
using Aspose.Cells;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using Data;
using Data.Common;
using TorsaRen.Extend;
using TorsaRen.ExcelImportExport.ByAspose;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using View.ClientUI.New.Print;
using View.Properties;
using System.Runtime.CompilerServices;

namespace View.ClientUI.Class.Export
{
    /// <summary>
    /// 导出帮助类
    /// </summary>
    public class ExportHelper
    {
        /// <summary>
        /// Fallback notice lines for addTitleImage when its msg argument is null. Order matters:
        /// entry 0 goes to the top-right text box, entry 1 to the centre box and entry 2 to the
        /// bottom-left box, so any replacement list needs at least three entries.
        /// </summary>
        static List<string> defaultMsg = new List<string>()
        {
            "当前软件供免费试用，不能存储", "适用：普通高中学程序版", "2021年最新版《21学程序》"
        };
        #region 导出Excel

        /// <summary>
        /// Single-entity entry point: wraps the entity in a one-item list and joins path with
        /// filename into the save target, then calls the list overload with no begin date, no
        /// remarks and isDouble false, so it always produces the one-sheet-per-entity layout. With
        /// the default empty filename, Path.Combine returns path unchanged, so path itself becomes
        /// the file that is written.
        /// </summary>
        public static bool ExportToExcel(IRootEntity entity, VcViewConfigItem config, string path, TreeTypeEnum EntityType, string filename = "")
        {
            return ExportToExcel(new List<IRootEntity> { entity }, config, Path.Combine(path, filename), EntityType);
        }
        /// <summary>
        /// 导出课表
        /// </summary>
        /// <param name="entitys">要导出的实体集合对象</param> 
        /// <param name="config">展示配置信息</param>
        /// <param name="filename">文件名</param>
        public static bool ExportToExcel(List<IRootEntity> entitys, VcViewConfigItem config, string filename, TreeTypeEnum EntityType, 
            string BeginDate = null, List<string> Remarks = null, bool isDouble = false)
        {
            // Keeps only the first entity for each Name, so two entities with the same name yield
            // a single table; in the per-entity layout this also keeps worksheet names, which are
            // taken from Name, from repeating.
            entitys = entitys.GroupBy(item => item.Name).Select(item => item.Value.FirstOrDefault()).ToList();

            // The layout setting is chosen by the view config's PagerType; the side-by-side branch
            // below replaces it with the fixed double-row setting whatever PagerType says.
            ExcelSetting setting = ExcelSettingAlls.AllSetting[config.PagerType];

            // Nothing is exported and no message is shown when the de-duplicated list is empty or
            // there is no view config; the caller only sees false.
            if (entitys == null || config == null || entitys.Count == 0)
                return false;
            // An empty target name, unlike an empty entity list, is reported to the user before
            // returning false.
            if (string.IsNullOrEmpty(filename))
            {
                ExUI.ShowErrInfo("文件名不能为空");
                return false;
            }
            //复制一份方案，以便干扰过程中的方案
            VcSolution vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // Class times are fetched once here and passed down; they are only consulted when
            // config.ClassTime is Name, to add each slot's begin and end times to its label.
            IList<EnVCClassTime> classTimes = VC4WinFmApp.SolutionMng.GetClassTimes();
            string tmpPath = filename;
            if (!string.IsNullOrEmpty(tmpPath))
            {
                // isDouble selects DoubleEntity, which places every entity on a single sheet in
                // pairs; otherwise SignalEntity writes one sheet per entity and prints BeginDate
                // and Remarks under each table.
                if (isDouble)
                {
                    setting = ExcelSettingAlls.AllSetting[ExcelSettingType.横向双排];
                    return DoubleEntity(entitys, config, EntityType, BeginDate, Remarks, setting, vcSolution, classTimes, tmpPath);
                }
                else
                    return SignalEntity(entitys, config, EntityType, BeginDate, Remarks, setting, vcSolution, classTimes, tmpPath);
            }
            return false;
        }

        /// <summary>
        /// Draws every entity on one worksheet, two tables side by side per band of rows: entities
        /// at even positions in the list start a new band at column 0, those at odd positions go to
        /// the right of the previous table at the same top row. Each table goes through the same
        /// header, slot and fill steps as SignalEntity, but positions are offsets from the table's
        /// top-left corner (secondRow, secondVcol), and borders are added cell by cell while
        /// drawing. Returns true only if the workbook saves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]//两个实体挨在一起
        static bool DoubleEntity(List<IRootEntity> entitys, VcViewConfigItem config, TreeTypeEnum EntityType,
            string BeginDate, List<string> Remarks, ExcelSetting setting, VcSolution vcSolution, IList<EnVCClassTime> classTimes, string saveFileName)
        {
            // NewStyle transposes the table: when false, days run across columns and slots down
            // rows; when true, days run down rows and slots across columns.
            bool isNewAllStyle = vcSolution.NewStyle;
            //获取所有的公共时间
            IList<EnVCPublicTime> publicTimes = VC4WinFmApp.SolutionMng.GetPublishTimes();
            // A new Aspose Workbook starts with a default sheet; clearing it first leaves the
            // sheet added below as the only one.
            Workbook workbook = new Workbook();
            //清空sheet
            workbook.Worksheets.Clear();
            // xi counts entities already placed; it is incremented inside the parity test, so
            // after the test it holds the 1-based position of the current entity.
            int xi = 0;//偶数个实体画在左边，奇数个画在右边
            int defaultRow = 0, defaultVcol = 0;
            // secondRow and secondVcol remember the current table's top-left cell while defaultRow
            // and defaultVcol move as rows or columns are drawn; the schedule fill goes back to
            // the remembered corner and computes offsets from it.
            int secondRow = 0, secondVcol = 0;//当前表格起点的行列
            Worksheet sheet = null;
            #region 设置sheet名字
            // Only one sheet is created for the whole export, named after the school and solution
            // rather than any entity.
            sheet = workbook.Worksheets[workbook.Worksheets.Add()];

            EnVCSolution sln = VC4WinFmApp.SolutionEngine.Solution;
            sheet.Name = (sln.SchoolName + sln.Name);
            #endregion
            foreach (var item in entitys)
            {
                // i2 is the table width in columns and j2 its height figure. Days-as-columns: i2
                // is one label column plus one per active day, j2 is slots plus public times plus
                // 3. NewStyle swaps them: i2 spans the label, slot and public-time columns, j2 the
                // day rows plus one. Example: 5 days, 8 slots, 2 public times give i2 = 6 and j2 =
                // 13, or i2 = 11 and j2 = 6 with NewStyle.
                int i2 = vcSolution.ActiveDayCount + 1;
                int j2 = vcSolution.SectionSizeSum + 3 + publicTimes.Count;
                if (isNewAllStyle)
                {
                    i2 = vcSolution.SectionSizeSum + 1 + publicTimes.Count;
                    j2 = vcSolution.ActiveDayCount + 1;
                }
                #region 页头部分
                // Left-hand table: column cursors go back to 0 and the top row becomes band number
                // times (j2 + 4). Traced with j2 = 13: the first entity makes xi 1 and starts at
                // row 0, the third makes xi 3 and starts at row (3 / 2) * 17 = 17, the fifth
                // starts at row 2 * 17 = 34.
                if (xi++ % 2 == 0)
                {
                    defaultVcol = 0; secondVcol = 0;
                    defaultRow = xi > 1 ? (xi / 2) * (j2 + 4) : 0;
                    secondRow = defaultRow;//刚开始进来一个表格
                }
                else
                {
                    // Right-hand table: the column where the cursor stopped gets the narrow width
                    // 5.29, then the table starts at column i2 + 2, two columns past the left
                    // table's width, at the same top row as the left table.
                    sheet.Cells.SetColumnWidth(defaultVcol, 5.29);
                    defaultVcol = (i2 + 2);
                    secondVcol = defaultVcol;
                    defaultRow = secondRow;//画右边那个
                }
                string title = item.Name;
                // The first title row always shows the school and solution names; the entity's own
                // name reaches the sheet only through displayText in the second row.
                title = sln.SchoolName + sln.Name;
                // displayText starts as the generic timetable caption plus a line break and tip
                // starts empty; the cases below prefix the caption with the entity's name, while
                // an EntityType not listed, or an entity that fails its cast, keeps the generic
                // caption.
                string displayText = "课程表" + Environment.NewLine;
                string tip = "";
                switch (EntityType)
                {
                    case TreeTypeEnum.班级:
                        // Squad captions include the grade name unless the squad name already
                        // contains it: grade "Grade 7" with squad "Class 3" gives "Grade 7Class 3"
                        // before the caption, while squad "Grade 7 Class 3" is used as it is. A
                        // squad whose grade is not found uses its own name alone.
                        EnVCSquad squad = item as EnVCSquad;

                        if (squad != null)
                        {
                            //书面年级
                            var grade = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade().FirstOrDefault(it => it.AutoId == squad.GradeId);
                            if (grade != null)
                                if (squad.Name.Contains(grade.Name))
                                    displayText = squad.Name + " 课程表" + displayText;
                                else
                                    displayText = grade.Name + squad.Name + " 课程表" + displayText;//多班书写班级名字
                            else
                                displayText = squad.Name + " 课程表" + displayText;

                            // ListSquadManager yields pairs keyed by squad; when the pair for this
                            // squad has a teacher, the tip line names that teacher as head teacher
                            // under the caption.
                            var mineSquadManager = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager().FirstOrDefault(it => it.Key.AutoId == squad.AutoId);
                            if (mineSquadManager != null && mineSquadManager.Value != null)
                            {
                                tip = "班主任：" + mineSquadManager.Value.Name;
                            }
                        }
                        break;
                    case TreeTypeEnum.教师:
                        // Teacher tables prefix the teacher's name to the caption; no tip line is
                        // set.
                        var teacher = item as EnVCTeacher;
                        if (teacher != null)
                            displayText = teacher.Name + " 的课程表" + displayText;
                        break;
                    case TreeTypeEnum.教学场所:
                        // Classroom tables prefix the room name to a usage caption instead of the
                        // timetable caption; no tip line is set.
                        var classroom = item as EnVCClassroom;


                        if (classroom != null)
                            displayText = classroom.Name + " 使用表" + displayText;
                        break;
                }

                // First title row, merged across i2 columns starting at the table's left column,
                // with the Header1 font and Header1Height.
                sheet.Cells[defaultRow, defaultVcol].PutValue(title);
                sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Header1Font.Size;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Header1Font.IsBold;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Header1Font.Name;
                sheet.Cells.SetRowHeight(defaultRow, setting.Header1Height);
                sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                defaultRow++;

                // Second row puts caption and tip on separate lines, so an empty tip leaves a
                // trailing blank line. Setting HeaderWidth on defaultVcol sizes the table's first
                // column, which holds the slot labels, or the day names in NewStyle.
                title = displayText + Environment.NewLine + tip;

                sheet.Cells[defaultRow, defaultVcol].PutValue(title);
                sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Header2Font.Size;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Header2Font.IsBold;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Header2Font.Name;
                sheet.Cells.SetRowHeight(defaultRow, setting.Header2Height);
                sheet.Cells.SetColumnWidth(defaultVcol, setting.HeaderWidth);
                sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                defaultRow++;//二

                // The third row's first cell is the corner between the label column and the day
                // header; it gets a border, the standard cell height and addTitleImage's picture
                // and notice boxes in the default order. The row height is set first because the
                // boxes take their size from it.
                ExcelCellBorder.AddBorders(sheet.Cells[defaultRow, defaultVcol]);
                sheet.Cells.SetRowHeight(defaultRow, setting.CellHeight);
                addTitleImage(sheet, defaultRow, defaultVcol, 1, 1, null);
                #endregion

                #region 表头部分
                // One day name per active day: in the days-as-columns layout along the corner's
                // row starting one column right of it, in NewStyle down the corner's column
                // starting one row below it. Day cells also set CellWidth on their column or
                // CellHeight on their row, depending on orientation.
                for (int j = 0; j < vcSolution.ActiveDayCount; j++)
                {
                    int indexRow = isNewAllStyle ? defaultRow + j + 1 : defaultRow;
                    int indexCol = isNewAllStyle ? defaultVcol : defaultVcol + j + 1;

                    sheet.Cells[indexRow, indexCol].PutValue(VcTime.DayToText(j, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
                    sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Header3Font.Size;
                    sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Header3Font.IsBold;
                    sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Header3Font.Name;
                    sheet.Cells[indexRow, indexCol].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[indexRow, indexCol].Style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[indexRow, indexCol].Style.IsTextWrapped = true;


                    if (isNewAllStyle)
                        sheet.Cells.SetRowHeight(indexRow, setting.CellHeight);
                    else
                        sheet.Cells.SetColumnWidth(indexCol, setting.CellWidth);



                    ExcelCellBorder.AddBorders(sheet.Cells[indexRow, indexCol]);
                }
                #endregion
                // Moves the cursor past the day header so slot labels start on the next row, or in
                // NewStyle in the next column.
                if (isNewAllStyle)
                    defaultVcol++;
                else
                    defaultRow++;
                // _ordered maps each row offset from the table top (or, in NewStyle, column offset
                // plus one) to the slot code drawn there. It is seeded with one 0 per row already
                // used: 3 in the days-as-columns layout (two titles and the day header) and 2 in
                // NewStyle. Every later row or column appends 0 for a public-time band or spacer,
                // or the slot code, keeping list index and position in step.
                List<int> _ordered = new List<int>();
                for (int k = 0; k < defaultRow - secondRow; k++)
                {
                    _ordered.Add(0);
                }

                #region 课程部分
                // Walks the five section groups in SectionSizeArr; a group of size 0 draws
                // nothing, not even a spacer.
                for (int i = 0; i < 5; i++)
                {
                    int count = vcSolution.SectionSizeArr[i];
                    if (count > 0)
                    {
                        // j is the 1-based order inside group i, and i * 10 + j is the slot code
                        // shared by public times, class times and _ordered: group 1, slot 3 gives
                        // 13. Since j starts at 1 no slot code is 0, so the padding zeros in
                        // _ordered never match a slot.
                        for (int j = 1; j <= count; j++)
                        {
                            #region 公共信息
                            // Public times pinned before this slot are drawn ahead of it as a band
                            // across the whole table: merged over i2 columns with PublicHeight in
                            // the days-as-columns layout, or down j2 rows with PublicWidth in
                            // NewStyle. Each band appends a 0 to _ordered so positions after it
                            // stay aligned.
                            var publicTimes1 = publicTimes.Where(item1 => item1.TimeValue == (i * 10 + j) && item1.LocationType == LocationTypeEnum.之前);
                            if (publicTimes1.Count() > 0)
                            {
                                foreach (var a in publicTimes1)
                                {
                                    sheet.Cells[defaultRow, defaultVcol].PutValue(a.Name);

                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                                    sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                                    // Borders go on the i2 cells from the band's cell rightward
                                    // along its row before the merge.
                                    for (int b = 0; b < i2; b++)
                                        ExcelCellBorder.AddBorders(sheet.Cells[defaultRow, defaultVcol + b]);
                                    if (isNewAllStyle)
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, j2, 1);
                                        sheet.Cells.SetColumnWidth(defaultVcol, setting.PublicWidth);
                                        defaultVcol++;
                                    }
                                    else
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                                        sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                                        defaultRow++;
                                    }


                                    _ordered.Add(0);
                                }
                            }
                            #endregion

                            #region 前面时间
                            // Slot label: the class-time name for this section and order, plus,
                            // when config.ClassTime is Name and a class time with code 100 + slot
                            // code exists (slot 13 looks up 113), a second line holding its begin
                            // and end times.
                            int timeValue = i * 10 + j;
                            VcTime vcTime = new VcTime(timeValue);
                            string time = VC4WinFmApp.SolutionMng.GetClassTimeName((int)vcTime.Section, vcTime.SectionsOrder).Name;
                            string time2 = "";
                            if (config.ClassTime == ViewPropertyKind.Name)
                            {
                                var ct = classTimes.FirstOrDefault(item1 => item1.TimeValue == 100 + timeValue);
                                if (ct != null)
                                {
                                    time2 = ct.BeginTime + "-" + ct.EndTime;
                                    time = time + Environment.NewLine + time2;
                                }
                            }
                            sheet.Cells[defaultRow, defaultVcol].PutValue(time);
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content1Font.Size;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content1Font.IsBold;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content1Font.Name;
                            // len1 is the label name plus the line break, the index where the time
                            // range begins; an 8-character name with a two-character Windows line
                            // break gives 10, and the Content2 font is applied to the time2.Length
                            // characters from there. Without a time range time2 is empty and the
                            // restyled range has length 0.
                            int len1 = (VC4WinFmApp.SolutionMng.GetClassTimeName((int)vcTime.Section, vcTime.SectionsOrder).Name + Environment.NewLine).Length;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.Size = setting.Content2Font.Size;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.IsBold = setting.Content2Font.IsBold;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.Name = setting.Content2Font.Name;
                            sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;

                            ExcelCellBorder.AddBorders(sheet.Cells[defaultRow, defaultVcol]);
                            if (isNewAllStyle)
                            {
                                sheet.Cells.SetColumnWidth(defaultVcol, setting.CellWidth);
                                defaultVcol++;
                            }
                            else
                            {
                                sheet.Cells.SetRowHeight(defaultRow, setting.CellHeight);
                                defaultRow++;
                            }

                            // Records the slot code at the index matching this row, or this column
                            // plus one in NewStyle, which the fill step later finds with IndexOf.
                            _ordered.Add(i * 10 + j);
                            #endregion

                            #region 后面时间
                            // Public times pinned after this slot are drawn as the same kind of
                            // band, right after the slot, each also appending a 0.
                            var publicTimes2 = publicTimes.Where(item1 => item1.TimeValue == (i * 10 + j) && item1.LocationType == LocationTypeEnum.之后);
                            if (publicTimes2.Count() > 0)
                            {
                                foreach (var a in publicTimes2)
                                {
                                    sheet.Cells[defaultRow, defaultVcol].PutValue(a.Name);

                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                                    sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                                    for (int b = 0; b < i2; b++)
                                        ExcelCellBorder.AddBorders(sheet.Cells[defaultRow, defaultVcol + b]);
                                    if (isNewAllStyle)
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, j2, 1);
                                        sheet.Cells.SetColumnWidth(defaultVcol, setting.PublicWidth);
                                        defaultVcol++;
                                    }
                                    else
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                                        sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                                        defaultRow++;

                                    }
                                    _ordered.Add(0);
                                }
                            }
                            #endregion
                        }

                        // In the days-as-columns layout each non-empty group ends with an empty
                        // merged spacer row 3 points high, also counted in _ordered; NewStyle adds
                        // no spacer column.
                        if (!isNewAllStyle)
                        {
                            sheet.Cells[defaultRow, defaultVcol].PutValue("");
                            sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                            sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                            sheet.Cells.SetRowHeight(defaultRow, 3);
                            defaultRow++;
                            _ordered.Add(0);
                        }
                    }
                }
                #endregion
                // Schedule fill: GetScheduleByEntity supplies a cell matrix indexed by time value;
                // if no schedule comes back the table keeps only its labels and headers.
                var scheduleEntity = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(item, true);
                if (scheduleEntity != null)
                {
                    // The cursor goes back to the table's top-left corner because every placement
                    // below is an offset from it.
                    defaultRow = secondRow;//回到起点，
                    if (isNewAllStyle)
                        defaultVcol = secondVcol;

                    //获取偏移量
                    foreach (var v in vcSolution.EachTime())
                    {
                        // Only non-null matrix cells are written; other slot cells stay blank.
                        if (scheduleEntity.CellMatrix[v.Value] != null)
                        {
                            SchCellDt schCellDt = scheduleEntity.CellMatrix[v.Value];
                            // The slot code is rebuilt from the time's section and order with the
                            // same i * 10 + j rule and looked up in _ordered. Days-as-columns: the
                            // index is the row offset and the column offset is day + 1. NewStyle:
                            // the row offset is day + 3, below the titles and corner row, and the
                            // column offset is index - 1. Example: with no public time before it,
                            // the first slot sits at index 3, row offset 3; in NewStyle at index
                            // 2, column offset 1.
                            int indexarr = _ordered.IndexOf((int)v.Section * 10 + v.SectionsOrder);

                            int indexRow = defaultRow + (isNewAllStyle ? (v.Day + 3) : indexarr);
                            int indexCol = defaultVcol + (isNewAllStyle ? (indexarr - 1) : (v.Day + 1));

                            // A cell with atoms gets lesson text; only SchAtomDt_LsnAct atoms
                            // contribute, and each included lesson adds to four pipe-separated
                            // lists: subjects, squads, teachers and rooms.
                            if (schCellDt.AtomList != null && schCellDt.AtomList.Count > 0)
                            {
                                string subjectText = "", classText = "", roomText = "", teacherText = "";
                                //有原子，肯定排课的
                                foreach (ISchAtomDt atr in schCellDt.AtomList)
                                {
                                    if (atr is SchAtomDt_LsnAct)
                                    {
                                        var a = atr as SchAtomDt_LsnAct;
                                        var LsnAct = a.LsnAct;

                                        #region 临时活动
                                        EnVCCustomAct cumstom = null;
                                        // A positive CustomId links the lesson act to a custom
                                        // activity; when the exported entity is a teacher who is
                                        // not in that activity's ExTeacherIdList, the whole atom
                                        // is skipped, so that teacher's table shows nothing for
                                        // it.
                                        if (LsnAct.CustomId > 0)
                                        {
                                            cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct( LsnAct.CustomId);
                                            //对象是老师
                                            if (item is EnVCTeacher && cumstom != null && !cumstom.ExTeacherIdList.Contains(item.AutoId))
                                            {
                                                continue;
                                            }
                                        }
                                        #endregion

                                        var lesson = a.LsnAct.Lesson;
                                        var ViewLesson = new ViewLesson(lesson);

                                        // tmpTeacher follows config.Teacher: empty when Invalid,
                                        // full names when Name, otherwise short names, except that
                                        // empty full names stay empty. tmpClass follows
                                        // config.Squad the same way without that check.
                                        string tmpTeacher = config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? ViewLesson.TeacherNames : (string.IsNullOrEmpty(ViewLesson.TeacherNames) ? ViewLesson.TeacherNames : ViewLesson.TeacherShortNames);

                                        string tmpClass = config.Squad == ViewPropertyKind.Invalid ? "" : config.Squad == ViewPropertyKind.Name ? ViewLesson.SquadNames : ViewLesson.SquadShortNames;

                                        // Squad text is collected for every included atom
                                        // whichever branch follows, and only a non-empty value
                                        // gets a trailing pipe.
                                        classText += string.IsNullOrEmpty(tmpClass) ? "" : (tmpClass + "|");
                                        #region 临时活动
                                        // The act is read again by AutoId from the current lesson
                                        // data provider to check its temporary state; when the
                                        // lookup returns null, the custom-activity or regular
                                        // branch below is used.
                                        LsnAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(LsnAct.AutoId);
                                        if (LsnAct != null && LsnAct.IsTemp)
                                        {
                                            // A temporary act of the substitute-lesson type shows
                                            // the subject and teacher looked up by TempSubjectId
                                            // and TempTeacherId; other temporary acts show the
                                            // lesson's own subjects and teachers. These branches
                                            // put the pipe before a new entry rather than after
                                            // it, add no room text and append the GetOddEvenWeek
                                            // suffix for lessons not held every week.
                                            if (LsnAct.TempType == TempActType.代课)
                                            {
                                                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(LsnAct.TempSubjectId);
                                                var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(LsnAct.TempTeacherId);

                                                subjectText = (string.IsNullOrEmpty(subjectText) ? "" : (subjectText + "|")) + (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ViewLesson.GetOddEvenWeek(config.Subject) : "");

                                                teacherText = (string.IsNullOrEmpty(teacherText) ? "" : (teacherText + "|")) + (config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? teacher.Name : teacher.ShortName) + "";
                                            }
                                            else
                                            {
                                                subjectText = (string.IsNullOrEmpty(subjectText) ? "" : (subjectText + "|")) + (config.Subject == ViewPropertyKind.Name ? ViewLesson.SubjectNames : ViewLesson.SubjectShortNames) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ViewLesson.GetOddEvenWeek(config.Subject) : "");

                                                teacherText = (string.IsNullOrEmpty(teacherText) ? "" : (teacherText + "|")) + (config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? ViewLesson.TeacherNames : ViewLesson.TeacherShortNames) + "";
                                            }
                                        }
                                        #endregion
                                        else if (cumstom != null)
                                        {
                                            #region 临时教师
                                            // A custom activity shows its first subject and
                                            // classroom and the distinct names of every teacher in
                                            // its list, joined with the "、" separator; a missing
                                            // classroom leaves only a pipe in the room list.
                                            EnVCClassroom mineclassroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                            var mineteacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));

                                            var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);
                                            subjectText += (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ("(" + ViewLesson.OddEvenWeekStrNoEvery + "周)") : "") + "|";

                                            roomText += mineclassroom?.Name + "|";

                                            teacherText += string.Join("、", mineteacher.Select(ii => ii.Name).Distinct().ToArray()) + "|";
                                            #endregion
                                        }
                                        else
                                        {
                                            // Regular lessons add their rooms (nothing at all, not
                                            // even a pipe, when config.Classroom is Invalid),
                                            // their teacher text and their subject with an
                                            // odd/even-week note in parentheses when the lesson is
                                            // not every week; entries end in a pipe even when
                                            // empty and the pipes are cleaned up below.
                                            roomText += config.Classroom == ViewPropertyKind.Invalid ? "" : (string.IsNullOrEmpty(ViewLesson.ClassroomNames) ? "" : ViewLesson.ClassroomNames) + "|";

                                            teacherText += (string.IsNullOrEmpty(tmpTeacher) ? "" : tmpTeacher) + "|";

                                            subjectText += (config.Subject == ViewPropertyKind.Name ? ViewLesson.SubjectNames : ViewLesson.SubjectShortNames) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ("(" + ViewLesson.OddEvenWeekStrNoEvery + "周)") : "") + "|";
                                        }
                                    }
                                }
                                #region 处理 格式情况
                                // Cleanup: subjectText always loses trailing pipes and gains a
                                // line break, even when empty; the other three become empty when
                                // they hold nothing but pipes, otherwise they lose trailing pipes
                                // and gain a line break. Example: teacherText "|" becomes empty,
                                // classText "7A|7B|" becomes "7A|7B" plus a line break.
                                subjectText = subjectText.TrimEnd('|') + Environment.NewLine;
                                classText = classText.Replace("|", "").Length == 0 ? "" : classText.TrimEnd('|') + Environment.NewLine;
                                teacherText = teacherText.Replace("|", "").Length == 0 ? "" : teacherText.TrimEnd('|') + Environment.NewLine;
                                roomText = roomText.Replace("|", "").Length == 0 ? "" : roomText.TrimEnd('|') + Environment.NewLine;
                                #endregion
                                string cellText = subjectText + classText + teacherText + roomText;

                                // Trimming '\n' and then '\r' removes the final Windows line break
                                // that the last non-empty part ends with.
                                cellText = cellText.Trim('\n').Trim('\r');
                                sheet.Cells[indexRow, indexCol].PutValue(cellText);

                                #region 对特殊字符修改字体大小及粗体

                                // The whole cell uses Content1, then everything after the subject
                                // line is switched to Content2, starting at subjectText.Length,
                                // which includes its line break. Example: "Math" plus line break
                                // is 6 characters and "Math", line break, "7A" is 8, so characters
                                // 6 and 7 get Content2. A cell holding only the subject is shorter
                                // than subjectText after trimming, so nothing is restyled.
                                sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Content1Font.Size;
                                sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Content1Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Content1Font.Name;
                                if (cellText.Length > subjectText.Length)
                                {
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.Size = setting.Content2Font.Size;
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.IsBold = setting.Content2Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.Name = setting.Content2Font.Name;
                                }
                                #endregion
                            }
                            else
                            {
                                // A cell without atoms shows its EstopRemarks text in the Content1
                                // font.
                                sheet.Cells[indexRow, indexCol].PutValue(schCellDt.EstopRemarks);
                                sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Content1Font.Size;
                                sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Content1Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Content1Font.Name;
                            }
                            sheet.Cells[indexRow, indexCol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[indexRow, indexCol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[indexRow, indexCol].Style.IsTextWrapped = true;

                            // Each written cell gets its own border here; this layout has no
                            // whole-sheet border pass at the end.
                            ExcelCellBorder.AddBorders(sheet.Cells[indexRow, indexCol]);


                        }
                    }
                }
            }
            // The single workbook holding all tables is written to saveFileName; any exception is
            // shown to the user with its message and turned into false instead of being rethrown.
            string FileName = saveFileName;
            try
            {
                workbook.Save(FileName);
                return true;
            }
            catch (Exception ex)
            {
                ExUI.ShowErrInfo("导出课表失败" + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Decorates a block of cells with the back1 resource image and three transparent,
        /// borderless text boxes laid over the same area. x and y are the top row and left column,
        /// xCount and yCount the number of rows and columns covered; a null msg falls back to
        /// defaultMsg, and any list passed needs at least three entries.
        /// </summary>
        public static void addTitleImage(Worksheet worksheet, int x, int y, int xCount = 1, int yCount = 1,
            IList<string> msg = null)
        {
            // The image is written to memory as PNG and anchored from cell (x, y) to cell (x +
            // xCount, y + yCount).
            MemoryStream stream = new MemoryStream();
            Resource.back1.Save(stream, ImageFormat.Png);
            worksheet.Pictures.Add(x, y, x + xCount, y + yCount, stream);

            if (msg == null)
                msg = defaultMsg;

            // w sums the pixel heights of the covered rows and h the pixel widths of the covered
            // columns; they are passed to TextBoxes.Add as height then width, so each box fills
            // the block. Row heights and column widths therefore have to be set before this call.
            int w = 0, h = 0;
            for (int i = 0; i < xCount; i++)
                w += worksheet.Cells.GetRowHeightPixel(x + i);
            for (int j = 0; j < yCount; j++)
                h += worksheet.Cells.GetColumnWidthPixel(y + j);

            worksheet.TextBoxes.Add(x, y, w, h);
            // The box just added is read back as the last item of the collection.
            var topRightBox = worksheet.TextBoxes[worksheet.TextBoxes.Count - 1];
            // Top-right box: msg[0] with a trailing line break; hiding outline and fill lets the
            // image show through.
            topRightBox.Text = msg[0] + Environment.NewLine;
            topRightBox.LineFormat.IsVisible = false;
            topRightBox.FillFormat.IsVisible = false;
            topRightBox.TextHorizontalAlignment = TextAlignmentType.Right;
            topRightBox.TextVerticalAlignment = TextAlignmentType.Top;

            worksheet.TextBoxes.Add(x, y, w, h);
            var centreBox = worksheet.TextBoxes[worksheet.TextBoxes.Count - 1];
            // Centre box: msg[1], centred both ways.
            centreBox.Text = msg[1];
            centreBox.FillFormat.IsVisible = false;
            centreBox.LineFormat.IsVisible = false;
            centreBox.TextHorizontalAlignment = TextAlignmentType.Center;
            centreBox.TextVerticalAlignment = TextAlignmentType.Center;

            worksheet.TextBoxes.Add(x, y, w, h);
            var bottomLeftBox = worksheet.TextBoxes[worksheet.TextBoxes.Count - 1];
            // Bottom-left box: msg[2] after a leading line break.
            bottomLeftBox.Text = Environment.NewLine + msg[2];
            bottomLeftBox.FillFormat.IsVisible = false;
            bottomLeftBox.LineFormat.IsVisible = false;
            bottomLeftBox.TextHorizontalAlignment = TextAlignmentType.Left;
            bottomLeftBox.TextVerticalAlignment = TextAlignmentType.Bottom;
        }

        /// <summary>
        /// Writes one worksheet per entity, named by the entity's Name, with each table anchored at
        /// row 0 and column 0 of its own sheet, so positions are absolute. It repeats
        /// DoubleEntity's header, slot and fill steps, then hands the sheet's borders to one call
        /// and adds the optional BeginDate row and non-empty Remarks rows below the table. Returns
        /// true only if the workbook saves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool SignalEntity(List<IRootEntity> entitys, VcViewConfigItem config, TreeTypeEnum EntityType,
            string BeginDate, List<string> Remarks, ExcelSetting setting, VcSolution vcSolution, IList<EnVCClassTime> classTimes, string saveFileName)
        {
            // NewStyle again decides whether days run across columns (false) or down rows (true).
            bool isNewAllStyle = vcSolution.NewStyle;
            //获取所有的公共时间
            IList<EnVCPublicTime> publicTimes = VC4WinFmApp.SolutionMng.GetPublishTimes();
            Workbook workbook = new Workbook();
            //清空sheet
            workbook.Worksheets.Clear();
            foreach (var item in entitys)
            {
                string title = item.Name;
                #region 设置sheet名字
                //每个表独一无二的名称
                Worksheet sheet = workbook.Worksheets[workbook.Worksheets.Add()];
                // The sheet takes the entity's Name; ExportToExcel has already dropped entities
                // whose names repeat.
                sheet.Name = title;
                #endregion
                int defaultRow = 0, defaultVcol = 0;
                EnVCSolution sln = VC4WinFmApp.SolutionEngine.Solution;
                title = sln.SchoolName + sln.Name;
                string displayText = "课程表" + Environment.NewLine;
                string tip = "";
                // Unlike DoubleEntity, j2 in the days-as-columns layout is slots plus public times
                // plus 1, and it feeds the footer position below. Example: 5 days, 8 slots, 2
                // public times give i2 = 6 and j2 = 11.
                int i2 = vcSolution.ActiveDayCount + 1;
                int j2 = vcSolution.SectionSizeSum + 1 + publicTimes.Count;
                if (isNewAllStyle)
                {
                    i2 = vcSolution.SectionSizeSum + 1 + publicTimes.Count;
                    j2 = vcSolution.ActiveDayCount + 1;
                }
                switch (EntityType)
                {
                    case TreeTypeEnum.班级:
                        // Same caption rules as DoubleEntity: the grade name is prefixed unless
                        // the squad name already contains it, and the head teacher, if any, goes
                        // into the tip line.
                        EnVCSquad squad = item as EnVCSquad;
                        if (squad != null)
                        {
                            //书面年级
                            var grade = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade().FirstOrDefault(it => it.AutoId == squad.GradeId);
                            if (grade != null)
                                if (squad.Name.Contains(grade.Name))
                                    displayText = squad.Name + " 课程表" + displayText;
                                else
                                    displayText = grade.Name + squad.Name + " 课程表" + displayText;//多班书写班级名字
                            else
                                displayText = squad.Name + " 课程表" + displayText;

                            var mineSquadManager = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager().FirstOrDefault(it => it.Key.AutoId == squad.AutoId);
                            if (mineSquadManager != null && mineSquadManager.Value != null)
                            {
                                tip = "班主任：" + mineSquadManager.Value.Name;
                            }
                        }
                        break;
                    case TreeTypeEnum.教师:
                        var teacher = item as EnVCTeacher;
                        if (teacher != null)
                            displayText = teacher.Name + " 的课程表" + displayText;
                        break;
                    case TreeTypeEnum.教学场所:
                        var classroom = item as EnVCClassroom;


                        if (classroom != null)
                            displayText = classroom.Name + " 使用表" + displayText;
                        break;
                }
                #region 设置标题描述
                // Both title rows are merged from column 0 across i2 columns, the first holding
                // school and solution names, the second caption and tip.
                sheet.Cells[defaultRow, defaultVcol].PutValue(title);
                sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Header1Font.Size;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Header1Font.IsBold;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Header1Font.Name;
                sheet.Cells.SetRowHeight(defaultRow, setting.Header1Height);
                sheet.Cells.Merge(defaultRow, 0, 1, i2);
                defaultRow++;

                title = displayText + Environment.NewLine + tip;

                sheet.Cells[defaultRow, defaultVcol].PutValue(title);
                sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Header2Font.Size;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Header2Font.IsBold;
                sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Header2Font.Name;
                sheet.Cells.SetRowHeight(defaultRow, setting.Header2Height);
                // Column 0 holds the slot labels, or the day names in NewStyle, and gets
                // HeaderWidth.
                sheet.Cells.SetColumnWidth(0, setting.HeaderWidth);
                sheet.Cells.Merge(defaultRow, 0, 1, i2);
                defaultRow++;
                #endregion
                // The corner row height is set before addTitleImage because the text boxes take
                // their height from it. With NewStyle the same three notice lines are passed in
                // reverse order, so the top-right and bottom-left texts swap places.
                sheet.Cells.SetRowHeight(defaultRow, setting.CellHeight);
                addTitleImage(sheet, defaultRow, defaultVcol, 1, 1, vcSolution.NewStyle ? new List<string>()
                {
                    "2021年最新版《21学程序》","适用：普通高中学程序版","当前软件供免费试用，不能存储"
                } : null);
                #region 表头部分
                // Day header as in DoubleEntity but without per-cell borders, since the sheet is
                // bordered in one call at the end.
                for (int j = 0; j < vcSolution.ActiveDayCount; j++)
                {
                    int indexRow = isNewAllStyle ? defaultRow + j + 1 : defaultRow;
                    int indexCol = isNewAllStyle ? defaultVcol : defaultVcol + j + 1;

                    sheet.Cells[indexRow, indexCol].PutValue(VcTime.DayToText(j, TimeRecycleMode.SingleWeek, vcSolution.ActiveDayCount));
                    sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Header3Font.Size;
                    sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Header3Font.IsBold;
                    sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Header3Font.Name;
                    sheet.Cells[indexRow, indexCol].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[indexRow, indexCol].Style.HorizontalAlignment = TextAlignmentType.Center;
                    sheet.Cells[indexRow, indexCol].Style.IsTextWrapped = true;


                    if (isNewAllStyle)
                        sheet.Cells.SetRowHeight(indexRow, setting.CellHeight);
                    else
                        sheet.Cells.SetColumnWidth(indexCol, setting.CellWidth);

                }
                #endregion
                if (isNewAllStyle)
                    defaultVcol++;
                else
                    defaultRow++;
                // Seeded with defaultRow zeros, 3 in the days-as-columns layout and 2 in NewStyle,
                // so each list index equals the absolute row, or absolute column plus one, of what
                // is drawn there.
                List<int> _ordered = new List<int>();
                for (int k = 0; k < defaultRow; k++)
                {
                    _ordered.Add(0);
                }
                #region 课程部分
                // Same slot walk as DoubleEntity: five groups, slot code i * 10 + j, public-time
                // bands before and after each slot, and a 3-point spacer row after each non-empty
                // group in the days-as-columns layout.
                for (int i = 0; i < 5; i++)
                {
                    int count = vcSolution.SectionSizeArr[i];
                    if (count > 0)
                    {
                        for (int j = 1; j <= count; j++)
                        {
                            #region 公共信息
                            // Public times before this slot become a merged band across the table
                            // that appends 0 to _ordered; no borders are drawn here.
                            var publicTimes1 = publicTimes.Where(item1 => item1.TimeValue == (i * 10 + j) && item1.LocationType == LocationTypeEnum.之前);
                            if (publicTimes1.Count() > 0)
                            {
                                foreach (var a in publicTimes1)
                                {
                                    sheet.Cells[defaultRow, defaultVcol].PutValue(a.Name);

                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                                    sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                                    if (isNewAllStyle)
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, j2, 1);
                                        sheet.Cells.SetColumnWidth(defaultVcol, setting.PublicWidth);
                                        defaultVcol++;
                                    }
                                    else
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                                        sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                                        defaultRow++;
                                    }


                                    _ordered.Add(0);
                                }
                            }
                            #endregion

                            #region 前面时间
                            int timeValue = i * 10 + j;
                            VcTime vcTime = new VcTime(timeValue);
                            string time = VC4WinFmApp.SolutionMng.GetClassTimeName((int)vcTime.Section, vcTime.SectionsOrder).Name;
                            string time2 = "";
                            // Class-time lookup uses code 100 + slot code, 113 for slot 13, and
                            // adds the begin-end range on a second line of the label.
                            if (config.ClassTime == ViewPropertyKind.Name)
                            {
                                var ct = classTimes.FirstOrDefault(item1 => item1.TimeValue == 100 + timeValue);
                                if (ct != null)
                                {
                                    time2 = ct.BeginTime + "-" + ct.EndTime;
                                    time = time + Environment.NewLine + time2;
                                }
                            }
                            sheet.Cells[defaultRow, defaultVcol].PutValue(time);
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content1Font.Size;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content1Font.IsBold;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content1Font.Name;
                            // The Content2 range starts right after the label name and its line
                            // break and covers time2; an empty time2 gives a zero-length range.
                            int len1 = (VC4WinFmApp.SolutionMng.GetClassTimeName((int)vcTime.Section, vcTime.SectionsOrder).Name + Environment.NewLine).Length;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.Size = setting.Content2Font.Size;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.IsBold = setting.Content2Font.IsBold;
                            sheet.Cells[defaultRow, defaultVcol].Characters(len1, time2.Length).Font.Name = setting.Content2Font.Name;
                            sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                            if (isNewAllStyle)
                            {
                                sheet.Cells.SetColumnWidth(defaultVcol, setting.CellWidth);
                                defaultVcol++;
                            }
                            else
                            {
                                sheet.Cells.SetRowHeight(defaultRow, setting.CellHeight);
                                defaultRow++;
                            }

                            // The slot code lands at the index equal to this row, or this column
                            // plus one in NewStyle.
                            _ordered.Add(i * 10 + j);
                            #endregion

                            #region 后面时间
                            var publicTimes2 = publicTimes.Where(item1 => item1.TimeValue == (i * 10 + j) && item1.LocationType == LocationTypeEnum.之后);
                            if (publicTimes2.Count() > 0)
                            {
                                foreach (var a in publicTimes2)
                                {
                                    sheet.Cells[defaultRow, defaultVcol].PutValue(a.Name);

                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                                    sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                                    sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                                    if (isNewAllStyle)
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, j2, 1);
                                        sheet.Cells.SetColumnWidth(defaultVcol, setting.PublicWidth);
                                        defaultVcol++;
                                    }
                                    else
                                    {
                                        sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                                        sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                                        defaultRow++;

                                    }
                                    _ordered.Add(0);
                                }
                            }
                            #endregion
                        }

                        if (!isNewAllStyle)
                        {
                            sheet.Cells[defaultRow, defaultVcol].PutValue("");
                            sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                            sheet.Cells.Merge(defaultRow, defaultVcol, 1, i2);
                            sheet.Cells.SetRowHeight(defaultRow, 3);
                            defaultRow++;
                            _ordered.Add(0);
                        }
                    }
                }
                #endregion
                // Fill step: because the table sits at the sheet origin, positions are absolute,
                // with row index from _ordered and column day + 1, or row day + 3 and column index
                // - 1 in NewStyle.
                var scheduleEntity = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(item, true);
                if (scheduleEntity != null)
                {
                    //获取偏移量
                    foreach (var v in vcSolution.EachTime())
                    {
                        if (scheduleEntity.CellMatrix[v.Value] != null)
                        {
                            SchCellDt schCellDt = scheduleEntity.CellMatrix[v.Value];
                            int indexarr = _ordered.IndexOf((int)v.Section * 10 + v.SectionsOrder);

                            int indexRow = isNewAllStyle ? (v.Day + 3) : indexarr;
                            int indexCol = isNewAllStyle ? (indexarr - 1) : (v.Day + 1);

                            if (schCellDt.AtomList != null && schCellDt.AtomList.Count > 0)
                            {
                                string subjectText = "", classText = "", roomText = "", teacherText = "";
                                //有原子，肯定排课的
                                foreach (ISchAtomDt atr in schCellDt.AtomList)
                                {
                                    if (atr is SchAtomDt_LsnAct)
                                    {
                                        var a = atr as SchAtomDt_LsnAct;
                                        var LsnAct = a.LsnAct;

                                        #region 临时活动
                                        EnVCCustomAct cumstom = null;
                                        // Custom-activity filter: a teacher's export skips atoms
                                        // of activities that do not list that teacher.
                                        if (LsnAct.CustomId > 0)
                                        {
                                            cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct( LsnAct.CustomId);
                                            //对象是老师
                                            if (item is EnVCTeacher && cumstom != null && !cumstom.ExTeacherIdList.Contains(item.AutoId))
                                            {
                                                continue;
                                            }
                                        }
                                        #endregion

                                        var lesson = a.LsnAct.Lesson;
                                        var ViewLesson = new ViewLesson(lesson);

                                        // Teacher and squad text follow config.Teacher and
                                        // config.Squad as in DoubleEntity.
                                        string tmpTeacher = config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? ViewLesson.TeacherNames : (string.IsNullOrEmpty(ViewLesson.TeacherNames) ? ViewLesson.TeacherNames : ViewLesson.TeacherShortNames);

                                        string tmpClass = config.Squad == ViewPropertyKind.Invalid ? "" : config.Squad == ViewPropertyKind.Name ? ViewLesson.SquadNames : ViewLesson.SquadShortNames;

                                        classText += string.IsNullOrEmpty(tmpClass) ? "" : (tmpClass + "|");
                                        #region 临时活动
                                        // The re-read act picks between the temporary,
                                        // custom-activity and regular text branches, checked in
                                        // that order.
                                        LsnAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(LsnAct.AutoId);
                                        if (LsnAct != null && LsnAct.IsTemp)
                                        {
                                            if (LsnAct.TempType == TempActType.代课)
                                            {
                                                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(LsnAct.TempSubjectId);
                                                var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(LsnAct.TempTeacherId);

                                                subjectText = (string.IsNullOrEmpty(subjectText) ? "" : (subjectText + "|")) + (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ViewLesson.GetOddEvenWeek(config.Subject) : "");

                                                teacherText = (string.IsNullOrEmpty(teacherText) ? "" : (teacherText + "|")) + (config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? teacher.Name : teacher.ShortName) + "";
                                            }
                                            else
                                            {
                                                subjectText = (string.IsNullOrEmpty(subjectText) ? "" : (subjectText + "|")) + (config.Subject == ViewPropertyKind.Name ? ViewLesson.SubjectNames : ViewLesson.SubjectShortNames) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ViewLesson.GetOddEvenWeek(config.Subject) : "");

                                                teacherText = (string.IsNullOrEmpty(teacherText) ? "" : (teacherText + "|")) + (config.Teacher == ViewPropertyKind.Invalid ? "" : config.Teacher == ViewPropertyKind.Name ? ViewLesson.TeacherNames : ViewLesson.TeacherShortNames) + "";
                                            }
                                        }
                                        #endregion
                                        else if (cumstom != null)
                                        {
                                            #region 临时教师
                                            EnVCClassroom mineclassroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                            var mineteacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));

                                            var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);
                                            subjectText += (config.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ("(" + ViewLesson.OddEvenWeekStrNoEvery + "周)") : "") + "|";
                                            roomText += mineclassroom?.Name + "|";

                                            teacherText += string.Join("、", mineteacher.Select(ii => ii.Name).Distinct().ToArray()) + "|";
                                            #endregion
                                        }
                                        else
                                        {
                                            roomText += config.Classroom == ViewPropertyKind.Invalid ? "" : (string.IsNullOrEmpty(ViewLesson.ClassroomNames) ? "" : ViewLesson.ClassroomNames) + "|";

                                            teacherText += (string.IsNullOrEmpty(tmpTeacher) ? "" : tmpTeacher) + "|";

                                            subjectText += (config.Subject == ViewPropertyKind.Name ? ViewLesson.SubjectNames : ViewLesson.SubjectShortNames) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? ("(" + ViewLesson.OddEvenWeekStrNoEvery + "周)") : "") + "|";
                                        }
                                    }
                                }
                                #region 处理 格式情况
                                // Same cleanup as DoubleEntity: the subject line is always
                                // present, the other lines are dropped when only pipes remain.
                                subjectText = subjectText.TrimEnd('|') + Environment.NewLine;
                                classText = classText.Replace("|", "").Length == 0 ? "" : classText.TrimEnd('|') + Environment.NewLine;
                                teacherText = teacherText.Replace("|", "").Length == 0 ? "" : teacherText.TrimEnd('|') + Environment.NewLine;
                                roomText = roomText.Replace("|", "").Length == 0 ? "" : roomText.TrimEnd('|') + Environment.NewLine;
                                #endregion
                                string cellText = subjectText + classText + teacherText + roomText;

                                cellText = cellText.Trim('\n').Trim('\r');
                                sheet.Cells[indexRow, indexCol].PutValue(cellText);

                                #region 对特殊字符修改字体大小及粗体

                                // Content1 for the whole cell, Content2 from the second line on
                                // when the cell holds more than the subject line.
                                sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Content1Font.Size;
                                sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Content1Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Content1Font.Name;
                                if (cellText.Length > subjectText.Length)
                                {
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.Size = setting.Content2Font.Size;
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.IsBold = setting.Content2Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Characters(subjectText.Length, cellText.Length - subjectText.Length).Font.Name = setting.Content2Font.Name;
                                }
                                #endregion
                            }
                            else
                            {
                                // Cells without atoms show EstopRemarks in the Content1 font.
                                sheet.Cells[indexRow, indexCol].PutValue(schCellDt.EstopRemarks);
                                sheet.Cells[indexRow, indexCol].Style.Font.Size = setting.Content1Font.Size;
                                sheet.Cells[indexRow, indexCol].Style.Font.IsBold = setting.Content1Font.IsBold;
                                sheet.Cells[indexRow, indexCol].Style.Font.Name = setting.Content1Font.Name;
                            }
                            sheet.Cells[indexRow, indexCol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[indexRow, indexCol].Style.HorizontalAlignment = TextAlignmentType.Center;
                            sheet.Cells[indexRow, indexCol].Style.IsTextWrapped = true;
                        }
                    }
                }

                // Borders for the sheet are handed to ExcelImportExportImpl.AddBorders with 0, 0
                // after every cell is written, instead of cell by cell.
                ExcelImportExportImpl.AddBorders(sheet, 0, 0);
                // Footer row: j2 plus the number of non-empty groups plus 2. Days-as-columns
                // example: 8 slots, 2 public times and 2 non-empty groups give 11 + 2 + 2 = 15,
                // while the table fills rows 0 to 14 (two titles, day header, 8 slots, 2 bands, 2
                // spacers), so the footer starts right below it.
                defaultRow = j2 + vcSolution.SectionSizeArr.Count(x => { return x > 0; }) + 2;
                defaultVcol = 0;
                // The BeginDate line is right-aligned and merged across the table width; a null or
                // empty value adds no row.
                if (!string.IsNullOrEmpty(BeginDate))
                {
                    #region 时间
                    sheet.Cells[defaultRow, defaultVcol].PutValue(BeginDate);
                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                    sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                    sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                    sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                    sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Right;
                    sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                    sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                    sheet.Cells.Merge(defaultRow, 0, 1, i2);
                    defaultRow++;
                    #endregion
                }
                // Each non-empty remark gets its own left-aligned merged row with PublicHeight;
                // null or empty entries are skipped without leaving a gap.
                if (Remarks != null)
                {
                    foreach (var t in Remarks)
                    {
                        if (!string.IsNullOrEmpty(t))
                        {
                            #region 信息
                            sheet.Cells[defaultRow, defaultVcol].PutValue(t);
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Size = setting.Content3Font.Size;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.IsBold = setting.Content3Font.IsBold;
                            sheet.Cells[defaultRow, defaultVcol].Style.Font.Name = setting.Content3Font.Name;
                            sheet.Cells[defaultRow, defaultVcol].Style.VerticalAlignment = TextAlignmentType.Center;
                            sheet.Cells[defaultRow, defaultVcol].Style.HorizontalAlignment = TextAlignmentType.Left;
                            sheet.Cells[defaultRow, defaultVcol].Style.IsTextWrapped = true;
                            sheet.Cells.SetRowHeight(defaultRow, setting.PublicHeight);
                            sheet.Cells.Merge(defaultRow, 0, 1, i2);
                            defaultRow++;
                            #endregion
                        }
                    }
                }
            }
            // All sheets are saved together to saveFileName; any exception is shown with its
            // message and returned as false.
            string FileName = saveFileName;
            try
            {
                workbook.Save(FileName);
                return true;
            }
            catch (Exception ex)
            {
                ExUI.ShowErrInfo("导出课表失败" + ex.Message);
                return false;
            }
        }
        #endregion
    }
}
