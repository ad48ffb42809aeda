using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.BaseMsg.Imp
{
    /// <summary>
    /// 导入基础数据: reads the sheet of <typeparamref name="TEtp"/> from an Excel file and adds every row
    /// through <see cref="AddRow"/>; rows the engine refuses are shown and counted as failures.
    /// </summary>
    public abstract class BaseDataImpFm<TEtp> : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox FileTb;
        private Button FileBtn;
        private Button TemplateBtn;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        private string itemName;

        /// <param name="itemName">what one row is, e.g. 教师: gives the title and the template file name</param>
        protected BaseDataImpFm(string itemName)
        {
            this.itemName = itemName;
            InitializeComponent();
        }

        /// <summary>
        /// Adds one row; returns null when it was added, otherwise the failure text to show.
        /// </summary>
        protected abstract string AddRow(TEtp etp);

        private void BaseDataImpFm_Load(object sender, EventArgs e)
        {
            OkBtn.Enabled = false;
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void FileTb_TextChanged(object sender, EventArgs e)
        {
            OkBtn.Enabled = !string.IsNullOrEmpty(FileTb.Text.Trim());
        }

        private void FileBtn_Click(object sender, EventArgs e)
        {
            string path = ExFileDialog.GetOpenFileName("xls文件(.xls)|*.xls", null, VC4WinFmApp.Path_DataImport);
            if (!string.IsNullOrEmpty(path))
                FileTb.Text = path;
        }

        private void TemplateBtn_Click(object sender, EventArgs e)
        {
            string path = ExFileDialog.GetSaveFileName("xls文件(.xls)|*.xls", itemName + "导入模板.xls", VC4WinFmApp.Path_DataExport);
            if (string.IsNullOrEmpty(path)) return;
            KeyText<bool> ret = VCClientAppCommon.ExcelImportExport.CreateTempletPlane<TEtp>(path);
            if (ret.Key)
                ExUI.ShowInfo("模板已生成：" + path);
            else
                ExUI.ShowErrInfo("模板生成失败：" + ret.Text);
        }

        /// <summary>
        /// OK imports the file; a file that cannot be read keeps the dialog open.
        /// </summary>
        private void BaseDataImpFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK) return;

            var ret = VCClientAppCommon.ExcelImportExport.ImportPlane<TEtp>(FileTb.Text.Trim());
            if (ret.Key == null)
            {
                ExUI.ShowErrInfo("导入文件解析失败. " + ret.Text);
                e.Cancel = true;
                return;
            }
            int iCnt = 0;
            int iCnt2 = 0;
            foreach (TEtp etp in ret.Key)
            {
                string err = AddRow(etp);
                if (err == null)
                {
                    iCnt++;
                }
                else
                {
                    ExUI.ShowErrInfo(err);
                    iCnt2++;
                }
            }
            ExUI.ShowInfo("导入成功:" + iCnt + ",失败:" + iCnt2);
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
            this.FileTb = new TextBox();
            this.FileBtn = new Button();
            this.TemplateBtn = new Button();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OkBtn = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Text = "Excel文件";
            // 
            // FileTb
            // 
            this.FileTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.FileTb.Location = new Point(80, 20);
            this.FileTb.Name = "FileTb";
            this.FileTb.Size = new Size(330, 21);
            this.FileTb.TabIndex = 0;
            this.FileTb.TextChanged += new EventHandler(this.FileTb_TextChanged);
            // 
            // FileBtn
            // 
            this.FileBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.FileBtn.Location = new Point(416, 19);
            this.FileBtn.Name = "FileBtn";
            this.FileBtn.Size = new Size(40, 23);
            this.FileBtn.TabIndex = 1;
            this.FileBtn.Text = "...";
            this.FileBtn.UseVisualStyleBackColor = true;
            this.FileBtn.Click += new EventHandler(this.FileBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TemplateBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(468, 53);
            // 
            // TemplateBtn
            // 
            this.TemplateBtn.Location = new Point(12, 18);
            this.TemplateBtn.Name = "TemplateBtn";
            this.TemplateBtn.Size = new Size(90, 23);
            this.TemplateBtn.Text = "导出模板";
            this.TemplateBtn.UseVisualStyleBackColor = true;
            this.TemplateBtn.Click += new EventHandler(this.TemplateBtn_Click);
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
            this.OkBtn.Text = "导入";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // BaseDataImpFm
            // 
            this.AcceptButton = this.OkBtn;
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(468, 113);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FileTb);
            this.Controls.Add(this.FileBtn);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = this.GetType().Name;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "导入" + itemName;
            this.FormClosing += new FormClosingEventHandler(this.BaseDataImpFm_FormClosing);
            this.Load += new EventHandler(this.BaseDataImpFm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
