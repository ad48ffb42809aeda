/*
 * A modal dialog that, when shown, fills a date box and three remark boxes from the user config
 * section "StkReMarkHead", with the keys Date, Re1, Re2 and Re3. On OK it writes all four values
 * to that section in StkReMarkHead.ini and closes with DialogResult.OK. Cancel closes through its
 * DialogResult without writing anything.
 */
using System;
using System.Windows.Forms;

namespace View.ClientUI.New.Print
{
    public class ReMarkMsgFm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtDate;
        private TextBox txtRemark1;
        private TextBox txtRemark2;
        private TextBox txtRemark3;
        private Button btnOk;
        private Button btnCancel;

        public ReMarkMsgFm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("StkReMarkHead", "Date", txtDate.Text, "StkReMarkHead.ini");
            CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("StkReMarkHead", "Re1", txtRemark1.Text, "StkReMarkHead.ini");
            CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("StkReMarkHead", "Re2", txtRemark2.Text, "StkReMarkHead.ini");
            CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.WriteString("StkReMarkHead", "Re3", txtRemark3.Text, "StkReMarkHead.ini");
            DialogResult = DialogResult.OK;
        }

        private void ReMarkMsgFm_Load(object sender, EventArgs e)
        {
            // A missing key yields an empty string, so the fields start blank until something has
            // been saved.
            txtDate.Text = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("StkReMarkHead", "Date", "", null);
            txtRemark1.Text = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("StkReMarkHead", "Re1", "", null);
            txtRemark2.Text = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("StkReMarkHead", "Re2", "", null);
            txtRemark3.Text = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig.LoadString("StkReMarkHead", "Re3", "", null);
            // With OK focused, pressing Enter accepts the loaded values unchanged.
            btnOk.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            txtDate = new TextBox();
            txtRemark1 = new TextBox();
            txtRemark2 = new TextBox();
            txtRemark3 = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(25, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(89, 12);
            label1.TabIndex = 0;
            label1.Text = "预约/入库日期：";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(25, 50);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(77, 12);
            label2.TabIndex = 0;
            label2.Text = "备注行1：";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(25, 77);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 12);
            label3.TabIndex = 0;
            label3.Text = "备注行2：";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(25, 103);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 12);
            label4.TabIndex = 0;
            label4.Text = "备注行3：";
            //
            // txtDate
            //
            txtDate.Location = new System.Drawing.Point(128, 17);
            txtDate.Name = "txtDate";
            txtDate.Size = new System.Drawing.Size(201, 21);
            txtDate.TabIndex = 0;
            //
            // txtRemark1
            //
            txtRemark1.Location = new System.Drawing.Point(128, 47);
            txtRemark1.Name = "txtRemark1";
            txtRemark1.Size = new System.Drawing.Size(201, 21);
            txtRemark1.TabIndex = 1;
            //
            // txtRemark2
            //
            txtRemark2.Location = new System.Drawing.Point(128, 74);
            txtRemark2.Name = "txtRemark2";
            txtRemark2.Size = new System.Drawing.Size(201, 21);
            txtRemark2.TabIndex = 2;
            //
            // txtRemark3
            //
            txtRemark3.Location = new System.Drawing.Point(128, 100);
            txtRemark3.Name = "txtRemark3";
            txtRemark3.Size = new System.Drawing.Size(201, 21);
            txtRemark3.TabIndex = 3;
            //
            // btnOk
            //
            btnOk.Location = new System.Drawing.Point(196, 133);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(61, 25);
            btnOk.TabIndex = 4;
            btnOk.Text = "确定";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(263, 133);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(66, 25);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            //
            // ReMarkMsgFm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(365, 170);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(txtRemark3);
            Controls.Add(txtRemark2);
            Controls.Add(txtRemark1);
            Controls.Add(txtDate);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReMarkMsgFm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "备注信息";
            Load += new EventHandler(ReMarkMsgFm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
