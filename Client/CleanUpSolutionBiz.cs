/*
 * Brings one solution's lesson data back in line with its rule tables after a batch update, and
 * returns a list of messages describing each change. Execute reloads the solution and runs
 * CleanLesson, which does three passes through one shared ORM helper. First, it walks each grade
 * lesson to reset or delete broken rules and to create, repair or remove its per-squad standard
 * lessons. Second, it re-reads the solution's lessons, deletes those whose rule or referenced rows
 * are gone, and clears unused slots by combined kind. Last, it marks lessons whose act-row count
 * disagrees with their counts; the Reset methods only change fields in memory and callers persist
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using Data;
using TorsaRen.Action.Biz;

/// <summary>
/// 结合规则库的数据进行同步（清理），仅用于批量更新后的清理。
/// </summary>
class CleanUpSolutionBiz
{
    /// <summary>
    /// Shared by every query, update and delete in this class, and handed to each DeleteLessonBiz
    /// it creates, so all work goes through the same helper.
    /// </summary>
    ORMDbHelperImpl ormdbHelperImpl = null;

    public CleanUpSolutionBiz(ORMDbHelperImpl ormdbHelperImpl)
    {
        // The helper is stored as given; no null check is made here.
        this.ormdbHelperImpl = ormdbHelperImpl;
    }

    /// <returns>清理的信息--说明，便于核查</returns>
    public IList<string> Execute(EnVCSolution enVCSolution)
    {
        // A null solution gives an empty list and touches no data.
        List<string> lsInfos = new List<string>();

        if (enVCSolution == null)
            return lsInfos;

        // Reloads the solution by AutoId, so only the caller's id is used and the stored row
        // drives the cleanup.
        enVCSolution = ormdbHelperImpl.Get<EnVCSolution>(enVCSolution.AutoId);

        // CleanLesson's messages and lsInfos are passed to ExIList.Append; lsInfos is then
        // returned as the result.
        ExIList.Append(CleanLesson(enVCSolution), lsInfos);

        return lsInfos;
    }

    #region 

    /// <summary>
    /// Runs the three passes in a fixed order: per-rule sync, whole-solution cleanup, then the
    /// act-count check. Each later pass re-queries what it needs, so it sees the rows removed or
    /// added by the earlier ones. Every change adds one line to the returned list.
    /// </summary>
    internal IList<string> CleanLesson(EnVCSolution enVCSolution)
    {
        List<string> lsInfos = new List<string>();

        #region 清理数据

        // Filter on SolutionId equal to this solution's AutoId; it is reused for most of the
        // lookups below and again for the second pass.
        WhereList iwhereList = new WhereList();
        iwhereList.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), enVCSolution.AutoId));


        DeleteLessonBiz deleteHelper = new DeleteLessonBiz(ormdbHelperImpl);

        IList<EnVCLessonCategory> lessonCategories = ormdbHelperImpl.Query<EnVCLessonCategory>(iwhereList);
        IList<EnVCGradeLesson> gradeLessons = ormdbHelperImpl.Query<EnVCGradeLesson>(iwhereList);
        IList<EnVCGrade> grades = ormdbHelperImpl.Query<EnVCGrade>(iwhereList);
        IList<EnVCSquad> squads = ormdbHelperImpl.Query<EnVCSquad>(iwhereList);
        // Subjects and teachers are queried with a null filter, not the solution filter used for
        // the other lookup lists.
        IList<EnVCSubject> subjects = ormdbHelperImpl.Query<EnVCSubject>(null);
        IList<EnVCTeacher> teachers = ormdbHelperImpl.Query<EnVCTeacher>(null);
        IList<EnVCClassroom> classrooms = ormdbHelperImpl.Query<EnVCClassroom>(iwhereList);
        IList<EnVCResource> resources = ormdbHelperImpl.Query<EnVCResource>(iwhereList);

        #endregion

        // For each grade lesson, first check its references, then make its standalone lessons
        // match its grade's squads one to one, then remove the lessons left unmatched.
        foreach (var item in gradeLessons)
        {
            #region 规则

            // One compare object per grade lesson; its Equals overloads are chosen by the element
            // type of the list passed to Any or Where.
            GradeLessonCompare gradeLessonCompare = new GradeLessonCompare();
            gradeLessonCompare.gradeLesson = item;

            // Only a positive category id is checked; 0 already means "no category" and is left
            // alone.
            if (item.LessonCategoryId > 0 && !lessonCategories.Any(gradeLessonCompare.Equals))
            {
                item.LessonCategoryId = 0;

                item.mTime = TimeHelper.GetTime();
                // Only the LessonCategoryId column is named in this update.
                ormdbHelperImpl.Update(item, nameof(EnVCGradeLesson.LessonCategoryId));

                lsInfos.Add("课时分类不存在，已重置：" + item.GetType().Name + "，编号：" + item.AutoId + "，LessonCategoryId=" + item.LessonCategoryId);
            }

            // A missing grade or a missing subject removes the grade lesson together with every
            // lesson built from it.
            if (!grades.Any(gradeLessonCompare.Equals) || !subjects.Any(gradeLessonCompare.Equals))
            {
                WhereList iwhereListL = new WhereList();
                iwhereListL.Add(new WhereNodeInt(nameof(EnVCLesson.SolutionId), enVCSolution.AutoId));
                iwhereListL.Add(new WhereNodeInt(nameof(EnVCLesson.GradeLessonId), item.AutoId));
                IList<EnVCLesson> itemLs = ormdbHelperImpl.Query<EnVCLesson>(iwhereListL);

                WhereList iwhereListDelete = new WhereList();
                iwhereListDelete.Add(new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), enVCSolution.AutoId));
                // All acts of the lessons found above go in one delete, keyed by the lessons'
                // AutoIds through GetLessonId.
                iwhereListDelete.Add(new WhereNodeIntIn(nameof(EnVCLessonAct.LessonId), itemLs.Select(GetLessonId)));
                ormdbHelperImpl.Delete_Where<EnVCLessonAct>(iwhereListDelete);

                // Acts go first, then each lesson passes through deleteHelper, then the lessons
                // are deleted; the grade lesson follows the same order.
                foreach (var itemLesson in itemLs)
                    deleteHelper.Execute(itemLesson);

                ormdbHelperImpl.Delete_List(itemLs);


                deleteHelper.Execute(item);

                ormdbHelperImpl.Delete(item);


                lsInfos.Add("年级或科目不存在，已删除：" + item.GetType().Name + "，编号：" + item.AutoId + "，GradeId=" + item.GradeId + "，SubjectId=" + item.SubjectId);
            }

            #endregion


            #region 数据

            // Squads match on GradeId, not AutoId, so this picks every squad in the grade lesson's
            // grade; ToList runs the filter once.
            IEnumerable<EnVCSquad> squadItems = squads.Where(gradeLessonCompare.Equals).ToList();


            WhereList iwhereListL2 = new WhereList();
            iwhereListL2.Add(new WhereNodeInt(nameof(EnVCLesson.SolutionId), enVCSolution.AutoId));
            iwhereListL2.Add(new WhereNodeInt(nameof(EnVCLesson.GradeLessonId), item.AutoId));
            // AssemblageId 0 limits the result to standalone lessons, so members of an assemblage
            // are neither matched nor cleaned here.
            iwhereListL2.Add(new WhereNodeInt(nameof(EnVCLesson.AssemblageId), 0));
            IList<EnVCLesson> lessons = ormdbHelperImpl.Query<EnVCLesson>(iwhereListL2);


            foreach (var item2 in squadItems)
            {
                LessonCompare lessonCompare = new LessonCompare();


                // Finds the first still-unclaimed lesson whose first squad is this squad; the null
                // test skips entries already claimed by an earlier squad.
                int iIndex = lessons.IndexOf(x => x != null && x.Squad1Id == item2.AutoId);
                if (iIndex < 0)
                {
                    // No lesson yet for this squad, so a standard one is created from the grade
                    // lesson's category and counts, already marked out of sync.
                    EnVCLesson enVCLesson = new EnVCLesson
                    {
                        SolutionId = enVCSolution.AutoId,
                        CombinedKind = LessonCombinedKind.Standard,
                        LessonCategoryId = item.LessonCategoryId,
                        GradeLessonId = item.AutoId,


                        Squad1Id = item2.AutoId,
                        Subject1Id = item.SubjectId,

                        DblLessonActCount = item.DblLessonActCount,
                        LessonActCount = item.LessonActCount,

                        IsOutOfSync = true,
                    };

                    enVCLesson.cTime = TimeHelper.GetTime();

                    ormdbHelperImpl.Add(enVCLesson);

                    lsInfos.Add("创建缺少的教案资源：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                }
                else
                {
                    lessonCompare.lesson = lessons[iIndex];
                    bool isNeedSync = false;

                    // Claims the lesson: the null keeps a later squad from matching it and makes
                    // the leftover loop below skip it.
                    lessons[iIndex] = null;

                    // A false return means extra slots were found and cleared in memory, so the
                    // lesson must be saved.
                    if (!ResetStandardLesson(lessonCompare.lesson))
                    {
                        isNeedSync = true;

                        lsInfos.Add("实际教案类型异常：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                    }

                    // The grade lesson wins on category and counts, and the lesson is forced back
                    // to Standard. For example, a lesson with LessonActCount 3 under a rule with 4
                    // is set to 4 and saved.
                    if (lessonCompare.lesson.LessonCategoryId != item.LessonCategoryId
                        || lessonCompare.lesson.LessonActCount != item.LessonActCount
                        || lessonCompare.lesson.DblLessonActCount != item.DblLessonActCount
                        || lessonCompare.lesson.CombinedKind != LessonCombinedKind.Standard
                    )
                    {
                        lessonCompare.lesson.LessonCategoryId = item.LessonCategoryId;
                        lessonCompare.lesson.LessonActCount = item.LessonActCount;
                        lessonCompare.lesson.DblLessonActCount = item.DblLessonActCount;
                        lessonCompare.lesson.CombinedKind = LessonCombinedKind.Standard;

                        isNeedSync = true;

                        lsInfos.Add("LessonCategoryId不一致，课时以规则库为准：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                    }


                    // A positive teacher id with no matching teacher is reset to 0; classroom and
                    // resource below follow the same rule.
                    if (lessonCompare.lesson.Teacher1Id > 0
                      && !teachers.Any(lessonCompare.Equals))
                    {
                        lessonCompare.lesson.Teacher1Id = 0;
                        isNeedSync = true;

                        lsInfos.Add("GradeLesson教师异常：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                    }

                    if (lessonCompare.lesson.Classroom1Id > 0
                     && !classrooms.Any(lessonCompare.Equals))
                    {
                        lessonCompare.lesson.Classroom1Id = 0;
                        isNeedSync = true;

                        lsInfos.Add("GradeLesson教室异常：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                    }

                    if (lessonCompare.lesson.Resource1Id > 0
                     && !resources.Any(lessonCompare.Equals))
                    {
                        lessonCompare.lesson.Resource1Id = 0;
                        isNeedSync = true;

                        lsInfos.Add("GradeLesson资源异常：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + item2.AutoId);
                    }


                    // All fixes for this lesson are written in one update, and only if at least
                    // one check changed something.
                    if (isNeedSync)
                    {
                        lessonCompare.lesson.IsOutOfSync = true;

                        ormdbHelperImpl.Update(lessonCompare.lesson);
                    }
                }
            }


            //清理年级课时里冗余的课表数据（异常未删除的数据）
            foreach (var itemLesson in lessons)
            {
                if (itemLesson == null)
                    continue;

                if (itemLesson.CombinedKind == LessonCombinedKind.Standard
                    && itemLesson.AssemblageId == 0
                )
                {
                    lsInfos.Add("清理异常数据的教案：" + item.GetType().Name + "，编号：" + item.AutoId + "，SquadId=" + itemLesson.Squad1Id);

                    // Deletes the lesson's acts first, then passes it to deleteHelper, then
                    // deletes the lesson row.
                    ormdbHelperImpl.Delete_Where<EnVCLessonAct>(new WhereList { new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), enVCSolution.AutoId)
                       , new WhereNodeInt(nameof(EnVCLessonAct.LessonId), itemLesson.AutoId) });

                    deleteHelper.Execute(itemLesson);

                    ormdbHelperImpl.Delete(itemLesson);
                }
            }

            #endregion
        }


        #region 清理

        // Re-read after the first pass, so grade lessons deleted there no longer count as existing
        // rules.
        gradeLessons = ormdbHelperImpl.Query<EnVCGradeLesson>(iwhereList);

        IList<EnVCLesson> lessons2 = ormdbHelperImpl.Query<EnVCLesson>(iwhereList);
        // Lessons whose referenced rows are missing are collected here and removed in one batch
        // after the loop.
        List<EnVCLesson> iDeleteLs = new List<EnVCLesson>();

        foreach (var item in lessons2)
        {
            LessonCompare lessonCompare = new LessonCompare();
            lessonCompare.lesson = item;


            // A lesson tied to a rule is only checked for that rule's existence; the per-id checks
            // and slot resets below run only for lessons with GradeLessonId 0 or less.
            if (item.GradeLessonId > 0)
            {
                if (!gradeLessons.Any(lessonCompare.Equals))
                {
                    lsInfos.Add("教案的规则不存在，已删除：" + item.GetType().Name + "，编号：" + item.AutoId + "，GradeLessonId=" + item.GradeLessonId);


                    ormdbHelperImpl.Delete_Where<EnVCLessonAct>(new WhereList { new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), enVCSolution.AutoId)
                       , new WhereNodeInt(nameof(EnVCLessonAct.LessonId), item.AutoId) });

                    deleteHelper.Execute(item);

                    ormdbHelperImpl.Delete(item);
                }
            }
            else
            {
                // Every id yielded by EachSquadId must exist in this solution's squads; each
                // missing id adds the lesson to the delete list.
                foreach (var longItem in item.EachSquadId())
                {
                    LongCompare longCompare = new LongCompare();
                    longCompare.source = longItem;

                    if (!squads.Any(longCompare.Equals))
                    {
                        iDeleteLs.Add(item);
                    }
                }

                foreach (var longItem in item.EachSubjectId())
                {
                    LongCompare longCompare = new LongCompare();
                    longCompare.source = longItem;

                    if (!subjects.Any(longCompare.Equals))
                    {
                        iDeleteLs.Add(item);
                    }
                }

                foreach (var longItem in item.EachTeacherId())
                {
                    LongCompare longCompare = new LongCompare();
                    longCompare.source = longItem;

                    if (!teachers.Any(longCompare.Equals))
                    {
                        iDeleteLs.Add(item);
                    }
                }

                foreach (var longItem in item.EachClassroomId())
                {
                    LongCompare longCompare = new LongCompare();
                    longCompare.source = longItem;

                    if (!classrooms.Any(longCompare.Equals))
                    {
                        iDeleteLs.Add(item);
                    }
                }

                foreach (var longItem in item.EachResourceId())
                {
                    LongCompare longCompare = new LongCompare();
                    longCompare.source = longItem;

                    if (!resources.Any(longCompare.Equals))
                    {
                        iDeleteLs.Add(item);
                    }
                }


                // Each combined kind has its own reset. A true result means nothing was cleared
                // and the lesson is skipped; otherwise it is marked out of sync and saved. Kinds
                // not listed here are left as they are.
                switch (item.CombinedKind)
                {
                    case LessonCombinedKind.Standard:
                        if (ResetStandardLesson(item))
                            continue;

                        item.IsOutOfSync = true;
                        ormdbHelperImpl.Update(item);
                        continue;

                    case LessonCombinedKind.MultiResource:
                        if (ResetMultiResourceClass(item))
                            continue;

                        item.IsOutOfSync = true;
                        ormdbHelperImpl.Update(item);
                        continue;
                    case LessonCombinedKind.Assemblage:
                        if (ResetAssemblageLesson(item))
                            continue;

                        item.IsOutOfSync = true;
                        ormdbHelperImpl.Update(item);

                        continue;
                    case LessonCombinedKind.Selective:
                    case LessonCombinedKind.Delamination:
                        if (ResetSelectiveAndDelaminationLesson(item))
                            continue;

                        item.IsOutOfSync = true;
                        ormdbHelperImpl.Update(item);
                        continue;
                    case LessonCombinedKind.SimulOddEvenWeek:
                        if (ResetSimulOddEvenWeekLesson(item))
                            continue;

                        item.IsOutOfSync = true;
                        ormdbHelperImpl.Update(item);

                        continue;
                }
            }
        }

        if (iDeleteLs.Count > 0)
        {
            // The count shown is the size of iDeleteLs.
            lsInfos.Add($"清理的行数：{iDeleteLs.Count}，异常数据");

            // One delete removes the acts of every collected lesson; then each lesson passes
            // through deleteHelper and all are deleted together.
            ormdbHelperImpl.Delete_Where<EnVCLessonAct>(new WhereList { new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), enVCSolution.AutoId)
                       , new WhereNodeIntIn(nameof(EnVCLessonAct.LessonId), iDeleteLs.Select(GetLessonId)) });

            foreach (var item in iDeleteLs)
                deleteHelper.Execute(item);

            ormdbHelperImpl.Delete_List(iDeleteLs);
        }




        #endregion

        #region 统计辅导讲义

        //要放到最后，否者清理了老师和被班级数据的情况，统计出的不一致数据
        //统计辅导讲义
        WhereList iwhereList1 = new WhereList();
        iwhereList1.Add(new WhereNodeInt(nameof(ISlnEntity.SolutionId), enVCSolution.AutoId));

        // Lessons and acts are re-read after every deletion above, so the comparison uses the
        // final state.
        IList<EnVCLesson> lessons1 = ormdbHelperImpl.Query<EnVCLesson>(iwhereList1);
        IList<EnVCLessonAct> lsLessonActs = ormdbHelperImpl.Query<EnVCLessonAct>(iwhereList1);

        List<EnVCLesson> needSync = new List<EnVCLesson>();
        foreach (var item in lessons1)
        {
            // Counts this lesson's act rows by scanning the whole act list once per lesson.
            int itemHelpTipCount = lsLessonActs.Where(a => a.LessonId == item.AutoId).Count();

            // The expected number of act rows is LessonActCount minus DblLessonActCount. For
            // example, 5 and 1 expect 4 rows; finding 3 marks the lesson.
            if (item.LessonActCount - item.DblLessonActCount != itemHelpTipCount)
            {
                // A member of an assemblage is flagged only when its parent lesson is a
                // Delamination lesson. If the parent is not found among this solution's lessons, the
                // member is not flagged.
                if (item.AssemblageId > 0)
                {
                    EnVCLesson enVCLesson = lessons1.FirstOrDefault(x => x.AutoId == item.AssemblageId);
                    if (enVCLesson != null && enVCLesson.CombinedKind == LessonCombinedKind.Delamination)
                    {
                        item.IsOutOfSync = true;
                        needSync.Add(item);
                    }
                }
                else
                {
                    item.IsOutOfSync = true;
                    needSync.Add(item);
                }
            }
        }

        if (needSync.Count > 0)
        {
            // All marked lessons are saved in one list update.
            ormdbHelperImpl.Update_List(needSync);

            lsInfos.Add($"{needSync.Count}，标记重新统计辅导讲义的行数");
        }

        #endregion

        return lsInfos;
    }

    #region 

    #region 重置

    /// <summary>
    /// Standard lessons keep only slot 1 of subject, squad, teacher, classroom and resource, and no
    /// Delamination text. It returns true when everything is already clear. If any later slot or
    /// text is set, it clears all of them in memory and returns false, and the caller must save the
    /// change.
    /// </summary>
    bool ResetStandardLesson(EnVCLesson enVCLesson)
    {
        if (enVCLesson.Subject2Id != 0 || enVCLesson.Subject3Id != 0 || enVCLesson.Subject4Id != 0 || enVCLesson.Subject5Id != 0 || enVCLesson.Subject6Id != 0
        || enVCLesson.Squad2Id != 0 || enVCLesson.Squad3Id != 0 || enVCLesson.Squad4Id != 0 || enVCLesson.Squad5Id != 0 || enVCLesson.Squad6Id != 0
        || enVCLesson.Squad7Id != 0 || enVCLesson.Squad8Id != 0 || enVCLesson.Squad9Id != 0 || enVCLesson.Squad10Id != 0 || enVCLesson.Squad11Id != 0 || enVCLesson.Squad12Id != 0
        || enVCLesson.Teacher2Id != 0 || enVCLesson.Teacher3Id != 0 || enVCLesson.Teacher4Id != 0 || enVCLesson.Teacher5Id != 0 || enVCLesson.Teacher6Id != 0
        || enVCLesson.Teacher7Id != 0 || enVCLesson.Teacher8Id != 0 || enVCLesson.Teacher9Id != 0 || enVCLesson.Teacher10Id != 0 || enVCLesson.Teacher11Id != 0 || enVCLesson.Teacher12Id != 0
        || enVCLesson.Classroom2Id != 0 || enVCLesson.Classroom3Id != 0 || enVCLesson.Classroom4Id != 0 || enVCLesson.Classroom5Id != 0 || enVCLesson.Classroom6Id != 0
        || enVCLesson.Resource2Id != 0 || enVCLesson.Resource3Id != 0 || enVCLesson.Resource4Id != 0 || enVCLesson.Resource5Id != 0 || enVCLesson.Resource6Id != 0
        || !string.IsNullOrEmpty(enVCLesson.Delamination1) || !string.IsNullOrEmpty(enVCLesson.Delamination2) || !string.IsNullOrEmpty(enVCLesson.Delamination3) || !string.IsNullOrEmpty(enVCLesson.Delamination4) || !string.IsNullOrEmpty(enVCLesson.Delamination5) || !string.IsNullOrEmpty(enVCLesson.Delamination6)
        )
        {
            enVCLesson.Subject2Id = 0;
            enVCLesson.Subject3Id = 0;
            enVCLesson.Subject4Id = 0;
            enVCLesson.Subject5Id = 0;
            enVCLesson.Subject6Id = 0;

            enVCLesson.Squad2Id = 0;
            enVCLesson.Squad3Id = 0;
            enVCLesson.Squad4Id = 0;
            enVCLesson.Squad5Id = 0;
            enVCLesson.Squad6Id = 0;
            enVCLesson.Squad7Id = 0;
            enVCLesson.Squad8Id = 0;
            enVCLesson.Squad9Id = 0;
            enVCLesson.Squad10Id = 0;
            enVCLesson.Squad11Id = 0;
            enVCLesson.Squad12Id = 0;

            enVCLesson.Teacher2Id = 0;
            enVCLesson.Teacher3Id = 0;
            enVCLesson.Teacher4Id = 0;
            enVCLesson.Teacher5Id = 0;
            enVCLesson.Teacher6Id = 0;
            enVCLesson.Teacher7Id = 0;
            enVCLesson.Teacher8Id = 0;
            enVCLesson.Teacher9Id = 0;
            enVCLesson.Teacher10Id = 0;
            enVCLesson.Teacher11Id = 0;
            enVCLesson.Teacher12Id = 0;

            enVCLesson.Classroom2Id = 0;
            enVCLesson.Classroom3Id = 0;
            enVCLesson.Classroom4Id = 0;
            enVCLesson.Classroom5Id = 0;
            enVCLesson.Classroom6Id = 0;

            enVCLesson.Resource2Id = 0;
            enVCLesson.Resource3Id = 0;
            enVCLesson.Resource4Id = 0;
            enVCLesson.Resource5Id = 0;
            enVCLesson.Resource6Id = 0;

            enVCLesson.Delamination1 = null;
            enVCLesson.Delamination2 = null;
            enVCLesson.Delamination3 = null;
            enVCLesson.Delamination4 = null;
            enVCLesson.Delamination5 = null;
            enVCLesson.Delamination6 = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Like the standard reset, but teacher, classroom and resource slots are kept. Only subject
    /// slots 2–6, squad slots 2–12 and the Delamination texts are cleared. It returns false when it
    /// changed something.
    /// </summary>
    bool ResetMultiResourceClass(EnVCLesson enVCLesson)
    {
        if (enVCLesson.Subject2Id != 0 || enVCLesson.Subject3Id != 0 || enVCLesson.Subject4Id != 0 || enVCLesson.Subject5Id != 0 || enVCLesson.Subject6Id != 0
            || enVCLesson.Squad2Id != 0 || enVCLesson.Squad3Id != 0 || enVCLesson.Squad4Id != 0 || enVCLesson.Squad5Id != 0 || enVCLesson.Squad6Id != 0
            || enVCLesson.Squad7Id != 0 || enVCLesson.Squad8Id != 0 || enVCLesson.Squad9Id != 0 || enVCLesson.Squad10Id != 0 || enVCLesson.Squad11Id != 0 || enVCLesson.Squad12Id != 0
            || !string.IsNullOrEmpty(enVCLesson.Delamination1) || !string.IsNullOrEmpty(enVCLesson.Delamination2) || !string.IsNullOrEmpty(enVCLesson.Delamination3) || !string.IsNullOrEmpty(enVCLesson.Delamination4) || !string.IsNullOrEmpty(enVCLesson.Delamination5) || !string.IsNullOrEmpty(enVCLesson.Delamination6)
          )
        {
            enVCLesson.Subject2Id = 0;
            enVCLesson.Subject3Id = 0;
            enVCLesson.Subject4Id = 0;
            enVCLesson.Subject5Id = 0;
            enVCLesson.Subject6Id = 0;

            enVCLesson.Squad2Id = 0;
            enVCLesson.Squad3Id = 0;
            enVCLesson.Squad4Id = 0;
            enVCLesson.Squad5Id = 0;
            enVCLesson.Squad6Id = 0;
            enVCLesson.Squad7Id = 0;
            enVCLesson.Squad8Id = 0;
            enVCLesson.Squad9Id = 0;
            enVCLesson.Squad10Id = 0;
            enVCLesson.Squad11Id = 0;
            enVCLesson.Squad12Id = 0;

            enVCLesson.Delamination1 = null;
            enVCLesson.Delamination2 = null;
            enVCLesson.Delamination3 = null;
            enVCLesson.Delamination4 = null;
            enVCLesson.Delamination5 = null;
            enVCLesson.Delamination6 = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Assemblage lessons keep all squad, teacher, classroom and resource slots. Only subject slots
    /// 2–6 and the Delamination texts are cleared, and it returns false if any of them was set.
    /// </summary>
    bool ResetAssemblageLesson(EnVCLesson enVCLesson)
    {
        if (enVCLesson.Subject2Id != 0 || enVCLesson.Subject3Id != 0 || enVCLesson.Subject4Id != 0 || enVCLesson.Subject5Id != 0 || enVCLesson.Subject6Id != 0
       || !string.IsNullOrEmpty(enVCLesson.Delamination1) || !string.IsNullOrEmpty(enVCLesson.Delamination2) || !string.IsNullOrEmpty(enVCLesson.Delamination3) || !string.IsNullOrEmpty(enVCLesson.Delamination4) || !string.IsNullOrEmpty(enVCLesson.Delamination5) || !string.IsNullOrEmpty(enVCLesson.Delamination6)
     )
        {
            enVCLesson.Subject2Id = 0;
            enVCLesson.Subject3Id = 0;
            enVCLesson.Subject4Id = 0;
            enVCLesson.Subject5Id = 0;
            enVCLesson.Subject6Id = 0;

            enVCLesson.Delamination1 = null;
            enVCLesson.Delamination2 = null;
            enVCLesson.Delamination3 = null;
            enVCLesson.Delamination4 = null;
            enVCLesson.Delamination5 = null;
            enVCLesson.Delamination6 = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 模糊奇偶周，不用管其他科目
    /// </summary>
    bool ResetSimulOddEvenWeekLesson(EnVCLesson enVCLesson)
    {
        // Slot 2 of each kind is kept, so only slots 3 and up and the Delamination texts count as
        // extra.
        if (enVCLesson.Subject3Id != 0 || enVCLesson.Subject4Id != 0 || enVCLesson.Subject5Id != 0 || enVCLesson.Subject6Id != 0
      || enVCLesson.Squad3Id != 0 || enVCLesson.Squad4Id != 0 || enVCLesson.Squad5Id != 0 || enVCLesson.Squad6Id != 0
      || enVCLesson.Squad7Id != 0 || enVCLesson.Squad8Id != 0 || enVCLesson.Squad9Id != 0 || enVCLesson.Squad10Id != 0 || enVCLesson.Squad11Id != 0 || enVCLesson.Squad12Id != 0
      || enVCLesson.Teacher3Id != 0 || enVCLesson.Teacher4Id != 0 || enVCLesson.Teacher5Id != 0 || enVCLesson.Teacher6Id != 0
      || enVCLesson.Teacher7Id != 0 || enVCLesson.Teacher8Id != 0 || enVCLesson.Teacher9Id != 0 || enVCLesson.Teacher10Id != 0 || enVCLesson.Teacher11Id != 0 || enVCLesson.Teacher12Id != 0
      || enVCLesson.Classroom3Id != 0 || enVCLesson.Classroom4Id != 0 || enVCLesson.Classroom5Id != 0 || enVCLesson.Classroom6Id != 0
      || enVCLesson.Resource3Id != 0 || enVCLesson.Resource4Id != 0 || enVCLesson.Resource5Id != 0 || enVCLesson.Resource6Id != 0
      || !string.IsNullOrEmpty(enVCLesson.Delamination1) || !string.IsNullOrEmpty(enVCLesson.Delamination2) || !string.IsNullOrEmpty(enVCLesson.Delamination3) || !string.IsNullOrEmpty(enVCLesson.Delamination4) || !string.IsNullOrEmpty(enVCLesson.Delamination5) || !string.IsNullOrEmpty(enVCLesson.Delamination6)
    )
        {
            enVCLesson.Subject3Id = 0;
            enVCLesson.Subject4Id = 0;
            enVCLesson.Subject5Id = 0;
            enVCLesson.Subject6Id = 0;

            enVCLesson.Squad3Id = 0;
            enVCLesson.Squad4Id = 0;
            enVCLesson.Squad5Id = 0;
            enVCLesson.Squad6Id = 0;
            enVCLesson.Squad7Id = 0;
            enVCLesson.Squad8Id = 0;
            enVCLesson.Squad9Id = 0;
            enVCLesson.Squad10Id = 0;
            enVCLesson.Squad11Id = 0;
            enVCLesson.Squad12Id = 0;

            enVCLesson.Teacher3Id = 0;
            enVCLesson.Teacher4Id = 0;
            enVCLesson.Teacher5Id = 0;
            enVCLesson.Teacher6Id = 0;
            enVCLesson.Teacher7Id = 0;
            enVCLesson.Teacher8Id = 0;
            enVCLesson.Teacher9Id = 0;
            enVCLesson.Teacher10Id = 0;
            enVCLesson.Teacher11Id = 0;
            enVCLesson.Teacher12Id = 0;

            enVCLesson.Classroom3Id = 0;
            enVCLesson.Classroom4Id = 0;
            enVCLesson.Classroom5Id = 0;
            enVCLesson.Classroom6Id = 0;

            enVCLesson.Resource3Id = 0;
            enVCLesson.Resource4Id = 0;
            enVCLesson.Resource5Id = 0;
            enVCLesson.Resource6Id = 0;

            enVCLesson.Delamination1 = null;
            enVCLesson.Delamination2 = null;
            enVCLesson.Delamination3 = null;
            enVCLesson.Delamination4 = null;
            enVCLesson.Delamination5 = null;
            enVCLesson.Delamination6 = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Selective and delamination lessons may use teacher slots 1–6. Teacher slots 7–12 are
    /// cleared, with false returned if any was set; all other fields are kept.
    /// </summary>
    bool ResetSelectiveAndDelaminationLesson(EnVCLesson enVCLesson)
    {
        if (enVCLesson.Teacher7Id != 0 || enVCLesson.Teacher8Id != 0 || enVCLesson.Teacher9Id != 0 || enVCLesson.Teacher10Id != 0 || enVCLesson.Teacher11Id != 0 || enVCLesson.Teacher12Id != 0)
        {
            enVCLesson.Teacher7Id = 0;
            enVCLesson.Teacher8Id = 0;
            enVCLesson.Teacher9Id = 0;
            enVCLesson.Teacher10Id = 0;
            enVCLesson.Teacher11Id = 0;
            enVCLesson.Teacher12Id = 0;
            return false;
        }

        return true;
    }

    #endregion

    #region 

    /// <summary>
    /// Used as a Select projection to turn lessons into their AutoIds for WhereNodeIntIn filters.
    /// </summary>
    private static long GetLessonId(EnVCLesson enVCLesson)
    {
        return enVCLesson.AutoId;
    }

    #endregion



    #region 筛选对比

    /// <summary>
    /// Holds one grade lesson so its Equals overloads can be passed as method groups to Any and
    /// Where over lists of categories, grades, subjects or squads. Categories, grades and subjects
    /// match on AutoId; squads match on GradeId.
    /// </summary>
    sealed class GradeLessonCompare
    {
        public EnVCGradeLesson gradeLesson;

        public bool Equals(EnVCLessonCategory category)
        {
            return category.AutoId == gradeLesson.LessonCategoryId;
        }


        public bool Equals(EnVCGrade grade)
        {
            return grade.AutoId == gradeLesson.GradeId;
        }

        public bool Equals(EnVCSubject subject)
        {
            return subject.AutoId == gradeLesson.SubjectId;
        }

        public bool Equals(EnVCSquad squad)
        {
            return squad.GradeId == gradeLesson.GradeId;
        }
    }

    /// <summary>
    /// Holds one lesson and matches rows by AutoId against the lesson's first-slot teacher,
    /// classroom and resource, its grade lesson or its category.
    /// </summary>
    sealed class LessonCompare
    {
        public EnVCLesson lesson;

        public bool Equals(EnVCTeacher teacher)
        {
            return teacher.AutoId == lesson.Teacher1Id;
        }

        public bool Equals(EnVCClassroom classroom)
        {
            return classroom.AutoId == lesson.Classroom1Id;
        }

        public bool Equals(EnVCResource resource)
        {
            return resource.AutoId == lesson.Resource1Id;
        }

        public bool Equals(EnVCGradeLesson gradeLesson)
        {
            return gradeLesson.AutoId == lesson.GradeLessonId;
        }

        public bool Equals(EnVCLessonCategory lessonCategory)
        {
            return lessonCategory.AutoId == lesson.LessonCategoryId;
        }
    }

    /// <summary>
    /// Holds one id from a lesson's Each…Id sequences and matches any squad, subject, teacher,
    /// classroom or resource whose AutoId equals it.
    /// </summary>
    sealed class LongCompare
    {
        public long source;

        public bool Equals(EnVCSquad squad)
        {
            return squad.AutoId == source;
        }

        public bool Equals(EnVCSubject subject)
        {
            return subject.AutoId == source;
        }

        public bool Equals(EnVCTeacher teacher)
        {
            return teacher.AutoId == source;
        }

        public bool Equals(EnVCClassroom classroom)
        {
            return classroom.AutoId == source;
        }

        public bool Equals(EnVCResource resource)
        {
            return resource.AutoId == source;
        }
    }

    #endregion

    #endregion

    #endregion
}
