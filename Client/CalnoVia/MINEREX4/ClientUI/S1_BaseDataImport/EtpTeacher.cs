using TorsaRen.Excel;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport
{
    /// <summary>
    /// 原始的教师
    /// </summary>
    [ExcelSheet(Name = "教师")]
    public class EtpTeacher
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 教师
        /// </summary>
        public EnVCTeacher Value { get; set; }

        /// <summary>
        /// 教师姓名
        /// </summary>
        [ExcelColumn(Title = "教师姓名")]
        public string Name { get; set; }

        /// <summary>
        /// 主授科目
        /// </summary>
        [ExcelColumn(Title = "主授科目")]
        public string MainSubject { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [ExcelColumn(Title = "排序号")]
        public string Sequence { get; set; }
    }

    /// <summary>
    /// 教师信息更新
    /// </summary>
    public class EtpTeacherMerge
    {
        /// <summary>
        /// 新的值
        /// </summary>
        public EtpTeacher NewValue { get; set; }

        /// <summary>
        /// 旧的值
        /// </summary>
        public EtpTeacher OldValue { get; set; }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                if (NewValue != null)
                    return ExString.ToUniform_LFill(NewValue.Order.ToString(), 6, ' ');
                else
                    return null;
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get { return TorsaRen.Extend.ExEnum.GetDescription(MergeResult); }
        }

        /// <summary>
        /// 信息
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }

        /// <summary>
        /// 教师姓名
        /// </summary>
        [GridBindColumn(Title = "教师姓名")]
        public string Name
        {
            get { return MergeText(NewValue == null ? null : NewValue.Name, OldValue == null ? null : OldValue.Name); }
        }

        /// <summary>
        /// 主授科目
        /// </summary>
        [GridBindColumn(Title = "主授科目")]
        public string MainSubject
        {
            get { return MergeText(NewValue == null ? null : NewValue.MainSubject, OldValue == null ? null : OldValue.MainSubject); }
        }

        /// <summary>
        /// 排序号
        /// </summary>
        [GridBindColumn(Title = "次序")]
        public string Sequence
        {
            get { return MergeText(NewValue == null ? null : NewValue.Sequence, OldValue == null ? null : OldValue.Sequence); }
        }

        /// <summary>
        /// 两边都有且不同时显示 "旧 ==> 新", 否则显示有的那一个
        /// </summary>
        private string MergeText(string newText, string oldText)
        {
            if (NewValue != null && OldValue != null)
                if ((oldText ?? "") != (newText ?? ""))
                    return oldText + " ==> " + newText;
                else
                    return oldText;
            else
                return NewValue == null ? oldText : newText;
        }
    }
}
