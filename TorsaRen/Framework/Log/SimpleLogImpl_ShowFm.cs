using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Framework.Log
{
    /// <summary>
    /// Window that lists the lines of SimpleLogImpl_Show. The level chosen here is shared by every
    /// SimpleLogImpl_Show.
    /// </summary>
    public class SimpleLogImpl_ShowFm : Form
    {
        private static LogLevel level = LogLevel.All;

        /// <summary>
        /// 显示日志的级别
        /// </summary>
        public static LogLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        private IContainer components;
        private TextBox LogTb;
        private Label LevelLb;
        private ComboBox LevelCb;
        private Button ClearBtn;

        public SimpleLogImpl_ShowFm()
        {
            InitializeComponent();
            foreach (LogLevel item in Enum.GetValues(typeof(LogLevel)))
                LevelCb.Items.Add(item);
            LevelCb.SelectedItem = Level;
        }

        /// <summary>
        /// 添加一行日志
        /// </summary>
        public void AddLog(string log)
        {
            LogTb.AppendText(log + Environment.NewLine);
        }

        private void LevelCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LevelCb.SelectedItem != null)
                Level = (LogLevel)LevelCb.SelectedItem;
        }

        private void ClearBtn_Click(object sender, EventArgs e)
        {
            LogTb.Clear();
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
            LogTb = new TextBox();
            LevelLb = new Label();
            LevelCb = new ComboBox();
            ClearBtn = new Button();
            SuspendLayout();
            // 
            // LogTb
            // 
            LogTb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LogTb.Location = new Point(12, 39);
            LogTb.Multiline = true;
            LogTb.Name = "LogTb";
            LogTb.ReadOnly = true;
            LogTb.ScrollBars = ScrollBars.Both;
            LogTb.Size = new Size(560, 310);
            LogTb.TabIndex = 3;
            LogTb.WordWrap = false;
            // 
            // LevelLb
            // 
            LevelLb.AutoSize = true;
            LevelLb.Location = new Point(12, 15);
            LevelLb.Name = "LevelLb";
            LevelLb.Size = new Size(65, 12);
            LevelLb.TabIndex = 0;
            LevelLb.Text = "日志级别(&L):";
            // 
            // LevelCb
            // 
            LevelCb.DropDownStyle = ComboBoxStyle.DropDownList;
            LevelCb.Location = new Point(95, 12);
            LevelCb.Name = "LevelCb";
            LevelCb.Size = new Size(100, 20);
            LevelCb.TabIndex = 1;
            LevelCb.SelectedIndexChanged += new EventHandler(LevelCb_SelectedIndexChanged);
            // 
            // ClearBtn
            // 
            ClearBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ClearBtn.Location = new Point(497, 10);
            ClearBtn.Name = "ClearBtn";
            ClearBtn.Size = new Size(75, 23);
            ClearBtn.TabIndex = 2;
            ClearBtn.Text = "清除(&C)";
            ClearBtn.UseVisualStyleBackColor = true;
            ClearBtn.Click += new EventHandler(ClearBtn_Click);
            // 
            // SimpleLogImpl_ShowFm
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 361);
            Controls.Add(ClearBtn);
            Controls.Add(LevelCb);
            Controls.Add(LevelLb);
            Controls.Add(LogTb);
            Name = "SimpleLogImpl_ShowFm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "日志";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
