using System;

using static StringTable.StringTable;

partial class NameQueryPanel
{
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，则为 true；否则为 false。</param>
    protected override void Dispose(Boolean disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要修改
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.NameLab = new System.Windows.Forms.Label();
        this.NameTb = new System.Windows.Forms.TextBox();
        this.QueryBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // NameLab
        // 
        this.NameLab.AutoSize = true;
        this.NameLab.Location = new System.Drawing.Point(50, 38);
        this.NameLab.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
        this.NameLab.Name = x18ZyIKtY(25282);
        this.NameLab.Size = new System.Drawing.Size(82, 24);
        this.NameLab.TabIndex = 0;
        this.NameLab.Text = x18ZyIKtY(11332);
        // 
        // NameTb
        // 
        this.NameTb.Location = new System.Drawing.Point(144, 30);
        this.NameTb.Margin = new System.Windows.Forms.Padding(6);
        this.NameTb.Name = x18ZyIKtY(11342);
        this.NameTb.Size = new System.Drawing.Size(183, 35);
        this.NameTb.TabIndex = 1;
        this.NameTb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameTb_KeyPress);
        // 
        // QueryBtn
        // 
        this.QueryBtn.Location = new System.Drawing.Point(369, 27);
        this.QueryBtn.Margin = new System.Windows.Forms.Padding(6);
        this.QueryBtn.Name = x18ZyIKtY(25300);
        this.QueryBtn.Size = new System.Drawing.Size(150, 46);
        this.QueryBtn.TabIndex = 2;
        this.QueryBtn.Text = x18ZyIKtY(25320);
        this.QueryBtn.UseVisualStyleBackColor = true;
        this.QueryBtn.Click += new EventHandler(this.QueryBtn_Click);
        // 
        // NameQueryPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.NameTb);
        this.Controls.Add(this.QueryBtn);
        this.Controls.Add(this.NameLab);
        this.Margin = new System.Windows.Forms.Padding(6);
        this.Name = "NameQueryPanel";
        this.Size = new System.Drawing.Size(726, 100);
        this.Load += new EventHandler(this.NameQueryPanel_Load);
        this.Resize += new EventHandler(this.NameQueryPanel_Resize);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox NameTb;
    private System.Windows.Forms.Label NameLab;
    private System.Windows.Forms.Button QueryBtn;
}
