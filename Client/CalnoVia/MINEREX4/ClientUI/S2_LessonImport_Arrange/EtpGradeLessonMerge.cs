/*
 * Pairs an incoming EtpGradeLesson (NewValue) with an existing one (OldValue) and a
 * DataMergeResult, and exposes the pair as text properties tagged with GridBindColumn titles. Each
 * compared getter shows one value when both sides agree, "old | new" when they differ, and the
 * value of whichever side is present when only one is set. The caller sets NewValue and/or
 * OldValue, MergeResult and Infomation before the getters are read; the class never fills them
 * itself.
 */
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;


namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    public class EtpGradeLessonMerge
    {
        /// <summary>
        /// The incoming lesson; it may be null, and the compared getters then use OldValue alone.
        /// </summary>
        private EtpGradeLesson newValue;
        /// <summary>
        /// The existing lesson; it may be null, and the compared getters then use NewValue alone.
        /// </summary>
        private EtpGradeLesson oldValue;
        /// <summary>
        /// Read only through MergeResultText, which turns it into text with GetDescription.
        /// </summary>
        private CalnoVia.MINEREX.Model.DataMergeResult mergeResult;
        private string infomation;

        public EtpGradeLesson NewValue
        {
            get
            {
              return newValue;
            }
            set
            {
              newValue = value;
            }
        }

        public EtpGradeLesson OldValue
        {
            get
            {
              return oldValue;
            }
            set
            {
              oldValue = value;
            }
        }

        public CalnoVia.MINEREX.Model.DataMergeResult MergeResult
        {
            get
            {
              return mergeResult;
            }
            set
            {
              mergeResult = value;
            }
        }

        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                // The row number comes only from NewValue, so a row holding just an OldValue shows
                // null here instead of the old Order.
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
                // The operation column shows whatever GetDescription returns for the stored
                // MergeResult.
                return MergeResult.GetDescription();
            }
        }



        /// <summary>
        /// Plain stored text with no logic; whatever code builds the row sets it.
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation
        {
            get
            {
              return infomation;
            }
            set
            {
              infomation = value;
            }
        }

        /// <summary>
        /// Precondition shared by all compared getters below: at least one of NewValue and OldValue
        /// must be set, because the fallback branch reads OldValue whenever NewValue is null.
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Null and "" count as equal here, so old null and new "" take the else branch
                    // and return OldValue's null unchanged; old "高一" and new "高二" give "高一 | 高二".
                    if ((OldValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return OldValue.GradeName + " | " + NewValue.GradeName;
                    else
                        return OldValue.GradeName;
                }
                else
                    return NewValue == null ? OldValue.GradeName : NewValue.GradeName;
            }
        }

        /// <summary>
        /// 描述：学科名称
        /// </summary>
        [GridBindColumn(Title = "科目")]
        public string SubjectName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Same comparison as GradeName; only a real text difference produces the "old
                    // | new" form.
                    if ((OldValue.SubjectName ?? "") != (NewValue.SubjectName ?? ""))
                        return OldValue.SubjectName + " | " + NewValue.SubjectName;
                    else
                        return OldValue.SubjectName;
                }
                else
                    return NewValue == null ? OldValue.SubjectName : NewValue.SubjectName;
            }
        }

        /// <summary>
        /// 描述：课节数
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public string LessonActCount
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Counts are compared with != directly, with no null-to-empty step; old 4 and
                    // new 5 give "4 | 5", while equal values give the old value as text.
                    if (OldValue.LessonActCount != NewValue.LessonActCount)
                        return OldValue.LessonActCount + " | " + NewValue.LessonActCount;
                    else
                        return OldValue.LessonActCount.ToString();
                }
                else
                    return NewValue == null ? OldValue.LessonActCount.ToString() : NewValue.LessonActCount.ToString();
            }
        }

        /// <summary>
        /// 描述：连堂次数
        /// </summary>
        [GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Old 2 and new 3 give "2 | 3"; old 2 and new 2 give "2".
                    if (OldValue.DblLessonActCount != NewValue.DblLessonActCount)
                        return OldValue.DblLessonActCount + " | " + NewValue.DblLessonActCount;
                    else
                        return OldValue.DblLessonActCount.ToString();
                }
                else
                    return NewValue == null ? OldValue.DblLessonActCount.ToString() : NewValue.DblLessonActCount.ToString();
            }
        }

        /// <summary>
        /// 描述：课时平均组
        /// </summary>
        [GridBindColumn(Title = "课时平均组")]
        public string GroupForBalance
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Old null and new "A" differ after the null-as-empty step, and concatenating
                    // null adds nothing, so the cell reads " | A".
                    if ((OldValue.GroupForBalance ?? "") != (NewValue.GroupForBalance ?? ""))
                        return OldValue.GroupForBalance + " | " + NewValue.GroupForBalance;
                    else
                        return OldValue.GroupForBalance;
                }
                else
                    return NewValue == null ? OldValue.GroupForBalance : NewValue.GroupForBalance;
            }
        }
    }
}
