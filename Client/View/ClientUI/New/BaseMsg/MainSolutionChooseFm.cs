/*
 * A modal dialog that lists schedule plans and returns the ones the user ticks. On Load it builds
 * a grid binding, queries the plans, sorts them newest first by cTime, passes them through
 * SequenceHelper.ReSequence and binds them to the grid. The checkbox column is bound to each
 * item's IsSelect, so ticks are written into the items. Confirming by button or double-click
 * copies the ticked items into Currents and closes with OK; cancel closes without touching
 * Currents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using System.Linq;

namespace View.ClientUI.New.BaseMsg
{
    public class MainSolutionChooseFm : Form
    {
        /// <summary>
        /// Stays null until a confirm with at least one ticked plan.
        /// </summary>
        private List<EnVCSolution> currents;
        /// <summary>
        /// 选中的主方案
        /// </summary>
        public List<EnVCSolution> Currents
        {
            get { return currents; }
            set { currents = value; }
        }

        /// <summary>
        /// 方案绑定
        /// </summary>
        private TorsaRen.Framework.GridBind.WinForm.IGridViewBind<EnVCSolution> mainGridViewBind;

        private IContainer components;
        private Label label1;
        protected TorsaRen.Extend.ControlEx.ExDataGridView MainGrid;
        private Label label2;
        private Button btnOk;
        private Button btnCancel;
        private DataGridViewCheckBoxColumn 选择;
        private DataGridViewTextBoxColumn 排课方案名称;
        private DataGridViewTextBoxColumn 创建时间;

        /// <summary>
        /// 初始化
        /// </summary>
        public MainSolutionChooseFm()
        {
            // This builds the controls and wires the Load, Click and DoubleClick handlers; the
            // grid stays empty until Load runs.
            InitializeComponent();

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no ticked plan the dialog stays open and Currents is left unchanged.
            if (!mainGridViewBind.DataSource.Any(item => item.IsSelect))
            {
                TorsaRen.Extend.ExUI.ShowErrInfo("请选择主方案");
                return;
            }
            // ToList makes a separate list in grid order, newest first, so later ticks in the grid
            // don't add or remove entries.
            Currents = mainGridViewBind.DataSource.Where(item => item.IsSelect).ToList();
            // Setting DialogResult closes the modal dialog; Currents is assigned only on this
            // path, so it stays null after cancel.
            DialogResult = DialogResult.OK;
        }

        private void MainGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the grid goes through btnOk, so the same nothing-ticked check
            // applies.
            TorsaRen.Extend.ExWinFm.ControlClick(btnOk);
        }

        private void MainSolutionChooseFm_Load(object sender, EventArgs e)
        {
            // The binding is created only on Load, so btnOk_Click depends on Load having run.
            mainGridViewBind = new TorsaRen.Framework.GridBind.WinForm.GridViewBind<EnVCSolution>(MainGrid, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.UserEnv.UserConfig, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.BindToExcel);
            new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
            // The WhereList goes to QuerySolution with no conditions added to it.
            TorsaRen.Framework.Criterion.WhereList where = new TorsaRen.Framework.Criterion.WhereList();
            IList<EnVCSolution> solutions = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng.QuerySolution(where);
            // Sorting newest first by cTime happens before ReSequence, so ReSequence gets the
            // displayed order.
            mainGridViewBind.Binding(SequenceHelper.ReSequence(solutions.OrderByDescending(item => item.cTime).ToList()), "序号");
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed objects are not touched and only the base class
            // runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The checkbox column is the only column not ReadOnly, so it is the only cell users can
        /// edit. btnCancel carries DialogResult.Cancel and is the form's CancelButton, so clicking
        /// it or pressing Esc closes the dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            label1 = new Label();
            MainGrid = new TorsaRen.Extend.ControlEx.ExDataGridView();
            label2 = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            选择 = new DataGridViewCheckBoxColumn();
            排课方案名称 = new DataGridViewTextBoxColumn();
            创建时间 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)MainGrid).BeginInit();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Font = new Font("", 10.5F, FontStyle.Bold, GraphicsUnit.Point, 134);
            label1.Location = new Point(53, 18);
            label1.Name = "";
            label1.Size = new Size(202, 14);
            label1.TabIndex = 0;
            label1.Text = "";

            MainGrid.AllowUserToAddRows = false;
            MainGrid.AllowUserToDeleteRows = false;
            MainGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            MainGrid.BackgroundColor = Color.White;
            MainGrid.BorderStyle = BorderStyle.None;
            MainGrid.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            MainGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("", 12F);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.ActiveCaption;
            headerStyle.SelectionForeColor = SystemColors.Desktop;
            headerStyle.WrapMode = DataGridViewTriState.True;
            MainGrid.ColumnHeadersDefaultCellStyle = headerStyle;
            MainGrid.ColumnHeadersHeight = 40;
            MainGrid.Columns.AddRange(new DataGridViewColumn[] { 选择, 排课方案名称, 创建时间 });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("", 10.5F);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            cellStyle.SelectionForeColor = SystemColors.Desktop;
            cellStyle.WrapMode = DataGridViewTriState.False;
            MainGrid.DefaultCellStyle = cellStyle;
            MainGrid.GridColor = SystemColors.ControlDarkDark;
            MainGrid.Location = new Point(12, 45);
            MainGrid.MultiSelect = false;
            MainGrid.Name = "";
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("", 10.5F);
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowHeaderStyle.SelectionForeColor = SystemColors.Desktop;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            MainGrid.RowHeadersDefaultCellStyle = rowHeaderStyle;
            MainGrid.RowHeadersVisible = false;
            rowsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            rowsStyle.Font = new Font("", 10.5F);
            rowsStyle.SelectionBackColor = Color.FromArgb(224, 224, 224);
            rowsStyle.WrapMode = DataGridViewTriState.True;
            MainGrid.RowsDefaultCellStyle = rowsStyle;
            MainGrid.RowTemplate.Height = 40;
            MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MainGrid.Size = new Size(451, 194);
            MainGrid.TabIndex = 30;
            MainGrid.DoubleClick += new EventHandler(MainGrid_DoubleClick);

            label2.Location = new Point(13, 270);
            label2.Name = "";
            label2.Size = new Size(450, 91);
            label2.TabIndex = 31;
            label2.Text = "";

            btnOk.Location = new Point(107, 376);
            btnOk.Name = "";
            btnOk.Size = new Size(103, 23);
            btnOk.TabIndex = 32;
            btnOk.Text = "确定";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);

            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(238, 376);
            btnCancel.Name = "";
            btnCancel.Size = new Size(103, 23);
            btnCancel.TabIndex = 32;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;

            选择.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            选择.DataPropertyName = "IsSelect";
            选择.HeaderText = "选择";
            选择.Name = "";
            选择.Width = 50;

            排课方案名称.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            排课方案名称.DataPropertyName = "Name";
            排课方案名称.HeaderText = "排课方案名称";
            排课方案名称.Name = "";
            排课方案名称.ReadOnly = true;

            创建时间.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            创建时间.DataPropertyName = "CreateTimeStr";
            创建时间.FillWeight = 20.30457F;
            创建时间.HeaderText = "创建时间";
            创建时间.Name = "";
            创建时间.ReadOnly = true;
            创建时间.Width = 150;

            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(475, 411);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(label2);
            Controls.Add(MainGrid);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            Load += new EventHandler(MainSolutionChooseFm_Load);
            ((ISupportInitialize)MainGrid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
