/*
 * Builds a WhereNodeInt filter from a comparison combo box, two NumericUpDown spinners and two
 * checkboxes that set whether each bound is inclusive. Changing the selected comparison enables
 * only the inputs that the comparison uses. WhereAtom reads every input into a new node, and its
 * setter pushes a node's fields back into the inputs. Maximum and Minimum keep the two spinners'
 * limits consistent, and _Resize lays the inputs out in a row after the combo box.
 */
namespace TorsaRen.Framework.Criterion
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	using TorsaRen.Extend;
	using TorsaRen.Extend.ControlEx;

	[ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
	public partial class WhereCtlInt : WhereCtlBase, ICanRemWhereControl
	{
		/// <summary>
		/// Upper limit copied into both spinners. The constructor sets it to 100, and _Minimum
		/// starts at 0.
		/// </summary>
		[Description("最大值")]
		long _Maximum;
		[Description("最小值")]
		long _Minimum;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WhereCtlInt()
		{
			this._Maximum = 100;
			InitializeComponent();

			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Invalid, ""));
			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Equal, "等于"));
			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.StartsWith, "大于等于"));
			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.Contains, "区间"));
			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.EndsWith, "小于等于"));
			this.CompareCb.Items.Add(new KeyText<ValueCompare>(ValueCompare.UnEqual, "不等于"));
			// Runs the enable logic once with nothing selected, which hits the Invalid case, so
			// every spinner and checkbox starts disabled.
			CompareCb_SelectedIndexChanged(null, null);
		}

		public long Maximum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._Maximum; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The two limits clamp against each other: with Minimum 10, setting Maximum to 5
				// stores 10.
				if (value < this.Minimum)
					value = this.Minimum;

				this._Maximum = value;
				this.LowUd.Maximum = value;
				this.TopUd.Maximum = value;
			}
		}
		public long Minimum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this._Minimum; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value > this.Maximum)
					value = this.Maximum;

				this._Minimum = value;
				this.LowUd.Minimum = value;
				this.TopUd.Minimum = value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void _Resize() 
		{ 
			base._Resize();
			if (this.LowCb != null)
			{
				this.LowCb.Top = (this.Height - this.LowCb.Height) / 2;
				this.LowUd.Top = (this.Height - this.LowUd.Height) / 2;

				this.TopCb.Top = this.LowCb.Top;
				this.TopUd.Top = this.LowUd.Top;

				this.LowCb.Width = 15;
				this.LowUd.Width = 62;

				this.TopCb.Width = this.LowCb.Width;
				this.TopUd.Width = this.LowUd.Width;


				// Controls are chained left to right with gaps of 10 and 5. For example, a combo
				// box at left 88 and width 80, with a label width of 17, gives LowUd 178, LowCb
				// 245, label 265, TopUd 287 and TopCb 354.
				this.LowUd.Left = this.CompareCb.Left + this.CompareCb.Width + 10;
				this.LowCb.Left = this.LowUd.Left + this.LowUd.Width + 5;
				
				this.label2.Left = this.LowCb.Left + this.LowCb.Width + 5;
				
				this.TopUd.Left = this.label2.Left + this.label2.Width + 5;
				this.TopCb.Left = this.TopUd.Left + this.TopUd.Width + 5;
			}
		}
		private void WhereCtlInt_Load(object sender, EventArgs e)
		{
			if (!this.DesignMode)
				this._Resize();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IWhereNode GetRemWhereNode()
		{
			// Returns null when no comparison is chosen, so callers can leave this filter out.
			WhereNodeInt node = this.WhereAtom;
			if (node.Compare != ValueCompare.Invalid)
				return node;
			else
				return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.DesignMode)
			{
				// A missing selection, or one that is not a KeyText<ValueCompare>, is treated as
				// Invalid.
				switch (((this.CompareCb.SelectedItem as KeyText<ValueCompare>) == null) ? ValueCompare.Invalid : (this.CompareCb.SelectedItem as KeyText<ValueCompare>).Key)
				{
					case ValueCompare.Invalid:
						{
							this.LowUd.Enabled = false;
							this.TopUd.Enabled = false;
							this.LowCb.Enabled = false;
							this.TopCb.Enabled = false;
							break;
						}
					case ValueCompare.Equal:
						{
							this.LowUd.Enabled = true;

							this.TopUd.Enabled = false;
							this.LowCb.Enabled = false;
							this.TopCb.Enabled = false;
							break;
						}
					case ValueCompare.UnEqual:
						{
							this.LowUd.Enabled = true;

							this.TopUd.Enabled = false;
							this.LowCb.Enabled = false;
							this.TopCb.Enabled = false;
							break;
						}
					// StartsWith uses only the low spinner and its checkbox, EndsWith uses only
					// the high pair, and Contains uses both pairs.
					case ValueCompare.StartsWith:
						{
							this.LowUd.Enabled = true;
							this.LowCb.Enabled = true;

							this.TopUd.Enabled = false;
							this.TopCb.Enabled = false;
							break;
						}
					case ValueCompare.EndsWith:
						{
							this.TopUd.Enabled = true;
							this.TopCb.Enabled = true;

							this.LowUd.Enabled = false;
							this.LowCb.Enabled = false;
							break;
						}
					case ValueCompare.Contains:
						{
							this.LowUd.Enabled = true;
							this.TopUd.Enabled = true;
							this.LowCb.Enabled = true;
							this.TopCb.Enabled = true;
							break;
						}
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IWhereNode Value
		{
			get { return this.WhereAtom; }
			set
			{
				// Any other node type clears the comparison selection and leaves the spinners and
				// checkboxes unchanged.
				if (value is WhereNodeInt)
					this.WhereAtom = (value as WhereNodeInt);
				else
					this.WhereAtom = null;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WhereNodeInt WhereAtom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				WhereNodeInt node = new WhereNodeInt();
				node.Bind = this.BindProperty;

				if (this.CompareCb.SelectedItem == null)
					node.Compare = ValueCompare.Invalid;
				else
					node.Compare = ((KeyText<ValueCompare>)(this.CompareCb.SelectedItem)).Key;

				// Spinner decimals are cast to long, which drops any fraction. CompareValue
				// mirrors the low spinner, and every field is filled whatever the comparison is.
				node.CompareValueLow = (long)this.LowUd.Value;
				node.CompareValueTop = (long)this.TopUd.Value;
				node.CompareValue = (long)this.LowUd.Value;

				node.IncludeLow = this.LowCb.Checked;
				node.IncludeTop = this.TopCb.Checked;

				return node;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value == null)
				{
					this.CompareCb.SelectedIndex = -1;
					return;
				}
				// If no item has value.Compare, the previous selection stays. Selecting an item
				// fires SelectedIndexChanged, which updates which inputs are enabled.
				foreach (KeyText<ValueCompare> item in this.CompareCb.Items)
				{
					if (item.Key == value.Compare)
					{
						this.CompareCb.SelectedItem = item;
						break;
					}
				}
				// Single-value comparisons keep their value in CompareValue. It is copied into
				// CompareValueLow of the caller's node so that the low spinner shows it.
				if ((value.Compare == ValueCompare.Equal) || (value.Compare == ValueCompare.UnEqual))
					value.CompareValueLow = value.CompareValue;

				ExNumericUpDown.TrySetValue(this.LowUd, value.CompareValueLow);
				ExNumericUpDown.TrySetValue(this.TopUd, value.CompareValueTop);

				this.LowCb.Checked = value.IncludeLow;
				this.TopCb.Checked = value.IncludeTop;
			}
		}
	}
}
