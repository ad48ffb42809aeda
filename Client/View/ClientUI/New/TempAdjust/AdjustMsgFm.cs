/*
 * Lists timetable change records within a date range, optionally narrowed to one teacher, and acts
 * on the rows the user ticks. The load handler runs on form load, on Search and after a successful
 * delete. It sets static date bounds on SolutionDataReaderImpl and fetches the change records. It
 * joins each record to its lesson act, lesson, squads and teachers, then works out a status and
 * sorts, numbers and binds the rows through tempGridViewBind. Print, message and delete read the
 * Checked flag from that bound list, and Excel export takes all of it. Printing class timetables
 * briefly switches the shared schedule engine into adjust mode and restores it after the preview
 * closes.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Common;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.ExcelImportExport;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using sharphook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;
using View.ClientUI.New.Print;

namespace View.ClientUI.New.TempAdjust
{
    public class AdjustMsgFm : Form
    {
        private const int MouseEventLeftDown = 0x0002;
        private const int MouseEventLeftUp = 0x0004;

        /// <summary>
        /// Wraps dgvTemp. Its DataSource is the list that print, message, delete and export read,
        /// and each Binding call in the load handler replaces it. It holds no list until the first
        /// load, which is why delete checks for null.
        /// </summary>
        private IGridViewBind<EnVCTempChangeAct> tempGridViewBind;
        private bool isLoad;

        public AdjustMsgFm()
        {
            InitializeComponent();
            tempGridViewBind = new GridViewBind<EnVCTempChangeAct>(dgvTemp, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            // The default range runs from now to one month ahead.
            dtpBegin.Value = DateTime.Now;
            // The end picker is set after the begin picker, so its value stays above the MinDate
            // that dtpBegin_ValueChanged derives from the begin value.
            dtpEnd.Value = DateTime.Now.AddMonths(1);

            // Fetched with TeacherType.All, as the load handler does, so the combo offers every
            // teacher the grid rows can name.
            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            // The blank first entry stands for all teachers, and the filter in the load method
            // relies on it being at index 0.
            teachers.Insert(0, new EnVCTeacher());
            comTeacher.DataSource = teachers;
            // SelectedItem stays an EnVCTeacher, and the load filter casts it back to read Name.
            comTeacher.DisplayMember = "Name";
            // Hooked here rather than once at startup, because each Binding call from the load
            // handler raises this event and the header cell is replaced each time.
            dgvTemp.DataBindingComplete += DgvTemp_DataBindingComplete;
        }

        /// <summary>
        /// DataGridView数据绑定完成时发生
        /// </summary>
        private void DgvTemp_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // A new header checkbox cell is created after every binding, so the select-all state
            // resets on each reload.
            var cell = new DataGridviewCheckboxHeaderCell();
            cell.OnCheckBoxClicked += Cell_OnCheckBoxClicked;
            // Column 0 is the designer's 选择 column, bound to Checked. If it is not a checkbox
            // column, the header is left unchanged.
            var column = dgvTemp.Columns[0] as DataGridViewCheckBoxColumn;
            if (column != null)
            {
                // An empty value hides the column's header text behind the checkbox.
                column.HeaderCell = cell; column.HeaderCell.Value = string.Empty;
            }
        }

        /// <summary>
        /// 复选框选中状态改变事件方法
        /// </summary>
        private void Cell_OnCheckBoxClicked(object sender, DataGridviewCheckboxHeaderEventHander e)
        {
            // Without clearing the current cell, a cell in edit mode would not take the new value.
            dgvTemp.CurrentCell = null;//将当前的cell（单元格）设置为空，方便遍历的时候可以修改为其他的cell（单元格）
            // Column 0 is bound to Checked, so setting each cell carries the header state into the
            // Checked values that print, message and delete read.
            foreach (DataGridViewRow dr in dgvTemp.Rows)
                dr.Cells[0].Value = e.CheckedState;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching reruns the load handler with the current filter values.
            AdjustMsgFm_Load(null, null);
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Checked is the property bound to the first grid column.
            List<EnVCTempChangeAct> temps = tempGridViewBind.DataSource.Where(item => item.Checked == true).ToList();

            // Unlike delete, an empty selection here shows a message instead of returning
            // silently.
            if (temps.Count == 0)
            {
                ExUI.ShowErrInfo("请先选择更换对象");
                return;
            }

            // The table is built only for printing. Each row is one checked record, taken in the
            // order of the bound list, which is the displayed sort order.
            PrintDataTable print = new PrintDataTable();
            DataTable dt = new DataTable();
            // Column order must match the argument order of Rows.Add below.
            dt.Columns.AddRange(new List<DataColumn> { new DataColumn("序号"), new DataColumn("教师"), new DataColumn("科目"), new DataColumn("班级"), new DataColumn("原位置"), new DataColumn("调后位置"), new DataColumn("生效日期"), new DataColumn("结束日期"), new DataColumn("状态") }.ToArray());

            // The printed 序号 is the grid's sequence number. Gaps appear when unticked rows sit
            // between ticked ones: ticking rows 1 and 3 prints 1 and 3.
            foreach (var item in temps)
                dt.Rows.Add(item.ReSequence, item.TeacherNames, item.SubjectNames, item.SquadNames, item.TimeOldStr, item.TimeNewStr, item.BeginTimeStr, item.EndTimeStr, item.EffectiveStatus);

            print.Print(dt, "变课通知单", false);
        }

        /// <summary>
        /// 发送通知
        /// </summary>
        private void btnSendMsg_Click(object sender, EventArgs e)
        {
            // The selection rule matches print: only rows whose Checked is true.
            List<EnVCTempChangeAct> temps = tempGridViewBind.DataSource.Where(item => item.Checked == true).ToList();

            // This check runs before the empty check. An empty selection yields zero groups and
            // passes here. Grouping is on the formatted date strings, so times with the same text
            // count as one period.
            if (temps.GroupBy(item => item.BeginTimeStr).Count() > 1 || temps.GroupBy(item => item.EndTimeStr).Count() > 1)
            {
                ExUI.ShowErrInfo("请选择同一时间段的变动发送短信");
                return;
            }

            if (temps.Count == 0)
            {
                ExUI.ShowErrInfo("请选择要发送短信的记录");
                return;
            }

            // The form is shown modally, so the grid is not reloaded or changed while messages are
            // composed.
            SendSmsFm fm = new SendSmsFm();
            fm.Temps = temps;
            fm.ShowDialog();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The selection is read from the bound list, so nothing can be deleted before a load.
            if (tempGridViewBind.DataSource == null) return;

            List<EnVCTempChangeAct> temps = tempGridViewBind.DataSource.Where(item => item.Checked == true).ToList();

            // With nothing ticked, this returns without any message or confirmation.
            if (temps.Count == 0) return;

            // The delete runs only when Confirm returns true.
            if (ExUI.Confirm("删除后不可恢复，请谨慎操作！", "提示"))
            {
                // Holds change records to delete, not plain ids. Example: checked row A has TempId
                // 5 and squads {1,2}. Row B has TempId 5 and squads {2,3}, so it shares squad 2
                // and becomes a candidate. Row C has TempId 5 and squads {4}, so it is never
                // considered.
                List<EnVCTempChangeAct> ids = new List<EnVCTempChangeAct>();

                // For each checked row this also gathers unchecked rows with the same TempId that
                // share at least one squad, and then filters them through GetDeleteList. So
                // deleting one row can remove related rows too.
                foreach (EnVCTempChangeAct temp in temps)
                    ids.AddRange(tempGridViewBind.DataSource.Where(item => item.TempId == temp.TempId).ToList().
                        Where(item => item.SquadIds.ContainsAny(temp.SquadIds)).ToList().
                        GetDeleteList(temp));

                // Two checked rows can pull in the same related rows, so duplicates are dropped
                // before the delete call.
                ids = ids.Distinct();
                // The grid is reloaded only when the delete reports success. Otherwise the old
                // rows stay on screen.
                if (VC4WinFmApp.SolutionMng.DeleteTempChangeAct(ids.ToList()).Key)
                    AdjustMsgFm_Load(null, null);
            }
        }

        /// <summary>
        /// 查询变课调课记录可做变课副本
        /// </summary>
        private void AdjustMsgFm_Load(object sender, EventArgs e)
        {
            // The range covers the whole end day: the end date plus one day minus one second gives
            // 23:59:59 on the chosen end date.
            DateTime beginTime = dtpBegin.Value.Date; DateTime endTime = dtpEnd.Value.Date.AddDays(1).AddSeconds(-1);
            // These bounds are static and are assigned before GetTempChangeActs runs. Other code
            // reading them afterwards sees this form's range.
            SolutionDataReaderImpl.BeginTime = beginTime; SolutionDataReaderImpl.EndTime = endTime;
            // Rows with a higher Type come first. The stable sorts below keep that order for rows
            // that share a begin date and a new time.
            var tempChanges = VC4WinFmApp.SolutionMng.GetTempChangeActs().OrderByDescending(item => item.Type);

            // Each entry is a new EnVCTempChangeAct built from a fetched record plus lesson data.
            // These display rows are what the grid binds and what the buttons act on.
            List<EnVCTempChangeAct> temps = new List<EnVCTempChangeAct>();
            // Lesson acts are fetched once and searched per change record by AutoId, so the lookup
            // cost grows with changes times acts.
            var lesstons = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs();
            // Squads and teachers are fetched once and filtered per row by the lesson's id lists.
            var squads = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
            var teachers = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            foreach (EnVCTempChangeAct item in tempChanges)
            {
                // Changes whose ActId matches no lesson act are skipped and never shown.
                var less = lesstons.FirstOrDefault(a => a.AutoId == item.ActId);
                if (less != null)
                {
                    //获取根据时间ID找出课程
                    var lesson = VC4WinFmApp.SolutionEngine.LessonMng.GetLesson(less.LessonId);
                    // ViewLesson supplies the joined subject, squad and teacher names and the
                    // squad id list used by delete's ContainsAny match.
                    ViewLesson view = new ViewLesson(lesson);
                    // Squads and Teachers come from the lesson's own id lists, while SquadIds
                    // comes from the view's value. Act keeps the matched lesson act itself.
                    var temp = new EnVCTempChangeAct()
                    {
                        AutoId = item.AutoId,
                        SubjectNames = view.SubjectNames,
                        SquadNames = view.SquadNames,
                        TeacherNames = view.TeacherNames,
                        TimeOldValue = item.TimeOldValue,
                        TimeNewValue = item.TimeNewValue,
                        ActiveDays = VC4WinFmApp.SolutionEngine.Solution.ActiveDays,
                        SquadIds = view.Value.ExSquadIdList.ToList(),
                        ActId = less.AutoId,
                        BeginTime = item.BeginTime,
                        EndTime = item.EndTime,
                        TempId = item.TempId,
                        Type = item.Type,
                        Squads = squads.Where(iii => lesson.ExSquadIdList.Contains(iii.AutoId)).ToList(),
                        Teachers = teachers.Where(iii => lesson.ExTeacherIdList.Contains(iii.AutoId)).ToList(),
                        Act = less
                    };
                    // For a substitution (代课), the teacher and subject come from the change record
                    // instead of the lesson. The lesson's teacher names are kept in
                    // OldTeacherNames.
                    if (item.Type == TempActType.代课)
                    {
                        var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(item.SubjectId);
                        var teacher = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.GetTeacher(item.TeacherId);
                        temp.TeacherNames = teacher.Name;
                        temp.SubjectNames = subject.Name;
                        // Teachers was just filled from the lesson, so clearing it leaves only the
                        // substitute teacher from the change record.
                        temp.Teachers.Clear();
                        temp.Teachers.Add(teacher);
                        temp.OldTeacherNames = view.TeacherNames;
                    }

                    #region 判断当前状态
                    // Status rules: a temporary change linked to another act is 已设置代课_失效. If the
                    // lesson's current time no longer equals the old time, the date-based status
                    // is used only for a substitution (代课) paired with a temporary one that moves
                    // to the same new slot; anything else is 课表已修改_失效.
                    if (item.Type == TempActType.临时调课 && item.LinkTempAct != null)
                        temp.EffectiveStatus = EffectiveStatus.已设置代课_失效;
                    else if (less.TimeValue != item.TimeOldValue)
                    {
                        //如果临时课表正求改变其上课时间，当在单元格中显示时按如下情况判断状态
                        //1.当临时课表覆盖的周末日期大于今日时，该条变动标记为“生效”，
                        //2.当临时课表覆盖的周末日期小于今日时，该条变动标记为“已过”
                        //3.当临时课表覆盖的周末日期包括今日时，该条变动标记为“调后”
                        var item1 = tempChanges.FirstOrDefault(ii => ii.TempId == item.TempId && item.ActId == ii.ActId && item.AutoId != ii.AutoId);
                        // The pair must share TempId and ActId but have a different AutoId, so a
                        // record is never paired with itself.
                        if (item1 != null && item.Type == TempActType.代课 && item1.Type == TempActType.临时调课 && item1.TimeNewValue == item.TimeNewValue)
                        {
                            // Example with today as the 10th: a change beginning on the 12th is
                            // 未生效. One running from the 8th to the 9th is 过期失效. One running from
                            // the 8th to the 10th is 生效中.
                            if (item.BeginTime.Date > DateTime.Now.Date)
                                temp.EffectiveStatus = EffectiveStatus.未生效;
                            else if (item.EndTime.Date < DateTime.Now.Date)
                                temp.EffectiveStatus = EffectiveStatus.过期失效;
                            else
                                temp.EffectiveStatus = EffectiveStatus.生效中;
                        }
                        else temp.EffectiveStatus = EffectiveStatus.课表已修改_失效;
                    }
                    else
                    {
                        // Dates are compared as calendar days only, so a change that ends today
                        // still shows 生效中 rather than 过期失效.
                        if (item.BeginTime.Date > DateTime.Now.Date)
                            temp.EffectiveStatus = EffectiveStatus.未生效;
                        else if (item.EndTime.Date < DateTime.Now.Date)
                            temp.EffectiveStatus = EffectiveStatus.过期失效;
                        else
                            temp.EffectiveStatus = EffectiveStatus.生效中;
                    }
                    #endregion
                    // Every added row has a status, because each branch above assigns one.
                    temps.Add(temp);
                }
            }

            // Index 0 is the blank teacher inserted in the constructor, meaning no filter.
            // Matching is by substring of TeacherNames, so a name contained in a longer name also
            // matches those rows.
            if (comTeacher.SelectedIndex > 0)
            {
                // The cast guards against an item that is not an EnVCTeacher. In that case the
                // list is left unfiltered.
                var teacher = comTeacher.SelectedItem as EnVCTeacher;
                if (teacher != null)
                    temps = temps.Where(item => $"{item.TeacherNames}".Contains($"{teacher.Name}")).ToList();
            }

            // The filter runs before sorting and numbering, so sequence numbers count only the
            // rows that remain.
            List<EnVCTempChangeAct> result = new List<EnVCTempChangeAct>();
            // Rows are ordered by begin date ascending, then by new time within each date.
            temps.GroupBy(item => item.BeginTime.Date).OrderBy(item => item.Key).ToList().
                ForEach(item => result.AddRange(item.Value.OrderBy(ii => ii.TimeNewValue).ToList()));

            // Sequence numbers are assigned after sorting, so they follow the displayed order.
            tempGridViewBind.Binding(result.ReSequence());

            // The cell under the point 30 px into column 3 and 50 px below row 0 is clicked: Mono has
            // no user32 to move the cursor and send the click, so the grid is focused and that cell
            // made current, as the click does.
            if (temps.Count > 0)
            {
                // With 40 px headers and 40 px rows, row 0's top is at y 40, so y 90 falls in row
                // 1. With a single row the point lies below the rows.
                Point clientSquadTree = new Point(dgvTemp.GetCellDisplayRectangle(3, 0, true).Left + 30, dgvTemp.GetCellDisplayRectangle(3, 0, true).Y + 50);
                // HitTest returns negative indices when the point is outside any cell, which the
                // check below guards against.
                DataGridView.HitTestInfo hit = dgvTemp.HitTest(clientSquadTree.X, clientSquadTree.Y);
                // Focus is given even when no cell is hit, so the grid takes keyboard input after
                // each load.
                dgvTemp.Focus();
                if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0)
                    dgvTemp.CurrentCell = dgvTemp[hit.ColumnIndex, hit.RowIndex];
            }

            if (isLoad)
            {
                dtpBegin.Value = DateTime.Now.Date;
                dtpEnd.MinDate = dtpBegin.Value;
                isLoad = true;
            }

            //卖方，打印按钮禁用
            if (AgencyInfo.IsSeller)
            {
                // This runs after every load, and nothing in this form enables the button again.
                btnPrint.Enabled = false;
            }
        }

        /// <summary>
        /// 计算控件在窗体上的坐标
        /// </summary>
        private Point LocationOnClient(Control c)
        {
            //定义一个新的值为(0,0)的坐标 
            Point loc = new Point(0, 0);
            //用循环求出点 

            for (; c.Parent != null; c = c.Parent)
            {
                // Adds each control's Location up to, but not including, the outermost control.
                // With the designer values, dgvTemp (20,84) inside panel1 (0,30) gives (20,114),
                // plus this form's own offset when it is hosted in a parent.
                loc.Offset(c.Location);
            }

            return loc;
        }

        /// <summary>
        /// 开始时间更改
        /// </summary>
        private void dtpBegin_ValueChanged(object sender, EventArgs e)
        {
            // Setting MinDate above the end picker's current value moves that value up to MinDate.
            dtpEnd.MinDate = dtpBegin.Value;
        }

        /// <summary>
        /// 单元格点击
        /// </summary>
        private void dgvTemp_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void btnPrintSchedule_Click(object sender, EventArgs e)
        {
            // A null result returns silently, and an empty list shows an error. Only a non-empty
            // squad list reaches the schedule engine changes below.
            var squads = EntitySelectors.SelectSquads("请选择要打印的班级", 
                EntityTreeTarget.Export, null, 0);
            // Null returns without a message, while an empty selection shows one.
            if (squads == null) return;
            if (squads.Count == 0)
            {
                ExUI.ShowErrInfo("请选择一个节点");
                return;
            }

            // The adjust flag, edit state and reload must be in place before the preview opens, so
            // the printed timetable includes the changes. The steps after ShowDialog undo this.
            VC4WinFmApp.SolutionEngine.IsAdjust = true;
            // A fresh LessonActIndex replaces the edit schedule before the reload, both here and
            // in the restore steps.
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(false);
            PrintPreviewFm sf = new PrintPreviewFm();
            foreach (var ff in squads)
                sf.Entitys.Add(ff);
            sf.EntityType = TreeTypeEnum.班级;
            // ShowDialog blocks until the preview closes, so the restore steps below run only
            // after printing is done.
            sf.ShowDialog();
            // These three lines mirror the setup above: adjust mode off, a fresh edit index and a
            // reload.
            VC4WinFmApp.SolutionEngine.IsAdjust = false;
            VC4WinFmApp.SolutionEngine.scheduleMngImpl.AtEditSchedule = new LessonActIndex();
            VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(false);
        }

        private void AdjustMsgFm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Dots in the solution name become underscores, so the suggested file name has no
            // extra dots.
            string solNo = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(solNo))
                solNo = solNo.Replace('.', '_');

            // A null or empty path means the dialog was cancelled, and nothing is exported.
            // Example: solution name "Term1.v2" gives the suggested name "Term1_v2_变课记录". A null
            // name gives "_变课记录", because concatenating null yields an empty string.
            string path = ExFileDialog.GetSaveFileName("导出Excel文件", solNo + "_变课记录", VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(path))
            {
                // Every bound row is exported, not only the checked ones.
                IList<EnVCTempChangeAct> tempChangeActList = tempGridViewBind.DataSource;
                ExcelImportExportImpl excelHelper = new ExcelImportExportImpl();
                // rslt.Key reports success, and rslt.Text carries the error text shown on failure.
                var rslt = excelHelper.ExportPlane<EnVCTempChangeAct>(path, tempChangeActList, true);
                if (rslt.Key)
                    ExUI.ShowInfo("导出成功！路径：" + path);
                else
                    ExUI.ShowErrInfo("导出失败！错误：" + rslt.Text);
            }
        }
        #region 设计器生成的方法

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit dispose. A finalizer pass goes
            // straight to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labeltop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvTemp = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.选择 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.班级 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.原位置 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.调后位置 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.生效日期 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.结束日期 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.状态 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comTeacher = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnPrintSchedule = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSendMsg = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExcel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemp)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(880, 30);
            this.labeltop.TabIndex = 20;
            this.labeltop.Text = "变课记录";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvTemp);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20, 10, 20, 10);
            this.panel1.Size = new System.Drawing.Size(880, 457);
            this.panel1.TabIndex = 21;
            // 
            // dgvTemp
            // 
            this.dgvTemp.AllowUserToAddRows = false;
            this.dgvTemp.AllowUserToDeleteRows = false;
            this.dgvTemp.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTemp.BackgroundColor = System.Drawing.Color.White;
            this.dgvTemp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTemp.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvTemp.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemp.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTemp.ColumnHeadersHeight = 40;
            this.dgvTemp.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.选择,
            this.序号,
            this.教师,
            this.科目,
            this.班级,
            this.原位置,
            this.调后位置,
            this.生效日期,
            this.结束日期,
            this.状态});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTemp.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTemp.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvTemp.Location = new System.Drawing.Point(20, 84);
            this.dgvTemp.Name = "dgvTemp";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemp.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvTemp.RowHeadersVisible = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTemp.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvTemp.RowTemplate.Height = 40;
            this.dgvTemp.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTemp.Size = new System.Drawing.Size(840, 363);
            this.dgvTemp.TabIndex = 1;
            this.dgvTemp.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTemp_CellContentClick);
            // 
            // 选择
            // 
            this.选择.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.选择.DataPropertyName = "Checked";
            this.选择.Frozen = true;
            this.选择.HeaderText = "选择";
            this.选择.Name = "选择";
            this.选择.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.选择.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.选择.Width = 50;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.序号.DataPropertyName = "ReSequence";
            this.序号.FillWeight = 10F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            this.序号.Width = 60;
            // 
            // 教师
            // 
            this.教师.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.教师.DataPropertyName = "TeacherNames";
            this.教师.FillWeight = 10F;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 科目
            // 
            this.科目.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.科目.DataPropertyName = "SubjectNames";
            this.科目.FillWeight = 10F;
            this.科目.HeaderText = "科目";
            this.科目.Name = "科目";
            this.科目.ReadOnly = true;
            // 
            // 班级
            // 
            this.班级.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.班级.DataPropertyName = "SquadNames";
            this.班级.FillWeight = 10F;
            this.班级.HeaderText = "班级";
            this.班级.Name = "班级";
            this.班级.ReadOnly = true;
            // 
            // 原位置
            // 
            this.原位置.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.原位置.DataPropertyName = "TimeOldStr";
            this.原位置.FillWeight = 10F;
            this.原位置.HeaderText = "原位置";
            this.原位置.Name = "原位置";
            this.原位置.ReadOnly = true;
            // 
            // 调后位置
            // 
            this.调后位置.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.调后位置.DataPropertyName = "TimeNewStr";
            this.调后位置.FillWeight = 10F;
            this.调后位置.HeaderText = "调后位置";
            this.调后位置.Name = "调后位置";
            this.调后位置.ReadOnly = true;
            // 
            // 生效日期
            // 
            this.生效日期.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.生效日期.DataPropertyName = "BeginTimeStr";
            this.生效日期.FillWeight = 10F;
            this.生效日期.HeaderText = "生效日期";
            this.生效日期.Name = "生效日期";
            this.生效日期.ReadOnly = true;
            // 
            // 结束日期
            // 
            this.结束日期.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.结束日期.DataPropertyName = "EndTimeStr";
            this.结束日期.FillWeight = 10F;
            this.结束日期.HeaderText = "结束日期";
            this.结束日期.Name = "结束日期";
            this.结束日期.ReadOnly = true;
            // 
            // 状态
            // 
            this.状态.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.状态.DataPropertyName = "EffectiveStatus";
            this.状态.FillWeight = 10F;
            this.状态.HeaderText = "状态";
            this.状态.Name = "状态";
            this.状态.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExcel);
            this.panel2.Controls.Add(this.comTeacher);
            this.panel2.Controls.Add(this.btnSearch);
            this.panel2.Controls.Add(this.btnPrintSchedule);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Controls.Add(this.btnSendMsg);
            this.panel2.Controls.Add(this.btnPrint);
            this.panel2.Controls.Add(this.dtpEnd);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.dtpBegin);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(20, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(840, 74);
            this.panel2.TabIndex = 0;
            // 
            // comTeacher
            // 
            this.comTeacher.FormattingEnabled = true;
            this.comTeacher.Location = new System.Drawing.Point(47, 6);
            this.comTeacher.Margin = new System.Windows.Forms.Padding(2);
            this.comTeacher.Name = "comTeacher";
            this.comTeacher.Size = new System.Drawing.Size(112, 20);
            this.comTeacher.TabIndex = 7;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(604, 2);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(62, 23);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "搜索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnPrintSchedule
            // 
            this.btnPrintSchedule.Location = new System.Drawing.Point(383, 38);
            this.btnPrintSchedule.Name = "btnPrintSchedule";
            this.btnPrintSchedule.Size = new System.Drawing.Size(101, 23);
            this.btnPrintSchedule.TabIndex = 6;
            this.btnPrintSchedule.Text = "打印班级课程表";
            this.btnPrintSchedule.UseVisualStyleBackColor = true;
            this.btnPrintSchedule.Click += new System.EventHandler(this.btnPrintSchedule_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(260, 38);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(101, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSendMsg
            // 
            this.btnSendMsg.Location = new System.Drawing.Point(133, 38);
            this.btnSendMsg.Name = "btnSendMsg";
            this.btnSendMsg.Size = new System.Drawing.Size(101, 23);
            this.btnSendMsg.TabIndex = 6;
            this.btnSendMsg.Text = "发送短信通知";
            this.btnSendMsg.UseVisualStyleBackColor = true;
            this.btnSendMsg.Click += new System.EventHandler(this.btnSendMsg_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(9, 38);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(101, 23);
            this.btnPrint.TabIndex = 6;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy年 MM月 dd日";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(429, 2);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(172, 21);
            this.dtpEnd.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(407, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "至";
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy年 MM月 dd日";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(232, 2);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(171, 21);
            this.dtpBegin.TabIndex = 4;
            this.dtpBegin.ValueChanged += new System.EventHandler(this.dtpBegin_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "教师：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(172, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "生效日期";
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(510, 38);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(101, 23);
            this.btnExcel.TabIndex = 8;
            this.btnExcel.Text = "导出Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // AdjustMsgFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(880, 487);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Name = "AdjustMsgFm";
            this.Text = "变课记录";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdjustMsgFm_FormClosing);
            this.Load += new System.EventHandler(this.AdjustMsgFm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemp)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label labeltop;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Column order matters to the code. Index 0 is the Checked checkbox column used by the
		/// header cell and the select-all handler, and index 3 is the 科目 column used to place the
		/// focus point after loading.
		/// </summary>
		private ExDataGridView dgvTemp;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnPrint;
		/// <summary>
		/// Shows dates only. The load handler still uses only the Date part and extends it to the
		/// end of that day.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpEnd;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Its ValueChanged handler keeps dtpEnd.MinDate equal to this value, so the end date
		/// cannot be picked before the begin date.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dtpBegin;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnSendMsg;
		private System.Windows.Forms.Button btnSearch;
		/// <summary>
		/// Item 0 is the blank teacher inserted in the constructor. Selecting it means no teacher
		/// filter.
		/// </summary>
		private System.Windows.Forms.ComboBox comTeacher;
		private System.Windows.Forms.Label label2;
        /// <summary>
        /// Bound to Checked and frozen at 50 px, so it stays visible when the grid scrolls
        /// sideways.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn 选择;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 教师;
        private System.Windows.Forms.DataGridViewTextBoxColumn 科目;
        private System.Windows.Forms.DataGridViewTextBoxColumn 班级;
        private System.Windows.Forms.DataGridViewTextBoxColumn 原位置;
        private System.Windows.Forms.DataGridViewTextBoxColumn 调后位置;
        private System.Windows.Forms.DataGridViewTextBoxColumn 生效日期;
        private System.Windows.Forms.DataGridViewTextBoxColumn 结束日期;
        private System.Windows.Forms.DataGridViewTextBoxColumn 状态;
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnPrintSchedule;
        private System.Windows.Forms.Button btnExcel;
    }

	#endregion
}
