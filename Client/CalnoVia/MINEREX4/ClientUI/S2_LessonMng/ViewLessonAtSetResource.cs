/*
 * Presents one lesson as a grid row for choosing its teacher and classroom. CreateFromLesson fills
 * the row, taking the grade through the lesson's grade-lesson record and the squad and subject
 * from the lesson's first ids. The current teacher and classroom start out in AtEditTeacher and
 * AtEditClassroom, which then hold the user's choice. Value keeps the stored ids, and IsModify
 * compares the choice against them.
 */
using TorsaRen;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng 
{
    public class ViewLessonAtSetResource
    {
        public EnVCLesson Value { get; set; }
        public EnVCGrade Grade { get; set; }
        public EnVCSquad Squad { get; set; }
        public EnVCSubject Subject { get; set; }
        public EnVCTeacher AtEditTeacher { get; set; }
        public EnVCClassroom AtEditClassroom { get; set; }
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                if (Grade == null) return null;
                return Grade.Name;
            }
        }
        [GridBindColumn(Title = "科目名称")]
        public string SubjectName
        {
            get
            {
                if (Subject == null) return null;
                return Subject.Name;
            }
        }
        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence
        {
            get
            {
                if (Subject == null) return null;
                return Subject.Sequence;
            }
        }
        [GridBindColumn(Title = "班级")]
        public string SquadName
        {
            get
            {
                if (Squad == null) return null;
                return Squad.Name;
            }
        }
        [GridBindColumn(Title = "班级序")]
        public string SquadSequence
        {
            get
            {
                if (Squad == null) return null;
                return Squad.Sequence;
            }
        }
        /// <summary>
        /// Reads straight from Value, as GroupForBalance does, so Value must be set before the grid
        /// reads either column. These columns always match the stored record.
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public int LessonActCount {get {return Value.LessonActCount;} }

        [GridBindColumn(Title = "课时平均组")]
        public string GroupForBalance { get { return Value.GroupForBalance; } }
        [GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                if (AtEditTeacher == null) return null;
                return AtEditTeacher.Name;
            }
        }
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomName
        {
            get
            {
                if (AtEditClassroom == null) return null;
                return AtEditClassroom.Name;
            }
        }
        [GridBindColumn(Title = "已修改")]
        public bool IsModify
        {
            get
            {
                // An absent choice counts as id 0, the same value CreateFromLesson treats as no
                // teacher or classroom. For example, Teacher1Id 5 with an AtEditTeacher of AutoId
                // 7 gives true, while Teacher1Id 0 with AtEditTeacher null falls through to the
                // classroom check.
                if (Value.Teacher1Id != (AtEditTeacher == null ? 0 : AtEditTeacher.AutoId)) return true;
                if (Value.Classroom1Id != (AtEditClassroom == null ? 0 : AtEditClassroom.AutoId)) return true;
                return false;
            }
        }
        public string Sequence
        {
            get
            {
                // Combines the grade, squad and subject sequences in that order into one key, so
                // the grade part comes first. Each part is passed through ToUniform(40), even when
                // it is null.
                return (this.Grade == null ? null : this.Grade.Sequence).ToUniform(40)+
                      (this.Squad == null ? null : this.Squad.Sequence).ToUniform(40) +
                      (this.Subject == null ? null : this.Subject.Sequence).ToUniform(40);
            }
        }

        /// <summary>
        /// Shallow copy: the clone can take a different AtEditTeacher or AtEditClassroom without
        /// changing this row, but it shares Value with it.
        /// </summary>
        public ViewLessonAtSetResource Clone()
        {
            return this.MemberwiseClone() as ViewLessonAtSetResource;
        }

        internal static ViewLessonAtSetResource CreateFromLesson(EnVCLesson lesson)
        {
            var res = new ViewLessonAtSetResource() { Value = lesson };
            // gl is dereferenced without a check, so a grade-lesson record must exist for
            // lesson.GradeLessonId.
            var gl = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(lesson.GradeLessonId);
            res.Grade = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(gl.GradeId);
            res.Squad = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(lesson.Squad1Id);
            res.Subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(lesson.Subject1Id);
            // Id 0 means unassigned, so the lookup is skipped and the edit slot starts empty,
            // which IsModify then reads as matching the stored 0.
            res.AtEditTeacher = lesson.Teacher1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id);
            res.AtEditClassroom = lesson.Classroom1Id == 0 ? null : VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id); 
            return res;
        }
    }
}
