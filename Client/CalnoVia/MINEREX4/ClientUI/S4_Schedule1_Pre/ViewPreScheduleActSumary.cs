using System.Collections.Generic;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
    /// <summary>
    /// 未排预排课时汇总: 同一课程, 同一连堂方式的课时合并为一行
    /// </summary>
    public class ViewPreScheduleActSumary
    {
        [GridBindColumn(Title = "年级", Sequence = 10)]
        public string GradeName { get; set; }

        [GridBindColumn(Title = "班级", Sequence = 20)]
        public string SquadName { get; set; }

        [GridBindColumn(Title = "科目", Sequence = 30)]
        public string SubjectName { get; set; }

        [GridBindColumn(Title = "教师", Sequence = 40)]
        public string TeacherName { get; set; }

        [GridBindColumn(Title = "教室", Sequence = 50)]
        public string ClassroomName { get; set; }

        [GridBindColumn(Title = "节长", Sequence = 60)]
        public int Length { get; set; }

        [GridBindColumn(Title = "单双周", Sequence = 70)]
        public string OddWeekStr { get; set; }

        /// <summary>
        /// 未排的课时数
        /// </summary>
        [GridBindColumn(Title = "课时数", Sequence = 80)]
        public int Count { get { return Values.Count; } }

        /// <summary>
        /// 合并在本行的课时, Values[0] 是拖出去的那一个
        /// </summary>
        public List<PreScheduleAct4UI> Values { get; set; }
    }
}
