/*
 * Windows Forms dialog for choosing the time points where a double lesson may start. On load, it
 * disables each grid cell whose following time is not enabled in the solution. It then preselects
 * the stored start times, or the data provider's default matrix when none are stored. SaveSetting
 * reads the selection, filters it by the same next-time rule, and writes it back only when it
 * differs from the stored list. Saving happens when the form closes or through the hidden OK
 * button, and the user is prompted first when cancelling with changes.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class TimeCellSetupFm_DblLessonStart : Form
{
    private IContainer components;
    protected Button OkBtn;
    private Panel panel2;
    private Label label2;
    private AbsTimeEditPanel StartTimeEdit;
    private Label labeltop;
    private Label label1;

    public TimeCellSetupFm_DblLessonStart()
    {
        this.InitializeComponent();
        this.StartTimeEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
        this.StartTimeEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
        this.StartTimeEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
    }

    private void TimeCellSetupFm_DblLessonStart_Load(object sender, EventArgs e)
    {
        var vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
        foreach (AbsTimeEditGridItem timePoint in this.StartTimeEdit.EnumerateCells())
        {
            // A cell can be picked only when the time after it (GetNext) is enabled, so the slot
            // just before a disabled one stays unavailable.
            timePoint.Enabled = vcSolution.TimeIsEnabled(timePoint.Time.GetNext(), false);
        }


        var existStartTime = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetDoubleLessonStartTime();
        // With nothing stored, the list is filled from DblLsnStartTimeMatrix, which becomes the
        // grid's default selection.
        if (existStartTime.Count == 0)
        {
            foreach (var vcTimeValue in VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetDataProvider().DblLsnStartTimeMatrix)
            {
                existStartTime.Add(vcTimeValue.Time);
            }
        }

        this.StartTimeEdit.absTimeEditGrid1.IsDblLessonStart = true;
        this.StartTimeEdit.SetSelectedTimes(existStartTime);

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    public KeyText<bool> SaveSetting()
    {
        var vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);

        var existStartTime = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetDoubleLessonStartTime();
        // The same next-time rule as in Load drops selected times whose following slot is
        // disabled.
        var selectDoubleStartTimeList = this.StartTimeEdit.GetAllSelect().Where(vcTime => vcSolution.TimeIsEnabled(vcTime.GetNext(), false)).ToList();
        // Nothing is written when the filtered selection matches the stored list. Otherwise
        // SaveSolutionChange runs before the new list is set.
        if (!VcAbsRuleLogic.TimeListEquals(existStartTime, selectDoubleStartTimeList, VC4WinFmApp.SolutionEngine.Solution))
        {
            VC4WinFmApp.SolutionEngine.SaveSolutionChange();
            VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetDoubleLessonStartTime(selectDoubleStartTimeList);
        }
        return new KeyText<bool>(true);
    }

    private void TimeCellSetupFm_DblLessonStart_FormClosing(object sender, FormClosingEventArgs e)
    {
        ExWinFm.ResetCloseReason(this);

        // The rest of the handler is skipped only when the result is Cancel and the close reason
        // is None. Any OK result, or any real close reason such as UserClosing, continues.
        if (DialogResult != DialogResult.Cancel || e.CloseReason > CloseReason.None)
        {
            var vcSolution = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            var existStartTime = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetDoubleLessonStartTime();
            var selectDoubleStartTimeList = this.StartTimeEdit.GetAllSelect().Where(vcTime => vcSolution.TimeIsEnabled(vcTime.GetNext(), false)).ToList();

            if (!VcAbsRuleLogic.TimeListEquals(existStartTime, selectDoubleStartTimeList, VC4WinFmApp.SolutionEngine.Solution))
            {
                // Only a user close with a Cancel result asks first. Yes falls through to save, No
                // closes without saving, and Cancel keeps the form open.
                if (DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                {
                    DialogResult dialogResult = "时间设置有修改，是否保存?".ConfirmYesNoCancel();
                    if (dialogResult != DialogResult.Yes)
                    {
                        e.Cancel = dialogResult == DialogResult.Cancel;
                        return;
                    }
                }

                // Other close paths, such as an OK result or a non-user close reason, save without
                // asking.
                var kv = SaveSetting();

                if (!kv.Key)
                {
                    ("自动保存设置失败: " + kv.Text).ShowErrInfo();
                    // A failed save shows the error and keeps the form open.
                    e.Cancel = true;
                }
            }
        }
        // Every path reaches this except the early return after the prompt.
        VC4WinFmApp.TrySynchronizationClientModule();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// OkBtn is created hidden, so saving normally goes through FormClosing.
    /// </summary>
    private void InitializeComponent()
    {
        this.OkBtn = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.panel2 = new System.Windows.Forms.Panel();
        this.label2 = new System.Windows.Forms.Label();
        this.labeltop = new System.Windows.Forms.Label();
        this.StartTimeEdit = new AbsTimeEditPanel();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(662, 12);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(124, 37);
        this.OkBtn.TabIndex = 2;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        this.OkBtn.Visible = false;
        this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label1.ForeColor = System.Drawing.Color.Black;
        this.label1.Location = new System.Drawing.Point(8, 10);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(443, 20);
        this.label1.TabIndex = 0;
        this.label1.Text = "双课连排 是指两次课连续排，它的开始时间，则如下图 所列时间。";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.label2);
        this.panel2.Controls.Add(this.label1);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel2.Location = new System.Drawing.Point(0, 30);
        this.panel2.Margin = new System.Windows.Forms.Padding(2);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(798, 50);
        this.panel2.TabIndex = 17;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label2.ForeColor = System.Drawing.Color.Gray;
        this.label2.Location = new System.Drawing.Point(8, 28);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(790, 17);
        this.label2.TabIndex = 0;
        this.label2.Text = "双课连排是规则设置功能的特殊栏目，请认真阅读栏目说明再进行操作";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // labeltop
        // 
        this.labeltop.BackColor = System.Drawing.SystemColors.Control;
        this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
        this.labeltop.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.labeltop.Location = new System.Drawing.Point(0, 0);
        this.labeltop.Name = "labeltop";
        this.labeltop.Size = new System.Drawing.Size(798, 30);
        this.labeltop.TabIndex = 19;
        this.labeltop.Text = "双课连排开始的时间点";
        this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // StartTimeEdit
        // 
        this.StartTimeEdit.AutoScroll = true;
        this.StartTimeEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.StartTimeEdit.Dock = System.Windows.Forms.DockStyle.Fill;
        this.StartTimeEdit.Location = new System.Drawing.Point(0, 80);
        this.StartTimeEdit.Margin = new System.Windows.Forms.Padding(6);
        this.StartTimeEdit.Name = "StartTimeEdit";
        this.StartTimeEdit.Size = new System.Drawing.Size(798, 298);
        this.StartTimeEdit.TabIndex = 18;
        // 
        // TimeCellSetupFm_DblLessonStart
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(798, 378);
        this.Controls.Add(this.OkBtn);
        this.Controls.Add(this.StartTimeEdit);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.labeltop);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(475, 304);
        this.Name = "TimeCellSetupFm_DblLessonStart";
        this.Text = "双课连排时间设置";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimeCellSetupFm_DblLessonStart_FormClosing);
        this.Load += new System.EventHandler(this.TimeCellSetupFm_DblLessonStart_Load);
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Saves and shows a success or failure message. Because the button's DialogResult is OK, a
    /// click in a modal dialog also closes the form.
    /// </summary>
    private void OkBtn_Click(object sender, EventArgs e)
    {
        var kv = SaveSetting();

        if (!kv.Key)
        {
            ("自动保存设置失败: " + kv.Text).ShowErrInfo();
            return;
        }

        "设置成功".ShowInfo();
    }
}
