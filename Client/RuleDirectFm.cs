/*
 * A borderless form with two button groups whose item clicks both go to ButtonGroupClick. That
 * handler maps the clicked item's text to a form number and passes it to
 * HandleBaseHelper.ExecuteOpenForm.
 */
using TorsaRen.Extend;
using System.Windows.Forms;
using TorsaRen.Extend.ControlEx;

internal partial class RuleDirectFm : Form
{
    public RuleDirectFm()
    {
        InitializeComponent();
    }
    private void ButtonGroupClick(object sender,ButtonGroupEventArgs e)
    {
        // Items are matched by their exact text, so an item renamed in the designer without
        // changing its case here falls through to default and does nothing.
        switch (e.Value)
        {
            case "制約ブロックの作成":
                HandleBaseHelper.ExecuteOpenForm(5001);
                break;
            case "制約ブロックの管理":
                HandleBaseHelper.ExecuteOpenForm(5002);                    
                break;
            case "通常制約":
                HandleBaseHelper.ExecuteOpenForm(5004);
                break;
            case "特定授業の制約":
                HandleBaseHelper.ExecuteOpenForm(5005);
                break;
            case "科目単位時限数":
                HandleBaseHelper.ExecuteOpenForm(5901);
                break;
            case "科目単位配置時限数上下限":
                HandleBaseHelper.ExecuteOpenForm(5902);
                break;
            default:
                break;
        }
    }
}
