/*
 * Wraps one EnVCLesson as a display row for a grid and a sheet export. The constructor resolves
 * the lesson's squad, grade, subject, teacher, classroom and resource ids into joined name strings
 * through the solution engine's base data, and picks one of three paths by CombinedKind. Standard
 * reads only the first id of each kind, OddEvenWeek pairs the first and second ids, and every
 * other kind walks each id the lesson enumerates. Counts, ids and Remark read and write straight
 * through to Value, while the name strings are computed once and are not recomputed when Value
 * changes.
 */
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Excel;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// Serves as both an entity with AutoId and SolutionId and a resequencable row: both ids come
    /// from Value rather than from fields of this class.
    /// </summary>
    [ExcelSheet(Name = "课务安排")]
    public class ViewLesson : ISlnEntity, IReSequenceEntity
    {
        int reSequence;
        [ExcelColumn(Title = "序号")]
        public int ReSequence
        {
            get { return reSequence; }
            set { reSequence = value; }
        }
        
        /// <summary>
        /// Returns 0 and ignores writes while Value is null, as it is after the parameterless
        /// constructor.
        /// </summary>
        public long AutoId
        {
            get
            {
                if (Value != null)
                    return Value.AutoId;
                return 0;
            }
            set
            {
                if (Value != null)
                    Value.AutoId = value;
            }
        }

        /// <summary>
        /// The getter returns 0 when Value is null, but the setter writes to Value without that
        /// check.
        /// </summary>
        public long SolutionId
        {
            get
            {
                if (Value != null)
                    return Value.SolutionId;
                return 0;
            }
            set { Value.SolutionId = value; }
        }
        /// <summary>
        /// Set only by the value-taking constructor, to what value.Clone() returns, so the
        /// write-through setters below change this object rather than the argument.
        /// </summary>
        public EnVCLesson Value { get; private set; }
        /// <summary>
        /// Filled only when Value.LessonCategoryId &gt; 0; otherwise LessonCategory,
        /// LessonCategoryName and LessonCategoryScript all stay null.
        /// </summary>
        public EnVCLessonCategory LessonCategory { get; private set; }

        public string LessonCategoryName { get; private set; }

        public string LessonCategoryScript { get; private set; }

        /// <summary>
        /// Set on every constructor path: Standard uses one of two fixed strings chosen by
        /// GradeLessonId, and every other kind uses the enum's description.
        /// </summary>
        [GridBindColumn(Title = "课务构成")]
        public string CombinedKind { get; private set; }

        [GridBindColumn(Title = "年级专业")]
        [ExcelColumn(Title = "年级")]
        public string GradeName { get; private set; }

        /// <summary>
        /// Like SquadSequence and SubjectSequence, this comes from a single entity (the first one
        /// found), not from a join of all of them.
        /// </summary>
        public string GradeSequence { get; private set; }

        [GridBindColumn(Title = "班级")]
        [ExcelColumn(Title = "班级")]
        public string SquadNames { get; private set; }

        public string SquadShortNames { get; private set; }

        [GridBindColumn(Title = "班级序")]
        public string SquadSequence { get; private set; }

        /// <summary>
        /// Checks in order, so IsCustom wins: a custom lesson gets the first label even when
        /// GradeLessonId is positive; otherwise GradeLessonId &lt;= 0 gives the second label and
        /// anything above 0 the third.
        /// </summary>
        [ExcelColumn(Title = "类型")]
        public string LessonType
        {
            get
            {
                if (IsCustom)
                    return "自定义";
                if (this.Value.GradeLessonId <= 0)
                    return "新增";
                return "修改";
            }
        }

        public string LessonAlias => Value.LessonAlias;
        /// <summary>
        /// Separator for every joined name list; teachers named X and Y give "X, Y".
        /// </summary>
        public const string SplitOfSection = ", ";
        [GridBindColumn(Title = "科目")]
        [ExcelColumn(Title = "学科名称")]
        public string SubjectNames { get; set; }

        [GridBindColumn(Title = "教师")]
        [ExcelColumn(Title = "任课教师")]
        public string TeacherNames { get; set; }

        public string SubjectShortNames { get; set; }

        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence { get; private set; }

        [GridBindColumn(Title = "课节数")]
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount
        {
            get { return this.Value.LessonActCount; }
            set { this.Value.LessonActCount = value; }
        }
        public bool HasCustom { get; set; }

        /// <summary>
        /// Only LessonType reads IsCustom in this class.
        /// </summary>
        public bool IsCustom { get; set; }

        public List<long> CustomIds { get; set; }

        [GridBindColumn(Title = "连堂次数")]
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount
        {
            get { return this.Value.DblLessonActCount; }
            set { this.Value.DblLessonActCount = value; }
        }

        /// <summary>
        /// Copied from the constructor argument's OddEvenWeek, not from the cloned Value, and
        /// settable independently afterwards.
        /// </summary>
        public TimeOddEven OddEvenWeek { get; set; }

        [ExcelColumn(Title = "日课时均匀组")]
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance
        {
            // Passes the subject list and count stored by the three-argument constructor; with the
            // other constructors these are null and 0.
            get
            {
                return this.Value.GetNoDefaultGroupBalance(oldSubject, oldCount);
            }
        }

        private List<long> oldSubject;
        private int oldCount;
        /// <summary>
        /// Chains to the single-argument constructor first, so all name resolution finishes before
        /// the two extra values are stored.
        /// </summary>
        public ViewLesson(EnVCLesson value, List<long> oldSubject,  int oldCount)
            : this(value)
        {
            this.oldSubject = oldSubject;
            this.oldCount = oldCount;
        }
        [ExcelColumn(Title = "单双周")]
        public string OddEvenWeekStr
        {
            get
            {
               return this.OddEvenWeek.GetDescription();
            }
        }

        [ExcelColumn(Title = "匹配组")]
        public string Remark
        {
            get { return this.Value.Remark; }
            set { this.Value.Remark = value; }
        }
     
        /// <summary>
        /// Blank for EveryWeek so that case adds no text when combined with other labels; every
        /// other setting gives its description.
        /// </summary>
        public string OddEvenWeekStrNoEvery
        {
            get { return this.OddEvenWeek == TimeOddEven.EveryWeek ? "" : this.OddEvenWeek.GetDescription(); }
        }
        /// <summary>
        /// Name wraps the full description in parentheses with a fixed suffix, ShortName keeps only
        /// the first character of the description, and any other kind returns an empty string.
        /// </summary>
        public string GetOddEvenWeek(ViewPropertyKind kind)
        { 
            switch (kind)
            {
                case ViewPropertyKind.Name:
                    return "(" + this.OddEvenWeek.GetDescription() + "集中)";
                case ViewPropertyKind.ShortName:
                    return "(" + this.OddEvenWeek.GetDescription().Substring(0, 1) + "集中)";
                default:
                    return "";
            }
            
        }
        public string TeacherShortNames { get; private set; }

        [ExcelColumn(Title = "教学场所")]
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomNames { get; set; }

        public string ResourceNames { get; private set; }

        /// <summary>
        /// Leaves Value, every name string and OddEvenWeek at their defaults.
        /// </summary>
        public ViewLesson()
        {

        }

        public ViewLesson(EnVCLesson value)
        {
            // The check compares the exact runtime type, so only a plain ViewLesson rejects an
            // OddEvenWeek lesson; a derived type passes and reaches the OddEvenWeek branch below.
            if (value != null && this.GetType() == typeof(ViewLesson) && value.CombinedKind == LessonCombinedKind.OddEvenWeek)
                throw new Exception("课务value不能为整体性课务！" + value.GetType().Name);
            this.Value = value.Clone();
            this.OddEvenWeek = value.OddEvenWeek;
            // The category is fetched from the lesson manager, which is a separate source from the
            // base data used for the other names.
            if (this.Value.LessonCategoryId > 0)
            {
                this.LessonCategory = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonCategory(this.Value.LessonCategoryId);
                this.LessonCategoryName = this.LessonCategory.Name;
                this.LessonCategoryScript = this.LessonCategory.Script;
            }
            DataProviderBaseData dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            if (this.Value.CombinedKind == LessonCombinedKind.Standard)
            {
                // A lesson with GradeLessonId 0 gets the squad-level string; any other value,
                // including a negative one, gets the grade-level string.
                this.CombinedKind= this.Value.GradeLessonId == 0 ? LessonCombinedKindStr.SquadStandard : LessonCombinedKindStr.GradeStandard;
                // Grade name and sequence come from the squad's GradeId; grade?. leaves both null
                // when that grade is not found.
                if (this.Value.Squad1Id > 0)
                {
                    EnVCSquad squad = dataProviderBaseData.TryGetSquad(this.Value.Squad1Id);
                    this.SquadNames = squad.Name;
                    // An empty or null ShortName falls back to the full Name; the same rule is
                    // used for subjects, squads and teachers on the other paths.
                    this.SquadShortNames = string.IsNullOrEmpty(squad.ShortName) ? squad.Name : squad.ShortName;
                    this.SquadSequence = squad.Sequence;
                    EnVCGrade grade = dataProviderBaseData.TryGetGrade(squad.GradeId);
                    this.GradeName = grade?.Name;
                    this.GradeSequence = grade?.Sequence;
                }

                if (this.Value.Subject1Id > 0)
                {
                    EnVCSubject subject = dataProviderBaseData.TryGetSubject(this.Value.Subject1Id);
                    this.SubjectNames = subject.Name;
                    this.SubjectShortNames = string.IsNullOrEmpty(subject.ShortName) ? subject.Name : subject.ShortName;
                    this.SubjectSequence = subject.Sequence;
                }
                // Teacher1Id only gates this block; the names themselves come from every id in
                // ExTeacherIdList, with unresolved teachers dropped before joining.
                if (this.Value.Teacher1Id > 0)
                {
                    var teachers = this.Value.ExTeacherIdList.Select(item => dataProviderBaseData.TryGetTeacher(item)).Where(item => item != null);
                    this.TeacherNames = String.Join(ViewLesson.SplitOfSection, teachers.Select(item => item?.Name).ToArray());
                    // Unlike the IsNullOrEmpty checks elsewhere, ?? falls back to Name only when
                    // ShortName is null, so an empty ShortName stays empty here.
                    this.TeacherShortNames = String.Join(ViewLesson.SplitOfSection, teachers.Select(item => item?.ShortName??item.Name).ToArray());
                }
                if (this.Value.Classroom1Id > 0)
                {
                    EnVCClassroom classroom = dataProviderBaseData.TryGetClassroom(this.Value.Classroom1Id);
                    this.ClassroomNames = classroom.Name;
                }
                if(Value.Resource1Id>0)
                {
                    var resrrourece = dataProviderBaseData.TryGetResource(this.Value.Resource1Id);
                    this.ResourceNames = resrrourece.Name;
                }
                // Returns here so the Standard path never runs the list-based logic, and GradeName
                // comes only from the first squad.
                return;
            }
            else
            {
                if (this.Value.CombinedKind == LessonCombinedKind.OddEvenWeek)
                {
                    this.CombinedKind = this.Value.CombinedKind.GetDescription();
                    // An id of 0 yields null instead of a lookup; null concatenates as empty, so
                    // Squad1 "A" with Squad2Id 0 gives "A, ".
                    var squad1 = this.Value.Squad1Id == 0 ? null : dataProviderBaseData.TryGetSquad(this.Value.Squad1Id);
                    var squad2 = this.Value.Squad2Id == 0 ? null : dataProviderBaseData.TryGetSquad(this.Value.Squad2Id);
                    // Always exactly two slots joined by SplitOfSection, one for each of the
                    // paired lessons, even when a side is missing.
                    this.SquadNames = (squad1 == null ? null : squad1.Name) + SplitOfSection + (squad2 == null ? null : squad2.Name);
                    var squad1Short = squad1 == null ? null : string.IsNullOrEmpty(squad1.ShortName) ? squad1.Name : squad1.ShortName;
                    var squad2Short = squad2 == null ? null : string.IsNullOrEmpty(squad2.ShortName) ? squad2.Name : squad2.ShortName;
                    this.SquadShortNames = squad1Short + SplitOfSection + squad2Short;

                    var subject1 = this.Value.Subject1Id == 0 ? null : dataProviderBaseData.TryGetSubject(this.Value.Subject1Id);
                    var subject2 = this.Value.Subject2Id == 0 ? null : dataProviderBaseData.TryGetSubject(this.Value.Subject2Id);
                    this.SubjectNames = (subject1 == null ? null : subject1.Name) + SplitOfSection + (subject2 == null ? null : subject2.Name);
                    var subject1Short = subject1 == null ? null : string.IsNullOrEmpty(subject1.ShortName) ? subject1.Name : subject1.ShortName;
                    var subject2Short = subject2 == null ? null : string.IsNullOrEmpty(subject2.ShortName) ? subject2.Name : subject2.ShortName;
                    this.SubjectShortNames = subject1Short + SplitOfSection + subject2Short;

                    var teacher1 = this.Value.Teacher1Id == 0 ? null : dataProviderBaseData.TryGetTeacher(this.Value.Teacher1Id);
                    var teacher2 = this.Value.Teacher2Id == 0 ? null : dataProviderBaseData.TryGetTeacher(this.Value.Teacher2Id);
                    this.TeacherNames = (teacher1 == null ? null : teacher1.Name) + SplitOfSection + (teacher2 == null ? null : teacher2.Name);
                    var teacher1Short = teacher1 == null ? null : string.IsNullOrEmpty(teacher1.ShortName) ? teacher1.Name : teacher1.ShortName;
                    var teacher2Short = teacher2 == null ? null : string.IsNullOrEmpty(teacher2.ShortName) ? teacher2.Name : teacher2.ShortName;
                    this.TeacherShortNames = teacher1Short + SplitOfSection + teacher2Short;

                    var classroom1 = this.Value.Classroom1Id == 0 ? null : dataProviderBaseData.TryGetClassroom(this.Value.Classroom1Id);
                    var classroom2 = this.Value.Classroom2Id == 0 ? null : dataProviderBaseData.TryGetClassroom(this.Value.Classroom2Id);
                    this.ClassroomNames = (classroom1 == null ? null : classroom1.Name) + SplitOfSection + (classroom2 == null ? null : classroom2.Name);
                    var resrrourece1 = this.Value.Resource1Id == 0 ? null : dataProviderBaseData.TryGetResource(this.Value.Resource1Id);
                    var resrrourece2 = this.Value.Resource2Id == 0 ? null : dataProviderBaseData.TryGetResource(this.Value.Resource2Id);
                    this.ResourceNames = (resrrourece1 == null ? null : resrrourece1.Name) + SplitOfSection +
                                         (resrrourece2 == null ? null : resrrourece2.Name);
                    // This path sets no grade name or sequence and no subject or squad sequence,
                    // so those stay null.
                    return;
                }
                else
                {
                    this.CombinedKind = this.Value.CombinedKind.GetDescription();
                    // A lesson linked to a grade lesson takes its grade from that grade lesson
                    // instead of from its squads.
                    if (this.Value.GradeLessonId > 0)
                    {
                        EnVCGradeLesson gradeLesson = VC4WinFmApp.SolutionEngine.LessonMng.GetGradeLesson(this.Value.GradeLessonId);
                        EnVCGrade grade = dataProviderBaseData.TryGetGrade(gradeLesson.GradeId);
                        this.GradeName = grade.Name;
                        this.GradeSequence = grade.Sequence;
                    }
                    var squadNames = new List<string>();
                    var squadShortNames = new List<string>();
                    foreach (var id in Value.EachSquadId())
                    {
                        EnVCSquad squad = dataProviderBaseData.TryGetSquad(id);
                        squadNames.Add(squad.Name);
                        squadShortNames.Add(string.IsNullOrEmpty(squad.ShortName) ? squad.Name : squad.ShortName);
                        // Only the first squad visited sets SquadSequence, because the check only
                        // passes while it is still empty.
                        if (string.IsNullOrEmpty(this.SquadSequence))
                            this.SquadSequence = squad.Sequence;
                        // Falls back to the first squad's grade when no grade lesson supplied one,
                        // or when the grade lesson's grade had an empty name.
                        if (string.IsNullOrEmpty(this.GradeName))
                        {
                            EnVCGrade grade = dataProviderBaseData.TryGetGrade(squad.GradeId);
                            this.GradeName = grade?.Name;
                            this.GradeSequence = grade?.Sequence;
                        }
                    }
                    // Joined in the order Value.EachSquadId yields the ids; the subject, teacher,
                    // classroom and resource lists below follow the same rule.
                    this.SquadNames = ExString.Join(SplitOfSection, squadNames);
                    this.SquadShortNames = ExString.Join(SplitOfSection, squadShortNames);


                    var subjectIds = Value.EachSubjectId();
                    var subjectNames = new List<string>();
                    var subjectShortNames = new List<string>();
                    foreach (var id in subjectIds)
                    {
                        EnVCSubject subject = dataProviderBaseData.TryGetSubject(id);
                        subjectNames.Add(subject.Name);
                        subjectShortNames.Add(string.IsNullOrEmpty(subject.ShortName) ? subject.Name : subject.ShortName);
                        // As with squads, the first subject visited fixes SubjectSequence for the
                        // whole row.
                        if (string.IsNullOrEmpty(this.SubjectSequence))
                            this.SubjectSequence = subject.Sequence;
                    }
                    this.SubjectNames = ExString.Join(SplitOfSection, subjectNames);
                    this.SubjectShortNames = ExString.Join(SplitOfSection, subjectShortNames);

                    var teacherNames = new List<string>();
                    var teacherShortNames = new List<string>();
                    foreach (var id in Value.EachTeacherId())
                    {
                        EnVCTeacher teacher = dataProviderBaseData.TryGetTeacher(id);
                        teacherNames.Add(teacher.Name);
                        teacherShortNames.Add(string.IsNullOrEmpty(teacher.ShortName) ? teacher.Name : teacher.ShortName);
                    }
                    this.TeacherNames = ExString.Join(SplitOfSection, teacherNames);
                    this.TeacherShortNames = ExString.Join(SplitOfSection, teacherShortNames);

                    var classroomNames = new List<string>();
                    // Classrooms and resources are listed by name only, with no short-name
                    // variant.
                    foreach (var id in Value.EachClassroomId())
                        classroomNames.Add(dataProviderBaseData.TryGetClassroom(id).Name);
                    this.ClassroomNames = ExString.Join(SplitOfSection, classroomNames);
                    var resourceNames = new List<string>();
                    foreach(var id in Value.EachResourceId())
                    {
                        resourceNames.Add(dataProviderBaseData.TryGetResource(id).Name);
                    }
                    this.ResourceNames = ExString.Join(SplitOfSection, resourceNames);
                }
            }
        }
        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same Value, CustomIds and oldSubject
        /// instances, and a write through one row's LessonActCount or Remark shows in the other.
        /// </summary>
        public ViewLesson Clone()
        {
            return this.MemberwiseClone() as ViewLesson;
        }
    }
}
