/*
 * A modal dialog that adds or edits a squad, which belongs to a grade and may have a managing
 * teacher. Call SetEditedSquad before showing it to edit an existing squad; leave it null to add
 * one. On Load, the grade and teacher lists are filled and the existing values are preselected.
 * Closing with OK runs SaveSquad, which checks the input, adds or modifies the squad and then sets
 * its manager; if the save fails, the close is cancelled. Save-and-new saves in the same way but
 * keeps the dialog open in add mode.
 */
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using TorsaRen.Extend.ControlEx;

internal class SquadEditFm : Form
{
    private IContainer components = null;
    private TextBox NameTb;
    private Label label1;
    private Panel panel1;
    protected Button SaveAndNewBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private Label label4;
    private ComboBox GradeCb;
    private TextBox textBox2;
    private TextBox SquadKindTb;
    private Label label5;
    private TextBox textBox4;
    private ComboBox cbTeacher;
    private Label label2;

    /// <summary>
    /// Null means add mode; a non-null value means edit mode, and its AutoId and Sequence are
    /// copied into the saved record.
    /// </summary>
    EnVCSquad SquadInfo;

    public SquadEditFm()
    {
        InitializeComponent();
    }

    public EnVCSquad GetEditedSquad()
    {
        return this.SquadInfo;
    }

    public void SetEditedSquad(EnVCSquad newSquad)
    {
        this.SquadInfo = newSquad;
    }

    /// <summary>
    /// Grades are loaded before the edit values are applied, because preselection searches the
    /// items just added.
    /// </summary>
    private void SquadEditFm_Load(object sender, EventArgs e)
    {
        this.GradeCb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        this.NameTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        this.SquadKindTb.KeyDown += ExControlTab.EnterKeyDownToNextTab;
        IList<EnVCGrade> gradelist = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.QueryGrade(null);
        // A blank entry with key 0 stands for "no grade"; SaveSquad rejects that key.
        this.GradeCb.Items.Add(new KeyText<long>(0, ""));
        foreach (EnVCGrade grade in gradelist)
        {
            this.GradeCb.Items.Add(new KeyText<long>(grade.AutoId, grade.Name));
        }

        bool isEdit = GetEditedSquad() != null;
        if (isEdit)
        {
            this.NameTb.Text = this.GetEditedSquad().Name;
            this.SquadKindTb.Text = this.GetEditedSquad().SquadKind;
            foreach (object o in this.GradeCb.Items)
            {
                // Items are matched by key rather than by instance, since each KeyText is newly
                // created.
                if ((o as KeyText<long>).Key == this.GetEditedSquad().GradeId)
                {
                    this.GradeCb.SelectedItem = o;
                    break;
                }
            }
        }

        var teacherlist = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.ListTeacher(Data.Common.TeacherType.InJob);
        // A blank teacher with AutoId 0 is placed first so the combo can show no manager.
        teacherlist.Insert(0, new EnVCTeacher() { AutoId = 0, Name = "" });
        this.cbTeacher.Items.Add(new KeyText<long>(0, ""));
        this.cbTeacher.DataSource = teacherlist;
        this.cbTeacher.ValueMember = "AutoId";
        this.cbTeacher.DisplayMember = "Name";
        if(isEdit)
        {
            var teacherlist2 = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager();
            // ListSquadManager pairs each squad (Key) with its teacher (Value); the pair is found
            // by squad AutoId, and its Value may be null when no manager is set.
            var techerourpile=teacherlist2.FirstOrDefault(item => item.Key.AutoId == GetEditedSquad().AutoId);
            if(techerourpile!=null && techerourpile.Value!=null)
            {
                foreach (object o in this.cbTeacher.Items)
                {
                    if ((o as EnVCTeacher).AutoId == techerourpile.Value.AutoId)
                    {
                        this.cbTeacher.SelectedItem = o;
                        break;
                    }
                }
            }
        }

        EnableControl();
        // In edit mode the save-and-new button is hidden, so only add mode can chain new entries.
        if (this.GetEditedSquad() != null)
        {
            this.SaveAndNewBtn.Visible = false;
        }
        new FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);


    }

    /// <summary>
    /// Builds a new record from the controls instead of changing SquadInfo. Example: if the blank
    /// grade is selected, Key is 0, so no grade is looked up and GradeName and GradeSequence stay
    /// null.
    /// </summary>
    private EnVCSquad GetSquadInfo()
    {
        EnVCSquad result = new EnVCSquad();
        // An AutoId of 0 makes SaveSquad add the squad rather than modify it.
        result.AutoId = this.GetEditedSquad() == null ? 0 : this.GetEditedSquad().AutoId;
        result.SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId;
        result.Name = this.NameTb.Text.Trim();
        result.SquadKind = this.SquadKindTb.Text.Trim();
        if (this.GradeCb.SelectedItem != null)
        {
            result.GradeId = (this.GradeCb.SelectedItem as KeyText<long>).Key;
        }
        EnVCGrade grade = result.GradeId == 0 ? null : VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.GetGrade(result.GradeId);
        result.GradeName = grade == null ? null : grade.Name;
        result.GradeSequence = grade == null ? null : grade.Sequence;
        result.Sequence = this.SquadInfo == null ? null : this.SquadInfo.Sequence;
        return result;
    }

    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        EnVCSquad squad = this.SaveSquad();
        if (squad != null)
        {
            // Clearing the edited squad switches to add mode, so the next save creates another
            // squad; the name stays selected to be typed over.
            this.SetEditedSquad(null);
            this.NameTb.SelectAll();
            this.NameTb.Focus();
        }
    }

    /// <summary>
    /// Returns the saved squad, or null after showing an error; callers treat null as failure.
    /// </summary>
    private EnVCSquad SaveSquad()
    {
        EnVCSquad squad = this.GetSquadInfo();
        // The duplicate-name check within the grade runs before the grade check.
        if (VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.IsExistSquad(squad))
        {
            ExUI.ShowErrInfo("在此年级中已有相同名称的班级");
            this.NameTb.SelectAll();
            this.NameTb.Focus();
            return null;
        }
        if (squad.GradeId == 0)
        {
            ExUI.ShowErrInfo("班级必须制定年级");
            return null;
        }
        if (squad.AutoId == 0)
        {

            var actionResult = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddSquad(squad);
            if (actionResult.Key != null)
            {
                // The squad returned by AddSquad replaces the local one, so its assigned id
                // reaches SetSquadManager.
                squad = actionResult.Key;
            }
            else
            {
                ExUI.ShowErrInfo("添加班级时发生错误：" + actionResult.Text);
                return null;
            }
        }
        else
        {
            var actionResult = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ModifySquad(squad);
            if (!actionResult.Key)
            {
                
                ExUI.ShowErrInfo("修改班级时发生错误：" + actionResult.Text);
                return null;

            }
        }

        // The blank teacher also passes this test, so its AutoId 0 is sent as the manager.
        if (this.cbTeacher.SelectedItem is EnVCTeacher)
        {
            var teacherMp = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
            teacherMp.Add(new KeyValue<EnVCSquad, EnVCTeacher>(squad, this.cbTeacher.SelectedItem as EnVCTeacher));
            var returnResult = VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(teacherMp);
            // A manager failure only shows an error; the squad is still returned, so the dialog
            // closes.
            if (!returnResult.Key)
                ExUI.ShowErrInfo("修改班主任时发生错误：" + returnResult.Text);

        }

        return squad;
    }

    private void SquadEditFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.DialogResult == DialogResult.OK)
        {
            // OkBtn's DialogResult closes the form; a failed save cancels that close so the user
            // can correct the input.
            e.Cancel = SaveSquad() == null;
        }
    }

    private void GradeCb_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.EnableControl();
    }

    private void EnableControl()
    {
        // OK and save-and-new are enabled only while the trimmed name is non-empty; this runs on
        // name text changes and on grade selection changes.
        this.OkBtn.Enabled = !string.IsNullOrEmpty(NameTb.Text.Trim());
        this.SaveAndNewBtn.Enabled = this.OkBtn.Enabled;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.NameTb = new TextBox();
        this.label1 = new Label();
        this.panel1 = new Panel();
        this.SaveAndNewBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.label4 = new Label();
        this.GradeCb = new ComboBox();
        this.textBox2 = new TextBox();
        this.SquadKindTb = new TextBox();
        this.label5 = new Label();
        this.textBox4 = new TextBox();
        this.cbTeacher = new ComboBox();
        this.label2 = new Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // NameTb
        // 
        this.NameTb.Location = new Point(88, 55);
        this.NameTb.Name = "NameTb";
        this.NameTb.Size = new Size(209, 21);
        this.NameTb.TabIndex = 1;
        this.NameTb.TextChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new Point(17, 58);
        this.label1.Name = "label1";
        this.label1.Size = new Size(65, 12);
        this.label1.TabIndex = 13;
        this.label1.Text = "label1";
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 178);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(550, 76);
        this.panel1.TabIndex = 24;
        // 
        // SaveAndNewBtn
        // 
        this.SaveAndNewBtn.Location = new Point(30, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new Size(92, 34);
        this.SaveAndNewBtn.TabIndex = 4;
        this.SaveAndNewBtn.Text = "SaveAndNewBtn";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(274, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(86, 34);
        this.CancelBtn.TabIndex = 6;
        this.CancelBtn.Text = "CancelBtn";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(178, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(90, 34);
        this.OkBtn.TabIndex = 5;
        this.OkBtn.Text = "OkBtn";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new Point(17, 23);
        this.label4.Name = "label4";
        this.label4.Size = new Size(65, 12);
        this.label4.TabIndex = 27;
        this.label4.Text = "label4";
        // 
        // GradeCb
        // 
        this.GradeCb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        this.GradeCb.AutoCompleteSource = AutoCompleteSource.ListItems;
        this.GradeCb.BackColor = Color.White;
        this.GradeCb.FormattingEnabled = true;
        this.GradeCb.Location = new Point(88, 20);
        this.GradeCb.Name = "GradeCb";
        this.GradeCb.Size = new Size(209, 20);
        this.GradeCb.TabIndex = 0;
        this.GradeCb.SelectedIndexChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        // 
        // textBox2
        // 
        this.textBox2.BackColor = Color.White;
        this.textBox2.BorderStyle = BorderStyle.None;
        this.textBox2.Font = new Font(Control.DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox2.ForeColor = Color.Red;
        this.textBox2.Location = new Point(303, 98);
        this.textBox2.Name = "textBox2";
        this.textBox2.ReadOnly = true;
        this.textBox2.Size = new Size(233, 16);
        this.textBox2.TabIndex = 32;
        this.textBox2.TabStop = false;
        this.textBox2.Text = "textBox2";
        // 
        // SquadKindTb
        // 
        this.SquadKindTb.Location = new Point(88, 94);
        this.SquadKindTb.Name = "SquadKindTb";
        this.SquadKindTb.Size = new Size(208, 21);
        this.SquadKindTb.TabIndex = 30;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new Point(18, 98);
        this.label5.Name = "label5";
        this.label5.Size = new Size(65, 12);
        this.label5.TabIndex = 31;
        this.label5.Text = "label5";
        // 
        // textBox4
        // 
        this.textBox4.BackColor = Color.White;
        this.textBox4.BorderStyle = BorderStyle.None;
        this.textBox4.Font = new Font(Control.DefaultFont.FontFamily, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox4.ForeColor = Color.Red;
        this.textBox4.Location = new Point(303, 20);
        this.textBox4.Multiline = true;
        this.textBox4.Name = "textBox4";
        this.textBox4.ReadOnly = true;
        this.textBox4.Size = new Size(271, 15);
        this.textBox4.TabIndex = 33;
        this.textBox4.TabStop = false;
        this.textBox4.Text = "textBox4";
        // 
        // cbTeacher
        // 
        this.cbTeacher.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        this.cbTeacher.AutoCompleteSource = AutoCompleteSource.ListItems;
        this.cbTeacher.BackColor = Color.White;
        this.cbTeacher.FormattingEnabled = true;
        this.cbTeacher.Location = new Point(88, 138);
        this.cbTeacher.Name = "cbTeacher";
        this.cbTeacher.Size = new Size(209, 20);
        this.cbTeacher.TabIndex = 34;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new Point(18, 140);
        this.label2.Name = "label2";
        this.label2.Size = new Size(53, 12);
        this.label2.TabIndex = 35;
        this.label2.Text = "label2";
        // 
        // SquadEditFm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.ClientSize = new Size(550, 254);
        this.Controls.Add(this.cbTeacher);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.textBox4);
        this.Controls.Add(this.textBox2);
        this.Controls.Add(this.SquadKindTb);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.GradeCb);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.NameTb);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SquadEditFm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "SquadEditFm";
        this.FormClosing += new FormClosingEventHandler(this.SquadEditFm_FormClosing);
        this.Load += new EventHandler(this.SquadEditFm_Load);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
