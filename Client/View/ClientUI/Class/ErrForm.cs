/*
 * Holds data classes and small helpers for the client UI. There is a settings bag for automatic
 * invigilation scheduling, records pairing a teacher with invigilation counts or a score, and a
 * lesson row whose properties carry Excel column titles. There are also Win32 mouse interop
 * declarations, a routine that turns solutions into restore objects and serializes them to JSON,
 * and a wrapper that flattens a subject special rule into display text. The classes do not call
 * each other. RestoreHelper and SubjectSpecialRule both read the static VC4WinFmApp managers, so
 * those must be ready before either is used.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Excel;
using TorsaRen.Extend;

namespace View.ClientUI.Class
{
    /// <summary>
    /// Settings gathered before automatic invigilation scheduling. Every member is a plain get/set
    /// pair with no validation, so ranges and the consistency between the flags are left to whoever
    /// fills and reads the object.
    /// </summary>
    public class ExamScheduleParameters
    {
        private int _signalExamTeachers;
        /// <summary>
        /// 考试教师表
        /// </summary>
        public int SignalExamTeachers { get => _signalExamTeachers; set => _signalExamTeachers = value; }

        private int _teacherExamTimes;
        /// <summary>
        /// 每天监考次数
        /// </summary>
        public int TeacherExamTimes { get => _teacherExamTimes; set => _teacherExamTimes = value; }
        /// <summary>
        /// Backing list for Squads. SquadIds runs a LINQ projection over this list on every read
        /// and returns a fresh list of AutoId values. Squads must therefore be set before SquadIds
        /// is read, because Select throws on a null source.
        /// </summary>
        private IList<EnVCSquad> _squads;
        /// <summary>
        /// 选中的班级列表
        /// </summary>
        public IList<EnVCSquad> Squads { get => _squads; set => _squads = value; }

        /// <summary>
        /// 选中的班级Id
        /// </summary>
        public IList<long> SquadIds => Squads.Select(item => item.AutoId).ToList();

        private TeacherPrecedenceSubject _precedenceSubject;
        /// <summary>
        /// 学科优先
        /// </summary>
        public TeacherPrecedenceSubject PrecedenceSubject { get => _precedenceSubject; set => _precedenceSubject = value; }


        private TeacherPrecedenceGrade _precedenceGrade;
        /// <summary>
        /// 年级优先
        /// </summary>
        public TeacherPrecedenceGrade PrecedenceGrade { get => _precedenceGrade; set => _precedenceGrade = value; }


        private TeacherPrecedenceSquad _precedenceSquad;
        /// <summary>
        /// 班级优先
        /// </summary>
        public TeacherPrecedenceSquad PrecedenceSquad { get => _precedenceSquad; set => _precedenceSquad = value; }


        private bool _atSchedule;
        /// <summary>
        /// 随机均匀分配上午教师
        /// </summary>
        public bool AtSchedule { get => _atSchedule; set => _atSchedule = value; }


        private bool _endSchedule;
        /// <summary>
        /// 随机均匀分配下午
        /// </summary>
        public bool EndSchedule { get => _endSchedule; set => _endSchedule = value; }

        /// <summary>
        /// This is a delegate property rather than an event. Assigning it replaces any handler
        /// already stored instead of adding one, and the holder can invoke it directly to report
        /// progress.
        /// </summary>
        private EventHandler<ScheduleEventArgs> _scheduleEvent;
        /// <summary>
        /// 自动排监进度事件
        /// </summary>
        public EventHandler<ScheduleEventArgs> ScheduleEvent { get => _scheduleEvent; set => _scheduleEvent = value; }

        private bool _sameSubject;
        /// <summary>
        /// 相同科目 属性
        /// </summary>
        public bool SameSubject { get => _sameSubject; set => _sameSubject = value; }


        private bool _sameDay;
        /// <summary>
        /// 同一天 属性
        /// </summary>
        public bool SameDay { get => _sameDay; set => _sameDay = value; }

        private bool _sameRoom;
        /// <summary>
        /// 相同考场 属性
        /// </summary>
        public bool SameRoom { get => _sameRoom; set => _sameRoom = value; }

        /// <summary>
        /// OneNoon and AllNoon are separate booleans, and nothing in this class stops both from
        /// being true at once.
        /// </summary>
        private bool _oneNoon;
        /// <summary>
        /// 仅上/下午一场属性
        /// </summary>
        public bool OneNoon { get => _oneNoon; set => _oneNoon = value; }

        private bool _allNoon;
        /// <summary>
        /// 全上/下午属性
        /// </summary>
        public bool AllNoon { get => _allNoon; set => _allNoon = value; }
    }


    /// <summary>
    /// 老师的考试程度
    /// </summary>
    public class ExamTeacherAbleTimes
    {
        private EnVCTeacher _teacher;
        /// <summary>
        /// 教师
        /// </summary>
        public EnVCTeacher Teacher { get => _teacher; set => _teacher = value; }

        private int _times;
        /// <summary>
        /// 监考次数
        /// </summary>
        public int Times { get => _times; set => _times = value; }

        /// <summary>
        /// Kept next to Times, but this class never updates it. Whatever code assigns an
        /// invigilation to the teacher has to change it.
        /// </summary>
        private int _hasTimes;
        /// <summary>
        /// 已安排的监考次数
        /// </summary>
        public int HasTimes { get => _hasTimes; set => _hasTimes = value; }
    }

    /// <summary>
    /// 来记录教师的“分数”
    /// </summary>
    public class ExamTeacherScore
    {
        private EnVCTeacher _teacher;
        /// <summary>
        /// 教师
        /// </summary>
        public EnVCTeacher Teacher { get => _teacher; set => _teacher = value; }

        private double _score;
        /// <summary>
        /// 分数
        /// </summary>
        public double Score { get => _score; set => _score = value; }
    }

    /// <summary>
    /// 导入后进行显示的课节类
    /// </summary>
    public class ImpViewLesson
    {
        /// <summary>
        /// Each ExcelColumn attribute in this class ties its property to the header text given in
        /// Title, so the Title string, not the property name, is what links a property to a column.
        /// </summary>
        private string _lessonType;
        /// <summary>
        /// 类型
        /// </summary>
        [ExcelColumn(Title = "类型")]
        public string LessonType { get => _lessonType; set => _lessonType = value; }

        private string _gradeName;
        /// <summary>
        /// 年级
        /// </summary>
        [ExcelColumn(Title = "年级")]
        public string GradeName { get => _gradeName; set => _gradeName = value; }

        private string _squadNames;
        /// <summary>
        /// 班级
        /// </summary>
        [ExcelColumn(Title = "班级")]
        public string SquadNames { get => _squadNames; set => _squadNames = value; }

        private string _subjectNames;
        /// <summary>
        /// 学科名称
        /// </summary>
        [ExcelColumn(Title = "学科名称")]
        public string SubjectNames { get => _subjectNames; set => _subjectNames = value; }





        private string _teacherNames;
        /// <summary>
        /// 任课老师
        /// </summary>
        [ExcelColumn(Title = "任课教师")]
        public string TeacherNames { get => _teacherNames; set => _teacherNames = value; }

        private int _lessonActCount;
        /// <summary>
        /// 课节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get => _lessonActCount; set => _lessonActCount = value; }

        private int _dblLessonActCount;
        /// <summary>
        /// 连堂次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get => _dblLessonActCount; set => _dblLessonActCount = value; }

        private string _groupForBalance;
        /// <summary>
        /// 科目均匀组
        /// </summary>
        [ExcelColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get => _groupForBalance; set => _groupForBalance = value; }

        private string _oddEvenWeek;
        /// <summary>
        /// 单双周
        /// </summary>
        [ExcelColumn(Title = "单双周")]
        public string OddEvenWeek { get => _oddEvenWeek; set => _oddEvenWeek = value; }

        private string _classroomNames;
        /// <summary>
        /// 场所
        /// </summary>
        [ExcelColumn(Title = "教学场所")]
        public string ClassroomNames { get => _classroomNames; set => _classroomNames = value; }

        private string _remark;
        /// <summary>
        /// Despite its name, this property is bound to the column titled 匹配组.
        /// </summary>
        [ExcelColumn(Title = "匹配组")]
        public string Remark { get => _remark; set => _remark = value; }



        /// <summary>
        /// Index and ToUpdate carry no ExcelColumn attribute, so they are not tied to any sheet
        /// header.
        /// </summary>
        private int _index;
        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get => _index; set => _index = value; }
        private bool _toUpdate;
        /// <summary>
        /// 是否已导入
        /// </summary>
        public bool ToUpdate { get => _toUpdate; set => _toUpdate = value; }


    }

    /// <summary>
    /// 鼠标辅助类
    /// </summary>
    public class MouseHelper
    {
        /// <summary>
        /// SetCursorPos takes screen coordinates in pixels and returns false when the Win32 call
        /// fails.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SetCursorPos(int X, int Y);

        /// <summary>
        /// Writes the current cursor position in screen pixels into the out POINT, and returns
        /// false on failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool GetCursorPos(out sharphook.Win32API.POINT lpPoint);

        /// <summary>
        /// dwFlags combines the MOUSEEVENTF values below with bitwise OR. For example, LEFTDOWN |
        /// LEFTUP gives 0x0006, a left press followed by a release in one call. dx and dy are
        /// relative moves unless ABSOLUTE is included.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        public const int MOUSEEVENTF_MOVE = 0x0001;         // 移动鼠标 
        public const int MOUSEEVENTF_LEFTDOWN = 0x0002;     // 模拟鼠标左键按下 
        public const int MOUSEEVENTF_LEFTUP = 0x0004;       // 模拟鼠标左键抬起 
        public const int MOUSEEVENTF_RIGHTDOWN = 0x0008;    // 模拟鼠标右键按下 
        public const int MOUSEEVENTF_RIGHTUP = 0x0010;      // 模拟鼠标右键抬起 
        public const int MOUSEEVENTF_MIDDLEDOWN = 0x0020;   // 模拟鼠标中键按下 
        public const int MOUSEEVENTF_MIDDLEUP = 0x0040;     // 模拟鼠标中键抬起 
        public const int MOUSEEVENTF_ABSOLUTE = 0x8000;     // 标示是否采用绝对坐标 
    }

    /// <summary>
    /// 恢复助手
    /// </summary>
    public class RestoreHelper
    {
        /// <summary>
        /// 恢复方案信息
        /// </summary>
        /// <param name="solutions"></param>
        /// <returns></returns>
        public static bool RestoreSolutions(IList<EnVCSolution> solutions)
        {
            // Each solution is handed to SolutionMng.GetSolutionRestoreObject, and the results are
            // collected into a list before serializing.
            var string_Solutions = TelriRio2.ToList(TelriRio2.Select(solutions, item =>
            {
                return VC4WinFmApp.SolutionMng.GetSolutionRestoreObject(item);
            }));

            // Newtonsoft turns the collected restore objects into one JSON array string. An
            // exception thrown here or by GetSolutionRestoreObject propagates to the caller, so
            // the method returns true only when both steps finish.
            var string_Restore = Newtonsoft.Json.JsonConvert.SerializeObject(string_Solutions);

            return true;
        }
    }


    /// <summary>
    /// Display wrapper over a subject special rule. It copies the rule's id and description and
    /// turns its subject id list into a single pipe-separated name string.
    /// </summary>
    public class SubjectSpecialRule : IReSequenceEntity
    {
        private Data.Rule.EnVCSubjectSpecialRule _rule;

        public Data.Rule.EnVCSubjectSpecialRule Rule { get => _rule; set => _rule = value; }

        private long _autoId;
        public long AutoId { get => _autoId; set => _autoId = value; }

        private string _require;
        /// <summary>
        /// 要求
        /// </summary>
        public string Require { get => _require; set => _require = value; }

        private string _subjects;
        /// <summary>
        /// 包含的科目名称
        /// </summary>
        public string Subjects { get => _subjects; set => _subjects = value; }


        /// <summary>
        /// rule must not be null, since its AutoId is read straight away. The subject lookup goes
        /// through the static VC4WinFmApp engine.
        /// </summary>
        public SubjectSpecialRule(Data.Rule.EnVCSubjectSpecialRule rule)
        {
            Rule = rule;
            AutoId = rule.AutoId;
            Require = rule.Description;

            // Ids whose subject cannot be found are skipped. Each found name is appended with a
            // trailing pipe, so Math and Physics give "Math|Physics|", which the Trim below turns
            // into "Math|Physics".
            foreach (var subjectid in rule.ExSubjectIds)
            {
                var subject = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.GetSubject(subjectid);
                if (subject != null)
                    Subjects += subject.Name + "|";
            }
            // Subjects starts as null and stays null when no id resolves, including when the id
            // list is empty, so this check keeps Trim from being called on null. String
            // concatenation treats that initial null as empty, so the first append yields just
            // "Name|".
            if (Subjects != null)
                Subjects = Subjects.Trim('|');
        }

        /// <summary>
        /// The constructor never sets this field, so ReSequence is 0 until something assigns it.
        /// </summary>
        private int _reSequence;
        public int ReSequence { get => _reSequence; set => _reSequence = value; }

    }
}
