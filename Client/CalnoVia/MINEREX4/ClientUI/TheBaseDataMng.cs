/*
 * Builds six flat lists of import rows (grade squads, subjects, teachers, classrooms, per-grade
 * subject lesson counts and per-squad subject resources) from the current
 * VC4WinFmApp.SolutionEngine data. FromLocalData creates an instance and runs LoadBaseDaTa and
 * then LoadSubjectData, and each of these replaces its lists with new ones. HasAnyData reports
 * whether any list holds rows. ShortenTxt normalises the rows in place: it renumbers Order, trims
 * and limits text, drops repeated group names, clears unrecognised classroom types and clamps
 * negative counts. The getters hand out the stored list references, so rows that callers change
 * are the same rows these methods read.
 */
namespace CalnoVia.MINEREX4.ClientUI
{
    using CalnoVia.MINEREX.Model;
    using CalnoVia.MINEREX4.ClientUI.VC3.ImportData;
    using TorsaRen.Extend;
    using System.Collections.Generic;

    internal class TheBaseDataMng
    {
        /// <summary>
        /// These are null until a setter or FromLocalData assigns them, which is why HasAnyData and
        /// ShortenTxt check each list for null before use.
        /// </summary>
        private IList<EtpGradeSquad> m_GradeSquadList;
        private IList<EtpSubject> m_SubjectList;
        private IList<EtpTeacher> m_TeacherList;
        private IList<EtpClassroom> m_ClassroomList;
        private IList<EtpGradeSubjectActCount> m_GradeSubjectActCountList;
        private IList<EtpSquadSubjectResource> m_SquadSubjectResourceList;

        public IList<EtpGradeSquad> GetGradeSquadList()
        {
            return this.m_GradeSquadList;
        }

        public void SetGradeSquadList(IList<EtpGradeSquad> GrdSqdList)
        {
            this.m_GradeSquadList = GrdSqdList;
        }

        public IList<EtpSubject> GetSubjectList()
        {
            return this.m_SubjectList;
        }

        public void SetSubjectList(IList<EtpSubject> subjList)
        {
            this.m_SubjectList = subjList;
        }

        public IList<EtpTeacher> GetTeacherList()
        {
            return this.m_TeacherList;
        }

        public void SetTeacherList(IList<EtpTeacher> tList)
        {
            this.m_TeacherList = tList;
        }

        public IList<EtpClassroom> GetClassroomList()
        {
            return this.m_ClassroomList;
        }

        public void SetClassroomList(IList<EtpClassroom> Clsrmlist)
        {
            this.m_ClassroomList = Clsrmlist;
        }

        public IList<EtpGradeSubjectActCount> GetGradeSubjectActCountList()
        {
            return this.m_GradeSubjectActCountList;
        }

        public void SetGradeSubjectActCountList(IList<EtpGradeSubjectActCount> list)
        {
            this.m_GradeSubjectActCountList = list;
        }

        public IList<EtpSquadSubjectResource> GetSquadSubjectResourceList()
        {
            return this.m_SquadSubjectResourceList;
        }

        public void SetSquadSubjectResourceList(IList<EtpSquadSubjectResource> list)
        {
            this.m_SquadSubjectResourceList = list;
        }

        /// <summary>
        /// It reads the engine's state at the moment of the call. Once both loaders have run, all
        /// six lists are non-null, though any of them may be empty.
        /// </summary>
        public static TheBaseDataMng FromLocalData()
        {
            TheBaseDataMng mng = new TheBaseDataMng();
            LoadBaseDaTa(mng);
            LoadSubjectData(mng);
            return mng;
        }

        /// <summary>
        /// Returns true at the first list that is non-null and non-empty. The summary and empty
        /// rows that LoadSubjectData appends also count as data.
        /// </summary>
        public bool HasAnyData()
        {
            if (this.GetGradeSquadList() != null && this.GetGradeSquadList().Count > 0)
            {
                return true;
            }
            if (this.GetSubjectList() != null && this.GetSubjectList().Count > 0)
            {
                return true;
            }
            if (this.GetTeacherList() != null && this.GetTeacherList().Count > 0)
            {
                return true;
            }
            if (this.GetClassroomList() != null && this.GetClassroomList().Count > 0)
            {
                return true;
            }
            if (this.GetGradeSubjectActCountList() != null && this.GetGradeSubjectActCountList().Count > 0)
            {
                return true;
            }
            return this.GetSquadSubjectResourceList() != null && this.GetSquadSubjectResourceList().Count > 0;
        }

        /// <summary>
        /// Trims the text and passes it to ExString.SafeSubstring with start 0 and length 50, so
        /// stored names are limited to that length.
        /// </summary>
        private string ToShortString(string text)
        {
            return ExString.SafeSubstring(ExString.SafeTrim(text), 0, 50);
        }

        /// <summary>
        /// Order is set to each row's 1-based position in its current list, so any reordering has
        /// to happen before this call. Lists that are null or empty are skipped.
        /// </summary>
        public void ShortenTxt()
        {
            if (this.GetGradeSquadList() != null && this.GetGradeSquadList().Count > 0)
            {
                for (int i = 0; i < this.GetGradeSquadList().Count; i++)
                {
                    EtpGradeSquad gradeSquad = this.GetGradeSquadList()[i];
                    gradeSquad.Order = i + 1;
                    gradeSquad.GradeName = this.ToShortString(gradeSquad.GradeName);
                    gradeSquad.SquadName = this.ToShortString(gradeSquad.SquadName);
                    gradeSquad.SquadShortName = this.ToShortString(gradeSquad.SquadShortName);
                    gradeSquad.SquadManager = this.ToShortString(gradeSquad.SquadManager);
                }
            }
            if (this.GetSubjectList() != null && this.GetSubjectList().Count > 0)
            {
                for (int i = 0; i < this.GetSubjectList().Count; i++)
                {
                    EtpSubject subject = this.GetSubjectList()[i];
                    subject.Order = i + 1;
                    subject.GroupName1 = this.ToShortString(subject.GroupName1);
                    subject.GroupName2 = this.ToShortString(subject.GroupName2);
                    subject.GroupName3 = this.ToShortString(subject.GroupName3);
                    subject.Name = this.ToShortString(subject.Name);
                    subject.ShortName = this.ToShortString(subject.ShortName);
                    // The comparison runs after trimming and shortening, so two names that differ
                    // only in surrounding spaces or beyond the cut count as equal.
                    if (subject.GroupName2 == subject.GroupName1)
                    {
                        subject.GroupName2 = null;
                    }
                    // This runs after the GroupName2 check and sees its result. For "A","A","B",
                    // GroupName2 becomes null and GroupName3 keeps "B", so the gap is left in
                    // place. For "A","B","B", GroupName3 becomes null.
                    if (subject.GroupName3 == subject.GroupName2 || subject.GroupName3 == subject.GroupName1)
                    {
                        subject.GroupName3 = null;
                    }
                }
            }
            if (this.GetTeacherList() != null && this.GetTeacherList().Count > 0)
            {
                for (int i = 0; i < this.GetTeacherList().Count; i++)
                {
                    EtpTeacher teacher = this.GetTeacherList()[i];
                    teacher.Order = i + 1;
                    teacher.GroupName1 = this.ToShortString(teacher.GroupName1);
                    teacher.GroupName2 = this.ToShortString(teacher.GroupName2);
                    teacher.GroupName3 = this.ToShortString(teacher.GroupName3);
                    teacher.Name = this.ToShortString(teacher.Name);
                    // Teachers follow the same rule as subjects, and the values are compared after
                    // shortening.
                    if (teacher.GroupName2 == teacher.GroupName1)
                    {
                        teacher.GroupName2 = null;
                    }
                    if (teacher.GroupName3 == teacher.GroupName2 || teacher.GroupName3 == teacher.GroupName1)
                    {
                        teacher.GroupName3 = null;
                    }
                }
            }
            if (this.GetClassroomList() != null && this.GetClassroomList().Count > 0)
            {
                for (int i = 0; i < this.GetClassroomList().Count; i++)
                {
                    EtpClassroom classroom = this.GetClassroomList()[i];
                    classroom.Order = i + 1;
                    classroom.Name = this.ToShortString(classroom.Name);
                    classroom.TheTypeText = this.ToShortString(classroom.TheTypeText);
                    // Only the two exact literals survive, checked after the trim. Any other
                    // value, including an empty string, is stored as null.
                    if (classroom.TheTypeText != "ClassroomTypeA" && classroom.TheTypeText != "ClassroomTypeB")
                    {
                        classroom.TheTypeText = null;
                    }
                }
            }
            if (this.GetGradeSubjectActCountList() != null && this.GetGradeSubjectActCountList().Count > 0)
            {
                for (int i = 0; i < this.GetGradeSubjectActCountList().Count; i++)
                {
                    EtpGradeSubjectActCount actCount = this.GetGradeSubjectActCountList()[i];
                    actCount.Order = i + 1;
                    actCount.GradeName = this.ToShortString(actCount.GradeName);
                    actCount.SubjectName = this.ToShortString(actCount.SubjectName);
                    actCount.GroupForBalance = this.ToShortString(actCount.GroupForBalance);
                    // Negative counts are raised to 0 and other values are left alone. The
                    // per-grade total rows in this list are clamped too.
                    if (actCount.LessonActCount < 0)
                    {
                        actCount.LessonActCount = 0;
                    }
                    if (actCount.DblLessonActCount < 0)
                    {
                        actCount.DblLessonActCount = 0;
                    }
                }
            }
            // This list also contains the empty rows that LoadSubjectData inserts, and those rows
            // get an Order number as well.
            if (this.GetSquadSubjectResourceList() != null && this.GetSquadSubjectResourceList().Count > 0)
            {
                for (int i = 0; i < this.GetSquadSubjectResourceList().Count; i++)
                {
                    EtpSquadSubjectResource resource = this.GetSquadSubjectResourceList()[i];
                    resource.Order = i + 1;
                    resource.GradeName = this.ToShortString(resource.GradeName);
                    resource.SquadName = this.ToShortString(resource.SquadName);
                    resource.SubjectName = this.ToShortString(resource.SubjectName);
                    resource.TeacherName = this.ToShortString(resource.TeacherName);
                    resource.ClassroomName = this.ToShortString(resource.ClassroomName);
                }
            }
        }

        /// <summary>
        /// Replaces the four base lists with empty ones, then adds one row per squad, subject,
        /// teacher and classroom in the order that DataProviderBaseData enumerates them.
        /// </summary>
        private static void LoadBaseDaTa(TheBaseDataMng theBaseDataMng)
        {
            theBaseDataMng.SetGradeSquadList(new List<EtpGradeSquad>());
            theBaseDataMng.SetSubjectList(new List<EtpSubject>());
            theBaseDataMng.SetTeacherList(new List<EtpTeacher>());
            theBaseDataMng.SetClassroomList(new List<EtpClassroom>());
            DataProviderBaseData baseData = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();

            foreach (EnVCSquad squad in baseData.EachSquad())
            {
                EtpGradeSquad gradeSquad = new EtpGradeSquad { Value = squad, SquadName = squad.Name, SquadShortName = squad.ShortName };
                // A GradeId of 0 means no grade, and the lookup is skipped. A failed TryGetGrade
                // likewise leaves GradeName unset.
                EnVCGrade grade = gradeSquad.Value.GradeId == 0L ? null : baseData.TryGetGrade(gradeSquad.Value.GradeId);
                if (grade != null)
                {
                    gradeSquad.GradeName = grade.Name;
                }
                // The manager id comes from the current lesson data provider and is keyed by the
                // squad entity. Its display name is resolved from base data only when an id with a
                // value comes back.
                EntityIdf manager = VC4WinFmApp.SolutionEngine.CurrentDataProviderLesson().TryGetManagerByEntity(new EntityIdf((ISlnEntity)squad), (DataProviderBaseData)null);
                if (manager != null && manager.HasValue)
                {
                    gradeSquad.SquadManager = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetEntity(manager).Name;
                }
                theBaseDataMng.GetGradeSquadList().Add(gradeSquad);
            }

            foreach (EnVCSubject subject in baseData.EachSubject())
            {
                EtpSubject etpSubject = new EtpSubject { Value = subject, Name = subject.Name, ShortName = subject.ShortName };
                // The names of the first three rule groups fill GroupName1 to GroupName3 in list
                // order, and any further groups are ignored. A null or empty result leaves all
                // three unset.
                IList<EnVCGroupOfRule> groups = VC4WinFmApp.SolutionEngine.CurrentDataProviderRlnAndRule().TryGetGroupOfRuleListByEntity(new EntityIdf((ISlnEntity)subject));
                if (groups != null && groups.Count > 0)
                {
                    etpSubject.GroupName1 = groups[0].Name;
                }
                if (groups != null && groups.Count > 1)
                {
                    etpSubject.GroupName2 = groups[1].Name;
                }
                if (groups != null && groups.Count > 2)
                {
                    etpSubject.GroupName3 = groups[2].Name;
                }
                theBaseDataMng.GetSubjectList().Add(etpSubject);
            }

            foreach (EnVCTeacher teacher in baseData.EachTeacher())
            {
                EtpTeacher etpTeacher = new EtpTeacher { Value = teacher, Name = teacher.Name };
                // Teachers use the same rule-group lookup as subjects and take at most three group
                // names.
                IList<EnVCGroupOfRule> groups = VC4WinFmApp.SolutionEngine.CurrentDataProviderRlnAndRule().TryGetGroupOfRuleListByEntity(new EntityIdf((ISlnEntity)teacher));
                if (groups != null && groups.Count > 0)
                {
                    etpTeacher.GroupName1 = groups[0].Name;
                }
                if (groups != null && groups.Count > 1)
                {
                    etpTeacher.GroupName2 = groups[1].Name;
                }
                if (groups != null && groups.Count > 2)
                {
                    etpTeacher.GroupName3 = groups[2].Name;
                }
                theBaseDataMng.GetTeacherList().Add(etpTeacher);
            }

            foreach (EnVCClassroom classroom in baseData.EachClassroom())
            {
                // The classroom type text is copied unchanged, and only ShortenTxt later limits it
                // to the two accepted values.
                EtpClassroom etpClassroom = new EtpClassroom { Value = classroom, Name = classroom.Name, TheTypeText = classroom.TheTypeText };
                theBaseDataMng.GetClassroomList().Add(etpClassroom);
            }
        }

        /// <summary>
        /// Nests grades, then subjects, then squads. For each grade and subject that has a grade
        /// lesson, it appends a count row and then one resource row per squad of that grade,
        /// followed by an empty row. After a grade's subjects, it appends a total row for that
        /// grade. Lookups are linear scans, so the cost grows with grades × subjects × squads ×
        /// lessons.
        /// </summary>
        private static void LoadSubjectData(TheBaseDataMng theBaseDataMng)
        {
            theBaseDataMng.SetGradeSubjectActCountList(new List<EtpGradeSubjectActCount>());
            theBaseDataMng.SetSquadSubjectResourceList(new List<EtpSquadSubjectResource>());
            // Both lesson lists are fetched once, before the loops, and searched repeatedly within
            // them.
            IList<EnVCGradeLesson> gradeLessons = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson();
            IList<EnVCLesson> lessons = VC4WinFmApp.SolutionEngine.LessonMng.ListLesson();

            foreach (EnVCGrade grade in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListGrade())
            {
                bool gradeHasLessons = false;
                int lessonTotal = 0;
                int dblLessonTotal = 0;
                foreach (EnVCSubject subject in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSubject())
                {
                    GradeSubject gradeSubject = new GradeSubject();
                    gradeSubject.m_grade = grade;
                    gradeSubject.m_subject = subject;
                    // Takes the first grade lesson whose GradeId and SubjectId both match. A
                    // subject with no such lesson gets no rows and adds nothing to the grade
                    // totals.
                    EnVCGradeLesson gradeLesson = TelriRio2.FirstOrDefault<EnVCGradeLesson>(gradeLessons, new PKFunc<EnVCGradeLesson, bool>(gradeSubject.matched));
                    if (gradeLesson == null)
                    {
                        continue;
                    }

                    gradeHasLessons = true;
                    // Running totals for the grade's summary row: a grade with one subject at 5/1
                    // and another at 4/0 ends with 9 lessons and 1 double lesson.
                    lessonTotal += gradeLesson.LessonActCount;
                    dblLessonTotal += gradeLesson.DblLessonActCount;
                    EtpGradeSubjectActCount actCount = new EtpGradeSubjectActCount
                    {
                        Value = gradeLesson,
                        LessonActCount = gradeLesson.LessonActCount,
                        DblLessonActCount = gradeLesson.DblLessonActCount,
                        GroupForBalance = gradeLesson.GroupForBalance,
                        GradeName = grade.Name,
                        SubjectName = gradeSubject.m_subject.Name
                    };
                    theBaseDataMng.GetGradeSubjectActCountList().Add(actCount);

                    bool squadAdded = false;
                    // All squads are scanned and filtered by GradeId against this grade's AutoId,
                    // so squads of other grades are skipped one by one.
                    foreach (EnVCSquad squad in VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().ListSquad())
                    {
                        GradeSquad gradeSquad = new GradeSquad();
                        gradeSquad.m_GradeLesson = gradeLesson;
                        gradeSquad.m_GradeSubject = gradeSubject;
                        gradeSquad.m_grade = grade;
                        gradeSquad.m_Squad = squad;
                        if (gradeSquad.m_Squad.GradeId != grade.AutoId)
                        {
                            continue;
                        }

                        squadAdded = true;
                        // The counts are copied from the grade-level count row, so every squad of
                        // the grade shows the same lesson and double-lesson counts.
                        EtpSquadSubjectResource resource = new EtpSquadSubjectResource
                        {
                            LessonActCount = actCount.LessonActCount,
                            DblLessonActCount = actCount.DblLessonActCount,
                            GradeName = actCount.GradeName,
                            SubjectName = actCount.SubjectName,
                            SquadName = gradeSquad.m_Squad.Name
                        };
                        // Takes the first lesson of this grade lesson whose Squad1Id is this
                        // squad. Without a match, the row keeps no Value, teacher or classroom
                        // name but is still added.
                        EnVCLesson lesson = TelriRio2.FirstOrDefault<EnVCLesson>(lessons, new PKFunc<EnVCLesson, bool>(gradeSquad.matched));
                        if (lesson != null)
                        {
                            resource.Value = lesson;
                            // Only Classroom1Id and Teacher1Id are read, and an id of 0 or less
                            // leaves the corresponding name unset.
                            if (lesson.Classroom1Id > 0L)
                            {
                                resource.ClassroomName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(lesson.Classroom1Id).Name;
                            }
                            if (lesson.Teacher1Id > 0L)
                            {
                                resource.TeacherName = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetTeacher(lesson.Teacher1Id).Name;
                            }
                        }
                        theBaseDataMng.GetSquadSubjectResourceList().Add(resource);
                    }
                    // An empty row follows each subject's squad rows, but only when at least one
                    // squad of the grade was found.
                    if (squadAdded)
                    {
                        theBaseDataMng.GetSquadSubjectResourceList().Add(new EtpSquadSubjectResource());
                    }
                }
                // The total row has no Value and no SubjectName, and it is placed after all of the
                // grade's subject rows. A grade without any matching subject gets no total row.
                if (gradeHasLessons)
                {
                    theBaseDataMng.GetGradeSubjectActCountList().Add(new EtpGradeSubjectActCount { GradeName = grade.Name, LessonActCount = lessonTotal, DblLessonActCount = dblLessonTotal });
                }
            }
        }

        /// <summary>
        /// Captures a grade and a subject so that matched can serve as the predicate for
        /// TelriRio2.FirstOrDefault. A grade lesson matches when its GradeId equals the grade's
        /// AutoId and its SubjectId equals the subject's AutoId.
        /// </summary>
        private sealed class GradeSubject
        {
            public EnVCGrade m_grade;
            public EnVCSubject m_subject;

            public bool matched(EnVCGradeLesson gradelesson)
            {
                if (gradelesson.GradeId == this.m_grade.AutoId)
                {
                    return gradelesson.SubjectId == this.m_subject.AutoId;
                }
                return false;
            }
        }

        /// <summary>
        /// Captures the grade lesson and squad for the lesson search. In matched, a lesson matches
        /// when its GradeLessonId equals the grade lesson's AutoId and its Squad1Id equals the
        /// squad's AutoId.
        /// </summary>
        private sealed class GradeSquad
        {
            public EnVCGradeLesson m_GradeLesson;
            public GradeSubject m_GradeSubject;
            public EnVCGrade m_grade;
            public EnVCSquad m_Squad;

            public bool matched(EnVCLesson lesson)
            {
                if (lesson.GradeLessonId == this.m_GradeLesson.AutoId)
                {
                    return lesson.Squad1Id == this.m_Squad.AutoId;
                }
                return false;
            }
        }
    }
}
