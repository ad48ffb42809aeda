/*
 * Presents one grade-lesson record as a grid and Excel row. The constructor that takes a record
 * resolves its lesson category, grade and subject once, through the application's solution engine.
 * The display properties then read names and sequences from those resolved objects and return null
 * where one was not found.
 */
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Excel;

namespace CalnoVia.MINEREX4.ClientUI
{
    public class ViewGradeLesson : ISlnEntity
    {
        /// <summary>
        /// With no Value, AutoId reads as 0 and writes are dropped.
        /// </summary>
        public long AutoId { get { return Value == null ? 0 : Value.AutoId; } set { if (Value != null) Value.AutoId = value; } }
        public long SolutionId { get { return Value == null ? 0 : Value.SolutionId; } set { Value.SolutionId = value; } }

        public EnVCGradeLesson Value { get; set; }
        public EnVCLessonCategory LessonCategory { get; set; }
        public EnVCGrade Grade { get; set; }
        public EnVCSubject Subject { get; set; }

        public string LessonCategoryName { get { return LessonCategory == null ? null : LessonCategory.Name; } }
        [GridBindColumn(Title = "年级专业")]
        public string  GradeName { get { return Grade == null ? null : Grade.Name; } }
        [GridBindColumn(Title = "年级序")]
        public string GradeSequence { get { return Grade == null ? null : Grade.Sequence; } }
        [GridBindColumn(Title = "科目")]
        public string SubjectName { get { return Subject == null ? null : Subject.Name; } }
        [GridBindColumn(Title = "科目序")]
        public string SubjectSequence { get { return Subject == null ? null : Subject.Sequence; } }
        /// <summary>
        /// Unlike the name columns, these read from Value without a null check, so a row made with
        /// the parameterless constructor cannot supply them.
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public int LessonActCount { get  { return Value.LessonActCount ; } }
        [GridBindColumn(Title = "连堂次数")]
        public int DblLessonActCount { get  { return Value.DblLessonActCount ; } }
        [GridBindColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get { return Value.GroupForBalance; } }

        public ViewGradeLesson()
        {
        }

        public TimeOddEven OddEvenWeek { get; set; }
        [ExcelColumn(Title = "单双周")]
        public string OddEvenWeekStr { get { return OddEvenWeek.GetDescription(); } }

        public ViewGradeLesson(EnVCGradeLesson value)
        {
            Value = value;
            // A category id of 0 or less leaves LessonCategory null, which makes
            // LessonCategoryName null.
            if (Value.LessonCategoryId > 0)
                LessonCategory = VC4WinFmApp.SolutionEngine.LessonMng.GetLessonCategory(Value.LessonCategoryId);
            var data = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData();
            Grade = data.TryGetGrade(value.GradeId);
            Subject = data.TryGetSubject(value.SubjectId);
            // This is copied once here, so later changes to Value.OddEvenWeek do not show in
            // OddEvenWeekStr.
            OddEvenWeek = value.OddEvenWeek;
        }

        /// <summary>
        /// This is a shallow copy that shares Value, Grade, Subject and LessonCategory with the
        /// original.
        /// </summary>
        public ViewGradeLesson Clone()
        {
            return this.MemberwiseClone() as ViewGradeLesson;
        }


    }


}
