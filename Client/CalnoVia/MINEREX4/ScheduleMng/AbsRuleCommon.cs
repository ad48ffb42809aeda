/*
 * Classifies scheduling entities in two ways. IsContainAbsRule reports whether an entity kind can
 * carry an absolute rule, and GetAbsRuleEntityTypeName maps an entity to an uppercase key string.
 * The two lists differ: EnVCPreSchedule and DblLsnStartTimeError get a key but are not reported as
 * rule holders, and a lesson counts as a rule holder only when its GradeLessonId is 0.
 */
using System;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ScheduleMng
{
    public static class AbsRuleCommon
    {
        public static bool IsContainAbsRule(ISlnEntity entity)
        {
            if ((entity is EnVCClassroom) || 
                (entity is EnVCSubject) || 
                (entity is EnVCGrade) || 
                (entity is EnVCSquad) || 
                (entity is EnVCTeacher) ||
                ((entity is EnVCLesson) && ((entity as EnVCLesson).GradeLessonId == 0)) || 
                (entity is EnVCGradeLesson) || 
                (entity is EnVCGroupOfRule) || 
                (entity is EnVCSolution))
            { 
                return true; 
            }
            return false;
        }

        public static string GetAbsRuleEntityTypeName(ISlnEntity entity)
        {
            if (entity is EnVCClassroom) return "ENVCCLASSROOM";
            if (entity is EnVCSubject) return "ENVCSUBJECT";
            if (entity is EnVCGrade) return "ENVCGRADE";
            if (entity is EnVCSquad) return "ENVCSQUAD";
            if (entity is EnVCPreSchedule) return "ENVCPRESCHEDULE";
            if (entity is EnVCTeacher) return "ENVCTEACHER";
            // Any EnVCLesson gets this key, whatever its GradeLessonId, even though
            // IsContainAbsRule accepts only lessons with GradeLessonId 0.
            if (entity is EnVCLesson) return "ENVCLESSONLIMITMANAGER";
            if (entity is EnVCGradeLesson) return "ENVCGRADELESSON";
            // A rule group returns its own TheTypeText rather than a fixed name.
            if (entity is EnVCGroupOfRule) return (entity as EnVCGroupOfRule).TheTypeText;
            if (entity is EnVCSolution) return "ENVCSOLUTION";
            if (entity is DblLsnStartTimeError) return "DBLLSNSTARTTIMEERROR";
            
            // Any other type throws, and so does a null entity, since every type test above fails
            // on null.
            throw new Exception("实体类型发生未知异常.");
        }
    }
}
