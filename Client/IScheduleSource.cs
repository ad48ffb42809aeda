
/// <summary>
/// Exposes the inputs for scheduling: allowed days, teacher and split flags, a daily lesson cap,
/// required and optional lesson counts, and a weekly quota.
/// </summary>
internal interface IScheduleSource
{
    int[] GetAllowedDays();
    bool IsTeacherFixed();
    bool IsSplitAllowed();
    int GetMaxDailyLessons();
    LessonsNum[] GetRequiredLessons();
    LessonsNum[] GetOptionalLessons();
    int GetWeeklyQuota();
}
