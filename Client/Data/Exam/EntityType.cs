/*
 * Numbers three entity kinds from 1, so the default 0 names none.
 */
namespace Data.Exam
{
    public enum EntityType
    {
        教师 = 1,
        学科 = 2,
        班级 = 3
    }
}
