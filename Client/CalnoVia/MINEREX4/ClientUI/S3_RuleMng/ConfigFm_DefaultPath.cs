using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend.ControlEx;

namespace CalnoVia.MINEREX4.ClientUI.S3_RuleMng
{
    /// <summary>
    /// 默认路径设置: the data template, print template and timetable output folders. OK writes
    /// them to the client config and to VC4WinFmApp.
    /// </summary>
    internal class ConfigFm_DefaultPath : Form
    {
        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox DataTemplateTb;
        private TextBox SchedulePrintTemplateTb;
        private TextBox ScheduleOutputTb;
        private Button DataTemplateBtn;
        private Button SchedulePrintTemplateBtn;
        private Button ScheduleOutputBtn;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;

        public ConfigFm_DefaultPath()
        {
            InitializeComponent();
        }

        private void ConfigFm_DefaultPath_Load(object sender, EventArgs e)
        {
            DataTemplateTb.Text = VC4WinFmApp.Path_DataTemplate;
            SchedulePrintTemplateTb.Text = VC4WinFmApp.Path_SchedulePrintTemplate;
            ScheduleOutputTb.Text = VC4WinFmApp.Path_ScheduleOutput;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void SelectFolder(TextBox pathTb)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = pathTb.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    pathTb.Text = dlg.SelectedPath;
            }
        }

        private void DataTemplateBtn_Click(object sender, EventArgs e)
        {
            SelectFolder(DataTemplateTb);
        }

        private void SchedulePrintTemplateBtn_Click(object sender, EventArgs e)
        {
            SelectFolder(SchedulePrintTemplateTb);
        }

        private void ScheduleOutputBtn_Click(object sender, EventArgs e)
        {
            SelectFolder(ScheduleOutputTb);
        }

        private void ConfigFm_DefaultPath_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK) return;

            VC4WinFmApp.Path_DataTemplate = DataTemplateTb.Text.Trim();
            VC4WinFmApp.Path_SchedulePrintTemplate = SchedulePrintTemplateTb.Text.Trim();
            VC4WinFmApp.Path_ScheduleOutput = ScheduleOutputTb.Text.Trim();
            VCClientAppCommon.ClientAppConfig.WriteString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_DataTemplate, VC4WinFmApp.Path_DataTemplate);
            VCClientAppCommon.ClientAppConfig.WriteString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_SchedulePrintTemplate, VC4WinFmApp.Path_SchedulePrintTemplate);
            VCClientAppCommon.ClientAppConfig.WriteString(VCClientAppCommon.ConstStrCommon, VCClientAppCommon.AppConfigKeyName_Path_ScheduleOutput, VC4WinFmApp.Path_ScheduleOutput);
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.DataTemplateTb = new TextBox();
            this.SchedulePrintTemplateTb = new TextBox();
            this.ScheduleOutputTb = new TextBox();
            this.DataTemplateBtn = new Button();
            this.SchedulePrintTemplateBtn = new Button();
            this.ScheduleOutputBtn = new Button();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Text = "数据模板目录";
            // 
            // DataTemplateTb
            // 
            this.DataTemplateTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.DataTemplateTb.Location = new Point(110, 16);
            this.DataTemplateTb.Name = "DataTemplateTb";
            this.DataTemplateTb.Size = new Size(300, 21);
            this.DataTemplateTb.TabIndex = 0;
            // 
            // DataTemplateBtn
            // 
            this.DataTemplateBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.DataTemplateBtn.Location = new Point(416, 15);
            this.DataTemplateBtn.Name = "DataTemplateBtn";
            this.DataTemplateBtn.Size = new Size(40, 23);
            this.DataTemplateBtn.TabIndex = 1;
            this.DataTemplateBtn.Text = "...";
            this.DataTemplateBtn.UseVisualStyleBackColor = true;
            this.DataTemplateBtn.Click += new EventHandler(this.DataTemplateBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 52);
            this.label2.Name = "label2";
            this.label2.Text = "打印模板目录";
            // 
            // SchedulePrintTemplateTb
            // 
            this.SchedulePrintTemplateTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SchedulePrintTemplateTb.Location = new Point(110, 48);
            this.SchedulePrintTemplateTb.Name = "SchedulePrintTemplateTb";
            this.SchedulePrintTemplateTb.Size = new Size(300, 21);
            this.SchedulePrintTemplateTb.TabIndex = 2;
            // 
            // SchedulePrintTemplateBtn
            // 
            this.SchedulePrintTemplateBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.SchedulePrintTemplateBtn.Location = new Point(416, 47);
            this.SchedulePrintTemplateBtn.Name = "SchedulePrintTemplateBtn";
            this.SchedulePrintTemplateBtn.Size = new Size(40, 23);
            this.SchedulePrintTemplateBtn.TabIndex = 3;
            this.SchedulePrintTemplateBtn.Text = "...";
            this.SchedulePrintTemplateBtn.UseVisualStyleBackColor = true;
            this.SchedulePrintTemplateBtn.Click += new EventHandler(this.SchedulePrintTemplateBtn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 84);
            this.label3.Name = "label3";
            this.label3.Text = "课表输出目录";
            // 
            // ScheduleOutputTb
            // 
            this.ScheduleOutputTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ScheduleOutputTb.Location = new Point(110, 80);
            this.ScheduleOutputTb.Name = "ScheduleOutputTb";
            this.ScheduleOutputTb.Size = new Size(300, 21);
            this.ScheduleOutputTb.TabIndex = 4;
            // 
            // ScheduleOutputBtn
            // 
            this.ScheduleOutputBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ScheduleOutputBtn.Location = new Point(416, 79);
            this.ScheduleOutputBtn.Name = "ScheduleOutputBtn";
            this.ScheduleOutputBtn.Size = new Size(40, 23);
            this.ScheduleOutputBtn.TabIndex = 5;
            this.ScheduleOutputBtn.Text = "...";
            this.ScheduleOutputBtn.UseVisualStyleBackColor = true;
            this.ScheduleOutputBtn.Click += new EventHandler(this.ScheduleOutputBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(468, 53);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(390, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.OkBtn.DialogResult = DialogResult.OK;
            this.OkBtn.Location = new Point(318, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new Size(66, 23);
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // ConfigFm_DefaultPath
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(468, 173);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DataTemplateTb);
            this.Controls.Add(this.DataTemplateBtn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SchedulePrintTemplateTb);
            this.Controls.Add(this.SchedulePrintTemplateBtn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ScheduleOutputTb);
            this.Controls.Add(this.ScheduleOutputBtn);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigFm_DefaultPath";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "默认路径";
            this.FormClosing += new FormClosingEventHandler(this.ConfigFm_DefaultPath_FormClosing);
            this.Load += new EventHandler(this.ConfigFm_DefaultPath_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
