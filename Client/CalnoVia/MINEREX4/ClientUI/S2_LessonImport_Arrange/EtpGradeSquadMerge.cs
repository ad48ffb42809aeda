/*
 * Pairs an incoming EtpGradeSquad with an existing one and a DataMergeResult for display in a
 * grid, one GridBindColumn-tagged text property per column. The compared getters follow one
 * pattern: with both sides set they normalise null to "" and return either the old text or "old |
 * new"; with one side missing they return the other side's value. The caller must set at least one
 * of NewValue and OldValue, plus MergeResult and Infomation, before the grid reads the getters.
 */
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// One instance is one grid row describing what a merge does to a single class.
    /// </summary>
    public class EtpGradeSquadMerge
    {
        private EtpGradeSquad newValue;
        private EtpGradeSquad oldValue;
        private DataMergeResult mergeResult;
        private string infomation;

        public EtpGradeSquad NewValue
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

        public EtpGradeSquad OldValue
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

        public DataMergeResult MergeResult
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
                // Only NewValue supplies the row number; a row that has only OldValue gets a null
                // row number.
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
                // Text comes from GetDescription on whatever MergeResult the caller stored.
                return MergeResult.GetDescription();
            }
        }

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

        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                // With both sides present, null and "" are treated alike, so such a pair counts as
                // unchanged and yields OldValue's raw value, which may be null.
                if (NewValue != null && OldValue != null)
                {
                    if ((OldValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return OldValue.GradeName + " | " + NewValue.GradeName;
                    else
                        return OldValue.GradeName;
                }
                else
                    return NewValue == null ? OldValue.GradeName : NewValue.GradeName;
            }
        }

        [GridBindColumn(Title = "班级全称")]
        public string SquadName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Old "一班" and new "1班" differ, giving "一班 | 1班"; identical names give just
                    // the old one.
                    if ((OldValue.SquadName ?? "") != (NewValue.SquadName ?? ""))
                        return OldValue.SquadName + " | " + NewValue.SquadName;
                    else
                        return OldValue.SquadName;
                }
                else
                    return NewValue == null ? OldValue.SquadName : NewValue.SquadName;
            }
        }

        [GridBindColumn(Title = "班级简称")]
        public string SquadShortName
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    if ((OldValue.SquadShortName ?? "") != (NewValue.SquadShortName ?? ""))
                        return OldValue.SquadShortName + " | " + NewValue.SquadShortName;
                    else
                        return OldValue.SquadShortName;
                }
                else
                    return NewValue == null ? OldValue.SquadShortName : NewValue.SquadShortName;
            }
        }

        [GridBindColumn(Title = "次序")]
        public string Sequence
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // Sequence is compared as text, so "01" and "1" count as different and show
                    // "01 | 1" even though they are numerically equal.
                    if ((OldValue.Sequence ?? "") != (NewValue.Sequence ?? ""))
                        return OldValue.Sequence + " | " + NewValue.Sequence;
                    else
                        return OldValue.Sequence;
                }
                else
                    return NewValue == null ? OldValue.Sequence : NewValue.Sequence;
            }
        }

        [GridBindColumn(Title = "班主任")]
        public string SquadHeadTeacher
        {
            get
            {
                if (NewValue != null && OldValue != null)
                {
                    // If only OldValue is set, the fallback returns OldValue.SquadHeadTeacher; if
                    // only NewValue is set, it returns NewValue's; both null reaches OldValue and
                    // breaks the precondition above.
                    if ((OldValue.SquadHeadTeacher ?? "") != (NewValue.SquadHeadTeacher ?? ""))
                        return OldValue.SquadHeadTeacher + " | " + NewValue.SquadHeadTeacher;
                    else
                        return OldValue.SquadHeadTeacher;
                }
                else
                    return NewValue == null ? OldValue.SquadHeadTeacher : NewValue.SquadHeadTeacher;
            }
        }
    }
}
