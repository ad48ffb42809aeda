using System.Windows.Forms;

using TorsaRen.Framework;
using TorsaRen.Excel;

using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng2
{
    ///=====================================================
    /// 课表生成步骤设置：年级统一课表
    /// 列名定义
    /// 文件格式：带表头行
    ///=====================================================
    [ExcelSheet(Name = "年级统一课")]
    public class EtpLessonAtSetResource
    {
        //年级专业
        [ExcelColumn(Title = "年级专业")]
        public string GradeName { get; set; }

        //科目名
        [ExcelColumn(Title = "科目名称")]
        public string SubjectName { get; set; }

        //科目序
        [ExcelColumn(Title = "科目序")]
        public string SubjectSequence { get; set; }

        //班级名
        [ExcelColumn(Title = "班级")]
        public string SquadName { get; set; }

        //班级序
        [ExcelColumn(Title = "班级序")]
        public string SquadSequence { get; set; }

        //课节数
        [ExcelColumn(Title = "课节数")]
        public int LessonActCount { get; set; }

        //教师名
        [ExcelColumn(Title = "教师")]
        public string TeacherName { get; set; }

        //教学场所名
        [ExcelColumn(Title = "教学场所")]
        public string ClassroomName { get; set; }
    }
}
