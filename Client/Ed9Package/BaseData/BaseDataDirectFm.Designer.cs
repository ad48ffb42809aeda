using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Management;
using System.Runtime.ExceptionServices;

namespace Ed9Package.BaseData
{
    /// <summary>
    /// 前置基础数据导入分诊
    /// </summary>
    partial class BaseDataDirectFm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.shadowButtonGroup2 = new TorsaRen.Extend.ControlEx.ShadowButtonGroup();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // shadowButtonGroup2
            // 
            this.shadowButtonGroup2.ButtonHeight = 29;
            this.shadowButtonGroup2.ButtonWidth_Group = 120;
            this.shadowButtonGroup2.ButtonWidth_Item = 180;
            this.shadowButtonGroup2.Distance_GroupItem = 30;
            this.shadowButtonGroup2.Distance_ItemItem = 6;
            this.shadowButtonGroup2.FillColor = System.Drawing.SystemColors.Control;
            this.shadowButtonGroup2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.shadowButtonGroup2.Image = null;
            this.shadowButtonGroup2.ImageLeft = -5;
            this.shadowButtonGroup2.ImageTop = -15;
            this.shadowButtonGroup2.Items.Add(StringTable.StringTable.Get(682));
            this.shadowButtonGroup2.Items.Add(StringTable.StringTable.Get(698));
            this.shadowButtonGroup2.Location = new System.Drawing.Point(124, 26);
            this.shadowButtonGroup2.Name = StringTable.StringTable.Get(718);
            this.shadowButtonGroup2.Size = new System.Drawing.Size(404, 180);
            this.shadowButtonGroup2.TabIndex = 0;
            this.shadowButtonGroup2.Text = StringTable.StringTable.Get(758);
            this.shadowButtonGroup2.ItemClick += new System.EventHandler<TorsaRen.Extend.ControlEx.ButtonGroupEventArgs>(this.shadowButtonGroup2_ItemClick);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(0, 241);
            this.label1.Name = StringTable.StringTable.Get(774);
            this.label1.Size = new System.Drawing.Size(820, 26);
            this.label1.TabIndex = 101;
            this.label1.Text = StringTable.StringTable.Get(790);
            // 
            // BaseDataDirectFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(820, 267);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.shadowButtonGroup2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BaseDataDirectFm";
            this.Text = StringTable.StringTable.Get(682);
            this.ResumeLayout(false);

        }

        #endregion
        private TorsaRen.Extend.ControlEx.ShadowButtonGroup shadowButtonGroup2;
        private System.Windows.Forms.Label label1;
    }
}
