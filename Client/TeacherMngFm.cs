/*
 * Lists teachers in a grid and lets the user add, edit, delete, batch-add and rename them. The
 * load handler creates the grid binding and then runs the query panel; each query raises
 * QueryUc_QueryClick, which rebinds the grid with the matching teachers. Single adds and edits go
 * through a TeacherEditFm dialog whose callbacks put the saved teacher straight into the grid.
 * Deletes, batch adds and renames save first and then rerun the query. Toolbar buttons are
 * re-enabled from the grid selection after each change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate;

/// <summary>授课老师管理</summary>
internal partial class TeacherMngFm : Form
{
    /// <summary>数据绑定接口</summary>
    private IGridViewBind<EnVCTeacher> m_DataBind;

    /// <summary>构造函数</summary>
    public TeacherMngFm()
    {
        InitializeComponent();
    }

    /// <summary>【加载】</summary>
    private void TeacherMngFm_Load(object sender, EventArgs e)
    {
        // The binding must exist before the query runs on the next line, because
        // QueryUc_QueryClick and UpdateToolStripState both dereference m_DataBind.
        m_DataBind = new GridViewBind<EnVCTeacher>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel,
                                                   0, null);
        QueryUc.RunQuery();
        UpdateToolStripState();

        //恢复界面
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>【查询条件更改】</summary>
    private void QueryUc_QueryClick(object sender, QueryEventArgs e)
    {
        //查询数据
        m_DataBind.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.QueryTeacher(
                                                           e.Name, null, Data.Common.TeacherType.All),
                           VC4WinFmApp.SolutionEngine.Solution.Name + "内的老师");
        // A fresh result set changes the selection, so the Edit and Delete buttons are
        // re-evaluated here.
        UpdateToolStripState();
    }

    #region 信息操作

    /// <summary>【添加】</summary>
    private void AddTs_Click(object sender, EventArgs e)
    {
        TeacherEditFm fm = new TeacherEditFm();
        fm.AddHandle_InfoGet += this.AddHandle_InfoGet;
        fm.EditHandle_InfoGet += this.EditHandle_InfoGet;
        fm.ShowDialog();
        UpdateToolStripState();
    }

    /// <summary>【修改】</summary>
    private void EditTs_Click(object sender, EventArgs e)
    {
        TeacherEditFm fm = new TeacherEditFm();
        // Edit is enabled only when exactly one row is selected, so Current is the teacher the
        // dialog edits.
        fm.SetOldTeacher(m_DataBind.Current);
        fm.AddHandle_InfoGet += this.AddHandle_InfoGet;
        fm.EditHandle_InfoGet += this.EditHandle_InfoGet;
        fm.ShowDialog();
    }

    /// <summary>【删除】</summary>
    private void DeleteTs_Click(object sender, EventArgs e)
    {
        // The names of all selected teachers are joined into the confirmation prompt.
        string tips = ViewEntityHelper.GetAllName(m_DataBind.SelectedObjects);
        if (VC4WinFmApp.Confirm("确认要把 " + tips + VC4WinFmApp.ProgrameConfirmStr))
        {
            // The selection is copied first, and after any successful delete the grid is requeried
            // so it shows exactly the teachers that remain.
            List<EnVCTeacher> selected = new List<EnVCTeacher>();
            foreach (EnVCTeacher ev in m_DataBind.SelectedObjects)
                selected.Add(ev);
            bool anyDeleted = false;
            foreach (EnVCTeacher ev in selected)
            {
                // A false Key marks a failed delete, and Text carries the reason. One failure does
                // not stop the loop, so the remaining teachers are still attempted.
                KeyText<bool> result = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.DeleteTeacher(ev);
                if (result.Key)
                    anyDeleted = true;
                else
                    ExUI.ShowErrInfo("删除失败，原因是：" + result.Text);
            }
            // The grid is requeried only if at least one delete succeeded; if every delete failed,
            // it keeps its rows.
            if (anyDeleted)
                QueryUc.RunQuery();
            UpdateToolStripState();
        }
    }

    /// <summary>【初始化按钮状态】</summary>
    protected void UpdateToolStripState()
    {
        // Edit needs exactly one selected row, while Delete works on one or more.
        EditTs.Enabled = m_DataBind.IsOnlyOneSelect;
        DeleteTs.Enabled = m_DataBind.HasSelected;
    }

    /// <summary>回调方法：添加信息（添加成功后做什么）</summary>
    private void AddHandle_InfoGet(object sender, EventArgs<EnVCTeacher> e)
    {
        // A new teacher is added to the bound list directly, without a requery.
        m_DataBind.Add(e.Value);
    }

    /// <summary>回调方法：修改信息（修改成功后做什么）</summary>
    private void EditHandle_InfoGet(object sender, EventArgs<EnVCTeacher> e)
    {
        //显示到列表
        m_DataBind.Current = e.Value;
    }
    #endregion

    #region 针对本Fm特有的方法
    /// <summary>【批量添加老师】</summary>
    private void AddSomeTs_Click(object sender, EventArgs e)
    {
        TeacherWizardFm fm = new TeacherWizardFm();
        // The grid reloads only when the wizard closes with OK.
        if (fm.ShowDialog() == DialogResult.OK)
        {
            QueryUc.RunQuery();
        }
    }
    #endregion

    #region 界面控件、工具栏按钮操作

    /// <summary>【双击行】</summary>
    private void MainGrid_DoubleClick(object sender, EventArgs e)
    {
        // A double-click with no current row does nothing; otherwise it goes through the same path
        // as the Edit button.
        if (m_DataBind.Current != null)
            ExWinFm.ControlClick(EditTs);
    }

    /// <summary>【控件的状态改变了】</summary>
    private void MainGrid_SelectionChanged(object sender, EventArgs e)
    {
        UpdateToolStripState();
    }

    #endregion

    private void FormatTchNameTs_Click(object sender, EventArgs e)
    {
        // Every teacher in the grid is renamed in turn. The first gets this fixed name and each
        // later one gets GetNextStringCode of the name before it, so three rows get start,
        // next(start) and next(next(start)). Each teacher is saved one at a time, and the grid is
        // then requeried.
        string name = "天王盖地虎";
        foreach (EnVCTeacher tch in m_DataBind.DataSource)
        {
            tch.Name = name;
            name = ExStringCode.GetNextStringCode(name, null);
            VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(tch);
        }
        QueryUc.RunQuery();
    }
}
