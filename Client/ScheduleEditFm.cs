/*
 * A Windows Forms window that hosts one schedule edit panel, passes most schedule events through
 * to it and copies the panel's entity text into the title bar. On Load it hooks the panel's
 * empty-state and close-others callbacks. On Shown it attaches form memory and builds the
 * schedule. The toolbar button lets the user pick another root entity, rebind the panel and
 * rebuild. Remembered state is the panel's layout string followed by the default form-memory
 * string.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ScheduleEditFm : Form, ISchedulePanelForSln, ISchedulePanel, IMemoryForm
{
    private IContainer icontainer_0;
    private ScheduleEditPanel scheduleEditPanel1;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private ToolStrip MTool;
    private ToolStripButton OpenScheduleTs;
    private IContainer components;
    public ToolTip hintToolTip;

    public Form HostForm
    {
        get { return this; }
    }

    public IRootEntity Entity
    {
        get { return this.scheduleEditPanel1.Entity; }
    }

    public string EntityText
    {
        get { return this.Text; }
    }

    public ScheduleEditFm()
    {
        this.InitializeComponent();
    }

    public string GetIdentify()
    {
        // With no bound entity the null-conditional yields null, which concatenates as an empty
        // string, so only the default identity remains.
        return this.Entity?.GetType().Name + new MemoryFormImpl_Default(this).GetIdentify();
    }

    public string GetRemValue()
    {
        // State is saved only when this is the sole panel for its entity; otherwise null is
        // returned.
        if (ScheduleHelpers.IsOnlyPanelForEntity(this))
        {
            string str1 = new MemoryFormImpl_Default(this).GetRemValue();
            return this.scheduleEditPanel1.SaveLayoutState() + str1;
        }
        return null;
    }

    public void SetRemValue(string Value)
    {
        // The current layout length is used to cut the layout part off the front of the remembered
        // value, so this relies on the layout string keeping the same length between save and
        // restore.
        string str1 = this.scheduleEditPanel1.SaveLayoutState();
        string str2 = ExString.SafeCut(ref Value, str1.Length);
        new MemoryFormImpl_Default(this).SetRemValue(Value, true);
        this.scheduleEditPanel1.RestoreLayoutState(ref str2);
    }

    public void SetEntity(IRootEntity rootEntity)
    {
        this.scheduleEditPanel1.BindEntity(rootEntity);
    }

    private void ScheduleEditFm_Load(object sender, EventArgs e)
    {
        // When the panel reports an empty state, the form closes itself.
        this.scheduleEditPanel1.SetEmptyStateHandler(new EventHandler(this.CloseForm));
        this.scheduleEditPanel1.SetCloseOthersHandler(new EventHandler(this.NotifyHostChanged));
    }

    private void ScheduleEditFm_Shown(object sender, EventArgs e)
    {
        // The instance is constructed for its side effects and is not kept.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig, InfMemoryForm.ITEMNAME_UI);
        this.RebuildScheduleAndLoadData();
    }

    public void RebuildScheduleAndLoadData()
    {
        this.scheduleEditPanel1.RebuildScheduleAndLoadData();
        // The title is refreshed after the rebuild because the panel's entity text may change.
        this.Text = this.scheduleEditPanel1.EntityText;
    }

    public void UIEventHandler(object sender, UIEventArgs e)
    {
        this.scheduleEditPanel1.UIEventHandler(sender, e);
        this.Text = this.scheduleEditPanel1.EntityText;
    }

    public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
    {
        this.scheduleEditPanel1.FocusedCellEventHandler(sender, e);
    }

    public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
    {
    }

    public void ReLoadScheduleData()
    {
        this.scheduleEditPanel1.ReLoadScheduleData();
    }

    private void CloseForm(object sender, EventArgs e)
    {
        this.Close();
    }

    public void NotifyHostChanged(object sender, EventArgs e)
    {
        ScheduleHelpers.CloseOtherSchedulePanels(this);
    }

    private void OpenScheduleTs_Click(object sender, EventArgs e)
    {
        ScheduleSelectFm scheduleSelectFm = new ScheduleSelectFm();
        // A cancelled dialog leaves the current entity and schedule untouched.
        if (scheduleSelectFm.ShowDialog() == DialogResult.OK)
        {
            this.SetEntity(scheduleSelectFm.GetRootEntity());
            this.RebuildScheduleAndLoadData();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.icontainer_0 != null)
            this.icontainer_0.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
        this.MTool = new System.Windows.Forms.ToolStrip();
        this.OpenScheduleTs = new System.Windows.Forms.ToolStripButton();
        this.hintToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.scheduleEditPanel1 = new ScheduleEditPanel();
        this.statusStrip1.SuspendLayout();
        this.MTool.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusStrip1
        // 
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
        this.statusStrip1.Location = new System.Drawing.Point(0, 337);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(576, 22);
        this.statusStrip1.TabIndex = 7;
        this.statusStrip1.Text = "statusStrip1";
        // 
        // toolStripStatusLabel1
        // 
        this.toolStripStatusLabel1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.Blue;
        this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
        this.toolStripStatusLabel1.Size = new System.Drawing.Size(245, 17);
        this.toolStripStatusLabel1.Text = "";
        // 
        // MTool
        // 
        this.MTool.BackColor = System.Drawing.SystemColors.Control;
        this.MTool.ImageScalingSize = new System.Drawing.Size(24, 24);
        this.MTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.OpenScheduleTs});
        this.MTool.Location = new System.Drawing.Point(0, 0);
        this.MTool.Name = "MTool";
        this.MTool.Size = new System.Drawing.Size(576, 25);
        this.MTool.TabIndex = 8;
        this.MTool.Text = "toolStrip1";
        // 
        // OpenScheduleTs
        // 
        this.OpenScheduleTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.OpenScheduleTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.OpenScheduleTs.Name = "OpenScheduleTs";
        this.OpenScheduleTs.Size = new System.Drawing.Size(60, 22);
        this.OpenScheduleTs.Text = "打开作息";
        this.OpenScheduleTs.Click += new System.EventHandler(this.OpenScheduleTs_Click);
        // 
        // scheduleEditPanel1
        // 
        this.scheduleEditPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scheduleEditPanel1.IsRefSchedule = false;
        this.scheduleEditPanel1.Location = new System.Drawing.Point(0, 25);
        this.scheduleEditPanel1.Name = "scheduleEditPanel1";
        this.scheduleEditPanel1.Size = new System.Drawing.Size(576, 312);
        this.scheduleEditPanel1.TabIndex = 0;
        //
        // ScheduleEditFm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(576, 359);
        this.Controls.Add(this.scheduleEditPanel1);
        this.Controls.Add(this.statusStrip1);
        this.Controls.Add(this.MTool);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(400, 300);
        this.Name = "ScheduleEditFm";
        this.Text = "作息定义";
        this.Load += new System.EventHandler(this.ScheduleEditFm_Load);
        this.Shown += new System.EventHandler(this.ScheduleEditFm_Shown);
        this.statusStrip1.ResumeLayout(false);
        this.statusStrip1.PerformLayout();
        this.MTool.ResumeLayout(false);
        this.MTool.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
