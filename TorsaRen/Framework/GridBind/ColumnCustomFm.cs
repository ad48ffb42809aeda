using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind.WinForm;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 自定义显示列：选择显示的列、调整列的顺序和冻结的列数
    /// </summary>
    public class ColumnCustomFm : Form
    {
        private IContainer components;
        private DataGridView ColumnGrid;
        private Label FrozenLb;
        private NumericUpDown FrozenNud;
        private Button UpBtn;
        private Button DownBtn;
        private Button OkBtn;
        private Button CancelBtn;

        private GridViewBind<GridBindColumnCfg> columnBind;
        private List<GridBindColumnCfg> columns = new List<GridBindColumnCfg>();

        /// <summary>
        /// 表格配置，列按显示顺序排列
        /// </summary>
        public GridBindGridCfg Value
        {
            get
            {
                GridBindGridCfg gridCfg = new GridBindGridCfg();
                gridCfg.AddRange(columns);
                gridCfg.Frozen = (short)FrozenNud.Value;
                return gridCfg;
            }
            set
            {
                columns = value == null ? new List<GridBindColumnCfg>() : new List<GridBindColumnCfg>(value);
                FrozenNud.Maximum = columns.Count;
                FrozenNud.Value = value == null ? 0 : Math.Min(Math.Max((int)value.Frozen, 0), columns.Count);
                columnBind.Binding(columns);
            }
        }

        public ColumnCustomFm()
        {
            InitializeComponent();
            columnBind = new GridViewBind<GridBindColumnCfg>(ColumnGrid);
        }

        private void MoveCurrent(int step)
        {
            int pos = columnBind.Position;
            int target = pos + step;
            if (pos < 0 || target < 0 || target >= columns.Count)
                return;
            GridBindColumnCfg col = columns[pos];
            columns[pos] = columns[target];
            columns[target] = col;
            columnBind.Binding(columns);
            columnBind.Position = target;
        }

        private void UpBtn_Click(object sender, EventArgs e)
        {
            MoveCurrent(-1);
        }

        private void DownBtn_Click(object sender, EventArgs e)
        {
            MoveCurrent(1);
        }

        private void ColumnGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // The check box value reaches the bound column at once, not only when the cell is left.
            if (ColumnGrid.IsCurrentCellDirty)
                ColumnGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            ColumnGrid = new DataGridView();
            FrozenLb = new Label();
            FrozenNud = new NumericUpDown();
            UpBtn = new Button();
            DownBtn = new Button();
            OkBtn = new Button();
            CancelBtn = new Button();
            ((ISupportInitialize)ColumnGrid).BeginInit();
            ((ISupportInitialize)FrozenNud).BeginInit();
            SuspendLayout();
            // 
            // ColumnGrid
            // 
            ColumnGrid.AllowUserToAddRows = false;
            ColumnGrid.AllowUserToDeleteRows = false;
            ColumnGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ColumnGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ColumnGrid.Location = new Point(12, 12);
            ColumnGrid.MultiSelect = false;
            ColumnGrid.Name = "ColumnGrid";
            ColumnGrid.RowHeadersVisible = false;
            ColumnGrid.RowTemplate.Height = 23;
            ColumnGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ColumnGrid.Size = new Size(330, 330);
            ColumnGrid.TabIndex = 0;
            ColumnGrid.CurrentCellDirtyStateChanged += new EventHandler(ColumnGrid_CurrentCellDirtyStateChanged);
            // 
            // UpBtn
            // 
            UpBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            UpBtn.Location = new Point(352, 12);
            UpBtn.Name = "UpBtn";
            UpBtn.Size = new Size(75, 23);
            UpBtn.TabIndex = 1;
            UpBtn.Text = "上移(&U)";
            UpBtn.UseVisualStyleBackColor = true;
            UpBtn.Click += new EventHandler(UpBtn_Click);
            // 
            // DownBtn
            // 
            DownBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            DownBtn.Location = new Point(352, 41);
            DownBtn.Name = "DownBtn";
            DownBtn.Size = new Size(75, 23);
            DownBtn.TabIndex = 2;
            DownBtn.Text = "下移(&D)";
            DownBtn.UseVisualStyleBackColor = true;
            DownBtn.Click += new EventHandler(DownBtn_Click);
            // 
            // FrozenLb
            // 
            FrozenLb.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            FrozenLb.AutoSize = true;
            FrozenLb.Location = new Point(12, 357);
            FrozenLb.Name = "FrozenLb";
            FrozenLb.Size = new Size(77, 12);
            FrozenLb.TabIndex = 3;
            FrozenLb.Text = "冻结列数(&F):";
            // 
            // FrozenNud
            // 
            FrozenNud.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            FrozenNud.Location = new Point(95, 353);
            FrozenNud.Name = "FrozenNud";
            FrozenNud.Size = new Size(60, 21);
            FrozenNud.TabIndex = 4;
            // 
            // OkBtn
            // 
            OkBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(271, 352);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(75, 23);
            OkBtn.TabIndex = 5;
            OkBtn.Text = "确定";
            OkBtn.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            CancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(352, 352);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(75, 23);
            CancelBtn.TabIndex = 6;
            CancelBtn.Text = "取消";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // ColumnCustomFm
            // 
            AcceptButton = OkBtn;
            CancelButton = CancelBtn;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(439, 387);
            Controls.Add(CancelBtn);
            Controls.Add(OkBtn);
            Controls.Add(FrozenNud);
            Controls.Add(FrozenLb);
            Controls.Add(DownBtn);
            Controls.Add(UpBtn);
            Controls.Add(ColumnGrid);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(360, 300);
            Name = "ColumnCustomFm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "自定义显示列";
            ((ISupportInitialize)ColumnGrid).EndInit();
            ((ISupportInitialize)FrozenNud).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
