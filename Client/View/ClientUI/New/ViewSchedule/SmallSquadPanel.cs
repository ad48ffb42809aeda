using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// One class's timetable in the per-class layout of the whole-school view: a RefScheduleFm
    /// shown inside a panel.
    /// </summary>
    public class SmallSquadPanel : UserControl
    {
        /// <summary>
        /// 班级课表
        /// </summary>
        public RefScheduleFm Form { get; private set; }

        public SmallSquadPanel(EnVCSquad squad)
        {
            this.Height = 320;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Form = new RefScheduleFm();
            this.Form.Entity = squad;
            this.Form.TopLevel = false;
            this.Form.FormBorderStyle = FormBorderStyle.None;
            this.Form.Dock = DockStyle.Fill;
            this.Controls.Add(this.Form);
            this.Form.Show();
            // The whole-school view reloads the panel before adding it anywhere, so the form is
            // created (and loaded) here.
            this.CreateControl();
        }

        /// <summary>
        /// 重新生成并加载课表
        /// </summary>
        public void ReLoad()
        {
            this.Form.RebuildScheduleAndLoadData();
        }
    }
}
