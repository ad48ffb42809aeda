/*
 * Describes one row of a spreadsheet sheet for combined-class special lessons, using
 * TorsaRen.Excel attributes to tie each property to a column title. A row holds a subject, two
 * counts, up to twelve class names, twelve teacher names and six venue names in numbered slots.
 * Clone lets callers copy a row before editing it.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Excel;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonImport_Arrange
{
    /// <summary>
    /// The sheet name marks this layout as export-only, so rows are written out rather than read
    /// back in.
    /// </summary>
    [TorsaRen.Excel.ExcelSheet(Name = "特殊课_合班课_仅导出")]
    public class EtpSpecialLesson_Assemblage
    {
        /// <summary>
        /// Order and Value carry no ExcelColumn attribute, unlike every other property here.
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// Holds the lesson model the row stands for; Clone copies this reference, so a copy and
        /// its source share the same lesson object.
        /// </summary>
        public EnVCLesson Value { get; set; }
        [ExcelColumn(Title = "科目")]
        public string SubjectName { get; set; }
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }
        /// <summary>
        /// Counts consecutive (double) lessons, kept apart from the plain lesson count in the
        /// column before.
        /// </summary>
        [ExcelColumn(Title = "连堂次数")]
        public int DblLessonActCount { get; set; }
        /// <summary>
        /// Class slots run from 1 to 12; a lesson with fewer classes leaves later slots unset.
        /// </summary>
        [ExcelColumn(Title = "班级1全称")]
        public string Squad1Name { get; set; }
        [ExcelColumn(Title = "班级2全称")]
        public string Squad2Name { get; set; }
        [ExcelColumn(Title = "班级3全称")]
        public string Squad3Name { get; set; }
        [ExcelColumn(Title = "班级4全称")]
        public string Squad4Name { get; set; }
        [ExcelColumn(Title = "班级5全称")]
        public string Squad5Name { get; set; }
        [ExcelColumn(Title = "班级6全称")]
        public string Squad6Name { get; set; }
        [ExcelColumn(Title = "班级7全称")]
        public string Squad7Name { get; set; }
        [ExcelColumn(Title = "班级8全称")]
        public string Squad8Name { get; set; }
        [ExcelColumn(Title = "班级9全称")]
        public string Squad9Name { get; set; }
        [ExcelColumn(Title = "班级10全称")]
        public string Squad10Name { get; set; }
        [ExcelColumn(Title = "班级11全称")]
        public string Squad11Name { get; set; }
        [ExcelColumn(Title = "班级12全称")]
        public string Squad12Name { get; set; }
        /// <summary>
        /// Teacher slots also run 1 to 12 and are not tied by index to the class slots.
        /// </summary>
        [ExcelColumn(Title = "教师1")]
        public string Teacher1Name { get; set; }
        [ExcelColumn(Title = "教师2")]
        public string Teacher2Name { get; set; }
        [ExcelColumn(Title = "教师3")]
        public string Teacher3Name { get; set; }
        [ExcelColumn(Title = "教师4")]
        public string Teacher4Name { get; set; }
        [ExcelColumn(Title = "教师5")]
        public string Teacher5Name { get; set; }
        [ExcelColumn(Title = "教师6")]
        public string Teacher6Name { get; set; }
        [ExcelColumn(Title = "教师7")]
        public string Teacher7Name { get; set; }
        [ExcelColumn(Title = "教师8")]
        public string Teacher8Name { get; set; }
        [ExcelColumn(Title = "教师9")]
        public string Teacher9Name { get; set; }
        [ExcelColumn(Title = "教师10")]
        public string Teacher10Name { get; set; }
        [ExcelColumn(Title = "教师11")]
        public string Teacher11Name { get; set; }
        [ExcelColumn(Title = "教师12")]
        public string Teacher12Name { get; set; }
        /// <summary>
        /// Only six venue slots exist, fewer than the twelve for classes and teachers.
        /// </summary>
        [ExcelColumn(Title = "教学场所1")]
        public string Classroom1Name { get; set; }
        [ExcelColumn(Title = "教学场所2")]
        public string Classroom2Name { get; set; }
        [ExcelColumn(Title = "教学场所3")]
        public string Classroom3Name { get; set; }
        [ExcelColumn(Title = "教学场所4")]
        public string Classroom4Name { get; set; }
        [ExcelColumn(Title = "教学场所5")]
        public string Classroom5Name { get; set; }
        [ExcelColumn(Title = "教学场所6")]
        public string Classroom6Name { get; set; }
        public EtpSpecialLesson_Assemblage Clone()
        {
            // MemberwiseClone makes a shallow copy, so a subclass instance still passes the as
            // cast and the result is not null.
            return this.MemberwiseClone() as EtpSpecialLesson_Assemblage;
        }
    }
}
