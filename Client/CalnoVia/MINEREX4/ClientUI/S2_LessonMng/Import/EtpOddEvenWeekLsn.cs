using System.Collections.Generic;
using System.Windows.Forms;

using CalnoVia.MINEREX.Model;
using TorsaRen.Excel;
using TorsaRen.Framework;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng.Import
{
    /// <summary>
    /// 特殊课_单双周
    /// </summary>
    [ExcelSheet(Name = "特殊课_单双周")]
    public class EtpOddEvenWeekLsn
    {
        /// <summary>
        /// 顺序对象
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 对象
        /// </summary>
        public EnVCLesson Value { get; set; }
        /// <summary>
        /// 课节数
        /// </summary>
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }
        /// <summary>
        /// 连堂次数
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }
        /// <summary>
        /// 班级1全称
        /// </summary>
        [ExcelColumn(Title = "班级1全称")]
        public string Squad1Name { get; set; }
        /// <summary>
        /// 班级2全称
        /// </summary>
        [ExcelColumn(Title = "班级2全称")]
        public string Squad2Name { get; set; }
        /// <summary>
        /// 科目A
        /// </summary>
        [ExcelColumn(Title = "科目A")]
        public string SubjectAName { get; set; }
        /// <summary>
        /// 教师A
        /// </summary>
        [ExcelColumn(Title = "教师A")]
        public string TeacherAName { get; set; }
        /// <summary>
        /// 教学场所A
        /// </summary>
        [ExcelColumn(Title = "教学场所A")]
        public string ClassroomAName { get; set; }
        /// <summary>
        /// 科目B
        /// </summary>
        [ExcelColumn(Title = "科目B")]
        public string SubjectBName { get; set; }
        /// <summary>
        /// 教师B
        /// </summary>
        [ExcelColumn(Title = "教师B")]
        public string TeacherBName { get; set; }
        /// <summary>
        /// 教学场所B
        /// </summary>
        [ExcelColumn(Title = "教学场所B")]
        public string ClassroomBName { get; set; }

        #region 复制函数
        /// <summary>
        /// Clone对象
        /// </summary>
        public EtpOddEvenWeekLsn Clone() => this.MemberwiseClone() as EtpOddEvenWeekLsn;
        #endregion
    }

    /// <summary>
    /// 特殊课_单双周帮助
    /// </summary>
    [ExcelSheet(Name = "帮助信息")]
    public class EtpOddEvenWeekLsnHelp
    {
        /// <summary>
        /// 列
        /// </summary>
        [ExcelColumn(Title = "列")]
        public string ColumnName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [ExcelColumn(Title = "说明")]
        public string Text { get; set; }
        /// <summary>
        /// 获得帮助列表
        /// </summary>
        public static IList<EtpOddEvenWeekLsnHelp> GetValues() => new List<EtpOddEvenWeekLsnHelp>() {
                new EtpOddEvenWeekLsnHelp() { ColumnName = "非数字列", Text = "本列文本非数字" }
            };
    }

    /// <summary>
    /// 特殊课_单双周合并对象
    /// </summary>
    public class EtpOddEvenWeekLsnMerge
    {
        /// <summary>
        /// 旧值
        /// </summary>
        public EtpOddEvenWeekLsn OldValue { get; set; }
        /// <summary>
        /// 新值
        /// </summary>
        public EtpOddEvenWeekLsn NewValue { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public EnVCLesson Value { get; set; }
        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order => NewValue.Order.ToString().ToUniform_LFill(6, ' ');
        /// <summary>
        /// 合并结果
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText => ExEnum.GetDescription<DataMergeResult>(this.MergeResult);
        /// <summary>
        /// 信息
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation { get; set; }
        /// <summary>
        /// 课节数
        /// </summary>
        [GridBindColumn(Title = "课节数")]
        public string LessonActCount => NewValue != null && OldValue != null
                    ? (OldValue.LessonActCount != NewValue.LessonActCount ? $"{OldValue.LessonActCount}-->{NewValue.LessonActCount}" : OldValue.LessonActCount.ToString())
                    : (NewValue == null ? OldValue.LessonActCount.ToString() : NewValue.LessonActCount.ToString());
        /// <summary>
        /// 连堂次数
        /// </summary>
        [GridBindColumn(Title = "连堂次数")]
        public string DblLessonActCount => NewValue != null && OldValue != null
                     ? (OldValue.DblLessonActCount != NewValue.DblLessonActCount ? $"{OldValue.DblLessonActCount}-->{NewValue.DblLessonActCount}" : OldValue.DblLessonActCount.ToString())
                     : (NewValue == null ? OldValue.DblLessonActCount.ToString() : NewValue.DblLessonActCount.ToString());
        /// <summary>
        /// 班级1全称
        /// </summary>
        [GridBindColumn(Title = "班级1全称")]
        public string Squad1Name => NewValue != null && OldValue != null
                     ? (OldValue.Squad1Name ?? "") != (NewValue.Squad1Name ?? "") ? $"{OldValue.Squad1Name}-->{NewValue.Squad1Name}" : OldValue.Squad1Name
                     : (NewValue == null ? OldValue.Squad1Name : NewValue.Squad1Name);
        /// <summary>
        /// 班级2全称
        /// </summary>
        [GridBindColumn(Title = "班级2全称")]
        public string Squad2Name => NewValue != null && OldValue != null
                     ? (OldValue.Squad2Name ?? "") != (NewValue.Squad2Name ?? "") ? $"{OldValue.Squad2Name}-->{NewValue.Squad2Name}" : OldValue.Squad2Name
                     : (NewValue == null ? OldValue.Squad2Name : NewValue.Squad2Name);
        /// <summary>
        /// 科目A
        /// </summary>
        [GridBindColumn(Title = "科目A")]
        public string SubjectAName => NewValue != null && OldValue != null
                     ? (OldValue.SubjectAName ?? "") != (NewValue.SubjectAName ?? "") ? $"{OldValue.SubjectAName}-->{NewValue.SubjectAName}" : OldValue.SubjectAName
                     : (NewValue == null ? OldValue.SubjectAName : NewValue.SubjectAName);
        /// <summary>
        /// 教师A
        /// </summary>
        [GridBindColumn(Title = "教师A")]
        public string TeacherAName => NewValue != null && OldValue != null
                     ? (OldValue.TeacherAName ?? "") != (NewValue.TeacherAName ?? "") ? $"{OldValue.TeacherAName}-->{NewValue.TeacherAName}" : OldValue.TeacherAName
                     : (NewValue == null ? OldValue.TeacherAName : NewValue.TeacherAName);
        /// <summary>
        /// 教学场所A
        /// </summary>
        [GridBindColumn(Title = "教学场所A")]
        public string ClassroomAName => NewValue != null && OldValue != null
                     ? (OldValue.ClassroomAName ?? "") != (NewValue.ClassroomAName ?? "") ? $"{OldValue.ClassroomAName}-->{NewValue.ClassroomAName}" : OldValue.ClassroomAName
                     : (NewValue == null ? OldValue.ClassroomAName : NewValue.ClassroomAName);
        /// <summary>
        /// 科目B
        /// </summary>
        [GridBindColumn(Title = "科目B")]
        public string SubjectBName => NewValue != null && OldValue != null
                     ? (OldValue.SubjectBName ?? "") != (NewValue.SubjectBName ?? "") ? $"{OldValue.SubjectBName}-->{NewValue.SubjectBName}" : OldValue.SubjectBName
                     : (NewValue == null ? OldValue.SubjectBName : NewValue.SubjectBName);
        /// <summary>
        /// 教师B
        /// </summary>
        [GridBindColumn(Title = "教师B")]
        public string TeacherBName => NewValue != null && OldValue != null
                     ? (OldValue.TeacherBName ?? "") != (NewValue.TeacherBName ?? "") ? $"{OldValue.TeacherBName}-->{NewValue.TeacherBName}" : OldValue.TeacherBName
                     : (NewValue == null ? OldValue.TeacherBName : NewValue.TeacherBName);
        /// <summary>
        /// 教学场所B
        /// </summary>
        [GridBindColumn(Title = "教学场所B")]
        public string ClassroomBName => NewValue != null && OldValue != null
                     ? (OldValue.ClassroomBName ?? "") != (NewValue.ClassroomBName ?? "") ? $"{OldValue.ClassroomBName}-->{NewValue.ClassroomBName}" : OldValue.ClassroomBName
                     : (NewValue == null ? OldValue.ClassroomBName : NewValue.ClassroomBName);
    }
}
