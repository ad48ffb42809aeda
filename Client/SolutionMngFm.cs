/*
 * Lets the user browse stored solutions in a read-only grid, create, edit, delete, clean up or
 * clone them, and pick one to open. On Load the grid is bound to the query result, and the
 * selection moves to the solution the engine has open, if it is in the list. The toolbar handlers
 * change the bound list through bindHelper and call the solution manager. The chosen solution is
 * captured only when the form closes with an OK result and is read back through GetSolution.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal partial class SolutionMngFm : Form
{
    /// <summary>
    /// Created in Load; every handler reads and changes the grid selection through its Current, so
    /// no handler may run before Load.
    /// </summary>
    private IGridViewBind<CalnoVia.MINEREX.Model.EnVCSolution> bindHelper;
    
    /// <summary>
    /// Stays null unless the form closed with OK, for example after Cancel.
    /// </summary>
    private CalnoVia.MINEREX.Model.EnVCSolution solution;
    #region 构造函数

    public SolutionMngFm()
    {
        InitializeComponent();
    }
    #endregion

    #region 属性
    /// <summary>
    /// Set to true once the solution open in the engine is moved to the recycle bin here; it is
    /// never reset.
    /// </summary>
    public bool CurrentIsDelete { get; private set; }

    public CalnoVia.MINEREX.Model.EnVCSolution GetSolution()
    {
        return solution;
    }

    private void SetSelectedSolution(CalnoVia.MINEREX.Model.EnVCSolution value)
    {
        solution = value;
    }
    #endregion

    #region 事件方法
    private void SolutionManagerForm_Load(object sender, System.EventArgs e)
    {
        bindHelper = new GridViewBind<CalnoVia.MINEREX.Model.EnVCSolution>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

        // An empty where list is passed, so no filter condition is added here.
        TorsaRen.Framework.Criterion.WhereList where = new TorsaRen.Framework.Criterion.WhereList();

        IList<CalnoVia.MINEREX.Model.EnVCSolution> slist = VC4WinFmApp.SolutionMng.QuerySolution(where);
        bindHelper.Binding(slist, "方案");

        if (VC4WinFmApp.SolutionEngine != null)
        {
            // Matched by AutoId; if no row matches, the grid keeps its default selection.
            var solution = TelriRio2.FirstOrDefault(slist, (a) =>
            {
                return a.AutoId == VC4WinFmApp.SolutionEngine.Solution.AutoId;
            });
            if (solution != null)
            {
                bindHelper.Current = solution;
            }
        }

        UpdateButtonStates();

        // The instance is not kept; it is constructed only for its effect on this form.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    
    //当选择改变时
    protected void UpdateButtonStates()
    {
        // Add and Clone are not touched here. The other actions follow the single-selection state,
        // which is refreshed after Load, Add and Delete.
        bool enabled = bindHelper.IsOnlyOneSelect;
        EditTs.Enabled = enabled;
        DeleteTs.Enabled = enabled;
        DeliverTs.Enabled = enabled;
        CleanUpTs.Enabled = enabled;
        OpenBtn.Enabled = enabled;
    }

    private void MainGrid_DoubleClick(object sender, System.EventArgs e)
    {
        // Routes through the Open button only while it is enabled, so a double-click has the same
        // effect: an OK result that closes the form.
        if (OpenBtn.Enabled)
        {
            ExWinFm.ControlClick(OpenBtn);
        }
    }

    private void SolutionManagerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only an OK close records the selection; any other close leaves solution as it was.
        if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
        {
            SetSelectedSolution(bindHelper.Current);
        }
    }

    private void AddTs_Click(object sender, System.EventArgs e)
    {
        SolutionEditFm dlg = new SolutionEditFm();
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
           bindHelper.Add(dlg.GetSavedSolution());
           UpdateButtonStates();
       }
    }

    private void EditTs_Click(object sender, System.EventArgs e)
    {
        SolutionEditFm dlg = new SolutionEditFm();

        // The dialog gets a clone, so a cancelled edit leaves the bound row untouched; on OK the
        // saved object replaces the current row.
        dlg.SetOriginalSolution(this.bindHelper.Current.Clone());

        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            bindHelper.Current = dlg.GetSavedSolution();
            bindHelper.Refresh();
        }
    }

    private void DeleteTs_Click(object sender, System.EventArgs e)
    {
        var removeItem = bindHelper.Current;

        // Decides both the wording of the prompt and whether CurrentIsDelete is raised.
        bool isCurrent = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution.AutoId == removeItem.AutoId;
        string solutionName = isCurrent ? "当前方案" : removeItem.Name;

        if (VC4WinFmApp.Confirm("您是否需要删除" + solutionName + VC4WinFmApp.ProgrameConfirmStr))
        {
            var result = VC4WinFmApp.SolutionMng.DeleteSolution(removeItem);
            // Key is the success flag; on failure Text carries the reason and the grid is left
            // unchanged.
            if (result.Key == true)
            {
                ExUI.ShowInfo("方案:" + removeItem.Name + "已移到回收站!");
                if (isCurrent)
                    CurrentIsDelete = true;

                bindHelper.RemoveCurrent();
                bindHelper.Refresh();

                UpdateButtonStates();
            }
            else
            {
                ExUI.ShowInfo("方案:" + removeItem.Name + "删除失败,原因:" + result.Text);
            }
        }
    }

    private void CleanUpTs_Click(object sender, System.EventArgs e)
    {
        var removeItem = bindHelper.Current;

        bool isCurrentSolution = VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution.AutoId == removeItem.AutoId;

        // Confirmation is asked only when the target is open and its schedule has unsaved changes;
        // declining returns before any cleanup.
        if (isCurrentSolution && VC4WinFmApp.SolutionEngine.scheduleMngImpl.IsModified)
        {
            if (VC4WinFmApp.Confirm("当前课次结构有未保存修改;\r\n当您执行该操作时必须退出方案!\r\n是否继续操作?") == false)
            {
                return;
            }
        }

        var result = VC4WinFmApp.SolutionMng.CleanSolution(removeItem);

        // A null result means the cleanup threw; otherwise Key lists the handled items, and a null
        // or empty list means nothing was lost.
        if (result == null)
        {
            ExUI.ShowInfo(removeItem.Name + "处理中发生异常:");
        }
        else
        {
            if (result.Key == null || result.Key.Count == 0)
            {
                ExUI.ShowInfo("方案:" + removeItem.Name + "无丢失课件");
            }
            else
            {
                SolutionCleanUpResultViewFm dlg = new SolutionCleanUpResultViewFm();
                dlg.Text = "方案:" + removeItem.Name + "丢失课件处理列表";
                dlg.SetMessages(result.Key);
                dlg.ShowDialog();
            }

            // The open solution is reopened so the engine picks up the cleaned state.
            if (isCurrentSolution)
            {
                VC4WinFmApp.OpenSolution(removeItem);
            }
        }
    }
	
	private void CloneTs_Click(object sender, EventArgs e)
	{
		if (this.bindHelper.Current == null)
		{
			return;
		}

		SolutionNameInputFm nameDlg = new SolutionNameInputFm();

		nameDlg.SetDefaultSolutionName(this.bindHelper.Current.Name);

		if (nameDlg.ShowDialog() == DialogResult.OK)
		{
			// A null Key means the clone failed, with the reason in Text.
			var cloneSolutionResult = VCClientAppCommon.BizLogic.SolutionMng.CloneSolution(this.bindHelper.Current, nameDlg.GetDefaultSolutionName(), null);

			if (cloneSolutionResult.Key == null)
			{
				ExUI.ShowErrInfo("克隆方案失败:" + cloneSolutionResult.Text);
				return;
			}

			this.bindHelper.Add(cloneSolutionResult.Key);
			this.bindHelper.Current = cloneSolutionResult.Key;//设置到当前方案

			// Clicking Open closes the form with OK, so the clone, now selected, becomes the
			// returned solution.
			if (nameDlg.GetOpenItRequested())
			{
				ExControl.ControlClick(this.OpenBtn);
			}
		}
	}
	#endregion

}
