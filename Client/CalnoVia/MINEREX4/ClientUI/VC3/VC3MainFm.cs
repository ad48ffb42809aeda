/*
 * Runs the client's main window: Load initialises the application and points both application
 * roots at this form, so engine events arrive in OnUIEvent. Pages are hosted one at a time in
 * ClientPnl, whose Tag records the current page. OpenWindows replaces that page, GetOpenedForm
 * reads it, and the event forwarders pass engine events to it when it implements ISchedulePanel.
 * Step buttons, menu items and the left tree all end in OpenWindows. Closing is gated in WndProc
 * by btnSave.Enabled, which InitControlStatus recomputes. Upload and restore move a zipped backup
 * folder to and from a cloud endpoint, tracked by a "pushhash" config entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using View.ClientUI.New;
using CalnoVia.MINEREX4.ClientUI.Export;
using Newtonsoft.Json;
using System.IO;
using Helper;
using View.ClientUI.Class.ServerResult;
using Newtonsoft.Json.Linq;
using View.ClientUI.New.TempAdjust;
using Data.Restore;
using View.ClientUI.New.PreSchedule;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    /// <summary>
    /// After Load, VC4WinFmApp.UIRoot and VCClientAppCommon.UIRoot both hold this instance, so
    /// engine-side callers reach OnUIEvent, OnFocusedCellEvent and OnReferenceActEvent here, and
    /// these pass the events on to the hosted page.
    /// </summary>
    public class VC3MainFm : System.Windows.Forms.Form, IUIRoot
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed main window, and
        /// it is assigned before Load runs.
        /// </summary>
        public static VC3MainFm Instance;
        public VC3MainFm()
        {
            // Controls are created first, so Instance is published only after every designer field
            // exists.
            InitializeComponent();
            Instance = this;
        }
        /// <summary>
        /// 显示表格页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VC3MainFm_Load(object sender, EventArgs e)
        {
            // The tree, its toggle label and the page host start hidden, leaving the home browser
            // in view. OpenSolution shows them again, and btnOpenSolution_Click hides them when
            // the open solution is deleted.
            paneltree.Visible = false;
            btnClose.Visible = false;
            ClientPnl.Visible = false;

            // Branding comes from AgencyInfo and replaces the designer's placeholder title and
            // status text. The label ends up as the company name, two spaces and the home page,
            // and clicking it opens that home page.
            Text = AgencyInfo.ProductName;
            CompanyInfoLab.Text = AgencyInfo.CompanyName + "  ";
            CompanyInfoLab.Text += AgencyInfo.CompanyHomePage;
            this.Visible = true;
            // DoEvents lets the main window and the splash paint before the slow initialisation
            // blocks the UI thread.
            System.Windows.Forms.Application.DoEvents();
            // The splash form is optional: with no factory, or a factory that returns null,
            // start-up simply continues without one.
            System.Windows.Forms.Form flashFm = null;
            if (AgencyInfo.GetFlashFm != null)
            {
                flashFm = AgencyInfo.GetFlashFm();
                if (flashFm != null) flashFm.Show();
                System.Windows.Forms.Application.DoEvents();
            }

            // The four-part version of the entry assembly is handed to WinFmAppInit, which runs
            // here before PreInitialization.
            string appVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

            VCClientAppCommon.WinFmAppInit(appVersion);
            // If pre-initialisation fails, the form closes and none of the global wiring below is
            // done. The seller and version checks after this block still run.
            if (!VC4WinFmApp.PreInitialization()) this.Close();
            else
            {
                System.Windows.Forms.Application.DoEvents();
                if (flashFm != null) flashFm.Close();
                // The version is appended to the designer's label prefix, followed by two spaces.
                // Load runs once, so it is appended once.
                AppVersionLabel.Text += VCClientAppCommon.ClientAppInfo.ClientAppVersion + "  ";
                // Each path is read from the common section with null as the default, so an absent
                // key leaves the matching path null.
                VC4WinFmApp.Path_DataTemplate = VCClientAppCommon.ClientAppConfig.ReadString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_DataTemplate, null);
                VC4WinFmApp.Path_SchedulePrintTemplate = VCClientAppCommon.ClientAppConfig.ReadString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_SchedulePrintTemplate, null);
                VC4WinFmApp.Path_ScheduleOutput = VCClientAppCommon.ClientAppConfig.ReadString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_ScheduleOutput, null);

                // Both application roots point at this form, so UI events from the engine reach
                // OnUIEvent.
                VC4WinFmApp.UIRoot = this;
                VCClientAppCommon.UIRoot = this;
                // SolutionMng is created here and is used later by the upload and restore
                // handlers, by BackStatus, and by InitCustomer at the end of Load.
                VC4WinFmApp.ColorCfg = new VcViewColorConfig(VCClientAppCommon.UserEnv.UserConfig);
                VC4WinFmApp.SolutionMng = new SolutionMng();

                // Focus requests are routed to whichever hosted page can handle them. Any other
                // page ignores them.
                VC4WinFmApp.OpenScheduleFm = (sender2, e2) =>
                    {
                        // With no page hosted, GetOpenedForm gives null and the focus request is
                        // dropped.
                        System.Windows.Forms.Form form = this.GetOpenedForm();
                        if (form != null && form is Step4_Schedule3_Rep) (form as Step4_Schedule3_Rep).OnEntityFocused(sender2, e2);
                        if (form != null && form is ScheduleView) (form as ScheduleView).LoadPanleData(sender2, e2);
                    };
                // The import layer is given the same BizLogic instance that the client common
                // layer holds.
                CalnoVia.MINEREX.Import.ImportCommon.BizLogic = VCClientAppCommon.BizLogic;
                System.Windows.Forms.Application.DoEvents();

                // SetHomePage clears every step-button highlight and shows the browser before
                // InitControlStatus sets the buttons for the current solution state.
                this.SetHomePage();
                this.InitControlStatus();
                // A SolutionOperation event is raised right after start-up to refresh the title
                // and the enabled state of the buttons.
                VC4WinFmApp.UIRoot.OnUIEvent(this, new UIEventArgs() { Kind = UIEventKind.NowSolutionChanged });
            }

            // Seller builds disable upload and restore and skip the version and service checks.
            // Other builds run both checks and leave the two buttons as the designer created them.
            if (AgencyInfo.IsSeller)
            {
                btnUpload.Enabled = false;
                btnRecover.Enabled = false;
            }
            else
            {
                // Non-seller builds keep a delegate that disables the upload button, so it can be
                // run through Invoke from BackStatus.
                updateTxt = btnUploadFalse;
                // The version check runs before AbleStatus, which can end the application when the
                // service reports status 66.
                View.ClientUI.Class.VersionCheckHelper.CheckVersion();
                AbleStatus();//檢查軟體狀態
            }
            try
            {
                // Customer initialisation failures are ignored, so start-up still completes.
                VC4WinFmApp.SolutionMng.InitCustomer();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares the server's push hash with the local "pushhash" config. A matching hash, an
        /// empty hash or a missing log leaves the UI untouched.
        /// </summary>
        private void BackStatus()
        {
            // The cloud copy is treated as out of step when the server has a push hash that
            // differs from the one stored locally. In that case the upload button is disabled and
            // the user is prompted.
            BackLogWithHash log = ServerBackResult.GetBackLog();
            if (log != null && !string.IsNullOrEmpty(log.pushhash))
            {
                DbConfig config = VC4WinFmApp.SolutionMng.GetConfig("pushhash");
                if (config == null || log.pushhash != config.Value)
                {
                    // Invoke runs the delegate on the thread that owns btnUpload, so the button is
                    // disabled on the UI thread whichever thread calls BackStatus.
                    btnUpload.Invoke(updateTxt);
                    ExUI.ShowInfo("當前排課軟件還未上傳雲端，建議登陸學校管理端同步數據...");
                }
            }
        }

        /// <summary>
        /// 檢查服務是否可用
        /// </summary>
        private void AbleStatus()
        {
            // Any status other than 60 or 66 passes with no message.
            AbleStatus log = AbleStatusHelper.GetBackLog();
            // When no status was fetched, nothing is checked. Status 66 exits the application,
            // while 60 only shows the message.
            if (log == null) return;
            if (log.status == 60)
            {
                ExUI.ShowInfo(log.msg);//提示token失效
            }
            else if (log.status == 66)
            {
                ExUI.ShowInfo(log.msg);//提示被禁用
                // Exit is only a request: Load carries on after it returns, so InitCustomer still
                // runs in its try block.
                System.Windows.Forms.Application.Exit();
            }
        }
        /// <summary>
        /// Assigned only in the non-seller branch of Load, so in seller builds it stays null.
        /// </summary>
        public UpdateTxt updateTxt;
        public delegate void UpdateTxt();
        /// <summary>
        /// Target of updateTxt. It only disables the upload button.
        /// </summary>
        public void btnUploadFalse()
        {
            btnUpload.Enabled = false;
        }
        #region IUIRoot 成员

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitControlStatus()
        {
            if (VCClientAppCommon.UserEnv != null)
            {
                // The step buttons and Save As follow this flag alone. Save also needs the
                // engine's modified state.
                bool isHaveSolution = VC4WinFmApp.SolutionEngine != null;
                // Save is enabled only with an open solution that has changes and is not in adjust
                // mode. WndProc uses this flag to decide whether to prompt on close.
                btnSave.Enabled = isHaveSolution && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified && !VC4WinFmApp.SolutionEngine.IsAdjust;
                btnSaveAs.Enabled = isHaveSolution;
                BaseDataPb.Enabled = isHaveSolution;
                LessonMngPb.Enabled = isHaveSolution;
                RulePb.Enabled = isHaveSolution;
                PreSchedulePb.Enabled = isHaveSolution;
                AutoSchedulePb.Enabled = isHaveSolution;
                SchedulePb.Enabled = isHaveSolution;
                ExportPb.Enabled = isHaveSolution;
            }
        }

        #endregion

        /// <summary>
        /// The publish page is loaded in Shown rather than Load, so the window appears before the
        /// page is requested. RelativeOrAbsolute accepts whichever form of address the helper
        /// returns.
        /// </summary>
        private void VC3MainFm_Shown(object sender, EventArgs e)
        {
            string url = VCClientAppCommon.GetPublishInfoUrl(AgencyInfo.ClientAppId);
            this.PublishInfoBrowser.Url = new Uri(url, System.UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// This runs after WndProc has let the close through. Pre-schedule and double-lesson
        /// settings pages save themselves here, and the open solution's AutoId is remembered. When
        /// no solution is open, 0 is written.
        /// </summary>
        private void VC3MainFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Tag holds one form, so at most one of the two saves below runs.
            if (ClientPnl.Tag != null)
            {
                if (ClientPnl.Tag is View.ClientUI.New.PreSchedule.PreSchedule) (ClientPnl.Tag as View.ClientUI.New.PreSchedule.PreSchedule).Save();
                if (ClientPnl.Tag is TimeCellSetupFm_DblLessonStart) (ClientPnl.Tag as TimeCellSetupFm_DblLessonStart).SaveSetting();
            }

            // When BizLogic is null, nothing is written.
            if (VCClientAppCommon.BizLogic != null)
            {
                // For example, an open solution with AutoId 12 writes 12 under
                // Schedule_Last_Solution_Id.
                long autoId = VC4WinFmApp.SolutionEngine == null ? 0 : VC4WinFmApp.SolutionEngine.Solution.AutoId;
                VCClientAppCommon.UserEnv.UserConfig.WriteInt64(VCClientAppCommon.ConstStrCommon,
                    VCClientAppCommon.UserConfig_Arg_Keys.Schedule_Last_Solution_Id, autoId);
            }

        }

        /// <summary>
        /// 窗口消息响应
        /// </summary>
        /// <param name="message"></param>
        protected override void WndProc(ref Message message)
        {
            // Only WM_CLOSE is intercepted, and only while a solution is loaded and Save is
            // enabled, meaning unsaved changes exist. Returning without calling base.WndProc
            // cancels the close.
            if (message.Msg == WM_CLOSE && VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl != null && btnSave.Enabled)
            {
                // The prompt offers Yes, No and Cancel, and each branch decides whether
                // base.WndProc sees the message.
                DialogResult result = ExUI.ConfirmYesNoCancel("當前當前課程表存在修改，是否先保存課程表？");
                switch (result)
                {
                    case DialogResult.Cancel:
                        return;
                    case DialogResult.Yes:
                        // If the save fails, the close message is dropped and the window stays
                        // open with the changes intact.
                        if (this.SaveSolution(false)) base.WndProc(ref message);
                        break;
                    case DialogResult.No:
                        // No lets the message through without saving. The form closes and
                        // FormClosing runs with the changes left unsaved.
                        base.WndProc(ref message);
                        break;
                }
            }
            else
            {
                base.WndProc(ref message);
            }
        }

        /// <summary>
        /// Win32 WM_CLOSE message value.
        /// </summary>
        public const int WM_CLOSE = 16;

        #region 工具條事件

        /// <summary>
        /// 打開
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenSlnTs_Click(object sender, EventArgs e)
        {
            // When a solution is open, TrySynchronizationClientModule is called before any dialog.
            // The same guard appears in the other toolbar handlers.
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            var fm = new SolutionMngFm();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                // Picking the solution that is already open, compared by AutoId, does not reopen
                // it.
                if (VC4WinFmApp.SolutionEngine == null || VC4WinFmApp.SolutionEngine.Solution.AutoId != fm.GetSolution().AutoId)
                    VC4WinFmApp.OpenSolution(fm.GetSolution());
            }
        }

        /// <summary>
        /// 方案屬性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlnPropertyTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            var fm = new SolutionEditFmVC3();
            fm.SetOldSolution(VC4WinFmApp.SolutionEngine.Solution);
            if (fm.ShowDialog() == DialogResult.OK)
            {
                // Key reports success and Text the failure reason. On success the engine reloads
                // the solution so the edited properties take effect.
                KeyText<bool> result = VC4WinFmApp.SolutionMng.UpdateSolution(fm.GetNewSolution());
                if (result.Key)
                {
                    VC4WinFmApp.SolutionEngine.ReloadSolution();
                }
                else
                {
                    ExUI.ShowErrInfo("保存方案屬性失敗：" + result.Text);
                }
            }
        }

        /// <summary>
        /// 跳转到首页
        /// </summary>
        private void SetHomePage()
        {
            SetUIStatus(VC3Step.HomeState);
        }

        /// <summary>
        /// For example, UIStatus.RuleMng maps to Step3_RuleMng, which OpenWindows turns into a
        /// Step3_RuleMng2 page.
        /// </summary>
        public void SetUIStatus(UIStatus status)
        {
            // UIStatus values are mapped onto VC3Step pages. Any status not listed falls back to
            // the home page.
            if (status == UIStatus.BaseDataMng) { SetUIStatus(VC3Step.Step1_BaseDataMng); return; }
            if (status == UIStatus.LessonMng) { SetUIStatus(VC3Step.Step2_LessonMng); return; }
            if (status == UIStatus.RuleMng) { SetUIStatus(VC3Step.Step3_RuleMng); return; }
            if (status == UIStatus.ScheduleByHand) { SetUIStatus(VC3Step.Step4_Schedule3_Rep); return; }
            if (status == UIStatus.ScheduleOutput) { SetUIStatus(VC3Step.Step5_Export); return; }
            SetUIStatus(VC3Step.HomeState);
        }
        /// <summary>
        /// Highlights the matching step button, then either returns home or opens the page for the
        /// step. Asking for the step already shown only refreshes the highlight, because
        /// OpenWindows ignores a request for the type already hosted.
        /// </summary>
        public void SetUIStatus(VC3Step step)
        {
            // The colour of these seven step buttons is recomputed on every call.
            List<TorsaRen.Extend.ControlEx.ExButton.PictureButtonA> pbList = new List<TorsaRen.Extend.ControlEx.ExButton.PictureButtonA>()
            {
                   this.BaseDataPb, this.LessonMngPb, this.RulePb,
                    this.PreSchedulePb, this.AutoSchedulePb, this.SchedulePb,
                    this.ExportPb
            };
            // The button whose LabelText equals the step's description is highlighted in blue.
            // This only matches when the label text and the description are identical strings,
            // trailing spaces and line breaks included.
            string stepname = step.GetDescription();
            foreach (var pb in pbList)
            {
                if (pb.LabelText == stepname) pb.ForeColor = Color.Blue;
                else pb.ForeColor = SystemColors.ControlText;
            }
            if (step == VC3Step.HomeState)
            {
                // Going home closes the hosted page and clears Tag, so the next OpenWindows call
                // builds a fresh instance.
                if ((ClientPnl.Tag as System.Windows.Forms.Form) != null)
                {
                    (ClientPnl.Tag as System.Windows.Forms.Form).Close();
                    ClientPnl.Tag = null;
                }

                PublishInfoBrowser.Visible = true;
                return;
            }
            // The browser is hidden for every non-home step, even a step that has no page in the
            // list below.
            PublishInfoBrowser.Visible = false;
            // Step3_RuleMng opens Step3_RuleMng2. Every other listed step opens the page type of
            // the same name.
            if (step == VC3Step.Step1_BaseDataMng) { this.OpenWindows<Step1_BaseDataMng>(); return; }
            if (step == VC3Step.Step2_LessonMng) { this.OpenWindows<Step2_LessonMng>(); return; }
            if (step == VC3Step.Step3_RuleMng) { this.OpenWindows<Step3_RuleMng2>(); return; }
            if (step == VC3Step.Step4_Schedule1_Pre) { this.OpenWindows<Step4_Schedule1_Pre>(); return; }
            if (step == VC3Step.Step4_Schedule2_Auto) { this.OpenWindows<Step4_Schedule2_Auto>(); return; }
            if (step == VC3Step.Step4_Schedule3_Rep) { this.OpenWindows<Step4_Schedule3_Rep>(); return; }
            if (step == VC3Step.Step5_Export) this.OpenWindows<Step5_Export>();
        }

        /// <summary>
        /// Returns the hosted page, or null when Tag holds nothing or something other than a Form.
        /// </summary>
        private System.Windows.Forms.Form GetOpenedForm()
        {
            if (ClientPnl.Tag as System.Windows.Forms.Form == null) return null;
            return ClientPnl.Tag as System.Windows.Forms.Form;
        }

        /// <summary>
        /// T needs a public parameterless constructor so that a fresh instance can be built here.
        /// </summary>
        private void OpenWindows<T>() where T : System.Windows.Forms.Form, new()
        {
            // Only one child form is hosted in ClientPnl at a time, and ClientPnl.Tag holds it.
            // Asking for the page already shown does nothing.
            if (!(ClientPnl.Tag is T))
            {
                if (ClientPnl.Tag as System.Windows.Forms.Form != null)
                {
                    (ClientPnl.Tag as System.Windows.Forms.Form).Close();
                    // A TempAdjustSettingFm can refuse to close. In that case it stays hosted and
                    // the new page is not opened.
                    if (ClientPnl.Tag is TempAdjustSettingFm  && !(ClientPnl.Tag as TempAdjustSettingFm).IsClosed) { return; }
                    ClientPnl.Tag = null;
                }
                // The page is embedded as a non-top-level, borderless child filling the panel. It
                // is recorded in Tag only after Show, so GetOpenedForm sees it from then on.
                T fm = new T();
                // Size is copied before Dock is set. Fill then keeps the page matched to the panel
                // as it resizes.
                fm.Height = ClientPnl.Height;
                fm.Width = ClientPnl.Width;
                fm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                fm.TopLevel = false;
                fm.Parent = ClientPnl;
                fm.Dock = System.Windows.Forms.DockStyle.Fill;
                fm.Show();
                // Tag is set last, so a page whose constructor or Show throws is never recorded.
                ClientPnl.Tag = fm;

            }
        }


        /// <summary>
        /// 子窗体跳转
        /// </summary>
        private void LessonMngPb_Click(object sender, EventArgs e)
        {
            // The cast expects the sender to be one of the step buttons wired in the designer. Any
            // other sender throws here.
            string stepname = ((TorsaRen.Extend.ControlEx.ExButton.PictureButtonA)sender).LabelText;
            // The button label is parsed back into a VC3Step. A label that matches no step opens
            // the home page.
            VC3Step step = ExEnum.TryGetValue<VC3Step>(stepname, VC3Step.HomeState);
            SetUIStatus(step);
        }

        #region //保存相關
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveTs_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens form code 6003 through HandleBaseHelper, after the synchronisation guard.
        /// </summary>
        private void LockMngTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            HandleBaseHelper.ExecuteOpenForm(6003);
        }

        private void CompanyInfoLab_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start hands the home page to the shell. Any failure is caught and the
                // address is shown instead, so the user can open it by hand.
                System.Diagnostics.Process.Start(AgencyInfo.CompanyHomePage);
            }
            catch
            {
                ExUI.ShowErrInfo("瀏覽器打開失敗\r\n" + AgencyInfo.CompanyHomePage);
            }
        }
        #endregion
        /// <summary>
        /// Reports that the window may close at any time. The unsaved-changes prompt is handled in
        /// WndProc instead.
        /// </summary>
        public bool TryClose()
        {
            return true;
        }
        /// <summary>
        /// Does nothing when no solution is open.
        /// </summary>
        public void RefreshData()
        {
            if (VC4WinFmApp.SolutionEngine != null)
            {
                // The engine is rebuilt over the current data, keeping the unsaved placements
                // and locks.
                VC4WinFmApp.SolutionEngine.ReLoadScheduleMngImpl(true);
            }
        }

        /// <summary>
        /// Save As is delegated to form code 1008 through HandleBaseHelper, and btnSaveAs is wired
        /// to this handler.
        /// </summary>
        private void SaveAsTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            HandleBaseHelper.ExecuteOpenForm(1008);
        }

        private void CancelTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            // The transient snapshot carries the pending action list and the entity locks that the
            // count below is built from.
            DtScheduleTransient affectiveMarks = VC4WinFmApp.SolutionEngine.GetScheduleTransient();
            // Pending actions and entity locks are counted together, with null lists counting as
            // 0. The user is asked to confirm only when there is something to discard.
            int count = (affectiveMarks.ActList == null ? 0 : affectiveMarks.ActList.Count) + (affectiveMarks.EntityLockList == null ? 0 : affectiveMarks.EntityLockList.Count);
            // Example: 3 pending actions and 2 locks put 5 into the prompt. With both lists null
            // the count is 0, so Confirm is skipped and the rebuild runs directly.
            if (count <= 0 || VC4WinFmApp.Confirm("當前在任課表中的操作記錄共" + count + VC4WinFmApp.ProgrameConfirmStr))
            {
                // The engine starts again from the stored schedule, dropping the unsaved changes.
                VC4WinFmApp.SolutionEngine.RebuildScheduleMngImpl();
            }
        }



        public void ToScheduleState()
        {

        }


        #endregion
        #region 跳转

        /// <summary>
        /// Nothing happens before UserEnv exists. After that the order is: clear the view buffer,
        /// let the hosted page handle the event, then refresh the title and the buttons.
        /// </summary>
        public void OnUIEvent(object sender, CalnoVia.MINEREX.Model.UIEventArgs e)
        {
            if (VCClientAppCommon.UserEnv == null) return;

            // These event kinds invalidate cached views, so the buffer is cleared before the
            // hosted page handles the event.
            if (e.Kind == UIEventKind.NowSolutionChanged ||
                e.Kind == UIEventKind.NowSolutionScheduleChanged ||
                e.Kind == UIEventKind.ViewStyleChanged ||
                e.Kind == UIEventKind.ViewStyleChanged)
            {
                ViewBuilder.ClearViewBuf();
            }

            // Pages that are not ISchedulePanel do not receive the event.
            System.Windows.Forms.Form form = this.GetOpenedForm();
            if (form != null && form is ISchedulePanel) (form as ISchedulePanel).UIEventHandler(sender, e);

            // Only these three kinds change the title, but every kind still reaches
            // InitControlStatus below.
            switch (e.Kind)
            {
                case UIEventKind.NowSolutionChanged:
                    this.SetTitle();
                    break;
                case UIEventKind.NowSolutionScheduleChanged:
                    this.SetTitle();
                    break;
                case UIEventKind.NowSolutionNameChanged:
                    this.SetTitle();
                    break;

            }
            // This runs for every event, so btnSave.Enabled follows IsModified and adjust mode,
            // which is the flag WndProc reads on close.
            this.InitControlStatus();
        }

        /// <summary>
        /// Example: product P, solution S and licence L give "P  --  S   L". With no open solution
        /// the result is "P   L".
        /// </summary>
        private void SetTitle()
        {
            string title = AgencyInfo.ProductName;
            if (VCClientAppCommon.UserEnv != null)
            {
                // The solution name is appended only while a solution is open. Appending null adds
                // nothing.
                title += (VC4WinFmApp.SolutionEngine == null ? null : "  --  " + VC4WinFmApp.SolutionEngine.Solution.Name);
            }
            title += "   " + AgencyInfo.LicenseName;
            this.Text = title;
        }

        /// <summary>
        /// Nothing is forwarded to either target when the hosted page is not an ISchedulePanel.
        /// </summary>
        public void OnFocusedCellEvent(object sender, CalnoVia.MINEREX.Model.FocusedCellEventArgs e)
        {
            System.Windows.Forms.Form form = this.GetOpenedForm();
            if (form != null && form is ISchedulePanel)
            {
                (form as ISchedulePanel).FocusedCellEventHandler(sender, e);
                // The separate schedule panel is told about focus changes only when the hosted
                // page is an ISchedulePanel. Its exceptions are swallowed.
                if (VCClientAppCommon.SchedulePanelForm != null)
                {
                    try
                    {
                        VCClientAppCommon.SchedulePanelForm.FocusedCellEventHandler(sender, e);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the hosted page only. Unlike focus events, the separate schedule panel is
        /// not notified.
        /// </summary>
        public void OnReferenceActEvent(object sender, CalnoVia.MINEREX.Model.ReferenceActEventArgs e)
        {
            System.Windows.Forms.Form form = this.GetOpenedForm();
            if (form != null && form is ISchedulePanel)
            {
                (form as ISchedulePanel).ReferenceActEventHandler(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Offers to save unsaved changes, then opens the backup operation dialog.
        /// </summary>
        private void UpdateTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            {
                DialogResult result = ExUI.ConfirmYesNoCancel("當前課程表“" + VC4WinFmApp.SolutionEngine.Solution.Name + "”存在修改，是否先保存課程表？");
                // The dialog offers Yes, No and Cancel. Saving runs only on OK, and No continues
                // without saving.
                if (result == DialogResult.OK)
                {
                    KeyText<bool> r = VC4WinFmApp.SolutionEngine.SaveSolutionChange();
                    if (!r.Key)
                    {
                        ExUI.ShowErrInfo("保存課程方案失敗。" + r.Text);
                        return;
                    }
                }
                else if (result == DialogResult.Cancel) return;
            }

            // This check comes after the save prompt. With no engine the prompt block is skipped
            // and only this message shows.
            if (VC4WinFmApp.SolutionEngine == null)
            {
                MessageBox.Show("請先選擇方案");
                return;
            }

            // The dialog is modal, so the handler waits until it closes.
            View.ClientUI.VC3.BackupPperationForm fm = new View.ClientUI.VC3.BackupPperationForm();
            fm.StartPosition = FormStartPosition.CenterScreen;
            fm.ShowDialog();
        }

        private void AboutTs_Click(object sender, EventArgs e)
        {
            // The about form comes from an AgencyInfo factory, and a null result means nothing is
            // shown.
            System.Windows.Forms.Form fm = CalnoVia.MINEREX.BizLogic.AgencyInfo.GetAboutFm();
            if (fm != null)
            {
                fm.StartPosition = FormStartPosition.CenterScreen;
                fm.ShowDialog();
            }
        }

        private void ToHomePageTs_Click(object sender, EventArgs e)
        {
            // HomeState has no mapping in SetUIStatus(UIStatus), so it falls to the default, which
            // closes the hosted page and shows the browser.
            this.SetUIStatus(UIStatus.HomeState);
        }

        private void ViewConfigTs_Click(object sender, EventArgs e)
        {
            // Opens form code 1010 through HandleBaseHelper, without the synchronisation guard
            // used by the other toolbar handlers.
            HandleBaseHelper.ExecuteOpenForm(1010);
        }


        /// <summary>
        /// 释放该窗体所有资源
        /// </summary>
        /// <param name="disposing">如果释放所有资源返回true,否则返回false</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the two image lists created in InitializeComponent, so they are
            // disposed with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VC3MainFm));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("方案基礎信息", 7, 7);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("年級班級", 7, 7);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("科目管理", 7, 7);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("教師管理", 7, 7);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("教室管理", 7, 7);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("基礎數據", 0, 0, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("分班課程", 7, 7);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("合班課", 7, 7);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("課務安排", 1, 1, new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8});
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("雙課連排時間設置", 7, 7);
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("班級預排", 7, 7);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("教師預排", 7, 7);
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("科目預排", 7, 7);
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("教學場所預排", 7, 7);
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("教師特殊規則", 7, 7);
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("科目特殊規則", 7, 7);
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("規則設置", 2, 2, new System.Windows.Forms.TreeNode[] {
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("自動排課", 7, 7);
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("自動排課", 3, 3, new System.Windows.Forms.TreeNode[] {
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("班級課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("教師課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("教室課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("全校班級課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("全校教師課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("批量導出課表", 7, 7);
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("共用課表", 4, 4, new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25});
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("安排考試", 7, 7);
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("考試限制", 7, 7);
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("考試科目計劃", 7, 7);
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("考試場室計劃", 7, 7);
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("專職監考教師", 7, 7);
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("生成考試計劃", 7, 7);
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("查看考試結果", 7, 7);
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("教師監考統計", 7, 7);
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("考試安排", 5, 5, new System.Windows.Forms.TreeNode[] {
            treeNode27,
            treeNode28,
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode44});
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("調課設置", 7, 7);
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("變課記錄", 7, 7);
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("按時間查詢教師", 7, 7);
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("報課統計", 7, 7);
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("高中教師周課時統計", 7, 7);
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("學科課時統計", 7, 7);
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("年級方案", 7, 7);
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("教師任課計劃", 7, 7);
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("學科分佈", 7, 7);
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("統計分析", 6, 6, new System.Windows.Forms.TreeNode[] {
            treeNode35,
            treeNode36,
            treeNode37,
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42,
            treeNode45});
            treeView1 = new TorsaRen.Pub.TreeViewEnhanced();
            MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.新建课程表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开课程表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存课程表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.全校班级总课表打印ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全校教师总课表打印ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.班级课时统计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.教师课时统计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.学科课时统计ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.班级课程计划表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.教师课程计划表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.排课软件首页ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.操作视频操作手册ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AboutTs = new System.Windows.Forms.ToolStripButton();
            panel1 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnRecover = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnOpenSolution = new System.Windows.Forms.Button();
            this.btnNewSolution = new System.Windows.Forms.Button();
            panel2 = new System.Windows.Forms.Panel();
            PreSchedulePb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            BaseDataPb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            ExportPb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            SchedulePb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            AutoSchedulePb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            RulePb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            LessonMngPb = new TorsaRen.Extend.ControlEx.ExButton.PictureButtonA();
            MainStatus = new System.Windows.Forms.StatusStrip();
            AppVersionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            CompanyInfoLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            paneltree = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.ClientPnl = new System.Windows.Forms.Panel();
            this.PublishInfoBrowser = new System.Windows.Forms.WebBrowser();
            this.btnClose = new System.Windows.Forms.Label();
            MainToolStrip.SuspendLayout();
            panel1.SuspendLayout();
            MainStatus.SuspendLayout();
            paneltree.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Font = new System.Drawing.Font("宋体", 13.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.ItemHeight = 40;
            this.treeView1.LineColor = System.Drawing.Color.White;
            this.treeView1.Location = new System.Drawing.Point(0, 30);
            this.treeView1.Margin = new System.Windows.Forms.Padding(2);
            this.treeView1.Name = "treeView1";
            treeNode1.ImageIndex = 7;
            treeNode1.Name = "";
            treeNode1.NodeFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            treeNode1.SelectedImageIndex = 7;
            treeNode1.Tag = "1110001";
            treeNode1.Text = "方案基礎信息";
            treeNode2.ImageIndex = 7;
            treeNode2.Name = "";
            treeNode2.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode2.SelectedImageIndex = 7;
            treeNode2.Tag = "1110002";
            treeNode2.Text = "年級班級";
            treeNode3.ImageIndex = 7;
            treeNode3.Name = "";
            treeNode3.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode3.SelectedImageIndex = 7;
            treeNode3.Tag = "1110003";
            treeNode3.Text = "科目管理";
            treeNode4.ImageIndex = 7;
            treeNode4.Name = "";
            treeNode4.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode4.SelectedImageIndex = 7;
            treeNode4.Tag = "1110004";
            treeNode4.Text = "教師管理";
            treeNode5.ImageIndex = 7;
            treeNode5.Name = "";
            treeNode5.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode5.SelectedImageIndex = 7;
            treeNode5.Tag = "1110005";
            treeNode5.Text = "教室管理";
            treeNode6.ImageIndex = 0;
            treeNode6.Name = "节点0";
            treeNode6.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode6.SelectedImageIndex = 0;
            treeNode6.Text = "基礎數據";
            treeNode7.ImageIndex = 7;
            treeNode7.Name = "";
            treeNode7.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode7.SelectedImageIndex = 7;
            treeNode7.Tag = "2220010";
            treeNode7.Text = "分班課程";
            treeNode8.ImageIndex = 7;
            treeNode8.Name = "";
            treeNode8.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode8.SelectedImageIndex = 7;
            treeNode8.Tag = "2220030";
            treeNode8.Text = "合班課";
            treeNode9.ImageIndex = 1;
            treeNode9.Name = "节点0";
            treeNode9.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode9.SelectedImageIndex = 1;
            treeNode9.Text = "課務安排";
            treeNode10.ImageIndex = 7;
            treeNode10.Name = "";
            treeNode10.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode10.SelectedImageIndex = 7;
            treeNode10.Tag = "3330010";
            treeNode10.Text = "雙課連排時間設置";
            treeNode11.ImageIndex = 7;
            treeNode11.Name = "";
            treeNode11.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode11.SelectedImageIndex = 7;
            treeNode11.Tag = "3330020";
            treeNode11.Text = "班級預排";
            treeNode12.ImageIndex = 7;
            treeNode12.Name = "";
            treeNode12.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode12.SelectedImageIndex = 7;
            treeNode12.Tag = "3330030";
            treeNode12.Text = "教師預排";
            treeNode13.ImageIndex = 7;
            treeNode13.Name = "";
            treeNode13.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode13.SelectedImageIndex = 7;
            treeNode13.Tag = "3330040";
            treeNode13.Text = "科目預排";
            treeNode14.ImageIndex = 7;
            treeNode14.Name = "";
            treeNode14.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode14.SelectedImageIndex = 7;
            treeNode14.Tag = "3330050";
            treeNode14.Text = "教學場所預排";
            treeNode15.ImageIndex = 7;
            treeNode15.Name = "";
            treeNode15.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode15.SelectedImageIndex = 7;
            treeNode15.Tag = "3330060";
            treeNode15.Text = "教師特殊規則";
            treeNode16.ImageIndex = 7;
            treeNode16.Name = "";
            treeNode16.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode16.SelectedImageIndex = 7;
            treeNode16.Tag = "3330070";
            treeNode16.Text = "科目特殊規則";
            treeNode17.ImageIndex = 2;
            treeNode17.Name = "节点0";
            treeNode17.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode17.SelectedImageIndex = 2;
            treeNode17.Text = "規則設置";
            treeNode18.ImageIndex = 7;
            treeNode18.Name = "";
            treeNode18.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode18.SelectedImageIndex = 7;
            treeNode18.Tag = "4440010";
            treeNode18.Text = "自動排課";
            treeNode19.ImageIndex = 3;
            treeNode19.Name = "node10";
            treeNode19.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode19.SelectedImageIndex = 3;
            treeNode19.Text = "自動排課";
            treeNode20.ImageIndex = 7;
            treeNode20.Name = "";
            treeNode20.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode20.SelectedImageIndex = 7;
            treeNode20.Tag = "5550010";
            treeNode20.Text = "班級課表";
            treeNode21.ImageIndex = 7;
            treeNode21.Name = "";
            treeNode21.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode21.SelectedImageIndex = 7;
            treeNode21.Tag = "5550020";
            treeNode21.Text = "教師課表";
            treeNode22.ImageIndex = 7;
            treeNode22.Name = "";
            treeNode22.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode22.SelectedImageIndex = 7;
            treeNode22.Tag = "5550030";
            treeNode22.Text = "教室課表";
            treeNode23.ImageIndex = 7;
            treeNode23.Name = "";
            treeNode23.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode23.SelectedImageIndex = 7;
            treeNode23.Tag = "5550040";
            treeNode23.Text = "全校班級課表";
            treeNode24.ImageIndex = 7;
            treeNode24.Name = "";
            treeNode24.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode24.SelectedImageIndex = 7;
            treeNode24.Tag = "5550050";
            treeNode24.Text = "全校教師課表";
            treeNode25.ImageIndex = 7;
            treeNode25.Name = "";
            treeNode25.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode25.SelectedImageIndex = 7;
            treeNode25.Tag = "5550060";
            treeNode25.Text = "批量導出課表";
            treeNode26.ImageIndex = 4;
            treeNode26.Name = "节点0";
            treeNode26.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode26.SelectedImageIndex = 4;
            treeNode26.Text = "共用課表";
            treeNode27.ImageIndex = 7;
            treeNode27.Name = "";
            treeNode27.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode27.SelectedImageIndex = 7;
            treeNode27.Tag = "6660010";
            treeNode27.Text = "安排考試";
            treeNode28.ImageIndex = 7;
            treeNode28.Name = "";
            treeNode28.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode28.SelectedImageIndex = 7;
            treeNode28.Tag = "6660020";
            treeNode28.Text = "考試限制";
            treeNode29.ImageIndex = 7;
            treeNode29.Name = "";
            treeNode29.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode29.SelectedImageIndex = 7;
            treeNode29.Tag = "6660030";
            treeNode29.Text = "考試科目計劃";
            treeNode30.ImageIndex = 7;
            treeNode30.Name = "";
            treeNode30.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode30.SelectedImageIndex = 7;
            treeNode30.Tag = "6660040";
            treeNode30.Text = "考試場室計劃";
            treeNode31.ImageIndex = 7;
            treeNode31.Name = "";
            treeNode31.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode31.SelectedImageIndex = 7;
            treeNode31.Tag = "6660050";
            treeNode31.Text = "專職監考教師";
            treeNode32.ImageIndex = 7;
            treeNode32.Name = "";
            treeNode32.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode32.SelectedImageIndex = 7;
            treeNode32.Tag = "6660060";
            treeNode32.Text = "生成考試計劃";
            treeNode33.ImageIndex = 7;
            treeNode33.Name = "";
            treeNode33.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode33.SelectedImageIndex = 7;
            treeNode33.Tag = "6660070";
            treeNode33.Text = "查看考試結果";
            treeNode44.ImageIndex = 7;
            treeNode44.Name = "";
            treeNode44.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode44.SelectedImageIndex = 7;
            treeNode44.Tag = "6660080";
            treeNode44.Text = "教師監考統計";
            treeNode34.ImageIndex = 5;
            treeNode34.Name = "node10";
            treeNode34.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode34.SelectedImageIndex = 5;
            treeNode34.Text = "考試安排";
            treeNode35.ImageIndex = 7;
            treeNode35.Name = "";
            treeNode35.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode35.SelectedImageIndex = 7;
            treeNode35.Tag = "7770010";
            treeNode35.Text = "調課設置";
            treeNode36.ImageIndex = 7;
            treeNode36.Name = "";
            treeNode36.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode36.SelectedImageIndex = 7;
            treeNode36.Tag = "7770020";
            treeNode36.Text = "變課記錄";
            treeNode37.ImageIndex = 7;
            treeNode37.Name = "";
            treeNode37.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode37.SelectedImageIndex = 7;
            treeNode37.Tag = "7770030";
            treeNode37.Text = "按時間查詢教師";
            treeNode38.ImageIndex = 7;
            treeNode38.Name = "";
            treeNode38.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode38.SelectedImageIndex = 7;
            treeNode38.Tag = "7770040";
            treeNode38.Text = "報課統計";
            treeNode39.ImageIndex = 7;
            treeNode39.Name = "";
            treeNode39.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode39.SelectedImageIndex = 7;
            treeNode39.Tag = "7770050";
            treeNode39.Text = "高中教師周課時統計";
            treeNode40.ImageIndex = 7;
            treeNode40.Name = "";
            treeNode40.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode40.SelectedImageIndex = 7;
            treeNode40.Tag = "7770060";
            treeNode40.Text = "學科課時統計";
            treeNode41.ImageIndex = 7;
            treeNode41.Name = "";
            treeNode41.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode41.SelectedImageIndex = 7;
            treeNode41.Tag = "7770070";
            treeNode41.Text = "年級方案";
            treeNode42.ImageIndex = 7;
            treeNode42.Name = "";
            treeNode42.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode42.SelectedImageIndex = 7;
            treeNode42.Tag = "7770080";
            treeNode42.Text = "教師任課計劃";
            treeNode45.ImageIndex = 7;
            treeNode45.Name = "";
            treeNode45.NodeFont = new System.Drawing.Font("宋体", 10.5F);
            treeNode45.SelectedImageIndex = 7;
            treeNode45.Tag = "7770090";
            treeNode45.Text = "學科分佈";
            treeNode43.ImageIndex = 6;
            treeNode43.Name = "node11";
            treeNode43.NodeFont = new System.Drawing.Font("宋体", 12F);
            treeNode43.SelectedImageIndex = 6;
            treeNode43.Text = "統計分析";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode9,
            treeNode17,
            treeNode19,
            treeNode26,
            treeNode34,
            treeNode43});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowLines = false;
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.ShowPlusMinus = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new System.Drawing.Size(193, 474);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // MainToolStrip
            // 
            MainToolStrip.BackColor = System.Drawing.Color.Transparent;
            MainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton1,
            AboutTs});
            MainToolStrip.Location = new System.Drawing.Point(0, 0);
            MainToolStrip.Name = "MainToolStrip";
            MainToolStrip.Size = new System.Drawing.Size(1038, 25);
            MainToolStrip.TabIndex = 22;
            MainToolStrip.Text = "toolStrip1";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新建课程表ToolStripMenuItem,
            this.打开课程表ToolStripMenuItem,
            this.保存课程表ToolStripMenuItem,
            this.toolStripSeparator1,
            this.全校班级总课表打印ToolStripMenuItem,
            this.全校教师总课表打印ToolStripMenuItem});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(59, 22);
            this.toolStripDropDownButton3.Text = "课程表";
            // 
            // 新建课程表ToolStripMenuItem
            // 
            this.新建课程表ToolStripMenuItem.Name = "新建课程表ToolStripMenuItem";
            this.新建课程表ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.新建课程表ToolStripMenuItem.Text = "新建课程表（Ctrl+&N）";
            this.新建课程表ToolStripMenuItem.Click += new System.EventHandler(this.新建课程表ToolStripMenuItem_Click);
            // 
            // 打开课程表ToolStripMenuItem
            // 
            this.打开课程表ToolStripMenuItem.Name = "打开课程表ToolStripMenuItem";
            this.打开课程表ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.打开课程表ToolStripMenuItem.Text = "打开课程表（Ctrl+&O）";
            this.打开课程表ToolStripMenuItem.Click += new System.EventHandler(this.打开课程表ToolStripMenuItem_Click);
            // 
            // 保存课程表ToolStripMenuItem
            // 
            this.保存课程表ToolStripMenuItem.Name = "保存课程表ToolStripMenuItem";
            this.保存课程表ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.保存课程表ToolStripMenuItem.Text = "保存课程表（Ctrl+&S）";
            this.保存课程表ToolStripMenuItem.Click += new System.EventHandler(this.保存课程表ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
            // 
            // 全校班级总课表打印ToolStripMenuItem
            // 
            this.全校班级总课表打印ToolStripMenuItem.Name = "全校班级总课表打印ToolStripMenuItem";
            this.全校班级总课表打印ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.全校班级总课表打印ToolStripMenuItem.Tag = "4,3";
            this.全校班级总课表打印ToolStripMenuItem.Text = "全校班級總课表打印";
            this.全校班级总课表打印ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // 全校教师总课表打印ToolStripMenuItem
            // 
            this.全校教师总课表打印ToolStripMenuItem.Name = "全校教师总课表打印ToolStripMenuItem";
            this.全校教师总课表打印ToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
            this.全校教师总课表打印ToolStripMenuItem.Tag = "4,4";
            this.全校教师总课表打印ToolStripMenuItem.Text = "全校教師總课表打印";
            this.全校教师总课表打印ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.班级课时统计ToolStripMenuItem,
            this.教师课时统计ToolStripMenuItem,
            this.学科课时统计ToolStripMenuItem,
            this.班级课程计划表ToolStripMenuItem,
            this.教师课程计划表ToolStripMenuItem});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(60, 22);
            this.toolStripDropDownButton2.Text = "统计表";
            // 
            // 班级课时统计ToolStripMenuItem
            // 
            this.班级课时统计ToolStripMenuItem.Name = "班级课时统计ToolStripMenuItem";
            this.班级课时统计ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.班级课时统计ToolStripMenuItem.Tag = "6,3";
            this.班级课时统计ToolStripMenuItem.Text = "班级课时统计";
            this.班级课时统计ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // 教师课时统计ToolStripMenuItem
            // 
            this.教师课时统计ToolStripMenuItem.Name = "教师课时统计ToolStripMenuItem";
            this.教师课时统计ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.教师课时统计ToolStripMenuItem.Tag = "6,4";
            this.教师课时统计ToolStripMenuItem.Text = "教师课时统计";
            this.教师课时统计ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // 学科课时统计ToolStripMenuItem
            // 
            this.学科课时统计ToolStripMenuItem.Name = "学科课时统计ToolStripMenuItem";
            this.学科课时统计ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.学科课时统计ToolStripMenuItem.Tag = "6,5";
            this.学科课时统计ToolStripMenuItem.Text = "学科课时统计";
            this.学科课时统计ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // 班级课程计划表ToolStripMenuItem
            // 
            this.班级课程计划表ToolStripMenuItem.Name = "班级课程计划表ToolStripMenuItem";
            this.班级课程计划表ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.班级课程计划表ToolStripMenuItem.Tag = "6,6";
            this.班级课程计划表ToolStripMenuItem.Text = "班级课程计划表";
            this.班级课程计划表ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // 教师课程计划表ToolStripMenuItem
            // 
            this.教师课程计划表ToolStripMenuItem.Name = "教师课程计划表ToolStripMenuItem";
            this.教师课程计划表ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.教师课程计划表ToolStripMenuItem.Tag = "6,7";
            this.教师课程计划表ToolStripMenuItem.Text = "教师课程计划表";
            this.教师课程计划表ToolStripMenuItem.Click += new System.EventHandler(this.菜单ToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.排课软件首页ToolStripMenuItem,
            this.操作视频操作手册ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(62, 22);
            this.toolStripDropDownButton1.Text = "帮助@";
            // 
            // 排课软件首页ToolStripMenuItem
            // 
            this.排课软件首页ToolStripMenuItem.Name = "排课软件首页ToolStripMenuItem";
            this.排课软件首页ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.排课软件首页ToolStripMenuItem.Text = "排课软件&首页";
            this.排课软件首页ToolStripMenuItem.Click += new System.EventHandler(this.排课软件首页ToolStripMenuItem_Click);
            // 
            // 操作视频操作手册ToolStripMenuItem
            // 
            this.操作视频操作手册ToolStripMenuItem.Name = "操作视频操作手册ToolStripMenuItem";
            this.操作视频操作手册ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.操作视频操作手册ToolStripMenuItem.Text = "操作视频操作@手册";
            this.操作视频操作手册ToolStripMenuItem.Click += new System.EventHandler(this.操作视频操作手册ToolStripMenuItem_Click);
            // 
            // AboutTs
            // 
            AboutTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            AboutTs.Image = ((System.Drawing.Image)(resources.GetObject("AboutTs.Image")));
            AboutTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            AboutTs.Name = "AboutTs";
            AboutTs.Size = new System.Drawing.Size(53, 22);
            AboutTs.Text = "關於...";
            AboutTs.Click += new System.EventHandler(this.AboutTs_Click);
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.Transparent;
            panel1.Controls.Add(this.btnSave);
            panel1.Controls.Add(this.btnSearch);
            panel1.Controls.Add(this.btnRecover);
            panel1.Controls.Add(this.btnUpload);
            panel1.Controls.Add(this.btnSaveAs);
            panel1.Controls.Add(this.btnOpenSolution);
            panel1.Controls.Add(this.btnNewSolution);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(PreSchedulePb);
            panel1.Controls.Add(BaseDataPb);
            panel1.Controls.Add(ExportPb);
            panel1.Controls.Add(SchedulePb);
            panel1.Controls.Add(AutoSchedulePb);
            panel1.Controls.Add(RulePb);
            panel1.Controls.Add(LessonMngPb);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1038, 61);
            panel1.TabIndex = 23;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.ImageKey = "Cave.png";
            this.btnSave.ImageList = this.imageList2;
            this.btnSave.Location = new System.Drawing.Point(208, 11);
            this.btnSave.Margin = new System.Windows.Forms.Padding(0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 40);
            this.btnSave.TabIndex = 144;
            this.btnSave.Text = "保存";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "clouby.png");
            this.imageList2.Images.SetKeyName(1, "open.png");
            this.imageList2.Images.SetKeyName(2, "new.png");
            this.imageList2.Images.SetKeyName(3, "as.png");
            this.imageList2.Images.SetKeyName(4, "up.png");
            this.imageList2.Images.SetKeyName(5, "down.png");
            this.imageList2.Images.SetKeyName(6, "Cave.png");
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.White;
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearch.ImageKey = "up.png";
            this.btnSearch.ImageList = this.imageList2;
            this.btnSearch.Location = new System.Drawing.Point(618, 11);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(128, 40);
            this.btnSearch.TabIndex = 143;
            this.btnSearch.Text = "軟件定製查詢";
            this.btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnRecover
            // 
            this.btnRecover.BackColor = System.Drawing.Color.White;
            this.btnRecover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnRecover.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecover.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnRecover.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnRecover.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnRecover.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRecover.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRecover.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRecover.ImageKey = "new.png";
            this.btnRecover.ImageList = this.imageList2;
            this.btnRecover.Location = new System.Drawing.Point(505, 11);
            this.btnRecover.Margin = new System.Windows.Forms.Padding(0);
            this.btnRecover.Name = "btnRecover";
            this.btnRecover.Size = new System.Drawing.Size(105, 40);
            this.btnRecover.TabIndex = 142;
            this.btnRecover.Text = "恢復備份";
            this.btnRecover.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRecover.UseVisualStyleBackColor = false;
            this.btnRecover.Click += new System.EventHandler(this.btnRecover_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = System.Drawing.Color.White;
            this.btnUpload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpload.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnUpload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnUpload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpload.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUpload.ImageKey = "down.png";
            this.btnUpload.ImageList = this.imageList2;
            this.btnUpload.Location = new System.Drawing.Point(390, 11);
            this.btnUpload.Margin = new System.Windows.Forms.Padding(0);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(105, 40);
            this.btnUpload.TabIndex = 141;
            this.btnUpload.Text = "上傳方案";
            this.btnUpload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.BackColor = System.Drawing.Color.White;
            this.btnSaveAs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSaveAs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSaveAs.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnSaveAs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnSaveAs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveAs.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSaveAs.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSaveAs.ImageKey = "as.png";
            this.btnSaveAs.ImageList = this.imageList2;
            this.btnSaveAs.Location = new System.Drawing.Point(300, 11);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(80, 40);
            this.btnSaveAs.TabIndex = 140;
            this.btnSaveAs.Text = "另存為";
            this.btnSaveAs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSaveAs.UseVisualStyleBackColor = false;
            this.btnSaveAs.Click += new System.EventHandler(this.SaveAsTs_Click);
            // 
            // btnOpenSolution
            // 
            this.btnOpenSolution.BackColor = System.Drawing.Color.White;
            this.btnOpenSolution.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnOpenSolution.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenSolution.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnOpenSolution.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnOpenSolution.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnOpenSolution.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenSolution.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpenSolution.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenSolution.ImageKey = "open.png";
            this.btnOpenSolution.ImageList = this.imageList2;
            this.btnOpenSolution.Location = new System.Drawing.Point(115, 11);
            this.btnOpenSolution.Margin = new System.Windows.Forms.Padding(0);
            this.btnOpenSolution.Name = "btnOpenSolution";
            this.btnOpenSolution.Size = new System.Drawing.Size(80, 40);
            this.btnOpenSolution.TabIndex = 139;
            this.btnOpenSolution.Text = "課程表庫";
            this.btnOpenSolution.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOpenSolution.UseVisualStyleBackColor = false;
            this.btnOpenSolution.Click += new System.EventHandler(this.btnOpenSolution_Click);
            // 
            // btnNewSolution
            // 
            this.btnNewSolution.BackColor = System.Drawing.Color.White;
            this.btnNewSolution.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNewSolution.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNewSolution.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnNewSolution.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnNewSolution.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnNewSolution.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewSolution.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnNewSolution.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNewSolution.ImageKey = "clouby.png";
            this.btnNewSolution.ImageList = this.imageList2;
            this.btnNewSolution.Location = new System.Drawing.Point(25, 11);
            this.btnNewSolution.Margin = new System.Windows.Forms.Padding(0);
            this.btnNewSolution.Name = "btnNewSolution";
            this.btnNewSolution.Size = new System.Drawing.Size(80, 40);
            this.btnNewSolution.TabIndex = 138;
            this.btnNewSolution.Text = "新課表";
            this.btnNewSolution.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNewSolution.UseVisualStyleBackColor = false;
            this.btnNewSolution.Click += new System.EventHandler(this.btnNewSolution_Click);
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.DimGray;
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 60);
            panel2.Margin = new System.Windows.Forms.Padding(2);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1038, 1);
            panel2.TabIndex = 137;
            // 
            // PreSchedulePb
            // 
            PreSchedulePb.BackColor = System.Drawing.Color.Transparent;
            PreSchedulePb.Cursor = System.Windows.Forms.Cursors.Hand;
            PreSchedulePb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            PreSchedulePb.Image = null;
            PreSchedulePb.ImagePadding = new System.Windows.Forms.Padding(0);
            PreSchedulePb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            PreSchedulePb.LabelText = "預先課表  \r\n";
            PreSchedulePb.Location = new System.Drawing.Point(840, -15);
            PreSchedulePb.Margin = new System.Windows.Forms.Padding(4);
            PreSchedulePb.Name = "PreSchedulePb";
            PreSchedulePb.Size = new System.Drawing.Size(72, 72);
            PreSchedulePb.TabIndex = 130;
            PreSchedulePb.Visible = false;
            PreSchedulePb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // BaseDataPb
            // 
            BaseDataPb.BackColor = System.Drawing.Color.Transparent;
            BaseDataPb.Cursor = System.Windows.Forms.Cursors.Hand;
            BaseDataPb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            BaseDataPb.Image = null;
            BaseDataPb.ImagePadding = new System.Windows.Forms.Padding(0);
            BaseDataPb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            BaseDataPb.LabelText = "基础数据 \r\n";
            BaseDataPb.Location = new System.Drawing.Point(930, -15);
            BaseDataPb.Margin = new System.Windows.Forms.Padding(4);
            BaseDataPb.Name = "BaseDataPb";
            BaseDataPb.Size = new System.Drawing.Size(76, 72);
            BaseDataPb.TabIndex = 128;
            BaseDataPb.Visible = false;
            BaseDataPb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // ExportPb
            // 
            ExportPb.BackColor = System.Drawing.Color.Transparent;
            ExportPb.Cursor = System.Windows.Forms.Cursors.Hand;
            ExportPb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            ExportPb.Image = null;
            ExportPb.ImagePadding = new System.Windows.Forms.Padding(0);
            ExportPb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            ExportPb.LabelText = "导出课表  ";
            ExportPb.Location = new System.Drawing.Point(895, -10);
            ExportPb.Margin = new System.Windows.Forms.Padding(4);
            ExportPb.Name = "ExportPb";
            ExportPb.Size = new System.Drawing.Size(72, 72);
            ExportPb.TabIndex = 121;
            ExportPb.Visible = false;
            ExportPb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // SchedulePb
            // 
            SchedulePb.BackColor = System.Drawing.Color.Transparent;
            SchedulePb.Cursor = System.Windows.Forms.Cursors.Hand;
            SchedulePb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            SchedulePb.Image = null;
            SchedulePb.ImagePadding = new System.Windows.Forms.Padding(0);
            SchedulePb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            SchedulePb.LabelText = "課表調整  ";
            SchedulePb.Location = new System.Drawing.Point(784, -10);
            SchedulePb.Margin = new System.Windows.Forms.Padding(4);
            SchedulePb.Name = "SchedulePb";
            SchedulePb.Size = new System.Drawing.Size(72, 72);
            SchedulePb.TabIndex = 120;
            SchedulePb.Visible = false;
            SchedulePb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // AutoSchedulePb
            // 
            AutoSchedulePb.BackColor = System.Drawing.Color.Transparent;
            AutoSchedulePb.Cursor = System.Windows.Forms.Cursors.Hand;
            AutoSchedulePb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            AutoSchedulePb.Image = null;
            AutoSchedulePb.ImagePadding = new System.Windows.Forms.Padding(0);
            AutoSchedulePb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            AutoSchedulePb.LabelText = "自動排課  ";
            AutoSchedulePb.Location = new System.Drawing.Point(864, -15);
            AutoSchedulePb.Margin = new System.Windows.Forms.Padding(4);
            AutoSchedulePb.Name = "AutoSchedulePb";
            AutoSchedulePb.Size = new System.Drawing.Size(72, 72);
            AutoSchedulePb.TabIndex = 119;
            AutoSchedulePb.Visible = false;
            AutoSchedulePb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // RulePb
            // 
            RulePb.BackColor = System.Drawing.Color.Transparent;
            RulePb.Cursor = System.Windows.Forms.Cursors.Hand;
            RulePb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            RulePb.Image = null;
            RulePb.ImagePadding = new System.Windows.Forms.Padding(0);
            RulePb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            RulePb.LabelText = "排課規則  ";
            RulePb.Location = new System.Drawing.Point(765, -10);
            RulePb.Margin = new System.Windows.Forms.Padding(4);
            RulePb.Name = "RulePb";
            RulePb.Size = new System.Drawing.Size(72, 72);
            RulePb.TabIndex = 118;
            RulePb.Visible = false;
            RulePb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // LessonMngPb
            // 
            LessonMngPb.BackColor = System.Drawing.Color.Transparent;
            LessonMngPb.Cursor = System.Windows.Forms.Cursors.Hand;
            LessonMngPb.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            LessonMngPb.Image = null;
            LessonMngPb.ImagePadding = new System.Windows.Forms.Padding(0);
            LessonMngPb.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            LessonMngPb.LabelText = "課時方案  ";
            LessonMngPb.Location = new System.Drawing.Point(750, -10);
            LessonMngPb.Margin = new System.Windows.Forms.Padding(4);
            LessonMngPb.Name = "LessonMngPb";
            LessonMngPb.Size = new System.Drawing.Size(72, 72);
            LessonMngPb.TabIndex = 117;
            LessonMngPb.Visible = false;
            LessonMngPb.Click += new System.EventHandler(this.LessonMngPb_Click);
            // 
            // MainStatus
            // 
            MainStatus.ImageScalingSize = new System.Drawing.Size(32, 32);
            MainStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            AppVersionLabel,
            CompanyInfoLab});
            MainStatus.Location = new System.Drawing.Point(0, 592);
            MainStatus.Name = "MainStatus";
            MainStatus.Size = new System.Drawing.Size(1038, 25);
            MainStatus.TabIndex = 25;
            MainStatus.Text = "statusStrip1";
            // 
            // AppVersionLabel
            // 
            AppVersionLabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            AppVersionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            AppVersionLabel.Name = "AppVersionLabel";
            AppVersionLabel.Size = new System.Drawing.Size(72, 20);
            AppVersionLabel.Text = "當前版本：";
            // 
            // CompanyInfoLab
            // 
            CompanyInfoLab.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            CompanyInfoLab.ForeColor = System.Drawing.Color.Blue;
            CompanyInfoLab.Name = "CompanyInfoLab";
            CompanyInfoLab.Size = new System.Drawing.Size(304, 20);
            CompanyInfoLab.Text = "訂購及軟件定製電話：0000-00000000     www.vendor.example";
            CompanyInfoLab.Click += new System.EventHandler(this.CompanyInfoLab_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "mng.png");
            this.imageList1.Images.SetKeyName(1, "tag.png");
            this.imageList1.Images.SetKeyName(2, "connect.png");
            this.imageList1.Images.SetKeyName(3, "info.png");
            this.imageList1.Images.SetKeyName(4, "up.png");
            this.imageList1.Images.SetKeyName(5, "search.png");
            this.imageList1.Images.SetKeyName(6, "return.png");
            this.imageList1.Images.SetKeyName(7, "rectangle.png");
            // 
            // paneltree
            // 
            paneltree.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            paneltree.Controls.Add(this.treeView1);
            paneltree.Controls.Add(this.label1);
            paneltree.Dock = System.Windows.Forms.DockStyle.Left;
            paneltree.Location = new System.Drawing.Point(0, 86);
            paneltree.Margin = new System.Windows.Forms.Padding(2);
            paneltree.Name = "paneltree";
            paneltree.Size = new System.Drawing.Size(195, 506);
            paneltree.TabIndex = 31;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(193, 30);
            this.label1.TabIndex = 6;
            this.label1.Text = "功能菜單";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ClientPnl
            // 
            this.ClientPnl.BackColor = System.Drawing.Color.Transparent;
            this.ClientPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClientPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClientPnl.Location = new System.Drawing.Point(205, 86);
            this.ClientPnl.Name = "ClientPnl";
            this.ClientPnl.Size = new System.Drawing.Size(833, 506);
            this.ClientPnl.TabIndex = 32;
            this.ClientPnl.Visible = false;
            // 
            // PublishInfoBrowser
            // 
            this.PublishInfoBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PublishInfoBrowser.IsWebBrowserContextMenuEnabled = false;
            this.PublishInfoBrowser.Location = new System.Drawing.Point(0, 86);
            this.PublishInfoBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.PublishInfoBrowser.Name = "PublishInfoBrowser";
            this.PublishInfoBrowser.Size = new System.Drawing.Size(1038, 506);
            this.PublishInfoBrowser.TabIndex = 2;
            this.PublishInfoBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.PublishInfoBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PublishInfoBrowser_PreviewKeyDown);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnClose.Location = new System.Drawing.Point(195, 86);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(10, 506);
            this.btnClose.TabIndex = 33;
            this.btnClose.Text = "<";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // VC3MainFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1080, 616);
            this.Controls.Add(this.ClientPnl);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(paneltree);
            this.Controls.Add(this.PublishInfoBrowser);
            this.Controls.Add(panel1);
            this.Controls.Add(MainToolStrip);
            this.Controls.Add(MainStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "VC3MainFm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例排課平台-";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VC3MainFm_FormClosing);
            this.Load += new System.EventHandler(this.VC3MainFm_Load);
            this.Shown += new System.EventHandler(this.VC3MainFm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VC3MainFm_KeyDown);
            MainToolStrip.ResumeLayout(false);
            MainToolStrip.PerformLayout();
            panel1.ResumeLayout(false);
            MainStatus.ResumeLayout(false);
            MainStatus.PerformLayout();
            paneltree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container that owns imageList1 and imageList2. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip MainToolStrip;
        private System.Windows.Forms.Panel panel1;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA LessonMngPb;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA RulePb;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA AutoSchedulePb;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA SchedulePb;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA ExportPb;
        private System.Windows.Forms.StatusStrip MainStatus;
        private System.Windows.Forms.ToolStripStatusLabel AppVersionLabel;
        private System.Windows.Forms.ToolStripStatusLabel CompanyInfoLab;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA BaseDataPb;
        private TorsaRen.Extend.ControlEx.ExButton.PictureButtonA PreSchedulePb;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton AboutTs;
        /// <summary>
        /// Tree of feature groups. Leaf nodes carry integer codes in Tag, which
        /// treeView1_NodeMouseClick turns into pages.
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;
        /// <summary>
        /// Hidden until a solution opens, and toggled by btnClose.
        /// </summary>
        private System.Windows.Forms.Panel paneltree;
        /// <summary>
        /// Hosts one borderless page at a time, and its Tag is the record of that page.
        /// </summary>
        private System.Windows.Forms.Panel ClientPnl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOpenSolution;
        private System.Windows.Forms.Button btnNewSolution;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnRecover;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 排课软件首页ToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem 班级课时统计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 教师课时统计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 学科课时统计ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 班级课程计划表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 教师课程计划表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem 新建课程表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开课程表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 全校班级总课表打印ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全校教师总课表打印ToolStripMenuItem;
        /// <summary>
        /// Visible only in the home state. SetUIStatus hides it for every other step.
        /// </summary>
        private System.Windows.Forms.WebBrowser PublishInfoBrowser;
        /// <summary>
        /// Its Enabled state doubles as the unsaved-changes flag that WndProc checks on close.
        /// </summary>
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// A Label used as a button. Its arrow text shows which way the tree panel will move.
        /// </summary>
        private System.Windows.Forms.Label btnClose;
        private System.Windows.Forms.ToolStripMenuItem 操作视频操作手册ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存课程表ToolStripMenuItem;
        #endregion

        /// <summary>
        /// Returns null for a missing file instead of throwing.
        /// </summary>
        public Bitmap ReadImageFile(string path)
        {
            if (!File.Exists(path)) return null;
            // The whole file is read into memory and the stream is closed before returning.
            // Returning a new Bitmap copy means the result no longer depends on that stream.
            FileStream fs = File.OpenRead(path); //OpenRead
            int filelength = 0;
            filelength = (int)fs.Length; //获得文件长度 
            Byte[] image = new Byte[filelength]; //建立一个字节数组 
            fs.Read(image, 0, filelength); //按字节流读取
            Image result = System.Drawing.Image.FromStream(new MemoryStream(image));
            fs.Close();
            return new Bitmap(result);
        }

        private static DateTime GetTimeOfLastOpen(EnVCSolution solution)
        {
            return solution.TimeOfLastOpen;
        }
        /// <summary>
        /// Offers to save, then lists the server's recovery backups in a ServerSolution dialog.
        /// </summary>
        private void RecoveryTs_Click(object sender, EventArgs e)
        {
            if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            {
                DialogResult result = ExUI.ConfirmYesNoCancel("當前課程表“" + VC4WinFmApp.SolutionEngine.Solution.Name + "”存在修改，是否先保存課程表？");
                // As in UpdateTs_Click, saving runs only on OK, Cancel aborts, and anything else
                // continues unsaved.
                if (result == DialogResult.OK)
                {
                    KeyText<bool> r = VC4WinFmApp.SolutionEngine.SaveSolutionChange();
                    if (!r.Key)
                    {
                        ExUI.ShowErrInfo("保存課程方案失敗。" + r.Text);
                        return;
                    }
                }
                else if (result == DialogResult.Cancel) return;
            }

            if (VC4WinFmApp.SolutionEngine == null)
            {
                MessageBox.Show("請先選擇方案");
                return;
            }

            var ss = new View.ClientUI.VC3.ServerSolution();
            // The list comes from the server through VCClientAppCommon. An empty list shows a
            // message instead of the dialog.
            var data = VCClientAppCommon.GetServerRecoverySolution();
            // The recovery dialog opens only when the server returned at least one backup.
            if (data.Count > 0)
            {
                ss.LoadServerBackup(data);
                ss.ShowDialog();
            }
            else
            {
                MessageBox.Show("恢復數據為空");
            }

        }



        /// <summary>
        /// The new solution goes through this form's OpenSolution, so the tree and first page
        /// appear just as for an opened solution. Cancel does nothing.
        /// </summary>
        private void btnNewSolution_Click(object sender, EventArgs e)
        {
            SolutionEditFmVC3 fm = new SolutionEditFmVC3();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                OpenSolution(fm.GetNewSolution());
            }
        }

        private void pictureButtonB2_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// OpenSolution and the menu handler also call this directly, with a null sender and a
        /// synthetic left click, so it does not read sender.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            // Clicking a parent collapses every node first, so only one group is open at a time.
            // The node then toggles its own state.
            if (node != null && node.Nodes.Count > 0)
            {
                treeView1.CollapseAll();
                // CollapseAll has just collapsed this node too, so IsExpanded is false here and
                // Expand runs.
                if (node.IsExpanded) node.Collapse();
                else node.Expand();
            }

            // Group nodes carry no Tag in the designer, so clicking one only expands it. Leaf
            // nodes hold a seven-digit code.
            if (node.Tag != null)
            {
                // Node tags must be integer strings, because int.Parse throws on anything else.
                // Codes with no case show an "in progress" notice instead of opening a page.
                switch (int.Parse(node.Tag.ToString()))
                {
                    // The first three digits repeat the tree group's position: 111 for the first
                    // group through 777 for the seventh. Example: code 1110003 is the third leaf
                    // of group one and opens SubjectBaseMng.
                    case 1110001:
                        OpenWindows<View.ClientUI.New.SolutionBaseMng>(); break;
                    case 1110002: OpenWindows<View.ClientUI.New.GradeBaseMsg>(); break;
                    case 1110003: OpenWindows<SubjectBaseMng>(); break;
                    case 1110004: OpenWindows<TeacherBaseMng>(); break;
                    case 1110005: OpenWindows<ClassroomBaseMng>(); break;
                    case 2220010: OpenWindows<LessonCommonMng>(); break;
                    case 2220030: OpenWindows<LessonAssemblageMng>(); break;
                    // If this page type is still hosted at exit, FormClosing calls its
                    // SaveSetting.
                    case 3330010: OpenWindows<TimeCellSetupFm_DblLessonStart>(); break;
                    case 3330020: OpenWindows<View.ClientUI.New.PreSchedule.SquadPreSchedule>(); break;
                    case 3330030: OpenWindows<View.ClientUI.New.PreSchedule.TeacherPreSchedule>(); break;
                    case 3330040: OpenWindows<View.ClientUI.New.PreSchedule.SubjectPreSchedule>(); break;
                    case 3330050: OpenWindows<View.ClientUI.New.PreSchedule.ClassroomPreSchedule>(); break;
                    case 3330060: OpenWindows<View.ClientUI.New.Rule.TeacherSpecialRuleFm>(); break;
                    case 3330070: OpenWindows<View.ClientUI.New.Rule.SubjectSpecialRuleFm>(); break;
                    // This is the same page type that the auto-schedule step opens through
                    // SetUIStatus.
                    case 4440010: OpenWindows<Step4_Schedule2_Auto>(); break;
                    case 5550010: OpenWindows<SquadScheduleView>(); break;
                    case 5550020: OpenWindows<TeacherScheuleView>(); break;
                    case 5550030: OpenWindows<ClassroomScheuleView>(); break;
                    case 5550040: OpenWindows<View.ClientUI.New.ViewSchedule.AllSquadScheduleView>(); break;
                    case 5550050: OpenWindows<View.ClientUI.New.ViewSchedule.AllTeacherScheduleView>(); break;
                    case 5550060: OpenWindows<View.ClientUI.New.ViewSchedule.ScheduleBatchExportFm>(); break;
                    case 6660010: OpenWindows<View.ClientUI.New.Exam.ExamListFm>(); break;
                    case 6660020: OpenWindows<View.ClientUI.New.Exam.ScreeningListFm>(); break;
                    case 6660030: OpenWindows<View.ClientUI.New.Exam.ExamSubjectListFm>(); break;
                    case 6660040: OpenWindows<View.ClientUI.New.Exam.ExamRoomListFm>(); break;
                    case 6660050: OpenWindows<View.ClientUI.New.Exam.ExamTeacherSpecialSettingFm>(); break;
                    case 6660060: OpenWindows<View.ClientUI.New.Exam.ExamScheduleAutoFm>(); break;
                    case 6660070: OpenWindows<View.ClientUI.New.Exam.ExamPlanQueryMainFm>(); break;
                    case 6660080: OpenWindows<View.ClientUI.New.Exam.QueryDetails.TeacherExamStatisticsFm>(); break;
                    // This page can refuse to close. While it does, OpenWindows keeps it hosted
                    // and opens nothing else.
                    case 7770010: OpenWindows<View.ClientUI.New.TempAdjust.TempAdjustSettingFm>(); break;
                    case 7770020: OpenWindows<View.ClientUI.New.TempAdjust.AdjustMsgFm>(); break;
                    case 7770030: OpenWindows<QueryTeacherByTimeFm>(); break;
                    case 7770040: OpenWindows<LsnActCountFm_Squad>(); break;
                    case 7770050: OpenWindows<View.ClientUI.New.Statistics.TeacherLsnCountFm>(); break;
                    case 7770060: OpenWindows<LsnActCountFm_Subject>(); break;
                    case 7770070: OpenWindows<View.ClientUI.New.Statistics.SquadSubjectPlanFm>(); break;
                    case 7770080: OpenWindows<View.ClientUI.New.Statistics.TeacherSubjectPlanFm>(); break;
                    case 7770090: OpenWindows<View.ClientUI.New.Statistics.SubjectDistribute>(); break;
                    default: ExUI.ShowInfo("該功能正在努力制作中"); break;
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {

        }

        private void btnOpenSolution_Click(object sender, EventArgs e)
        {
            // Same guard as the other toolbar handlers: synchronise first when a solution is open.
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.TrySynchronizationClientModule();
            var fm = new SolutionMngFm();
            // A new solution is opened only if it differs from the current one, compared by
            // AutoId. Otherwise, if the dialog deleted the current solution, the tree and the
            // hosted page are cleared.
            if (fm.ShowDialog() == DialogResult.OK && (VC4WinFmApp.SolutionEngine == null || VC4WinFmApp.SolutionEngine.Solution.AutoId != fm.GetSolution().AutoId))
            {
                OpenSolution(fm.GetSolution());
            }
            else if (fm.CurrentIsDelete)
            {
                // Restores the start-up layout, leaving the home browser as the only content.
                paneltree.Visible = false;
                btnClose.Visible = false;
                ClientPnl.Visible = false;
                // The page is closed before Tag is cleared, so its own FormClosing handling runs.
                if (ClientPnl.Tag is System.Windows.Forms.Form)
                {
                    (ClientPnl.Tag as System.Windows.Forms.Form).Close();
                }
                ClientPnl.Tag = null;
            }
        }

        /// <summary>
        /// 打开课表
        /// </summary>
        /// <param name="solution"></param>
        public void OpenSolution(EnVCSolution solution)
        {
            // The tree and host panel are shown only when the application layer reports that the
            // solution opened.
            if (VC4WinFmApp.OpenSolution(solution))
            {
                // Failures while building manager groups or subject groups are swallowed, so the
                // solution still opens without them.
                try
                {
                    VC4WinFmApp.SolutionEngine.LessonMng.InitManagerGroup();
                }
                catch (Exception)
                {
                }
                try
                {
                    View.ClientUI.New.SubjectGroupHelper.InitSubjectGroup(true);
                }
                catch (Exception)
                {
                }



                // These three controls reverse what Load hid.
                paneltree.Visible = true;
                btnClose.Visible = true;
                ClientPnl.Visible = true;
                // After a solution opens, the first group is expanded and its first child is
                // selected and clicked, so a page is shown straight away.
                if (treeView1.Nodes.Count > 0)
                {
                    // The synthetic click expands group 0. The group node has no Tag, so no page
                    // opens yet.
                    treeView1_NodeMouseClick(null, new TreeNodeMouseClickEventArgs(treeView1.Nodes[0], MouseButtons.Left, 1, 0, 0));
                    if (treeView1.Nodes[0].Nodes.Count > 0)
                    {
                        // The node is selected first so DrawNode paints it as selected. The click
                        // that follows opens the page for its code, 1110001, which is
                        // SolutionBaseMng.
                        treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
                        treeView1_NodeMouseClick(null, new TreeNodeMouseClickEventArgs(treeView1.Nodes[0].Nodes[0], MouseButtons.Left, 1, 0, 0));
                    }
                }
            }
        }


        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The white fill clears whatever was drawn before for this node.
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            // Selected nodes are painted by hand in white on dark blue, and all other nodes use
            // the default drawing.
            if (e.State == TreeNodeStates.Selected)
            {
                // The equality test matches the Selected flag on its own. A node whose state also
                // has other flags set is drawn by default.
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                e.Graphics.DrawString(e.Node.Text, e.Node.NodeFont, Brushes.White, e.Bounds);
            }
            else
            {
                e.DrawDefault = true;
            }
        }



        /// <summary>
        /// Opens the product home page with the shell's default handler.
        /// </summary>
        private void 排课软件首页ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/products/81/");
        }

        /// <summary>
        /// KeyPreview is on in the designer, so the form sees these keys before the focused
        /// control. PerformClick reuses the menu handlers.
        /// </summary>
        private void VC3MainFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.N && e.Control) 新建课程表ToolStripMenuItem.PerformClick();
            if (e.KeyCode == Keys.O && e.Control) 打开课程表ToolStripMenuItem.PerformClick();
            if (e.KeyCode == Keys.S && e.Control) 保存课程表ToolStripMenuItem.PerformClick();
        }

        /// <summary>
        /// Null sender and args are passed because the target handler uses neither.
        /// </summary>
        private void 新建课程表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnNewSolution_Click(null, null);
        }

        /// <summary>
        /// Same pattern as the new-solution item: the shared open handler ignores its arguments.
        /// </summary>
        private void 打开课程表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnOpenSolution_Click(null, null);
        }

        private void PublishInfoBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Key presses in the browser are forwarded so the Ctrl+N, Ctrl+O and Ctrl+S shortcuts
            // still work while it has focus.
            VC3MainFm_KeyDown(sender, new KeyEventArgs(e.KeyData));
        }


        /// <summary>
        /// Example: tag "4,3" picks root 4, the fifth group, and its child 3, whose code 5550040
        /// opens AllSquadScheduleView. Tag "6,3" gives code 7770040 and LsnActCountFm_Squad.
        /// </summary>
        public void 菜单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null && item.Tag != null)
            {
                string tag = item.Tag.ToString();
                // The tag is split on commas and each piece is parsed as an integer: the first is
                // a root node index and the second a child index. Each index is used only when it
                // is within range.
                var txts = TelriRio2.ToList<int>(TelriRio2.Select<string, int>(tag.Split(','), item2 => int.Parse(item2)));

                // Tags are expected to hold two comma-separated integers, because txts[1] is read
                // after the root check.
                if (treeView1.Nodes.Count > txts[0])
                {
                    treeView1_NodeMouseClick(null, new TreeNodeMouseClickEventArgs(treeView1.Nodes[txts[0]], MouseButtons.Left, 1, 0, 0));
                    if (treeView1.Nodes[txts[0]].Nodes.Count > txts[1])
                    {
                        treeView1.SelectedNode = treeView1.Nodes[txts[0]].Nodes[txts[1]];
                        treeView1_NodeMouseClick(null, new TreeNodeMouseClickEventArgs(treeView1.SelectedNode, MouseButtons.Left, 1, 0, 0));
                    }
                }
            }
        }


        /// <summary>
        /// Returns whether the save succeeded. WndProc calls it with show false and uses the result
        /// to decide whether the close goes ahead.
        /// </summary>
        public bool SaveSolution(bool show = true)
        {
            // This uses the engine's own TrySynchronizationClientModule, not the VC4WinFmApp one
            // that the toolbar handlers call.
            if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.SolutionEngine.TrySynchronizationClientModule();
            // When show is false, as from the close prompt, null is passed instead of closing
            // event args, and no "saved" message is shown.
            bool ok = ScheduleHelpers.SaveSolution(show ? new FormClosingEventArgs(CloseReason.ApplicationExitCall, false) : null);
            if (ok)
            {
                if (show) ExUI.ShowInfo("保存成功");
            }
            return ok;
        }

        /// <summary>
        /// The menu item and Ctrl+S share SaveSolution, with the success message shown.
        /// </summary>
        private void 保存课程表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveSolution();
        }



        /// <summary>
        /// Same save path as the menu item, so both behave the same.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSolution();
        }

        private void btnRecover_Click(object sender, EventArgs e)
        {
            // Restore replaces local data irreversibly, so every precondition is checked before
            // the confirmation dialog is shown.
            var log = View.ClientUI.Class.ServerResult.ServerBackResult.GetBackLog();
            if (log == null)
            {
                ExUI.ShowErrInfo("暫未下載上傳記錄，請通過登陸學校雲端上傳數據後，再進行本操作");
                return;
            }

            // An empty push hash in the log is treated as "nothing newer to download".
            if (string.IsNullOrEmpty(log.pushhash))
            {
                ExUI.ShowErrInfo("數據已經是最新，無需再下載。");
                return;
            }
            // A StartTime of DateTime.MinValue means no time was obtained. The signed request
            // needs a timestamp, so the operation stops.
            if (Data.TimeHelper.StartTime == DateTime.MinValue)
            {
                ExUI.ShowErrInfo("無法正常獲取時間，請聯系管理員!");
                return;
            }
            if (ExUI.Confirm("確認要下載重置您本地的數據，此操作不可逆，是否繼續", "確認操作"))
            {
                // Show is used instead of ShowDialog, so the handler keeps running while the
                // progress form updates its text.
                var form = new View.ClientUI.New.MsgForm();
                form.Title = "下載數據";
                form.Msg = "正在檢查更新....";
                form.Show();
                // The same timestamp goes into both the query string and the signature, so the two
                // agree.
                long time = TimeHelper.GetTimeSpan();
                // The request is signed over licence id, push hash and timestamp with the licence
                // salt. The server log's hash selects which backup is downloaded.
                string urlStr = string.Format(Function.Constant.CloudServerUrl + @"client/download?pushhash={0}&timestamp={1}&licenseid={2}&sign={3}&token=" + Education.Base.MachineCodeHelper.GetMachineCode(), log.pushhash, time, AgencyInfo.LicenseId, Action.SignHelper.MakeSign(AgencyInfo.LicenseSalt, AgencyInfo.LicenseId.ToString(), log.pushhash, time.ToString()));
                // The file goes into the current directory as backup.zip, and UnZip then reads it
                // by that relative name. Both rely on the working directory staying the same.
                string filePath = HttpHelper.DownloadFile(urlStr, new DownloadProgressModel(), Environment.CurrentDirectory, "backup.zip");//方案下载到哪里
                // An empty path from the downloader is treated as a failed download.
                if (string.IsNullOrEmpty(filePath))
                {
                    ExUI.ShowErrInfo("下載數據更新包錯誤");
                    return;
                }
                form.Msg = "正在解壓數據包....";
                try
                {
                    // Extracts backup.zip into a backup folder in the working directory, where the
                    // worker below looks for its files.
                    TorsaRen.Pub.Helper.UnZipClass.UnZip("backup.zip", "backup");
                }
                catch (Exception kk)
                {
                    // When unzip fails, the downloaded file is read as text and shown with the
                    // error, so that a server error body saved as the zip becomes visible.
                    string txt = "";
                    try
                    {
                        txt = System.IO.File.ReadAllText("backup.zip");
                    }
                    catch (Exception)
                    {
                    }
                    ExUI.ShowErrInfo("解壓數據失敗：" + kk.Message + "     " + txt);
                    try
                    {
                        form.Close();
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }


                form.Msg = "正在恢復數據....";

                try
                {
                    // The restore runs on a thread-pool thread so the five-second wait and the
                    // file copy do not block the UI thread. Anything that touches this form from
                    // here goes through BeginInvoke.
                    System.Threading.ThreadPool.QueueUserWorkItem(ee =>
                    {
                        try
                        {
                            // A legacy database in the package is only copied aside under a name
                            // that carries the push hash. It is not recovered into the current
                            // store. Only the JSON form goes through SolutionMng.Recover.
                            if (File.Exists("backup/Data/templatedb.mdb"))
                            {
                                // The five-second pause runs before the database file is copied
                                // aside.
                                System.Threading.Thread.Sleep(5000);
                                // Example: push hash h123 gives a copy named with the fixed
                                // prefix, then h123, then .mdb, in the working directory.
                                File.Copy("backup/Data/templatedb.mdb", "備份數據" + log.pushhash + ".mdb");
                            }
                            else
                            {
                                // backup/data.json is the file name btnUpload writes before
                                // zipping, so an uploaded package restores through this branch.
                                string txt = System.IO.File.ReadAllText("backup/data.json");
                                Data.Restore.SolutionRestoreObject2 data2 = Newtonsoft.Json.JsonConvert.DeserializeObject<Data.Restore.SolutionRestoreObject2>(txt);
                                // The restored data is stamped with the server's push hash,
                                // replacing any DbConfigs that came in the package. A later upload
                                // or BackStatus check compares against this hash and treats local
                                // and cloud copies as in step.
                                data2.DbConfigs = new List<DbConfig>()
                                    {
                                        new DbConfig()
                                        {
                                            Key="pushhash",
                                            Value=log.pushhash
                                        }
                                    };
                                // Recover applies the deserialised object through the solution
                                // manager.
                                VC4WinFmApp.SolutionMng.Recover(data2);
                            }
                            try
                            {
                                // The success message is shown from the worker thread before the
                                // exit is posted.
                                ExUI.ShowInfo("下载並恢复數據成功，稍候請重啟程序!");
                                // Exit is posted to the UI thread because Application.Exit is
                                // being requested from a worker thread. The user is told to
                                // restart so the recovered data is loaded fresh.
                                this.BeginInvoke(new PKFunc<string, string>(ex2 =>
                                    {
                                        Application.Exit();
                                        return "";
                                    }), "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is handed to the UI thread as the delegate argument,
                            // so the error dialog is shown on the thread that owns the form.
                            this.BeginInvoke(new PKFunc<Exception, string>(ex2 =>
                            {
                                ExUI.ShowExceptioInfo("數據恢復失敗!", ex2);
                                return "";
                            }), ex);
                        }
                        finally
                        {
                            // Cleanup runs whether the restore succeeded or failed. The zip and
                            // the extracted folder are both deleted, so the next upload or restore
                            // starts from an empty working directory. Any failure while deleting
                            // is swallowed, so the progress form is closed only if both deletes
                            // succeed.
                            try
                            {
                                File.Delete("backup.zip");
                                Directory.Delete("backup", true);
                                this.BeginInvoke(new PKFunc<string, string>(ex2 =>
                                    {
                                        form.Close();
                                        return "";
                                    }), "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                }
                catch (Exception ee)
                {
                    // Only failures while queuing the work item land here. Errors inside it are
                    // handled on the worker.
                    ExUI.ShowExceptioInfo(ee);
                }
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Cancel ends the upload, Yes saves first, and No falls through without saving.
            if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl != null && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
            {
                DialogResult result = ExUI.ConfirmYesNoCancel("當前當前課程表存在修改，是否先保存課程表？");
                switch (result)
                {
                    case DialogResult.Cancel:
                        return;
                    // Choosing No uploads without saving. The save result under Yes is not checked
                    // before uploading.
                    case DialogResult.Yes:
                        SaveSolution();
                        break;
                }
            }

            // Status 60 only informs the user and the upload still continues. Status 66 stops the
            // upload here, and at start-up the same status exits the application.
            AbleStatus able = AbleStatusHelper.GetBackLog();
            if (able != null && able.status == 60)
            {
                ExUI.ShowInfo(able.msg);//提示token失效
            }
            else if (able != null && able.status == 66)
            {
                ExUI.ShowInfo(able.msg);//提示被禁用
                return;
            }

            // Without a server log the upload stops silently, because the request needs its push
            // hash.
            var log = ServerBackResult.GetBackLog();
            if (log == null) return;

            // ok starts true, so a log with no push hash (nothing uploaded yet) goes straight to
            // upload. A hash mismatch only proceeds if the user agrees to overwrite the cloud
            // copy. Declining returns.
            bool ok = true;//如果是新數據，可以直接上傳
            if (!string.IsNullOrEmpty(log.pushhash))
            {
                DbConfig hashConfig = VC4WinFmApp.SolutionMng.GetConfig("pushhash");
                // Local and cloud are in step only when the stored "pushhash" config equals the
                // server log's hash. A missing config counts as out of step.
                if (hashConfig == null || log.pushhash != hashConfig.Value)
                {
                    if (ExUI.Confirm("當前學校數據與雲端數據不一致，如果繼續，本地數據會覆蓋雲端數據，是否強制同步", "確認更新"))
                    {
                        ok = true;
                    }
                    else return;
                }
            }
            // Same guard as restore: the signature needs a timestamp.
            if (TimeHelper.StartTime == DateTime.MinValue)
            {
                ExUI.ShowErrInfo("無法正常獲取時間，請聯系管理員!");
                return;
            }

            if (ok)
            {
                //勾选后缀
                View.ClientUI.New.BaseMsg.MainSolutionChooseFm fm = new View.ClientUI.New.BaseMsg.MainSolutionChooseFm();
                string txt = "";
                // Cancelling the chooser returns before any progress form or file is created.
                if (fm.ShowDialog() == DialogResult.OK)
                {
                    // The chosen solutions are sent as a comma-separated list of AutoIds. For
                    // example, ids 3 and 7 give "3,7".
                    txt = string.Join(",", TelriRio2.ToArray<string>(TelriRio2.Select<EnVCSolution, string>(fm.Currents, item => item.AutoId.ToString())));
                }
                else return;

                var form = new View.ClientUI.New.MsgForm();
                form.Title = "上傳數據";
                form.Msg = "正在讀取數據....";
                form.Show();
                try
                {
                    // The id list chooses which solutions are exported into the restore object.
                    SolutionRestoreObject2 exp = VC4WinFmApp.SolutionMng.GetSolutionRestoreObject2(txt);
                    // The JSON is indented and uses default serializer settings.
                    string jsontxt = Newtonsoft.Json.JsonConvert.SerializeObject(exp, Newtonsoft.Json.Formatting.Indented, new Newtonsoft.Json.JsonSerializerSettings());

                    form.Msg = "正在創建備份數據....";
                    if (!System.IO.Directory.Exists("backup"))
                        System.IO.Directory.CreateDirectory("backup");
                    // The JSON is written to backup/data.json before zipping. ZipDir packs the
                    // whole backup folder, so any leftover files in it are uploaded too.
                    using (FileStream ms = new FileStream("backup/data.json", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        // Closing the writer flushes the JSON into the stream before the using
                        // block disposes it.
                        System.IO.StreamWriter dd = new StreamWriter(ms);
                        dd.WriteLine(jsontxt);
                        dd.Close();
                    }

                    // Path of the optional .mdb database inside the backup folder.
                    string docPath = "backup/Data/templatedb.mdb";
                    try
                    {
                        // Compaction failure aborts the upload only when the database file exists.
                        // If there is no database, the upload continues with the JSON alone.
                        VCClientAppCommon.CompactAccessDB(docPath);
                    }
                    catch (Exception kk)
                    {
                        if (File.Exists(docPath))
                        {
                            ExUI.ShowExceptioInfo("壓縮數據庫失敗！", kk);
                            return;
                        }
                    }

                    // The zip is created in the current directory under a fixed name. It is
                    // deleted after a server reply, and the backup folder is removed in finally.
                    TorsaRen.Pub.Helper.ZipClass.ZipDir(Environment.CurrentDirectory + "\\backup", "backup.zip", 5);

                    form.Msg = "正在上傳數據....";
                    long time = TimeHelper.GetTimeSpan();
                    // The zip is posted as form field "file" with no extra parameters. The URL is
                    // signed the same way as the download.
                    Helper.UploadFileModel model = new UploadFileModel
                    {
                        Url = string.Format(Function.Constant.CloudServerUrl + @"client/upload?pushhash={0}&timestamp={1}&licenseid={2}&sign={3}" + "&token=" + Education.Base.MachineCodeHelper.GetMachineCode(),
                            log.pushhash, time, AgencyInfo.LicenseId, Action.SignHelper.MakeSign(AgencyInfo.LicenseSalt, AgencyInfo.LicenseId.ToString(), log.pushhash, time.ToString())),
                        ClientPath = Environment.CurrentDirectory + "/backup.zip",
                        FileName = "backup.zip",
                        Name = "file",
                        Parameters = new System.Collections.Specialized.NameValueCollection(),
                    };
                    // An empty reply means the transfer failed. A non-empty reply that does not
                    // parse as ServerResult<BackupResult> is shown raw to the user.
                    string msg = HttpHelper.UploadFile(model);
                    if (string.IsNullOrEmpty(msg))
                        ExUI.ShowErrInfo("上傳失敗，服务器返回：");
                    else
                    {
                        //API返回更新的hash
                        ServerResult<BackupResult> result = null;
                        try
                        {
                            // A parse failure leaves result null, and the check below then reports
                            // the raw reply.
                            result = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerResult<BackupResult>>(msg);
                        }
                        catch (Exception)
                        {

                        }

                        if (result != null && result.data != null)
                        {
                            BackupResult data = result.data;
                            // On code 0 the new push hash from the server is stored, being added
                            // or updated, so the local copy matches the cloud. The open solution
                            // is then marked as in sync.
                            if (data.code == 0)
                            {
                                //成功
                                DbConfig config = VC4WinFmApp.SolutionMng.GetConfig("pushhash");
                                // Adding or updating keeps a single "pushhash" config, which the
                                // next upload and BackStatus compare against.
                                if (config == null)
                                {
                                    config = new DbConfig()
                                    {
                                        Key = "pushhash",
                                        Value = data.pushhash
                                    };
                                    VC4WinFmApp.SolutionMng.AddConfig(config);
                                }
                                else
                                {
                                    config.Value = data.pushhash;
                                    VC4WinFmApp.SolutionMng.ModifyConfig(config);
                                }
                                // The open solution is marked as in sync, and UpSolutionSync is
                                // then called on the business layer.
                                if (VC4WinFmApp.SolutionEngine != null) VC4WinFmApp.SolutionEngine.Solution.IsOutSync = false;
                                VCClientAppCommon.BizLogic.SolutionMng.UpSolutionSync();
                                ExUI.ShowInfo("上傳並恢復數據成功!");
                            }
                            else ExUI.ShowErrInfo(data.msg);
                        }
                        else ExUI.ShowErrInfo("上傳失敗，服务器返回：" + msg);
                    }
                    // The zip is deleted after any server reply. The return still runs finally,
                    // which closes the progress form and removes the backup folder.
                    System.IO.File.Delete("backup.zip");
                    return;
                }
                catch (Exception ee)
                {
                    // An exception is shown to the user, and finally still closes the form and
                    // removes the folder.
                    ExUI.ShowExceptioInfo(ee);
                }
                finally
                {
                    try
                    {
                        form.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        System.IO.Directory.Delete("backup", true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the tree panel. The page host, docked Fill, takes up the freed width.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The narrow label toggles the tree panel, and its arrow shows the direction it will
            // move.
            if (paneltree.Visible)
            {
                paneltree.Visible = false;
                btnClose.Text = ">";
            }
            else
            {
                paneltree.Visible = true;
                btnClose.Text = "<";
            }
        }

        /// <summary>
        /// Opens the help page through the shell.
        /// </summary>
        private void 操作视频操作手册ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/myhelp/82/");
        }

        /// <summary>
        /// Opens the product customisation page through the shell.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/products/81/11");
        }
    }
}
