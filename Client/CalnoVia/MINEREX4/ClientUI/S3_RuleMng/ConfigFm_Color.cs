using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI.S3_RuleMng
{
    /// <summary>
    /// 课表配色设置. Edits a copy of VC4WinFmApp.ColorCfg; OK copies it back and saves it.
    /// </summary>
    internal class ConfigFm_Color : Form
    {
        private IContainer components = null;
        private VcViewColorConfig colorCfg;
        private TableLayoutPanel ColorTlp;
        private Button ClashColorBtn;
        private Button RuleEstopBtn;
        private Button RuleIllBtn;
        private Button RuleFineBtn;
        private Button RuleBestBtn;
        private Button FocusedBackColorBtn;
        private Button LikeFocusedBackColorBtn;
        private Button DropSourceActsBtn;
        private Button DropTargetActsBtn;
        private Panel panel1;
        private Button DefaultRGBtn;
        private Button DefaultRBBtn;
        protected Button CancelBtn;
        protected Button OkBtn;

        public ConfigFm_Color()
        {
            InitializeComponent();
        }

        private void ConfigFm_Color_Load(object sender, EventArgs e)
        {
            colorCfg = new VcViewColorConfig(VCClientAppCommon.UserEnv.UserConfig);
            colorCfg.SetValue(VC4WinFmApp.ColorCfg);
            ShowColors();
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void ShowColors()
        {
            ClashColorBtn.BackColor = colorCfg.ClashColor;
            RuleEstopBtn.BackColor = colorCfg.RuleEstop;
            RuleIllBtn.BackColor = colorCfg.RuleIll;
            RuleFineBtn.BackColor = colorCfg.RuleFine;
            RuleBestBtn.BackColor = colorCfg.RuleBest;
            FocusedBackColorBtn.BackColor = colorCfg.FocusedBackColor;
            LikeFocusedBackColorBtn.BackColor = colorCfg.LikeFocusedBackColor;
            DropSourceActsBtn.BackColor = colorCfg.DropSourceActs;
            DropTargetActsBtn.BackColor = colorCfg.DropTargetActs;
        }

        private void ColorBtn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = btn.BackColor;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                btn.BackColor = dlg.Color;
            }
            colorCfg.ClashColor = ClashColorBtn.BackColor;
            colorCfg.RuleEstop = RuleEstopBtn.BackColor;
            colorCfg.RuleIll = RuleIllBtn.BackColor;
            colorCfg.RuleFine = RuleFineBtn.BackColor;
            colorCfg.RuleBest = RuleBestBtn.BackColor;
            colorCfg.FocusedBackColor = FocusedBackColorBtn.BackColor;
            colorCfg.LikeFocusedBackColor = LikeFocusedBackColorBtn.BackColor;
            colorCfg.DropSourceActs = DropSourceActsBtn.BackColor;
            colorCfg.DropTargetActs = DropTargetActsBtn.BackColor;
        }

        private void DefaultRGBtn_Click(object sender, EventArgs e)
        {
            colorCfg.LoadDefaultColor_RG();
            ShowColors();
        }

        private void DefaultRBBtn_Click(object sender, EventArgs e)
        {
            colorCfg.LoadDefaultColor_RB();
            ShowColors();
        }

        private void ConfigFm_Color_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                VC4WinFmApp.ColorCfg.SetValue(colorCfg);
                VC4WinFmApp.ColorCfg.SaveColor();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button AddColorRow(int row, string text)
        {
            Label label = new Label();
            label.Anchor = AnchorStyles.Left;
            label.AutoSize = true;
            label.Text = text;
            Button btn = new Button();
            btn.Dock = DockStyle.Fill;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Click += new EventHandler(this.ColorBtn_Click);
            this.ColorTlp.Controls.Add(label, 0, row);
            this.ColorTlp.Controls.Add(btn, 1, row);
            return btn;
        }

        private void InitializeComponent()
        {
            this.ColorTlp = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.DefaultRGBtn = new Button();
            this.DefaultRBBtn = new Button();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.ColorTlp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ColorTlp
            // 
            this.ColorTlp.ColumnCount = 2;
            this.ColorTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            this.ColorTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.ColorTlp.Dock = DockStyle.Fill;
            this.ColorTlp.Name = "ColorTlp";
            this.ColorTlp.Padding = new Padding(10);
            this.ColorTlp.RowCount = 9;
            for (int i = 0; i < 9; i++)
                this.ColorTlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.ClashColorBtn = AddColorRow(0, "冲突");
            this.RuleEstopBtn = AddColorRow(1, "禁排");
            this.RuleIllBtn = AddColorRow(2, "较差");
            this.RuleFineBtn = AddColorRow(3, "较合适");
            this.RuleBestBtn = AddColorRow(4, "非常好");
            this.FocusedBackColorBtn = AddColorRow(5, "选中背景");
            this.LikeFocusedBackColorBtn = AddColorRow(6, "相关背景");
            this.DropSourceActsBtn = AddColorRow(7, "拖动源课");
            this.DropTargetActsBtn = AddColorRow(8, "拖动目标课");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.DefaultRGBtn);
            this.panel1.Controls.Add(this.DefaultRBBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(392, 53);
            // 
            // DefaultRGBtn
            // 
            this.DefaultRGBtn.Location = new Point(12, 18);
            this.DefaultRGBtn.Name = "DefaultRGBtn";
            this.DefaultRGBtn.Size = new Size(75, 23);
            this.DefaultRGBtn.Text = "红绿默认";
            this.DefaultRGBtn.UseVisualStyleBackColor = true;
            this.DefaultRGBtn.Click += new EventHandler(this.DefaultRGBtn_Click);
            // 
            // DefaultRBBtn
            // 
            this.DefaultRBBtn.Location = new Point(93, 18);
            this.DefaultRBBtn.Name = "DefaultRBBtn";
            this.DefaultRBBtn.Size = new Size(75, 23);
            this.DefaultRBBtn.Text = "红蓝默认";
            this.DefaultRBBtn.UseVisualStyleBackColor = true;
            this.DefaultRBBtn.Click += new EventHandler(this.DefaultRBBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(314, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(242, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // ConfigFm_Color
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 353);
            this.Controls.Add(this.ColorTlp);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigFm_Color";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "课表配色";
            this.FormClosing += new FormClosingEventHandler(this.ConfigFm_Color_FormClosing);
            this.Load += new EventHandler(this.ConfigFm_Color_Load);
            this.ColorTlp.ResumeLayout(false);
            this.ColorTlp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
