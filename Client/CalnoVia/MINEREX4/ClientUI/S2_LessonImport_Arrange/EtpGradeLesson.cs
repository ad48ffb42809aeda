/*
 * Each instance holds one row of the sheet titled "年级统一课": the ExcelColumn attributes tie each
 * titled column to a property. Order and Value have no column attribute, so they are not read from
 * a sheet column.
 */
using TorsaRen.Framework.GridBind;
using TorsaRen.Excel;

using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary> 年级策略 对应的 excel 对象
    /// </summary>
    [ExcelSheet(Name = "年级统一课")]
    public class EtpGradeLesson
    {
        /// <summary>序号
        /// </summary>
        public int Order { get; set; }

        public EnVCGradeLesson Value { get; set; }

        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }

        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }

        [ExcelColumn(Title = "日课时均匀组")]
        public string GroupForBalance { get; set; }

        /// <summary> 获取此对象的副本
        /// </summary>
        public EtpGradeLesson Clone()
        {
            // MemberwiseClone makes a shallow copy, so the copy and the original share the same
            // Value object and can change each other's lesson through it.
            return this.MemberwiseClone() as EtpGradeLesson;
        }
    }
}
