using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen.Framework.GridBind.WinForm;

namespace CalnoVia.MINEREX4.ClientUI.S2_LessonMng
{
    /// <summary>
    /// 会议冲突列表. 调用方在 ShowDialog 之前设置 ClashList
    /// </summary>
    public class MeetingClashResultFm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView ClashGrid;
        private Panel panel1;
        private Button CloseBtn;

        IGridViewBind<ViewMeetingClash> _ViewClashBind;

        /// <summary>
        /// 会议冲突
        /// </summary>
        public IList<MeetingClash> ClashList { get; set; }

        public MeetingClashResultFm()
        {
            InitializeComponent();
        }

        private void MeetingClashResultFm_Load(object sender, EventArgs e)
        {
            _ViewClashBind = new GridViewBind<ViewMeetingClash>(ClashGrid, VCClientAppCommon.UserEnv.UserConfig, VCClientAppCommon.BindToExcel, 0, null);
            List<ViewMeetingClash> views = new List<ViewMeetingClash>();
            foreach (MeetingClash clash in ClashList)
            {
                views.Add(new ViewMeetingClash(clash));
            }
            _ViewClashBind.Binding(views, VC4WinFmApp.SolutionEngine.Solution.Name + "的会议冲突");
        }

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
            this.ClashGrid = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CloseBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ClashGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ClashGrid
            // 
            this.ClashGrid.AllowUserToAddRows = false;
            this.ClashGrid.AllowUserToDeleteRows = false;
            this.ClashGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ClashGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClashGrid.Location = new System.Drawing.Point(0, 0);
            this.ClashGrid.Name = "ClashGrid";
            this.ClashGrid.ReadOnly = true;
            this.ClashGrid.RowTemplate.Height = 23;
            this.ClashGrid.Size = new System.Drawing.Size(584, 318);
            this.ClashGrid.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CloseBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 318);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 43);
            this.panel1.TabIndex = 1;
            // 
            // CloseBtn
            // 
            this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseBtn.Location = new System.Drawing.Point(497, 10);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 0;
            this.CloseBtn.Text = "关闭(&C)";
            this.CloseBtn.UseVisualStyleBackColor = true;
            // 
            // MeetingClashResultFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.ClashGrid);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "MeetingClashResultFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "会议冲突";
            this.Load += new System.EventHandler(this.MeetingClashResultFm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ClashGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
