/*
 * Lets the user tick subjects from a fixed checklist and, when the dialog closes with OK, adds
 * each ticked subject not already present to the current solution, then reports how many were
 * added. Load attaches form memory, Ctrl+A in the list ticks every item, and FormClosing does all
 * the work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;

internal partial class SubjectWizardFm : Form
{
	private System.ComponentModel.IContainer components;

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SubjectWizardFm()
	{			
        InitializeComponent();
	}

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SubjectWizardFm_Load(object sender, EventArgs e)
    {
        // The instance is not stored; it only receives this form and the client configuration when
        // created.
        new global::TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig); //Remember the form
    }

	//Ctrl+A checks all items
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SubjectList_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.Control && e.KeyCode == Keys.A)
		{
			for (int i = 0; i < SubjectList.Items.Count; i++)			
				SubjectList.SetItemChecked(i, true);			
		}
	}

	//this is where the action happens
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SubjectWizardFm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// DialogResult here is the value set by the OK or Cancel button's DialogResult property.
		if (DialogResult == DialogResult.OK) //only add subjects if the OK button was pressed
		{
			var subjectList = new List<EnVCSubject>();

			for (int i = 0; i < SubjectList.Items.Count; i++) //add the items they've checked
			{
				if (SubjectList.GetItemChecked(i)) //only add the items they have checked
				{
					string fullname = SubjectList.Items[i].ToString();

					string name = fullname;
					string shortName;
					// name is passed by ref to both cuts, so the second cut works on whatever the
					// first leaves in it.
					if (name.Contains(StringTable.StringTable.Get(10202)))
					{
						fullname = ExString.SafeCut(ref name, StringTable.StringTable.Get(10202));
						shortName = ExString.SafeCut(ref name, StringTable.StringTable.Get(7214));
					}
					else
					{
						// Items without the separator keep their whole text as Name.
						shortName = null;						
					}

					var subject = new EnVCSubject
					{
						Name = fullname,
						ShortName = shortName,
					};

					subjectList.Add(subject);
				}
			}

			// Counts only subjects whose AddSubject returned a non-null Key; for example, 5 ticked
			// with 2 already existing and 3 added shows 3.
			int okCount = 0;

			foreach (var subject in subjectList)
			{
				// Set before the existence check and the add, so both receive the subject with the
				// current solution's id.
				subject.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;

				if (!VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.IsExistSubject(subject))
				{
					// Do this so the model is updated
					var keyText = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.AddSubject(subject);

			        if (keyText.Key != null)
			            okCount++;
				}
			   
			}

			// Shown on every OK close, even when nothing was ticked and the count is 0.
			ExUI.ShowInfo(StringTable.StringTable.Get(33412) + okCount + StringTable.StringTable.Get(12150));


		}
	}




    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
