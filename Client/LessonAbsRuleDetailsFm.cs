using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX5.ScheduleMng;
using CalnoVia.MINEREX.UserControls.UI;

/// <summary>
/// Read-only view of one lesson's rule analysis: the lesson, its capacities and the time rules
/// that apply to it.
/// </summary>
class LessonAbsRuleDetailsFm : Form
{
    private IContainer components;
    private TextBox InfoTb;
    private AbsRuleEditPanel RulesEdit;
    private Panel panel1;
    protected Button CancelBtn;
    private DtLessonAbsRule rule;

    public LessonAbsRuleDetailsFm()
    {
        InitializeComponent();
        this.RulesEdit.SetColorConfig(VC4WinFmApp.ColorCfg);
        this.RulesEdit.SetViewConfig(VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg);
        this.RulesEdit.SetSolution(new VcSolution(VC4WinFmApp.SolutionEngine.Solution));
    }

    public void SetRule(DtLessonAbsRule value)
    {
        this.rule = value;
    }

    private void LessonAbsRuleDetailsFm_Load(object sender, EventArgs e)
    {
        ViewLesson viewLsn = ViewBuilder.GetLessonView(this.rule.Lesson);
        this.InfoTb.Text = "分析结果：" + this.rule.AnalysisResult.GetDescription()
            + "\r\n课时：" + viewLsn.GradeName + " " + viewLsn.SquadNames + " " + viewLsn.SubjectNames + " " + viewLsn.TeacherNames
            + "\r\n课时数：" + viewLsn.LessonActCount + "  单课时容量：" + this.rule.LsnActCapacity
            + "  连排时数：" + viewLsn.DblLessonActCount + "  连排课时容量：" + this.rule.DblLsnActCapacity;
        this.RulesEdit.SetVcTimeAbsRule(this.rule.Items);

        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.InfoTb = new TextBox();
        this.RulesEdit = new AbsRuleEditPanel();
        this.panel1 = new Panel();
        this.CancelBtn = new Button();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // InfoTb
        // 
        this.InfoTb.Dock = DockStyle.Top;
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new Size(492, 60);
        this.InfoTb.TabIndex = 0;
        // 
        // RulesEdit
        // 
        this.RulesEdit.BorderStyle = BorderStyle.Fixed3D;
        this.RulesEdit.Dock = DockStyle.Fill;
        this.RulesEdit.Name = "RulesEdit";
        this.RulesEdit.SetGridLock(true);
        this.RulesEdit.TabIndex = 1;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(492, 53);
        this.panel1.TabIndex = 2;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(414, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 0;
        this.CancelBtn.Text = "关闭";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // LessonAbsRuleDetailsFm
        // 
        this.CancelButton = this.CancelBtn;
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(492, 433);
        this.Controls.Add(this.RulesEdit);
        this.Controls.Add(this.InfoTb);
        this.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(500, 400);
        this.Name = "LessonAbsRuleDetailsFm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "课时规则详情";
        this.Load += new EventHandler(this.LessonAbsRuleDetailsFm_Load);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
