/*
 * Creates or edits one squad record through GradeAndSquadMng. On load it fills the grade list and,
 * when a squad was set with SetEditingSquad beforehand, copies that squad's fields into the
 * controls. Saving runs through SaveSquadData, from the save-and-new button or from FormClosing
 * when the dialog closes with OK. SaveSquadData builds an entity with GetFormData, rejects
 * duplicates, then adds when AutoId is 0 and modifies otherwise. Handlers registered through the
 * Add/Remove methods hear of each successful add or modify.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class SquadEditForm : Form
{
    /// <summary>
    /// Raised after AddSquad succeeds, carrying the stored squad, with a null sender.
    /// </summary>
    private EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> newSquadAdded;
    /// <summary>
    /// Raised after ModifySquad succeeds, carrying the entity built from the form, with a null
    /// sender.
    /// </summary>
    private EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> squadModified;
    /// <summary>
    /// Counts prompts about a missing grade. Once it reaches 2 the prompt is skipped, so a third
    /// save without a grade goes through without asking. It also rises when the user declines.
    /// </summary>
    int addWrongCount = 0;
    private IContainer components;
    private Label label3;
    private TextBox NameTb;
    private Label label1;
    private TextBox ShortNameTb;
    private Panel panel1;
    protected Button SaveAndNewBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private TextBox SequenceTb;
    private Label label2;
    private Label label4;
    private ComboBox GradeCb;
    private TextBox InfoTb;
    private TextBox textBox5;
    private TextBox textBox1;
    private TextBox textBox2;
    private TextBox SquadKindTb;
    private Label label5;
    private TextBox textBox4;
    /// <summary>
    /// Squad being edited, or null for a new one. It decides whether GetFormData yields AutoId 0
    /// (add) or the existing id (modify).
    /// </summary>
    private EnVCSquad editingSquad;

    public SquadEditForm()
    {
        InitializeComponent();
    }

    public EnVCSquad GetEditingSquad()
    {
        return editingSquad;
    }

    public void SetEditingSquad(EnVCSquad squad)
    {
        editingSquad = squad;
    }

    public void AddSquadAddedHandler(EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> handler)
    {
        newSquadAdded += handler;
    }

    public void RemoveSquadAddedHandler(EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> handler)
    {
        newSquadAdded -= handler;
    }

    public void AddSquadModifiedHandler(EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> handler)
    {
        squadModified += handler;
    }

    public void RemoveSquadModifiedHandler(EventHandler<TorsaRen.Extend.EventArgs<EnVCSquad>> handler)
    {
        squadModified -= handler;
    }

    private void SquadEditFm_Load(object sender, System.EventArgs e)
    {
        GradeCb.KeyDown += new KeyEventHandler(ExControlTab.EnterKeyDownToNextTab);
        NameTb.KeyDown += new KeyEventHandler(ExControlTab.EnterKeyDownToNextTab);
        ShortNameTb.KeyDown += new KeyEventHandler(ExControlTab.EnterKeyDownToNextTab);
        SequenceTb.KeyDown += new KeyEventHandler(ExControlTab.EnterKeyDownToNextTab);
        SquadKindTb.KeyDown += new KeyEventHandler(ExControlTab.EnterKeyDownToNextTab);
        IList<EnVCGrade> grades = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QueryGrade(null);
        // This blank entry, with key 0, stands for no grade. GetFormData and SaveSquadData treat
        // GradeId 0 that way.
        GradeCb.Items.Add(new KeyText<long>(0, ""));
        foreach (var grade in grades)
            GradeCb.Items.Add(new KeyText<long>(grade.AutoId, grade.Name));
        if (GetEditingSquad() != null)
        {
            NameTb.Text = GetEditingSquad().Name;
            SequenceTb.Text = GetEditingSquad().Sequence;
            ShortNameTb.Text = GetEditingSquad().ShortName;
            SquadKindTb.Text = GetEditingSquad().SquadKind;
            // Selects the entry whose key equals the squad's GradeId. If none matches, the combo
            // keeps no selection and GradeId stays 0 on save.
            foreach (KeyText<long> item in GradeCb.Items)
                if (item.Key == GetEditingSquad().GradeId)
                {
                    GradeCb.SelectedItem = item;
                    break;
                }
        }
        // Sets the initial button state, so an empty name leaves both save buttons disabled.
        OkBtn_SaveAndNewBtn_CanSaveUpdate();

        //添加内存加载功能
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }

    EnVCSquad GetFormData()
    {
        var enSquad = new EnVCSquad
        {
            AutoId = GetEditingSquad() == null ? 0 : GetEditingSquad().AutoId,
            SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
            Name = NameTb.Text.Trim(),
            ShortName = ShortNameTb.Text.Trim(),
            Sequence = SequenceTb.Text.Trim(),
            SquadKind = SquadKindTb.Text.Trim()
        };
        if (GradeCb.SelectedItem != null)
            enSquad.GradeId = (GradeCb.SelectedItem as KeyText<long>).Key;
        // GradeId 0 skips the lookup and leaves GradeName and GradeSequence null.
        var grade = enSquad.GradeId == 0 ? null :
            VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetGrade(enSquad.GradeId);
        enSquad.GradeName = grade == null ? null : grade.Name;
        enSquad.GradeSequence = grade == null ? null : grade.Sequence;
        return enSquad;
    }

    private void SaveAndNewBtn_Click(object sender, System.EventArgs e)
    {
        EnVCSquad enSquad = SaveSquadData();
        if (enSquad != null)
        {
            // Clearing the edited squad makes the next save an add, not another modify of the
            // record just saved. Only the sequence is emptied, and the other fields keep their
            // values.
            SetEditingSquad(null);
            SequenceTb.Text = null;
            NameTb.SelectAll();
            NameTb.Focus();
        }
    }

    EnVCSquad SaveSquadData()
    {
        EnVCSquad enSquad = GetFormData();

        if (VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.IsExistSquad(enSquad))
        {
            ExUI.ShowErrInfo("当前班级已经存在");
            NameTb.SelectAll();
            NameTb.Focus();
            return null;
        }
        //班级没有年级    是否保存
        if ((enSquad.GradeId == 0) && addWrongCount < 2)
        {
            addWrongCount++;
            if (!VC4WinFmApp.Confirm("年级为空，是否保存？" + VC4WinFmApp.ProgrameConfirmStr))
            {
                return null;
            }
        }

        // AutoId 0 means a new squad. AddSquad returns the stored entity in Key, or null with the
        // reason in Text.
        if (enSquad.AutoId == 0)
        {
            KeyText<EnVCSquad> kt = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddSquad(enSquad);
            if (kt.Key != null)
            {
                if (newSquadAdded != null)
                    newSquadAdded(null, new
                        TorsaRen.Extend.EventArgs<EnVCSquad>(kt.Key));
                return kt.Key;
            }
            else
            {
                ExUI.ShowErrInfo("班级保存失败：" + kt.Text);
                return null;
            }
        }
        else
        {
            // ModifySquad reports success in its boolean Key and gives a failure reason in Text.
            var kv = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifySquad(enSquad);
            if (kv.Key)
            {
                if (squadModified != null)
                    squadModified(null, new
                        TorsaRen.Extend.EventArgs<EnVCSquad>(enSquad));
                return enSquad;
            }
            else
            {
                ExUI.ShowErrInfo("班级修改失败：" + kv.Text);
                return null;
            }
        }
    }

    private void SquadEditFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // OkBtn carries DialogResult.OK, so clicking it closes the dialog and arrives here. A
        // failed save returns null, which cancels the close and keeps the input for correction.
        // Closing through CancelBtn skips saving.
        if (DialogResult == DialogResult.OK)
            e.Cancel = SaveSquadData() == null;
    }

    private void GradeCb_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        OkBtn_SaveAndNewBtn_CanSaveUpdate();
    }

    private void OkBtn_SaveAndNewBtn_CanSaveUpdate()
    {
        // Both buttons depend only on a non-blank trimmed name. InitializeComponent wires
        // NameTb.TextChanged to GradeCb_SelectedIndexChanged, which calls this, so the state is
        // updated on each keystroke.
        OkBtn.Enabled = !string.IsNullOrEmpty(NameTb.Text.Trim());
        SaveAndNewBtn.Enabled = OkBtn.Enabled;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.label3 = new Label();
        this.NameTb = new TextBox();
        this.label1 = new Label();
        this.ShortNameTb = new TextBox();
        this.panel1 = new Panel();
        this.SaveAndNewBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.SequenceTb = new TextBox();
        this.label2 = new Label();
        this.label4 = new Label();
        this.GradeCb = new ComboBox();
        this.InfoTb = new TextBox();
        this.textBox5 = new TextBox();
        this.textBox1 = new TextBox();
        this.textBox2 = new TextBox();
        this.SquadKindTb = new TextBox();
        this.label5 = new Label();
        this.textBox4 = new TextBox();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new Point(103, 137);
        this.label3.Name = "label3";
        this.label3.Size = new Size(53, 12);
        this.label3.TabIndex = 17;
        this.label3.Text = "排序号：";
        // 
        // NameTb
        // 
        this.NameTb.Location = new Point(162, 62);
        this.NameTb.Name = "NameTb";
        this.NameTb.Size = new Size(209, 21);
        this.NameTb.TabIndex = 1;
        this.NameTb.TextChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(91, 65);
        this.label1.Name = "label1";
        this.label1.Size = new Size(65, 12);
        this.label1.TabIndex = 13;
        this.label1.Text = "班级名称：";
        // 
        // ShortNameTb
        // 
        this.ShortNameTb.Location = new Point(162, 98);
        this.ShortNameTb.Name = "ShortNameTb";
        this.ShortNameTb.Size = new Size(168, 21);
        this.ShortNameTb.TabIndex = 2;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 317);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(632, 53);
        this.panel1.TabIndex = 24;
        // 
        // SaveAndNewBtn
        // 
        this.SaveAndNewBtn.Location = new Point(30, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new Size(75, 23);
        this.SaveAndNewBtn.TabIndex = 4;
        this.SaveAndNewBtn.Text = "保存并新增";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(554, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 6;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(482, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 5;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // SequenceTb
        // 
        this.SequenceTb.Location = new Point(162, 134);
        this.SequenceTb.Name = "SequenceTb";
        this.SequenceTb.Size = new Size(168, 21);
        this.SequenceTb.TabIndex = 3;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(115, 101);
        this.label2.Name = "label2";
        this.label2.Size = new Size(41, 12);
        this.label2.TabIndex = 25;
        this.label2.Text = "简称：";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(91, 30);
        this.label4.Name = "label4";
        this.label4.Size = new Size(65, 12);
        this.label4.TabIndex = 27;
        this.label4.Text = "所属年级：";
        // 
        // GradeCb
        // 
        this.GradeCb.DropDownStyle = ComboBoxStyle.DropDownList;
        this.GradeCb.FormattingEnabled = true;
        this.GradeCb.Location = new Point(162, 27);
        this.GradeCb.Name = "GradeCb";
        this.GradeCb.Size = new Size(209, 20);
        this.GradeCb.TabIndex = 0;
        this.GradeCb.SelectedIndexChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = SystemColors.Control;
        this.InfoTb.BorderStyle = BorderStyle.None;
        this.InfoTb.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.InfoTb.ForeColor = Color.Blue;
        this.InfoTb.Location = new Point(105, 216);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new Size(355, 91);
        this.InfoTb.TabIndex = 0;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "提示：班级名称为必填项";
        // 
        // textBox5
        // 
        this.textBox5.BackColor = SystemColors.Control;
        this.textBox5.BorderStyle = BorderStyle.None;
        this.textBox5.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox5.ForeColor = Color.Blue;
        this.textBox5.Location = new Point(336, 136);
        this.textBox5.Name = "textBox5";
        this.textBox5.ReadOnly = true;
        this.textBox5.Size = new Size(35, 16);
        this.textBox5.TabIndex = 28;
        this.textBox5.TabStop = false;
        this.textBox5.Text = "选填";
        // 
        // textBox1
        // 
        this.textBox1.BackColor = SystemColors.Control;
        this.textBox1.BorderStyle = BorderStyle.None;
        this.textBox1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox1.ForeColor = Color.Blue;
        this.textBox1.Location = new Point(336, 99);
        this.textBox1.Name = "textBox1";
        this.textBox1.ReadOnly = true;
        this.textBox1.Size = new Size(35, 16);
        this.textBox1.TabIndex = 29;
        this.textBox1.TabStop = false;
        this.textBox1.Text = "选填";
        // 
        // textBox2
        // 
        this.textBox2.BackColor = SystemColors.Control;
        this.textBox2.BorderStyle = BorderStyle.None;
        this.textBox2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox2.ForeColor = Color.Blue;
        this.textBox2.Location = new Point(336, 172);
        this.textBox2.Name = "textBox2";
        this.textBox2.ReadOnly = true;
        this.textBox2.Size = new Size(233, 16);
        this.textBox2.TabIndex = 32;
        this.textBox2.TabStop = false;
        this.textBox2.Text = "选填";
        // 
        // SquadKindTb
        // 
        this.SquadKindTb.Location = new Point(162, 170);
        this.SquadKindTb.Name = "SquadKindTb";
        this.SquadKindTb.Size = new Size(168, 21);
        this.SquadKindTb.TabIndex = 30;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(91, 173);
        this.label5.Name = "label5";
        this.label5.Size = new Size(65, 12);
        this.label5.TabIndex = 31;
        this.label5.Text = "班级类型：";
        // 
        // textBox4
        // 
        this.textBox4.BackColor = SystemColors.Control;
        this.textBox4.BorderStyle = BorderStyle.None;
        this.textBox4.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.textBox4.ForeColor = Color.Red;
        this.textBox4.Location = new Point(377, 22);
        this.textBox4.Multiline = true;
        this.textBox4.Name = "textBox4";
        this.textBox4.ReadOnly = true;
        this.textBox4.Size = new Size(227, 31);
        this.textBox4.TabIndex = 33;
        this.textBox4.TabStop = false;
        this.textBox4.Text = "请先选择年级";
        // 
        // SquadEditForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(632, 370);
        this.Controls.Add(this.textBox4);
        this.Controls.Add(this.textBox2);
        this.Controls.Add(this.SquadKindTb);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.textBox1);
        this.Controls.Add(this.textBox5);
        this.Controls.Add(this.InfoTb);
        this.Controls.Add(this.GradeCb);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.SequenceTb);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.ShortNameTb);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.NameTb);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SquadEditFm";
        this.Text = "班级编辑";
        this.FormClosing += new FormClosingEventHandler(this.SquadEditFm_FormClosing);
        this.Load += new EventHandler(this.SquadEditFm_Load);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
