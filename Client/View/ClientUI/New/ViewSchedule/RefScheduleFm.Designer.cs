namespace View.ClientUI.New.ViewSchedule
{
    partial class RefScheduleFm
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
            this.scheduleEditPanel1 = new ScheduleEditPanel();
            this.SuspendLayout();
            // 
            // scheduleEditPanel1
            // 
            this.scheduleEditPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scheduleEditPanel1.IsRefSchedule = true;
            this.scheduleEditPanel1.Location = new System.Drawing.Point(0, 0);
            this.scheduleEditPanel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.scheduleEditPanel1.Name = "scheduleEditPanel1";
            this.scheduleEditPanel1.Size = new System.Drawing.Size(779, 391);
            this.scheduleEditPanel1.TabIndex = 1;
            // 
            // RefScheduleFm
            // 
            this.ClientSize = new System.Drawing.Size(779, 391);
            this.Controls.Add(this.scheduleEditPanel1);
            this.Name = "RefScheduleFm";
            this.Text = "RefScheduleFm";
            this.Load += new System.EventHandler(this.RefScheduleFm_Load);
            this.SizeChanged += new System.EventHandler(this.RefScheduleFm_SizeChanged);
            this.ResumeLayout(false);
        }

        private ScheduleEditPanel scheduleEditPanel1;
    }
}
