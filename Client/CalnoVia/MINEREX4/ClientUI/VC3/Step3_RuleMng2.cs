/*
 * Hosts a rule-editing panel that fills the form below a toolstrip with one button, and presents
 * it as an ISchedulePanel. UI events are passed straight to the panel, but when base data changes
 * any unsaved edits are saved first. Closing the form saves unsaved edits and then calls
 * VC4WinFmApp.TrySynchronizationClientModule. The other interface members only write a console
 * line or return null.
 */
using System;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI.S3_RuleMng;
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    public partial class Step3_RuleMng2 : Form, ISchedulePanel
    {
        public Step3_RuleMng2()
        {
            InitializeComponent();
        }

        #region ISchedulePanel 成员

        /// <summary>
        /// The nested checks save only when the event is a base-data change and the panel reports
        /// edits, and this happens before forwarding, so pending edits are stored before the panel
        /// handles the event.
        /// </summary>
        public void UIEventHandler(object sender, UIEventArgs e)
        {
            if (e.Kind == UIEventKind.BaseDataChanged)
                if (ruleEditPanelBaseData.IsChanged)
                    ruleEditPanelBaseData.Save();
            ruleEditPanelBaseData.UIEventHandler(sender, e);
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            Console.WriteLine("FocusedCellEventHandler not add code yet.");
        }

        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
            Console.WriteLine("ReferenceActEventHandler not add code yet.");
        }

        public void RebuildScheduleAndLoadData()
        {
            Console.WriteLine("RebuildScheduleAndLoadData not add code yet");
        }

        public void ReLoadScheduleData ()
        {
            Console.WriteLine("ReLoadScheduleData not add code yet.");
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

        /// <summary>
        /// The save comes before the synchronization call, so unsaved edits are written first; the
        /// null check skips saving if the panel field is unset.
        /// </summary>
        private void Step3_RuleMng2_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ruleEditPanelBaseData != null)
                if (ruleEditPanelBaseData.IsChanged)
                    ruleEditPanelBaseData.Save();
            VC4WinFmApp.TrySynchronizationClientModule();
        }

        private void DblLessonStartTs_Click(object sender, EventArgs e)
        {
            // Opening is delegated to HandleBaseHelper.ExecuteOpenForm with the fixed argument
            // 5002.
            HandleBaseHelper.ExecuteOpenForm(5002);
        }
    }
}
