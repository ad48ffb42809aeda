/*
 * A modal editor for one grade-lesson record. It either starts a new record, defaulting to the
 * grade passed in, or edits a clone of an existing one. It binds the grade list, the subject, two
 * lesson counts and a balance-group text to controls, and copies the control values back before
 * persisting. Saving runs in Save2, reached from the save-and-new button or from FormClosing when
 * the dialog result is OK, and a failed save keeps the form open. New records are
 * duplicate-checked and added, existing ones modified, and the caller is told through LessonSaved
 * or LessonModified.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using TorsaRen.Extend;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class GradeLessonEditFm : Form
{
    public GradeLessonEditFm() { InitializeComponent(); }

    /// <summary>
    /// Supplied by the caller through OldLesson. The form only reads it; all edits go to
    /// GradeLesson, which is built from its Clone().
    /// </summary>
    EnVCGradeLesson editItemTemp;
    EnVCGrade grade;
    EnVCGradeLesson gradeLesson;

    public EnVCGradeLesson OldLesson { get => editItemTemp; set => editItemTemp = value; }
    public EnVCGrade Grade { get => grade; set => grade = value; }
    EnVCGradeLesson GradeLesson { get => gradeLesson; set => gradeLesson = value; }
    /// <summary>
    /// LoadGradeCb must run before LoadData, because LoadData looks the record's grade up in
    /// GradeCb.DataSource. Editing an existing record locks both grade controls, so only a new
    /// record's grade can change.
    /// </summary>
    private void GradeLessonEditForm_Load(object sender, EventArgs e)
    {
        LoadGradeCb();
        if (OldLesson == null)
        {
            GradeLesson = new EnVCGradeLesson()
            {
                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                LessonActCount=4
            };
            if (Grade != null)
                GradeLesson.GradeId = Grade.AutoId;
        }
        else
        {
            GradeLesson = OldLesson.Clone();
            GradeCb.Enabled = false;
            GradeSltBtn.Enabled = false;
        }

        LoadData();
        CtlState();

        new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }
    void LoadGradeCb()
    {
        var list = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
        // Sorted by Sequence and kept as a List, because LoadData and GradeSltBtn_Click cast
        // DataSource back to IList<EnVCGrade>.
        list = list.OrderBy(p => p.Sequence).ToList();
        GradeCb.DataSource = list;
    }
    void LoadData()
    {
        new ViewGradeLsnAtLsnMng(GradeLesson);

        // If no grade matches GradeId, for example 0 on a new record opened without Grade, the
        // combo's selection is left as it is.
        var selectedGrade = (GradeCb.DataSource as IList<EnVCGrade>).FirstOrDefault(p => p.AutoId == GradeLesson.GradeId);

        if (selectedGrade != null)
            GradeCb.SelectedItem = selectedGrade;
        var subject = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(GradeLesson.SubjectId);
        // The subject object lives in Tag. Save and CtlState read Tag, not the read-only display
        // text.
        SubjectTb.Tag = subject;
        SubjectTb.Text = subject?.Name;
        // NumericUpDown.Value throws if the count lies outside Minimum..Maximum; DblLsnActCountNud
        // is capped at 30.
        LessonActCountNud.Value = GradeLesson.LessonActCount;
        DblLsnActCountNud.Value = GradeLesson.DblLessonActCount;

        GroupForBalanceTb.Text = GradeLesson.GroupForBalance;
    }
    void CtlState()
    {
        // Save dereferences the selected grade and the Tag subject without null checks, so both
        // buttons stay disabled until both are set.
        SaveAndNewBtn.Enabled = GradeCb.SelectedItem!=null&&SubjectTb.Tag!=null;
        OkBtn.Enabled = SaveAndNewBtn.Enabled;
    }

    private void GradeCb_SelectedIndexChanged(object sender, EventArgs e)
    {
        CtlState();
    }

    private void SubjectSltBtn_Click(object sender, EventArgs e)
    {
        var selectedGrade = GradeCb.SelectedItem as EnVCGrade;
        // Lessons already defined for the selected grade, or for every grade when none is
        // selected.
        var gradelist = VC4WinFmApp.SolutionEngine.LessonMng.ListGradeLesson().Where(p =>
        {
            if (selectedGrade != null)
                return p.GradeId == selectedGrade.AutoId;
            else
                return true;
        });

        var list = VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.ListSubject();
        // Drops every subject already used by those lessons: if the grade has subjects 3 and 5,
        // all others are offered.
        list = list.Where(p => !gradelist.Any(q => q.SubjectId == p.AutoId)).ToList();

        // The record's own subject was filtered out above, so it is put back first to let an edit
        // keep it.
        if (GradeLesson.SubjectId>0)
            list.Insert(0, VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSubject(GradeLesson.SubjectId));


        // A null result means the picker was cancelled, and Tag and text stay unchanged.
        KeyValue<bool, EnVCSubject> result = SelectFm_SubjectSingle(null, SubjectTb.Tag as EnVCSubject, list);
        if (result != null)
        {
            SubjectTb.Tag = result.Value;
            SubjectTb.Text = result.Value?.Name;
            CtlState();
        }
    }
    /// <summary>
    /// Returns null unless the picker closes with OK; otherwise returns true paired with the picked
    /// subject.
    /// </summary>
    public static KeyValue<bool, EnVCSubject> SelectFm_SubjectSingle(string title, EnVCSubject selectedSubject, IList<EnVCSubject> subjects)
    {
        SelectFm_SubjectSingle dialog = new SelectFm_SubjectSingle();
        dialog.SelectedItem = selectedSubject;
        dialog.DataSource = subjects;
        if (!(dialog.ShowDialog() == DialogResult.OK))
            return null;
        return new KeyValue<bool, EnVCSubject>(true, dialog.GetResult());
    }

    void Save()
    {
        GradeLesson.GradeId = (GradeCb.SelectedItem as EnVCGrade).AutoId;
        GradeLesson.SubjectId = (SubjectTb.Tag as EnVCSubject).AutoId;
        GradeLesson.LessonActCount = (int)LessonActCountNud.Value;
        GradeLesson.DblLessonActCount = (int)DblLsnActCountNud.Value;

        GradeLesson.GroupForBalance = GroupForBalanceTb.Text.Trim();
    }

    /// <summary>
    /// After a successful save, the clone with AutoId and SubjectId reset to 0 keeps grade, counts
    /// and group. The next save then takes the add path, and LoadData shows the subject found for
    /// id 0.
    /// </summary>
    private void SaveAndNewBtn_Click(object sender, EventArgs e)
    {
        if (Save2() == true)
        {
            this.GradeLesson = this.GradeLesson.Clone();
            GradeLesson.AutoId = 0;
            GradeLesson.SubjectId = 0;
            LoadData();
            CtlState();
        }
    }


    /// <summary>
    /// OkBtn carries DialogResult.OK, so pressing it saves here. Cancel skips saving.
    /// </summary>
    private void GradeLessonEditForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (this.DialogResult == DialogResult.OK)
            e.Cancel = !Save2();
    }
    bool Save2()
    {
        Save();
        // AutoId 0 marks a record not yet stored.
        if (GradeLesson.AutoId==0)
        {
            if (VC4WinFmApp.SolutionEngine.LessonMng.IsExistGradeLesson(GradeLesson))
            {
                ExUI.ShowErrInfo($"已存在班级：{(GradeCb.SelectedItem as EnVCGrade).Name}科目：{(SubjectTb.Tag as EnVCSubject).Name}的信息，请重新选择课程");
                return false;
            }
            KeyText<EnVCGradeLesson> result = VC4WinFmApp.SolutionEngine.LessonMng.AddGradeLesson(GradeLesson);
            // A null Key signals failure, with the reason in Text.
            if (result.Key==null)
            {
                ExUI.ShowErrInfo("班级课程添加失败：" + result.Text);
                return false;
            }

            // Subscribers receive the record returned by AddGradeLesson, not the local copy.
            LessonSaved(null, new EventArgs<EnVCGradeLesson>(result.Key));
        }
        else
        {
            KeyText<bool> result = VC4WinFmApp.SolutionEngine.LessonMng.ModifyGradeLesson(GradeLesson);
            if (result.Key==false)
            {
                ExUI.ShowErrInfo("班级课程修改失败：" + result.Text);
                return false;
            }
            LessonModified(null, new EventArgs<EnVCGradeLesson>(GradeLesson));
        }
        return true;
    }

    /// <summary>
    /// Plain public delegate fields, not events, and they are invoked directly by Save2.
    /// </summary>
    public EventHandler<EventArgs<EnVCGradeLesson>>
        LessonSaved,
        LessonModified;

    private void GradeSltBtn_Click(object sender, EventArgs e)
    {
        var gradeSingleSltFm = new GradeSingleSltFm();
        gradeSingleSltFm.SetInitialGrade(GradeCb.SelectedItem as EnVCGrade);
        if (gradeSingleSltFm.ShowDialog() == DialogResult.OK)
        {
            var data = (GradeCb.DataSource as IList<EnVCGrade>);
            // The chosen grade is matched by AutoId against the combo's own list objects; if
            // nothing matches, the selection stays.
            var item = data.FirstOrDefault(p => p.AutoId == gradeSingleSltFm.GetResultGrade().AutoId);
            if(item!=null)
            GradeCb.SelectedItem = item;
            CtlState();
        }
    }

    private IContainer components = null;
    private ComboBox GradeCb;
    private Label label1;
    private Label label4;
    private NumericUpDown DblLsnActCountNud;
    private Button SubjectSltBtn;
    private Label label3;
    private TextBox SubjectTb;
    private Label label5;
    private NumericUpDown LessonActCountNud;
    private Panel panel1;
    protected Button SaveAndNewBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private Button GradeSltBtn;
    private TextBox GroupForBalanceTb;
    private Label label2;
    private TextBox InfoTb;
    private TextBox textBox5;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.GradeCb = new ComboBox();
        this.label1 = new Label();
        this.label4 = new Label();
        this.DblLsnActCountNud = new NumericUpDown();
        this.SubjectSltBtn = new Button();
        this.label3 = new Label();
        this.SubjectTb = new TextBox();
        this.label5 = new Label();
        this.LessonActCountNud = new NumericUpDown();
        this.panel1 = new Panel();
        this.SaveAndNewBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.GradeSltBtn = new Button();
        this.GroupForBalanceTb = new TextBox();
        this.label2 = new Label();
        this.InfoTb = new TextBox();
        this.textBox5 = new TextBox();
        ((ISupportInitialize)(this.DblLsnActCountNud)).BeginInit();
        ((ISupportInitialize)(this.LessonActCountNud)).BeginInit();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // GradeCb
        this.GradeCb.DisplayMember = "";
        this.GradeCb.DropDownStyle = ComboBoxStyle.DropDownList;
        this.GradeCb.FormattingEnabled = true;
        this.GradeCb.Location = new Point(148, 32);
        this.GradeCb.Name = "GradeCb";
        this.GradeCb.Size = new Size(140, 20);
        this.GradeCb.TabIndex = 1;
        this.GradeCb.ValueMember = "";
        this.GradeCb.SelectedIndexChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        // label1
        this.label1.AutoSize = true;
        this.label1.Font = new Font("", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label1.Location = new Point(72, 36);
        this.label1.Name = "label1";
        this.label1.Size = new Size(70, 12);
        this.label1.TabIndex = 5;
        this.label1.Text = "已存在班级：";
        // label4
        this.label4.AutoSize = true;
        this.label4.Location = new Point(77, 143);
        this.label4.Name = "label4";
        this.label4.Size = new Size(65, 12);
        this.label4.TabIndex = 81;
        this.label4.Text = "";
        // DblLsnActCountNud
        this.DblLsnActCountNud.Location = new Point(148, 139);
        this.DblLsnActCountNud.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
        this.DblLsnActCountNud.Name = "DblLsnActCountNud";
        this.DblLsnActCountNud.Size = new Size(97, 21);
        this.DblLsnActCountNud.TabIndex = 6;
        // SubjectSltBtn
        this.SubjectSltBtn.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.SubjectSltBtn.Location = new Point(303, 67);
        this.SubjectSltBtn.Name = "SubjectSltBtn";
        this.SubjectSltBtn.Size = new Size(35, 21);
        this.SubjectSltBtn.TabIndex = 4;
        this.SubjectSltBtn.Text = "";
        this.SubjectSltBtn.UseVisualStyleBackColor = true;
        this.SubjectSltBtn.Click += new EventHandler(this.SubjectSltBtn_Click);
        // label3
        this.label3.AutoSize = true;
        this.label3.Font = new Font("", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label3.Location = new Point(98, 71);
        this.label3.Name = "label3";
        this.label3.Size = new Size(44, 12);
        this.label3.TabIndex = 80;
        this.label3.Text = "";
        // SubjectTb
        this.SubjectTb.BackColor = SystemColors.Window;
        this.SubjectTb.Location = new Point(148, 67);
        this.SubjectTb.Name = "SubjectTb";
        this.SubjectTb.ReadOnly = true;
        this.SubjectTb.Size = new Size(140, 21);
        this.SubjectTb.TabIndex = 3;
        this.SubjectTb.TabStop = false;
        // label5
        this.label5.AutoSize = true;
        this.label5.Font = new Font("", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
        this.label5.Location = new Point(98, 107);
        this.label5.Name = "label5";
        this.label5.Size = new Size(44, 12);
        this.label5.TabIndex = 79;
        this.label5.Text = "";
        // LessonActCountNud
        this.LessonActCountNud.Location = new Point(148, 103);
        this.LessonActCountNud.Name = "LessonActCountNud";
        this.LessonActCountNud.Size = new Size(97, 21);
        this.LessonActCountNud.TabIndex = 5;
        // panel1
        this.panel1.Controls.Add(this.SaveAndNewBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 291);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(461, 53);
        this.panel1.TabIndex = 82;
        // SaveAndNewBtn
        this.SaveAndNewBtn.Location = new Point(47, 18);
        this.SaveAndNewBtn.Name = "SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new Size(75, 23);
        this.SaveAndNewBtn.TabIndex = 8;
        this.SaveAndNewBtn.Text = "";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
        // CancelBtn
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(353, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 10;
        this.CancelBtn.Text = "";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // OkBtn
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(281, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 9;
        this.OkBtn.Text = "";
        this.OkBtn.UseVisualStyleBackColor = true;
        // GradeSltBtn
        this.GradeSltBtn.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.GradeSltBtn.Location = new Point(303, 32);
        this.GradeSltBtn.Name = "GradeSltBtn";
        this.GradeSltBtn.Size = new Size(35, 21);
        this.GradeSltBtn.TabIndex = 2;
        this.GradeSltBtn.Text = "";
        this.GradeSltBtn.UseVisualStyleBackColor = true;
        this.GradeSltBtn.Click += new EventHandler(this.GradeSltBtn_Click);
        // GroupForBalanceTb
        this.GroupForBalanceTb.Location = new Point(148, 175);
        this.GroupForBalanceTb.Name = "GroupForBalanceTb";
        this.GroupForBalanceTb.Size = new Size(100, 21);
        this.GroupForBalanceTb.TabIndex = 7;
        // label2
        this.label2.AutoSize = true;
        this.label2.Location = new Point(53, 179);
        this.label2.Name = "label2";
        this.label2.Size = new Size(89, 12);
        this.label2.TabIndex = 84;
        this.label2.Text = "";
        // InfoTb
        this.InfoTb.BackColor = SystemColors.Control;
        this.InfoTb.BorderStyle = BorderStyle.None;
        this.InfoTb.Font = new Font("", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.InfoTb.ForeColor = Color.Blue;
        this.InfoTb.Location = new Point(47, 214);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new Size(372, 71);
        this.InfoTb.TabIndex = 90;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "";
        // textBox5
        this.textBox5.BackColor = SystemColors.Control;
        this.textBox5.BorderStyle = BorderStyle.None;
        this.textBox5.Font = new Font("", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        this.textBox5.ForeColor = Color.Blue;
        this.textBox5.Location = new Point(257, 177);
        this.textBox5.Name = "textBox5";
        this.textBox5.ReadOnly = true;
        this.textBox5.Size = new Size(35, 16);
        this.textBox5.TabIndex = 91;
        this.textBox5.TabStop = false;
        this.textBox5.Text = "";
        // GradeLessonEditFm
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(461, 344);
        this.Controls.Add(this.textBox5);
        this.Controls.Add(this.InfoTb);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.GroupForBalanceTb);
        this.Controls.Add(this.GradeSltBtn);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.DblLsnActCountNud);
        this.Controls.Add(this.SubjectSltBtn);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.SubjectTb);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.LessonActCountNud);
        this.Controls.Add(this.GradeCb);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "GradeLessonEditFm";
        this.Text = "";
        this.FormClosing += new FormClosingEventHandler(this.GradeLessonEditForm_FormClosing);
        this.Load += new EventHandler(this.GradeLessonEditForm_Load);
        ((ISupportInitialize)(this.DblLsnActCountNud)).EndInit();
        ((ISupportInitialize)(this.LessonActCountNud)).EndInit();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
