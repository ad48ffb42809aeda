/*
 * Shows a dialog that lists scheduling-solution backups in a grid, where the user can tick rows
 * and then confirm or cancel. The caller sets Solutions before showing the form. The Load handler
 * then builds a grid binder from the grid and the VCClientAppCommon settings, and binds the list
 * to it. The grid fills the form above a bottom-docked panel that holds the two buttons. Cancel
 * closes the dialog with DialogResult.Cancel.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;

#endregion

namespace View.ClientUI.New.Recover
{
    public class MultiServerSolutionFm : Form
    {
        /// <summary>
        /// Null until the form's Load event runs.
        /// </summary>
        IGridViewBind<ServerSolutionBackup> solutionGridViewBind;
        #region 其它

        /// <summary>
        ///     排课方案备份列表
        /// </summary>
        public IList<ServerSolutionBackup> Solutions { get; set; }

        public MultiServerSolutionFm()
        {
            InitializeComponent();
        }

        #endregion

        #region 基础方法

        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        private void MultiServerSolutionFm_Load(object sender, EventArgs e)
        {
            // Binding happens on Load rather than in the constructor, so Solutions must be
            // assigned before the form is first shown; later changes to the property are not
            // re-bound here.
            solutionGridViewBind = new GridViewBind<ServerSolutionBackup>(dgvServerSolution, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            solutionGridViewBind.Binding(Solutions);
        }

        #endregion

        #region 窗体关闭释放资源

        /// <summary>
        ///     清除所占用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and the check is what
            // keeps Dispose from throwing.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        private IContainer components;
        private Panel panel2;
        private Button btnCancel;
        private Button btnOk;
        private ExDataGridView dgvServerSolution;
        /// <summary>
        /// Only the checkbox column is editable; the number, name and both time columns are
        /// read-only. The first two columns are frozen, so they stay in place during horizontal
        /// scrolling.
        /// </summary>
        private DataGridViewCheckBoxColumn 选择;
        private DataGridViewTextBoxColumn 序号;
        /// <summary>
        /// The first two columns have fixed widths of 60 and 80 pixels and do not auto-size. The
        /// three text columns after them share the remaining width in fill weights of 40:25:25. At
        /// the designed 1480-pixel width this leaves about 1340 pixels, so the name column gets
        /// roughly 596 and each time column roughly 372.
        /// </summary>
        private DataGridViewTextBoxColumn 排课方案名称;
        private DataGridViewTextBoxColumn 创建时间;
        private DataGridViewTextBoxColumn 备份时间;

        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel2 = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.dgvServerSolution = new ExDataGridView();
            this.选择 = new DataGridViewCheckBoxColumn();
            this.序号 = new DataGridViewTextBoxColumn();
            this.排课方案名称 = new DataGridViewTextBoxColumn();
            this.创建时间 = new DataGridViewTextBoxColumn();
            this.备份时间 = new DataGridViewTextBoxColumn();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.dgvServerSolution).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 644);
            this.panel2.Margin = new Padding(6, 6, 6, 6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1480, 104);
            this.panel2.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(742, 28);
            this.btnCancel.Margin = new Padding(6, 6, 6, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(154, 52);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = StringTable.StringTable.x18ZyIKtY(1752);
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnOk.Location = new Point(556, 28);
            this.btnOk.Margin = new Padding(6, 6, 6, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(154, 52);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = StringTable.StringTable.x18ZyIKtY(66056);
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // dgvServerSolution
            // 
            this.dgvServerSolution.AllowUserToAddRows = false;
            this.dgvServerSolution.AllowUserToDeleteRows = false;
            this.dgvServerSolution.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvServerSolution.BackgroundColor = Color.White;
            this.dgvServerSolution.BorderStyle = BorderStyle.None;
            this.dgvServerSolution.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            this.dgvServerSolution.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dgvServerSolution.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dgvServerSolution.ColumnHeadersHeight = 40;
            this.dgvServerSolution.Columns.AddRange(new DataGridViewColumn[] { this.选择, this.序号, this.排课方案名称, this.创建时间, this.备份时间 });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = SystemColors.Desktop;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvServerSolution.DefaultCellStyle = cellStyle;
            this.dgvServerSolution.Dock = DockStyle.Fill;
            this.dgvServerSolution.GridColor = SystemColors.ControlDarkDark;
            this.dgvServerSolution.Location = new Point(0, 0);
            this.dgvServerSolution.Margin = new Padding(6, 6, 6, 6);
            this.dgvServerSolution.Name = "dgvServerSolution";
            this.dgvServerSolution.ReadOnly = false;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dgvServerSolution.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgvServerSolution.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font(StringTable.StringTable.x18ZyIKtY(2302), 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            this.dgvServerSolution.RowsDefaultCellStyle = rowsStyle;
            this.dgvServerSolution.RowTemplate.Height = 40;
            this.dgvServerSolution.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvServerSolution.Size = new Size(1480, 748);
            this.dgvServerSolution.TabIndex = 2;
            // 
            // 选择
            // 
            this.选择.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.选择.FillWeight = 40F;
            this.选择.Frozen = true;
            this.选择.HeaderText = "选择";
            this.选择.Name = "选择";
            this.选择.ReadOnly = false;
            this.选择.Resizable = DataGridViewTriState.True;
            this.选择.SortMode = DataGridViewColumnSortMode.Automatic;
            this.选择.Width = 60;
            // 
            // 序号
            // 
            this.序号.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.序号.FillWeight = 50F;
            this.序号.Frozen = true;
            this.序号.HeaderText = "序号";
            this.序号.Name = "序号";
            this.序号.ReadOnly = true;
            this.序号.Width = 80;
            // 
            // 排课方案名称
            // 
            this.排课方案名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.排课方案名称.FillWeight = 40F;
            this.排课方案名称.HeaderText = "排课方案名称";
            this.排课方案名称.Name = "排课方案名称";
            this.排课方案名称.ReadOnly = true;
            // 
            // 创建时间
            // 
            this.创建时间.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.创建时间.FillWeight = 25F;
            this.创建时间.HeaderText = "创建时间";
            this.创建时间.Name = "创建时间";
            this.创建时间.ReadOnly = true;
            // 
            // 备份时间
            // 
            this.备份时间.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.备份时间.FillWeight = 25F;
            this.备份时间.HeaderText = "备份时间";
            this.备份时间.Name = "备份时间";
            this.备份时间.ReadOnly = true;
            // 
            // MultiServerSolutionFm
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(1480, 748);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.dgvServerSolution);
            this.Margin = new Padding(6, 6, 6, 6);
            this.Name = "MultiServerSolutionFm";
            this.Text = "MultiServerSolutionFm";
            this.Load += new EventHandler(this.MultiServerSolutionFm_Load);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.dgvServerSolution).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
    /// <summary>
    /// Row model for the grid; both times are kept as strings.
    /// </summary>
    public class ServerSolutionBackup
    {
        public long BackupId { get; set; }
        public string SolutionName { get; set; }
        public string CreateTime { get; set; }
        public string BackupTime { get; set; }
        public bool IsSelect { get; set; }
    }
}
