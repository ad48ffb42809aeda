/*
 * Holds four lists of import rows (squads, subjects, teachers, classrooms) that wrap records read
 * from the base-data provider. LoadFromProvider builds the snapshot by copying each provider
 * record's text fields into a new row, which keeps the record in Value. NormalizeEntries then
 * numbers each row and passes its text fields through ClipText. HasData reports whether any list
 * holds a row. No method calls another except NormalizeEntries using ClipText, so callers choose
 * whether and when to normalize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorsaRen.Extend;


namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport
{
    class BaseDataSnapshot
    {
        /// <summary>
        /// The lists are public and may be null when a snapshot is not built by LoadFromProvider;
        /// HasData and NormalizeEntries skip a null list instead of failing.
        /// </summary>
        public IList<EtpSquad> Squads;
        public IList<EtpSubject> Subjects;
        public IList<EtpTeacher> Teachers;
        public IList<EtpClassroom> Classrooms;
        /// <summary>
        /// Returns true as soon as any one of the four lists is non-null with at least one row. For
        /// example, null squads, empty subjects and teachers, and one classroom give true, while
        /// four empty lists give false.
        /// </summary>
        public Boolean HasData()
        {
            if (((Squads == null || (Squads.Count <= 0)) && (Subjects == null || Subjects.Count <= 0)) && (Teachers == null || Teachers.Count <= 0))
            {
                if (Classrooms != null)
                {
                    return (Classrooms.Count > 0);
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Passes the value through SafeTrim and then SafeSubstring with start 0 and length 50.
        /// </summary>
        string ClipText(string value)
        {
            return ExString.SafeTrim(value).SafeSubstring(0, 50);
        }
        /// <summary>
        /// Rewrites rows in place, so changes show through every other reference to the same row
        /// objects.
        /// </summary>
        public void NormalizeEntries()
        {
            if ((Squads != null) && (Squads.Count > 0))
            {
                for (int i = 0; i < Squads.Count; i++)
                {
                    EtpSquad item = Squads[i];
                    // Order is the 1-based list position: the third squad gets Order 3. Reordering
                    // a list afterwards makes Order stale until this runs again.
                    item.Order = i + 1;
                    item.GradeName = ClipText(item.GradeName);
                    item.Name = ClipText(item.Name);
                    item.ShortName = ClipText(item.ShortName);
                    item.Sequence = ClipText(item.Sequence);
                }
            }
            if ((Subjects != null) && (Subjects.Count > 0))
            {
                for (int i = 0; i < Subjects.Count; i++)
                {
                    EtpSubject item = Subjects[i];
                    item.Order = i + 1;
                    item.Name = ClipText(item.Name);
                    item.ShortName = ClipText(item.ShortName);
                    item.Sequence = ClipText(item.Sequence);
                }
            }
            if ((Teachers != null) && (Teachers.Count > 0))
            {
                for (int i = 0; i < Teachers.Count; i++)
                {
                    EtpTeacher item = Teachers[i];
                    item.Order = i + 1;
                    item.MainSubject = ClipText(item.MainSubject);
                    item.Name = ClipText(item.Name);
                    item.Sequence = ClipText(item.Sequence);
                }
            }
            if ((Classrooms != null) && (Classrooms.Count > 0))
            {
                for (int i = 0; i < Classrooms.Count; i++)
                {
                    EtpClassroom item = Classrooms[i];
                    item.Order = i + 1;
                    item.Name = ClipText(item.Name);
                    item.Sequence = ClipText(item.Sequence);
                    item.TheTypeText = ClipText(item.TheTypeText);
                }
            }
        }
        /// <summary>
        /// Order is not set here; it keeps whatever value a new row starts with until
        /// NormalizeEntries is called.
        /// </summary>
        public static BaseDataSnapshot LoadFromProvider()
        {
            BaseDataSnapshot snapshot = new BaseDataSnapshot();
            snapshot.Squads = new List<EtpSquad>();
            snapshot.Subjects = new List<EtpSubject>();
            snapshot.Teachers = new List<EtpTeacher>();
            // All four lists are created before reading, so a provider with no records still
            // yields non-null lists, and HasData then returns false.
            snapshot.Classrooms = new List<EtpClassroom>();
            CalnoVia.MINEREX.Model.DataProviderBaseData provider = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            foreach (CalnoVia.MINEREX.Model.EnVCSquad enVCSquad in provider.EachSquad())
            {
                EtpSquad squad = new EtpSquad();
                squad.Value = enVCSquad;
                squad.Name = enVCSquad.Name;
                squad.ShortName = enVCSquad.ShortName;
                squad.Sequence = enVCSquad.Sequence;
                // A GradeId of 0 is treated as no grade and skips the lookup. If TryGetGrade
                // returns null, GradeName is left unassigned rather than failing.
                CalnoVia.MINEREX.Model.EnVCGrade enVCGrade = squad.Value.GradeId == 0L ? null : provider.TryGetGrade(squad.Value.GradeId);
                if (enVCGrade != null) squad.GradeName = enVCGrade.Name;

                snapshot.Squads.Add(squad);
            }
            foreach (CalnoVia.MINEREX.Model.EnVCSubject enVCSubject in provider.EachSubject())
            {
                EtpSubject subject = new EtpSubject();
                subject.Value = enVCSubject;
                subject.Name = enVCSubject.Name;
                subject.ShortName = enVCSubject.ShortName;
                subject.Sequence = enVCSubject.Sequence;
                snapshot.Subjects.Add(subject);
            }
            foreach (CalnoVia.MINEREX.Model.EnVCTeacher enVCTeacher in provider.EachTeacher())
            {
                EtpTeacher teacher = new EtpTeacher();
                teacher.Value = enVCTeacher;
                teacher.MainSubject = enVCTeacher.MainSubject;
                teacher.Name = enVCTeacher.Name;
                teacher.Sequence = enVCTeacher.Sequence;
                snapshot.Teachers.Add(teacher);
            }
            foreach (CalnoVia.MINEREX.Model.EnVCClassroom enVCClassroom in provider.EachClassroom())
            {
                EtpClassroom classroom = new EtpClassroom();
                classroom.Value = enVCClassroom;
                classroom.Name = enVCClassroom.Name;
                classroom.Sequence = enVCClassroom.Sequence;
                classroom.TheTypeText = enVCClassroom.TheTypeText;
                snapshot.Classrooms.Add(classroom);
            }
            return snapshot;
        }
    }
}
