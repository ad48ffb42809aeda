namespace TorsaRen.Framework.Criterion
{
	partial class WhereCtlBoolean
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 释放
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			//
			// CompareCb
			//
			this.CompareCb.SelectedIndexChanged += new System.EventHandler(this.CompareCb_SelectedIndexChanged);
			//
			// WhereCtlBoolean
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "WhereCtlBoolean";
			Size = new System.Drawing.Size(180, 25);
			Load += new System.EventHandler(this.WhereCtlBoolean_Load);
			ResumeLayout(false);
		}

		#endregion
	}
}
