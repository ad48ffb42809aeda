/*
 * Shows a dialog for editing the begin and end times and names of class periods in the current
 * solution. On load it reads the saved class times and section sizes, then builds one table row
 * per period: a name box and two HH:mm time pickers, each named after its section index i and
 * period number t. OK finds those same controls by name, builds one record per period and saves
 * the list, and closes the dialog only if the save succeeds. Load must run before OK because it
 * fills SectionSizeArr.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using Data;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using View.ClientUI.Class;

namespace View.ClientUI.New.BaseMsg
{
    public class ClassTimeMsgFm : Form
    {
        /// <summary>
        /// Number of periods in each section, filled in Load and read again in btnOK_Click; both
        /// loops read only indexes 0 to 4.
        /// </summary>
        private int[] SectionSizeArr;
        private IContainer components;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnOK;
        private Button btnCancel;

        public ClassTimeMsgFm()
        {
            InitializeComponent();
        }

        private void ClassTimeMsgFm_Load(object sender, EventArgs e)
        {
            var classTimes = VC4WinFmApp.SolutionMng.GetClassTimes();//获取时间段数据
            var sl = new VcSolution(VC4WinFmApp.SolutionEngine.Solution);
            // Row 0 holds the header labels, hence the +1; with eight periods in all this gives 9
            // rows and a height of 270 px.
            tableLayoutPanel1.RowCount = sl.SectionSizeSum + 1;//设置panel
            tableLayoutPanel1.Height = 30 * tableLayoutPanel1.RowCount;//设置panel
            SectionSizeArr = sl.SectionSizeArr;//段落大小
            // Starts at 1 so that no period row lands on the header row.
            int row = 1;//添加行
            for (int i = 0; i < 5; i++)//添加控件
            {
                var size = SectionSizeArr[i];
                if (size > 0)
                {
                    for (int t = 1; t < size + 1; t++)
                    {
                        // The period key is 100 + i*10 + t; for example, section 2 period 3 gives
                        // 123, and btnOK_Click uses the same formula. FirstOrDefault returns null
                        // when no saved entry has that key.
                        var data = classTimes.FirstOrDefault(item => item.TimeValue == (100 + i * 10 + t));//获取对应时间段数据
                        //添加名称文本框
                        var name = $"{((TimeDaysSection)i).GetDescription()}{t}";
                        TextBox textBox = new TextBox();
                        textBox.Text = name;
                        // btnOK_Click looks this control up by the same name pattern, so the names
                        // in both places must match.
                        textBox.Name = $"TextBox{i}{t}";
                        textBox.Dock = DockStyle.Fill;
                        textBox.TextAlign = HorizontalAlignment.Left;
                        textBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Left;
                        textBox.AutoSize = true;
                        tableLayoutPanel1.Controls.Add(textBox, 0, row);
                        //添加开始时间
                        DateTimePicker dateTimePicker1 = new DateTimePicker();
                        dateTimePicker1.Format = DateTimePickerFormat.Custom;
                        dateTimePicker1.CustomFormat = "HH:mm";
                        dateTimePicker1.Name = $"DateTimePickerBegin{i}{t}";
                        dateTimePicker1.ShowUpDown = true;
                        dateTimePicker1.Width = 60;
                        dateTimePicker1.Left = 15;
                        tableLayoutPanel1.Controls.Add(dateTimePicker1, 1, row);
                        //添加结束时间
                        DateTimePicker dateTimePicker2 = new DateTimePicker();
                        dateTimePicker2.Format = DateTimePickerFormat.Custom;
                        dateTimePicker2.CustomFormat = "HH:mm";
                        dateTimePicker2.Name = $"DateTimePickerEnd{i}{t}";
                        dateTimePicker2.ShowUpDown = true;
                        dateTimePicker2.Width = 60;
                        dateTimePicker2.Left = 15;
                        // row++ moves to the next row only after the third column has been filled.
                        tableLayoutPanel1.Controls.Add(dateTimePicker2, 2, row++);//添加行

                        //赋值
                        if (data == null)
                        {
                            // With no saved entry, both pickers show midnight; only hour and
                            // minute are shown or saved, so the fixed date does not matter.
                            dateTimePicker1.Value = new DateTime(2000, 12, 20, 0, 0, 0);
                            dateTimePicker2.Value = new DateTime(2000, 12, 20, 0, 0, 0);
                        }
                        else//赋值
                        {
                            // Expects text of the form "HH:mm" with numeric parts; for example,
                            // "08:30" becomes [8, 30].
                            var bb = data.BeginTime.Split(':').Select(item => int.Parse(item)).ToArray();//开始时间
                            var ee = data.EndTime.Split(':').Select(item => int.Parse(item)).ToArray();//结束时间
                            dateTimePicker1.Value = new DateTime(2000, 12, 20, bb[0], bb[1], 0);
                            dateTimePicker2.Value = new DateTime(2000, 12, 20, ee[0], ee[1], 0);
                            // A null saved name keeps the default name built above.
                            textBox.Text = data.Name ?? textBox.Text;
                        }
                    }
                }
            }
            // Replaces the designer's row styles with one style per row; equal percent weights
            // give every row the same share of the height.
            tableLayoutPanel1.RowStyles.Clear();            
            for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 34f));
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// 确定保存响应
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            var save = new List<EnVCClassTime>();
            for (int i = 0; i < 5; i++)
            {
                var size = SectionSizeArr[i];
                if (size > 0)
                {
                    for (int t = 1; t < size + 1; t++)
                    {
                        // Picker Text gives the time in the HH:mm custom format, and that string
                        // is saved as is.
                        var bb = ControlHelper.FindControl(tableLayoutPanel1, $"DateTimePickerBegin{i}{t}");
                        var ee = ControlHelper.FindControl(tableLayoutPanel1, $"DateTimePickerEnd{i}{t}");
                        var nn = ControlHelper.FindControl(tableLayoutPanel1, $"TextBox{i}{t}");
                        var info = new EnVCClassTime()
                        {
                            TimeValue = 100 + i * 10 + t,
                            BeginTime = bb.Text,
                            EndTime = ee.Text,
                            SolutionId = VC4WinFmApp.SolutionEngine.Solution.AutoId,
                            Name = nn.Text
                        };
                        // One empty name stops the whole save, so nothing is stored and the dialog
                        // stays open.
                        if (string.IsNullOrEmpty(nn.Text))
                        {
                            MessageBox.Show("名字不能为空");
                            return;
                        }
                        save.Add(info);
                    }
                }
            }
            var sc = VC4WinFmApp.SolutionMng.SetClassTime(save);
            // On failure the error text is shown and the dialog stays open for correction.
            if (!sc.Key)
            {
                ExUI.ShowErrInfo("保存修改失败" + sc.Text);
                return;
            }
            // Setting DialogResult closes the modal dialog and reports success to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消响应
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without saving anything.
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the static layout, in which the table holds only the header row; Load later adds
        /// the period rows and replaces the row styles.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.AutoScroll = true;
            panel1.Controls.Add(tableLayoutPanel1);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(262, 375);
            panel1.TabIndex = 1;
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.5f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37.5f));
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label2, 1, 0);
            tableLayoutPanel1.Controls.Add(label3, 2, 0);
            tableLayoutPanel1.Location = new Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel1.Size = new Size(230, 34);
            tableLayoutPanel1.TabIndex = 0;
            //
            // label1
            //
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new Point(4, 1);
            label1.Name = "label1";
            label1.Size = new Size(50, 32);
            label1.TabIndex = 0;
            label1.Text = "名称";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label2
            //
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new Point(61, 1);
            label2.Name = "label2";
            label2.Size = new Size(78, 32);
            label2.TabIndex = 0;
            label2.Text = "开始时间";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            //
            // label3
            //
            label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new Point(146, 1);
            label3.Name = "label3";
            label3.Size = new Size(80, 32);
            label3.TabIndex = 0;
            label3.Text = "结束时间";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            //
            // btnOK
            //
            btnOK.Location = new Point(61, 403);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "确定";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            //
            // btnCancel
            //
            btnCancel.Location = new Point(142, 403);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(69, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            //
            // ClassTimeMsgFm
            //
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(286, 438);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "ClassTimeMsgFm";
            Text = "课时时间设置";
            Load += new EventHandler(ClassTimeMsgFm_Load);
            panel1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
