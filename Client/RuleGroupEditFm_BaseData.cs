/*
 * Edits one rule group: its name, a hidden sequence and invalid flag, a set of time rules held by
 * the rule edit panel, and a member list of squads, subjects or teachers. Callers set the source
 * group (null for a new group) and, for a new group, the member type before the form loads. Load
 * then builds or fetches the editing group, and every later step reads and writes that one object.
 * Control values are copied into it only when saving. Saving runs on closing with OK or from the
 * save-and-new button; it validates the name, adds or modifies through the solution engine's rule
 * manager, records the saved group and raises DataSaved or DataUpdated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using VCClientAppCommon = CalnoVia.MINEREX.BizLogic.VCClientAppCommon;
using CalnoVia.MINEREX4.ClientUI;

/// <summary>
/// 规则组编辑窗口
/// </summary>
internal partial class RuleGroupEditFm_BaseData : Form
{
    #region 构造

    /// <summary>
    /// 构造
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RuleGroupEditFm_BaseData()
    {
        // RulesEdit is created inside InitializeComponent, so that call must come first; the panel
        // then gets its colors, view settings and a solution wrapper from the app-wide engine
        // before Load hands it the group's rules.
        this.InitializeComponent();

        //初始化规则编辑面板
        this.RulesEdit.SetColorConfig(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.ColorCfg);
        this.RulesEdit.SetViewConfig(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
        this.RulesEdit.SetSolution(new VcSolution(CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution));
    }

    /// <summary>
    /// 成员类型
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Type GetMemberType()
    {
        return this.memberType;
    }

    /// <summary>
    /// 成员类型
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetMemberType(Type type)
    {
        // For a new group this must be set before Load runs, because Load takes the stored member
        // type name from it; for an existing group Load replaces it with the type recorded on the
        // group.
        this.memberType = type;
    }

    /// <summary>
    /// 编辑的实体原始值
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnVCGroupOfRule GetSourceGroup()
    {
        return this.sourceGroup;
    }

    /// <summary>
    /// 编辑的实体原始值
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSourceGroup(EnVCGroupOfRule group)
    {
        // Null makes Load create a new group; otherwise Load uses only this group's AutoId to
        // fetch the full extended group.
        this.sourceGroup = group;
    }

    /// <summary>
    /// 编辑的实体修改值
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnVCGroupOfRule GetSavedGroup()
    {
        // Stays null until a save succeeds: after an add it holds the entity the manager returned,
        // after a modify the editing object itself.
        return this.savedGroup;
    }

    /// <summary>
    /// 编辑的实体修改值
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetSavedGroup(EnVCGroupOfRule group)
    {
        this.savedGroup = group;
    }

    /// <summary>
    /// 编辑的实体扩展
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EnVCGroupOfRuleEx GetEditingGroup()
    {
        return this.editingGroup;
    }

    /// <summary>
    /// 编辑的实体扩展
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetEditingGroup(EnVCGroupOfRuleEx group)
    {
        this.editingGroup = group;
    }

    #endregion

    #region 事件处理

    #region 窗口

    /// <summary>
    /// 窗口载入
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RuleGroupEditFm_BaseData_Load(object sender, EventArgs e)
    {
        //禁止文本框按下回车发音效
        this.NameTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        this.SequenceTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;

        // 表格显示
        this.gridBind = new GridViewBind<ViewEntity>(this.MemberGrid, VCClientAppCommon.UserEnv.UserConfig,
            VCClientAppCommon.BindToExcel, 0, null);

        if (this.GetSourceGroup() == null)
        {
            // The new group is tied to the current solution's AutoId and stores the name of the
            // member type's base type, which the else branch turns back into a Type for existing
            // groups.
            this.SetEditingGroup(new EnVCGroupOfRuleEx {SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, MemberTypeName = EntityIdf.GetProtogenesisType(this.GetMemberType()).Name});
        }
        else
        {
            this.SetEditingGroup(VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(this.GetSourceGroup().AutoId));
            // The member type is rebuilt from the stored type name, so whatever the caller set is
            // overridden here.
            this.SetMemberType(new EntityIdf(this.GetEditingGroup().MemberTypeName, 0).EntityType);
        }

        //视图绑定
        this.Text = @"编辑" + EntityIdf.GetTypeText(this.GetMemberType());
        // gridBind is created above because BindMemberGrid calls it; binding before it exists
        // would fail.
        this.BindEditor(); //视图格
        this.BindMemberGrid(); //表格
        this.RulesEdit.SetVcTimeAbsRule(this.GetEditingGroup().Rules);

        //执行按钮和确定按钮的状态
        this.UpdateButtonState();

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    #endregion

    #region 右侧

    /// <summary>
    /// 将编辑对象的数据绑定到视图格
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BindEditor()
    {
        this.NameTb.Text = this.GetEditingGroup().Name;
        this.SequenceTb.Text = this.GetEditingGroup().Sequence;
        this.IsInvalidAtSltAndOutputCb.Checked = this.GetEditingGroup().IsInvalidAtSltAndOutput;
    }

    /// <summary>
    /// 表格绑定
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BindMemberGrid()
    {
        // Members can be null for a new group or after save-and-new clears it; the grid then shows
        // no rows. Each member becomes one view row.
        List<ViewEntity> allSubsetSelectedTarget = new List<ViewEntity>();
        if (this.GetEditingGroup().Members != null) 
            foreach (var item in this.GetEditingGroup().Members)
                allSubsetSelectedTarget.Add(ViewBuilder.GetEntityView(item));
        gridBind.Binding(allSubsetSelectedTarget);
    }

    #endregion

    #region 按钮状态

    /// <summary>
    /// 执行按钮和确定按钮的状态
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateButtonState()
    {
        // Whitespace-only names count as empty: "  " trims to "" and both OK and save-and-new are
        // disabled. The two buttons always share one state.
        this.OkBtn.Enabled = !string.IsNullOrEmpty(this.NameTb.Text.Trim());
        this.SaveAndNewBtn.Enabled = this.OkBtn.Enabled;
    }

    #endregion

    #region 成员

    /// <summary>
    /// 选择成员
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SelectMemberTs_Click(object sender, EventArgs e)
    {
        // The grid is rebound even when the selector was cancelled and Members did not change.
        this.SelectMembers();
        this.BindMemberGrid();
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// 名称修改
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void NameTb_TextChanged(object sender, EventArgs e)
    {
        this.UpdateButtonState();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RuleGroupEditFm_BaseData_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only an OK close saves. A failed save cancels the close, so the form stays open with the
        // user's input; any other close skips saving.
        if (this.DialogResult == DialogResult.OK)
            e.Cancel = !this.SaveData();
    }

    #endregion

    #endregion

    #region 自定义方法

    /// <summary>
    /// 保存数据
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        // Nothing is reset when the save fails, so the user can correct the input and retry.
        if (this.SaveData())
        {
            this.SetEditingGroup(this.GetEditingGroup().Clone());

            // With AutoId 0 and the content cleared, the next SaveData takes the add branch, while
            // fields not cleared here, such as SolutionId and MemberTypeName, carry over to the
            // next group.
            this.GetEditingGroup().AutoId = 0;
            this.GetEditingGroup().Name = null;
            this.GetEditingGroup().Sequence = null;
            this.GetEditingGroup().Rules = null;
            this.GetEditingGroup().Members = null;

            this.BindEditor();
            this.BindMemberGrid();
            // BindEditor does not touch the rule panel, so the rules are reset on the panel
            // separately.
            this.RulesEdit.InitDefaultStatus();
            this.UpdateButtonState();
            this.NameTb.Focus();
        }
    }

    /// <summary>
    /// 将视图中的数据写入编辑对象
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CollectInput()
    {
        // Trimmed values are stored, so " A " is saved as "A" and all name checks below compare
        // the trimmed text.
        this.GetEditingGroup().Name = this.NameTb.Text.Trim();
        this.GetEditingGroup().Sequence = this.SequenceTb.Text.Trim();
        this.GetEditingGroup().Rules = this.RulesEdit.GetAllTimeAbsRule().ToList();
        this.GetEditingGroup().IsInvalidAtSltAndOutput = this.IsInvalidAtSltAndOutputCb.Checked;
    }

    /// <summary>
    /// 写入修改到数据库
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool SaveData()
    {
        // Validation failures return false before any manager call, leaving the collected values
        // in the editing group.
        this.CollectInput();

        //检测
        if (string.IsNullOrEmpty(this.GetEditingGroup().Name))
        {
            ExUI.ShowErrInfo("规则组名称不能为空");
            return false;
        }
       
        // Only an exact match with this reserved name is rejected.
        if (this.GetEditingGroup().Name == "默认班")
        {
            ExUI.ShowErrInfo("规则组名称不能为默认");
            return false;
        }
        // The name is compared with every subject's full name and short name; one match is enough
        // to reject it, e.g. a group named the same as a subject's short name.
        if (VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject().Count(item => item.Name == this.GetEditingGroup().Name || item.ShortName == this.GetEditingGroup().Name) > 0)
        {
            ExUI.ShowErrInfo("规则组名称不能与学科名称或简称重复");
            return false;
        }

        //新增
        if (this.GetEditingGroup().AutoId == 0)
        {
            var added = this.GetEditingGroup();
            // A new group whose data the rule manager does not report as existing is checked
            // against the group stored under its HelperId. If that group has no members, it is
            // reused: the new input is written over it by a modify call, and its result is
            // returned. On success that path sets the saved group; DataSaved is not raised, because
            // the reused group is already listed by the callers that add rows on DataSaved.
            if (!VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ExistGroupOfRule(added))
            {
                var exist = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(added.HelperId);
                if (exist != null && exist.Members.Count == 0)
                {
                    added.AutoId = added.HelperId;
                    var reuseResult = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(added);
                    if (reuseResult.Key)
                        this.SetSavedGroup(added);
                    else
                        ExUI.ShowErrInfo("添加规则组失败\r\n\r\n错误原因：" + reuseResult.Text);
                    return reuseResult.Key;
                }
            }

            // Key carries the stored entity on success and is null on failure, with the reason in
            // Text.
            var addResult = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddGroupOfRule(this.GetEditingGroup());
            if (addResult.Key != null)
            {
                this.SetSavedGroup(addResult.Key);
                if (this.DataSaved != null)
                {
                    // The new AutoId is copied back into the editing group only when a DataSaved
                    // handler is attached, just before that group is passed to it.
                    this.GetEditingGroup().AutoId = addResult.Key.AutoId;
                    this.DataSaved(null, new TorsaRen.Extend.EventArgs<EnVCGroupOfRuleEx>(this.GetEditingGroup()));
                }
            }
            else
                ExUI.ShowErrInfo("添加规则组失败\r\n\r\n错误原因：" + addResult.Text);

            return addResult.Key != null;
        }

        //编辑
        var modifyResult = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(this.GetEditingGroup());
        if (modifyResult.Key)
        {
            // On modify, the saved group is the editing object itself, not an entity returned by
            // the manager.
            this.SetSavedGroup(this.GetEditingGroup());
            if (this.DataUpdated != null) this.DataUpdated(null, new TorsaRen.Extend.EventArgs<EnVCGroupOfRuleEx>(this.GetEditingGroup()));
        }
        else
            ExUI.ShowErrInfo("修改规则组失败\r\n\r\n错误原因：" + modifyResult.Text);

        return modifyResult.Key;
    }

    /// <summary>
    /// 选择成员
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void SelectMembers()
    {
        // Only these three member types are handled; any other type leaves Members untouched.
        if (this.GetMemberType() == typeof(EnVCSquad))
        {
            // The current members are passed as preselected entities carrying only their AutoId,
            // taken from each member's EntityId.
            List<EnVCSquad> allSubsetSelectedTarget = new List<EnVCSquad>();
            if (this.GetEditingGroup().Members != null) 
                foreach (var item in this.GetEditingGroup().Members)
                    allSubsetSelectedTarget.Add(new EnVCSquad{AutoId = item.EntityId});

            var ret = EntitySelectors.SelectSquads(@"选择班级", EntityTreeTarget.AbsRuleMngSltMember, allSubsetSelectedTarget, 0);
            // A null result means the selector was cancelled, so Members keeps its old value.
            if (ret == null) return;

            // The selection replaces Members entirely; duplicates are dropped first.
            this.GetEditingGroup().Members = this.DistinctData(ret.Select(item => new EntityIdf(item)).ToList());
        }
        else if (this.GetMemberType() == typeof(EnVCSubject))
        {
            List<EnVCSubject> allSubsetSelectedTarget = new List<EnVCSubject>();
            if (this.GetEditingGroup().Members != null) 
                foreach (var item in this.GetEditingGroup().Members)
                    allSubsetSelectedTarget.Add(new EnVCSubject { AutoId = item.EntityId });

            var ret = EntitySelectors.SelectSubjects(@"选择班级", allSubsetSelectedTarget, 0);
            if (ret == null) return;
            this.GetEditingGroup().Members = this.DistinctData(ret.Select(item => new EntityIdf(item)).ToList());
        }
        else if (this.GetMemberType() == typeof(EnVCTeacher))
        {
            List<EnVCTeacher> allSubsetSelectedTarget = new List<EnVCTeacher>();
            if (this.GetEditingGroup().Members != null) 
                foreach (var item in this.GetEditingGroup().Members)
                    allSubsetSelectedTarget.Add(new EnVCTeacher { AutoId = item.EntityId });

            // Teachers of all types are offered.
            var ret = EntitySelectors.SelectTeachers(@"选择班级", EntityTreeTarget.AbsRuleMngSltMember, null, allSubsetSelectedTarget, 0, Data.Common.TeacherType.All);
            if (ret == null) return;

            this.GetEditingGroup().Members = this.DistinctData(ret.Select(item => new EntityIdf(item)).ToList());
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<EntityIdf> DistinctData(List<EntityIdf> list)
    {
        // Keeps first occurrences in input order, using EntityIdf equality through Contains; e.g.
        // [A, B, A] gives [A, B]. Each item is checked against the whole new list, so cost grows
        // with the square of the count.
        List<EntityIdf> newList = new List<EntityIdf>();
        foreach (var item in list)
        {
            if (!newList.Contains(item))
                newList.Add(item);
        }
        return newList;
    }

    /// <summary>
    /// 学科转为实体标识
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static EntityIdf SubjectToEntity(EnVCSubject subject)
    {
        return new EntityIdf(subject);
    }

    /// <summary>
    /// 教师转为实体标识
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static EntityIdf TeacherToEntity(EnVCTeacher teacher)
    {
        return new EntityIdf(teacher);
    }

    #endregion

    #region 字段

    /// <summary>
    /// 当添加时的回调
    /// </summary>
    public EventHandler<TorsaRen.Extend.EventArgs<EnVCGroupOfRuleEx>> DataSaved;

    /// <summary>
    /// 当修改时的回调
    /// </summary>
    public EventHandler<TorsaRen.Extend.EventArgs<EnVCGroupOfRuleEx>> DataUpdated;

    /// <summary>
    /// 数据绑定
    /// </summary>
    private IGridViewBind<ViewEntity> gridBind;

    #endregion

    #region 成员类型、实体

    /// <summary>
    /// 成员类型
    /// </summary>
    private Type memberType;

    /// <summary>
    /// 编辑的实体原始值
    /// </summary>
    private EnVCGroupOfRule sourceGroup;

    /// <summary>
    /// 编辑的实体修改值
    /// </summary>
    private EnVCGroupOfRule savedGroup;

    /// <summary>
    /// 编辑的实体扩展
    /// </summary>
    private EnVCGroupOfRuleEx editingGroup;

    #endregion


    public static PKFunc<EnVCSubject, EntityIdf> SubjectKeySelector;

    public static PKFunc<EnVCTeacher, EntityIdf> TeacherKeySelector;
}
