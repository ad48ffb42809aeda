using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace View.ClientUI.New.ViewSchedule
{
    /// <summary>
    /// 课表调整说明
    /// </summary>
    public class ScheduleHelpFm : Form
    {
        private IContainer components = null;
        private TextBox HelpTb;
        private Panel panel1;
        protected Button CancelBtn;

        public ScheduleHelpFm()
        {
            InitializeComponent();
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
            this.HelpTb = new TextBox();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // HelpTb
            // 
            this.HelpTb.Dock = DockStyle.Fill;
            this.HelpTb.Multiline = true;
            this.HelpTb.Name = "HelpTb";
            this.HelpTb.ReadOnly = true;
            this.HelpTb.ScrollBars = ScrollBars.Vertical;
            this.HelpTb.TabIndex = 0;
            this.HelpTb.Text = "课表调整说明\r\n\r\n"
                + "1. 单击课节：选中该课节，课表中可交换的时间以颜色标出，颜色含义见“配色”设置。\r\n"
                + "2. 拖动课节：把课节拖到目标时间即可移动或交换课程；预排课和锁定的课节不能拖动。\r\n"
                + "3. 右键菜单：打开参考课表，锁定或解锁课节及同类课节。\r\n"
                + "4. 换课：为选中的课节单独指定科目、教师和教室；换课记录中可以查看和删除。\r\n"
                + "5. 锁定/解锁、清空：作用于当前课表中的课节。\r\n"
                + "6. 调整后请保存，未保存的修改在关闭方案时会提示。";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(492, 53);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(414, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(66, 23);
            this.CancelBtn.Text = "关闭";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // ScheduleHelpFm
            // 
            this.CancelButton = this.CancelBtn;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(492, 313);
            this.Controls.Add(this.HelpTb);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "ScheduleHelpFm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "帮助";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
