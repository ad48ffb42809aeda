using System.Windows.Forms;

partial class GradeLessonAddSomeForm
{
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Button CancelBtn;
    protected System.Windows.Forms.Button OkBtn;
    private DataGridView GradeLessonGrid;
    private TextBox InfoTb;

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
        this.panel1 = new System.Windows.Forms.Panel();
        this.CancelBtn = new System.Windows.Forms.Button();
        this.OkBtn = new System.Windows.Forms.Button();
        this.GradeLessonGrid = new System.Windows.Forms.DataGridView();
        this.InfoTb = new System.Windows.Forms.TextBox();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.GradeLessonGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.InfoTb);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 307);
        this.panel1.Name = "panel1";
        this.panel1.Padding = new System.Windows.Forms.Padding(4);
        this.panel1.Size = new System.Drawing.Size(532, 66);
        this.panel1.TabIndex = 29;
        // 
        // CancelBtn
        // 
        this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new System.Drawing.Point(439, 22);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new System.Drawing.Size(66, 23);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        // 
        // OkBtn
        // 
        this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new System.Drawing.Point(353, 22);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new System.Drawing.Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        // 
        // GradeLessonGrid
        // 
        this.GradeLessonGrid.AllowUserToAddRows = false;
        this.GradeLessonGrid.AllowUserToDeleteRows = false;
        this.GradeLessonGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.GradeLessonGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GradeLessonGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.GradeLessonGrid.Location = new System.Drawing.Point(0, 0);
        this.GradeLessonGrid.MultiSelect = false;
        this.GradeLessonGrid.Name = "GradeLessonGrid";
        this.GradeLessonGrid.RowTemplate.Height = 23;
        this.GradeLessonGrid.ShowEditingIcon = false;
        this.GradeLessonGrid.Size = new System.Drawing.Size(532, 307);
        this.GradeLessonGrid.TabIndex = 1;
        this.GradeLessonGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.GradeLessonGrid_CellPainting);
        this.GradeLessonGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.GradeLessonGrid_DataError);
        // 
        // InfoTb
        // 
        this.InfoTb.BackColor = System.Drawing.SystemColors.Control;
        this.InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.InfoTb.Dock = System.Windows.Forms.DockStyle.Left;
        this.InfoTb.Font = new System.Drawing.Font("幼圆", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.InfoTb.ForeColor = System.Drawing.Color.Blue;
        this.InfoTb.Location = new System.Drawing.Point(4, 4);
        this.InfoTb.Multiline = true;
        this.InfoTb.Name = "InfoTb";
        this.InfoTb.ReadOnly = true;
        this.InfoTb.Size = new System.Drawing.Size(331, 58);
        this.InfoTb.TabIndex = 91;
        this.InfoTb.TabStop = false;
        this.InfoTb.Text = "输入的课时数值代表标准课时\r\n输入的“课时分配数”字符中含有“B”表示双课时";
        // 
        // GradeLessonAddSomeFm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(532, 373);
        this.Controls.Add(this.GradeLessonGrid);
        this.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(540, 400);
        this.Name = "GradeLessonAddSomeFm";
        this.Text = "批量编辑年级课时设置";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GradeLessonAddSomeForm_FormClosing);
        this.Load += new System.EventHandler(this.GradeLessonAddSomeForm_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.GradeLessonGrid)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
