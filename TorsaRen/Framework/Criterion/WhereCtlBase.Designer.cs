using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace TorsaRen.Framework.Criterion
{
	partial class WhereCtlBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private void InitializeComponent()
		{
			this.CompareCb = new ComboBox();
			this.label1 = new Label();
			SuspendLayout();
			//
			// CompareCb
			//
			CompareCb.DropDownStyle = ComboBoxStyle.DropDownList;
			CompareCb.FormattingEnabled = true;
			CompareCb.Location = new System.Drawing.Point(88, 2);
			CompareCb.Name = "CompareCb";
			CompareCb.Size = new System.Drawing.Size(cComboBoxWidth, 20);
			CompareCb.TabIndex = 3;
			//
			// label1
			//
			label1.Dock = DockStyle.Left;
			label1.Location = new System.Drawing.Point(0, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(83, 25);
			label1.TabIndex = 2;
			label1.Text = "文本测试";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// WhereControlBase
			//
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(CompareCb);
			Controls.Add(label1);
			Name = "WhereControlBase";
			Size = new System.Drawing.Size(265, 25);
			Load += new System.EventHandler(this.WhereControlBase_Load);
			Resize += new System.EventHandler(this.WhereControlBase_Resize);
			ResumeLayout(false);
		}

		#endregion

		protected ComboBox CompareCb;
		private Label label1;
	}
}
