using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using Data;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;

namespace View.ClientUI.New.TempAdjust
{
    /// <summary>
    /// 发送短信. Makes one notice per teacher of the chosen changes, with the teacher's phone
    /// number. The client has no SMS gateway of its own, so the notices are copied to the
    /// clipboard for the school's SMS platform.
    /// </summary>
    public class SendSmsFm : Form
    {
        /// <summary>
        /// 要通知的调课记录
        /// </summary>
        public List<EnVCTempChangeAct> Temps { get; set; }

        private IContainer components = null;
        private DataGridView dgvSms;
        private DataGridViewTextBoxColumn 教师;
        private DataGridViewTextBoxColumn 手机号码;
        private DataGridViewTextBoxColumn 短信内容;
        private Panel panel1;
        private Button btnCopy;
        private Button btnClose;

        public SendSmsFm()
        {
            InitializeComponent();
        }

        private void SendSmsFm_Load(object sender, EventArgs e)
        {
            var texts = new Dictionary<long, StringBuilder>();
            var teachers = new Dictionary<long, EnVCTeacher>();
            foreach (EnVCTempChangeAct temp in this.Temps ?? new List<EnVCTempChangeAct>())
            {
                foreach (EnVCTeacher teacher in temp.Teachers)
                {
                    if (!texts.ContainsKey(teacher.AutoId))
                    {
                        teachers[teacher.AutoId] = teacher;
                        texts[teacher.AutoId] = new StringBuilder(teacher.Name + "老师，" + temp.BeginTimeStr + "至" + temp.EndTimeStr + "课程变动：");
                    }
                    texts[teacher.AutoId].Append(temp.SquadNames + " " + temp.SubjectNames + " " + temp.TimeOldStr + " 调至 " + temp.TimeNewStr + "；");
                }
            }
            foreach (var item in texts)
                this.dgvSms.Rows.Add(teachers[item.Key].Name, teachers[item.Key].Telephone, item.Value.ToString());

            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            var text = new StringBuilder();
            foreach (DataGridViewRow row in this.dgvSms.Rows)
                text.AppendLine(row.Cells[1].Value + "\t" + row.Cells[2].Value);
            if (text.Length == 0) return;
            Clipboard.SetText(text.ToString());
            ExUI.ShowInfo("短信内容已复制，可粘贴到短信平台发送");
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
            this.dgvSms = new DataGridView();
            this.教师 = new DataGridViewTextBoxColumn();
            this.手机号码 = new DataGridViewTextBoxColumn();
            this.短信内容 = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.btnCopy = new Button();
            this.btnClose = new Button();
            ((ISupportInitialize)(this.dgvSms)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // dgvSms
            this.dgvSms.AllowUserToAddRows = false;
            this.dgvSms.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSms.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvSms.BackgroundColor = Color.White;
            this.dgvSms.Columns.AddRange(new DataGridViewColumn[] { this.教师, this.手机号码, this.短信内容 });
            this.dgvSms.Dock = DockStyle.Fill;
            this.dgvSms.RowHeadersVisible = false;
            this.教师.HeaderText = "教师";
            this.教师.FillWeight = 15;
            this.教师.ReadOnly = true;
            this.手机号码.HeaderText = "手机号码";
            this.手机号码.FillWeight = 20;
            this.短信内容.HeaderText = "短信内容";
            this.短信内容.FillWeight = 65;
            this.短信内容.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // panel1
            this.panel1.Controls.Add(this.btnCopy);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 45;
            // btnCopy
            this.btnCopy.Location = new Point(480, 9);
            this.btnCopy.Size = new Size(100, 28);
            this.btnCopy.Text = "复制短信";
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // btnClose
            this.btnClose.Location = new Point(590, 9);
            this.btnClose.Size = new Size(80, 28);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // SendSmsFm
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(690, 420);
            this.Controls.Add(this.dgvSms);
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 10F);
            this.Name = "SendSmsFm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "发送短信";
            this.Load += new EventHandler(this.SendSmsFm_Load);
            ((ISupportInitialize)(this.dgvSms)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
