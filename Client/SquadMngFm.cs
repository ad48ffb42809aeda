/*
 * Lists squads in a grid that gridBind wraps. A query rebuilds the grade lookup and reloads the
 * squad list. The add, edit and batch dialogs change squads, and the results come back through
 * handlers or a new query. gridBind is created in Load, and the query handler, the button-state
 * update and every later handler depend on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

//班级管理
internal partial class SquadMngFm : Form
{
    private IGridViewBind<EnVCSquad> gridBind;

    public SquadMngFm()
    {
        InitializeComponent();
    }

    private void SquadMngFm_Load(object sender, EventArgs e)
    {
        // Must come before QueryUc.RunQuery and UpdateButtonStates, because both of them
        // dereference gridBind.
        gridBind = new GridViewBind<EnVCSquad>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
        QueryUc.RunQuery();
        UpdateButtonStates();

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// Grades keyed by AutoId. The add and edit handlers index it directly, so every positive
    /// GradeId they receive must already be a key here.
    /// </summary>
    private IDictionary<long, EnVCGrade> gradeDict;

    private void QueryUc_Query(object sender, QueryEventArgs e)
    {
        // Rebuilt on every query, so grades that exist at query time can be resolved by the dialog
        // handlers.
        gradeDict = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade().ToSortedDictionary(grade => grade.AutoId);
        IList<EnVCSquad> list = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QuerySquad(e.Name);
        gridBind.Binding(list, VC4WinFmApp.SolutionEngine.Solution.Name + "_班级信息");
        UpdateButtonStates();
    }

    private void AddTs_Click(object sender, EventArgs e)
    {
        SquadEditForm fm = new SquadEditForm();
        fm.AddSquadAddedHandler(new EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>>(fm_AddEvent));
        fm.AddSquadModifiedHandler(new EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>>(fm_EditEvent));
        fm.ShowDialog();
        // The button states are refreshed after the add dialog closes, whatever the dialog's
        // outcome.
        UpdateButtonStates();
    }

    private void EditTs_Click(object sender, EventArgs e)
    {
        SquadEditForm fm = new SquadEditForm();
        fm.AddSquadAddedHandler(new EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>>(fm_AddEvent));
        fm.AddSquadModifiedHandler(new EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>>(fm_EditEvent));
        // The Edit button is enabled only while exactly one row is selected, so Current is that
        // row.
        fm.SetEditingSquad(gridBind.Current);
        fm.ShowDialog();
    }

    private void DeleteTs_Click(object sender, EventArgs e)
    {
        // The names of all selected rows are joined into one confirmation prompt.
        string list = ViewEntityHelper.GetAllName(gridBind.SelectedObjects);
        if (VC4WinFmApp.Confirm("确定删除班级信息“" + list + "”" + VC4WinFmApp.ProgrameConfirmStr))
        {
            bool anyDeleted = false;
            // Each squad is deleted on its own. A failure shows its message and the loop goes on
            // with the rest.
            foreach (EnVCSquad enVCSquad in (gridBind.SelectedObjects as IEnumerable<EnVCSquad>))
            {
                KeyText<bool> tuple = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteSquad(enVCSquad);
                if (tuple.Key)
                {
                    // The list is queried again after the loop so exactly the deleted rows go.
                    anyDeleted = true;
                }
                else
                {
                    ExUI.ShowErrInfo("班级删除失败：" + tuple.Text);
                }
            }
            // If every deletion failed, no query runs and the grid stays as it was.
            if (anyDeleted)
                QueryUc.RunQuery();
            UpdateButtonStates();
        }
    }

    /// <summary>
    /// Edit needs exactly one selected row. Delete needs at least one.
    /// </summary>
    protected void UpdateButtonStates()
    {
        EditTs.Enabled = gridBind.IsOnlyOneSelect;
        DeleteTs.Enabled = gridBind.HasSelected;
    }

    void fm_AddEvent(object sender, TorsaRen.Extend.EventArgs<EnVCSquad> e)
    {
        EnVCSquad squad = e.Value;
        // A GradeId of 0 or less means no grade, and GradeName is left as the dialog set it.
        if (squad != null && squad.GradeId > 0)
            squad.GradeName = gradeDict[squad.GradeId].Name;
        gridBind.Add(squad);
    }

    void fm_EditEvent(object sender, TorsaRen.Extend.EventArgs<EnVCSquad> e)
    {
        EnVCSquad squad = e.Value;
        if (squad != null && squad.GradeId > 0)
            squad.GradeName = gradeDict[squad.GradeId].Name;
        gridBind.Current = squad;
    }

    private void WizardTs_Click(object sender, EventArgs e)
    {
        SquadWizardFm fm = new SquadWizardFm();
        // A batch result is loaded only by a fresh query, and only when the wizard returns OK.
        if (fm.ShowDialog() == DialogResult.OK)
            QueryUc.RunQuery();
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // A double-click with a current row takes the same path as the Edit button.
        if (gridBind.Current != null)
            EditTs.ControlClick();
    }

    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        UpdateButtonStates();
    }
}
