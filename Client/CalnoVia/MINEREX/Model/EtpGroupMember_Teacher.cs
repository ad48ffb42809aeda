using TorsaRen.Excel;

namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// Excel中的教师规则组名单导出、导入模型：每行一个组中的一名教师
    /// </summary>
    [ExcelSheet(Name = "规则组教师名单")]
    public class EtpGroupMember_Teacher
    {
        /// <summary>
        /// 规则组名称
        /// </summary>
        [ExcelColumn(Title = "规则组")]
        public string GroupName { get; set; }

        /// <summary>
        /// 教师姓名
        /// </summary>
        [ExcelColumn(Title = "教师")]
        public string TeacherName { get; set; }
    }
}
