/*
 * Long-backed teacher rule kinds numbered 1 to 4, so zero, the default, names no member.
 */
using CalnoVia.MINEREX.Model;

namespace Data.Rule
{
    /// <summary>
    /// 教师特殊规则
    /// </summary>
    public enum TeacherSpecialRuleType:long
    {
        教师每天限制 = 1,
        教师时段限制 = 2,
        教师互斥限制 = 3,
        教师特殊限制 = 4
    }
}
