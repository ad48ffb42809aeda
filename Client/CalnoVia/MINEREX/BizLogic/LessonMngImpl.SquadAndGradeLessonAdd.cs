/*
 * Keeps a squad's per-class lesson rows consistent with its grade's lesson plan, and clears
 * classroom and resource ids out of lessons and meetings when those ids must no longer be
 * referenced. Grade lessons act as templates: CreateSquadGradeLessons, SyncSquadLessons and
 * RemoveSquadLessons turn them into one lesson per squad, while AddGradeLesson fans a new grade
 * lesson out to every squad already in the grade. Every query and delete is limited to the
 * solution id of the entity being handled. Sync and remove delete lesson acts, pre-schedules and
 * relation/rule data before the lessons themselves. Adding a grade lesson runs inside a
 * transaction that commits only when no conflicting multi-squad lesson exists.
 */
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using Data;
namespace CalnoVia.MINEREX.BizLogic
{
    public partial class LessonMngImpl
    {
        /// <summary>
        /// Clears every reference to entity.AutoId from lessons and meetings in the same solution
        /// by setting the matching field to 0 and saving each row. Lessons are read back with a
        /// multi-attribute condition on the id, so only lessons that can hold it are loaded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearClassroomReferences(ISlnEntity entity)
        {
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), entity.SolutionId));
            whereList.Add(new WhereNodeIntMultiattribute(StringTable.Strings.x18ZyIKtY(4028), entity.AutoId));
            System.Collections.Generic.IList<EnVCLesson> list = dbHelper.Query<EnVCLesson>(whereList);
            // Each of the six classroom slots is checked on its own, so several slots holding the
            // same id are all cleared. For example, with Classroom1Id = 7, Classroom4Id = 7 and
            // Classroom2Id = 3, removing classroom 7 zeroes slots 1 and 4 and leaves slot 3
            // unchanged.
            foreach (EnVCLesson enVCLesson in list)
            {
                if (enVCLesson.Classroom1Id == entity.AutoId)
                {
                    enVCLesson.Classroom1Id = 0L;
                }
                if (enVCLesson.Classroom2Id == entity.AutoId)
                {
                    enVCLesson.Classroom2Id = 0L;
                }
                if (enVCLesson.Classroom3Id == entity.AutoId)
                {
                    enVCLesson.Classroom3Id = 0L;
                }
                if (enVCLesson.Classroom4Id == entity.AutoId)
                {
                    enVCLesson.Classroom4Id = 0L;
                }
                if (enVCLesson.Classroom5Id == entity.AutoId)
                {
                    enVCLesson.Classroom5Id = 0L;
                }
                if (enVCLesson.Classroom6Id == entity.AutoId)
                {
                    enVCLesson.Classroom6Id = 0L;
                }
                ThisModule.Business.Update<EnVCLesson>(enVCLesson, new string[]
                {
                });
            }
            ORMDbHelperImpl dbHelper2 = ThisModule.DbHelper;
            WhereList whereList2 = new WhereList();
            whereList2.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), entity.SolutionId));
            // Meetings carry a single classroom field, so a plain equality match on entity.AutoId
            // is enough here.
            whereList2.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(4196), entity.AutoId));
            System.Collections.Generic.IList<EnVCMeeting> list2 = dbHelper2.Query<EnVCMeeting>(whereList2);
            foreach (EnVCMeeting enVCMeeting in list2)
            {
                // mTime is stamped and the field key is passed to Update, so the cleared classroom
                // field is saved together with the new time.
                enVCMeeting.ClassroomId = 0L;
                enVCMeeting.mTime = TimeHelper.GetTime();
                ThisModule.Business.Update<EnVCMeeting>(enVCMeeting, new string[]
                {
                    StringTable.Strings.x18ZyIKtY(4196)
                });
            }
        }

        /// <summary>
        /// Works like the classroom variant but goes over the six resource slots, and it touches
        /// lessons only, not meetings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearResourceReferences(ISlnEntity entity)
        {
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), entity.SolutionId));
            whereList.Add(new WhereNodeIntMultiattribute(StringTable.Strings.x18ZyIKtY(4222), entity.AutoId));
            System.Collections.Generic.IList<EnVCLesson> list = dbHelper.Query<EnVCLesson>(whereList);
            foreach (EnVCLesson enVCLesson in list)
            {
                if (enVCLesson.Resource1Id == entity.AutoId)
                {
                    enVCLesson.Resource1Id = 0L;
                }
                if (enVCLesson.Resource2Id == entity.AutoId)
                {
                    enVCLesson.Resource2Id = 0L;
                }
                if (enVCLesson.Resource3Id == entity.AutoId)
                {
                    enVCLesson.Resource3Id = 0L;
                }
                if (enVCLesson.Resource4Id == entity.AutoId)
                {
                    enVCLesson.Resource4Id = 0L;
                }
                if (enVCLesson.Resource5Id == entity.AutoId)
                {
                    enVCLesson.Resource5Id = 0L;
                }
                if (enVCLesson.Resource6Id == entity.AutoId)
                {
                    enVCLesson.Resource6Id = 0L;
                }
                ThisModule.Business.Update<EnVCLesson>(enVCLesson, new string[]
                {
                });
            }
        }

        /// <summary>
        /// Creates one lesson for this squad from each grade lesson of its grade and saves them in
        /// a single batch. For example, a grade with three grade lessons gives the squad three new
        /// lessons, each linked back through GradeLessonId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CreateSquadGradeLessons(EnVCSquad squad)
        {
            // A squad with no grade (GradeId 0) has no template to copy, so nothing is created.
            if (squad.GradeId == 0L)
            {
                return;
            }
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(1330), squad.GradeId));
            System.Collections.Generic.IList<EnVCGradeLesson> list = dbHelper.Query<EnVCGradeLesson>(whereList);
            // Returning here avoids calling Add_List with an empty batch.
            if (list.Count == 0)
            {
                return;
            }
            System.Collections.Generic.List<EnVCLesson> list2 = new System.Collections.Generic.List<EnVCLesson>();
            foreach (EnVCGradeLesson enVCGradeLesson in list)
            {
                // New rows are marked IsOutOfSync and copy the counts, category, balance group and
                // subject from the template, with the squad as Squad1Id.
                EnVCLesson item = new EnVCLesson
                {
                    SolutionId = squad.SolutionId,
                    LessonCategoryId = enVCGradeLesson.LessonCategoryId,
                    CombinedKind = LessonCombinedKind.Standard,
                    GradeLessonId = enVCGradeLesson.AutoId,
                    LessonActCount = enVCGradeLesson.LessonActCount,
                    DblLessonActCount = enVCGradeLesson.DblLessonActCount,
                    GroupForBalance = enVCGradeLesson.GroupForBalance,
                    Subject1Id = enVCGradeLesson.SubjectId,
                    Squad1Id = squad.AutoId,
                    IsOutOfSync = true,
                    cTime = TimeHelper.GetTime()
                };
                list2.Add(item);
            }
            ThisModule.DbHelper.Add_List<EnVCLesson>(list2);
        }

        /// <summary>
        /// Brings the squad's existing lessons into line with the grade lessons of its current
        /// grade. Each grade lesson either updates a matching lesson or adds a new one, and lessons
        /// left unmatched are deleted with their dependent rows. Example: the squad has lessons for
        /// subjects A and B and the grade now plans A and C, so A is updated, C is inserted and B
        /// is deleted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SyncSquadLessons(EnVCSquad squad, long oldGradeId)
        {
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            // The squad's lessons are found by squad id together with a not-null condition on a
            // further field, so only lessons meeting both conditions take part in the sync.
            whereList.Add(new WhereNodeNull(StringTable.Strings.x18ZyIKtY(574), false));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(4378), squad.AutoId));
            WhereList whereList2 = whereList;
            System.Collections.Generic.IList<EnVCLesson> list = ThisModule.DbHelper.Query<EnVCLesson>(whereList2);
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList3 = new WhereList();
            whereList3.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            whereList3.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(1330), squad.GradeId));
            System.Collections.Generic.IList<EnVCGradeLesson> list2 = dbHelper.Query<EnVCGradeLesson>(whereList3);
            System.Collections.Generic.List<EnVCLesson> list3 = new System.Collections.Generic.List<EnVCLesson>();
            foreach (EnVCGradeLesson enVCGradeLesson in list2)
            {
                GradeLessonMatcher matcher = new GradeLessonMatcher();
                matcher.GradeLesson = enVCGradeLesson;
                // GradeLessonMatcher holds the current grade lesson, and its MatchesSubject
                // predicate picks the first existing lesson that fits it.
                int index = TorsaRen.Extend.TelriRio2.IndexOf<EnVCLesson>(list, new PKFunc<EnVCLesson, bool>(matcher.MatchesSubject));
                if (index >= 0)
                {
                    EnVCLesson enVCLesson = list[index];
                    enVCLesson.LessonCategoryId = enVCGradeLesson.LessonCategoryId;
                    enVCLesson.GradeLessonId = enVCGradeLesson.AutoId;
                    enVCLesson.LessonActCount = enVCGradeLesson.LessonActCount;
                    enVCLesson.DblLessonActCount = enVCGradeLesson.DblLessonActCount;
                    enVCLesson.IsOutOfSync = true;
                    list3.Add(enVCLesson);
                    // The matched lesson has already gone into list3 for saving. Setting its slot
                    // to null means that after the loop, list holds only unmatched lessons and
                    // nulls.
                    list[index] = null;
                }
                else
                {
                    // cTime is not set at this point; the save loop below stamps it when the row
                    // is inserted.
                    EnVCLesson item = new EnVCLesson
                    {
                        SolutionId = squad.SolutionId,
                        LessonCategoryId = enVCGradeLesson.LessonCategoryId,
                        CombinedKind = LessonCombinedKind.Standard,
                        GradeLessonId = enVCGradeLesson.AutoId,
                        LessonActCount = enVCGradeLesson.LessonActCount,
                        DblLessonActCount = enVCGradeLesson.DblLessonActCount,
                        GroupForBalance = enVCGradeLesson.GroupForBalance,
                        Subject1Id = enVCGradeLesson.SubjectId,
                        Squad1Id = squad.AutoId,
                        IsOutOfSync = true
                    };
                    list3.Add(item);
                }
            }
            // The IsLessonPresent filter is built once, kept in the LessonFilter field and reused
            // on later calls; the same caching is used for the selectors below.
            list = TorsaRen.Extend.TelriRio2.ToList<EnVCLesson>(TorsaRen.Extend.TelriRio2.Where<EnVCLesson>(list, LessonFilter ?? (LessonFilter = new PKFunc<EnVCLesson, bool>(IsLessonPresent))));
            ORMDbHelperImpl dbHelper2 = ThisModule.DbHelper;
            WhereList whereList4 = new WhereList();
            whereList4.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            // Lesson acts and pre-schedules whose key is among the ids selected from the leftover
            // lessons are deleted before the lessons themselves, so no dependent row is left after
            // its lesson is gone.
            whereList4.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(604), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list, LessonCategoryIdSelector ?? (LessonCategoryIdSelector = new PKFunc<EnVCLesson, long>(GetLessonAutoId20)))));
            dbHelper2.Delete_Where<EnVCLessonAct>(whereList4);
            ORMDbHelperImpl dbHelper3 = ThisModule.DbHelper;
            WhereList whereList5 = new WhereList();
            whereList5.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            whereList5.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(604), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list, LessonActCountSelector ?? (LessonActCountSelector = new PKFunc<EnVCLesson, long>(GetLessonAutoId21)))));
            dbHelper3.Delete_Where<EnVCPreSchedule>(whereList5);
            // RlnAndRuleMng.DeleteLessons is called once for each lesson about to be deleted, so
            // its related data is removed in the same pass.
            foreach (EnVCLesson lessonModel in list)
            {
                ThisModule.RlnAndRuleMng.DeleteLessons(lessonModel);
            }
            ThisModule.DbHelper.Delete_List<EnVCLesson>(list);
            foreach (EnVCLesson lessonModel2 in list3)
            {
                // An AutoId above 0 means the lesson came from the database and is updated with
                // mTime; lessons built in this call have no id yet and are inserted with cTime.
                if (lessonModel2.AutoId > 0L)
                {
                    lessonModel2.mTime = TimeHelper.GetTime();
                    ThisModule.Business.Update<EnVCLesson>(lessonModel2, new string[]
                    {
                    });
                }
                else
                {
                    lessonModel2.cTime = TimeHelper.GetTime();
                    ThisModule.Business.Insert<EnVCLesson>(lessonModel2);
                }
            }
        }

        /// <summary>
        /// Deletes every lesson of the squad, together with its lesson acts, pre-schedules and
        /// relation/rule data, then rebuilds the lessons from the squad's current grade.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RemoveSquadLessons(EnVCSquad squad, long oldGradeId)
        {
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            whereList.Add(new WhereNodeNull(StringTable.Strings.x18ZyIKtY(574), false));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(4378), squad.AutoId));
            WhereList whereList2 = whereList;
            System.Collections.Generic.IList<EnVCLesson> list = ThisModule.DbHelper.Query<EnVCLesson>(whereList2);
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList3 = new WhereList();
            whereList3.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            // The ?? here creates LessonActIdSelector on first use, so it is already set when the
            // next condition reuses it directly.
            whereList3.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(604), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list, LessonActIdSelector ?? (LessonActIdSelector = new PKFunc<EnVCLesson, long>(GetLessonAutoId22)))));
            dbHelper.Delete_Where<EnVCLessonAct>(whereList3);
            WhereList whereList4 = new WhereList();
            whereList4.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), squad.SolutionId));
            whereList4.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(604), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list, LessonActIdSelector)));
            dbHelper.Delete_Where<EnVCPreSchedule>(whereList4);
            foreach (EnVCLesson lessonModel in list)
            {
                ThisModule.RlnAndRuleMng.DeleteLessons(lessonModel);
            }
            ThisModule.DbHelper.Delete_List<EnVCLesson>(list);
            // After the rebuild call, a squad whose GradeId is 0 is left with no lessons at all.
            CreateSquadGradeLessons(squad);
        }

        /// <summary>
        /// Checks a new grade lesson and then hands it to AddGradeLesson_Internal. A failure
        /// returns a null value with a message instead of throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KeyText<EnVCGradeLessonEx> AddGradeLesson(EnVCGradeLesson value)
        {
            // If validation fails, its message text is passed straight back to the caller.
            KeyText<bool> keyText = this.ValidateGradeLesson(value);
            if (!keyText.Key)
            {
                return new KeyText<EnVCGradeLessonEx>(null, keyText.Text);
            }
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), value.SolutionId));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(1330), value.GradeId));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(2438), value.SubjectId));
            WhereList whereList2 = whereList;
            // The category only narrows the duplicate check when it is set. With LessonCategoryId
            // 0, any grade lesson for the same grade and subject counts as a duplicate, whatever
            // its category.
            if (value.LessonCategoryId > 0L)
            {
                whereList2.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(454), value.LessonCategoryId));
            }
            if (ThisModule.DbHelper.GetCount<EnVCGradeLesson>(whereList2) > 0)
            {
                return new KeyText<EnVCGradeLessonEx>(null, StringTable.Strings.x18ZyIKtY(4398));
            }
            return this.AddGradeLesson_Internal(value);
        }

        /// <summary>
        /// Saves the grade lesson and gives each squad of the grade a matching lesson. Where a
        /// squad already has a single-squad lesson for the subject, that row is reused instead of a
        /// new one being inserted. Returns the saved grade lesson with its lessons in ExItems, or a
        /// null value and a message when a multi-squad lesson is in the way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KeyText<EnVCGradeLessonEx> AddGradeLesson_Internal(EnVCGradeLesson value)
        {
            ORMDbHelperImpl dbHelper = ThisModule.DbHelper;
            WhereList whereList = new WhereList();
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), value.SolutionId));
            whereList.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(1330), value.GradeId));
            // One pending lesson is built per squad now in the grade; these go into list2 and are
            // not saved until inside the transaction.
            System.Collections.Generic.IList<EnVCSquad> list = dbHelper.Query<EnVCSquad>(whereList);
            System.Collections.Generic.List<EnVCLesson> list2 = new System.Collections.Generic.List<EnVCLesson>();
            foreach (EnVCSquad enVCSquad in list)
            {
                list2.Add(new EnVCLesson
                {
                    SolutionId = value.SolutionId,
                    CombinedKind = LessonCombinedKind.Standard,
                    LessonCategoryId = value.LessonCategoryId,
                    Squad1Id = enVCSquad.AutoId,
                    Subject1Id = value.SubjectId,
                    LessonActCount = value.LessonActCount,
                    DblLessonActCount = value.DblLessonActCount,
                    GroupForBalance = value.GroupForBalance,
                    IsOutOfSync = true,
                    OddEvenWeek = value.OddEvenWeek,
                    Remark = value.Remark,
                    ExTeacherIdList = value.TeacherIds
                });
            }
            ORMDbHelperImpl dbHelper2 = ThisModule.DbHelper;
            WhereList whereList2 = new WhereList();
            whereList2.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), value.SolutionId));
            // All lessons of the solution are loaded so that a new Sequence can be taken from the
            // highest existing one.
            System.Collections.Generic.IList<EnVCLesson> list3 = dbHelper2.Query<EnVCLesson>(whereList2);
            using (ITransactionProvider transactionProvider = ThisModule.GetTransactionProvider())
            {
                transactionProvider.Begin();
                KeyText<EnVCGradeLessonEx> result;
                try
                {
                    value.cTime = TimeHelper.GetTime();
                    // The grade lesson is inserted first, so value.AutoId is available when
                    // GradeLessonId is set on each lesson below.
                    ThisModule.Business.Insert<EnVCGradeLesson>(value);
                    ORMDbHelperImpl dbHelper3 = ThisModule.DbHelper;
                    WhereList whereList3 = new WhereList();
                    whereList3.Add(new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), value.SolutionId));
                    // Existing lessons are looked up by the squads of the pending lessons and by
                    // their subjects, both drawn from list2.
                    whereList3.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(4378), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list2, LessonActFilters.LessonOrderKey ?? (LessonActFilters.LessonOrderKey = new PKFunc<EnVCLesson, long>(LessonActFilters.Instance.GetSquad1Id)))));
                    whereList3.Add(new WhereNodeIntIn(StringTable.Strings.x18ZyIKtY(4426), TorsaRen.Extend.TelriRio2.Select<EnVCLesson, long>(list2, LessonActFilters.LessonSquadKey ?? (LessonActFilters.LessonSquadKey = new PKFunc<EnVCLesson, long>(LessonActFilters.Instance.GetSubject1Id)))));
                    System.Collections.Generic.IList<EnVCLesson> list4 = dbHelper3.Query<EnVCLesson>(whereList3);
                    // If any such lesson matches HasMultipleSquads, the result is an error message
                    // built from the grade and subject names, and Commit is never reached on this
                    // path.
                    if (TorsaRen.Extend.TelriRio2.Any<EnVCLesson>(list4, LessonActFilters.IsTopLesson ?? (LessonActFilters.IsTopLesson = new PKFunc<EnVCLesson, bool>(LessonActFilters.Instance.HasMultipleSquads))))
                    {
                        result = new KeyText<EnVCGradeLessonEx>(null, value.Grade.Name + StringTable.Strings.x18ZyIKtY(4450) + value.Subject.Name + StringTable.Strings.x18ZyIKtY(4460));
                    }
                    else
                    {
                        // For each lesson matching HasSingleSquad, the pending lesson with the
                        // same squad and subject takes over its AutoId, Sequence and teacher and
                        // classroom lists. It is flagged IsUpdate so it is not inserted a second
                        // time.
                        foreach (EnVCLesson enVCLesson in TorsaRen.Extend.TelriRio2.Where<EnVCLesson>(list4, LessonActFilters.HasAssemblage ?? (LessonActFilters.HasAssemblage = new PKFunc<EnVCLesson, bool>(LessonActFilters.Instance.HasSingleSquad))))
                        {
                            LessonMatcher matcher = new LessonMatcher();
                            matcher.has = enVCLesson;
                            EnVCLesson enVCLesson2 = TorsaRen.Extend.TelriRio2.FirstOrDefault<EnVCLesson>(list2, new PKFunc<EnVCLesson, bool>(matcher.MatchesSquadAndSubject));
                            if (enVCLesson2 != null)
                            {
                                enVCLesson2.IsUpdate = true;
                                enVCLesson2.AutoId = enVCLesson.AutoId;
                                enVCLesson2.Sequence = enVCLesson.Sequence;
                                enVCLesson2.ExTeacherIdList = enVCLesson.ExTeacherIdList;
                                enVCLesson2.ExClassroomIdList = enVCLesson.ExClassroomIdList;
                                AddModify(enVCLesson2);
                            }
                        }
                        // The returned object wraps value and shares list2 as ExItems, so the
                        // changes made to the lessons below also appear in the result.
                        EnVCGradeLessonEx enVCGradeLessonEx = new EnVCGradeLessonEx(value);
                        enVCGradeLessonEx.ExItems = list2;
                        foreach (EnVCLesson enVCLesson3 in list2)
                        {
                            enVCLesson3.GradeLessonId = value.AutoId;
                            enVCLesson3.cTime = TimeHelper.GetTime();
                            // Only lessons without a Sequence get a new one; lessons that took
                            // over an existing row keep the one they copied.
                            if (string.IsNullOrEmpty(enVCLesson3.Sequence))
                            {
                                // The next code comes from the maximum Sequence in list3. Because
                                // each inserted lesson is added to list3, the next lesson without
                                // a sequence starts from that new value. If the maximum is S, the
                                // first new lesson gets the code after S and the second gets the
                                // one after that.
                                string maxSequence = TorsaRen.Extend.TelriRio2.Max<EnVCLesson>(list3, LessonActFilters.LessonNameKey ?? (LessonActFilters.LessonNameKey = new PKFunc<EnVCLesson, string>(LessonActFilters.Instance.GetSequence)));
                                enVCLesson3.Sequence = TorsaRen.Extend.ExStringCode.GetNextStringCode(maxSequence, StringTable.Strings.x18ZyIKtY(4502));
                            }
                            // Lessons flagged IsUpdate were already passed to AddModify above, so
                            // only new lessons are inserted here.
                            if (!enVCLesson3.IsUpdate)
                            {
                                ThisModule.Business.Insert<EnVCLesson>(enVCLesson3);
                                list3.Add(enVCLesson3);
                                AddModify(enVCLesson3);
                            }
                        }
                        // Commit runs only after the grade lesson and all new lessons have been
                        // inserted without an exception.
                        transactionProvider.Commit();
                        result = new KeyText<EnVCGradeLessonEx>(enVCGradeLessonEx);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception rolls back the grade lesson insert and all lesson inserts made
                    // in this transaction, then is thrown again to the caller.
                    transactionProvider.Rollback();
                    throw ex;
                }
                return result;
            }
        }
    }
}
