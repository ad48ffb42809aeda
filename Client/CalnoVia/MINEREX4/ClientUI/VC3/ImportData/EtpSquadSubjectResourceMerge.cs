/*
 * Holds a pair of class-subject-resource import rows, the incoming row in NewValue and the
 * existing one in CurrentValue, together with the chosen DataMergeResult. It exposes the pair as
 * read-only text columns for a grid through GridBindColumn. Grade, class, subject, teacher and
 * classroom names are compared with null and empty treated as equal, and the two counts are
 * compared as integers. Each compared column shows the current value when both sides agree,
 * "old→new" when they differ, and the value of whichever row is present when the other is null.
 * The row number is read only from the incoming row, and Infomation carries a message set by the
 * caller.
 */
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// 班级科目资源合并对像
    /// </summary>
    public class EtpSquadSubjectResourceMerge
    {
        /// <summary>
        /// 班级科目资源
        /// </summary>
        public EtpSquadSubjectResource NewValue { get; set; }

        /// <summary>
        /// 班级科目资源
        /// </summary>
        public EtpSquadSubjectResource CurrentValue { get; set; }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }

        /// <summary>
        /// 行号
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order
        {
            // Only NewValue supplies the number, as its Order passed through ToUniform_LFill with
            // width 6 and a space fill character; a pair with only CurrentValue leaves this column
            // null.
            get
            {
                if (NewValue != null)
                    return NewValue.Order.ToString().ToUniform_LFill(6, ' ');
                return null;
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            // Shows the merge decision through GetDescription, so setting MergeResult changes this
            // text with no other step needed.
            get { return MergeResult.GetDescription(); }
        }

        /// <summary>
        /// Stays null until a caller assigns Infomation, because the class never fills it itself.
        /// </summary>
        private string _mInfomation;
        /// <summary>
        /// 提示
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation
        {
            get { return this._mInfomation; }
            set { this._mInfomation = value; }
        }

        /// <summary>
        /// 年级专业
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    if ((CurrentValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return CurrentValue.GradeName + "→" + NewValue.GradeName;
                    else return CurrentValue.GradeName;
                }
                else return NewValue == null ? CurrentValue.GradeName : NewValue.GradeName;
            }
        }

        /// <summary>
        /// 班级全称
        /// </summary>
        [GridBindColumn(Title = "班级全称")]
        public string SquadName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Full class names are compared after null is mapped to empty, so current
                    // "Class 1" and new "Class 2" show "Class 1→Class 2", while a null name
                    // against an empty one shows the current value unchanged.
                    if ((CurrentValue.SquadName ?? "") != (NewValue.SquadName ?? ""))
                        return CurrentValue.SquadName + "→" + NewValue.SquadName;
                    else return CurrentValue.SquadName;
                }
                else return NewValue == null ? CurrentValue.SquadName : NewValue.SquadName;
            }
        }

        /// <summary>
        /// 科目名
        /// </summary>
        [GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    if ((CurrentValue.SubjectName ?? "") != (NewValue.SubjectName ?? ""))
                        return CurrentValue.SubjectName + "→" + NewValue.SubjectName;
                    else return CurrentValue.SubjectName;
                }
                else return NewValue == null ? CurrentValue.SubjectName : NewValue.SubjectName;
            }
        }

        /// <summary>
        /// 课节数
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public string LessonActCount
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Integer counts need no null handling; current 6 and new 8 display "6→8", and
                    // equal counts display one number through ToString.
                    if (CurrentValue.LessonActCount != NewValue.LessonActCount)
                        return CurrentValue.LessonActCount + "→" + NewValue.LessonActCount;
                    else return CurrentValue.LessonActCount.ToString();
                }
                else return NewValue == null ? CurrentValue.LessonActCount.ToString() : NewValue.LessonActCount.ToString();
            }
        }

        /// <summary>
        /// 连堂次数
        /// </summary>
        [GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    if (CurrentValue.DblLessonActCount != NewValue.DblLessonActCount)
                        return CurrentValue.DblLessonActCount + "→" + NewValue.DblLessonActCount;
                    else return CurrentValue.DblLessonActCount.ToString();
                }
                else return NewValue == null ? CurrentValue.DblLessonActCount.ToString() : NewValue.DblLessonActCount.ToString();
            }
        }

        /// <summary>
        /// 教师
        /// </summary>
        [GridBindColumn(Title = "教师")]
        public string TeacherName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // A changed teacher shows as old→new; if the current row had no teacher and
                    // the new row names T1, the result is "→T1", because concatenating null adds
                    // nothing.
                    if ((CurrentValue.TeacherName ?? "") != (NewValue.TeacherName ?? ""))
                        return CurrentValue.TeacherName + "→" + NewValue.TeacherName;
                    else return CurrentValue.TeacherName;
                }
                else return NewValue == null ? CurrentValue.TeacherName : NewValue.TeacherName;
            }
        }

        /// <summary>
        /// 教学场所
        /// </summary>
        [GridBindColumn(Title = "教学场所")]
        public string ClassroomName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // The classroom uses the same comparison; if only CurrentValue is set, the
                    // existing classroom is shown as it is.
                    if ((CurrentValue.ClassroomName ?? "") != (NewValue.ClassroomName ?? ""))
                        return CurrentValue.ClassroomName + "→" + NewValue.ClassroomName;
                    else return CurrentValue.ClassroomName;
                }
                else return NewValue == null ? CurrentValue.ClassroomName : NewValue.ClassroomName;
            }
        }
    }
}
