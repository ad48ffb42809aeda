/*
 * Holds the Excel row model for the classroom sheet and a merge record that pairs an incoming
 * sheet row with the existing classroom for a preview grid. NewValue, CurrentValue and MergeResult
 * are set from outside. The read-only GridBindColumn properties compute their text from those
 * three fields on every read, so they need no refresh step. EtpGradeMerge keeps the same three
 * fields for grades directly on model objects and has no display properties.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// Excel中的教学场所导出、导入模型
    /// </summary>
    [ExcelSheet(Name = "教学场所")]
    public class EtpClassroom
    {
        /// <summary>
        /// 行数
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EnVCClassroom Value { get; set; }

        /// <summary>
        /// 教学场所名称
        /// </summary>
        [ExcelColumn(Title = "教学场所名称")]
        public string Name { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public const string TheTypeTextTitle = "类型(填：专用教学场所 或 共享教学场所)";
        /// <summary>
        /// The title is a const because an attribute argument must be a compile-time constant. It
        /// also tells whoever fills the sheet which two type values to enter.
        /// </summary>
        [ExcelColumn(Title = TheTypeTextTitle)]
        public string TheTypeText { get; set; }
    }

    /// <summary>
    /// One merge preview row for classrooms. Both sides use the same Excel model, so the display
    /// properties can compare them field by field and show a row that exists on only one side.
    /// </summary>
    public class EtpClassroomMerge
    {
        /// <summary>
        /// 新值
        /// </summary>
        public EtpClassroom NewValue { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EtpClassroom CurrentValue { get; set; }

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
                    // The row number comes only from the sheet side, so a row with only a current
                    // value has no row number.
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
                // The operation text comes from the enum on each read, so it follows any change to
                // MergeResult.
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

        #region  UI绑定特性

        /// <summary>
        /// 教学场所名称
        /// </summary>
        [GridBindColumn(Title = "教学场所名称")]
        public string MgName
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Null and empty names compare equal, so a blank cell against a missing name
                    // is not shown as a change. A current name "Room 1" with a new name "Room 2"
                    // shows "Room 1→Room 2".
                    if ((CurrentValue.Name ?? "") != (NewValue.Name ?? ""))
                    {
                        return CurrentValue.Name + "→" + NewValue.Name;
                    }
                    else
                    {
                        return CurrentValue.Name;
                    }
                }
                else
                {
                    // With only one side present, that side's name is shown. This branch expects
                    // at least one of NewValue and CurrentValue to be set.
                    return (NewValue == null) ? CurrentValue.Name : NewValue.Name;
                }
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string MgTheTypeText
        {
            get
            {
                if (NewValue != null && CurrentValue != null)
                {
                    // Uses the same null-equals-empty comparison as the name column, applied to
                    // the type text.
                    if ((CurrentValue.TheTypeText ?? "") != (NewValue.TheTypeText ?? ""))
                    {
                        return CurrentValue.TheTypeText + "→" + NewValue.TheTypeText;
                    }
                    else
                    {
                        return CurrentValue.TheTypeText;
                    }
                }
                else
                {
                    return (NewValue == null) ? CurrentValue.TheTypeText : NewValue.TheTypeText;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 年级合并 类
    /// </summary>
    public class EtpGradeMerge
    {
        /// <summary>
        /// 新值
        /// </summary>
        public EnVCGrade NewValue { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EnVCGrade CurrentValue { get; set; }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }
    }
}
