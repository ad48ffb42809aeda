using CalnoVia.MINEREX.Model;

/// <summary>
/// 时间分析单元明细
/// </summary>
class RuleAssignment
{
    /// <summary>
    /// 实体
    /// </summary>
    EntityIdf entity;
    /// <summary>
    /// 课段
    /// </summary>
    VcTime acttime;
    /// <summary>
    /// 规则来源
    /// </summary>
    RuleSourceKind ruleSourceKind;
    /// <summary>
    /// 规则
    /// </summary>
    AbsRule rule;
    /// <summary>
    /// 备注
    /// </summary>
    string remark;

    /// <summary>
    /// 获取实体
    /// </summary>
    /// <returns></returns>
    public EntityIdf GetEntity()
    {
        // Null until set; nothing here checks it against the cell that holds this entry.
        return entity;
    }

    /// <summary>
    /// 设置实体
    /// </summary>
    /// <param name="value"></param>
    public void SetEntity(EntityIdf value)
    {
        entity = value;
    }

    /// <summary>
    /// 获取课段
    /// </summary>
    /// <returns></returns>
    public VcTime ActTime()
    {
        // Returns the slot as stored; whether it is a copy depends on VcTime being a struct or
        // class.
        return acttime;
    }

    /// <summary>
    /// 设置课段
    /// </summary>
    /// <param name="value"></param>
    public void SetActTime(VcTime value)
    {
        acttime = value;
    }

    /// <summary>
    /// 获取规则来源
    /// </summary>
    /// <returns></returns>
    public RuleSourceKind GetRuleSourceKind()
    {
        // Holds the enum default until set.
        return ruleSourceKind;
    }

    /// <summary>
    /// 设置规则来源
    /// </summary>
    /// <param name="value"></param>
    public void SetRuleSourceKind(RuleSourceKind value)
    {
        ruleSourceKind = value;
    }

    /// <summary>
    /// 获取规则
    /// </summary>
    /// <returns></returns>
    public AbsRule GetAbsRule()
    {
        // Kept apart from the owning RuleTimeCell's rule, so the two may differ.
        return rule;
    }

    /// <summary>
    /// 设置规则
    /// </summary>
    /// <param name="value"></param>
    public void SetAbsRule(AbsRule value)
    {
        rule = value;
    }

    /// <summary>
    /// 获取备注
    /// </summary>
    /// <returns></returns>
    public string GetRemark()
    {
        // Optional note; null until set.
        return remark;
    }

    /// <summary>
    /// 设置备注
    /// </summary>
    /// <param name="value"></param>
    public void SetRemark(string value)
    {
        remark = value;
    }

}
