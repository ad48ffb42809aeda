/*
 * Copies a meeting's name, sequence and remark into editable grid columns and resolves its
 * classroom id to a display name when the row is built. Value keeps the original record and can
 * only be set by the constructor, so edits made on the row do not reach it.
 */
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng 
{
    public class ViewMeeting
    {
        public EnVCMeetingEx Value { get; private set; }
        [GridBindColumn(Title = "名称")]
        public string Name { get; set; }
        [GridBindColumn(Title = "排序号")]
        public string Sequence { get; set; }
        [GridBindColumn(Title = "活动场所")]
        public string ClassroomName { get; set; }
        [GridBindColumn(Title = "备注")]
        public string Remark { get; set; }

        public ViewMeeting(EnVCMeetingEx value) 
        {
            this.Value = value;
            this.Name = value.Name;
            this.Sequence = value.Sequence;
            this.Remark = value.Remark;
            // Only positive ids are looked up; a missing classroom leaves the name empty.
            if (value.ClassroomId > 0) 
            {
                var cr = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(value.ClassroomId);
                this.ClassroomName= cr != null ? cr.Name : null;
            }
        }
    }
}
