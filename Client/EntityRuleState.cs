/*
 * Holds the cached analysis state for one entity: its identifier, a sort order, lesson, conflict
 * and rule counts, the analysis result and a time matrix of RuleTimeCell values. RuleIndex keys
 * these objects by EntityIdf in a SortedDictionary. Every member is a plain get/set pair with no
 * checks, so callers must set the values in a consistent way.
 */
using CalnoVia.MINEREX.Model;

/// <summary>
/// 实体分析缓存字典值
/// </summary>
class EntityRuleState
{
    /// <summary>
    /// 实体
    /// </summary>
    EntityIdf entityId;
    /// <summary>
    /// Default to 0 until set. No code shown here keeps them in step with the analysis result or
    /// the time matrix.
    /// </summary>
    int sortOrder;
    int lessonCount;
    int conflictCount;
    int ruleCount;
    /// <summary>
    /// 分析结果
    /// </summary>
    RuleAnalysisResult analysisResult;
    /// <summary>
    /// 时间矩阵
    /// </summary>
    VcTimeMatrix<RuleTimeCell> timeMatrix;

    /// <summary>
    /// The setter replaces the identifier only. A RuleIndex entry already keyed by the old value
    /// keeps its old key.
    /// </summary>
    public EntityIdf GetEntityId()
    {
        return entityId;
    }

    public void SetEntityId(EntityIdf value)
    {
        entityId = value;
    }

    public int GetSortOrder()
    {
        return sortOrder;
    }

    public void SetSortOrder(int value)
    {
        sortOrder = value;
    }

    public int GetLessonCount()
    {
        return lessonCount;
    }

    public void SetLessonCount(int value)
    {
        lessonCount = value;
    }

    public int GetConflictCount()
    {
        return conflictCount;
    }

    public void SetConflictCount(int value)
    {
        conflictCount = value;
    }

    public int GetRuleCount()
    {
        return ruleCount;
    }

    public void SetRuleCount(int value)
    {
        ruleCount = value;
    }

    public RuleAnalysisResult GetAnalysisResult()
    {
        return analysisResult;
    }

    public void SetAnalysisResult(RuleAnalysisResult value)
    {
        analysisResult = value;
    }

    public VcTimeMatrix<RuleTimeCell> GetTimeMatrix()
    {
        return timeMatrix;
    }

    public void SetTimeMatrix(VcTimeMatrix<RuleTimeCell> value)
    {
        timeMatrix = value;
    }

}
