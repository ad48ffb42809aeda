/*
 * Collects the data for one examination's invigilation arrangement in one object: the examination,
 * its screenings and rooms, teachers, subjects, acts and lessons, and the ban, fixed and special
 * teacher rules. Callers fill most members as settable lists before use. Two lookups are built
 * from those lists the first time they are read and then cached. So Screenings and Teachers must
 * be assigned before ScreeningDics or TeacherHelperDics is first read. Replacing either list
 * afterwards does not rebuild its cached lookup.
 */
using CalnoVia.MINEREX.Model;
using Data.Exam;
using Data.Rule;
using static View.ClientUI.Class.ExamScheduleHelper;
using System.Collections;
using System.Collections.Generic;

namespace View.ClientUI.Class
{
    /// <summary>
    /// 考试内容参数整理类
    /// </summary>
    public class ExamContentParameters
    {
        /// <summary>
        /// 考试
        /// </summary>
        public EnVCExamination Examination { get; set; }

        /// <summary>
        /// Like every plain list here, this stays null until a caller assigns it.
        /// </summary>
        IList<EnVCExamScreening> _Screenings;
        /// <summary>
        /// 考场
        /// </summary>
        public IList<EnVCExamScreening> Screenings { get { return _Screenings; } set { _Screenings = value; } }

        Dictionary<long, EnVCExamScreening> _ScreeningDics;
        /// <summary>
        /// 编号对应考场
        /// </summary>
        public Dictionary<long, EnVCExamScreening> ScreeningDics
        {
            get
            {
                // The lookup is built only while the field is null, and nothing here resets it, so
                // it reflects Screenings as it was at first read.
                if (_ScreeningDics == null)
                {
                    _ScreeningDics = new Dictionary<long, EnVCExamScreening>();
                    // The indexer overwrites instead of throwing as Add would, so duplicate
                    // AutoIds keep the last screening; ids 5, 7, 5 give two entries, with 5 mapped
                    // to the third screening. If Screenings is still null, this loop throws
                    // NullReferenceException.
                    foreach (EnVCExamScreening es in Screenings)
                        _ScreeningDics[es.AutoId] = es;
                }
                return _ScreeningDics;
            }
        }

        Dictionary<long, TeacherHelper> _TeacherHelperDics;
        /// <summary>
        /// 编排老师数据
        /// </summary>
        public Dictionary<long, TeacherHelper> TeacherHelperDics
        {
            get
            {
                // Same lazy, read-once caching as ScreeningDics, driven by Teachers instead.
                if (_TeacherHelperDics == null)
                {
                    _TeacherHelperDics = new Dictionary<long, TeacherHelper>();
                    foreach (EnVCTeacher t in Teachers)
                    {
                        // Each teacher gets a fresh helper with three empty lists, so later code
                        // can append room, screening and subject ids without null checks. Teachers
                        // sharing an AutoId end up with a single helper.
                        _TeacherHelperDics[t.AutoId] = new TeacherHelper()
                        {
                            RoomIds = new List<long>(),
                            ScreeningIds = new List<long>(),
                            SubjectIds = new List<long>(),
                        };
                    }
                }
                return _TeacherHelperDics;
            }
        }

        IList<EnVCExamRoom> _Rooms;
        /// <summary>
        /// 考场
        /// </summary>
        public IList<EnVCExamRoom> Rooms { get { return _Rooms; } set { _Rooms = value; } }

        IList<EnVCScreeningBanTeacher> _BanTeachers;
        /// <summary>
        /// 老师监考限制
        /// </summary>
        public IList<EnVCScreeningBanTeacher> BanTeachers { get { return _BanTeachers; } set { _BanTeachers = value; } }
        IList<EnVCScreeningStaticTeacher> _StaticTeachers;
        /// <summary>
        /// 老师监考固定
        /// </summary>
        public IList<EnVCScreeningStaticTeacher> StaticTeachers { get { return _StaticTeachers; } set { _StaticTeachers = value; } }
        IList<EnVCTeacherScreeningSpecialRule> _SpecialRules;
        /// <summary>
        /// 老师监考特殊规则
        /// </summary>
        public IList<EnVCTeacherScreeningSpecialRule> SpecialRules { get { return _SpecialRules; } set { _SpecialRules = value; } }
        IList<EnVCTeacher> _Teachers;
        /// <summary>
        /// 老师
        /// </summary>
        public IList<EnVCTeacher> Teachers { get { return _Teachers; } set { _Teachers = value; } }
        IList<EnVCExamSubject> _Subjects;
        /// <summary>
        /// 科目
        /// </summary>
        public IList<EnVCExamSubject> Subjects { get { return _Subjects; } set { _Subjects = value; } }
        /// <summary>
        /// Acts and ScheduleActs share an element type; nothing here makes ScheduleActs a subset of
        /// Acts.
        /// </summary>
        IList<EnVCExamSubjectAct> _Acts;
        /// <summary>
        /// 所有场次
        /// </summary>
        public IList<EnVCExamSubjectAct> Acts { get { return _Acts; } set { _Acts = value; } }
        IList<EnVCExamSubjectAct> _ScheduleActs;
        /// <summary>
        /// 已分配场次
        /// </summary>
        public IList<EnVCExamSubjectAct> ScheduleActs { get { return _ScheduleActs; } set { _ScheduleActs = value; } }
        IList<ExamTeacherAbleTimes> _AbleTeacher;
        /// <summary>
        /// 可用老师统计
        /// </summary>
        public IList<ExamTeacherAbleTimes> AbleTeacher { get { return _AbleTeacher; } set { _AbleTeacher = value; } }
        IList<EnVCLesson> _Lessons;
        /// <summary>
        /// 课程
        /// </summary>
        public IList<EnVCLesson> Lessons { get { return _Lessons; } set { _Lessons = value; } }

        /// <summary>
        /// Unlike the lookups above, both long-keyed teacher dictionaries have no lazy default and
        /// remain null until a caller assigns them.
        /// </summary>
        Dictionary<long, IList<EnVCTeacher>> _ActCommonTeacherDic;
        /// <summary>
        /// 可用监考老师
        /// </summary>
        public Dictionary<long, IList<EnVCTeacher>> ActCommonTeacherDic { get { return _ActCommonTeacherDic; } set { _ActCommonTeacherDic = value; } }
        Dictionary<long, IList<EnVCTeacher>> _ActFineTeacherDic;
        /// <summary>
        /// 可用监考老师
        /// </summary>
        public Dictionary<long, IList<EnVCTeacher>> ActFineTeacherDic { get { return _ActFineTeacherDic; } set { _ActFineTeacherDic = value; } }
    }
}
