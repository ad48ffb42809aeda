namespace View.ClientUI.New.Recover
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CalnoVia.MINEREX.BizLogic;
    using CalnoVia.MINEREX4.ClientUI;
    using TorsaRen.Extend;
    using TorsaRen.Extend.ControlEx;
    using TorsaRen.Framework.Criterion;
    using TorsaRen.Framework.GridBind.WinForm;

    /// <summary>
    /// 窗体类
    /// </summary>
    public class MultiLocationSolutionFm : Form
    {
        #region 字段
        private IGridViewBind<CalnoVia.MINEREX.Model.EnVCSolution> mainGridViewBind;
        private IContainer components;
        protected ExDataGridView MainGrid;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OpenBtn;
        private DataGridViewCheckBoxColumn 选择;
        private DataGridViewTextBoxColumn 方案ID;
        private DataGridViewTextBoxColumn 排课方案名称;
        private DataGridViewTextBoxColumn 创建时间;
        private DataGridViewTextBoxColumn 工作日;
        #endregion 字段

        #region 属性
        /// <summary>
        /// 获取或设置 Solutions
        /// </summary>
        public IList<CalnoVia.MINEREX.Model.EnVCSolution> Solutions { get; set; }
        #endregion 属性

        #region 构造方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public MultiLocationSolutionFm()
        {
            this.InitializeComponent();
        }

        #endregion 构造方法

        #region 事件响应
        /// <summary>
        /// 处理OpenBtn事件
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">参数</param>
        private void OpenBtn_Click(object sender, EventArgs e)
        {
            /*检查有无选中的方案*/
            var items = this.mainGridViewBind.DataSource.Where(item => item.IsSelect);
            if (items.Count() == 0)
            {
                ExUI.ShowErrInfo("请选中您要打开的方案！");
                this.DialogResult = DialogResult.None;
                return;
            }
            /*将选中的方案赋值到Solutions对象，以供调用机传参*/
            this.Solutions = items.ToList();
        }

        /// <summary>
        /// 处理MultiLocationSolutionFm_Load 事件
        /// </summary>
        /// <param name="sender">sender对象</param>
        /// <param name="e">事件对象</param>
        private void MultiLocationSolutionFm_Load(object sender, EventArgs e)
        {
            this.mainGridViewBind = new GridViewBind<CalnoVia.MINEREX.Model.EnVCSolution>(
                  this.MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);

            var where = new WhereList();
            var list = VC4WinFmApp.SolutionMng.QuerySolution(where);
            this.mainGridViewBind.Binding(list.ReSequence(), "CreateTime");

            if (VC4WinFmApp.SolutionEngine != null && VC4WinFmApp.SolutionEngine.Solution != null)
            {
                var source = list.FirstOrDefault(item => item.AutoId == VC4WinFmApp.SolutionEngine.Solution.AutoId);
                if (source != null)
                {
                    source.IsSelect = true;
                    this.mainGridViewBind.Refresh();
                }
            }
        }
        #endregion 事件响应

        #region 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.MainGrid = new ExDataGridView();
            this.选择 = new DataGridViewCheckBoxColumn();
            this.方案ID = new DataGridViewTextBoxColumn();
            this.排课方案名称 = new DataGridViewTextBoxColumn();
            this.创建时间 = new DataGridViewTextBoxColumn();
            this.工作日 = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.CancelBtn = new Button();
            this.OpenBtn = new Button();
            ((ISupportInitialize)this.MainGrid).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGrid
            // 
            this.MainGrid.AllowUserToAddRows = false;
            this.MainGrid.AllowUserToDeleteRows = false;
            this.MainGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.MainGrid.BackgroundColor = Color.White;
            this.MainGrid.BorderStyle = BorderStyle.None;
            this.MainGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.MainGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("微软雅黑", 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.MainGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            this.MainGrid.ColumnHeadersHeight = 40;
            this.MainGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.选择,
            this.方案ID,
            this.排课方案名称,
            this.创建时间,
            this.工作日});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("微软雅黑", 10.5F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = SystemColors.Desktop;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.MainGrid.DefaultCellStyle = cellStyle;
            this.MainGrid.Dock = DockStyle.Fill;
            this.MainGrid.GridColor = SystemColors.ControlDarkDark;
            this.MainGrid.Location = new Point(0, 0);
            this.MainGrid.Margin = new Padding(6, 6, 6, 6);
            this.MainGrid.MultiSelect = false;
            this.MainGrid.Name = "MainGrid";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.MainGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.MainGrid.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font("微软雅黑", 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.MainGrid.RowsDefaultCellStyle = rowsStyle;
            this.MainGrid.RowTemplate.Height = 40;
            this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MainGrid.Size = new Size(1460, 580);
            this.MainGrid.TabIndex = 31;
            // 
            // 选择
            // 
            this.选择.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.选择.DataPropertyName = "IsSelect";
            this.选择.Frozen = true;
            this.选择.HeaderText = "选择";
            this.选择.Name = "选择";
            this.选择.Width = 80;
            // 
            // 方案ID
            // 
            this.方案ID.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.方案ID.DataPropertyName = "AutoId";
            this.方案ID.FillWeight = 15F;
            this.方案ID.Frozen = true;
            this.方案ID.HeaderText = "方案ID";
            this.方案ID.Name = "方案ID";
            this.方案ID.ReadOnly = true;
            this.方案ID.Width = 110;
            // 
            // 排课方案名称
            // 
            this.排课方案名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.排课方案名称.DataPropertyName = "Name";
            this.排课方案名称.FillWeight = 30F;
            this.排课方案名称.HeaderText = "排课方案名称";
            this.排课方案名称.Name = "排课方案名称";
            this.排课方案名称.ReadOnly = true;
            // 
            // 创建时间
            // 
            this.创建时间.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.创建时间.DataPropertyName = "CreateTime";
            this.创建时间.FillWeight = 30F;
            this.创建时间.HeaderText = "创建时间";
            this.创建时间.Name = "创建时间";
            this.创建时间.ReadOnly = true;
            // 
            // 工作日
            // 
            this.工作日.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.工作日.DataPropertyName = "WorkDays";
            this.工作日.FillWeight = 25F;
            this.工作日.HeaderText = "工作日";
            this.工作日.Name = "工作日";
            this.工作日.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OpenBtn);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 580);
            this.panel1.Margin = new Padding(6, 6, 6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1460, 112);
            this.panel1.TabIndex = 30;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.CancelBtn.BackColor = Color.White;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Location = new Point(740, 24);
            this.CancelBtn.Margin = new Padding(6, 6, 6, 6);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new Size(142, 64);
            this.CancelBtn.TabIndex = 3;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OpenBtn
            // 
            this.OpenBtn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.OpenBtn.BackColor = SystemColors.Control;
            this.OpenBtn.DialogResult = DialogResult.OK;
            this.OpenBtn.Location = new Point(566, 24);
            this.OpenBtn.Margin = new Padding(6, 6, 6, 6);
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.Size = new Size(140, 64);
            this.OpenBtn.TabIndex = 2;
            this.OpenBtn.Text = "打开";
            this.OpenBtn.UseVisualStyleBackColor = true;
            this.OpenBtn.Click += new EventHandler(this.OpenBtn_Click);
            // 
            // MultiLocationSolutionFm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1460, 692);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(6, 6, 6, 6);
            this.Name = "MultiLocationSolutionFm";
            this.Text = "选择排课方案";
            this.Load += new EventHandler(this.MultiLocationSolutionFm_Load);
            ((ISupportInitialize)this.MainGrid).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion 窗体设计器生成的代码
    }
}
