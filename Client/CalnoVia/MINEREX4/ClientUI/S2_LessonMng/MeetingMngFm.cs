/*
 * Lists the solution's meetings in the left grid and shows the selected meeting's time slots and
 * members on the right. Each add, edit, delete or selection change calls
 * ShowMeetingTimeAndMemberInfo and RefreshCtrlEnabled, so the detail panes and the Edit and Remove
 * buttons follow the current row. Clash checks run on the list from LessonMng, both on request and
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.SolutionEngine;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    public partial class MeetingMngFm : Form
    {

        IGridViewBind<ViewMeeting> _ViewMeetingBind;
        IGridViewBind<EnVCTeacher> _ViewTeacherBind;

        #region Construct
        public MeetingMngFm()
        {
            InitializeComponent();
            // The time panel gets its layout, colour and solution settings here, before Load puts
            // any meeting times in it.
            MeetingTimeEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
            MeetingTimeEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
            MeetingTimeEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
        }
        #endregion
        private void MeetingMngFm_Load(object sender, EventArgs e)
        {
            _ViewMeetingBind = new GridViewBind<ViewMeeting>(MeetingGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            _ViewTeacherBind = new GridViewBind<EnVCTeacher>(MemberGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            IList<EnVCMeetingEx> meetings = VC4WinFmApp.SolutionEngine.LessonMng.ListMeeting();
            List<ViewMeeting> viewMeetings = new List<ViewMeeting>();
            foreach (EnVCMeetingEx meetingEx in meetings)
            {
                viewMeetings.Add(new ViewMeeting(meetingEx));
            }
            // The grid is bound before the detail refresh so that ShowMeetingTimeAndMemberInfo
            // reads the current row of the filled grid. The binders above must exist before either
            // refresh runs.
            _ViewMeetingBind.Binding(viewMeetings, VC4WinFmApp.SolutionEngine.Solution.Name + "的课表会议");
            ShowMeetingTimeAndMemberInfo();
            RefreshCtrlEnabled();
            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }
        private void RefreshCtrlEnabled()
        {
            // Edit and Remove both act on the current row, so they are enabled only while the grid
            // reports a selection.
            this.EditTs.Enabled = this._ViewMeetingBind.HasSelected;
            this.RemoveTs.Enabled = this.EditTs.Enabled;
        }

        private void EditFormOnAfterAddValue(object sender, EventArgs<EnVCMeetingEx> e)
        {
            // The editor calls this with the added meeting. The new row is appended to the grid,
            // then the details and buttons are refreshed.
            _ViewMeetingBind.Add(new ViewMeeting(e.Value));

            ShowMeetingTimeAndMemberInfo();

            RefreshCtrlEnabled();
        }

        private void EditFormOnAfterModityValue(object sender, EventArgs<EnVCMeetingEx> e)
        {
            _ViewMeetingBind.Current = new ViewMeeting(e.Value);
            ShowMeetingTimeAndMemberInfo();
        }
        private void AddTs_Click(object sender, EventArgs e)
        {
            MeetingEditFm frm = new MeetingEditFm();
            // Unlike EditTs_Click, no OldValue is passed. Both callbacks are wired so that either
            // result updates the grid.
            frm.AfterAddValue = EditFormOnAfterAddValue;
            frm.AfterModityValue = EditFormOnAfterModityValue;
            frm.ShowDialog();
        }

        private void EditTs_Click(object sender, EventArgs e)
        {
            MeetingEditFm frm = new MeetingEditFm();
            // The editor receives the selected meeting's entity. EditTs is enabled only while a
            // row is selected, so Current is set when the button is clicked.
            frm.OldValue = this._ViewMeetingBind.Current.Value;
            frm.AfterAddValue = EditFormOnAfterAddValue;
            frm.AfterModityValue = EditFormOnAfterModityValue;
            frm.ShowDialog();
        }

        private void RemoveTs_Click(object sender, EventArgs e)
        {
            ViewMeeting current = _ViewMeetingBind.Current;
            bool result = VC4WinFmApp.Confirm("确定删除会议[" + current.Name + VC4WinFmApp.ProgrameConfirmStr);
            if (result == false)
            {
                return;
            }
            // The meeting is deleted through LessonMng only after the user confirms. On failure
            // the error text is shown and the grid is left unchanged.
            KeyText<bool> re = VC4WinFmApp.SolutionEngine.LessonMng.DeleteMeeting(current.Value);
            if (re.Key == false)
            {
                ExUI.ShowErrInfo("会议删除失败：" + re.Text);
                return;
            }
            // Removing the row changes the selection, so the details and buttons are refreshed
            // afterwards.
            this._ViewMeetingBind.RemoveCurrent();
            ShowMeetingTimeAndMemberInfo();
            RefreshCtrlEnabled();
        }

        private void MeetingGrid_SelectionChanged(object sender, EventArgs e)
        {
            RefreshCtrlEnabled();
            ShowMeetingTimeAndMemberInfo();
        }
        /// <summary>
        /// 显示所选会议的时间和人员
        /// </summary>
        private void ShowMeetingTimeAndMemberInfo()
        {
            ViewMeeting sResult = _ViewMeetingBind.Current;
            if(sResult == null)
            {
                this.MeetingTimeEdit.SetSelectedTimes(null);
                this._ViewTeacherBind.Binding(new List<EnVCTeacher>());
                return;
            }

            //会议时间
            this.MeetingTimeEdit.SetSelectedTimes(sResult.Value.ExTimes);
            List<EnVCTeacher> teachers = new List<EnVCTeacher>();
            // A null member list yields an empty grid. Otherwise each member ID is looked up as a
            // teacher, so IDs 3 and 7 give two entries in that order.
            if(sResult.Value.ExMembeies != null)
            {
                foreach (long itchrID in sResult.Value.ExMembeies)
                {
                    teachers.Add(VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(itchrID));
                }
            }
            this._ViewTeacherBind.Binding(teachers);
            
        }

        private void MeetingGrid_DoubleClick(object sender, EventArgs e)
        {
            ExControl.ControlClick(this.EditTs);
        }

        private void ClashCheckTs_Click(object sender, EventArgs e)
        {
            // Checks meetings listed fresh from LessonMng, not the grid rows. An empty result only
            // shows a message; otherwise the clashes open in a dialog.
            IList<MeetingClash> clashs = CalnoVia.MINEREX5.SolutionEngine.LessonMngImpl.MeetingClashCheck(VC4WinFmApp.SolutionEngine.LessonMng.ListMeeting());
            if (clashs.Count == 0)
            {
                ExUI.ShowInfo("非常好,本课表没有会议冲突！");
                return;
            }
            MeetingClashResultFm frm = new MeetingClashResultFm();
            frm.ClashList = clashs;
            frm.ShowDialog();
        }

        private void MeetingMngFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            IList<MeetingClash> clashs = CalnoVia.MINEREX5.SolutionEngine.LessonMngImpl.MeetingClashCheck(VC4WinFmApp.SolutionEngine.LessonMng.ListMeeting());
            if (clashs.Count == 0)
            {
                return;
            }
            // Clashes alone do not block closing. Only if the user agrees to inspect them is the
            // close cancelled and the clash list shown.
            bool ri = ExUI.Confirm("发现【"+clashs.Count+"】个会议资源冲突！确定现在检查吗？", "课表");
            if (ri == false)
            {
                return;
            }
            e.Cancel = true;
            MeetingClashResultFm frm = new MeetingClashResultFm();
            frm.ClashList = clashs;
            frm.ShowDialog();

        }

    }
}
