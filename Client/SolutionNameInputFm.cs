/// <summary>
/// A dialog that asks for a solution name, starting from a default set by the caller. On OK it
/// rejects an empty name or one that matches an existing solution by keeping the dialog open. It
/// then hands the trimmed name and the checkbox state back through the getters. Callers call
/// SetDefaultSolutionName before showing the dialog and read GetDefaultSolutionName afterwards. The
/// checkbox state is loaded from and saved to ClientAppConfig under the "SolutionNameInputFm"
/// section.
/// </summary>
internal class SolutionNameInputFm : System.Windows.Forms.Form {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TextBox NameTb;

    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.Button OkBtn;

    private System.Windows.Forms.Button CancelBtn;

    private System.Windows.Forms.CheckBox OpenItCb;

    private System.Windows.Forms.TextBox InfoTb;

    /// <summary>
    /// Holds the caller's default before the dialog is shown and the entered name after it closes,
    /// or null if it was not closed with OK.
    /// </summary>
    private string sourceSolutionName;

    private bool openItRequested;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SolutionNameInputFm() {
        InitializeComponent();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetDefaultSolutionName() =>
        sourceSolutionName;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetDefaultSolutionName(string solutionName) =>
        sourceSolutionName = solutionName;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool GetOpenItRequested() =>
        openItRequested;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SetOpenItRequested(bool value) =>
        openItRequested = value;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SolutionNameInputFm_Load(object sender, System.EventArgs e) {
        // The Load event runs after the caller has set the default, so the box is prefilled with
        // it.
        NameTb.Text = GetDefaultSolutionName();
        OpenItCb.Checked = CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig.ReadBoolean("SolutionNameInputFm", StringTable.StringTable.x18ZyIKtY(31384), true);
        new TorsaRen.Extend.ControlEx.FormMemoryImpl((System.Windows.Forms.Form)this, CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig);
    }

    /// <summary>
    /// OK stays disabled until the trimmed text is non-empty and differs from the default; with
    /// default "A", typing " A " leaves it disabled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void NameTb_TextChanged(object sender, System.EventArgs e) =>
        OkBtn.Enabled = !string.IsNullOrEmpty(NameTb.Text.Trim()) && NameTb.Text.Trim() != GetDefaultSolutionName();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void SolutionNameInputFm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
        if (DialogResult != System.Windows.Forms.DialogResult.OK) {
            // A null name is what callers see when the dialog was dismissed without OK.
            SetDefaultSolutionName(null);
            return;
        }

        string text = NameTb.Text.Trim();
        bool exists;
        if (!string.IsNullOrEmpty(text)) {
            SolutionMng solutionMng = CalnoVia.MINEREX4.ClientUI.VC4WinFmApp.SolutionMng;
            TorsaRen.Framework.Criterion.WhereList whereList = new TorsaRen.Framework.Criterion.WhereList();
            whereList.Add((TorsaRen.Framework.Criterion.IWhereNode)new TorsaRen.Framework.Criterion.WhereNodeString(
                StringTable.StringTable.x18ZyIKtY(2760), text));
            // Any matching solution counts as a duplicate.
            exists = solutionMng.QuerySolution(whereList).Count > 0;
        } else {
            // An empty name goes down the same error path as a duplicate.
            exists = true;
        }

        if (exists) {
            TorsaRen.Extend.ExUI.ShowErrInfo(StringTable.StringTable.x18ZyIKtY(31400));
            // Cancelling the close keeps the dialog open so the user can edit the name.
            e.Cancel = true;
        }

        // This runs even when the close was cancelled, so the stored name and flag follow each OK
        // attempt.
        SetDefaultSolutionName(text);
        SetOpenItRequested(OpenItCb.Checked);
        CalnoVia.MINEREX.BizLogic.VCClientAppCommon.ClientAppConfig.WriteBoolean("SolutionNameInputFm",
            StringTable.StringTable.x18ZyIKtY(31384), OpenItCb.Checked, null);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent() {
        NameTb = new System.Windows.Forms.TextBox();
        label1 = new System.Windows.Forms.Label();
        OkBtn = new System.Windows.Forms.Button();
        CancelBtn = new System.Windows.Forms.Button();
        OpenItCb = new System.Windows.Forms.CheckBox();
        InfoTb = new System.Windows.Forms.TextBox();
        ((System.Windows.Forms.Control)this).SuspendLayout();
        NameTb.Location = new System.Drawing.Point(50, 54);
        NameTb.Name = StringTable.StringTable.x18ZyIKtY(11342);
        NameTb.Size = new System.Drawing.Size(376, 21);
        NameTb.TabIndex = 0;
        NameTb.TextChanged += new System.EventHandler(NameTb_TextChanged);
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(12, 28);
        label1.Name = StringTable.StringTable.x18ZyIKtY(774);
        label1.Size = new System.Drawing.Size(83, 12);
        label1.TabIndex = 49;
        label1.Text = StringTable.StringTable.x18ZyIKtY(31448);
        OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        OkBtn.Location = new System.Drawing.Point(274, 119);
        OkBtn.Name = StringTable.StringTable.x18ZyIKtY(3088);
        OkBtn.Size = new System.Drawing.Size(75, 23);
        OkBtn.TabIndex = 2;
        OkBtn.Text = StringTable.StringTable.x18ZyIKtY(3102);
        OkBtn.UseVisualStyleBackColor = true;
        CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        CancelBtn.Location = new System.Drawing.Point(370, 119);
        CancelBtn.Name = StringTable.StringTable.x18ZyIKtY(1730);
        CancelBtn.Size = new System.Drawing.Size(75, 23);
        CancelBtn.TabIndex = 3;
        CancelBtn.Text = StringTable.StringTable.x18ZyIKtY(1752);
        CancelBtn.UseVisualStyleBackColor = true;
        OpenItCb.AutoSize = true;
        OpenItCb.Location = new System.Drawing.Point(50, 124);
        OpenItCb.Name = StringTable.StringTable.x18ZyIKtY(31466);
        OpenItCb.Size = new System.Drawing.Size(84, 16);
        OpenItCb.TabIndex = 1;
        OpenItCb.Text = StringTable.StringTable.x18ZyIKtY(31486);
        OpenItCb.UseVisualStyleBackColor = true;
        InfoTb.BackColor = System.Drawing.SystemColors.Control;
        InfoTb.BorderStyle = System.Windows.Forms.BorderStyle.None;
        InfoTb.Font = new System.Drawing.Font(StringTable.StringTable.x18ZyIKtY(1776), 10.5f);
        InfoTb.ForeColor = System.Drawing.Color.Blue;
        InfoTb.Location = new System.Drawing.Point(50, 81);
        InfoTb.Multiline = true;
        InfoTb.Name = StringTable.StringTable.x18ZyIKtY(3026);
        InfoTb.ReadOnly = true;
        InfoTb.Size = new System.Drawing.Size(201, 26);
        InfoTb.TabIndex = 51;
        InfoTb.TabStop = false;
        InfoTb.Text = StringTable.StringTable.x18ZyIKtY(31500);
        ((System.Windows.Forms.ContainerControl)this).AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        ((System.Windows.Forms.ContainerControl)this).AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(470, 166);
        ((System.Windows.Forms.Control)this).Controls.Add(InfoTb);
        ((System.Windows.Forms.Control)this).Controls.Add(OpenItCb);
        ((System.Windows.Forms.Control)this).Controls.Add(OkBtn);
        ((System.Windows.Forms.Control)this).Controls.Add(CancelBtn);
        ((System.Windows.Forms.Control)this).Controls.Add(NameTb);
        ((System.Windows.Forms.Control)this).Controls.Add(label1);
        ((System.Windows.Forms.Form)this).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        ((System.Windows.Forms.Form)this).MaximizeBox = false;
        ((System.Windows.Forms.Form)this).MinimizeBox = false;
        ((System.Windows.Forms.Control)this).Name = "SolutionNameInputFm";
        ((System.Windows.Forms.Control)this).Text = StringTable.StringTable.x18ZyIKtY(31530);
        ((System.Windows.Forms.Form)this).FormClosing +=
            new System.Windows.Forms.FormClosingEventHandler(SolutionNameInputFm_FormClosing);
        ((System.Windows.Forms.Form)this).Load += new System.EventHandler(SolutionNameInputFm_Load);
        ((System.Windows.Forms.Control)this).ResumeLayout(false);
        ((System.Windows.Forms.Control)this).PerformLayout();
    }
}
