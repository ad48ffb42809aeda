using CalnoVia.MINEREX.Model;
using System;
using System.Collections.Generic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.VC3;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI
{
    internal class ScheduleDetailPanel : UserControl, ISchedulePanel
    {
        private IContainer components = null;
        private ToolStrip MTool;
        private ToolStripLabel ScheduleText;
        private ToolStripButton OpenScheduleTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ChangeToMainTs;
        /// <summary>
        /// Owns the entity and the grid. This control keeps no entity of its own and reads
        /// everything back from here.
        /// </summary>
        private CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SchedulePanel schedulePanel1;

        public IRootEntity Entity
        {
            get { return this.schedulePanel1.Entity; }
        }

        public string EntityText
        {
            // Returns the inner panel's Text property. That is a different property from the
            // EntityText that the toolbar label is filled from.
            get { return this.schedulePanel1.Text; }
        }

        public ScheduleDetailPanel()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because schedulePanel1 is only created there.
            this.schedulePanel1.IsTodoListView = true;
        }

        public void SetEntity(IRootEntity entity)
        {
            this.schedulePanel1.Entity = entity;
            this.ScheduleText.Text = this.schedulePanel1.EntityText;
        }

        public void RebuildScheduleAndLoadData()
        {
            this.schedulePanel1.RebuildScheduleAndLoadData();
            this.ScheduleText.Text = this.schedulePanel1.EntityText;
        }

        public void ReLoadScheduleData()
        {
            this.schedulePanel1.ReLoadScheduleData();
            this.ScheduleText.Text = this.schedulePanel1.EntityText;
        }

        public void UIEventHandler(object sender, UIEventArgs e)
        {
            this.schedulePanel1.UIEventHandler(sender, e);
            this.ScheduleText.Text = this.schedulePanel1.EntityText;
        }

        public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
        {
            this.schedulePanel1.FocusedCellEventHandler(sender, e);
            this.ScheduleText.Text = this.schedulePanel1.EntityText;
        }

        /// <summary>
        /// Reference-act events are ignored here: neither the inner panel nor the label is touched.
        /// </summary>
        public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
        {
        }

        private void OpenScheduleTs_Click(object sender, EventArgs e)
        {
            ScheduleSelectFm scheduleSelectFm = new ScheduleSelectFm();
            // When the dialog is cancelled nothing opens. Otherwise the chosen root entity is
            // passed as a one-item list, with this panel as the owner.
            if (scheduleSelectFm.ShowDialog() == DialogResult.OK)
            {
                VC4WinFmApp.OpenScheduleFm(this, new RefScheduleArgs
                {
                    Value = new List<IRootEntity>
                    {
                        scheduleSelectFm.GetRootEntity()
                    }
                });
            }
        }

        internal void ChangeToMainTs_Click(object sender, EventArgs e)
        {
            // Walks up the parent chain to the nearest ScheduleView or
            // Step4_Schedule3_Rep. If neither is found, control ends as null and entity stays
            // null.
            Control control = this;
            while (!(control is S4_Schedule3_RepOperate.ScheduleView) && !(control is Step4_Schedule3_Rep))
            {
                if (null == control)
                {
                    break;
                }
                control = control.Parent;
            }
            IRootEntity entity = null;
            if (null != control)
            {
                if (control is S4_Schedule3_RepOperate.ScheduleView)
                {
                    entity = (control as S4_Schedule3_RepOperate.ScheduleView).Entity;
                }
                else
                {
                    entity = (control as Step4_Schedule3_Rep).Entity;
                }
            }
            // Makes two calls in order: first at UIRoot with this panel's own entity, then with
            // this panel as owner and the ancestor's entity. The second entity is null when no
            // enclosing view was found.
            VC4WinFmApp.OpenScheduleFm(VC4WinFmApp.UIRoot, new RefScheduleArgs
            {
                Value = new List<IRootEntity>
                {
                    this.Entity
                }
            });
            VC4WinFmApp.OpenScheduleFm(this, new RefScheduleArgs
            {
                Value = new List<IRootEntity>
                {
                    entity
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// schedulePanel1 is added before MTool. Docking handles higher collection indexes first,
        /// so the toolbar (a ToolStrip docks Top by default) takes its 25 pixels and the fill panel
        /// gets the remaining 239.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(CalnoVia.MINEREX4.ClientUI.ScheduleDetailPanel));
            this.MTool = new System.Windows.Forms.ToolStrip();
            this.ChangeToMainTs = new System.Windows.Forms.ToolStripButton();
            this.OpenScheduleTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ScheduleText = new System.Windows.Forms.ToolStripLabel();
            this.schedulePanel1 = new CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SchedulePanel();
            this.MTool.SuspendLayout();
            this.SuspendLayout();
            this.MTool.BackColor = System.Drawing.SystemColors.Control;
            this.MTool.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.ChangeToMainTs,
                this.OpenScheduleTs,
                this.toolStripSeparator1,
                this.ScheduleText
            });
            this.MTool.Location = new System.Drawing.Point(0, 0);
            this.MTool.Name = "MTool";
            this.MTool.Size = new System.Drawing.Size(284, 25);
            this.MTool.TabIndex = 6;
            this.MTool.Text = "toolStrip1";
            this.ChangeToMainTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ChangeToMainTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeToMainTs.Name = "ToolStripButton_Update";
            this.ChangeToMainTs.Size = new System.Drawing.Size(81, 22);
            this.ChangeToMainTs.Text = "设为当前课程";
            this.ChangeToMainTs.Click += new System.EventHandler(this.ChangeToMainTs_Click);
            this.OpenScheduleTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.OpenScheduleTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenScheduleTs.Name = "OpenScheduleTs";
            this.OpenScheduleTs.Size = new System.Drawing.Size(57, 22);
            this.OpenScheduleTs.Text = "打开其它";
            this.OpenScheduleTs.Click += new System.EventHandler(this.OpenScheduleTs_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.ScheduleText.Font = new System.Drawing.Font("宋体", 10.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.ScheduleText.ForeColor = Color.Blue;
            this.ScheduleText.Name = "ToolStripLabel_Text";
            this.ScheduleText.Size = new System.Drawing.Size(68, 22);
            this.ScheduleText.Text = "教案本名称";
            this.schedulePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schedulePanel1.Location = new System.Drawing.Point(0, 25);
            this.schedulePanel1.Name = "schedulePanel1";
            this.schedulePanel1.Size = new System.Drawing.Size(284, 239);
            this.schedulePanel1.TabIndex = 7;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, (float)12);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.schedulePanel1);
            this.Controls.Add(this.MTool);
            this.Name = "ScheduleDetailPanel";
            this.Size = new System.Drawing.Size(284, 264);
            this.MTool.ResumeLayout(false);
            this.MTool.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
