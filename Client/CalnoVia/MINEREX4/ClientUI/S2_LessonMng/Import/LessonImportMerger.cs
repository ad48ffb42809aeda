/*
 * Compares imported odd/even-week lesson rows against the odd/even-week lessons in the current
 * solution and tags each row with a merge result. BuildAtypicalLessonItems turns the stored
 * lessons into rows that carry display names, so imported and stored rows can be compared by name.
 * NormalizeImportLessons numbers the imported rows and trims their names. MergeLessons then turns
 * each row into a lesson entity through createVCLesson, looks for a stored counterpart and decides
 * whether the row is added, updated, deleted, unchanged or rejected.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng.Import
{
    internal static class LessonImportMerger
    {
        /// <summary>
        /// Re-reads the solution's lessons on every call, so each merge compares against the
        /// current state rather than a cached list.
        /// </summary>
        internal static IList<EtpOddEvenWeekLsn> BuildAtypicalLessonItems()
        {
            var enVCLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson_Atypical(LessonCombinedKind.OddEvenWeek);
            List<EtpOddEvenWeekLsn> ret = new List<EtpOddEvenWeekLsn>();
            foreach (var enVCLesson in enVCLessons)
            {
                var etpOddEvenWeekLsn = createOddEvenWeekLsn(enVCLesson);
                ret.Add(etpOddEvenWeekLsn);
            }
            return ret;
        }

        /// <summary>
        /// Keeps the original entity in Value, because MergeLessons later copies its AutoId. An id
        /// of 0 or below means the slot is empty, and the matching name is left null.
        /// </summary>
        private static EtpOddEvenWeekLsn createOddEvenWeekLsn(EnVCLesson enVCLesson)
        {
            var ret = new EtpOddEvenWeekLsn() { Value = enVCLesson, LessonActCount = enVCLesson.LessonActCount, DblLessonActCount = enVCLesson.DblLessonActCount };
            if (enVCLesson.Squad1Id > 0) ret.Squad1Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(enVCLesson.Squad1Id).Name;
            if (enVCLesson.Squad2Id > 0) ret.Squad2Name = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(enVCLesson.Squad2Id).Name;
            if (enVCLesson.Subject1Id > 0) ret.SubjectAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(enVCLesson.Subject1Id).Name;
            if (enVCLesson.Subject2Id > 0) ret.SubjectBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(enVCLesson.Subject2Id).Name;
            if (enVCLesson.Teacher1Id > 0) ret.TeacherAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(enVCLesson.Teacher1Id).Name;
            if (enVCLesson.Teacher2Id > 0) ret.TeacherBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(enVCLesson.Teacher2Id).Name;
            if (enVCLesson.Classroom1Id > 0) ret.ClassroomAName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(enVCLesson.Classroom1Id).Name;
            if (enVCLesson.Classroom2Id > 0) ret.ClassroomBName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(enVCLesson.Classroom2Id).Name;
            return ret;
        }



        /// <summary>
        /// Order is 1-based by list position, so the third row gets Order 3. MergeLessons compares
        /// names by exact string equality, so surrounding spaces left in a name would stop it from
        /// matching.
        /// </summary>
        internal static void NormalizeImportLessons(IList<EtpOddEvenWeekLsn> excelRows)
        {
            for (int i = 0; i < excelRows.Count; i++)
            {
                EtpOddEvenWeekLsn item = excelRows[i];
                item.Order = i + 1;
                item.Squad1Name = item.Squad1Name.SafeTrim();
                item.Squad2Name = item.Squad2Name.SafeTrim();
                item.SubjectAName = item.SubjectAName.SafeTrim();
                item.TeacherAName = item.TeacherAName.SafeTrim();
                item.ClassroomAName = item.ClassroomAName.SafeTrim();
                item.SubjectBName = item.SubjectBName.SafeTrim();
                item.TeacherBName = item.TeacherBName.SafeTrim();
                item.ClassroomBName = item.ClassroomBName.SafeTrim();
            }
        }


        /// <summary>
        /// 得到要导入的数据，跟当前方案数据进行比对后处理
        /// </summary>
        internal static KeyText<IList<EtpOddEvenWeekLsnMerge>> MergeLessons(IList<EtpOddEvenWeekLsn> excelRows)
        {
            List<EtpOddEvenWeekLsnMerge> etpOddEvenWeekLsnMerges = new List<EtpOddEvenWeekLsnMerge>();
            foreach (var erow in excelRows) etpOddEvenWeekLsnMerges.Add(new EtpOddEvenWeekLsnMerge() { NewValue = erow });

            var enVCLessons = BuildAtypicalLessonItems();
            foreach (var item in etpOddEvenWeekLsnMerges)
            {
                if (string.IsNullOrEmpty(item.NewValue.Squad1Name) && string.IsNullOrEmpty(item.NewValue.Squad2Name))
                {
                    item.MergeResult = DataMergeResult.NewValueIsFail;
                    continue;
                }

                // If any validation or name lookup fails, the row is marked Unknown and the first
                // failure message is kept in Infomation.
                var findData = createVCLesson(item.NewValue);
                if (findData.Key == null)
                {
                    item.MergeResult = DataMergeResult.Unknown;
                    item.Infomation = findData.Text;
                    continue;
                }
                else item.Value = findData.Key;

                item.OldValue = enVCLessons.FirstOrDefault(l => (((l.Squad1Name ?? "") == (item.NewValue.Squad1Name ?? "") && (l.Squad2Name ?? "") == (item.NewValue.Squad2Name ?? ""))
                                        || ((l.Squad1Name ?? "") == (item.NewValue.Squad2Name ?? "") && (l.Squad2Name ?? "") == (item.NewValue.Squad1Name ?? "")))
                                        && (((l.SubjectAName ?? "") == (item.NewValue.SubjectAName ?? "") && (l.SubjectBName ?? "") == (item.NewValue.SubjectBName ?? ""))
                                    || ((l.SubjectAName ?? "") == (item.NewValue.SubjectBName ?? "") && (l.SubjectBName ?? "") == (item.NewValue.SubjectAName ?? ""))));
                // When nothing matches, a count of 0 has nothing to delete, so the row is rejected
                // instead of added.
                if (item.OldValue == null)
                    item.MergeResult = item.NewValue.LessonActCount == 0 ? DataMergeResult.NewValueIsFail : DataMergeResult.ToAdd;
                else
                {
                    // Giving the built entity the stored AutoId makes a later update or delete act
                    // on the existing lesson.
                    item.Value.AutoId = item.OldValue.Value.AutoId;
                    if (item.NewValue.LessonActCount == 0)
                    {
                        item.MergeResult = DataMergeResult.ToDelete;
                    }
                    else if ((item.NewValue.Squad1Name ?? "") == (item.OldValue.Squad1Name ?? "") && (item.NewValue.Squad2Name ?? "") == (item.OldValue.Squad2Name ?? "")
                        && (item.NewValue.SubjectAName ?? "") == (item.OldValue.SubjectAName ?? "") && (item.NewValue.SubjectBName ?? "") == (item.OldValue.SubjectBName ?? "")
                    && (item.NewValue.TeacherAName ?? "") == (item.OldValue.TeacherAName ?? "") && (item.NewValue.TeacherBName ?? "") == (item.OldValue.TeacherBName ?? "")
                    && (item.NewValue.ClassroomAName ?? "") == (item.OldValue.ClassroomAName ?? "") && (item.NewValue.ClassroomBName ?? "") == (item.OldValue.ClassroomBName ?? ""))
                        item.MergeResult = DataMergeResult.IsSame;
                    else
                        item.MergeResult = DataMergeResult.ToUpdate;
                }
            }

            return new KeyText<IList<EtpOddEvenWeekLsnMerge>>(etpOddEvenWeekLsnMerges);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns at once, with a null Key and a
        /// message. The count must be from 0 to 60 inclusive, and the double-lesson count may not
        /// exceed it. For example, LessonActCount 4 with DblLessonActCount 5 fails at the second
        /// check.
        /// </summary>
        private static KeyText<EnVCLesson> createVCLesson(EtpOddEvenWeekLsn etpOddEvenWeekLsn)
        {
            if (etpOddEvenWeekLsn.LessonActCount < 0 || etpOddEvenWeekLsn.LessonActCount > 60) return new KeyText<EnVCLesson>(null, "课时数不能小于" + 60);
            if (etpOddEvenWeekLsn.DblLessonActCount > etpOddEvenWeekLsn.LessonActCount) return new KeyText<EnVCLesson>(null, "大单元课时数不能大于课时数");
            // The lesson is always built for the current solution as odd/even-week, whatever the
            // row contains.
            EnVCLesson ret = new EnVCLesson() { SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId, CombinedKind = LessonCombinedKind.OddEvenWeek,
                 LessonActCount = etpOddEvenWeekLsn.LessonActCount, DblLessonActCount = etpOddEvenWeekLsn.DblLessonActCount };
            // Each non-empty name must resolve to an existing record, or the row fails with a
            // message naming that slot. An empty name leaves its id at 0.
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.Squad1Name))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(etpOddEvenWeekLsn.Squad1Name);
                if (data == null) return new KeyText<EnVCLesson>(null, "编排班1错误");
                ret.Squad1Id = data.AutoId;
            }
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.Squad2Name))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(etpOddEvenWeekLsn.Squad2Name);
                if (data == null) return new KeyText<EnVCLesson>(null, "编排班2错误");
                ret.Squad2Id = data.AutoId;
            }


            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.SubjectAName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(etpOddEvenWeekLsn.SubjectAName);
                if (data == null) return new KeyText<EnVCLesson>(null, "科目A错误");
                ret.Subject1Id = data.AutoId;
            }
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.SubjectBName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(etpOddEvenWeekLsn.SubjectBName);
                if (data == null) return new KeyText<EnVCLesson>(null, "科目B错误");
                ret.Subject2Id = data.AutoId;
            }
            // Squads may both be empty at this point, since MergeLessons screens that case before
            // calling. At least one subject, however, must resolve.
            if (ret.Subject1Id == 0 && ret.Subject2Id == 0) return new KeyText<EnVCLesson>(null, "科目A和科目B不能同时都为空");
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.TeacherAName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(etpOddEvenWeekLsn.TeacherAName);
                if (data == null) return new KeyText<EnVCLesson>(null, "教师A错误");
                ret.Teacher1Id = data.AutoId;
            }
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.TeacherBName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(etpOddEvenWeekLsn.TeacherBName);
                if (data == null) return new KeyText<EnVCLesson>(null, "教师B错误");
                ret.Teacher2Id = data.AutoId;
            }
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.ClassroomAName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(etpOddEvenWeekLsn.ClassroomAName);
                if (data == null) return new KeyText<EnVCLesson>(null, "教室A错误");
                ret.Classroom1Id = data.AutoId;
            }
            if (!string.IsNullOrEmpty(etpOddEvenWeekLsn.ClassroomBName))
            {
                var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(etpOddEvenWeekLsn.ClassroomBName);
                if (data == null) return new KeyText<EnVCLesson>(null, "教室B错误");
                ret.Classroom2Id = data.AutoId;
            }
            // Success returns a non-null Key with null Text. MergeLessons tests only Key to tell
            // the two outcomes apart.
            return new KeyText<EnVCLesson>(ret, null);
        }
    }
}
