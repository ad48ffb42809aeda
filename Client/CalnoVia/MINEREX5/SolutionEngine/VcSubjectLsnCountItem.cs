/*
 * One grid and Excel row of scheduled lesson counts for a subject. Its display columns are read
 * through Subject and come back null when Subject is null. The four per-period counts and
 * LessonCount are set by the caller, and ActCount totals the four counts on each read.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Excel;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    /// <summary>
    /// 科目实排课时数
    /// </summary>
    public class VcSubjectLsnCountItem : IReSequenceEntity
    {
        public EnVCSubject Subject { get; set; }
        
        [GridBindColumn(Title = "序号"), ExcelColumn(Title = "序号")]
        public int ReSequence { get; set; }

        /// <summary>
        /// 显示用<see cref="EnVCSubject.AutoId"/>
        /// </summary>
        public string AutoId 
        {
            get 
            {
                // Converts the subject's AutoId to text for display, and gives null when there is
                // no subject.
                return this.Subject == null ? null : this.Subject.AutoId.ToString();
            }
        }

        [GridBindColumn(Title="学科组别")]
        public string SubjectType
        {
            get
            {
                return this.Subject == null ? null : this.Subject.SubjectType;
            }
        }

       [GridBindColumn(Title="科目"), ExcelColumn(Title="科目")]
        public string Name
        {
            get
            {
                return this.Subject == null ? null : this.Subject.Name;
            }
        }

        [ExcelColumn(Title = "正课节数"), GridBindColumn(Title = "正课节数")]
        public float CommonCount { get; set; }
        [ExcelColumn(Title = "午读节数"), GridBindColumn(Title = "午读节数")]
        public float NoonCount { get; set; }
        [GridBindColumn(Title = "早自习节数"), ExcelColumn(Title = "早自习节数")]
        public float MorningCount { get; set; }
        [ExcelColumn(Title = "晚自习节数"), GridBindColumn(Title = "晚自习节数")]
        public float NightCount { get; set; }
        [ExcelColumn(Title = "已排课时"), GridBindColumn(Title = "已排课时")]
        public float ActCount
        {
            // Computed on every read and never stored. For example, 5 regular, 0.5 noon, 1 morning
            // and 0 night lessons give 6.5, which can then be compared with LessonCount.
            get { return (this.CommonCount + this.NightCount + this.MorningCount + this.NoonCount); }
        }
        [GridBindColumn(Title = "周课时总数"), ExcelColumn(Title = "周课时总数")]
        public float LessonCount { get; set; }
        public string SubjectSequence
        {
            get {
                // Unlike the other subject-derived members, this one returns an empty string
                // rather than null when Subject is missing.
                if (this.Subject != null)
                    return this.Subject.Sequence;
                return "";
            }
        }
    }
}
