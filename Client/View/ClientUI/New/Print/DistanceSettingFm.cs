using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class.Print;
using ClientAppCommon = CalnoVia.MINEREX.BizLogic.VCClientAppCommon;

namespace View.ClientUI.New.Print
{
    /// <summary>
    /// 页边距设置. Margins are stored as multiples of the subtitle font's pixel height, the way the
    /// print previews read them back.
    /// </summary>
    public class DistanceSettingFm : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericUpDown TopNud;
        private NumericUpDown BottomNud;
        private NumericUpDown LeftNud;
        private NumericUpDown RightNud;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;

        public DistanceSettingFm()
        {
            InitializeComponent();
        }

        private void DistanceSettingFm_Load(object sender, EventArgs e)
        {
            TopNud.Value = ClientAppCommon.UserEnv.UserConfig.LoadInt32(NameHelper.PrintEntry, NameHelper.PrintMarginTop, 6);
            BottomNud.Value = ClientAppCommon.UserEnv.UserConfig.LoadInt32(NameHelper.PrintEntry, NameHelper.PrintMarginBottom, 4);
            LeftNud.Value = ClientAppCommon.UserEnv.UserConfig.LoadInt32(NameHelper.PrintEntry, NameHelper.PrintMarginLeft, 4);
            RightNud.Value = ClientAppCommon.UserEnv.UserConfig.LoadInt32(NameHelper.PrintEntry, NameHelper.PrintMarginRight, 4);
        }

        private void DistanceSettingFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK) return;
            ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry, NameHelper.PrintMarginTop, (int)TopNud.Value);
            ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry, NameHelper.PrintMarginBottom, (int)BottomNud.Value);
            ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry, NameHelper.PrintMarginLeft, (int)LeftNud.Value);
            ClientAppCommon.UserEnv.UserConfig.WriteInt32(NameHelper.PrintEntry, NameHelper.PrintMarginRight, (int)RightNud.Value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void AddRow(int top, Label label, string text, NumericUpDown nud)
        {
            label.AutoSize = true;
            label.Location = new Point(20, top + 4);
            label.Text = text;
            nud.Location = new Point(100, top);
            nud.Maximum = 50;
            nud.Size = new Size(80, 21);
            this.Controls.Add(label);
            this.Controls.Add(nud);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.TopNud = new NumericUpDown();
            this.BottomNud = new NumericUpDown();
            this.LeftNud = new NumericUpDown();
            this.RightNud = new NumericUpDown();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            ((ISupportInitialize)(this.TopNud)).BeginInit();
            ((ISupportInitialize)(this.BottomNud)).BeginInit();
            ((ISupportInitialize)(this.LeftNud)).BeginInit();
            ((ISupportInitialize)(this.RightNud)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.AddRow(20, this.label1, "上边距", this.TopNud);
            this.AddRow(52, this.label2, "下边距", this.BottomNud);
            this.AddRow(84, this.label3, "左边距", this.LeftNud);
            this.AddRow(116, this.label4, "右边距", this.RightNud);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(272, 53);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(194, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(122, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // DistanceSettingFm
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(272, 213);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistanceSettingFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "页边距设置（字高倍数）";
            this.FormClosing += new FormClosingEventHandler(this.DistanceSettingFm_FormClosing);
            this.Load += new EventHandler(this.DistanceSettingFm_Load);
            ((ISupportInitialize)(this.TopNud)).EndInit();
            ((ISupportInitialize)(this.BottomNud)).EndInit();
            ((ISupportInitialize)(this.LeftNud)).EndInit();
            ((ISupportInitialize)(this.RightNud)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
