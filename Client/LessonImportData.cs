/*
 * Builds an in-memory snapshot of the current solution's squads, grade lessons and lessons as six
 * flat row lists, then tidies their text for an import arrangement. Build reads the solution
 * engine's managers and makes rows: one per squad, one per grade lesson plus a unitary row for
 * each of its child lessons, and one per stand-alone standard lesson. Only when Build's flag is
 * true does it also collect odd-even-week and assemblage rows. Each row keeps its source entity in
 * Value and turns ids into display names. NormalizeEntries then renumbers each non-empty list from
 * 1 and clips the named text fields, and HasLessons reports whether any list holds a row.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Extend;
using System.Threading;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using S2_LessonImport_Arrange = CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;

/// <summary>
/// 课程导入整理
/// </summary>
internal class LessonImportData
{
    /// <summary>
    /// These six lists start null until a setter runs, which is why every reader below checks for
    /// null before reading Count.
    /// </summary>
    private IList<S2_LessonImport_Arrange.EtpGradeSquad> gradeSquads;
    private IList<S2_LessonImport_Arrange.EtpGradeLesson> gradeLessons;
    private IList<S2_LessonImport_Arrange.EtpUnitaryLesson> unitaryLessons;
    private IList<S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage> assemblageLessons;
    private IList<S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek> oddEvenWeekLessons;
    private IList<S2_LessonImport_Arrange.EtpSpecialLesson_Squad> squadSpecialLessons;

    /// <summary>
    /// Getters hand out the stored list itself, not a copy, so adding to the returned list changes
    /// this object; Build fills its lists that way.
    /// </summary>
    public IList<S2_LessonImport_Arrange.EtpGradeSquad> GetGradeSquads() => gradeSquads;

    public void SetGradeSquads(IList<S2_LessonImport_Arrange.EtpGradeSquad> value) => gradeSquads = value;

    public IList<S2_LessonImport_Arrange.EtpGradeLesson> GetGradeLessons() => gradeLessons;

    public void SetGradeLessons(IList<S2_LessonImport_Arrange.EtpGradeLesson> value) => gradeLessons = value;

    public IList<S2_LessonImport_Arrange.EtpUnitaryLesson> GetUnitaryLessons() => unitaryLessons;

    public void SetUnitaryLessons(IList<S2_LessonImport_Arrange.EtpUnitaryLesson> value) => unitaryLessons = value;

    public IList<S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage> GetAssemblageLessons() => assemblageLessons;

    public void SetAssemblageLessons(IList<S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage> value) => assemblageLessons = value;

    public IList<S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek> GetOddEvenWeekLessons() => oddEvenWeekLessons;

    public void SetOddEvenWeekLessons(IList<S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek> value) => oddEvenWeekLessons = value;

    public IList<S2_LessonImport_Arrange.EtpSpecialLesson_Squad> GetSquadSpecialLessons() => squadSpecialLessons;

    public void SetSquadSpecialLessons(IList<S2_LessonImport_Arrange.EtpSpecialLesson_Squad> value) => squadSpecialLessons = value;

    /// <summary>
    /// 是否有任何数据
    /// </summary>
    public bool HasLessons()
    {
        // Checks the lists in a fixed order and returns true at the first one with a row; a null
        // list and an empty list count the same.
        if (GetGradeSquads() != null && GetGradeSquads().Count > 0)
            return true;
        if (GetGradeLessons() != null && GetGradeLessons().Count > 0)
            return true;
        if (GetUnitaryLessons() != null && GetUnitaryLessons().Count > 0)
            return true;
        if (GetSquadSpecialLessons() != null && GetSquadSpecialLessons().Count > 0)
            return true;
        if (GetAssemblageLessons() != null && GetAssemblageLessons().Count > 0)
            return true;
        // For the last list the Count test is the result itself, so when every list is null or
        // empty the method returns false.
        if (GetOddEvenWeekLessons() != null)
            return GetOddEvenWeekLessons().Count > 0;
        return false;
    }

    /// <summary>
    /// 去除首尾空白并截取前50个字符
    /// </summary>
    private string ClipText(string text)
    {
        // Trimming happens before the 50-character cut so surrounding whitespace does not use up
        // the limit; a 52-character value with one leading and one trailing space is trimmed to 50
        // and kept whole.
        return ExString.SafeSubstring(ExString.SafeTrim(text), 0, 50);
    }

    /// <summary>
    /// 设置序号并规范文本
    /// </summary>
    public void NormalizeEntries()
    {
        // Each block sets Order from the row's position, starting at 1, so the third squad row
        // gets Order 3; every list is numbered on its own, and a null or empty list is skipped.
        if (GetGradeSquads() != null && GetGradeSquads().Count > 0)
        {
            // Count is read through the getter on each pass, so the loop follows the list
            // currently stored in the field.
            for (int i = 0; i < GetGradeSquads().Count; i++)
            {
                S2_LessonImport_Arrange.EtpGradeSquad gs = GetGradeSquads()[i];
                gs.Order = i + 1;
                gs.GradeName = ClipText(gs.GradeName);
                gs.SquadName = ClipText(gs.SquadName);
                gs.SquadShortName = ClipText(gs.SquadShortName);
                gs.Sequence = ClipText(gs.Sequence);
                gs.SquadHeadTeacher = ClipText(gs.SquadHeadTeacher);
            }
        }
        // Grade lesson rows get the grade, subject and balance-group text clipped; their counts
        // are left as they are.
        if (GetGradeLessons() != null && GetGradeLessons().Count > 0)
        {
            for (int i = 0; i < GetGradeLessons().Count; i++)
            {
                S2_LessonImport_Arrange.EtpGradeLesson egl = GetGradeLessons()[i];
                egl.Order = i + 1;
                egl.GradeName = ClipText(egl.GradeName);
                egl.SubjectName = ClipText(egl.SubjectName);
                egl.GroupForBalance = ClipText(egl.GroupForBalance);
            }
        }
        // Unitary rows clip the grade, squad, subject, classroom and teacher names.
        if (GetUnitaryLessons() != null && GetUnitaryLessons().Count > 0)
        {
            for (int i = 0; i < GetUnitaryLessons().Count; i++)
            {
                S2_LessonImport_Arrange.EtpUnitaryLesson etpl = GetUnitaryLessons()[i];
                etpl.Order = i + 1;
                etpl.GradeName = ClipText(etpl.GradeName);
                etpl.SquadName = ClipText(etpl.SquadName);
                etpl.SubjectName = ClipText(etpl.SubjectName);
                etpl.ClassroomName = ClipText(etpl.ClassroomName);
                etpl.TeacherName = ClipText(etpl.TeacherName);
            }
        }
        // Stand-alone standard lesson rows clip the same names as unitary rows, except that the
        // balance group replaces the grade name.
        if (GetSquadSpecialLessons() != null && GetSquadSpecialLessons().Count > 0)
        {
            for (int i = 0; i < GetSquadSpecialLessons().Count; i++)
            {
                S2_LessonImport_Arrange.EtpSpecialLesson_Squad etpa = GetSquadSpecialLessons()[i];
                etpa.Order = i + 1;
                etpa.SquadName = ClipText(etpa.SquadName);
                etpa.SubjectName = ClipText(etpa.SubjectName);
                etpa.GroupForBalance = ClipText(etpa.GroupForBalance);
                etpa.ClassroomName = ClipText(etpa.ClassroomName);
                etpa.TeacherName = ClipText(etpa.TeacherName);
            }
        }
        if (GetAssemblageLessons() != null && GetAssemblageLessons().Count > 0)
        {
            for (int i = 0; i < GetAssemblageLessons().Count; i++)
            {
                // Clips the subject and the first six squad, classroom and teacher names of each
                // assemblage row.
                S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage sl = GetAssemblageLessons()[i];
                sl.Order = i + 1;
                sl.SubjectName = ClipText(sl.SubjectName);
                sl.Squad1Name = ClipText(sl.Squad1Name);
                sl.Squad2Name = ClipText(sl.Squad2Name);
                sl.Squad3Name = ClipText(sl.Squad3Name);
                sl.Squad4Name = ClipText(sl.Squad4Name);
                sl.Squad5Name = ClipText(sl.Squad5Name);
                sl.Squad6Name = ClipText(sl.Squad6Name);
                sl.Classroom1Name = ClipText(sl.Classroom1Name);
                sl.Classroom2Name = ClipText(sl.Classroom2Name);
                sl.Classroom3Name = ClipText(sl.Classroom3Name);
                sl.Classroom4Name = ClipText(sl.Classroom4Name);
                sl.Classroom5Name = ClipText(sl.Classroom5Name);
                sl.Classroom6Name = ClipText(sl.Classroom6Name);
                sl.Teacher1Name = ClipText(sl.Teacher1Name);
                sl.Teacher2Name = ClipText(sl.Teacher2Name);
                sl.Teacher3Name = ClipText(sl.Teacher3Name);
                sl.Teacher4Name = ClipText(sl.Teacher4Name);
                sl.Teacher5Name = ClipText(sl.Teacher5Name);
                sl.Teacher6Name = ClipText(sl.Teacher6Name);
            }
        }
        if (GetOddEvenWeekLessons() != null && GetOddEvenWeekLessons().Count > 0)
        {
            for (int i = 0; i < GetOddEvenWeekLessons().Count; i++)
            {
                // Odd-even rows clip the two squad names and the A and B subject, classroom and
                // teacher names.
                S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek sl = GetOddEvenWeekLessons()[i];
                sl.Order = i + 1;
                sl.Squad1Name = ClipText(sl.Squad1Name);
                sl.Squad2Name = ClipText(sl.Squad2Name);
                sl.SubjectAName = ClipText(sl.SubjectAName);
                sl.SubjectBName = ClipText(sl.SubjectBName);
                sl.ClassroomAName = ClipText(sl.ClassroomAName);
                sl.ClassroomBName = ClipText(sl.ClassroomBName);
                sl.TeacherAName = ClipText(sl.TeacherAName);
                sl.TeacherBName = ClipText(sl.TeacherBName);
            }
        }
    }

    #region 调整输出分析结果

    /// <summary>
    /// 设置值
    /// </summary>
    /// <param name="bAddIfNotExistent">是否导入新班级、新老师、新教室</param>
    /// <returns></returns>
    public static LessonImportData Build(bool bAddIfNotExistent)
    {
        // A fresh object is built on every call, so each call reflects the solution engine's state
        // at that moment.
        LessonImportData etpPro = new LessonImportData();
        // All six lists are created empty up front, so the Add calls below never hit a null list,
        // and kinds that are never filled stay empty rather than null.
        etpPro.SetGradeSquads(new List<S2_LessonImport_Arrange.EtpGradeSquad>());
        etpPro.SetGradeLessons(new List<S2_LessonImport_Arrange.EtpGradeLesson>());
        etpPro.SetUnitaryLessons(new List<S2_LessonImport_Arrange.EtpUnitaryLesson>());
        etpPro.SetSquadSpecialLessons(new List<S2_LessonImport_Arrange.EtpSpecialLesson_Squad>());
        etpPro.SetAssemblageLessons(new List<S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage>());
        etpPro.SetOddEvenWeekLessons(new List<S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek>());

        // One grade-squad row per squad, in the order the grade-and-squad manager lists them.
        foreach (EnVCSquad squad in VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad())
        {
            S2_LessonImport_Arrange.EtpGradeSquad gs = new S2_LessonImport_Arrange.EtpGradeSquad()
            {
                Value = squad,
                SquadName = squad.Name,
                SquadShortName = squad.ShortName,
                Sequence = squad.Sequence
            };
            // A GradeId of zero or less means the squad has no grade, and GradeName stays unset.
            if (squad.GradeId > 0)
                gs.GradeName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(squad.GradeId).Name;
            // The head teacher is found by wrapping the squad in an EntityIdf and asking the
            // lesson data provider for its manager, passing null as the second argument.
            EntityIdf teacher = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetManagerByEntity(new EntityIdf((ISlnEntity)squad), (DataProviderBaseData)null);
            // SquadHeadTeacher is filled only when a manager id comes back with a value; otherwise
            // it stays unset.
            if (teacher != null && teacher.HasValue)
                gs.SquadHeadTeacher = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetEntity(teacher).Name;
            etpPro.GetGradeSquads().Add(gs);
        }
        // One grade-lesson row per grade lesson, carrying the single and double lesson counts and
        // balance group from the entity.
        foreach (EnVCGradeLesson gl in VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson())
        {
            S2_LessonImport_Arrange.EtpGradeLesson egl = new S2_LessonImport_Arrange.EtpGradeLesson()
            {
                Value = gl,
                LessonActCount = gl.LessonActCount,
                DblLessonActCount = gl.DblLessonActCount,
                GroupForBalance = gl.GroupForBalance
            };
            // Grade and subject names are looked up from the grade lesson's ids with no zero
            // check, unlike the squad's grade above.
            egl.GradeName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(gl.GradeId).Name;
            egl.SubjectName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(gl.SubjectId).Name;
            etpPro.GetGradeLessons().Add(egl);

            // Every lesson is scanned for each grade lesson to find its children, so the work
            // grows with both counts: 20 grade lessons and 500 lessons make 10,000 comparisons.
            foreach (EnVCLesson lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
                if (lesson.GradeLessonId == gl.AutoId)
                {
                    // Unitary rows are appended grouped by their parent, in grade-lesson order,
                    // and within a group in lesson-list order.
                    S2_LessonImport_Arrange.EtpUnitaryLesson etpl = new S2_LessonImport_Arrange.EtpUnitaryLesson()
                    {
                        Value = lesson,
                        LessonActCount = lesson.LessonActCount,
                        DblLessonActCount = lesson.DblLessonActCount
                    };
                    // Grade and subject names are copied from the parent row rather than looked up
                    // again, so a child row always shows the same names as its grade lesson.
                    etpl.GradeName = egl.GradeName;
                    etpl.SubjectName = egl.SubjectName;
                    // Only slot 1 is read for squad, classroom and teacher; the squad is looked up
                    // without a zero check.
                    etpl.SquadName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id).Name;
                    // A classroom or teacher id of zero leaves that name unset.
                    if (lesson.Classroom1Id > 0)
                        etpl.ClassroomName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
                    if (lesson.Teacher1Id > 0)
                        etpl.TeacherName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
                    etpPro.GetUnitaryLessons().Add(etpl);
                }
        }
        // A separate pass over all lessons picks out those with no parent grade lesson.
        foreach (EnVCLesson lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
        {
            // Both conditions must hold: a lesson with GradeLessonId 7 is already a unitary row,
            // and an Assemblage lesson with GradeLessonId 0 is skipped here and handled only in
            // the later pass.
            if (lesson.GradeLessonId == 0 && lesson.CombinedKind == LessonCombinedKind.Standard)
            {
                // The balance group is taken from the lesson itself here, because there is no
                // parent grade lesson to hold it.
                S2_LessonImport_Arrange.EtpSpecialLesson_Squad etpa = new S2_LessonImport_Arrange.EtpSpecialLesson_Squad()
                {
                    Value = lesson,
                    LessonActCount = lesson.LessonActCount,
                    DblLessonActCount = lesson.DblLessonActCount,
                    GroupForBalance = lesson.GroupForBalance
                };
                // Subject and squad are read from slot 1 with no zero check; classroom and teacher
                // are filled only for ids above zero.
                etpa.SubjectName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id).Name;
                etpa.SquadName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id).Name;
                if (lesson.Classroom1Id > 0)
                    etpa.ClassroomName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
                if (lesson.Teacher1Id > 0)
                    etpa.TeacherName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
                etpPro.GetSquadSpecialLessons().Add(etpa);
            }
        }

        // With the flag false the caller gets grade squads, grade lessons, unitary lessons and
        // standard stand-alone lessons, while the odd-even and assemblage lists stay empty but not
        // null.
        if (bAddIfNotExistent == false)
            return etpPro;

        // This is a second full pass over every lesson. It only looks at lessons with no parent
        // grade lesson and sorts them by combined kind. A kind other than OddEvenWeek or Assemblage adds
        // nothing here; kind Standard was already handled by the earlier pass.
        foreach (EnVCLesson lesson in VC4WinFmApp.SolutionEngine.LessonMng.ListLesson())
            if (lesson.GradeLessonId == 0L)
            {
                // An OddEvenWeek lesson becomes an alternate-week row. Slot 1 ids fill the A side and
                // slot 2 ids fill the B side, so a lesson with Subject1Id 4 and Subject2Id 9 puts
                // subject 4's name in SubjectAName and subject 9's in SubjectBName.
                if (lesson.CombinedKind == LessonCombinedKind.OddEvenWeek)
                {
                    // The row keeps the lesson's single and double lesson counts; no balance group
                    // is copied for this kind.
                    S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek sl = new S2_LessonImport_Arrange.EtpSpecialLesson_OddEvenWeek()
                    {
                        Value = lesson,
                        LessonActCount = lesson.LessonActCount,
                        DblLessonActCount = lesson.DblLessonActCount,
                    };
                    // Every id is checked before lookup here, so any empty slot, squad or A/B
                    // side, leaves its name unset instead of being looked up.
                    if (lesson.Squad1Id > 0)
                        sl.Squad1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id).Name;
                    if (lesson.Squad2Id > 0)
                        sl.Squad2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad2Id).Name;
                    if (lesson.Subject1Id > 0)
                        sl.SubjectAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id).Name;
                    if (lesson.Classroom1Id > 0)
                        sl.ClassroomAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
                    if (lesson.Teacher1Id > 0)
                        sl.TeacherAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
                    if (lesson.Subject2Id > 0)
                        sl.SubjectBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject2Id).Name;
                    if (lesson.Classroom2Id > 0)
                        sl.ClassroomBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom2Id).Name;
                    if (lesson.Teacher2Id > 0)
                        sl.TeacherBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher2Id).Name;
                    // Rows are appended in lesson-list order, as the pass meets them.
                    etpPro.GetOddEvenWeekLessons().Add(sl);
                }
                else if (lesson.CombinedKind == LessonCombinedKind.Assemblage)
                {
                    // Assemblage rows also copy only the lesson counts, with no balance group.
                    S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage sl = new S2_LessonImport_Arrange.EtpSpecialLesson_Assemblage()
                    {
                        Value = lesson,
                        LessonActCount = lesson.LessonActCount,
                        DblLessonActCount = lesson.DblLessonActCount,
                    };
                    // The subject comes from slot 1 only and is looked up without a zero check,
                    // while every squad, classroom and teacher slot is checked first.
                    sl.SubjectName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id).Name;
                    // Squad names are read from up to twelve slots, each filled only when its id
                    // is above zero; a lesson using squads 1 and 2 leaves Squad3Name through
                    // Squad12Name unset.
                    if (lesson.Squad1Id > 0)
                        sl.Squad1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id).Name;
                    if (lesson.Squad2Id > 0)
                        sl.Squad2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad2Id).Name;
                    if (lesson.Squad3Id > 0)
                        sl.Squad3Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad3Id).Name;
                    if (lesson.Squad4Id > 0)
                        sl.Squad4Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad4Id).Name;
                    if (lesson.Squad5Id > 0)
                        sl.Squad5Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad5Id).Name;
                    if (lesson.Squad6Id > 0)
                        sl.Squad6Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad6Id).Name;
                    if (lesson.Squad7Id > 0)
                        sl.Squad7Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad7Id).Name;
                    if (lesson.Squad8Id > 0)
                        sl.Squad8Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad8Id).Name;
                    if (lesson.Squad9Id > 0)
                        sl.Squad9Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad9Id).Name;
                    if (lesson.Squad10Id > 0)
                        sl.Squad10Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad10Id).Name;
                    if (lesson.Squad11Id > 0)
                        sl.Squad11Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad11Id).Name;
                    if (lesson.Squad12Id > 0)
                        sl.Squad12Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad12Id).Name;
                    // Classroom names are read from six slots, fewer than the twelve squad and
                    // teacher slots.
                    if (lesson.Classroom1Id > 0)
                        sl.Classroom1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
                    if (lesson.Classroom2Id > 0)
                        sl.Classroom2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom2Id).Name;
                    if (lesson.Classroom3Id > 0)
                        sl.Classroom3Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom3Id).Name;
                    if (lesson.Classroom4Id > 0)
                        sl.Classroom4Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom4Id).Name;
                    if (lesson.Classroom5Id > 0)
                        sl.Classroom5Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom5Id).Name;
                    if (lesson.Classroom6Id > 0)
                        sl.Classroom6Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom6Id).Name;
                    // Teacher names are read from up to twelve slots, with the same rule that a
                    // zero id leaves the name unset.
                    if (lesson.Teacher1Id > 0)
                        sl.Teacher1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
                    if (lesson.Teacher2Id > 0)
                        sl.Teacher2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher2Id).Name;
                    if (lesson.Teacher3Id > 0)
                        sl.Teacher3Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher3Id).Name;
                    if (lesson.Teacher4Id > 0)
                        sl.Teacher4Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher4Id).Name;
                    if (lesson.Teacher5Id > 0)
                        sl.Teacher5Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher5Id).Name;
                    if (lesson.Teacher6Id > 0)
                        sl.Teacher6Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher6Id).Name;
                    if (lesson.Teacher7Id > 0)
                        sl.Teacher7Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher7Id).Name;
                    if (lesson.Teacher8Id > 0)
                        sl.Teacher8Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher8Id).Name;
                    if (lesson.Teacher9Id > 0)
                        sl.Teacher9Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher9Id).Name;
                    if (lesson.Teacher10Id > 0)
                        sl.Teacher10Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher10Id).Name;
                    if (lesson.Teacher11Id > 0)
                        sl.Teacher11Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher11Id).Name;
                    if (lesson.Teacher12Id > 0)
                        sl.Teacher12Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher12Id).Name;
                    // The row is added only after every slot has been read, so a lookup that
                    // throws stops the build before a partial row is stored.
                    etpPro.GetAssemblageLessons().Add(sl);
                }
            }

        // Returns the filled object; its Order fields are still unset until NormalizeEntries runs
        // on it.
        return etpPro;
    }

    #endregion

}
