using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX4.ClientUI;

partial class TeacherMngFm
{
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private IContainer components = null;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeacherMngFm));
        this.MainGrid = new System.Windows.Forms.DataGridView();
        this.MainTs = new System.Windows.Forms.ToolStrip();
        this.AddTs = new System.Windows.Forms.ToolStripButton();
        this.EditTs = new System.Windows.Forms.ToolStripButton();
        this.DeleteTs = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.AddSomeTs = new System.Windows.Forms.ToolStripButton();
        this.FormatTchNameTs = new System.Windows.Forms.ToolStripButton();
        this.QueryUc = new NameQueryPanel();
        this.MainStatus = new System.Windows.Forms.StatusStrip();
        this.MainStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
        this.MainTs.SuspendLayout();
        this.MainStatus.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainGrid
        // 
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MainGrid.Location = new System.Drawing.Point(0, 78);
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.Size = new System.Drawing.Size(632, 353);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
        // 
        // MainTs
        // 
        this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.AddTs,
        this.EditTs,
        this.DeleteTs,
        this.toolStripSeparator1,
        this.AddSomeTs,
        this.FormatTchNameTs});
        this.MainTs.Location = new System.Drawing.Point(0, 53);
        this.MainTs.Name = "MainTs";
        this.MainTs.Size = new System.Drawing.Size(632, 25);
        this.MainTs.TabIndex = 0;
        this.MainTs.Text = "toolStrip1";
        // 
        // AddTs
        // 
        this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.AddTs.Name = "AddTs";
        this.AddTs.Size = new System.Drawing.Size(33, 22);
        this.AddTs.Text = "添加";
        this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
        // 
        // EditTs
        // 
        this.EditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.EditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.EditTs.Name = "EditTs";
        this.EditTs.Size = new System.Drawing.Size(33, 22);
        this.EditTs.Text = "修改";
        this.EditTs.Click += new System.EventHandler(this.EditTs_Click);
        // 
        // DeleteTs
        // 
        this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.DeleteTs.Name = "DeleteTs";
        this.DeleteTs.Size = new System.Drawing.Size(33, 22);
        this.DeleteTs.Text = "删除";
        this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // AddSomeTs
        // 
        this.AddSomeTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.AddSomeTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.AddSomeTs.Name = "AddSomeTs";
        this.AddSomeTs.Size = new System.Drawing.Size(57, 22);
        this.AddSomeTs.Text = "批量添加";
        this.AddSomeTs.Click += new System.EventHandler(this.AddSomeTs_Click);
        // 
        // FormatTchNameTs
        // 
        this.FormatTchNameTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.FormatTchNameTs.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.FormatTchNameTs.Name = "FormatTchNameTs";
        this.FormatTchNameTs.Size = new System.Drawing.Size(69, 22);
        this.FormatTchNameTs.Text = "规范姓名";
        this.FormatTchNameTs.ToolTipText = "规范姓名为：天王盖地虎";
        this.FormatTchNameTs.Click += new System.EventHandler(this.FormatTchNameTs_Click);
        // 
        // QueryUc
        // 
        this.QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
        this.QueryUc.Location = new System.Drawing.Point(0, 0);
        this.QueryUc.Name = "QueryUc";
        this.QueryUc.Size = new System.Drawing.Size(632, 53);
        this.QueryUc.TabIndex = 0;
        this.QueryUc.Query += new System.EventHandler<QueryEventArgs>(this.QueryUc_QueryClick);
        // 
        // MainStatus
        // 
        this.MainStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.MainStatusLabel});
        this.MainStatus.Location = new System.Drawing.Point(0, 431);
        this.MainStatus.Name = "MainStatus";
        this.MainStatus.Size = new System.Drawing.Size(632, 22);
        this.MainStatus.TabIndex = 15;
        this.MainStatus.Text = "statusStrip1";
        // 
        // MainStatusLabel
        // 
        this.MainStatusLabel.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.MainStatusLabel.ForeColor = System.Drawing.Color.Blue;
        this.MainStatusLabel.Name = "MainStatusLabel";
        this.MainStatusLabel.Size = new System.Drawing.Size(343, 17);
        this.MainStatusLabel.Text = "双击行以修改，按Del键删除 , 按Ins键添加。列排序、列筛选和调整顺序设置自动保存。";
        // 
        // TeacherMngFm
        // 
        this.ClientSize = new System.Drawing.Size(632, 453);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.MainStatus);
        this.Controls.Add(this.MainTs);
        this.Controls.Add(this.QueryUc);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(640, 480);
        this.Name = "TeacherMngFm";
        this.Text = "授课老师";
        this.Load += new System.EventHandler(this.TeacherMngFm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
        this.MainTs.ResumeLayout(false);
        this.MainTs.PerformLayout();
        this.MainStatus.ResumeLayout(false);
        this.MainStatus.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    /// <summary>老师信息显示列表控件</summary>
    protected DataGridView MainGrid;

    /// <summary>工具栏</summary>
    protected ToolStrip MainTs;
    /// <summary>工具栏：添加</summary>
    protected ToolStripButton AddTs;
    /// <summary>工具栏：修改</summary>
    protected ToolStripButton EditTs;
    /// <summary>工具栏：删除</summary>
    protected ToolStripButton DeleteTs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton AddSomeTs;
    private NameQueryPanel QueryUc;
    private StatusStrip MainStatus;
    private ToolStripStatusLabel MainStatusLabel;
    private ToolStripButton FormatTchNameTs;
}
