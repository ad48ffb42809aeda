using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace View.ClientUI.New.Statistics
{
    partial class TeacherLsnCountFm
    {
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labeltop = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnStatistics = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnWeight = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.dtpExclude = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpBegin = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableExclude = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.labDo = new System.Windows.Forms.Label();
            this.labelNoE = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSeach = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.linkGroup = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.linkDesc = new System.Windows.Forms.LinkLabel();
            this.linkSubject = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgvTeacherLessonCount = new TorsaRen.Extend.ControlEx.ExDataGridView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.序号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.教师 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.学科组 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.授课科目 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.正课节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.代课节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.午读节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.早自习节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.晚自习节数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.周课时总数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.加权数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableExclude.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeacherLessonCount)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltop
            // 
            this.labeltop.BackColor = System.Drawing.SystemColors.Control;
            this.labeltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labeltop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labeltop.Location = new System.Drawing.Point(0, 0);
            this.labeltop.Name = "labeltop";
            this.labeltop.Size = new System.Drawing.Size(1210, 30);
            this.labeltop.TabIndex = 19;
            this.labeltop.Text = "高中教师周课时统计";
            this.labeltop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPrint);
            this.panel1.Controls.Add(this.btnStatistics);
            this.panel1.Controls.Add(this.btnExcel);
            this.panel1.Controls.Add(this.btnWeight);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.dtpEnd);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.dtpExclude);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.dtpBegin);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1210, 60);
            this.panel1.TabIndex = 20;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(505, 31);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(60, 23);
            this.btnPrint.TabIndex = 7;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnStatistics
            // 
            this.btnStatistics.Location = new System.Drawing.Point(489, 5);
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.Size = new System.Drawing.Size(67, 23);
            this.btnStatistics.TabIndex = 7;
            this.btnStatistics.Text = "开始统计";
            this.btnStatistics.UseVisualStyleBackColor = true;
            this.btnStatistics.Click += new System.EventHandler(this.btnStatistics_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(421, 31);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(67, 23);
            this.btnExcel.TabIndex = 7;
            this.btnExcel.Text = "导出Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnWeight
            // 
            this.btnWeight.Location = new System.Drawing.Point(338, 31);
            this.btnWeight.Name = "btnWeight";
            this.btnWeight.Size = new System.Drawing.Size(67, 23);
            this.btnWeight.TabIndex = 7;
            this.btnWeight.Text = "加权设置";
            this.btnWeight.UseVisualStyleBackColor = true;
            this.btnWeight.Click += new System.EventHandler(this.btnWeight_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(269, 31);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(54, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy年M月d日";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(278, 6);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(176, 21);
            this.dtpEnd.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(256, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "至";
            // 
            // dtpExclude
            // 
            this.dtpExclude.CustomFormat = "yyyy年M月d日";
            this.dtpExclude.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExclude.Location = new System.Drawing.Point(79, 32);
            this.dtpExclude.Name = "dtpExclude";
            this.dtpExclude.Size = new System.Drawing.Size(174, 21);
            this.dtpExclude.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "排除时间：";
            // 
            // dtpBegin
            // 
            this.dtpBegin.CustomFormat = "yyyy年M月d日";
            this.dtpBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBegin.Location = new System.Drawing.Point(79, 6);
            this.dtpBegin.Name = "dtpBegin";
            this.dtpBegin.Size = new System.Drawing.Size(174, 21);
            this.dtpBegin.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "统计时间：";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.tableExclude);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 90);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.panel2.Size = new System.Drawing.Size(1210, 86);
            this.panel2.TabIndex = 21;
            // 
            // tableExclude
            // 
            this.tableExclude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableExclude.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableExclude.ColumnCount = 3;
            this.tableExclude.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableExclude.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 650F));
            this.tableExclude.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableExclude.Controls.Add(this.label4, 0, 0);
            this.tableExclude.Controls.Add(this.labDo, 2, 0);
            this.tableExclude.Controls.Add(this.labelNoE, 1, 0);
            this.tableExclude.Location = new System.Drawing.Point(15, 0);
            this.tableExclude.Name = "tableExclude";
            this.tableExclude.RowCount = 2;
            this.tableExclude.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableExclude.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.tableExclude.Size = new System.Drawing.Size(1180, 86);
            this.tableExclude.TabIndex = 0;
            this.tableExclude.Resize += new System.EventHandler(this.tableExclude_Resize);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(4, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(444, 22);
            this.label4.TabIndex = 0;
            this.label4.Text = "排除时间";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labDo
            // 
            this.labDo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labDo.Location = new System.Drawing.Point(1106, 1);
            this.labDo.Name = "labDo";
            this.labDo.Size = new System.Drawing.Size(70, 22);
            this.labDo.TabIndex = 1;
            this.labDo.Text = "操作";
            this.labDo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelNoE
            // 
            this.labelNoE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoE.Location = new System.Drawing.Point(455, 1);
            this.labelNoE.Name = "labelNoE";
            this.labelNoE.Size = new System.Drawing.Size(644, 22);
            this.labelNoE.TabIndex = 2;
            this.labelNoE.Text = "日期";
            this.labelNoE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnSeach);
            this.panel3.Controls.Add(this.txtName);
            this.panel3.Controls.Add(this.linkGroup);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.linkDesc);
            this.panel3.Controls.Add(this.linkSubject);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 176);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1210, 32);
            this.panel3.TabIndex = 22;
            // 
            // btnSeach
            // 
            this.btnSeach.Location = new System.Drawing.Point(245, 3);
            this.btnSeach.Name = "btnSeach";
            this.btnSeach.Size = new System.Drawing.Size(39, 22);
            this.btnSeach.TabIndex = 5;
            this.btnSeach.Text = "查找";
            this.btnSeach.UseVisualStyleBackColor = true;
            this.btnSeach.Click += new System.EventHandler(this.btnSeach_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(173, 5);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(66, 21);
            this.txtName.TabIndex = 4;
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // linkGroup
            // 
            this.linkGroup.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkGroup.AutoSize = true;
            this.linkGroup.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkGroup.LinkColor = System.Drawing.Color.Black;
            this.linkGroup.Location = new System.Drawing.Point(117, 11);
            this.linkGroup.Name = "linkGroup";
            this.linkGroup.Size = new System.Drawing.Size(41, 12);
            this.linkGroup.TabIndex = 3;
            this.linkGroup.TabStop = true;
            this.linkGroup.Text = "学科组";
            this.linkGroup.Click += new System.EventHandler(this.linkGroup_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(102, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "/";
            // 
            // linkDesc
            // 
            this.linkDesc.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkDesc.AutoSize = true;
            this.linkDesc.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkDesc.LinkColor = System.Drawing.Color.Blue;
            this.linkDesc.Location = new System.Drawing.Point(1118, 11);
            this.linkDesc.Name = "linkDesc";
            this.linkDesc.Size = new System.Drawing.Size(77, 12);
            this.linkDesc.TabIndex = 1;
            this.linkDesc.TabStop = true;
            this.linkDesc.Text = "统计规则说明";
            this.linkDesc.Click += new System.EventHandler(this.linkDesc_Click);
            // 
            // linkSubject
            // 
            this.linkSubject.ActiveLinkColor = System.Drawing.Color.Blue;
            this.linkSubject.AutoSize = true;
            this.linkSubject.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkSubject.LinkColor = System.Drawing.Color.Blue;
            this.linkSubject.Location = new System.Drawing.Point(49, 11);
            this.linkSubject.Name = "linkSubject";
            this.linkSubject.Size = new System.Drawing.Size(53, 12);
            this.linkSubject.TabIndex = 1;
            this.linkSubject.TabStop = true;
            this.linkSubject.Text = "授课科目";
            this.linkSubject.Click += new System.EventHandler(this.linkSubject_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "排序:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dgvTeacherLessonCount);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 208);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.panel4.Size = new System.Drawing.Size(1210, 328);
            this.panel4.TabIndex = 23;
            // 
            // dgvTeacherLessonCount
            // 
            this.dgvTeacherLessonCount.AllowUserToAddRows = false;
            this.dgvTeacherLessonCount.AllowUserToDeleteRows = false;
            this.dgvTeacherLessonCount.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTeacherLessonCount.BackgroundColor = System.Drawing.Color.White;
            this.dgvTeacherLessonCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTeacherLessonCount.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Raised;
            this.dgvTeacherLessonCount.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherLessonCount.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTeacherLessonCount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTeacherLessonCount.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号,
            this.教师,
            this.学科组,
            this.授课科目,
            this.正课节数,
            this.代课节数,
            this.午读节数,
            this.早自习节数,
            this.晚自习节数,
            this.周课时总数,
            this.加权数});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTeacherLessonCount.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTeacherLessonCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTeacherLessonCount.GridColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dgvTeacherLessonCount.Location = new System.Drawing.Point(15, 0);
            this.dgvTeacherLessonCount.Name = "dgvTeacherLessonCount";
            this.dgvTeacherLessonCount.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherLessonCount.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTeacherLessonCount.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 10.5F);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTeacherLessonCount.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTeacherLessonCount.RowTemplate.Height = 40;
            this.dgvTeacherLessonCount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTeacherLessonCount.Size = new System.Drawing.Size(1180, 328);
            this.dgvTeacherLessonCount.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // 序号
            // 
            this.序号.DataPropertyName = "ReSequence";
            this.序号.FillWeight = 25F;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            // 
            // 教师
            // 
            this.教师.DataPropertyName = "TeacherName";
            this.教师.FillWeight = 35F;
            this.教师.HeaderText = "教师";
            this.教师.Name = "教师";
            this.教师.ReadOnly = true;
            // 
            // 学科组
            // 
            this.学科组.DataPropertyName = "TeacherGroup";
            this.学科组.FillWeight = 43.84298F;
            this.学科组.HeaderText = "学科组";
            this.学科组.Name = "学科组";
            this.学科组.ReadOnly = true;
            // 
            // 授课科目
            // 
            this.授课科目.DataPropertyName = "SubjectName";
            this.授课科目.FillWeight = 43.84298F;
            this.授课科目.HeaderText = "授课科目";
            this.授课科目.Name = "授课科目";
            this.授课科目.ReadOnly = true;
            // 
            // 正课节数
            // 
            this.正课节数.DataPropertyName = "CommonCount";
            this.正课节数.FillWeight = 40F;
            this.正课节数.HeaderText = "正课节数";
            this.正课节数.Name = "正课节数";
            this.正课节数.ReadOnly = true;
            // 
            // 代课节数
            // 
            this.代课节数.DataPropertyName = "DaiKeCount";
            this.代课节数.FillWeight = 40F;
            this.代课节数.HeaderText = "代课节数";
            this.代课节数.Name = "代课节数";
            this.代课节数.ReadOnly = true;
            // 
            // 午读节数
            // 
            this.午读节数.DataPropertyName = "NoonCount";
            this.午读节数.FillWeight = 40F;
            this.午读节数.HeaderText = "午读节数";
            this.午读节数.Name = "午读节数";
            this.午读节数.ReadOnly = true;
            // 
            // 早自习节数
            // 
            this.早自习节数.DataPropertyName = "MorningCount";
            this.早自习节数.FillWeight = 43.84298F;
            this.早自习节数.HeaderText = "早自习节数";
            this.早自习节数.Name = "早自习节数";
            this.早自习节数.ReadOnly = true;
            // 
            // 晚自习节数
            // 
            this.晚自习节数.DataPropertyName = "NightCount";
            this.晚自习节数.FillWeight = 43.84298F;
            this.晚自习节数.HeaderText = "晚自习节数";
            this.晚自习节数.Name = "晚自习节数";
            this.晚自习节数.ReadOnly = true;
            // 
            // 周课时总数
            // 
            this.周课时总数.DataPropertyName = "LessonCount";
            this.周课时总数.FillWeight = 43.84298F;
            this.周课时总数.HeaderText = "周课时总数";
            this.周课时总数.Name = "周课时总数";
            this.周课时总数.ReadOnly = true;
            // 
            // 加权数
            // 
            this.加权数.DataPropertyName = "Weight";
            this.加权数.FillWeight = 35F;
            this.加权数.HeaderText = "加权数";
            this.加权数.Name = "加权数";
            this.加权数.ReadOnly = true;
            // 
            // TeacherLsnCountFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1210, 536);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labeltop);
            this.Name = "TeacherLsnCountFm";
            this.Text = "高中教师周课时统计";
            this.Load += new System.EventHandler(this.TeacherLsnCountFm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableExclude.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTeacherLessonCount)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Used only for substitutions that overlap the chosen range. The comparisons are inclusive,
        /// so a substitution that ends on the first day or starts on the last day is counted.
        /// </summary>
        bool IsSubstituteInRange(Data.EnVCTempChangeAct item)
        {
            // Compares dates only, so the time of day in the pickers has no effect.
            if (item.EndTime.Date < dtpBegin.Value.Date) return false;
            if (item.BeginTime.Date > dtpEnd.Value.Date) return false;
            // Temporary moves are already applied in GetOneWeekActsWithTemp, so only substitutions
            // are handled here.
            if (item.Type != Data.TempActType.代课) return false;
            return true;
        }
        #endregion

        private Label labeltop;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private TorsaRen.Extend.ControlEx.ExDataGridView dgvTeacherLessonCount;
        private TableLayoutPanel tableExclude;
        private DateTimePicker dtpEnd;
        private Label label6;
        private DateTimePicker dtpExclude;
        private Label label1;
        private DateTimePicker dtpBegin;
        private Label label7;
        private Button btnExcel;
        private Button btnWeight;
        private Button btnAdd;
        private Button btnPrint;
        private Label label2;
        private LinkLabel linkGroup;
        private Label label3;
        private LinkLabel linkSubject;
        private Button btnStatistics;
        private Label label4;
        private Label labDo;
        private Label labelNoE;
        private Timer timer1;
        private LinkLabel linkDesc;
        private Button btnSeach;
        private TextBox txtName;
        private DataGridViewTextBoxColumn 序号;
        private DataGridViewTextBoxColumn 教师;
        private DataGridViewTextBoxColumn 学科组;
        private DataGridViewTextBoxColumn 授课科目;
        private DataGridViewTextBoxColumn 正课节数;
        private DataGridViewTextBoxColumn 代课节数;
        private DataGridViewTextBoxColumn 午读节数;
        private DataGridViewTextBoxColumn 早自习节数;
        private DataGridViewTextBoxColumn 晚自习节数;
        private DataGridViewTextBoxColumn 周课时总数;
        private DataGridViewTextBoxColumn 加权数;
    }
}
