/*
 * A text box cell for one VcTime whose background colour follows its AbsRule through
 * VcViewColorConfig and whose text holds a remark; GetTimeAbsRule packs the time value, rule and
 * remark into a new VcTimeAbsRule.
 */
using CalnoVia.MINEREX.Model;
using System.Drawing;
using System.Windows.Forms;

class RuleCell : TextBox, ITimedItem
{
    private readonly VcViewColorConfig vcViewColorConfig;

    private VcTime vcTime;
    private VcTimeAbsRule vcTimeAbsRule;
    private AbsRule absRule;


    public VcTime Time { get => vcTime; private set => vcTime = value; }

    public RuleCell(VcViewColorConfig vcViewColorConfig, VcTime vcTime)
    {
        this.vcViewColorConfig = vcViewColorConfig;
        Time = vcTime;
        BorderStyle = BorderStyle.Fixed3D;
        // The field starts at its default value, so SetAbsRule with that value returns early; the
        // Common colour is set here instead.
        this.BackColor = this.vcViewColorConfig.RuleToColor(AbsRule.Common);
        Multiline = true;
        TextAlign = HorizontalAlignment.Center;
        Cursor = Cursors.Arrow;
    }
    /// <summary>
    /// Returns whatever was last passed to SetVcTimeAbsRule, not the cell's current state;
    /// GetTimeAbsRule builds that state from the rule and text instead.
    /// </summary>
    public VcTimeAbsRule GetVcTimeAbsRule() => vcTimeAbsRule;
    public void SetVcTimeAbsRule(VcTimeAbsRule vcTimeAbsRule) => this.vcTimeAbsRule = vcTimeAbsRule;

    private AbsRule GetAbsRule() => absRule;
    public void SetAbsRule(AbsRule absRule)
    {
        // An unchanged rule returns before the colour lookup, so repeated calls leave BackColor as
        // it is.
        if (GetAbsRule() == absRule)
            return;
        this.absRule = absRule;
        BackColor = vcViewColorConfig.RuleToColor(GetAbsRule());
    }
    public void SetRemark(string remark)
    {
        // An equal remark leaves the existing text untouched.
        if (Text != remark)
        {
            Text = remark;
        }
    }
    public VcTimeAbsRule GetTimeAbsRule() => 
        new VcTimeAbsRule()
        {
            TimeValue = this.Time.Value,
            RuleValue = this.GetAbsRule(),
            Remark = Text
        };

    Point ITimedItem.Location { get => Location; set => Location = value; }
    Size ITimedItem.Size { get => Size; set => Size = value; }
    bool ITimedItem.Visible { get => Visible; set => Visible = value; }
}
