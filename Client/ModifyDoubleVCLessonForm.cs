/*
 * Wraps a combined odd/even-week lesson as a view holding two lesson slots, one for each half of
 * the pairing. The lesson constructor copies each half's squad, subject, teacher, classroom and
 * resource ids into its own LessonSlot. It then looks up display names for every positive id
 * through the base-data provider from the solution engine. Slots whose ids are zero or below keep
 * those name fields unset. Callers read the slots through GetFirstSlot and GetSecondSlot, while
 * the parameterless constructor leaves both unset.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using System;

class CombinedLessonView : ViewLesson
{
    #region 构造和属性
    public CombinedLessonView()
    {
    }

    /// <summary>
    /// Only lessons of the OddEvenWeek combined kind are accepted; any other kind throws before either
    /// slot is built, so X1 and X2 are never left half-filled by this constructor.
    /// </summary>
    public CombinedLessonView(EnVCLesson enVCLesson) : base(enVCLesson)
    {
        // The kind check runs before the data provider is fetched, so a rejected lesson triggers
        // no lookups.
        if(Value.CombinedKind != LessonCombinedKind.OddEvenWeek)
        {
            throw new Exception("非PaiTong课 不能用本类的构造！");
        }

        // Fetched once and shared by both SetIdName calls below.
        var dataProvider = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
        // The first slot takes only the fields ending in 1, and the second slot mirrors it with
        // the fields ending in 2.
        LessonSlot p1 = new LessonSlot();
        p1.SetSquadId(enVCLesson.Squad1Id);
        p1.SetSubjectId(enVCLesson.Subject1Id);
        p1.SetTeacherId(enVCLesson.Teacher1Id);
        p1.SetClassroomId(enVCLesson.Classroom1Id);
        p1.SetResourceId(enVCLesson.Resource1Id);
        X1 = p1;
        LessonSlot p2 = new LessonSlot();
        p2.SetSquadId(enVCLesson.Squad2Id);
        p2.SetSubjectId(enVCLesson.Subject2Id);
        p2.SetTeacherId(enVCLesson.Teacher2Id);
        p2.SetClassroomId(enVCLesson.Classroom2Id);
        p2.SetResourceId(enVCLesson.Resource2Id);
        X2 = p2;

        // Names are filled only after both slots hold all their ids, because SetIdName reads each
        // id back out of the slot.
        SetIdName(dataProvider, X1);
        SetIdName(dataProvider, X2);
    }
    #endregion

    #region 辅助
    /// <summary>
    /// Fills d in place and returns nothing, looking up a name only where the matching id is
    /// positive; for example, a teacher id of 0 leaves the teacher name as it was. Squads and
    /// subjects also get a short name, while teachers, classrooms and resources get only a name.
    /// </summary>
    private void SetIdName(DataProviderBaseData dataProviderBaseData, LessonSlot d)
    {
        if(d.GetSquadId() > 0)
        {
            var en = dataProviderBaseData.TryGetSquad(d.GetSquadId());
            d.SetSquadName(en.Name);
            d.SetSquadShortName(en.ShortName);
        }
        if(d.GetSubjectId() > 0)
        {
            var en = dataProviderBaseData.TryGetSubject(d.GetSubjectId());
            d.SetSubjectName(en.Name);
            d.SetSubjectShortName(en.ShortName);
        }
        if(d.GetTeacherId() > 0)
        {
            var en = dataProviderBaseData.TryGetTeacher(d.GetTeacherId());
            d.SetTeacherName(en.Name);
        }
        if(d.GetClassroomId() > 0)
        {
            var en = dataProviderBaseData.TryGetClassroom(d.GetClassroomId());
            d.SetClassroomName(en.Name);
        }
        if(d.GetResourceId() > 0)
        {
            var en = dataProviderBaseData.TryGetResource(d.GetResourceId());
            d.SetResourceName(en.Name);
        }
    }
    #endregion

    #region 相关字段
    /// <summary>
    /// Assigned only by the lesson constructor; the getters return these same instances, so callers
    /// share them and can change them.
    /// </summary>
    LessonSlot X1;
    LessonSlot X2;

    internal LessonSlot GetFirstSlot()
    {
        return X1;
    }

    internal LessonSlot GetSecondSlot()
    {
        return X2;
    }
    #endregion
}

/// <summary>
/// Holds one half of a combined lesson: an id plus display names for squad, subject, teacher,
/// classroom and resource, each kept in plain getter and setter pairs with no validation.
/// </summary>
class LessonSlot
{
    #region 1
    long squadId;
    public long GetSquadId()
    {
        return squadId;
    }
    public void SetSquadId(long value)
    {
        squadId = value;
    }
    string squadName;
    public string GetSquadName()
    {
        return squadName;
    }
    public void SetSquadName(string value)
    {
        squadName = value;
    }
    string squadShortName;
    public string GetSquadShortName()
    {
        return squadShortName;
    }
    public void SetSquadShortName(string value)
    {
        squadShortName = value;
    }
    #endregion

    #region 2
    long subjectId;
    public long GetSubjectId()
    {
        return subjectId;
    }
    public void SetSubjectId(long value)
    {
        subjectId = value;
    }
    string subjectName;
    public string GetSubjectName()
    {
        return subjectName;
    }
    public void SetSubjectName(string value)
    {
        subjectName = value;
    }
    string subjectShortName;
    public string GetSubjectShortName()
    {
        return subjectShortName;
    }
    public void SetSubjectShortName(string value)
    {
        subjectShortName = value;
    }
    #endregion

    #region 3
    long teacherId;
    public long GetTeacherId()
    {
        return teacherId;
    }
    public void SetTeacherId(long value)
    {
        teacherId = value;
    }
    string teacherName;
    public string GetTeacherName()
    {
        return teacherName;
    }
    public void SetTeacherName(string value)
    {
        teacherName = value;
    }
    #endregion

    #region 4
    long classroomId;
    public long GetClassroomId()
    {
        return classroomId;
    }
    public void SetClassroomId(long value)
    {
        classroomId = value;
    }
    string classroomName;
    public string GetClassroomName()
    {
        return classroomName;
    }
    public void SetClassroomName(string value)
    {
        classroomName = value;
    }
    #endregion

    #region 5
    long resourceId;
    public long GetResourceId()
    {
        return resourceId;
    }
    public void SetResourceId(long value)
    {
        resourceId = value;
    }
    string resourceName;
    public string GetResourceName()
    {
        return resourceName;
    }
    public void SetResourceName(string value)
    {
        resourceName = value;
    }
    #endregion

    /// <summary>
    /// Copies every field, and since all of them are longs or strings, using the copy's setters
    /// never changes the original.
    /// </summary>
    public LessonSlot Clone() => MemberwiseClone() as LessonSlot;
}
