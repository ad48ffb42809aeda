namespace CalnoVia.MINEREX4.ClientUI.VC3
{
    partial class Step4_Schedule3_Rep
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.schedulePanelMain = new CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SchedulePanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.MainSchedultText = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.refPanel1 = new RefPanel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.scheduleDetailPanel1 = new ScheduleDetailPanel();
            this.DutyFailGrid = new System.Windows.Forms.DataGridView();
            this.FailMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenFailMMitem = new System.Windows.Forms.ToolStripMenuItem();
            this.DutyWarnGrid = new System.Windows.Forms.DataGridView();
            this.TeacherFailMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenWarnMMitem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel4 = new System.Windows.Forms.Panel();
            this.WarnShowAbsRuleCb = new System.Windows.Forms.CheckBox();
            this.WarnShowTchTireCb = new System.Windows.Forms.CheckBox();
            this.WarnShowBumpyCb = new System.Windows.Forms.CheckBox();
            this.WarnShowMarchFailCb = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.MainTab = new System.Windows.Forms.TabControl();
            this.ScheduleListPage = new System.Windows.Forms.TabPage();
            this.ScheduleListTreeView = new System.Windows.Forms.TreeView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.FindItemTb = new System.Windows.Forms.ToolStripTextBox();
            this.FindItemNextTs = new System.Windows.Forms.ToolStripButton();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.TreeExpandTx = new System.Windows.Forms.ToolStripButton();
            this.TreeCollapseTs = new System.Windows.Forms.ToolStripButton();
            this.DutyPage = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.MainStatus = new System.Windows.Forms.StatusStrip();
            this.ScheduleValueLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.MainTs = new System.Windows.Forms.ToolStrip();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DutyFailGrid)).BeginInit();
            this.FailMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DutyWarnGrid)).BeginInit();
            this.TeacherFailMenu.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.MainTab.SuspendLayout();
            this.ScheduleListPage.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.DutyPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.MainStatus.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(221, 29);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.schedulePanelMain);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(689, 467);
            this.splitContainer1.SplitterDistance = 411;
            this.splitContainer1.TabIndex = 0;
            // 
            // schedulePanelMain
            // 
            this.schedulePanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schedulePanelMain.IsTodoListView = false;
            this.schedulePanelMain.Location = new System.Drawing.Point(0, 25);
            this.schedulePanelMain.Name = "schedulePanelMain";
            this.schedulePanelMain.Size = new System.Drawing.Size(411, 442);
            this.schedulePanelMain.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainSchedultText});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(411, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // MainSchedultText
            // 
            this.MainSchedultText.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainSchedultText.ForeColor = System.Drawing.Color.Blue;
            this.MainSchedultText.Name = "MainSchedultText";
            this.MainSchedultText.Size = new System.Drawing.Size(77, 22);
            this.MainSchedultText.Text = "主课表";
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
            this.splitContainer2.Panel1.Controls.Add(this.refPanel1);
            this.splitContainer2.Panel1.Controls.Add(this.toolStrip2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.scheduleDetailPanel1);
            this.splitContainer2.Size = new System.Drawing.Size(274, 467);
            this.splitContainer2.SplitterDistance = 202;
            this.splitContainer2.TabIndex = 0;
            // 
            // refPanel1
            // 
            this.refPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refPanel1.Location = new System.Drawing.Point(0, 25);
            this.refPanel1.Name = "refPanel1";
            this.refPanel1.Size = new System.Drawing.Size(274, 177);
            this.refPanel1.TabIndex = 4;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(274, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel2.ForeColor = System.Drawing.Color.Blue;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(77, 22);
            this.toolStripLabel2.Text = "参考课表";
            // 
            // scheduleDetailPanel1
            // 
            this.scheduleDetailPanel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.scheduleDetailPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduleDetailPanel1.Location = new System.Drawing.Point(0, 0);
            this.scheduleDetailPanel1.Name = "scheduleDetailPanel1";
            this.scheduleDetailPanel1.Size = new System.Drawing.Size(274, 261);
            this.scheduleDetailPanel1.TabIndex = 1;
            // 
            // DutyFailGrid
            // 
            this.DutyFailGrid.AllowUserToAddRows = false;
            this.DutyFailGrid.AllowUserToDeleteRows = false;
            this.DutyFailGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DutyFailGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DutyFailGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DutyFailGrid.ContextMenuStrip = this.FailMenu;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DutyFailGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.DutyFailGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DutyFailGrid.Location = new System.Drawing.Point(3, 17);
            this.DutyFailGrid.MultiSelect = false;
            this.DutyFailGrid.Name = "DutyFailGrid";
            this.DutyFailGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DutyFailGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DutyFailGrid.RowTemplate.Height = 23;
            this.DutyFailGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DutyFailGrid.Size = new System.Drawing.Size(194, 160);
            this.DutyFailGrid.TabIndex = 17;
            this.DutyFailGrid.DoubleClick += new System.EventHandler(this.OpenWarnMMitem_Click);
            this.DutyFailGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DutyWarnGrid_MouseDown);
            // 
            // FailMenu
            // 
            this.FailMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenFailMMitem});
            this.FailMenu.Name = "FailMenu";
            this.FailMenu.Size = new System.Drawing.Size(95, 26);
            // 
            // OpenFailMMitem
            // 
            this.OpenFailMMitem.Name = "OpenFailMMitem";
            this.OpenFailMMitem.Size = new System.Drawing.Size(94, 22);
            this.OpenFailMMitem.Text = "打开";
            this.OpenFailMMitem.Click += new System.EventHandler(this.OpenWarnMMitem_Click);
            // 
            // DutyWarnGrid
            // 
            this.DutyWarnGrid.AllowUserToAddRows = false;
            this.DutyWarnGrid.AllowUserToDeleteRows = false;
            this.DutyWarnGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DutyWarnGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.DutyWarnGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DutyWarnGrid.ContextMenuStrip = this.TeacherFailMenu;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DutyWarnGrid.DefaultCellStyle = dataGridViewCellStyle5;
            this.DutyWarnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DutyWarnGrid.Location = new System.Drawing.Point(3, 62);
            this.DutyWarnGrid.MultiSelect = false;
            this.DutyWarnGrid.Name = "DutyWarnGrid";
            this.DutyWarnGrid.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DutyWarnGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.DutyWarnGrid.RowTemplate.Height = 23;
            this.DutyWarnGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DutyWarnGrid.Size = new System.Drawing.Size(194, 168);
            this.DutyWarnGrid.TabIndex = 20;
            this.DutyWarnGrid.DoubleClick += new System.EventHandler(this.OpenWarnMMitem_Click);
            this.DutyWarnGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DutyWarnGrid_MouseDown);
            // 
            // TeacherFailMenu
            // 
            this.TeacherFailMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenWarnMMitem});
            this.TeacherFailMenu.Name = "TeacherFailMenu";
            this.TeacherFailMenu.Size = new System.Drawing.Size(95, 26);
            // 
            // OpenWarnMMitem
            // 
            this.OpenWarnMMitem.Name = "OpenWarnMMitem";
            this.OpenWarnMMitem.Size = new System.Drawing.Size(94, 22);
            this.OpenWarnMMitem.Text = "打开";
            this.OpenWarnMMitem.Click += new System.EventHandler(this.OpenWarnMMitem_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.WarnShowAbsRuleCb);
            this.panel4.Controls.Add(this.WarnShowTchTireCb);
            this.panel4.Controls.Add(this.WarnShowBumpyCb);
            this.panel4.Controls.Add(this.WarnShowMarchFailCb);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 17);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(194, 45);
            this.panel4.TabIndex = 21;
            // 
            // WarnShowAbsRuleCb
            // 
            this.WarnShowAbsRuleCb.AutoSize = true;
            this.WarnShowAbsRuleCb.Checked = true;
            this.WarnShowAbsRuleCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WarnShowAbsRuleCb.Location = new System.Drawing.Point(90, 26);
            this.WarnShowAbsRuleCb.Name = "WarnShowAbsRuleCb";
            this.WarnShowAbsRuleCb.Size = new System.Drawing.Size(48, 16);
            this.WarnShowAbsRuleCb.TabIndex = 5;
            this.WarnShowAbsRuleCb.Text = "规则";
            this.WarnShowAbsRuleCb.UseVisualStyleBackColor = true;
            this.WarnShowAbsRuleCb.CheckedChanged += new System.EventHandler(this.WarnShowMarchFailCb_CheckedChanged);
            // 
            // WarnShowTchTireCb
            // 
            this.WarnShowTchTireCb.AutoSize = true;
            this.WarnShowTchTireCb.Checked = true;
            this.WarnShowTchTireCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WarnShowTchTireCb.Location = new System.Drawing.Point(0, 5);
            this.WarnShowTchTireCb.Name = "WarnShowTchTireCb";
            this.WarnShowTchTireCb.Size = new System.Drawing.Size(72, 16);
            this.WarnShowTchTireCb.TabIndex = 2;
            this.WarnShowTchTireCb.Text = "教师疲劳";
            this.WarnShowTchTireCb.UseVisualStyleBackColor = true;
            this.WarnShowTchTireCb.CheckedChanged += new System.EventHandler(this.WarnShowMarchFailCb_CheckedChanged);
            // 
            // WarnShowBumpyCb
            // 
            this.WarnShowBumpyCb.AutoSize = true;
            this.WarnShowBumpyCb.Checked = true;
            this.WarnShowBumpyCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WarnShowBumpyCb.Location = new System.Drawing.Point(0, 26);
            this.WarnShowBumpyCb.Name = "WarnShowBumpyCb";
            this.WarnShowBumpyCb.Size = new System.Drawing.Size(84, 16);
            this.WarnShowBumpyCb.TabIndex = 1;
            this.WarnShowBumpyCb.Text = "班级不均衡";
            this.WarnShowBumpyCb.UseVisualStyleBackColor = true;
            this.WarnShowBumpyCb.CheckedChanged += new System.EventHandler(this.WarnShowMarchFailCb_CheckedChanged);
            // 
            // WarnShowMarchFailCb
            // 
            this.WarnShowMarchFailCb.AutoSize = true;
            this.WarnShowMarchFailCb.Checked = true;
            this.WarnShowMarchFailCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WarnShowMarchFailCb.Location = new System.Drawing.Point(90, 5);
            this.WarnShowMarchFailCb.Name = "WarnShowMarchFailCb";
            this.WarnShowMarchFailCb.Size = new System.Drawing.Size(84, 16);
            this.WarnShowMarchFailCb.TabIndex = 0;
            this.WarnShowMarchFailCb.Text = "假日前疲劳";
            this.WarnShowMarchFailCb.UseVisualStyleBackColor = true;
            this.WarnShowMarchFailCb.CheckedChanged += new System.EventHandler(this.WarnShowMarchFailCb_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.MainTab);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(4, 29);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(214, 467);
            this.panel5.TabIndex = 2;
            // 
            // MainTab
            // 
            this.MainTab.Controls.Add(this.ScheduleListPage);
            this.MainTab.Controls.Add(this.DutyPage);
            this.MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTab.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainTab.Location = new System.Drawing.Point(0, 0);
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(214, 467);
            this.MainTab.TabIndex = 114;
            // 
            // ScheduleListPage
            // 
            this.ScheduleListPage.Controls.Add(this.ScheduleListTreeView);
            this.ScheduleListPage.Controls.Add(this.toolStrip3);
            this.ScheduleListPage.Controls.Add(this.toolStrip4);
            this.ScheduleListPage.Location = new System.Drawing.Point(4, 22);
            this.ScheduleListPage.Name = "ScheduleListPage";
            this.ScheduleListPage.Padding = new System.Windows.Forms.Padding(3);
            this.ScheduleListPage.Size = new System.Drawing.Size(206, 441);
            this.ScheduleListPage.TabIndex = 0;
            this.ScheduleListPage.Text = "课表列表";
            this.ScheduleListPage.UseVisualStyleBackColor = true;
            // 
            // ScheduleListTreeView
            // 
            this.ScheduleListTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleListTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.ScheduleListTreeView.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ScheduleListTreeView.HideSelection = false;
            this.ScheduleListTreeView.ItemHeight = 20;
            this.ScheduleListTreeView.Location = new System.Drawing.Point(3, 53);
            this.ScheduleListTreeView.Name = "ScheduleListTreeView";
            this.ScheduleListTreeView.Size = new System.Drawing.Size(200, 385);
            this.ScheduleListTreeView.TabIndex = 9;
            this.ScheduleListTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.ScheduleListTreeView_DrawNode);
            this.ScheduleListTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ScheduleListTreeView_AfterSelect);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.FindItemTb,
            this.FindItemNextTs});
            this.toolStrip3.Location = new System.Drawing.Point(3, 28);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(200, 25);
            this.toolStrip3.TabIndex = 10;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(41, 22);
            this.toolStripLabel1.Text = "查找";
            // 
            // FindItemTb
            // 
            this.FindItemTb.Name = "FindItemTb";
            this.FindItemTb.Size = new System.Drawing.Size(100, 25);
            this.FindItemTb.ToolTipText = "输入名称或拼音首字母";
            this.FindItemTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindItemTb_KeyDown);
            this.FindItemTb.TextChanged += new System.EventHandler(this.FindItemTb_TextChanged);
            // 
            // FindItemNextTs
            // 
            this.FindItemNextTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.FindItemNextTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindItemNextTs.Name = "FindItemNextTs";
            this.FindItemNextTs.Size = new System.Drawing.Size(23, 22);
            this.FindItemNextTs.Text = "下";
            this.FindItemNextTs.ToolTipText = "查找下一个(F3)";
            this.FindItemNextTs.Click += new System.EventHandler(this.FindItemNextTs_Click);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TreeExpandTx,
            this.TreeCollapseTs});
            this.toolStrip4.Location = new System.Drawing.Point(3, 3);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(200, 25);
            this.toolStrip4.TabIndex = 8;
            this.toolStrip4.Text = "toolStrip1";
            // 
            // TreeExpandTx
            // 
            this.TreeExpandTx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeExpandTx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeExpandTx.Name = "TreeExpandTx";
            this.TreeExpandTx.Size = new System.Drawing.Size(33, 22);
            this.TreeExpandTx.Text = "展开";
            this.TreeExpandTx.Click += new System.EventHandler(this.TreeExpandTx_Click);
            // 
            // TreeCollapseTs
            // 
            this.TreeCollapseTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TreeCollapseTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TreeCollapseTs.Name = "TreeCollapseTs";
            this.TreeCollapseTs.Size = new System.Drawing.Size(33, 22);
            this.TreeCollapseTs.Text = "折叠";
            this.TreeCollapseTs.Click += new System.EventHandler(this.TreeCollapseTs_Click);
            // 
            // DutyPage
            // 
            this.DutyPage.Controls.Add(this.groupBox2);
            this.DutyPage.Controls.Add(this.groupBox1);
            this.DutyPage.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DutyPage.Location = new System.Drawing.Point(4, 22);
            this.DutyPage.Name = "DutyPage";
            this.DutyPage.Padding = new System.Windows.Forms.Padding(3);
            this.DutyPage.Size = new System.Drawing.Size(206, 441);
            this.DutyPage.TabIndex = 1;
            this.DutyPage.Text = "执行环节";
            this.DutyPage.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DutyWarnGrid);
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Controls.Add(this.MainStatus);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 183);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 255);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "警告";
            // 
            // MainStatus
            // 
            this.MainStatus.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MainStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ScheduleValueLab});
            this.MainStatus.Location = new System.Drawing.Point(3, 230);
            this.MainStatus.Name = "MainStatus";
            this.MainStatus.Size = new System.Drawing.Size(194, 22);
            this.MainStatus.TabIndex = 26;
            this.MainStatus.Text = "statusStrip1";
            // 
            // ScheduleValueLab
            // 
            this.ScheduleValueLab.Font = new System.Drawing.Font(System.Windows.Forms.Control.DefaultFont.FontFamily, 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ScheduleValueLab.ForeColor = System.Drawing.Color.Blue;
            this.ScheduleValueLab.Name = "ScheduleValueLab";
            this.ScheduleValueLab.Size = new System.Drawing.Size(83, 17);
            this.ScheduleValueLab.Text = "整体评分[";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DutyFailGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 180);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "严重失败";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(218, 29);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 467);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // MainTs
            // 
            this.MainTs.Location = new System.Drawing.Point(4, 4);
            this.MainTs.Name = "MainTs";
            this.MainTs.Size = new System.Drawing.Size(906, 25);
            this.MainTs.TabIndex = 111;
            this.MainTs.TabStop = true;
            this.MainTs.Text = "toolStrip1";
            // 
            // Step4_Schedule3_Rep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(914, 500);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.MainTs);
            this.KeyPreview = true;
            this.Name = "Step4_Schedule3_Rep";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.Text = "课表执行结果";
            this.Load += new System.EventHandler(this.Step4_Schedule3_Rep_Load);
            this.Shown += new System.EventHandler(this.Step4_Schedule3_Rep_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Step4_Schedule3_Rep_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DutyFailGrid)).EndInit();
            this.FailMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DutyWarnGrid)).EndInit();
            this.TeacherFailMenu.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.MainTab.ResumeLayout(false);
            this.ScheduleListPage.ResumeLayout(false);
            this.ScheduleListPage.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.DutyPage.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.MainStatus.ResumeLayout(false);
            this.MainStatus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel MainSchedultText;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TreeView ScheduleListTreeView;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox FindItemTb;
        private System.Windows.Forms.ToolStripButton FindItemNextTs;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton TreeExpandTx;
        private System.Windows.Forms.ToolStripButton TreeCollapseTs;
        private System.Windows.Forms.Splitter splitter1;
        private CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate.SchedulePanel schedulePanelMain;
        private RefPanel refPanel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private ScheduleDetailPanel scheduleDetailPanel1;
        private System.Windows.Forms.DataGridView DutyFailGrid;
        private System.Windows.Forms.DataGridView DutyWarnGrid;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox WarnShowTchTireCb;
        private System.Windows.Forms.CheckBox WarnShowBumpyCb;
        private System.Windows.Forms.CheckBox WarnShowMarchFailCb;
        private System.Windows.Forms.CheckBox WarnShowAbsRuleCb;
        private System.Windows.Forms.ContextMenuStrip FailMenu;
        private System.Windows.Forms.ToolStripMenuItem OpenFailMMitem;
        private System.Windows.Forms.ContextMenuStrip TeacherFailMenu;
        private System.Windows.Forms.ToolStripMenuItem OpenWarnMMitem;
        protected System.Windows.Forms.ToolStrip MainTs;
        private System.Windows.Forms.TabControl MainTab;
        private System.Windows.Forms.TabPage ScheduleListPage;
        private System.Windows.Forms.TabPage DutyPage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.StatusStrip MainStatus;
        private System.Windows.Forms.ToolStripStatusLabel ScheduleValueLab;
    }
}
