/*
 * Copies a scheduling solution into a new saved solution, together with the rows of many types
 * that belong to it, and points each copied reference at the matching copy. CloneSolution first
 * saves the solution row and its config rows. It then runs CloneBaseMsg, CloneLesonActs,
 * CloneRules and CloneExams in that order, and each of them queries rows by the old SolutionId.
 * All of them share the Maps dictionary, which is filled as rows are inserted and read back
 * through GetTeacherId, so a group can only resolve references to groups cloned before it. Rows
 * whose required references resolve to 0 are dropped, and pending edits from an optional
 * DtScheduleTransient are folded into the copied locks and act times.
 */
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using System.Collections.Generic;

using CalnoVia.MINEREX.Model;
using Data;
using Newtonsoft.Json;
using Data.Rule;
using Data.Exam;

namespace Action
{
    /// <summary>
    /// This class copies one solution and all its dependent rows into a new saved solution,
    /// rewriting each reference through Maps.
    /// </summary>
    public class SolutionCloner
    {
        /// <summary>
        /// Set once by the constructor and read through DbHelper for every query, insert and update
        /// the clone makes. The cloner keeps no other database state of its own.
        /// </summary>
        ORMDbHelperImpl dbHelper;
        /// <summary>
        /// ORM数据库访问助手
        /// </summary>
        private ORMDbHelperImpl DbHelper
        {
            get { return dbHelper; }
        }

        /// <summary>
        /// 新旧对象的映射关系 旧=>新
        /// </summary>
        IDictionary<EntityIdf, long> Maps { get; set; }

        /// <summary>
        /// 构造方案克隆器
        /// </summary>
        public SolutionCloner(ORMDbHelperImpl dbHelper)
        {
            // The helper is used for every query and insert in the clone.
            this.dbHelper = dbHelper;
        }

        /// <summary>
        /// 克隆排课方案（排课过程必须克隆）
        /// </summary>
        /// <param name="oldSolution">原始方案</param>
        /// <param name="newName">新方案名称</param>
        /// <returns>克隆并已经保存数据的新方案</returns>
        public TorsaRen.Extend.KeyText<EnVCSolution> CloneSolution(EnVCSolution oldSolution, string newName, DtScheduleTransient transient)
        {
            // Maps is rebuilt on every call, so one cloner can be reused for several clones. Keys
            // are sorted, so EntityIdf must be comparable. Add throws on a duplicate key, so each
            // old record may be mapped only once per clone.
            Maps = new SortedDictionary<CalnoVia.MINEREX.Model.EntityIdf, long>();
            //克隆原始方案，添加到数据库（仅添加）
            EnVCSolution newSolution = oldSolution.Clone();
            // The copy keeps whatever Clone carried over except the fields reset below. Nothing
            // here checks the new name against existing solutions, so two solutions can end up
            // with the same name.
            newSolution.Name = newName;
            // The creation time is the local clock at the moment of cloning, not the source
            // solution's value.
            newSolution.TimeOfCreate = System.DateTime.Now;
            //上机时间置空
            newSolution.TimeOfLastOpen = new System.DateTime();
            // new DateTime() is DateTime.MinValue, the default value. With the line above, this
            // means the copy starts with no open or save times taken from the source.
            newSolution.TimeOfLastSave = new System.DateTime();
            //新建的应该放在最后序列
            newSolution.Sequence = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            // cTime comes from Data.TimeHelper, both here and on most copied rows below. Some row
            // types are added without a fresh cTime, for example areas, class times, public times
            // and all exam rows, so they keep whatever value the query returned.
            newSolution.cTime = Data.TimeHelper.GetTime();
            newSolution.IsOutSync = true;
            // Add returns a pair. Its Key reports success and its Value carries the message handed
            // back on failure. On success it has also filled newSolution.AutoId, which every
            // copied row below uses as its SolutionId and which keys the solution's own entry in
            // Maps.
            var threadHelper = DbHelper.Add(newSolution);
            // If the solution row cannot be saved, nothing else is copied. The caller gets a null
            // solution with the message.
            if (!threadHelper.Key)
                return new TorsaRen.Extend.KeyText<EnVCSolution>(null, threadHelper.Value);

            // Each clone method builds the same single-node filter: SolutionId equal to the old
            // solution's AutoId. Every filtered query below therefore returns only rows of the
            // source solution, never rows of the new one.
            WhereList whereList;
            whereList = new WhereList();
            whereList.Add(new WhereNodeInt(nameof(EnVCSolutionCfg.SolutionId), oldSolution.AutoId));
            //克隆参数
            IList<EnVCSolutionCfg> solutionCfgs = DbHelper.Query<EnVCSolutionCfg>(whereList);
            // Config rows only point at the solution, so they are not mapped.
            foreach(EnVCSolutionCfg item in solutionCfgs)
            {
                // Zeroing AutoId before Add is how every copy becomes a new row. The same object
                // that was just read is reused, so after Add it stands for the inserted copy, not
                // for the source row.
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
            }
            //映射必须缓存
            Maps.Add(new CalnoVia.MINEREX.Model.EntityIdf(oldSolution), newSolution.AutoId);
            //克隆基础数据（仅保存新的ID）
            CloneBaseMsg(oldSolution, newSolution);
            //克隆lessonact 时间地点
            CloneLesonActs(oldSolution, newSolution,transient);

            //克隆规则
            CloneRules(oldSolution, newSolution);

            //克隆考试
            CloneExams(oldSolution, newSolution);

            // On success, the returned solution is the saved copy with its new AutoId.
            return new TorsaRen.Extend.KeyText<EnVCSolution>(newSolution);
        }

        /// <summary>
        /// 克隆考试数据群
        /// </summary>
        private void CloneExams(EnVCSolution oldSolution, EnVCSolution newSolution)
        {
            // Runs last in CloneSolution, after CloneBaseMsg has mapped subjects, classes and
            // teachers. Inside, exams come first, then screenings, rooms and exam subjects that
            // point at them, and the act rows come at the end because they point at all of these.
            WhereList whereList;
            whereList = new WhereList();
            // ISlnEntity.SolutionId names the same column as the config filter. Every exam query
            // below reuses this one list, so each loop sees only the source solution's rows.
            whereList.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), oldSolution.AutoId));

            #region 考试数据部分

            //克隆考试信息
            foreach (EnVCExamination item in DbHelper.Query<EnVCExamination>(whereList))
            {
                // The old key must be captured before AutoId is zeroed, because the EntityIdf is
                // built from the record's current id.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                // Only AutoId and SolutionId change on an exam. It has no reference remapped here,
                // so every exam row read is saved and mapped.
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;

                // The next line reads item.AutoId as the new record id right after Add, so Add is
                // relied on to fill in the generated key.
                DbHelper.Add(item);
                // Each exam read is mapped. A later lookup of an exam id from this solution
                // therefore resolves, and only ids from outside it give 0.
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆筛选器
            foreach (EnVCExamScreening item in DbHelper.Query<EnVCExamScreening>(whereList))
            {
                // The same pattern is used as for exams: the key holds the old id because it is
                // built before AutoId is zeroed.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // A screening whose exam was not cloned is skipped. It then has no entry in Maps,
                // so anything pointing at it also drops out.
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                // For example, a screening of old exam 8, where exam 8 was copied as exam 31, gets
                // ExamId 31 and is saved. A screening whose ExamId is 0, or points at an exam not
                // in this solution, maps to 0 and is not saved.
                if (item.ExamId > 0)
                {
                    DbHelper.Add(item);
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }
            }

            //克隆考场
            foreach (EnVCExamRoom item in DbHelper.Query<EnVCExamRoom>(whereList))
            {
                // Rooms depend only on exams. They must still be mapped before the act loop at the
                // end resolves RoomId.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Exam rooms follow the same rule. They are dropped when their exam did not map.
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                if (item.ExamId > 0)
                {
                    DbHelper.Add(item);
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }
            }

            //克隆科目信息
            foreach (EnVCExamSubject item in DbHelper.Query<EnVCExamSubject>(whereList))
            {
                // Exam subjects depend on the exam and screening loops above, and on subjects and
                // classes from CloneBaseMsg, so this loop must stay after the screening loop.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
                // Subjects map to their own ids in CloneBaseMsg, so SubjectId keeps its value when
                // the subject exists. It becomes 0 only when the id is not among the subjects the
                // unfiltered query returned.
                item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
                item.SquadId = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.SquadId }));

                // An exam subject is saved only when all four references resolved. A missing
                // subject, class, screening or exam drops the row.
                if(item.ExamId>0 && item.ScreeningId>0 && item.SubjectId>0 && item.SquadId>0)
                {
                    DbHelper.Add(item);
                    // Only saved exam subjects enter Maps. An act row below that pointed at a
                    // dropped exam subject therefore gets ExamSubjectId 0.
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }                
            }

            //屏蔽考场
            foreach (EnVCScreeningBanTeacher item in DbHelper.Query<EnVCScreeningBanTeacher>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
                // Ban entries need both the exam and the screening to have been cloned.
                if (item.ExamId > 0 && item.ScreeningId > 0)
                {
                    DbHelper.Add(item);
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }
            }

            //克隆指定考场
            foreach (EnVCScreeningStaticTeacher item in DbHelper.Query<EnVCScreeningStaticTeacher>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
                // Fixed assignments need both the exam and the screening to have been cloned.
                if (item.ExamId > 0 && item.ScreeningId > 0)
                {
                    DbHelper.Add(item);
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }
            }

            //克隆考试教师特殊配置
            foreach (EnVCTeacherScreeningSpecialRule item in DbHelper.Query<EnVCTeacherScreeningSpecialRule>(whereList))
            {
                // Apart from AutoId and SolutionId, the rule row is saved with its fields exactly
                // as read. It is mapped so that its detail rows in the next loop can find the
                // copy.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆考试教师特殊配置详情
            foreach (EnVCTeacherScreeningSpecialRuleDetails item in DbHelper.Query<EnVCTeacherScreeningSpecialRuleDetails>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Detail rows are saved even when RuleId maps to 0.
                item.RuleId = GetTeacherId(new EntityIdf(new EnVCTeacherScreeningSpecialRule() { AutoId = item.RuleId }));
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            #endregion
            #region 考试排课数据群
            

            //克隆巡考考试方案
            foreach (EnVCExamSubjectAct item in DbHelper.Query<EnVCExamSubjectAct>(whereList))
            {
                // The old key is captured first. AutoId is zeroed only after all references are
                // remapped, which gives the same result because none of the lookups read the
                // item's AutoId.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.SolutionId = newSolution.AutoId;
                // ExamSubjectId is not among the checked fields, so an act whose exam subject was
                // dropped is still saved, with ExamSubjectId 0.
                item.ExamSubjectId = GetTeacherId(new EntityIdf(new EnVCExamSubject() { AutoId = item.ExamSubjectId }));
                item.ExamId = GetTeacherId(new EntityIdf(new EnVCExamination() { AutoId = item.ExamId }));
                item.ScreeningId = GetTeacherId(new EntityIdf(new EnVCExamScreening() { AutoId = item.ScreeningId }));
                item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
                item.SquadId = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.SquadId }));
                // RoomId resolves against the exam rooms cloned above. A room that was dropped, or
                // that was never set, gives 0 without stopping the save.
                item.RoomId = GetTeacherId(new EntityIdf(new EnVCExamRoom() { AutoId = item.RoomId }));
                // The seven teacher slots keep their values because teachers map to themselves. An
                // empty slot of 0 stays 0, and an unknown teacher id becomes 0, and neither blocks
                // the save.
                item.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                item.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                item.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                item.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                item.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                item.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                item.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
                item.AutoId = 0;
                // Same four-reference rule as for exam subjects. For example, ExamId 31,
                // ScreeningId 44 and SubjectId 5 with SquadId 0 drops the act, because its class
                // did not resolve.
                if (item.ExamId > 0 && item.ScreeningId > 0 && item.SubjectId > 0 && item.SquadId > 0)
                {
                    DbHelper.Add(item);
                    Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
                }
            }

            #endregion
        }

        /// <summary>
        /// 克隆各种规则
        /// </summary>
        private void CloneRules(EnVCSolution oldSolution, EnVCSolution newSolution)
        {

            // Runs after CloneLesonActs, so grade lessons, lessons and acts are already mapped
            // when relations and time rules look them up. Exam entities are cloned later, so any
            // reference to them made here resolves to 0.
            WhereList whereList;
            whereList = new WhereList();
            whereList.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), oldSolution.AutoId));
            //克隆同步规则
            foreach (EnVCGroupOfLsnSeries item in DbHelper.Query<EnVCGroupOfLsnSeries>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Both grade lesson ids come from CloneLesonActs. The series row is saved even
                // when either one resolves to 0.
                item.GradeLesson1Id = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLesson1Id }));
                item.GradeLesson2Id = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLesson2Id }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            List<long> Ids = new List<long>();
            //克隆无课规则
            foreach (EnVCGroupOfRule item in DbHelper.Query<EnVCGroupOfRule>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                Ids.Add(oldCalnoVia_MINEREX_Model_EntityIdf.EntityId);
                // No references are remapped in this group. Only AutoId, SolutionId and cTime
                // change before the row is saved and mapped.
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆教师活动数规则
            foreach (EnVCGroupOfTchActSumSmooth item in DbHelper.Query<EnVCGroupOfTchActSumSmooth>(whereList))
            {
                // The teacher activity, mutex, style and view groups are copied the same way: a
                // new row, the new SolutionId and a fresh cTime. Each is mapped, so relations and
                // time rules further down can reach them by type name.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆互斥规则
            foreach (EnVCGroupOfTchMutex item in DbHelper.Query<EnVCGroupOfTchMutex>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆教师排课方式规则
            foreach (EnVCGroupOfTchStyle item in DbHelper.Query<EnVCGroupOfTchStyle>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆浏览规则
            foreach (EnVCGroupOfView item in DbHelper.Query<EnVCGroupOfView>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }


            //克隆实体关系
            foreach (EnVCEntityRelation item in DbHelper.Query<EnVCEntityRelation>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Relations can point at any mapped entity type through the stored type name. A
                // relation is dropped unless both ends resolve, and relations are not added to
                // Maps.
                item.FromEntityId = GetTeacherId(new EntityIdf() { EntityTypeName = item.FromEntityTypeName, EntityId = item.FromEntityId });
                item.ToEntityId = GetTeacherId(new EntityIdf() { EntityTypeName = item.ToEntityTypeName, EntityId = item.ToEntityId }); ;
                // For example, a relation from teacher 17 to a group that was copied from old id 3
                // to new id 58 is saved as 17 to 58. If either end resolves to 0, the relation is
                // not saved.
                if(item.FromEntityId>0 && item.ToEntityId>0)
                {
                    item.cTime = Data.TimeHelper.GetTime();
                    DbHelper.Add(item);
                }
            }
            //克隆时间偏好
            foreach (EnVCEntityTimeAbsRule item in DbHelper.Query<EnVCEntityTimeAbsRule>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // A time preference is dropped when the entity it belongs to was not cloned.
                item.EntityId = GetTeacherId(new EntityIdf() { EntityTypeName = item.EntityTypeName, EntityId = item.EntityId });
                // The stored type name is kept as it is and only EntityId changes. The lookup and
                // the saved row therefore agree on which kind of entity is meant.
                if(item.EntityId > 0)
                {
                    item.cTime = Data.TimeHelper.GetTime();
                    DbHelper.Add(item);
                }
            }


            //克隆教师特殊规则
            foreach (EnVCTeacherSpecialRule item in DbHelper.Query<EnVCTeacherSpecialRule>(whereList))
            {
                // Only AutoId and SolutionId are rewritten. The rule is mapped so that the detail
                // loop below can resolve RuleId.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            
            //克隆教师特殊规则详情
            foreach (EnVCTeacherSpecialRuleDetails item in DbHelper.Query<EnVCTeacherSpecialRuleDetails>(whereList))
            {
                // Detail rows are not mapped, and none of the later lookups in the clone refer to
                // this type.
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.RuleId = GetTeacherId(new EntityIdf(new EnVCTeacherSpecialRule() { AutoId = item.RuleId }));
                // TeacherId keeps its value when the teacher record exists, because teachers map
                // to themselves.
                item.TeacherId = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.TeacherId }));
                // Detail rows are dropped unless both the rule and the teacher resolved.
                if(item.RuleId > 0 && item.TeacherId > 0)
                    DbHelper.Add(item);
            }
            
            //克隆科目特殊规则
            foreach (EnVCSubjectSpecialRule item in DbHelper.Query<EnVCSubjectSpecialRule>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Subject1 and Subject2 map to themselves when the subject exists. A slot of 0
                // stays 0, and the row is still saved.
                item.Subject1 = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1 }));
                item.Subject2 = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject2 }));
                // Positive ids are mapped as they are. Negative ids are mapped by their absolute
                // value and keep the minus sign. For example, {5, -7}, with 5→5 and 7→7, is stored
                // as "5;-7". Positives come first, and any unmapped id becomes 0.
                var subjectIdsNew = item.ExSubjectIds.Where(m => m > 0).Select(m => GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = m }))).ToList();
                var subjectIdsOld = item.ExSubjectIds.Where(m => m < 0).Select(m => -GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = -m }))).ToList();
                subjectIdsNew.AddRange(subjectIdsOld);
                item.SubjectIds = string.Join(";", subjectIdsNew.Select(m => m.ToString()).ToArray());
                // The rule is saved and mapped whatever the subject lookups returned, including
                // any 0 entries in the joined list.
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }            
        }

        /// <summary>
        /// 克隆课时
        /// </summary>
        private void CloneLesonActs(EnVCSolution oldSolution, EnVCSolution newSolution,DtScheduleTransient dtScheduleTransient)
        {
            // Runs second in CloneSolution, after base data. Inside, the order is categories,
            // grade lessons, lessons, pre-schedules, locks, acts, change instructions, meetings,
            // meeting rows and custom acts.
            WhereList whereList;
            whereList = new WhereList();
            whereList.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), oldSolution.AutoId));

            //克隆课时类别
            foreach (EnVCLessonCategory item in DbHelper.Query<EnVCLessonCategory>(whereList))
            {
                // Categories have no references to remap. They are mapped before grade lessons and
                // lessons read LessonCategoryId.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆年级课时
            foreach (EnVCGradeLesson item in DbHelper.Query<EnVCGradeLesson>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Categories, grades and subjects must already be mapped here, which is why
                // CloneBaseMsg runs first and categories are cloned just above.
                item.LessonCategoryId = GetTeacherId(new EntityIdf(new EnVCLessonCategory() { AutoId = item.LessonCategoryId }));
                item.GradeId = GetTeacherId(new EntityIdf(new EnVCGrade() { AutoId = item.GradeId }));
                item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
                item.cTime = Data.TimeHelper.GetTime();
                // Grade lessons are saved even when a reference resolves to 0. They are mapped for
                // lessons, pre-schedules and the series rules in CloneRules.
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆班级班级课时
            List<EnVCLesson> groupList = new List<EnVCLesson>();
            // The source lesson is only read. Each item serves as the source of field values and
            // of its old key, and the new object built from it is what gets saved.
            foreach (EnVCLesson item in DbHelper.Query<EnVCLesson>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                // A fresh lesson is built so that only the listed fields and the remapped
                // references are carried over. Every other reference slot stays at its default of
                // 0 unless the switch below sets it.
                EnVCLesson var = new EnVCLesson()
                {
                    SolutionId = newSolution.AutoId,
                    ActTimeList = item.ActTimeList,
                    DblLessonActCount = item.DblLessonActCount,
                    CombinedKind = item.CombinedKind,
                    GroupForBalance = item.GroupForBalance,
                    LessonActCount = item.LessonActCount,
                    LessonAlias = item.LessonAlias,
                    Remark = item.Remark,
                    Sequence = item.Sequence,
                    AssemblageId = item.AssemblageId,
                    OddEvenWeek = item.OddEvenWeek
                };
                // Both references resolve against the first two loops of this method. A lesson
                // whose category or grade lesson lies outside the source solution gets 0 there but
                // is still saved.
                var.LessonCategoryId = GetTeacherId(new EntityIdf(new EnVCLessonCategory() { AutoId = item.LessonCategoryId }));
                var.GradeLessonId = GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLessonId }));
                // Only the slots used by each combination kind are remapped. Any other kind keeps
                // only the category and grade lesson references.
                switch (item.CombinedKind)
                {
                    // Standard lessons carry one class, one subject, up to twelve teachers, one
                    // room and one resource. Class, subject, room and resource slots from 2 upward
                    // stay 0 in the copy.
                    case LessonCombinedKind.Standard:
                        {
                            var.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
                            var.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                            var.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                            var.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                            var.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                            var.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                            var.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                            var.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                            var.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
                            var.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
                            var.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
                            var.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
                            var.Teacher11Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher11Id }));
                            var.Teacher12Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher12Id }));
                            var.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                            var.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
                        }
                        break;
                    // The same slots as Standard, plus room and resource slots 2 to 6. Class and
                    // subject slots beyond 1 stay 0.
                    case LessonCombinedKind.MultiResource:
                        {
                            var.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
                            var.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                            var.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                            var.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                            var.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                            var.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                            var.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                            var.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                            var.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
                            var.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
                            var.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
                            var.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
                            var.Teacher11Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher11Id }));
                            var.Teacher12Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher12Id }));
                            var.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                            var.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
                            var.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
                            var.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
                            var.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
                            var.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
                            var.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
                            var.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
                            var.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
                            var.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
                            var.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
                            var.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
                        }
                        break;
                    // All twelve class slots are remapped, together with one subject, twelve
                    // teachers, and six room and six resource slots.
                    case LessonCombinedKind.Assemblage:
                        {
                            var.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
                            var.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
                            var.Squad3Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad3Id }));
                            var.Squad4Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad4Id }));
                            var.Squad5Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad5Id }));
                            var.Squad6Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad6Id }));
                            var.Squad7Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad7Id }));
                            var.Squad8Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad8Id }));
                            var.Squad9Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad9Id }));
                            var.Squad10Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad10Id }));
                            var.Squad11Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad11Id }));
                            var.Squad12Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad12Id }));
                            var.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                            var.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                            var.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                            var.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                            var.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                            var.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                            var.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                            var.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
                            var.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
                            var.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
                            var.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
                            var.Teacher11Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher11Id }));
                            var.Teacher12Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher12Id }));
                            var.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                            var.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
                            var.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
                            var.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
                            var.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
                            var.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
                            var.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
                            var.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
                            var.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
                            var.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
                            var.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
                            var.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
                        }
                        break;
                    // Both kinds share this branch, so any change to how their slots are remapped
                    // applies to both.
                    case LessonCombinedKind.Selective:
                    case LessonCombinedKind.Delamination:
                        {
                            var.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
                            var.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
                            var.Squad3Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad3Id }));
                            var.Squad4Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad4Id }));
                            var.Squad5Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad5Id }));
                            var.Squad6Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad6Id }));
                            var.Squad7Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad7Id }));
                            var.Squad8Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad8Id }));
                            var.Squad9Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad9Id }));
                            var.Squad10Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad10Id }));
                            var.Squad11Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad11Id }));
                            var.Squad12Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad12Id }));
                            // In the exam-balancing kinds, each subject slot carries its own
                            // teacher, room and resource. A slot is remapped only when its old
                            // subject id is positive, otherwise the whole slot stays 0.
                            if (item.Subject1Id > 0)
                            {
                                var.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                                var.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                                var.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                                var.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
                            }
                            // For example, an old Subject2Id of 0 leaves Subject2Id, Teacher2Id,
                            // Classroom2Id and Resource2Id at 0 even when the source had
                            // Teacher2Id set. Teacher slots 7 to 12 are never copied for these
                            // kinds.
                            if (item.Subject2Id > 0)
                            {
                                var.Subject2Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject2Id }));
                                var.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                                var.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
                                var.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
                            }
                            if (item.Subject3Id > 0)
                            {
                                var.Subject3Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject3Id }));
                                var.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                                var.Classroom3Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom3Id }));
                                var.Resource3Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource3Id }));
                            }
                            if (item.Subject4Id > 0)
                            {
                                var.Subject4Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject4Id }));
                                var.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                                var.Classroom4Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom4Id }));
                                var.Resource4Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource4Id }));
                            }
                            if (item.Subject5Id > 0)
                            {
                                var.Subject5Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject5Id }));
                                var.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                                var.Classroom5Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom5Id }));
                                var.Resource5Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource5Id }));
                            }
                            if (item.Subject6Id > 0)
                            {
                                var.Subject6Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject6Id }));
                                var.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                                var.Classroom6Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom6Id }));
                                var.Resource6Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource6Id }));
                            }
                        }
                        break;
                    case LessonCombinedKind.OddEvenWeek:
                        {
                            var.Squad1Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad1Id }));
                            var.Squad2Id = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.Squad2Id }));
                            // This kind uses just two classes and at most two subject slots.
                            if (item.Subject1Id > 0)
                            {
                                var.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                                var.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                                var.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                                var.Resource1Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource1Id }));
                            }
                            // For example, a lesson with Subject1Id 5 and Subject2Id 0 keeps its
                            // slot 1 subject, teacher, room and resource, and leaves slot 2 empty.
                            if (item.Subject2Id > 0)
                            {
                                var.Subject2Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject2Id }));
                                var.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                                var.Classroom2Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom2Id }));
                                var.Resource2Id = GetTeacherId(new EntityIdf(new EnVCResource() { AutoId = item.Resource2Id }));
                            }
                        }
                        break;
                    default:break;
                }
                // cTime is stamped on the new object, since the source item itself is never saved.
                var.cTime = Data.TimeHelper.GetTime();
                // Add fills var.AutoId. That id is needed both for the Maps entry below and for
                // the later Update of lessons collected in groupList.
                DbHelper.Add(var);
                // AssemblageId points at another lesson, which may come later in the query and so
                // not be mapped yet. It is fixed in a second pass once every lesson has a new id.
                if (var.AssemblageId > 0)
                    groupList.Add(var);
                // Each lesson read is mapped, including one whose references all resolved to 0.
                // Pre-schedules, acts, custom acts and AssemblageId lookups that point at it
                // therefore still resolve.
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, var.AutoId);
            }
            // Each lesson here is already saved with its old AssemblageId. It is updated in place
            // after remapping, and becomes 0 if the target lesson was not cloned.
            foreach(EnVCLesson item in groupList)
            {
                // For example, lesson 70 copied as 210 with AssemblageId 65, where lesson 65 was
                // copied as 205, is updated to AssemblageId 205. If 65 was not in the source
                // solution, the field becomes 0.
                item.AssemblageId = GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = item.AssemblageId }));
                // Update targets the row inserted above, which the object already identifies by
                // its new AutoId.
                DbHelper.Update(item);
            }

            //克隆预排信息
            foreach (EnVCPreSchedule item in DbHelper.Query<EnVCPreSchedule>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // An id of 0 means "not set" and stays 0. GetTeacherId already returns 0 for it,
                // so the guard only makes that explicit.
                item.GradeLessonId = item.GradeLessonId == 0 ? 0 : GetTeacherId(new EntityIdf(new EnVCGradeLesson() { AutoId = item.GradeLessonId }));
                item.LessonId = item.LessonId == 0 ? 0 : GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = item.LessonId }));
                item.cTime = Data.TimeHelper.GetTime();
                // Pre-schedule rows are not mapped, and nothing later in the clone looks them up.
                DbHelper.Add(item);
            }


            // Pending locks from the transient schedule are keyed by entity. They override the
            // saved locks for the same entity, and any without a saved counterpart are added
            // afterwards.
            var dicLock = dtScheduleTransient != null && dtScheduleTransient.EntityLockList != null ? dtScheduleTransient.EntityLockList.ToSortedDictionary(m => m.Entity) : null;
            // Saved locks come from the source solution. dicLock is null when no transient data,
            // or no lock list, was passed, and in that case saved locks whose entity maps are
            // copied as they are.
            var entityLockList = DbHelper.Query<EnVCEntityLock>(whereList);
            //已保存实体锁定部分
            foreach (EnVCEntityLock item in entityLockList)
            {
                // The key is built from the stored type name and id, the same form as the
                // transient Entity key, so the dictionary lookups below match on type and id.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf() { EntityTypeName = item.EntityTypeName, EntityId = item.EntityId };
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Locks can name any mapped type. A type that is cloned later in CloneSolution,
                // such as the rule groups and exam rows, is not yet in Maps and resolves to 0.
                item.EntityId = GetTeacherId(oldCalnoVia_MINEREX_Model_EntityIdf);
                // When the entity resolved to 0, neither branch below runs, because the else
                // belongs to the inner if. The saved lock is then left out, and any pending entry
                // for that entity stays as it was.
                if(item.EntityId != 0)
                if (dicLock == null || !dicLock.ContainsKey(oldCalnoVia_MINEREX_Model_EntityIdf))
                {
                    item.cTime = Data.TimeHelper.GetTime();
                    DbHelper.Add(item);
                }
                else
                {
                    // For example, a saved lock on teacher 17 with a pending entry whose IsLocked
                    // is true is copied once, and the pending entry is cleared. With a pending
                    // IsLocked of false, the saved lock is left out of the copy.
                    if(dicLock[oldCalnoVia_MINEREX_Model_EntityIdf].IsLocked)
                    {
                        // The pending entry is marked handled by clearing IsLocked. This keeps the
                        // loop below from adding a second lock for the same entity. The caller's
                        // transient entries are left with IsLocked false afterwards.
                        dicLock[oldCalnoVia_MINEREX_Model_EntityIdf].IsLocked = false;
                        item.cTime = Data.TimeHelper.GetTime();
                        DbHelper.Add(item);
                    }
                }
            }

            //未保存实体锁定部分，可能是新建的数据，锁定后未保存
            if (dicLock != null)
                foreach (var item in dicLock.Values)
                    if (item.IsLocked)
                    {
                        // A lock built from a pending entry carries only SolutionId, the type name
                        // and the remapped id. No other field of the pending entry is copied.
                        var lockVar = new EnVCEntityLock() { SolutionId = newSolution.AutoId, EntityTypeName = item.Entity.EntityTypeName };
                        EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf() { EntityTypeName = item.Entity.EntityTypeName, EntityId = item.Entity.EntityId };
                        // An entity missing from Maps, or of a type cloned later in CloneSolution,
                        // resolves to 0, and no lock is added for it.
                        lockVar.EntityId = GetTeacherId(oldCalnoVia_MINEREX_Model_EntityIdf);
                        if (lockVar.EntityId > 0)
                        {
                            lockVar.cTime = Data.TimeHelper.GetTime();
                            DbHelper.Add(lockVar);
                        }
                    }


            // Pending act times are keyed by the old act id and replace the saved TimeValue, so
            // unsaved moves carry over into the copy.
            var dicActTime = dtScheduleTransient != null && dtScheduleTransient.ActList != null ? dtScheduleTransient.ActList.ToSortedDictionary(m => m.AutoId) : null;
            List<EnVCLessonAct> parentIdList = new List<EnVCLessonAct>();
            //克隆课时
            foreach (EnVCLessonAct item in DbHelper.Query<EnVCLessonAct>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                //数据库中的临时保存，备份用
                long oldLessonActId = item.AutoId;
                // oldLessonActId, saved just above, is the only way left to look up the pending
                // time once AutoId is zeroed.
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Each lesson of the source solution was mapped earlier in this method. LessonId
                // becomes 0 only when the act pointed at a lesson outside that set, and the act is
                // saved either way.
                item.LessonId = GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = item.LessonId }));
                // For example, act 300 with a different TimeValue in the transient list takes the
                // pending value into the copy. Acts that are absent from the list keep their saved
                // value.
                if (dicActTime != null && dicActTime.ContainsKey(oldLessonActId))
                    item.TimeValue = dicActTime[oldLessonActId].TimeValue;

                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                // ParentId points at another act, which may not be cloned yet. It is remapped in
                // the pass below, after all acts have new ids.
                if (item.ParentId > 0)
                    parentIdList.Add(item);
                // Acts are mapped so that the parent pass, the change instructions and the custom
                // acts below can resolve ActId and ParentId.
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            // Acts whose parent was not cloned get ParentId 0 when they are updated.
            foreach (EnVCLessonAct item in parentIdList)
            {
                // For example, act 301 with ParentId 300, where act 300 was copied as act 900, is
                // updated to ParentId 900.
                item.ParentId = GetTeacherId(new EntityIdf(new EnVCLessonAct() { AutoId = item.ParentId }));             
                DbHelper.Update(item);
            }
            //克隆调课指令
            foreach (EnVCTempChangeAct item in DbHelper.Query<EnVCTempChangeAct>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                long oldSourceId = item.AutoId;
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Subject and teacher keep their own ids when they exist. ActId is the only
                // reference here whose value actually changes.
                item.SubjectId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.SubjectId }));
                item.TeacherId = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.TeacherId }));
                // Acts are already mapped, so the change instruction can point at the copied act.
                item.ActId = GetTeacherId(new EntityIdf(new EnVCLessonAct() { AutoId = item.ActId }));
                // A change instruction is saved even when ActId, SubjectId or TeacherId resolves
                // to 0.
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            #region 会议部分
            //会议主表
            foreach (EnVCMeeting item in DbHelper.Query<EnVCMeeting>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Meetings must be mapped before their acts and teachers below can reference them.
                item.ClassroomId = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.ClassroomId }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            // Meeting acts and meeting teachers are saved even when MeetingId resolves to 0, and
            // neither is added to Maps.
            foreach (EnVCMeetingAct item in DbHelper.Query<EnVCMeetingAct>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.MeetingId = GetTeacherId(new EntityIdf(new EnVCMeeting() { AutoId = item.MeetingId }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
            }
            foreach (EnVCMeetingTeacher item in DbHelper.Query<EnVCMeetingTeacher>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.MeetingId = GetTeacherId(new EntityIdf(new EnVCMeeting() { AutoId = item.MeetingId }));
                item.TeacherId = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.TeacherId }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
            }
            #endregion

            //克隆课时不同属性
            foreach (EnVCCustomAct item in DbHelper.Query<EnVCCustomAct>(whereList))
            {
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Acts and lessons are cloned earlier in this method, so these lookups find their
                // new ids.
                item.ActId = GetTeacherId(new EntityIdf(new EnVCLessonAct() { AutoId = item.ActId }));
                item.Teacher1Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher1Id }));
                item.Teacher2Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher2Id }));
                item.Teacher3Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher3Id }));
                item.Teacher4Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher4Id }));
                item.Teacher5Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher5Id }));
                item.Teacher6Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher6Id }));
                item.Teacher7Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher7Id }));
                item.Teacher8Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher8Id }));
                item.Teacher9Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher9Id }));
                item.Teacher10Id = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.Teacher10Id }));
                item.LessionId = GetTeacherId(new EntityIdf(new EnVCLesson() { AutoId = item.LessionId }));
                item.Subject1Id = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.Subject1Id }));
                item.Classroom1Id = GetTeacherId(new EntityIdf(new EnVCClassroom() { AutoId = item.Classroom1Id }));
                // None of the lookups above can stop the save. Custom acts are not mapped, since
                // nothing cloned after them refers to them.
                DbHelper.Add(item);
            }
        }

        /// <summary>
        /// 克隆基础资料
        /// </summary>
        private void CloneBaseMsg(EnVCSolution oldSolution, EnVCSolution newSolution)
        {
            // Runs first in CloneSolution, because the other groups refer to grades, classes,
            // subjects, teachers, areas, rooms or resources. Within it, grades come before classes
            // and areas come before rooms, so that each can resolve its parent.
            WhereList whereList;
            whereList = new WhereList();
            whereList.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), oldSolution.AutoId));

            //克隆年级
            foreach (EnVCGrade item in DbHelper.Query<EnVCGrade>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                // Grades have no references to remap. Each is mapped so that classes, grade
                // lessons and any type-named locks or rules can find the copy.
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆班级
            foreach (EnVCSquad item in DbHelper.Query<EnVCSquad>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Grades are cloned first so that each class can point at its copied grade.
                item.GradeId = GetTeacherId(new EntityIdf(new EnVCGrade() { AutoId = item.GradeId }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆旧课程 旧 存储为负数
            foreach (EnVCSubject item in DbHelper.Query<EnVCSubject>(null))
            {
                // Subjects and teachers are not copied. They are read without a solution filter
                // and mapped to their own ids. References to them keep the same value, and the old
                // and new plans share these records.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆旧老师 旧 存储为负数
            foreach (EnVCTeacher item in DbHelper.Query<EnVCTeacher>(null))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                // Teachers are mapped to themselves, just like subjects. This is why every teacher
                // lookup elsewhere returns the same id when the teacher exists and 0 otherwise.
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆办公区域
            foreach (EnVCArea item in DbHelper.Query<EnVCArea>(whereList))
            {
                // Areas have no references to remap and are added without a fresh cTime. They are
                // mapped before rooms read AreaId.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆场地
            foreach (EnVCClassroom item in DbHelper.Query<EnVCClassroom>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                // Areas are cloned first so that each room can point at its copied area.
                item.AreaId = GetTeacherId(new EntityIdf(new EnVCArea() { AutoId = item.AreaId }));
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆教学资源
            foreach (EnVCResource item in DbHelper.Query<EnVCResource>(whereList))
            {
                // Resources have no references to remap. They are mapped so that the lesson slots
                // in CloneLesonActs can resolve their resource ids.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                item.cTime = Data.TimeHelper.GetTime();
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
            //克隆年级时间
            foreach (EnVCClassTime item in DbHelper.Query<EnVCClassTime>(whereList))
            {
                // Class times and public times change only AutoId and SolutionId and get no fresh
                // cTime. They are mapped, so locks, relations or time rules that name them by type
                // can resolve.
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆全校时间
            foreach (EnVCPublicTime item in DbHelper.Query<EnVCPublicTime>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }

            //克隆考试所需权重
            foreach (Data.Exam.EnVCEntityWeight item in DbHelper.Query<Data.Exam.EnVCEntityWeight>(whereList))
            {
                EntityIdf oldCalnoVia_MINEREX_Model_EntityIdf = new EntityIdf(item);
                item.AutoId = 0;
                item.SolutionId = newSolution.AutoId;                
                // Only teacher, subject and class weights are remapped. Any other EntityType keeps
                // its old EntityId.
                switch(item.EntityType)
                {
                    case EntityType.教师:
                        item.EntityId = GetTeacherId(new EntityIdf(new EnVCTeacher() { AutoId = item.EntityId }));
                        break;
                    case EntityType.学科:
                        item.EntityId = GetTeacherId(new EntityIdf(new EnVCSubject() { AutoId = item.EntityId }));
                        break;
                    // Teacher and subject weights keep their ids, because those types map to
                    // themselves. Only class weights take new ids.
                    case EntityType.班级:
                        item.EntityId = GetTeacherId(new EntityIdf(new EnVCSquad() { AutoId = item.EntityId }));
                        break;
                }
                // A weight is saved even when its entity lookup gave 0.
                DbHelper.Add(item);
                Maps.Add(oldCalnoVia_MINEREX_Model_EntityIdf, item.AutoId);
            }
        }

        /// <summary>
        /// 获取对象的新ID(不支持老数据)
        /// </summary>
        private long GetTeacherId(EntityIdf entityIdf)
        {
            // This is the single lookup from an old reference to a new id. It returns 0 for a null
            // key, for an old id of 0, and for any record that was not mapped, because TryGetValue
            // leaves the out value at its default of 0 when the key is missing. Callers use "> 0"
            // to mean "the target was cloned".
            if(entityIdf == null || entityIdf.EntityId == 0)
                return 0;

            // For example, with Maps holding EnVCSquad 12 → 40, a lookup of a class with AutoId 12
            // returns 40, and a class 99 that was never cloned returns 0.
            long var = 0;
            // Keys of different types with the same id sit side by side in Maps, since Add would
            // throw otherwise, so the key tells types apart. A class id therefore never resolves
            // to a lesson with the same number.
            Maps.TryGetValue(entityIdf, out var);
            return var;
        }
    }
}
