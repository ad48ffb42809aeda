using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind.WinForm;

using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using VCClientAppCommon = CalnoVia.MINEREX.BizLogic.VCClientAppCommon;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.UserControls.UI;

internal partial class RuleGroupEditFm_BaseData : Form
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        this.label2 = new Label();
        this.SequenceTb = new TextBox();
        this.CancelBtn = new Button();
        MemberGrid = new ExDataGridView();
        IsInvalidAtSltAndOutputCb = new CheckBox();
        NameTb = new TextBox();
        label4 = new Label();
        OkBtn = new Button();
        SaveAndNewBtn = new Button();
        panel2 = new Panel();
        RulesEdit = new AbsRuleEditPanel();
        btnChooseMembers = new Button();
        panel1 = new Panel();
        序号 = new DataGridViewTextBoxColumn();
        名称 = new DataGridViewTextBoxColumn();
        类型 = new DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(MemberGrid)).BeginInit();
        panel2.SuspendLayout();
        panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(6, 28);
        label2.Margin = new Padding(6, 0, 6, 0);
        label2.Name = @"label2";
        label2.Size = new System.Drawing.Size(82, 24);
        label2.TabIndex = 42;
        label2.Text = @"序号:";
        label2.Visible = false;
        // 
        // SequenceTb
        // 
        SequenceTb.Location = new System.Drawing.Point(110, 29);
        SequenceTb.Margin = new Padding(6);
        SequenceTb.Name = @"SequenceTb";
        SequenceTb.Size = new System.Drawing.Size(248, 35);
        SequenceTb.TabIndex = 1;
        SequenceTb.Visible = false;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(375, 46);
        this.CancelBtn.Margin = new Padding(6);
        this.CancelBtn.Name = @"CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(223, 66);
        this.CancelBtn.TabIndex = 10;
        this.CancelBtn.Text = @"取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // MemberGrid
        // 
        MemberGrid.AllowUserToAddRows = false;
        MemberGrid.AllowUserToDeleteRows = false;
        MemberGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        MemberGrid.BackgroundColor = System.Drawing.Color.White;
        MemberGrid.BorderStyle = BorderStyle.None;
        MemberGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
        MemberGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font(@"宋体", 12F);
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
        MemberGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        MemberGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        MemberGrid.Columns.AddRange(new DataGridViewColumn[]
                                        {
                                            this.序号,
                                            this.名称,
                                            this.类型
                                        });
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font(@"宋体", 10.5F);
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
        MemberGrid.DefaultCellStyle = dataGridViewCellStyle2;
        MemberGrid.Dock = DockStyle.Bottom;
        MemberGrid.EditMode = DataGridViewEditMode.EditOnEnter;
        MemberGrid.GridColor = System.Drawing.SystemColors.ControlDarkDark;
        MemberGrid.Location = new System.Drawing.Point(0, 108);
        MemberGrid.Margin = new Padding(6);
        MemberGrid.MultiSelect = false;
        MemberGrid.Name = @"MemberGrid";
        dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font(@"宋体", 10.5F);
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
        dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
        MemberGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        MemberGrid.RowHeadersVisible = false;
        dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.Font = new System.Drawing.Font(@"宋体", 10.5F);
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
        MemberGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
        MemberGrid.RowTemplate.Height = 23;
        MemberGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        MemberGrid.ShowEditingIcon = false;
        MemberGrid.Size = new System.Drawing.Size(784, 485);
        MemberGrid.TabIndex = 49;
        // 
        // IsInvalidAtSltAndOutputCb
        // 
        IsInvalidAtSltAndOutputCb.AutoSize = true;
        IsInvalidAtSltAndOutputCb.Location = new System.Drawing.Point(10, 76);
        IsInvalidAtSltAndOutputCb.Margin = new Padding(6);
        IsInvalidAtSltAndOutputCb.Name = @"IsInvalidAtSltAndOutputCb";
        IsInvalidAtSltAndOutputCb.Size = new System.Drawing.Size(306, 28);
        IsInvalidAtSltAndOutputCb.TabIndex = 85;
        IsInvalidAtSltAndOutputCb.Text = @"是否为无效组（各种输出时无视）";
        IsInvalidAtSltAndOutputCb.UseVisualStyleBackColor = true;
        IsInvalidAtSltAndOutputCb.Visible = false;
        // 
        // NameTb
        // 
        NameTb.BackColor = System.Drawing.SystemColors.Window;
        NameTb.Font = new System.Drawing.Font(@"宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        NameTb.Location = new System.Drawing.Point(235, 35);
        NameTb.Margin = new Padding(6);
        NameTb.Name = @"NameTb";
        NameTb.Size = new System.Drawing.Size(286, 50);
        NameTb.TabIndex = 83;
        NameTb.TabStop = false;
        NameTb.TextChanged += new EventHandler(this.NameTb_TextChanged);
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Font = new System.Drawing.Font(@"宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        label4.Location = new System.Drawing.Point(60, 38);
        label4.Margin = new Padding(6, 0, 6, 0);
        label4.Name = @"label4";
        label4.Size = new System.Drawing.Size(146, 41);
        label4.TabIndex = 84;
        label4.Text = @"名称：";
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(140, 46);
        this.OkBtn.Margin = new Padding(6);
        this.OkBtn.Name = @"OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(223, 66);
        this.OkBtn.TabIndex = 9;
        this.OkBtn.Text = @"确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // SaveAndNewBtn
        // 
        this.SaveAndNewBtn.Location = new System.Drawing.Point(697, 46);
        this.SaveAndNewBtn.Margin = new Padding(6);
        this.SaveAndNewBtn.Name = @"SaveAndNewBtn";
        this.SaveAndNewBtn.Size = new System.Drawing.Size(150, 46);
        this.SaveAndNewBtn.TabIndex = 8;
        this.SaveAndNewBtn.Text = @"保存并新建...";
        this.SaveAndNewBtn.UseVisualStyleBackColor = true;
        this.SaveAndNewBtn.Visible = false;
        this.SaveAndNewBtn.Click += new EventHandler(this.SaveAndNewBtn_Click);
        // 
        // panel2
        // 
        panel2.Controls.Add(this.SaveAndNewBtn);
        panel2.Controls.Add(this.CancelBtn);
        panel2.Controls.Add(this.OkBtn);
        panel2.Dock = DockStyle.Bottom;
        panel2.Location = new System.Drawing.Point(0, 593);
        panel2.Margin = new Padding(6);
        panel2.Name = @"panel2";
        panel2.Size = new System.Drawing.Size(784, 140);
        panel2.TabIndex = 82;
        // 
        // RulesEdit
        // 
        RulesEdit.BorderStyle = BorderStyle.Fixed3D;
        RulesEdit.Location = new System.Drawing.Point(10, 122);
        RulesEdit.Margin = new Padding(12);
        RulesEdit.Name = @"RulesEdit";
        RulesEdit.Size = new System.Drawing.Size(289, 213);
        RulesEdit.TabIndex = 3;
        RulesEdit.Visible = false;
        // 
        // btnChooseMembers
        // 
        btnChooseMembers.Font = new System.Drawing.Font(@"宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        btnChooseMembers.Location = new System.Drawing.Point(579, 38);
        btnChooseMembers.Name = @"btnChooseMembers";
        btnChooseMembers.Size = new System.Drawing.Size(152, 51);
        btnChooseMembers.TabIndex = 86;
        btnChooseMembers.Text = @"手动选择班级";
        btnChooseMembers.UseVisualStyleBackColor = true;
        btnChooseMembers.Click += new EventHandler(this.SelectMemberTs_Click);
        // 
        // panel1
        // 
        panel1.Controls.Add(SequenceTb);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(RulesEdit);
        panel1.Controls.Add(IsInvalidAtSltAndOutputCb);
        panel1.Location = new System.Drawing.Point(1116, 72);
        panel1.Name = @"panel1";
        panel1.Size = new System.Drawing.Size(358, 407);
        panel1.TabIndex = 87;
        // 
        // 序号
        // 
        this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.序号.DataPropertyName = @"序号";
        this.序号.FillWeight = 20F;
        this.序号.HeaderText = @"序号";
        this.序号.Name = @"序号";
        this.序号.ReadOnly = true;
        // 
        // 名称
        // 
        this.名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.名称.DataPropertyName = @"名称";
        this.名称.FillWeight = 40F;
        this.名称.HeaderText = @"名称";
        this.名称.Name = @"名称";
        this.名称.ReadOnly = true;
        // 
        // 类型
        // 
        this.类型.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.类型.DataPropertyName = @"类型";
        this.类型.FillWeight = 40F;
        this.类型.HeaderText = @"类型";
        this.类型.Name = @"类型";
        this.类型.ReadOnly = true;
        // 
        // RuleGroupEditFm_BaseData
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
        AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        ClientSize = new System.Drawing.Size(784, 733);
        Controls.Add(panel1);
        Controls.Add(btnChooseMembers);
        Controls.Add(NameTb);
        Controls.Add(label4);
        Controls.Add(MemberGrid);
        Controls.Add(panel2);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Margin = new Padding(6);
        MinimizeBox = false;
        Name = @"RuleGroupEditFm_BaseData";
        Text = @"编辑规则组";
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RuleGroupEditFm_BaseData_FormClosing);
        Load += new System.EventHandler(this.RuleGroupEditFm_BaseData_Load);
        ((System.ComponentModel.ISupportInitialize)(MemberGrid)).EndInit();
        panel2.ResumeLayout(false);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    private Label label2;
    private TextBox SequenceTb;
    protected Button CancelBtn;
    private ExDataGridView MemberGrid;
    private TextBox NameTb;
    private Label label4;
    protected Button OkBtn;
    protected Button SaveAndNewBtn;
    private Panel panel2;
    private AbsRuleEditPanel RulesEdit;
    private CheckBox IsInvalidAtSltAndOutputCb;
    private Button btnChooseMembers;
    private Panel panel1;
    private DataGridViewTextBoxColumn 序号;
    private DataGridViewTextBoxColumn 名称;
    private DataGridViewTextBoxColumn 类型;
}
