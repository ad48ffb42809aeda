namespace View.ClientUI.New.ViewSchedule
{
    partial class RefSchedulePanel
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

        private void InitializeComponent()
        {
            this.ScheduleGrid = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // ScheduleGrid
            // 
            this.ScheduleGrid.AllowDrop = true;
            this.ScheduleGrid.AutoScroll = true;
            this.ScheduleGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ScheduleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleGrid.Location = new System.Drawing.Point(0, 0);
            this.ScheduleGrid.Name = "ScheduleGrid";
            this.ScheduleGrid.Size = new System.Drawing.Size(575, 413);
            this.ScheduleGrid.TabIndex = 5;
            // 
            // RefSchedulePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ScheduleGrid);
            this.Name = "RefSchedulePanel";
            this.Size = new System.Drawing.Size(575, 413);
            this.Load += new System.EventHandler(this.RefSchedulePanel_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel ScheduleGrid;
    }
}
