/*
 * Client-side facade over the business layer's solution manager, covering solutions, configs,
 * temporary change acts, entity weights, public times and class times. Most methods forward to
 * VCClientAppCommon.BizLogic.SolutionMng. Queries tied to the open plan filter on
 * VC4WinFmApp.SolutionEngine.Solution.AutoId, so they need an engine to be loaded. Add, delete and
 * sequence calls turn exceptions into a false KeyText carrying the exception message. Deleting,
 * updating or cleaning the open solution also resets or reloads the shared engine and notifies the
 * UI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Common;
using Data.Exam;
using Data.Restore;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

internal class SolutionMng
{
    public SolutionRestoreObject GetSolutionRestoreObject(EnVCSolution solution)
    {
        return VCClientAppCommon.BizLogic.SolutionMng.GetSolutionRestoreObject(solution);
    }

    public SolutionRestoreObject2 GetSolutionRestoreObject2(string mainIds)
    {
        return VCClientAppCommon.BizLogic.SolutionMng.GetSolutionRestoreObject2(mainIds);
    }

    public DbConfig GetConfig(string key)
    {
        return VCClientAppCommon.BizLogic.SolutionMng.GetConfig(key);
    }

    public void AddConfig(DbConfig value)
    {
        VCClientAppCommon.BizLogic.SolutionMng.AddConfig(value);
    }

    public void ModifyConfig(DbConfig value)
    {
        VCClientAppCommon.BizLogic.SolutionMng.ModifyConfig(value);
    }

    public void Recover(SolutionRestoreObject2 value)
    {
        VCClientAppCommon.BizLogic.SolutionMng.Recover(value);
    }

    public void InitCustomer()
    {
        VCClientAppCommon.BizLogic.SolutionMng.InitCustomer();
    }

    public KeyText<bool> AddTempChangeAct(EnVCTempChangeAct value)
    {
        try
        {
            return VCClientAppCommon.BizLogic.SolutionMng.AddTempChangeAct(value);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    /// <summary>
    /// Exceptions become a false result with the message, so callers only need to check the key.
    /// </summary>
    public KeyText<bool> DeleteTempChangeAct(EnVCTempChangeAct value)
    {
        try
        {
            return VCClientAppCommon.BizLogic.SolutionMng.DeleteTempChangeAct(value);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    /// <summary>
    /// Deletes one by one and ignores the KeyText each single delete returns, so true means no
    /// delete threw. The first exception stops the loop, and acts deleted before it stay deleted.
    /// </summary>
    public KeyText<bool> DeleteTempChangeAct(List<EnVCTempChangeAct> values)
    {
        try
        {
            foreach (EnVCTempChangeAct value in values)
            {
                VCClientAppCommon.BizLogic.SolutionMng.DeleteTempChangeAct(value);
            }
            return new KeyText<bool>(true);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    /// <summary>
    /// Reads through the open engine's data-packet reader rather than the business layer, so it
    /// requires a loaded engine.
    /// </summary>
    public IList<EnVCTempChangeAct> GetTempChangeActs()
    {
        return VC4WinFmApp.SolutionEngine.BaseDataMng.ThisModule.BizLogic.DataPacketBuilder.SolutionDataReaderImpl(VC4WinFmApp.SolutionEngine.Solution.AutoId).ListTempChangeAct();
    }

	/// <summary>
	/// Returns the stored weight rows for the open solution only. Entities that never had a weight
	/// saved have no row here.
	/// </summary>
	public IList<EnVCEntityWeight> GetAllWeight()
    {
        WhereList whereList5 = new WhereList();
		whereList5.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
        return VCClientAppCommon.BizLogic.SolutionMng.QueryAllWeight(whereList5);
    }

    /// <summary>
    /// Builds one list per entity type: teachers, subjects and squads. Each list has one entry for
    /// every current entity of that type.
    /// </summary>
    public Dictionary<EntityType, List<EnVCEntityWeight>> GetAllWeightWithEntity()
    {

        // The stored rows are searched linearly for each entity. Rows that match an entity are
        // changed in place: their Entity property is set.
        IList<EnVCEntityWeight> weights = this.GetAllWeight();
        IList<EnVCSubject> list = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
        IList<EnVCTeacher> list2 = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(TeacherType.All);
        IList<EnVCSquad> list3 = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad();

        Dictionary<EntityType, List<EnVCEntityWeight>> result = new Dictionary<EntityType, List<EnVCEntityWeight>>();
        // Example: teacher 7 with a stored row of weight 2.5 gets that row back with Entity set.
        // Teacher 8 with no row gets a new, unsaved row with Weight 1.0. Stored rows whose entity
        // is no longer listed are left out of the result.
        result[EntityType.教师] = TelriRio2.ToList<EnVCEntityWeight>(TelriRio2.Select<EnVCTeacher, EnVCEntityWeight>(list2, (item) =>
        {
            EnVCEntityWeight weight = TelriRio2.FirstOrDefault<EnVCEntityWeight>(weights, (w) => { return w.EntityId == item.AutoId && w.EntityType == EntityType.教师; });
            if (weight != null) weight.Entity = item;
            else weight = new EnVCEntityWeight() { EntityId = item.AutoId, EntityType = EntityType.教师, Weight = 1.0, Entity = item };
            return weight;
        }));
        result[EntityType.学科] = TelriRio2.ToList<EnVCEntityWeight>(TelriRio2.Select<EnVCSubject, EnVCEntityWeight>(list, (item) =>
        {
            EnVCEntityWeight weight = TelriRio2.FirstOrDefault<EnVCEntityWeight>(weights, (w) => { return w.EntityId == item.AutoId && w.EntityType == EntityType.学科; });
            if (weight != null) weight.Entity = item;
            else weight = new EnVCEntityWeight() { EntityId = item.AutoId, EntityType = EntityType.学科, Weight = 1.0, Entity = item };
            return weight;
        }));
        result[EntityType.班级] = TelriRio2.ToList<EnVCEntityWeight>(TelriRio2.Select<EnVCSquad, EnVCEntityWeight>(list3, (item) =>
        {
            EnVCEntityWeight weight = TelriRio2.FirstOrDefault<EnVCEntityWeight>(weights, (w) => { return w.EntityId == item.AutoId && w.EntityType == EntityType.班级; });
            if (weight != null) weight.Entity = item;
            else weight = new EnVCEntityWeight() { EntityId = item.AutoId, EntityType = EntityType.班级, Weight = 1.0, Entity = item };
            return weight;
        }));
        return result;
    }

    /// <summary>
    /// The whole list is sent with the solution filter so the business layer can replace the
    /// solution's weights in one call. This call is not wrapped in try, so exceptions reach the
    /// caller.
    /// </summary>
    public KeyText<bool> DeleteAndUpdateAllWeight(IList<EnVCEntityWeight> list)
    {
        WhereList whereList5 = new WhereList();
        whereList5.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
        KeyValuePair<int, string> keyValuePair = VCClientAppCommon.BizLogic.SolutionMng.DeleteAndUpdateAllWeight(list, whereList5);
        // A positive key counts as success. Zero or a negative key returns false with the text
        // from the business layer.
        if (keyValuePair.Key > 0)
        {
            return new KeyText<bool>(true);
        }
        return new KeyText<bool>(false, keyValuePair.Value);
    }

	/// <summary>
	/// Rejects a duplicate before inserting. A duplicate is a row with the same solution, time
	/// value and location type.
	/// </summary>
	public KeyText<bool> AddPublicTime(EnVCPublicTime value)
    {
        try
        {
            WhereList whereList5 = new WhereList();
			whereList5.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
            // TimeValue is cast to long so it fits the integer where node.
            whereList5.Add(new WhereNodeInt("Time", (long)value.TimeValue));
            whereList5.Add(new WhereNodeInt("LocationType", value.LocationType));
            if (TelriRio2.Count<EnVCPublicTime>(VCClientAppCommon.BizLogic.SolutionMng.QueryPublicTime(whereList5)) > 0)
            {
                return new KeyText<bool>(false, "已经存在该时间");
            }
            return VCClientAppCommon.BizLogic.SolutionMng.AddPublicTime(value);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    public KeyText<bool> DeletePublicTime(EnVCPublicTime value)
    {
        try
        {
            return VCClientAppCommon.BizLogic.SolutionMng.DeletePublicTime(value);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

	public IList<EnVCPublicTime> GetPublishTimes()
    {
        WhereList whereList5 = new WhereList();
		whereList5.Add(new WhereNodeInt("SolutionId", VC4WinFmApp.SolutionEngine.Solution.AutoId));
        return VCClientAppCommon.BizLogic.SolutionMng.QueryPublicTime(whereList5);
    }

	/// <summary>
	/// Generic over root entities. The business layer reorders current and next within source.
	/// </summary>
	public KeyText<bool> UpdateSequence<T>(T current, T next, IList<T> source) where T : class, IRootEntity, new()
    {
        try
        {
            return VCClientAppCommon.BizLogic.SolutionMng.UpdateSequence<T>(current, next, source);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    public KeyText<bool> SetClassTime(List<EnVCClassTime> values)
    {
        try
        {
            return VCClientAppCommon.BizLogic.SolutionMng.SetClassTime(values);
        }
        catch (Exception ex)
        {
            return new KeyText<bool>(false, ex.Message);
        }
    }

    public IList<EnVCClassTime> GetClassTimes()
    {
		return VCClientAppCommon.BizLogic.SolutionMng.GetClassTimes(VC4WinFmApp.SolutionEngine.Solution);
    }

    /// <summary>
    /// Class times are keyed as 100 + section*10 + index. For example, section 2, index 3 looks for
    /// TimeValue 123.
    /// </summary>
    public EnVCClassTime GetClassTimeName(int section, int index)
    {
        int time = 100 + section * 10 + index;
        IList<EnVCClassTime> classTimes = this.GetClassTimes();
        EnVCClassTime model = (classTimes != null) ? TelriRio2.FirstOrDefault<EnVCClassTime>(classTimes, (item) => { return item.TimeValue == time; }) : null;
        // A stored entry is returned only if it has a non-empty name. Otherwise a name is made up.
        if (model != null && !string.IsNullOrEmpty(model.Name))
        {
            return model;
        }
        // The fallback is a new, unsaved object with only Name set. Index 1 gets the section's
        // enum description followed by "第1". Other indexes get just the number, such as "3".
        return new EnVCClassTime() { Name = (index == 1) ? (ExEnum.GetDescription<TimeDaysSection>((TimeDaysSection)section) + "第" + index) : index.ToString() };
    }

    /// <summary>
    /// A null Key from the business layer means the add failed. That result is returned as is, with
    /// no view settings written.
    /// </summary>
    public KeyText<EnVCSolution> AddSolution(EnVCSolution solution)
    {
        KeyText<EnVCSolution> keyText = VCClientAppCommon.BizLogic.SolutionMng.AddSolution(solution);
        if (keyText.Key == null)
        {
            return keyText;
        }
        // A new engine is created for the new plan just to write its default view settings: all
        // views share one UI config, font size 10 and the NewLine split. The config is cloned and
        // then assigned back, because editing the cloned object alone would not reach the stored
        // settings.
        SolutionEngine solutionEngine = new SolutionEngine(null, VCClientAppCommon.BizLogic, keyText.Key.AutoId, null);
        solutionEngine.SolutionCfg.AllLikeUICfg = true;
        VcViewConfig uicfg = solutionEngine.SolutionCfg.UICfg.Clone();
        uicfg.FontSizeCfg = VcViewConfig.FontSizeDef;
        uicfg.SplitOfProperty = ViewTextSplit.NewLine;
        solutionEngine.SolutionCfg.UICfg = uicfg;
        return keyText;
    }

	/// <summary>
	/// The open engine is cleared only after a successful delete of that same solution. The
	/// NowSolutionChanged event then lets the UI drop views of the removed plan.
	/// </summary>
	public KeyText<bool> DeleteSolution(EnVCSolution solution)
	{
		KeyText<bool> result = VCClientAppCommon.BizLogic.SolutionMng.DeleteSolution(solution);
		if (result.Key && VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution.AutoId == solution.AutoId)
		{
			VC4WinFmApp.SolutionEngine = null;
			VC4WinFmApp.UIRoot.OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.NowSolutionChanged
			});
		}
		return result;
	}

	/// <summary>
	/// Plain pass-through; the caller supplies the full filter, with no solution id added.
	/// </summary>
	public IList<EnVCSolution> QuerySolution(WhereList where)
    {
        return VCClientAppCommon.BizLogic.SolutionMng.QuerySolution(where);
    }

	public IList<EnVCTeacher> QueryTeachers(WhereList where)
    {
        return VCClientAppCommon.BizLogic.SolutionMng.QueryTeachers(where);
    }

    /// <summary>
    /// The acts are copied into a new list inside a transient schedule. The clone gets these acts
    /// and not the source plan's stored ones.
    /// </summary>
    public KeyText<EnVCSolution> CloneSolutionWithActs(EnVCSolution solution, string name, IList<EnVCLessonAct> acts)
    {
		return VCClientAppCommon.BizLogic.SolutionMng.CloneSolution(solution, name, new DtScheduleTransient
		{
			ActList = TelriRio2.ToList<EnVCLessonAct>(acts)
		});
    }

	/// <summary>
	/// Checks first that the solution still exists, so a removed plan gets a clear message instead
	/// of a failed modify.
	/// </summary>
	public KeyText<bool> UpdateSolution(EnVCSolution solution)
	{
		EnVCSolution enVCSolution = VCClientAppCommon.BizLogic.SolutionMng.GetSolution(solution.AutoId);
		if (enVCSolution == null)
		{
			return new KeyText<bool>(false, "该方案不存在, 无法修改!");
		}

		KeyText<bool> result = VCClientAppCommon.BizLogic.SolutionMng.ModifySolution(solution);
		// If the modified solution is the open one, the engine reloads it so the UI shows the new
		// values.
		if (result.Key && VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution.AutoId == solution.AutoId)
		{
			VC4WinFmApp.SolutionEngine.ReloadSolution();
		}
		return result;
	}

	public EnVCSolution GetSolution(long solutionId)
	{
		return VCClientAppCommon.BizLogic.SolutionMng.GetSolution(solutionId);
	}

	/// <summary>
	/// Unlike delete, the open engine is detached before the cleanup runs. It is detached whether
	/// or not the cleanup succeeds.
	/// </summary>
	public KeyText<IList<string>> CleanSolution(EnVCSolution solution)
	{
		if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution.AutoId == solution.AutoId)
		{
			VC4WinFmApp.SolutionEngine = null;
			VC4WinFmApp.UIRoot.OnUIEvent(this, new UIEventArgs
			{
				Kind = UIEventKind.NowSolutionChanged
			});
		}
		IList<string> value = VCClientAppCommon.BizLogic.SolutionMng.CleanUpSolution(solution);
		// The business layer's list of strings is returned as the key, with null text.
		return new KeyText<IList<string>>(value, (string)null);
	}
}
