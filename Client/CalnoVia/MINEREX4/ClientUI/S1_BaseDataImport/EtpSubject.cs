using TorsaRen.Excel;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport
{
    /// <summary>
    /// 原始的科目
    /// </summary>
    [ExcelSheet(Name = "科目")]
    public class EtpSubject
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 科目
        /// </summary>
        public EnVCSubject Value { get; set; }

        /// <summary>
        /// 科目全称
        /// </summary>
        [ExcelColumn(Title = "科目全称")]
        public string Name { get; set; }

        /// <summary>
        /// 科目简称
        /// </summary>
        [ExcelColumn(Title = "科目简称")]
        public string ShortName { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [ExcelColumn(Title = "排序号")]
        public string Sequence { get; set; }
    }

    /// <summary>
    /// 科目信息更新
    /// </summary>
    public class EtpSubjectMerge
    {
        /// <summary>
        /// 新的值
        /// </summary>
        public EtpSubject NewValue { get; set; }

        /// <summary>
        /// 旧的值
        /// </summary>
        public EtpSubject OldValue { get; set; }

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
        /// 科目全称
        /// </summary>
        [GridBindColumn(Title = "科目全称")]
        public string Name
        {
            get { return MergeText(NewValue == null ? null : NewValue.Name, OldValue == null ? null : OldValue.Name); }
        }

        /// <summary>
        /// 科目简称
        /// </summary>
        [GridBindColumn(Title = "科目简称")]
        public string ShortName
        {
            get { return MergeText(NewValue == null ? null : NewValue.ShortName, OldValue == null ? null : OldValue.ShortName); }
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
