using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

/// <summary>
/// 时间分析单元
/// </summary>
class RuleTimeCell
{
    /// <summary>
    /// 规则
    /// </summary>
    AbsRule rule;
    /// <summary>
    /// Free text with no checks; null until set.
    /// </summary>
    string label;
    /// <summary>
    /// 是否启用
    /// </summary>
    bool enabled;
    /// <summary>
    /// 明细
    /// </summary>
    IList<RuleAssignment> assignments;

    /// <summary>
    /// 获取规则
    /// </summary>
    /// <returns></returns>
    public AbsRule GetRule()
    {
        return rule;
    }

    /// <summary>
    /// 设置规则
    /// </summary>
    /// <param name="value"></param>
    public void SetRule(AbsRule value)
    {
        rule = value;
    }

    /// <summary>
    /// Returns null when no label has been set.
    /// </summary>
    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// 获取是否启用
    /// </summary>
    /// <returns></returns>
    public bool IsEnabled()
    {
        // False until set, since that is the default for a bool field.
        return enabled;
    }

    /// <summary>
    /// 设置是否启用
    /// </summary>
    /// <param name="value"></param>
    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// 获取明细
    /// </summary>
    /// <returns></returns>
    public IList<RuleAssignment> GetAssignments()
    {
        // Returns the stored list itself, so callers that add items change this cell; null until
        // set.
        return assignments;
    }

    /// <summary>
    /// 设置明细
    /// </summary>
    /// <param name="value"></param>
    public void SetAssignments(IList<RuleAssignment> value)
    {
        // Keeps the caller's list reference rather than copying it.
        assignments = value;
    }

}
