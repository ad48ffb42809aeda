/*
 * Builds a per-teacher lesson count for the chosen date range and shows it in the grid, with
 * per-date exclusions the user can add. ReStatistics turns the solution's weekly lesson acts into
 * one list of acts per calendar date, applies temporary moves and the exclusions, marks
 * substitutions, applies custom acts, then totals each teacher's entries by period group and
 * weight and binds one summed row per teacher through LoadStyle. Excluded dates live in noTime,
 * and each gets a row in tableExclude built by AddNoTime, whose checkboxes ReStatistics reads back
 * on every run. The Load handler must run first: it creates the grid binding, solution and
 * sectionNum, which the other handlers use. Column widths in tableExclude are rebuilt by the timer
 * once resizing has settled.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Common;
using Data.Exam;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.ExcelImportExport.ByAspose;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;

namespace View.ClientUI.New.Statistics
{
    public partial class TeacherLsnCountFm : Form
    {
        /// <summary>
        /// Grid binding created in the Load handler; its DataSource is the bound row list that
        /// sorting, search, export and print read, so handlers that touch it need Load to have run.
        /// </summary>
        IGridViewBind<VcTeacherLsnCountItem> dataTeacherLessonCount;

        /// <summary>
        /// Snapshot of the current solution taken at load; ReStatistics and AddNoTime read its day
        /// counts and per-group section sizes from here.
        /// </summary>
        VcSolution solution;
        /// <summary>
        /// Total number of sections over all five groups; it sets the exclusion table's column
        /// count and is the count of ticked boxes that means the whole day.
        /// </summary>
        int sectionNum;
        /// <summary>
        /// Excluded dates keyed by date only (time part stripped), so each date has at most one row
        /// and one model.
        /// </summary>
        Dictionary<DateTime, NoTimeModel> noTime = new Dictionary<DateTime, NoTimeModel>();
        /// <summary>
        /// Table width when column styles were last rebuilt; the resize handler ignores events that
        /// leave it unchanged.
        /// </summary>
        int lastWidth;
        /// <summary>
        /// Time of the last width change; the timer waits for it to age before rebuilding columns.
        /// </summary>
        DateTime lastReSize = DateTime.Now;
        /// <summary>
        /// False while column styles need rebuilding after a resize; the timer sets it back to
        /// true.
        /// </summary>
        bool isLoad;

        public TeacherLsnCountFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The link colours are the sort state: whichever link is blue picks the order in
        /// LoadStyle, so setting colours first and then re-sorting the bound rows needs no new
        /// count.
        /// </summary>
        private void linkGroup_Click(object sender, EventArgs e)
        {
            linkGroup.LinkColor = Color.Blue;
            linkSubject.LinkColor = Color.Black;
            LoadStyle(dataTeacherLessonCount.DataSource.ToList());
        }

        private void linkSubject_Click(object sender, EventArgs e)
        {
            linkGroup.LinkColor = Color.Black;
            linkSubject.LinkColor = Color.Blue;
            LoadStyle(dataTeacherLessonCount.DataSource.ToList());
        }

        private void btnStatistics_Click(object sender, EventArgs e)
        {
            ReStatistics();
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Only the date part is used, matching the keys of noTime and dayActs.
            var time = dtpExclude.Value.Date;
            if (noTime.ContainsKey(time))
            {
                "此日期已有设置".ShowErrInfo();
                return;
            }

            // Both ends are inclusive, so the first and last day of the range can be excluded.
            if (time < dtpBegin.Value.Date || time > dtpEnd.Value.Date)
            {
                "时间不在时间范围内".ShowErrInfo();
                return;
            }

            NoTimeModel noTimeModel = new NoTimeModel { Time = time };
            noTime[time] = noTimeModel;
            // Rows are zero-based here; AddNoTime shifts by one to step over the header row.
            AddNoTime(noTimeModel, noTime.Count - 1);

            // The row count must grow for the new date before the statistics are recomputed.
            LoadDefaultTable();
            ReStatistics();
        }

        private void LinkDelete_Click(object sender, EventArgs e)
        {
            // Tag holds the excluded date set by AddNoTime, which is also its key in noTime.
            LinkLabel lb = sender as LinkLabel;
            var time = (DateTime)lb.Tag;
            if (noTime.ContainsKey(time))
            {
                noTime.Remove(time);
                // Every row is rebuilt, because removing one date would otherwise leave a gap in
                // the table's row indices.
                LoadNoTime();
                ReStatistics();
            }
        }

        private void LinkSetting_Click(object sender, EventArgs e)
        {
            LinkLabel lb = sender as LinkLabel;
            var time = (DateTime)lb.Tag;
            if (noTime.ContainsKey(time))
            {
                var noTimeModel = noTime[time];
                var all = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();
                List<EnVCSquad> items = all.ToList();
                // When classes are already chosen for this date, only those classes are offered to
                // the selector.
                if (noTimeModel.SquadIds != null && noTimeModel.SquadIds.Count > 0)
                    items = items.Where(item => noTimeModel.SquadIds.Contains(item.AutoId)).ToList();

                var selected = EntitySelectors.SelectSquads($@"全部{VC4WinFmApp.TagInfo.GetTagName(5)} 排除", EntityTreeTarget.ScheduleList, items, 0);
                if (selected != null)
                {
                    // Choosing every class is stored as an empty list, which ReStatistics treats
                    // as no class filter.
                    if (selected.Count() == all.Count())
                        noTimeModel.SquadIds.Clear();
                    else
                        noTimeModel.SquadIds = selected.Select(s => s.AutoId).ToList();

                    ReStatistics();
                }
            }
        }

        private void LoadNoTime()
        {
            var count = tableExclude.Controls.Count;

            // The first three controls are the header labels; each pass removes the control now at
            // position 3 until only the headers remain.
            for (var i = 3; i < count; i++)
                tableExclude.Controls.RemoveAt(3);

            var index = 0;
            // Rows follow the dictionary's enumeration order, with indices packed from zero.
            foreach (var item in noTime)
                AddNoTime(item.Value, index++);
            LoadDefaultTable();
        }

        private void AddNoTime(NoTimeModel noTime, int index)
        {
            var time = noTime.Time;
            // Row 0 is the header, so date rows start at row 1.
            index++;

            Label label = new Label();
            label.Text = noTime.Time.ToString("M/dd");
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;

            label.AutoSize = true;
            tableExclude.Controls.Add(label, 0, index);
            noTime.CheckBoxs.Clear();
            var sectionIndex = 1;
            // Five section groups; each group's size comes from SectionSizeArr and gives one
            // checkbox per section.
            for (int i = 0; i < 5; i++)
            {
                var sectionN = solution.SectionSizeArr[i];
                for (var j = 1; j <= sectionN; j++)
                {
                    // Section code is group times ten plus the section's number in the group; the
                    // second section of group 1 is 12, the form ReStatistics compares with the
                    // last two digits of TimeValue.
                    var section = 10 * i + j;
                    var sectionName = VC4WinFmApp.SolutionMng.GetClassTimeName(i, j);
                    CheckBox cb = new CheckBox();
                    // An empty TimeValues means the whole day is excluded, so a new row starts
                    // with every box ticked.
                    if (noTime.TimeValues.Count == 0 || noTime.TimeValues.Contains(section))
                        cb.Checked = true;
                    // The handler is attached after Checked is set, so building the row does not
                    // start a recomputation per box.
                    cb.CheckedChanged += Check_CheckedChanged;
                    cb.Text = sectionName.Name;
                    cb.Font = new Font("宋体", 8);
                    // Tag carries the section code that ReStatistics collects into TimeValues.
                    cb.Tag = section;
                    tableExclude.Controls.Add(cb, sectionIndex++, index);
                    // These boxes are read back in ReStatistics to rebuild TimeValues, so they
                    // must stay in this list for the lifetime of the row; a rebuilt row replaces them.
                    noTime.CheckBoxs.Add(cb);
                }
            }

            var paneEdit = new Panel { Dock = DockStyle.Fill };
            var linkSetting = new LinkLabel()
            {
                Text = "设置班级",
                Location = new Point(5, 5),
                Tag = time,
                Size = new Size(60, 25)
            };
            linkSetting.Click += LinkSetting_Click;
            paneEdit.Controls.Add(linkSetting);
            var linkDelete = new LinkLabel()
            {
                Text = "删除",
                Location = new Point(70, 5),
                Tag = time,
                Size = new Size(30, 25)
            };
            linkDelete.Click += LinkDelete_Click;
            paneEdit.Controls.Add(linkDelete);
            // The edit panel goes in the last column, after the sectionNum checkbox columns and
            // the date column.
            tableExclude.Controls.Add(paneEdit, sectionNum + 1, index);
        }

        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            ReStatistics();
        }

        private void LoadDefaultTable()
        {
            try
            {
                // One header row, one row per excluded date, plus one spare row; all rows are a
                // fixed 25 pixels.
                tableExclude.RowCount = noTime.Count + 2;
                // For example, two excluded dates give 4 rows and a height of 4 × 25 + 20 = 120.
                tableExclude.Height = tableExclude.RowCount * 25 + 20;

                tableExclude.RowStyles.Clear();
                for (var i = 0; i < tableExclude.RowCount; i++)
                {
                    var rs = new RowStyle();
                    rs.SizeType = System.Windows.Forms.SizeType.Absolute;
                    rs.Height = 25F;
                    tableExclude.RowStyles.Add(rs);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btnWeight_Click(object sender, EventArgs e)
        {
            SettingWeightFm weightFm = new SettingWeightFm();
            // The dialog is published on VCClientAppCommon while it is open; counts are rebuilt
            // only when it closes with OK.
            VCClientAppCommon.WeightFm = weightFm;

            if (weightFm.ShowDialog() == DialogResult.OK)
                ReStatistics();
        }

        /// <summary>
        /// Returns a copy of every lesson act with its Lesson attached. Acts that have a temporary
        /// move overlapping the range get the new slot on their copy, so the engine's shared acts
        /// keep their times.
        /// </summary>
        private IList<EnVCLessonAct> GetOneWeekActsWithTemp(DateTime min, DateTime max)
        {
            IList<EnVCLessonAct> acts = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonActs().Select(item => item.Clone()).ToList();
            foreach (var act in acts)
                act.Lesson = VC4WinFmApp.SolutionEngine.LessonMng.GetLesson(act.LessonId);

            // Both date comparisons are strict, and only moves of type 临时调课 are taken.
            var tempMoves = VC4WinFmApp.SolutionMng.GetTempChangeActs().Where(item => item.EndTime.Date > min && item.BeginTime.Date < max && item.Type == TempActType.临时调课);
            foreach (var tempAct in tempMoves)
            {
                var act = acts.FirstOrDefault(item => item.AutoId == tempAct.ActId);
                // If several moves name the same act, the last one enumerated sets its slot; moves
                // for acts not in the list are ignored.
                if (act != null) act.TimeValue = (int)tempAct.TimeNewValue;
            }

            return acts;
        }

        private void ReStatistics()
        {
            // The range is also written to static fields on SolutionDataReaderImpl before any
            // counting.
            SolutionDataReaderImpl.BeginTime = dtpBegin.Value;
            SolutionDataReaderImpl.EndTime = dtpEnd.Value;

            IList<EnVCLessonAct> dblActs = null;

            // Length of one schedule cycle in days; TimeValue / 100 is the day index within this
            // cycle.
            int weekDays = solution.ActiveDayCount + solution.HolidayCount;

            // Monday maps to 1 and Sunday to 7, so 1 means the range starts on the cycle's first
            // day.
            int dayOfWeek = dtpBegin.Value.Date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dtpBegin.Value.Date.DayOfWeek;

            // Inclusive day count; the same date at both ends gives 1.
            int days = (dtpEnd.Value.Date - dtpBegin.Value.Date).Days + 1;

            // The number of whole cycles after the partial first week, which runs from the start
            // weekday to the end of the cycle. For example, a start on Wednesday (3) with 7-day
            // cycles and a 12-day range gives (12 - 5) / 7 = 1.
            int actWeeks = (days - (dayOfWeek == 1 ? 0 : Math.Max(0, weekDays - dayOfWeek + 1))) / weekDays;

            // Days not covered by whole cycles, split between the partial first week and a partial
            // last week.
            int surplusDay = days - actWeeks * weekDays;
            List<int> minDays = new List<int>();
            int c = 0;
            // Day indices for the partial first week, from the start weekday to the cycle end,
            // capped at surplusDay; a Wednesday start with 7-day cycles gives indices 2 to 6.
            if (dayOfWeek != 1)
            {
                for (int i = dayOfWeek; i <= weekDays; i++)
                {
                    if (c++ >= surplusDay)
                        break;
                    minDays.Add(i - 1);
                }
            }
            minDays = minDays.OrderBy(i => i).ToList();

            // The remaining surplus days form the partial last week, starting again from day index
            // 0; a Monday start over 10 days gives indices 0, 1 and 2.
            var eightDays = new List<int>();
            for (var i = 0; i < surplusDay - minDays.Count; i++)
                eightDays.Add(i);

            // Each calendar date in the range gets its own list of act copies.
            Dictionary<DateTime, List<EnVCLessonAct>> dayActs = new Dictionary<DateTime, List<EnVCLessonAct>>();
            var now = dtpBegin.Value.Date;

            // The window spans the cycle holding the start date; a Wednesday start with five
            // leading days runs from two days before the start to five days after it.
            dblActs = GetOneWeekActsWithTemp(now.AddDays(minDays.Count - weekDays), now.AddDays(minDays.Count));
            for (var i = 0; i < minDays.Count; i++)
            {
                // Each date takes fresh clones, so removing or changing acts for one date cannot
                // touch another date that shares the same act.
                dayActs[now] = dblActs.Where(ts => ts.TimeValue / 100 == minDays[i]).Select(item => item.Clone()).ToList();
                now = now.AddDays(1);
            }

            for (var i = 0; i < actWeeks; i++)
            {
                // A new list is fetched per cycle so that temporary moves are matched against that
                // cycle's dates.
                dblActs = GetOneWeekActsWithTemp(now, now.AddDays(weekDays));
                for (var j = 0; j < weekDays; j++, now = now.AddDays(1))
                    dayActs[now] = dblActs.Where(ts => ts.TimeValue / 100 == j).Select(item => item.Clone()).ToList();
            }
            // The partial last week starts at the date after the whole cycles; the list is fetched
            // even when no days remain.
            dblActs = GetOneWeekActsWithTemp(now, now.AddDays(weekDays));
            for (var i = 0; i < eightDays.Count; i++)
            {
                dayActs[now] = dblActs.Where(ts => ts.TimeValue / 100 == eightDays[i]).Select(item => item.Clone()).ToList();
                now = now.AddDays(1);
            }

            foreach (var item in noTime)
            {
                var day = item.Key;
                var no = item.Value;
                // TimeValues is rebuilt from the row's checkboxes each run, which is why AddNoTime
                // keeps them in CheckBoxs.
                no.TimeValues = no.CheckBoxs.Where(cb => cb.Checked).Select(cb => (int)cb.Tag).ToList();
                // All boxes ticked is stored as empty, the whole-day form.
                if (no.TimeValues.Count == sectionNum)
                    no.TimeValues.Clear();

                // With no class filter and no period filter, the whole date is dropped from the
                // count.
                if (no.SquadIds.Count == 0 && no.TimeValues.Count == 0)
                {
                    dayActs.Remove(item.Key);
                    continue;
                }

                // Dates outside the range are kept in noTime but have nothing to filter.
                if (!dayActs.ContainsKey(day))
                    continue;

                if (no.SquadIds.Count != 0)
                {
                    // Acts are removed only for the chosen classes, and only in the ticked periods
                    // unless none are ticked.
                    var ls = dayActs[day].Where(a => no.SquadIds.Contains(a.Lesson.Squad1Id) && (no.TimeValues.Count == 0 || no.TimeValues.Contains(a.TimeValue % 100))).ToList();
                    foreach (var l in ls)
                        dayActs[day].Remove(l);
                }
                else if (no.TimeValues.Count != 0)
                {
                    // With no classes chosen, the ticked boxes mark the periods to remove for every
                    // class. Their codes are compared with the last two digits of TimeValue.
                    var nos = dayActs[day].Where(a => no.TimeValues.Contains(a.TimeValue % 100)).ToList();
                    foreach (var l in nos)
                        dayActs[day].Remove(l);
                }
            }

            // Substitutions overlapping the range, checked inclusively; the query is re-run each
            // time it is enumerated below.
            var changes = VC4WinFmApp.SolutionMng.GetTempChangeActs().Where(IsSubstituteInRange);
            if (changes.Count() != 0)
            {
                var ids = changes.Select(item => item.ActId).ToList();
                // Only dates whose acts include at least one substituted act are visited.
                var ds = dayActs.Where(item => item.Value.Any(cc => ids.Contains(cc.AutoId))).ToList();
                foreach (var ti in ds)
                {
                    // Each substitution applies only to dates within its own inclusive begin and
                    // end dates.
                    foreach (var temp in changes.Where(item => item.BeginTime.Date <= ti.Key && item.EndTime.Date >= ti.Key))
                    {
                        if (ti.Value.Any(item => item.AutoId == temp.ActId))
                        {
                            var t = ti.Value.FirstOrDefault(item => item.AutoId == temp.ActId);
                            t.IsTemp = true;
                            t.TempType = TempActType.代课;
                            t.OldLesson = t.Lesson;
                            // The act keeps its class but takes the substitute's subject and
                            // teacher; the replaced lesson stays in OldLesson so the original
                            // teacher can still be credited.
                            t.Lesson = new EnVCLesson() { Subject1Id = temp.SubjectId, Teacher1Id = temp.TeacherId, Squad1Id = t.Lesson.Squad1Id };
                        }
                    }
                }
            }
            // All dates are flattened into one list; an act appears once for each date it falls
            // on.
            List<EnVCLessonAct> acts = dayActs.SelectAny(item => item.Value).ToList();
            var customs = VC4WinFmApp.SolutionEngine.BizLogic.SolutionMng.GetCustomActs(solution.AutoId);
            foreach (var custom in customs)
            {
                // Matching by act id catches that act's copies on every date in the range.
                var cs = acts.Where(item => item.AutoId == custom.ActId);
                if (cs.Count() > 0)
                {
                    var lesson = cs.First().Lesson.Clone();
                    // One shared copy with id 0 replaces the lesson on all matching copies,
                    // leaving the engine's lesson unchanged.
                    lesson.AutoId = 0;
                    lesson.ExTeacherIdList = custom.ExTeacherIdList;
                    lesson.Classroom1Id = custom.Classroom1Id;

                    foreach (var a in cs)
                        a.Lesson = lesson;
                }
            }

            Dictionary<long, IList<TempLesson>> result = new Dictionary<long, IList<TempLesson>>();
            // Every teacher named by any remaining lesson gets one list of entries.
            var ids1 = acts.SelectAny(item => item.Lesson.ExTeacherIdList).Distinct().ToList();
            foreach (var item in ids1)
            {
                // LessonDbl counts a double act as 2 and a single as 1, halved when the lesson
                // does not run every week, so a single act in an alternate-week lesson counts 0.5.
                // Section is the group digit of the slot code: slot 213 gives group 1.
                result[item] = acts.Where(le => le.Lesson.ExTeacherIdList.Contains(item)).Select(a => new TempLesson
                {
                    IsSubstitute = a.TempType == TempActType.代课,
                    Section = (a.TimeValue % 100) / 10,
                    TimeValue = a.TimeValue,
                    SquadId = a.Lesson.ExSquadIdList.FirstOrDefault(ii => ii > 0),
                    SubjectId = a.Lesson.ExSubjectIdList.FirstOrDefault(ii => ii > 0),
                    TeacherId = item,
                    LessonDbl = a.Lesson.OddEvenWeek != CalnoVia.MINEREX.Model.TimeOddEven.EveryWeek ? (a.IsDblAct ? 2 : 1) * 0.5f : (a.IsDblAct ? 2 : 1)
                }).ToList();

                // Entries for lessons the teacher lost to a substitute; their subject and class
                // come from the current lesson on the act, not from OldLesson.
                var ts = acts.Where(le => le.OldLesson != null && le.OldLesson.ExTeacherIdList.Contains(item)).Select(a => new TempLesson
                {
                    IsSubstituted = true,
                    Section = (a.TimeValue % 100) / 10,
                    TimeValue = a.TimeValue,
                    SquadId = a.Lesson.ExSquadIdList.FirstOrDefault(ii => ii > 0),
                    SubjectId = a.Lesson.ExSubjectIdList.FirstOrDefault(ii => ii > 0),
                    TeacherId = item,
                    LessonDbl = a.Lesson.OddEvenWeek != CalnoVia.MINEREX.Model.TimeOddEven.EveryWeek ? (a.IsDblAct ? 2 : 1) * 0.5f : (a.IsDblAct ? 2 : 1)
                }).ToList();
                foreach (var t in ts)
                    result[item].Add(t);
            }

            var map = VC4WinFmApp.SolutionMng.GetAllWeightWithEntity();
            List<VcTeacherLsnCountItem> results = new List<VcTeacherLsnCountItem>();
            // Every teacher's group names are rebuilt from group rules on each run.
            var ytList = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
            var rules = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher)).ToList();
            foreach (var teacher in ytList)
            {
                // Cleared first so names from an earlier run are not appended again.
                teacher.GroupNames = null;
                foreach (var rule in rules)
                {
                    var rlnEx = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(rule.AutoId);
                    if (rlnEx.Members.Count(item => item.EntityId == teacher.AutoId) > 0)
                        teacher.GroupNames += "," + rule.Name;
                }

                // Names are joined with commas; a teacher in no group gets an empty string.
                teacher.GroupNames = teacher.GroupNames == null ? "" : teacher.GroupNames.Trim(',');
            }

            foreach (var item in result)
            {
                // Throws when a teacher id from the acts is not in the listed teachers.
                var teacher = ytList.First(t => t.AutoId == item.Key);
                IList<TempLesson> lessons = item.Value;
                // Entries are grouped by subject, so one teacher gets one partial row per subject
                // before the rows are summed.
                Dictionary<long, IList<TempLesson>> ft1 = lessons.GroupBy(a => a.SubjectId);
                List<VcTeacherLsnCountItem> gg = new List<VcTeacherLsnCountItem>();
                foreach (var subjectid in ft1)
                {
                    var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(subjectid.Key);
                    // ss1 holds regular entries and ss2 substituted ones; substitute entries are
                    // not added to the period columns here.
                    Dictionary<int, IList<TempLesson>> ss1 = subjectid.Value.Where(a => !a.IsSubstituted && !a.IsSubstitute).GroupBy(it => it.Section);
                    Dictionary<int, IList<TempLesson>> ss2 = subjectid.Value.Where(a => a.IsSubstituted).GroupBy(it => it.Section);

                    // Missing groups get empty lists so the sums below can index groups 0 to 4
                    // without checks.
                    for (int i = 0; i < 5; i++)
                    {
                        if (!ss1.ContainsKey(i))
                            ss1[i] = new List<TempLesson>();
                        if (!ss2.ContainsKey(i))
                            ss2[i] = new List<TempLesson>();
                    }
                    // Group 0 feeds MorningCount, 2 NoonCount, 4 NightCount, and 1 and 3
                    // CommonCount. With 8 regular, 2 substituted and 3 substitute entries, each
                    // counting 1, the period columns total 10, LessonCount is 13 − 2 = 11 and
                    // DaiKeCount is 3 − 2 = 1.
                    var t = new VcTeacherLsnCountItem
                    {
                        Teacher = teacher,
                        SubjectName = subject.Name,
                        MorningCount = ss1[0].Sum(ee => ee.LessonDbl) + ss2[0].Sum(ee => ee.LessonDbl),
                        NoonCount = ss1[2].Sum(ee => ee.LessonDbl) + ss2[2].Sum(ee => ee.LessonDbl),
                        NightCount = ss1[4].Sum(ee => ee.LessonDbl) + ss2[4].Sum(ee => ee.LessonDbl),
                        CommonCount = ss1[1].Sum(ee => ee.LessonDbl) + ss1[3].Sum(ee => ee.LessonDbl) + ss2[1].Sum(ee => ee.LessonDbl) + ss2[3].Sum(ee => ee.LessonDbl),
                        LessonCount = subjectid.Value.Sum(ee => ee.LessonDbl) - subjectid.Value.Where(ee => ee.IsSubstituted).Sum(ee => ee.LessonDbl),
                        DaiKeCount = subjectid.Value.Where(ee => ee.IsSubstitute).Sum(ee => ee.LessonDbl) - subjectid.Value.Where(ee => ee.IsSubstituted).Sum(ee => ee.LessonDbl)
                    };

                    // Weight covers regular and substitute entries, each LessonDbl times its
                    // teacher, subject and class weights; 2 × 1.2 × 1.0 × 1.5 = 3.6.
                    double weight = 0;
                    foreach (var act in subjectid.Value.Where(tt => !tt.IsSubstituted))
                    {
                        // First throws if any of the three weight tables lacks the entity.
                        var teacherWeight = map[EntityType.教师].First(w => w.EntityId == act.TeacherId);
                        var subjectWeight = map[EntityType.学科].First(w => w.EntityId == act.SubjectId);
                        var sqaudWeight = map[EntityType.班级].First(w => w.EntityId == act.SquadId);

                        weight += act.LessonDbl * teacherWeight.Weight * subjectWeight.Weight * sqaudWeight.Weight;
                    }
                    t.Weight = weight;

                    gg.Add(t);
                }
                // The per-subject rows are summed into one row per teacher, with subject names
                // comma-joined.
                results.Add(new VcTeacherLsnCountItem
                {
                    Teacher = teacher,
                    SubjectName = string.Join(",", gg.Select(ii => ii.SubjectName).ToArray()),
                    MorningCount = gg.Sum(ii => ii.MorningCount),
                    NoonCount = gg.Sum(ii => ii.NoonCount),
                    NightCount = gg.Sum(ii => ii.NightCount),
                    CommonCount = gg.Sum(ii => ii.CommonCount),
                    LessonCount = gg.Sum(ii => ii.LessonCount),
                    DaiKeCount = gg.Sum(ii => ii.DaiKeCount),
                    Weight = gg.Sum(ii => ii.Weight)
                });
            }
            // Binding happens only through LoadStyle, so results always show in the current sort
            // order.
            LoadStyle(results);
        }

        void LoadStyle(List<VcTeacherLsnCountItem> result)
        {
            // Sort keys are strings, so teacher ids are compared as text; group order is
            // descending.
            if (linkSubject.LinkColor == Color.Blue)
                result = result.OrderBy(item => item.SubjectName + "_" + item.Teacher.AutoId).ToList();
            else
                result = result.OrderByDescending(item => item.TeacherGroup + "_" + item.Teacher.AutoId + "_" + item.SubjectName).ToList();

            dataTeacherLessonCount.Binding(result.ReSequence());
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Dots in the solution name become underscores, and the file name ends with the month
            // and day.
            string name = VC4WinFmApp.SolutionEngine.Solution.Name;
            if (!string.IsNullOrEmpty(name)) name = name.Replace('.', '_');
            var saveName = ExFileDialog.GetSaveFileName("导出数据", name + DateTime.Now.ToString("MMdd") + ".xls", VC4WinFmApp.Path_ScheduleOutput);
            if (!string.IsNullOrEmpty(saveName))
            {
                var t1 = dataTeacherLessonCount.DataSource;
                ExcelImportExportImpl importExport = new ExcelImportExportImpl();
                // Exports the bound list in its current order; Key reports success and Text
                // carries the failure message.
                var t2 = importExport.ExportPlane<VcTeacherLsnCountItem>(saveName, t1, true);
                if (t2.Key)
                {
                    ("成功导出文件到：" + saveName).ShowInfo();
                }
                else
                {
                    ("导出失败：" + t2.Text).ShowErrInfo();
                }
            }
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintDataTable print = new PrintDataTable();
            DataTable dataTable = new DataTable();
            // Column names and order match the grid headers, so the printed table mirrors the
            // grid.
            dataTable.Columns.AddRange(new List<DataColumn>() {
                new DataColumn("序号"),
                new DataColumn("教师"),
                new DataColumn("学科组"),
                new DataColumn("授课科目"),
                new DataColumn("正课节数"),
                new DataColumn("代课节数"),
                new DataColumn("午读节数"),
                new DataColumn("早自习节数"),
                new DataColumn("晚自习节数"),
                new DataColumn("周课时总数"),
                new DataColumn("加权数")
            }.ToArray());
            foreach (var item in dataTeacherLessonCount.DataSource)
            {
                // Values are added in the same order as the columns above.
                dataTable.Rows.Add(item.ReSequence, item.TeacherName, item.TeacherGroup, item.SubjectName, item.CommonCount, item.DaiKeCount, item.NoonCount, item.MorningCount, item.NightCount, item.LessonCount, item.Weight);
            }
            print.Print(dataTable, "高中教师周课时统计", true);
        }

        private void TeacherLsnCountFm_Load(object sender, EventArgs e)
        {
            // Created before ReStatistics runs below, because LoadStyle binds through it.
            dataTeacherLessonCount = new GridViewBind<VcTeacherLsnCountItem>(dgvTeacherLessonCount, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

            // Days back to Monday, with Sunday counted as 6; on a Thursday it is 3.
            int dayOfWeek = (int)DateTime.Now.DayOfWeek - 1;
            dayOfWeek = dayOfWeek < 0 ? 6 : dayOfWeek;
            var now = DateTime.Now.Date.AddDays(0 - dayOfWeek);
            // The default range is Monday through ActiveDays − 1 days later; 5 active days end it
            // on Friday.
            var max = now.AddDays(VC4WinFmApp.SolutionEngine.Solution.ActiveDays - 1);

            dtpBegin.Value = now;
            dtpEnd.Value = max;

            // Must be set before ReStatistics or AddNoTime, which read the solution's day and
            // section counts.
            solution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            sectionNum = solution.SectionSizeSum;
            // One date column, one column per section and one operation column.
            tableExclude.ColumnCount = sectionNum + 2;
            tableExclude.SetColumnSpan(labelNoE, sectionNum);
            // Removing and adding back moves the operation header to the last column; there are no
            // date rows yet, so the headers stay the first three controls that LoadNoTime keeps.
            tableExclude.Controls.Remove(labDo);
            tableExclude.Controls.Add(labDo, sectionNum + 1, 0);

            timer1.Start();
            ReStatistics();
        }

        private void tableExclude_Resize(object sender, EventArgs e)
        {
            // Height-only changes leave the column layout as it is.
            if (tableExclude.Width == lastWidth) return;

            isLoad = false;
            lastReSize = DateTime.Now;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Acts once the Milliseconds part of the time since the last width change exceeds 300,
            // and rebuilds only once per change.
            if ((DateTime.Now - lastReSize).Milliseconds > 300)
            {
                if (!isLoad)
                {
                    lastWidth = tableExclude.Width;
                    tableExclude.ColumnStyles.Clear();
                    tableExclude.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Absolute, Width = 80 });
                    for (var i = 0; i < sectionNum; i++)
                    {
                        // Sections share what is left after the fixed columns, at least 50 pixels
                        // each; width 1180 with 10 sections gives (1180 − 210) / 10 = 97.
                        var width = (tableExclude.Width - 210) / sectionNum;
                        tableExclude.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Absolute, Width = width <= 50 ? 50 : width });
                    }
                    tableExclude.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Absolute, Width = 120 });
                    isLoad = true;
                }
            }
        }

        private void linkDesc_Click(object sender, EventArgs e)
        {
            new TeacherLsnCountDesc().ShowDialog();
        }

        private void btnSeach_Click(object sender, EventArgs e)
        {
            var text = txtName.Text;
            if (string.IsNullOrEmpty(text)) return;
            int index = 0;
            // Search starts after the selected row, or from row 0 when nothing is selected.
            VcTeacherLsnCountItem current = dataTeacherLessonCount.CurrentSelect;
            if (current != null) index = dataTeacherLessonCount.DataSource.IndexOf(current);

            // A row matches when the lowercased teacher name contains the typed text or, when a
            // converter is set, IsKnowTheHz accepts it.
            var temcs = dataTeacherLessonCount.DataSource.Where(item => item.TeacherName.ToLower().Contains(text) || (VCClientAppCommon.HzPyConvert != null && VCClientAppCommon.HzPyConvert.IsKnowTheHz(item.TeacherName, text, 1))).ToList();
            if (temcs.Count == 0)
            {
                dataTeacherLessonCount.Current = null;
                return;
            }

            var last = temcs.FindLast(item => true);
            var iii = dataTeacherLessonCount.DataSource.IndexOf(last);

            // Past the last match the search wraps to the top.
            if (iii < index) index = 0;

            // Matches at rows 2, 5 and 9 with row 5 selected pick row 9; with row 9 selected
            // nothing lies beyond, so the first match, row 2, is chosen.
            var head = temcs.FirstOrDefault(item => dataTeacherLessonCount.DataSource.IndexOf(item) > index);
            if (head != null)
            {
                dataTeacherLessonCount.Current = head;
                return;
            }

            dataTeacherLessonCount.Current = temcs.FirstOrDefault();
        }

        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter runs the same search as the button, except in design mode.
            if (!this.DesignMode && !Ex.DesignMode)
                if (e.KeyChar == '\r')
                    btnSeach_Click(null, null);
        }
    }
}
