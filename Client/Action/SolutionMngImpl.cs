/*
 * Reads, wipes and reloads the scheduling database as whole restore objects, and keeps
 * per-solution key/value configuration. GetSolutionRestoreObject collects one solution's rows from
 * each table by SolutionId. GetSolutionRestoreObject2 builds the wider SolutionRestoreObject2,
 * including configuration rows and, under the V5 flag, custom acts; Recover takes an object of
 * that type. Recover truncates each of those tables and inserts the object's lists back. It guards
 * the work with a copy of V5.db in the working directory, puts that copy back when an attempt
 * throws, and retries up to five times.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Framework.Criterion;
using System.IO;
using System.Collections;

using TorsaRen.Framework;

namespace Action
{
    public partial class SolutionMngImpl
    {
        /// <summary>
        /// Module handed in by the constructor; the methods of SolutionMngImpl reach the database
        /// through its DbHelper or Business, and Recover also calls its Reload after a failed
        /// attempt.
        /// </summary>
        private readonly BizLogicImpl thisModule;

        public SolutionMngImpl(BizLogicImpl thisModule)
        {
            this.thisModule = thisModule;
        }

        public BizLogicImpl ThisModule
        {
            get { return thisModule; }
        }

        #region 还原点

        /// <summary>
        /// Gathers one solution's data: Solution is the object passed in, not reloaded, and every
        /// other list comes from a query with the same SolutionId = solution.AutoId condition. It
        /// fills fewer lists than GetSolutionRestoreObject2: no Solutions list, no configuration
        /// rows, no custom acts and none of the four screening and weight tables.
        /// </summary>
        public Data.Restore.SolutionRestoreObject GetSolutionRestoreObject(CalnoVia.MINEREX.Model.EnVCSolution solution)
        {
            var restore = new Data.Restore.SolutionRestoreObject();

            restore.Solution = solution;
            WhereList w = new WhereList();
            w.Add(new WhereNodeInt("SolutionId", solution.AutoId));
            restore.SolutionCfgs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSolutionCfg>(w).ToList();
            restore.SolutionSnapshots = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSolutionSnapshot>(w).ToList();
            restore.Grades = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGrade>(w).ToList();
            restore.Squads = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSquad>(w).ToList();
            restore.Subjects = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSubject>(w).ToList();
            restore.Teachers = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCTeacher>(w).ToList();
            restore.Areas = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCArea>(w).ToList();
            restore.Classrooms = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCClassroom>(w).ToList();
            restore.Resources = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCResource>(w).ToList();
            restore.GradeLessons = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGradeLesson>(w).ToList();
            restore.LessonCategorys = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLessonCategory>(w).ToList();
            restore.Lessons = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLesson>(w).ToList();
            restore.LessonActs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLessonAct>(w).ToList();
            restore.Meetings = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeeting>(w).ToList();
            restore.MeetingActs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeetingAct>(w).ToList();
            restore.MeetingTeachers = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeetingTeacher>(w).ToList();
            restore.PreSchedules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCPreSchedule>(w).ToList();
            restore.EntityRelations = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityRelation>(w).ToList();
            restore.GroupOfLsnSeriess = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfLsnSeries>(w).ToList();
            restore.GroupOfTchActSumSmooths = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchActSumSmooth>(w).ToList();
            restore.GroupOfTchMutexs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchMutex>(w).ToList();
            restore.GroupOfTchStyles = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchStyle>(w).ToList();
            restore.GroupOfViews = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfView>(w).ToList();
            restore.EntityTimeAbsRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityTimeAbsRule>(w).ToList();
            restore.GroupOfRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfRule>(w).ToList();
            restore.EntityCombTimeAbsRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityCombTimeAbsRule>(w).ToList();
            restore.EntityLocks = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityLock>(w).ToList();
            restore.TeacherSpecialRules = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRule>(w).ToList();
            restore.TeacherSpecialRuleDetailss = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRuleDetails>(w).ToList();
            restore.Examinations = ThisModule.DbHelper.Query<Data.Exam.EnVCExamination>(w).ToList();
            restore.ExamScreenings = ThisModule.DbHelper.Query<Data.Exam.EnVCExamScreening>(w).ToList();
            restore.ExamRooms = ThisModule.DbHelper.Query<Data.Exam.EnVCExamRoom>(w).ToList();
            restore.ExamSubjects = ThisModule.DbHelper.Query<Data.Exam.EnVCExamSubject>(w).ToList();
            restore.ScreeningBanTeachers = ThisModule.DbHelper.Query<Data.Exam.EnVCScreeningBanTeacher>(w).ToList();
            restore.ExamSubjectActs = ThisModule.DbHelper.Query<Data.Exam.EnVCExamSubjectAct>(w).ToList();

            restore.ClassTimes = ThisModule.DbHelper.Query<Data.EnVCClassTime>(w).ToList();
            restore.PublicTimes = ThisModule.DbHelper.Query<Data.EnVCPublicTime>(w).ToList();
            restore.TempChangeActs = ThisModule.DbHelper.Query<Data.EnVCTempChangeAct>(w).ToList();


            return restore;
        }

        /// <summary>
        /// Builds the object Recover takes. No condition is added here, because w stays null for
        /// every table query. Nothing in this method restricts rows to one solution, and mainIds is
        /// only copied into MainSolutionId at the end; it is never used as a filter.
        /// </summary>
        public Data.Restore.SolutionRestoreObject2 GetSolutionRestoreObject2(string mainIds)
        {
            var restore = new Data.Restore.SolutionRestoreObject2();

            WhereList w = null;


             restore.Solutions = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSolution>(w).ToList();
            restore.SolutionCfgs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSolutionCfg>(w).ToList();
            restore.SolutionSnapshots = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSolutionSnapshot>(w).ToList();
            restore.Grades = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGrade>(w).ToList();
            restore.Squads = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSquad>(w).ToList();
            restore.Subjects = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCSubject>(w).ToList();
            restore.Teachers = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCTeacher>(w).ToList();
            restore.Areas = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCArea>(w).ToList();
            restore.Classrooms = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCClassroom>(w).ToList();
            restore.Resources = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCResource>(w).ToList();
            restore.GradeLessons = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGradeLesson>(w).ToList();
            restore.LessonCategorys = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLessonCategory>(w).ToList();
            restore.Lessons = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLesson>(w).ToList();
            restore.LessonActs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCLessonAct>(w).ToList();
            restore.Meetings = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeeting>(w).ToList();
            restore.MeetingActs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeetingAct>(w).ToList();
            restore.MeetingTeachers = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCMeetingTeacher>(w).ToList();
            restore.PreSchedules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCPreSchedule>(w).ToList();
            restore.EntityRelations = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityRelation>(w).ToList();
            restore.GroupOfLsnSeriess = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfLsnSeries>(w).ToList();
            restore.GroupOfTchActSumSmooths = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchActSumSmooth>(w).ToList();
            restore.GroupOfTchMutexs = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchMutex>(w).ToList();
            restore.GroupOfTchStyles = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfTchStyle>(w).ToList();
            restore.GroupOfViews = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfView>(w).ToList();
            restore.EntityTimeAbsRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityTimeAbsRule>(w).ToList();
            restore.GroupOfRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCGroupOfRule>(w).ToList();
            restore.EntityCombTimeAbsRules = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityCombTimeAbsRule>(w).ToList();
            restore.EntityLocks = ThisModule.DbHelper.Query<CalnoVia.MINEREX.Model.EnVCEntityLock>(w).ToList();
            restore.TeacherSpecialRules = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRule>(w).ToList();
            restore.TeacherSpecialRuleDetailss = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherSpecialRuleDetails>(w).ToList();
            restore.Examinations = ThisModule.DbHelper.Query<Data.Exam.EnVCExamination>(w).ToList();
            restore.ExamScreenings = ThisModule.DbHelper.Query<Data.Exam.EnVCExamScreening>(w).ToList();
            restore.ExamRooms = ThisModule.DbHelper.Query<Data.Exam.EnVCExamRoom>(w).ToList();
            restore.ExamSubjects = ThisModule.DbHelper.Query<Data.Exam.EnVCExamSubject>(w).ToList();
            restore.ScreeningBanTeachers = ThisModule.DbHelper.Query<Data.Exam.EnVCScreeningBanTeacher>(w).ToList();
            restore.ExamSubjectActs = ThisModule.DbHelper.Query<Data.Exam.EnVCExamSubjectAct>(w).ToList();

            restore.ClassTimes = ThisModule.DbHelper.Query<Data.EnVCClassTime>(w).ToList();
            restore.PublicTimes = ThisModule.DbHelper.Query<Data.EnVCPublicTime>(w).ToList();
            restore.TempChangeActs = ThisModule.DbHelper.Query<Data.EnVCTempChangeAct>(w).ToList();


            // These four tables are read only here, not by GetSolutionRestoreObject, and Recover
            // truncates and refills them like the rest.
            restore.ScreeningStaticTeachers = ThisModule.DbHelper.Query<Data.Exam.EnVCScreeningStaticTeacher>(w).ToList();
            restore.TeacherScreeningSpecialRules = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherScreeningSpecialRule>(w).ToList();
            restore.TeacherScreeningSpecialRuleDetails = ThisModule.DbHelper.Query<Data.Rule.EnVCTeacherScreeningSpecialRuleDetails>(w).ToList();
            restore.EntityWeights = ThisModule.DbHelper.Query<Data.Exam.EnVCEntityWeight>(w).ToList();

            // The cast gives the null literal the WhereList type, the same argument type the other
            // queries pass through w.
            restore.DbConfigs = ThisModule.DbHelper.Query<Data.Restore.DbConfig>((WhereList)null).ToList();

            // Custom acts are read only when DoHelper.IsV5 holds; otherwise CustomAct keeps
            // whatever value the new restore object starts with, and Recover still truncates that
            // table and hands the list to Add_List.
            if (DoHelper.IsV5)
            {
                restore.CustomAct = ThisModule.DbHelper.Query<EnVCCustomAct>(w).ToList();
            }

            restore.MainSolutionId = mainIds;

            return restore;
        }

        /// <summary>
        /// 获取当前值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Data.Restore.DbConfig GetConfig(string key)
        {
            // The key string goes straight to DbHelper.Get, so configuration rows are addressed by
            // that key rather than by a numeric AutoId as the other Get calls in this class use.
            return ThisModule.DbHelper.Get<Data.Restore.DbConfig>(key);
        }

        /// <summary>
        /// Neither AddConfig nor ModifyConfig checks whether the key is already stored, so the
        /// caller chooses between them, for example after reading the current row with GetConfig.
        /// </summary>
        public void AddConfig(Data.Restore.DbConfig value)
        {
            ThisModule.DbHelper.Add<Data.Restore.DbConfig>(value);
        }

        public void ModifyConfig(Data.Restore.DbConfig value)
        {
            ThisModule.DbHelper.Update<Data.Restore.DbConfig>(value);
        }

        /// <summary>
        /// 根据restore参数恢复方案
        /// </summary>
        /// <param name="value"></param>
        public void Recover(Data.Restore.SolutionRestoreObject2 value)
        {

            // Holds the exception of the latest failed attempt.
            Exception ex = null;
            // Up to five attempts; each one backs up the database file, empties the tables and
            // refills them from value. Example: if attempts one and two throw and attempt three
            // succeeds, the method returns normally and the two earlier exceptions are dropped.
            for (int i = 0; i < 5; i++)
            {
                bool keepZero = false;
                try
                {
                    #region 备份原数据库
                    try
                    {
                        // File.Copy without the overwrite flag throws when V5.db.zero already
                        // exists, for example one kept by an earlier attempt. The empty catch
                        // swallows that and any other copy error, so the restore goes ahead even
                        // when no fresh backup was taken.
                        File.Copy(Environment.CurrentDirectory + "\\V5.db", Environment.CurrentDirectory + "\\V5.db.zero");
                    }
                    catch (Exception exa)
                    {

                    }

                    #endregion

                    #region 清空旧数据

                    // No transaction is opened around the truncations and inserts here, so a
                    // failure partway leaves some tables emptied or half-filled; the file copy in
                    // the catch block is what puts the earlier database back.
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCSolution>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCSolutionCfg>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCSolutionSnapshot>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGrade>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCSquad>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCSubject>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCTeacher>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCArea>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCClassroom>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCResource>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGradeLesson>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCLessonCategory>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCLesson>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCLessonAct>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCMeeting>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCMeetingAct>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCMeetingTeacher>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCPreSchedule>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCEntityRelation>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfLsnSeries>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfTchActSumSmooth>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfTchMutex>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfTchStyle>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfView>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCEntityTimeAbsRule>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCGroupOfRule>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCEntityCombTimeAbsRule>();
                    ThisModule.DbHelper.TryTrunCateTable<CalnoVia.MINEREX.Model.EnVCEntityLock>();

                    ThisModule.DbHelper.TryTrunCateTable<Data.Rule.EnVCTeacherSpecialRule>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Rule.EnVCTeacherSpecialRuleDetails>();

                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCExamination>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCExamScreening>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCExamRoom>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCExamSubject>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCScreeningBanTeacher>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCExamSubjectAct>();


                    ThisModule.DbHelper.TryTrunCateTable<Data.EnVCClassTime>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.EnVCPublicTime>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.EnVCTempChangeAct>();

                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCScreeningStaticTeacher>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Rule.EnVCTeacherScreeningSpecialRule>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Rule.EnVCTeacherScreeningSpecialRuleDetails>();
                    ThisModule.DbHelper.TryTrunCateTable<Data.Exam.EnVCEntityWeight>();

                    // Configuration and custom-act tables are emptied as well, so after a restore
                    // they hold only what value carries.
                    ThisModule.DbHelper.TryTrunCateTable<Data.Restore.DbConfig>();
                    ThisModule.DbHelper.TryTrunCateTable<EnVCCustomAct>();
                    #endregion

                    #region 数据恢复
                    // Turned off only for the inserts below; the truncations above run with it
                    // still on.
                    OrmPlanar2.AutoIdEnable = false;

                    // Inserts follow the same table order as the truncations and as the lists
                    // filled by GetSolutionRestoreObject2, with one Add_List per table.
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCSolution>(value.Solutions);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCSolutionCfg>(value.SolutionCfgs);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCSolutionSnapshot>(value.SolutionSnapshots);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGrade>(value.Grades);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCSquad>(value.Squads);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCSubject>(value.Subjects);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCTeacher>(value.Teachers);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCArea>(value.Areas);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCClassroom>(value.Classrooms);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCResource>(value.Resources);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGradeLesson>(value.GradeLessons);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCLessonCategory>(value.LessonCategorys);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCLesson>(value.Lessons);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCLessonAct>(value.LessonActs);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCMeeting>(value.Meetings);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCMeetingAct>(value.MeetingActs);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCMeetingTeacher>(value.MeetingTeachers);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCPreSchedule>(value.PreSchedules);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCEntityRelation>(value.EntityRelations);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfLsnSeries>(value.GroupOfLsnSeriess);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfTchActSumSmooth>(value.GroupOfTchActSumSmooths);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfTchMutex>(value.GroupOfTchMutexs);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfTchStyle>(value.GroupOfTchStyles);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfView>(value.GroupOfViews);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCEntityTimeAbsRule>(value.EntityTimeAbsRules);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCGroupOfRule>(value.GroupOfRules);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCEntityCombTimeAbsRule>(value.EntityCombTimeAbsRules);
                    ThisModule.DbHelper.Add_List<CalnoVia.MINEREX.Model.EnVCEntityLock>(value.EntityLocks);
                    ThisModule.DbHelper.Add_List<Data.Rule.EnVCTeacherSpecialRule>(value.TeacherSpecialRules);
                    ThisModule.DbHelper.Add_List<Data.Rule.EnVCTeacherSpecialRuleDetails>(value.TeacherSpecialRuleDetailss);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCExamination>(value.Examinations);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCExamScreening>(value.ExamScreenings);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCExamRoom>(value.ExamRooms);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCExamSubject>(value.ExamSubjects);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCScreeningBanTeacher>(value.ScreeningBanTeachers);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCExamSubjectAct>(value.ExamSubjectActs);
                    ThisModule.DbHelper.Add_List<Data.EnVCClassTime>(value.ClassTimes);
                    ThisModule.DbHelper.Add_List<Data.EnVCPublicTime>(value.PublicTimes);
                    ThisModule.DbHelper.Add_List<Data.EnVCTempChangeAct>(value.TempChangeActs);


                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCScreeningStaticTeacher>(value.ScreeningStaticTeachers);
                    ThisModule.DbHelper.Add_List<Data.Rule.EnVCTeacherScreeningSpecialRule>(value.TeacherScreeningSpecialRules);
                    ThisModule.DbHelper.Add_List<Data.Rule.EnVCTeacherScreeningSpecialRuleDetails>(value.TeacherScreeningSpecialRuleDetails);
                    ThisModule.DbHelper.Add_List<Data.Exam.EnVCEntityWeight>(value.EntityWeights);

                    ThisModule.DbHelper.Add_List<Data.Restore.DbConfig>(value.DbConfigs);
                    ThisModule.DbHelper.Add_List<EnVCCustomAct>(value.CustomAct);
                    #endregion

                    // A successful attempt ends the retry loop here, and the finally block below
                    // still runs before the method returns.
                    return;
                }
                catch (Exception exa)
                {
                    ThisModule.Reload(1);

                    #region 还原原数据库
                    // If the backup copy at the start of this attempt failed and no older backup
                    // was kept, there is no file here, and the next attempt starts from the
                    // database as this one left it.
                    if (File.Exists(Environment.CurrentDirectory + "\\V5.db.zero"))
                    {
                        try
                        {
                            // Copies the backup over the live file; if the copy fails the backup is
                            // kept and the next attempt starts from whatever state the database is in.
                            File.Copy(Environment.CurrentDirectory + "\\V5.db.zero", Environment.CurrentDirectory + "\\V5.db", true);
                        }
                        catch (Exception exb)
                        {
                            keepZero = true;
                        }
                    }

                    // The exception is remembered and the loop moves straight on, with no delay
                    // between attempts.
                    ex = exa;
                    continue;
                    #endregion
                }
                finally
                {
                    // Runs after every attempt, including failed ones, so each new attempt makes a
                    // fresh backup copy unless copying it back failed, and automatic ids are always
                    // turned back on.
                    try
                    {
                        if (!keepZero)
                            File.Delete(Environment.CurrentDirectory + "\\V5.db.zero");
                    }
                    catch (Exception exa)
                    {

                    }
                    OrmPlanar2.AutoIdEnable = true;
                }
            }


            // Only reachable after five failed attempts, because every success returns from inside
            // the loop; the caller then sees the last attempt's failure.
            if (ex != null)
            {
                throw ex;
            }
        }
        #endregion

        #region SolutionCfg

        /// <summary>
        /// Returns every stored row for the solution, including any duplicate keys that
        /// SetSolutionCfgs has not yet pruned.
        /// </summary>
        public IList<EnVCSolutionCfg> GetSolutionCfgs(EnVCSolution solution)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solution.AutoId));

            return ThisModule.DbHelper.Query<EnVCSolutionCfg>(where);
        }

        /// <summary>
        /// Merges values into the stored configuration by Key. Stored duplicates are pruned,
        /// changed values are updated in place and unknown keys are inserted as new rows. Stored
        /// keys absent from values are left as they are, and the result is always true.
        /// </summary>
        public KeyText<bool> SetSolutionCfgs(EnVCSolution solution, IList<EnVCSolutionCfg> values)
        {
            WhereList where = new WhereList();
            where.Add(new WhereNodeInt("SolutionId", solution.AutoId));

            var oldCfgs = ThisModule.DbHelper.Query<EnVCSolutionCfg>(where);
            var cfgs = new SortedDictionary<string, EnVCSolutionCfg>();

            //重复的键只保留第一项
            foreach (var item in oldCfgs)
            {
                // Surplus rows for a repeated key are deleted at once through DbHelper, while the
                // later writes in this method go through Business. Example: stored rows A(1), A(2)
                // and B, with values holding A with a new StringValue plus C, give A(2) deleted,
                // A(1) updated, B untouched and C inserted.
                if (cfgs.ContainsKey(item.Key))
                    ThisModule.DbHelper.Delete<EnVCSolutionCfg>(item);
                else
                    cfgs.Add(item.Key, item);
            }

            foreach (var item in values)
            {
                if (cfgs.ContainsKey(item.Key))
                {
                    var cfg = cfgs[item.Key];
                    // Only Int32Value and StringValue are compared, so a row whose two values
                    // already match is neither written nor given a new mTime.
                    if (cfg.Int32Value != item.Int32Value || cfg.StringValue != item.StringValue)
                    {
                        cfg.Int32Value = item.Int32Value;
                        cfg.StringValue = item.StringValue;
                        cfg.mTime = TimeHelper.GetTime();
                        ThisModule.Business.Update<EnVCSolutionCfg>(cfg);
                    }
                }
                else
                {
                    // AutoId is reset to 0 and SolutionId forced to this solution, so an item
                    // taken from another solution is inserted as a new row here. Keys inserted
                    // here are not added to cfgs, so two new items sharing a key are both
                    // inserted.
                    item.AutoId = 0;
                    item.SolutionId = solution.AutoId;
                    item.cTime = TimeHelper.GetTime();
                    ThisModule.Business.Insert<EnVCSolutionCfg>(item);
                }
            }

            return new KeyText<bool>(true);
        }

        #endregion
    }
}
