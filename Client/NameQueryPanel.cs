/*
 * Lets the user type a name and raise Query by pressing Enter or clicking the button. After
 * handlers run, the trimmed name is remembered per type of the containing form, and a panel
 * loading on a form of that type gets it back in its text box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using TorsaRen.Extend;
using CalnoVia.MINEREX4.ClientUI;

[DefaultEvent("Query")]
internal partial class NameQueryPanel : System.Windows.Forms.UserControl
{
    public event EventHandler<QueryEventArgs> Query;
    /// <summary>
    /// Static, so the remembered name outlives each panel and is shared by every panel whose parent
    /// form has the same type.
    /// </summary>
    private static IDictionary<Type, String> l_RecordDict = new Dictionary<Type, String>();

    public NameQueryPanel()
    {
        InitializeComponent();
    }

    public void AddQueryHandler(EventHandler<QueryEventArgs> handler)
    {
        this.Query += handler;
    }

    public void RemoveQueryHandler(EventHandler<QueryEventArgs> handler)
    {
        this.Query -= handler;
    }

    void NameQueryPanel_Load(Object sender, EventArgs e)
    {
        // Both design-mode checks must be false; this keeps the designer from looking up a parent
        // form or filling in a stored name.
        if (!DesignMode && !Ex.DesignMode)
        {
            var o_Form = this.GetControlParentForm();
            if (l_RecordDict.ContainsKey(o_Form.GetType())) this.NameTb.Text = l_RecordDict[o_Form.GetType()];
        }
    }

    public void RunQuery()
    {
        if (this.Query != null)
        {
            var e0 = new QueryEventArgs() { Name = NameTb.Text.Trim() };
            this.Query(this, e0);
            var o_Form = this.GetControlParentForm();
            // Stored only when a handler is attached, and read from e0 after the handlers return.
            if (l_RecordDict.ContainsKey(o_Form.GetType())) l_RecordDict[o_Form.GetType()] = e0.Name;
            else l_RecordDict.Add(o_Form.GetType(), e0.Name);
        }
    }

    void NameQueryPanel_Resize(Object sender, EventArgs e)
    {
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
}
