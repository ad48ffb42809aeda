using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// Filter of the lesson list in LessonCommonMng: by subject and by class, plus the lesson to
    /// select again after the list is rebuilt.
    /// </summary>
    public class LessonFilter
    {
        /// <summary>Subject the lessons must teach; null means every subject.</summary>
        public EnVCSubject Subject { get; set; }

        /// <summary>Classes a lesson must take part in (any one is enough); null means every class.</summary>
        public HashSet20<long> SquadIds { get; set; }

        /// <summary>Lesson to select again after filtering; null means none.</summary>
        public EnVCLesson Lesson { get; set; }

        /// <summary>Whether the lesson passes the subject and class conditions.</summary>
        public bool MatchesFilter(EnVCLesson lesson)
        {
            if (lesson == null)
                return false;

            if (Subject != null && !ContainsId(lesson.ExSubjectIdList, Subject.AutoId))
                return false;

            if (SquadIds != null)
            {
                bool any = false;
                foreach (long squadId in lesson.ExSquadIdList)
                {
                    if (SquadIds.Contains(squadId))
                    {
                        any = true;
                        break;
                    }
                }
                if (!any)
                    return false;
            }

            return true;
        }

        /// <summary>Whether the row shows the lesson to select again.</summary>
        public bool MatchesLesson(ViewLesson view)
        {
            return Lesson != null && view != null && view.Value != null && view.Value.AutoId == Lesson.AutoId;
        }

        private static bool ContainsId(IEnumerable<long> ids, long id)
        {
            if (ids == null)
                return false;
            foreach (long ii in ids)
            {
                if (ii == id)
                    return true;
            }
            return false;
        }
    }
}
