/*
 * Lets the user pick, grade by grade, the times returned by GetHeadTeacherFixedAct and writes back
 * only grades whose times changed. Load binds the grade list and starts an empty buffer. Each
 * change of the selected grade moves the panel's selection for the previous grade into the buffer,
 * then shows the new grade's buffered or stored times. Closing captures the visible grade,
 * compares buffered grades with stored ones, and then saves, asks first, or keeps the dialog open.
 * The buffer and shownGrade are the state these handlers share.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Dialog for fixed head-teacher periods per grade. Edits are buffered in fixedActsByGrade and
/// compared with the stored values only when the dialog closes.
/// </summary>
internal class TimeCellSetupFm_SquadManagerFixed : Form
{
    /// <summary>
    /// Created in Load. Current is the selected grade, and DataSource is the list that the close
    /// check and SaveData walk.
    /// </summary>
    private IGridViewBind<EnVCGrade> gradeGridBind;
    private IContainer components;
    protected Button CancelBtn;
    private SplitContainer splitContainer2;
    private DataGridView GradeGrid;
    protected Button OkBtn;
    private Panel panel1;
    private AbsTimeEditPanel FixedActEdit;
    /// <summary>
    /// Holds only grades whose times have been captured. Grades missing from it are left unchanged
    /// on save.
    /// </summary>
    private IDictionary<EntityIdf, IList<VcTime>> fixedActsByGrade;
    /// <summary>
    /// Grade whose times the panel currently shows; its panel selection is buffered when the
    /// selection moves to another grade.
    /// </summary>
    private EnVCGrade shownGrade;

    /// <summary>
    /// Configures the time panel before any grade's times are put into it.
    /// </summary>
    public TimeCellSetupFm_SquadManagerFixed()
    {
        this.InitializeComponent();
        this.FixedActEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
        this.FixedActEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
        this.FixedActEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
    }

    protected IDictionary<EntityIdf, IList<VcTime>> GetFixedActsByGrade()
    {
        return fixedActsByGrade;
    }

    /// <summary>
    /// Replaces the whole buffer. It is a SortedDictionary, so EntityIdf keys must be comparable by
    /// the default comparer.
    /// </summary>
    protected void SetFixedActsByGrade(IDictionary<EntityIdf, IList<VcTime>> value)
    {
        fixedActsByGrade = value;
    }

    private void TimeCellSetupFm_SquadManagerFixed_Load(object sender, EventArgs e)
    {
        // Handlers that read gradeGridBind depend on this line having run.
        gradeGridBind = new GridViewBind<EnVCGrade>(GradeGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);

        // Starts empty on every load, so nothing counts as changed until a grade's times are
        // captured.
        this.SetFixedActsByGrade(new SortedDictionary<EntityIdf, IList<VcTime>>());
        // With no shown grade, the first selection change buffers nothing and only loads times.
        this.shownGrade = null;

        // Runs after the reset because SelectionChanged reads the buffer and shownGrade.
        gradeGridBind.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade(), VC4WinFmApp.SolutionEngine.Solution.Name + "的年级班级设置中，班主任固定课时设置");

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// Copies the panel's current selection into the buffer for the current grade, replacing any
    /// earlier entry.
    /// </summary>
    private void StoreCurrentGradeTimes(object sender, EventArgs e)
    {
        EnVCGrade enVCGrade = this.gradeGridBind.Current;
        if (enVCGrade != null)
        {
            // A fresh key is built from the grade on each call, so lookups rely on two EntityIdf
            // values for the same grade comparing equal.
            var ei = new EntityIdf(enVCGrade);

            if (this.GetFixedActsByGrade().ContainsKey(ei))
            {
                this.GetFixedActsByGrade()[ei] = FixedActEdit.GetAllSelect();
            }
            else
            {
                this.GetFixedActsByGrade().Add(ei, FixedActEdit.GetAllSelect());
            }
        }
    }

    /// <summary>
    /// Shows the grade's buffered times if it has any, otherwise its stored times. Before that it
    /// buffers the times shown for the previous grade.
    /// </summary>
    private void GradeGrid_SelectionChanged(object sender, EventArgs e)
    {
        EnVCGrade enVCGrade = this.gradeGridBind.Current;
        if (enVCGrade != null)
        {
            if (this.shownGrade != null)
                this.GetFixedActsByGrade()[new EntityIdf(this.shownGrade)] = FixedActEdit.GetAllSelect();
            var ei = new EntityIdf(enVCGrade);
            IList<VcTime> timeList;
            if (this.GetFixedActsByGrade().ContainsKey(ei))
            {
                timeList = this.GetFixedActsByGrade()[ei];
            }
            else
            {
                // Stored times shown here enter the buffer only when the selection moves on or the
                // dialog closes.
                timeList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetHeadTeacherFixedAct(enVCGrade);
            }
            this.FixedActEdit.SetSelectedTimes(timeList);
            // Example: select A and edit it, then select B. A's edits are buffered and B's stored
            // times are loaded. Selecting A again shows the buffered edits.
            this.shownGrade = enVCGrade;
        }
    }

    /// <summary>
    /// Writes only buffered grades whose times differ from the stored ones. It then clears the
    /// buffer, so a second call writes nothing.
    /// </summary>
    private KeyText<bool> SaveData()
    {
        foreach (EnVCGrade enVCGrade in this.gradeGridBind.DataSource)
        {
            var ei = new EntityIdf(enVCGrade);
            if (this.GetFixedActsByGrade().ContainsKey(ei))
            {
                var timeList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetHeadTeacherFixedAct(enVCGrade);
                // Compares again per grade, even though the close check already found a
                // difference, so unchanged grades are not rewritten.
                if (!VcAbsRuleLogic.TimeListEquals(timeList, this.GetFixedActsByGrade()[ei], VC4WinFmApp.SolutionEngine.Solution))
                    VC4WinFmApp.SolutionEngine.RlnAndRuleMng.SetHeadTeacherFixedAct(enVCGrade, this.GetFixedActsByGrade()[ei]);
            }
        }
        this.SetFixedActsByGrade(new SortedDictionary<EntityIdf, IList<VcTime>>());

        return new KeyText<bool>(true);
    }

    private void TimeCellSetupFm_SquadManagerFixed_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Captures the visible grade first, so the change check below includes edits that are
        // still only in the panel.
        StoreCurrentGradeTimes(null, null);

        ExWinFm.ResetCloseReason(this);

        // The block is skipped only when DialogResult is Cancel and CloseReason is None, the
        // enum's lowest value.
        if (DialogResult != DialogResult.Cancel || e.CloseReason > CloseReason.None)
        {
            var modify = false;

            // Compares only buffered grades and stops at the first difference.
            foreach (EnVCGrade enVCGrade in this.gradeGridBind.DataSource)
            {
                var ei = new EntityIdf(enVCGrade);
                if (this.GetFixedActsByGrade().ContainsKey(ei))
                {
                    var timeList = VC4WinFmApp.SolutionEngine.RlnAndRuleMng.GetHeadTeacherFixedAct(enVCGrade);
                    if (!VcAbsRuleLogic.TimeListEquals(timeList, this.GetFixedActsByGrade()[ei], VC4WinFmApp.SolutionEngine.Solution))
                    {
                        modify = true;
                        break;
                    }
                }
            }
            if (modify)
            {
                // Same prompt rule as the double-lesson dialog: only a user close of a cancelled
                // dialog asks. An OK close saves directly.
                if (DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing)
                {
                    // Yes falls through to save. No returns without saving and the dialog still
                    // closes. Cancel sets e.Cancel and keeps it open.
                    DialogResult dialogResult = "时间设置有修改，是否保存?".ConfirmYesNoCancel();
                    if (dialogResult != DialogResult.Yes)
                    {
                        e.Cancel = dialogResult == DialogResult.Cancel;
                        return;
                    }
                }

                // Saving clears the buffer.
                var kv = SaveData();

                if (!kv.Key)
                {
                    ("自动保存设置失败: " + kv.Text).ShowErrInfo();
                    // A failed save keeps the dialog open with the buffer intact.
                    e.Cancel = true;
                }
            }
        }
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
    /// Puts the grade grid in the left split pane (170 px) and the time panel in the right one,
    /// with OK and Cancel in a bottom panel. Each button's DialogResult becomes the form's
    /// DialogResult when clicked, which FormClosing reads. The SelectionChanged, Load and
    /// FormClosing handlers are attached here.
    /// </summary>
    private void InitializeComponent()
    {
        CancelBtn = new System.Windows.Forms.Button();
        splitContainer2 = new System.Windows.Forms.SplitContainer();
        GradeGrid = new System.Windows.Forms.DataGridView();
        FixedActEdit = new AbsTimeEditPanel();
        OkBtn = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        splitContainer2.Panel1.SuspendLayout();
        splitContainer2.Panel2.SuspendLayout();
        splitContainer2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GradeGrid).BeginInit();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // CancelBtn
        // 
        CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelBtn.Location = new System.Drawing.Point(397, 19);
        CancelBtn.Name = "CancelBtn";
        CancelBtn.Size = new System.Drawing.Size(66, 23);
        CancelBtn.TabIndex = 5;
        CancelBtn.Text = "取消";
        CancelBtn.UseVisualStyleBackColor = true;
        // 
        // splitContainer2
        // 
        splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
        splitContainer2.Location = new System.Drawing.Point(0, 0);
        splitContainer2.Name = "splitContainer2";
        // 
        // splitContainer2.Panel1
        // 
        splitContainer2.Panel1.Controls.Add(GradeGrid);
        // 
        // splitContainer2.Panel2
        // 
        splitContainer2.Panel2.Controls.Add(FixedActEdit);
        splitContainer2.Size = new System.Drawing.Size(492, 316);
        splitContainer2.SplitterDistance = 170;
        splitContainer2.TabIndex = 36;
        // 
        // GradeGrid
        // 
        GradeGrid.AllowUserToAddRows = false;
        GradeGrid.AllowUserToDeleteRows = false;
        GradeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        GradeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        GradeGrid.Location = new System.Drawing.Point(0, 0);
        GradeGrid.Name = "GradeGrid";
        GradeGrid.ReadOnly = true;
        GradeGrid.RowTemplate.Height = 23;
        GradeGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        GradeGrid.Size = new System.Drawing.Size(170, 316);
        GradeGrid.TabIndex = 1;
        GradeGrid.SelectionChanged += new System.EventHandler(GradeGrid_SelectionChanged);
        // 
        // FixedActEdit
        // 
        FixedActEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        FixedActEdit.Dock = System.Windows.Forms.DockStyle.Fill;
        FixedActEdit.Location = new System.Drawing.Point(0, 0);
        FixedActEdit.Name = "FixedActEdit";
        FixedActEdit.SetReadOnly(false);
        FixedActEdit.Size = new System.Drawing.Size(318, 316);
        FixedActEdit.TabIndex = 1;
        // 
        // OkBtn
        // 
        OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        OkBtn.Location = new System.Drawing.Point(325, 19);
        OkBtn.Name = "OkBtn";
        OkBtn.Size = new System.Drawing.Size(66, 23);
        OkBtn.TabIndex = 4;
        OkBtn.Text = "确定";
        OkBtn.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        panel1.Controls.Add(CancelBtn);
        panel1.Controls.Add(OkBtn);
        panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        panel1.Location = new System.Drawing.Point(0, 316);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(492, 57);
        panel1.TabIndex = 35;
        // 
        // TimeCellSetupFm_SquadManagerFixed
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(492, 373);
        Controls.Add(splitContainer2);
        Controls.Add(panel1);
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(500, 400);
        Name = "TimeCellSetupFm_SquadManagerFixed";
        Text = "年级班级固定排课时间设置";
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(TimeCellSetupFm_SquadManagerFixed_FormClosing);
        Load += new System.EventHandler(TimeCellSetupFm_SquadManagerFixed_Load);
        splitContainer2.Panel1.ResumeLayout(false);
        splitContainer2.Panel2.ResumeLayout(false);
        splitContainer2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)GradeGrid).EndInit();
        panel1.ResumeLayout(false);
        ResumeLayout(false);

    }
}
