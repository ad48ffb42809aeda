/*
 * Builds a borderless form with two button groups of print actions above a hint label docked to
 * the bottom, and routes item clicks from both groups to one shared handler.
 */
using System;
using System.Windows.Forms;
using TorsaRen.Extend.ControlEx;

class ExportDirectFm : Form
{
    private System.ComponentModel.IContainer components = null;
    private ShadowButtonGroup shadowButtonGroup1;
    private ShadowButtonGroup shadowButtonGroup3;
    private Label label1;

    public ExportDirectFm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.shadowButtonGroup1 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
        this.shadowButtonGroup3 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // shadowButtonGroup1
        this.shadowButtonGroup1.ButtonHeight = 29;
        this.shadowButtonGroup1.ButtonWidth_Group = 120;
        this.shadowButtonGroup1.ButtonWidth_Item = 180;
        this.shadowButtonGroup1.Distance_GroupItem = 30;
        this.shadowButtonGroup1.Distance_ItemItem = 6;
        this.shadowButtonGroup1.FillColor = System.Drawing.SystemColors.Control;
        this.shadowButtonGroup1.ForeColor = System.Drawing.SystemColors.ControlText;
        this.shadowButtonGroup1.Image = null;
        this.shadowButtonGroup1.ImageLeft = -5;
        this.shadowButtonGroup1.ImageTop = -15;
        this.shadowButtonGroup1.Items.Add("打印小标签");
        this.shadowButtonGroup1.Items.Add("打印大标签【重签】");
        this.shadowButtonGroup1.Items.Add("打印大标签【补变量】");
        this.shadowButtonGroup1.Items.Add("全部打印（小标签）");
        this.shadowButtonGroup1.Items.Add("全部打印（大标签）");
        this.shadowButtonGroup1.Location = new System.Drawing.Point(12, 22);
        this.shadowButtonGroup1.Name = "shadowButtonGroup1";
        this.shadowButtonGroup1.Size = new System.Drawing.Size(343, 194);
        this.shadowButtonGroup1.TabIndex = 0;
        this.shadowButtonGroup1.Text = "标签";
        this.shadowButtonGroup1.ItemClick += new EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.shadowButtonGroup1_ItemClick);
        // shadowButtonGroup3
        this.shadowButtonGroup3.ButtonHeight = 29;
        this.shadowButtonGroup3.ButtonWidth_Group = 120;
        this.shadowButtonGroup3.ButtonWidth_Item = 180;
        this.shadowButtonGroup3.Distance_GroupItem = 30;
        this.shadowButtonGroup3.Distance_ItemItem = 6;
        this.shadowButtonGroup3.FillColor = System.Drawing.SystemColors.Control;
        this.shadowButtonGroup3.ForeColor = System.Drawing.SystemColors.ControlText;
        this.shadowButtonGroup3.Image = null;
        this.shadowButtonGroup3.ImageLeft = -5;
        this.shadowButtonGroup3.ImageTop = -15;
        this.shadowButtonGroup3.Items.Add("单独打印一个（替代已打印）");
        this.shadowButtonGroup3.Items.Add("补打印发货单");
        this.shadowButtonGroup3.Items.Add("打印DeviceCode标签");
        this.shadowButtonGroup3.Location = new System.Drawing.Point(379, 22);
        this.shadowButtonGroup3.Name = "shadowButtonGroup3";
        this.shadowButtonGroup3.Size = new System.Drawing.Size(343, 194);
        this.shadowButtonGroup3.TabIndex = 2;
        this.shadowButtonGroup3.Text = "其它功能";
        this.shadowButtonGroup3.ItemClick += new EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.shadowButtonGroup1_ItemClick);
        // label1
        this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.label1.ForeColor = System.Drawing.Color.Blue;
        this.label1.Location = new System.Drawing.Point(0, 241);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(749, 26);
        this.label1.TabIndex = 102;
        this.label1.Text = "友情提醒：打印小标签测试使用，习惯先打印大标签；重签需要先更新本舱明细";
        // ExportDirectFm
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.AliceBlue;
        this.ClientSize = new System.Drawing.Size(749, 267);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.shadowButtonGroup3);
        this.Controls.Add(this.shadowButtonGroup1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = "ExportDirectFm";
        this.Text = "直接打印入口☆ver1.01";
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Both button groups subscribe here, so sender tells which group raised the click.
    /// </summary>
    private void shadowButtonGroup1_ItemClick(object sender, TorsaRen.Extend.ControlEx.ButtonGroupEventArgs e)
    {
    }
}
