/*
 * Long-backed subject rule kinds numbered 1 to 3, so zero names no member.
 */
using CalnoVia.MINEREX.Model;

namespace Data.Rule
{
    /// <summary>
    /// 科目特殊规则
    /// </summary>
    public enum SubjectSpecialRuleType:long
    {
        科目互斥限制 = 1,
        科目前后限制 = 2,
        科目时段限制 = 3
    }
}
