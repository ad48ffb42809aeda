/*
 * Hosts a pre-scheduling panel that fills the form below an empty toolstrip, and presents it as an
 * ISchedulePanel. UI events are forwarded to the panel, with unsaved changes saved first on a
 * base-data change. The other interface members do nothing or return null. Closing saves unsaved
 * changes, then calls VC4WinFmApp.TrySynchronizationClientModule.
 */
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    public partial class Step4_Schedule1_Pre : Form,ISchedulePanel
    {
        public Step4_Schedule1_Pre()
        {
            InitializeComponent();
        }

        #region ISchedulePanel 成员

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            // Saving before forwarding stores the panel's pending edits before it handles the
            // base-data change.
            if (e.Kind == UIEventKind.BaseDataChanged)
                if (preSchedulePanel1.IsChanged)
                    preSchedulePanel1.Save();
            preSchedulePanel1.UIEventHandler(sender, e);
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        public void RebuildScheduleAndLoadData()
        {
        }

        public void ReLoadScheduleData()
        {
        }

        public IRootEntity Entity
        {
            get { return null; }
        }

        public string EntityText
        {
            get { return null; }
        }
        #endregion

        private void Step4_Schedule1_Pre_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unlike UIEventHandler, this save is not limited to one event kind, and it runs
            // before synchronization starts.
            if (preSchedulePanel1.IsChanged)
                preSchedulePanel1.Save();
            VC4WinFmApp.TrySynchronizationClientModule();
        }


    }
}
