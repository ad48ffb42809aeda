/*
 * Previews, prints and exports timetables for a list of classes, teachers or rooms, drawing one
 * page per entity with System.Drawing. ReloadSetting reads fonts, remarks, margins, cell sizes,
 * display flags and orientation from user config into the form's properties and PrintConfig.
 * document_PrintPage then reads those values to draw through one of two grid layouts. Checkbox and
 * radio handlers write their state back to config and call ReloadSetting again, and
 * IsReadloadSetting stops the events that the reload itself raises. The currentNum index is
 * shared: the preview draws only the entity it points at, while btnPrint_Click sets IsPrint so
 * PrintPage walks every entity and then resets it. Callers must set Entitys and EntityType after
 * construction and before the form loads, because the Load handler reads both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using Core;
using Data;
using TorsaRen.Extend;
using View.ClientUI.Class.Export;
using View.ClientUI.Class.Print;
using ClientAppCommon = CalnoVia.MINEREX.BizLogic.VCClientAppCommon;

namespace View.ClientUI.New.Print
{
    /// <summary>
    /// 打印预览窗体
    /// </summary>
    public class PrintPreviewFm : Form
    {
        /// <summary>
        /// Resolved once in the constructor from non-public members of PrintPreviewControl and
        /// reused by every wheel and drag event. m_Position reads the current scroll offset, which
        /// comes back as an object and is cast to Point. m_SetPositionMethod receives the new
        /// offset.
        /// </summary>
        private FieldInfo m_Position;
        private MethodInfo m_SetPositionMethod;
        /// <summary>
        /// Drag state shared by the three mouse handlers. MouseDown sets it, MouseUp clears it, and
        /// MouseMove scrolls only while it is true, so moving without a pressed button changes
        /// nothing.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// startPosition is the mouse point at the press and endPosition is the latest point.
        /// curPos is the preview offset captured at the press. Every drag step is computed from
        /// these three rather than from the previous step, so no error builds up over a long drag.
        /// The wheel handler declares its own local curPos, so wheel scrolling leaves this field
        /// alone.
        /// </summary>
        private Point startPosition = new Point();
        private Point endPosition = new Point();
        private Point curPos = new Point();
        /// <summary>
        /// Backing fields for Font1 to Font4, filled by ReloadSetting from config. Font1 draws the
        /// school line and entity title. Font2 draws the headers, day names, section names and
        /// break names. Font3 draws the subject line in a cell. Font4 draws the teacher, class and
        /// room lines, time ranges, labels and remarks. Font2's pixel height also scales every
        /// margin.
        /// </summary>
        private Font font1;
        private Font font2;
        private Font font3;
        private Font font4;
        /// <summary>
        /// Index into Entitys of the entity that document_PrintPage draws. It starts at 0 and moves
        /// only while IsPrint is true. btnPrint_Click puts it back to 0 after printing, so outside
        /// a print the preview always shows the entity at this index.
        /// </summary>
        private int currentNum;

        private IContainer components = null;
        private Panel panel1;
        /// <summary>
        /// One PrintDocument serves both the preview control and real printing, and its PrintPage
        /// event holds all the drawing. Its DefaultPageSettings give the orientation and paper that
        /// ReloadSetting uses to work out default cell sizes.
        /// </summary>
        private PrintDocument document;
        private PrintPreviewControl printPreview;
        private Panel panel3;
        private Panel panel2;
        private Button btnBig;
        private Button btnSmall;
        private Button btnRemark;
        private Button btnFontSize;
        private Button btnPrintSetting;
        private Button btnMarginSetting;
        private Button btnPrint;
        private Button btnClose;
        private Button btnExcel;
        /// <summary>
        /// Lets the user choose a printer for document before btnPrint_Click calls Print. Its
        /// Document is set in that handler, not in the designer.
        /// </summary>
        private PrintDialog printDialog1;
        private Label label1;
        private Panel panel4;
        /// <summary>
        /// The full or short subject choice is saved as the first flag of the display string and
        /// decides PrintConfig.Subject.
        /// </summary>
        private RadioButton radSubjectShortName;
        private RadioButton radSubjectFullName;
        private Label label2;
        /// <summary>
        /// cbTeacher, cbClassroom and cbSquad are flags 1, 2 and 3 of the display string.
        /// ReloadSetting disables the one that matches EntityType, and PrintConfig hides that field
        /// in the cells whatever its check state.
        /// </summary>
        private CheckBox cbTeacher;
        private CheckBox cbSquad;
        private CheckBox cbClassroom;
        private Label label3;
        private Panel panel5;
        /// <summary>
        /// radX, radY and radXDouble share panel5, so they act as one radio group and checking one
        /// clears the others. radXDouble has no CheckedChanged handler of its own. Choosing it is
        /// saved through the handler of radX or radY, whichever one is cleared.
        /// </summary>
        private RadioButton radY;
        private RadioButton radX;
        private Button btnExpWord;
        /// <summary>
        /// Holds the full and short teacher-name radios. Display_CheckedChanged enables it only
        /// while cbTeacher is checked, because the choice has no effect when the teacher line is
        /// hidden.
        /// </summary>
        private Panel panleTeacherName;
        private RadioButton radTeacherShortName;
        private RadioButton radTeacherFullName;
        private Panel panel6;
        /// <summary>
        /// radA4 and radA3 share panel6 and both call radA3_CheckedChanged. That handler saves the
        /// A4 flag, which is flag 4 of the display string, and swaps the document's paper size.
        /// </summary>
        private RadioButton radA4;
        private RadioButton radA3;
        private Label label4;
        private Label label5;
        private RadioButton radXDouble;
        /// <summary>
        /// Flag 5 of the display string. It sets PrintConfig.ClassTime, which decides whether the
        /// begin and end time is printed under each section name.
        /// </summary>
        private CheckBox cbClassTime;

        /// <summary>
        /// 打印配置
        /// </summary>
        public VcViewConfigItem PrintConfig { get; set; }

        /// <summary>
        /// 是否打印标识
        /// </summary>
        public bool IsPrint { get; set; }

        /// <summary>
        /// 打印实体对象
        /// </summary>
        public IList<IRootEntity> Entitys { get; set; }

        /// <summary>
        /// 打印实体类型
        /// </summary>
        public TreeTypeEnum EntityType { get; set; }

        /// <summary>
        /// 方案
        /// </summary>
        public VcSolution Solution { get; set; }

        /// <summary>
        /// 固定时间
        /// </summary>
        public IList<EnVCPublicTime> PublicTimes { get; set; }

        /// <summary>
        /// 上课时间
        /// </summary>
        public IList<EnVCClassTime> ClassTimes { get; set; }

        /// <summary>
        /// 大标题字体
        /// </summary>
        public Font Font1
        {
            // FontSizeSettingFm is given these values before it opens. After OK, ReloadSetting
            // reads all four fonts again from config, so a Font assigned here from outside lasts
            // only until the next reload.
            get { return font1; }
            set { font1 = value; }
        }

        /// <summary>
        /// 小标题字体
        /// </summary>
        public Font Font2
        {
            get { return font2; }
            set { font2 = value; }
        }

        /// <summary>
        /// 课程标题字体
        /// </summary>
        public Font Font3
        {
            get { return font3; }
            set { font3 = value; }
        }

        /// <summary>
        /// 备注字体
        /// </summary>
        public Font Font4
        {
            get { return font4; }
            set { font4 = value; }
        }

        /// <summary>
        /// 单元格宽度
        /// </summary>
        public int CellWidth { get; set; }

        /// <summary>
        /// 单元格高度
        /// </summary>
        public int CellHeight { get; set; }

        /// <summary>
        /// 课节标题宽
        /// </summary>
        public int TitleWidth { get; set; }

        /// <summary>
        /// 课节标题高
        /// </summary>
        public int TitleHeight { get; set; }

        /// <summary>
        /// 固定时间高
        /// </summary>
        public int PublicTimeHeight { get; set; }

        /// <summary>
        /// 固定时间宽
        /// </summary>
        public int PublicTimeWidth { get; set; }

        /// <summary>
        /// 制表日期
        /// </summary>
        public string ActDate { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark1 { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark2 { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark3 { get; set; }

        /// <summary>
        /// 上偏移量
        /// </summary>
        public int MarginTop { get; set; }

        /// <summary>
        /// 下偏移量
        /// </summary>
        public int MarginBottom { get; set; }

        /// <summary>
        /// 左偏移量
        /// </summary>
        public int MarginLeft { get; set; }

        /// <summary>
        /// 右偏移量
        /// </summary>
        public int MarginRight { get; set; }

        /// <summary>
        /// 是否在加载设置
        /// </summary>
        public bool IsReadloadSetting { get; set; }

        [System.Runtime.InteropServices.DllImport("shell32.dll ", EntryPoint = "ShellExecute")]
        public static extern int ShellExecute(IntPtr hwnd, string lpszOp, string lpszFile, string lpszParams, string lpszDir, int FsShowCmd);


        /// <summary>
        /// Builds the form with a class timetable and an empty entity list as defaults. Fonts,
        /// margins, cell sizes and PrintConfig stay unset until the Load handler calls
        /// ReloadSetting.
        /// </summary>
        public PrintPreviewFm()
        {
            InitializeComponent();
            // These fixed header and break sizes must be in place before ReloadSetting runs,
            // because it subtracts them from the paper size when no cell size is saved. They use
            // the same unit as PaperSize, hundredths of an inch, which is also the default unit of
            // the print page's Graphics.
            this.TitleWidth = 100;
            this.TitleHeight = 50;
            this.PublicTimeHeight = 25;
            this.PublicTimeWidth = 25;

            // The solution wrapper, the break list and the class-time list are fetched once here
            // and held for every page. The layouts never fetch them again.
            this.Solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            this.PublicTimes = VC4WinFmApp.SolutionMng.GetPublishTimes();
            this.ClassTimes = VC4WinFmApp.SolutionMng.GetClassTimes();
            this.Entitys = new List<IRootEntity>();
            // Default type that ReloadSetting uses to pick the config key and that the layouts use
            // to build titles. A caller printing teachers or rooms must overwrite it before Load.
            EntityType = TreeTypeEnum.班级;

            //反射
            Type type = typeof(PrintPreviewControl);
            // The preview's scroll offset is kept in a non-public field of PrintPreviewControl, so
            // it is read by reflection. The wheel and drag handlers read this value and move the
            // page through it.
            m_Position = type.GetField("position", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding);
            // This non-public setter is called through reflection to move the preview to a new
            // offset. The invoke target and argument list must match a single Point parameter.
            m_SetPositionMethod = type.GetMethod("SetPositionNoInvalidate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.ExactBinding);

            // The wheel, click and mouse-drag events are hooked here in code because they are not
            // wired in InitializeComponent.
            printPreview.MouseWheel += printPreview_MouseWheel;
            printPreview.Click += printPreview_Click;
            printPreview.MouseDown += printPreview_MouseDown;
            printPreview.MouseUp += printPreview_MouseUp;
            printPreview.MouseMove += printPreview_MouseMove;

            // The form also forwards its own wheel events, so scrolling works while focus is
            // outside the preview control.
            this.MouseWheel += printPreview_MouseWheel;
        }

        #region 载入事件

        /// <summary>
        /// Runs once when the form is shown. It binds the document to the preview, loads the saved
        /// settings, and then sets which buttons are available.
        /// </summary>
        private void PrintPreviewFm_Load(object sender, EventArgs e)
        {
            try
            {
                // Reading IsPlotter is a probe. It throws when no usable printer is installed,
                // which sends control to the catch block. In that case the preview is never bound
                // and printing stays disabled.
                bool isPlotter = document.PrinterSettings.IsPlotter;
                // The document is bound only after the probe succeeds. If the probe fails, the
                // preview has no document and shows nothing, though ReloadSetting still runs
                // below.
                printPreview.Document = document;
            }
            catch (Exception)
            {
                ExUI.ShowErrInfo("打印机出现故障");
                btnPrint.Enabled = false;
            }
            // Settings are loaded after the document is bound. ReloadSetting works out cell sizes
            // from the document's page settings and then invalidates the preview.
            ReloadSetting();
            // When AgencyInfo.IsSeller is true, printing and both exports are disabled and only
            // the preview remains. This runs after the try block, so it also applies when a
            // printer passed the probe.
            if (AgencyInfo.IsSeller)
            {
                this.btnExcel.Enabled = false;
                this.btnExpWord.Enabled = false;
                this.btnPrint.Enabled = false;
            }

            // Two-page landscape is only offered when more than one entity is being printed. A
            // single timetable cannot fill a second page.
            if (Entitys.Count > 1)
            {
                this.radXDouble.Enabled = true;
            }
            else
            {
                // Disabling does not clear the check. A saved double-page flag set during
                // ReloadSetting still makes the page landscape, while btnExcel_Click passes the
                // double option on only when the radio is also enabled.
                this.radXDouble.Enabled = false;
            }

        }

        #endregion

        #region 绘图

        /// <summary>
        /// Draws one page for the entity at currentNum. In preview, currentNum is not advanced, so
        /// only the current entity is shown. When printing, each call moves to the next entity and
        /// asks for another page until all are done. For example, with 3 entities the handler runs
        /// 3 times, and HasMorePages is false on the third call.
        /// </summary>
        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // If Entitys is empty, the early return below leaves HasMorePages at its default of
            // false, so a print request still ends after one blank page.
            IRootEntity entity = null;
            if (this.currentNum < this.Entitys.Count)
                entity = this.Entitys[currentNum];
            // There is nothing to draw when the list is empty or when the index has run past its
            // end.
            if (entity == null) return;

            // g is the drawing surface for this page. Both layouts draw straight onto it and use
            // the margins as offsets from its origin.
            Graphics g = e.Graphics;
            // The chosen layout fills both values. TableWidth is the full grid width, used for the
            // remark rectangles. top is the Y of the grid's bottom edge.
            int TableWidth;
            int top;

            // The Solution's NewStyle flag picks the layout. Style 2 puts days as rows and
            // sections as columns. Style 1 puts days as columns and sections as rows. Both layouts
            // return the table width and the bottom Y position for the remarks block below.
            if (Solution.NewStyle)
                PrintStype2(entity, g, out TableWidth, out top);
            else
                PrintStype1(entity, g, out TableWidth, out top);

            //备注
            int fontpx = FontHelper.GetFontPx(this.Font4);
            // Each remark line is one Font4 pixel height tall and as wide as the table. Because of
            // NoWrap, text longer than the table is cut off at the rectangle instead of wrapping.
            RectangleF titleRect;
            // This leaves a 5-unit gap between the bottom table border and the remark lines.
            top += 5;
            if (!string.IsNullOrEmpty(ActDate))
            {
                // The tabulation date and Remark1 share the first line. The date is right-aligned
                // and Remark1 is left-aligned, so they can both appear without overlapping.
                titleRect = new RectangleF() { X = MarginLeft, Y = top, Height = fontpx, Width = TableWidth };
                g.DrawString(ActDate, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far });
            }
            if (!string.IsNullOrEmpty(Remark1))
            {
                titleRect = new RectangleF() { X = MarginLeft, Y = top, Height = fontpx, Width = TableWidth };
                g.DrawString(Remark1, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
            }
            if (!string.IsNullOrEmpty(Remark2))
            {
                // Remark2 and Remark3 are placed one and two font heights lower. For example, with
                // fontpx 16 and top 500, they land at Y 516 and Y 532.
                titleRect = new RectangleF() { X = MarginLeft, Y = top + fontpx, Height = fontpx, Width = TableWidth };
                g.DrawString(Remark2, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
            }
            // Remark2 and Remark3 use fixed offsets. An empty Remark2 therefore leaves a blank
            // line, and Remark3 still lands on the third line.
            if (!string.IsNullOrEmpty(Remark3))
            {
                titleRect = new RectangleF() { X = MarginLeft, Y = top + (fontpx * 2), Height = fontpx, Width = TableWidth };
                g.DrawString(Remark3, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
            }

            // The index only moves during a real print. Preview rendering keeps redrawing the same
            // entity.
            if (IsPrint)
            {
                // The index is advanced before the check, so the entity just drawn is counted.
                // With 3 entities the calls see 0, 1 and 2, and the third call sets currentNum to
                // 3, which ends the job.
                this.currentNum++;
                if (this.currentNum < this.Entitys.Count)
                {
                    // Setting HasMorePages and returning makes PrintDocument raise PrintPage again
                    // for a new page, and that call reads the advanced currentNum.
                    e.HasMorePages = true;
                    return;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }

        }

        /// <summary>
        /// Style 1 layout: day columns across the top, and section rows down the side with
        /// fixed-break rows between them. The two title lines sit in the top margin, each taking
        /// half of MarginTop.
        /// </summary>
        private void PrintStype1(IRootEntity entity, Graphics g, out int TableWidth, out int top)
        {
            // Example: TitleWidth 100, CellWidth 120 and 5 active days give a table 700 wide.
            TableWidth = TitleWidth + CellWidth * Solution.ActiveDayCount;
            // The title rectangles start at MarginLeft and are as wide as the grid, so centred
            // titles sit centred over the table rather than over the whole page.
            RectangleF titleRect;
            // linePen draws the side column and the break rows. The header and day cells create
            // their own one-unit black pens, which give the same line.
            var linePen = new Pen(Color.Black, 1);
            // The school and solution name fill the upper half of the top margin.
            titleRect = new RectangleF() { X = this.MarginLeft, Y = 0, Height = this.MarginTop / 2, Width = TableWidth };
            // The school name and the solution name are joined with no separator into one centred
            // line in Font1.
            g.DrawString(Solution.SchoolName + Solution.Name, this.Font1, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
            string title1 = "课程表";

            // title2 stays empty for teachers, for rooms, and for classes without a manager, and
            // an empty string draws nothing.
            string title2 = "";
            // EntityType chooses the cast, not the entity's own type. If the two disagree, the
            // as-cast gives null and the title stays as the plain base text.
            switch (this.EntityType)
            {
                case TreeTypeEnum.班级:
                    var squad = entity as EnVCSquad;
                    if (squad != null)
                    {
                        // The grade name is put in front of the class name only when the class
                        // name does not already contain it. This avoids a duplicated grade prefix.
                        var grade = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade().FirstOrDefault(item => item.AutoId == squad.GradeId);
                        if (grade != null)
                            if (squad.Name.Contains(grade.Name))
                            {
                                title1 = squad.Name + "---" + title1;
                            }
                            else
                            {
                                title1 = grade.Name + squad.Name + "---" + title1;
                            }
                        else
                            title1 = squad.Name + "---" + title1;

                        // The class teacher line is only shown for class timetables that have an
                        // assigned manager.
                        var bzr = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager().FirstOrDefault(item => item.Key.AutoId == squad.AutoId);
                        // The first manager entry whose Key is this class is used. An entry with a
                        // null Value adds no manager line.
                        if (bzr != null && bzr.Value != null)
                            title2 = "班主任：" + bzr.Value.Name;
                    }

                    break;
                case TreeTypeEnum.教师:
                    var teacher = entity as EnVCTeacher;
                    if (teacher != null)
                        title1 = teacher.Name + "---" + title1;
                    break;
                case TreeTypeEnum.教学场所:
                    var classr = entity as EnVCClassroom;
                    if (classr != null)
                        title1 = classr.Name + "---" + title1;
                    break;
            }

            // title1 and title2 share the same rectangle in the lower half of the margin. title1
            // is centred, and title2 is right-aligned in the smaller font.
            titleRect = new RectangleF() { X = this.MarginLeft, Y = this.MarginTop / 2, Height = this.MarginTop / 2, Width = TableWidth };
            g.DrawString(title1, this.Font1, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

            titleRect = new RectangleF() { X = this.MarginLeft, Y = this.MarginTop / 2, Height = this.MarginTop / 2, Width = TableWidth };
            g.DrawString(title2, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far });

            //表头边框
            g.DrawLine(new Pen(Color.Black, 1), new Point(MarginLeft, MarginTop), new Point(TitleWidth + MarginLeft + (CellWidth * Solution.ActiveDayCount), MarginTop));
            // This line and the next close the corner cell: its right edge runs down from the top
            // border, and its bottom edge runs back to the left margin. The day headers draw their
            // own right and bottom edges in the loop below.
            g.DrawLine(new Pen(Color.Black, 1), new Point(TitleWidth + MarginLeft, MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            g.DrawLine(new Pen(Color.Black, 1), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop), new Point(MarginLeft, TitleHeight + MarginTop));
            // The left border runs the full table height: the header, plus every section row, plus
            // every fixed-break row. Example: 50 + 60×8 + 25×2 = 580.
            g.DrawLine(new Pen(Color.Black, 1), new Point(MarginLeft, TitleHeight + MarginTop + (CellHeight * Solution.SectionSizeSum) + (PublicTimes.Count * PublicTimeHeight)), new Point(MarginLeft, MarginTop));

            //小标题
            g.DrawLine(new Pen(Color.Black, 1), new Point(MarginLeft, TitleHeight / 2 + MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            g.DrawLine(new Pen(Color.Black, 1), new Point(TitleWidth / 2 + MarginLeft, MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            // The 4-unit drop moves the top-right label below the top border line. The bottom-left
            // label's rectangle is one unit short of the bottom border.
            titleRect = new RectangleF() { X = MarginLeft, Y = MarginTop + 4, Height = TitleHeight / 2, Width = TitleWidth };
            g.DrawString("星期", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Far });
            titleRect = new RectangleF() { X = MarginLeft, Y = MarginTop, Height = TitleHeight, Width = TitleWidth };
            g.DrawString("课次", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
            titleRect = new RectangleF() { X = MarginLeft, Y = (TitleHeight / 2) + MarginTop, Height = (TitleHeight / 2) - 1, Width = TitleWidth };
            g.DrawString("时间", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Near });

            // Each day header is drawn from its left X, and only its right and bottom edges are
            // drawn, because its left edge is the corner cell or the previous header. Example:
            // MarginLeft 64, TitleWidth 100 and CellWidth 120 put the first day from 164 to 284.
            int LeftX = MarginLeft + TitleWidth;
            top = MarginTop;
            for (int i = 0; i < Solution.ActiveDayCount; i++)
            {
                var day_X = LeftX + CellWidth;
                var day_Y = top + TitleHeight;
                g.DrawLine(new Pen(Color.Black, 1), new Point(day_X, top), new Point(day_X, day_Y));
                g.DrawLine(new Pen(Color.Black, 1), new Point(LeftX, day_Y), new Point(day_X, day_Y));

                //获得星期说明
                string dayText = VcTime.DayToText(i, Solution.ActiveDayCount);
                titleRect = new RectangleF { X = LeftX, Y = top, Height = TitleHeight, Width = CellWidth };
                g.DrawString(dayText, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
                LeftX = day_X;
            }
            // From here, top is the Y where the first section or break row starts. It grows by
            // each row's height as rows are drawn.
            top = top + TitleHeight;

            LeftX = MarginLeft + TitleWidth;

            // The schedule is looked up once per page. When it is null, the grid, headers and
            // break rows are still drawn, but every cell is left empty.
            var schedule = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(entity, true);


            #region 绘制表格

            // There are five day segments, indexed 0 to 4. Each has SectionSizeArr[i] sections,
            // numbered from 1.
            for (int i = 0; i < 5; i++)
            {
                //节次循环
                for (int j = 1; j < Solution.SectionSizeArr[i] + 1; j++)
                {
                    // Every section row starts at the left margin, including the break rows drawn
                    // before it.
                    LeftX = MarginLeft;
                    // A fixed break is keyed by segment×10 + section. For example, segment 1,
                    // section 3 gives 13. Breaks marked as coming before this section are drawn as
                    // full-width rows above it.
                    var publicTime = PublicTimes.Where(item => item.TimeValue == i * 10 + j && item.LocationType == LocationTypeEnum.之前);
                    // Several breaks can share one key. Each is drawn as its own full-width row,
                    // stacked in list order.
                    if (publicTime.Count() > 0)
                        foreach (var time in publicTime)
                        {
                            // Only the right and bottom edges are drawn. The left edge comes from
                            // the single full-height border, and the top edge comes from the row
                            // above.
                            int lt_X = LeftX + TableWidth;
                            int lt_Y = top + PublicTimeHeight;
                            g.DrawLine(linePen, new Point(lt_X, top), new Point(lt_X, lt_Y));
                            g.DrawLine(linePen, new Point(LeftX, lt_Y), new Point(lt_X, lt_Y));
                            string title = time.Name;
                            titleRect = new RectangleF { X = LeftX, Y = top, Height = PublicTimeHeight, Width = TableWidth };
                            g.DrawString(title, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

                            // Each break row pushes the running Y down by PublicTimeHeight, so the
                            // section row starts below it.
                            top = lt_Y;
                        }

                    #region 侧栏课节计数

                    // t_X is the right edge of the side column for this section row, and the row's
                    // day cells start there.
                    int t_X = LeftX + TitleWidth;
                    int t_Y = top + CellHeight;
                    g.DrawLine(linePen, new Point(t_X, top), new Point(t_X, t_Y));
                    g.DrawLine(linePen, new Point(LeftX, t_Y), new Point(t_X, t_Y));
                    // Class times use a key 100 higher than break keys. For example, segment 1,
                    // section 3 gives 113.
                    string timeName = VC4WinFmApp.SolutionMng.GetClassTimeName(i, j).Name;
                    int timeValue = 100 + i * 10 + j;
                    var time2 = ClassTimes.FirstOrDefault(item => item.TimeValue == timeValue);
                    string time3 = "";
                    // The begin–end time is only shown when the class-time option is on. When it
                    // shows, the section name moves to the upper half of the side cell and the
                    // time goes in the lower half.
                    if (time2 != null && PrintConfig.ClassTime == ViewPropertyKind.Name)
                        time3 = time2.BeginTime + "-" + time2.EndTime;
                    // Example: CellHeight 70 gives timeH 35. The section name then sits at the
                    // bottom of the upper 35, and the time sits at the top of the lower 35.
                    int timeH = CellHeight / 2;
                    titleRect = new RectangleF { X = LeftX, Y = top, Height = (string.IsNullOrEmpty(time3) ? CellHeight : timeH), Width = TitleWidth };
                    g.DrawString(timeName, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = string.IsNullOrEmpty(time3) ? StringAlignment.Center : StringAlignment.Far, Alignment = StringAlignment.Center });
                    if (!string.IsNullOrEmpty(time3))
                    {
                        titleRect = new RectangleF { X = LeftX, Y = top + timeH, Height = timeH, Width = TitleWidth };
                        g.DrawString(time3, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Center });
                    }
                    LeftX = t_X;

                    #endregion

                    #region 每天课程安排

                    // Each day cell draws its right and bottom edges, then its text. All text in
                    // the cell is drawn while top carries the 5-unit shift applied below.
                    for (int day = 0; day < Solution.ActiveDayCount; day++)
                    {
                        int day_X = LeftX + CellWidth;
                        int day_Y = top + CellHeight;
                        g.DrawLine(new Pen(Color.Black, 1), new Point(day_X, top), new Point(day_X, day_Y));
                        g.DrawLine(new Pen(Color.Black, 1), new Point(LeftX, day_Y), new Point(day_X, day_Y));

                        // A 5-unit inset from the cell top for the text. It is undone after the
                        // cell, so the next row's borders line up.
                        top = top + 5;


                        if (schedule != null)
                        {
                            // A schedule cell is addressed as day×100 + segment×10 + section. For
                            // example, day 2, segment 1, section 3 gives 213.
                            int schIndex = day * 100 + i * 10 + j;
                            // The cell index follows the key described above. Segments and
                            // sections must therefore stay below 10, or different cells would
                            // share a key.
                            var schCell = schedule.CellMatrix[schIndex];
                            // cellRowList is used only to count the non-empty lines, and the
                            // drawing reads btn, day1, day2 and day3 directly. btn is the subject
                            // line, day1 the teachers, day2 the classes and day3 the rooms. day4
                            // is the top-left label, and null means there is no label.
                            List<string> cellRowList = new List<string>();
                            string btn = "";
                            string day1 = "";
                            string day2 = "";
                            string day3 = "";
                            string day4 = null;

                            if (schCell != null)
                            {
                                // Lesson atoms are handled first. A cell with no lessons falls
                                // back to its blocked-slot remark, if it has one.
                                if (schCell.AtomList.Count(item => item is SchAtomDt_LsnAct) > 0)
                                {
                                    foreach (var atom in schCell.AtomList)
                                    {
                                        if (atom is
                                            SchAtomDt_LsnAct)
                                        {
                                            // The act from the schedule atom is used for the
                                            // custom-activity check and for the class and room
                                            // lines. Below, it is replaced by the act that the
                                            // data provider returns, which is used for the rest.
                                            var lsnAct =
                                            ((SchAtomDt_LsnAct)
                                                atom)
                                                .LsnAct;

                                            EnVCCustomAct cumstom = null;
                                            // A lesson linked to a custom activity is dropped from
                                            // a teacher's timetable unless that teacher is in the
                                            // activity's teacher list.
                                            if (lsnAct.CustomId > 0)
                                            {
                                                cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lsnAct.CustomId);
                                                // The filter applies only to teacher timetables.
                                                // Class and room timetables keep every lesson in the
                                                // cell, even a lesson linked to a custom activity.
                                                if ((entity is EnVCTeacher) && (cumstom != null))
                                                {
                                                    if (!cumstom.ExTeacherIdList.Contains(entity.AutoId))
                                                        continue;
                                                }
                                            }
                                            // ViewLesson turns the lesson into the display strings
                                            // used below: subject, teacher, class and room names,
                                            // and the odd/even week suffix.
                                            var lesson = lsnAct.Lesson;
                                            var view = new ViewLesson(lesson);

                                            // Several lessons in one cell are joined with commas
                                            // on each line. A hidden field adds an empty piece.
                                            day2 = (string.IsNullOrEmpty(day2) ? "" : day2 + ",") + (PrintConfig.Squad == ViewPropertyKind.Invalid ? "" : view.SquadShortNames);

                                            // The class and room lines are added before the
                                            // temporary-act check, so they come from the lesson
                                            // itself in every branch. The one exception is the
                                            // custom branch below, which replaces the room.
                                            day3 = (string.IsNullOrEmpty(day3) ? "" : day3 + ",") + (PrintConfig.Classroom == ViewPropertyKind.Invalid ? "" : view.ClassroomNames);

                                            // The act is fetched again from the current lesson
                                            // data provider, so its temporary status comes from
                                            // there. If it is not found, the code falls through to
                                            // the custom or normal branches.
                                            lsnAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(
                                                lsnAct.AutoId);
                                            if (lsnAct != null && lsnAct.IsTemp)
                                            {
                                                if (lsnAct.TempType == TempActType.代课)
                                                {
                                                    // A temporary act is labelled temporary, or activity
                                                    // when it has a linked temporary act. Subject and
                                                    // teacher are taken from the temporary ids, not from
                                                    // the lesson.
                                                    day4 = "临时课程";
                                                    if (lsnAct.TempAct != null &&
                                                        lsnAct.TempAct.LinkTempAct != null)
                                                        day4 = "活动课程";
                                                    // tempSubject and tempTacher are looked up by the
                                                    // temporary ids, and their names are used directly.
                                                    var tempSubject =
                                                        VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(
                                                            lsnAct.TempSubjectId);
                                                    var tempTacher =
                                                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(
                                                            lsnAct.TempTeacherId);

                                                    // A lesson that is not every week gets an odd/even
                                                    // suffix after its subject, and EveryWeek adds
                                                    // nothing. Example: two lessons A and B in one cell
                                                    // give A,B on the subject line, each with its own
                                                    // suffix.
                                                    btn = (string.IsNullOrEmpty(btn)
                                                        ? ""
                                                        : btn + ",")
                                                          +
                                                          (PrintConfig.Subject ==
                                                           ViewPropertyKind.Name
                                                            ? tempSubject.Name
                                                            : tempSubject.ShortName) +
                                                          (lesson.OddEvenWeek !=
                                                           TimeOddEven.EveryWeek
                                                            ? view.GetOddEvenWeek
                                                                (PrintConfig.Subject)
                                                            : "");
                                                    // PrintConfig.Teacher only decides whether teachers
                                                    // show at all. The full or short name is read
                                                    // straight from radTeacherFullName here, and in
                                                    // every other branch too.
                                                    day1 = (string.IsNullOrEmpty(day1)
                                                        ? ""
                                                        : day1 + ",")
                                                           +
                                                           (PrintConfig.Teacher ==
                                                            ViewPropertyKind.Invalid
                                                             ? ""
                                                             :
                                                             radTeacherFullName
                                                                 .Checked
                                                                 ? (tempTacher
                                                                     .Name)
                                                                 :
                                                                 tempTacher
                                                                     .ShortName);
                                                }
                                                else
                                                {
                                                    // Any other temporary type keeps the lesson's own
                                                    // subject and teachers, and only adds the label.
                                                    day4 = "报销课程";
                                                    btn = (string.IsNullOrEmpty(btn)
                                                        ? ""
                                                        : btn + ",")
                                                          +
                                                          (PrintConfig.Subject ==
                                                           ViewPropertyKind.Name
                                                            ? view.SubjectNames
                                                            : view.
                                                                  SubjectShortNames) +
                                                          (lesson.OddEvenWeek !=
                                                           TimeOddEven.EveryWeek
                                                            ? view.GetOddEvenWeek
                                                                (PrintConfig.Subject)
                                                            : "");
                                                    day1 = (string.IsNullOrEmpty(day1)
                                                        ? ""
                                                        : day1 + ",")
                                                           +
                                                           (PrintConfig.Teacher ==
                                                            ViewPropertyKind.Invalid
                                                             ? ""
                                                             :
                                                             radTeacherFullName
                                                                 .Checked
                                                                 ?
                                                                 view.TeacherNames
                                                                 :
                                                                 view
                                                                     .TeacherShortNames);
                                                }
                                            }
                                            else if (cumstom != null)
                                            {
                                                // A custom activity takes its room from Classroom1Id
                                                // and its subject from Subject1Id. Its teachers are
                                                // every teacher whose id is in ExTeacherIdList.
                                                var classroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                                var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);
                                                btn = (string.IsNullOrEmpty(btn) ? "" : btn + ",") + (PrintConfig.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + (lesson.OddEvenWeek != TimeOddEven.EveryWeek ? view.GetOddEvenWeek(PrintConfig.Subject) : "");
                                                // day3 and day1 are assigned, not appended. For a
                                                // custom act they hold only that act's room and its
                                                // distinct teacher names, whatever earlier lessons
                                                // added. A room that is not found gives null, which
                                                // counts as an empty line.
                                                day3 = classroom?.Name;
                                                day1 = string.Join(",", teacher.Select(ii => ii.Name).Distinct().ToArray());
                                            }
                                            else
                                            {
                                                // Plain lessons take their teacher and subject names
                                                // from the lesson view.
                                                day1 = (string.IsNullOrEmpty(day1)
                                                    ? ""
                                                    : day1 + ",")
                                                       +
                                                       (PrintConfig.Teacher ==
                                                        ViewPropertyKind.Invalid
                                                         ? ""
                                                         :
                                                         radTeacherFullName
                                                             .Checked
                                                             ?
                                                             view.TeacherNames
                                                             :
                                                             view
                                                                 .TeacherShortNames);
                                                btn = (string.IsNullOrEmpty(btn)
                                                    ? ""
                                                    : btn + ",")
                                                      +
                                                      (PrintConfig.Subject ==
                                                       ViewPropertyKind.Name
                                                        ? view.SubjectNames
                                                        : view
                                                              .SubjectShortNames) +
                                                      (lesson.OddEvenWeek !=
                                                       TimeOddEven.EveryWeek
                                                        ? view.GetOddEvenWeek
                                                            (PrintConfig.Subject)
                                                        : "");
                                            }

                                        }
                                    }
                                    // The four lines are kept in a fixed order: subject, teacher,
                                    // class, classroom. Empty ones are skipped when drawing.
                                    cellRowList.Add(btn);


                                    cellRowList.Add(day1);
                                    cellRowList.Add(day2);
                                    cellRowList.Add(day3);

                                }
                                else if (!string.IsNullOrEmpty(schCell.EstopRemarks))
                                {
                                    // btn is also set, so the drawing step finds a non-empty
                                    // subject and draws the remark in Font3, centred, as the only
                                    // line.
                                    btn = schCell.EstopRemarks;
                                    // A blocked slot shows only its remark, drawn in the subject
                                    // position.
                                    cellRowList.Add(schCell.EstopRemarks);
                                }

                            }



                            // rowCount sets both the share of height each line gets and the
                            // alignment choices below. At 0 the cell stays blank.
                            int rowCount = cellRowList.Count(item => !string.IsNullOrEmpty(item));
                            if (rowCount > 0)
                            {
                                // Each non-empty line gets an equal share of the cell height.
                                // Example: CellHeight 60 with 3 lines gives 20 each.
                                int growH = CellHeight / cellRowList.Count(item => !string.IsNullOrEmpty(item));
                                // rowIndex counts the lines drawn so far and gives each next line
                                // its slot.
                                int rowIndex = 0;

                                // The temporary label is drawn in the first row's rectangle and
                                // aligned top-left. It shares that row with the subject, which is
                                // centred.
                                if (day4 != null)
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH, Width = CellWidth };
                                    g.DrawString(day4, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Near });
                                }

                                if (!string.IsNullOrEmpty(btn))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH, Width = CellWidth };
                                    // When there is more than one line, the subject sits at the
                                    // bottom of its slot, closer to the lines under it. When it is
                                    // alone, it is centred in the cell.
                                    g.DrawString(btn, Font3, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount > 1 ? StringAlignment.Far : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                                if (!string.IsNullOrEmpty(day1))
                                {
                                    // The extra 4 units of height keep descenders from being
                                    // clipped, because the lower lines use a top-aligned layout.
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    // The teacher line is centred in its slot when exactly three
                                    // lines are shown. Otherwise it is top-aligned under the
                                    // subject.
                                    g.DrawString(day1, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 3 ? StringAlignment.Center : StringAlignment.Near, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                                if (!string.IsNullOrEmpty(day2))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    // The class line is top-aligned when two lines are shown or
                                    // when it falls in the third slot, and centred otherwise.
                                    // Example: with subject, teacher, class and room shown and
                                    // CellHeight 68, growH is 17. The class line sits at slot 2,
                                    // at Y+34, top-aligned, and the room line at slot 3, at Y+51,
                                    // centred.
                                    g.DrawString(day2, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 2 ? StringAlignment.Near : rowIndex == 2 ? StringAlignment.Near : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }

                                if (!string.IsNullOrEmpty(day3))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    g.DrawString(day3, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 2 ? StringAlignment.Near : rowIndex == 2 ? StringAlignment.Near : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                            }
                        }

                        // This restores the Y position moved by the text inset above.
                        top = top - 5;
                        // The next day cell starts at this cell's right edge.
                        LeftX = day_X;
                    }

                    #endregion

                    // X returns to the left margin and Y moves down by one cell for the next
                    // section, or for a break row after it.
                    LeftX = MarginLeft;
                    top = top + CellHeight;

                    // Breaks marked as coming after this section are drawn as full-width rows
                    // below it.
                    var lbPublicTime = PublicTimes.Where(item => item.TimeValue == i * 10 + j && item.LocationType == LocationTypeEnum.之后);
                    if (lbPublicTime.Count() > 0)
                        foreach (var time in lbPublicTime)
                        {
                            int lt_X = LeftX + TableWidth;
                            int lt_Y = top + PublicTimeHeight;
                            g.DrawLine(linePen, new Point(lt_X, top), new Point(lt_X, lt_Y));
                            g.DrawLine(linePen, new Point(LeftX, lt_Y), new Point(lt_X, lt_Y));
                            string title = time.Name;
                            titleRect = new RectangleF { X = LeftX, Y = top, Height = PublicTimeHeight, Width = TableWidth };
                            g.DrawString(title, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

                            top = lt_Y;
                        }

                    // X is reset again after any break rows, so the next section row starts at the
                    // left margin.
                    LeftX = MarginLeft;
                }
            }

            #endregion

        }

        /// <summary>
        /// Style 2 layout: day rows down the left side, and section columns across the top, with
        /// fixed breaks as full-height narrow columns.
        /// </summary>
        private void PrintStype2(IRootEntity entity, Graphics g, out int TableWidth, out int top)
        {
            // The width includes one column for every fixed break. Example: 100 + 120×8 + 25×2 =
            // 1110.
            TableWidth = TitleWidth + CellWidth * Solution.SectionSizeSum + PublicTimes.Count * PublicTimeWidth;
            // The height covers the header plus one row per active day. Example: 50 + 60×5 = 350.
            int tableHeight = TitleHeight + CellHeight * Solution.ActiveDayCount;
            // The school line, entity title and manager line are built the same way as in style 1
            // and sit in the top margin above the grid.
            RectangleF titleRect;
            var linePen = new Pen(Color.Black, 1);
            titleRect = new RectangleF() { X = this.MarginLeft, Y = 0, Height = this.MarginTop / 2, Width = TableWidth };
            g.DrawString(Solution.SchoolName + Solution.Name, this.Font1, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
            string title1 = "课程表";

            string title2 = "";
            // Same EntityType-based cast and title rules as in style 1.
            switch (this.EntityType)
            {
                case TreeTypeEnum.班级:
                    var squad = entity as EnVCSquad;
                    if (squad != null)
                    {
                        var grade = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade().FirstOrDefault(item => item.AutoId == squad.GradeId);
                        if (grade != null)
                            if (squad.Name.Contains(grade.Name))
                                title1 = squad.Name + "---" + title1;
                            else
                                title1 = grade.Name + squad.Name + "---" + title1;
                        else
                            title1 = squad.Name + "---" + title1;

                        var bzr = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager().FirstOrDefault(item => item.Key.AutoId == squad.AutoId);
                        if (bzr != null && bzr.Value != null)
                            title2 = "班主任：" + bzr.Value.Name;
                    }
                    break;
                case TreeTypeEnum.教师:
                    var teacher = entity as EnVCTeacher;
                    if (teacher != null)
                        title1 = teacher.Name + "---" + title1;
                    break;
                case TreeTypeEnum.教学场所:
                    var classr = entity as EnVCClassroom;
                    if (classr != null)
                        title1 = classr.Name + "---" + title1;
                    break;
            }

            titleRect = new RectangleF() { X = this.MarginLeft, Y = this.MarginTop / 2, Height = this.MarginTop / 2, Width = TableWidth };
            g.DrawString(title1, this.Font1, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

            titleRect = new RectangleF() { X = this.MarginLeft, Y = this.MarginTop / 2, Height = this.MarginTop / 2, Width = TableWidth };
            g.DrawString(title2, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far });

            //表头边框
            g.DrawLine(linePen, new Point(MarginLeft, MarginTop), new Point(MarginLeft + TableWidth, MarginTop));
            g.DrawLine(linePen, new Point(TitleWidth + MarginLeft, MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            g.DrawLine(linePen, new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop), new Point(MarginLeft, TitleHeight + MarginTop));
            // The left border spans the header plus all day rows, which is the full tableHeight.
            g.DrawLine(linePen, new Point(MarginLeft, MarginTop + tableHeight), new Point(MarginLeft, MarginTop));

            //小标题
            g.DrawLine(linePen, new Point(MarginLeft, TitleHeight / 2 + MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            g.DrawLine(linePen, new Point(TitleWidth / 2 + MarginLeft, MarginTop), new Point(TitleWidth + MarginLeft, TitleHeight + MarginTop));
            // The corner labels are swapped compared with style 1, because here the sections run
            // across and the days run down.
            titleRect = new RectangleF() { X = MarginLeft, Y = MarginTop + 4, Height = TitleHeight / 2, Width = TitleWidth };
            g.DrawString("时间", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Far });
            titleRect = new RectangleF() { X = MarginLeft, Y = MarginTop, Height = TitleHeight, Width = TitleWidth };
            g.DrawString("课次", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
            titleRect = new RectangleF() { X = MarginLeft, Y = (TitleHeight / 2) + MarginTop, Height = (TitleHeight / 2) - 1, Width = TitleWidth };
            g.DrawString("星期", Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Near });

            //左侧星期
            int LeftX = MarginLeft;
            top = MarginTop + TitleHeight;
            for (int i = 0; i < Solution.ActiveDayCount; i++)
            {
                var day_X = LeftX + TitleWidth;
                var day_Y = top + CellHeight;
                g.DrawLine(linePen, new Point(day_X, top), new Point(day_X, day_Y));
                g.DrawLine(linePen, new Point(LeftX, day_Y), new Point(day_X, day_Y));

                string dayText = VcTime.DayToText(i, Solution.ActiveDayCount);
                titleRect = new RectangleF { X = LeftX, Y = top, Height = CellHeight, Width = TitleWidth };
                g.DrawString(dayText, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });
                top = day_Y;
            }
            // Y is reset to the table top because every section column is drawn from the top down.
            top = MarginTop;
            LeftX = MarginLeft + TitleWidth;

            // When the schedule is null, the cells stay blank, while the headers and breaks are
            // still drawn.
            var schedule = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(entity, true);

            #region 绘制表格

            // Segments and sections are walked in the same order and with the same keys as in
            // style 1, but each section becomes a column.
            for (int i = 0; i < 5; i++)
            {
                //节次循环
                for (int j = 1; j < Solution.SectionSizeArr[i] + 1; j++)
                {
                    // Each section column starts again at the table top. X keeps advancing across
                    // the page.
                    top = MarginTop;
                    var publicTime = PublicTimes.Where(item => item.TimeValue == i * 10 + j && item.LocationType == LocationTypeEnum.之前);
                    if (publicTime.Count() > 0)
                        foreach (var time in publicTime)
                        {
                            // A break column is PublicTimeWidth wide. It runs from the top border
                            // through the header row and every day row.
                            int lt_X = LeftX + PublicTimeWidth;
                            int lt_Y = top + tableHeight;
                            g.DrawLine(linePen, new Point(lt_X, top), new Point(lt_X, lt_Y));
                            g.DrawLine(linePen, new Point(LeftX, lt_Y), new Point(lt_X, lt_Y));
                            titleRect = new RectangleF { X = LeftX, Y = top, Height = tableHeight, Width = PublicTimeWidth };
                            // NoClip lets the break name overflow the narrow column instead of
                            // being cut off.
                            g.DrawString(time.Name, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoClip, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

                            // LeftX moves past the break, so the section column that follows
                            // starts to its right.
                            LeftX = lt_X;
                        }

                    #region 顶栏课节计数

                    // The section header is CellWidth wide and TitleHeight tall. t_Y is where the
                    // first day cell of this column begins.
                    int t_X = LeftX + CellWidth;
                    int t_Y = top + TitleHeight;
                    g.DrawLine(linePen, new Point(t_X, top), new Point(t_X, t_Y));
                    g.DrawLine(linePen, new Point(LeftX, t_Y), new Point(t_X, t_Y));
                    string timeName = VC4WinFmApp.SolutionMng.GetClassTimeName(i, j).Name;
                    int timeValue = 100 + i * 10 + j;
                    var time2 = ClassTimes.FirstOrDefault(item => item.TimeValue == timeValue);
                    string time3 = "";
                    if (time2 != null && PrintConfig.ClassTime == ViewPropertyKind.Name)
                        time3 = time2.BeginTime + "-" + time2.EndTime;
                    // Example: TitleHeight 50 gives timeH 25, which splits the header between the
                    // section name and the time range.
                    int timeH = TitleHeight / 2;
                    titleRect = new RectangleF { X = LeftX, Y = top, Height = (string.IsNullOrEmpty(time3) ? TitleHeight : timeH), Width = CellWidth };
                    g.DrawString(timeName, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = string.IsNullOrEmpty(time3) ? StringAlignment.Center : StringAlignment.Far, Alignment = StringAlignment.Center });
                    if (!string.IsNullOrEmpty(time3))
                    {
                        titleRect = new RectangleF { X = LeftX, Y = top + timeH, Height = timeH, Width = CellWidth };
                        g.DrawString(time3, this.Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Center });
                    }
                    // The day cells of this column start below the section header.
                    top = t_Y;

                    #endregion

                    #region 每天课程安排

                    // Each day is one cell in the column, drawn from the top down.
                    for (int day = 0; day < Solution.ActiveDayCount; day++)
                    {
                        int day_X = LeftX + CellWidth;
                        int day_Y = top + CellHeight;
                        g.DrawLine(linePen, new Point(day_X, top), new Point(day_X, day_Y));
                        g.DrawLine(linePen, new Point(LeftX, day_Y), new Point(day_X, day_Y));

                        // This is the same 5-unit text inset as in style 1. Here it is dropped by
                        // moving top to day_Y after the cell.
                        top = top + 5;

                        if (schedule != null)
                        {
                            int schIndex = day * 100 + i * 10 + j;
                            var schCell = schedule.CellMatrix[schIndex];
                            List<string> cellRowList = new List<string>();
                            string btn = "";
                            string day1 = "";
                            string day2 = "";
                            string day3 = "";
                            string day4 = null;

                            if (schCell != null)
                            {
                                if (schCell.AtomList.Count(item => item is SchAtomDt_LsnAct) > 0)
                                {
                                    foreach (var atom in schCell.AtomList)
                                    {
                                        // Atoms that are not lessons are skipped. The count above
                                        // only decides whether the lesson path is taken.
                                        if (!(atom is SchAtomDt_LsnAct)) continue;

                                        var lsnAct = ((SchAtomDt_LsnAct)atom).LsnAct;
                                        EnVCCustomAct cumstom = null;
                                        if (lsnAct.CustomId > 0)
                                        {
                                            cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lsnAct.CustomId);
                                            // Same rule as in style 1: a teacher timetable drops a
                                            // custom-linked lesson unless the teacher is in
                                            // ExTeacherIdList.
                                            if ((entity is EnVCTeacher) && (cumstom != null) && !cumstom.ExTeacherIdList.Contains(entity.AutoId))
                                                continue;
                                        }
                                        var lesson = lsnAct.Lesson;
                                        var view = new ViewLesson(lesson);
                                        // The odd/even week suffix is worked out once per lesson
                                        // and added to the subject text in every branch.
                                        string oddEven = lesson.OddEvenWeek != TimeOddEven.EveryWeek ? view.GetOddEvenWeek(PrintConfig.Subject) : "";

                                        day2 = (string.IsNullOrEmpty(day2) ? "" : day2 + ",") + (PrintConfig.Squad == ViewPropertyKind.Invalid ? "" : view.SquadShortNames);
                                        day3 = (string.IsNullOrEmpty(day3) ? "" : day3 + ",") + (PrintConfig.Classroom == ViewPropertyKind.Invalid ? "" : view.ClassroomNames);

                                        // Same lookup as in style 1. The branches below fill the
                                        // subject and teacher lines the same way.
                                        lsnAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lsnAct.AutoId);
                                        if (lsnAct != null && lsnAct.IsTemp)
                                        {
                                            if (lsnAct.TempType == TempActType.代课)
                                            {
                                                day4 = "临时课程";
                                                if (lsnAct.TempAct != null && lsnAct.TempAct.LinkTempAct != null)
                                                    day4 = "活动课程";
                                                var tempSubject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(lsnAct.TempSubjectId);
                                                var tempTacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(lsnAct.TempTeacherId);
                                                btn = (string.IsNullOrEmpty(btn) ? "" : btn + ",") + (PrintConfig.Subject == ViewPropertyKind.Name ? tempSubject.Name : tempSubject.ShortName) + oddEven;
                                                day1 = (string.IsNullOrEmpty(day1) ? "" : day1 + ",") + (PrintConfig.Teacher == ViewPropertyKind.Invalid ? "" : radTeacherFullName.Checked ? tempTacher.Name : tempTacher.ShortName);
                                            }
                                            else
                                            {
                                                day4 = "报销课程";
                                                btn = (string.IsNullOrEmpty(btn) ? "" : btn + ",") + (PrintConfig.Subject == ViewPropertyKind.Name ? view.SubjectNames : view.SubjectShortNames) + oddEven;
                                                day1 = (string.IsNullOrEmpty(day1) ? "" : day1 + ",") + (PrintConfig.Teacher == ViewPropertyKind.Invalid ? "" : radTeacherFullName.Checked ? view.TeacherNames : view.TeacherShortNames);
                                            }
                                        }
                                        else if (cumstom != null)
                                        {
                                            var classroom = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.GetClassroom(cumstom.Classroom1Id);
                                            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.All).Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                            var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);
                                            btn = (string.IsNullOrEmpty(btn) ? "" : btn + ",") + (PrintConfig.Subject == ViewPropertyKind.Name ? subject.Name : subject.ShortName) + oddEven;
                                            // As in style 1, these replace rather than append, so
                                            // only the custom act's room and teachers show.
                                            day3 = classroom?.Name;
                                            day1 = string.Join(",", teachers.Select(ii => ii.Name).Distinct().ToArray());
                                        }
                                        else
                                        {
                                            day1 = (string.IsNullOrEmpty(day1) ? "" : day1 + ",") + (PrintConfig.Teacher == ViewPropertyKind.Invalid ? "" : radTeacherFullName.Checked ? view.TeacherNames : view.TeacherShortNames);
                                            btn = (string.IsNullOrEmpty(btn) ? "" : btn + ",") + (PrintConfig.Subject == ViewPropertyKind.Name ? view.SubjectNames : view.SubjectShortNames) + oddEven;
                                        }
                                    }
                                    cellRowList.Add(btn);
                                    cellRowList.Add(day1);
                                    cellRowList.Add(day2);
                                    cellRowList.Add(day3);
                                }
                                else if (!string.IsNullOrEmpty(schCell.EstopRemarks))
                                {
                                    // The blocked-slot remark is drawn as the subject line, alone
                                    // in the cell.
                                    btn = schCell.EstopRemarks;
                                    cellRowList.Add(schCell.EstopRemarks);
                                }
                            }

                            int rowCount = cellRowList.Count(item => !string.IsNullOrEmpty(item));
                            if (rowCount > 0)
                            {
                                // Example: CellHeight 60 with subject and teacher shown gives 30
                                // per line.
                                int growH = CellHeight / cellRowList.Count(item => !string.IsNullOrEmpty(item));
                                int rowIndex = 0;

                                if (day4 != null)
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH, Width = CellWidth };
                                    g.DrawString(day4, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Near });
                                }
                                if (!string.IsNullOrEmpty(btn))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH, Width = CellWidth };
                                    // The subject, teacher, class and room lines here follow the
                                    // same alignment rules as in style 1.
                                    g.DrawString(btn, Font3, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount > 1 ? StringAlignment.Far : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                                if (!string.IsNullOrEmpty(day1))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    g.DrawString(day1, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 3 ? StringAlignment.Center : StringAlignment.Near, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                                if (!string.IsNullOrEmpty(day2))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    g.DrawString(day2, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 2 ? StringAlignment.Near : rowIndex == 2 ? StringAlignment.Near : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                                if (!string.IsNullOrEmpty(day3))
                                {
                                    titleRect = new RectangleF { X = LeftX, Y = top + (rowIndex * growH), Height = growH + 4, Width = CellWidth };
                                    g.DrawString(day3, Font4, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = rowCount == 2 ? StringAlignment.Near : rowIndex == 2 ? StringAlignment.Near : StringAlignment.Center, Alignment = StringAlignment.Center });
                                    rowIndex++;
                                }
                            }
                        }

                        // The next day cell starts on the row below. Because top moves to day_Y
                        // here, the 5-unit inset needs no separate undo.
                        top = day_Y;
                    }

                    #endregion

                    // The section column is done. Move right one cell and back to the top for any
                    // break column that follows.
                    LeftX += CellWidth;
                    // top returns to MarginTop, so a break column after this section starts at the
                    // top border.
                    top = MarginTop;

                    var lbPublicTime = PublicTimes.Where(item => item.TimeValue == i * 10 + j && item.LocationType == LocationTypeEnum.之后);
                    if (lbPublicTime.Count() > 0)
                        foreach (var time in lbPublicTime)
                        {
                            // Break columns after a section are laid out like those before it.
                            // Each one moves LeftX right by PublicTimeWidth.
                            int lt_X = LeftX + PublicTimeWidth;
                            int lt_Y = top + tableHeight;
                            g.DrawLine(linePen, new Point(lt_X, top), new Point(lt_X, lt_Y));
                            g.DrawLine(linePen, new Point(LeftX, lt_Y), new Point(lt_X, lt_Y));
                            titleRect = new RectangleF { X = LeftX, Y = top, Height = tableHeight, Width = PublicTimeWidth };
                            g.DrawString(time.Name, this.Font2, Brushes.Black, titleRect, new StringFormat { FormatFlags = StringFormatFlags.NoClip, LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center });

                            LeftX = lt_X;
                        }
                }
            }

            #endregion

            // The remarks start under the last day row. Break columns do not change the table
            // height.
            top = MarginTop + tableHeight;
        }

        #endregion

        #region 成员

        /// <summary>
        /// Reads fonts, remarks, margins, cell sizes, display fields and orientation from the user
        /// config, then rebuilds PrintConfig and redraws. The flag set here is cleared at the end.
        /// It stops checkbox and radio handlers, which fire when this method sets Checked, from
        /// saving and reloading again in a loop.
        /// </summary>
        private void ReloadSetting()
        {
            IsReadloadSetting = true;

            #region 字体

            // Fonts are stored as strings that FontHelper.GetFont turns into Font objects. The
            // empty default is passed through as is.
            string titleKey = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.FontSettingPart, NameHelper.FontSettingFisrt, "");
            string subjectKey = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.FontSettingPart, NameHelper.FontSettingSecond, "");
            string teacherKey = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.FontSettingPart, NameHelper.FontSettingThree, "");
            string othersKey = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.FontSettingPart, NameHelper.FontSettingFourth, "");
            // Font2 must be set before the margins below, because its pixel height is their unit.
            Font1 = FontHelper.GetFont(titleKey);
            Font2 = FontHelper.GetFont(subjectKey);
            Font3 = FontHelper.GetFont(teacherKey);
            Font4 = FontHelper.GetFont(othersKey);

            // The date and the three remarks are read on every reload, so the remark dialog's
            // changes reach the preview only through config.
            ActDate = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintRemarkEntry, NameHelper.PrintActDate, "");
            Remark1 = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintRemarkEntry, NameHelper.PrintRemark1, "");
            Remark2 = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintRemarkEntry, NameHelper.PrintRemark2, "");
            Remark3 = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintRemarkEntry, NameHelper.PrintRemark3, "");

            // Margins are stored as multiples of the subtitle font's pixel height. Example: px 16
            // with the default top factor of 6 gives a top margin of 96.
            int px = FontHelper.GetFontPx(Font2);

            // The defaults are 6, 4, 4 and 4 font heights. Example: px 16 gives a top margin of 96
            // and 64 for each of the other three.
            MarginTop = px * ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintMarginTop, 6);
            MarginBottom = px * ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintMarginBottom, 4);
            MarginLeft = px * ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintMarginLeft, 4);
            MarginRight = px * ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintMarginRight, 4);

            // A value of 0 means no size has been saved yet. The orientation block below then
            // works out the size from the page.
            CellWidth = ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintCellWidth, 0);
            CellHeight = ClientAppCommon.UserEnv.UserConfig.LoadInt32(
                NameHelper.PrintEntry, NameHelper.PrintCellHeight, 0);

            #endregion

            #region 显示设置

            // The display string for each entity type holds six '|'-separated flags: subject full
            // name, teacher, classroom, class, A4, class time. "1" turns a flag on.
            string display = NameHelper.PrintPfBg;
            // Each entity type keeps its own display string, so class, teacher and room timetables
            // remember separate choices. Any other type keeps the default string.
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    display = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintSquadEntry, NameHelper.PrintSquadEnrty11, NameHelper.PrintPfBg);
                    // The field that names the printed entity itself cannot be turned off by the
                    // user. It is forced off in PrintConfig below.
                    cbSquad.Enabled = false;
                    break;
                case TreeTypeEnum.教师:
                    display = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintSquadEntry, NameHelper.PrintTeacherEntry11, NameHelper.PrintPfBg);
                    cbTeacher.Enabled = false;
                    break;
                case TreeTypeEnum.教学场所:
                    display = ClientAppCommon.UserEnv.UserConfig.LoadString(NameHelper.PrintSquadEntry, NameHelper.PrintClassroomEntry11, NameHelper.PrintPfBg);
                    cbClassroom.Enabled = false;
                    break;
            }

            try
            {
                // A string with fewer than six parts throws partway through. Flags already set
                // keep their values, and the catch fills in defaults for the rest.
                string[] displayArray = display.Split('|');
                // Setting Checked raises the CheckedChanged handlers when the value changes. The
                // IsReadloadSetting flag makes their save steps return at once.
                // Display_CheckedChanged still sets panleTeacherName, and radA3_CheckedChanged
                // still swaps the paper.
                radSubjectFullName.Checked = displayArray[0] == "1";
                // Both radios are set explicitly, so exactly one subject option ends up checked.
                // Example: 0|1|1|0|1|1 selects short subject names, shows teachers and rooms,
                // hides classes, and selects A4 with class times shown.
                radSubjectShortName.Checked = displayArray[0] != "1";
                cbTeacher.Checked = displayArray[1] == "1";
                cbClassroom.Checked = displayArray[2] == "1";
                cbSquad.Checked = displayArray[3] == "1";
                radA4.Checked = displayArray[4] == "1";
                radA3.Checked = displayArray[4] != "1";
                cbClassTime.Checked = displayArray[5] == "1";
            }
            catch
            {
                // The fallback turns every field on. It leaves radA4, radA3 and the teacher-name
                // radios as they were.
                radSubjectFullName.Checked = true;
                radSubjectShortName.Checked = false;
                cbClassroom.Checked = true;
                cbSquad.Checked = true;
                cbTeacher.Checked = true;
                cbClassTime.Checked = true;
            }
            finally
            {

                // Built in finally, so PrintConfig always reflects the checkboxes, even after a
                // bad saved string.
                PrintConfig = new VcViewConfigItem()
                {
                    Squad =
                        cbSquad.Checked
                            ? ViewPropertyKind.Name
                            : ViewPropertyKind.Invalid,
                    Classroom =
                        cbClassroom.Checked
                            ? ViewPropertyKind.Name
                            : ViewPropertyKind.Invalid,
                    Teacher =
                        cbTeacher.Checked
                            ? (radTeacherFullName.Checked
                                ? ViewPropertyKind.Name
                                : ViewPropertyKind.ShortName)
                            : ViewPropertyKind.Invalid,
                    Subject =
                        radSubjectFullName.Checked
                            ? ViewPropertyKind.Name
                            : ViewPropertyKind.ShortName,
                    ClassTime =
                        cbClassTime.Checked
                            ? ViewPropertyKind.Name
                            : ViewPropertyKind.Invalid
                };
            }

            // The timetable's own entity is already in the title, so that field is always hidden
            // in the cells.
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
            }


            #endregion

            #region 方向

            // A zero ActiveDayCount or SectionSizeSum makes the divisions below throw. The empty
            // catch then skips saving the sizes and redrawing, while the orientation already set
            // stays.
            try
            {
                // The page is landscape when either the plain or the double-landscape flag is set.
                // Both default to true, so an empty config gives landscape.
                document.DefaultPageSettings.Landscape = ClientAppCommon.UserEnv.UserConfig.LoadBoolean(
            NameHelper.PrintEntry, NameHelper.PrintHorizonal, true) || ClientAppCommon.UserEnv.UserConfig.LoadBoolean(
            NameHelper.PrintEntry, NameHelper.PrintHorizonalDouble, true);
                // radX, radY and radXDouble share a panel, so checking radXDouble on the next line
                // clears radX again. The PagerType test below therefore looks at both.
                radX.Checked = this.document.DefaultPageSettings.Landscape;
                radY.Checked = !this.document.DefaultPageSettings.Landscape;
                radXDouble.Checked = ClientAppCommon.UserEnv.UserConfig.LoadBoolean(
            NameHelper.PrintEntry, NameHelper.PrintHorizonalDouble, true);

                // In landscape the paper's Height is the printable width. Example: A4 is 827×1169
                // in hundredths of an inch. In landscape: (1169 − 100 − 64 − 64) / 5 = 188.
                if (CellWidth <= 0)
                    CellWidth = ((this.document.DefaultPageSettings.Landscape
                        ? this.document.DefaultPageSettings.PaperSize.Height
                        : this.document.DefaultPageSettings.PaperSize.Width) - TitleWidth -
                                 MarginLeft - MarginRight) /
                                Solution.ActiveDayCount;
                // The height is shared among all sections after removing the header, the break
                // rows and the margins. Example: (827 − 50 − 2×25 − 96 − 64) / 8 = 70.
                if (CellHeight <= 0)
                    CellHeight = ((this.document.DefaultPageSettings.Landscape
                        ? this.document.DefaultPageSettings.PaperSize.Width
                        : this.document.DefaultPageSettings.PaperSize.Height) - TitleHeight -
                                  PublicTimes.Count * PublicTimeHeight - MarginTop -
                                  MarginBottom) / Solution.SectionSizeSum;
                // The worked-out sizes are saved, so later reloads read them as set values and do
                // not compute them again.
                ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry, NameHelper.PrintCellWidth,
                    this.CellWidth);
                ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry,
                    NameHelper.PrintCellHeight, this.CellHeight);
                // InvalidatePreview makes the preview render its pages again through PrintPage,
                // using the new fonts, sizes and fields.
                printPreview.InvalidatePreview();
            }
            catch (Exception) { }

            // Either landscape option selects the landscape A4 layout. Portrait selects the
            // portrait A4 layout.
            if (radX.Checked || radXDouble.Checked) PrintConfig.PagerType = ExcelSettingType.单A4横向;
            else PrintConfig.PagerType = ExcelSettingType.单A4纵向;

            #endregion

            // The flag is cleared last, after every Checked assignment above, so user clicks after
            // this point save again.
            IsReadloadSetting = false;
        }

        #endregion

        #region 按钮事件

        #region 显示设置



        /// <summary>
        /// Wired to both subject radios and both teacher-name radios. One click raises it twice,
        /// once for the radio cleared and once for the one checked, so the settings are saved and
        /// reloaded twice. The teacher-name choice is not one of the six saved flags, and the
        /// reload rebuilds PrintConfig.Teacher from radTeacherFullName.
        /// </summary>
        private void SubjectName_CheckedChanged(object sender, EventArgs e)
        {
            SaveDisplaySetting();
        }



        private void Direction_CheckedChanged(object sender, EventArgs e)
        {
            // Setting radX or radY inside ReloadSetting raises this event too. The guard stops it
            // from writing config while settings are loading.
            if (IsReadloadSetting) return;
            // The two flags are saved separately, and ReloadSetting makes the page landscape if
            // either one is true. Example: choosing radY saves false and false, which gives
            // portrait.
            ClientAppCommon.UserEnv.UserConfig.WriteBoolean(
            NameHelper.PrintEntry, NameHelper.PrintHorizonal, radX.Checked);

            ClientAppCommon.UserEnv.UserConfig.WriteBoolean(
            NameHelper.PrintEntry, NameHelper.PrintHorizonalDouble, radXDouble.Checked);

            // Reloading again works out new cell sizes for the new orientation, because it changes
            // which paper side is the width.
            ReloadSetting();
        }

        private void Display_CheckedChanged(object sender, EventArgs e)
        {
            // The save returns at once during a reload, but the panel state below is still
            // updated. The panel therefore follows cbTeacher both on user clicks and when
            // ReloadSetting sets the box.
            SaveDisplaySetting();
            if (cbTeacher.Checked)
            {
                // The full or short teacher name choice only applies when the teacher field is
                // shown.
                panleTeacherName.Enabled = true;
            }
            else
            {
                panleTeacherName.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the six display flags in the order that ReloadSetting parses them, under the key
        /// for the current entity type, then reloads so the preview picks them up.
        /// </summary>
        private void SaveDisplaySetting()
        {

            if (IsReadloadSetting) return;
            // Example: full subject, teacher off, room on, class on, A4 and time off are written
            // as 1|0|1|1|1|0. An EntityType outside the three cases writes nothing but still
            // reloads.
            switch (EntityType)
            {
                case TreeTypeEnum.班级:
                    ClientAppCommon.UserEnv.UserConfig.WriteString(
                        NameHelper.PrintSquadEntry, NameHelper.PrintSquadEnrty11,
                        (radSubjectFullName.Checked ? "1" : "0") + "|" +
                        (cbTeacher.Checked ? "1" : "0") + "|" +
                        (cbClassroom.Checked ? "1" : "0") + "|" +
                        (cbSquad.Checked ? "1" : "0") + "|" + (radA4.Checked ? "1" : "0") + "|" + (cbClassTime.Checked ? "1" : "0"));
                    break;
                case TreeTypeEnum.教师:
                    ClientAppCommon.UserEnv.UserConfig.WriteString(
                        NameHelper.PrintSquadEntry, NameHelper.PrintTeacherEntry11,
                        (radSubjectFullName.Checked ? "1" : "0") + "|" +
                        (cbTeacher.Checked ? "1" : "0") + "|" +
                        (cbClassroom.Checked ? "1" : "0") + "|" +
                        (cbSquad.Checked ? "1" : "0") + "|" + (radA4.Checked ? "1" : "0") + "|" + (cbClassTime.Checked ? "1" : "0"));
                    break;
                case TreeTypeEnum.教学场所:
                    ClientAppCommon.UserEnv.UserConfig.WriteString(
                        NameHelper.PrintSquadEntry, NameHelper.PrintClassroomEntry11,
                        (radSubjectFullName.Checked ? "1" : "0") + "|" +
                        (cbTeacher.Checked ? "1" : "0") + "|" +
                        (cbClassroom.Checked ? "1" : "0") + "|" +
                        (cbSquad.Checked ? "1" : "0") + "|" + (radA4.Checked ? "1" : "0") + "|" + (cbClassTime.Checked ? "1" : "0"));
                    break;
            }

            // Reloading rebuilds PrintConfig from the boxes just saved and redraws the preview.
            ReloadSetting();

        }

        #endregion

        #region 工具栏按钮

        /// <summary>
        /// Example: three clicks from 1.0 give 1.6.
        /// </summary>
        private void btnBig_Click(object sender, EventArgs e)
        {
            // Zoom steps by 0.2 each time. Scroll speed in the wheel handler scales with zoom.
            printPreview.Zoom += 0.2;
        }

        private void btnSmall_Click(object sender, EventArgs e)
        {
            // Each click lowers the zoom by 0.2. Wheel scrolling slows to match, because it is
            // scaled by Zoom.
            printPreview.Zoom -= 0.2;
        }

        private void btnRemark_Click(object sender, EventArgs e)
        {
            // The dialog gets no values from this form. On OK, ReloadSetting reads everything
            // again from config, including ActDate and the three remarks.
            ReMarkMsgFm fm = new ReMarkMsgFm();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                ReloadSetting();
            }
        }

        private void btnFontSize_Click(object sender, EventArgs e)
        {
            // The current fonts are passed in so the dialog starts from them. Its results come
            // back only through the config reload, not through fm's Font properties.
            FontSizeSettingFm fm = new FontSizeSettingFm();
            fm.Font1 = Font1;
            fm.Font2 = Font2;
            fm.Font3 = Font3;
            fm.Font4 = Font4;
            if (fm.ShowDialog() == DialogResult.OK)
            {
                ReloadSetting();
            }
        }

        private void btnPrintSetting_Click(object sender, EventArgs e)
        {
            // The dialog is given the document's PageSettings, and its Setting is assigned back on
            // OK. ReloadSetting then sets Landscape again from the saved orientation flags.
            PrintSettingFm fm = new PrintSettingFm();
            fm.Setting = this.document.DefaultPageSettings;
            if (fm.ShowDialog() == DialogResult.OK)
            {
                this.document.DefaultPageSettings = fm.Setting;
                ReloadSetting();
            }
        }

        private void btnMarginSetting_Click(object sender, EventArgs e)
        {
            // On the reload that follows OK, the margins are read back from config as multiples of
            // the font height.
            DistanceSettingFm fm = new DistanceSettingFm();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                ReloadSetting();
            }
        }



        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Printing and export read the stored schedule, so unsaved edits to acts are refused
            // first.
            if (VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("请先保存数据!");
                return;
            }

            // The dialog is bound to document, so the printer chosen there is the one that Print
            // uses.
            this.printDialog1.Document = this.document;
            if (this.printDialog1.ShowDialog() == DialogResult.OK)
            {
                // IsPrint must be true while Print runs, so that PrintPage advances through all
                // entities. The preview leaves its own controller on the document, so a standard
                // one sends the pages to the printer.
                IsPrint = true;

                this.document.PrintController = new StandardPrintController();
                this.document.Print();
                // The index is reset after printing, so the preview and the next print start again
                // at the first entity.
                this.currentNum = 0;
                IsPrint = false;
            }
        }

        /// <summary>
        /// btnClose also carries DialogResult.Cancel, so a caller using ShowDialog gets Cancel.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();

        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine.IsActChange())
            {
                ExUI.ShowInfo("请先保存数据!");
                return;
            }

            // An empty result means the save dialog was cancelled, and nothing is exported.
            string filepath = ExFileDialog.GetSaveFileName("导出", "", VC4WinFmApp.Path_ScheduleOutput);
            if (string.IsNullOrEmpty(filepath)) return;

            // The entities are passed on with PrintConfig, the date and the three remarks, so the
            // export uses the same fields and text as the preview.
            var entitys = Entitys.ToList();
            // Two-page landscape is only sent on when the option is both offered (multiple
            // entities) and chosen.
            if (ExportHelper.ExportToExcel(entitys, PrintConfig, filepath, EntityType, ActDate,
                new List<string>() { Remark1, Remark2, Remark3 }, this.radXDouble.Enabled && this.radXDouble.Checked))
                ExUI.ShowInfo("导出完毕!");
        }

        #endregion

        #endregion

        #region 变焦

        /// <summary>
        /// Scrolls the preview vertically without redrawing the pages again. Example: one notch
        /// (delta 120 / 120) × 3 lines × 12 at zoom 1 moves 36 units. Wheel down moves the offset
        /// down.
        /// </summary>
        private void printPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            // Without a wheel, the handler does nothing.
            if (!SystemInformation.MouseWheelPresent) return;
            // The size uses the absolute delta, and the sign is applied to MoveY below. Example:
            // delta −240 at zoom 1.5 with 3 lines gives 2 × 3 × 12 × 1.5 = 108 downward.
            float fDelta = Math.Abs(e.Delta) / (float)SystemInformation.MouseWheelScrollDelta;
            fDelta *= SystemInformation.MouseWheelScrollLines;
            fDelta *= 12;
            //缩放比率越大滚动的幅度越大
            fDelta *= (float)printPreview.Zoom;
            int MoveY;
            if (e.Delta < 0)
                MoveY = (int)fDelta;
            else
                MoveY = -(int)fDelta;
            // The offset is read again on each notch, and only Y changes. X stays where it is.
            Point curPos = (Point)m_Position.GetValue(printPreview);
            m_SetPositionMethod.Invoke(printPreview, new object[] { new Point(curPos.X, curPos.Y + MoveY) });
        }

        private void printPreview_Click(object sender, EventArgs e)
        {
            // The preview is focused on click, so it receives the following wheel events directly.
            this.printPreview.Select();
            this.printPreview.Focus();
        }

        #endregion

        #region 移动

        /// <summary>
        /// Only the press point and the offset are stored here. No scrolling happens until the
        /// mouse moves or is released.
        /// </summary>
        private void printPreview_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            startPosition = new Point(e.X, e.Y);
            // The drag starts from the mouse point and from the preview offset at that moment.
            curPos = (Point)m_Position.GetValue(printPreview);
        }

        /// <summary>
        /// Release applies the final drag position once more, with the same formula as MouseMove,
        /// and then ends the drag.
        /// </summary>
        private void printPreview_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
            endPosition = new Point(e.X, e.Y);
            // The offset moves opposite to the mouse movement, so the page follows the cursor.
            // Dragging down by 50 lowers the offset by 50.
            m_SetPositionMethod.Invoke(printPreview, new object[] { new Point(curPos.X + (startPosition.X - endPosition.X), curPos.Y + (startPosition.Y - endPosition.Y)) });
        }

        /// <summary>
        /// Each move works out the offset again from the press point and the press-time offset, so
        /// the page tracks the cursor without adding up steps. Example: a press at (200,300) with
        /// offset (0,400) followed by a move to (180,350) gives a new offset of (20,350).
        /// </summary>
        private void printPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                endPosition = new Point(e.X, e.Y);
                m_SetPositionMethod.Invoke(printPreview, new object[] { new Point(curPos.X + (startPosition.X - endPosition.X), curPos.Y + (startPosition.Y - endPosition.Y)) });
            }
        }

        #endregion

        #region 导出

        /// <summary>
        /// 导出Word
        /// </summary>
        private void btnExpWord_Click(object sender, EventArgs e)
        {
            // With no entities the button does nothing.
            if (Entitys.Count > 0)
            {
                // The unsaved-change check comes after the count test, so with no entities no
                // message is shown either.
                if (VC4WinFmApp.SolutionEngine.IsActChange())
                {
                    ExUI.ShowInfo("请先保存数据!");
                    return;
                }

                // ExportWordFm gets the same PrintConfig as the preview and runs modally, and this
                // form does nothing with its result.
                var form = new ExportWordFm();
                form.config = PrintConfig;
                // The export form receives type and id pairs, not the entity objects.
                form.Entitys = Entitys.Select(item => new EntityIdf(item.GetType(), item.AutoId)).ToList();
                form.EntityType = this.EntityType;
                form.ShowDialog();
                return;
            }
        }

        #endregion

        private void document_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
        }

        /// <summary>
        /// Both paper radios share this handler. It saves the A4 flag, then picks the matching
        /// paper from the printer's list. If the printer lists several of that kind, the last one
        /// wins. If it lists none, the paper size is left unchanged.
        /// </summary>
        private void radA3_CheckedChanged(object sender, EventArgs e)
        {
            // During a reload, SaveDisplaySetting returns at once. Outside a reload, it saves the
            // flags and reloads before the paper size is changed here.
            SaveDisplaySetting();
            // Both events from one click test radA3.Checked, so both pick the same paper.
            if (radA3.Checked)
            {
                // Paper kinds are compared by their enum names, and each later match overwrites
                // the earlier one.
                foreach (PaperSize size in this.document.DefaultPageSettings.PrinterSettings.PaperSizes)
                {
                    if (size.Kind.ToString().Equals(PaperKind.A3.ToString()))
                        this.document.DefaultPageSettings.PaperSize = size;
                }
            }
            else
            {
                foreach (PaperSize size in this.document.DefaultPageSettings.PrinterSettings.PaperSizes)
                {
                    if (size.Kind.ToString().Equals(PaperKind.A4.ToString()))
                        this.document.DefaultPageSettings.PaperSize = size;
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计

        /// <summary>
        /// Builds the toolbar, the display and orientation panels, the preview, the print document
        /// and the print dialog, and wires the handlers. The A4, full-subject-name and
        /// full-teacher-name radios start checked. radXDouble gets no CheckedChanged handler, and
        /// radA4 and radA3 share radA3_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.label4 = new Label();
            this.label5 = new Label();
            this.panel6 = new Panel();
            this.radA4 = new RadioButton();
            this.radA3 = new RadioButton();
            this.cbSquad = new CheckBox();
            this.cbClassroom = new CheckBox();
            this.cbTeacher = new CheckBox();
            this.label2 = new Label();
            this.panel5 = new Panel();
            this.radXDouble = new RadioButton();
            this.radY = new RadioButton();
            this.radX = new RadioButton();
            this.panleTeacherName = new Panel();
            this.radTeacherShortName = new RadioButton();
            this.radTeacherFullName = new RadioButton();
            this.panel4 = new Panel();
            this.radSubjectShortName = new RadioButton();
            this.radSubjectFullName = new RadioButton();
            this.label3 = new Label();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.btnExpWord = new Button();
            this.btnExcel = new Button();
            this.btnClose = new Button();
            this.btnPrint = new Button();
            this.btnMarginSetting = new Button();
            this.btnPrintSetting = new Button();
            this.btnFontSize = new Button();
            this.btnRemark = new Button();
            this.btnSmall = new Button();
            this.btnBig = new Button();
            this.document = new PrintDocument();
            this.printPreview = new PrintPreviewControl();
            this.printDialog1 = new PrintDialog();
            this.cbClassTime = new CheckBox();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panleTeacherName.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1224, 87);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.cbSquad);
            this.panel3.Controls.Add(this.cbClassroom);
            this.panel3.Controls.Add(this.cbClassTime);
            this.panel3.Controls.Add(this.cbTeacher);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panleTeacherName);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 44);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(1224, 43);
            this.panel3.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new Point(596, 4);
            this.label4.Name = "label4";
            this.label4.Size = new Size(44, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "纸张：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("微软雅黑", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = Color.Red;
            this.label5.Location = new Point(774, 13);
            this.label5.Name = "label5";
            this.label5.Size = new Size(370, 19);
            this.label5.TabIndex = 3;
            this.label5.Text = "提示";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radA4);
            this.panel6.Controls.Add(this.radA3);
            this.panel6.Location = new Point(640, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(109, 19);
            this.panel6.TabIndex = 1;
            // 
            // radA4
            // 
            this.radA4.AutoSize = true;
            this.radA4.Checked = true;
            this.radA4.Location = new Point(58, 2);
            this.radA4.Name = "radA4";
            this.radA4.Size = new Size(35, 16);
            this.radA4.TabIndex = 1;
            this.radA4.TabStop = true;
            this.radA4.Text = "A4";
            this.radA4.UseVisualStyleBackColor = true;
            this.radA4.CheckedChanged += new EventHandler(this.radA3_CheckedChanged);
            // 
            // radA3
            // 
            this.radA3.AutoSize = true;
            this.radA3.Location = new Point(5, 2);
            this.radA3.Name = "radA3";
            this.radA3.Size = new Size(35, 16);
            this.radA3.TabIndex = 0;
            this.radA3.Text = "A3";
            this.radA3.UseVisualStyleBackColor = true;
            this.radA3.CheckedChanged += new EventHandler(this.radA3_CheckedChanged);
            // 
            // cbSquad
            // 
            this.cbSquad.AutoSize = true;
            this.cbSquad.Location = new Point(376, 7);
            this.cbSquad.Name = "cbSquad";
            this.cbSquad.Size = new Size(48, 16);
            this.cbSquad.TabIndex = 2;
            this.cbSquad.Text = "班级";
            this.cbSquad.UseVisualStyleBackColor = true;
            this.cbSquad.CheckedChanged += new EventHandler(this.Display_CheckedChanged);
            // 
            // cbClassroom
            // 
            this.cbClassroom.AutoSize = true;
            this.cbClassroom.Location = new Point(324, 7);
            this.cbClassroom.Name = "cbClassroom";
            this.cbClassroom.Size = new Size(48, 16);
            this.cbClassroom.TabIndex = 1;
            this.cbClassroom.Text = "场所";
            this.cbClassroom.UseVisualStyleBackColor = true;
            this.cbClassroom.CheckedChanged += new EventHandler(this.Display_CheckedChanged);
            // 
            // cbTeacher
            // 
            this.cbTeacher.AutoSize = true;
            this.cbTeacher.Location = new Point(270, 7);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new Size(48, 16);
            this.cbTeacher.TabIndex = 0;
            this.cbTeacher.Text = "教师";
            this.cbTeacher.UseVisualStyleBackColor = true;
            this.cbTeacher.CheckedChanged += new EventHandler(this.Display_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(250, 14);
            this.label2.Name = "label2";
            this.label2.Size = new Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "|";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radXDouble);
            this.panel5.Controls.Add(this.radY);
            this.panel5.Controls.Add(this.radX);
            this.panel5.Location = new Point(485, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(204, 34);
            this.panel5.TabIndex = 1;
            // 
            // radXDouble
            // 
            this.radXDouble.AutoSize = true;
            this.radXDouble.Location = new Point(5, 18);
            this.radXDouble.Name = "radXDouble";
            this.radXDouble.Size = new Size(197, 16);
            this.radXDouble.TabIndex = 4;
            this.radXDouble.TabStop = true;
            this.radXDouble.Text = "横向（双页）";
            this.radXDouble.UseVisualStyleBackColor = true;
            // 
            // radY
            // 
            this.radY.AutoSize = true;
            this.radY.Location = new Point(58, 2);
            this.radY.Name = "radY";
            this.radY.Size = new Size(47, 16);
            this.radY.TabIndex = 1;
            this.radY.TabStop = true;
            this.radY.Text = "纵向";
            this.radY.UseVisualStyleBackColor = true;
            this.radY.CheckedChanged += new EventHandler(this.Direction_CheckedChanged);
            // 
            // radX
            // 
            this.radX.AutoSize = true;
            this.radX.Location = new Point(5, 2);
            this.radX.Name = "radX";
            this.radX.Size = new Size(47, 16);
            this.radX.TabIndex = 0;
            this.radX.TabStop = true;
            this.radX.Text = "横向";
            this.radX.UseVisualStyleBackColor = true;
            this.radX.CheckedChanged += new EventHandler(this.Direction_CheckedChanged);
            // 
            // panleTeacherName
            // 
            this.panleTeacherName.Controls.Add(this.radTeacherShortName);
            this.panleTeacherName.Controls.Add(this.radTeacherFullName);
            this.panleTeacherName.Location = new Point(80, 23);
            this.panleTeacherName.Name = "panleTeacherName";
            this.panleTeacherName.Size = new Size(168, 19);
            this.panleTeacherName.TabIndex = 1;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new Point(82, 2);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new Size(71, 16);
            this.radTeacherShortName.TabIndex = 1;
            this.radTeacherShortName.Text = "教师简称";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            this.radTeacherShortName.CheckedChanged += new EventHandler(this.SubjectName_CheckedChanged);
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new Point(5, 2);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new Size(71, 16);
            this.radTeacherFullName.TabIndex = 0;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "教师全称";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new EventHandler(this.SubjectName_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radSubjectShortName);
            this.panel4.Controls.Add(this.radSubjectFullName);
            this.panel4.Location = new Point(80, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(168, 19);
            this.panel4.TabIndex = 1;
            // 
            // radSubjectShortName
            // 
            this.radSubjectShortName.AutoSize = true;
            this.radSubjectShortName.Location = new Point(82, 2);
            this.radSubjectShortName.Name = "radSubjectShortName";
            this.radSubjectShortName.Size = new Size(71, 16);
            this.radSubjectShortName.TabIndex = 1;
            this.radSubjectShortName.Text = "课程简称";
            this.radSubjectShortName.UseVisualStyleBackColor = true;
            this.radSubjectShortName.CheckedChanged += new EventHandler(this.SubjectName_CheckedChanged);
            // 
            // radSubjectFullName
            // 
            this.radSubjectFullName.AutoSize = true;
            this.radSubjectFullName.Checked = true;
            this.radSubjectFullName.Location = new Point(5, 2);
            this.radSubjectFullName.Name = "radSubjectFullName";
            this.radSubjectFullName.Size = new Size(71, 16);
            this.radSubjectFullName.TabIndex = 0;
            this.radSubjectFullName.TabStop = true;
            this.radSubjectFullName.Text = "课程全称";
            this.radSubjectFullName.UseVisualStyleBackColor = true;
            this.radSubjectFullName.CheckedChanged += new EventHandler(this.SubjectName_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(441, 6);
            this.label3.Name = "label3";
            this.label3.Size = new Size(44, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "方向：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(11, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "显示设置：";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnExpWord);
            this.panel2.Controls.Add(this.btnExcel);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnPrint);
            this.panel2.Controls.Add(this.btnMarginSetting);
            this.panel2.Controls.Add(this.btnPrintSetting);
            this.panel2.Controls.Add(this.btnFontSize);
            this.panel2.Controls.Add(this.btnRemark);
            this.panel2.Controls.Add(this.btnSmall);
            this.panel2.Controls.Add(this.btnBig);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1224, 44);
            this.panel2.TabIndex = 1;
            // 
            // btnExpWord
            // 
            this.btnExpWord.Location = new Point(582, 11);
            this.btnExpWord.Name = "btnExpWord";
            this.btnExpWord.Size = new Size(75, 23);
            this.btnExpWord.TabIndex = 7;
            this.btnExpWord.Text = "导出Word";
            this.btnExpWord.UseVisualStyleBackColor = true;
            this.btnExpWord.Click += new EventHandler(this.btnExpWord_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new Point(665, 11);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new Size(75, 23);
            this.btnExcel.TabIndex = 7;
            this.btnExcel.Text = "导出Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(746, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(497, 11);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(75, 23);
            this.btnPrint.TabIndex = 6;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // btnMarginSetting
            // 
            this.btnMarginSetting.BackColor = Color.Red;
            this.btnMarginSetting.Location = new Point(416, 11);
            this.btnMarginSetting.Name = "btnMarginSetting";
            this.btnMarginSetting.Size = new Size(75, 23);
            this.btnMarginSetting.TabIndex = 5;
            this.btnMarginSetting.Text = "边距设置";
            this.btnMarginSetting.UseVisualStyleBackColor = false;
            this.btnMarginSetting.Click += new EventHandler(this.btnMarginSetting_Click);
            // 
            // btnPrintSetting
            // 
            this.btnPrintSetting.Location = new Point(335, 11);
            this.btnPrintSetting.Name = "btnPrintSetting";
            this.btnPrintSetting.Size = new Size(75, 23);
            this.btnPrintSetting.TabIndex = 4;
            this.btnPrintSetting.Text = "打印设置";
            this.btnPrintSetting.UseVisualStyleBackColor = true;
            this.btnPrintSetting.Click += new EventHandler(this.btnPrintSetting_Click);
            // 
            // btnFontSize
            // 
            this.btnFontSize.Location = new Point(254, 11);
            this.btnFontSize.Name = "btnFontSize";
            this.btnFontSize.Size = new Size(75, 23);
            this.btnFontSize.TabIndex = 3;
            this.btnFontSize.Text = "字体设置";
            this.btnFontSize.UseVisualStyleBackColor = true;
            this.btnFontSize.Click += new EventHandler(this.btnFontSize_Click);
            // 
            // btnRemark
            // 
            this.btnRemark.Location = new Point(173, 11);
            this.btnRemark.Name = "btnRemark";
            this.btnRemark.Size = new Size(75, 23);
            this.btnRemark.TabIndex = 2;
            this.btnRemark.Text = "备注设置";
            this.btnRemark.UseVisualStyleBackColor = true;
            this.btnRemark.Click += new EventHandler(this.btnRemark_Click);
            // 
            // btnSmall
            // 
            this.btnSmall.Location = new Point(92, 11);
            this.btnSmall.Name = "btnSmall";
            this.btnSmall.Size = new Size(75, 23);
            this.btnSmall.TabIndex = 1;
            this.btnSmall.Text = "缩小";
            this.btnSmall.UseVisualStyleBackColor = true;
            this.btnSmall.Click += new EventHandler(this.btnSmall_Click);
            // 
            // btnBig
            // 
            this.btnBig.Location = new Point(11, 11);
            this.btnBig.Name = "btnBig";
            this.btnBig.Size = new Size(75, 23);
            this.btnBig.TabIndex = 0;
            this.btnBig.Text = "放大";
            this.btnBig.UseVisualStyleBackColor = true;
            this.btnBig.Click += new EventHandler(this.btnBig_Click);
            // 
            // document
            // 
            this.document.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
            this.document.QueryPageSettings += new QueryPageSettingsEventHandler(this.document_QueryPageSettings);
            // 
            // printPreview
            // 
            this.printPreview.AutoZoom = false;
            this.printPreview.Cursor = Cursors.Hand;
            this.printPreview.Dock = DockStyle.Fill;
            this.printPreview.Location = new Point(0, 87);
            this.printPreview.Name = "printPreview";
            this.printPreview.Size = new Size(1224, 439);
            this.printPreview.TabIndex = 0;
            this.printPreview.Zoom = 1D;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // cbClassTime
            // 
            this.cbClassTime.AutoSize = true;
            this.cbClassTime.Location = new Point(270, 25);
            this.cbClassTime.Name = "cbClassTime";
            this.cbClassTime.Size = new Size(72, 16);
            this.cbClassTime.TabIndex = 0;
            this.cbClassTime.Text = "上课时间";
            this.cbClassTime.UseVisualStyleBackColor = true;
            this.cbClassTime.CheckedChanged += new EventHandler(this.Display_CheckedChanged);
            // 
            // PrintPreviewFm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1224, 526);
            this.Controls.Add(this.printPreview);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "PrintPreviewFm";
            this.Text = "打印预览";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.PrintPreviewFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panleTeacherName.ResumeLayout(false);
            this.panleTeacherName.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
