/*
 * Shows a list of text lines in a dialog. The caller passes the lines through SetMessages before
 * showing the form. Load then copies them into the list box, and the OK button closes the dialog
 * with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using System.Collections.Generic;
using TorsaRen.Extend;

internal class SolutionCleanUpResultViewFm : Form {
    private IContainer components;
    private ListBox CleanUpResultItemListBox;
    private Panel panel1;
    private Button OkBtn;

    public SolutionCleanUpResultViewFm() {
        InitializeComponent();
    }

    IList<string> listCleanUpResultItem;

    public IList<string> GetMessages() {
        // This returns the stored reference itself, or null when SetMessages was never called.
        return this.listCleanUpResultItem;
    }

    /// <summary>
    /// Keeps the caller's list, not a copy. Call this before the form is shown.
    /// </summary>
    public void SetMessages(IList<string> listCleanUpResultItem) {
        this.listCleanUpResultItem = listCleanUpResultItem;
    }

    private void SolutionCleanUpResultViewFm_Load(object sender, EventArgs e) {
        // The list is read once, on load. Messages set later do not appear.
        this.CleanUpResultItemListBox.Items.AddRange(ExIList.ToArray(GetMessages()));
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The list box fills the form and takes no tab stop, so OK is the only focusable control.
    /// </summary>
    private void InitializeComponent() {
        this.CleanUpResultItemListBox = new ListBox();
        this.panel1 = new Panel();
        this.OkBtn = new Button();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        //
        // CleanUpResultItemListBox
        //
        this.CleanUpResultItemListBox.Dock = DockStyle.Fill;
        this.CleanUpResultItemListBox.FormattingEnabled = true;
        this.CleanUpResultItemListBox.ItemHeight = 12;
        this.CleanUpResultItemListBox.Location = new Point(0, 0);
        this.CleanUpResultItemListBox.Name = "CleanUpResultItemListBox";
        this.CleanUpResultItemListBox.Size = new Size(544, 303);
        this.CleanUpResultItemListBox.TabIndex = 0;
        this.CleanUpResultItemListBox.TabStop = false;
        //
        // panel1
        //
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 303);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(544, 58);
        this.panel1.TabIndex = 1;
        //
        // OkBtn
        //
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(438, 23);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(75, 23);
        this.OkBtn.TabIndex = 0;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        //
        // SolutionCleanUpResultViewFm
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(544, 361);
        this.Controls.Add(this.CleanUpResultItemListBox);
        this.Controls.Add(this.panel1);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(552, 388);
        this.Name = "SolutionCleanUpResultViewFm";
        this.Text = "SolutionCleanUpResultViewFm";
        this.Load += new EventHandler(this.SolutionCleanUpResultViewFm_Load);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
