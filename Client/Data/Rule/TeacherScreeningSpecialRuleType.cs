/*
 * Long-backed rule kinds numbered 1 to 3, so zero names no member.
 */
using CalnoVia.MINEREX.Model;

namespace Data.Rule
{
    /// <summary>
    /// 教师监考场数限制
    /// </summary>
    public enum TeacherScreeningSpecialRuleType : long
    {
        教师监考场数=1,
        相同考场限制=2,
        相同场次限制=3
    }
}
