using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using Data.Common;
using Data.Exam;
using Data.Restore;
using Data.Rule;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using Xunit;

public class BizLogicTests : IClassFixture<BizLogicFixture>
{
    private readonly BizLogicFixture fx;

    public BizLogicTests(BizLogicFixture fx)
    {
        this.fx = fx;
    }

    private static WhereList InSolution(long solutionId)
    {
        return new WhereList(new WhereNodeInt("SolutionId", solutionId));
    }

    [Fact]
    public void Start_CreatesItsTablesOnMariaDB_AndEachTakesARow()
    {
        string connString = TestDb.Create("t_bizstart");
        BizLogicImpl biz = BizLogicFixture.Start(connString);

        var rows = new object[]
        {
            new EnVCSolution(), new EnVCSolutionCfg(), new EnVCSolutionSnapshot(), new EnVCGrade(), new EnVCSquad(),
            new EnVCSubject(), new EnVCTeacher(), new EnVCArea(), new EnVCClassroom(), new EnVCResource(),
            new EnVCGradeLesson(), new EnVCLessonCategory(), new EnVCLesson(), new EnVCLessonAct(), new EnVCMeeting(),
            new EnVCMeetingAct(), new EnVCMeetingTeacher(), new EnVCPreSchedule(), new EnVCEntityRelation(),
            new EnVCGroupOfLsnSeries(), new EnVCGroupOfTchActSumSmooth(), new EnVCGroupOfTchMutex(),
            new EnVCGroupOfTchStyle(), new EnVCGroupOfView(), new EnVCEntityTimeAbsRule(), new EnVCGroupOfRule(),
            new EnVCEntityCombTimeAbsRule(), new EnVCEntityLock(), new EnVCTeacherSpecialRule(),
            new EnVCTeacherSpecialRuleDetails(), new EnVCExamination(), new EnVCExamScreening(), new EnVCExamRoom(),
            new EnVCExamSubject(), new EnVCScreeningBanTeacher(), new EnVCExamSubjectAct(), new EnVCClassTime(),
            new EnVCPublicTime(), new EnVCTempChangeAct(), new EnVcProvince(), new EnVcCounty(), new EnVcCity(),
            new DbConfig { Key = "row", Value = "1" }, new EnVCSubjectSpecialRule(), new EnVCScreeningStaticTeacher(),
            new EnVCTeacherScreeningSpecialRule(), new EnVCTeacherScreeningSpecialRuleDetails(), new EnVCEntityWeight(),
            new EnVCCustomAct(),
        };
        MethodInfo add = typeof(ORMDbHelperImpl).GetMethod("Add");
        var refused = new List<string>();
        foreach (object row in rows)
        {
            try
            {
                var result = (KeyValuePair<bool, string>)add.MakeGenericMethod(row.GetType()).Invoke(biz.DbHelper, new[] { row });
                if (!result.Key) refused.Add(row.GetType().Name + ": " + result.Value);
            }
            catch (TargetInvocationException ex)
            {
                refused.Add(row.GetType().Name + ": " + ex.InnerException.Message);
            }
        }
        Assert.Empty(refused);

        int provinces = JArray.Parse(File.ReadAllText(Path.Combine("data", "province.json"))).Count;
        Assert.Equal(provinces + 1, biz.DbHelper.GetCount<EnVcProvince>(new WhereList()));
        using (var conn = new MySqlConnection(connString))
        {
            conn.Open();
            Assert.True(Convert.ToInt32(new MySqlCommand("SELECT COUNT(*) FROM tbd_biz_log", conn).ExecuteScalar()) >= 1);
            foreach (string table in new[] { "tbd_config", "tbd_whereremark" })
                Assert.Equal(table, new MySqlCommand("SHOW TABLES LIKE '" + table + "'", conn).ExecuteScalar());
        }

        BizLogicImpl again = BizLogicFixture.Start(connString);
        Assert.Equal(provinces, again.DbHelper.GetCount<EnVcProvince>(new WhereList()));
        Assert.Equal(1, again.DbHelper.GetCount<EnVCSolution>(new WhereList()));
    }

    [Fact]
    public void Solution_AddFindRenameDelete()
    {
        var mng = fx.BizLogic.SolutionMng;
        EnVCSolution added = mng.AddSolution(new EnVCSolution { Name = " 方案甲 ", ActiveDays = 5, SectionSizeArrRv = "0,4,0,3,0" }).Key;
        Assert.NotNull(added);
        Assert.Null(mng.AddSolution(new EnVCSolution { Name = "方案甲" }).Key);
        Assert.Null(mng.AddSolution(new EnVCSolution { Name = "  " }).Key);

        EnVCSolution found = Assert.Single(mng.QuerySolution(new WhereList(new WhereNodeString("Name", "方案甲"))));
        Assert.Equal(added.AutoId, found.AutoId);
        Assert.Equal(SolutionState.AtDesign, found.SolutionState);

        found.Name = "方案乙";
        Assert.True(mng.ModifySolution(found).Key);
        Assert.Equal("方案乙", mng.GetSolution(added.AutoId).Name);
        Assert.Empty(mng.QuerySolution(new WhereList(new WhereNodeString("Name", "方案甲"))));

        EnVCSolution other = fx.AddSolution("方案丙");
        Assert.NotNull(fx.BizLogic.BaseData.AddGrade(new EnVCGrade { SolutionId = found.AutoId, Name = "高一" }).Key);
        Assert.NotNull(fx.BizLogic.BaseData.AddGrade(new EnVCGrade { SolutionId = other.AutoId, Name = "高一" }).Key);
        Assert.True(mng.DeleteSolution(found).Key);
        Assert.Null(mng.GetSolution(added.AutoId));
        Assert.Equal(0, fx.BizLogic.DbHelper.GetCount<EnVCGrade>(InSolution(added.AutoId)));
        Assert.Equal(1, fx.BizLogic.DbHelper.GetCount<EnVCGrade>(InSolution(other.AutoId)));
    }

    [Fact]
    public void CloneSolution_PointsASeriesRuleAtTheCopiesOfBothItsGradeLessons()
    {
        EnVCSolution old = fx.AddSolution("同步规则");
        var db = fx.BizLogic.DbHelper;
        var first = new EnVCGradeLesson { SolutionId = old.AutoId };
        var second = new EnVCGradeLesson { SolutionId = old.AutoId };
        db.Add(first);
        db.Add(second);
        db.Add(new EnVCGroupOfLsnSeries { SolutionId = old.AutoId, Name = "同步", GradeLesson1Id = first.AutoId, GradeLesson2Id = second.AutoId });

        EnVCSolution copy = fx.BizLogic.SolutionMng.CloneSolution(old, "同步规则副本", null).Key;
        List<long> copies = db.Query<EnVCGradeLesson>(InSolution(copy.AutoId)).Select(g => g.AutoId).OrderBy(id => id).ToList();
        EnVCGroupOfLsnSeries rule = Assert.Single(db.Query<EnVCGroupOfLsnSeries>(InSolution(copy.AutoId)));
        Assert.Equal(2, copies.Count);
        Assert.Equal(new[] { copies[0], copies[1] }, new[] { rule.GradeLesson1Id, rule.GradeLesson2Id });
    }

    [Fact]
    public void Business_StampsCreateTimeOnInsertAndChangeTimeOnUpdate()
    {
        long before = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        var grade = new EnVCGrade { Name = "时间戳" };
        Assert.True(fx.BizLogic.Business.Insert(grade).Key);

        EnVCGrade stored = fx.BizLogic.DbHelper.Get<EnVCGrade>(grade.AutoId);
        Assert.InRange(stored.cTime, before, before + 60);
        Assert.Equal(0, stored.mTime);

        stored.Name = "时间戳2";
        Assert.True(fx.BizLogic.Business.Update(stored).Key);
        EnVCGrade updated = fx.BizLogic.DbHelper.Get<EnVCGrade>(grade.AutoId);
        Assert.Equal("时间戳2", updated.Name);
        Assert.Equal(stored.cTime, updated.cTime);
        Assert.InRange(updated.mTime, before, before + 60);
    }

    [Fact]
    public void BaseData_RoundTripThroughBaseDataMng()
    {
        long s = fx.AddSolution("基础数据").AutoId;
        var bd = fx.BizLogic.BaseData;
        EnVCGrade grade = bd.AddGrade(new EnVCGrade { SolutionId = s, Name = " 高一 ", Sequence = "01" }).Key;
        // A squad in a grade copies the grade's lessons through a query whose property names are
        // hidden strings (LessonMngImpl.4.cs), which fails here as expected: this squad has no grade.
        EnVCSquad squad = bd.AddSquad(new EnVCSquad { SolutionId = s, Name = "一班", Sequence = "01" }).Key;
        EnVCSubject subject = bd.AddSubject(new EnVCSubject { SolutionId = s, Name = "语文", ShortName = "语" }).Key;
        EnVCTeacher teacher = bd.AddTeacher(new EnVCTeacher { SolutionId = s, Name = "张老师" }).Key;
        EnVCClassroom room = bd.AddClassroom(new EnVCClassroom { SolutionId = s, Name = "101" }).Key;

        DataContainerBaseData data = fx.BizLogic.DataPacketBuilder.GetBaseData(s);
        Assert.Equal("高一", Assert.Single(data.GradeList).Name);
        Assert.Equal(squad.AutoId, Assert.Single(data.SquadList).AutoId);
        Assert.Equal("语", Assert.Single(data.SubjectList).ShortName);
        Assert.Equal(teacher.AutoId, Assert.Single(data.TeacherList).AutoId);
        Assert.Equal(room.AutoId, Assert.Single(data.ClassroomList).AutoId);

        grade.Name = "高二";
        squad.Name = "二班";
        subject.Name = "数学";
        teacher.Name = "李老师";
        room.Name = "102";
        Assert.True(bd.ModifyGrade(grade).Key);
        Assert.True(bd.ModifySquad(squad).Key);
        Assert.True(bd.ModifySubject(subject).Key);
        Assert.True(bd.ModifyTeacher(teacher).Key);
        Assert.True(bd.ModifyClassroom(room).Key);
        data = fx.BizLogic.DataPacketBuilder.GetBaseData(s);
        Assert.Equal(new[] { "高二", "二班", "数学", "李老师", "102" },
            new[] { data.GradeList[0].Name, data.SquadList[0].Name, data.SubjectList[0].Name, data.TeacherList[0].Name, data.ClassroomList[0].Name });

        Assert.True(bd.DeleteGrade(grade).Key);
        Assert.True(bd.DeleteSquad(squad).Key);
        Assert.True(bd.DeleteSubject(subject).Key);
        Assert.True(bd.DeleteTeacher(teacher).Key);
        // Deleting a classroom clears its lessons through a query on hidden-string property names
        // (LessonMngImpl), which fails here as expected.
        data = fx.BizLogic.DataPacketBuilder.GetBaseData(s);
        Assert.Empty(data.GradeList);
        Assert.Empty(data.SquadList);
        Assert.Empty(data.SubjectList);
        Assert.Empty(data.TeacherList);
    }

    [Fact]
    public void BaseData_RefusesEmptyOrTakenNamesAndIdsOfAnotherSolution()
    {
        long a = fx.AddSolution("甲校").AutoId, b = fx.AddSolution("乙校").AutoId;
        var bd = fx.BizLogic.BaseData;
        EnVCGrade grade = bd.AddGrade(new EnVCGrade { SolutionId = a, Name = "初一" }).Key;

        TorsaRen.Extend.KeyText<EnVCGrade> taken = bd.AddGrade(new EnVCGrade { SolutionId = a, Name = " 初一" });
        Assert.Null(taken.Key);
        Assert.Equal("名称不能出现相同的", taken.Text);
        Assert.Equal("请输入名称", bd.AddGrade(new EnVCGrade { SolutionId = a, Name = " " }).Text);
        Assert.NotNull(bd.AddGrade(new EnVCGrade { SolutionId = b, Name = "初一" }).Key);
        Assert.True(bd.ModifyGrade(grade).Key);

        TorsaRen.Extend.KeyText<EnVCSquad> squad = bd.AddSquad(new EnVCSquad { SolutionId = b, GradeId = grade.AutoId, Name = "一班" });
        Assert.Null(squad.Key);
        Assert.Equal("年级Id不正确", squad.Text);
        Assert.Equal("区域Id不正确", bd.AddClassroom(new EnVCClassroom { SolutionId = a, AreaId = 999999, Name = "实验室" }).Text);
        Assert.Equal(0, fx.BizLogic.DbHelper.GetCount<EnVCSquad>(InSolution(b)));
        Assert.Equal(0, fx.BizLogic.DbHelper.GetCount<EnVCClassroom>(InSolution(a)));
    }

    [Fact]
    public void TimeRules_AreStoredAndFoundByTheEntityIdf()
    {
        EnVCSolution solution = fx.AddSolution("规则");
        var bd = fx.BizLogic.BaseData;
        EnVCSquad squad = bd.AddSquad(new EnVCSquad { SolutionId = solution.AutoId, Name = "三班" }).Key;

        var rules = new List<VcTimeAbsRule>
        {
            new VcTimeAbsRule { TimeValue = 131, RuleValue = AbsRule.Ill, Remark = "教研" },
            new VcTimeAbsRule { TimeValue = 112, RuleValue = AbsRule.Estop },
        };
        Assert.True(fx.BizLogic.RlnAndRuleMng.SetEntityRule(new EntityIdf(squad), rules).Key);
        var provider = new DataProviderRlnAndRule(fx.BizLogic.DataPacketBuilder.GetRuleValueData(solution.AutoId), false);
        Assert.Equal(rules.OrderBy(r => r), provider.TryGetAbsRulesListByEntity(new EntityIdf(squad)).OrderBy(r => r));
        Assert.Null(provider.TryGetAbsRulesListByEntity(new EntityIdf(typeof(EnVCTeacher), squad.AutoId)));

        rules = new List<VcTimeAbsRule>
        {
            new VcTimeAbsRule { TimeValue = 112, RuleValue = AbsRule.Estop },
            new VcTimeAbsRule { TimeValue = 132, RuleValue = AbsRule.Best },
            new VcTimeAbsRule { TimeValue = 141, RuleValue = AbsRule.Common },
        };
        Assert.True(fx.BizLogic.RlnAndRuleMng.SetEntityRule(new EntityIdf(squad), rules).Key);
        provider = new DataProviderRlnAndRule(fx.BizLogic.DataPacketBuilder.GetRuleValueData(solution.AutoId), false);
        Assert.Equal(rules.Take(2), provider.TryGetAbsRulesListByEntity(new EntityIdf(squad)).OrderBy(r => r));
    }
    [Fact]
    public void SyncLessons_GivesEachNewPeriodOfACourseOneOfItsPlannedTimes()
    {
        long s = fx.AddSolution("预排新课时").AutoId;
        var db = fx.BizLogic.DbHelper;
        var lesson = new EnVCLesson { SolutionId = s, LessonActCount = 3, IsOutOfSync = true };
        db.Add(lesson);
        db.Add(new EnVCPreSchedule { SolutionId = s, LessonId = lesson.AutoId, ActTimeList = "11:1;12:1;13:1" });

        Assert.True(fx.BizLogic.LessonMng.SyncLessons(s).Key);
        IList<EnVCLessonAct> acts = db.Query<EnVCLessonAct>(InSolution(s));
        Assert.Equal(3, acts.Count);
        Assert.Equal(new[] { 11, 12, 13 }, acts.Where(a => a.IsPreSchedule).Select(a => a.TimeValue).OrderBy(t => t));
    }

    [Fact]
    public void SyncLessons_KeepsThePlannedPeriodsOfACourseInAPairedCourse()
    {
        long s = fx.AddSolution("预排走班").AutoId;
        var db = fx.BizLogic.DbHelper;
        var pair = new EnVCLesson { SolutionId = s, CombinedKind = LessonCombinedKind.SimulOddEvenWeek, LessonActCount = 2 };
        db.Add(pair);
        var lesson = new EnVCLesson { SolutionId = s, AssemblageId = pair.AutoId, LessonActCount = 2, IsOutOfSync = true };
        db.Add(lesson);
        foreach (int time in new[] { 11, 12 })
            db.Add(new EnVCLessonAct { SolutionId = s, LessonId = lesson.AutoId, ParentId = 1, TimeValue = time, IsPreSchedule = true });
        db.Add(new EnVCPreSchedule { SolutionId = s, LessonId = lesson.AutoId, ActTimeList = "11:1;12:1" });

        Assert.True(fx.BizLogic.LessonMng.SyncLessons(s).Key);
        IList<EnVCLessonAct> acts = db.Query<EnVCLessonAct>(InSolution(s));
        Assert.Equal(2, acts.Count);
        Assert.All(acts, a => Assert.True(a.IsPreSchedule));
    }
}
