/*
 * A Windows Forms dialog that creates a grade, or edits one and carries a name change over to that
 * grade's squads. The caller sets the held grade before showing the dialog. Load copies its name
 * and sequence into the text boxes, and BuildGrade turns the trimmed box text into a new record.
 * SaveGrade is the one save path, used by the Save-and-New button and by FormClosing when the
 * result is OK. It checks for a duplicate, adds or modifies through GradeAndSquadMng, and raises
 * GradeAdded or GradeSaved; a null return leaves the entered text in place.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Dialog that adds or edits one grade; the caller passes an existing grade through SetGrade, or
/// null for a new one.
/// </summary>
internal class GradeEditFm : Form
{
    private IContainer components;
    private Label label2;
    private TextBox NameTb;
    private Label label1;
    private Panel panel1;
    protected Button SaveAndNewBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private TextBox SequenceTb;
    private TextBox InfoTb;
    private TextBox textBox5;
    /// <summary>
    /// Null while adding; otherwise the grade being edited, whose AutoId decides between add and
    /// modify.
    /// </summary>
    private EnVCGrade grade;

    /// <summary>
    /// Raised only after a successful add, carrying the record AddGrade returned rather than the
    /// one built from the boxes.
    /// </summary>
    public event EventHandler<EventArgs<EnVCGrade>> GradeAdded;
    /// <summary>
    /// Raised only after a successful modify and the squad renames, carrying the record built from
    /// the boxes.
    /// </summary>
    public event EventHandler<EventArgs<EnVCGrade>> GradeSaved;

    public GradeEditFm()
    {
        InitializeComponent();
    }

    public EnVCGrade GetGrade()
    {
        return this.grade;
    }

    public void SetGrade(EnVCGrade value)
    {
        this.grade = value;
    }

    private void GradeEditFm_Load(object sender, EventArgs e)
    {
        this.NameTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        this.SequenceTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        // For a new grade the boxes stay empty, so the UpdateButtons call below starts with both
        // save buttons disabled.
        if (this.GetGrade() != null)
        {
            this.NameTb.Text = this.GetGrade().Name;
            this.SequenceTb.Text = this.GetGrade().Sequence;
        }
        this.UpdateButtons();
        // Attached after the fields are filled.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    private EnVCGrade BuildGrade()
    {
        EnVCGrade result;
        EnVCGrade enVCGrade = new EnVCGrade();
        // AutoId 0 marks a new grade; SaveGrade adds it, and any other id is treated as a modify
        // of that row.
        enVCGrade.AutoId = (this.GetGrade() == null) ? 0L : this.GetGrade().AutoId;
        // SolutionId always comes from the current solution, not from the held grade.
        enVCGrade.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
        enVCGrade.Name = this.NameTb.Text.Trim();
        // Sequence is kept as trimmed text and is not parsed, so any text is accepted here.
        enVCGrade.Sequence = this.SequenceTb.Text.Trim();
        result = enVCGrade;
        return result;
    }

    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        // A null result means the save was refused or failed, so the text is left for the user to
        // correct.
        EnVCGrade enVCGrade = this.SaveGrade();
        if (enVCGrade != null)
        {
            // Clearing the held grade makes the next save take the add path instead of modifying
            // the grade just saved.
            this.SetGrade(null);
            // Clearing the name raises TextChanged, which runs UpdateButtons and disables both
            // buttons until a new name is typed.
            this.NameTb.Text = null;
            this.SequenceTb.Text = null;
            this.NameTb.Focus();
        }
    }

    private EnVCGrade SaveGrade()
    {

        EnVCGrade enVCGrade = this.BuildGrade();
        EnVCGrade result;
        // The duplicate check runs before both add and modify, so renaming a grade to the name of
        // another grade in the same school is refused as well.
        if (VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.IsExistGrade(enVCGrade))
        {
            ExUI.ShowErrInfo("同一学校名下不能创建相同的年级");
            this.NameTb.SelectAll();
            this.NameTb.Focus();
            result = null;
        }
        else if (enVCGrade.AutoId == 0L)
        {
            KeyText<EnVCGrade> editResult = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddGrade(enVCGrade);
            // AddGrade reports failure with a null Key and gives the reason in Text.
            bool flag = editResult.Key == null;
            if (flag)
            {
                ExUI.ShowErrInfo("新增年级失败：" + editResult.Text);
            }
            else if (this.GradeAdded != null)
            {
                this.GradeAdded(this, new EventArgs<EnVCGrade>(editResult.Key));
            }
            // On failure this is null, which makes FormClosing keep the dialog open.
            result = editResult.Key;
        }
        else
        {
            // The grade may have been deleted since the dialog opened, so the old record is looked
            // up again by id rather than taken from the grade passed in.
            EnVCGrade gradeOld = TelriRio2.FirstOrDefault<EnVCGrade>(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade(),(EnVCGrade x) =>{ return x.AutoId == enVCGrade.AutoId; });
            bool flag3 = gradeOld == null;
            if (flag3)
            {
                ExUI.ShowErrInfo("修改的目标年级已经不存在，修改失败，请重新修改");
                result = null;
            }
            else
            {
                KeyText<bool> editResult2 = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifyGrade(enVCGrade);
                // ModifyGrade reports failure with a false Key and gives the reason in Text.
                if (!editResult2.Key)
                {
                    ExUI.ShowErrInfo("修改年级失败：" + editResult2.Text);
                    result = null;
                }
                else
                {
                    // gradeOld is read before renaming the classes because its Name is the prefix
                    // to strip; enVCGrade already holds the new name.
                    IEnumerable<EnVCSquad> list = TelriRio2.Where<EnVCSquad>(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad(),(EnVCSquad x) =>{ return x.GradeId == gradeOld.AutoId; });

                    foreach (EnVCSquad enVCSquad in list)
                    {
                        bool isUpdate = false;
                        // Null or empty names are skipped, and squads whose name lacks the old
                        // grade name as a prefix keep it.
                        bool flag8 = !string.IsNullOrEmpty(enVCSquad.Name) && enVCSquad.Name.StartsWith(gradeOld.Name);
                        if (flag8)
                        {
                            // Only the leading old-name prefix is replaced, so a class "Grade1
                            // Class2" under grade "Grade1" renamed to "G1" becomes "G1 Class2".
                            // The match is a plain culture-sensitive StartsWith and is not
                            // reversed if ModifySquad fails.
                            enVCSquad.Name = enVCGrade.Name + enVCSquad.Name.Substring(gradeOld.Name.Length);
                            isUpdate = true;
                        }
                        // ShortName follows the same rule, also matched against the old grade's
                        // full Name.
                        bool flag9 = !string.IsNullOrEmpty(enVCSquad.ShortName) && enVCSquad.ShortName.StartsWith(gradeOld.Name);
                        if (flag9)
                        {
                            enVCSquad.ShortName = enVCGrade.Name + enVCSquad.ShortName.Substring(gradeOld.Name.Length);
                            isUpdate = true;
                        }
                        bool flag10 = isUpdate;
                        // Only squads with a changed Name or ShortName are written back.
                        if (flag10)
                        {
                            VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifySquad(enVCSquad);
                        }
                    }
                    // The grade counts as saved once ModifyGrade succeeds, whatever the squad
                    // writes do.
                    result = enVCGrade;
                    if (this.GradeSaved != null)
                    {
                        this.GradeSaved(this, new EventArgs<EnVCGrade>(enVCGrade));
                    }
                }
            }
        }
        return result;
    }

    private void GradeEditFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancel sets DialogResult.Cancel, so closing that way, or by any other means, saves
        // nothing.
        bool flag = this.DialogResult == DialogResult.OK;
        if (flag)
        {
            // OK always closes through here, so keeping the dialog open when saving fails or is
            // refused stops a failed edit from returning OK to the caller.
            e.Cancel = (this.SaveGrade() == null);
        }
    }

    private void NameTb_TextChanged(object sender, EventArgs e)
    {
        this.UpdateButtons();
    }

    /// <summary>
    /// Called on Load and on every name change, so the buttons track the current text.
    /// </summary>
    private void UpdateButtons()
    {
        // A name that is only spaces counts as empty, which matches the Trim in BuildGrade.
        this.OkBtn.Enabled = !string.IsNullOrEmpty(this.NameTb.Text.Trim());
        this.SaveAndNewBtn.Enabled = this.OkBtn.Enabled;
    }

    protected override void Dispose(bool disposing)
    {
        bool flag = disposing && this.components != null;
        if (flag)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// OkBtn carries DialogResult.OK, which drives the save in FormClosing, and the Load,
    /// FormClosing, TextChanged and Save-and-New Click handlers are attached here.
    /// </summary>
    private void InitializeComponent()
    {
        this.label2 = new Label();
        this.NameTb = new TextBox();
        this.label1 = new Label();
        this.panel1 = new Panel();
        this.SaveAndNewBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.SequenceTb = new TextBox();
        this.InfoTb = new TextBox();
        this.textBox5 = new TextBox();
        this.panel1.SuspendLayout();
        base.SuspendLayout();
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(94, 101);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(53, 12);
        this.label2.TabIndex = 17;
        this.label2.Text = "排序号：";
        this.NameTb.Location = new System.Drawing.Point(153, 58);
        this.NameTb.Name = "NameTb";
        this.NameTb.Size = new System.Drawing.Size(239, 21);
        this.NameTb.TabIndex = 0;
        this.NameTb.TextChanged += this.NameTb_TextChanged;
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(58, 61);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(89, 12);
        this.label1.TabIndex = 15;
        this.label1.Text = "年级（级制名）：";
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 279);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(430, 53);
        this.panel1.TabIndex = 19;
        this.SaveAndNewBtn.Location = new System.Drawing.Point(30, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new System.Drawing.Size(75, 23);
        this.SaveAndNewBtn.TabIndex = 2;
        this.SaveAndNewBtn.Text = "保存重建(&S)";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += SaveAndNewBtn_Click;
        this.CancelBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(352, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消(&E)";
        this.CancelBtn.UseVisualStyleBackColor = true;
        this.OkBtn.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(280, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定(&O)";
        this.OkBtn.UseVisualStyleBackColor = true;
        this.SequenceTb.Location = new System.Drawing.Point(153, 98);
        this.SequenceTb.Name = "SequenceTb";
        this.SequenceTb.Size = new System.Drawing.Size(168, 21);
        this.SequenceTb.TabIndex = 1;
        this.InfoTb.BackColor = System.Drawing.SystemColors.Control;
        this.InfoTb.BorderStyle = BorderStyle.None;
        this.InfoTb.Font = new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        this.InfoTb.ForeColor = System.Drawing.Color.Blue;
        this.InfoTb.Location = new System.Drawing.Point(12, 156);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new System.Drawing.Size(406, 91);
        this.InfoTb.TabIndex = 0;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "当前年级的依赖班级都将随之更新；\r\n新年级如果班级名称为空时，将会有缺省的班级名称，\r\n如：“一年级第一班”。";
        this.textBox5.BackColor = System.Drawing.SystemColors.Control;
        this.textBox5.BorderStyle = BorderStyle.None;
        this.textBox5.Font = new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
        this.textBox5.ForeColor = System.Drawing.Color.Blue;
        this.textBox5.Location = new System.Drawing.Point(327, 100);
        this.textBox5.Name = "textBox5";
        this.textBox5.ReadOnly = true;
        this.textBox5.Size = new System.Drawing.Size(35, 16);
        this.textBox5.TabIndex = 20;
        this.textBox5.TabStop = false;
        this.textBox5.Text = "(正)";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(430, 332);
        base.Controls.Add(this.textBox5);
        base.Controls.Add(this.InfoTb);
        base.Controls.Add(this.SequenceTb);
        base.Controls.Add(this.panel1);
        base.Controls.Add(this.label2);
        base.Controls.Add(this.NameTb);
        base.Controls.Add(this.label1);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "GradeEditFm";
        this.Text = "编辑年级";
        base.FormClosing += GradeEditFm_FormClosing;
        base.Load += GradeEditFm_Load;
        this.panel1.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
