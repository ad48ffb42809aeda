/*
 * Shows one schedule panel per entity in Entitys, each flagged IsRefSchedule and placed under a
 * caption label, stacked in the scrolling mainPanle. Callers fill Entitys before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace View.ClientUI.New.Lesson
{

    public partial class RefScheduleAllFm : Form
    {
        /// <summary>
        /// Read only in Load, so later additions are not shown; an empty list leaves mainPanle
        /// blank.
        /// </summary>
        public List<CalnoVia.MINEREX.Model.IRootEntity> Entitys;
        public ToolTip toolTip;
        public RefScheduleAllFm()
        {
            Entitys = new List<CalnoVia.MINEREX.Model.IRootEntity>();
            InitializeComponent();
            this.toolTip = new ToolTip();
        }

        private void RefScheduleAllFm_Load(object sender, EventArgs e)
        {
            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
            List<Control> ps = new List<Control>();
            foreach (var item in this.Entitys)
            {
                Label la = new Label { AutoSize = false, Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleLeft, Height = 20, Text = item.Name + "安排表" };
                var panl = new ScheduleEditPanel { Dock = DockStyle.Top, IsRefSchedule = true };
                // A single entity's panel fills the space below its 20-pixel label.
                if (this.Entitys.Count == 1) panl.Dock = DockStyle.Fill;
                panl.BindEntity(item);
                // Front insertion reverses the order. WinForms docks the last-added control
                // topmost, so entities A, B appear as label A, panel A, label B, panel B.
                ps.Insert(0, la);
                ps.Insert(0, panl);
            }
            foreach (Control item in ps)
            {
                mainPanle.Controls.Add(item);
                if (item is ScheduleEditPanel)
                {
                    ScheduleEditPanel panl = item as ScheduleEditPanel;
                    panl.RebuildScheduleAndLoadData();
                    panl.ReLoadScheduleData();
                }
            }
        }

    }
}
