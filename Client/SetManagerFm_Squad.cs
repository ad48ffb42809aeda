/*
 * Lets the user pick a teacher for each class and store the whole set of assignments. Load fills
 * the grade list and builds the rows in listmp_tbline. The grade combo then binds a filtered copy
 * of those rows to the grid through GridMng. Picking a teacher edits the current row in memory
 * only. Save, or closing with changed rows, sends every row through Update_HeadTeacher. GridMng
 * must exist before any call to GradeCb_SelectedIndexChanged, because even its empty-list path
 * calls GridMng.Binding.
 */
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI.S2_LessonMng;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;

using Newtonsoft.Json;
using TorsaRen.Extend;
using System.Collections.Generic;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;

internal class SetManagerFm_Squad : Form {
    private IGridViewBind<ViewSetManagerItem_Squad> GridMng;

    private IContainer components;
    private Panel panel1;
    protected Button SaveBtn;
    protected Button CancelBtn;
    protected Button OkBtn;
    private ToolStrip toolStrip2;
    private DataGridView MainGrid;
    private ToolStripButton SelectTchBtn;
    private Panel panel3;
    private ComboBox GradeCb;
    private Label label1;

    public SetManagerFm_Squad() {
        InitializeComponent();
    }

    private IList<ViewSetManagerItem_Squad> listmp_tbline;

    private void SetManagerFm_Squad_Load(object sender, EventArgs e) {
        // This is created before GradeCb.DataSource is assigned because that assignment can raise
        // SelectedIndexChanged, which calls GridMng.Binding. Without it that call would hit a null
        // GridMng.
        GridMng = new GridViewBind<ViewSetManagerItem_Squad>(this.MainGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel);

        var ls=VC4WinFmApp.SolutionEngine.BaseDataMng.GradeAndSquadMng.ListGrade();
        // The inserted "全部" entry leaves AutoId unset, and the grade filter treats AutoId 0 as "no
        // filter", so this entry shows every class.
        ls.Insert(0,new EnVCGrade(){ Name = "全部"});
        this.GradeCb.DataSource = ls;

        // Rows must be loaded before the filter runs. Assigning DataSource above can already raise
        // SelectedIndexChanged while the list is still null, and that call only binds an empty
        // grid.
        LoadGrid_HeadTeacher();
        GradeCb_SelectedIndexChanged(null,null);

#region 窗体的记忆功能实现
        new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
#endregion
    }

    private void LoadGrid_HeadTeacher() {
		// The list is replaced on each call, so edits not yet saved are dropped. Save calls this
		// only after a successful store.
		this.listmp_tbline = new List<ViewSetManagerItem_Squad>();

		var ls = VC4WinFmApp.SolutionEngine.LessonMng.ListSquadManager();
		foreach (var kv in ls) {
			// Squad and HeadTeacher are taken from the stored pair, and Value keeps the pair
			// itself.
			var item = new ViewSetManagerItem_Squad() {
				Value = kv,

				Squad = kv.Key,
				HeadTeacher = kv.Value
			};
			this.listmp_tbline.Add(item);
		}
    }

    private void GradeCb_SelectedIndexChanged(object sender, EventArgs e) {
        if (listmp_tbline == null) {
            GridMng.Binding(null);
            return;
        }

        EnVCGrade enVCGrade = this.GradeCb.SelectedItem as EnVCGrade;
        // ToList copies references, so the bound rows are the same objects held in listmp_tbline.
        // Edits made through GridMng.Current therefore reach the list that Update_HeadTeacher
        // sends.
        var ls = listmp_tbline.Where((x) => {
            // Classes are matched by Squad.GradeId. A null selection or AutoId 0 keeps all rows.
            if (enVCGrade != null&& enVCGrade.AutoId!=0) {
                return x.Squad.GradeId == enVCGrade.AutoId;
            }

            return true;
        }).ToList();

        GridMng.Binding(ls, VC4WinFmApp.SolutionEngine.Solution.Name + "课堂管理_派课老师管理");
        // Binding changes the selection, so the button state is read again.
        LoadButtonState();
    }

    private void MainGrid_DoubleClick(object sender, EventArgs e) {
        // A double-click goes through the toolbar button, so it gets the same current-row check
        // and picker.
        ExControl.ControlClick(this.SelectTchBtn);
    }

    private void SelectTchBtn_Click(object sender, EventArgs e) {
		// With no current row there is nothing to assign, so the picker is not opened.
		if(GridMng.Current!=null){
			var kv = EntitySelectors.SelectTeacher("请选择", EntityTreeTarget.LessonEdit, new EnVCSubject() { Name = "物理", ShortName = "物理" }, null, true);

			// Key is true only when a teacher was confirmed. Otherwise the row is left unchanged.
			if (kv.Key) {
				var teacher = kv.Value;
				// This only changes the row in memory. It is stored on Save, or when the dialog
				// closes.
				GridMng.Current.HeadTeacher = teacher;
				// The grid is read-only, so Refresh is what makes the new teacher visible.
				GridMng.Refresh();
			}
		}
    }

    private void LoadButtonState() {
        SelectTchBtn.Enabled = GridMng.HasSelected;
    }
    private void MainGrid_SelectionChanged(object sender, EventArgs e) {
        LoadButtonState();
    }

    private void SaveBtn_Click(object sender, EventArgs e) {
        var kt = Update_HeadTeacher();
        if (kt.Key) {
            // Rebuilds the rows from the stored assignments and reapplies the current grade
            // filter.
            LoadGrid_HeadTeacher();
            GradeCb_SelectedIndexChanged(null, null);

            ExUI.ShowInfo("保存成功");
        } else {
            ExUI.ShowErrInfo("保存失败！" + kt.Text);
        }
    }

    private void SetManagerFm_Squad_FormClosing(object sender, FormClosingEventArgs e) {
        ExWinFm.ResetCloseReason(this);
        // Every close except Cancel with CloseReason None is checked for unsaved rows.
        if (DialogResult != DialogResult.Cancel || e.CloseReason > CloseReason.None) {
            // When no row is marked modified, the dialog closes without saving or asking.
            if (listmp_tbline.Any(x=>x.IsModify)) {
                if (DialogResult == DialogResult.Cancel && e.CloseReason == CloseReason.UserClosing) {
                    //点击取消关闭按钮时
                    var r = ExUI.ConfirmYesNoCancel("本页面上有未保存的修改，是否保存并退出页面?");
                    // No closes without saving. Cancel keeps the dialog open.
                    if (r != DialogResult.Yes) {
                        // For example, No gives e.Cancel false, so the dialog closes and the edits
                        // are lost.
                        e.Cancel = r == DialogResult.Cancel;
                        return;
                    }
                }

                // OK saves without asking. A failed save keeps the dialog open.
                var kt = Update_HeadTeacher();
                if (!kt.Key) {
                    ExUI.ShowErrInfo("保存失败！" + kt.Text);
                    // Rows stay modified, so the next close attempt tries again.
                    e.Cancel = true;
                }
            }
        }
    }

    /// <summary>
    /// Sends every row, modified or not. Key reports success and Text carries the failure message.
    /// </summary>
    private KeyText<bool> Update_HeadTeacher() {
        // Pairs are built in row order from all rows, whatever the grade filter shows.
        var ls = new List<KeyValue<EnVCSquad, EnVCTeacher>>();
        foreach (var line in this.listmp_tbline) {
            ls.Add(new KeyValue<EnVCSquad, EnVCTeacher>() {
                Key = line.Squad,
                Value = line.HeadTeacher
            });
        }

        var r = VC4WinFmApp.SolutionEngine.LessonMng.SetSquadManager(ls);
        return r;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The Cancel and OK buttons set DialogResult, and the closing handler reads it. The grid is
    /// read-only with single full-row selection, so the teacher picker is the only way to edit a
    /// row.
    /// </summary>
    private void InitializeComponent() {
        this.panel1 = new Panel();
        this.SaveBtn = new Button();
        this.CancelBtn = new Button();
        this.OkBtn = new Button();
        this.toolStrip2 = new ToolStrip();
        this.SelectTchBtn = new ToolStripButton();
        this.MainGrid = new DataGridView();
        this.panel3 = new Panel();
        this.GradeCb = new ComboBox();
        this.label1 = new Label();
        this.panel1.SuspendLayout();
        this.toolStrip2.SuspendLayout();
        ((ISupportInitialize)this.MainGrid).BeginInit();
        this.panel3.SuspendLayout();
        this.SuspendLayout();
        //
        // panel1
        //
        this.panel1.Controls.Add(this.SaveBtn);
        this.panel1.Controls.Add(this.CancelBtn);
        this.panel1.Controls.Add(this.OkBtn);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 320);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(492, 53);
        this.panel1.TabIndex = 33;
        //
        // SaveBtn
        //
        this.SaveBtn.Location = new Point(30, 18);
        this.SaveBtn.Name = "SaveBtn";
        this.SaveBtn.Size = new Size(75, 23);
        this.SaveBtn.TabIndex = 2;
        this.SaveBtn.Text = "保存";
        this.SaveBtn.UseVisualStyleBackColor = true;
        this.SaveBtn.Click += new EventHandler(this.SaveBtn_Click);
        //
        // CancelBtn
        //
        this.CancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.CancelBtn.DialogResult = DialogResult.Cancel;
        this.CancelBtn.Location = new Point(414, 18);
        this.CancelBtn.Name = "CancelBtn";
        this.CancelBtn.Size = new Size(66, 23);
        this.CancelBtn.TabIndex = 4;
        this.CancelBtn.Text = "取消";
        this.CancelBtn.UseVisualStyleBackColor = true;
        //
        // OkBtn
        //
        this.OkBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.OkBtn.DialogResult = DialogResult.OK;
        this.OkBtn.Location = new Point(342, 18);
        this.OkBtn.Name = "OkBtn";
        this.OkBtn.Size = new Size(66, 23);
        this.OkBtn.TabIndex = 3;
        this.OkBtn.Text = "确定";
        this.OkBtn.UseVisualStyleBackColor = true;
        //
        // toolStrip2
        //
        this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.SelectTchBtn });
        this.toolStrip2.Location = new Point(0, 62);
        this.toolStrip2.Name = "toolStrip2";
        this.toolStrip2.Size = new Size(492, 25);
        this.toolStrip2.TabIndex = 0;
        this.toolStrip2.Text = "toolStrip2";
        //
        // SelectTchBtn
        //
        this.SelectTchBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.SelectTchBtn.ImageTransparentColor = Color.Magenta;
        this.SelectTchBtn.Name = "SelectTchBtn";
        this.SelectTchBtn.Size = new Size(71, 22);
        this.SelectTchBtn.Text = "请选择";
        this.SelectTchBtn.Click += new EventHandler(this.SelectTchBtn_Click);
        //
        // MainGrid
        //
        this.MainGrid.AllowUserToAddRows = false;
        this.MainGrid.AllowUserToDeleteRows = false;
        this.MainGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MainGrid.Dock = DockStyle.Fill;
        this.MainGrid.Location = new Point(0, 87);
        this.MainGrid.MultiSelect = false;
        this.MainGrid.Name = "MainGrid";
        this.MainGrid.ReadOnly = true;
        this.MainGrid.RowTemplate.Height = 23;
        this.MainGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.MainGrid.Size = new Size(492, 233);
        this.MainGrid.TabIndex = 1;
        this.MainGrid.SelectionChanged += new EventHandler(this.MainGrid_SelectionChanged);
        this.MainGrid.DoubleClick += new EventHandler(this.MainGrid_DoubleClick);
        //
        // panel3
        //
        this.panel3.Controls.Add(this.GradeCb);
        this.panel3.Controls.Add(this.label1);
        this.panel3.Dock = DockStyle.Top;
        this.panel3.Location = new Point(0, 0);
        this.panel3.Name = "panel3";
        this.panel3.Size = new Size(492, 62);
        this.panel3.TabIndex = 35;
        //
        // GradeCb
        //
        this.GradeCb.DisplayMember = "Name";
        this.GradeCb.DropDownStyle = ComboBoxStyle.DropDownList;
        this.GradeCb.FormattingEnabled = true;
        this.GradeCb.Location = new Point(85, 22);
        this.GradeCb.Name = "GradeCb";
        this.GradeCb.Size = new Size(140, 20);
        this.GradeCb.TabIndex = 5;
        this.GradeCb.ValueMember = "AutoId";
        this.GradeCb.SelectedIndexChanged += new EventHandler(this.GradeCb_SelectedIndexChanged);
        //
        // label1
        //
        this.label1.AutoSize = true;
        this.label1.Location = new Point(12, 25);
        this.label1.Name = "label1";
        this.label1.Size = new Size(65, 12);
        this.label1.TabIndex = 4;
        this.label1.Text = "年级：";
        //
        // SetManagerFm_Squad
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(492, 373);
        this.Controls.Add(this.MainGrid);
        this.Controls.Add(this.toolStrip2);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.panel3);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(500, 400);
        this.Name = "SetManagerFm_Squad";
        this.Text = "派课老师管理";
        this.FormClosing += new FormClosingEventHandler(this.SetManagerFm_Squad_FormClosing);
        this.Load += new EventHandler(this.SetManagerFm_Squad_Load);
        this.panel1.ResumeLayout(false);
        this.toolStrip2.ResumeLayout(false);
        this.toolStrip2.PerformLayout();
        ((ISupportInitialize)this.MainGrid).EndInit();
        this.panel3.ResumeLayout(false);
        this.panel3.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
