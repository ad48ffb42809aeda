using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX4.ClientUI.S0_SolutionMng
{
    /// <summary>
    /// 显示配置表格的一行: 一类课表中各项内容的显示方式, 直接编辑 Value
    /// </summary>
    public class ViewConfigItem
    {
        public VcViewConfigItem Value { get; private set; }

        public ViewConfigItem(VcViewConfigItem value)
        {
            Value = value;
        }

        [GridBindColumn(Title = "课表", Sequence = 10, ReadOnly = true)]
        public string ConfigToText { get { return Value.ConfigTo.GetDescription(); } }

        [GridBindColumnLookup(Title = "班级", Sequence = 20, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind Squad { get { return Value.Squad; } set { Value.Squad = value; } }

        [GridBindColumnLookup(Title = "科目", Sequence = 30, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind Subject { get { return Value.Subject; } set { Value.Subject = value; } }

        [GridBindColumnLookup(Title = "教师", Sequence = 40, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind Teacher { get { return Value.Teacher; } set { Value.Teacher = value; } }

        [GridBindColumnLookup(Title = "教学场所", Sequence = 50, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind Classroom { get { return Value.Classroom; } set { Value.Classroom = value; } }

        [GridBindColumnLookup(Title = "设备", Sequence = 60, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind Resource { get { return Value.Resource; } set { Value.Resource = value; } }

        [GridBindColumnLookup(Title = "时间", Sequence = 70, DisplayMember = "Text", ValueMember = "Key")]
        public ViewPropertyKind ClassTime { get { return Value.ClassTime; } set { Value.ClassTime = value; } }
    }
}
