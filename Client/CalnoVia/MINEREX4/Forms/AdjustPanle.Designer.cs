namespace CalnoVia.MINEREX4.Forms
{
    partial class AdjustPanle
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ScheduleGrid = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ScheduleGrid
            // 
            this.ScheduleGrid.AllowDrop = true;
            this.ScheduleGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ScheduleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleGrid.Location = new System.Drawing.Point(0, 0);
            this.ScheduleGrid.Name = "ScheduleGrid";
            this.ScheduleGrid.Size = new System.Drawing.Size(839, 483);
            this.ScheduleGrid.TabIndex = 0;
            this.ScheduleGrid.SizeChanged += new System.EventHandler(this.ScheduleGrid_SizeChanged);
            // 
            // AdjustPanle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ScheduleGrid);
            this.Name = "AdjustPanle";
            this.Size = new System.Drawing.Size(839, 483);
            this.Load += new System.EventHandler(this.AdjustPanle_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ScheduleGrid;


    }
}
