/*
 * A small WinForms test window whose four buttons each hand off to ImportImpl_myzan10 or
 * ImportImpl_myzan10_Fm. Two call the static ToExcel and ToClassFile, one asks for a data file and
 * passes its path to LoadSolutionData, and the last opens ImportImpl_myzan10_Fm modally. The form
 * keeps no state between clicks beyond its controls.
 */
using TorsaRen.Extend;
using System.Windows.Forms;

namespace CalnoVia.MINEREX.Import
{
    /// <summary>
    /// 导入方案 测试窗体
    /// </summary>
    public class ImportSolutionTestFm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ImportData_myzan10Btn;
        private System.Windows.Forms.Button Myzan10ToClassFileBtn;
        private System.Windows.Forms.Button Myzan10ToExcelBtn;
        private System.Windows.Forms.Button StartBtn;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImportSolutionTestFm()
        {
            this.InitializeComponent();
        }

        private void Myzan10ToExcelBtn_Click(object sender, System.EventArgs e)
        {
            ImportImpl_myzan10.ToExcel();
        }

        private void Myzan10ToClassFileBtn_Click(object sender, System.EventArgs e)
        {
            ImportImpl_myzan10.ToClassFile();
        }

        private void ImportData_myzan10Btn_Click(object sender, System.EventArgs e)
        {
            string filter = "数据文件|*.exc|所有文件|*.*";
            string filename = ExFileDialog.GetOpenFileName(filter, null, null);
            // A null or empty path from the dialog ends the handler before any load is attempted.
            if (string.IsNullOrEmpty(filename)) { return; }

            var val = ImportImpl_myzan10.LoadSolutionData(filename);

            // A null Key in the returned value marks failure, and its Text is appended to the
            // error message; only a non-null Key reaches the success notice.
            if (val.Key == null) { ExUI.ShowErrInfo("手机数据错误：" + val.Text); return; }

            ExUI.ShowInfo("加载数据成功");
        }

        private void StartBtn_Click(object sender, System.EventArgs e)
        {
            ImportImpl_myzan10_Fm fm = new ImportImpl_myzan10_Fm();

            // ShowDialog blocks this handler until the opened form closes.
            fm.ShowDialog();

            return;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container exists; the
            // base class then releases the form itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TabIndex runs from 3 to 6 down the buttons, so Tab moves through Excel export, class
        /// file generation, data load and then Start.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImportData_myzan10Btn = new System.Windows.Forms.Button();
            this.Myzan10ToClassFileBtn = new System.Windows.Forms.Button();
            this.Myzan10ToExcelBtn = new System.Windows.Forms.Button();
            this.StartBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ImportData_myzan10Btn
            // 
            this.ImportData_myzan10Btn.Location = new System.Drawing.Point(32, 138);
            this.ImportData_myzan10Btn.Name = "ImportData_myzan10Btn";
            this.ImportData_myzan10Btn.Size = new System.Drawing.Size(248, 35);
            this.ImportData_myzan10Btn.TabIndex = 5;
            this.ImportData_myzan10Btn.Text = "加载数据";
            this.ImportData_myzan10Btn.UseVisualStyleBackColor = true;
            this.ImportData_myzan10Btn.Click += new System.EventHandler(this.ImportData_myzan10Btn_Click);
            // 
            // Myzan10ToClassFileBtn
            // 
            this.Myzan10ToClassFileBtn.Location = new System.Drawing.Point(32, 97);
            this.Myzan10ToClassFileBtn.Name = "Myzan10ToClassFileBtn";
            this.Myzan10ToClassFileBtn.Size = new System.Drawing.Size(248, 35);
            this.Myzan10ToClassFileBtn.TabIndex = 4;
            this.Myzan10ToClassFileBtn.Text = "生成实体类文件";
            this.Myzan10ToClassFileBtn.UseVisualStyleBackColor = true;
            this.Myzan10ToClassFileBtn.Click += new System.EventHandler(this.Myzan10ToClassFileBtn_Click);
            // 
            // Myzan10ToExcelBtn
            // 
            this.Myzan10ToExcelBtn.Location = new System.Drawing.Point(32, 56);
            this.Myzan10ToExcelBtn.Name = "Myzan10ToExcelBtn";
            this.Myzan10ToExcelBtn.Size = new System.Drawing.Size(248, 35);
            this.Myzan10ToExcelBtn.TabIndex = 3;
            this.Myzan10ToExcelBtn.Text = "导出到Excel";
            this.Myzan10ToExcelBtn.UseVisualStyleBackColor = true;
            this.Myzan10ToExcelBtn.Click += new System.EventHandler(this.Myzan10ToExcelBtn_Click);
            // 
            // StartBtn
            // 
            this.StartBtn.Location = new System.Drawing.Point(215, 249);
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.Size = new System.Drawing.Size(75, 23);
            this.StartBtn.TabIndex = 6;
            this.StartBtn.Text = "开始";
            this.StartBtn.UseVisualStyleBackColor = true;
            this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // ImportSolutionTestFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 460);
            this.Controls.Add(this.StartBtn);
            this.Controls.Add(this.ImportData_myzan10Btn);
            this.Controls.Add(this.Myzan10ToClassFileBtn);
            this.Controls.Add(this.Myzan10ToExcelBtn);
            this.Name = "ImportSolutionTestFm";
            this.Text = "ImportSolutionTestFm";
            this.ResumeLayout(false);
        }
    }
}
