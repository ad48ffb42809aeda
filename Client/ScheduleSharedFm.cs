/*
 * Hosts one ScheduleViewPanel_Shared and forwards the schedule-panel interface calls to it,
 * copying its EntityText into the caption after rebuilds and UI events. Form memory stores the
 * panel layout string followed by the default form-memory string. Only the sole panel for an
 * entity saves it.
 */
using System;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

internal class ScheduleSharedFm : Form, ISchedulePanelForSln, ISchedulePanel, TorsaRen.Extend.ControlEx.IMemoryForm
{
  public Form Fm { get { return this; } }
  public CalnoVia.MINEREX.Model.IRootEntity Entity { get { return scheduleViewPanel_Shared1.Entity; } }
  public string EntityText { get { return scheduleViewPanel_Shared1.EntityText; } }
  public ScheduleSharedFm()
  {
    InitializeComponent();
  }

  /// <summary>
  /// Prefixes the entity type name so different entity types keep separate remembered state. The
  /// prefix is empty when no entity is set.
  /// </summary>
  public string GetIdentify()
  {

    string val = ((Entity == null) ? null : Entity.GetType().Name) + new TorsaRen.Extend.ControlEx.MemoryFormImpl_Default(this).GetIdentify();

    return val;
  }
  /// <summary>
  /// Returns null when another panel shows the same entity, so only one of them saves its state.
  /// </summary>
  public string GetRemValue()
  {
    if (ScheduleHelpers.IsOnlyPanelForEntity(this))
    {
      string remValue = new TorsaRen.Extend.ControlEx.MemoryFormImpl_Default(this).GetRemValue();
      string scheduleInfo = scheduleViewPanel_Shared1.SerializeLayout();
      return scheduleInfo + remValue;
    }
    return null;
  }
  /// <summary>
  /// The split uses the length of the current layout string. The leading part of that length is
  /// taken as layout and the rest as form values, so it relies on the stored layout having the same
  /// length as the current one.
  /// </summary>
  public void SetRemValue(string Value)
  {
    string scheduleInfo = scheduleViewPanel_Shared1.SerializeLayout();
    string formValue = TorsaRen.Extend.ExString.SafeCut(ref Value, scheduleInfo.Length);

    new TorsaRen.Extend.ControlEx.MemoryFormImpl_Default(this).SetRemValue(Value, true);

    scheduleViewPanel_Shared1.RestoreLayout(ref formValue);
  }

  public void SetEntity(CalnoVia.MINEREX.Model.IRootEntity entity) { scheduleViewPanel_Shared1.SetEntity(entity); }

  #region 开放-视图加载
  private void ScheduleSharedFm_Load(object sender, EventArgs e)
  {
    // A reload request from the panel closes this form, and its close-others request closes the
    // other schedule panels.
    scheduleViewPanel_Shared1.SetReloadHandler(new EventHandler(CloseForm));
    scheduleViewPanel_Shared1.SetCloseOthersHandler(new EventHandler(NotifyScheduleReady));
  }

  private void ScheduleSharedFm_Shown(object sender, EventArgs e)
  {
    // Form memory is attached on Shown, before the data is loaded.
    new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig, StringTable.StringTable.Get(12686));

    RebuildScheduleAndLoadData();
  }

  /// <summary>
  /// 重新构建项目安排和重新加载数据
  /// </summary>
  public void RebuildScheduleAndLoadData()
  {
    scheduleViewPanel_Shared1.RebuildScheduleAndLoadData();

    // The caption follows the entity text produced by the rebuild.
    this.Text = scheduleViewPanel_Shared1.EntityText;
  }

  public void UIEventHandler(object sender, CalnoVia.MINEREX.Model.UIEventArgs e)
  {
    scheduleViewPanel_Shared1.UIEventHandler(sender, e);
    this.Text = scheduleViewPanel_Shared1.EntityText;
  }

  public void FocusedCellEventHandler(object sender, CalnoVia.MINEREX.Model.FocusedCellEventArgs e)
  {
    scheduleViewPanel_Shared1.FocusedCellEventHandler(sender, e);
  }

  public void ReferenceActEventHandler(object sender, CalnoVia.MINEREX.Model.ReferenceActEventArgs e)
  {

  }

  public void ReLoadScheduleData()
  {
    scheduleViewPanel_Shared1.ReLoadScheduleData();
  }

  #endregion

  #region 代码
  private void CloseForm(object sender, EventArgs e)
  {
    Close();
  }
  public void NotifyScheduleReady(object sender, EventArgs e)
  {
    ScheduleHelpers.CloseOtherSchedulePanels(this);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  ScheduleViewPanel_Shared scheduleViewPanel_Shared1;
  private void InitializeComponent()
  {
    scheduleViewPanel_Shared1 = new ScheduleViewPanel_Shared();
    this.SuspendLayout();
    // 
    // scheduleViewPanel_Shared1
    // 
    this.scheduleViewPanel_Shared1.Dock = System.Windows.Forms.DockStyle.Fill;
    this.scheduleViewPanel_Shared1.SetEntity(null);
    this.scheduleViewPanel_Shared1.SetScheduleData(null);
    this.scheduleViewPanel_Shared1.Location = new System.Drawing.Point(0, 0);
    this.scheduleViewPanel_Shared1.Name = StringTable.StringTable.Get(28444);
    this.scheduleViewPanel_Shared1.Size = new System.Drawing.Size(402, 286);
    this.scheduleViewPanel_Shared1.TabIndex = 0;
    // 
    // ScheduleSharedFm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(402, 286);
    this.Controls.Add(this.scheduleViewPanel_Shared1);
    this.MinimizeBox = false;
    this.MinimumSize = new System.Drawing.Size(400, 300);
    this.Name = "ScheduleSharedFm";
    this.Text = StringTable.StringTable.Get(28498);
    this.Load += new System.EventHandler(this.ScheduleSharedFm_Load);
    this.Shown += new System.EventHandler(this.ScheduleSharedFm_Shown);
    this.ResumeLayout(false);

  }
  #endregion
  /// <summary>
  /// Only disposed when not null. The designer code never assigns it.
  /// </summary>
  private System.ComponentModel.IContainer components;
}
