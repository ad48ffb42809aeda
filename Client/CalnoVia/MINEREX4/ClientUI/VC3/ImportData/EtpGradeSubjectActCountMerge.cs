/*
 * Wraps a pair of grade-subject lesson-count records, the incoming one in NewValue and the
 * existing one in CurrentValue, together with the DataMergeResult chosen for them. It exposes
 * read-only string columns marked with GridBindColumn so the pair can be shown as one grid row.
 * Each compared column shows the current value alone when both sides agree, "old→new" when they
 * differ, and the value of whichever record is present when the other is null. The row number is
 * read only from the incoming record. Infomation is the only bound column with a setter, and
 * callers use it to attach a message to the row.
 */
using TorsaRen.Framework.GridBind;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// 年级科目课节课时合并对像
    /// </summary>
    public class EtpGradeSubjectActCountMerge
    {
        /// <summary>
        /// 年级科目课节课时
        /// </summary>
        public EtpGradeSubjectActCount NewValue { get; set; }

        /// <summary>
        /// 年级科目课节课时
        /// </summary>
        public EtpGradeSubjectActCount CurrentValue { get; set; }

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
            // The row number is taken only from NewValue: its Order is turned into text and passed
            // to ToUniform_LFill with width 6 and a space fill character, so a pair that has only
            // CurrentValue shows no number.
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
            // The text comes from GetDescription on the MergeResult value, so this column changes
            // as soon as a caller changes the merge decision.
            get { return MergeResult.GetDescription(); }
        }

        /// <summary>
        /// Backing field for Infomation; nothing in this class writes to it, so it stays null until
        /// a caller assigns a message.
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
                    // Both sides are coalesced to an empty string before comparing, so a null name
                    // and an empty name count as equal; current "Grade 1" and new "Grade 2" give
                    // "Grade 1→Grade 2", while current null and new "" give the current value,
                    // null.
                    if ((CurrentValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return CurrentValue.GradeName + "→" + NewValue.GradeName;
                    else return CurrentValue.GradeName;
                }
                else return NewValue == null ? CurrentValue.GradeName : NewValue.GradeName;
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
                    // Counts are compared as integers and joined with the arrow, so current 4 and
                    // new 5 show "4→5", and equal counts show a single number.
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
        /// 课时平均组
        /// </summary>
        [GridBindColumn(Title = "课时平均组")]
        public string GroupForBalance
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Group labels follow the same rule as the name columns, with null and empty
                    // treated alike before the comparison.
                    if ((CurrentValue.GroupForBalance ?? "") != (NewValue.GroupForBalance ?? ""))
                        return CurrentValue.GroupForBalance + "→" + NewValue.GroupForBalance;
                    else return CurrentValue.GroupForBalance;
                }
                else return NewValue == null ? CurrentValue.GroupForBalance : NewValue.GroupForBalance;
            }
        }
    }
}
