using System.Collections.Generic;
using CalnoVia.MINEREX.Model;

/// <summary>
/// 规则分析辅助类
/// </summary>
class RuleIndex
{
    /// <summary>
    /// 全部规则
    /// </summary>
    IDictionary<long, LessonRule> dict_rule;
    /// <summary>
    /// 实体字典
    /// </summary>
    IDictionary<EntityIdf, EntityRuleState> dict_Entity;
    /// <summary>
    /// 构造
    /// </summary>
    public RuleIndex()
    {
        // Starts with empty collections so the getters never return null unless a setter passes
        // null.
        SetLessonRules(new Dictionary<long, LessonRule>());
        // A sorted dictionary keeps entities in key order, so EntityIdf must be comparable or
        // inserts will fail.
        SetEntityRules(new SortedDictionary<EntityIdf, EntityRuleState>());
    }

    /// <summary>
    /// 获取全部规则
    /// </summary>
    /// <returns></returns>
    internal IDictionary<long, LessonRule> GetLessonRules()
    {
        // Returns the live dictionary; edits by callers change this index.
        return dict_rule;
    }

    /// <summary>
    /// 设置全部规则
    /// </summary>
    /// <param name="dict"></param>
    internal void SetLessonRules(IDictionary<long, LessonRule> dict)
    {
        this.dict_rule = dict;
    }

    /// <summary>
    /// 获取实体字典
    /// </summary>
    /// <returns></returns>
    internal IDictionary<EntityIdf, EntityRuleState> GetEntityRules()
    {
        return dict_Entity;
    }

    /// <summary>
    /// 设置实体字典
    /// </summary>
    /// <param name="dict"></param>
    internal void SetEntityRules(IDictionary<EntityIdf, EntityRuleState> dict)
    {
        this.dict_Entity = dict;
    }

}
