/*
 * Turns a Yunxiao timetable workbook into data to import into the current solution. ReadSheetItems
 * reads the first worksheet into one YunXiaoItem per squad and subject cell.
 * BuildBaseDataContainer uses those items to queue grades, squads, subjects and teachers that the
 * database lacks. BuildLessonImportContainer groups the same items through BuildGradeLessonList
 * into special lessons and grade lessons, then matches them against lessons already stored. Names
 * are resolved against the database, so rows whose squad or subject is not stored yet are dropped
 * from the lesson containers. Base data therefore has to be in the database before the lesson
 * container is built. CopyTemplateFile lets the user save a copy of the blank template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using System.Windows.Forms;

using TorsaRen;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Excel;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_YunXiao;
using TorsaRen.ExcelImportExport.ByAspose;

/// <summary>
/// 云校的排课结果导入到班推中
/// </summary>
static class LessonImportHelper
{
    /// <summary>
    /// 读取excel第一个工作表并转换成云校条目
    /// </summary>
    /// <param name="xlsxFile"></param>
    static internal KeyText<IList<YunXiaoItem>> ReadSheetItems(string xlsxFile)
    {
        try
        {
            // Only the first sheet listed is read; a null key means listing failed, and its Text
            // carries the reason back to the caller.
            var result = new ExcelAccess_Aspose().TryListExcelSheets(xlsxFile);
            if (result.Key == null)
            {
                return new KeyText<IList<YunXiaoItem>>(null, result.Text);
            }
            if (result.Key.Count == 0)
            {
                return new KeyText<IList<YunXiaoItem>>(null, "excel文件中没有工作表");
            }
            ExcelSheetInfo sheetInfo = result.Key[0];

            var dtResult = new ExcelAccess_Aspose().TryLoadExcelData(xlsxFile, sheetInfo.TABLE_NAME);
            if (dtResult.Key == null)
            {
                return new KeyText<IList<YunXiaoItem>>(null, dtResult.Text);
            }
            if (dtResult.Key.Columns.Count < 2)
            {
                return new KeyText<IList<YunXiaoItem>>(null, "excel文件中没有工作表");
            }
            DataTable dt = dtResult.Key;

            // Column 0 holds the grade, column 1 the squad, and each subject then takes two
            // columns: a count column whose header is the subject name, and a teacher column. For
            // example, 7 columns give (7-2)/2 = 2 subjects, at columns 2 and 4, and the odd
            // trailing column 6 is ignored.
            string[] subjectNames = new string[(dt.Columns.Count - 2)/2];
            for (int k = 0; k < subjectNames.Length; k++)
            {
                int index = k * 2 + 2;
                string subjectName = dt.Columns[index].ToString();
                subjectNames[k] = subjectName;
            }

            List<YunXiaoItem> itemList = new List<YunXiaoItem>();
            foreach (DataRow row in dt.Rows)
            {
                YunXiaoItem item = new YunXiaoItem();
                // DBNull cells become null names, and other values are trimmed.
                item.GradeName = row[0] == DBNull.Value ? null : row[0].ToString().SafeTrim();
                item.SquadName = row[1] == DBNull.Value ? null : row[1].ToString().SafeTrim();
                // Rows with no squad name produce no items at all, which also keeps SquadName
                // non-empty for the first-letter check further down.
                if (!string.IsNullOrEmpty(item.SquadName))
                {
                    for (int k = 0; k < subjectNames.Length; k++)
                    {
                        // Each subject gets its own clone of the row item, so one sheet row turns
                        // into up to one item per subject.
                        YunXiaoItem newItem = item.Clone();
                        newItem.SubjectName = subjectNames[k];
                        int index = k * 2 + 2;
                        string actCountStr = row[index].ToString();                            
                        string teacherNames = row[index + 1].ToString();

                        // An empty count cell means the squad does not take that subject, so no
                        // item is made.
                        if (!string.IsNullOrEmpty(actCountStr))
                        {
                            // With a comma, the first number is taken as the total period count
                            // and the last as the number of double periods.
                            if (actCountStr.IndexOf(",") >= 0)
                            {
                                newItem.ActCount = ExString.TryCutNum_First(ref actCountStr).TryToInt32(0);
                                newItem.DblActCount = ExString.TryCutNum_Last(ref actCountStr).TryToInt32(0);
                            }
                            else
                            {
                                // Without a comma, double periods are added to the total twice.
                                // For example, if the two cuts give 3 and 1, ActCount ends up as 3
                                // + 1*2 = 5.
                                newItem.ActCount = ExString.TryCutNum_First(ref actCountStr).TryToInt32(0);
                                newItem.DblActCount = ExString.TryCutNum_Last(ref actCountStr).TryToInt32(0);
                                if (newItem.DblActCount > 0)
                                    newItem.ActCount += newItem.DblActCount * 2;
                            }
                            // Teacher names are split on the Chinese enumeration comma, and empty
                            // entries are dropped.
                            if (!string.IsNullOrEmpty(teacherNames))
                            newItem.TeacherNameList = teacherNames.TrySplit("、", true, StringSplitOptions.RemoveEmptyEntries);

                            // An item is kept only if it has a positive total, no negative
                            // doubles, and enough periods to hold its doubles. ActCount 5 with
                            // DblActCount 1 passes (5-2=3), while ActCount 1 with DblActCount 1 is
                            // skipped.
                            if (newItem.ActCount <= 0 || newItem.DblActCount < 0 || newItem.ActCount - newItem.DblActCount * 2 < 0)
                                continue;

                            itemList.Add(newItem);
                        }
                    }
                }
            }
            
                // If more than half of the items have a squad name starting with an uppercase
                // Latin letter, every squad name gets the grade name prefixed. For example, 6 of
                // 10 items qualify because 6 > 5. A null grade concatenates as an empty string, so
                // that squad name stays as it is.
                if(itemList.Count(p => "ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(p.SquadName[0]) >= 0) 
                    > 0.5 * itemList.Count)
                {
                    foreach (YunXiaoItem item in itemList)
                        item.SquadName = item.GradeName + item.SquadName;
                }

            // A sheet with no valid rows still succeeds, with an empty list.
            return new KeyText<IList<YunXiaoItem>>(itemList);
        }
        catch (Exception e)
        {
            // Any exception is reported as a null key carrying the exception message, so callers
            // check Key rather than catching.
            return new KeyText<IList<YunXiaoItem>>(null, e.Message);
        }
    }

    internal static IList<KeyValue<EnVCSquad, EnVCTeacher>> BuildSquadTeacherLinks(IList<YunXiaoItem> xlsxItemList)
    {
        // A null or empty input yields null rather than a list.
        if (xlsxItemList == null || xlsxItemList.Count == 0)
            return null;
        var importTeachList = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
        var app = VC4WinFmApp.SolutionEngine;
        var dataProvider = app.GetDataProviderBaseData();
        return importTeachList;

    }


    /// <summary>
    /// 从yunXiao item列表中生成database 中的 importData
    /// </summary>
    internal static ImportDataContainerBaseData BuildBaseDataContainer(IList<YunXiaoItem> xlsxItemList)
    {
        var ret = new ImportDataContainerBaseData();
        ret.GradeList = new List<KeyValue<DbCrud, EnVCGrade>>();
        ret.SquadList = new List<KeyValue<DbCrud, EnVCSquad>>();
        ret.SubjectList = new List<KeyValue<DbCrud, EnVCSubject>>();
        ret.TeacherList = new List<KeyValue<DbCrud, EnVCTeacher>>();

        // The lookups use the data already stored in the database, so entries queued in this pass
        // are not yet visible to TryGet calls; the added sets cover that gap.
        DataProviderBaseData dataBase = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();

        // Each set records names already queued, so a name repeated across many items gives at
        // most one entry.
        var addedGradeSet = new RBTreeSet20<string>();
        var addedSquadSet = new RBTreeSet20<string>();
        var addedTeacherSet = new RBTreeSet20<string>();
        var addedSubjectSet = new RBTreeSet20<string>();

        // Items are handled in input order, so for a given squad only the first item that triggers
        // a create or update decides its grade.
        foreach (YunXiaoItem xlsxItem in xlsxItemList)
        {
            //处理年级
            if (!string.IsNullOrEmpty( xlsxItem.GradeName)
                && !addedGradeSet.Contains(xlsxItem.GradeName)
                && dataBase.TryGetGrade(xlsxItem.GradeName) == null)
            {
                addedGradeSet.Add(xlsxItem.GradeName);
                EnVCGrade newGrade = new EnVCGrade();
                newGrade.Name = xlsxItem.GradeName;
                newGrade.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;

                ret.GradeList.Add(new KeyValue<DbCrud, EnVCGrade>(DbCrud.Create, newGrade));
            }
            //处理班级
            if (!addedSquadSet.Contains(xlsxItem.SquadName))
            {
                var squad = dataBase.TryGetSquad(xlsxItem.SquadName);
                if (squad == null)
                {
                    addedSquadSet.Add(xlsxItem.SquadName);
                    EnVCSquad newSquad = new EnVCSquad();
                    newSquad.Name = xlsxItem.SquadName;
                    newSquad.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
                    newSquad.GradeName = xlsxItem.GradeName;
                    ret.SquadList.Add(new KeyValue<DbCrud, EnVCSquad>(DbCrud.Create, newSquad));
                }
                else if (xlsxItem.GradeName != squad.GradeName)
                {
                    // A grade queued in this same pass is not stored yet, so its lookup fails and
                    // GradeId falls back to 0 while GradeName still carries the name.
                    var gradeFind = string.IsNullOrEmpty( xlsxItem.GradeName) ? null: dataBase.TryGetGrade(xlsxItem.GradeName);

                    addedSquadSet.Add(xlsxItem.SquadName);
                    // The update keeps the stored squad's identity and descriptive fields and only
                    // replaces the name, grade and solution id.
                    EnVCSquad newSquad = new EnVCSquad()
                    {
                        AutoId = squad.AutoId,
                        ShortName = squad.ShortName, Sequence = squad.Sequence, SquadKind = squad.SquadKind, OutAppId = squad.OutAppId, cTime = squad.cTime,
                        Name = xlsxItem.SquadName,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                        GradeId = (gradeFind == null)? 0: gradeFind.AutoId,
                        GradeName = xlsxItem.GradeName
                    };
                    ret.SquadList.Add(new KeyValue<DbCrud, EnVCSquad>(DbCrud.Update, newSquad));

                }
            }
            //处理科目
            if (!addedSubjectSet.Contains(xlsxItem.SubjectName)
                && dataBase.TryGetSubject(xlsxItem.SubjectName) == null)
            {
                // SubjectName is not checked for empty here. Items from ReadSheetItems always take
                // it from a column header.
                addedSubjectSet.Add(xlsxItem.SubjectName);
                EnVCSubject newSubject = new EnVCSubject();
                newSubject.Name = xlsxItem.SubjectName;
                newSubject.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;

                ret.SubjectList.Add(new KeyValue<DbCrud, EnVCSubject>(DbCrud.Create, newSubject));
            }
            //处理老师
            if (xlsxItem.TeacherNameList != null && xlsxItem.TeacherNameList.Count > 0)
            {
                foreach (string teacherName in xlsxItem.TeacherNameList)
                {
                    // Teachers are deduplicated by name across all items, not per item.
                    if (!addedTeacherSet.Contains(teacherName) 
                        && dataBase.TryGetTeacher(teacherName) == null)
                    {
                        addedTeacherSet.Add(teacherName);
                        EnVCTeacher newTeacher = new EnVCTeacher();
                        newTeacher.Name = teacherName;
                        newTeacher.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
                        ret.TeacherList.Add(new KeyValue<DbCrud, EnVCTeacher>(DbCrud.Create, newTeacher));
                    }
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// import GradeLesson List
    /// </summary>
    internal static ImportDataContainerLsnArrange BuildLessonImportContainer(IList<YunXiaoItem> xlsxItemList)
    {
        var ret = new ImportDataContainerLsnArrange();
        ret.GradeLessonList = new List<KeyValue<DbCrud, EnVCGradeLesson>>();
        ret.InheritLessonList = new List<KeyValue<DbCrud, EnVCLesson>>();
        ret.SpecialLsnList = new List<KeyValue<DbCrud, EnVCLesson>>();

        // Index 0 of the grouped list always holds the special lessons. Each later index is one
        // grade-and-subject group.
        var gradeLsnGroupList = BuildGradeLessonList(xlsxItemList);

        IList<EnVCGradeLesson> dbGradeLsnList = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();
        IList<EnVCLesson> dbLsnList = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();

        //先处理 特殊lsn (非复用)
        HashSet20<long> inheritLsnMatchedSet = new HashSet20<long>();
        // A special lesson reuses a stored lesson that has no grade lesson and the same squad,
        // subject and a Standard or MultiResource kind. The matched set lets each stored lesson be
        // claimed once. For example, two imported lessons for one squad and subject against one
        // stored lesson give one Update and one Create.
        foreach (EnVCLesson specLsn in gradeLsnGroupList[0].ExItems)
        {
            EnVCLesson matchedLsn = dbLsnList.FirstOrDefault(p => p.GradeLessonId == 0
                && !inheritLsnMatchedSet.Contains(p.AutoId)
                && p.Squad1Id == specLsn.Squad1Id
                && p.Subject1Id == specLsn.Subject1Id
                && (p.CombinedKind == LessonCombinedKind.Standard || p.CombinedKind == LessonCombinedKind.MultiResource)
                );
            if (matchedLsn == null)
            {
                ret.SpecialLsnList.Add(new KeyValue<DbCrud, EnVCLesson>(DbCrud.Create, specLsn));
            }
            else
            {
                specLsn.AutoId = matchedLsn.AutoId;
                inheritLsnMatchedSet.Add(matchedLsn.AutoId);
                ret.SpecialLsnList.Add(new KeyValue<DbCrud, EnVCLesson>(DbCrud.Update, specLsn));
            }
        }

        //再处理 复用的 lsn
        for (int k = 1; k < gradeLsnGroupList.Count; k++)
        {
            EnVCGradeLessonEx auth_item = gradeLsnGroupList[k];
            // Stored grade lessons are matched on grade and subject only, and counts are compared
            // afterwards.
            EnVCGradeLesson matchedGradeLsn = dbGradeLsnList.FirstOrDefault(p => p.GradeId == auth_item.GradeId && p.SubjectId == auth_item.SubjectId);
            if (matchedGradeLsn == null)
            {
                ret.GradeLessonList.Add(new KeyValue<DbCrud, EnVCGradeLesson>(DbCrud.Create, auth_item));
                foreach (EnVCLesson lsn in auth_item.ExItems)
                {
                    // For a newly created grade lesson, its lessons carry the grade id in
                    // RefGradeId, because the grade lesson has no AutoId yet.
                    lsn.RefGradeId = auth_item.GradeId;
                    ret.InheritLessonList.Add(new KeyValue<DbCrud, EnVCLesson>(DbCrud.Update, lsn));
                }
            }
            else
            {
                // When both counts match, the stored grade lesson is kept as it is and only the
                // lessons are pointed at its AutoId.
                if (auth_item.LessonActCount == matchedGradeLsn.LessonActCount
                    && auth_item.DblLessonActCount == matchedGradeLsn.DblLessonActCount)
                {
                    foreach (EnVCLesson lsn in auth_item.ExItems)
                    {
                        lsn.GradeLessonId = matchedGradeLsn.AutoId;
                        ret.InheritLessonList.Add(new KeyValue<DbCrud, EnVCLesson>(DbCrud.Update, lsn));
                    }
                }
                else //如果不完全相同的话
                {
                    // When the counts differ, the stored grade lesson is overwritten by reusing
                    // its AutoId.
                    auth_item.AutoId = matchedGradeLsn.AutoId;
                    ret.GradeLessonList.Add(new KeyValue<DbCrud, EnVCGradeLesson>(DbCrud.Update, auth_item));
                    foreach (EnVCLesson lsn in auth_item.ExItems)
                    {
                        ret.InheritLessonList.Add(new KeyValue<DbCrud, EnVCLesson>(DbCrud.Update, lsn));
                    }
                }

            }
        }
        return ret;
    }

    /// <summary>
    /// 年级排课组有两种性质
    /// 1. 1001...  列表 无年级 无 授 或 单课待授班, 教学计划设置里面的课时数
    /// 2.  同一年级同一科目 转换为同一年级同一科目的组, 这个
    /// </summary>
    internal static IList<EnVCGradeLessonEx> BuildGradeLessonList(IList<YunXiaoItem> xlsxItemList)
    {
        // Items are resolved to database ids here, so any squad or subject name that is not stored
        // drops the item silently.
        var dataBase = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
        var authItemList = new List<PendingLesson>();
        foreach (YunXiaoItem xlsxItem in xlsxItemList)
        {
            var squadFind = string.IsNullOrEmpty( xlsxItem.SquadName) ? null : dataBase.TryGetSquad(xlsxItem.SquadName);
            var subjectFind = string.IsNullOrEmpty( xlsxItem.SubjectName) ? null : dataBase.TryGetSubject(xlsxItem.SubjectName);
            if (squadFind != null && subjectFind != null)
            {
                PendingLesson authItem = new PendingLesson();
                authItem.Squad1Id = squadFind.AutoId;
                authItem.Subject1Id = subjectFind.AutoId;                    
                authItem.LessonActCount = xlsxItem.ActCount;
                authItem.DblLessonActCount = xlsxItem.DblActCount;
                
                if (xlsxItem.TeacherNameList != null && xlsxItem.TeacherNameList.Count > 0)
                {
                    List<long> teacherIdList = new List<long>();
                    foreach (string teacherName in xlsxItem.TeacherNameList)
                    {
                        var teachFind = dataBase.TryGetTeacher(teacherName);
                        if (teachFind != null)
                            teacherIdList.Add(teachFind.AutoId);
                    }
                    if (teacherIdList.Count > 0)
                        authItem.ExTeacherIdList = teacherIdList;
                    // CombinedKind is set only when the item lists teacher names. Zero or one
                    // resolved teacher means Standard, and more means MultiResource. Without
                    // teacher names the kind keeps its default value.
                    authItem.CombinedKind = ( teacherIdList.Count <=1 ) ? LessonCombinedKind.Standard:LessonCombinedKind.MultiResource;
                }

                // An unknown or empty grade gives key 0, which later sends the lesson to the
                // special group.
                var gradeFind = string.IsNullOrEmpty(xlsxItem.GradeName) ? null : dataBase.TryGetGrade(xlsxItem.GradeName);
                authItem.SetGradeName((gradeFind == null) ? null: gradeFind.Name);
                authItem.SetGradeLessonKey((gradeFind == null) ? 0 : gradeFind.AutoId);
                authItemList.Add(authItem);
            }
        }

        // The entry added first is the special group that callers read as index 0.
        var ret = new List<EnVCGradeLessonEx>();
        // 特殊lsn
        ret.Add(new EnVCGradeLessonEx() { ExItems = new List<EnVCLesson>() });
        //复用lsn
        var lsnStatisMap = new Dictionary<string, IList<PendingLesson>>();

        foreach (PendingLesson authItem in authItemList)
        {
            // Lessons with no matching grade, or with more than one resolved teacher (CombinedKind
            // above Standard), cannot be shared through a grade lesson. They go into the special group
            // at index 0.
            if (authItem.GetGradeLessonKey() == 0 || authItem.CombinedKind > LessonCombinedKind.Standard)
                ret[0].ExItems.Add(authItem);
            else
            {
                // Lessons share a group only when grade, subject, total count and double count all
                // agree. For example, grade 7, subject 5, 4 periods, 0 doubles gives the key
                // "7,5,4,0".
                string key =  authItem.GetGradeLessonKey() + "," + authItem.Subject1Id + ","
                    + authItem.LessonActCount +","+ authItem.DblLessonActCount;

                IList<PendingLesson> list;
                if (!lsnStatisMap.TryGetValue(key, out list))
                {
                    list = new List<PendingLesson>();
                    lsnStatisMap.Add(key, list);
                }
                list.Add(authItem);
            }
        }

        // A grade and subject pair may produce only one grade lesson. The first key for the pair
        // that passes the squad check, in the dictionary's enumeration order, claims it, and every
        // other key for that pair goes to the special group.
        HashSet20<string> validatedKeys = new HashSet20<string>();
        foreach (var pair in lsnStatisMap)
        {
            string[] gradeSub = pair.Key.Split(',');
            if (validatedKeys.Contains(gradeSub[0] + "," + gradeSub[1]))
            {
                foreach (EnVCLesson authItem in pair.Value)
                    ret[0].ExItems.Add(authItem);
                continue;
            }
            
            // The grade and subject ids are parsed back out of the key rather than taken from the
            // lessons.
            long gradeId = gradeSub[0].TryToInt64(0);
            var subject = dataBase.TryGetSubject(gradeSub[1].TryToInt64(0));
            var sqdList = dataBase.EachSquad(gradeId);
            HashSet20<long> squadIdSet = sqdList.ToHashSet(p => p.AutoId);
            HashSet20<long> lsnSquadIdSet = pair.Value.ToHashSet(p => p.Squad1Id);

            //查找相应年级科目下是否对应着刚好的班级--如果存在的话， 那么我认为这个年级和这个科目下的lsn 是一致的
            if (lsnSquadIdSet.Count != squadIdSet.Count || squadIdSet.Any(p => !lsnSquadIdSet.Contains(p)))
            {
                // The group's lessons must cover exactly the grade's squads. For example, if grade
                // 7 has squads 101, 102 and 103 and the lessons name only 101 and 102, all of them
                // become special lessons.
                foreach (var authItem in pair.Value)
                    ret[0].ExItems.Add(authItem);
                continue;
            }


            var gradeLsns = new EnVCGradeLessonEx();
            gradeLsns.GradeId = gradeId;
            gradeLsns.SubjectId = subject.AutoId;
            // Every lesson in a group shares the counts that are part of the key, so the first
            // lesson's counts stand for the group.
            gradeLsns.LessonActCount = pair.Value[0].LessonActCount;
            gradeLsns.DblLessonActCount = pair.Value[0].DblLessonActCount;
            gradeLsns.ExSequence = subject.Sequence;
            gradeLsns.ExItems = new List<EnVCLesson>();
            foreach (var authItem in pair.Value)
                gradeLsns.ExItems.Add(authItem);

            ret.Add(gradeLsns);

            // The pair is marked only after a grade lesson is built, so a key that fails the squad
            // check does not block a later key for the same pair.
            validatedKeys.Add(gradeSub[0] + "," + gradeSub[1]);

        }
        return ret;
    }

    /// <summary>
    /// Extends a lesson with the grade id and grade name found during resolution, so the grouping
    /// step can read them without another lookup. It is used only inside this class.
    /// </summary>
    private class PendingLesson : EnVCLesson
    {
        /// <summary>
        /// A value of 0 means no stored grade was found for the item.
        /// </summary>
        private long gradeLessonKey;
        private string gradeName;

        public long GetGradeLessonKey()
        {
            return gradeLessonKey;
        }

        public void SetGradeLessonKey(long value)
        {
            gradeLessonKey = value;
        }

        public string GetGradeName()
        {
            return gradeName;
        }

        public void SetGradeName(string value)
        {
            gradeName = value;
        }
    }


    internal static void CopyTemplateFile()
    {
        // The template is expected next to the running executable.
        string xlsxFile = new FileInfo(Application.ExecutablePath).DirectoryName + @"\云校课表导入模板.xlsx";
        if (!ExIO.FileExist(xlsxFile))
        {
            ExUI.ShowErrInfo("模板不存在！");
            return;
        }

        // An empty or null result means the user cancelled the dialog, and nothing is copied.
        string ofile = ExFileDialog.GetSaveFileName("所有文件|*.*", "云校课表导入模板", null);
        if (!string.IsNullOrEmpty(ofile))
        {
            try
            {
                // This File.Copy overload does not overwrite, so an existing destination throws
                // and is reported through the catch below.
                File.Copy(xlsxFile, ofile);
                ExUI.ShowInfo("模板已经复制为：" + ofile);
            }
            catch (Exception e)
            {
                ExUI.ShowErrInfo("复制模板文件失败！" + e.Message);
            }
        }
    }
}
