/*
 * Form that hosts one ScheduleEditPanel in reference mode and passes the ISchedulePanel calls and
 * UI events through to it. On load it restores the remembered window size, builds and fills the
 * panel, titles itself with the entity's name and registers itself as the application's schedule
 * panel form.
 */
using System;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend.ControlEx;
using System.Windows.Forms;

namespace View.ClientUI.New.ViewSchedule
{
    public partial class RefScheduleFm : Form, ISchedulePanel
    {
        public ToolTip toolTip;
        public RefScheduleFm()
        {
            InitializeComponent();
            toolTip = new ToolTip();

            scheduleEditPanel1.IsRefSchedule = true;
        }


        public IRootEntity Entity
        {
            get
            {
                return scheduleEditPanel1.Entity;
            }
            set
            {
                // Binding goes through BindEntity, and the getter reads back the panel's entity,
                // so the form keeps no copy of its own.
                scheduleEditPanel1.BindEntity(value);
            }
        }

        public string EntityText
        {
            get
            {
                return scheduleEditPanel1.EntityText;
            }
        }

        private void RefScheduleFm_Load(object sender, EventArgs e)
        {
            //记忆窗体大小
            FormMemoryImpl frmMemory = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

            scheduleEditPanel1.RebuildScheduleAndLoadData();
            scheduleEditPanel1.ReLoadScheduleData();
            // Entity must be set before the form loads, since its Name is read here.
            this.Text = "启明教研详细课程表:" + this.Entity.Name;

            // Replaces any form registered earlier, so later callers reach this one.
            VCClientAppCommon.SchedulePanelForm = this;
        }

        private void RefScheduleFm_SizeChanged(object sender, EventArgs e)
        {
        }

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            this.scheduleEditPanel1.UIEventHandler(sender, e);
        }
        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            this.scheduleEditPanel1.FocusedCellEventHandler(sender, e);
        }
        /// <summary>
        /// Reference-act events are not passed on to the panel.
        /// </summary>
        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        public void RebuildScheduleAndLoadData()
        {
            this.scheduleEditPanel1.RebuildScheduleAndLoadData();
        }

        public void ReLoadScheduleData()
        {
            this.scheduleEditPanel1.ReLoadScheduleData();
        }

    }

}
