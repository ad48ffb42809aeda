/*
 * Holds one scheduling solution open for editing and keeps a schedule engine (ScheduleMngImplV4)
 * built over it. The constructor loads the stored solution, keeps it as the original, and exposes
 * a clone of it as Solution. InitModules then creates the base-data, lesson and rule modules and
 * builds the engine from three data providers that are cached lazily. Whenever a module reports
 * changes, or a save or reload happens, the matching caches are cleared, the engine is replaced,
 * and the UI root is told through OnUIEvent. The three modules must exist before any provider
 * getter, rebuild or AppendDebugLog runs, because each of them reads the modules' IsModified
 * flags.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using CalnoVia.MINEREX5.SolutionEngine;
using Data;
using Data.Exam;
using Data.Rule;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BaseDataMngImpl = CalnoVia.MINEREX5.SolutionEngine.BaseDataMngImpl;
using LessonMngImpl = CalnoVia.MINEREX5.SolutionEngine.LessonMngImpl;
using RlnAndRuleMngImpl = CalnoVia.MINEREX5.SolutionEngine.RlnAndRuleMngImpl;

public class SolutionEngine : ISolutionEngine
{
	/// <summary>
	/// Every rebuild replaces this whole field with a new engine, so any code still holding the
	/// previous instance keeps working on the old one.
	/// </summary>
	internal ScheduleMngImplV4 scheduleMngImpl;

	public ScheduleMngImplV4 ScheduleMngImpl
	{
		get
		{
			return this.scheduleMngImpl;
		}
	}

	public bool IsAdjust
	{
		get
		{
			return this._Adjust;
		}
		// Pushes the flag into the current engine right away. ReLoadScheduleMngImpl passes
		// IsAdjust to the engine's constructor, and CurrentDataProviderLesson passes it to
		// ReLoadClientDataBuf.
		set
		{
			this._Adjust = value;
			if (this.scheduleMngImpl != null)
			{
				this.scheduleMngImpl.IsAdjust = value;
			}
		}
	}

	public BizLogicImpl BizLogic
	{
		get
		{
			return this.bizLogic;
		}
	}

	public EnVCSolution Solution
	{
		get
		{
			return this.workingSolution;
		}
	}

	/// <summary>
	/// Builds its result without inspecting the schedule. It carries the original solution's AutoId
	/// and exactly one fixed message.
	/// </summary>
	internal SolutionCheckResult CheckSolution()
	{
		SolutionCheckResult result = new SolutionCheckResult();
		result.SolutionId = this.GetOriginalSolution().AutoId;
		result.ErrorInfoList = new List<string>();
		result.ErrorInfoList.Add("重复排课冲突，不能保存。");
		return result;
	}

	/// <summary>
	/// Created at the end of InitModules with this engine as its argument, so it is null until
	/// InitModules has run.
	/// </summary>
	internal OperationHistoryLog watcher;

	/// <summary>
	/// Numbers each AppendDebugLog entry. It is incremented once per entry and never reset.
	/// </summary>
	private int logCounter;

	private IUIRoot uiRoot;

	private EnVCSolution originalSolution;

	private EnVCSolution workingSolution;

	private BizLogicImpl bizLogic;

	private bool initSucceeded;

	private SolutionImportMng solutionImportMng;

	private EntityTreeBulderImpl entityTreeBulderImpl;

	private SolutionCounter solutionCounter;

	private SolutionCfgMngImpl solutionCfgMng;

	private SolutionPersonalizeImpl solutionPersonalize;

	private BaseDataMngImpl baseDataMng;

	private LessonMngImpl lessonMng;

	private RlnAndRuleMngImpl rlnAndRuleMng;

	/// <summary>
	/// A null uiroot is replaced by NullUIRoot, so later OnUIEvent calls need no null check.
	/// BizLogic must be set before the solution lookup that reads it. An unknown solutionId throws
	/// before any module is created.
	/// </summary>
	public SolutionEngine(IUIRoot uiroot, BizLogicImpl bizLogic, long solutionId, DtScheduleTransient scheduleTransient)
	{
		if (uiroot == null)
		{
			this.SetUIRoot(new SolutionEngine.NullUIRoot());
		}
		else
		{
			this.SetUIRoot(uiroot);
		}
		this.SetBizLogic(bizLogic);
		this.SetOriginalSolution(this.BizLogic.SolutionMng.GetSolution(solutionId));
		if (this.GetOriginalSolution() == null)
		{
			throw new Exception("不存在指定的方案Id：");
		}
		// Edits go to this clone exposed as Solution, while the original is kept for its AutoId
		// and for reloads.
		this.SetWorkingSolution(this.GetOriginalSolution().Clone());
		// The default examination is optional. When there is none, Examination stays null.
		EnVCExamination defaultExamination = this.BizLogic.ExaminationMng.GetDefaultExamination(solutionId);
		if (defaultExamination != null)
		{
			this.Examination = defaultExamination.Clone();
		}
		this.SetSolutionImportMng(new SolutionImportMng(this));
		this.SetEntityTreeBulderImpl(new EntityTreeBulderImpl(this));
		this.SetSolutionCounter(new SolutionCounter(this));
		// A single user buffer is shared by the configuration and the personalization objects.
		SolutionCfgRW_UserBuf userBuf = new SolutionCfgRW_UserBuf(this.BizLogic, this.GetOriginalSolution());
		this.SetSolutionCfg(new SolutionCfgMngImpl(userBuf));
		this.SetSolutionPersonalize(new SolutionPersonalizeImpl(userBuf));
		this.InitModules(scheduleTransient);
	}

	/// <summary>
	/// The three modules are assigned before the engine is built, because the provider getters read
	/// BaseDataMng, LessonMng and RlnAndRuleMng.
	/// </summary>
	public void InitModules(DtScheduleTransient scheduleTransient)
	{
		this.SetBaseDataMng(new BaseDataMngImpl(this));
		this.SetLessonMng(new LessonMngImpl(this));
		this.SetRlnAndRuleMng(new RlnAndRuleMngImpl(this));
		// Arguments are evaluated left to right, so the base-data, lesson and rule providers are
		// fetched in that order, each from its cache if it was built earlier.
		this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), scheduleTransient);
		// Teacher special rules are sorted by Type and assigned after construction. Every later
		// rebuild in this class repeats this step.
		this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
		// initSucceeded is written only here. Later rebuilds that fail show an error but leave
		// IsInitSucceeded unchanged.
		this.SetInitSucceeded(this.scheduleMngImpl.InitScheduleResult.Key);
		// On failure the error is shown but setup continues, and watcher is still created.
		if (!this.scheduleMngImpl.InitScheduleResult.Key)
		{
			string input = string.Concat(new string[]
			{
				"排课 —— 初始化排课引擎失败。测算结果：",
				this.scheduleMngImpl.InitScheduleResult.Text,
				"。 请与您单位的排课负责人联系，获知如何修正问题数据。"
			});
			ExUI.ShowErrInfo(input);
		}
		this.watcher = new OperationHistoryLog(this);
	}

	internal IUIRoot GetUIRoot()
	{
		return this.uiRoot;
	}

	private void SetUIRoot(IUIRoot value)
	{
		this.uiRoot = value;
	}

	private EnVCSolution GetOriginalSolution()
	{
		return this.originalSolution;
	}

	private void SetOriginalSolution(EnVCSolution value)
	{
		this.originalSolution = value;
	}

	private EnVCSolution GetWorkingSolution()
	{
		return this.workingSolution;
	}

	private void SetWorkingSolution(EnVCSolution value)
	{
		this.workingSolution = value;
	}

	private void SetBizLogic(BizLogicImpl value)
	{
		this.bizLogic = value;
	}

	public bool IsInitSucceeded()
	{
		return this.initSucceeded;
	}

	private void SetInitSucceeded(bool value)
	{
		this.initSucceeded = value;
	}

	internal SolutionImportMng GetSolutionImportMng()
	{
		return this.solutionImportMng;
	}

	private void SetSolutionImportMng(SolutionImportMng value)
	{
		this.solutionImportMng = value;
	}

	private bool adjust;

	private bool _Adjust
	{
		get
		{
			return this.adjust;
		}
		set
		{
			this.adjust = value;
		}
	}

	private DataProviderBaseData dataProviderBaseData;

	private DataProviderLesson dataProviderLesson;

	private DataProviderRlnAndRule dataProviderRlnAndRule;

	internal EntityTreeBulderImpl GetEntityTreeBulderImpl()
	{
		return this.entityTreeBulderImpl;
	}

	private void SetEntityTreeBulderImpl(EntityTreeBulderImpl value)
	{
		this.entityTreeBulderImpl = value;
	}

	internal SolutionCounter GetSolutionCounter()
	{
		return this.solutionCounter;
	}

	private void SetSolutionCounter(SolutionCounter value)
	{
		this.solutionCounter = value;
	}

	private void SetSolutionCfg(SolutionCfgMngImpl value)
	{
		this.solutionCfgMng = value;
	}

	public SolutionCfgMngImpl SolutionCfg
	{
		get
		{
			return this.solutionCfgMng;
		}
	}

	public SolutionPersonalizeImpl GetSolutionPersonalize()
	{
		return this.solutionPersonalize;
	}

	private void SetSolutionPersonalize(SolutionPersonalizeImpl value)
	{
		this.solutionPersonalize = value;
	}

	private void SetBaseDataMng(BaseDataMngImpl value)
	{
		this.baseDataMng = value;
	}

	private void SetLessonMng(LessonMngImpl value)
	{
		this.lessonMng = value;
	}

	private void SetRlnAndRuleMng(RlnAndRuleMngImpl value)
	{
		this.rlnAndRuleMng = value;
	}

	public BaseDataMngImpl BaseDataMng
	{
		get
		{
			return this.baseDataMng;
		}
	}

	public LessonMngImpl LessonMng
	{
		get
		{
			return this.lessonMng;
		}
	}

	public RlnAndRuleMngImpl RlnAndRuleMng
	{
		get
		{
			return this.rlnAndRuleMng;
		}
	}

	/// <summary>
	/// Built once and then cached. If the module is flagged as modified, a message box appears, but
	/// the cached provider is still returned. Only TrySynchronizationClientModule clears this
	/// cache.
	/// </summary>
	public DataProviderBaseData GetDataProviderBaseData()
	{
		if (this.BaseDataMng.IsModified)
		{
			MessageBox.Show("GetClientDataBuf_BaseData");
		}
		if (this.dataProviderBaseData == null)
		{
			this.dataProviderBaseData = this.BaseDataMng.GetDataProvider();
		}
		return this.dataProviderBaseData;
	}

	public DataProviderLesson CurrentDataProviderLesson()
	{
		if (this.LessonMng.IsModified)
		{
			MessageBox.Show("GetClientDataBuf_BaseData");
		}
		if (this.dataProviderLesson == null)
		{
			// On a cache miss, the lesson client buffer is reloaded with the current IsAdjust
			// value before the provider is taken from it.
			this.LessonMng.ReLoadClientDataBuf(this.IsAdjust);
			this.dataProviderLesson = this.LessonMng.GetDataProvider();
		}
		return this.dataProviderLesson;
	}

	internal DataProviderRlnAndRule CurrentDataProviderRlnAndRule()
	{
		if (this.RlnAndRuleMng.IsModified)
		{
			MessageBox.Show("GetClientDataBuf_BaseData");
		}
		if (this.dataProviderRlnAndRule == null)
		{
			this.dataProviderRlnAndRule = this.RlnAndRuleMng.GetDataProvider();
		}
		return this.dataProviderRlnAndRule;
	}

	/// <summary>
	/// Always drops the lesson provider cache, so lessons are rebuilt. The base-data and rule
	/// providers are reused unless a caller cleared them first. With useOld true, the pending
	/// transient of the current engine carries over into the new one; with false, or when there is
	/// no engine yet, the new engine starts from null.
	/// </summary>
	public void ReLoadScheduleMngImpl(bool useOld = true)
	{
		this.dataProviderLesson = null;
		DtScheduleTransient dtScheduleTransient_ = (!useOld || this.scheduleMngImpl == null) ? null : this.scheduleMngImpl.GetScheduleTransient();
		this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), dtScheduleTransient_, this.IsAdjust);
		this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
		// On failure the method returns early, no ScheduleChanged event is raised, and the failed
		// engine stays assigned.
		if (!this.scheduleMngImpl.InitScheduleResult.Key)
		{
			string input = string.Concat(new string[]
			{
				"排课 —— 初始化排课引擎失败。测算结果：",
				this.scheduleMngImpl.InitScheduleResult.Text,
				"。 请与您单位的排课负责人联系，获知如何修正问题数据。"
			});
			ExUI.ShowErrInfo(input);
			return;
		}
		this.GetUIRoot().OnUIEvent(this, new UIEventArgs
		{
			Kind = UIEventKind.ScheduleChanged
		});
	}

	/// <summary>
	/// Only one branch runs per call, in priority order: base data, then lessons, then rules. For
	/// example, if base data and lessons are both modified, only the first branch runs, and
	/// LessonMng.IsModified stays true, so a later call can still take the lesson branch.
	/// </summary>
	public void TrySynchronizationClientModule()
	{
		this.AppendDebugLog(" TrySynchronizationClientModule：" + ExDbg.GetCallerInfo(2));
		if (this.BaseDataMng.IsModified)
		{
			// The flag is cleared before the providers are rebuilt, because the provider getters
			// show a message box while a module is flagged. A base-data change clears all three
			// caches.
			this.BaseDataMng.IsModified = false;
			this.LessonMng.ReLoadClientDataBuf(false);
			this.RlnAndRuleMng.ReLoadClientDataBuf();
			this.dataProviderBaseData = null;
			this.dataProviderLesson = null;
			this.dataProviderRlnAndRule = null;
			this.ReLoadScheduleMngImpl(true);
			this.GetUIRoot().OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.BaseDataChanged
			});
		}
		else if (this.LessonMng.IsModified)
		{
			// The act list is reloaded before the flag is cleared. Base-data provider caching is
			// kept, and only the lesson and rule caches are dropped.
			this.LessonMng.ReLoadActList();
			this.LessonMng.IsModified = false;
			this.RlnAndRuleMng.ReLoadClientDataBuf();
			this.dataProviderLesson = null;
			this.dataProviderRlnAndRule = null;
			this.ReLoadScheduleMngImpl(true);
			this.GetUIRoot().OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.LessonChanged
			});
		}
		else if (this.RlnAndRuleMng.IsModified)
		{
			this.RlnAndRuleMng.IsModified = false;
			this.dataProviderRlnAndRule = null;
			this.ReLoadScheduleMngImpl(true);
			this.GetUIRoot().OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.RuleChanged
			});
		}
		this.AppendDebugLog("TrySynchronizationClientModule");
	}

	/// <summary>
	/// The solution is re-read by the original AutoId. If the lookup returns null, the Name
	/// comparison throws.
	/// </summary>
	public void ReloadSolution()
	{
		EnVCSolution solution = this.GetOriginalSolution();
		EnVCSolution solution2 = this.BizLogic.SolutionMng.GetSolution(this.GetOriginalSolution().AutoId);
		// When the stored name differs from the loaded one, flag is true. The engine is then left
		// as it was, and the screen gets NowSolutionNameChanged.
		bool flag = solution != null && solution.Name != solution2.Name;
		this.SetOriginalSolution(solution2);
		this.SetWorkingSolution(solution2.Clone());
		if (!flag)
		{
			this.LessonMng.ReLoadClientDataBuf(false);
			this.RlnAndRuleMng.ReLoadClientDataBuf();
			this.dataProviderLesson = null;
			this.dataProviderRlnAndRule = null;
			// The engine is built with a null transient. ReLoadScheduleMngImpl(true) at the end
			// then rebuilds it again, carrying this engine's transient and raising ScheduleChanged
			// on success.
			this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), null);
			this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
			// flag is reused here. If the engine fails to initialise, flag becomes true and the
			// final event is NowSolutionNameChanged instead of NowSolutionChanged.
			flag = !this.scheduleMngImpl.InitScheduleResult.Key;
			if (flag)
			{
				ExUI.ShowErrInfo("排课 —— 初始化排课引擎失败。测算结果：" + this.scheduleMngImpl.InitScheduleResult.Text);
			}
			this.ReLoadScheduleMngImpl(true);
		}
		this.GetUIRoot().OnUIEvent(this, new UIEventArgs
		{
			Kind = (flag ? UIEventKind.NowSolutionNameChanged : UIEventKind.NowSolutionChanged)
		});
	}

	private IList<string> debugLog;

	public IList<string> GetDebugLog()
	{
		return this.debugLog;
	}

	private void SetDebugLog(IList<string> value)
	{
		this.debugLog = value;
	}

	/// <summary>
	/// Entries are inserted at index 0, so the newest entry comes first. Each entry holds the
	/// counter, a snapshot of the three IsModified flags, and the message, separated by CRLF.
	/// </summary>
	public void AppendDebugLog(string message)
	{
		if (this.GetDebugLog() == null)
		{
			this.SetDebugLog(new List<string>());
		}
		string str = string.Concat(new object[]
		{
			"BaseDataMng.IsModified：",
			this.BaseDataMng.IsModified,
			"，LessonMng.IsModified：",
			this.LessonMng.IsModified,
			"，RlnAndRuleMng.IsModified：",
			this.RlnAndRuleMng.IsModified
		});
		this.GetDebugLog().Insert(0, this.logCounter.ToString() + "\r\n" + str + "\r\n" + message);
		this.logCounter++;
		// Trimming starts once the count passes 1000. On the 1001st insert, indices 1000 down to
		// 300 are removed, which leaves the newest 300 entries.
		if (this.GetDebugLog().Count > 1000)
		{
			for (int i = this.GetDebugLog().Count - 1; i >= 300; i--)
			{
				this.GetDebugLog().RemoveAt(i);
			}
		}
	}

	public DtScheduleTransient GetScheduleTransient()
	{
		return this.scheduleMngImpl.GetScheduleTransient();
	}

	/// <summary>
	/// The current Solution and its pending transient are cloned under a new name. The open engine
	/// is neither rebuilt nor saved.
	/// </summary>
	public KeyText<EnVCSolution> SaveAs(string solutionName)
	{
		DtScheduleTransient scheduleTransient = this.GetScheduleTransient();
		return this.BizLogic.SolutionMng.CloneSolution(this.Solution, solutionName, scheduleTransient);
	}

	public KeyText<bool> SaveSolutionChange()
	{
		// The old engine is kept so that its WriteHistory setting can be copied onto whichever
		// engine is current at the end.
		ScheduleMngImplV4 scheduleMngImplV = this.scheduleMngImpl;
		DtScheduleTransient scheduleTransient = this.scheduleMngImpl.GetScheduleTransient();
		KeyText<bool> keyText;
		// A null list counts the same as an empty one. When there are no pending acts and no
		// entity locks, the schedule is still written, the ModifySchedule result is ignored, and
		// true is returned.
		if ((scheduleTransient.ActList == null || scheduleTransient.ActList.Count == 0) && (scheduleTransient.EntityLockList == null || scheduleTransient.EntityLockList.Count == 0))
		{
			this.BizLogic.SolutionMng.ModifySchedule(this.Solution, DateTime.Now.ToString(), scheduleTransient, false);
			// Unlike the other branch, this rebuild keeps the cached lesson provider. The new
			// engine starts with a null transient, and no initialisation check is made here.
			this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), null);
			this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
			this.GetUIRoot().OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.ScheduleChanged
			});
			keyText = new KeyText<bool>(true);
		}
		else
		{
			KeyText<bool> keyText2 = this.BizLogic.SolutionMng.ModifySchedule(this.Solution, DateTime.Now.ToString(), scheduleTransient, false);
			if (keyText2.Key)
			{
				// Lessons receive the saved transient before the lesson cache is cleared, so the
				// rebuilt provider reflects the saved acts.
				this.LessonMng.SetScheduleTransient(scheduleTransient);
				this.dataProviderLesson = null;
				this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), null);
				this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
				if (!this.scheduleMngImpl.InitScheduleResult.Key)
				{
					ExUI.ShowErrInfo("排课 —— 初始化排课引擎失败。测算结果：" + this.scheduleMngImpl.InitScheduleResult.Text);
				}
				this.GetUIRoot().OnUIEvent(this, new UIEventArgs
				{
					Kind = UIEventKind.NowSolutionScheduleChanged
				});
			}
			keyText = keyText2;
		}
		this.scheduleMngImpl.WriteHistory = scheduleMngImplV.WriteHistory;
		return keyText;
	}

	public bool IsActChange()
	{
		DtScheduleTransient scheduleTransient = this.scheduleMngImpl.GetScheduleTransient();
		// Returns true when there are pending acts, pending entity locks, or when
		// Solution.IsOutSync is set. Null lists count as empty.
		return (scheduleTransient.ActList != null && scheduleTransient.ActList.Count != 0) || (scheduleTransient.EntityLockList != null && scheduleTransient.EntityLockList.Count != 0) || this.Solution.IsOutSync;
	}

	/// <summary>
	/// Only a successful save drops the lesson cache and rebuilds the engine with a null transient.
	/// In neither case is a UI event raised; the caller receives the KeyText as returned.
	/// </summary>
	public KeyText<bool> SaveAdjustSolutionChange(DateTime beginTime, DateTime endTime, List<EnVCTempChangeAct> acts)
	{
		DtScheduleTransient scheduleTransient = this.scheduleMngImpl.GetScheduleTransient();
		KeyText<bool> keyText = this.BizLogic.SolutionMng.ModifyAdjustSchedule(this.Solution, scheduleTransient, beginTime, endTime, acts);
		if (keyText.Key)
		{
			this.dataProviderLesson = null;
			this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), null);
			this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
			if (!this.scheduleMngImpl.InitScheduleResult.Key)
			{
				ExUI.ShowErrInfo("排课 —— 初始化排课引擎失败。测算结果：" + this.scheduleMngImpl.InitScheduleResult.Text);
			}
		}
		return keyText;
	}

	/// <summary>
	/// The engine is rebuilt from the providers as currently cached, with a null transient, so
	/// pending unsaved changes are not carried over. NowSolutionScheduleChanged is raised even when
	/// initialisation fails.
	/// </summary>
	public void RebuildScheduleMngImpl()
	{
		this.scheduleMngImpl = new ScheduleMngImplV4(this.GetUIRoot(), this.Solution, this.GetDataProviderBaseData(), this.CurrentDataProviderLesson(), this.CurrentDataProviderRlnAndRule(), null);
		this.scheduleMngImpl.ListTeacherSpecialRule = TelriRio2.ToList<EnVCTeacherSpecialRule>(TelriRio2.OrderBy<EnVCTeacherSpecialRule, TeacherSpecialRuleType>(this.RlnAndRuleMng.ListTeacherSpecialRule(), (EnVCTeacherSpecialRule item) => item.Type));
		if (!this.scheduleMngImpl.InitScheduleResult.Key)
		{
			ExUI.ShowErrInfo("排课 —— 初始化排课引擎失败。测算结果：" + this.scheduleMngImpl.InitScheduleResult.Text);
		}
		this.GetUIRoot().OnUIEvent(this, new UIEventArgs
		{
			Kind = UIEventKind.NowSolutionScheduleChanged
		});
	}

	public EnVCExamination Examination
	{
		get
		{
			return this.examination;
		}
		set
		{
			this.examination = value;
		}
	}

	private EnVCExamination examination;

	/// <summary>
	/// Every member is a no-op. The constructor uses this class when no UI root is given, so engine
	/// events are then discarded.
	/// </summary>
	private class NullUIRoot : IUIRoot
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
