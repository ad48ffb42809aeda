partial class SubjectMultiSltFm_MainSubject
{
	/// <summary>
	/// 必需的设计器变量。
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// 主列表
	/// </summary>
	protected System.Windows.Forms.DataGridView MainGrid;
	/// <summary>
	/// 绑定工具 
	/// </summary>
	private TorsaRen.Framework.GridBind.WinForm.GridCheckBind<CalnoVia.MINEREX.Model.EnVCSubject> gridCheckBind;
	private System.Windows.Forms.Panel panel1;
	protected System.Windows.Forms.Button CancelBtn;
	protected System.Windows.Forms.Button OkBtn;
	private NameQueryPanel QueryUc;

	/// <param name="disposing">True：释放托管资源和非托管资源，False：仅释放非托管资源</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		MainGrid = new System.Windows.Forms.DataGridView();
		panel1 = new System.Windows.Forms.Panel();
		CancelBtn = new System.Windows.Forms.Button();
		OkBtn = new System.Windows.Forms.Button();
		QueryUc = new NameQueryPanel();
		((System.ComponentModel.ISupportInitialize)MainGrid).BeginInit();
		panel1.SuspendLayout();
		this.SuspendLayout();
		MainGrid.AllowUserToAddRows = false;
		MainGrid.AllowUserToDeleteRows = false;
		MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		MainGrid.Location = new System.Drawing.Point(0, 53);
		MainGrid.Name = "MainGrid";
		MainGrid.RowTemplate.Height = 23;
		MainGrid.ShowEditingIcon = false;
		MainGrid.Size = new System.Drawing.Size(492, 267);
		MainGrid.TabIndex = 1;
		MainGrid.DoubleClick += new System.EventHandler(MainGrid_DoubleClick);
		panel1.Controls.Add(CancelBtn);
		panel1.Controls.Add(OkBtn);
		panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		panel1.Location = new System.Drawing.Point(0, 320);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(492, 53);
		panel1.TabIndex = 10;
		CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		CancelBtn.Location = new System.Drawing.Point(394, 18);
		CancelBtn.Name = "CancelBtn";
		CancelBtn.Size = new System.Drawing.Size(66, 23);
		CancelBtn.TabIndex = 3;
		CancelBtn.Text = "取消";
		CancelBtn.UseVisualStyleBackColor = true;
		OkBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
		OkBtn.Location = new System.Drawing.Point(322, 18);
		OkBtn.Name = "OkBtn";
		OkBtn.Size = new System.Drawing.Size(66, 23);
		OkBtn.TabIndex = 2;
		OkBtn.Text = "确定";
		OkBtn.UseVisualStyleBackColor = true;
		QueryUc.Dock = System.Windows.Forms.DockStyle.Top;
		QueryUc.Location = new System.Drawing.Point(0, 0);
		QueryUc.Name = "QueryUc";
		QueryUc.Size = new System.Drawing.Size(492, 53);
		QueryUc.TabIndex = 0;
		QueryUc.AddQueryHandler(QueryUc_LoadingQueryName);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(492, 373);
		this.Controls.Add(MainGrid);
		this.Controls.Add(panel1);
		this.Controls.Add(QueryUc);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(500, 400);
		this.Name = "SubjectMultiSltFm_MainSubject";
		this.Text = "《#科目名》";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(SubjectMultiSltFm_MainSubject_FormClosing);
		this.Load += new System.EventHandler(SubjectMultiSltFm_MainSubject_Load);
		((System.ComponentModel.ISupportInitialize)MainGrid).EndInit();
		panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
