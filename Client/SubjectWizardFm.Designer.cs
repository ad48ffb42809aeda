partial class SubjectWizardFm
{
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SubjectList = new global::System.Windows.Forms.CheckedListBox();
        this.panel1 = new global::System.Windows.Forms.Panel();
        this.CancelBtn = new global::System.Windows.Forms.Button();
        this.OkBtn = new global::System.Windows.Forms.Button();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        
        // SubjectList
        this.SubjectList.CheckOnClick = true;
        this.SubjectList.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.SubjectList.FormattingEnabled = true;
        this.SubjectList.Items.AddRange(new object[] {
        global::StringTable.StringTable.Get(33434),
        global::StringTable.StringTable.Get(33448),
        global::StringTable.StringTable.Get(33462),
        global::StringTable.StringTable.Get(33476),
        global::StringTable.StringTable.Get(33484),
        global::StringTable.StringTable.Get(33498),
        global::StringTable.StringTable.Get(33512),
        global::StringTable.StringTable.Get(33526),
        global::StringTable.StringTable.Get(33540),
        global::StringTable.StringTable.Get(33554),
        global::StringTable.StringTable.Get(33562),
        global::StringTable.StringTable.Get(33576),
        global::StringTable.StringTable.Get(33590),
        global::StringTable.StringTable.Get(33604),
        global::StringTable.StringTable.Get(33612),
        global::StringTable.StringTable.Get(33630),
        global::StringTable.StringTable.Get(33638),
        global::StringTable.StringTable.Get(33646),
        global::StringTable.StringTable.Get(33654),
        global::StringTable.StringTable.Get(33664),
        global::StringTable.StringTable.Get(33672),
        global::StringTable.StringTable.Get(33682),
        global::StringTable.StringTable.Get(33700)});
        this.SubjectList.Location = new global::System.Drawing.Point(3, 3);
        this.SubjectList.Name = global::StringTable.StringTable.Get(33708);
        this.SubjectList.Size = new global::System.Drawing.Size(348, 311);
        this.SubjectList.TabIndex = 0;
        this.SubjectList.ThreeDCheckBoxes = true;
        this.SubjectList.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.SubjectList_KeyDown);
        
        // panel1
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = global::System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new global::System.Drawing.Point(3, 314);
        this.panel1.Name = global::StringTable.StringTable.Get(296);
        this.panel1.Size = new global::System.Drawing.Size(348, 66);
        this.panel1.TabIndex = 3;
        
        // CancelBtn
        this.CancelBtn.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
        this.CancelBtn.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.CancelBtn.Location = new global::System.Drawing.Point(260, 23);
        this.CancelBtn.Name = global::StringTable.StringTable.Get(1730);
        this.CancelBtn.Size = new global::System.Drawing.Size(75, 23);
        this.CancelBtn.TabIndex = 2;
        this.CancelBtn.Text = global::StringTable.StringTable.Get(1752);
        this.CancelBtn.UseVisualStyleBackColor = true;
        
        // OkBtn
        this.OkBtn.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right)));
        this.OkBtn.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        this.OkBtn.Location = new global::System.Drawing.Point(170, 23);
        this.OkBtn.Name = global::StringTable.StringTable.Get(3088);
        this.OkBtn.Size = new global::System.Drawing.Size(75, 23);
        this.OkBtn.TabIndex = 1;
        this.OkBtn.Text = global::StringTable.StringTable.Get(3102);
        this.OkBtn.UseVisualStyleBackColor = true;
        
        // SubjectWizardFm
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new global::System.Drawing.Size(354, 383);
        this.Controls.Add(this.SubjectList);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new global::System.Drawing.Size(360, 400);
        this.Name = "SubjectWizardFm";
        this.Padding = new global::System.Windows.Forms.Padding(3);
        this.Text = global::StringTable.StringTable.Get(33734);
        this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.SubjectWizardFm_FormClosing);
        this.Load += new global::System.EventHandler(this.SubjectWizardFm_Load);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        
    }
    #endregion

    private global::System.Windows.Forms.CheckedListBox SubjectList;
    private global::System.Windows.Forms.Panel panel1;
    private global::System.Windows.Forms.Button CancelBtn;
    private global::System.Windows.Forms.Button OkBtn;
}
