/*
 * Holds Excel row models for the grade-class sheet and the grade-subject-lesson sheet, plus a
 * merge record that pairs a class row from the sheet with the existing class for a preview grid.
 * The merge record's read-only grid properties compute their text from NewValue, CurrentValue and
 * MergeResult on each read. The row number comes from the sheet side and the operation from the
 * enum. Grade, full name and short name each show either the single present value or an old→new
 * pair when the two sides differ. The class teacher column has no display property in the merge
 * record. EtpGradeSubjectActCount adds a Clone for copying a row.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// Excel中的年级班级导出、导入模型
    /// </summary>
    [ExcelSheet(Name = "年级班级")]
    public class EtpGradeSquad
    {
        /// <summary>
        /// 行数
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EnVCSquad Value { get; set; }

        /// <summary>
        /// 班级年级专业名称
        /// </summary>
        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        /// <summary>
        /// 班级全称
        /// </summary>
        [ExcelColumn(Title = "班级全称")]
        public string SquadName { get; set; }

        /// <summary>
        /// 班级简称
        /// </summary>
        [ExcelColumn(Title = "班级简称")]
        public string SquadShortName { get; set; }

        /// <summary>
        /// 班主任
        /// </summary>
        [ExcelColumn(Title = "班主任")]
        public string SquadManager { get; set; }
    }

    /// <summary>
    /// Merge preview row for classes. At least one of NewValue and CurrentValue must be set,
    /// because when one side is null the display properties read the other side's fields.
    /// </summary>
    public class EtpGradeSquadMerge
    {
        /// <summary>
        /// 新值
        /// </summary>
        public EtpGradeSquad NewValue { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EtpGradeSquad CurrentValue { get; set; }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }

        /// <summary>
        /// 行号(来自新数据)
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                if (NewValue != null)
                {
                    // The sheet's Order value is turned into text and passed to ToUniform_LFill
                    // with the arguments 6 and a space. A merge row without a sheet side yields
                    // null here.
                    return NewValue.Order.ToString().ToUniform_LFill(6, ' ');
                }
                return null;
            }
        }

        /// <summary>
        /// 操作(新增  编辑)
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get
            {
                // Recomputed from MergeResult on every read, so the grid text always matches the
                // current enum value.
                return ExEnum.GetDescription(MergeResult);
            }
        }

        /// <summary>
        /// sequence 排序依据(当合并出现冲突时使用)
        /// </summary>
        public string Sequence { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }

        #region UI绑定特性

        /// <summary>
        /// 班级年级专业名称
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        public string MgGradeName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Comparing with ?? "" treats a null grade and an empty one as equal. A stored
                    // "Grade 1" against a sheet "Grade 2" shows "Grade 1→Grade 2".
                    if ((CurrentValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                    {
                        return CurrentValue.GradeName + "→" + NewValue.GradeName;
                    }
                    else
                    {
                        // The values are unchanged here, so the current side's text is shown. It
                        // matches the new text except that one may be null where the other is
                        // empty.
                        return CurrentValue.GradeName;
                    }
                }
                else
                {
                    // Only one side exists, which is the case of a new row or of an existing row
                    // with no sheet match, so that side's grade is shown as is.
                    return (NewValue == null) ? CurrentValue.GradeName : NewValue.GradeName;
                }
            }
        }

        /// <summary>
        /// 班级全称
        /// </summary>
        [GridBindColumn(Title = "班级全称")]
        public string MgName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Applies the same change rule to the full class name, which is the column
                    // most likely to identify the class in the grid.
                    if ((CurrentValue.SquadName ?? "") != (NewValue.SquadName ?? ""))
                    {
                        return CurrentValue.SquadName + "→" + NewValue.SquadName;
                    }
                    else
                    {
                        return CurrentValue.SquadName;
                    }
                }
                else
                {
                    return (NewValue == null) ? CurrentValue.SquadName : NewValue.SquadName;
                }
            }
        }

        /// <summary>
        /// 班级简称
        /// </summary>
        [GridBindColumn(Title = "班级简称")]
        public string MgShortName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Concatenating a null current value gives an empty left part. A current short
                    // name of null against a new "S1" shows "→S1".
                    if ((CurrentValue.SquadShortName ?? "") != (NewValue.SquadShortName ?? ""))
                    {
                        return CurrentValue.SquadShortName + "→" + NewValue.SquadShortName;
                    }
                    else
                    {
                        return CurrentValue.SquadShortName;
                    }
                }
                else
                {
                    // Mirrors the single-side rule of the other columns; it expects at least one
                    // side to be set.
                    return (NewValue == null) ? CurrentValue.SquadShortName : NewValue.SquadShortName;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Excel中的年级科目课时导出、导入模型
    /// </summary>
    [ExcelSheet(Name = "年级科目课时")]
    public class EtpGradeSubjectActCount
    {
        /// <summary>
        /// 行数
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EnVCGradeLesson Value { get; set; }

        /// <summary>
        /// 班级年级专业名称
        /// </summary>
        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        /// <summary>
        /// 科目名
        /// </summary>
        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }

        /// <summary>
        /// 周课节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连堂次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 日课时均匀组
        /// </summary>
        [ExcelColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The ints and strings are copied, but the copy and
        /// the original share the same Value object, so changes made through Value's members show
        /// in both.
        /// </summary>
        public EtpGradeSubjectActCount Clone()
        {
            return this.MemberwiseClone() as EtpGradeSubjectActCount;
        }

    }

}
