/*
 * Wraps one lesson activity as a grid row. The constructor derives all display text once, from the
 * activity's time value and from the lesson it points to. Properties marked GridBindColumn become
 * titled columns. IsLocked is the exception: it reads Act again on every access, so Act must be
 * set before the grid reads it.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ScheduleMng;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI
{
    public class ViewLockedEntityAndAct
    {
        private EnVCLessonActEgn act;
        public EnVCLessonActEgn Act { get => act; set => act = value; }
    
        [GridBindColumn(Title = "锁定")]
        public string IsLocked
        {
            get
            {
                // Shows the column title text when the activity is locked. Returning null leaves
                // the cell empty instead of showing a negative word.
                if(((EnVCLessonAct)Act).IsLocked)
                {
                    return "锁定";
                }
                return null;
            }
            
        }


        private string subjectName;
        [GridBindColumn(Title = "科目名称")]
        public string SubjectName { get => subjectName; set => subjectName = value; }
        private string subjectShortName;
        /// <summary>
        /// The short-name properties carry no GridBindColumn attribute, so they are filled for
        /// other code but are not shown as columns.
        /// </summary>
        public string SubjectShortName { get => subjectShortName; set => subjectShortName = value; }
        private string squadNames;
        [GridBindColumn(Title = "班级名称")]
        public string SquadNames { get => squadNames; set => squadNames = value; }
        private string squadShortNames;
        public string SquadShortNames { get => squadShortNames; set => squadShortNames = value; }
        private string teacherNames;
        [GridBindColumn(Title = "教师")]
        public string TeacherNames { get => teacherNames; set => teacherNames = value; }
        private string classroomNames;
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomNames { get => classroomNames; set => classroomNames = value; }
        private string timeTxt;
        [GridBindColumn(Title = "时间")]
        public string TimeTxt { get => timeTxt; set => timeTxt = value; }

        public ViewLockedEntityAndAct() { }
        public ViewLockedEntityAndAct(DataProviderBaseData baseDataView, DataProviderLesson lessonView, EnVCLessonActEgn value)
        {
            Act = value;
            VcTime tm = new VcTime(((EnVCLessonAct)value).TimeValue);

            // Builds a three-line cell joined by CR LF. The first line is the day text, which
            // depends on the current solution's RecycleMode. The second is the section
            // description, and the third is the order within the section.
            TimeTxt = VcTime.DayToText(tm.Day, VC4WinFmApp.SolutionEngine.Solution.RecycleMode) + "\r\n" +
                tm.Section.GetDescription() + "\r\n" + tm.SectionsOrder;
            // Looks up the lesson by the activity's LessonId and copies the name texts from the
            // view built for it.
            var view = ViewBuilder.BuilderViewLesson(lessonView.TryGetLesson(((EnVCLessonAct)value).LessonId), null, 0);
            SubjectName = view.SubjectNames;
            SubjectShortName = view.SubjectShortNames;
            SquadNames = view.SquadNames;
            SquadShortNames = view.SquadShortNames;
            TeacherNames = view.TeacherNames;
            ClassroomNames = view.ClassroomNames;
        }

        
    }
}
