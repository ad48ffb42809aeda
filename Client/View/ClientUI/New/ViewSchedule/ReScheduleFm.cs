/*
 * Borderless dialog whose button sets the end and hand-end flags on the shared SchedulePara;
 * clicking it does not close the form.
 */
using System;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;

namespace View.ClientUI.New.ViewSchedule
{
    public partial class ReScheduleFm : Form
    {
        public DtSchedulePara SchedulePara { get; set; }
        public ReScheduleFm()
        {
            InitializeComponent();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // SchedulePara must be assigned before the button is clicked.
            SchedulePara.EndSchedule = true;
            SchedulePara.HandEndSchedule = true;

        }

        private void ReScheduleFm_Load(object sender, EventArgs e)
        {

        }
    }
}
