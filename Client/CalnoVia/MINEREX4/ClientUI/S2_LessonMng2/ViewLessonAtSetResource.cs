/*
 * A grid row for editing the teachers and classroom assigned to one lesson. FromLesson builds it
 * from an EnVCLesson, resolving squad, the squad's grade, subject, teachers and classroom through
 * the base-data provider. The edits live in AtEditTeachers and AtEditClassroom while Value keeps
 * the stored ids, and IsModify compares the two. The single-teacher and list properties are kept
 * in step through their setters, and Sequence gives a combined grade, squad and subject key.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    /// <summary>
    /// 7.0新版中需要使用的 EnVCLesson 信息   
    /// 主要是教师 教学场所 的设置使用。
    /// </summary>
    public class ViewLessonAtSetResource
    {
        public EnVCLesson Value { get; set; }
        public EnVCGrade Grade { get; set; }
        public EnVCSquad Squad { get; set; }
        public EnVCSubject Subject { get; set; }
        /// <summary>
        /// Kept in step by the AtEditTeachers setter, but the AtEditTeacher getter ignores it and
        /// reads the first list entry instead.
        /// </summary>
        public EnVCTeacher _AtEditTeacher { get; set; }
        public EnVCTeacher AtEditTeacher
        {
            // Returns the first edited teacher, or null when the list is null or empty.
            get
            {
                var teachers = _AtEditTeachers;
                if (teachers == null)
                {
                    return null;
                }
                return teachers.FirstOrDefault();
            }
            // A null teacher, or one with AutoId of zero or less, clears the selection to an empty
            // list; otherwise the whole list becomes that one teacher, e.g. setting teacher 12
            // leaves a list holding only 12.
            set
            {
                if (value != null && value.AutoId > 0)
                {
                    AtEditTeachers = new List<EnVCTeacher>() { value };
                }
                else
                {
                    AtEditTeachers = new List<EnVCTeacher>();
                }
            }
        }
        /// <summary>
        /// Assigning this directly skips the AtEditTeachers setter, so _AtEditTeacher is not
        /// updated.
        /// </summary>
        public List<EnVCTeacher> _AtEditTeachers { get; set; }
        public List<EnVCTeacher> AtEditTeachers
        {
            get
            {
                return _AtEditTeachers;
            }
            // Stores the list and sets _AtEditTeacher to its first element, or to null for a null
            // or empty list.
            set
            {
                _AtEditTeachers = value;
                if (_AtEditTeachers == null || _AtEditTeachers.Count == 0)
                {
                    _AtEditTeacher = null;
                    return;
                }
                _AtEditTeacher = _AtEditTeachers.First();
            }
        }
        public EnVCClassroom AtEditClassroom { get; set; }
        [GridBindColumn(Title="年级专业")]
        public string GradeName
        {
            get
            {
                if (Grade != null)
                    return Grade.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "科目名称")]
        public string SubjectName
        {
            get
            {
                if (Subject != null)
                    return Subject.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence
        {
            get
            {
                if (Subject != null)
                    return Subject.Sequence;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "班级")]
        public string SquadName
        {
            get
            {
                if (Squad != null)
                    return Squad.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "班级序")]
        public string SquadSequence
        {
            get
            {
                if (Squad != null)
                    return Squad.Sequence;
                else
                    return null;
            }
        }
        /// <summary>
        /// LessonActCount and GroupForBalance read through Value, so Value must be set before the
        /// grid reads these columns.
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public int LessonActCount
        {
            get
            {
                return Value.LessonActCount;
            }
        }
        [GridBindColumn(Title = "课时平均组")]
        public string GroupForBalance
        {
            get
            {
                return Value.GroupForBalance;
            }
        }
        [GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                // All edited teachers' names joined by commas, e.g. teachers A and B show as
                // "A,B"; null when none are selected.
                if (AtEditTeachers != null && AtEditTeachers.Count > 0)
                {
                    return string.Join(",", AtEditTeachers.Select(c => c.Name).ToArray());
                }
                else if (AtEditTeacher != null)
                {
                    return AtEditTeacher.Name;
                }
                return null;
            }
        }
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomName
        {
            get
            {
                if (AtEditClassroom != null)
                    return AtEditClassroom.Name;
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "已修改")]
        public bool IsModify
        {
            // The row is unchanged only when the edited teacher ids match ExTeacherIdList in count
            // and every stored id is present, and the classroom id also matches, with no classroom
            // counted as 0. Example: stored [3,5] with classroom 7 and edited [5,3] with classroom
            // 7 gives false; edited [3] gives true.
            get
            {
                var teachers = (AtEditTeachers == null ? new List<Int64>() :
                       AtEditTeachers.Select(c => c.AutoId).ToList());
                if (teachers.Count == Value.ExTeacherIdList.Count && Value.ExTeacherIdList.All(item => teachers.Contains(item)))
                    return Value.Classroom1Id != (AtEditClassroom == null ? 0 : AtEditClassroom.AutoId);
                return true;
            }
        }
        public string Sequence
        {
            get
            {
                // Grade, squad and subject sequences are joined in that order, each passed through
                // ToUniform(40); a missing part contributes ToUniform of null.
                return (this.Grade == null ? null : this.Grade.Sequence).ToUniform(40)
                    + (this.Squad == null ? null : this.Squad.Sequence).ToUniform(40)
                    + (this.Subject == null ? null : this.Subject.Sequence).ToUniform(40);
            }
        }
        /// <summary>
        /// Shallow copy: the clone shares Value, Grade, Squad, Subject, the classroom and the same
        /// teacher list object. Changing that list's contents affects both rows, while assigning a
        /// new list through AtEditTeachers affects only one.
        /// </summary>
        public ViewLessonAtSetResource Clone()
        {
            return MemberwiseClone() as ViewLessonAtSetResource;
        }

        /// <summary>
        /// Returns a one-element list for the given lesson. In both branches the grade comes from
        /// the resolved squad's GradeId, so the squad must resolve; the branches differ only in how
        /// the teacher list starts.
        /// </summary>
        internal static List<ViewLessonAtSetResource> FromLesson(EnVCLesson lesson)
        {
            var list = new List<ViewLessonAtSetResource>();
            if (lesson.ExTeacherIdList.Count > 0)
            {
                var view = new ViewLessonAtSetResource() { Value = lesson };
                var grdlsn = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(lesson.GradeLessonId);
                view.Squad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id);
                view.Grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(view.Squad.GradeId);
                view.Subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id);
                // Ids that TryGetTeacher cannot resolve are dropped by the null filter, so the
                // list can be shorter than ExTeacherIdList and the new row then reports IsModify
                // as true.
                view.AtEditTeachers = lesson.ExTeacherIdList.Select(item => VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(item)).Where(t => t != null).ToList();
                // Classroom id 0 means no classroom and maps to null, matching the 0 that IsModify
                // uses for a missing classroom.
                view.AtEditClassroom = (lesson.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id));
                list.Add(view);
            }
            else
            {
                var view = new ViewLessonAtSetResource() { Value = lesson };
                var grdlsn = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(lesson.GradeLessonId);
                view.Squad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id);
                view.Grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(view.Squad.GradeId);
                view.Subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id);
                // With no stored teachers the edit starts from an empty list, which also sets
                // _AtEditTeacher to null through the setter.
                view.AtEditTeachers = new List<EnVCTeacher>();
                view.AtEditClassroom = (lesson.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id));
                list.Add(view);
            }
            return list;
        }
    }
}
