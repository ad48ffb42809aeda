/*
 * Draws the schedules of every squad or every teacher as one grid in a print preview, with day
 * columns across and one row per entity, split into pages by blocks of days and blocks of rows.
 * Load fills Squads or Teachers and ScheduleEntityDict, then ReloadSetting reads fonts, margins,
 * cell sizes and display flags from user config and works out PageDay and PageEntity.
 * document_PrintPage draws one page from CurrentDayIndex and CurrentEntityIndex, where -1 means
 * the page also carries the name column or the header row. The paging buttons and the print run
 * move those indexes. Checkbox and radio handlers save settings and call ReloadSetting, which sets
 * IsReadloadSetting so the handlers it triggers do not save or reload again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using Data;
using Data.Common;
using TorsaRen.Extend;
using View.ClientUI.Class.Print;
using View.ClientUI.New.ViewSchedule;

namespace View.ClientUI.New.Print
{
    public partial class PrintPreviewFmAll : Form
    {
        /// <summary>
        /// Platform invoke into shell32's ShellExecute, which asks the shell to open or run a file
        /// with a verb, parameters, working directory and show command.
        /// </summary>
        [DllImport("shell32.dll ")]
        public static extern int ShellExecute(IntPtr hwnd, string lpszOp, string lpszFile,
                                               string lpszParams, string lpszDir, int FsShowCmd);

        /// <summary>
        /// Reflection handle to PrintPreviewControl's non-public "position" field, read to get the
        /// preview's current scroll offset.
        /// </summary>
        FieldInfo m_Position;
        /// <summary>
        /// Reflection handle to the control's non-public SetPositionNoInvalidate, used by the wheel
        /// and drag handlers to set the scroll offset.
        /// </summary>
        MethodInfo m_SetPositionMethod;
        /// <summary>
        /// True between MouseDown and MouseUp; MouseMove only drags the preview while it is set.
        /// </summary>
        bool isMouseDown = false;
        Point startPosition = new Point();
        Point endPosition = new Point();
        /// <summary>
        /// Scroll offset captured at MouseDown; each drag step is applied relative to it, so the
        /// moves do not add up.
        /// </summary>
        Point curPos;
        /// <summary>
        /// Filled only for the 班级 type, sorted by Sequence, with squads that have no schedule
        /// removed; a list index is the row index that document_PrintPage draws.
        /// </summary>
        private IList<EnVCSquad> Squads;
        /// <summary>
        /// Filled only for the 教师 type, in the same way as Squads.
        /// </summary>
        private IList<EnVCTeacher> Teachers;
        /// <summary>
        /// Schedules keyed by entity AutoId; its Count is the total row count for paging, for
        /// automatic cell height and for the end-of-page checks, so it must hold the same entities
        /// as the active list.
        /// </summary>
        private Dictionary<long, ScheduleByEntity> ScheduleEntityDict;
        /// <summary>
        /// Rebuilt by every ReloadSetting; it decides which of subject, teacher, squad and
        /// classroom text goes into a cell and which paper type the export uses.
        /// </summary>
        public VcViewConfigItem PrintConfig { get; set; }
        /// <summary>
        /// Set only around document.Print() in btnPrint_Click; document_PrintPage uses it to choose
        /// between moving to the next page and updating the preview's paging buttons.
        /// </summary>
        public bool IsPrint { get; set; }
        /// <summary>
        /// Chooses which list supplies the rows; the constructor defaults it to 班级, and it must be
        /// set before Load because Load and ReloadSetting both branch on it.
        /// </summary>
        public TreeTypeEnum EntityType { get; set; }
        public VcSolution Solution { get; set; }
        public IList<EnVCPublicTime> PublicTimes { get; set; }
        public IList<EnVCClassTime> ClassTimes { get; set; }
        /// <summary>
        /// Font2 draws the header and name text, Font3 the subject line and Font4 the teacher,
        /// squad and classroom lines; all four come from user config in ReloadSetting.
        /// </summary>
        public Font Font1 { get; set; }
        public Font Font2 { get; set; }
        public Font Font3 { get; set; }
        public Font Font4 { get; set; }
        /// <summary>
        /// Width of one section column; a stored value of zero or less makes ReloadSetting fit
        /// every active day onto one page.
        /// </summary>
        public int CellWidth { get; set; }
        /// <summary>
        /// Height of one entity row; a stored value of zero or less makes ReloadSetting fit every
        /// entity onto one page.
        /// </summary>
        public int CellHeight { get; set; }
        /// <summary>
        /// Width of the name column on the left of the grid.
        /// </summary>
        public int TitleWidth { get; set; }
        /// <summary>
        /// Height of the header row; the top half holds the day name and the bottom half the
        /// section names.
        /// </summary>
        public int TitleHeitht { get; set; }
        public int PublicTimeHeight { get; set; }
        /// <summary>
        /// These four strings are loaded from the vc.print.msg section by ReloadSetting.
        /// </summary>
        public string ActDate { get; set; }
        public string Remark1 { get; set; }
        public string Remark2 { get; set; }
        public string Remark3 { get; set; }
        /// <summary>
        /// Margins are in the same units as the page size: ReloadSetting multiplies the stored
        /// count by the pixel size of Font2.
        /// </summary>
        public int MarginTop { get; set; }
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        /// <summary>
        /// Set for the whole of ReloadSetting, because assigning Checked there fires CheckedChanged
        /// handlers that would otherwise save and reload again.
        /// </summary>
        public bool IsReadloadSetting { get; set; }
        /// <summary>
        /// Index of the last day drawn by the previous column block, or -1 for the first block,
        /// which also draws the name column; with PageDay 3, -1 shows days 0 to 2, and after moving
        /// to 2 the page shows days 3 to 5.
        /// </summary>
        public int CurrentDayIndex { get; set; }
        /// <summary>
        /// Index of the last entity drawn by the previous row block, or -1 for the first block,
        /// which also draws the header row; it steps the same way as CurrentDayIndex.
        /// </summary>
        public int CurrentEntityIndex { get; set; }
        /// <summary>
        /// Number of day columns that fit on one page.
        /// </summary>
        public int PageDay { get; set; }
        /// <summary>
        /// Number of entity rows that fit on one page.
        /// </summary>
        public int PageEntity { get; set; }
        /// <summary>
        /// Page width and height in PaperSize units, swapped when the page is landscape.
        /// </summary>
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        /// <summary>
        /// Sets fixed title sizes, loads the solution and its time tables from the running
        /// application, looks up the preview's private scroll members and wires the mouse handlers;
        /// the dictionary is created before InitializeComponent so it exists before any
        /// designer-wired handler runs.
        /// </summary>
        public PrintPreviewFmAll()
        {
            ScheduleEntityDict = new System.Collections.Generic.Dictionary<long, CalnoVia.MINEREX5.ScheduleMng.ScheduleByEntity>();
            InitializeComponent();

            this.TitleWidth = 100;
            this.TitleHeitht = 50;
            this.PublicTimeHeight = 25;
            this.Solution = new VcSolution(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution);
            this.PublicTimes = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetPublishTimes();
            this.ClassTimes = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetClassTimes();
            EntityType = TreeTypeEnum.班级;
            // PrintPreviewControl has no public scroll position, so the private field and method
            // are found once here and reused by every wheel and drag event.
            System.Type t = typeof(PrintPreviewControl);
            m_Position = t.GetField("position",
               BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.ExactBinding);
            m_SetPositionMethod = t.GetMethod("SetPositionNoInvalidate",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.ExactBinding);
            // Click is wired as well so the preview takes focus, which it needs to receive wheel
            // events.
            printPreview.MouseWheel += printPreview_MouseWheel;
            printPreview.Click += printPreview_Click;
            printPreview.MouseDown += printPreview_MouseDown;
            printPreview.MouseUp += printPreview_MouseUp;
            printPreview.MouseMove += printPreview_MouseMove;
            // Wheel events that reach the form also scroll the preview.
            this.MouseWheel += printPreview_MouseWheel;
        }

        /// <summary>
        /// Checks for a printer, builds the entity list and its schedules for the current
        /// EntityType, then loads settings; ReloadSetting must come after the lists because
        /// automatic cell height divides by the number of schedules.
        /// </summary>
        private void PrintPreviewFm_Load(object sender, EventArgs e)
        {
            try
            {
                // Reading PrinterSettings throws when no printer is installed; the value is only
                // read to force that check before the document is attached to the preview.
                bool istrue = document.PrinterSettings.IsPlotter;
                printPreview.Document = document;
            }
            catch (Exception)
            {
                ExUI.ShowErrInfo("系统中不存在打印机");
                // Without a printer the document stays off the preview and printing is disabled.
                btnPrint.Enabled = false;
            }

            // Only 班级 and 教师 build a list here; any other type leaves both lists null and the
            // dictionary empty.
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    // Sorting by Sequence fixes the top-to-bottom row order on the page.
                    Squads = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().OrderBy(item => item.Sequence).ToList();

                    // Squads with no schedule are collected and removed after the loop, because
                    // removing from the list inside the foreach would throw.
                    var squadRemoveList = new List<EnVCSquad>();
                    ScheduleEntityDict.Clear();
                    foreach (var s in Squads)
                    {
                        ScheduleByEntity schbd = null;
                        // A squad whose AutoId was already seen reuses the schedule fetched for
                        // it.
                        if (this.ScheduleEntityDict.ContainsKey(s.AutoId))
                            schbd = this.ScheduleEntityDict[s.AutoId];
                        else
                            schbd = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.scheduleMngImpl
                                .GetScheduleByEntity(s, true);
                        // A null schedule drops the squad, which keeps the list indexes lined up
                        // with the dictionary count.
                        if (schbd == null)
                            squadRemoveList.Add(s);
                        else
                            this.ScheduleEntityDict[s.AutoId] = schbd;
                    }
                    foreach (var s in squadRemoveList)
                        Squads.Remove(s);
                    break;
                case TreeTypeEnum.教师:
                    // Teachers are listed with argument 0, sorted by Sequence and filtered the
                    // same way as squads.
                    Teachers = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(0).OrderBy(item => item.Sequence).ToList();
                    var teacherRemoveList = new List<EnVCTeacher>();
                    ScheduleEntityDict.Clear();
                    foreach (var t in Teachers)
                    {
                        ScheduleByEntity schbd = null;
                        if (this.ScheduleEntityDict.ContainsKey(t.AutoId))
                            schbd = this.ScheduleEntityDict[t.AutoId];
                        else
                            schbd = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.scheduleMngImpl
                                .GetScheduleByEntity(t, true);
                        if (schbd == null)
                            teacherRemoveList.Add(t);
                        else
                            this.ScheduleEntityDict[t.AutoId] = schbd;
                    }
                    // Removal after the loop, for the same reason as with squads.
                    foreach (var t in teacherRemoveList)
                        Teachers.Remove(t);
                    break;
                default:
                    break;
            }
            ReloadSetting();
            // For seller agencies the export and print buttons are turned off, leaving only the
            // preview.
            if (AgencyInfo.IsSeller)
            {
                btnExcel.Enabled = false;
                btnExpWord.Enabled = false;
                btnPrint.Enabled = false;
            }
        }
        /// <summary>
        /// Draws one page: for each day column in the current block it draws, row by row, either
        /// the name column or the day's section cells; when printing it then moves the indexes to
        /// the next page, and in preview it only updates the paging buttons.
        /// </summary>
        private void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Despite its name this is the x position where day columns start; it becomes
            // MarginLeft + TitleWidth once the name column has been drawn on this page.
            int y1 = MarginLeft;
            // Top of the first entity row; it moves below the header row when the page carries
            // one.
            int h1 = MarginTop;
            Graphics g = e.Graphics;
            // day_index 0 is used only when CurrentDayIndex is -1, so that first pass draws the
            // name column; later passes draw days CurrentDayIndex+1 to CurrentDayIndex+PageDay.
            for (int day_index = CurrentDayIndex == -1 ? 0 : 1; day_index <= PageDay; day_index++)
            {
                int day = CurrentDayIndex + day_index;
                // A page at the right end of the week can hold fewer than PageDay days.
                if (day >= this.Solution.ActiveDayCount)
                {
                    break;
                }
                // day -1 is the name column.
                if (day == -1)//名称列（最左列）
                {
                    // Rows follow the same pattern: entity_index 0 is used only when
                    // CurrentEntityIndex is -1, to draw the header row.
                    for (var entity_index = CurrentEntityIndex == -1 ? 0 : 1; entity_index <= PageEntity; entity_index++)
                    {
                        var entity = CurrentEntityIndex + entity_index;
                        // The last row block can hold fewer than PageEntity rows.
                        if (entity >= ScheduleEntityDict.Count)
                        {
                            break;
                        }
                        // The corner cell above the names, labelled by entity type.
                        if (entity == -1)//名称列题头
                        {
                            string s = "班级";
                            if (EntityType == TreeTypeEnum.教师)
                            {
                                s = "教师";
                            }
                            // One pixel shorter than the header so its bottom line does not sit on
                            // top of the first name row's top line.
                            RectangleF r = new RectangleF(MarginLeft, MarginTop, TitleWidth, TitleHeitht - 1);
                            g.DrawString(s, Font2, Brushes.Black, r, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = StringAlignment.Center,
                                Alignment = StringAlignment.Center
                            });//绘制题头字符串
                               //绘制边框
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y + (int)r.Height), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X + (int)r.Width, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                        }
                        else
                        {
                            // The first name row sits below the header only on pages that carry
                            // the header row.
                            h1 = MarginTop + ((CurrentEntityIndex == -1) ? TitleHeitht : 0);
                            ScheduleByEntity entityItem;
                            // The same list index picks the entity, and its AutoId finds the
                            // schedule.
                            if (EntityType == TreeTypeEnum.教师)
                                entityItem = ScheduleEntityDict[Teachers[entity].AutoId];
                            else
                                entityItem = ScheduleEntityDict[Squads[entity].AutoId];

                            string entityName = entityItem.Entity.Name;
                            // entity_index - 1 because index 0 is the header row; with
                            // CurrentEntityIndex 9 and CellHeight 30, entity_index 2 is entity 11
                            // at h1 + 30.
                            RectangleF r = new RectangleF(MarginLeft, h1 + (entity_index - 1) * CellHeight, TitleWidth, CellHeight);
                            if (EntityType == TreeTypeEnum.教师)
                            {
                                var teacher = this.Teachers[entity];
                                // The full-name radio shows Name; otherwise ShortName, falling
                                // back to Name when the short name is empty.
                                var teacherDisplayName = radTeacherFullName.Checked == true ? teacher.Name : (string.IsNullOrEmpty(teacher.ShortName) ? teacher.Name : teacher.ShortName);
                                entityName = teacherDisplayName;
                            }
                            g.DrawString(entityName, Font2, Brushes.Black, r, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = StringAlignment.Center,
                                Alignment = StringAlignment.Center
                            });//绘制名称字符串
                               //绘制边框
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y + (int)r.Height), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X + (int)r.Width, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                        }

                    }
                    // Day columns on this page start to the right of the name column.
                    y1 = MarginLeft + TitleWidth;
                }
                else
                {
                    // Each day spans SectionSizeSum cells; with CellWidth 20 and SectionSizeSum 8,
                    // day_index 2 starts 160 to the right of y1.
                    int x = y1 + (day_index - 1) * (Solution.SectionSizeSum * CellWidth);
                    for (var entity_index = CurrentEntityIndex == -1 ? 0 : 1; entity_index <= PageEntity; entity_index++)
                    {
                        int y;
                        var entity = CurrentEntityIndex + entity_index;
                        if (entity >= ScheduleEntityDict.Count)
                        {
                            break;
                        }
                        // The header row for a day: its name on top and one labelled cell per
                        // section below.
                        if (entity == -1)//日期题头
                        {
                            // Data rows on this page start below the header.
                            h1 = MarginTop + TitleHeitht;
                            y = h1 - TitleHeitht;
                            string s = VcTime.DayToText(day, this.Solution.ActiveDayCount);
                            RectangleF r = new RectangleF(x, y, CellWidth * Solution.SectionSizeSum, TitleHeitht / 2);
                            //绘制日期字符串
                            g.DrawString(s, Font2, Brushes.Black, r, new StringFormat
                            {
                                FormatFlags = StringFormatFlags.NoWrap,
                                LineAlignment = StringAlignment.Center,
                                Alignment = StringAlignment.Center
                            });
                            //绘制日期边框
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y + (int)r.Height), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X, (int)r.Y + (int)r.Height));
                            g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X + (int)r.Width, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));


                            //绘制节次时间列
                            for (int sect = 0; sect < 5; sect++)
                            {
                                for (int item = 1; item < Solution.SectionSizeArr[sect] + 1; item++)
                                {
                                    string itemSt = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetClassTimeName(sect, item).Name;
                                    r = new RectangleF(x, y + TitleHeitht / 2, CellWidth, TitleHeitht / 2);
                                    // x moves one cell right for each section label.
                                    x = (int)r.X + CellWidth;
                                    //绘制时间
                                    g.DrawString(itemSt, Font2, Brushes.Black, r, new StringFormat
                                    {
                                        FormatFlags = StringFormatFlags.NoWrap,
                                        LineAlignment = StringAlignment.Center,
                                        Alignment = StringAlignment.Center
                                    });
                                    //绘制边框
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y + (int)r.Height), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X, (int)r.Y + (int)r.Height));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X + (int)r.Width, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                                }
                            }
                            // x goes back to the day's left edge so the data rows start in the
                            // same column as the header.
                            x = y1 + (day_index - 1) * (Solution.SectionSizeSum * CellWidth);
                        }
                        else
                        {
                            // The same row offset as in the name column, so names and cells line
                            // up.
                            y = h1 + (entity_index - 1) * CellHeight;
                            ScheduleByEntity entityItem;
                            if (EntityType == TreeTypeEnum.教师)
                                entityItem = ScheduleEntityDict[Teachers[entity].AutoId];
                            else
                                entityItem = ScheduleEntityDict[Squads[entity].AutoId];

                            //绘制课表主体
                            for (int sect = 0; sect < 5; sect++)
                            {
                                for (int item = 1; item < Solution.SectionSizeArr[sect] + 1; item++)
                                {
                                    RectangleF r = new RectangleF(x, y, CellWidth, CellHeight);
                                    //绘制边框
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y + (int)r.Height), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X, (int)r.Y), new Point((int)r.X, (int)r.Y + (int)r.Height));
                                    g.DrawLine(new Pen(Color.Black, 1), new Point((int)r.X + (int)r.Width, (int)r.Y), new Point((int)r.X + (int)r.Width, (int)r.Y + (int)r.Height));

                                    // The cell key packs day, group and item into decimal digits:
                                    // day 2, group 1, item 3 gives 213; keys stay distinct only
                                    // while group and item stay below 10.
                                    var absIndex = day * 100 + sect * 10 + item;
                                    var cell = entityItem.CellMatrix[absIndex];//取排课矩阵

                                    // Only cells with at least one lesson atom get text; the
                                    // others are left as empty bordered cells.
                                    if (cell != null && cell.AtomList.Count<ISchAtomDt>(atom => atom is SchAtomDt_LsnAct) > 0)
                                    {
                                        var viewItem = new List<string>();
                                        var subject = "";
                                        var teacher = "";
                                        var squad = "";
                                        var classroom = "";
                                        // Several lessons in one cell are joined with spaces
                                        // within each of the four fields.
                                        foreach (var a in cell.AtomList)
                                            if (a is SchAtomDt_LsnAct)
                                            {
                                                var act = (a as SchAtomDt_LsnAct).LsnAct.Lesson;
                                                var view = new CalnoVia.MINEREX4.ClientUI.ViewLesson(act);
                                                // Subject uses the full or short names according to
                                                // PrintConfig, with an odd or even week mark added
                                                // unless the lesson is every week.
                                                subject = (string.IsNullOrEmpty(subject)
                                                    ? ""
                                                    : subject + " ") +
                                                          (PrintConfig.Subject == ViewPropertyKind.Name
                                                              ? view.SubjectNames
                                                              : view.SubjectShortNames) +
                                                          (act.OddEvenWeek == TimeOddEven.EveryWeek
                                                              ? ""
                                                              : view.GetOddEvenWeek(PrintConfig.Subject));
                                                // An Invalid kind adds nothing, so a hidden field
                                                // stays empty and is not drawn.
                                                squad = (string.IsNullOrEmpty(squad) ? "" : squad + " ") +
                                                        (PrintConfig.Squad == ViewPropertyKind.Invalid
                                                            ? ""
                                                            : view.SquadShortNames);
                                                // The teacher field follows the full-name radio
                                                // directly, not PrintConfig's Name or ShortName
                                                // kind.
                                                teacher = (string.IsNullOrEmpty(teacher) ? "" : teacher + " ") +
                                                        (PrintConfig.Teacher == ViewPropertyKind.Invalid
                                                            ? ""
                                                            : (this.radTeacherFullName.Checked ? view.TeacherNames : view.TeacherShortNames));
                                                classroom = (string.IsNullOrEmpty(classroom) ? "" : classroom + " ") +
                                                          (PrintConfig.Classroom == ViewPropertyKind.Invalid
                                                              ? ""
                                                              : view.ClassroomNames);

                                            }
                                        viewItem.Add(subject);
                                        viewItem.Add(teacher);
                                        viewItem.Add(squad);
                                        viewItem.Add(classroom);
                                        // Counts the non-empty lines; the cell height is shared
                                        // equally among them.
                                        var sizeTmp = viewItem.Count<string>(text => !string.IsNullOrEmpty(text));

                                        if (sizeTmp > 0)
                                        {
                                            // With CellHeight 60 and three lines each line gets
                                            // 20, and the lines are drawn in a fixed order,
                                            // skipping empty ones.
                                            int perHeight = CellHeight / viewItem.Count<string>(text => !string.IsNullOrEmpty(text));
                                            int perIndex = 0;
                                            if (!string.IsNullOrEmpty(subject))//绘制科目
                                            {
                                                r = new RectangleF(x, y + perIndex * perHeight, CellWidth, perHeight);
                                                g.DrawString(subject, Font3, Brushes.Black, r, new StringFormat
                                                {
                                                    FormatFlags = StringFormatFlags.NoWrap,
                                                    LineAlignment = sizeTmp > 1 ? StringAlignment.Far : StringAlignment.Center,
                                                    Alignment = StringAlignment.Center
                                                });
                                                perIndex++;
                                            }
                                            if (!string.IsNullOrEmpty(teacher))//绘制教师
                                            {
                                                // Lower lines get a rectangle 4 taller than their
                                                // share so the text has some room below.
                                                r = new RectangleF(x, y + perIndex * perHeight, CellWidth, perHeight + 4);
                                                g.DrawString(teacher, Font4, Brushes.Black, r, new StringFormat
                                                {
                                                    FormatFlags = StringFormatFlags.NoWrap,
                                                    LineAlignment = sizeTmp == 3 ? StringAlignment.Center : StringAlignment.Near,
                                                    Alignment = StringAlignment.Center
                                                });
                                                perIndex++;
                                            }
                                            if (!string.IsNullOrEmpty(squad))//绘制班级
                                            {
                                                r = new RectangleF(x, y + perIndex * perHeight, CellWidth, perHeight + 4);
                                                g.DrawString(squad, Font4, Brushes.Black, r, new StringFormat
                                                {
                                                    FormatFlags = StringFormatFlags.NoWrap,
                                                    LineAlignment = sizeTmp == 2 ? StringAlignment.Near : (perIndex == 2 ? StringAlignment.Near : StringAlignment.Center),
                                                    Alignment = StringAlignment.Center
                                                });
                                                perIndex++;
                                            }
                                            if (!string.IsNullOrEmpty(classroom))//绘制教室
                                            {
                                                r = new RectangleF(x, y + perIndex * perHeight, CellWidth, perHeight + 4);
                                                g.DrawString(classroom, Font4, Brushes.Black, r, new StringFormat
                                                {
                                                    FormatFlags = StringFormatFlags.NoWrap,
                                                    LineAlignment = sizeTmp == 2 ? StringAlignment.Near : (perIndex == 2 ? StringAlignment.Near : StringAlignment.Center),
                                                    Alignment = StringAlignment.Center
                                                });
                                                perIndex++;
                                            }
                                        }
                                    }
                                    // Next section cell to the right.
                                    x += CellWidth;
                                }
                            }
                            // x goes back to the day's left edge for the next row.
                            x = y1 + (day_index - 1) * (Solution.SectionSizeSum * CellWidth);
                        }
                    }
                }
            }
            // When printing, rows are paged first and then day blocks; with 30 entities and
            // PageEntity 12 the row index goes -1, 11, 23, and since 23 + 12 reaches 29 the next
            // page starts the next day block at the header row.
            if (IsPrint)
            {
                // Printing ends only when both the last row and the last day have been drawn.
                if (CurrentEntityIndex + PageEntity >= ScheduleEntityDict.Count - 1 && CurrentDayIndex + PageDay >= Solution.ActiveDayCount - 1)
                {
                    e.HasMorePages = false;
                }
                else
                {
                    if (CurrentEntityIndex + PageEntity >= ScheduleEntityDict.Count - 1)
                    {
                        CurrentDayIndex = CurrentDayIndex + PageDay;
                        CurrentEntityIndex = -1;
                    }
                    else
                        CurrentEntityIndex = CurrentEntityIndex + PageEntity;
                    e.HasMorePages = true;
                }
            }
            else
            {
                // In preview the indexes stay put, and only the paging buttons are updated through
                // Invoke on the form's thread; HasMorePages stays false, so the preview always
                // holds a single page.
                Invoke(new EventHandler(delegate
                {
                    if (CurrentEntityIndex + PageEntity >= ScheduleEntityDict.Count - 1 && CurrentDayIndex + PageDay >= Solution.ActiveDayCount - 1)
                        btnNextPage.Enabled = false;
                    else
                        btnNextPage.Enabled = true;
                    // Previous is enabled when either index can step back by a full block without
                    // going below -1; from the top of the first block, -1 - 12 is below -1 and the
                    // button is disabled.
                    if (CurrentEntityIndex - PageEntity >= -1 || CurrentDayIndex - PageDay >= -1)
                    {
                        btnPrePage.Enabled = true;
                    }
                    else
                        btnPrePage.Enabled = false;
                }));
                e.HasMorePages = false;
            }
        }
        /// <summary>
        /// Rebuilds everything the page drawing depends on from user config and the controls,
        /// recomputes cell size and page capacity, goes back to the first page and redraws the
        /// preview.
        /// </summary>
        private void ReloadSetting()
        {
            IsReadloadSetting = true;
            var font1 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print", @"Font1", "",
                null);
            var font2 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print", @"Font2", "",
                null);
            var font3 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print", @"Font3", "",
                null);
            var font4 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print", @"Font4", "",
                null);

            Font1 = FontHelper.GetFont(font1);
            Font2 = FontHelper.GetFont(font2);
            Font3 = FontHelper.GetFont(font3);
            Font4 = FontHelper.GetFont(font4);

            ActDate = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print.msg", @"ActDate", "",
                null);
            Remark1 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print.msg", @"Remark1", "",
                null);
            Remark2 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print.msg", @"Remark2", "",
                null);
            Remark3 = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString(@"vc.print.msg", @"Remark3", "",
                null);

            // Margins are stored as multiples of the Font2 pixel size; with a px of 12 the default
            // top of 6 gives 72.
            int px = FontHelper.GetFontPx(Font2);
            MarginTop = px * CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"Top", 6,
                                                                                                @"vc.print");
            MarginBottom = px * CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"Bottom",
                                                                                                   4, @"vc.print");
            MarginLeft = px * CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"Left", 4,
                                                                                                 @"vc.print");
            MarginRight = px * CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"Right",
                                                                                                  4, @"vc.print");

            // The default of 0 for both cell sizes asks for automatic fitting further down.
            CellWidth = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"CellWidth", 0,
                                                                                           @"vc.print");
            CellHeight = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadInt32(@"vc.marign", @"CellHeight", 0,
                                                                                            @"vc.print");

            // The format is subject|teacher|classroom|squad|paper: subject 1 means full names,
            // teacher 1 full, 2 short and anything else hidden, classroom and squad 1 shown, paper
            // 1 for A4 and 2 for A3.
            var setting = "1|1|1|1|0";
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    // The checkbox for the entity's own type is disabled, since its name is
                    // already the row label.
                    setting = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("printsquadsetting", "display1", "1|1|1|1|0", null);
                    cbSquad.Enabled = false;
                    break;
                case TreeTypeEnum.教师:
                    setting = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("printseteacherting", "display1", "1|1|1|1|0", null);
                    cbTeacher.Enabled = false;
                    break;
                case TreeTypeEnum.教学场所:
                    setting = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("printsetClassroomting", "display1", "1|1|1|1|0", null);
                    cbClassroom.Enabled = false;
                    break;
                default:
                    break;
            }
            try
            {
                // Setting Checked here fires the CheckedChanged handlers, which return early while
                // IsReadloadSetting is set.
                var ss = setting.Split('|');
                radSubjectFullName.Checked = ss[0] == "1";
                radSubjectShortName.Checked = ss[0] != "1";
                // The teacher line is shown for stored 1 or 2, and that value then picks full or
                // short names.
                cbTeacher.Checked = ss[1] == "1" || ss[1] == "2";
                if (cbTeacher.Checked)
                {
                    if (ss[1] == "1")
                        radTeacherFullName.Checked = true;
                    else
                        radTeacherShortName.Checked = true;
                }
                cbClassroom.Checked = ss[2] == "1";
                cbSquad.Checked = ss[3] == "1";
                if (ss.Count<string>() == 5)
                {
                    radA4.Checked = ss[4] == "1";
                    radA3.Checked = ss[4] == "2";
                }
                else
                {
                    radA4.Checked = ss[4] == "1";
                }

            }
            catch
            {
                // A stored string with too few fields ends up here, which restores full subject
                // names and shows all three extra lines.
                radSubjectFullName.Checked = true;
                radSubjectShortName.Checked = false;
                cbClassroom.Checked = true;
                cbSquad.Checked = true;
                cbTeacher.Checked = true;
            }
            finally
            {
                // PrintConfig is built from the controls whether parsing worked or not.
                PrintConfig = new VcViewConfigItem
                {
                    Squad = cbSquad.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                    Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                    Teacher = cbTeacher.Checked ? (radTeacherFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName) : ViewPropertyKind.Invalid,
                    Subject = radSubjectFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName
                };
            }
            // The entity's own type is never written into the cells.
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    PrintConfig.Squad = ViewPropertyKind.Invalid;
                    break;
                case TreeTypeEnum.教师:
                    PrintConfig.Teacher = ViewPropertyKind.Invalid;
                    break;
                case TreeTypeEnum.教学场所:
                    PrintConfig.Classroom = ViewPropertyKind.Invalid;
                    break;
                default:
                    break;
            }
            try
            {
                // Orientation defaults to landscape; the Direction handler writes IsHorizontal
                // before its guard, so syncing the radios writes back the value just read.
                document.DefaultPageSettings.Landscape = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadBoolean(@"vc.print", @"IsHorizontal",
                                                                                                                              true, @"vc.print");
                radX.Checked = document.DefaultPageSettings.Landscape;
                radY.Checked = !document.DefaultPageSettings.Landscape;

                // PaperSize is in hundredths of an inch and always portrait, so landscape swaps
                // the sides: an A4 of 827 by 1169 gives PageWidth 1169.
                PageWidth = document.DefaultPageSettings.Landscape
                                      ? document.DefaultPageSettings.PaperSize.Height
                                      : document.DefaultPageSettings.PaperSize.Width;
                PageHeight = document.DefaultPageSettings.Landscape
                                       ? document.DefaultPageSettings.PaperSize.Width
                                       : document.DefaultPageSettings.PaperSize.Height;

                // Automatic width fits all days: with PageWidth 1169, TitleWidth 100, side margins
                // 48 each and 5 days of 8 sections, 973 / 40 gives a CellWidth of 24 and PageDay
                // 5.
                if (this.CellWidth <= 0)
                {
                    this.CellWidth = (this.PageWidth - this.TitleWidth - this.MarginLeft - this.MarginRight) / (this.Solution.ActiveDayCount * this.Solution.SectionSizeSum);
                    PageDay = this.Solution.ActiveDayCount;
                }
                else
                    PageDay = (this.PageWidth - this.TitleWidth - this.MarginLeft - this.MarginRight) / (this.CellWidth * this.Solution.SectionSizeSum);
                if (this.CellHeight <= 0)
                {
                    // Automatic height fits all rows below the header; with no entities this
                    // division throws, and the empty catch below leaves the page indexes and
                    // preview as they were.
                    this.CellHeight = (this.PageHeight - this.TitleHeitht - this.MarginTop - this.MarginBottom) / this.ScheduleEntityDict.Count;
                    PageEntity = ScheduleEntityDict.Count;
                }
                else
                    PageEntity = (this.PageHeight - this.TitleHeitht - this.MarginTop - this.MarginBottom) / this.CellHeight;
                // Any settings change goes back to the first page.
                CurrentDayIndex = -1;
                CurrentEntityIndex = -1;
                // Writing the computed sizes back means later loads treat them as fixed and derive
                // PageDay and PageEntity from them.
                CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteInt32(@"vc.marign", @"CellWidth", this.CellWidth,
                                                                                    @"vc.print");
                CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteInt32(@"vc.marign", @"CellHeight", this.CellHeight,
                                                                                    @"vc.print");
                printPreview.InvalidatePreview();
            }
            catch (Exception)
            {
            }
            // The paper type used by the export follows the A3 radio.
            if (this.radA3.Checked)
                PrintConfig.PagerType = ExcelSettingType.全A3横向;
            else
                PrintConfig.PagerType =  ExcelSettingType.全A4横向;
            IsReadloadSetting = false;
        }//加载设置

        /// <summary>
        /// Subject and teacher name radios save the display string, which also reloads.
        /// </summary>
        private void SubjectName_CheckedChanged(object sender, EventArgs e) => SaveDisplaySetting();
        /// <summary>
        /// Saves the orientation, then recomputes the layout unless this change came from inside
        /// ReloadSetting.
        /// </summary>
        private void Direction_CheckedChanged(object sender, EventArgs e)
        {
            CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteBoolean(@"vc.print", @"IsHorizontal", radX.Checked,
                                                                                 @"vc.print");
            if (IsReadloadSetting)
                return;
            ReloadSetting();
        }

        /// <summary>
        /// Besides saving, the teacher name choice is only available while the teacher line is
        /// shown.
        /// </summary>
        private void Display_CheckedChanged(object sender, EventArgs e)
        {
            SaveDisplaySetting();
            if (cbTeacher.Checked)
                this.panleTeacherName.Enabled = true;
            else
                this.panleTeacherName.Enabled = false;
        }
        /// <summary>
        /// Writes the display string for the current EntityType in the format ReloadSetting reads,
        /// then reloads so the preview shows the change; it does nothing while a reload is running.
        /// </summary>
        private void SaveDisplaySetting()
        {
            if (IsReadloadSetting)
                return;
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("printsquadsetting",
                        "display1",
                        (radSubjectFullName.Checked ? 1 : 0) + "|" +
                            (cbTeacher.Checked ? (radTeacherFullName.Checked ? 1 : 2) : 0) + "|" +
                            (cbClassroom.Checked ? 1 : 0) + "|" +
                            (cbSquad.Checked ? 1 : 0) + "|" +
                            (radA4.Checked ? 1 : 2),
                        "printsetting");
                    break;
                case TreeTypeEnum.教师:
                    CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("printseteacherting",
                        "display1",
                         (radSubjectFullName.Checked ? 1 : 0) + "|" +
                            (cbTeacher.Checked ? 1 : 0) + "|" +
                            (cbClassroom.Checked ? 1 : 0) + "|" +
                            (cbSquad.Checked ? 1 : 0) + "|" +
                            (radA4.Checked ? 1 : 2),
                        "printsetting");
                    break;
                case TreeTypeEnum.教学场所:
                    CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("printsetClassroomting",
                        "display1",
                         (radSubjectFullName.Checked ? 1 : 0) + "|" +
                            (cbTeacher.Checked ? 1 : 0) + "|" +
                            (cbClassroom.Checked ? 1 : 0) + "|" +
                            (cbSquad.Checked ? 1 : 0) + "|" +
                            (radA4.Checked ? 1 : 2),
                        "printsetting");
                    break;
                default:
                    break;
            }
            ReloadSetting();
        }
        /// <summary>
        /// Zoom changes by 0.2 per click.
        /// </summary>
        private void btnBig_Click(object sender, EventArgs e) => printPreview.Zoom += 0.2;

        private void btnSmall_Click(object sender, EventArgs e) => printPreview.Zoom -= 0.2;

        private void btnRemark_Click(object sender, EventArgs e)
        {
            // A confirmed remark dialog reloads, which re-reads the vc.print.msg strings.
            ReMarkMsgFm fm = new ReMarkMsgFm();
            if (fm.ShowDialog() == DialogResult.OK)
                ReloadSetting();
        }

        private void btnFontSize_Click(object sender, EventArgs e)
        {
            // The dialog gets the current fonts; ReloadSetting then re-reads the fonts from user
            // config, not from the dialog.
            FontSizeSettingFm fm = new FontSizeSettingFm();
            fm.Font1 = Font1;
            fm.Font2 = Font2;
            fm.Font3 = Font3;
            fm.Font4 = Font4;
            if (fm.ShowDialog() == DialogResult.OK)
                ReloadSetting();
        }

        private void btnPrintSetting_Click(object sender, EventArgs e)
        {
            // The page settings dialog starts from the document's current settings.
            var printSettingFm = new PrintSettingFm
            {
                Setting = document.DefaultPageSettings
            };
            if (printSettingFm.ShowDialog() != DialogResult.OK)
                return;
            // ReloadSetting then applies the saved orientation over the returned settings and
            // recomputes the page size.
            document.DefaultPageSettings = printSettingFm.Setting;
            ReloadSetting();
        } //打印设置
        private void btnMarginSetting_Click(object sender, EventArgs e)
        {
            var fm = new DistanceSettingFm();
            if (fm.ShowDialog() == DialogResult.OK)
                ReloadSetting();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing is refused while the schedule has unsaved lesson changes.
            if (CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("课程活动发生了变化请先保存方案");
                return;
            }
            // Binding the dialog to the document applies the chosen printer and copies to it.
            printDialog1.Document = document;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // IsPrint switches document_PrintPage into multi-page mode for the length of
                // Print(). The page indexes are reset first so printing starts from page one
                // whatever the preview is showing. The preview leaves its own controller on the
                // document, so a standard one sends the pages to the printer.
                IsPrint = true;
                CurrentDayIndex = -1;
                CurrentEntityIndex = -1;
                document.PrintController = new StandardPrintController();
                document.Print();
                IsPrint = false;
            }
        }

        private void btnClose_Click(object sender, EventArgs e) => Close();
        private void btnExcel_Click(object sender, EventArgs e)
        {
            // The same unsaved-changes check as printing.
            if (CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("课程活动发生了变化请先保存方案");
                return;
            }
            var sfd = ExFileDialog.GetSaveFileName("导出到Excel", "",
                                                   CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.Path_ScheduleOutput);
            if (string.IsNullOrEmpty(sfd))
                return;
            ExUI.ShowInfo("功能即将上线！");
        }

        /// <summary>
        /// Scrolls the preview vertically by an amount scaled to wheel notches, system scroll lines
        /// and zoom, bypassing the control's own wheel handling.
        /// </summary>
        private void printPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!SystemInformation.MouseWheelPresent) return;
            int delta;
            // Integer division counts whole notches: Delta 120 with a scroll delta of 120 gives 1,
            // then 3 lines × 12 × zoom 1 gives 36; a partial notch below one full delta gives 0.
            float temp = Math.Abs(e.Delta) / SystemInformation.MouseWheelScrollDelta;
            temp *= (float)(SystemInformation.MouseWheelScrollLines);
            temp *= 12.0f;
            temp *= (float)(printPreview.Zoom);

            // A negative delta means wheel down, which moves the view down by a positive offset.
            if (e.Delta < 0)
                delta = (int)temp;
            else
                delta = -(int)temp;
            // Reads the private position and sets the new one without a full invalidate.
            Point pos = (Point)m_Position.GetValue(printPreview);
            m_SetPositionMethod.Invoke(printPreview, new object[] { new Point(pos.X, pos.Y + delta) });
        }

        private void printPreview_Click(object sender, EventArgs e)
        {
            printPreview.Select();//定位到当前窗口，否则无法接收鼠标滚动事件
            printPreview.Focus();
        }

        /// <summary>
        /// Records where the drag started and the scroll offset at that moment.
        /// </summary>
        private void printPreview_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            startPosition = new Point(e.X, e.Y);
            curPos = (Point)m_Position.GetValue(printPreview);
        }

        /// <summary>
        /// Applies the final drag offset once more and ends the drag.
        /// </summary>
        private void printPreview_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
            endPosition = new Point(e.X, e.Y);
            m_SetPositionMethod.Invoke(printPreview,
                new object[]
                {
                    new Point(curPos.X + (startPosition.X - endPosition.X),
                        curPos.Y + (startPosition.Y - endPosition.Y))
                });
        }

        /// <summary>
        /// The content follows the pointer: moving the mouse 50 to the right sets X to curPos.X -
        /// 50.
        /// </summary>
        private void printPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown == false)
                return;
            endPosition = new Point(e.X, e.Y);
            m_SetPositionMethod.Invoke(printPreview,
                new object[]
                {
                    new Point(curPos.X + (startPosition.X - endPosition.X),
                        curPos.Y + (startPosition.Y - endPosition.Y))
                });
        }

        /// <summary>
        /// Sets the export cell sizes for A3 and A4 from the shown fields and the layout, then
        /// exports all teachers or all squads with the current PrintConfig.
        /// </summary>
        private void btnExpWord_Click(object sender, EventArgs e)
        {
            if (CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("课程活动发生了变化请先保存方案");
                return;
            }
            // Sizes are reset to their defaults on every click, so the += below does not build up
            // over repeated exports.
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)ExcelSettingAlls.A3DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight = (int)ExcelSettingAlls.A3MinHeight;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)ExcelSettingAlls.A4DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight = (int)ExcelSettingAlls.A4MinHeight;
            if (EntityType== TreeTypeEnum.教师)
            {
                // ReloadSetting set the teacher field to Invalid for 教师, so it is restored here
                // from the radio for the export.
                this.PrintConfig.Teacher = this.radTeacherFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName;
                if (radSubjectFullName.Checked || cbClassroom.Checked || cbSquad.Checked)
                {
                    // More visible fields widen the cell to one minimum width per section and add
                    // one minimum height.
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(this.Solution.SectionSizeSum * ExcelSettingAlls.A3MinWidth);
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(this.Solution.SectionSizeSum * ExcelSettingAlls.A4MinWidth);
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                }
                View.ClientUI.New.ViewSchedule.AllTeacherScheduleView.OutExcel(this.PrintConfig, CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All));
                
            }
            else
            {
                if (radSubjectFullName.Checked || cbClassroom.Checked || cbTeacher.Checked)
                {
                    // The 班级横排 style sizes the cell width by the number of squads rather than by
                    // the number of sections.
                    if (View.ClientUI.New.ViewSchedule.AllSquadScheduleView.SquadStyle == View.ClientUI.New.ViewSchedule.AllSquadScheduleView.SquadStyleEnum.班级横排)
                    {
                        var resGrade = 
                            CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().Count();
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(resGrade * ExcelSettingAlls.A3MinWidth);
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;

                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(resGrade * ExcelSettingAlls.A4MinWidth);
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                    }
                    else
                    {
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(this.Solution.SectionSizeSum * ExcelSettingAlls.A3MinWidth);
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;

                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(this.Solution.SectionSizeSum * ExcelSettingAlls.A4MinWidth);
                        ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                    }
                }
                View.ClientUI.New.ViewSchedule.AllSquadScheduleView.OutExcel(this.PrintConfig, 0);
            }
        }

        private void document_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
        {

        }

        /// <summary>
        /// Both paper radios land here; the one now checked chooses the paper size, which is found
        /// by kind in the printer's list, where a later match replaces an earlier one.
        /// </summary>
        private void radA3_CheckedChanged(object sender, EventArgs e)
        {
            if (radA3.Checked)
            {
                // If the printer lists no A3 size the paper size stays unchanged.
                foreach (PaperSize ps in document.DefaultPageSettings.PrinterSettings.PaperSizes)
                {
                    //判断pagesettings中的papersize和指定的相等时给defaultpagesettings中的papersize赋值
                    if (ps.Kind.ToString().Equals(PaperKind.A3.ToString()))
                    {
                        document.DefaultPageSettings.PaperSize = ps;
                    }
                }
            }
            else
            {
                foreach (PaperSize ps in document.DefaultPageSettings.PrinterSettings.PaperSizes)
                {
                    //判断pagesettings中的papersize和指定的相等时给defaultpagesettings中的papersize赋值
                    if (ps.Kind.ToString().Equals(PaperKind.A4.ToString()))
                    {
                        document.DefaultPageSettings.PaperSize = ps;
                    }
                }
            }
            // Saving also reloads, which recomputes page size and capacity from the new paper.
            this.SaveDisplaySetting();
        }

        /// <summary>
        /// Reverses the next-page step: it moves back one row block, or, when that would go above
        /// the header, back one day block starting at its header row; both indexes are held at -1
        /// or above.
        /// </summary>
        private void btnPrePage_Click(object sender, EventArgs e)
        {
            // With CurrentEntityIndex 11 and PageEntity 12, 11 - 12 is -1, so the rows step back
            // to the first block; from -1 the day block steps back instead.
            if (CurrentEntityIndex - PageEntity < -1)
            {
                CurrentDayIndex = CurrentDayIndex - this.PageDay;
                CurrentEntityIndex = -1;
            }
            else
                CurrentEntityIndex = CurrentEntityIndex - PageEntity;
            if (CurrentEntityIndex < -1)
                CurrentEntityIndex = -1;
            if (CurrentDayIndex < -1)
                CurrentDayIndex = -1;
            printPreview.InvalidatePreview();
        }

        /// <summary>
        /// Advances rows first, then day blocks with the rows back at the header;
        /// document_PrintPage disables this button on the last page, so it is not used past the
        /// end.
        /// </summary>
        private void btnNextPage_Click(object sender, EventArgs e)
        {
            if (CurrentEntityIndex + PageEntity >= ScheduleEntityDict.Count - 1)
            {
                CurrentDayIndex = CurrentDayIndex + PageDay;
                CurrentEntityIndex = -1;
            }
            else
                CurrentEntityIndex = CurrentEntityIndex + PageEntity;
            printPreview.InvalidatePreview();
        }
    }
}
