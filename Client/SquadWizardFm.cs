/*
 * Runs a dialog that creates grades and their numbered classes in bulk. Load pairs each grade
 * checkbox with its count box through Tag and lists them in CbList, and cb_CheckedChanged keeps
 * each count box enabled only while its checkbox is both enabled and ticked. When the dialog
 * closes with OK, FormClosing turns every enabled, ticked row, plus an optional custom name, into
 * a (grade name, count) pair. It then finds or adds each grade through GradeAndSquadMng, adds
 * classes named from the grade and a number while skipping names already taken, and reports how
 * many were added. Any checkbox added to CbList must have its Tag set first, because every loop
 * casts Tag and uses it without a null check.
 */
using System;
using System.Collections.Generic;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;

class SquadWizardFm : System.Windows.Forms.Form
{
    #region Designer

    /// <summary>
    /// Each N or G NumericUpDown is paired with the CheckBox declared after it. The designer gives
    /// all of them Minimum 1 and Value 4 and sets no Maximum, so the control's default Maximum
    /// applies.
    /// </summary>
    private System.Windows.Forms.NumericUpDown GNud1;
    private System.Windows.Forms.CheckBox GCb1;
    private System.Windows.Forms.NumericUpDown GNud2;
    private System.Windows.Forms.CheckBox GCb2;
    private System.Windows.Forms.NumericUpDown GNud3;
    private System.Windows.Forms.CheckBox GCb3;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Button OkBtn;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    /// <summary>
    /// Its trimmed text becomes the grade name for the custom row, and a blank value disables
    /// CustomizeSquadNud.
    /// </summary>
    private System.Windows.Forms.TextBox CustomizeSquadNameTb;
    private System.Windows.Forms.NumericUpDown CustomizeSquadNud;
    private System.Windows.Forms.NumericUpDown GNud1w;
    private System.Windows.Forms.CheckBox GCb1w;
    private System.Windows.Forms.NumericUpDown GNud2w;
    private System.Windows.Forms.CheckBox GCb2w;
    private System.Windows.Forms.NumericUpDown GNud3w;
    private System.Windows.Forms.CheckBox GCb3w;
    private System.Windows.Forms.NumericUpDown GNud1l;
    private System.Windows.Forms.CheckBox GCb1l;
    private System.Windows.Forms.NumericUpDown GNud2l;
    private System.Windows.Forms.CheckBox GCb2l;
    private System.Windows.Forms.NumericUpDown GNud3l;
    private System.Windows.Forms.CheckBox GCb3l;
    /// <summary>
    /// Holds a read-only note and has TabStop off, so keyboard focus skips it.
    /// </summary>
    private System.Windows.Forms.TextBox InfoTb;
    private System.Windows.Forms.NumericUpDown NNud7;
    private System.Windows.Forms.CheckBox NCb7;
    private System.Windows.Forms.NumericUpDown NNud8;
    private System.Windows.Forms.CheckBox NCb8;
    private System.Windows.Forms.NumericUpDown NNud9;
    private System.Windows.Forms.CheckBox NCb9;
    private System.Windows.Forms.NumericUpDown NNud6;
    private System.Windows.Forms.CheckBox NCb6;
    private System.Windows.Forms.NumericUpDown NNud5;
    private System.Windows.Forms.CheckBox NCb5;
    private System.Windows.Forms.NumericUpDown NNud4;
    private System.Windows.Forms.CheckBox NCb4;
    private System.Windows.Forms.NumericUpDown NNud3;
    private System.Windows.Forms.CheckBox NCb3;
    private System.Windows.Forms.NumericUpDown NNud2;
    private System.Windows.Forms.CheckBox NCb2;
    private System.Windows.Forms.NumericUpDown NNud1;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.CheckBox NCb1;

    /// <summary>
    /// Designer 支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.GNud1 = new System.Windows.Forms.NumericUpDown();
        this.GCb1 = new System.Windows.Forms.CheckBox();
        this.GNud2 = new System.Windows.Forms.NumericUpDown();
        this.GCb2 = new System.Windows.Forms.CheckBox();
        this.GNud3 = new System.Windows.Forms.NumericUpDown();
        this.GCb3 = new System.Windows.Forms.CheckBox();
        this.panel1 = new System.Windows.Forms.Panel();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.InfoTb = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.CustomizeSquadNameTb = new System.Windows.Forms.TextBox();
        this.CustomizeSquadNud = new System.Windows.Forms.NumericUpDown();
        this.GNud1w = new System.Windows.Forms.NumericUpDown();
        this.GCb1w = new System.Windows.Forms.CheckBox();
        this.GNud2w = new System.Windows.Forms.NumericUpDown();
        this.GCb2w = new System.Windows.Forms.CheckBox();
        this.GNud3w = new System.Windows.Forms.NumericUpDown();
        this.GCb3w = new System.Windows.Forms.CheckBox();
        this.GNud1l = new System.Windows.Forms.NumericUpDown();
        this.GCb1l = new System.Windows.Forms.CheckBox();
        this.GNud2l = new System.Windows.Forms.NumericUpDown();
        this.GCb2l = new System.Windows.Forms.CheckBox();
        this.GNud3l = new System.Windows.Forms.NumericUpDown();
        this.GCb3l = new System.Windows.Forms.CheckBox();
        this.NNud7 = new System.Windows.Forms.NumericUpDown();
        this.NCb7 = new System.Windows.Forms.CheckBox();
        this.NNud8 = new System.Windows.Forms.NumericUpDown();
        this.NCb8 = new System.Windows.Forms.CheckBox();
        this.NNud9 = new System.Windows.Forms.NumericUpDown();
        this.NCb9 = new System.Windows.Forms.CheckBox();
        this.NNud6 = new System.Windows.Forms.NumericUpDown();
        this.NCb6 = new System.Windows.Forms.CheckBox();
        this.NNud5 = new System.Windows.Forms.NumericUpDown();
        this.NCb5 = new System.Windows.Forms.CheckBox();
        this.NNud4 = new System.Windows.Forms.NumericUpDown();
        this.NCb4 = new System.Windows.Forms.CheckBox();
        this.NNud3 = new System.Windows.Forms.NumericUpDown();
        this.NCb3 = new System.Windows.Forms.CheckBox();
        this.NNud2 = new System.Windows.Forms.NumericUpDown();
        this.NCb2 = new System.Windows.Forms.CheckBox();
        this.NNud1 = new System.Windows.Forms.NumericUpDown();
        this.NCb1 = new System.Windows.Forms.CheckBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.GNud1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3)).BeginInit();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.CustomizeSquadNud)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud1w)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2w)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3w)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud1l)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2l)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3l)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud7)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud8)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud9)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud6)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud5)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud1)).BeginInit();
        this.SuspendLayout();
        // 
        // GNud1
        // 
        this.GNud1.Location = new System.Drawing.Point(89, 173);
        this.GNud1.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud1.Name = "GNud1";
        this.GNud1.Size = new System.Drawing.Size(80, 21);
        this.GNud1.TabIndex = 23;
        this.GNud1.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb1
        // 
        this.GCb1.AutoSize = true;
        this.GCb1.Location = new System.Drawing.Point(23, 175);
        this.GCb1.Name = "GCb1";
        this.GCb1.Size = new System.Drawing.Size(48, 16);
        this.GCb1.TabIndex = 22;
        this.GCb1.Text = "初一";
        this.GCb1.UseVisualStyleBackColor = true;
        // 
        // GNud2
        // 
        this.GNud2.Location = new System.Drawing.Point(89, 202);
        this.GNud2.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud2.Name = "GNud2";
        this.GNud2.Size = new System.Drawing.Size(80, 21);
        this.GNud2.TabIndex = 29;
        this.GNud2.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb2
        // 
        this.GCb2.AutoSize = true;
        this.GCb2.Location = new System.Drawing.Point(23, 204);
        this.GCb2.Name = "GCb2";
        this.GCb2.Size = new System.Drawing.Size(48, 16);
        this.GCb2.TabIndex = 28;
        this.GCb2.Text = "初二";
        this.GCb2.UseVisualStyleBackColor = true;
        // 
        // GNud3
        // 
        this.GNud3.Location = new System.Drawing.Point(89, 233);
        this.GNud3.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud3.Name = "GNud3";
        this.GNud3.Size = new System.Drawing.Size(80, 21);
        this.GNud3.TabIndex = 35;
        this.GNud3.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb3
        // 
        this.GCb3.AutoSize = true;
        this.GCb3.Location = new System.Drawing.Point(23, 234);
        this.GCb3.Name = "GCb3";
        this.GCb3.Size = new System.Drawing.Size(48, 16);
        this.GCb3.TabIndex = 34;
        this.GCb3.Text = "初三";
        this.GCb3.UseVisualStyleBackColor = true;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 418);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(583, 66);
        this.panel1.TabIndex = 31;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(294, 20);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(107, 32);
        this.CancelBtn.TabIndex = 43;
        this.CancelBtn.Text = "&C 数据不变";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(175, 20);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(104, 32);
        this.OkBtn.TabIndex = 42;
        this.OkBtn.Text = "&B 确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = System.Drawing.Color.White;
        this.InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.InfoTb.Font = new System.Drawing.Font("宋体", 9F);
        this.InfoTb.ForeColor = System.Drawing.Color.Blue;
        this.InfoTb.Location = new System.Drawing.Point(23, 324);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new System.Drawing.Size(565, 19);
        this.InfoTb.TabIndex = 0;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "注：班级名称重复则不会添加班级，班级自动添加是：年级名称+编号数字+班";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(206, 298);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(53, 12);
        this.label2.TabIndex = 42;
        this.label2.Text = "个班级，";
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(21, 296);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(65, 12);
        this.label1.TabIndex = 41;
        this.label1.Text = "创建自定义";
        // 
        // CustomizeSquadNameTb
        // 
        this.CustomizeSquadNameTb.Location = new System.Drawing.Point(88, 294);
        this.CustomizeSquadNameTb.Name = "CustomizeSquadNameTb";
        this.CustomizeSquadNameTb.Size = new System.Drawing.Size(100, 21);
        this.CustomizeSquadNameTb.TabIndex = 40;
        this.CustomizeSquadNameTb.TextChanged += new System.EventHandler(this.CustomizeSquadNameTb_TextChanged);
        // 
        // CustomizeSquadNud
        // 
        this.CustomizeSquadNud.Location = new System.Drawing.Point(262, 294);
        this.CustomizeSquadNud.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.CustomizeSquadNud.Name = "CustomizeSquadNud";
        this.CustomizeSquadNud.Size = new System.Drawing.Size(80, 21);
        this.CustomizeSquadNud.TabIndex = 41;
        this.CustomizeSquadNud.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GNud1w
        // 
        this.GNud1w.Location = new System.Drawing.Point(286, 175);
        this.GNud1w.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud1w.Name = "GNud1w";
        this.GNud1w.Size = new System.Drawing.Size(80, 21);
        this.GNud1w.TabIndex = 25;
        this.GNud1w.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb1w
        // 
        this.GCb1w.AutoSize = true;
        this.GCb1w.Location = new System.Drawing.Point(220, 176);
        this.GCb1w.Name = "GCb1w";
        this.GCb1w.Size = new System.Drawing.Size(60, 16);
        this.GCb1w.TabIndex = 24;
        this.GCb1w.Text = "他校初一";
        this.GCb1w.UseVisualStyleBackColor = true;
        // 
        // GNud2w
        // 
        this.GNud2w.Location = new System.Drawing.Point(286, 204);
        this.GNud2w.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud2w.Name = "GNud2w";
        this.GNud2w.Size = new System.Drawing.Size(80, 21);
        this.GNud2w.TabIndex = 31;
        this.GNud2w.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb2w
        // 
        this.GCb2w.AutoSize = true;
        this.GCb2w.Location = new System.Drawing.Point(220, 206);
        this.GCb2w.Name = "GCb2w";
        this.GCb2w.Size = new System.Drawing.Size(60, 16);
        this.GCb2w.TabIndex = 0;
        this.GCb2w.Text = "他校初二";
        this.GCb2w.UseVisualStyleBackColor = true;
        // 
        // GNud3w
        // 
        this.GNud3w.Location = new System.Drawing.Point(286, 236);
        this.GNud3w.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud3w.Name = "GNud3w";
        this.GNud3w.Size = new System.Drawing.Size(80, 21);
        this.GNud3w.TabIndex = 37;
        this.GNud3w.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb3w
        // 
        this.GCb3w.AutoSize = true;
        this.GCb3w.Location = new System.Drawing.Point(220, 237);
        this.GCb3w.Name = "GCb3w";
        this.GCb3w.Size = new System.Drawing.Size(60, 16);
        this.GCb3w.TabIndex = 36;
        this.GCb3w.Text = "他校初三";
        this.GCb3w.UseVisualStyleBackColor = true;
        // 
        // GNud1l
        // 
        this.GNud1l.Location = new System.Drawing.Point(482, 174);
        this.GNud1l.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud1l.Name = "GNud1l";
        this.GNud1l.Size = new System.Drawing.Size(80, 21);
        this.GNud1l.TabIndex = 7;
        this.GNud1l.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb1l
        // 
        this.GCb1l.AutoSize = true;
        this.GCb1l.Location = new System.Drawing.Point(416, 176);
        this.GCb1l.Name = "GCb1l";
        this.GCb1l.Size = new System.Drawing.Size(60, 16);
        this.GCb1l.TabIndex = 26;
        this.GCb1l.Text = "留学初一";
        this.GCb1l.UseVisualStyleBackColor = true;
        // 
        // GNud2l
        // 
        this.GNud2l.Location = new System.Drawing.Point(482, 204);
        this.GNud2l.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud2l.Name = "GNud2l";
        this.GNud2l.Size = new System.Drawing.Size(80, 21);
        this.GNud2l.TabIndex = 33;
        this.GNud2l.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb2l
        // 
        this.GCb2l.AutoSize = true;
        this.GCb2l.Location = new System.Drawing.Point(416, 206);
        this.GCb2l.Name = "GCb2l";
        this.GCb2l.Size = new System.Drawing.Size(60, 16);
        this.GCb2l.TabIndex = 32;
        this.GCb2l.Text = "留学初二";
        this.GCb2l.UseVisualStyleBackColor = true;
        // 
        // GNud3l
        // 
        this.GNud3l.Location = new System.Drawing.Point(482, 233);
        this.GNud3l.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.GNud3l.Name = "GNud3l";
        this.GNud3l.Size = new System.Drawing.Size(80, 21);
        this.GNud3l.TabIndex = 39;
        this.GNud3l.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // GCb3l
        // 
        this.GCb3l.AutoSize = true;
        this.GCb3l.Location = new System.Drawing.Point(416, 235);
        this.GCb3l.Name = "GCb3l";
        this.GCb3l.Size = new System.Drawing.Size(60, 16);
        this.GCb3l.TabIndex = 38;
        this.GCb3l.Text = "留学初三";
        this.GCb3l.UseVisualStyleBackColor = true;
        // 
        // NNud7
        // 
        this.NNud7.Location = new System.Drawing.Point(89, 119);
        this.NNud7.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud7.Name = "NNud7";
        this.NNud7.Size = new System.Drawing.Size(80, 21);
        this.NNud7.TabIndex = 57;
        this.NNud7.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb7
        // 
        this.NCb7.AutoSize = true;
        this.NCb7.Location = new System.Drawing.Point(23, 121);
        this.NCb7.Name = "NCb7";
        this.NCb7.Size = new System.Drawing.Size(60, 16);
        this.NCb7.TabIndex = 56;
        this.NCb7.Text = "新高一";
        this.NCb7.UseVisualStyleBackColor = true;
        // 
        // NNud8
        // 
        this.NNud8.Location = new System.Drawing.Point(286, 119);
        this.NNud8.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud8.Name = "NNud8";
        this.NNud8.Size = new System.Drawing.Size(80, 21);
        this.NNud8.TabIndex = 49;
        this.NNud8.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb8
        // 
        this.NCb8.AutoSize = true;
        this.NCb8.Location = new System.Drawing.Point(220, 121);
        this.NCb8.Name = "NCb8";
        this.NCb8.Size = new System.Drawing.Size(60, 16);
        this.NCb8.TabIndex = 58;
        this.NCb8.Text = "他校高一";
        this.NCb8.UseVisualStyleBackColor = true;
        // 
        // NNud9
        // 
        this.NNud9.Location = new System.Drawing.Point(482, 119);
        this.NNud9.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud9.Name = "NNud9";
        this.NNud9.Size = new System.Drawing.Size(80, 21);
        this.NNud9.TabIndex = 60;
        this.NNud9.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb9
        // 
        this.NCb9.AutoSize = true;
        this.NCb9.Location = new System.Drawing.Point(416, 121);
        this.NCb9.Name = "NCb9";
        this.NCb9.Size = new System.Drawing.Size(60, 16);
        this.NCb9.TabIndex = 59;
        this.NCb9.Text = "留学高一";
        this.NCb9.UseVisualStyleBackColor = true;
        // 
        // NNud6
        // 
        this.NNud6.Location = new System.Drawing.Point(482, 64);
        this.NNud6.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud6.Name = "NNud6";
        this.NNud6.Size = new System.Drawing.Size(80, 21);
        this.NNud6.TabIndex = 55;
        this.NNud6.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb6
        // 
        this.NCb6.AutoSize = true;
        this.NCb6.Location = new System.Drawing.Point(416, 66);
        this.NCb6.Name = "NCb6";
        this.NCb6.Size = new System.Drawing.Size(60, 16);
        this.NCb6.TabIndex = 54;
        this.NCb6.Text = "留学六年";
        this.NCb6.UseVisualStyleBackColor = true;
        // 
        // NNud5
        // 
        this.NNud5.Location = new System.Drawing.Point(286, 64);
        this.NNud5.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud5.Name = "NNud5";
        this.NNud5.Size = new System.Drawing.Size(80, 21);
        this.NNud5.TabIndex = 53;
        this.NNud5.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb5
        // 
        this.NCb5.AutoSize = true;
        this.NCb5.Location = new System.Drawing.Point(220, 66);
        this.NCb5.Name = "NCb5";
        this.NCb5.Size = new System.Drawing.Size(60, 16);
        this.NCb5.TabIndex = 52;
        this.NCb5.Text = "他校六年";
        this.NCb5.UseVisualStyleBackColor = true;
        // 
        // NNud4
        // 
        this.NNud4.Location = new System.Drawing.Point(89, 64);
        this.NNud4.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud4.Name = "NNud4";
        this.NNud4.Size = new System.Drawing.Size(80, 21);
        this.NNud4.TabIndex = 51;
        this.NNud4.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb4
        // 
        this.NCb4.AutoSize = true;
        this.NCb4.Location = new System.Drawing.Point(23, 66);
        this.NCb4.Name = "NCb4";
        this.NCb4.Size = new System.Drawing.Size(60, 16);
        this.NCb4.TabIndex = 50;
        this.NCb4.Text = "新六年";
        this.NCb4.UseVisualStyleBackColor = true;
        // 
        // NNud3
        // 
        this.NNud3.Location = new System.Drawing.Point(482, 32);
        this.NNud3.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud3.Name = "NNud3";
        this.NNud3.Size = new System.Drawing.Size(80, 21);
        this.NNud3.TabIndex = 48;
        this.NNud3.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb3
        // 
        this.NCb3.AutoSize = true;
        this.NCb3.Location = new System.Drawing.Point(416, 34);
        this.NCb3.Name = "NCb3";
        this.NCb3.Size = new System.Drawing.Size(60, 16);
        this.NCb3.TabIndex = 47;
        this.NCb3.Text = "留学三年";
        this.NCb3.UseVisualStyleBackColor = true;
        // 
        // NNud2
        // 
        this.NNud2.Location = new System.Drawing.Point(286, 34);
        this.NNud2.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud2.Name = "NNud2";
        this.NNud2.Size = new System.Drawing.Size(80, 21);
        this.NNud2.TabIndex = 46;
        this.NNud2.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb2
        // 
        this.NCb2.AutoSize = true;
        this.NCb2.Location = new System.Drawing.Point(220, 36);
        this.NCb2.Name = "NCb2";
        this.NCb2.Size = new System.Drawing.Size(60, 16);
        this.NCb2.TabIndex = 45;
        this.NCb2.Text = "他校三年";
        this.NCb2.UseVisualStyleBackColor = true;
        // 
        // NNud1
        // 
        this.NNud1.Location = new System.Drawing.Point(89, 34);
        this.NNud1.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.NNud1.Name = "NNud1";
        this.NNud1.Size = new System.Drawing.Size(80, 21);
        this.NNud1.TabIndex = 42;
        this.NNud1.Value = new decimal(new int[] {
        4,
        0,
        0,
        0});
        // 
        // NCb1
        // 
        this.NCb1.AutoSize = true;
        this.NCb1.Location = new System.Drawing.Point(23, 36);
        this.NCb1.Name = "NCb1";
        this.NCb1.Size = new System.Drawing.Size(60, 16);
        this.NCb1.TabIndex = 40;
        this.NCb1.Text = "新三年";
        this.NCb1.UseVisualStyleBackColor = true;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label3.Location = new System.Drawing.Point(20, 10);
        this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(51, 19);
        this.label3.TabIndex = 61;
        this.label3.Text = "小学";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label4.Location = new System.Drawing.Point(20, 90);
        this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(51, 19);
        this.label4.TabIndex = 62;
        this.label4.Text = "初中";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label5.Location = new System.Drawing.Point(20, 144);
        this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(51, 19);
        this.label5.TabIndex = 62;
        this.label5.Text = "外国语";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label6.Location = new System.Drawing.Point(20, 263);
        this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(121, 19);
        this.label6.TabIndex = 63;
        this.label6.Text = "自定义班级名称";
        // 
        // SquadWizardFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.White;
        this.ClientSize = new System.Drawing.Size(583, 484);
        this.Controls.Add(this.InfoTb);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.CustomizeSquadNameTb);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.CustomizeSquadNud);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.NNud7);
        this.Controls.Add(this.NCb7);
        this.Controls.Add(this.NNud8);
        this.Controls.Add(this.NCb8);
        this.Controls.Add(this.NNud9);
        this.Controls.Add(this.NCb9);
        this.Controls.Add(this.NNud6);
        this.Controls.Add(this.NCb6);
        this.Controls.Add(this.NNud5);
        this.Controls.Add(this.NCb5);
        this.Controls.Add(this.NNud4);
        this.Controls.Add(this.NCb4);
        this.Controls.Add(this.NNud3);
        this.Controls.Add(this.NCb3);
        this.Controls.Add(this.NNud2);
        this.Controls.Add(this.NCb2);
        this.Controls.Add(this.NNud1);
        this.Controls.Add(this.NCb1);
        this.Controls.Add(this.GNud1l);
        this.Controls.Add(this.GCb1l);
        this.Controls.Add(this.GNud2l);
        this.Controls.Add(this.GCb2l);
        this.Controls.Add(this.GNud3l);
        this.Controls.Add(this.GCb3l);
        this.Controls.Add(this.GNud1w);
        this.Controls.Add(this.GCb1w);
        this.Controls.Add(this.GNud2w);
        this.Controls.Add(this.GCb2w);
        this.Controls.Add(this.GNud3w);
        this.Controls.Add(this.GCb3w);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.GNud1);
        this.Controls.Add(this.GCb1);
        this.Controls.Add(this.GNud2);
        this.Controls.Add(this.GCb2);
        this.Controls.Add(this.GNud3);
        this.Controls.Add(this.GCb3);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(395, 334);
        this.Name = "SquadWizardFm";
        this.Text = "班级创建向导";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SquadWizardFm_FormClosing);
        this.Load += new System.EventHandler(this.SquadWizardFm_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SquadWizardFm_KeyDown);
        ((System.ComponentModel.ISupportInitialize)(this.GNud1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3)).EndInit();
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.CustomizeSquadNud)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud1w)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2w)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3w)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud1l)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud2l)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GNud3l)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud9)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud6)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud5)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NNud1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    #region ***自动生成以下代码***
    /// <summary>
    /// Each box's Tag holds its NumericUpDown, and the rest of the form relies on that pairing. The
    /// list order is the order in which grades are created.
    /// </summary>
    private System.Collections.Generic.IList<System.Windows.Forms.CheckBox> CbList = new System.Collections.Generic.List<System.Windows.Forms.CheckBox>();
    /// <summary>
    /// Nothing in this class assigns it, so the null check in Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    #endregion

    /// <summary>
    /// Builds the controls only. The Tag pairing, CbList and the CheckedChanged hookup wait until
    /// Load.
    /// </summary>
    public SquadWizardFm()
    {
        InitializeComponent();
    }

    private void SquadWizardFm_Load(object sender, System.EventArgs e)
    {
        #region ***自动生成以下代码***

        // The order of the Add calls is the order grades are created: the nine N boxes, then GCb1
        // to GCb3, then the w column, then the l column.
        NCb1.Tag = NNud1;
        NCb2.Tag = NNud2;
        NCb3.Tag = NNud3;
        NCb4.Tag = NNud4;
        NCb5.Tag = NNud5;
        NCb6.Tag = NNud6;
        NCb7.Tag = NNud7;
        NCb8.Tag = NNud8;
        NCb9.Tag = NNud9;
        CbList.Add(NCb1);
        CbList.Add(NCb2);
        CbList.Add(NCb3);
        CbList.Add(NCb4);
        CbList.Add(NCb5);
        CbList.Add(NCb6);
        CbList.Add(NCb7);
        CbList.Add(NCb8);
        CbList.Add(NCb9);

        GCb1.Tag = GNud1;
        GCb2.Tag = GNud2;
        GCb3.Tag = GNud3;
        CbList.Add(GCb1);
        CbList.Add(GCb2);
        CbList.Add(GCb3);

        GCb1w.Tag = GNud1w;
        GCb2w.Tag = GNud2w;
        GCb3w.Tag = GNud3w;
        CbList.Add(GCb1w);
        CbList.Add(GCb2w);
        CbList.Add(GCb3w);

        GCb1l.Tag = GNud1l;
        GCb2l.Tag = GNud2l;
        GCb3l.Tag = GNud3l;
        CbList.Add(GCb1l);
        CbList.Add(GCb2l);
        CbList.Add(GCb3l);

        // Every count box starts disabled. Only the pass below turns one on, when its box is both
        // enabled and ticked.
        foreach (System.Windows.Forms.CheckBox cb in CbList)
        {
            (cb.Tag as System.Windows.Forms.NumericUpDown).Enabled = false;
            // The handler is attached only after every Tag is set, because it dereferences each
            // Tag.
            cb.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
        }

        // Runs the enable rules once so the first view matches the initial ticks and the empty
        // custom name.
        cb_CheckedChanged(null, null);
        // With the name box empty at this point, this disables CustomizeSquadNud.
        CustomizeSquadNameTb_TextChanged(null, null);

        #endregion

        // Created last, after the enable state is settled. The instance is not kept in a field.
        new FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
    }

    private void SquadWizardFm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        // Ctrl+A ticks every checkbox on the form. The CheckedChanged handlers then disable the
        // other-school and foreign-language boxes for each grade in the 初 row. Only boxes directly
        // on the form are affected; boxes inside panels are not.
        if (e.Control && e.KeyCode == System.Windows.Forms.Keys.A)
        {
            // Controls holds only direct children, which is why boxes inside panel1 are not
            // reached.
            foreach (object obj in this.Controls)
            {
                // For labels, buttons and other non-checkbox controls the cast gives null, so they
                // are skipped.
                if ((obj as System.Windows.Forms.CheckBox) != null)
                {
                    (obj as System.Windows.Forms.CheckBox).Checked = true;
                }
            }
        }
    }

    /// <summary>
    /// OkBtn and CancelBtn set DialogResult through their DialogResult property. The closing
    /// message therefore appears while the form is still closing, before control returns to the
    /// caller.
    /// </summary>
    private void SquadWizardFm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        // The work is done only when the dialog closes with OK. Cancel or closing the window
        // changes no data.
        if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
        {
            // Pairs are added in CbList order, with the custom row last. Keys can repeat. For
            // example, a custom name "初一" with count 2 and a ticked GCb1 with count 4 first
            // creates 初一第1班 to 初一第4班. The second pass finds the grade and adds 初一第5班 and 初一第6班.
            var list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>();
            foreach (System.Windows.Forms.CheckBox cb in CbList)
            {
                // Enabled is checked as well as Checked. An other-school or foreign-language box
                // that was ticked before its 初一/初二/初三 box was ticked stays ticked but disabled,
                // and must not be created.
                if (cb.Enabled && cb.Checked)
                {
                    // The decimal count is cast to int. Because Minimum is 1, each pair asks for
                    // at least one class.
                    list.Add(new KeyValuePair<string, int>(cb.Text, (int)(cb.Tag as System.Windows.Forms.NumericUpDown).Value));
                }
            }
            // The custom count always passes this check because its Minimum is 1. Only a blank
            // name keeps the custom row out.
            if (!string.IsNullOrEmpty(CustomizeSquadNameTb.Text.Trim()) && CustomizeSquadNud.Value > 0)
                list.Add(new KeyValuePair<string, int>(CustomizeSquadNameTb.Text.Trim(), (int)CustomizeSquadNud.Value));

            // Only classes whose AddSquad result has a non-null Key are counted here.
            int n = 0;
            foreach (var kvp in list)
            {
                // Grades are matched by exact name, and the grade name is the checkbox text or the
                // trimmed custom name. A name that differs only in spacing or wording creates a
                // separate grade.
                var grade = TelriRio2.FirstOrDefault<EnVCGrade>(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade(), item => item.Name == kvp.Key);
                if (grade == null)
                {
                    // A new grade is tied to the current solution through Solution.AutoId. A null
                    // Key in the result is treated as failure.
                    var gradeAdd = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddGrade(new EnVCGrade()
                    {
                        Name = kvp.Key,
                        SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                    });
                    // If the grade cannot be added, none of its classes are attempted, and it adds
                    // nothing to the count.
                    if (gradeAdd.Key == null) continue;
                    grade = gradeAdd.Key;
                }
                // i is the class number used in the name and always advances. j counts attempts
                // that were not skipped for a duplicate name. When a name already exists, j is
                // stepped back so the loop keeps trying higher numbers. For example, with a count
                // of 4 and classes 初一第1班 and 初一第2班 already present, the loop tries 初一第3班 to 初一第6班.
                int i = 1;
                // The loop ends once kvp.Value attempts are free of a duplicate name. ListSquad()
                // is called again on every attempt.
                for (int j = 1; j <= kvp.Value; j++)
                {
                    // For example, "初一" with i = 1 gives "初一第1班".
                    string text = kvp.Key + "第" + (i++) + "班";
                    // A candidate counts as a duplicate if it matches either the full name or the
                    // short name of any class, in any grade.
                    var squad = TelriRio2.FirstOrDefault<EnVCSquad>(TelriRio2.Where<EnVCSquad>(VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListSquad(), item => item.Name == text || item.ShortName == text));
                    // A null result means no class in any grade has this text as its Name or
                    // ShortName.
                    if (squad == null)
                    {
                        // The class is linked to its grade through grade.AutoId, whether the grade
                        // was found or just added.
                        var add = VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.AddSquad(
                            new EnVCSquad()
                            {
                                Name = text,
                                GradeId = grade.AutoId,
                                SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId
                            });
                        // A failed add is not retried with another number and is not counted, so n
                        // can be less than the total requested.
                        if (add.Key != null)
                            n++;
                    }
                    else j--;
                }
            }

            // The message is shown even when n is zero.
            TorsaRen.Extend.ExUI.ShowInfo("已新增" + n + "个班级！");
        }
    }

    /// <summary>
    /// The sender and event arguments are not used, so Load can call this with nulls. The w and l
    /// Enabled flags are set before the loop below because the loop reads cb.Enabled.
    /// </summary>
    private void cb_CheckedChanged(object sender, System.EventArgs e)
    {
        // Ticking a grade in the 初 row locks out its other-school and foreign-language rows. The
        // box order 1, 2, 3 must stay aligned across the three columns.
        GCb1w.Enabled = !GCb1.Checked;
        GCb1l.Enabled = !GCb1.Checked;
        GCb2w.Enabled = !GCb2.Checked;
        GCb2l.Enabled = !GCb2.Checked;
        GCb3w.Enabled = !GCb3.Checked;
        GCb3l.Enabled = !GCb3.Checked;

        // A box that is ticked but disabled gets its count box disabled. This matches the Enabled
        // && Checked filter in FormClosing.
        foreach (System.Windows.Forms.CheckBox cb in CbList)
        {
            (cb.Tag as System.Windows.Forms.NumericUpDown).Enabled = (cb.Enabled && cb.Checked);
        }
    }

    private void CustomizeSquadNameTb_TextChanged(object sender, EventArgs e)
    {
        // Text made only of whitespace counts as blank, the same Trim test FormClosing uses before
        // adding the custom row.
        CustomizeSquadNud.Enabled = !string.IsNullOrEmpty(CustomizeSquadNameTb.Text.Trim());
    }

    #region ***自动生成以下代码***
    /// <summary>
    /// Releases the container only on an explicit dispose, then lets the base Form release the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion
}
