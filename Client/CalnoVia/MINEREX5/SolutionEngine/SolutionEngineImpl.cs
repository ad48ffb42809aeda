/*
 * Holds one loaded timetable solution and connects the managers that edit it: base data, lessons,
 * and relations/rules, plus a ScheduleMngImpl built from data providers taken from those three
 * managers. The constructor loads the solution and its default examination and keeps a clone of
 * each for callers. It then builds the import, tree, counter, edit-tracking and configuration
 * helpers and calls ReBuild to create the data managers and the schedule manager. Each data
 * manager carries an IsModified flag: TrySynchronizationClientModule acts on the first one set,
 * reloads whatever depends on it, drops the cached providers and rebuilds or updates the schedule
 * manager. Save, Cancel and Rollback each replace ScheduleMng with a fresh instance seeded with a
 * different transient edit state and then raise NowSolutionScheduleChanged.
 */
using System;
using System.Collections.Generic;
using Data;
using Data.Exam;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.ScheduleMng;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class SolutionEngineImpl :ISolutionEngine
    {
        /// <summary>
        /// Never null once the constructor has run, because a null argument is replaced by the
        /// do-nothing _UIRoot.
        /// </summary>
        IUIRoot _UI = null;
        internal IUIRoot UI
        {
            get { return _UI; }
            private set { _UI = value; }
        } 

        /// <summary>
        /// _Solution is the record as read from BizLogic.SolutionMng and is what OnSolutionChanged
        /// compares against. Callers, and every ScheduleMngImpl built here, get _SolutionClone
        /// through the Solution property instead.
        /// </summary>
        EnVCSolution _Solution = null;
        EnVCExamination _Examination = null;
        EnVCExamination _ExaminationClone = null;
        EnVCSolution _SolutionClone = null;
        public BizLogicImpl BizLogic
        {
            get { return _BizLogic; }
            private set { _BizLogic = value; }
        }  BizLogicImpl _BizLogic = null;
        public bool IsInitSuccess
        {
            get { return _IsInitSuccess; }
            private set { _IsInitSuccess = value; }
        }
        bool _IsInitSuccess = false;

        public EnVCSolution Solution
        {
            get { return _SolutionClone; }
        }
        public EnVCExamination Examination
        {
            get { return _ExaminationClone; }
            // Examination returns the clone made here, not the object that was assigned.
            set
            {
                _Examination = value;
                _ExaminationClone = _Examination.Clone();
            }
        }

        public SolutionImportMng ImportMng
        {
            get { return _ImportMng; }
            private set { _ImportMng = value; }
        }
        SolutionImportMng _ImportMng = null;

        public EntityTreeBulderImpl SelectTreeBulder
        {
            get { return _SelectTreeBulder; }
            private set { _SelectTreeBulder = value; }
        }
        EntityTreeBulderImpl _SelectTreeBulder = null;

        public SolutionCounter Counter
        {
            get { return _Counter; }
            private set { _Counter =value; }
        }
        SolutionCounter _Counter = null;

        #region IScheduleEngine

        public EditTracker EditMng
        {
            get { return _EditMng; }
            private set { _EditMng = value; }
        }
        EditTracker _EditMng = null;

        public SolutionCfgMngImpl SolutionCfg
        {
            get { return _SolutionCfg; }
            private set { _SolutionCfg = value; }
        }
        SolutionCfgMngImpl _SolutionCfg = null;

        public SolutionPersonalizeImpl Personalize
        {
            get { return _Personalize; }
            private set { _Personalize = value; }
        }
        SolutionPersonalizeImpl _Personalize = null;

        public BaseDataMngImpl BaseDataMng
        {
            get { return _BaseDataMng; }
            private set { _BaseDataMng = value; }
        }
        BaseDataMngImpl _BaseDataMng = null;

        public LessonMngImpl LessonMng
        {
            get { return _LessonMng; }
            private set { _LessonMng = value; }
        }
        LessonMngImpl _LessonMng = null;

        public RlnAndRuleMngImpl RlnAndRuleMng
        {
            get { return _RlnAndRuleMng; }
            private set { _RlnAndRuleMng = value; }
        }private RlnAndRuleMngImpl _RlnAndRuleMng = null;

        public ScheduleMngImpl ScheduleMng
        {
            get { return _ScheduleMng; }
            private set { _ScheduleMng = value; }
        }
        private ScheduleMngImpl _ScheduleMng = null;

        public IScheduleEngine ScheduleEngine
        {
            get { return _ScheduleEngine; }
            private set { _ScheduleEngine = value; }
        }
        private IScheduleEngine _ScheduleEngine = null;

        /// <summary>
        /// The three provider fields are lazy caches: setting one to null makes the next read of
        /// its property fetch a fresh provider from the current manager.
        /// </summary>
        private DataProviderBaseData dataProviderBaseData = null;
        public DataProviderBaseData BaseDataProvider
        {
            get
            {
                // The message box appears on every read while the manager reports unsaved changes,
                // so callers clear IsModified before reading the provider when they rebuild.
                if (BaseDataMng.IsModified) System.Windows.Forms.MessageBox.Show("INFO：内部主体的数据已经发生改变，但没有保存（必须SaveAll才保存）");
                if (dataProviderBaseData == null) dataProviderBaseData = BaseDataMng.GetDataProvider();
                return dataProviderBaseData;
            }

        }
        private DataProviderLesson dataProviderLesson = null;
        public DataProviderLesson LessonProvider
        {
            get
            {
                if (LessonMng.IsModified) System.Windows.Forms.MessageBox.Show("INFO：内部主体的数据已经发生改变，但没有保存（必须SaveAll才保存）");
                if (dataProviderLesson == null) dataProviderLesson = LessonMng.GetDataProvider();
                return dataProviderLesson;
            }
        }

        private DataProviderRlnAndRule dataProviderRlnAndRule = null;
        public DataProviderRlnAndRule RlnAndRuleProvider
        {
            get
            {
                if (RlnAndRuleMng.IsModified) System.Windows.Forms.MessageBox.Show("INFO：内部主体的数据已经发生改变，但没有保存（必须SaveAll才保存）");
                if (dataProviderRlnAndRule == null) dataProviderRlnAndRule = RlnAndRuleMng.GetDataProvider();
                return dataProviderRlnAndRule;
            }
        }

        /// <summary>
        /// Keeps counting across trims, so entry numbers stay unique after old entries are removed
        /// from LogItems.
        /// </summary>
        int LogItemCount = 0;
        public IList<string> LogItems
        {
            get { return _LogItems; }
            private set { _LogItems = value; }
        }
        IList<string> _LogItems = null;
        #endregion
        /// <summary>
        /// UI may be null. An unknown solutionId throws. If there is no default examination,
        /// Examination stays null.
        /// </summary>
        public SolutionEngineImpl(IUIRoot UI,BizLogicImpl BizLogic, long solutionId,DtScheduleTransient transient)
        {
            if (UI == null) this.UI = new _UIRoot();
            else this.UI = UI;

            this.BizLogic = BizLogic;
            _Solution = this.BizLogic.SolutionMng.GetSolution(solutionId);
            if (_Solution == null) throw new Exception("加载课表失败！");
            _SolutionClone = _Solution.Clone();
           
            EnVCExamination exam = this.BizLogic.ExaminationMng.GetDefaultExamination(solutionId);
            if(exam != null)
            {
                _Examination = exam;
                _ExaminationClone = exam.Clone();
            }
            

            ImportMng = new SolutionImportMng(this);
            SelectTreeBulder = new EntityTreeBulderImpl(this);
            Counter = new SolutionCounter(this);
            EditMng = new EditTracker();
            // Configuration and personalization share one reader/writer, which is bound to the
            // original _Solution rather than the clone.
            SolutionCfgRW_UserBuf solutionCfgRW = new SolutionCfgRW_UserBuf(this.BizLogic,_Solution);
            SolutionCfg = new SolutionCfgMngImpl(solutionCfgRW );
            Personalize = new SolutionPersonalizeImpl(solutionCfgRW);

            // Called last because ScheduleMngImpl needs EditMng and the loaded Solution, both set
            // above.
            ReBuild(transient);
        }
        /// <summary>
        /// Replaces all three data managers and clears the cached providers before ScheduleMngImpl
        /// reads them, so it never receives providers from the discarded managers. A failed
        /// initialisation shows an error and is recorded in IsInitSuccess, but the method continues
        /// and still installs the cloud schedule engine.
        /// </summary>
        public void ReBuild(DtScheduleTransient transient)
        {
            BaseDataMng = new BaseDataMngImpl(this);
            LessonMng = new LessonMngImpl(this);
            RlnAndRuleMng = new RlnAndRuleMngImpl(this);
            dataProviderBaseData = null;
            dataProviderLesson = null;
            dataProviderRlnAndRule = null;
            ScheduleMng = new ScheduleMngImpl(UI, Solution, BaseDataProvider, LessonProvider, RlnAndRuleProvider, EditMng, transient);
            IsInitSuccess = ScheduleMng.InitScheduleResult.Key;
            if (!ScheduleMng.InitScheduleResult.Key)
            {
                string errStr = "初始化算法库失败（" + ScheduleMng.InitScheduleResult.Text + "）,您将不能使用自动完善功能";
                ExUI.ShowErrInfo( errStr);
            }
            ScheduleEngine = new ScheduleEngineImpl_Cloud();
        }
        /// <summary>
        /// Takes the current transient state (locks and placed acts) from the existing manager so
        /// the rebuilt one keeps the user's edits. It passes null when no manager exists yet.
        /// </summary>
        private void ReBuildScheduleMng()
        {
            DtScheduleTransient sct = (ScheduleMng == null) ? null :ScheduleMng.GetScheduleTransient();
            ScheduleMng = new ScheduleMngImpl(UI, Solution, BaseDataProvider, LessonProvider, RlnAndRuleProvider, EditMng,sct);
            IsInitSuccess = ScheduleMng.InitScheduleResult.Key;
            if (!ScheduleMng.InitScheduleResult.Key)
            {
                string errStr = "初始化算法库失败（" + ScheduleMng.InitScheduleResult.Text + "）,您将不能使用自动完善功能";
                ExUI.ShowErrInfo(errStr);
            }
        }
        /// <summary>
        /// Because the branches are else-if, only the highest-level modified manager is handled per
        /// call. Base data outranks lessons, which outrank rules. In each branch the flag is
        /// cleared before the provider is read again, which keeps the getter's unsaved-data message
        /// from appearing.
        /// </summary>
        public void TrySynchronizationClientModule()
        {
            string sourceLocation = ExDbg.GetCallerInfo(2);
            LogWrite("开始执行ReBuildModule（）来自于" + sourceLocation);

            // A base-data change cascades: the lesson and rule buffers are reloaded and all three
            // providers are dropped before the schedule manager is rebuilt.
            if (BaseDataMng.IsModified)
            {
                BaseDataMng.IsModified = false;
                LessonMng.ReLoadClientDataBuf(false);
                RlnAndRuleMng.ReLoadClientDataBuf();

                dataProviderBaseData = null;
                dataProviderLesson = null;
                dataProviderRlnAndRule = null;
                ReBuildScheduleMng();

                if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.BaseDataChanged });
            }
            else if (LessonMng.IsModified)
            {
                // A lesson change reloads the act list and the rule buffer. The base-data provider
                // is kept.
                LessonMng.ReLoadActList();
                LessonMng.IsModified = false;
                RlnAndRuleMng.ReLoadClientDataBuf();

                dataProviderLesson = null;
                dataProviderRlnAndRule = null;
                ReBuildScheduleMng();

                if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.LessonChanged });
            }
            else if (RlnAndRuleMng.IsModified)
            {
                // A rule-only change keeps the existing schedule manager and only refreshes its
                // rule data from a fresh provider.
                RlnAndRuleMng.IsModified = false;
                dataProviderRlnAndRule = null;
                ScheduleMng.RebuildRuleData(RlnAndRuleProvider);

                if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.RuleChanged });
            }

            LogWrite("结束执行ReBuildModule（）");
        }
        /// <summary>
        /// Rereads the solution record. Only a change to recycle mode, active days or section sizes
        /// forces the lesson and rule buffers to reload and the schedule manager to be rebuilt with
        /// the current edit state. Any other change just swaps in the new record and its clone.
        /// </summary>
        public void OnSolutionChanged()
        {
            EnVCSolution solution = BizLogic.SolutionMng.GetSolution(_Solution.AutoId);
            bool recycleModeNotChange = _Solution.RecycleMode == solution.RecycleMode &&
                                        _Solution.ActiveDayArrRv == solution.ActiveDayArrRv && 
                                        _Solution.SectionSizeArrRv == solution.SectionSizeArrRv;

            _Solution = solution;
            _SolutionClone = _Solution.Clone();

            if (!recycleModeNotChange)
            {
                LessonMng.ReLoadClientDataBuf(false);
                RlnAndRuleMng.ReLoadClientDataBuf();

                dataProviderLesson = null;
                dataProviderRlnAndRule = null;
                ReBuildScheduleMng();
            }

            // A change limited to state raises NowSolutionNameChanged; a change to the time grid
            // raises NowSolutionScheduleChanged so the UI reloads layout-dependent views.
            if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = recycleModeNotChange ? UIEventKind.NowSolutionNameChanged : UIEventKind.NowSolutionScheduleChanged }); 
        }

        /// <summary>
        /// The newest entry is inserted at index 0. When the count passes 1000, entries from index
        /// 300 on are removed. For example, 1001 entries lose indices 1000 down to 300 (701
        /// entries), leaving the 300 newest. Removing from the end backwards keeps the remaining
        /// indices valid during the loop.
        /// </summary>
        public void LogWrite(string info)
        {
            if (LogItems == null) LogItems = new List<string>();
            string strStatus = "["
                            + "BaseDataMng.IsModified="
                            + BaseDataMng.IsModified
                            + ",LessonMng.IsModified"
                            + LessonMng.IsModified
                            + ",RlnAndRuleMng.IsModified"
                            + RlnAndRuleMng.IsModified;
            LogItems.Insert(0, LogItemCount.ToString() + " " + strStatus + " " + info);
            LogItemCount++;

            if (LogItems.Count > 1000)
            {
                for (int idx = LogItems.Count - 1; idx >= 300; idx-- ) LogItems.RemoveAt(idx);
            }
        }
        public string GetTransientDescription()
        {
            DtScheduleTransient sct = ScheduleMng.GetScheduleTransient();
            return "EntityLockList=" + sct.EntityLockList.Count + ", ActList=" + sct.ActList.Count;
        }

        /// <summary>
        /// 获取当前编辑状态(含锁定对象...)
        /// </summary>
        /// <returns>不能是null值</returns>
        public DtScheduleTransient GetScheduleTransient()
        {
            return ScheduleMng.GetScheduleTransient();
        }

        #region Method
        /// <summary>
        /// 课表另存为,会自动保存编辑的对象等状态);
        /// </summary>
        /// <returns>返回 Key 表示另存课表对象，Text为课表名称，Value表示是否缺课时</returns>
        public KeyText<EnVCSolution> SaveAs(string solutionName)
        {
            // Uses the schedule manager's live edit state, so unsaved placements and locks are
            // written into the copy.
            DtScheduleTransient sct = this.GetScheduleTransient();
            return BizLogic.SolutionMng.CloneSolution(this.Solution, solutionName, sct);
        }
        /// <summary>
        /// Key为True则成功
        /// </summary>
        public KeyText<bool> ModifySchedule(EnVCSolution solution, string description, DtScheduleTransient value)
        {
            return BizLogic.SolutionMng.ModifySchedule(this.Solution, description, value, false);
        }
        /// <summary>
        /// 保存当前课表状态，Key为True则成功
        /// </summary>
        /// <returns></returns>
        public KeyText<bool> Save(string description)
        {
            // On success the saved state is merged back into LessonMng.ClientDataBuf, and the
            // schedule manager is rebuilt from that buffer with no transient state, so the buffer
            // and the stored schedule match.
            DtScheduleTransient value = ScheduleMng.GetScheduleTransient();
            KeyText<bool> ret = BizLogic.SolutionMng.ModifySchedule(this.Solution, description, value, false);
            if (ret.Key)
            {
                #region 保存成功后的处理
                if (value.EntityLockList != null)
                {
                    foreach (EntityLock entityLock in LessonMng.ClientDataBuf.EntityLockList)
                    {
                        // Each matched entry in the saved list is set to null, so the next loop
                        // sees only locks missing from the client buffer. Example: buffer holds A;
                        // saved list holds A unlocked, B locked and C unlocked. A becomes
                        // unlocked, a clone of B is added, and C is ignored.
                        int idx = value.EntityLockList.IndexOf(e=> e != null && e.Entity == entityLock.Entity);
                        if(idx >= 0){
                            entityLock.IsLocked = value.EntityLockList[idx].IsLocked;
                            value.EntityLockList[idx] = null;
                        }
                    }
                    foreach(EntityLock entityLock in value.EntityLockList) if(entityLock != null && entityLock.IsLocked)
                        LessonMng.ClientDataBuf.EntityLockList.Add(entityLock.Clone());
                }
                // Keyed by AutoId for lookup. Saved acts with no matching act in the client buffer
                // are not added to it.
                SortedDictionary<long, EnVCLessonAct> tmpDic = (value.ActList == null) ? null : value.ActList.ToSortedDictionary(enVCLessonAct => enVCLessonAct.AutoId);

                foreach (EnVCLessonAct clientAct in LessonMng.ClientDataBuf.LessonActList)
                {
                    EnVCLessonAct tmpAct;
                    if (tmpDic != null && tmpDic.TryGetValue(clientAct.AutoId, out tmpAct))
                    {
                        clientAct.IsLocked = tmpAct.IsLocked;
                        clientAct.TimeValue = tmpAct.TimeValue;
                    }
                }

                // Only the lesson provider is dropped, since only the lesson buffer changed.
                dataProviderLesson = null;//重建
                ScheduleMng = new ScheduleMngImpl(UI, Solution, BaseDataProvider, LessonProvider, RlnAndRuleProvider, EditMng,null);
                if (!ScheduleMng.InitScheduleResult.Key) ExUI.ShowErrInfo("初始化算法库失败（" + ScheduleMng.InitScheduleResult.Text);
                if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.NowSolutionScheduleChanged });
                #endregion
            }
            return ret;
        }
        public void Cancel()
        {
            // Discards unsaved edits by rebuilding from the client buffers with no transient
            // state, then tells the UI to reload.
            ScheduleMng = new ScheduleMngImpl(UI, Solution, BaseDataProvider, LessonProvider, RlnAndRuleProvider, EditMng, null);
            if (!ScheduleMng.InitScheduleResult.Key) ExUI.ShowErrInfo("初始化算法库失败（" + ScheduleMng.InitScheduleResult.Text);
            if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.NowSolutionScheduleChanged });
        }
        /// <summary>
        /// 根据数量，查询快照记录，如果输入count参数小于等于0则按100条计算
        /// </summary>
        public IList<DtSolutionSnapshot> QuerySnapshot(int count)
        {
            return BizLogic.SolutionMng.QuerySnapshot(Solution, count > 0 ? count : 100);
        }
        /// <summary>
        /// 直接删除课表的全部快照（清理资源）
        /// </summary>
        public void ClearSnapshot()
        {
            BizLogic.SolutionMng.ClearSnapshot(Solution);
        }
        public KeyText<bool> Rollback(DtSolutionSnapshot snapshot)
        {
            // A snapshot with no retrievable state fails without touching the current schedule
            // manager.
            DtScheduleTransient value = BizLogic.SolutionMng.GetRollbackTransient(snapshot);
            if (value == null) return new KeyText<bool>(false , "无法获取回退状态");

            // Drops acts with TimeValue 0 and acts whose time (checked as a double act when
            // IsDblAct is set) is not enabled in the current solution's grid. A rolled-back
            // placement can therefore only land on slots that are valid now. An empty or null list
            // is passed through unchanged.
            if (value.ActList != null && value.ActList.Count > 0)//必须是启用状态的活动节次
            {
                List<EnVCLessonAct> tmpList = new List<EnVCLessonAct>();
                VcSolution vcSolution = new VcSolution(Solution);
                foreach (EnVCLessonAct act in value.ActList)
                    if (act.TimeValue != 0 && vcSolution.TimeIsEnabled(act.Time, act.IsDblAct))
                        tmpList.Add(act);
                value.ActList = tmpList;
            }

            ScheduleMng = new ScheduleMngImpl(UI, Solution, BaseDataProvider, LessonProvider, RlnAndRuleProvider, EditMng, value);
            if (!ScheduleMng.InitScheduleResult.Key) ExUI.ShowErrInfo("初始化算法库失败（" + ScheduleMng.InitScheduleResult.Text);
            if (UI != null) UI.OnUIEvent(this, new UIEventArgs { Kind = UIEventKind.NowSolutionScheduleChanged });
            // The rollback log entry is written after the new manager is installed and the UI has
            // been notified.
            BizLogic.SolutionMng.WriteRollbackLog(snapshot);
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 课表结构检查
        /// </summary>
        /// <returns></returns>
        public SolutionCheckResult SelfCheck()
        {
            SolutionCheckResult ret = new SolutionCheckResult();
            ret.SolutionId = _Solution.AutoId;
            ret.ErrorInfoList = new List<string>();
            ret.ErrorInfoList.Add("目前算法未实现该功能");
            return ret;
        }
        #endregion

        /// <summary>
        /// Empty IUIRoot implementation used when the constructor receives no UI. The methods that
        /// send UI events can then call it without needing a real handler.
        /// </summary>
        private class _UIRoot : IUIRoot
        {
            public void SetUIStatus(UIStatus value)
            {
            }
            public void OnUIEvent(object sender, UIEventArgs e)
            {
            }
            public void OnFocusedCellEvent(object sender, FocusedCellEventArgs e)
            {
            }
            public void OnReferenceActEvent(object sender, ReferenceActEventArgs e)
            {
            }
        }
    }
}
