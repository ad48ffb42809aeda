/*
 * A dialog that lets the user tick several subjects in a grid and hands back their names as one
 * string. The caller sets the initial names before showing the form, and reads GetResultText after
 * it closes. On load the grid binding is built, any names given up front are ticked, and the query
 * panel runs. Each query rebinds the grid and keeps the ticked subjects at the top. Closing with
 * OK joins the ticked names into the result.
 */
using System.Collections.Generic;
using CalnoVia.MINEREX4.ClientUI;

internal partial class SubjectMultiSltFm_MainSubject : System.Windows.Forms.Form
{
	/// <summary>
	/// Subject names to pre-tick. Only the Load handler reads it, so it must be set before the form
	/// is shown.
	/// </summary>
	private string initialValues;
	/// <summary>
	/// Stays null unless the form has once closed with OK.
	/// </summary>
	private string resultText;

	public SubjectMultiSltFm_MainSubject()
	{
		InitializeComponent();
	}

	public string GetInitialValues()
	{
		return initialValues;
	}

	public void SetInitialValues(string value)
	{
		initialValues = value;
	}

	public string GetResultText()
	{
		return resultText;
	}

	private void SetResultText(string value)
	{
		resultText = value;
	}

	private void SubjectMultiSltFm_MainSubject_Load(object sender, System.EventArgs e)
	{
		// The binding must exist before BindInitialSelection and the query handler run, since both
		// use gridCheckBind directly.
		gridCheckBind = new TorsaRen.Framework.GridBind.WinForm.GridCheckBind<CalnoVia.MINEREX.Model.EnVCSubject>(MainGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel, 0, null, null, null);
		gridCheckBind.Comparison = new System.Comparison<CalnoVia.MINEREX.Model.EnVCSubject>(CalnoVia.MINEREX.Model.MINEREXCommon.SlnEntityAutoIdComparison<CalnoVia.MINEREX.Model.EnVCSubject>);
		if (!string.IsNullOrEmpty(GetInitialValues()))
		{
			BindInitialSelection();
		}
		QueryUc.RunQuery();
		new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
	}

	private void BindInitialSelection()
	{
		if (!string.IsNullOrEmpty(GetInitialValues()))
		{
			// ASCII semicolons become full-width ones so a single split handles both, e.g. "A;B；C"
			// becomes "A；B；C" and yields three names.
			SetInitialValues(GetInitialValues().Replace(";", "；"));
		}
		IEnumerable<string> selectedNames = TorsaRen.Extend.ExString.SplitAndFormat(GetInitialValues(), "；");
		IList<CalnoVia.MINEREX.Model.EnVCSubject> subjects = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
		// A placeholder row with AutoId -1 is put first, and it can be matched by name like any
		// real subject.
		subjects.Insert(0, new CalnoVia.MINEREX.Model.EnVCSubject { AutoId = -1L, Name = StringTable.StringTable.GetString(2162) });
		// A subject matches when its lowercased name or short name equals any given name, e.g.
		// "abc" matches a subject named "ABC".
		IEnumerable<CalnoVia.MINEREX.Model.EnVCSubject> matchedSubjects = TorsaRen.Extend.TelriRio2.Where<CalnoVia.MINEREX.Model.EnVCSubject>(subjects, subject =>
			TorsaRen.Extend.TelriRio2.Any<string>(selectedNames, name =>
				TorsaRen.Extend.ExString.SafeToLower(subject.Name) == TorsaRen.Extend.ExString.SafeToLower(name)
				|| TorsaRen.Extend.ExString.SafeToLower(subject.ShortName) == TorsaRen.Extend.ExString.SafeToLower(name)));
		IEnumerable<CalnoVia.MINEREX.Model.EnVCSubject> otherSubjects = TorsaRen.Extend.TelriRio2.Where<CalnoVia.MINEREX.Model.EnVCSubject>(subjects, subject =>
			matchedSubjects == null
			|| !TorsaRen.Extend.TelriRio2.Any<CalnoVia.MINEREX.Model.EnVCSubject>(matchedSubjects, selected => selected.AutoId == subject.AutoId));
		// Union puts the matched subjects first, so the ticked rows lead the grid.
		gridCheckBind.Binding(TorsaRen.Extend.TelriRio2.ToList<CalnoVia.MINEREX.Model.EnVCSubject>(TorsaRen.Extend.TelriRio2.Union<CalnoVia.MINEREX.Model.EnVCSubject>(matchedSubjects, otherSubjects)), CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name + StringTable.StringTable.GetString(28774));
		gridCheckBind.SelectedObjects = TorsaRen.Extend.TelriRio2.ToList<CalnoVia.MINEREX.Model.EnVCSubject>(matchedSubjects);
	}

	private void QueryUc_LoadingQueryName(object sender, QueryEventArgs e)
	{
		// The ticks are captured before rebinding because Binding replaces the grid rows.
		IList<CalnoVia.MINEREX.Model.EnVCSubject> selectedSubjects = gridCheckBind.SelectedObjects;
		IList<CalnoVia.MINEREX.Model.EnVCSubject> subjects = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(e.Name);
		subjects.Insert(0, new CalnoVia.MINEREX.Model.EnVCSubject { AutoId = -1L, Name = StringTable.StringTable.GetString(2162) });
		// Ticked subjects are left out of the query result by AutoId so each appears once. They
		// stay in the grid even when the query name no longer matches them.
		IEnumerable<CalnoVia.MINEREX.Model.EnVCSubject> unselectedSubjects = TorsaRen.Extend.TelriRio2.Where<CalnoVia.MINEREX.Model.EnVCSubject>(subjects, subject =>
			selectedSubjects == null
			|| !TorsaRen.Extend.TelriRio2.Any<CalnoVia.MINEREX.Model.EnVCSubject>(selectedSubjects, selected => selected.AutoId == subject.AutoId));
		List<CalnoVia.MINEREX.Model.EnVCSubject> allSubjects = TorsaRen.Extend.TelriRio2.ToList<CalnoVia.MINEREX.Model.EnVCSubject>(TorsaRen.Extend.TelriRio2.Union<CalnoVia.MINEREX.Model.EnVCSubject>(selectedSubjects, unselectedSubjects));
		gridCheckBind.Binding(allSubjects, CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionEngine.Solution.Name + StringTable.StringTable.GetString(28774));
		// Restores the ticks on the new rows.
		gridCheckBind.SelectedObjects = selectedSubjects;
	}

	private void MainGrid_DoubleClick(object sender, System.EventArgs e)
	{
		if (gridCheckBind.Current != null)
		{
			// Double-clicking a row toggles its tick. The click is ignored when there is no
			// current row.
			gridCheckBind.CurrentSelected = !gridCheckBind.CurrentSelected;
		}
	}

	private void SubjectMultiSltFm_MainSubject_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
	{
		// Any other close result leaves resultText unchanged.
		if (DialogResult == System.Windows.Forms.DialogResult.OK)
		{
			IEnumerable<CalnoVia.MINEREX.Model.EnVCSubject> selectedSubjects = gridCheckBind.SelectedObjects;
			// Names are joined with a full-width comma in grid selection order, e.g. ticked A and
			// B give "A，B".
			SetResultText(TorsaRen.Extend.ExString.Join<CalnoVia.MINEREX.Model.EnVCSubject>("，", selectedSubjects, subject => subject.Name));
		}
	}
}
