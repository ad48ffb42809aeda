/*
 * Provides a query condition for an Int64 field made of an operator drop-down (blank, equal, not
 * equal) and a text box for the number. WhereAtom combines the selected operator with the trimmed
 * text into a node. The node is Invalid when no operator is chosen or the text does not convert
 * consistently, and GetRemWhereNode returns null for such a node. The text box is enabled only
 * while a real operator is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System.Runtime.CompilerServices;

namespace TorsaRen.Framework.Criterion
{
	[ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
	public class WhereCtlIntTextBox : WhereCtlBase,
		ICanRemWhereControl,
		IWhereControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox ValueTb;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IWhereNode Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return WhereAtom;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ( value is WhereNodeInt )
					WhereAtom = value as WhereNodeInt;
				else
					WhereAtom = null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public WhereNodeInt WhereAtom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				WhereNodeInt n = new WhereNodeInt();
				n.Bind = this.BindProperty;
				String j = ValueTb.Text.Trim();
				// The text counts as a number only when converting it with fallback 0 and with
				// fallback 1 gives the same result, so text whose result depends on the fallback
				// makes the node Invalid; the blank entry still yields Invalid through its key.
				if ( CompareCb.SelectedItem == null || j.TryToInt64( 0 ) != j.TryToInt64( 1 ) ) {
					n.Compare = ValueCompare.Invalid;
				}
				else
				{
					n.Compare = ( (KeyText<ValueCompare>)CompareCb.SelectedItem ).Key;
					n.CompareValue = j.TryToInt64( 0 );
				}
				return n;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Clearing only removes the operator selection; the text box keeps its text.
				if ( value == null )
					CompareCb.SelectedIndex = -1;
				else
				{
					// If no entry has the node's operator, the previous selection is kept while
					// the text is still replaced.
					foreach ( KeyText<ValueCompare> m in CompareCb.Items )
						if ( m.Key == value.Compare ) {
							CompareCb.SelectedItem = m;
							break;
						}
					ValueTb.Text = value.CompareValue.ToString();
				}

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WhereCtlIntTextBox()
		{
			InitializeComponent();
			CompareCb.Items.Add(new TorsaRen.Extend.KeyText<ValueCompare>(ValueCompare.Invalid, ""));
			CompareCb.Items.Add(new TorsaRen.Extend.KeyText<ValueCompare>(ValueCompare.Equal, "等于"));
			CompareCb.Items.Add(new TorsaRen.Extend.KeyText<ValueCompare>(ValueCompare.UnEqual, "不等于"));
			// Called directly so the text box starts disabled, since nothing is selected yet.
			CompareCb_SelectedIndexChanged(null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void _Resize()
		{
			base._Resize();
			if ( ValueTb != null ) {
				// Centres the text box vertically, places it 10 pixels right of the drop-down and
				// leaves 38 pixels free at the right edge.
				ValueTb.Top = ( this.Height - ValueTb.Height ) / 2;
				ValueTb.Left = CompareCb.Left + CompareCb.Width + 10;
				ValueTb.Width = this.Width - ValueTb.Left - 28 - 10;
			}
		}

		#region ICanRemWhereControl 成员

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IWhereNode GetRemWhereNode()
		{
			WhereNodeInt im = WhereAtom;
			if ( im.Compare != ValueCompare.Invalid )
				return im;
			return null;
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ( !DesignMode ) {
				TorsaRen.Extend.KeyText<ValueCompare> k = CompareCb.SelectedItem as TorsaRen.Extend.KeyText<ValueCompare>;
				ValueCompare v = k == null ? ValueCompare.Invalid : k.Key;
				ValueTb.Enabled = ( v != ValueCompare.Invalid );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WhereCtlIntTb_Load(object sender, EventArgs e)
		{
			if ( !DesignMode ) _Resize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.ValueTb = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// CompareCb
			// 
			this.CompareCb.SelectedIndexChanged += new System.EventHandler(this.CompareCb_SelectedIndexChanged);
			// 
			// ValueTb
			// 
			this.ValueTb.Location = new System.Drawing.Point(183, 2);
			this.ValueTb.Name = "ValueTb";
			this.ValueTb.Size = new System.Drawing.Size(140, 21);
			this.ValueTb.TabIndex = 4;
			// 
			// WhereCtlIntTb
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ValueTb);
			this.Name = "WhereCtlIntTb";
			this.Size = new System.Drawing.Size(345, 25);
			this.Text = "";
			this.Load += new System.EventHandler(this.WhereCtlIntTb_Load);
			this.Controls.SetChildIndex(this.CompareCb, 0);
			this.Controls.SetChildIndex(this.ValueTb, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
