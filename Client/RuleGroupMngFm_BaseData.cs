/*
 * Lists the groups of rules for one entity type, shows the selected group's rules and members, and
 * lets the user add, edit and remove groups. For the teacher type it also exports and imports
 * group membership spreadsheets. SetEntityType must be called before the form loads, because the
 * Load handler reads the type to set the title, to enable import/export and to query the group
 * list. Selecting a group row fetches its extended record into the rule panel and the member grid.
 * The edit dialog reports saved or updated groups back through two handlers that change the group
 * grid binding directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S3_RuleMng;

/// <summary>
/// 规则组管理窗体
/// </summary>
internal partial class RuleGroupMngFm_BaseData : Form
{
    /// <summary>
    /// Binding over the lower member grid; it is rebound with a new list on every group selection
    /// change.
    /// </summary>
    private IGridViewBind<ViewEntity> MemberGridViewBind;

    /// <summary>
    /// Created in the Load handler; its current row is what edit, remove and the detail view act
    /// on.
    /// </summary>
    private IGridViewBind<EnVCGroupOfRule> RuleGroupGridViewBind;

    /// <summary>
    /// 构造函数
    /// </summary>
    public RuleGroupMngFm_BaseData()
    {
        // Builds the controls first, since the rule panel is configured right after.
        InitializeComponent();

        // The rule panel gets the application-wide colour and view settings and a wrapper over the
        // open solution, once per form.
        this.RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
        this.RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
        this.RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
    }

    /// <summary>
    /// 获取管理的实体类型
    /// </summary>
    public Type GetEntityType()
    {
        return this.entityType;
    }

    /// <summary>
    /// 设置管理的实体类型
    /// </summary>
    public void SetEntityType(Type type)
    {
        // Has to be set before the form is shown, because the Load handler reads it.
        this.entityType = type;
    }

    #region 窗体事件处理 ========================================================================================

    /// <summary>
    /// 窗体加载
    /// </summary>
    private void RuleGroupMngFm_BaseData_Load(object sender, EventArgs e)
    {
        this.Text = "规则组管理 - " + EntityIdf.GetTypeText(GetEntityType());
        // Import and export work only with teacher rows, so the drop-down is enabled only when the
        // managed type is the teacher type.
        this.ImportExportTs.Enabled = this.GetEntityType() == typeof(EnVCTeacher);

        // The binding is created before LoadRuleGroups, which binds rows through it.
        RuleGroupGridViewBind = new GridViewBind<EnVCGroupOfRule>(this.RuleGroupGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
        MemberGridViewBind = new GridViewBind<ViewEntity>(this.MemberGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        this.LoadRuleGroups();
        this.UpdateToolStates();

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    #endregion =====================================================================================================

    /// <summary>
    /// 加载规则组列表
    /// </summary>
    private void LoadRuleGroups()
    {
        // Replaces the grid contents with the groups of the managed type; import calls this again
        // so that newly created groups appear.
        IList<EnVCGroupOfRule> teachers = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(GetEntityType());
        RuleGroupGridViewBind.Binding(teachers);
    }

    #region 新增组 ================================================================================================

    /// <summary>
    /// 新增组
    /// </summary>
    private void AddTs_Click(object sender, EventArgs e)
    {
        RuleGroupEditFm_BaseData f = new RuleGroupEditFm_BaseData();
        f.SetMemberType(this.GetEntityType());
        // Both handlers are wired because the dialog may raise either one: adding appends a row,
        // updating replaces the current row.
        f.DataSaved = new EventHandler<EventArgs<EnVCGroupOfRuleEx>>(f_AddEvent);
        f.DataUpdated = new EventHandler<EventArgs<EnVCGroupOfRuleEx>>(f_ModifyEvent);
        f.ShowDialog();

        // Refreshes the Edit and Remove states after the dialog closes, since a row may have been
        // appended.
        UpdateToolStates();
    }

    /// <summary>
    /// 编辑组
    /// </summary>
    private void EditTs_Click(object sender, EventArgs e)
    {
        RuleGroupEditFm_BaseData f = new RuleGroupEditFm_BaseData();
        f.SetMemberType(this.GetEntityType());
        // The current group row is handed to the dialog as the one to edit.
        f.SetSourceGroup(this.RuleGroupGridViewBind.Current);
        f.DataSaved = new EventHandler<EventArgs<EnVCGroupOfRuleEx>>(f_AddEvent);
        f.DataUpdated = new EventHandler<EventArgs<EnVCGroupOfRuleEx>>(f_ModifyEvent);
        f.ShowDialog();
    }

    /// <summary>
    /// 删除组
    /// </summary>
    private void RemoveTs_Click(object sender, EventArgs e)
    {
        // The grid row is dropped only when the returned key is true; otherwise the returned text
        // is shown as the reason.
        KeyText<bool> ret = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteGroupOfRule(this.RuleGroupGridViewBind.Current);
        if (ret.Key)
        {
            this.RuleGroupGridViewBind.RemoveCurrent();
            this.UpdateToolStates();
        }
        else
        {
            ExUI.ShowErrInfo("删除失败：" + ret.Text);
        }
    }

    private void UpdateToolStates()
    {
        // Edit needs exactly one selected row, while Remove needs at least one.
        EditTs.Enabled = RuleGroupGridViewBind.IsOnlyOneSelect;
        RemoveTs.Enabled = RuleGroupGridViewBind.HasSelected;
    }

    /// <summary>
    /// 添加
    /// </summary>
    private void f_AddEvent(object sender, EventArgs<EnVCGroupOfRuleEx> e)
    {
        // Appends the saved group without reloading the whole list.
        this.RuleGroupGridViewBind.Add(e.Value);
    }

    /// <summary>
    /// 修改
    /// </summary>
    private void f_ModifyEvent(object sender, EventArgs<EnVCGroupOfRuleEx> e)
    {
        // Replaces the current row with the updated group.
        this.RuleGroupGridViewBind.Current = e.Value;
    }

    private void RuleGroupGrid_DoubleClick(object sender, EventArgs e)
    {
        // Double-click goes through the edit button's click path instead of repeating its code.
        ExWinFm.ControlClick(EditTs);
    }

    #endregion ================================================================================================

    #region 组详情显示 ============================================================================================

    private void RuleGroupGrid_SelectionChanged(object sender, EventArgs e)
    {
        this.UpdateToolStates();

        // With no current row the result is null; otherwise the extended record, with rules and
        // members, is fetched by AutoId.
        EnVCGroupOfRuleEx ret = this.RuleGroupGridViewBind.Current == null ? null : VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(this.RuleGroupGridViewBind.Current.AutoId);
        if (ret == null)
        {
            this.RulesEdit.SetVcTimeAbsRule(null);

            // An empty list is bound so that no members from the previous selection stay visible.
            MemberGridViewBind.Binding(new List<ViewEntity>());
        }
        else
        {
            this.RulesEdit.SetVcTimeAbsRule(ret.Rules);

            List<ViewEntity> slist = new List<ViewEntity>();
            // Null members leave the grid bound to an empty list.
            if(ret.Members != null)
            {
                foreach (EntityIdf idf in ret.Members)
                {
                    slist.Add(ViewBuilder.GetEntityView(idf));
                }
            }
            MemberGridViewBind.Binding(slist);
        }
    }

    #endregion ====================================================================================================

    #region 模板导入导出 ==========================================================================================

    /// <summary>
    /// 导出模板
    /// </summary>
    private void ExportTemplateTs_Click(object sender, EventArgs e)
    {
        string filename = AgencyInfo.ProductName;
        if(!string.IsNullOrEmpty(filename))
        {
            // Dots become underscores in the default file name, for example "A.B" gives "A_B".
            filename = filename.Replace('.', '_');
        }

        // An empty or null result means the dialog was cancelled, and nothing is written.
        string excelfilename = ExFileDialog.GetSaveFileName("导出模板文件", filename + "_规则组教师名单导入模板", VC4WinFmApp.Path_DataTemplate);
        if (!string.IsNullOrEmpty(excelfilename))
        {
            var ret = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<EtpGroupMember_Teacher>(excelfilename);
            if (ret.Key)
            {
                ExUI.ShowInfo("导出成功到：" + excelfilename);
            }
            else
            {
                ExUI.ShowErrInfo("导出失败：" + ret.Text);
            }
        } 
    }

    /// <summary>
    /// 导出
    /// </summary>
    private void ExportTs_Click(object sender, EventArgs e)
    {
        // The "_" separator makes this name non-empty, so the dot replacement below always runs,
        // over both the product and the solution name.
        string filename = AgencyInfo.ProductName + "_" +  VC4WinFmApp.SolutionEngine.Solution.Name;
        if (!string.IsNullOrEmpty(filename))
        {
            filename = filename.Replace('.', '_');
        }

        string excelfilename = ExFileDialog.GetSaveFileName("导出规则组名单文件", filename + "_规则组教师名单", VC4WinFmApp.Path_DataExport);
        if (!string.IsNullOrEmpty(excelfilename))
        {
            List<EtpGroupMember_Teacher> slist = new List<EtpGroupMember_Teacher>();
            // Export always covers the teacher groups, whatever type the form manages.
            foreach (EnVCGroupOfRule group in VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ListGroupOfRule(typeof(EnVCTeacher)))
            {
                EnVCGroupOfRuleEx gie = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(group.AutoId);

                if (gie != null && gie.Members != null && gie.Members.Count > 0)
                {
                    foreach (var idf in gie.Members)
                    {
                        // Members whose teacher lookup returns null are skipped without notice; a
                        // group with three members, one not found, yields two rows.
                        var teacher = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(idf.EntityId);
                        if (teacher == null)
                        {
                            continue;
                        }

                        EtpGroupMember_Teacher obj = new EtpGroupMember_Teacher()
                        {
                            GroupName = gie.Name,
                            TeacherName = teacher.Name
                        };
                        slist.Add(obj);
                    }
                }
            }

            var ret = VCClientAppCommon.ExcelImportExport.ExportPlane(excelfilename, slist, true);
            if (ret.Key)
            {
                ExUI.ShowInfo("导出成功到：" + excelfilename);
            }
            else
            {
                ExUI.ShowErrInfo("导出失败：" + ret.Text);
            }
        }
    }

    /// <summary>
    /// 导入
    /// </summary>
    private void ImportTs_Click(object sender, EventArgs e)
    {
        string excelfilename = ExFileDialog.GetOpenFileName("导入规则组名单文件", null, VC4WinFmApp.Path_DataImport);
        if(!string.IsNullOrEmpty(excelfilename))
        {
            var ret = VCClientAppCommon.ExcelImportExport.ImportPlane<EtpGroupMember_Teacher>(excelfilename);
            // A null key signals failure, with the text as the reason; an empty list is reported
            // separately below.
            if (ret.Key  == null)
            {
                ExUI.ShowErrInfo("导入失败：" + ret.Text);
                return;
            }
            if (ret.Key.Count == 0)
            {
                ExUI.ShowErrInfo("导入的文件没有数据内容");
                return;
            }

            //对列表进行预处理
            foreach (EtpGroupMember_Teacher obj in ret.Key)
            { 
                // Trimming first makes the emptiness checks and name comparisons below ignore
                // surrounding spaces.
                obj.GroupName = obj.GroupName.SafeTrim();
                obj.TeacherName = obj.TeacherName.SafeTrim();
            }

            int impnum = 0;
            // Each remaining row picks a group, and the inner loop gathers every row of that
            // group. For rows (G1,T1), (g1,T2), (G2,T3), the first row collects T1 and T2 and
            // clears both teacher names, the second row is then skipped, and the third handles G2,
            // so impnum becomes 2 if all teachers are found.
            foreach (EtpGroupMember_Teacher obj in ret.Key)
            { 
                if(string.IsNullOrEmpty(obj.GroupName) || string.IsNullOrEmpty(obj.TeacherName))
                {
                    continue;
                }

                // The group is looked up by name within the teacher type; if it is missing, a new
                // unsaved group is built with AutoId left at its default.
                EnVCGroupOfRule group = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRule(obj.GroupName, typeof(EnVCTeacher));
                EnVCGroupOfRuleEx gie = group == null ? null : VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetGroupOfRuleEx(group.AutoId);
                if (gie == null)
                {
                    gie = new EnVCGroupOfRuleEx()
                    {
                        MemberTypeName = typeof(EnVCTeacher).Name,
                        Name = obj.GroupName,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        Members = new List<EntityIdf>()
                    };
                }

                bool isimp = false;
                // Lowercased once so that group names in the rows match case-insensitively.
                string nameInLower = gie.Name.ToLower();

                foreach (var io in ret.Key)
                { 
                    if(string.IsNullOrEmpty(io.GroupName) || string.IsNullOrEmpty(io.TeacherName))
                    {
                        continue;
                    }

                    if (io.GroupName.ToLower() != nameInLower)
                    {
                        continue;
                    }

                    // Teachers are found by name; rows naming an unknown teacher add nothing.
                    var teacher = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(io.TeacherName);
                    if(teacher != null)
                    {
                        EntityIdf ett = new EntityIdf(teacher);
                        // Teachers already in the group, compared with ==, are not added again and
                        // do not mark the group as changed.
                        if (!gie.Members.Any(member => member == ett))
                        {
                            gie.Members.Add(ett);

                            isimp = true;
                        }
                    }
                    // Clearing the name marks the row as used, so later outer passes skip it and
                    // each group is gathered only once.
                    io.TeacherName = null;
                }

                // Only groups that gained at least one member are counted and written.
                if (isimp)
                {
                    impnum++;

                    //写库
                    if (gie.AutoId == 0)
                    {
                        // AutoId 0 marks a group built above and not yet stored, so it is added;
                        // existing groups are modified.
                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddGroupOfRule(gie);
                    }
                    else
                    {
                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(gie);
                    }
                }
            }

            //更新列表
            LoadRuleGroups();

            // The count is the number of groups written, not the number of teachers.
            ExUI.ShowInfo("成功导入 " + impnum);
        }
    }

    #endregion ====================================================================================================
}
