/*
 * Turns a meeting clash into four text columns: the two meeting names, the name of the clashing
 * entity resolved through the base data provider, and the clash time as its ToString text.
 */
using TorsaRen;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng 
{
    public class ViewMeetingClash
    {
        public CalnoVia.MINEREX5.SolutionEngine.MeetingClash Value { get; private set; }
        [GridBindColumn(Title = "教研活动1")]
        public string Meeting1 { get; set; }
        [GridBindColumn(Title = "教研活动2")]
        public string Meeting2 { get; set; }
        [GridBindColumn(Title = "冲突元素")]
        public string Entity { get; set; }
        [GridBindColumn(Title = "冲突时点")]
        public string AtTime { get; set; }

        public ViewMeetingClash()
        {
        }

        public ViewMeetingClash(CalnoVia.MINEREX5.SolutionEngine.MeetingClash value)
        {
            this.Value = value;
            // Meeting1, Meeting2 and the entity returned by GetEntity are all dereferenced, so
            // each must be present.
            this.Entity = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().GetEntity(value.Entity).Name;
            this.Meeting1 = value.Meeting1.Name;
            this.Meeting2 = value.Meeting2.Name;
            this.AtTime = value.AtTime.ToString();
        }
    }
}
