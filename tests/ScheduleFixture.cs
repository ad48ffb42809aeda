using System;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.DB;

/// <summary>
/// A small solution stored through BizLogicImpl on MariaDB: two grades of two squads, four subjects and four
/// teachers (teacher i teaches subject i in every squad, 3 acts a week, so 48 acts), and one time rule that
/// forbids (Estop) the given cells to teacher 0.
/// </summary>
public class ScheduleFixture
{
    public BizLogicImpl Biz;
    public long SolutionId;
    public List<EnVCTeacher> Teachers = new List<EnVCTeacher>();
    public Dictionary<long, EnVCLesson> Lessons = new Dictionary<long, EnVCLesson>();
    public HashSet<int> Forbidden;

    public ScheduleFixture(string db, Func<IEnumerable<VcTime>, IEnumerable<VcTime>> forbiddenOfTeacher0)
    {
        VCClientAppCommon.IsApplicationTesting = true;
        Biz = new BizLogicImpl("CalnoVia", TestDb.Create(db), DbKind.MySQL, null, null);
        SolutionId = Biz.SolutionMng.AddSolution(VcSolution.GetDefaultSolution("排课测试").GetSelutionClone()).Key.AutoId;
        var squads = new List<EnVCSquad>();
        for (int g = 1; g <= 2; g++)
        {
            EnVCGrade grade = Biz.BaseData.AddGrade(new EnVCGrade { SolutionId = SolutionId, Name = g + "年级" }).Key;
            // Inserted as BaseDataMngImpl.AddSquad inserts them: its copy of the grade's lessons (none here) queries
            // hidden ORM names that fail under the string stand-in.
            for (int s = 1; s <= 2; s++)
            {
                var squad = new EnVCSquad { SolutionId = SolutionId, GradeId = grade.AutoId, Name = g + "年级" + s + "班" };
                Biz.Business.Insert(squad);
                squads.Add(squad);
            }
        }
        string[] subjects = { "语文", "数学", "英语", "物理" };
        foreach (string name in subjects)
        {
            EnVCSubject subject = Biz.BaseData.AddSubject(new EnVCSubject { SolutionId = SolutionId, Name = name, ShortName = name.Substring(0, 1) }).Key;
            EnVCTeacher teacher = Biz.BaseData.AddTeacher(new EnVCTeacher { SolutionId = SolutionId, Name = name + "老师" }).Key;
            Teachers.Add(teacher);
            foreach (EnVCSquad squad in squads)
            {
                var lesson = new EnVCLesson { SolutionId = SolutionId, CombinedKind = LessonCombinedKind.Standard, Squad1Id = squad.AutoId, Subject1Id = subject.AutoId, Teacher1Id = teacher.AutoId, LessonActCount = 3 };
                lesson.InitDefaultGroupBalance();
                Lessons.Add(Biz.LessonMng.AddLesson(lesson).Key.AutoId, lesson);
            }
        }
        VcSolution solution = new VcSolution(Biz.SolutionMng.GetSolution(SolutionId));
        Forbidden = new HashSet<int>(forbiddenOfTeacher0(solution.EachTime().ToList()).Select(t => t.Value));
        Biz.RlnAndRuleMng.SetEntityRule(new EntityIdf(Teachers[0]), Forbidden.Select(v => new VcTimeAbsRule { TimeValue = v, RuleValue = AbsRule.Estop }).ToList());
    }

    /// <summary>
    /// Opens the solution and runs the automatic scheduling the way Step4_Schedule2_Auto's start button does, over
    /// every squad and subject; the stop button is pressed once maxRounds rounds have been reported.
    /// </summary>
    public SolutionEngine Schedule(int maxRounds)
    {
        var engine = new SolutionEngine(null, Biz, SolutionId, null);
        var para = new DtSchedulePara { SquadList = engine.BaseDataMng.GradeAndSquadMng.ListSquad(), Kind = ScheduleKind.ReSchedule };
        int rounds = 0;
        para.ScheduleEvent = (sender, e) =>
        {
            if (e.Info != null && !e.IsDetailInfo && ++rounds > maxRounds)
            {
                para.EndSchedule = true;
                para.HandEndSchedule = true;
            }
        };
        para.TeacherSpecialRules = engine.RlnAndRuleMng.ListTeacherSpecialRule().OrderBy(item => item.Type).ToList();
        para.ShareClassrooms = engine.BaseDataMng.AreaAndClassroomMng.ListClassroom().Where(item => item.IsShare && item.MaxShareSquadCount > 0).ToList();
        para.SubjectSpecialRules = engine.RlnAndRuleMng.ListSubjectSpecialRule().OrderBy(item => item.Type).ToList();
        engine.ReLoadScheduleMngImpl(false);
        engine.BaseDataMng.IsModified = true;
        engine.LessonMng.IsModified = true;
        engine.TrySynchronizationClientModule();
        para.Lessons = engine.LessonMng.ListLesson().ToList();
        engine.ScheduleMngImpl.Schedule(para);
        return engine;
    }
}
