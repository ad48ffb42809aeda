/*
 * Saves an edited grade lesson in one transaction, and supplies small predicate classes that
 * compare lessons, lesson acts, categories, squads and pre-schedules against values held in their
 * fields. SaveGradeLesson bulk-updates the lesson rows picked by two values from the grade lesson.
 * It then may rewrite one lesson's teacher list, and finally updates the grade lesson itself,
 * committing only after all three steps succeed. Each matcher class reads its captured field on
 * every call, so that field must be set before any method of the instance is used. The numbered
 * static getters each return the AutoId of their argument unchanged.
 */
namespace CalnoVia.MINEREX.BizLogic
{
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework;
using TorsaRen.DB;

public partial class LessonMngImpl
{
    /// <summary>
    /// Returns a true result whenever it returns at all; on any failure the transaction is rolled
    /// back and the exception is rethrown, so callers never receive a false flag from this method.
    /// </summary>
    internal KeyText<bool> SaveGradeLesson(EnVCGradeLesson gradeLesson)
    {
        KeyText<bool> flag;
        using (ITransactionProvider provider = this.ThisModule.GetTransactionProvider())
        {
            // The transaction is begun before the try block, so the rollback in the catch always
            // has an open transaction to undo.
            provider.Begin();
            try
            {
                ORMDbHelperImpl dbHelper = this.ThisModule.DbHelper;
                // The two nodes select lesson rows by the grade lesson's SolutionId and its own
                // AutoId, so every lesson row they select gets the same new values below.
                WhereList list = new WhereList {
                    new WhereNodeInt(StringTable.Strings.x18ZyIKtY(0), gradeLesson.SolutionId),
                    new WhereNodeInt(StringTable.Strings.x18ZyIKtY(574), gradeLesson.AutoId)
                };
                // Eight column/value pairs copied from the grade lesson, except one entry that is
                // always set to the literal true whatever the input holds.
                KeyValue<string, object>[] keyValueArray1 = new KeyValue<string, object>[] { 
                    new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(4426), gradeLesson.SubjectId), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(454), gradeLesson.LessonCategoryId), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(4626), gradeLesson.LessonActCount), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(4658), gradeLesson.DblLessonActCount), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(4696), gradeLesson.GroupForBalance), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(3048), true), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(2068), gradeLesson.OddEvenWeek), new KeyValue<string, object>(StringTable.Strings.x18ZyIKtY(160), gradeLesson.Remark)
                 };
                // This bulk update runs first, so the single-lesson teacher update below is
                // applied on top of the rows it has just changed.
                dbHelper.Update_Where<EnVCLesson>(list, keyValueArray1);
                // A LessonId of zero or less skips the teacher step, and a lesson that Get cannot
                // find (null) is also skipped without error.
                if (gradeLesson.LessonId > 0L)
                {
                    EnVCLesson model = this.ThisModule.DbHelper.Get<EnVCLesson>((object) gradeLesson.LessonId);
                    if (model != null)
                    {
                        // Only the teacher list is changed on the loaded model before it is saved
                        // back with an empty column array.
                        model.ExTeacherIdList = gradeLesson.TeacherIds;
                        this.ThisModule.DbHelper.Update<EnVCLesson>(model, new string[0]);
                    }
                }
                // The time is stamped on the object immediately before the grade lesson update, so
                // the object carries the save time when it is written.
                gradeLesson.mTime = Data.TimeHelper.GetTime();
                // The column list here overlaps the one used for lesson rows but is not the same:
                // it has one entry absent there and leaves out two entries present there.
                this.ThisModule.Business.Update<EnVCGradeLesson>(gradeLesson, StringTable.Strings.x18ZyIKtY(454), StringTable.Strings.x18ZyIKtY(2438), StringTable.Strings.x18ZyIKtY(4626), StringTable.Strings.x18ZyIKtY(4658), StringTable.Strings.x18ZyIKtY(4696), StringTable.Strings.x18ZyIKtY(3048), StringTable.Strings.x18ZyIKtY(2068));
                // Commit comes last, so a failure in any earlier update leaves none of the three
                // updates stored.
                provider.Commit();
                flag = new KeyText<bool>(true);
            }
            catch (Exception exception)
            {
                // The flag is never assigned on this path; control leaves by the rethrow, after
                // the using block has still disposed the provider.
                provider.Rollback();
                throw exception;
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns the lesson's AutoId with no null check, so a null lesson raises a
    /// NullReferenceException.
    /// </summary>
    private static long GetLessonAutoId0(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId1(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId10(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    /// <summary>
    /// Same as the lesson getters, but for a grade lesson; a null argument throws.
    /// </summary>
    private static long GetGradeLessonAutoId11(EnVCGradeLesson gradeLesson)
    {
        return gradeLesson.AutoId;
    }

    private static long GetLessonAutoId12(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId13(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetGradeLessonAutoId14(EnVCGradeLesson gradeLesson)
    {
        return gradeLesson.AutoId;
    }

    private static long GetGradeLessonAutoId15(EnVCGradeLesson gradeLesson)
    {
        return gradeLesson.AutoId;
    }

    private static long GetLessonAutoId16(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId17(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetGradeLessonAutoId18(EnVCGradeLesson gradeLesson)
    {
        return gradeLesson.AutoId;
    }

    /// <summary>
    /// Static fields, so each value is shared by every LessonMngImpl instance.
    /// </summary>
    private static PKFunc<EnVCLesson, bool> LessonFilter;
    private static PKFunc<EnVCLesson, long> LessonCategoryIdSelector;
    private static PKFunc<EnVCLesson, long> LessonActCountSelector;
    private static PKFunc<EnVCLesson, long> LessonActIdSelector;

    /// <summary>
    /// True for any non-null lesson, whatever its contents.
    /// </summary>
    private static bool IsLessonPresent(EnVCLesson lesson)
    {
        return (lesson != null);
    }

    private static long GetLessonAutoId20(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId21(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId22(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId23(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId24(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId25(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId26(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    private static long GetLessonAutoId27(EnVCLesson lesson)
    {
        return lesson.AutoId;
    }

    /// <summary>
    /// Holds one CRUD/grade-lesson pair; MatchesCategoryName lowers both names with SafeToLower
    /// before comparing, so a category named "Math" matches a grade lesson category name of "math".
    /// </summary>
    private sealed class CategoryMatchByGradeLesson
    {
        public KeyValue<DbCrud, EnVCGradeLesson> GradeLessonPair;

        internal bool MatchesCategoryName(EnVCLessonCategory category) => 
            (category.Name.SafeToLower() == this.GradeLessonPair.Value.LessonCategoryName.SafeToLower());
    }

    /// <summary>
    /// Holds one CRUD/lesson pair whose Value every method compares against.
    /// </summary>
    private sealed class GradeLessonMatchScope
    {
        public KeyValue<DbCrud, EnVCLesson> LessonPair;

        internal bool MatchesCategoryName(EnVCLessonCategory category) => 
            (category.Name.SafeToLower() == this.LessonPair.Value.LessonCategoryName.SafeToLower());

        /// <summary>
        /// Both the grade and the subject must match; a grade lesson with the right grade but
        /// another subject returns false.
        /// </summary>
        internal bool MatchesGradeSubject(EnVCGradeLesson gradeLesson) => 
            ((gradeLesson.GradeId == this.LessonPair.Value.RefGradeId) && (gradeLesson.SubjectId == this.LessonPair.Value.Subject1Id));

        /// <summary>
        /// True only for a Standard lesson with the same grade lesson id and the same Squad1Id; any
        /// other combined kind returns false before squads are compared.
        /// </summary>
        internal bool MatchesSingleSquad(EnVCLesson lesson)
        {
            if ((lesson.CombinedKind == LessonCombinedKind.Standard) && (lesson.GradeLessonId == this.LessonPair.Value.GradeLessonId))
            {
                return (lesson.Squad1Id == this.LessonPair.Value.Squad1Id);
            }
            return false;
        }
    }

    private sealed class CategoryMatchByLesson
    {
        public KeyValue<DbCrud, EnVCLesson> LessonPair;

        internal bool MatchesCategoryName(EnVCLessonCategory category) => 
            (category.Name.SafeToLower() == this.LessonPair.Value.LessonCategoryName.SafeToLower());
    }

    /// <summary>
    /// Holds one pre-schedule whose GradeLessonId and LessonId the three methods compare against.
    /// </summary>
    private sealed class PreScheduleContext
    {
        public EnVCPreSchedule PreSchedule;

        internal bool MatchesGradeLesson(EnVCGradeLesson gradeLesson) => 
            (gradeLesson.AutoId == this.PreSchedule.GradeLessonId);

        internal bool MatchesLesson(EnVCLesson lesson) => 
            (lesson.AutoId == this.PreSchedule.LessonId);

        /// <summary>
        /// Both ids must be equal, so a pre-schedule with the same lesson but another grade lesson
        /// does not match.
        /// </summary>
        internal bool MatchesPreSchedule(EnVCPreSchedule preSchedule) => 
            ((preSchedule.GradeLessonId == this.PreSchedule.GradeLessonId) && (preSchedule.LessonId == this.PreSchedule.LessonId));
    }

    private sealed class GradeLessonSyncContext
    {
        public EnVCGradeLesson GradeLesson;

        /// <summary>
        /// Matches every squad whose grade is the grade lesson's grade.
        /// </summary>
        internal bool MatchesSquadGrade(EnVCSquad squad) => 
            (squad.GradeId == this.GradeLesson.GradeId);

        /// <summary>
        /// Only Standard lessons of this grade lesson match, so the push to classes leaves combined
        /// lessons out.
        /// </summary>
        internal bool MatchesGradeLessonSingle(EnVCLesson lesson)
        {
            if (lesson.GradeLessonId == this.GradeLesson.AutoId)
            {
                return (lesson.CombinedKind == LessonCombinedKind.Standard);
            }
            return false;
        }
    }

    private sealed class SquadLessonMatcher
    {
        public LessonMngImpl.GradeLessonSyncContext GradeLessonScope;
        public EnVCSquad Squad;

        /// <summary>
        /// Compares only Squad1Id against the squad's AutoId; grade lesson and combined kind are
        /// not checked.
        /// </summary>
        internal bool MatchesSquad(EnVCLesson lesson) => 
            (lesson.Squad1Id == this.Squad.AutoId);
    }

    /// <summary>
    /// Shared holder, so several filters can read one set of excluded act ids through the same
    /// reference.
    /// </summary>
    private sealed class ActHashSetHolder
    {
        public HashSet20<long> ExcludedIds;
    }

    private sealed class ActTimeMatcher
    {
        public ActTime TargetTime;
        public LessonMngImpl.ActHashSetHolder ExcludedHolder;

        /// <summary>
        /// Example: target time 3 as a double act; a double act at time 3 whose id is not excluded
        /// returns true, the same act with an excluded id returns false, and a single act at time 3
        /// returns false.
        /// </summary>
        internal bool IsMatchingTime(EnVCLessonAct act)
        {
            if (!((BaseSet20<long>) this.ExcludedHolder.ExcludedIds).Contains(act.AutoId) && (act.IsDblAct == this.TargetTime.IsDblAct))
            {
                return (act.Time == this.TargetTime.Time);
            }
            return false;
        }
    }

    private sealed class ActPreScheduleFilter
    {
        public ActTime TargetTime;
        public LessonMngImpl.ActHashSetHolder ExcludedHolder;

        /// <summary>
        /// Same exclusion and double-kind test as IsMatchingTime, but it accepts pre-scheduled acts
        /// at any time instead of comparing times.
        /// </summary>
        internal bool MatchesPreScheduledAct(EnVCLessonAct act)
        {
            if (!((BaseSet20<long>) this.ExcludedHolder.ExcludedIds).Contains(act.AutoId) && (act.IsDblAct == this.TargetTime.IsDblAct))
            {
                return act.IsPreSchedule;
            }
            return false;
        }

        /// <summary>
        /// Accepts non-excluded acts of the target double kind that are not locked, at any time.
        /// </summary>
        internal bool MatchesUnlockedAct(EnVCLessonAct act)
        {
            if (!((BaseSet20<long>) this.ExcludedHolder.ExcludedIds).Contains(act.AutoId) && (act.IsDblAct == this.TargetTime.IsDblAct))
            {
                return !act.IsLocked;
            }
            return false;
        }

        /// <summary>
        /// Checks only exclusion and double kind; time, lock and pre-schedule state are ignored.
        /// </summary>
        internal bool MatchesDblKind(EnVCLessonAct act)
        {
            if (!((BaseSet20<long>) this.ExcludedHolder.ExcludedIds).Contains(act.AutoId))
            {
                return (act.IsDblAct == this.TargetTime.IsDblAct);
            }
            return false;
        }
    }

    private sealed class ActTimeEnabledFilter
    {
        public VcSolution Solution;

        /// <summary>
        /// Single acts always return false here; a double act returns true only when the solution
        /// reports its time as not enabled for double acts.
        /// </summary>
        internal bool IsDisabledDoubleAct(EnVCLessonAct act)
        {
            if (act.IsDblAct)
            {
                return !this.Solution.TimeIsEnabled(act.Time, act.IsDblAct);
            }
            return false;
        }

        /// <summary>
        /// Mirror of IsDisabledDoubleAct: double acts always return false, and a single act returns
        /// true when its time is not enabled.
        /// </summary>
        internal bool IsDisabledSingleAct(EnVCLessonAct act)
        {
            if (!act.IsDblAct)
            {
                return !this.Solution.TimeIsEnabled(act.Time, act.IsDblAct);
            }
            return false;
        }
    }

    private sealed class GradeLessonMatcher
    {
        public EnVCGradeLesson GradeLesson;

        /// <summary>
        /// A null lesson returns false rather than throwing; otherwise the lesson's first subject
        /// must equal the grade lesson's subject.
        /// </summary>
        internal bool MatchesSubject(EnVCLesson lesson)
        {
            if (lesson != null)
            {
                return (lesson.Subject1Id == this.GradeLesson.SubjectId);
            }
            return false;
        }
    }

    private sealed class LessonMatcher
    {
        public EnVCLesson has;

        /// <summary>
        /// Both Squad1Id and Subject1Id must equal those of the lesson in field has.
        /// </summary>
        internal bool MatchesSquadAndSubject(EnVCLesson item)
        {
            if (item.Squad1Id == this.has.Squad1Id)
            {
                return (item.Subject1Id == this.has.Subject1Id);
            }
            return false;
        }
    }

    private sealed class PreScheduleLessonMatcher
    {
        public EnVCLesson Lesson;

        internal bool MatchesPreScheduleLesson(EnVCPreSchedule preSchedule) => 
            (preSchedule.LessonId == this.Lesson.AutoId);
    }

    private sealed class LessonSquadMatcher
    {
        public EnVCLesson Lesson;

        internal bool MatchesLessonSquad(EnVCSquad squad) => 
            (squad.AutoId == this.Lesson.Squad1Id);
    }

    /// <summary>
    /// Every method reads enumerator.Current at call time, so the result follows the enumerator's
    /// position; each call needs the enumerator placed on a lesson, not before the first or past
    /// the last.
    /// </summary>
    private sealed class LessonLinkScope
    {
        public IEnumerator<EnVCLesson> enumerator;
        public PKFunc<EnVCLessonAct, bool> NotLinkedActPredicate;
        public PKFunc<EnVCLessonAct, bool> LinkedActPredicate;
        public PKFunc<EnVCLesson, bool> LessonPredicate;

        /// <summary>
        /// True for an act of the current lesson whose ParentId is zero; acts of the lesson with a
        /// parent return false.
        /// </summary>
        internal bool IsRootLinkedAct(EnVCLessonAct item)
        {
            if (item.LessonId != this.enumerator.Current.AutoId)
            {
                return false;
            }
            return item.ParentId == 0L;
        }

        /// <summary>
        /// Example: current lesson AutoId 5 with AssemblageId 9; acts with LessonId 5 or 9 return
        /// true, LessonId 7 returns false.
        /// </summary>
        internal bool IsLessonOrAssemblageAct(EnVCLessonAct item)
        {
            if (item.LessonId != this.enumerator.Current.AutoId)
            {
                return (item.LessonId == this.enumerator.Current.AssemblageId);
            }
            return true;
        }

        internal bool IsAssemblageLesson(EnVCLesson item) => 
            (item.AutoId == this.enumerator.Current.AssemblageId);
    }

    private sealed class LessonActScope
    {
        public EnVCLesson lesson;

        internal bool MatchesLessonAct(EnVCLessonAct item) => 
            (item.LessonId == this.lesson.AutoId);
    }

    /// <summary>
    /// The group's Key is compared as a lesson AutoId by one method and as an AssemblageId by the
    /// other.
    /// </summary>
    private sealed class ActGroupContext
    {
        public KeyValuePair<long, IList<EnVCLessonAct>> group;

        internal bool IsGroupLesson(EnVCLesson item) => 
            (item.AutoId == this.group.Key);

        internal bool IsGroupAssemblage(EnVCLesson item) => 
            (item.AssemblageId == this.group.Key);
    }

    private sealed class ActScope
    {
        public EnVCLessonAct act;
    }

    private sealed class SquadSubjectContext
    {
        public long squad;
        public long subject;
        public EnVCLesson lesson2;
        public LessonMngImpl.ActScope ActContext;

        internal bool MatchesSquadSubject(EnVCLesson item)
        {
            if (item.Squad1Id == this.squad)
            {
                return (item.Subject1Id == this.subject);
            }
            return false;
        }

        /// <summary>
        /// True only for an act of lesson2 whose double kind equals that of ActContext.act and
        /// whose ParentId is zero; ActContext and lesson2 must both be set first.
        /// </summary>
        internal bool MatchesRootActOfTarget(EnVCLessonAct item)
        {
            if ((item.LessonId != this.lesson2.AutoId) || (item.IsDblAct != this.ActContext.act.IsDblAct))
            {
                return false;
            }
            return (item.ParentId == 0L);
        }
    }

    [Serializable]
    private sealed partial class LessonActFilters
    {
        /// <summary>
        /// Single shared instance; its instance methods keep no state, so one object serves every
        /// caller.
        /// </summary>
        public static readonly LessonMngImpl.LessonActFilters Instance = new LessonMngImpl.LessonActFilters();
        public static PKFunc<EnVCLessonAct, bool> IsEnabledAct;
        public static PKFunc<EnVCLessonAct, long> ActOrderKey;
        public static PKFunc<EnVCLessonAct, bool> IsSingleAct;
        public static PKFunc<EnVCLessonAct, bool> IsDoubleAct;
        public static PKFunc<EnVCLessonAct, bool> IsLockedAct;
        public static PKFunc<EnVCLessonAct, bool> IsPreScheduledAct;
        public static PKFunc<EnVCLessonAct, bool> IsNotLockedAct;
        public static PKFunc<EnVCLessonAct, bool> IsSingleLinkedAct;
        public static PKFunc<EnVCLessonAct, bool> IsDoubleLinkedAct;
        public static PKFunc<EnVCLessonAct, bool> IsNoParentAct;
        public static PKFunc<EnVCLesson, long> LessonOrderKey;
        public static PKFunc<EnVCLesson, long> LessonSquadKey;
        public static PKFunc<EnVCLesson, bool> IsTopLesson;
        public static PKFunc<EnVCLesson, bool> HasAssemblage;
        public static PKFunc<EnVCLesson, string> LessonNameKey;

        /// <summary>
        /// True for an act whose AutoId is still zero.
        /// </summary>
        internal bool IsEmptyAct(EnVCLessonAct item) => 
            (item.AutoId == 0L);

        internal long GetSquad1Id(EnVCLesson item) => 
            item.Squad1Id;

        internal long GetSubject1Id(EnVCLesson item) => 
            item.Subject1Id;

        /// <summary>
        /// A SquadCount of exactly one goes to HasSingleSquad instead, and a count of zero or less
        /// matches neither method.
        /// </summary>
        internal bool HasMultipleSquads(EnVCLesson item) => 
            (item.SquadCount > 1);

        internal bool HasSingleSquad(EnVCLesson item) => 
            (item.SquadCount == 1);

        internal string GetSequence(EnVCLesson item) => 
            item.Sequence;
    }
}
}
