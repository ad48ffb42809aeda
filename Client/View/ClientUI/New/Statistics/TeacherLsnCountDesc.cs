using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace View.ClientUI.New.Statistics
{
    /// <summary>
    /// 统计规则说明: how the teacher period statistics are counted.
    /// </summary>
    public class TeacherLsnCountDesc : Form
    {
        private IContainer components = null;
        private TextBox txtDesc;
        private Button btnClose;

        public TeacherLsnCountDesc()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtDesc = new TextBox();
            this.btnClose = new Button();
            this.SuspendLayout();
            // txtDesc
            this.txtDesc.Dock = DockStyle.Top;
            this.txtDesc.Height = 300;
            this.txtDesc.Multiline = true;
            this.txtDesc.ReadOnly = true;
            this.txtDesc.ScrollBars = ScrollBars.Vertical;
            this.txtDesc.Text = string.Join(Environment.NewLine, new string[]
            {
                "1. 统计时间内的每一天，按当天是课表中的第几天取该天的课程，已设置的临时调课按调后的位置计算。",
                "2. 排除时间中勾选的节次不计；只设置了班级的日期，不计这些班级的课程；节次全选且不设班级的日期整天不计。",
                "3. 代课：代课教师计入代课节数，被代课的教师不计这些节数。",
                "4. 早自习、午读、晚自习按节次所在的时段分别统计，上午、下午的节次计入正课节数。",
                "5. 连堂课计2节；单双周课每次计半节。",
                "6. 加权数 = 各节课的节数 × 教师权重 × 科目权重 × 班级权重 之和，权重在“加权设置”中设定。",
                "7. 每位教师一行，所教科目用逗号隔开，各项节数为所有科目之和。"
            });
            // btnClose
            this.btnClose.Location = new Point(400, 310);
            this.btnClose.Size = new Size(80, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // TeacherLsnCountDesc
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(500, 350);
            this.Controls.Add(this.txtDesc);
            this.Controls.Add(this.btnClose);
            this.Font = new Font("微软雅黑", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeacherLsnCountDesc";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "统计规则说明";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
