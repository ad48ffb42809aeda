using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// Dialog for one line of text. OK returns the text, Cancel returns null.
    /// </summary>
    public class InputStringFm : Form
    {
        private IContainer components;
        private Label TitleLb;
        private TextBox ValueTb;
        private Button OkBtn;
        private Button CancelBtn;

        public InputStringFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 弹出输入框，返回输入的字符串，取消返回null
        /// </summary>
        /// <param name="title">提示</param>
        /// <param name="oldValue">原值</param>
        /// <param name="passwordChar">密码字符，(char)0 表示明文</param>
        public static string GetInputString(string title, string oldValue, char passwordChar = (char)0)
        {
            using (InputStringFm fm = new InputStringFm())
            {
                fm.Text = title;
                fm.TitleLb.Text = title + ":";
                fm.ValueTb.Text = oldValue;
                fm.ValueTb.PasswordChar = passwordChar;
                if (fm.ShowDialog() == DialogResult.OK)
                    return fm.ValueTb.Text;
                return null;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            TitleLb = new Label();
            ValueTb = new TextBox();
            OkBtn = new Button();
            CancelBtn = new Button();
            SuspendLayout();
            // 
            // TitleLb
            // 
            TitleLb.AutoSize = true;
            TitleLb.Location = new Point(12, 15);
            TitleLb.Name = "TitleLb";
            TitleLb.Size = new Size(29, 12);
            TitleLb.TabIndex = 0;
            TitleLb.Text = "输入:";
            // 
            // ValueTb
            // 
            ValueTb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ValueTb.Location = new Point(14, 36);
            ValueTb.Name = "ValueTb";
            ValueTb.Size = new Size(356, 21);
            ValueTb.TabIndex = 1;
            // 
            // OkBtn
            // 
            OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(214, 70);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(75, 23);
            OkBtn.TabIndex = 2;
            OkBtn.Text = "确定";
            OkBtn.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(295, 70);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(75, 23);
            CancelBtn.TabIndex = 3;
            CancelBtn.Text = "取消";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // InputStringFm
            // 
            AcceptButton = OkBtn;
            CancelButton = CancelBtn;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 105);
            Controls.Add(CancelBtn);
            Controls.Add(OkBtn);
            Controls.Add(ValueTb);
            Controls.Add(TitleLb);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputStringFm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "输入";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
