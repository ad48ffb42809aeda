/*
 * Sorts a lesson act into one of four groups by the tens digit of its TimeValue, and every check
 * returns false when the act's Time holds its default value.
 */
using System.Runtime.CompilerServices;


using CalnoVia.MINEREX.Model;
public class LessonActHelper
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsMoning(EnVCLessonAct act)
    {
        if (act.Time == default) return false;
        // Keeps the last two digits, then takes their tens digit: TimeValue 1234 gives 34, then 3,
        // which IsCommon accepts.
        int timeType = (act.TimeValue % 100) / 10;
        return timeType == 0;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsNight(EnVCLessonAct act)
    {
        if (act.Time == default) return false;
        int timeType = (act.TimeValue % 100) / 10;
        return timeType == 4;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsCommon(EnVCLessonAct act)
    {
        if (act.Time == default) return false;
        int timeType = (act.TimeValue % 100) / 10;
        return timeType == 1 || timeType == 3;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsNoon(EnVCLessonAct act)
    {
        if (act.Time == default) return false;
        int timeType = (act.TimeValue % 100) / 10;
        return timeType == 2;
    }


}
