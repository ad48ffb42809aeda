/*
 * Name-query panel with a checkbox that narrows the query to one subject. ShowSubject stores that
 * subject and sets the checkbox caption, and RunQuery passes the subject only while the box is
 * checked. Pressing Enter, clicking the button and toggling the checkbox each run the query.
 * Afterwards the name and checkbox state are stored per type of the containing form in a static
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

using static StringTable.StringTable;

[DefaultEvent("Query")]
internal partial class NameQueryPanel_Tch : System.Windows.Forms.UserControl
{
    public event EventHandler<QueryEventArgs2> Query;
    private static IDictionary<Type, Values<String, Boolean>> l_RecordDict = new Dictionary<Type, Values<String, Boolean>>();

    /// <summary>
    /// Null until ShowSubject is called, so a checked box before that still passes null, as an
    /// unchecked one does.
    /// </summary>
    private EnVCSubject mt_MatchMainSubject;

    public NameQueryPanel_Tch()
    {
        InitializeComponent();
    }

    public String NameText
    {
        get { return this.NameTb.Text?.Trim(); }
    }

    public void AddQueryHandler(EventHandler<QueryEventArgs2> handler)
    {
        this.Query += handler;
    }

    public void RemoveQueryHandler(EventHandler<QueryEventArgs2> handler)
    {
        this.Query -= handler;
    }

    void NameQueryPanel_Tch_Load(Object sender, EventArgs e)
    {
        if (!DesignMode && !Ex.DesignMode)
        {
            // Subscribed only outside design mode, so toggling the box in the designer runs no
            // query.
            this.MatchMainSubjectCb.CheckedChanged += MatchMainSubjectCb_CheckedChanged;
        }
    }

    public void RunQuery()
    {
        if (this.Query != null)
        {
            var e = new QueryEventArgs2();
            e.Name = NameTb.Text.Trim();
            // For example, with a subject shown and the box checked the event carries that
            // subject; when the box is unchecked it carries null.
            e.SetMatchSubject(this.MatchMainSubjectCb.Checked ? this.mt_MatchMainSubject : null);
            this.Query(this, e);
            var o_Form = this.GetControlParentForm();

            // Pairs the trimmed name with the checkbox state; V0 is read from e after handlers
            // run.
            var l_NewV = new Values<String, Boolean>() { V0 = e.Name, V1 = this.MatchMainSubjectCb.Checked };
            if (l_RecordDict.ContainsKey(o_Form.GetType())) l_RecordDict[o_Form.GetType()] = l_NewV;
            else l_RecordDict.Add(o_Form.GetType(), l_NewV);
        }
    }

    void NameQueryPanel_Tch_Resize(Object sender, EventArgs e)
    {
    }

    public EnVCSubject GetSubject()
    {
        return this.mt_MatchMainSubject;
    }

    public void ShowSubject(EnVCSubject o_Subject)
    {
        this.mt_MatchMainSubject = o_Subject;
        // The caption is a prefix plus the subject name. The short name is added between two
        // further strings only when it is non-empty. A null subject leaves just the prefix,
        // because a null Name concatenates as empty and the short-name part becomes null.
        this.MatchMainSubjectCb.Text = x18ZyIKtY(25328) + this.mt_MatchMainSubject?.Name + (String.IsNullOrEmpty(this.mt_MatchMainSubject?.ShortName) ? null : x18ZyIKtY(10202) + this.mt_MatchMainSubject.ShortName + x18ZyIKtY(7214));
    }

    void NameTb_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        if (!DesignMode && !Ex.DesignMode)
        {
            if (e.KeyChar == '\r') RunQuery();
        }
    }

    private void QueryBtn_Click(Object sender, EventArgs e)
    {
        if (!DesignMode && !Ex.DesignMode) RunQuery();
    }

    private void MatchMainSubjectCb_CheckedChanged(Object sender, EventArgs e)
    {
        // Toggling the box re-runs the query at once, so the match restriction applies without
        // pressing the button.
        if (!DesignMode && !Ex.DesignMode) RunQuery();
    }
}
