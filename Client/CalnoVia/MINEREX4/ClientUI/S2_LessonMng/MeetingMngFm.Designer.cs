namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    partial class MeetingMngFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView MeetingGrid;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.SplitContainer splitContainer1;
        protected System.Windows.Forms.ToolStrip MainTs;
        protected System.Windows.Forms.ToolStripButton AddTs;
        private System.Windows.Forms.ToolStripButton EditTs;
        protected System.Windows.Forms.ToolStripButton RemoveTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.DataGridView MemberGrid;
        private System.Windows.Forms.ToolStripButton ClashCheckTs;
        private AbsTimeEditPanel MeetingTimeEdit;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeetingMngFm));
            this.MeetingGrid = new System.Windows.Forms.DataGridView();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.AddTs = new System.Windows.Forms.ToolStripButton();
            this.EditTs = new System.Windows.Forms.ToolStripButton();
            this.RemoveTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ClashCheckTs = new System.Windows.Forms.ToolStripButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.MeetingTimeEdit = new AbsTimeEditPanel();
            this.MemberGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.MeetingGrid)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.MainTs.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MeetingGrid
            // 
            this.MeetingGrid.AllowUserToAddRows = false;
            this.MeetingGrid.AllowUserToDeleteRows = false;
            this.MeetingGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MeetingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MeetingGrid.Location = new System.Drawing.Point(0, 25);
            this.MeetingGrid.Name = "MeetingGrid";
            this.MeetingGrid.ReadOnly = true;
            this.MeetingGrid.RowTemplate.Height = 23;
            this.MeetingGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MeetingGrid.Size = new System.Drawing.Size(287, 348);
            this.MeetingGrid.TabIndex = 1;
            this.MeetingGrid.SelectionChanged += new System.EventHandler(this.MeetingGrid_SelectionChanged);
            this.MeetingGrid.DoubleClick += new System.EventHandler(this.MeetingGrid_DoubleClick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.MeetingGrid);
            this.splitContainer1.Panel1.Controls.Add(this.MainTs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(592, 373);
            this.splitContainer1.SplitterDistance = 287;
            this.splitContainer1.TabIndex = 3;
            // 
            // MainTs
            // 
            this.MainTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTs,
            this.EditTs,
            this.RemoveTs,
            this.toolStripSeparator2,
            this.ClashCheckTs});
            this.MainTs.Location = new System.Drawing.Point(0, 0);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new System.Drawing.Size(287, 25);
            this.MainTs.TabIndex = 0;
            this.MainTs.Text = "toolStrip1";
            // 
            // AddTs
            // 
            this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new System.Drawing.Size(33, 22);
            this.AddTs.Text = "创建";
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
            // RemoveTs
            // 
            this.RemoveTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.RemoveTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RemoveTs.Name = "RemoveTs";
            this.RemoveTs.Size = new System.Drawing.Size(33, 22);
            this.RemoveTs.Text = "删除";
            this.RemoveTs.Click += new System.EventHandler(this.RemoveTs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ClashCheckTs
            // 
            this.ClashCheckTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClashCheckTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClashCheckTs.Name = "ClashCheckTs";
            this.ClashCheckTs.Size = new System.Drawing.Size(57, 22);
            this.ClashCheckTs.Text = "冲突检测";
            this.ClashCheckTs.Click += new System.EventHandler(this.ClashCheckTs_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.MeetingTimeEdit);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.MemberGrid);
            this.splitContainer2.Size = new System.Drawing.Size(301, 373);
            this.splitContainer2.SplitterDistance = 210;
            this.splitContainer2.TabIndex = 0;
            // 
            // MeetingTimeEdit
            // 
            this.MeetingTimeEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MeetingTimeEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MeetingTimeEdit.Location = new System.Drawing.Point(0, 0);
            this.MeetingTimeEdit.Name = "MeetingTimeEdit";
            this.MeetingTimeEdit.SetReadOnly(true);
            this.MeetingTimeEdit.Size = new System.Drawing.Size(301, 210);
            this.MeetingTimeEdit.TabIndex = 1;
            // 
            // MemberGrid
            // 
            this.MemberGrid.AllowUserToAddRows = false;
            this.MemberGrid.AllowUserToDeleteRows = false;
            this.MemberGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MemberGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MemberGrid.Location = new System.Drawing.Point(0, 0);
            this.MemberGrid.Name = "MemberGrid";
            this.MemberGrid.ReadOnly = true;
            this.MemberGrid.RowTemplate.Height = 23;
            this.MemberGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MemberGrid.Size = new System.Drawing.Size(301, 159);
            this.MemberGrid.TabIndex = 2;
            // 
            // MeetingMngFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this.splitContainer1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "MeetingMngFm";
            this.Text = "会议管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MeetingMngFm_FormClosing);
            this.Load += new System.EventHandler(this.MeetingMngFm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MeetingGrid)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.MainTs.ResumeLayout(false);
            this.MainTs.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MemberGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
