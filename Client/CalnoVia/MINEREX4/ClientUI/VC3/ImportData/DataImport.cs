/*
 * Applies the result of an import merge to the open solution through the solution engine's
 * managers, one kind of record at a time. Each entry point takes an ImportDataMerger whose entries
 * carry a DataMergeResult. For each entry it adds, modifies or deletes the matching record, and it
 * resolves grades, squads, subjects, teachers and classrooms by name through the base-data
 * provider. The order inside each method matters: records that later steps look up by name are
 * written first, and the client module is synchronized before dependent data is read back. An
 * optional progress handler is called once per handled entry and can stop the run by setting
 * Cancel, but writes already made are not undone.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// 导入数据中间类
    /// </summary>
    public static class DataImport
    {
        /// <summary>
        /// 导入中心数据
        /// </summary>
        internal static TorsaRen.Extend.KeyText<IList<string>> ImportBaseData(ImportDataMerger merger, EventHandler<ProgressEventArgs> progressHandler)
        {
            // maximum is only computed when a handler is given; without one no progress events are
            // raised, so the totals stay 0 and are never read.
            int maximum = 0;
            int progress = 0;
            if (progressHandler != null)
            {
                // Sums the entries that will write across the five lists. For example, 2 grade
                // adds, 1 squad delete and 3 teacher updates give a maximum of 6.
                maximum = merger.GetGrademerges().Count((EtpGradeMerge f) => f.MergeResult == DataMergeResult.ToAdd || f.MergeResult == DataMergeResult.ToDelete || f.MergeResult == DataMergeResult.ToUpdate);
                maximum += merger.GetGradesquadmerges().Count((EtpGradeSquadMerge f) => f.MergeResult == DataMergeResult.ToAdd || f.MergeResult == DataMergeResult.ToDelete || f.MergeResult == DataMergeResult.ToUpdate);
                maximum += merger.GetSMlist().Count(f => (f.MergeResult == DataMergeResult.ToAdd || f.MergeResult == DataMergeResult.ToDelete) || f.MergeResult == DataMergeResult.ToUpdate);
                maximum += merger.GetTeacherMerges().Count(f => (f.MergeResult == DataMergeResult.ToAdd || f.MergeResult == DataMergeResult.ToDelete) || f.MergeResult == DataMergeResult.ToUpdate);
                maximum += merger.GetClassroommerges().Count(f => (f.MergeResult == DataMergeResult.ToAdd || f.MergeResult == DataMergeResult.ToDelete) || f.MergeResult == DataMergeResult.ToUpdate);
            }
            // Collects readable failure messages. Only the subject add and modify calls below
            // write to it, and it is returned both when the run completes and when it is
            // cancelled.
            List<string> list = new List<string>();
            foreach (EtpGradeMerge item in merger.GetGrademerges())
            {
                // Entries with any other merge result are skipped without a progress tick and
                // without any write.
                if (item.MergeResult == DataMergeResult.ToAdd || item.MergeResult == DataMergeResult.IsSame || item.MergeResult == DataMergeResult.ToUpdate || item.MergeResult == DataMergeResult.ToDelete)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs
                        {
                            Progress = progress,
                            ProgressInfo = "年级信息导入",
                            ProgressMaximum = maximum
                        };
                        // The handler runs synchronously with a null sender, so it can set Cancel
                        // on the same args object that is checked on the next line.
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            // Cancelling returns the messages gathered so far, and grades already
                            // written in earlier passes stay in the solution. Every loop in this
                            // method cancels the same way.
                            KeyText<IList<string>> keyText = new KeyText<IList<string>>(list, "已手动取消操作");
                            return keyText;
                        }
                    }
                    if (item.MergeResult == DataMergeResult.ToDelete)
                    {
                        // Deletion uses CurrentValue, the record already stored in the solution,
                        // not the imported NewValue.
                        VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteGrade(item.CurrentValue);
                        continue;
                    }
                    // NewValue itself is handed to the add or modify call, so it is stamped with
                    // the current solution's id before either call.
                    item.NewValue.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
                    if (item.MergeResult == DataMergeResult.ToAdd)
                    {
                        VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddGrade(item.NewValue);
                    }
                    else if (item.MergeResult == DataMergeResult.ToUpdate || item.NewValue.Sequence != item.CurrentValue.Sequence)
                    {
                        // This branch also takes IsSame entries whose Sequence differs from the
                        // stored one, so a change of order alone causes a modify. The stored
                        // AutoId is put on NewValue so that it carries the existing grade's
                        // identity.
                        item.NewValue.AutoId = item.CurrentValue.AutoId;
                        VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifyGrade(item.NewValue);
                    }
                }
            }
            // The provider is obtained only after the grade loop and the synchronization call. The
            // squad loop below finds each squad's grade by name through this provider, so grades
            // must be processed first.
            VC4WinFmApp.TrySynchronizationClientModule();
            DataProviderBaseData dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            foreach (EtpGradeSquadMerge item2 in merger.GetGradesquadmerges())
            {
                if (item2.MergeResult == DataMergeResult.ToAdd || item2.MergeResult == DataMergeResult.IsSame || item2.MergeResult == DataMergeResult.ToUpdate || item2.MergeResult == DataMergeResult.ToDelete)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs
                        {
                            Progress = progress,
                            ProgressInfo = "班级信息导入",
                            ProgressMaximum = maximum
                        };
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            KeyText<IList<string>> keyText = new KeyText<IList<string>>(list, "已手动取消操作");
                            return keyText;
                        }
                    }
                    if (item2.MergeResult == DataMergeResult.ToDelete)
                    {
                        // Squads are found by their stored name. If that name is not found, the
                        // delete is skipped instead of being passed a null.
                        EnVCSquad enVCSquad = dataProviderBaseData.TryGetSquad(item2.CurrentValue.SquadName);
                        if (enVCSquad != null)
                        {
                            VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.DeleteSquad(enVCSquad);
                        }
                        continue;
                    }
                    // If the grade name does not resolve, GradeId falls back to 0. Sequence is
                    // taken from the merge entry itself, not from NewValue.
                    EnVCGrade enVCGrade = dataProviderBaseData.TryGetGrade(item2.NewValue.GradeName);
                    EnVCSquad enVCSquad2 = new EnVCSquad
                    {
                        GradeId = ((enVCGrade == null) ? 0 : enVCGrade.AutoId),
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        Name = item2.NewValue.SquadName,
                        ShortName = item2.NewValue.SquadShortName,
                        Sequence = item2.Sequence
                    };
                    if (item2.MergeResult == DataMergeResult.ToAdd)
                    {
                        VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddSquad(enVCSquad2);
                        continue;
                    }
                    // For entries that are not adds, the stored squad is looked up by the imported
                    // name, so the name is what links an imported row to its existing record.
                    EnVCSquad enVCSquad3 = dataProviderBaseData.TryGetSquad(item2.NewValue.SquadName);
                    // As with grades, an IsSame entry whose Sequence differs from the stored squad
                    // also leads to a modify, with the stored AutoId copied over.
                    if (item2.MergeResult == DataMergeResult.ToUpdate || item2.Sequence != enVCSquad3.Sequence)
                    {
                        enVCSquad2.AutoId = enVCSquad3.AutoId;
                        VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifySquad(enVCSquad2);
                    }
                }
            }
            foreach (EtpSubjectMerge item3 in merger.GetSMlist())
            {
                if (item3.MergeResult == DataMergeResult.ToAdd || item3.MergeResult == DataMergeResult.IsSame || item3.MergeResult == DataMergeResult.ToUpdate || item3.MergeResult == DataMergeResult.ToDelete)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs
                        {
                            Progress = progress,
                            ProgressInfo = "学科信息导入",
                            ProgressMaximum = maximum
                        };
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            KeyText<IList<string>> keyText = new KeyText<IList<string>>(list, "已手动取消操作");
                            return keyText;
                        }
                    }
                    if (item3.MergeResult == DataMergeResult.ToDelete)
                    {
                        // The subject to delete is looked up by the name held in CurrentValue.
                        EnVCSubject enVCSubject = dataProviderBaseData.TryGetSubject(item3.CurrentValue.Name);
                        VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.DeleteSubject(enVCSubject);
                        continue;
                    }
                    EnVCSubject enVCSubject2 = new EnVCSubject
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        Name = item3.NewValue.Name,
                        ShortName = item3.NewValue.ShortName,
                        Sequence = item3.Sequence
                    };
                    if (item3.MergeResult == DataMergeResult.ToAdd)
                    {
                        // AddSubject reports failure by returning a null Key and a reason in Text.
                        // The failure is recorded as a message and the loop moves on to the next
                        // subject.
                        KeyText<EnVCSubject> keyText2 = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.AddSubject(enVCSubject2);
                        if (keyText2.Key == null)
                        {
                            list.Add("添加学科" + enVCSubject2.Name + "时失败，失败原因：" + keyText2.Text);
                        }
                        continue;
                    }
                    // Looked up by the imported name; an update, or an IsSame entry with a changed
                    // Sequence, is then written with the stored subject's AutoId.
                    EnVCSubject enVCSubject3 = dataProviderBaseData.TryGetSubject(enVCSubject2.Name);
                    if (item3.MergeResult == DataMergeResult.ToUpdate || item3.Sequence != enVCSubject3.Sequence)
                    {
                        enVCSubject2.AutoId = enVCSubject3.AutoId;
                        // ModifySubject returns false in Key on failure, and its Text becomes part
                        // of the message added to the list.
                        KeyText<bool> keyText3 = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ModifySubject(enVCSubject2);
                        if (!keyText3.Key)
                        {
                            list.Add("修改学科" + enVCSubject2.Name + "时失败，失败原因：" + keyText3.Text);
                        }
                    }
                }
            }
            // Teachers follow the same add, modify and delete pattern as subjects. Their manager
            // calls are not checked here, so teacher failures never reach the message list.
            foreach (EtpTeacherMerge item4 in merger.GetTeacherMerges())
            {
                if (item4.MergeResult == DataMergeResult.ToAdd || item4.MergeResult == DataMergeResult.IsSame || item4.MergeResult == DataMergeResult.ToUpdate || item4.MergeResult == DataMergeResult.ToDelete)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs
                        {
                            Progress = progress,
                            ProgressInfo = "教师信息导入",
                            ProgressMaximum = maximum
                        };
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            KeyText<IList<string>> keyText = new KeyText<IList<string>>(list, "已手动取消操作");
                            return keyText;
                        }
                    }
                    if (item4.MergeResult == DataMergeResult.ToDelete)
                    {
                        EnVCTeacher enVCTeacher = dataProviderBaseData.TryGetTeacher(item4.CurrentValue.Name);
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.DeleteTeacher(enVCTeacher);
                        continue;
                    }
                    // Only the solution id, Name and Sequence are set on the teacher that is added
                    // or modified.
                    EnVCTeacher enVCTeacher2 = new EnVCTeacher
                    {
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        Name = item4.NewValue.Name,
                        Sequence = item4.Sequence
                    };
                    if (item4.MergeResult == DataMergeResult.ToAdd)
                    {
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.AddTeacher(enVCTeacher2);
                        continue;
                    }
                    EnVCTeacher enVCTeacher3 = dataProviderBaseData.TryGetTeacher(enVCTeacher2.Name);
                    if (item4.MergeResult == DataMergeResult.ToUpdate || item4.Sequence != enVCTeacher3.Sequence)
                    {
                        enVCTeacher2.AutoId = enVCTeacher3.AutoId;
                        VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ModifyTeacher(enVCTeacher2);
                    }
                }
            }
            foreach (EtpClassroomMerge item5 in merger.GetClassroommerges())
            {
                // Uses the same filter as the other loops, written as an early continue.
                if (item5.MergeResult != DataMergeResult.ToAdd && item5.MergeResult != DataMergeResult.IsSame && item5.MergeResult != DataMergeResult.ToUpdate && item5.MergeResult != DataMergeResult.ToDelete)
                {
                    continue;
                }
                if (progressHandler != null)
                {
                    progress++;
                    ProgressEventArgs progressEventArgs = new ProgressEventArgs
                    {
                        Progress = progress,
                        ProgressInfo = "教室信息导入",
                        ProgressMaximum = maximum
                    };
                    progressHandler(null, progressEventArgs);
                    if (progressEventArgs.Cancel)
                    {
                        KeyText<IList<string>> keyText = new KeyText<IList<string>>(list, "已手动取消操作");
                        return keyText;
                    }
                }
                if (item5.MergeResult == DataMergeResult.ToDelete)
                {
                    EnVCClassroom enVCClassroom = dataProviderBaseData.TryGetClassroom(item5.CurrentValue.Name);
                    VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.DeleteClassroom(enVCClassroom);
                    continue;
                }
                // IsShare is true only when TheTypeText exactly equals 共有. Any other text,
                // including an empty one, gives a classroom that is not shared.
                EnVCClassroom enVCClassroom2 = new EnVCClassroom
                {
                    SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                    Name = item5.NewValue.Name,
                    IsShare = item5.NewValue.TheTypeText == "共有",
                    Sequence = item5.Sequence
                };
                if (item5.MergeResult == DataMergeResult.ToAdd)
                {
                    VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.AddClassroom(enVCClassroom2);
                    continue;
                }
                // The stored classroom is found by the imported name. An update, or an IsSame
                // entry with a changed Sequence, is written with its AutoId.
                EnVCClassroom enVCClassroom3 = dataProviderBaseData.TryGetClassroom(enVCClassroom2.Name);
                if (item5.MergeResult == DataMergeResult.ToUpdate || item5.Sequence != enVCClassroom3.Sequence)
                {
                    enVCClassroom2.AutoId = enVCClassroom3.AutoId;
                    VC4WinFmApp.SolutionEngine.BaseDataMng.AreaAndClassroomMng.ModifyClassroom(enVCClassroom2);
                }
            }
            // On completion Text is always 导入完成, even when the list holds failure messages, so
            // callers must check the list to see partial failures.
            KeyText<IList<string>> keyText4 = new KeyText<IList<string>>(list, "导入完成");
            return keyText4;
        }

        /// <summary>
        /// Imports groups of rules, each holding a member list of subjects or teachers. The result
        /// is true in every path; on cancel only Text changes to the cancel message.
        /// </summary>
        internal static TorsaRen.Extend.KeyText<bool> ImportGroupsOfRules(ImportDataMerger merger, EventHandler<ProgressEventArgs> progressHandler)
        {
            int maximum = 0;
            int progress = 0;
            if (progressHandler != null)
            {
                // Here an IsSame entry counts only when IsUpdateMemberList is set. The loop uses
                // the same condition, so progress ends exactly at maximum.
                maximum = merger.GetGrouprulemerges().Count(
                    f => ((f.MergeResult == DataMergeResult.IsSame && f.IsUpdateMemberList) || f.MergeResult == DataMergeResult.ToAdd
                      || f.MergeResult == DataMergeResult.ToDelete || f.MergeResult == DataMergeResult.ToUpdate));
            }

            foreach (EtpGroupOfRuleMerge item in merger.GetGrouprulemerges())
            {
                if ((item.MergeResult == DataMergeResult.IsSame && item.IsUpdateMemberList) || item.MergeResult == DataMergeResult.ToAdd
                      || item.MergeResult == DataMergeResult.ToDelete || item.MergeResult == DataMergeResult.ToUpdate)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs
                        {
                            Progress = progress,
                            ProgressInfo = "教师组分组信息导入",
                            ProgressMaximum = maximum
                        };
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            // Cancel still returns true, so callers can tell a cancel apart only
                            // by Text.
                            KeyText<bool> keyText = new KeyText<bool>(true, "已手动取消操作");
                            return keyText;
                        }
                    }

                    // A ToUpdate entry without IsUpdateMemberList passes the filter and ticks
                    // progress, but it matches none of these branches, so nothing is written for
                    // it.
                    if (item.MergeResult == DataMergeResult.ToDelete)
                    {
                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.DeleteGroupOfRule(item.CurrentValue);
                        continue;
                    }
                    else if (item.MergeResult == DataMergeResult.ToAdd)
                    {
                        // The new group takes its name and member type from NewValue and belongs
                        // to the current solution.
                        EnVCGroupOfRuleEx enVCGroupOfRuleEx = new EnVCGroupOfRuleEx
                        {
                            SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                            Name = item.NewValue.Name,
                            MemberTypeName = item.NewValue.MemberTypeName,
                        };

                        // Member names are turned into entity references now, so only subjects or
                        // teachers already in the solution become members.
                        enVCGroupOfRuleEx.Members = GetMembers(item);

                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.AddGroupOfRule(enVCGroupOfRuleEx);

                    }
                    else if (item.IsUpdateMemberList)
                    {
                        // Built from CurrentValue, the stored group, and then given a new member
                        // list resolved from the merge entry, so only Members comes from the
                        // import.
                        EnVCGroupOfRuleEx enVCGroupOfRuleEx = new EnVCGroupOfRuleEx(item.CurrentValue);

                        enVCGroupOfRuleEx.Members = GetMembers(item);

                        VC4WinFmApp.SolutionEngine.RlnAndRuleMng.ModifyGroupOfRule(enVCGroupOfRuleEx);
                    }
                }
            }
            // Success carries no message text, which separates it from the cancel result above.
            return new KeyText<bool>(true);
        }

        /// <summary>
        /// 获取组成员
        /// </summary>
        private static List<CalnoVia.MINEREX.Model.EntityIdf> GetMembers(EtpGroupOfRuleMerge etpGroupOfRuleMerge)
        {
            // Resolves each name in MemberList to a subject or a teacher, depending on
            // NewValue.MemberTypeName. Names that are not found are dropped, and any other member
            // type gives an empty list. For example, a teacher-type group with names A and B,
            // where only A exists, yields one EntityIdf.
            var groupOfRules = new List<CalnoVia.MINEREX.Model.EntityIdf>();
            // The provider is fetched on every call, so lookups see subjects and teachers as they
            // stand at that moment.
            var dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();

            foreach (var item in etpGroupOfRuleMerge.MemberList)
            {
                // The test compares against the short type name, so MemberTypeName must hold
                // exactly EnVCSubject or EnVCTeacher to match.
                if (etpGroupOfRuleMerge.NewValue.MemberTypeName == typeof(EnVCSubject).Name)
                {
                    var enVCSubject = dataProviderBaseData.TryGetSubject(item);
                    if (enVCSubject != null)
                        groupOfRules.Add(new EntityIdf(enVCSubject));
                }
                else if (etpGroupOfRuleMerge.NewValue.MemberTypeName == typeof(EnVCTeacher).Name)
                {
                    var enVCTeacher = dataProviderBaseData.TryGetTeacher(item);
                    if (enVCTeacher != null)
                        groupOfRules.Add(new EntityIdf(enVCTeacher));
                }
            }
            return groupOfRules;

        }

        /// <summary>
        /// 年级科目资源导入
        /// </summary>
        internal static TorsaRen.Extend.KeyText<bool> ImportLessonData(ImportDataMerger merger, EventHandler<ProgressEventArgs> progressHandler)
        {
            // maximum stays 0 unless a handler is given, in which case it sums the grade-lesson
            // and squad-resource entries marked to add, delete or update.
            int maximum = 0;
            int progress = 0;
            if (progressHandler != null)
            {
                // For example, 4 grade-lesson updates and 5 squad-resource adds give a maximum of
                // 9.
                maximum = merger.GetGradesubjectActcountmerges().Count(f => f.MergeResult == DataMergeResult.ToAdd
                || f.MergeResult == DataMergeResult.ToDelete || f.MergeResult == DataMergeResult.ToUpdate);
                maximum += merger.GetSquadsubjectresourcemerges().Count(f => f.MergeResult == DataMergeResult.ToAdd
                || f.MergeResult == DataMergeResult.ToDelete || f.MergeResult == DataMergeResult.ToUpdate);
            }

            var dataProviderBaseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            // Grade lessons are listed once before the loop. Deletes and updates find their stored
            // row in this list by grade id and subject id, so a grade lesson added earlier in the
            // same loop is not in it.
            var enVCGradeLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();

            //导入：年级课时数(处理合并、年级课时)
            foreach (EtpGradeSubjectActCountMerge item in merger.GetGradesubjectActcountmerges())
            {
                if (item.MergeResult == DataMergeResult.ToUpdate || item.MergeResult == DataMergeResult.ToAdd
                || item.MergeResult == DataMergeResult.ToDelete)
                {
                    if (progressHandler != null)
                    {
                        progress++;
                        ProgressEventArgs progressEventArgs = new ProgressEventArgs { Progress = progress, ProgressInfo = "年级课时信息导入", ProgressMaximum = maximum };
                        progressHandler(null, progressEventArgs);
                        if (progressEventArgs.Cancel)
                        {
                            KeyText<bool> keyText = new KeyText<bool>(true, "已手动取消操作");
                            return keyText;
                        }
                    }
                    // For a delete, the grade and subject are resolved from the stored names. If
                    // either name or the matching grade lesson is not found, nothing is deleted.
                    if (item.MergeResult == DataMergeResult.ToDelete)
                    {
                        //根据课时设置（currentValue）的年级科目信息重置课时
                        var enVCGrade = dataProviderBaseData.TryGetGrade(item.CurrentValue.GradeName);
                        var enVCSubject = dataProviderBaseData.TryGetSubject(item.CurrentValue.SubjectName);
                        if (enVCGrade != null && enVCSubject != null)
                        {
                            var enVCGradeLesson = enVCGradeLessons.FirstOrDefault(o => o.GradeId == enVCGrade.AutoId && o.SubjectId == enVCSubject.AutoId);//获取对应当前方案的课时设置数据
                            if (enVCGradeLesson != null)
                                VC4WinFmApp.SolutionEngine.LessonMng.DeleteGradeLesson(enVCGradeLesson);
                        }
                    }
                    else
                    {
                        //如果不存在年级课时（NewValue）的年级或学科，则忽略
                        var enVCGrade = dataProviderBaseData.TryGetGrade(item.NewValue.GradeName);
                        var enVCSubject = dataProviderBaseData.TryGetSubject(item.NewValue.SubjectName);
                        if (enVCGrade != null && enVCSubject != null)
                        {
                            // The lesson counts are taken from NewValue as given. The ids come
                            // from the names just resolved.
                            var enVCGradeLesson = new EnVCGradeLesson
                            {
                                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                                GradeId = enVCGrade.AutoId,
                                SubjectId = enVCSubject.AutoId,
                                LessonActCount = item.NewValue.LessonActCount,
                                DblLessonActCount = item.NewValue.DblLessonActCount
                            };
                            if (item.MergeResult == DataMergeResult.ToAdd)
                            {
                                VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLesson(enVCGradeLesson);
                            }
                            else if (item.MergeResult == DataMergeResult.ToUpdate)
                            {
                                // The stored row is matched by grade id and subject id in the list
                                // read before the loop. Its AutoId is put on the new object so the
                                // modify addresses that row.
                                var enVCGradeLessons2 = enVCGradeLessons.FirstOrDefault(o => o.GradeId == enVCGrade.AutoId && o.SubjectId == enVCSubject.AutoId);
                                enVCGradeLesson.AutoId = enVCGradeLessons2.AutoId;
                                VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(enVCGradeLesson);
                            }
                        }
                    }
                }
            }
            // Synchronization runs before the lessons are listed, so the lesson list below is read
            // after the grade-lesson writes.
            VC4WinFmApp.TrySynchronizationClientModule();
            var lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();
            // Changed lessons are gathered here and sent in a single call at the end instead of
            // one call per row.
            var sendLessons = new List<EnVCLesson>();
            //导入：班级科资源(处理合并、班级科目资源)            
            foreach (var item in merger.GetSquadsubjectresourcemerges())
            {
                // Only the 新增 and 拓展 states carry a resource to apply; unchanged, empty,
                // duplicate and failed rows leave the lesson as it is.
                if (item.MergeResult != DataMergeResult.ToAdd && item.MergeResult != DataMergeResult.ToUpdate)
                {
                    continue;
                }
                if (progressHandler != null)
                {
                    progress++;
                    ProgressEventArgs progressEventArgs = new ProgressEventArgs { Progress = progress, ProgressInfo = "班级科目资源导入", ProgressMaximum = maximum };
                    progressHandler(null, progressEventArgs);
                    if (progressEventArgs.Cancel)
                    {
                        KeyText<bool> keyText = new KeyText<bool>(true, "已手动取消操作");
                        return keyText;
                    }
                }
                // Rows whose squad or subject name does not resolve are skipped, but they have
                // already ticked progress above.
                var enVCSquad = dataProviderBaseData.TryGetSquad(item.NewValue.SquadName);
                var enVCSubject = dataProviderBaseData.TryGetSubject(item.NewValue.SubjectName);
                if (enVCSquad != null && enVCSubject != null)
                {
                    var enVCTeacher = dataProviderBaseData.TryGetTeacher(item.NewValue.TeacherName);//有可能为空
                    var enVCClassroom = dataProviderBaseData.TryGetClassroom(item.NewValue.ClassroomName);
                    // Only lessons with a positive GradeLessonId are considered, and the first one
                    // whose Squad1Id and Subject1Id match is used. If none matches, the row
                    // changes nothing.
                    var enVCLesson = lessons.FirstOrDefault(o => o.GradeLessonId > 0 && o.Squad1Id == enVCSquad.AutoId && o.Subject1Id == enVCSubject.AutoId);
                    if (enVCLesson != null)
                    {
                        // A teacher or classroom name that does not resolve sets that id to 0
                        // instead of keeping the lesson's previous value. The lesson object from
                        // the list is changed in place before it is queued.
                        enVCLesson.Teacher1Id = (enVCTeacher == null ? 0 : enVCTeacher.AutoId);
                        enVCLesson.Classroom1Id = (enVCClassroom == null ? 0 : enVCClassroom.AutoId);
                        sendLessons.Add(enVCLesson);
                    }

                }
            }
            // LessonSetResource is called only when at least one lesson was changed; an empty
            // batch is never sent.
            if (sendLessons.Count > 0)
                VC4WinFmApp.SolutionEngine.LessonMng.LessonSetResource(sendLessons);
            // As in the other methods, the result is true whether or not any row was applied.
            return new KeyText<bool>(true);
        }
    }
}
