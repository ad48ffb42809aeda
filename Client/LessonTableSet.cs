/*
 * Holds the three sheets of a lesson-arrangement workbook as DataTables: squads, per-grade lesson
 * counts, and per-squad teacher assignments. It builds them empty with one column per subject,
 * fills them from the current solution's providers, or loads them from an Excel file. ToImportData
 * then turns the rows into a LessonImportData. Every fill and read step addresses cells by
 * position, so all paths depend on the column order that CreateExportBase lays down: fixed columns
 * first, then one column per subject in provider order.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;

using TorsaRen.Excel;
using TorsaRen.Extend;

using CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange;

class LessonTableSet
{
    /// <summary>
    /// Squad sheet with five positional columns: grade, name, short name, sequence, head teacher.
    /// </summary>
    DataTable m_dtSquad;
    /// <summary>
    /// Grade sheet: grade name in column 0, then one lesson-count column per subject, named after
    /// the subject.
    /// </summary>
    DataTable m_dtGradeLesson;
    /// <summary>
    /// Squad assignment sheet: grade and squad in columns 0 and 1, then one teacher-name column per
    /// subject.
    /// </summary>
    DataTable m_dtUnitaryLesson;

    public DataTable GetSquadTable()
    {
        return m_dtSquad;
    }

    public void SetSquadTable(DataTable value)
    {
        m_dtSquad = value;
    }

    public DataTable GetGradeLessonTable()
    {
        return m_dtGradeLesson;
    }

    public void SetGradeLessonTable(DataTable value)
    {
        m_dtGradeLesson = value;
    }

    public DataTable GetUnitaryLessonTable()
    {
        return m_dtUnitaryLesson;
    }

    public void SetUnitaryLessonTable(DataTable value)
    {
        m_dtUnitaryLesson = value;
    }

    /// <summary>
    /// True if at least one non-null table holds a row; null tables count as empty.
    /// </summary>
    public bool HasAnyRows()
    {
        return
            ((GetSquadTable() != null && GetSquadTable().Rows.Count > 0)
                || (GetGradeLessonTable() != null && GetGradeLessonTable().Rows.Count > 0)
                || (GetUnitaryLessonTable() != null && GetUnitaryLessonTable().Rows.Count > 0));
    }

    public static LessonTableSet CreateDefault()
    {
        // When the provider has no subjects, eight default subject names are added to the returned
        // list so the template still gets subject columns.
        IList<EnVCSubject> listSubject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSubject();
        if (listSubject.Count == 0)
        {
            listSubject.Add(new EnVCSubject { Name = "语文" });
            listSubject.Add(new EnVCSubject { Name = "数学" });
            listSubject.Add(new EnVCSubject { Name = "英语" });
            listSubject.Add(new EnVCSubject { Name = "物理" });
            listSubject.Add(new EnVCSubject { Name = "化学" });
            listSubject.Add(new EnVCSubject { Name = "生物" });
            listSubject.Add(new EnVCSubject { Name = "政治" });
            listSubject.Add(new EnVCSubject { Name = "历史" });
        }
        return LessonTableSet.CreateExportBase(listSubject);
    }

    /// <summary>
    /// Column names must be unique within a DataTable, so subject names are checked against the
    /// fixed grade and squad column names and against earlier subjects. The squad sheet is excluded
    /// because it gets no subject columns.
    /// </summary>
    private static LessonTableSet CreateExportBase(IList<EnVCSubject> dtSubject)
    {
        LessonTableSet myBase = new LessonTableSet();
        myBase.SetSquadTable(new DataTable());
        myBase.GetSquadTable().TableName = "班级表";
        myBase.GetSquadTable().Columns.Add(new DataColumn("年级", typeof(String)));
        myBase.GetSquadTable().Columns.Add(new DataColumn("班级名称", typeof(String)));
        myBase.GetSquadTable().Columns.Add(new DataColumn("班级简称", typeof(String)));
        myBase.GetSquadTable().Columns.Add(new DataColumn("序号", typeof(String)));
        myBase.GetSquadTable().Columns.Add(new DataColumn("班主任", typeof(String)));
        //导出的名称可带任意中文信息，读取的时候用前缀来判断即可。
        myBase.SetGradeLessonTable(new DataTable());
        myBase.GetGradeLessonTable().TableName = "年级安排表";
        myBase.GetGradeLessonTable().Columns.Add(new DataColumn("年级", typeof(String)));

        myBase.SetUnitaryLessonTable(new DataTable());
        myBase.GetUnitaryLessonTable().TableName = "班级安排表";
        myBase.GetUnitaryLessonTable().Columns.Add(new DataColumn("年级", typeof(String)));
        myBase.GetUnitaryLessonTable().Columns.Add(new DataColumn("班级", typeof(String)));
        //科目列：科目名与已有列名重名时，在名称后加上序号
        RBTreeSet20<string> colNames = new RBTreeSet20<string>();
        foreach (DataColumn c in myBase.GetGradeLessonTable().Columns)
        {
            colNames.Add(c.ColumnName);
        }
        foreach (DataColumn c in myBase.GetUnitaryLessonTable().Columns)
        {
            colNames.Add(c.ColumnName);
        }
        // On a clash the subject's list index is appended. For subjects [A, B, A], the third
        // becomes "A2", giving columns A, B, A2. The changed name is not checked again.
        for (int i = 0; i < dtSubject.Count; i++)
        {
            string name = dtSubject[i].Name;
            if (colNames.Contains(dtSubject[i].Name))
                name = dtSubject[i].Name + i;
            colNames.Add(name);
            // The same name goes into both sheets, so a subject sits at column i+1 in the grade
            // sheet and i+2 in the squad sheet.
            myBase.GetGradeLessonTable().Columns.Add(new DataColumn(name, typeof(int)));
            myBase.GetUnitaryLessonTable().Columns.Add(new DataColumn(name, typeof(String)));
        }

        return myBase;
    }

    public static LessonTableSet BuildFromProvider()
    {
        // The subject list is fetched once and reused for both the columns and the row loops
        // below, so cell positions line up with the subject columns.
        IList<EnVCSubject> dtSubject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSubject();
        LessonTableSet myBase = LessonTableSet.CreateExportBase(dtSubject);

        //班级
        foreach (EnVCSquad squad in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad())
        {
            DataRow dr = myBase.GetSquadTable().NewRow();
            dr[1] = squad.Name;
            dr[2] = squad.ShortName;
            dr[3] = squad.Sequence;
            // Squads with no grade (id 0 or less) leave the grade cell as DBNull.
            if (squad.GradeId > 0)
                dr[0] = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetGrade(squad.GradeId).Name;
            // The head teacher is taken from the squad's manager in the current lesson provider.
            // Without a manager, the cell stays empty.
            EntityIdf ownerInsEi = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetManagerByEntity(new EntityIdf(squad), null);
            if (ownerInsEi != null && ownerInsEi.HasValue)
                dr[4] = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(ownerInsEi.EntityId).Name;
            myBase.GetSquadTable().Rows.Add(dr);
        }

        //年级科目
        IList<EnVCGradeLesson> gradeLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();
        foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachGrade())
        {
            DataRow dr = myBase.GetGradeLessonTable().NewRow();
            dr[0] = grade.Name;
            int col = 1;
            foreach (EnVCSubject subject in dtSubject)
            {
                // The first grade lesson matching grade and subject is used. A missing lesson
                // writes 0, so every subject cell in the grade sheet has a number.
                EnVCGradeLesson bll = gradeLessons.FirstOrDefault(z => (z.GradeId == grade.AutoId && z.SubjectId == subject.AutoId));
                dr[col] = bll == null ? 0 : bll.LessonActCount;
                col++;
            }
            myBase.GetGradeLessonTable().Rows.Add(dr);
        }

        //班级课表
        var squadList = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachSquad().Where(ord => ord.GradeId != 0);
        // Only lessons tied to a grade lesson (GradeLessonId > 0) are used when looking up
        // teachers.
        IList<EnVCLesson> lessonList = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson().Where(aa => aa.GradeLessonId > 0).ToList();
        foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().EachGrade())
        {
            foreach (EnVCSquad squad in squadList.Where(oo => oo.GradeId == grade.AutoId))
            {
                DataRow dr = myBase.GetUnitaryLessonTable().NewRow();
                dr[0] = grade.Name;
                dr[1] = squad.Name;
                int col = 2;
                foreach (EnVCSubject subject in dtSubject)
                {
                    EnVCLesson bll = lessonList.FirstOrDefault(z => (z.Squad1Id == squad.AutoId && z.Subject1Id == subject.AutoId));
                    // A cell is written only when a lesson exists and has a teacher. Otherwise it
                    // stays DBNull, which ToImportData later reads as a null teacher.
                    if (bll != null && bll.Teacher1Id > 0)
                        dr[col] = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(bll.Teacher1Id).Name;
                    col++;
                }
                myBase.GetUnitaryLessonTable().Rows.Add(dr);
            }
        }

        return myBase;
    }

    /// <summary>
    /// Failures are returned rather than thrown: the result has a null key and the message as text.
    /// This covers missing sheets, load errors and any exception.
    /// </summary>
    public static KeyText<LessonTableSet> LoadFromExcel(string path)
    {
        try
        {
            ExcelAccess_OledbJet ex = new ExcelAccess_OledbJet();
            var tables = ex.TryListExcelSheets(path);
            if (tables.Key == null)
                return new KeyText<LessonTableSet>((LessonTableSet)null, tables.Text);

            // Sheets are matched by name prefix, so exported sheet names may carry extra text.
            // When several sheets match, the first is taken.
            TorsaRen.Excel.ExcelSheetInfo dtSquad = tables.Key.FirstOrDefault(z => z.TABLE_NAME.StartsWith("班级表"));
            TorsaRen.Excel.ExcelSheetInfo dtGradeLesson = tables.Key.FirstOrDefault(z => z.TABLE_NAME.StartsWith("年级安排表"));
            TorsaRen.Excel.ExcelSheetInfo dtUnitaryLesson = tables.Key.FirstOrDefault(z => z.TABLE_NAME.StartsWith("班级安排表"));
            if (dtSquad == null || dtGradeLesson == null || dtUnitaryLesson == null)
                return new KeyText<LessonTableSet>((LessonTableSet)null, "导入的 Excel 中缺少表单");

            KeyText<DataTable> dtSquadResult = ex.TryLoadExcelData(path, dtSquad.TABLE_NAME);
            if (dtSquadResult.Key == null)
                return new KeyText<LessonTableSet>((LessonTableSet)null, dtSquadResult.Text);
            KeyText<DataTable> dtGradeLessonResult = ex.TryLoadExcelData(path, dtGradeLesson.TABLE_NAME);
            if (dtGradeLessonResult.Key == null)
                return new KeyText<LessonTableSet>((LessonTableSet)null, dtGradeLessonResult.Text);
            KeyText<DataTable> dtUnitaryLessonResult = ex.TryLoadExcelData(path, dtUnitaryLesson.TABLE_NAME);
            if (dtUnitaryLessonResult.Key == null)
                return new KeyText<LessonTableSet>((LessonTableSet)null, dtUnitaryLessonResult.Text);

            LessonTableSet myBase = new LessonTableSet();
            // Each loaded table is copied and renamed to its fixed name. Columns are not checked,
            // so ToImportData reads whatever order the workbook has.
            myBase.SetSquadTable(dtSquadResult.Key.Copy());
            myBase.GetSquadTable().TableName = "班级表";
            myBase.SetGradeLessonTable(dtGradeLessonResult.Key.Copy());
            myBase.GetGradeLessonTable().TableName = "年级安排表";
            myBase.SetUnitaryLessonTable(dtUnitaryLessonResult.Key.Copy());
            myBase.GetUnitaryLessonTable().TableName = "班级安排表";

            return new KeyText<LessonTableSet>(myBase);
        }
        catch (System.Exception ex)
        {
            return new KeyText<LessonTableSet>((LessonTableSet)null, ExDbg.GetExceptionInfo(ex));
        }
    }

    /// <summary>
    /// Flattens the three sheets into entry lists, then carries over data from the existing
    /// arrangement that the sheets do not hold. Reading dr[4] on squad rows assumes the squad sheet
    /// has at least five columns.
    /// </summary>
    public LessonImportData ToImportData()
    {
        LessonImportData arrange = new LessonImportData();
        arrange.SetGradeSquads(new List<EtpGradeSquad>());
        arrange.SetGradeLessons(new List<EtpGradeLesson>());
        arrange.SetUnitaryLessons(new List<EtpUnitaryLesson>());

        foreach (DataRow dr in this.GetSquadTable().Rows)
        {
            EtpGradeSquad bll = new EtpGradeSquad
            {
                GradeName = (dr[0] == DBNull.Value) ? null : dr[0].ToString(),
                SquadName = (dr[1] == DBNull.Value) ? null : dr[1].ToString(),
                SquadShortName = (dr[2] == DBNull.Value) ? null : dr[2].ToString(),
                Sequence = (dr[3] == DBNull.Value) ? null : dr[3].ToString(),
                SquadHeadTeacher = (dr[4] == DBNull.Value) ? null : dr[4].ToString()
            };
            arrange.GetGradeSquads().Add(bll);
        }

        // One entry is made per grade row and per subject column, including zero counts. For
        // example, 3 grades and 8 subjects give 24 entries.
        foreach (DataRow dr in this.GetGradeLessonTable().Rows)
        {
            for (int i = 1; i < this.GetGradeLessonTable().Columns.Count; i++)
            {
                EtpGradeLesson bll = new EtpGradeLesson
                {
                    GradeName = (dr[0] == DBNull.Value) ? null : dr[0].ToString(),
                    SubjectName = this.GetGradeLessonTable().Columns[i].ColumnName,
                    LessonActCount = (dr[i] == DBNull.Value) ? 0 : ExConvert.TryToInt32(dr[i], 0)
                };
                arrange.GetGradeLessons().Add(bll);
            }
        }

        foreach (DataRow dr in this.GetUnitaryLessonTable().Rows)
        {
            // Subject columns start at index 2 here, after grade and squad. Each row yields one
            // entry per subject, with a null teacher for empty cells.
            for (int i = 2; i < this.GetUnitaryLessonTable().Columns.Count; i++)
            {
                EtpUnitaryLesson bll = new EtpUnitaryLesson
                {
                    GradeName = (dr[0] == DBNull.Value) ? null : dr[0].ToString(),
                    SquadName = (dr[1] == DBNull.Value) ? null : dr[1].ToString(),
                    SubjectName = this.GetUnitaryLessonTable().Columns[i].ColumnName,
                    TeacherName = (dr[i] == DBNull.Value) ? null : dr[i].ToString()
                };
                arrange.GetUnitaryLessons().Add(bll);
            }
        }

        // The arrangement already in the system supplies what the sheets lack: special squad
        // lessons, double-lesson counts and classrooms.
        LessonImportData source = LessonImportData.Build(false);
        arrange.SetSquadSpecialLessons(source.GetSquadSpecialLessons());
        foreach (EtpGradeLesson bll in arrange.GetGradeLessons())
        {
            // Double lessons are kept only for subjects with a positive count, matched by grade
            // and subject name, with null matching empty. They are capped at half the new count,
            // rounded down. For example, an existing 3 with a new count of 5 gives min(3, 2) = 2.
            if (bll.LessonActCount > 0)
            {
                EtpGradeLesson dbl = source.GetGradeLessons().FirstOrDefault(
                    z => (z.GradeName ?? "") == (bll.GradeName ?? "")
                    && (z.SubjectName ?? "") == (bll.SubjectName ?? ""));
                if (dbl != null && dbl.DblLessonActCount > 0)
                    bll.DblLessonActCount = System.Math.Min(dbl.DblLessonActCount, bll.LessonActCount / 2);
            }
        }
        foreach (EtpUnitaryLesson bll in arrange.GetUnitaryLessons())
        {
            EtpUnitaryLesson dbl = source.GetUnitaryLessons().FirstOrDefault(
                z => (z.GradeName ?? "") == (bll.GradeName ?? "")
                && (z.SquadName ?? "") == (bll.SquadName ?? "")
                && (z.SubjectName ?? "") == (bll.SubjectName ?? ""));
            // The classroom is copied from the first existing entry with the same grade, squad and
            // subject names. Otherwise it is left unset.
            if (dbl != null)
                bll.ClassroomName = dbl.ClassroomName;
        }
        arrange.NormalizeEntries();

        return arrange;
    }
}
