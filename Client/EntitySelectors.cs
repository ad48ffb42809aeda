/*
 * Static helpers that each create one selection dialog and show it modally. Before showing it,
 * each helper applies an optional caption, a tree target where the entity has one, the current
 * selection, and either a clear option or a count limit. Single selectors wrap the outcome in a
 * KeyValue whose Key says whether the dialog was confirmed. Multi selectors return the chosen
 * list, or null on cancel.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using Data.Common;
using TorsaRen.Extend;
using System.Collections.Generic;
using System.Windows.Forms;

internal class EntitySelectors
{
    /// <summary>
    /// Key is true only when the dialog closes with OK, and then Value is whatever the form
    /// reports. Any other close returns (false, null), so callers can tell a cancel from a
    /// confirmed result even when that result is null.
    /// </summary>
    public static KeyValue<bool, EnVCClassroom> SelectClassroom(string title, EntityTreeTarget target, EnVCClassroom classroom, bool showClear)
    {
        ClassroomSingleSltFm form = new ClassroomSingleSltFm();
        // A null or empty title leaves the form's own caption in place, and the same check comes
        // before every dialog below.
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetInitialClassroom(classroom);
        form.SetShowClearButton(showClear);
        if (form.ShowDialog() == DialogResult.OK) return new KeyValue<bool, EnVCClassroom>(true, form.GetResultClassroom());
        return new KeyValue<bool, EnVCClassroom>(false, null);
    }

    /// <summary>
    /// Returns null rather than an empty list on cancel, so callers must check for null before
    /// using the result; maxCount is handed to the form unchanged.
    /// </summary>
    public static IList<EnVCClassroom> SelectClassrooms(string title, EntityTreeTarget target, IList<EnVCClassroom> classrooms, int maxCount)
    {
        ClassroomMultiSltFm form = new ClassroomMultiSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetPreselectedClassrooms(classrooms);
        form.SetMaxCount(maxCount);
        if (form.ShowDialog() == DialogResult.OK) return form.GetResultClassrooms();
        return null;
    }

    public static KeyValue<bool, EnVCSubject> SelectSubject(string title, EnVCSubject subject, bool showClear)
    {
        SubjectSingleSltFm form = new SubjectSingleSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetSelectedSubject(subject);
        form.SetCanClear(showClear);
        // The showClear flag reaches the subject form through SetCanClear, which plays the part
        // that SetShowClearButton plays for classrooms and grades.
        if (form.ShowDialog() == DialogResult.OK) return new KeyValue<bool, EnVCSubject>(true, form.GetResultSubject());
        return new KeyValue<bool, EnVCSubject>(false, null);
    }

    public static IList<EnVCSubject> SelectSubjects(string title, IList<EnVCSubject> subjects, int maxCount)
    {
        SubjectMultiSltFm form = new SubjectMultiSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetPreselectedSubjects(subjects);
        form.SetMaxCount(maxCount);
        if (form.ShowDialog() == DialogResult.OK) return form.GetSelectedSubjects();
        return null;
    }

    /// <summary>
    /// Grade selection takes no tree target, unlike classroom, squad and teacher selection; subject
    /// selection likewise has none.
    /// </summary>
    public static KeyValue<bool, EnVCGrade> SelectGrade(string title, EnVCGrade grade, bool showClear)
    {
        GradeSingleSltFm form = new GradeSingleSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetInitialGrade(grade);
        form.SetShowClearButton(showClear);
        if (form.ShowDialog() == DialogResult.OK) return new KeyValue<bool, EnVCGrade>(true, form.GetResultGrade());
        return new KeyValue<bool, EnVCGrade>(false, null);
    }

    public static KeyValue<bool, EnVCSquad> SelectSquad(string title, EntityTreeTarget target, EnVCSquad squad, bool showClear)
    {
        SquadSingleSltFm form = new SquadSingleSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetSelectedSquad(squad);
        form.SetClearVisible(showClear);
        if (form.ShowDialog() == DialogResult.OK) return new KeyValue<bool, EnVCSquad>(true, form.GetResultSquad());
        return new KeyValue<bool, EnVCSquad>(false, null);
    }

    public static IList<EnVCSquad> SelectSquads(string title, EntityTreeTarget target, IList<EnVCSquad> squads, int maxCount)
    {
        SquadMultiSltFm form = new SquadMultiSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetSelectedSquads(squads);
        form.SetMaxCount(maxCount);
        if (form.ShowDialog() == DialogResult.OK) return form.GetOriginalSquads();
        return null;
    }

    public static KeyValue<bool, EnVCTeacher> SelectTeacher(string title, EntityTreeTarget target, EnVCSubject subject, EnVCTeacher teacher, bool showClear)
    {
        TeacherSingleSltFm form = new TeacherSingleSltFm();
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetSelectedSubject(subject);
        form.SetSelectedTeacher(teacher);
        form.SetClearAllowed(showClear);
        if (form.ShowDialog() == DialogResult.OK) return new KeyValue<bool, EnVCTeacher>(true, form.GetConfirmedTeacher());
        return new KeyValue<bool, EnVCTeacher>(false, null);
    }

    /// <summary>
    /// teacherType defaults to TeacherType.All and is assigned in the object initializer, so it is
    /// set before any of the setters below run.
    /// </summary>
    public static IList<EnVCTeacher> SelectTeachers(string title, EntityTreeTarget target, EnVCSubject subject, IList<EnVCTeacher> teachers, int maxCount, TeacherType teacherType = TeacherType.All)
    {
        TeacherMultiSltFm form = new TeacherMultiSltFm { teacherType = teacherType };
        if (!string.IsNullOrEmpty(title)) form.Text = title;
        form.SetTreeTarget(target);
        form.SetSubject(subject);
        form.SetSelectedTeachers(teachers);
        form.SetMaxCount(maxCount);
        // The chosen teachers pass through TelriRio2.Distinct with AutoId as the key before being
        // returned, while the other multi selectors return the form's list as it is.
        if (form.ShowDialog() == DialogResult.OK) return TelriRio2.Distinct<EnVCTeacher, long>(form.GetChosenTeachers(), item => item.AutoId);
        return null;
    }
}
