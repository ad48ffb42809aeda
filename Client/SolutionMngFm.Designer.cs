partial class SolutionMngFm
{
    /// <summary> 
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolutionMngFm));
			this.MainGrid = new System.Windows.Forms.DataGridView();
			this.MainTs = new System.Windows.Forms.ToolStrip();
			this.AddTs = new System.Windows.Forms.ToolStripButton();
			this.EditTs = new System.Windows.Forms.ToolStripButton();
			this.DeleteTs = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.DeliverTs = new System.Windows.Forms.ToolStripButton();
			this.CleanUpTs = new System.Windows.Forms.ToolStripButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OpenBtn = new System.Windows.Forms.Button();
			this.CloneTs = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
			this.MainTs.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainGrid
			// 
			this.MainGrid.AllowUserToAddRows = false;
			this.MainGrid.AllowUserToDeleteRows = false;
			this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainGrid.Location = new System.Drawing.Point(0, 25);
			this.MainGrid.MultiSelect = false;
			this.MainGrid.Name = "MainGrid";
			this.MainGrid.ReadOnly = true;
			this.MainGrid.RowTemplate.Height = 23;
			this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.MainGrid.Size = new System.Drawing.Size(458, 311);
			this.MainGrid.TabIndex = 1;
			this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
			// 
			// MainTs
			// 
			this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTs,
            this.EditTs,
            this.DeleteTs,
			this.CloneTs,
            this.toolStripSeparator1,
            this.DeliverTs,
            this.CleanUpTs});
			this.MainTs.Location = new System.Drawing.Point(0, 0);
			this.MainTs.Name = "MainTs";
			this.MainTs.Size = new System.Drawing.Size(458, 25);
			this.MainTs.TabIndex = 0;
			this.MainTs.TabStop = true;
			this.MainTs.Text = "toolStrip1";
			// 
			// AddTs
			// 
			this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AddTs.Name = "AddTs";
			this.AddTs.Size = new System.Drawing.Size(33, 22);
			this.AddTs.Text = "新建";
			this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
			// 
			// EditTs
			// 
			this.EditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.EditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.EditTs.Name = "EditTs";
			this.EditTs.Size = new System.Drawing.Size(33, 22);
			this.EditTs.Text = "修改";
			this.EditTs.ToolTipText = "如当前方案有未保存修改则将丢失";
			this.EditTs.Click += new System.EventHandler(this.EditTs_Click);
			// 
			// DeleteTs
			// 
			this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DeleteTs.Name = "DeleteTs";
			this.DeleteTs.Size = new System.Drawing.Size(33, 22);
			this.DeleteTs.Text = "删除";
			this.DeleteTs.ToolTipText = "丢入回收站中(回收站删除为彻底删除)";
			this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// DeliverTs
			// 
			this.DeliverTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.DeliverTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DeliverTs.Name = "DeliverTs";
			this.DeliverTs.Size = new System.Drawing.Size(33, 22);
			this.DeliverTs.Text = "公开";
			// 
			// CleanUpTs
			// 
			this.CleanUpTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.CleanUpTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CleanUpTs.Name = "CleanUpTs";
			this.CleanUpTs.Size = new System.Drawing.Size(33, 22);
			this.CleanUpTs.Text = "整理";
			this.CleanUpTs.ToolTipText = "修复当前方案中丢失的课件到一个默认的分组中";
			this.CleanUpTs.Click += new System.EventHandler(this.CleanUpTs_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.CancelBtn);
			this.panel1.Controls.Add(this.OpenBtn);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 336);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(458, 53);
			this.panel1.TabIndex = 27;
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(380, 18);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(66, 23);
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "取消";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// OpenBtn
			// 
			this.OpenBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.OpenBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OpenBtn.Location = new System.Drawing.Point(308, 18);
			this.OpenBtn.Name = "OpenBtn";
			this.OpenBtn.Size = new System.Drawing.Size(66, 23);
			this.OpenBtn.TabIndex = 2;
			this.OpenBtn.Text = "打开(&O)";
			this.OpenBtn.UseVisualStyleBackColor = true;
			// 
			// CloneTs
			// 
			this.CloneTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.CloneTs.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.CloneTs.Name = "CloneTs";
			this.CloneTs.Size = new System.Drawing.Size(33, 22);
			this.CloneTs.Text = "克隆";
			this.CloneTs.Click += new System.EventHandler(this.CloneTs_Click);
			// 
			// SolutionMngFm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(458, 389);
			this.Controls.Add(this.MainGrid);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.MainTs);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(466, 416);
			this.Name = "SolutionMngFm";
			this.Text = "方案管理";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SolutionManagerForm_FormClosing);
			this.Load += new System.EventHandler(this.SolutionManagerForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
			this.MainTs.ResumeLayout(false);
			this.MainTs.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

    }

    #endregion

    protected System.Windows.Forms.DataGridView MainGrid;

    protected System.Windows.Forms.ToolStrip MainTs;
    protected System.Windows.Forms.ToolStripButton AddTs;
    protected System.Windows.Forms.ToolStripButton EditTs;
    protected System.Windows.Forms.ToolStripButton DeleteTs;
    private System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Button CancelBtn;
    protected System.Windows.Forms.Button OpenBtn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton CleanUpTs;
    private System.Windows.Forms.ToolStripButton DeliverTs;
	private System.Windows.Forms.ToolStripButton CloneTs;
}
