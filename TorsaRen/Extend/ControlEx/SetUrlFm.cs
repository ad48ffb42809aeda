/*
 * A dialog for editing one string value. The caller sets SetObject to caption the form and label
 * the field, sets Value to preload the text, and may set Test to enable a button that reports the
 * callback's success or failure through ExUI.ShowInfo. When the dialog is shown, OK stays disabled
 * until the text is edited. The OK and Cancel buttons set the matching DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TorsaRen.Extend.ControlEx
{
    public class SetUrlFm : Form
    {
        private TestValue test;
        private string setObject;
        private IContainer components;
        private Button btOk;
        private Button btTest;
        private TextBox textBox1;
        private Label label1;
        private Button btCancel;

        /// <summary>
        /// 提供测试回调
        /// </summary>
        public TestValue Test
        {
            get { return test; }
            set
            {
                test = value;
                // The test button is usable only while a callback is assigned, and assigning null
                // disables it again.
                btTest.Enabled = test != null;
            }
        }
        /// <summary>
        /// 设置值的对象
        /// </summary>
        public string SetObject
        {
            get { return setObject; }
            // The ampersand in the label text makes Alt+S the access key for the field.
            set { setObject = value; this.Text = "设置:" + setObject; label1.Text = setObject + "(&S):"; }
        }
        /// <summary>
        /// 获得设置好的当前字符串
        /// </summary>
        public string Value
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SetUrlFm()
        {
            InitializeComponent();
        }

        private void btTest_Click(object sender, EventArgs e)
        {
            ExUI.ShowInfo("路径测试" + (Test(textBox1.Text) ? "成功" : "失败"));
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Any edit enables OK, even one that restores the original text.
            btOk.Enabled = true;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.Text = textBox1.Text;
        }

        private void SetStringForm_Shown(object sender, EventArgs e)
        {
            // Setting Value before the dialog is shown fires TextChanged and enables OK. Disabling
            // OK here undoes that, so only edits made after the dialog appears enable it.
            btOk.Enabled = false;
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
            btOk = new Button();
            btTest = new Button();
            textBox1 = new TextBox();
            label1 = new Label();
            btCancel = new Button();
            SuspendLayout();
            // 
            // btOk
            // 
            btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btOk.DialogResult = DialogResult.OK;
            btOk.Enabled = false;
            btOk.Location = new Point(340, 129);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 0;
            btOk.Text = "确定";
            btOk.UseVisualStyleBackColor = true;
            // 
            // btTest
            // 
            btTest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btTest.Enabled = false;
            btTest.Location = new Point(458, 74);
            btTest.Name = "btTest";
            btTest.Size = new Size(52, 23);
            btTest.TabIndex = 1;
            btTest.Text = "路径测试";
            btTest.UseVisualStyleBackColor = true;
            btTest.Click += new EventHandler(btTest_Click);
            // 
            // textBox1
            // 
            textBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(95, 75);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(341, 21);
            textBox1.TabIndex = 2;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            textBox1.Leave += new EventHandler(textBox1_Leave);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(32, 42);
            label1.Name = "label1";
            label1.Size = new Size(77, 12);
            label1.TabIndex = 3;
            label1.Text = "设置值(&S):";
            // 
            // btCancel
            // 
            btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Location = new Point(435, 129);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(75, 23);
            btCancel.TabIndex = 4;
            btCancel.Text = "取消";
            btCancel.UseVisualStyleBackColor = true;
            // 
            // SetUrlFm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(542, 173);
            Controls.Add(btCancel);
            Controls.Add(label1);
            Controls.Add(textBox1);
            Controls.Add(btTest);
            Controls.Add(btOk);
            MaximumSize = new Size(1024, 200);
            MinimizeBox = false;
            MinimumSize = new Size(320, 200);
            Name = "SetUrlFm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "设置";
            Shown += new EventHandler(SetStringForm_Shown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
