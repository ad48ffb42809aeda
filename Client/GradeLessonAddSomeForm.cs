/*
 * Lists each grade and subject pair that has no grade-lesson record yet, lets the user enter
 * lesson counts in the grid, and on a non-cancel close saves the filled rows as new records in one
 * call. The load handler builds the grid binding before filling it, and the closing handler reads
 * edited rows back from that same binding. The grade filter has to be set before the form loads to
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Extend;

using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;

using Model = CalnoVia.MINEREX.Model;
using BizLogic = CalnoVia.MINEREX.BizLogic;
using ClientUI = CalnoVia.MINEREX4.ClientUI;

internal partial class GradeLessonAddSomeForm : Form
{
    /// <summary>
    /// Created in the load handler, so LoadGradeLessons and the closing handler rely on the form
    /// having loaded first.
    /// </summary>
    private IGridViewBind<ViewGradeLessonAtAddSome> _gridViewBind;

	private Model.EnVCLessonCategory _lessonCategory;
	/// <summary>
	/// When null, pairs for all grades are listed; otherwise only pairs for this grade's AutoId.
	/// </summary>
	private Model.EnVCGrade _grade;

    public GradeLessonAddSomeForm()
    {
        InitializeComponent();
    }

    public Model.EnVCLessonCategory GetLessonCategory()
    {
        return _lessonCategory;
    }

    public void SetLessonCategory(Model.EnVCLessonCategory lessonCategory)
    {
        _lessonCategory = lessonCategory;
    }

    public Model.EnVCGrade GetGrade()
    {
        return _grade;
    }

    public void SetGrade(Model.EnVCGrade grade)
    {
        _grade = grade;
    }

    private void GradeLessonAddSomeForm_Load(object sender, EventArgs e)
    {
        // The binding must exist before LoadGradeLessons runs, because that method binds its list
        // through it.
        _gridViewBind = new GridViewBind<ViewGradeLessonAtAddSome>(GradeLessonGrid, BizLogic.VCClientAppCommon.UserEnv.UserConfig, BizLogic.VCClientAppCommon.BindToExcel);
        LoadGradeLessons();
        new FormMemoryImpl(this, BizLogic.VCClientAppCommon.ClientAppConfig);
    }
    public void LoadGradeLessons()
    {
        List<ViewGradeLessonAtAddSome> vGradeLessonList = new List<ViewGradeLessonAtAddSome>();
        IList<Model.EnVCGradeLesson> gradeLessons = ClientUI.VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();
        foreach (Model.EnVCGrade enVCGrade in ClientUI.VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachGrade())
        {
            foreach (Model.EnVCSubject enVCSubject in ClientUI.VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSubject())
            {
                // The grade filter is tested inside the subject loop, so other grades still
                // iterate their subjects but add no rows.
                if (GetGrade() != null && enVCGrade.AutoId != GetGrade().AutoId)
                    continue;

                ViewGradeLessonAtAddSome viewGradeLessonAtAddSome = new ViewGradeLessonAtAddSome() { Grade = enVCGrade, Subject = enVCSubject };
                // A pair is offered only when no existing record matches both ids; for example, if
                // a grade has subjects A and B and a record exists for A, only the B row appears.
                if (!TelriRio2.Any(gradeLessons, l => l.GradeId == enVCGrade.AutoId && l.SubjectId == enVCSubject.AutoId))
                    vGradeLessonList.Add(viewGradeLessonAtAddSome);
            }
        }
        _gridViewBind.Binding(vGradeLessonList);
    }

    private void GradeLessonGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
        {
            ViewGradeLessonAtAddSome rowView = GradeLessonGrid.Rows[e.RowIndex].DataBoundItem as ViewGradeLessonAtAddSome;
            string errinfo = null;
            // A row is valid when both counts are non-negative and the lesson count is at least
            // twice the double count: 5 and 2 passes (5 >= 4), while 5 and 3 fails (5 < 6).
            if (!(rowView.LessonActCount >= 0 && rowView.DblLessonActCount >= 0 && rowView.LessonActCount >= rowView.DblLessonActCount * 2))
                errinfo = "标准课时，双课时，已完成双课时不匹配";
            // When the stored error text changes, it is updated and the whole grid repainted, and
            // styling is skipped; the next paint finds the texts equal and applies the colours.
            if (rowView.ErrInfo != errinfo)
            {
                rowView.ErrInfo = errinfo;
                GradeLessonGrid.Refresh();
                return;
            }
            e.CellStyle.BackColor = e.RowIndex % 2 == 1 ? GridPaint.BackgroundColor : Color.White;
            var columnProName = GradeLessonGrid.Columns[e.ColumnIndex].DataPropertyName;

            if (columnProName == "DblLessonActCount") //冲突时的警告色
            {
                // A row with no lessons keeps the plain alternating colour in this column.
                if (rowView.LessonActCount == 0)
                {
                    return;
                }
                e.CellStyle.BackColor = Color.FromArgb(0xFF, 0xFF, 0xC0);    //色码 #FFFFC0  颜色名称 亮米黄    
            }
            if (columnProName == "GroupForBalance")
                e.CellStyle.ForeColor = Color.FromArgb(0xFF, 0x80, 0x80);    //色码 #FF8080  亮珊瑚
        }
    }

    private void GradeLessonGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        ExUI.ShowInfo("列表数据输入有错误!");
        e.Cancel = true;
    }

    private void GradeLessonAddSomeForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.DialogResult != DialogResult.Cancel)
        {
            // Commits the cell still being edited so its value is in the bound rows before they
            // are read.
            this.GradeLessonGrid.EndEdit();
            List<ViewGradeLessonAtAddSome> vGradeLessonList = new List<ViewGradeLessonAtAddSome>();

            foreach (ViewGradeLessonAtAddSome item in _gridViewBind.DataSource)
            {
                // Rows whose lesson count is zero or less are left out of the save and are not
                // validated.
                if (item.LessonActCount > 0)
                {
                    // A row that fails the double-lesson rule keeps the dialog open and nothing is
                    // saved, so the user can correct it.
                    if (item.DblLessonActCount < 0 || item.DblLessonActCount * 2 > item.LessonActCount)
                    {
                        ExUI.ShowErrInfo("连堂次数超过了课节数的一半！");
                        e.Cancel = true;
                        return;
                    }
                    item.GroupForBalance = item.GroupForBalance.SafeTrim();
                    vGradeLessonList.Add(item);
                }
            }
            // With no filled rows, the form closes and nothing is saved.
            if (vGradeLessonList.Count == 0)
                return;
            List<Model.EnVCGradeLesson> dBGradeLessons = new List<Model.EnVCGradeLesson>();
            // Each record takes the current solution's id together with the row's grade, subject
            // and counts.
            foreach (var vGradeLesson in vGradeLessonList)
                dBGradeLessons.Add(new Model.EnVCGradeLesson
                   {
                       SolutionId = ClientUI.VC4WinFmApp.SolutionEngine.Solution.AutoId,
                       SubjectId = vGradeLesson.Subject.AutoId,
                       GradeId = vGradeLesson.Grade.AutoId,
                       LessonActCount = vGradeLesson.LessonActCount,
                       DblLessonActCount = vGradeLesson.DblLessonActCount,
                       GroupForBalance = vGradeLesson.GroupForBalance
                   });
            ClientUI.VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLessonList(dBGradeLessons);
        }
    }
}
