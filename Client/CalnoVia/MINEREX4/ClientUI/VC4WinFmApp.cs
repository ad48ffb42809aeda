/*
 * Static hub for client-wide state: the solution manager, the current solution engine, the UI
 * root, file paths, and shortcuts to the shared VCClientAppCommon settings. OpenSolution offers to
 * save unsaved edits in the current engine, then drops it. It then builds a new engine through
 * CreateSolution, which raises NowSolutionChanged on the UI root whether or not the engine
 * initialised. UIRoot must be set before a solution is opened, and SolutionMng before
 * OpenLastSolution runs. Members that act on the engine do nothing, or return null, while no
 * solution is open.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System;
using System.Windows.Forms;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 主App
    /// </summary>
    public static class VC4WinFmApp
    {
        internal static string ProgrameConfirmStr = "确认要退出程序?"; // 退出确认

        /// <summary>
        /// 尝试同步客户端模式
        /// </summary>
        public static void TrySynchronizationClientModule()
        {
            // SolutionEngine is null when no solution is open or the last open attempt failed; the
            // call is skipped then.
            if (SolutionEngine != null)
            {
                SolutionEngine.TrySynchronizationClientModule();
            }
        }

        /// <summary>
        /// 主窗体载入时, 在 WinFmAppInit 之后调用. 没有打开数据库时不能继续启动
        /// </summary>
        internal static bool PreInitialization()
        {
            // Startup may continue only when business logic is present.
            return VCClientAppCommon.BizLogic != null;
        }

        /// <summary>
        /// 启动时重新打开上次关闭时打开的方案 (VC3MainFm_FormClosing 记下它), 它仍存在时
        /// </summary>
        internal static void OpenLastSolution()
        {
            // A stored id of 0 means nothing was recorded, so no lookup is done. If GetSolution
            // returns null, because the solution no longer exists, nothing is opened.
            long autoId = UserEnv.UserConfig.LoadInt64(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.UserConfig_Arg_Keys.Schedule_Last_Solution_Id, 0);
            EnVCSolution solution = autoId == 0 ? null : SolutionMng.GetSolution(autoId);
            if (solution != null) VC3.VC3MainFm.Instance.OpenSolution(solution);
        }

        /// <summary>
        /// 用户环境设置
        /// </summary>
        internal static UserEnvironmentImpl UserEnv { get { return VCClientAppCommon.UserEnv; } }

        /// <summary>
        /// 列表绑定到 Excel
        /// </summary>
        internal static IBindToExcel BindToExcel { get { return VCClientAppCommon.BindToExcel; } }

        /// <summary>
        /// 客户端配置
        /// </summary>
        internal static IConfig ClientAppConfig { get { return VCClientAppCommon.ClientAppConfig; } }

        /// <summary>
        /// 班级树各层的名称
        /// </summary>
        internal static VcTagInfo TagInfo { get; } = new VcTagInfo();

        internal static IUIRoot UIRoot { get; set; }
        internal static string Path_DataTemplate { get; set; }
        /// <summary>
        /// Export and import both return the template path, so assigning Path_DataTemplate changes
        /// all three.
        /// </summary>
        internal static string Path_DataExport { get { return Path_DataTemplate; } }
        internal static string Path_DataImport { get { return Path_DataTemplate; } }

        internal static string Path_ScheduleOutput { get; set; }
        internal static string Path_SchedulePrintTemplate { get; set; }

        /// <summary>
        /// 方案管理，总体架构中一个方案使用一个端口，保存一个数据库实例
        /// </summary>
        internal static SolutionMng SolutionMng { get; set; }

        /// <summary>
        /// 方案引擎
        /// </summary>
        internal static SolutionEngine SolutionEngine { get; set; }

        /// <summary>
        /// 功能配色工具
        /// </summary>
        internal static VcViewColorConfig ColorCfg { get; set; }

        /// <summary>
        /// 开启编辑事件
        /// </summary>
        internal static EventHandler<RefScheduleArgs> OpenScheduleFm { get; set; }

        /// <summary>
        /// 检查数据有效性, 仅在主窗体载入时调用一次 !!!
        /// </summary>
        internal static SolutionCheckResult GetSolutionCheckResult()
        {
            // Returns null while no solution is open, so callers must handle a null result.
            if (SolutionEngine != null)
                return SolutionEngine.CheckSolution();
            return null;
        }

        /// <summary>
        /// 当前应用程序是否处于开发调试环境中
        /// </summary>
        internal static bool IsDebugEnvironment()
        {
            // Returns true unconditionally.
            return true;
        }

        /// <summary>
        /// 打开方案
        /// </summary>
        internal static bool OpenSolution(EnVCSolution enVCSolution)
        {
            if (SolutionEngine != null)
            {
                // The UI state is switched and pending messages are processed so that the change
                // is drawn before the save prompt or a long save.
                UIRoot.SetUIStatus(UIStatus.ScheduleState);
                Application.DoEvents();

                if (SolutionEngine.scheduleMngImpl.IsModified)
                {
                    DialogResult res = TorsaRen.Extend.ExUI.ConfirmYesNoCancel("您在编辑 "
                        + SolutionEngine.Solution.Name + " 方案过程中作了修改，您需要保存修改的数据吗？");

                    // Only OK saves and only Cancel aborts. Any other answer falls through, so the
                    // unsaved edits are dropped along with the engine.
                    if (res == DialogResult.OK)
                    {
                        var rtn = SolutionEngine.SaveSolutionChange();
                        // A failed save stops here and leaves the current engine open.
                        if (rtn.Key == false)
                        {
                            TorsaRen.Extend.ExUI.ShowErrInfo("放弃保存且关闭方案时，错误信息[" + rtn.Text);
                            return false;
                        }
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            // The old engine is released before the new one is built. If creation then fails or
            // throws, no solution is open.
            SolutionEngine = null;

            // While the application is testing, exceptions from CreateSolution propagate to the
            // caller. Otherwise any exception shows an error and returns false.
            if (VCClientAppCommon.IsApplicationTesting)
                return CreateSolution(enVCSolution);

            try
            {
                return CreateSolution(enVCSolution);
            }
            catch (Exception)
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("打开方案失败，检查服务端连接");
                return false;
            }
        }

        private static bool CreateSolution(EnVCSolution enVCSolution)
        {
            // The engine is built for the solution's AutoId and becomes current only if its
            // initialisation succeeded.
            var fm = new SolutionEngine(UIRoot, VCClientAppCommon.BizLogic, enVCSolution.AutoId, null);
            if (fm.IsInitSucceeded())
            {
                SolutionEngine = fm;
                // NowSolutionChanged is raised on success and on failure, so the UI refreshes in
                // both cases; after a failure it sees a null SolutionEngine.
                UIRoot.OnUIEvent(null, new CalnoVia.MINEREX.Model.UIEventArgs() { Kind = UIEventKind.NowSolutionChanged });
                return true;
            }
            else
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("打开方案失败，检查服务端连接");
                UIRoot.OnUIEvent(null, new CalnoVia.MINEREX.Model.UIEventArgs() { Kind = UIEventKind.NowSolutionChanged });
                return false;
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        internal static bool Confirm(string msg)
        {
            // Shows the message with a fixed prompt title and returns the user's answer as a bool.
            return TorsaRen.Extend.ExUI.Confirm(msg, "提示");
        }
    }
}
