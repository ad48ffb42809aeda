/*
 * Holds the lesson data indexes used by the schedule code: lesson managers as a list and by lesson
 * id, lesson acts by id, acts without a parent, each entity's lessons and the entities meeting at
 * each time. Every getter returns the live collection, so callers fill and read the same shared
 * objects.
 */
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

class VCLessonData
{
    private IList<LessonManager> lessonmanagers;  //教学计划结合， 各种操作要快速
    /// <summary>
    /// Keyed by lesson id; the evaluators look up operation acts through it with item.Act.LessonId.
    /// </summary>
    private IDictionary<long, LessonManager> lessonmngDict;
    private IDictionary<long, EnVCLessonAct> lessonActDict;  //所有活动， 以活动id作为key
    /// <summary>
    /// Has no setter; only the constructor creates it, and callers fill it through the getter.
    /// </summary>
    private IDictionary<long, EnVCLessonAct> lessonActDictNoParent;//所有没有父项的action.

    private IDictionary<EntityIdf, IList<long>> entityLessonsDict; //实体全部的班级. 
    private IDictionary<VcTime, HashSet20<EntityIdf>> meetingDict; //同时上课班级.

    public VCLessonData()
    {

        lessonActDictNoParent = new Dictionary<long, EnVCLessonAct>();
        // The list and the dictionary are separate collections, and nothing here keeps them in
        // step.
        SetLessonManagers(new List<LessonManager>());
        SetLessonManager(new Dictionary<long, LessonManager>());
        SetLessonActDict(new Dictionary<long, EnVCLessonAct>());
        // A SortedList with the default comparer, so EntityIdf keys added to it need a usable
        // ordering.
        SetEntityLessonsDict(new SortedList<EntityIdf, IList<long>>());
        SetMeetingDict(new Dictionary<VcTime, HashSet20<EntityIdf>>());
    }



    internal IList<LessonManager> Lessons()
    {
        return lessonmanagers;
    }

    internal void SetLessonManagers(IList<LessonManager> _lessonmanagers)
    {
        lessonmanagers = _lessonmanagers;
    }

    internal IDictionary<long, LessonManager> LessonsDict()
    {
        return lessonmngDict;
    }

    internal void SetLessonManager(IDictionary<long, LessonManager> _lessonmngDict)
    {
        lessonmngDict = _lessonmngDict;
    }



    internal IDictionary<long, EnVCLessonAct> GetLessonActDict()
    {
        return lessonActDict;
    }

    internal IDictionary<long, EnVCLessonAct> GetLessonActDictNoParent()
    {
        return lessonActDictNoParent;
    }

    internal void SetLessonActDict(IDictionary<long, EnVCLessonAct> _lessonActDict)
    {

        lessonActDict = _lessonActDict;
    }

    internal IDictionary<EntityIdf, IList<long>> GetEntityLessonsDict()
    {
        return entityLessonsDict;
    }

    internal void SetEntityLessonsDict(IDictionary<EntityIdf, IList<long>> _entityLessonsDict)
    {

        entityLessonsDict = _entityLessonsDict;
    }

    internal IDictionary<VcTime, HashSet20<EntityIdf>> GetMeetingDict()
    {

        return meetingDict;
    }

    internal void SetMeetingDict(IDictionary<VcTime, HashSet20<EntityIdf>> _meetingDict)
    {
        meetingDict = _meetingDict;

    }
}
