/*
 * Builds and lays out a timetable made of controls from caller-supplied factories: a column of day
 * headers, a grid of period headers and public-time strips for each section, and one slot control
 * for every time in the solution. The constructors store the two factory delegates and call
 * BuildCells. BuildCells creates every control with zero size and records each cell's position in
 * units of minimal rows and strip widths. ArrangeControls must be called later with the available
 * rectangle to turn those units into pixel locations and sizes. It uses a horizontal layout when
 * the constructor's newStyle flag is set, and otherwise a vertical one whose form depends on
 * solution.NewStyle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TorsaRen.Extend;

using CalnoVia.MINEREX.Model;

/// <summary>
/// Holds the state that building and arranging share: columnCells for the corner and day headers,
/// cellGrid for period headers and strips, and a time matrix keyed by VcTime for the slot controls
/// of type T.
/// </summary>
[System.Reflection.DefaultMember("Item")]
class TimetableGrid<T> : IDisposable where T : class, ITimedItem
{
    protected VcSolution solution;

    /// <summary>
    /// Position record for one header or strip control. DayIndex is the day column (0 for the left
    /// header column) and VerticaIndex the offset in minimal rows. SpanCount is the number of day
    /// columns covered and MinCellCount the size in minimal rows. SolutionDay is the solution's day
    /// number (-1 for the corner), WhiteSpaceCount the strip units counted so far, and ClassIndex
    /// the running period number.
    /// </summary>
    protected class GridCell
    {
        private ITextItem _CellControl;
        public ITextItem CellControl() { return _CellControl; }
        public void SetCellControl(ITextItem CellControl) { _CellControl = CellControl; }

        private int _dayIndex;
        public int DayIndex() { return _dayIndex; }
        public void SetDayIndex(int dayIndex) { _dayIndex = dayIndex; }

        private int _verticalndex;
        public int VerticaIndex() { return _verticalndex; }
        public void SetVerticaIndex(int verticalIndex) { _verticalndex = verticalIndex; }

        private int _spanCount;
        public int SpanCount() { return _spanCount; }
        public void SetSpanCount(int spanCount) { _spanCount = spanCount; }

        private int _minCellCount;
        public int MinCellCount() { return _minCellCount; }
        public void SetMinCellCount(int minCellCount) { _minCellCount = minCellCount; }

        private int _solutionDay;
        public int SolutionDay() { return _solutionDay; }
        public void SetSolutionDay(int solutionDay) { _solutionDay = solutionDay; }
        private int _WhiteSpaceCount;
        public int WhiteSpaceCount
        {
            get { return _WhiteSpaceCount; }
            set { _WhiteSpaceCount = value; }
        }
        private int _ClassIndex;
        public int ClassIndex
        {
            get { return _ClassIndex; }
            set { _ClassIndex = value; }
        }
    }

    public int HeaderWidth = 90;
    public int CellWidth = 100;		// 单个的最小宽度
    public int CellHeight = 8;		// 单个的最小高度
    /// <summary>
    /// Number of minimal rows that one period or day header occupies; the top header row is also
    /// this tall.
    /// </summary>
    public int CellHeightCount = 6;
    /// <summary>
    /// Running total of strip units added by BuildCells: 3 per public time and 2 per separator. The
    /// solution.NewStyle vertical layout multiplies it by CellHeight to reserve pixel width for the
    /// strips.
    /// </summary>
    public int WhiteAllWidthNum = 0;

    /// <summary>
    /// Slot 0 is the corner header, and slots 1 upward hold one header per active day in order, so
    /// a day's slot equals its DayIndex.
    /// </summary>
    protected GridCell[] columnCells = new GridCell[31];
    /// <summary>
    /// The first index is the section (0 to 4). In the second index, period l has its header at
    /// l*3-1 and the public times after it from l*3 on. Slots from 0 hold public times placed
    /// before period 1, or the separator.
    /// </summary>
    protected GridCell[,] cellGrid = new GridCell[5, 20];
    /// <summary>
    /// BuildCells sets this to one plus the number of active days, so it also counts the header
    /// column.
    /// </summary>
    protected int DayNum = 0;							// 总天数（默认为一周7天 + 表头部一天 = 8天）
    /// <summary>
    /// Total height of the old-style grid in minimal rows: the header row plus CellHeightCount per
    /// period, plus strip rows when solution.NewStyle is false. The arrange methods divide by it.
    /// </summary>
    protected int VerticalMinCellCount = 0;
    /// <summary>
    /// Last pixel rectangle computed by an arrange method and returned by GetBounds; it stays empty
    /// until ArrangeControls runs.
    /// </summary>
    private System.Drawing.Rectangle AllRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
    // 布局用户控件内多个不同项（班级/教师/教室）的时间安排
    // 创建用户控件实例
    private TextItemFactory del_getCellControl;
    /// <summary>
    /// When this is null, every check against it fails, so class times are not loaded and the Morn
    /// and Evening sections are kept.
    /// </summary>
    public CalnoVia.MINEREX.Model.VcViewConfigItem ConfigItem { get; set; }
    /// <summary>
    /// Uses a config that shows every property by name. The fields and factories are set before
    /// BuildCells because it calls both factories.
    /// </summary>
    public TimetableGrid(VcSolution queue, bool newStyle, bool IsSundayToEnd, TextItemFactory getControl, TimedItemFactory getTimeControl)
    {
        this.solution = queue.Clone();
        NewStyle = newStyle;
        this.IsSundayToEnd = IsSundayToEnd;
        SetGetCellControlDelegate(getControl);
        SetTimeControlFactory(getTimeControl);
        ConfigItem = new VcViewConfigItem() { Classroom = ViewPropertyKind.Name, ClassTime = ViewPropertyKind.Name, Squad = ViewPropertyKind.Name, Subject = ViewPropertyKind.Name, Teacher = ViewPropertyKind.Name, Resource = ViewPropertyKind.Name };
        BuildCells();
    }
    /// <summary>
    /// Same as the other constructor but with the caller's config, which must be assigned first
    /// because BuildCells reads it.
    /// </summary>
    public TimetableGrid(VcSolution queue, bool newStyle, bool IsSundayToEnd, TextItemFactory getControl, TimedItemFactory getTimeControl, VcViewConfigItem ConfigItem)
    {
        this.ConfigItem = ConfigItem;
        this.solution = queue.Clone();
        NewStyle = newStyle;
        this.IsSundayToEnd = IsSundayToEnd;
        SetGetCellControlDelegate(getControl);
        SetTimeControlFactory(getTimeControl);
        BuildCells();
    }
    /// <summary>
    /// 获取创建用户控件的方法
    /// </summary>
    protected TextItemFactory GetCellControlDelegate()
    {
        return del_getCellControl;
    }

    /// <summary>
    /// 设置创建用户控件的方法
    /// </summary>
    private void SetGetCellControlDelegate(TextItemFactory del)
    {
        del_getCellControl = del;
    }
    /// <summary>
    /// Factory that makes one slot control for a given VcTime; BuildCells calls it once per time.
    /// </summary>
    private TimedItemFactory del_getTimeControl;

    protected TimedItemFactory GetTimeControlFactory()
    {
        return del_getTimeControl;
    }

    private void SetTimeControlFactory(TimedItemFactory del)
    {
        del_getTimeControl = del;
    }

    /// <summary>
    /// Maps each VcTime to the slot control made for it; BuildCells fills it.
    /// </summary>
    private VcTimeMatrix<ITimedItem> vcTimeMatrix;
    protected VcTimeMatrix<ITimedItem> GetTimeMatrix()
    {
        return vcTimeMatrix;
    }

    protected void SetTimeMatrix(VcTimeMatrix<ITimedItem> vcTimeMatrix)
    {
        this.vcTimeMatrix = vcTimeMatrix;
    }
    /// <summary>
    /// Creates all controls and their unit positions in order: slot controls for each time, then
    /// the corner and day headers, then for each kept section its strips, optional separator and
    /// period headers. The vertical offset grows as cells are added, so in the old-style layout
    /// later cells sit below earlier ones.
    /// </summary>
    protected void BuildCells()
    {
        // Times stays null unless class times are shown by name, and the period header code below
        // checks for that.
        if (ConfigItem != null && ConfigItem.ClassTime == ViewPropertyKind.Name)
            Times = TelriRio2.ToList<Data.EnVCClassTime>(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetClassTimes());

        SetTimeMatrix(new VcTimeMatrix<ITimedItem>(solution));
        // 初始化时间表格里边各单元格的信息
        foreach (VcTime vt in solution.EachTime())
        {
            // Each time slot gets its own control from the factory; a result that is not a T makes
            // construction fail with an exception.
            ITimedItem timeControl = GetTimeControlFactory()(vt);				// 用户控件
            if (!(timeControl is T))
                throw new Exception("用户控件 不是 " + typeof(T).Name);

            // 准备用户控件所需的位置大小参数(开始时候尚无数据，此时无法准确评测控件实际大小，待响应窗体resize事件再重新布局)
            timeControl.Location = new Point(0, 0);
            // Controls keep zero size until ArrangeControls runs, because the real size depends on
            // the bounding rectangle.
            timeControl.Size = new Size(0, 0);

            // 记录该控件
            GetTimeMatrix()[vt] = timeControl;
        }
        // Decides below whether strips add rows to VerticalMinCellCount; the constructor's
        // newStyle flag plays no part while building.
        bool newstyle = solution.NewStyle;
        int AllWhiteCount = 0;
        // Starts counting below the top header row, which is CellHeightCount minimal rows tall.
        this.VerticalMinCellCount = CellHeightCount;
        // 1、课表头部
        {
            GridCell header = new GridCell();
            header.SetCellControl(this.GetCellControlDelegate()());
            header.SetDayIndex(0);
            header.SetVerticaIndex(0);
            header.SetSpanCount(1);
            header.SetMinCellCount(CellHeightCount);
            header.SetSolutionDay(-1);
            this.columnCells[0] = header;
            DayNum = 1;
            // Each active day among the 30 checked takes the next free slot. Example: with days 0
            // to 4 active, DayIndex runs from 1 to 5 and DayNum ends at 6.
            for (int i = 0; i < 30; i++)
            {
                if (solution.ActiveDayArr[i])
                {
                    AllWhiteCount++;
                    DayNum++;
                    GridCell day = new GridCell();
                    day.SetCellControl(this.GetCellControlDelegate()());
                    day.CellControl().Text = VcTime.DayToText(i, solution.RecycleMode, solution.ActiveDayCount);
                    if (day.CellControl() is System.Windows.Forms.Button)
                        (day.CellControl() as System.Windows.Forms.Button).BackColor = Color.FromKnownColor(KnownColor.Control);
                    day.SetDayIndex(AllWhiteCount);
                    day.WhiteSpaceCount = WhiteAllWidthNum;
                    day.SetVerticaIndex(0);
                    day.SetSpanCount(1);
                    day.SetMinCellCount(CellHeightCount);
                    day.SetSolutionDay(i);
                    this.columnCells[AllWhiteCount] = day;
                }
            }
        }
        // Stays false until the first kept section has been processed, so the blank separator can
        // only be placed before the second and later sections.
        bool SpecialTime = false;
        var pub_time = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetPublishTimes();
        int classIndex = 0;
        // k is the section number and l the 1-based period inside it.
        for (int k = 0; k < 5; k++)
        {
            // Sections 0 and 4 are dropped when Resource is hidden. The arrange methods skip the
            // Morn and Evening slots in the same case, because those slots then have no period header
            // in cellGrid.
            if (ConfigItem != null && ConfigItem.Resource == ViewPropertyKind.Invalid && (k == 0 || k == 4))
                continue;
            if (solution.SectionSizeArr[k] <= 0)
                continue;
            for (int l = 1; l <= solution.SectionSizeArr[k]; l++)
            {
                // Strips placed before a section can only come before its first period.
                if (l == 1)
                {
                    // Public times are keyed as section*10+period, so for k=1 and l=1 the key is
                    // 11; only entries marked 之前 go before the period.
                    var pub_times = TelriRio2.Where<Data.EnVCPublicTime>(pub_time, item => item.TimeValue == k * 10 + l && item.LocationType == Data.LocationTypeEnum.之前);
                    if (TelriRio2.Count<Data.EnVCPublicTime>(pub_times) > 0)
                    {
                        // Each matching strip takes the next cellGrid slot counting from 0, spans
                        // all DayNum columns and is 3 units in size.
                        int index = 0;
                        foreach (var time in pub_times)
                        {
                            GridCell pub = new GridCell();
                            pub.SetCellControl(this.GetCellControlDelegate()());
                            pub.SetDayIndex(0);
                            pub.SetVerticaIndex(VerticalMinCellCount);
                            pub.SetSpanCount(DayNum);
                            pub.SetMinCellCount(3);
                            pub.CellControl().Text = time.Name;
                            this.cellGrid[k, index++] = pub;
                            // In the solution.NewStyle layout strips are vertical bands that take
                            // width rather than rows, so only WhiteAllWidthNum grows there.
                            if (!newstyle)
                                VerticalMinCellCount += 3;

                            WhiteAllWidthNum += 3;
                            pub.WhiteSpaceCount = WhiteAllWidthNum;
                        }
                    }
                    else if (SpecialTime)
                    {
                        // 2、节先
                        GridCell pub = new GridCell();
                        pub.SetCellControl(this.GetCellControlDelegate()());
                        pub.SetDayIndex(0);
                        pub.SetVerticaIndex(VerticalMinCellCount);
                        pub.SetSpanCount(DayNum);
                        pub.SetMinCellCount(2);
                        this.cellGrid[k, 0] = pub;
                        if (!newstyle)
                            VerticalMinCellCount += 2;

                        WhiteAllWidthNum += 2;
                        pub.WhiteSpaceCount = WhiteAllWidthNum;
                    }
                }
                // 3、左侧节头
                // 节头
                GridCell section = new GridCell();
                section.SetCellControl(this.GetCellControlDelegate()());
                section.CellControl().Text = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.GetClassTimeName(k, l).Name;
                if (ConfigItem != null && ConfigItem.ClassTime == ViewPropertyKind.Name && Times != null && Times.Count > 0)
                {
                    // Class times are keyed as 100+section*10+period, so k=2 and l=3 looks up 123.
                    // A match appends its begin and end time on a second line.
                    var classTime = TelriRio2.FirstOrDefault<Data.EnVCClassTime>(Times, Ti => Ti.TimeValue == 100 + k * 10 + l);
                    if (classTime != null)
                        section.CellControl().Text = section.CellControl().Text + Environment.NewLine + classTime.BeginTime + "-" + classTime.EndTime;
                }
                if (section.CellControl() is System.Windows.Forms.Button)
                    (section.CellControl() as System.Windows.Forms.Button).BackColor = Color.FromKnownColor(KnownColor.Control);
                section.SetDayIndex(0);
                section.SetVerticaIndex(VerticalMinCellCount);
                section.SetSpanCount(1);
                section.SetMinCellCount(CellHeightCount);
                // Slot l*3-1 is the fixed place of a period header: 2 for l=1 and 5 for l=2. The
                // arrange methods find it again with SectionsOrder*3-1.
                this.cellGrid[k, l * 3 - 1] = section;
                // Strip units counted before this period; the solution.NewStyle vertical layout
                // uses it to shift this period's slot controls right past those strips.
                section.WhiteSpaceCount = WhiteAllWidthNum;
                // Each period adds CellHeightCount minimal rows, whatever the style.
                VerticalMinCellCount += CellHeightCount;
                // Running period number across all kept sections; it gives the period's column in
                // the solution.NewStyle vertical layout.
                section.ClassIndex = classIndex++;

                // Public times after period l use the same key but are marked 之后; they fill slots
                // l*3, l*3+1 and so on.
                var pub_times1 = TelriRio2.Where<Data.EnVCPublicTime>(pub_time, item => item.TimeValue == k * 10 + l && item.LocationType == Data.LocationTypeEnum.之后);
                if (TelriRio2.Count<Data.EnVCPublicTime>(pub_times1) > 0)
                {
                    int index = 0;
                    foreach (var time in pub_times1)
                    {
                        GridCell pub = new GridCell();
                        pub.SetCellControl(this.GetCellControlDelegate()());
                        pub.SetDayIndex(0);
                        pub.SetVerticaIndex(VerticalMinCellCount);
                        pub.SetSpanCount(DayNum);
                        pub.SetMinCellCount(3);
                        pub.CellControl().Text = time.Name;
                        this.cellGrid[k, index++ + l * 3] = pub;

                        if (!newstyle)
                            VerticalMinCellCount += 3;

                        WhiteAllWidthNum += 3;
                        pub.WhiteSpaceCount = WhiteAllWidthNum;
                    }
                }
            }
            SpecialTime = true;
        }
    }
    /// <summary>
    /// Only asks the held solution whether the time is enabled; nothing is stored.
    /// </summary>
    public bool SetVcTime(VcTime TimeItem)
    {
        return solution.TimeIsEnabled(TimeItem, false);
    }
    /// <summary>
    /// Same query as SetVcTime, but by time index.
    /// </summary>
    public bool IsTimeIndexEnabled(int Index)
    {
        return solution.TimeIsEnabled(Index, false);
    }
    // 访问某个时间的控件支持
    public T GetVcTime(VcTime key)
    {
        // The result is null when the matrix entry is not a T.
        return this.GetTimeMatrix()[key] as T;
    }

    #region 几种常用访问方式的迭代器支持
    // 访问所有控件的迭代器
    public IEnumerable<T> GetAllTimeControls()
    {
        foreach (VcTime vt in solution.EachTime())
            yield return GetVcTime(vt);
    }

    // 访问周视图中各表头控件的迭代器
    public IEnumerable<ITextItem> EnumerateCellControls()
    {
        foreach (GridCell cell in this.columnCells)
        {
            if (cell != null)
                yield return cell.CellControl();
        }
        foreach (GridCell cell in this.cellGrid)
        {
            if (cell != null)
                yield return cell.CellControl();
        }
    }

    // 首列表头标签
    public ITextItem GetHeaderControl()
    {
        // Returns the corner cell built first in BuildCells.
        return this.columnCells[0].CellControl();
    }
    public Rectangle GetBounds()
    {
        return AllRectangle;
    }
    private bool NewStyle;
    private bool IsSundayToEnd;
    /// <summary>
    /// Both layouts also store the resulting overall rectangle in AllRectangle.
    /// </summary>
    public void ArrangeControls(Rectangle AllBouding)
    {
        if (GetNewStyle())
            SetArrangeForHorizontalView(AllBouding);
        else
            SetArrangeForVerticalView(AllBouding);
    }
    private void SetArrangeForVerticalView(System.Drawing.Rectangle AllBouding)
    {
        bool newstyle = solution.NewStyle;
        int ColumnHeight = HeaderWidth;
        // Old-style sizes: days share the width left after the header column and a 20 pixel
        // margin, and minimal rows share the height. Example: a width of 820 with 7 days gives
        // (820-20-90)/7 = 101, and a height of 620 with 54 rows gives 600/54 = 11.
        int ColumnWidth = (AllBouding.Width - 20 - ColumnHeight) / (DayNum - 1);
        int RowHeight = (AllBouding.Height - 20) / VerticalMinCellCount;
        if (newstyle)
        {
            // In this form days are rows and periods are columns. The period count shares the
            // width left after the header and the strip widths, and each day band takes 6 minimal
            // rows, with one spare row overall.
            ColumnWidth = (AllBouding.Width - 20 - ColumnHeight - WhiteAllWidthNum * CellHeight) / solution.SectionSizeSum;
            RowHeight = (AllBouding.Height - 20) / (6 * DayNum + 1);
        }
        // Sizes never fall below the minimums, so the table can extend past the bounds;
        // AllRectangle reports the size actually used.
        if (ColumnWidth < CellWidth) ColumnWidth = CellWidth;
        if (RowHeight < CellHeight) RowHeight = CellHeight;

        if (newstyle)
            AllRectangle = new System.Drawing.Rectangle(AllBouding.X, AllBouding.Y, ColumnWidth * solution.SectionSizeSum + ColumnHeight + WhiteAllWidthNum * CellHeight, RowHeight * DayNum * CellHeightCount);
        else
            AllRectangle = new System.Drawing.Rectangle(AllBouding.X, AllBouding.Y, ColumnWidth * DayNum, RowHeight * VerticalMinCellCount);

        if (newstyle)
        {
            // 课表数据区域
            // 安排背景单元格
            int count = 1, WhiteArea = 0;

            // Cells are visited section by section and slot by slot, so count and WhiteArea grow
            // in the left-to-right order of the periods and strips.
            int aa = this.cellGrid.GetUpperBound(0), bb = this.cellGrid.GetUpperBound(1);

            for (int i = this.cellGrid.GetLowerBound(0); i <= aa; i++)
            {
                for (int j = this.cellGrid.GetLowerBound(1); j <= bb; j++)
                {
                    GridCell day = this.cellGrid[i, j];
                    if (day != null)
                    {
                        int left = AllBouding.Left + ColumnHeight + ColumnWidth * (count - 1) + WhiteArea;
                        // Grid cells all have DayIndex 0, so they sit in the top band.
                        int top = AllBouding.Top + RowHeight * day.DayIndex();
                        int width = ColumnWidth;
                        int height = RowHeight * CellHeightCount;
                        // Spanning cells are strips or separators: each becomes a full-height band
                        // CellHeight*MinCellCount wide and pushes later columns right. Other cells
                        // are period headers and advance count.
                        if (day.SpanCount() > 1)
                        {
                            width = CellHeight * day.MinCellCount();
                            height = RowHeight * CellHeightCount * DayNum;
                            WhiteArea += CellHeight * day.MinCellCount();
                        }
                        else count++;
                        day.CellControl().Location = new System.Drawing.Point(left, top);
                        day.CellControl().Size = new System.Drawing.Size(width, height);
                    }
                }
            }
            for (int i = 0; i < this.columnCells.Length; i++)
            {
                GridCell day = this.columnCells[i];
                if (day != null)
                {
                    int left = AllBouding.Left;
                    // Each day header gets a band of CellHeightCount minimal rows, with slot 0 as
                    // the corner.
                    int top = AllBouding.Top + RowHeight * i * CellHeightCount;
                    int width = ColumnHeight;
                    int height = RowHeight * day.MinCellCount();
                    day.CellControl().Location = new System.Drawing.Point(left, top);
                    day.CellControl().Size = new System.Drawing.Size(width, height);
                }
            }
            // 安排时间单元格
            foreach (VcTime vt in solution.EachTime())
            {
                if (ConfigItem != null && ConfigItem.Resource == ViewPropertyKind.Invalid && (vt.Section == TimeDaysSection.Morn || vt.Section == TimeDaysSection.Evening))
                    continue;

                // Finds the period header for this time at the slot BuildCells used,
                // SectionsOrder*3-1.
                GridCell section = this.cellGrid[(int)vt.Section, vt.SectionsOrder * 3 - 1];
                var item = TelriRio2.First<GridCell>(this.columnCells, cc => cc != null && cc.SolutionDay() == vt.Day);
                // The column comes from ClassIndex, shifted right by CellHeight times the strip
                // units counted before this period, just as WhiteArea shifts the background pass.
                int left = AllBouding.Left + ColumnWidth * section.ClassIndex + ColumnHeight + CellHeight * section.WhiteSpaceCount;
                int top = AllBouding.Top + RowHeight * CellHeightCount * item.DayIndex();
                int width = ColumnWidth;
                int height = RowHeight * section.MinCellCount();
                T control = GetVcTime(vt);
                control.Location = new Point(left, top);
                control.Size = new Size(width, height);
            }
        }
        else
        {
            // In double-week mode, days of the first week (SolutionDay below 7) shift 2 pixels and
            // every day column is 2 pixels narrower.
            bool doubleWeek = solution.RecycleMode == TimeRecycleMode.DoubleWeeks;
            for (int i = 0; i < this.columnCells.Length; i++)
            {
                GridCell day = this.columnCells[i];
                if (day != null)
                {
                    int offset = doubleWeek && day.SolutionDay() < 7 ? 2 : 0;
                    int left, width;
                    if (i == 0)
                    {
                        left = AllBouding.Left + ColumnHeight * day.DayIndex() + offset;
                        width = ColumnHeight - (doubleWeek ? 2 : 0);
                    }
                    else
                    {
                        // Day column d starts at HeaderWidth + (d-1)*ColumnWidth; with a header of
                        // 90 and a column width of 101, day 3 starts 292 pixels in.
                        left = AllBouding.Left + ColumnWidth * day.DayIndex() + offset - ColumnWidth + ColumnHeight;
                        width = ColumnWidth - (doubleWeek ? 2 : 0);
                    }
                    int top = AllBouding.Top + RowHeight * day.VerticaIndex();
                    int height = RowHeight * day.MinCellCount();
                    day.CellControl().Location = new System.Drawing.Point(left, top);
                    day.CellControl().Size = new System.Drawing.Size(width, height);
                }
            }
            // 安排背景单元格
            foreach (GridCell onedyn in this.cellGrid)
            {
                if (onedyn != null)
                {
                    // Period headers have DayIndex 0 and stay in the header column. Strips span
                    // DayNum columns, so they stretch across the header and every day column.
                    int left = AllBouding.Left + ColumnHeight * onedyn.DayIndex();
                    int top = AllBouding.Top + RowHeight * onedyn.VerticaIndex();
                    int width = ColumnHeight;
                    if (onedyn.SpanCount() > 1)
                        width = ColumnWidth * (onedyn.SpanCount() - 1) + ColumnHeight;
                    int height = RowHeight * onedyn.MinCellCount();
                    onedyn.CellControl().Location = new System.Drawing.Point(left, top);
                    onedyn.CellControl().Size = new System.Drawing.Size(width, height);
                }
            }
            // 安排时间单元格
            foreach (VcTime vt in solution.EachTime())
            {
                if (ConfigItem != null && ConfigItem.Resource == ViewPropertyKind.Invalid && (vt.Section == TimeDaysSection.Morn || vt.Section == TimeDaysSection.Evening))
                    continue;

                var item = TelriRio2.First<GridCell>(this.columnCells, cc => cc != null && cc.SolutionDay() == vt.Day);
                GridCell section = this.cellGrid[(int)vt.Section, vt.SectionsOrder * 3 - 1];
                // Uses the same column formula as the day headers, so each slot sits under its
                // day.
                int left = AllBouding.Left + ColumnWidth * item.DayIndex() + (doubleWeek && item.SolutionDay() < 7 ? 2 : 0) - ColumnWidth + ColumnHeight;
                // Row and height come from the period header, so each slot lines up with its
                // period.
                int top = AllBouding.Top + RowHeight * section.VerticaIndex();
                int width = ColumnWidth - (doubleWeek ? 2 : 0);
                int height = RowHeight * section.MinCellCount();
                T control = GetVcTime(vt);
                control.Location = new Point(left, top);
                control.Size = new Size(width, height);
            }
        }
    }
    private void SetArrangeForHorizontalView(System.Drawing.Rectangle AllBouding)
    {
        // Days are rows here and minimal rows become columns. The width is split into
        // VerticalMinCellCount units and the height into DayNum rows, with no margin or minimum
        // size.
        int ColumnWidth = AllBouding.Width / VerticalMinCellCount;
        int RowHeight = AllBouding.Height / DayNum;

        AllRectangle = new System.Drawing.Rectangle(AllBouding.X, AllBouding.Y, ColumnWidth * VerticalMinCellCount, RowHeight * DayNum);
        bool doubleWeek = solution.RecycleMode == TimeRecycleMode.DoubleWeeks;
        foreach (GridCell day in this.columnCells)
        {
            if (day != null)
            {
                int left = AllBouding.Left;
                // The same double-week 2 pixel shift as the vertical layout, applied to rows.
                int top = AllBouding.Top + RowHeight * day.DayIndex() + (doubleWeek && day.SolutionDay() < 7 ? 2 : 0);
                // Day headers are MinCellCount units wide, which is CellHeightCount for all of
                // them.
                int width = ColumnWidth * day.MinCellCount();
                int height = RowHeight - (doubleWeek ? 2 : 0);
                day.CellControl().Location = new System.Drawing.Point(left, top);
                day.CellControl().Size = new System.Drawing.Size(width, height);
            }
        }
        // 4、课表数据区域
        // 安排背景单元格
        foreach (GridCell onedyn in this.cellGrid)
        {
            if (onedyn != null)
            {
                int left = AllBouding.Left + ColumnWidth * onedyn.VerticaIndex();
                int top = AllBouding.Top;
                int width = ColumnWidth * onedyn.MinCellCount();
                // Period headers span one row, the top header row; strips span DayNum rows and so
                // cover the full height.
                int height = RowHeight * onedyn.SpanCount();
                onedyn.CellControl().Location = new System.Drawing.Point(left, top);
                onedyn.CellControl().Size = new System.Drawing.Size(width, height);
            }
        }
        // 安排时间单元格
        foreach (VcTime vt in solution.EachTime())
        {
            if (ConfigItem != null && ConfigItem.Resource == ViewPropertyKind.Invalid && (vt.Section == TimeDaysSection.Morn || vt.Section == TimeDaysSection.Evening))
                continue;

            var item1 = TelriRio2.First<GridCell>(this.columnCells, cc => cc != null && cc.SolutionDay() == vt.Day);
            GridCell section = this.cellGrid[(int)vt.Section, vt.SectionsOrder * 3 - 1];

            // The column comes from the period header's offset and the row from the day's
            // DayIndex.
            int left = AllBouding.Left + ColumnWidth * section.VerticaIndex();
            int top = AllBouding.Top + RowHeight * item1.DayIndex() + (doubleWeek && item1.SolutionDay() < 7 ? 2 : 0);
            int width = ColumnWidth * section.MinCellCount();
            int height = RowHeight - (doubleWeek ? 2 : 0);
            T control = GetVcTime(vt);
            control.Location = new Point(left, top);
            control.Size = new Size(width, height);
        }

    }
    #endregion
    /// <summary>
    /// Disposes the header and grid controls, then every slot control, in each case only when it
    /// implements IDisposable.
    /// </summary>
    public void Dispose()
    {
        foreach (GridCell cellItem in this.columnCells)
        {
            if (cellItem != null)
            {
                if (cellItem.CellControl() is System.IDisposable)
                    (cellItem.CellControl() as System.IDisposable).Dispose();
            }
        }
        foreach (GridCell cellItem in this.cellGrid)
        {
            if (cellItem != null)
            {
                if (cellItem.CellControl() is System.IDisposable)
                    (cellItem.CellControl() as System.IDisposable).Dispose();
            }
        }
        foreach (VcTime vt in solution.EachTime())
        {
            T ctrl = this.GetVcTime(vt);
            if (ctrl is System.IDisposable)
                (ctrl as System.IDisposable).Dispose();
        }
    }

    /// <summary>
    /// ArrangeControls is the only reader of this flag.
    /// </summary>
    private bool GetNewStyle()
    {
        return NewStyle;
    }

    private void SetNewStyle(bool newStyle)
    {
        this.NewStyle = newStyle;
    }

    private bool GetIsSundayToEnd()
    {
        return IsSundayToEnd;
    }

    private void SetIsSundayToEnd(bool isSundayToEnd)
    {
        this.IsSundayToEnd = isSundayToEnd;
    }

    /// <summary>
    /// Class times with begin and end times, loaded in BuildCells only when class times are shown
    /// by name; otherwise null.
    /// </summary>
    private List<Data.EnVCClassTime> Times;
}
