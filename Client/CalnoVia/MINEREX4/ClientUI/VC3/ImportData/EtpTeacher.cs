using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.VC3.ImportData
{
    /// <summary>
    /// Excel中的教师导出、导入模型
    /// </summary>
    [ExcelSheet(Name = "教师")]
    public class EtpTeacher
    {
        /// <summary>
        /// 行数
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EnVCTeacher Value { get; set; }

        /// <summary>
        /// 教师姓名
        /// </summary>
        [ExcelColumn(Title = "教师姓名")]
        public string Name { get; set; }

        /// <summary>
        /// 所属规则组1
        /// </summary>
        [ExcelColumn(Title = "分组1")]
        public string GroupName1 { get; set; }

        /// <summary>
        /// 所属规则组2
        /// </summary>
        [ExcelColumn(Title = "分组2")]
        public string GroupName2 { get; set; }

        /// <summary>
        /// 所属规则组3
        /// </summary>
        [ExcelColumn(Title = "分组3")]
        public string GroupName3 { get; set; }
    }

    /// <summary>
    /// 教师导入预览中的一行: 表格中的一行(NewValue)与同名的现有教师(CurrentValue)
    /// </summary>
    public class EtpTeacherMerge
    {
        /// <summary>
        /// 新值
        /// </summary>
        public EtpTeacher NewValue { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        public EtpTeacher CurrentValue { get; set; }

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
        /// 教师姓名
        /// </summary>
        [GridBindColumn(Title = "教师姓名")]
        public string MgName
        {
            get { return MgText(NewValue == null ? null : NewValue.Name, CurrentValue == null ? null : CurrentValue.Name); }
        }

        /// <summary>
        /// 分组1
        /// </summary>
        [GridBindColumn(Title = "分组1")]
        public string MgGroupName1
        {
            get { return MgText(NewValue == null ? null : NewValue.GroupName1, CurrentValue == null ? null : CurrentValue.GroupName1); }
        }

        /// <summary>
        /// 分组2
        /// </summary>
        [GridBindColumn(Title = "分组2")]
        public string MgGroupName2
        {
            get { return MgText(NewValue == null ? null : NewValue.GroupName2, CurrentValue == null ? null : CurrentValue.GroupName2); }
        }

        /// <summary>
        /// 分组3
        /// </summary>
        [GridBindColumn(Title = "分组3")]
        public string MgGroupName3
        {
            get { return MgText(NewValue == null ? null : NewValue.GroupName3, CurrentValue == null ? null : CurrentValue.GroupName3); }
        }

        /// <summary>
        /// 两边都有且不同时显示 "旧→新", 否则显示有的那一个
        /// </summary>
        private string MgText(string newText, string currentText)
        {
            if (NewValue != null && CurrentValue != null)
            {
                if ((currentText ?? "") != (newText ?? ""))
                {
                    return currentText + "→" + newText;
                }
                return currentText;
            }
            return (NewValue == null) ? currentText : newText;
        }
        #endregion
    }
}
