/*
 * Lets the user paste or generate teacher names, turn them into a list of unique names, and add
 * that list to the current solution when the dialog closes with OK. The format button sends the
 * text box through GetNames into the list box. The closing handler reads only the list box items,
 * builds EnVCTeacher objects, passes them to the teacher manager, and reports the result. The demo
 * button only fills the text box. Load hands the form and the client config to FormMemoryImpl.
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

internal class TeacherWizardFm : Form
{
    private IContainer components;
    private TextBox textBox1;
    private ListBox TeacherListBox;
    private Button FormatBtn;
    private Button CreateDemoTeacherBtn;
    private Panel panel1;
    private Button CancelBtn;
    private Button OkBtn;
    private Panel panel2;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private Label WizzardLab;

    public TeacherWizardFm()
    {
        this.InitializeComponent();
    }

    private void CreateDemoTeacherBtn_Click(object sender, EventArgs e)
    {
        string text = "";
        // The seed has 11 characters, giving 121 lines. The three '/' produce 33 lines but only 11
        // distinct ones, so formatting yields 99 names.
        string seed = "阿尔法狗///随机数：";
        // Each seed character pairs with 'A' through 'K', giving 11 lines per character; repeated
        // seed characters such as the three '/' yield duplicate lines that formatting drops.
        for (int i = 0; i < seed.Length; i++)
        {
            for (char ch = 'A'; ch <= 'K'; ch = (char)(ch + '\x0001'))
            {
                text = text + seed[i] + ch + "\r\n";
            }
        }
        this.textBox1.Text = text;
    }

    /// <summary>
    /// Reads the text box on every call, so formatting and closing both see the user's latest
    /// edits.
    /// </summary>
    private IList<string> GetTeacherNames()
    {
        return GetNames(this.textBox1.Text);
    }

    /// <summary>
    /// 粘贴的名称列表: 按换行与中英文标点拆开, 去掉空白与重复, 保持原顺序
    /// </summary>
    internal static IList<string> GetNames(string text)
    {
        List<string> list = new List<string>();
        string[] separators = new string[8];
        separators[0] = "\r\n";
        separators[1] = ",";
        separators[2] = ";";
        separators[3] = "、";
        separators[4] = ".";
        separators[5] = "，";
        separators[6] = "･";
        separators[7] = "．";
        // Splitting on both ASCII and full-width punctuation accepts pasted lists in either form;
        // RemoveEmptyEntries drops runs of separators.
        string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        HashSet20<string> set = new HashSet20<string>();
        foreach (string part in parts)
        {
            // Trimming after the split means whitespace-only parts become empty and are skipped,
            // and names differing only by surrounding spaces count as duplicates.
            string item = part.Trim();
            // The set removes repeats while the list keeps first-seen order.
            if (!(string.IsNullOrEmpty(item) || set.Contains(item)))
            {
                list.Add(item);
                set.Add(item);
            }
        }
        return list;
    }

    private void FormatBtn_Click(object sender, EventArgs e)
    {
        // Clearing first makes each format replace the list instead of appending to it.
        this.TeacherListBox.Items.Clear();
        foreach (string str in this.GetTeacherNames())
        {
            this.TeacherListBox.Items.Add(str);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docked controls are laid out from the last added to the first. So panel1 takes the bottom,
    /// panel2 the top, groupBox2 the right, and groupBox1 fills whatever space remains.
    /// </summary>
    private void InitializeComponent()
    {
        this.textBox1 = new TextBox();
        this.TeacherListBox = new ListBox();
        this.FormatBtn = new Button();
        this.CreateDemoTeacherBtn = new Button();
        this.panel1 = new Panel();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.panel2 = new Panel();
        this.groupBox1 = new GroupBox();
        this.groupBox2 = new GroupBox();
        this.WizzardLab = new Label();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        base.SuspendLayout();
        this.textBox1.Dock = DockStyle.Fill;
        this.textBox1.Location = new System.Drawing.Point(3, 0x11);
        this.textBox1.Multiline = true;
        this.textBox1.Name = "textBox1";
        this.textBox1.ScrollBars = ScrollBars.Vertical;
        this.textBox1.Size = new System.Drawing.Size(0x15a, 0x14b);
        this.textBox1.TabIndex = 0;
        this.TeacherListBox.Dock = DockStyle.Fill;
        this.TeacherListBox.FormattingEnabled = true;
        this.TeacherListBox.ItemHeight = 12;
        this.TeacherListBox.Location = new System.Drawing.Point(3, 0x11);
        this.TeacherListBox.Name = "TeacherListBox";
        this.TeacherListBox.ScrollAlwaysVisible = true;
        this.TeacherListBox.Size = new System.Drawing.Size(0xc4, 0x14b);
        this.TeacherListBox.TabIndex = 1;
        this.FormatBtn.Location = new System.Drawing.Point(0x11e, 0x15);
        this.FormatBtn.Name = "FormatBtn";
        this.FormatBtn.Size = new System.Drawing.Size(0x8d, 0x1c);
        this.FormatBtn.TabIndex = 3;
        this.FormatBtn.Text = "格式化成下表 >>";
        this.FormatBtn.UseVisualStyleBackColor = true;
        this.FormatBtn.Click += new EventHandler(this.FormatBtn_Click);
        this.CreateDemoTeacherBtn.Location = new System.Drawing.Point(0x1a, 0x15);
        this.CreateDemoTeacherBtn.Name = "CreateDemoTeacherBtn";
        this.CreateDemoTeacherBtn.Size = new System.Drawing.Size(0x59, 0x1c);
        this.CreateDemoTeacherBtn.TabIndex = 2;
        this.CreateDemoTeacherBtn.Text = "插入示例数据";
        this.CreateDemoTeacherBtn.UseVisualStyleBackColor = true;
        this.CreateDemoTeacherBtn.Click += new EventHandler(this.CreateDemoTeacherBtn_Click);
        this.panel1.Controls.Add(this.WizzardLab);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(3, 420);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(554, 0x42);
        this.panel1.TabIndex = 8;
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(466, 0x17);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(0x4b, 0x17);
        this.CancelBtn.TabIndex = 5;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(376, 0x17);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(0x4b, 0x17);
        this.OkBtn.TabIndex = 4;
        this.OkBtn.Text = "完成";
        this.OkBtn.UseVisualStyleBackColor = true;
        this.panel2.Controls.Add(this.FormatBtn);
        this.panel2.Controls.Add(this.CreateDemoTeacherBtn);
        this.panel2.Dock = DockStyle.Top;
        this.panel2.Location = new System.Drawing.Point(3, 3);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(554, 0x42);
        this.panel2.TabIndex = 9;
        this.groupBox1.Controls.Add(this.textBox1);
        this.groupBox1.Dock = DockStyle.Fill;
        this.groupBox1.Location = new System.Drawing.Point(3, 0x45);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(352, 0x15f);
        this.groupBox1.TabIndex = 10;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "批量录入";
        this.groupBox2.Controls.Add(this.TeacherListBox);
        this.groupBox2.Dock = DockStyle.Right;
        this.groupBox2.Location = new System.Drawing.Point(355, 0x45);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(202, 0x15f);
        this.groupBox2.TabIndex = 11;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "格式化后列表";
        this.WizzardLab.Font = new System.Drawing.Font("宋体", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0x86);
        this.WizzardLab.ForeColor = System.Drawing.Color.Blue;
        this.WizzardLab.Location = new System.Drawing.Point(3, 0x11);
        this.WizzardLab.Name = "WizzardLab";
        this.WizzardLab.Size = new System.Drawing.Size(0x119, 0x1c);
        this.WizzardLab.TabIndex = 0x6f;
        this.WizzardLab.Text = "这是专门批量添加教师的功能，如果已有教师则忽略其添加";
        this.WizzardLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(560, 0x1e9);
        base.Controls.Add(this.groupBox1);
        base.Controls.Add(this.groupBox2);
        base.Controls.Add(this.panel2);
        base.Controls.Add(this.panel1);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "TeacherWizardFm";
        base.Padding = new Padding(3);
        this.Text = "一键批量设置老师";
        base.FormClosing += new FormClosingEventHandler(this.TeacherWizardFm_FormClosing);
        base.Load += new EventHandler(this.TeacherWizardFm_Load);
        this.panel1.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        base.ResumeLayout(false);
    }

    private void TeacherWizardFm_FormClosing(object sender, FormClosingEventArgs e)
    {
        KeyText<bool> text;
        // Closing with OK adds the names in the list box, not the text box; only when text holds
        // names but nothing was formatted is the user asked. Yes formats first, No closes without
        // adding, Cancel keeps the dialog open.
        if (base.DialogResult == DialogResult.OK)
        {
            if ((this.GetTeacherNames().Count > 0) && (this.TeacherListBox.Items.Count == 0))
            {
                // The prompt text comes from the string table by numeric key.
                DialogResult result = ExUI.ConfirmYesNoCancel(StringTable.StringTable.x18ZyIKtY(34662));
                if (result == DialogResult.Yes)
                {
                    // Null sender and args are fine, since the handler reads neither.
                    this.FormatBtn_Click(null, null);
                }
                else
                {
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            List<EnVCTeacher> list = new List<EnVCTeacher>();
            // The cast to string relies on FormatBtn_Click being the only code shown that adds
            // items, and it adds strings.
            foreach (string item in this.TeacherListBox.Items)
            {
                string name = item.Trim();
                if (!string.IsNullOrEmpty(name))
                {
                    // Each teacher is tied to the AutoId of the solution currently open in the
                    // engine.
                    list.Add(new EnVCTeacher { Name = name, SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId });
                }
            }
            // An empty list closes the dialog without calling the manager.
            if (list.Count != 0)
            {
                text = VC4WinFmApp.SolutionEngine.BaseDataMng.TeacherMng.AddTeacherList(list);
                if (text.Key)
                {
                    // The manager's result reports success in Key and carries a message or count
                    // in Text. On success the form closes with OK.
                    ExUI.ShowInfo("一键操作成功，老师已经添加成功\r\n实际添加老师数为：" + text.Text);
                }
                else
                {
                    // On failure the dialog stays open so the user can retry or cancel.
                    e.Cancel = true;
                    ExUI.ShowInfo("一键操作失败，" + text.Text);
                }
            }
        }
    }

    private void TeacherWizardFm_Load(object sender, EventArgs e)
    {
        // The instance is not kept; the constructor receives this form and the client config.
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
    }
}
