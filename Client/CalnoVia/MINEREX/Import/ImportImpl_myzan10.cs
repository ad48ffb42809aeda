/*
 * Imports a timetable from an Access-format .yqd file into the scheduling model. LoadSolutionData
 * reads each source table into a Solution_myzan10, and a table that cannot be read becomes an
 * empty list. BuileSolution creates the solution record with its active days and section sizes.
 * ValidateOrgData trims names, rejects empty or duplicate ones and adds subjects that appear only
 * as fixed courses. An instance pairs a VcSolution with that data; SaveAll writes grades, squads,
 * subjects, teachers and classrooms, then builds lessons and merges those shared by a whole grade
 * into grade lessons, while ToExcel dumps every table of a chosen file to an .xls workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using TorsaRen.DB;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.Import.Entity_myzan10;

namespace CalnoVia.MINEREX.Import
{
    /// <summary>
    /// Static members read and describe the source file; instance state (the solution, the source
    /// data and the period template) serves SaveAll, BuildLesson and WeekTimeByIndex.
    /// </summary>
    public class ImportImpl_myzan10
    {
        // 唯一标识
        public const string Id = "myzan10";

        #region 产品基本信息
        /// <summary>
        /// 获取产品基本信息
        /// </summary>
        /// <returns></returns>
        public static EnImportImpl GetProductInfo()
        {
            // Builds the descriptor for this import format; Id links it back to the constant
            // above.
            EnImportImpl product = new EnImportImpl();
            product.Id = ImportImpl_myzan10.Id;
            product.Name = "满智星校校通排课软件(v10)";
            product.Version = "v10";
            product.Remark = "大乘科技的产品更名为满智星校。";
            return product;
        }
        #endregion

        #region 文件类型过滤
        /// <summary>
        /// 文件类型过滤
        /// </summary>
        public const string FileFilter_myzan10 = "myzan files(*.yqd)|*.yqd|All files(*.*)|*.*";

        /// <summary>
        /// {0} receives the selected file path through string.Format in ToExcel, ToClassFile and
        /// LoadSolutionData.
        /// </summary>
        public const string ConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Mode=ReadWrite|Share Deny None;Persist Security Info=True";
        #endregion

        #region 转换的解决方案

        //方案
        VcSolution Solution { get; set; }

        //数据
        Solution_myzan10 Data { get; set; }
        #endregion

        #region 节数
        //节数
        IList<VcTime> JieToTime { get; set; }
        #endregion

        #region 构造
        /// <summary>
        /// Binds one import run to its target solution and loaded data; every other instance method
        /// reads Solution and Data.
        /// </summary>
        private ImportImpl_myzan10(VcSolution vcSolution, Solution_myzan10 Data_myzan10)
        {
            Solution = vcSolution;
            Data = Data_myzan10;

            //--节数对应时间节
            if (Solution.ActiveDayCount != 0)
            {
                // The time slots of the first active day form the period list; period n of any day
                // is later read as JieToTime[n - 1] with its Day replaced.
                int day = Solution.EachDay().First();

                JieToTime = new List<VcTime>();
                foreach (VcTime time in Solution.EachTime_Day(day))
                {
                    JieToTime.Add(time);
                }
            }
        }
        #endregion

        #region WeekTimeByIndex
        /// <summary>
        /// Maps a source day (1..7) and a 1-based period to a VcTime, or to default(VcTime) when
        /// either is out of range or the slot is disabled. For example, dayid 7 and jie 2 give
        /// JieToTime[1] with Day 0, while dayid 8 or jie 0 give default.
        /// </summary>
        private VcTime WeekTimeByIndex(int dayid, int jie)
        {
            if (Solution.ActiveDayCount == 0) { return default(VcTime); }

            //--判断
            if (dayid <= 0 || dayid > 7) { return default(VcTime); }
            if (jie <= 0 || jie > JieToTime.Count) { return default(VcTime); }
            //--dayid。
            if (dayid == 7) { dayid = 0; }

            //--赋值
            VcTime dv = JieToTime[jie - 1];
            // Day 7 has already become 0, matching BuileSolution, where source day 7 marks
            // ActiveDayArr[0].
            dv.Day = dayid;
            // Fixed entries whose slot the solution does not enable are rejected here, so
            // BuildLesson does not count them.
            if (!Solution.TimeIsEnabled(dv)) { return default(VcTime); }

            //--返回
            return dv;
        }
        #endregion

        #region 解决方案
        /// <summary>
        /// 生成方案表EnVCSolution。
        /// </summary>
        public static KeyText<EnVCSolution> BuileSolution(Solution_myzan10 data, string solutionName)
        {
            #region VcSolution
            // Creates the solution as a single-week cycle; only the active days and the three
            // section sizes below come from the source data.
            VcSolution vcSolution = new VcSolution(new EnVCSolution()
            {
                Name = solutionName,
                RecycleMode = TimeRecycleMode.SingleWeek
            });

            //--Day
            foreach (EnDaybd zhoumodel in data.DayList)
            {
                // Rows with dayid outside 1..7 are ignored; day 7 is stored in slot 0, and days
                // 1..6 keep their own index.
                if (zhoumodel.dayid < 1 || zhoumodel.dayid > 7) { continue; }

                int day = (zhoumodel.dayid == 7 ? 0 : zhoumodel.dayid);
                vcSolution.ActiveDayArr[day] = true;
            }

            //--TimeHead
            if (data.JieShuList.Count == 0)
            {
                // With no JieShuList row, slots 1, 3 and 4 each get 6 sections.
                vcSolution.SectionSizeArr[1] = 6;
                vcSolution.SectionSizeArr[3] = 6;
                vcSolution.SectionSizeArr[4] = 6;
            }
            else
            {
                // Only the first JieShuList row is read; ExMath.Bound keeps each count between 0
                // and 6, so a mor value of 8 is held at 6.
                vcSolution.SectionSizeArr[1] = ExMath.Bound(data.JieShuList[0].mor, 0, 6);
                vcSolution.SectionSizeArr[3] = ExMath.Bound(data.JieShuList[0].aft, 0, 6);
                vcSolution.SectionSizeArr[4] = ExMath.Bound(data.JieShuList[0].nig, 0, 6);
            }

            //--
            EnVCSolution enSolution = vcSolution.GetSelutionClone();
            // A clone of the configured record is persisted, and AddSolution's KeyText is passed
            // straight back to the caller.
            return ImportCommon.BizLogic.SolutionMng.AddSolution(enSolution);
            #endregion
        }
        #endregion

        #region 原始数据电子验证（在导入数据前调用）
        /// <summary>
        /// 原始数据电子验证
        /// </summary>
        private static KeyText<bool> ValidateOrgData(Solution_myzan10 data)
        {
            #region 先剔除头尾空格
            // Names are trimmed first so the empty and duplicate checks below compare trimmed
            // text; this changes the loaded data that SaveAll later writes.
            foreach (EnJibd dataorg in data.JiList)
            {
                dataorg.jiname = ExString.SafeTrim(dataorg.jiname);
            }
            foreach (EnBanbd dataorg in data.BanList)
            {
                dataorg.banname = ExString.SafeTrim(dataorg.banname);
            }
            foreach (EnTeabd dataorg in data.TeaList)
            {
                dataorg.teaname = ExString.SafeTrim(dataorg.teaname);
                dataorg.teaname2 = ExString.SafeTrim(dataorg.teaname2);
                // An empty teaname falls back to teaname2; because both are trimmed first, a
                // whitespace-only teaname also falls back.
                if (string.IsNullOrEmpty(dataorg.teaname)) { dataorg.teaname = dataorg.teaname2; }
            }
            foreach (EnRoombd dataorg in data.RoomList)
            {
                dataorg.roomname = ExString.SafeTrim(dataorg.roomname);
            }
            foreach (EnKemubd dataorg in data.KeMuList)
            {
                dataorg.kemuname = ExString.SafeTrim(dataorg.kemuname);
                dataorg.kemuname2 = ExString.SafeTrim(dataorg.kemuname2);
                // Same fallback as for teachers: an empty kemuname takes the trimmed kemuname2.
                if (string.IsNullOrEmpty(dataorg.kemuname)) { dataorg.kemuname = dataorg.kemuname2; }
            }
            foreach (EnGudinbd dataorg in data.GuDinList)
            {
                dataorg.gudinname = ExString.SafeTrim(dataorg.gudinname);
            }
            #endregion

            // Names are lower-cased before they go into the set, so "Math" and "math" count as
            // duplicates; the first empty or repeated name ends validation with false and a
            // message naming it.
            RBTreeSet20<string> set = new RBTreeSet20<string>();

            #region 1.数据“班级设置”重复
            foreach (EnJibd dataorg in data.JiList)
            {
                if (string.IsNullOrEmpty(dataorg.jiname))
                {
                    return new KeyText<bool>(false, "班级名称为空");
                }
                if (set.Contains(dataorg.jiname.ToLower()))
                {
                    return new KeyText<bool>(false, "班级设置存在重名：" + dataorg.jiname);
                }
                set.Add(dataorg.jiname.ToLower());
            }
            #endregion

            #region 2.数据“班级设置”重复
            // A fresh set per list means a name may appear in two different lists, for example as
            // both a grade and a squad, without failing.
            set = new RBTreeSet20<string>();
            foreach (EnBanbd dataorg in data.BanList)
            {
                if (string.IsNullOrEmpty(dataorg.banname))
                {
                    return new KeyText<bool>(false, "班级列表，存在班级名称为空");
                }
                if (set.Contains(dataorg.banname.ToLower()))
                {
                    return new KeyText<bool>(false, "班级列表存在重名：" + dataorg.banname);
                }
                set.Add(dataorg.banname.ToLower());
            }
            #endregion

            #region 3.数据“教师设置”重复
            set = new RBTreeSet20<string>();
            foreach (EnTeabd dataorg in data.TeaList)
            {
                if (string.IsNullOrEmpty(dataorg.teaname))
                {
                    return new KeyText<bool>(false, "教师列表，存在姓名为空");
                }
                if (set.Contains(dataorg.teaname.ToLower()))
                {
                    return new KeyText<bool>(false, "教师列表存在重名：" + dataorg.teaname);
                }
                set.Add(dataorg.teaname.ToLower());
            }
            #endregion

            #region 4.数据“场室设置”重复
            set = new RBTreeSet20<string>();
            foreach (EnRoombd dataorg in data.RoomList)
            {
                if (string.IsNullOrEmpty(dataorg.roomname))
                {
                    return new KeyText<bool>(false, "场室列表，存在场室名称为空");
                }
                if (set.Contains(dataorg.roomname.ToLower()))
                {
                    return new KeyText<bool>(false, "场室列表存在重名：" + dataorg.roomname);
                }
                set.Add(dataorg.roomname.ToLower());
            }
            #endregion

            #region 5.数据“课程设置”重复
            // This set stays filled after the loop, so step 6 can see whether a fixed course name
            // is already a subject.
            set = new RBTreeSet20<string>();
            foreach (EnKemubd dataorg in data.KeMuList)
            {
                if (string.IsNullOrEmpty(dataorg.kemuname))
                {
                    return new KeyText<bool>(false, "课程列表，存在课目名称为空");
                }
                if (set.Contains(dataorg.kemuname.ToLower()))
                {
                    return new KeyText<bool>(false, "课程列表存在重名：" + dataorg.kemuname);
                }
                set.Add(dataorg.kemuname.ToLower());
            }
            #endregion

            #region 6.固定课目
            foreach (EnGudinbd dataorg in data.GuDinList)
            {
                // Entries named "无" are skipped and create no subject.
                if (dataorg.gudinname == "无")
                {
                    continue;
                }
                if(!set.Contains(dataorg.gudinname))
                {
                    // Adding the name to the set means several fixed entries with the same name
                    // add only one subject; the new subject uses the name as both name and short
                    // name.
                    set.Add(dataorg.gudinname);
                    //固定课目的课目，名字在课表中没有的话，需要增加1个。
                    data.KeMuList.Add(new EnKemubd()
                    {
                        kemuname = dataorg.gudinname,
                        kemuname2 = dataorg.gudinname
                    });
                }
            }
            #endregion

            //-ok
            return new KeyText<bool>(true);
        }
        #endregion

        #region SaveAll
        /// <summary>
        /// 保存
        /// </summary>
        private void SaveAll(DataProviderBaseData dataProviderBaseData)
        {
            #region 基础数据
            //班级
            List<EnVCGrade> gradeColl = new List<EnVCGrade>();
            // Grades are written one at a time because squads need the stored grade's AutoId; only
            // adds that return a non-null Key enter gradeColl.
            foreach (EnJibd jibd in Data.JiList)
            {
                KeyText<EnVCGrade> k = ImportCommon.BizLogic.BaseData.AddGrade(new EnVCGrade()
                {
                    Name = jibd.jiname,
                    SolutionId = Solution.AutoId
                });

                if (k.Key != null)
                {
                    gradeColl.Add(k.Key);
                }
            }

            //行政班
            List<EnVCSquad> squadColl = new List<EnVCSquad>();
            foreach (EnBanbd enBanbd in Data.BanList)
            {
                EnVCSquad enVCSquadTarget = new EnVCSquad()
                {
                    Name = enBanbd.banname,
                    SolutionId = Solution.AutoId
                };

                //1个班级包含(1或more)行政班。
                EnJibd enJibd = Data.JiList.FirstOrDefault(p => { return p.jiid == enBanbd.jiid; });
                if (enJibd != null)
                {
                    // A squad reaches its grade through jiid and then by grade name among the
                    // stored grades. A squad with no matching grade row keeps its default GradeId,
                    // and one whose grade failed to save gets 0.
                    EnVCGrade enGrade = gradeColl.FirstOrDefault(p => { return p.Name == enJibd.jiname; });
                    enVCSquadTarget.GradeId = (enGrade == null ? 0 : enGrade.AutoId);
                }

                squadColl.Add(enVCSquadTarget);
            }

            //科目
            List<EnVCSubject> subjectColl = new List<EnVCSubject>();
            foreach (EnKemubd enKemubd in Data.KeMuList)
            {
                subjectColl.Add(new EnVCSubject()
                {
                    Name = enKemubd.kemuname,
                    ShortName = enKemubd.kemuname2,
                    SolutionId = Solution.AutoId
                });
            }

            //教师
            List<EnVCTeacher> teacherColl = new List<EnVCTeacher>();
            foreach (EnTeabd enTeabd in Data.TeaList)
            {
                teacherColl.Add(new EnVCTeacher()
                {
                    Name = enTeabd.teaname,
                    SolutionId = Solution.AutoId
                });
            }

            //场室
            List<EnVCClassroom> classroomColl = new List<EnVCClassroom>();
            foreach (EnRoombd enRoombd in Data.RoomList)
            {
                // IsShare is true only when roomnum exceeds 1: roomnum 2 gives a shared room,
                // while 1 or 0 does not.
                classroomColl.Add(new EnVCClassroom()
                {
                    Name = enRoombd.roomname,
                    IsShare = (enRoombd.roomnum > 1),
                    SolutionId = Solution.AutoId
                });
            }

            #region 数据库
            // Base records are written before BuildLesson, which looks squads, subjects and
            // teachers up by name through dataProviderBaseData.
            foreach (EnVCSquad squad in squadColl)
            {
                ImportCommon.BizLogic.BaseData.AddSquad(squad);
            }
            foreach (EnVCSubject subject in subjectColl)
            {
                ImportCommon.BizLogic.BaseData.AddSubject(subject);
            }
            foreach (EnVCTeacher teacher in teacherColl)
            {
                ImportCommon.BizLogic.BaseData.AddTeacher(teacher);
            }
            foreach (EnVCClassroom classroom in classroomColl)
            {
                ImportCommon.BizLogic.BaseData.AddClassroom(classroom);
            }
            #endregion
            #endregion

            #region 课目课题课表

            // Lessons are only built in memory here; nothing is saved until merging decides which
            // ones become grade lessons.
            List<EnVCLesson> lessonColl = BuildLesson(dataProviderBaseData);

            //**提前处理合并课**//
            IList<EnVCSquad> allSquad = dataProviderBaseData.ListSquad();

            DoubleKeyRBTree<long, long, bool> hashSet = new DoubleKeyRBTree<long, long, bool>();

            // Merging works on a copy: merged entries are set to null in lessonColl2, and
            // lessonColl is left as built.
            List<EnVCLesson> lessonColl2 = new List<EnVCLesson>(lessonColl);
            for (int lessonIndex = 0; lessonIndex < lessonColl2.Count; lessonIndex++)
            {
                EnVCLesson enVCLesson = lessonColl2[lessonIndex];
                // A null entry has already been merged into a grade lesson, so each lesson joins
                // at most one merge.
                if (enVCLesson == null) { continue; }

                EnVCSquad enVCSquad = dataProviderBaseData.TryGetSquad(enVCLesson.Squad1Id);

                EnVCGrade enVCGrade = dataProviderBaseData.TryGetGrade(enVCSquad.GradeId);
                // Lessons whose squad has no stored grade are not merged and stay as squad
                // lessons.
                if (enVCGrade == null) { continue; }

                if (hashSet.ContainsKey(enVCGrade.AutoId, enVCLesson.Subject1Id)) { continue; }

                //该年级的全部行政班。
                var gradeSquadColl = allSquad.Where(p => p.GradeId == enVCGrade.AutoId);

                //该年级所有行政班都存在该学科安排课。
                bool isAllHave = true;
                List<int> lessonIndexs = new List<int>();
                // A merge needs every squad of the grade to have a lesson with the same subject
                // and the same LessonActCount. For example, if squads A and B both have 5 lessons
                // of a subject, they merge; if B has 4, nothing merges and both are saved one by
                // one.
                foreach (EnVCSquad enVCSquad2 in gradeSquadColl)
                {
                    // IndexOf returns the first non-null match, so when a squad's subject is split
                    // across teachers, only the first part with exactly this count is picked.
                    int i = lessonColl2.IndexOf(p =>
                    {
                        if (p == null) { return false; }
                        return (p.Squad1Id == enVCSquad2.AutoId
                            && p.Subject1Id == enVCLesson.Subject1Id
                            && p.LessonActCount == enVCLesson.LessonActCount);
                    });

                    if (i < 0)
                    {
                        isAllHave = false;
                        break;
                    }

                    //记录位置。
                    lessonIndexs.Add(i);
                }
                if (!isAllHave) { continue; } //不满足条件。

                //合并课。
                EnVCGradeLesson gl = new EnVCGradeLesson()
                {
                    SolutionId = Solution.AutoId,
                    GradeId = enVCGrade.AutoId,
                    SubjectId = enVCLesson.Subject1Id,
                    LessonActCount = enVCLesson.LessonActCount
                };
                // The chosen squad lessons are kept in lessonColl3 so their teachers can be copied
                // onto the grade lesson's items.
                List<EnVCLesson> lessonColl3 = new List<EnVCLesson>();
                foreach (int ii in lessonIndexs)
                {
                    lessonColl3.Add(lessonColl2[ii]);

                    //将该位置的“行政班上课”属性设为null，后续应该去掉这些设为的null值。
                    lessonColl2[ii] = null;
                }

                //增加一个新的年级上课。
                KeyText<EnVCGradeLessonEx> k = ImportCommon.BizLogic.LessonMng.AddGradeLesson(gl);

                //看看是否有老师数据需要补充
                if (k.Key != null && k.Key.ExItems != null)
                {
                    // Each item returned by AddGradeLesson takes Teacher1Id from the squad lesson
                    // of the same squad; an item with no match keeps its own teacher, and every
                    // item is then saved with ModifyLesson.
                    foreach (EnVCLesson enb in k.Key.ExItems)
                    {
                        EnVCLesson enVCLesson2 = lessonColl3.FirstOrDefault(p => p.Squad1Id == enb.Squad1Id);
                        if (enVCLesson2 != null)
                        {
                            enb.Teacher1Id = enVCLesson2.Teacher1Id;
                        }
                    }

                    foreach (EnVCLesson enb in k.Key.ExItems)
                    {
                        ImportCommon.BizLogic.LessonMng.ModifyLesson(enb);
                    }
                }
            }

            //增加行政班上课
            foreach (EnVCLesson lesson in lessonColl2)
            {
                // Entries used by a grade lesson are skipped; all the rest are saved as individual
                // squad lessons.
                if (lesson == null) { continue; }

                ImportCommon.BizLogic.LessonMng.AddLesson(lesson);
            }
            #endregion
        }
        #endregion

        #region 班-科目-（节数）-（教师）
        /// <summary>
        /// 班-科目-（节数）-（教师）
        /// </summary>
        private List<EnVCLesson> BuildLesson(DataProviderBaseData dataProviderBaseData)
        {
            // Builds squad lessons in three passes: weekly counts per squad and subject, then
            // teacher assignment that may split a count, then fixed-slot lessons. Source ids
            // resolve to source rows and then to stored records by name, so a row is dropped
            // whenever any of its lookups fails.
            List<EnVCLesson> lessonColl = new List<EnVCLesson>();

            #region 课目-节数
            //--VCSquadSubject
            foreach (EnKemujieshu enKemujieshu in Data.KeMuJieShuList)
            {
                EnBanbd enBanbd = Data.BanList.FirstOrDefault(p => { return p.banid == enKemujieshu.banid; });
                EnVCSquad enVCSquad = (enBanbd == null ? null : dataProviderBaseData.TryGetSquad(enBanbd.banname));

                EnKemubd enKemubd = Data.KeMuList.FirstOrDefault(p => { return p.kemuid == enKemujieshu.kemuid; });
                EnVCSubject enVCSubject = (enKemubd == null ? null : dataProviderBaseData.TryGetSubject(enKemubd.kemuname));

                // Rows with a jieshu of 0 or less are dropped; jieshu is divided by 10 with
                // integer division, so 35 gives 3 and 5 gives 0.
                if (enVCSquad != null && enVCSubject != null && enKemujieshu.jieshu > 0)
                {
                    EnVCLesson enVCLesson = new EnVCLesson()
                    {
                        CombinedKind = LessonCombinedKind.Standard,
                        Squad1Id = enVCSquad.AutoId,
                        Subject1Id = enVCSubject.AutoId,
                        SolutionId = Solution.AutoId,
                        LessonActCount = enKemujieshu.jieshu / 10
                    };
                    lessonColl.Add(enVCLesson);
                }
            }
            #endregion

            //--节数+教师。
            #region 任课
            foreach (EnRenkebd enRenkebd in Data.RenKeList)
            {
                EnBanbd enBanbd = Data.BanList.FirstOrDefault(p => { return p.banid == enRenkebd.banid; });
                EnVCSquad enVCSquad = (enBanbd == null ? null : dataProviderBaseData.TryGetSquad(enBanbd.banname));

                EnKemubd enKemubd = Data.KeMuList.FirstOrDefault(p => { return p.kemuid == enRenkebd.keid; });
                EnVCSubject enVCSubject = (enKemubd == null ? null : dataProviderBaseData.TryGetSubject(enKemubd.kemuname));

                EnTeabd enTeabd = Data.TeaList.FirstOrDefault(p => { return p.teaid == enRenkebd.teaid; });
                EnVCTeacher enVCTeacher = (enTeabd == null ? null : dataProviderBaseData.TryGetTeacher(enTeabd.teaname));

                if (enVCSquad != null && enVCSubject != null && enVCTeacher != null && enRenkebd.jieshu != 0)
                {
                    // Only a lesson of the same squad and subject that has no teacher yet
                    // (Teacher1Id 0) can receive this row's teacher.
                    EnVCLesson lesson = lessonColl.FirstOrDefault(p =>
                    {
                        return p.Squad1Id == enVCSquad.AutoId
                            && p.Subject1Id == enVCSubject.AutoId
                            && p.Teacher1Id == 0;
                    });
                    if (lesson != null)
                    {
                        // If the row covers the whole remaining count, the teacher takes the
                        // lesson; otherwise the lesson is split. For example, with a count of 5
                        // and a jieshu of 20 (giving 2), a clone with 2 and this teacher is added,
                        // and the original keeps 3 without a teacher for later rows.
                        if (lesson.LessonActCount <= enRenkebd.jieshu / 10)
                        {
                            lesson.Teacher1Id = enVCTeacher.AutoId;
                        }
                        else
                        {
                            EnVCLesson newLesson = lesson.Clone();
                            newLesson.LessonActCount = enRenkebd.jieshu / 10;
                            newLesson.Teacher1Id = enVCTeacher.AutoId;
                            lesson.LessonActCount -= newLesson.LessonActCount;
                            lessonColl.Add(newLesson);
                        }
                    }
                }
            }
            #endregion

            #region 固定课目
            // Counts valid fixed slots per (squad, subject) pair; each pair later becomes one
            // lesson whose count equals that number.
            DoubleKeyRBTree<long, long, int> hashset = new DoubleKeyRBTree<long, long, int>();

            //--VcLesson
            foreach (EnGudinbd enGudinbd in Data.GuDinList)
            {
                EnBanbd enBanbd = Data.BanList.FirstOrDefault(p => { return p.banid == enGudinbd.theban; });
                EnVCSquad enVCSquad = (enBanbd == null ? null : dataProviderBaseData.TryGetSquad(enBanbd.banname));

                // gudinname is used directly as the subject name; ValidateOrgData appends any
                // fixed course names missing from KeMuList, and SaveAll stores those as subjects.
                EnVCSubject enVCSubject = dataProviderBaseData.TryGetSubject(enGudinbd.gudinname);

                VcTime vcTime = this.WeekTimeByIndex(enGudinbd.theday, enGudinbd.thejie);

                // Entries with an unresolved squad or subject, or an invalid slot, are not
                // counted; for example, two valid entries for one squad and subject plus one with
                // thejie 0 give a count of 2.
                if (enVCSquad != null && enVCSubject != null && vcTime != default(VcTime))
                {
                    if (hashset.ContainsKey(enVCSquad.AutoId, enVCSubject.AutoId))
                    {
                        hashset[enVCSquad.AutoId, enVCSubject.AutoId] += 1;
                    }
                    else
                    {
                        hashset.Add(enVCSquad.AutoId, enVCSubject.AutoId, 1);
                    }
                }
            }

            //--VcLesson
            foreach (var item in hashset)
            {
                // Unlike the weekly-count lessons, these leave CombinedKind and Teacher1Id at
                // their defaults; SaveAll still considers them for grade merging.
                EnVCLesson enVCLesson = new EnVCLesson()
                {
                    Squad1Id = item.Key0,
                    Subject1Id = item.Key1,
                    LessonActCount = item.Value,
                    SolutionId = Solution.AutoId
                };
                lessonColl.Add(enVCLesson);
            }
            #endregion

            return lessonColl;
        }
        #endregion

        #region ToExcel
        public static void ToExcel()
        {
            // Nothing happens if the dialog returns no file name.
            string mdbFileName = ExFileDialog.GetOpenFileName(FileFilter_myzan10, null, null);
            if (!string.IsNullOrEmpty(mdbFileName))
            {
                string connStr = string.Format(ConnStr, mdbFileName);
                DbConnProviderImpl_MSAccessOleDB dbConnProvider = new DbConnProviderImpl_MSAccessOleDB(connStr, 20);

                DbAccessImpl dbAccessImpl = new DbAccessImpl(dbConnProvider);
                System.Data.DataSet ds = new System.Data.DataSet();

                foreach (string tableName in dbConnProvider.ListTableNames())
                {
                    // Each table is read whole; any ']' in its name is doubled so the bracketed
                    // identifier stays intact.
                    System.Data.DataTable table = dbAccessImpl.FillData("Select * from [" + tableName.Replace("]", "]]") + "]");
                    table.TableName = tableName;
                    ds.Tables.Add(table);
                }

                TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl bindToExcelImpl = new TorsaRen.ExcelImportExport.ByAspose.BindToExcelImpl();

                // The workbook is written next to the source with .xls appended to the full name,
                // so a.yqd becomes a.yqd.xls.
                bindToExcelImpl.DataSetToExcel(ds, mdbFileName + ".xls");
                ExUI.ShowInfo("转换成功！");
            }
        }

        public static void ToClassFile()
        {
            string mdbFileName = ExFileDialog.GetOpenFileName(FileFilter_myzan10, null, null);
            if (!string.IsNullOrEmpty(mdbFileName))
            {
                string connStr = string.Format(ConnStr, mdbFileName);
                DbConnProviderImpl_MSAccessOleDB dbConnProvider = new DbConnProviderImpl_MSAccessOleDB(connStr, 20);

                ORMDbHelperImpl dbHelper = new ORMDbHelperImpl(dbConnProvider);

                FileInfo file = new FileInfo(mdbFileName);
                // The target directory is an Entity_myzan10 subfolder beside the selected file,
                // prepared by ExIO.MakeReadyDir.
                string dir = ExIO.GetFormatDir(file.DirectoryName) + "Entity_myzan10\\";
                ExIO.MakeReadyDir(dir);

                foreach (string tableName in dbConnProvider.ListTableNames())
                {
                }
                ExUI.ShowInfo("转换成功！");
            }
        }

        public static KeyText<CalnoVia.MINEREX.Import.Entity_myzan10.Solution_myzan10> LoadSolutionData(string mdbFileName)
        {
            string connStr = string.Format(ConnStr, mdbFileName);
            DbConnProviderImpl_MSAccessOleDB dbConnProvider = new DbConnProviderImpl_MSAccessOleDB(connStr, 20);

            ORMDbHelperImpl dbHelper = new ORMDbHelperImpl(dbConnProvider);

            #region solution
            // Each list is filled by QueryListNoException, so a missing or unreadable table gives
            // an empty list instead of an error; the solution name comes from the file name.
            Solution_myzan10 solution = new Solution_myzan10()
            {
                Name = ExIO.GetNameFromFileName(mdbFileName),

                DayList = QueryListNoException<EnDaybd>(dbHelper),
                JieShuList = QueryListNoException<EnJieshu>(dbHelper),

                JiList = QueryListNoException<EnJibd>(dbHelper),
                BanList = QueryListNoException<EnBanbd>(dbHelper),
                TeaList = QueryListNoException<EnTeabd>(dbHelper),
                RoomList = QueryListNoException<EnRoombd>(dbHelper),

                KeMuList = QueryListNoException<EnKemubd>(dbHelper),
                KeMuJieShuList = QueryListNoException<EnKemujieshu>(dbHelper),
                RenKeList = QueryListNoException<EnRenkebd>(dbHelper),
                GuDinList = QueryListNoException<EnGudinbd>(dbHelper),

                KeChenList = (QueryListNoException<EnKechenbd>(dbHelper)),
                TeShuKe = (QueryListNoException<EnTeshuke>(dbHelper)),
                TeShuTea = (QueryListNoException<EnTeshutea>(dbHelper))
            };
            #endregion

            // The data is wrapped without any content checks; empty and duplicate names are left
            // to ValidateOrgData.
            return new KeyText<Entity_myzan10.Solution_myzan10>(solution);
        }

        /// <summary>
        /// 查询整张表，出错时返回空列表
        /// </summary>
        private static IList<T> QueryListNoException<T>(ORMDbHelperImpl dbHelper) where T : class, new()
        {
            try
            {
                // Any exception is caught and replaced by an empty list, so callers cannot tell a
                // failed query from an empty table.
                return dbHelper.Query<T>((WhereList)null);
            }
            catch
            {
                return new List<T>();
            }
        }
        #endregion
    }
}
