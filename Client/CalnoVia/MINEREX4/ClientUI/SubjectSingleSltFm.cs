/*
 * A dialog for picking one subject from a grid. Before showing it, the caller may set an initial
 * subject and whether clearing is allowed. On load, the form sets the clear button's visibility,
 * binds the grid and runs the name query panel, whose handler rebinds the grid. It then preselects
 * the row with the initial subject's AutoId. The OK button's enabled state is recomputed after
 * load, after every query and after every selection change. On close, the result is the grid's
 * current selection only when the dialog ends with OK, and null otherwise.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using System;
using System.Windows.Forms;

namespace CalnoVia.MINEREX4.ClientUI
{
    public class SubjectSingleSltFm : Form
    {
        #region UI定义

        IGridViewBind<EnVCSubject> binder;
        private System.ComponentModel.IContainer components = null;
        protected DataGridView MainGrid;
        private Panel panel1;
        protected Button CancelBtn;
        protected Button OkBtn;
        protected Button ClearBtn;
        private NameQueryPanel QueryUc;

        #endregion

        #region 界面功能方法

        /// <summary>
        /// 显示Form
        /// </summary>
        public SubjectSingleSltFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read only during Load, to pick the starting row by AutoId. A null subject, or one whose
        /// AutoId is 0 or less, gives no preselection.
        /// </summary>
        EnVCSubject _FirstSelectedT;
        /// <summary>
        /// 初始选中项
        /// </summary>
        public EnVCSubject GetSelectedSubject()
        {
            return _FirstSelectedT;
        }

        /// <summary>
        /// 设置初始选中项
        /// </summary>
        public void SetSelectedSubject(EnVCSubject subject)
        {
            _FirstSelectedT = subject;
        }

        /// <summary>
        /// Written only in FormClosing, so it holds nothing useful until the form has closed.
        /// </summary>
        EnVCSubject _UserSlt;
        /// <summary>
        /// 用户选择值
        /// </summary>
        public EnVCSubject GetResultSubject()
        {
            return _UserSlt;
        }

        private void SetResultSubject(EnVCSubject subject)
        {
            _UserSlt = subject;
        }

        /// <summary>
        /// Read during Load for the clear button's visibility and in SltConfirm. Setting it after
        /// Load does not change the button's visibility.
        /// </summary>
        bool _IsShowClear = false;
        /// <summary>
        /// 是否显示清空按钮
        /// </summary>
        public bool GetCanClear()
        {
            return _IsShowClear;
        }

        /// <summary>
        /// 设置是否显示清空按钮
        /// </summary>
        public void SetCanClear(bool value)
        {
            _IsShowClear = value;
        }

        /// <summary>
        /// 界面数据绑定
        /// </summary>
        private void SubjectSingleSltFm_Load(object sender, EventArgs e)
        {
            ClearBtn.Visible = GetCanClear();

            // The binder is created before RunQuery because QueryUc_Query binds through it.
            binder = new GridViewBind<EnVCSubject>(MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);
            binder.Comparison = MINEREXCommon.SlnEntityAutoIdComparison;

            QueryUc.RunQuery();

            // The match runs against the rows the query just loaded. If the initial subject is not
            // among them, FirstOrDefault gives null and no row is made current.
            if (GetSelectedSubject() != null && GetSelectedSubject().AutoId > 0)
                binder.Current = binder.DataSource.FirstOrDefault(t => t.AutoId == GetSelectedSubject().AutoId); // 增加选中项代码

            SltConfirm();

            FormMemoryImpl ms = new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        }

        /// <summary>
        /// 确认确认按钮是否可点击
        /// </summary>
        private void SltConfirm()
        {
            // OK is enabled when clearing is allowed, which permits confirming with nothing
            // selected, or when exactly one row is selected. Example: with clearing off and no row
            // selected, OK is disabled.
            OkBtn.Enabled = GetCanClear() || binder.IsOnlyOneSelect;
        }

        /// <summary>
        /// 关注查询面板的数据查询
        /// </summary>
        private void QueryUc_Query(object sender, QueryEventArgs e)
        {
            // Replaces the grid contents with the subjects matching the typed name, titled with
            // the solution name. The selection may change, so the OK state is checked again.
            binder.Binding(VC4WinFmApp.SolutionEngine.BaseDataMng.SubjectMng.QuerySubject(e.Name), VC4WinFmApp.SolutionEngine.Solution.Name + "年级科目");
            SltConfirm();
        }

        /// <summary>
        /// 双击快捷选中
        /// </summary>
        private void MainGrid_DoubleClick(object sender, EventArgs e)
        {
            // OkBtn carries DialogResult.OK, so pressing it closes the form as a confirmation.
            OkBtn.ControlClick();
        }

        /// <summary>
        /// 清空所选值
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e)
        {
            // The clear button confirms with the selection removed, so FormClosing stores whatever
            // CurrentSelect is once the selection has been cleared.
            binder.ClearSelection();
            OkBtn.ControlClick();
        }

        /// <summary>
        /// 获取用户所选值
        /// </summary>
        private void SubjectSingleSltFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Cancel button and the window's close box both leave a result other than OK, so
            // the stored result is null.
            if (this.DialogResult != DialogResult.OK)
            {
                SetResultSubject(null);
                return;
            }

            SetResultSubject(binder.CurrentSelect);
        }

        /// <summary>
        /// 关注列表选中项变化
        /// </summary>
        private void MainGrid_SelectionChanged(object sender, EventArgs e)
        {
            SltConfirm();
        }

        #endregion

        #region 控件实现

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainGrid = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ClearBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.QueryUc = new NameQueryPanel();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainGrid
            // 
            this.MainGrid.AllowUserToAddRows = false;
            this.MainGrid.AllowUserToDeleteRows = false;
            this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainGrid.Location = new System.Drawing.Point(0, 53);
            this.MainGrid.MultiSelect = false;
            this.MainGrid.Name = "MainGrid";
            this.MainGrid.ReadOnly = true;
            this.MainGrid.RowTemplate.Height = 23;
            this.MainGrid.Size = new System.Drawing.Size(492, 267);
            this.MainGrid.TabIndex = 1;
            this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
            this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ClearBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 320);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(492, 53);
            this.panel1.TabIndex = 10;
            // 
            // ClearBtn
            // 
            this.ClearBtn.Location = new System.Drawing.Point(36, 18);
            this.ClearBtn.Name = "ClearBtn";
            this.ClearBtn.Size = new System.Drawing.Size(66, 23);
            this.ClearBtn.TabIndex = 2;
            this.ClearBtn.Text = "清除(&C)";
            this.ClearBtn.UseVisualStyleBackColor = true;
            this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(394, 18);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(66, 23);
            this.CancelBtn.TabIndex = 4;
            this.CancelBtn.Text = "取消(&C)";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(322, 18);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(66, 23);
            this.OkBtn.TabIndex = 3;
            this.OkBtn.Text = "确认(&O)";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // QueryUc
            // 
            this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
            this.QueryUc.Location = new System.Drawing.Point(0, 0);
            this.QueryUc.Name = "QueryUc";
            this.QueryUc.Size = new System.Drawing.Size(492, 53);
            this.QueryUc.TabIndex = 0;
            this.QueryUc.AddQueryHandler(new System.EventHandler<QueryEventArgs>(this.QueryUc_Query));
            // 
            // SubjectSingleSltFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 373);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.QueryUc);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "SubjectSingleSltFm";
            this.Text = "选择科目";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubjectSingleSltFm_FormClosing);
            this.Load += new System.EventHandler(this.SubjectSingleSltFm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
