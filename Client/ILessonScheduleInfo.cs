/*
 * Describes a lesson's slot, locking and count constraints through read-only query methods.
 */
using CalnoVia.MINEREX.Model;

interface ILessonScheduleInfo
{
    int[] GetSlotIndices();
    bool CanSwapLessons();
    bool IsLocked();
    int GetLessonCount();
    LessonsNum[] GetFixedLessons();
    LessonsNum[] GetPreferredLessons();
    int GetMaxDailyLessons();
}
