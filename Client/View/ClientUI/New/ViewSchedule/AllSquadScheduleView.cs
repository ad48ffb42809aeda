/*
 * Shows the whole school's timetable for the classes of the ticked grades, in one of four layouts,
 * and writes the three grid layouts to an Excel workbook. Load builds the grade checkboxes, loads
 * classes, shared periods and class times, restores the saved display options and calls
 * ReLoadData. ReLoadData fetches each class's schedule into ScheduleEntityDict and hands off to a
 * layout builder chosen by SquadStyle. The grid builders fill both the grid and the static
 * Headers, Rows and shared-period maps, and the static OutExcel reads only those fields, so an
 * export always reflects the last reload. The per-class layout instead fills a flow panel with
 * cached SmallSquadPanel controls, and the event handlers forward events to those panels only
 * while that layout is chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;

using Data;
using Aspose.Cells;
using System.Collections;
using CalnoVia.MINEREX5;
using TorsaRen.Extend;
using View.ClientUI.New.Print;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// A form that also implements ISchedulePanel. Most of its state is static so that OutExcel,
    /// which is static, can read what the last layout build produced.
    /// </summary>
    public class AllSquadScheduleView : Form, ISchedulePanel
    {
        #region 属性

        #region 静态属性

        /// <summary>
        /// Selects which builder ReLoadData calls and how OutExcel lays out the sheet. The
        /// numbering does not match the builders: value 2 is built by LoadStyle4, and value 3 by
        /// LoadStyle3.
        /// </summary>
        public enum SquadStyleEnum
        {
            /// <summary>
            /// Classes run down as rows and slots run across as columns, grouped by day. Built by
            /// LoadStyle1 and chosen by rdbStyle1.
            /// </summary>
            班级竖排 = 0,
            /// <summary>
            /// Slots run down as rows, with one column per class for each day. Built by LoadStyle2
            /// and chosen by rdbStyle2.
            /// </summary>
            班级横排 = 1,
            /// <summary>
            /// Day and slot run down as rows, with one column per class. Built by LoadStyle4 and
            /// chosen by rdbStyle3.
            /// </summary>
            星期竖排 = 2,
            /// <summary>
            /// One panel per class instead of the grid. Built by LoadStyle3 and chosen by
            /// rdbSquadsSmall. The export button takes a separate path for it and never calls
            /// OutExcel.
            /// </summary>
            逐班小表 = 3
        }

        // row1 = classnames
        // row2 = times head
        static IList<string> Headers = new List<string>();

        // 某几个班级 ids
        static IList<EnVCSquad> Squads ;

        // 某几个年级 ids
        static IList<EnVCGrade> Grades;

        // 行内容
        static IList<IList<string>> Rows;

        /// <summary>
        /// Shared periods, loaded once at form load. Each TimeValue is section * 10 + order with no
        /// day part, so one entry applies to every day. LocationType says whether the entry sits
        /// before or after that slot, and the layouts look for the before kind only on a section's
        /// first slot.
        /// </summary>
        static IList<EnVCPublicTime> PublicTimes;

        /// <summary>
        /// Created from the engine's current solution on every form load and then read by all
        /// builders and by OutExcel for day count, slot counts, section sizes, names and slot
        /// iteration. Because OutExcel dereferences it, a form must have loaded before any export.
        /// </summary>
        static VcSolution vcSolution = null;
        #endregion

        /// <summary>
        /// Start and end times of periods, keyed by 100 + section * 10 + order. It is read only
        /// when the time checkbox is ticked, and a missing entry just leaves the header on one
        /// line.
        /// </summary>
        List<EnVCClassTime> Times;

        /// <summary>
        /// Holds the schedule for each class id. It is rebuilt on every ReLoadData and read by
        /// every layout and by the per-class panels.
        /// </summary>
        static Dictionary<long, ScheduleByEntity> ScheduleEntityDict = new Dictionary<long, ScheduleByEntity>();

        


        /// <summary>
        /// Controls whether shared-period columns or rows are inserted. It is static, so OutExcel
        /// can read it.
        /// </summary>
        public static bool hasPublicTime = false;

        /// <summary>
        /// Each key is the 1-based grid column that holds a shared period, and each value is that
        /// period's name.
        /// </summary>
        static Dictionary<int, string> Style1Publics = new Dictionary<int, string>();
        /// <summary>
        /// Each key is the 1-based grid row of a shared-period row, and each value is that period's
        /// name.
        /// </summary>
        static Dictionary<int, string> Style2Publics = new Dictionary<int,string> ();

        /// <summary>
        /// Filled by LoadStyle4 as its shared rows are added. Read by LoadStyle4's row-height loop
        /// and by OutExcel, which writes and merges each name on its sheet row.
        /// </summary>
        static Dictionary<int, string> Style4Publics = new Dictionary<int, string>();
        #endregion


        /// <summary>
        /// Holds the per-class panels by class id. It is kept for the life of the form, so panels
        /// are reused between reloads.
        /// </summary>
        Dictionary<long, SmallSquadPanel> panles = new Dictionary<long, SmallSquadPanel>();


        /// <summary>
        /// Static, so the export button and OutExcel see the layout last chosen. Only
        /// rdbStyle1_CheckedChanged assigns it here, and every open instance of the form shares it.
        /// </summary>
        public static SquadStyleEnum SquadStyle = SquadStyleEnum.班级竖排;

        /// <summary>
        /// Set to false after the first per-class build, so the slow-load notice appears once per
        /// form instance.
        /// </summary>
        private bool isFirstLoad = true;// 第一次 弹窗的 bool

        public AllSquadScheduleView()
        {
            InitializeComponent();
            // Turns off the WinForms check that throws when a control is used from a thread other
            // than the one that created it. ReferenceActEventHandler hands panel work to new
            // threads.
            Control.CheckForIllegalCrossThreadCalls = false;//关闭非线程安全
        }


        #region 窗体数据的生成

        /// <summary>
        /// Order matters here. Grades and classes come first, then shared periods and class times,
        /// then the saved options, and only then the final reload. Each restored option that
        /// changes a box's state runs its change handler, which reloads with whatever lists already
        /// exist.
        /// </summary>
        private void AllSquadScheduleView_Load(object sender, EventArgs e)
        {

            // A fresh wrapper is built on each load. As the field is static, a second open form
            // replaces the one the first form was using.
            vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // The list returned here is later edited in place by the grade checkbox handler, so it
            // also serves as the set of ticked grades.
            Grades = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();

            // One checkbox per grade goes into the CheckPanle flow panel. The grade is kept in Tag
            // so the handler can add or remove it.
            foreach (EnVCGrade grade in Grades)
            {
                // Every grade starts ticked. The handler is attached after Checked is set, so no
                // reload is triggered while the boxes are built.
                CheckBox cb = new CheckBox()
                {
                    Tag = grade,
                    Text = grade.Name,
                    AutoSize = true,
                    MinimumSize = new System.Drawing.Size(60,0),
                    MaximumSize = new System.Drawing.Size(100,100),
                    Checked = true
                };
                cb.CheckedChanged += CheckBox_CheckedChanged;
                CheckPanle.Controls.Add(cb);
            }


            // 班级列表初始化
            Squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().OrderBy(item => item.Sequence).ToList();


            // 初始化时间
            PublicTimes = VC4WinFmApp.SolutionMng.GetPublishTimes();
            // ToList materialises the class times once, so every FirstOrDefault lookup in the
            // layouts walks the same list.
            Times = VC4WinFmApp.SolutionMng.GetClassTimes().ToList();


            // The saved options are restored only after Squads and the times are loaded. Setting
            // Checked fires the change handlers, which call ReLoadData.
            rdbFullName.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_RdbFullName", 1, "Plug_SolutionBook");

            // Reads the same stored key as rdbFullName, with default 0 and the opposite test. When
            // the key holds 1 or 0, exactly one of the two subject-name buttons ends up ticked.
            // Both sit in one panel and both are wired to rdbFullName_CheckedChanged.
            rdbShortName.Checked = 0 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_RdbFullName", 0, "Plug_SolutionBook");


            // Teacher-name pair restored the same way. radTeacherShortName is wired to
            // radTeacherFullName_CheckedChanged, which stores whether the full-name button is
            // ticked.
            radTeacherFullName.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_RdbTeacherFullName", 1, "Plug_SolutionBook");

            radTeacherShortName.Checked = 0 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_RdbTeacherFullName", 0, "Plug_SolutionBook");


            // An assignment only raises CheckedChanged when the state actually changes. So this
            // reloads only if the stored value differs from the designer default, which is ticked
            // for cbTeacher.
            cbTeacher.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_CbTeacher", 1, "Plug_SolutionBook");

            // The designer leaves cbClassroom unticked, so a stored 1, or no stored value at all,
            // ticks it here and triggers a save and a reload.
            cbClassroom.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_CbClassroom", 1, "Plug_SolutionBook");

            // Class times default to off, so with no stored value the box stays unticked and no
            // handler runs.
            cbTime.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("AllSquadScheduleView", "ClassStyle_CbClassTime", 0, "Plug_SolutionBook");


            // Shared periods are shown only when this checkbox is ticked, and the change handler
            // copies that into hasPublicTime.
            cbPublicTime.Checked = 1 == VCClientAppCommon.UserEnv.UserConfig.LoadInt64("9BBF38C8-E884-46C8-BFC7-D67E8bFBE254", "EnJntSttl",0, "ScheduleMng");


            // Needed because no change handler fires when every restored option matches the
            // designer defaults. Without it, the grid would stay empty on first show.
            ReLoadData();

            // When AgencyInfo.IsSeller is true the tables still load and display, but the export
            // button is disabled.
            if (AgencyInfo.IsSeller)
            {
                btnExport.Enabled = false;
            }




        }

        // 刷新班级列表
        void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only the grade checkboxes built at load are wired to this handler, so Tag holds the
            // EnVCGrade for this box.
            CheckBox cb = sender as CheckBox;
            // Grades is changed in place and then Squads is rebuilt from the grade ids. A reload
            // follows, so the grid shows only the ticked grades.
            if (cb.Checked)
            {
                // Distinct below means the class filter stays correct even if the same grade were
                // present twice.
                Grades.Add(cb.Tag as EnVCGrade);
            }
            else
            {
                // Remove takes out the first entry equal to the grade held in this box's Tag.
                Grades.Remove(cb.Tag as EnVCGrade);
            }

            // Grade ids drive the class query. Example: with grades 3 and 5 ticked, only classes
            // whose GradeId is 3 or 5 are kept.
            var gradeids = Grades.Select(item => item.AutoId).Distinct().ToList();
            // This list is not re-sorted by Sequence as the first load is, so class order can
            // differ after filtering.
            Squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad()
                .Where(item=>gradeids.Contains(item.GradeId)).ToList();

            // Rebuilds the current layout. Classes without a schedule are dropped again inside
            // ReLoadData.
            ReLoadData();
        }

        /// <summary>
        /// Rebuilds the grid, or the per-class panels, from the current Squads, the checkbox
        /// options and SquadStyle. Every layout starts from the cleared Headers and columns, so
        /// nothing from the previous layout carries over.
        /// </summary>
        void ReLoadData()
        {
            // Headers is static and each layout appends to it. Without this, a second reload would
            // stack a second set of header texts, and OutExcel would write too many header cells.
            Headers.Clear();

            // Removing all columns also removes every row, so each layout starts from an empty
            // grid.
            dgvAllSquad.Columns.Clear();

            // The loop walks this copy because classes without a schedule are removed from Squads
            // inside it. Removing from the list being enumerated would throw.
            var squads = Squads.ToList();

            // Emptied so that classes removed by the grade filter lose their entry. LoadStyle3
            // builds one panel per entry, so stale entries would show panels for hidden classes.
            ScheduleEntityDict.Clear();

            #region 生成 Schedule 并移除空班
            // 生成所有 班级的 scheduleEntity
            foreach (var item in squads)
            {
                // Right after the Clear, the lookup can only hit if Squads holds the same class
                // twice. The second copy then reuses the first fetch.
                ScheduleByEntity sch = null;
                if (ScheduleEntityDict.ContainsKey(item.AutoId))
                {
                    sch = ScheduleEntityDict[item.AutoId];
                }
                else
                {
                    // Each reload fetches a fresh schedule for every shown class. The second
                    // argument is true in every call in this form.
                    sch = VC4WinFmApp.SolutionEngine.scheduleMngImpl.GetScheduleByEntity(item, true);
                }
                // A class with no schedule is dropped from Squads here. The layouts and the export
                // therefore only ever see classes that have a ScheduleEntityDict entry.
                if (sch == null)
                {
                    Squads.Remove(item);
                    continue;
                }

                ScheduleEntityDict[item.AutoId] = sch;
            }
            #endregion


            #region config
            // Settings shared by the three grid layouts. Teacher is Invalid when the teacher box
            // is off, otherwise Name or ShortName by the radio pair. Subject is never Invalid, so
            // the subject always shows. PagerType has no effect on the grid.
            VcViewConfigItem config = new VcViewConfigItem()
            {
                PagerType = ExcelSettingType.全A3横向,

                Teacher = cbTeacher.Checked?(radTeacherFullName.Checked? ViewPropertyKind.Name : ViewPropertyKind.ShortName):ViewPropertyKind.Invalid,
                Subject = rdbFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName,
                Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                ClassTime = cbTime.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,

                Squad = ViewPropertyKind.Name,
            };
            #endregion

            #region 行标题

            // Any SquadStyle value other than the first three, including 逐班小表, falls through to
            // the per-class branch at the end.
            if (SquadStyle == SquadStyleEnum.班级竖排)
            {
                LoadStyle1(config);
            }
            else if (SquadStyle == SquadStyleEnum.班级横排)
            {
                LoadStyle2(config);
            }
            else if (SquadStyle == SquadStyleEnum.星期竖排)
            {
                // 星期竖排 is built by LoadStyle4. No builder numbered 3 produces a grid.
                LoadStyle4(config);
            }
            else 
            {
                // The per-class branch does not use config. It writes the same checkbox choices
                // into the item that UICfg returns for ViewDataKind.Teacher, before the panels
                // reload.
                VcViewConfig uiconfig = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg;


                // btnExp_Click reads this same UICfg entry when exporting the per-class layout.
                VcViewConfigItem configItem = uiconfig[ViewDataKind.Teacher];

                configItem.Squad = ViewPropertyKind.Name;
                configItem.Teacher = cbTeacher.Checked ? (radTeacherFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName) : ViewPropertyKind.Invalid;
                configItem.Subject = rdbFullName.Checked ?  ViewPropertyKind.Name : ViewPropertyKind.ShortName;
                configItem.Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;
                configItem.ClassTime = cbTime.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid;

                // The panels take their options from the configuration, not from a parameter.
                LoadStyle3();
            }

            #endregion


        }

        /// <summary>
        /// Layout where classes run down and periods run across. Column 0 holds the class name, and
        /// each day's periods, plus any shared periods when they are shown, follow in day order.
        /// </summary>
        void LoadStyle1(VcViewConfigItem config)
        {
            // Replaced rather than cleared, so this list holds only this layout's shared-period
            // columns. The same names are used below to narrow those columns to 50.
            dgvAllSquad.MergeColumnNames = new List<string>();

            // The keys are taken from the live column count as columns are added, so the map must
            // start empty for them to line up with the row fill.
            Style1Publics = new Dictionary<int, string>();
            // The class-name column comes first and gets no Headers entry. OutExcel writes Headers
            // from sheet column 1.
            dgvAllSquad.Columns.Add("周",  "班级");
            // EachTime yields the active slots in day order, so columns run day by day and section
            // by section. SectionsOrder 1 marks a section's first slot, where before-kind shared
            // periods attach.
            foreach (VcTime current3 in vcSolution.EachTime())
            {
                if (hasPublicTime && current3.SectionsOrder == 1)
                {
                    // ValueNoDay drops the day from the slot value, so the same shared period is
                    // matched again for every day's copy of the slot.
                    var ppp = PublicTimes.Where(item => item.TimeValue == current3.ValueNoDay && item.LocationType == LocationTypeEnum.之前);
                    if (ppp.Count() > 0)
                    {
                        foreach (var item in ppp)
                        {
                            // The name mixes the shared name, its id and the full slot value. The
                            // same shared period on different days therefore gets distinct column
                            // names, and MergeColumnNames can find each one.
                            string columnName = item.Name + item.AutoId + current3.Value;
                            Headers.Add(item.Name);
                            dgvAllSquad.Columns.Add(columnName, item.Name);

                            // The key is the 1-based position of the column just added, because
                            // Columns.Count is read after the Add. The row fill matches this key
                            // with rowCnts.Count + 1. Example: with the class column and two
                            // period columns already present, a shared column added fourth is
                            // stored under key 4.
                            Style1Publics[dgvAllSquad.Columns.Count] = item.Name;

                            // Registers this column as a shared column. The loop after the row
                            // fill narrows each registered column to width 50.
                            dgvAllSquad.MergeColumnNames.Add(columnName);

                        }
                    }
                }

                // 加入 课程行
                string time1 = VC4WinFmApp.SolutionMng.GetClassTimeName((int)(current3.Section), current3.SectionsOrder).Name;
                // Starts as the bare period name. The time range may be appended below.
                string time1add1 = time1;

                if (cbTime.Checked && Times != null && Times.Count > 0)
                {
                    // Class times are looked up by 100 + section * 10 + order. Example: section 1,
                    // order 3 gives 113.
                    var classTimeItem = Times.FirstOrDefault(item => item.TimeValue == (100 + (int)(current3.Section) * 10 + current3.SectionsOrder));
                    if (classTimeItem != null)
                    {
                        // Puts the begin~end time on a second header line, which is why
                        // ColumnHeadersHeight is raised when cbTime is ticked.
                        time1add1 += "\n" + classTimeItem.BeginTime + "~" + classTimeItem.EndTime;
                    }
                }
                // Headers and the grid columns are appended together, so Headers stays in column
                // order for OutExcel.
                Headers.Add(time1add1);
                // The full slot value is appended to the column name, because period names repeat
                // on every day and a column name would otherwise collide.
                dgvAllSquad.Columns.Add(time1add1 + current3.Value, time1add1);



                // After-kind shared periods are checked on every slot, not only a section's first.
                if (hasPublicTime)
                {
                    var ppp = PublicTimes.Where(item => item.TimeValue == current3.ValueNoDay && item.LocationType == LocationTypeEnum.之后);
                    if (ppp.Count() > 0)
                    {
                        foreach (var item in ppp)
                        {
                            string columnName = item.Name + item.AutoId + current3.Value;
                            Headers.Add(item.Name);

                            dgvAllSquad.Columns.Add(columnName, item.Name);

                            // Same 1-based key rule as the before-kind columns. A shared column
                            // placed after slot n and before slot n+1 gets the key of its own
                            // position.
                            Style1Publics[dgvAllSquad.Columns.Count] = item.Name;

                            dgvAllSquad.MergeColumnNames.Add(columnName);
                        }
                    }
                }

            }

            #region
            // Width of the class-name column. All other columns use c.
            int a = 100;
            int c = 50;
            if (cbTime.Checked) c = 100;
            if (cbClassroom.Checked) c = 100;
            if (cbTeacher.Checked && radTeacherFullName.Checked) c = 100;
            int i = 0;
            foreach (DataGridViewColumn dc in dgvAllSquad.Columns)
            {
                dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // The first column, the class name, takes width a. Every other column takes c,
                // which widens from 50 to 100 once cells carry a time, a room or a teacher's full
                // name.
                dc.Width = (i++ == 0 ? a : c);
            }
            // Shared-period columns are counted at 50 instead of c, the same width they are
            // narrowed to after the rows are filled. Example: with 31 columns, 1 of them shared
            // and c = 100, the grid is 100 * 29 + 100 + 50 = 3050 wide.
            dgvAllSquad.Width = c * (dgvAllSquad.Columns.Count - 1 - Style1Publics.Count) + a + Style1Publics.Count * 50;

            // Header height is 80 when headers carry two lines for the time, otherwise 60.
            if (cbTime.Checked)
                dgvAllSquad.ColumnHeadersHeight = 80;
            else
                dgvAllSquad.ColumnHeadersHeight = 60;

            for (int day = 0; day < vcSolution.ActiveDayCount; day++)
            {
                // SectionSizeSum is the count of slots in one day, and it is also the per-day span
                // in the grid.
                int dayDefaultSize = vcSolution.SectionSizeSum;
                // This adds every shared period to every day, so the span only lines up when each
                // shared period produces exactly one column per day.
                if (hasPublicTime) dayDefaultSize += PublicTimes.Count;
                // The offset is +1 because column 0 is the class name and carries no day header.
                // With 8 slots per day, day 0 spans columns 1–8 and day 1 spans columns 9–16.
                dgvAllSquad.AddSpanHeader(day * dayDefaultSize + 1, dayDefaultSize, VcTime.DayToText(day, default(TimeRecycleMode), vcSolution.ActiveDayCount));
            }

            #endregion


            // Rows is replaced, not cleared, and OutExcel writes it row for row. It must therefore
            // mirror the grid rows exactly, in the same order.
            Rows = new List<IList<string>>();
            dgvAllSquad.Rows.Clear();

            // Squads is used in its filtered order. Classes without a schedule were removed in
            // ReLoadData, so the else branch runs only if the dictionary lacks a class still in
            // Squads.
            foreach (var item in Squads)
            {
                ScheduleByEntity entity = null;
                if (ScheduleEntityDict.ContainsKey(item.AutoId))
                    entity = ScheduleEntityDict[item.AutoId];


                // 当前班级
                if (entity != null)
                {
                    // One grid row: the class name, then one cell per slot or shared column, in
                    // header order.
                    IList<string> rowCnts = new List<string>();
                    rowCnts.Add(item.Name);

                    // 遍历课程
                    foreach (var id in vcSolution.EachTime())
                    {
                        #region 添加公共课
                        // Shared-period cells are filled with the shared period's name. This keeps
                        // rowCnts lined up column for column with the headers built above. Without
                        // it, every later cell would shift left.
                        while (hasPublicTime && Style1Publics.ContainsKey(rowCnts.Count + 1))
                        {
                            // 上午前面的公共课
                            rowCnts.Add(Style1Publics[rowCnts.Count + 1]);
                        }
                        #endregion

                        // CellMatrix is indexed by the slot's full value, which includes the day.
                        if (entity.CellMatrix[id.Value] != null)
                        {
                            // 课程不为空
                            SchCellDt cell = entity.CellMatrix[id.Value];

                            // Stays empty for a slot that has neither lessons nor a blocking
                            // remark.
                            var classTimeCntString = "";

                            #region 数据生成
                            // Only SchAtomDt_LsnAct atoms add text. A list made only of other
                            // atoms leaves subName as a bare line break, which the trims below
                            // remove.
                            if (cell.AtomList != null && cell.AtomList.Count > 0)
                            {

                                // 生成 字符串

                                string subName = "";
                                string className = "";
                                string teacherName = "";
                                string other = "";

                                #region 
                                // A slot can hold several lessons, for example split groups. Each
                                // lesson adds its part to the shared subject, teacher and room
                                // strings.
                                foreach (var g in cell.AtomList)
                                {
                                    if (g is SchAtomDt_LsnAct)
                                    {
                                        EnVCLessonAct lessonAct = ((SchAtomDt_LsnAct)g).LsnAct;
                                        EnVCLesson lesson = lessonAct.Lesson;


                                        // ViewLesson supplies the display strings for this
                                        // lesson's subjects, teachers and rooms, in full or short
                                        // form.
                                        var lessonView = new ViewLesson(lesson);

                                        #region

                                        // Names from the lessons in one slot are joined with '|'.
                                        // An empty name still adds a separator, which is why the
                                        // result is tested after removing every '|'.
                                        className += (String.IsNullOrEmpty(className) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : lessonView.ClassroomNames);

                                        // 自定义课程
                                        lessonAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lessonAct.AutoId);
                                        // The lesson is re-read from the current data provider,
                                        // and a positive CustomId switches the cell to the custom
                                        // activity's subject, room and teachers. These overwrite,
                                        // rather than append to, the room and teacher names
                                        // gathered so far.
                                        if (lessonAct.CustomId > 0)
                                        {
                                            var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lessonAct.CustomId);
                                            var classroomTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng
                                                .GetClassroom(cumstom.Classroom1Id);

                                            // The custom activity's teachers are found by
                                            // filtering the whole teacher list by ExTeacherIdList.
                                            // Their full names are used whatever the teacher
                                            // options say, and Distinct drops repeated names.
                                            var teacherTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher().Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                            var subTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                                            // A lesson that does not run every week gets its
                                            // odd/even-week mark after the subject name.
                                            subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? subTemp.Name : subTemp.ShortName) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                            // Replaces the room text gathered so far. A missing
                                            // classroom gives an empty room line, and the room is
                                            // set here even when the room box is off.
                                            className = (classroomTemp == null ? "" : classroomTemp.Name);
                                            teacherName = String.Join("|", teacherTemp.Select(ii => ii.Name).Distinct().ToArray());
                                        } // normal
                                        else
                                        {

                                            // When the teacher box is off, each lesson adds an
                                            // empty part. The separator is added only after a
                                            // non-empty part, so an all-empty list stays empty.
                                            teacherName += (String.IsNullOrEmpty(teacherName) ? "" : "|") + (config.Teacher == ViewPropertyKind.Invalid ? "" : (config.Teacher == ViewPropertyKind.Name ? lessonView.TeacherNames : lessonView.TeacherShortNames));

                                            // Example: Math every week followed by Art on
                                            // alternate weeks gives "Math|Art" followed by Art's
                                            // odd/even mark. With short names chosen, the short
                                            // subject names are joined the same way.
                                            subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? lessonView.SubjectNames : lessonView.SubjectShortNames) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                        }
                                        #endregion



                                    }
                                }
                                // The subject line always gets a line break, even when empty. The
                                // trims after the join take off any trailing break.
                                subName = subName.TrimEnd('|') + Environment.NewLine;
                                // A part with no text left once separators are removed is dropped
                                // entirely. This keeps a blank line out of the cell.
                                teacherName = teacherName.Replace("|","").Length == 0 ?  "" : teacherName.TrimEnd('|') + Environment.NewLine;
                                // Example: rooms "R1" and "" give "R1|", which becomes "R1" plus a
                                // line break. An all-empty room list gives no line at all.
                                className = className.Replace("|", "").Length == 0 ? "" : className.TrimEnd('|') + Environment.NewLine;
                                // Line order in the cell is subject, then teacher, then room. The
                                // export styles everything after the first line with the smaller
                                // content font.
                                classTimeCntString = (subName + other + teacherName + className);
                                // Example: "Math\r\nLi\r\n" loses its final '\n' in the first trim
                                // and its '\r' in the second, leaving "Math\r\nLi".
                                classTimeCntString =  classTimeCntString.Trim('\n').Trim('\r');
                                #endregion

                                // 这边加入 单科课程行
                                rowCnts.Add(classTimeCntString);

                            }
                            else
                            {

                                // A slot with no lessons shows its blocking remark, or an empty
                                // string when there is none.
                                if (!string.IsNullOrEmpty(cell.EstopRemarks))
                                    classTimeCntString = cell.EstopRemarks;
                                // A slot with a cell but no lessons shows its blocking remark, or
                                // an empty string when there is none.
                                rowCnts.Add(classTimeCntString);
                            }



                            #endregion
                        }
                        else
                        {
                            // 这边加入 单科空课程行
                            rowCnts.Add("");
                        }

                        // This picks up shared periods placed after the slot, so the next slot's
                        // cell lands in the right column.
                        while (hasPublicTime && Style1Publics.ContainsKey(rowCnts.Count + 1))
                        {
                            // 上午后面的公共课
                            rowCnts.Add(Style1Publics[rowCnts.Count + 1]);
                        }

                    }


                    // Rows holds the same strings as the grid. OutExcel writes the sheet from
                    // Rows, not from the grid.
                    dgvAllSquad.Rows.Add(rowCnts.ToArray());
                    Rows.Add(rowCnts);



                }
                else
                {
                    // 班级没课表 搞个空位
                    dgvAllSquad.Rows.Add(item.Name);
                    // A class with no dictionary entry gets a one-cell row. The grid fills the
                    // rest of the row with blank cells, while OutExcel writes only the name.
                    Rows.Add(new List<string>() { item.Name });
                }
            }


            // Row height grows by 25 for each extra line the cells can hold: subject alone gives
            // 25, and subject plus teacher plus room gives 75.
            int unitHeight = 25;
            if (cbTeacher.Checked)
                unitHeight += 25;
            if (cbClassroom.Checked)
                unitHeight += 25;

            // Columns are matched by Name against MergeColumnNames. Only the shared-period columns
            // registered above are narrowed.
            foreach (DataGridViewColumn dgc in dgvAllSquad.Columns)
                if (dgvAllSquad.MergeColumnNames != null && dgvAllSquad.MergeColumnNames.Contains(dgc.Name)) dgc.Width = 50;
            // Every class row gets the same height. The time checkbox adds no height here, because
            // times only appear in the headers.
            foreach (DataGridViewRow dfr in dgvAllSquad.Rows)
                dfr.Height = unitHeight;
        }



        /// <summary>
        /// Layout where periods run down and each day has one column per class. Shared periods
        /// become whole rows of their own.
        /// </summary>
        void LoadStyle2(VcViewConfigItem config)
        {
            // Replaced on each build, so keys from an earlier build cannot mark rows of this one.
            Style2Publics = new Dictionary<int, string>();

            // 第一列 都是班级
            dgvAllSquad.Columns.Add("周", "");

            // Headers receives each class once per day, in day order and then class order. This
            // matches the grid columns after the first.
            for (int i = 0; i < vcSolution.ActiveDayCount; i++)
            {
                foreach (var item in Squads)
                {
                    string sqname = item.Name;
                    Headers.Add(sqname);

                    // The day index is appended so that the same class gets a distinct column name
                    // on each day.
                    dgvAllSquad.Columns.Add(sqname + i, sqname );
                }

            }

            #region
            // All columns, the period column included, share one width of 100 whatever the options
            // are.
            int a = 100;
            if (cbTime.Checked) a = 100;

            foreach (DataGridViewColumn dc in dgvAllSquad.Columns)
            {
                dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dc.Width = a ;
            }
            // Example: 5 days and 4 classes give 21 columns, so the grid is 2100 wide.
            dgvAllSquad.Width = a * dgvAllSquad.Columns.Count;

            for (int i = 0; i < vcSolution.ActiveDayCount; i++)
            {
                // Each day spans Squads.Count columns after the first column. Example: with 4
                // classes, day 1 covers columns 5–8.
                dgvAllSquad.AddSpanHeader(i * Squads.Count + 1, Squads.Count, VcTime.DayToText(i, default(TimeRecycleMode), vcSolution.ActiveDayCount));
            }

            #endregion

            Rows = new List<IList<string>>();
            dgvAllSquad.Rows.Clear();


            // Sections 0–4 are walked, with orders 1 to SectionSizeArr[i]. The grid is built
            // section by section, not by walking the times one after another.
            for (int i = 0; i < 5; i++)
            {
                // SectionSizeArr[i] is the number of slots in section i, and a section of size 0
                // adds no rows. Example: sizes 4, 0, 4, 3, 0 give 11 period rows.
                for (int j = 1; j < vcSolution.SectionSizeArr[i] + 1; j++)
                {

                    // Shared periods are matched on section * 10 + order, which has no day part.
                    // The same shared rows therefore apply on every day.
                    int timeValue = i * 10 + j;


                    #region 添加公共课
                    // Before-kind shared rows are added only ahead of a section's first slot.
                    if (hasPublicTime && j == 1)
                    {
                        var ppp = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之前);
                        if (ppp.Count() > 0)
                        {
                            foreach (var item in ppp)
                            {
                                // A shared row holds just the name in its first cell. The grid
                                // leaves the other cells blank, and OutExcel writes the name again
                                // across the class columns.
                                IList<string> rowCnts12 = new List<string>() { item.Name };
                                dgvAllSquad.Rows.Add(rowCnts12.ToArray());

                                Rows.Add(rowCnts12);
                                // The key is the 1-based number of the row just added. The
                                // row-height loop matches it with Index + 1, and the export turns
                                // it into a sheet row by adding 2.
                                Style2Publics[Rows.Count] = item.Name;
                            }
                        }
                    }
                    #endregion


                    IList<string> rowCnts = new List<string>();
                    
                    // get 课程
                    int timeValue1 = 100 + i * 10 + j;
                    VcTime vt1 = new VcTime(timeValue1);
                    // GetClassTimeName takes the section and the order within it. The period name
                    // heads the row.
                    string time1 = VC4WinFmApp.SolutionMng.GetClassTimeName(i, j).Name;
                    string time1add1 = time1;
                    // Times is keyed as 100 + section * 10 + order, so timeValue1 is built in that
                    // form here for the lookup and reassigned per day below. Example: section 2,
                    // order 1 gives 121.
                    if (cbTime.Checked && Times != null && Times.Count > 0)
                    {
                        var classTimeItem = Times.FirstOrDefault(item => item.TimeValue == timeValue1);
                        if (classTimeItem != null)
                        {
                            time1add1 += "\n" + classTimeItem.BeginTime + "~" + classTimeItem.EndTime;
                        }
                    }
                    // The first cell is the period label. Class cells follow, day by day, in the
                    // same order as the columns.
                    rowCnts.Add(time1add1);


                    #region
                    // 遍历 列 周
                    for (int cur = 0; cur < vcSolution.ActiveDayCount; cur++)
                    {
                        // 遍历 行 班级
                        foreach (var item in Squads)
                        {
                            ScheduleByEntity entity = null;
                            if (ScheduleEntityDict.ContainsKey(item.AutoId))
                                entity = ScheduleEntityDict[item.AutoId];


                            // 当前班级
                            if (entity != null)
                            {
                                #region
                                // The matrix key is day * 100 + section * 10 + order. Example: day
                                // 2, section 1, order 3 gives 213.
                                timeValue1 = cur * 100 + i * 10 + j;

                                // Day 0 gives keys below 100, such as 13 for section 1 order 3.
                                // Day 1 gives 113, the same number that Times uses for that
                                // period.
                                if (entity.CellMatrix[timeValue1] != null)
                                {
                                    // 课程不为空
                                    SchCellDt cell = entity.CellMatrix[timeValue1];

                                    var classTimeCntString = "";

                                    #region 数据生成
                                    // Same text assembly as LoadStyle1. The only difference is
                                    // that the always-empty other part is joined last rather than
                                    // after the subject.
                                    if (cell.AtomList != null && cell.AtomList.Count > 0)
                                    {

                                        // 生成 字符串

                                        string subName = "";
                                        string className = "";
                                        string teacherName = "";
                                        string other = "";

                                        #region 
                                        foreach (var g in cell.AtomList)
                                        {
                                            if (g is SchAtomDt_LsnAct)
                                            {
                                                EnVCLessonAct lessonAct = ((SchAtomDt_LsnAct)g).LsnAct;
                                                EnVCLesson lesson = lessonAct.Lesson;


                                                var lessonView = new ViewLesson(lesson);

                                                #region

                                                className += (String.IsNullOrEmpty(className) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : lessonView.ClassroomNames);

                                                // 自定义课程
                                                lessonAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lessonAct.AutoId);
                                                if (lessonAct.CustomId > 0)
                                                {
                                                    var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lessonAct.CustomId);
                                                    var classroomTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng
                                                        .GetClassroom(cumstom.Classroom1Id);

                                                    var teacherTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher().Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                                    var subTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                                                    subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? subTemp.Name : subTemp.ShortName) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                                    // As in LoadStyle1, a custom activity replaces any
                                                    // room and teacher text gathered from earlier
                                                    // lessons in the slot.
                                                    className = (classroomTemp == null ? "" : classroomTemp.Name);
                                                    teacherName = String.Join("|", teacherTemp.Select(ii => ii.Name).Distinct().ToArray());
                                                } // normal
                                                else
                                                {

                                                    teacherName += (String.IsNullOrEmpty(teacherName) ? "" : "|") + (config.Teacher == ViewPropertyKind.Invalid ? "" : (config.Teacher == ViewPropertyKind.Name ? lessonView.TeacherNames : lessonView.TeacherShortNames));

                                                    subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? lessonView.SubjectNames : lessonView.SubjectShortNames) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                                }
                                                #endregion



                                            }
                                        }
                                        subName = subName.TrimEnd('|') + Environment.NewLine;
                                        teacherName = teacherName.Replace("|", "").Length == 0 ? "" : teacherName.TrimEnd('|') + Environment.NewLine;
                                        className = className.Replace("|", "").Length == 0 ? "" : className.TrimEnd('|') + Environment.NewLine;
                                        // The lines are joined as subject, teacher, then room, so
                                        // OutExcel can style everything after the first line with
                                        // the second font.
                                        classTimeCntString = (subName + teacherName + className + other);

                                        classTimeCntString = classTimeCntString.Trim('\n').Trim('\r');
                                        #endregion

                                        // 这边加入 单科课程行
                                        rowCnts.Add(classTimeCntString);
                                    }
                                    else
                                    {

                                        if (!string.IsNullOrEmpty(cell.EstopRemarks))
                                            classTimeCntString = cell.EstopRemarks;
                                        // A cell with no lessons shows its blocking remark, or
                                        // stays empty.
                                        rowCnts.Add(classTimeCntString);
                                    }



                                    #endregion
                                }
                                else
                                {
                                    // 这边加入 单科空课程行
                                    rowCnts.Add("");
                                }
                                #endregion
                            }
                            else
                            {
                                // Classes with no schedule still get an empty cell, so every row
                                // keeps one cell per class per day.
                                rowCnts.Add("");
                            }

                        }



                    }
                    #endregion

                    // The grid row and the Rows entry are added together. Rows.Count therefore
                    // doubles as the 1-based grid row number that the shared keys use.
                    dgvAllSquad.Rows.Add(rowCnts.ToArray());
                    Rows.Add(rowCnts);

                    #region 添加公共课
                    // After-kind shared rows follow the slot they belong to, on every slot where
                    // one is defined.
                    if (hasPublicTime)
                    {
                        var ppp = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之后);
                        if (ppp.Count() > 0)
                        {
                            foreach (var item in ppp)
                            {
                                IList<string> rowCnts12 = new List<string>() { item.Name };
                                dgvAllSquad.Rows.Add(rowCnts12.ToArray());

                                Rows.Add(rowCnts12);
                                // Same 1-based key rule as the before-kind rows. A row-height loop
                                // compares it with Index + 1.
                                Style2Publics[Rows.Count] = item.Name;
                            }
                        }
                    }
                    #endregion

                }
            }

            // Row height grows by 25 for each extra line a cell can hold: teacher and room each
            // add one.
            int unitHeight = 25;
            if (cbTeacher.Checked)
                unitHeight += 25;
            if (cbClassroom.Checked)
                unitHeight += 25;
            // Shared-period rows are kept at a single line while shared periods are shown. All
            // other rows use the height for the chosen details.
            foreach (DataGridViewRow dfr in dgvAllSquad.Rows)
                if (Style2Publics.ContainsKey(dfr.Index + 1) && cbPublicTime.Checked) dfr.Height = 25; else dfr.Height = unitHeight;

        }

        /// <summary>
        /// Layout where days and periods run down and classes run across. Column 0 holds the day,
        /// column 1 the period, and one column follows per class.
        /// </summary>
        void LoadStyle4(VcViewConfigItem config)
        {
            // Replaced on each build, so only this build's shared rows are keyed.
            Style4Publics = new Dictionary<int, string>();

            // Two leading columns, for the day name and the period label, both with blank headers.
            dgvAllSquad.Columns.Add("周", "");
            dgvAllSquad.Columns.Add("时间", "");

            // Column 0 is registered for merging, so repeated day names in it can be shown as one
            // block.
            dgvAllSquad.MergeColumnNames = new List<string>() {"周" };

            // The blank first header sits over the period column. The day column has no entry in
            // Headers, because the export writes Headers from column 1.
            Headers.Add("");

            // 班级名称
            foreach (var item in Squads)
            {
                string sqname = item.Name;
                Headers.Add(sqname);
                // The class id is appended to the column name, so two classes with the same name
                // still get distinct columns.
                dgvAllSquad.Columns.Add(sqname + item.AutoId, sqname);
            }



            #region 列宽度

            // The day column is 80 wide. The period column and the class columns take c.
            int a = 80;
            int c = 50;
            if (cbTime.Checked) c = 100;
            if (cbClassroom.Checked) c = 100;
            // Unlike LoadStyle1, teacher short names also widen the columns to 100 here.
            if (cbTeacher.Checked) c = 100;
            int n = 0;
            foreach (DataGridViewColumn dc in dgvAllSquad.Columns)
            {
                dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dc.Width = (n++ == 0 ? a : c);
            }

            // The first column takes width a and all the others, including the period column, take
            // c.
            dgvAllSquad.Width = c * (dgvAllSquad.Columns.Count - 1) +a;

            #endregion


            Rows = new List<IList<string>>();
            dgvAllSquad.Rows.Clear();

            // Rows run day by day, and within a day section by section, so every day adds the same
            // run of rows. Example: 5 days, 8 slots and 1 shared period give 45 rows.
            for (int cur = 0; cur < vcSolution.ActiveDayCount; cur++)
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 1; j < vcSolution.SectionSizeArr[i] + 1; j++)
                    {

                        // Uses the same day-free key as the shared periods. It is not reassigned,
                        // so the after-kind check below still sees it.
                        int timeValue = i * 10 + j;


                        #region 添加公共课
                        if (hasPublicTime && j == 1)
                        {
                            var ppp = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之前);
                            if (ppp.Count() > 0)
                            {
                                foreach (var item in ppp)
                                {
                                    // A shared-period row still carries the day name in column 0.
                                    // This keeps the day column continuous for merging.
                                    IList<string> rowCnts12 = new List<string>() { VcTime.DayToText(cur, default(TimeRecycleMode), vcSolution.ActiveDayCount), item.Name };
                                    // Grid and Rows both receive the two-cell shared row, so
                                    // Rows.Count still counts grid rows.
                                    dgvAllSquad.Rows.Add(rowCnts12.ToArray());

                                    Rows.Add(rowCnts12);
                                    // The key is the 1-based number of the row just added. The
                                    // export writes the shared name at sheet row key + 2 and
                                    // spreads it across the class columns.
                                    Style4Publics[Rows.Count] = item.Name;
                                }
                            }
                        }
                        #endregion


                        IList<string> rowCnts = new List<string>();
                        // The day name is repeated on every row of that day. OutExcel later writes
                        // it once per day and merges it over that day's rows.
                        rowCnts.Add(VcTime.DayToText(cur, default(TimeRecycleMode), vcSolution.ActiveDayCount));

                        // get 课程
                        int timeValue1 = 100 + i * 10 + j;
                        VcTime vt1 = new VcTime(timeValue1);
                        // Section i and order j give the period name for the second column.
                        string time1 = VC4WinFmApp.SolutionMng.GetClassTimeName(i, j).Name;
                        string time1add1 = time1;
                        if (cbTime.Checked && Times != null && Times.Count > 0)
                        {
                            var classTimeItem = Times.FirstOrDefault(item => item.TimeValue == timeValue1);
                            if (classTimeItem != null)
                            {
                                time1add1 += "\n" + classTimeItem.BeginTime + "~" + classTimeItem.EndTime;
                            }
                        }

                        rowCnts.Add(time1add1);


                        #region
                        // 遍历 班级
                        foreach (var item in Squads)
                        {
                            ScheduleByEntity entity = null;
                            if (ScheduleEntityDict.ContainsKey(item.AutoId))
                                entity = ScheduleEntityDict[item.AutoId];


                            // 当前班级
                            if (entity != null)
                            {
                                #region
                                // Reassigned from the 100-based time key to this day's matrix key.
                                // Example: day 3, section 0, order 2 gives 302.
                                timeValue1 = cur * 100 + i * 10 + j;

                                if (entity.CellMatrix[timeValue1] != null)
                                {
                                    // 课程不为空
                                    SchCellDt cell = entity.CellMatrix[timeValue1];

                                    var classTimeCntString = "";

                                    #region 数据生成
                                    // The lesson text is built exactly as in LoadStyle2, giving
                                    // subject, teacher and room lines.
                                    if (cell.AtomList != null && cell.AtomList.Count > 0)
                                    {

                                        // 生成 字符串

                                        string subName = "";
                                        string className = "";
                                        string teacherName = "";
                                        string other = "";

                                        #region 
                                        foreach (var g in cell.AtomList)
                                        {
                                            if (g is SchAtomDt_LsnAct)
                                            {
                                                EnVCLessonAct lessonAct = ((SchAtomDt_LsnAct)g).LsnAct;
                                                EnVCLesson lesson = lessonAct.Lesson;


                                                var lessonView = new ViewLesson(lesson);

                                                #region

                                                className += (String.IsNullOrEmpty(className) ? "" : "|") + (config.Classroom == ViewPropertyKind.Invalid ? "" : lessonView.ClassroomNames);

                                                // 自定义课程
                                                lessonAct = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetLessonAct(lessonAct.AutoId);
                                                if (lessonAct.CustomId > 0)
                                                {
                                                    var cumstom = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomAct(lessonAct.CustomId);
                                                    var classroomTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng
                                                        .GetClassroom(cumstom.Classroom1Id);

                                                    var teacherTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher().Where(ii => cumstom.ExTeacherIdList.Contains(ii.AutoId));
                                                    var subTemp = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(cumstom.Subject1Id);

                                                    // A custom activity's subject is added to the joined
                                                    // subject list, but its room and teachers replace
                                                    // what was gathered earlier in this slot.
                                                    subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? subTemp.Name : subTemp.ShortName) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                                    className = (classroomTemp == null ? "" : classroomTemp.Name);
                                                    teacherName = String.Join("|", teacherTemp.Select(ii => ii.Name).Distinct().ToArray());
                                                } // normal
                                                else
                                                {

                                                    teacherName += (String.IsNullOrEmpty(teacherName) ? "" : "|") + (config.Teacher == ViewPropertyKind.Invalid ? "" : (config.Teacher == ViewPropertyKind.Name ? lessonView.TeacherNames : lessonView.TeacherShortNames));

                                                    subName += (String.IsNullOrEmpty(subName) ? "" : "|") + (config.Subject == ViewPropertyKind.Name ? lessonView.SubjectNames : lessonView.SubjectShortNames) + (lesson.OddEvenWeek == TimeOddEven.EveryWeek ? "" : lessonView.GetOddEvenWeek(config.Subject));
                                                }
                                                #endregion



                                            }
                                        }
                                        subName = subName.TrimEnd('|') + Environment.NewLine;
                                        teacherName = teacherName.Replace("|", "").Length == 0 ? "" : teacherName.TrimEnd('|') + Environment.NewLine;
                                        className = className.Replace("|", "").Length == 0 ? "" : className.TrimEnd('|') + Environment.NewLine;
                                        // The same line order as the other layouts, so the
                                        // export's first-line font rule applies here too.
                                        classTimeCntString = (subName + teacherName + className + other);

                                        classTimeCntString = classTimeCntString.Trim('\n').Trim('\r');
                                        #endregion

                                        // 这边加入 单科课程行
                                        rowCnts.Add(classTimeCntString);
                                    }
                                    else
                                    {

                                        if (!string.IsNullOrEmpty(cell.EstopRemarks))
                                            classTimeCntString = cell.EstopRemarks;
                                        rowCnts.Add(classTimeCntString);
                                    }



                                    #endregion
                                }
                                else
                                {
                                    // 这边加入 单科空课程行
                                    rowCnts.Add("");
                                }
                                #endregion
                            }
                            else
                            {
                                // A class without a schedule keeps its column with an empty cell,
                                // so every row has one cell per class.
                                rowCnts.Add("");
                            }

                        }
                        #endregion

                        dgvAllSquad.Rows.Add(rowCnts.ToArray());
                        Rows.Add(rowCnts);

                        #region 添加公共课
                        if (hasPublicTime)
                        {
                            var ppp = PublicTimes.Where(item => item.TimeValue == timeValue && item.LocationType == LocationTypeEnum.之后);
                            if (ppp.Count() > 0)
                            {
                                foreach (var item in ppp)
                                {
                                    // After-kind shared rows carry the day name too, keeping the
                                    // day's run of rows unbroken.
                                    IList<string> rowCnts1 = new List<string>() { VcTime.DayToText(cur, default(TimeRecycleMode), vcSolution.ActiveDayCount), item.Name };
                                    dgvAllSquad.Rows.Add(rowCnts1.ToArray());

                                    Rows.Add(rowCnts1);
                                    // Same 1-based key as the before-kind rows. OutExcel turns it
                                    // into a sheet row.
                                    Style4Publics[Rows.Count] = item.Name;
                                }
                            }
                        }
                        #endregion

                    }
                }

            int unitHeight = 25;
            if (cbTeacher.Checked)
                unitHeight += 25;
            if (cbClassroom.Checked)
                unitHeight += 25;
            // Shared rows stay one line tall while the shared-period box is ticked. All other rows
            // take the height for the chosen details.
            foreach (DataGridViewRow dfr in dgvAllSquad.Rows)
                if (Style4Publics.ContainsKey(dfr.Index + 1) && cbPublicTime.Checked) dfr.Height = 25; else dfr.Height = unitHeight;

        }

        /// <summary>
        /// Per-class layout. It reuses one SmallSquadPanel per class across reloads, so only the
        /// first build pays the loading cost that the notice warns about.
        /// </summary>
        void LoadStyle3()
        {
            if (isFirstLoad)
            {
                ExUI.ShowInfo("逐班小表开始加载数据需要较长时间");
                isFirstLoad = false;
            }
            #region 12.19 before

            // Clearing the host only detaches the panels. The SmallSquadPanel objects stay cached
            // in panles and are added back below.
            panelSmallSquad.Controls.Clear();
            // Only classes with a schedule entry get a panel, because ReLoadData has already
            // removed the others.
            foreach (var mode in ScheduleEntityDict)
            {
                SmallSquadPanel ssp;
                // The cache is keyed by class id. A class filtered out keeps its cached panel, but
                // that panel is not added back to the host.
                if (panles.ContainsKey(mode.Value.Entity.AutoId))
                {
                    ssp = panles[mode.Value.Entity.AutoId];
                }
                else
                {
                    var sinSquad = mode.Value.Entity as EnVCSquad;
                    // A panel is created only the first time a class appears. This is the costly
                    // step the one-time notice refers to.
                    ssp = new SmallSquadPanel(sinSquad);
                    panles[mode.Value.Entity.AutoId] = ssp;
                }
                // Narrow hosts get a fixed 600 width and scroll. Medium hosts fit one panel per
                // line. From 1200 up, two panels fit side by side, with 30 left for margins and
                // the scrollbar.
                if (panelSmallSquad.Width < 600)
                    ssp.Width = 600;
                else if (panelSmallSquad.Width < 1200)
                    ssp.Width = panelSmallSquad.Width - 30;
                else
                    ssp.Width = panelSmallSquad.Width / 2 - 30;

                // Every reload re-renders the cached panel, so the current detail options are
                // picked up.
                ssp.ReLoad();



                // Panels are added in dictionary order, and the flow panel wraps them by width.
                // Example: a 1500-wide host gives 720-wide panels, two per line, while a 1000-wide
                // host gives one 970-wide panel per line.
                panelSmallSquad.Controls.Add(ssp);
            }

            #endregion
        }


        #endregion

        #region 菜单点击

        /// <summary>
        /// Wired to both subject-name radio buttons. Switching between them raises this once for
        /// the button losing its tick and once for the one gaining it, so the grid rebuilds twice.
        /// </summary>
        private void rdbFullName_CheckedChanged(object sender, EventArgs e)
        {
            // Stores 1 when full names are ticked, otherwise 0. This is the same key that Load
            // reads for both buttons.
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_RdbFullName", rdbFullName.Checked ? 1 : 0, "Plug_SolutionBook");

            ReLoadData();

            
        }

        private void cbTeacher_CheckedChanged(object sender, EventArgs e)
        {
            // Persisted before the reload, so the choice survives even if the rebuild throws.
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_CbTeacher", cbTeacher.Checked ? 1 : 0, "Plug_SolutionBook");



            ReLoadData();
        }

        private void cbClassroom_CheckedChanged(object sender, EventArgs e)
        {
            // The room option adds a third line to cells and widens the grid columns.
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_CbClassroom", cbClassroom.Checked ? 1 : 0, "Plug_SolutionBook");

            ReLoadData();
        }

        private void rdbShortName_CheckedChanged(object sender, EventArgs e)
        {
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_RdbFullName", rdbFullName.Checked ? 1 : 0, "Plug_SolutionBook");

            ReLoadData();
        }

        private void cbTime_CheckedChanged(object sender, EventArgs e)
        {
            // Times only change headers and column widths, but the whole layout is rebuilt anyway.
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_CbClassTime", cbTime.Checked ? 1 : 0, "Plug_SolutionBook");

            ReLoadData();
        }

        private void cbPublicTime_CheckedChanged(object sender, EventArgs e)
        {
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "EnJntSttl", cbPublicTime.Checked ? 1 : 0, "Plug_SolutionBook");
            // Must be set before the reload, because every layout reads hasPublicTime while
            // building its columns or rows.
            hasPublicTime = cbPublicTime.Checked; 
            ReLoadData();
        }

        /// <summary>
        /// Export is refused while changes are unsaved, so the file matches the saved data.
        /// </summary>
        private void btnExp_Click(object sender, EventArgs e)
        {

            if (VC4WinFmApp.SolutionEngine.IsActChange())
            {
                // The user is told to save first, and nothing is written.
                ExUI.ShowInfo("课程有未保存数据，请先保存调整!");
                return;
            }


            // The per-class layout goes through the shared class export, using the UI
            // configuration instead of this screen's checkboxes, and stops there.
            if (rdbSquadsSmall.Checked)
            {
                // Captures the classes currently shown, so the export follows the grade filter.
                var ids = Squads.Select(item => item.AutoId).ToList();

                string solutionName = VC4WinFmApp.SolutionEngine.Solution.Name;
                // Dots in the solution name become underscores in the suggested file name. An
                // empty name is left as it is.
                if (!string.IsNullOrEmpty(solutionName))
                    solutionName = solutionName.Replace('.', '_');
                string path = ExFileDialog.GetSaveFileName("所有课程表", solutionName + "_" + "科目和班级教师", VC4WinFmApp.Path_ScheduleOutput);
                // A cancelled dialog returns an empty path, and nothing is exported.
                if (string.IsNullOrEmpty(path))
                    return;

                // Classes are re-read from the engine, narrowed to those ids and typed as
                // IRootEntity for the shared exporter.
                var cosquads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad()
                    .Where(item => ids.Contains(item.AutoId)).Select<EnVCSquad, IRootEntity>(item => item).ToList();


                VcViewConfigItem configItem = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg[ViewDataKind.Teacher];
                // A fresh item copies four fields from the UI configuration and fixes A4
                // landscape. This screen's checkbox choices reach it only through what ReLoadData
                // wrote into that configuration.
                View.ClientUI.Class.Export.ExportHelper.ExportToExcel(cosquads, new VcViewConfigItem()
                {
                    Classroom = configItem.Classroom,
                    Teacher = configItem.Teacher,
                    Subject = configItem.Subject,
                    ClassTime = configItem.ClassTime,
                    PagerType = ExcelSettingType.单A4横向
                }, path, TreeTypeEnum.班级);
                ExUI.ShowInfo("班级课表导出完成！");

                return;
            }



            #region

            // These settings are shared state. They are reset to their defaults on every export so
            // the increments below do not build up across exports.
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)ExcelSettingAlls.A3DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight = (int)ExcelSettingAlls.A3MinHeight;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)ExcelSettingAlls.A4DefaultWidth;
            ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight = (int)ExcelSettingAlls.A4MinHeight;

            // Same display settings as the view. PagerType selects the A3 landscape ExcelSetting
            // that OutExcel reads.
            VcViewConfigItem config = new VcViewConfigItem()
            {
                PagerType = ExcelSettingType.全A3横向,

                Teacher = cbTeacher.Checked ? (radTeacherFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName) : ViewPropertyKind.Invalid,
                Subject = rdbFullName.Checked ? ViewPropertyKind.Name : ViewPropertyKind.ShortName,
                Classroom = cbClassroom.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,
                ClassTime = cbTime.Checked ? ViewPropertyKind.Name : ViewPropertyKind.Invalid,

                Squad = ViewPropertyKind.Name,
            };

            // A value of 0 tells OutExcel to split the width by slots per day. A class count
            // splits it by classes instead.
            int count = 0;
            // 多班级的 设置横向宽度
            if (rdbFullName.Checked || cbClassroom.Checked || cbTeacher.Checked)
            {
                // In the classes-down layout the width scales with slots per day, and count stays
                // 0. Example: 8 slots per day give CellWidth = 8 * A3MinWidth.
                if (SquadStyle == SquadStyleEnum.班级竖排)
                {
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(vcSolution.SectionSizeSum * ExcelSettingAlls.A3MinWidth);


                    // Height rises by one minimum step over the reset value, leaving room for the
                    // extra teacher or room lines.
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(vcSolution.SectionSizeSum * ExcelSettingAlls.A4MinWidth);
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                }
                else if (SquadStyle == SquadStyleEnum.班级横排)
                {
                    // This counts every class in the solution, not just those of the grades
                    // currently ticked.
                    count = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().Count();
                    // Example: 40 classes give CellWidth = 40 * A3MinWidth. OutExcel then divides
                    // it by 40, so each class column gets A3MinWidth.
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(count * ExcelSettingAlls.A3MinWidth);

                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(count * ExcelSettingAlls.A4MinWidth);
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                }
                else if (SquadStyle == SquadStyleEnum.星期竖排)
                {
                    // The weekdays-down layout is sized the same way as classes-across, by class
                    // count.
                    count = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad().Count();
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellWidth = (int)(count * ExcelSettingAlls.A3MinWidth);

                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A3横向].CellHeight += (int)ExcelSettingAlls.A3MinHeight;
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellWidth = (int)(count * ExcelSettingAlls.A4MinWidth);
                    ExcelSettingAlls.AllSetting[ExcelSettingType.全A4横向].CellHeight += (int)ExcelSettingAlls.A4MinHeight;
                }

            }
            #endregion

            // When none of the three options is set, the reset defaults and count 0 are used.
            OutExcel(config, count);


        }


        /// <summary>
        /// Writes the last layout that was built to a workbook. Row 0 holds the title, row 1 the
        /// days, row 2 the Headers, and row 3 onward the Rows. It reads the static fields that
        /// ReLoadData filled, so ReLoadData must have run first.
        /// </summary>
        public static void OutExcel(VcViewConfigItem config,int squads = 0)
        {
            // The setting for the chosen paper type supplies fonts, header heights, the header
            // width and the cell size.
            ExcelSetting setting = ExcelSettingAlls.AllSetting[config.PagerType];


            // Per-column width is the total cell width spread over the slots of one day, or over
            // the classes when squads is above 0.
            double width = setting.CellWidth / vcSolution.SectionSizeSum;
            // Example: a CellWidth of 800 over 20 classes gives 40 per class column.
            if (squads > 0) width = setting.CellWidth / squads;


            string solutionName = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(solutionName))
                solutionName = solutionName.Replace('.', '_');
            string path = ExFileDialog.GetSaveFileName("所有课程表", solutionName + "_" + "科目和班级教师", VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(path))
            {


                string SheetText = "所有课程表一览";
                string PathText = path;

                // The default sheets are removed, so the sheet added next is the only one in the
                // workbook.
                Workbook wb = new Workbook();
                wb.Worksheets.Clear();
                Worksheet worksheet = wb.Worksheets[wb.Worksheets.Add()];
                worksheet.Name = SheetText;




                // 总标题
                int col = 0, row = 0;
                // The school name and solution name are prefixed to a fixed caption in the
                // top-left cell.
                worksheet.Cells[row, col].PutValue(vcSolution.SchoolName + vcSolution.Name + "全校课表一览：");
                worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.IsTextWrapped = true;
                worksheet.Cells[row, col].Style.Font.Size = setting.Header1Font.Size;
                worksheet.Cells[row, col].Style.Font.IsBold = setting.Header1Font.IsBold;
                worksheet.Cells[row, col].Style.Font.Name = setting.Header1Font.Name;



                worksheet.Cells.SetRowHeight(row, setting.Header1Height);


                // The title spans every column of the chosen layout. Classes-down gives 1 + days *
                // slots, classes-across gives 1 + days * classes, and weekdays-down gives two
                // leading columns plus one per class.
                if (SquadStyle == SquadStyleEnum.班级竖排)
                    worksheet.Cells.Merge(row, col, 1, 1 + vcSolution.ActiveDayCount * vcSolution.SectionSizeSum);
                else if (SquadStyle == SquadStyleEnum.班级横排)
                    worksheet.Cells.Merge(row, col, 1, 1 + vcSolution.ActiveDayCount * Squads.Count);
                else if (SquadStyle == SquadStyleEnum.星期竖排)
                
                    worksheet.Cells.Merge(row, col,1,2+ Squads.Count);
                


                row = 1;
                worksheet.Cells[row, col].PutValue("周");
                worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                worksheet.Cells[row, col].Style.IsTextWrapped = true;

                // Merges the corner cell across rows 1 and 2 of column 0, beside the day row and
                // the header row.
                worksheet.Cells.Merge(row, col, 2, 1);
                worksheet.Cells.SetRowHeight(row, setting.Header2Height);
                worksheet.Cells.SetRowHeight(row + 1, setting.Header3Height);
                // Sets the width of column 0. The data loop may later widen it to twice this.
                worksheet.Cells.SetColumnWidth(col, setting.HeaderWidth);

                col = 1;
                row = 1;

                // One day's width in columns, including one column per shared period when those
                // are shown. Example: 8 slots and 2 shared periods give 10.
                int spanWidth = vcSolution.SectionSizeSum + (hasPublicTime ? PublicTimes.Count() : 0);

                // 单班级 按天分割// 多班级 不用分割
                if (SquadStyle != SquadStyleEnum.星期竖排)
                {
                    // Days go across row 1 for the two layouts that group columns by day. The
                    // weekdays-down layout writes its days down column 0 after the data instead.
                    for (int i = 0; i < vcSolution.ActiveDayCount; i++)
                    {
                        worksheet.Cells[row, col].PutValue(VcTime.DayToText(i, default(TimeRecycleMode), vcSolution.ActiveDayCount));
                        worksheet.Cells[row, col].Style.Font.Size = setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = setting.Header2Font.Name;



                        worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        if (SquadStyle == SquadStyleEnum.班级竖排)
                        {
                            // Example: 8 slots and 2 shared periods give spanWidth 10, so day 0
                            // spans columns 1–10 and day 1 starts at 11.
                            worksheet.Cells.Merge(row, col, 1, spanWidth);
                            col += spanWidth;
                        }
                        else if (SquadStyle == SquadStyleEnum.班级横排)
                        {
                            // Each day spans one column per class, for example columns 1–4 and 5–8
                            // with 4 classes.
                            worksheet.Cells.Merge(row, col, 1, Squads.Count);
                            col += Squads.Count;
                        }
                    }
                }


                col = 1;
                row = 2;
                // Headers holds only the column headers after column 0, so they are written from
                // column 1.
                foreach (string s in Headers)
                {
                    worksheet.Cells[row, col].PutValue(s);
                    worksheet.Cells[row, col].Style.Font.Size = setting.Header3Font.Size;
                    worksheet.Cells[row, col].Style.Font.IsBold = setting.Header3Font.IsBold;
                    worksheet.Cells[row, col].Style.Font.Name = setting.Header3Font.Name;
                    worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                    worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                    worksheet.Cells[row, col].Style.IsTextWrapped = true;
                    // Two-line headers, that is, period names with times, double the header row
                    // height.
                    if (s.Contains(Environment.NewLine))
                        worksheet.Cells.SetRowHeight(row, setting.Header3Height * 2);

                    col++;
                }


                // Data starts at sheet row 3, under the title row, the day row and the header row.
                row = 3;
                col = 0;

                // Corner captions for the diagonal title image over the first column, listed in
                // the order the layout reads.
                IList<string> firstRowTitle = new List<string>() { "星期", "时间", "班级" };
                // row - 2 is sheet row 1, so the corner image covers the same two-row corner
                // merged above.
                if (SquadStyle == SquadStyleEnum.班级竖排)
                    View.ClientUI.Class.Export.ExportHelper.addTitleImage(worksheet, row - 2, col, 2, 1, firstRowTitle);
                else if (SquadStyle == SquadStyleEnum.班级横排)
                {
                    // The caption order is reversed for the classes-across layout, where slots run
                    // down and classes run across.
                    firstRowTitle = new List<string>() { "班级", "时间", "星期" };
                    View.ClientUI.Class.Export.ExportHelper.addTitleImage(worksheet, row - 2, col, 2, 1, firstRowTitle);
                }
                else if (SquadStyle == SquadStyleEnum.星期竖排)
                    View.ClientUI.Class.Export.ExportHelper.addTitleImage(worksheet, row - 2, col, 2, 1, firstRowTitle);


                // Each Rows entry is written from column 0, so the class name, period label or day
                // name lands in column 0 and the data follows.
                foreach (IList<string> strs in Rows)
                {
                    col = 0;
                    foreach (string s in strs)
                    {
                        worksheet.Cells[row, col].PutValue(s);
                        worksheet.Cells[row, col].Style.Font.Size = setting.Content1Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = setting.Content1Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = setting.Content1Font.Name;


                        String text = s.Trim('\n').Trim('\r');
                        // Everything after the first line, the subject, gets the second content
                        // font, so teacher and room print smaller.
                        String a1 = text.Split('\r')[0];
                        // Example: "Math\r\nLi" splits at '\r' into "Math". Since 4 is less than
                        // 9, the characters from index 4 onward take Content2Font.
                        if (a1.Length < text.Length)
                        {
                            worksheet.Cells[row, col].Characters(a1.Length, s.Length - a1.Length).Font.Size = setting.Content2Font.Size;
                            worksheet.Cells[row, col].Characters(a1.Length, s.Length - a1.Length).Font.IsBold = setting.Content2Font.IsBold;
                            worksheet.Cells[row, col].Characters(a1.Length, s.Length - a1.Length).Font.Name = setting.Content2Font.Name;
                        }

                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;

                        // Column 0 is set again on every row, so the last row written decides its
                        // width: twice the header width if that row's first cell has two lines.
                        if (col == 0)
                            worksheet.Cells.SetColumnWidth(col, setting.HeaderWidth * (s.Contains(Environment.NewLine) ? 2 : 1));
                        else
                            worksheet.Cells.SetColumnWidth(col, width);

                        col++;
                    }

                    // Every data row gets CellHeight, which btnExp_Click may have raised by one
                    // minimum step.
                    worksheet.Cells.SetRowHeight(row, setting.CellHeight);
                    row++;
                }

                #region
                // 多班级 合并相同的 时间
                if (SquadStyle == SquadStyleEnum.星期竖排)
                {
                    // Day names are written over column 0 and merged down spanWidth rows each.
                    // This relies on every day having the same number of rows.
                    col = 0;
                    row = 3;
                    for (int i = 0; i < vcSolution.ActiveDayCount; i++)
                    {
                        worksheet.Cells[row, col].PutValue(VcTime.DayToText(i, default(TimeRecycleMode), vcSolution.ActiveDayCount));
                        worksheet.Cells[row, col].Style.Font.Size = setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = setting.Header2Font.Name;
                        worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;

                        worksheet.Cells.Merge(row, col, spanWidth, 1);
                        // Example: with 8 slots and no shared periods, day 0 covers rows 3–10 and
                        // day 1 starts at row 11.
                        row += spanWidth;

                    }


                    // 添加公共课 的 合并

                    foreach (var item in Style4Publics)
                    {
                        // The 1-based row key + 2 gives the sheet row, because data starts at row
                        // 3. Example: key 1 maps to row 3.
                        row = item.Key + 2;
                        // The shared name is merged across the class columns, starting at column
                        // 2.
                        col = 2;

                        worksheet.Cells[row, col].PutValue(item.Value);
                        worksheet.Cells[row, col].Style.Font.Size = setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = setting.Header2Font.Name;
                        worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        worksheet.Cells.Merge(row, col, 1, Squads.Count);
                    }

                    // The period column copies the day column's width.
                    worksheet.Cells.SetColumnWidth(1, worksheet.Cells.GetColumnWidth(0));

                }
                else if (SquadStyle == SquadStyleEnum.班级横排)
                {

                    foreach (var item in Style2Publics)
                    {
                        // The 1-based grid row key plus 2 gives the sheet row. Example: key 1 maps
                        // to row 3.
                        row = item.Key + 2;
                        col = 2;

                        worksheet.Cells[row, col].PutValue(item.Value);
                        worksheet.Cells[row, col].Style.Font.Size = setting.Header2Font.Size;
                        worksheet.Cells[row, col].Style.Font.IsBold = setting.Header2Font.IsBold;
                        worksheet.Cells[row, col].Style.Font.Name = setting.Header2Font.Name;
                        worksheet.Cells[row, col].Style.VerticalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.HorizontalAlignment = TextAlignmentType.Center;
                        worksheet.Cells[row, col].Style.IsTextWrapped = true;
                        // In the classes-across layout, the shared name spreads across every class
                        // column of every day.
                        worksheet.Cells.Merge(row, col, 1, Squads.Count * vcSolution.ActiveDayCount);
                    }
                }
                else
                {
                    foreach (var item in Style1Publics)
                    {
                        // The column key is 1-based, so key - 1 is the sheet column. Shared-period
                        // columns are narrowed to a third and merged down all data rows.
                        worksheet.Cells.SetColumnWidth(item.Key - 1, worksheet.Cells.GetColumnWidth(item.Key - 1) / 3);
                        // Example: key 4 becomes sheet column 3, merged from row 3 down through
                        // all data rows, so the shared name shows once for every class.
                        worksheet.Cells.Merge(3, item.Key - 1, Rows.Count, 1);

                    }
                }
                #endregion




                // 加边框
                TorsaRen.ExcelImportExport.ByAspose.ExcelImportExportImpl.AddBorders(worksheet);


                // Save errors, such as a file held open by another program, are shown to the user
                // instead of being thrown.
                try
                {
                    wb.Save(PathText);
                    ExUI.ShowInfo("所有课程表导出完成！路径:" + path);
                }
                catch (Exception err)
                {

                    ExUI.ShowErrInfo("保存文件时发生错误: " + err.Message);
                }
            }
        }

        #endregion


        #region 属性

        /// <summary>
        /// No single entity backs this view, so Entity returns null.
        /// </summary>
        public IRootEntity Entity => null;


        public string EntityText => null;

        #endregion
        /// <summary>
        /// One handler serves all four layout buttons. Only the button being checked acts, so the
        /// one being unchecked does not reload a second time.
        /// </summary>
        private void rdbStyle1_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // Merge and span data from the previous layout is cleared first. Otherwise it
                // would be drawn over the new columns.
                dgvAllSquad.MergeColumnNames?.Clear();
                // Span headers belong to the grid, not to the columns, so they survive
                // Columns.Clear and must be cleared here.
                dgvAllSquad.ClearSpanInfo();
                // The grid and the panel host fill the same docked area, so only one of them is
                // made visible.
                if (rdbStyle1.Checked)
                {
                    dgvAllSquad.Visible = true;
                    panelSmallSquad.Visible = false;
                    AllSquadScheduleView.SquadStyle = SquadStyleEnum.班级竖排;
                }
                else if (rdbStyle2.Checked)
                {
                    dgvAllSquad.Visible = true;
                    panelSmallSquad.Visible = false;
                    AllSquadScheduleView.SquadStyle = SquadStyleEnum.班级横排;
                }
                else if (rdbStyle3.Checked)
                {
                    dgvAllSquad.Visible = true;
                    panelSmallSquad.Visible = false;
                    AllSquadScheduleView.SquadStyle = SquadStyleEnum.星期竖排;
                }
                else
                {
                    dgvAllSquad.Visible = false;
                    panelSmallSquad.Visible = true;
                    AllSquadScheduleView.SquadStyle = SquadStyleEnum.逐班小表;
                }
                    
                // The rebuild runs once per layout change, from the newly checked button only.
                ReLoadData();

            }

        }

        /// <summary>
        /// Wired to both teacher-name radio buttons. It stores 1 only when full names are ticked
        /// and rebuilds on both the untick and the tick.
        /// </summary>
        private void radTeacherFullName_CheckedChanged(object sender, EventArgs e)
        {
            VCClientAppCommon.UserEnv.UserConfig.WriteInt64("AllSquadScheduleView", "ClassStyle_RdbTeacherFullName", radTeacherFullName.Checked ? 1 : 0, "Plug_SolutionBook");
            ReLoadData();
        }



        /// <summary>
        /// Events are forwarded to the panels only in the per-class layout, because they are not
        /// shown otherwise.
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            if(rdbSquadsSmall.Checked)
                foreach (var item in panles)
                {
                    // Every cached panel receives the event, including panels of classes that are
                    // currently filtered out.
                    item.Value.Form.UIEventHandler(sender, e);
                }
        }

        /// <summary>
        /// Each panel handles the event in turn on the calling UI thread.
        /// </summary>
        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            if (rdbSquadsSmall.Checked)
                foreach (var item in panles)
                {
                    // Runs synchronously, panel by panel, in dictionary order.
                    item.Value.Form.FocusedCellEventHandler(sender, e);
                }
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
            if (rdbSquadsSmall.Checked)
                foreach (var item in panles)
                {
                    // Each panel's handler runs on its own new thread, so this method returns
                    // before they finish. In C# 5 and later, foreach gives each pass a fresh item
                    // variable, so each lambda sees its own panel.
                    new System.Threading.Thread(()=> item.Value.Form.ReferenceActEventHandler(sender, e)).Start();
                }
        }

        public void RebuildScheduleAndLoadData()
        {
            
        }

        public void ReLoadScheduleData()
        {
            
        }

        #region 设计器部分

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container. Child controls are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labeltop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panleTeacherName = new System.Windows.Forms.Panel();
            this.radTeacherShortName = new System.Windows.Forms.RadioButton();
            this.radTeacherFullName = new System.Windows.Forms.RadioButton();
            this.CheckPanle = new System.Windows.Forms.FlowLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdbSquadsSmall = new System.Windows.Forms.RadioButton();
            this.rdbStyle3 = new System.Windows.Forms.RadioButton();
            this.rdbStyle2 = new System.Windows.Forms.RadioButton();
            this.rdbStyle1 = new System.Windows.Forms.RadioButton();
            this.cbPublicTime = new System.Windows.Forms.CheckBox();
            this.cbTime = new System.Windows.Forms.CheckBox();
            this.cbClassroom = new System.Windows.Forms.CheckBox();
            this.cbTeacher = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdbShortName = new System.Windows.Forms.RadioButton();
            this.rdbFullName = new System.Windows.Forms.RadioButton();
            this.btnExport = new System.Windows.Forms.Button();
            this.dgvAllSquad = new View.ClientUI.New.ViewSchedule.RowMergeView();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelSmallSquad = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1.SuspendLayout();
            this.panleTeacherName.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllSquad)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(932, 30);
            this.labeltop.TabIndex = 19;
            this.labeltop.Text = "所有课程表一览";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panleTeacherName);
            this.panel1.Controls.Add(this.CheckPanle);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.cbPublicTime);
            this.panel1.Controls.Add(this.cbTime);
            this.panel1.Controls.Add(this.cbClassroom);
            this.panel1.Controls.Add(this.cbTeacher);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(932, 56);
            this.panel1.TabIndex = 20;
            // 
            // panleTeacherName
            // 
            this.panleTeacherName.Controls.Add(this.radTeacherShortName);
            this.panleTeacherName.Controls.Add(this.radTeacherFullName);
            this.panleTeacherName.Location = new System.Drawing.Point(12, 29);
            this.panleTeacherName.Name = "panleTeacherName";
            this.panleTeacherName.Size = new System.Drawing.Size(148, 19);
            this.panleTeacherName.TabIndex = 13;
            // 
            // radTeacherShortName
            // 
            this.radTeacherShortName.AutoSize = true;
            this.radTeacherShortName.Location = new System.Drawing.Point(74, 2);
            this.radTeacherShortName.Name = "radTeacherShortName";
            this.radTeacherShortName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherShortName.TabIndex = 1;
            this.radTeacherShortName.Text = "教师简称";
            this.radTeacherShortName.UseVisualStyleBackColor = true;
            this.radTeacherShortName.CheckedChanged += new System.EventHandler(this.radTeacherFullName_CheckedChanged);
            // 
            // radTeacherFullName
            // 
            this.radTeacherFullName.AutoSize = true;
            this.radTeacherFullName.Checked = true;
            this.radTeacherFullName.Location = new System.Drawing.Point(3, 2);
            this.radTeacherFullName.Name = "radTeacherFullName";
            this.radTeacherFullName.Size = new System.Drawing.Size(71, 16);
            this.radTeacherFullName.TabIndex = 0;
            this.radTeacherFullName.TabStop = true;
            this.radTeacherFullName.Text = "教师全称";
            this.radTeacherFullName.UseVisualStyleBackColor = true;
            this.radTeacherFullName.CheckedChanged += new System.EventHandler(this.radTeacherFullName_CheckedChanged);
            // 
            // CheckPanle
            // 
            this.CheckPanle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckPanle.AutoScroll = true;
            this.CheckPanle.BackColor = System.Drawing.Color.Transparent;
            this.CheckPanle.Location = new System.Drawing.Point(622, 6);
            this.CheckPanle.Margin = new System.Windows.Forms.Padding(2);
            this.CheckPanle.Name = "CheckPanle";
            this.CheckPanle.Size = new System.Drawing.Size(191, 46);
            this.CheckPanle.TabIndex = 12;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdbSquadsSmall);
            this.panel3.Controls.Add(this.rdbStyle3);
            this.panel3.Controls.Add(this.rdbStyle2);
            this.panel3.Controls.Add(this.rdbStyle1);
            this.panel3.Location = new System.Drawing.Point(440, 7);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(160, 46);
            this.panel3.TabIndex = 2;
            // 
            // rdbSquadsSmall
            // 
            this.rdbSquadsSmall.AutoSize = true;
            this.rdbSquadsSmall.Location = new System.Drawing.Point(80, 25);
            this.rdbSquadsSmall.Name = "rdbSquadsSmall";
            this.rdbSquadsSmall.Size = new System.Drawing.Size(71, 16);
            this.rdbSquadsSmall.TabIndex = 0;
            this.rdbSquadsSmall.Text = "逐班小表";
            this.rdbSquadsSmall.UseVisualStyleBackColor = true;
            this.rdbSquadsSmall.CheckedChanged += new System.EventHandler(this.rdbStyle1_CheckedChanged);
            // 
            // rdbStyle3
            // 
            this.rdbStyle3.AutoSize = true;
            this.rdbStyle3.Location = new System.Drawing.Point(3, 26);
            this.rdbStyle3.Name = "rdbStyle3";
            this.rdbStyle3.Size = new System.Drawing.Size(71, 16);
            this.rdbStyle3.TabIndex = 0;
            this.rdbStyle3.Text = "星期竖排";
            this.rdbStyle3.UseVisualStyleBackColor = true;
            this.rdbStyle3.CheckedChanged += new System.EventHandler(this.rdbStyle1_CheckedChanged);
            // 
            // rdbStyle2
            // 
            this.rdbStyle2.AutoSize = true;
            this.rdbStyle2.Location = new System.Drawing.Point(80, 4);
            this.rdbStyle2.Name = "rdbStyle2";
            this.rdbStyle2.Size = new System.Drawing.Size(71, 16);
            this.rdbStyle2.TabIndex = 0;
            this.rdbStyle2.Text = "班级横排";
            this.rdbStyle2.UseVisualStyleBackColor = true;
            this.rdbStyle2.CheckedChanged += new System.EventHandler(this.rdbStyle1_CheckedChanged);
            // 
            // rdbStyle1
            // 
            this.rdbStyle1.AutoSize = true;
            this.rdbStyle1.Checked = true;
            this.rdbStyle1.Location = new System.Drawing.Point(3, 4);
            this.rdbStyle1.Name = "rdbStyle1";
            this.rdbStyle1.Size = new System.Drawing.Size(71, 16);
            this.rdbStyle1.TabIndex = 0;
            this.rdbStyle1.TabStop = true;
            this.rdbStyle1.Text = "班级竖排";
            this.rdbStyle1.UseVisualStyleBackColor = true;
            this.rdbStyle1.CheckedChanged += new System.EventHandler(this.rdbStyle1_CheckedChanged);
            // 
            // cbPublicTime
            // 
            this.cbPublicTime.AutoSize = true;
            this.cbPublicTime.Location = new System.Drawing.Point(356, 20);
            this.cbPublicTime.Margin = new System.Windows.Forms.Padding(2);
            this.cbPublicTime.Name = "cbPublicTime";
            this.cbPublicTime.Size = new System.Drawing.Size(72, 16);
            this.cbPublicTime.TabIndex = 11;
            this.cbPublicTime.Text = "公共课程";
            this.cbPublicTime.UseVisualStyleBackColor = true;
            this.cbPublicTime.CheckedChanged += new System.EventHandler(this.cbPublicTime_CheckedChanged);
            // 
            // cbTime
            // 
            this.cbTime.AutoSize = true;
            this.cbTime.Location = new System.Drawing.Point(278, 20);
            this.cbTime.Margin = new System.Windows.Forms.Padding(2);
            this.cbTime.Name = "cbTime";
            this.cbTime.Size = new System.Drawing.Size(72, 16);
            this.cbTime.TabIndex = 11;
            this.cbTime.Text = "上课时间";
            this.cbTime.UseVisualStyleBackColor = true;
            this.cbTime.CheckedChanged += new System.EventHandler(this.cbTime_CheckedChanged);
            // 
            // cbClassroom
            // 
            this.cbClassroom.AutoSize = true;
            this.cbClassroom.Location = new System.Drawing.Point(228, 20);
            this.cbClassroom.Name = "cbClassroom";
            this.cbClassroom.Size = new System.Drawing.Size(48, 16);
            this.cbClassroom.TabIndex = 3;
            this.cbClassroom.Text = "场地";
            this.cbClassroom.UseVisualStyleBackColor = true;
            this.cbClassroom.CheckedChanged += new System.EventHandler(this.cbClassroom_CheckedChanged);
            // 
            // cbTeacher
            // 
            this.cbTeacher.AutoSize = true;
            this.cbTeacher.Checked = true;
            this.cbTeacher.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTeacher.Location = new System.Drawing.Point(178, 20);
            this.cbTeacher.Name = "cbTeacher";
            this.cbTeacher.Size = new System.Drawing.Size(48, 16);
            this.cbTeacher.TabIndex = 3;
            this.cbTeacher.Text = "教师";
            this.cbTeacher.UseVisualStyleBackColor = true;
            this.cbTeacher.CheckedChanged += new System.EventHandler(this.cbTeacher_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(336, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "|";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(606, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 28);
            this.label4.TabIndex = 2;
            this.label4.Text = "|\r\n|";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(423, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 28);
            this.label3.TabIndex = 2;
            this.label3.Text = "|\r\n|";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(161, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "|";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdbShortName);
            this.panel2.Controls.Add(this.rdbFullName);
            this.panel2.Location = new System.Drawing.Point(12, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(148, 24);
            this.panel2.TabIndex = 1;
            // 
            // rdbShortName
            // 
            this.rdbShortName.AutoSize = true;
            this.rdbShortName.Location = new System.Drawing.Point(74, 4);
            this.rdbShortName.Name = "rdbShortName";
            this.rdbShortName.Size = new System.Drawing.Size(71, 16);
            this.rdbShortName.TabIndex = 0;
            this.rdbShortName.Text = "科目简称";
            this.rdbShortName.UseVisualStyleBackColor = true;
            this.rdbShortName.CheckedChanged += new System.EventHandler(this.rdbFullName_CheckedChanged);
            // 
            // rdbFullName
            // 
            this.rdbFullName.AutoSize = true;
            this.rdbFullName.Checked = true;
            this.rdbFullName.Location = new System.Drawing.Point(3, 4);
            this.rdbFullName.Name = "rdbFullName";
            this.rdbFullName.Size = new System.Drawing.Size(71, 16);
            this.rdbFullName.TabIndex = 0;
            this.rdbFullName.TabStop = true;
            this.rdbFullName.Text = "科目全称";
            this.rdbFullName.UseVisualStyleBackColor = true;
            this.rdbFullName.CheckedChanged += new System.EventHandler(this.rdbFullName_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExport.Location = new System.Drawing.Point(830, 16);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "Excel导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExp_Click);
            // 
            // dgvAllSquad
            // 
            this.dgvAllSquad.AllowUserToAddRows = false;
            this.dgvAllSquad.AllowUserToDeleteRows = false;
            this.dgvAllSquad.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAllSquad.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllSquad.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvAllSquad.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvAllSquad.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllSquad.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAllSquad.ColumnHeadersHeight = 60;
            this.dgvAllSquad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.班级});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvAllSquad.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvAllSquad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllSquad.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvAllSquad.Location = new System.Drawing.Point(0, 86);
            this.dgvAllSquad.MergeColumnHeaderBackColor = System.Drawing.SystemColors.Control;
            this.dgvAllSquad.MergeColumnNames = null;
            this.dgvAllSquad.Name = "dgvAllSquad";
            this.dgvAllSquad.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllSquad.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvAllSquad.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllSquad.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            this.dgvAllSquad.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvAllSquad.RowTemplate.Height = 60;
            this.dgvAllSquad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvAllSquad.Size = new System.Drawing.Size(932, 371);
            this.dgvAllSquad.TabIndex = 21;
            // 
            // 班级
            // 
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // panelSmallSquad
            // 
            this.panelSmallSquad.AutoScroll = true;
            this.panelSmallSquad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSmallSquad.Location = new System.Drawing.Point(0, 86);
            this.panelSmallSquad.Name = "panelSmallSquad";
            this.panelSmallSquad.Size = new System.Drawing.Size(932, 371);
            this.panelSmallSquad.TabIndex = 0;
            this.panelSmallSquad.Visible = false;
            // 
            // AllSquadScheduleView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(932, 457);
            this.Controls.Add(this.panelSmallSquad);
            this.Controls.Add(this.dgvAllSquad);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Name = "AllSquadScheduleView";
            this.Text = "所有课程表一览";
            this.Load += new System.EventHandler(this.AllSquadScheduleView_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panleTeacherName.ResumeLayout(false);
            this.panleTeacherName.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllSquad)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labeltop;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdbShortName;
        private System.Windows.Forms.RadioButton rdbFullName;
        private System.Windows.Forms.CheckBox cbClassroom;
        private System.Windows.Forms.CheckBox cbTeacher;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The grid type. Its MergeColumnNames, AddSpanHeader and ClearSpanInfo drive the merged
        /// columns and the day span headers used by the layouts.
        /// </summary>
        private RowMergeView dgvAllSquad;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.CheckBox cbTime;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rdbStyle2;
        private System.Windows.Forms.RadioButton rdbStyle1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds one checkbox per grade, created at load.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel CheckPanle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panleTeacherName;
        private System.Windows.Forms.RadioButton radTeacherShortName;
        private System.Windows.Forms.RadioButton radTeacherFullName;
        /// <summary>
        /// Also tested by the export button and by the event forwarders to detect the per-class
        /// layout.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbSquadsSmall;
        /// <summary>
        /// Hosts the per-class panels. It is hidden unless the per-class layout is chosen.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel panelSmallSquad;
        private System.Windows.Forms.RadioButton rdbStyle3;
        /// <summary>
        /// Its state is copied into the static hasPublicTime on every change.
        /// </summary>
        private System.Windows.Forms.CheckBox cbPublicTime;

        #endregion
    }
}
