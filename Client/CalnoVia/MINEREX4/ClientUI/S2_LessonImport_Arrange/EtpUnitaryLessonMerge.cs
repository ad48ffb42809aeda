/*
 * Wraps a pair of lesson records, the incoming one and the existing one, as one row of a merge
 * preview grid, and each GridBindColumn property turns that pair into display text. A text column
 * shows "old→new" when both records exist and differ, the old value when they match, and the value
 * of whichever record exists when only one is set. The caller sets NewValue, OldValue and
 * MergeResult before the grid reads the row. The getters work the text out again on every read and
 * keep no state of their own.
 */
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    public class EtpUnitaryLessonMerge
    {
        /// <summary>
        /// Incoming record. When it is null, Order returns null and every comparison column falls
        /// back to OldValue.
        /// </summary>
        public EtpUnitaryLesson NewValue { get; set; }
        /// <summary>
        /// Existing record. When it is null, the columns show the NewValue fields without any
        /// arrow.
        /// </summary>
        public EtpUnitaryLesson OldValue { get; set; }
        public DataMergeResult MergeResult { get; set; }

        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                // The row number comes only from the incoming record; its string is passed to
                // ToUniform_LFill with width 6 and a space as the fill character.
                if (NewValue != null)
                    return NewValue.Order.ToString().ToUniform_LFill(6, ' ');
                else
                    return null;
            }
        }
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get
            {
                // Turns the merge result enum into its display text through GetDescription.
                return MergeResult.GetDescription<DataMergeResult>();
            }
        }
        /// <summary>
        /// Free text set by the caller; no getter logic derives it.
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }

        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                // Null names are compared as empty strings, so a null name against "" shows no
                // arrow. For example, old "Grade 1" and new "Grade 2" give "Grade 1→Grade 2".
                if (NewValue != null && OldValue != null)
                    if ((OldValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return OldValue.GradeName + "→" + NewValue.GradeName;
                    else
                        return OldValue.GradeName;
                else
                    return NewValue == null ? OldValue.GradeName : NewValue.GradeName;
            }
        }
        [GridBindColumn(Title = "班级全称")]
        public string SquadName
        {
            get
            {
                // Same null-as-empty comparison as GradeName, applied to the class name.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.SquadName ?? "") != (NewValue.SquadName ?? ""))
                        return OldValue.SquadName + "→" + NewValue.SquadName;
                    else
                        return OldValue.SquadName;
                else
                    return NewValue == null ? OldValue.SquadName : NewValue.SquadName;
            }
        }

        [GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                // Same pattern for the subject, so a renamed subject shows both names joined by
                // the arrow.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.SubjectName ?? "") != (NewValue.SubjectName ?? ""))
                        return OldValue.SubjectName + "→" + NewValue.SubjectName;
                    else
                        return OldValue.SubjectName;
                else
                    return NewValue == null ? OldValue.SubjectName : NewValue.SubjectName;
            }
        }
        [GridBindColumn(Title = "课节数")]
        public string LessonActCount
        {
            get
            {
                // Counts are compared directly: old 4 and new 5 give "4→5", and equal counts give
                // "4".
                if (NewValue != null && OldValue != null)
                    if (OldValue.LessonActCount != NewValue.LessonActCount)
                        return OldValue.LessonActCount + "→" + NewValue.LessonActCount;
                    else
                        return OldValue.LessonActCount.ToString();
                else
                    return NewValue == null ? OldValue.LessonActCount.ToString() : NewValue.LessonActCount.ToString();
            }
        }
        [GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount
        {
            get
            {
                // Same pattern as LessonActCount, applied to the double-lesson count.
                if (NewValue != null && OldValue != null)
                    if (OldValue.DblLessonActCount != NewValue.DblLessonActCount)
                        return OldValue.DblLessonActCount + "→" + NewValue.DblLessonActCount;
                    else
                        return OldValue.DblLessonActCount.ToString();
                else
                    return NewValue == null ? OldValue.DblLessonActCount.ToString() : NewValue.DblLessonActCount.ToString();
            }
        }
        [GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                // Same null-as-empty comparison as GradeName, so a teacher change from "Lee" to
                // "Wu" reads "Lee→Wu".
                if (NewValue != null && OldValue != null)
                    if ((OldValue.TeacherName ?? "") != (NewValue.TeacherName ?? ""))
                        return OldValue.TeacherName + "→" + NewValue.TeacherName;
                    else
                        return OldValue.TeacherName;
                else
                    return NewValue == null ? OldValue.TeacherName : NewValue.TeacherName;
            }
        }
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomName
        {
            get
            {
                // Same pattern; when only one record exists, its classroom name is shown without
                // an arrow.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.ClassroomName ?? "") != (NewValue.ClassroomName ?? ""))
                        return OldValue.ClassroomName + "→" + NewValue.ClassroomName;
                    else
                        return OldValue.ClassroomName;
                else
                    return NewValue == null ? OldValue.ClassroomName : NewValue.ClassroomName;
            }
        }
    }
}
