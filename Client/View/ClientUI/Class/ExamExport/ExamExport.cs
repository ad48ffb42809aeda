/*
 * Defines flat row types that turn invigilation data into grid and spreadsheet rows, with column
 * titles supplied by GridBindColumn and ExcelColumn attributes. TeacherExamStatistics is a
 * per-teacher summary: its name, group and subject are read live through the wrapped teacher,
 * while ExamCount and ExamDetails are set by the caller. The three sheet classes each copy one
 * EnVCExamSubjectAct into plain properties in their constructor and keep the source object in Act.
 * All four implement IReSequenceEntity, but no constructor here sets ReSequence, so it stays 0
 * until something assigns it.
 */
using CalnoVia.MINEREX.Model;
using Data.Exam;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;

namespace View.ClientUI.Class.ExamExport
{
    /// <summary>
    /// 监考统计项
    /// </summary>
    public class TeacherExamStatistics:IReSequenceEntity
    {
        /// <summary>
        /// 教师
        /// </summary>
        public EnVCTeacher Teacher { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        [ExcelColumn(Title = "序号")]
        [GridBindColumn(Title = "序号")]
        public int ReSequence { get; set; }
        /// <summary>
        /// 教师ID
        /// </summary>
        public long AutoId => Teacher?.AutoId??0;
        /// <summary>
        /// 教师姓名
        /// </summary>
        [GridBindColumn(Title = "教师名称")]
        [ExcelColumn(Title = "教师名称")]
        public string TeacherName => Teacher?.Name;
        /// <summary>
        /// 教师所属的组
        /// </summary>
        [GridBindColumn(Title = "学科组")]
        [ExcelColumn(Title = "学科组")]
        public string TeacherGroup => Teacher?.GroupNames;
        /// <summary>
        /// 授课科目
        /// </summary>
        [GridBindColumn(Title = "授课科目")]
        [ExcelColumn(Title = "授课科目")]
        public string SubjectName => Teacher?.NowSubject;
        /// <summary>
        /// 共监考次数
        /// </summary>
        [GridBindColumn(Title = "监考次数")]
        [ExcelColumn(Title = "监考次数")]
        public int ExamCount { get; set; }
        /// <summary>
        /// 详情
        /// </summary>
        [ExcelColumn(Title = "监考详情")]
        [GridBindColumn(Title = "监考详情")]
        public string ExamDetails { get; set; }
    }
    /// <summary>
    /// 教师监考表
    /// </summary>
    [ExcelSheet(Name = "教师监考表")]
    public class ExamTeacherExport: IReSequenceEntity
    {
        /// <summary>
        /// Leaves every property at its default, so string columns are null, ScreeningId and
        /// ReSequence are 0 and Act is null.
        /// </summary>
        public ExamTeacherExport()
        {
            
        }
        /// <summary>
        /// Snapshots the arrangement's values at construction; if a property on act is reassigned
        /// later, the copied values here do not follow. A null act throws NullReferenceException on
        /// the first read.
        /// </summary>
        public ExamTeacherExport(EnVCExamSubjectAct act)
        {
            // ScreeningId is copied but has no ExcelColumn attribute, unlike the titled properties
            // around it.
            ScreeningId = act.ScreeningId;
            ScreeningName = act.ScreeningName;
            ScreeningTime = act.ScreeningTime;
            SubjectName = act.SubjectName;
            SquadName = act.SquadName;
            // Only the squad and room are copied as placement columns; this sheet has no
            // teacher-name property, although act offers one.
            RoomName = act.RoomName;
            // Act is assigned last and keeps the source arrangement for callers that need fields
            // this row does not flatten.
            Act = act;
        }
        /// <summary>
        /// 监考安排
        /// </summary>
        public EnVCExamSubjectAct Act { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        [ExcelColumn( Title = "序号")]
        public int ReSequence { get; set; }
        /// <summary>
        /// 所属场次
        /// </summary>
        public long ScreeningId { get; set; }
        /// <summary>
        /// 场次名称
        /// </summary>
        [ExcelColumn(Title = "场次名称")]
        public string ScreeningName { get; set; }
        /// <summary>
        /// 考试时间
        /// </summary>
        [ExcelColumn(Title="考试时间")]
        public string ScreeningTime { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [ExcelColumn(Title = "科目名称")]
        public string SubjectName { get; set; }
        /// <summary>
        /// 班级名称
        /// </summary>
        [ExcelColumn(Title = "班级名称")]
        public string SquadName { get; set; }
        /// <summary>
        /// 场地名称
        /// </summary>
        [ExcelColumn(Title = "场地名称")]
        public string RoomName { get; set; }
    }
    /// <summary>
    /// 班级监考表
    /// </summary>
    [ExcelSheet(Name ="班级监考表")]
    public class ExamSquadExport: IReSequenceEntity
    {
        /// <summary>
        /// Leaves every property at its default, so string columns are null, ScreeningId and
        /// ReSequence are 0 and Act is null.
        /// </summary>
        public ExamSquadExport()
        {
        }
        /// <summary>
        /// Fills one class-sheet row from act. As with the teacher sheet, a null act fails on the
        /// first property read.
        /// </summary>
        public ExamSquadExport(EnVCExamSubjectAct act,bool fullTeacher)
        {
            ScreeningId = act.ScreeningId;
            ScreeningName = act.ScreeningName;
            ScreeningTime = act.ScreeningTime;
            SubjectName = act.SubjectName;
            // No SquadName is copied, because this class has no class-name property; the room and
            // teachers are what vary per row.
            RoomName = act.RoomName;
            // fullTeacher chooses the name form: true copies act.TeacherNames, false copies
            // act.TeacherShortNames, so one flag switches the whole sheet between full and short
            // names.
            TeacherNames = fullTeacher ? act.TeacherNames : act.TeacherShortNames;
            // Act holds the source arrangement beside the flattened copies.
            Act = act;
        }
        /// <summary>
        /// 监考安排
        /// </summary>
        public EnVCExamSubjectAct Act { get; set; }
        /// <summary>
        /// 序号
        /// </summary>

        [ExcelColumn(Title = "序号")]
        public int ReSequence { get; set; }
        /// <summary>
        /// 所属场次
        /// </summary>
        public long ScreeningId { get; set; }
        /// <summary>
        /// 场次名称
        /// </summary>
        [ExcelColumn(Title = "场次名称")]
        public string ScreeningName { get; set; }
        /// <summary>
        /// 考试时间
        /// </summary>
        [ExcelColumn(Title = "考试时间")]
        public string ScreeningTime { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [ExcelColumn(Title = "科目名称")]
        public string SubjectName { get; set; }
        /// <summary>
        /// 监考老师
        /// </summary>
        [ExcelColumn(Title = "监考教师")]
        public string TeacherNames { get; set; }
        /// <summary>
        /// 场地名称
        /// </summary>
        [ExcelColumn(Title = "场地名称")]
        public string RoomName { get; set; }

    }
    /// <summary>
    /// 教学场所监考表
    /// </summary>
    [ExcelSheet(Name = "教学场所监考表")]
    public class ExamRoomExport : IReSequenceEntity
    {
        /// <summary>
        /// Leaves every property at its default, so string columns are null, ScreeningId and
        /// ReSequence are 0 and Act is null.
        /// </summary>
        public ExamRoomExport()
        {
        }
        /// <summary>
        /// Fills one room-sheet row from act. A null act throws NullReferenceException on the first
        /// read.
        /// </summary>
        public ExamRoomExport(EnVCExamSubjectAct act, bool fullTeacher)
        {
            ScreeningId = act.ScreeningId;
            ScreeningName = act.ScreeningName;
            ScreeningTime = act.ScreeningTime;
            SubjectName = act.SubjectName;
            // No RoomName is copied here, because this class has no room property; the class and
            // teachers are the per-row columns instead.
            SquadName = act.SquadName;
            // The same fullTeacher choice as the class sheet: true gives act.TeacherNames, false
            // gives act.TeacherShortNames.
            TeacherNames = fullTeacher ? act.TeacherNames : act.TeacherShortNames;
            // Act is set last and holds the source arrangement for callers that need more than the
            // copied columns.
            Act = act;
        }
        /// <summary>
        /// 监考安排
        /// </summary>
        public EnVCExamSubjectAct Act { get; set; }
        /// <summary>
        /// 序号
        /// </summary>

        [ExcelColumn(Title = "序号")]
        public int ReSequence { get; set; }
        /// <summary>
        /// 所属场次
        /// </summary>
        public long ScreeningId { get; set; }
        /// <summary>
        /// 场次名称
        /// </summary>
        [ExcelColumn(Title = "场次名称")]
        public string ScreeningName { get; set; }
        /// <summary>
        /// 考试时间
        /// </summary>
        [ExcelColumn(Title = "考试时间")]
        public string ScreeningTime { get; set; }
        /// <summary>
        /// 科目名称
        /// </summary>
        [ExcelColumn(Title = "科目名称")]
        public string SubjectName { get; set; }
        /// <summary>
        /// 班级名称
        /// </summary>
        [ExcelColumn(Title = "班级名称")]
        public string SquadName { get; set; }
        /// <summary>
        /// 监考教师
        /// </summary>
        [ExcelColumn(Title = "监考教师")]
        public string TeacherNames { get; set; }
    }
}
