/*
 * Provides a drop-down query condition for an Int64 field whose entries come from a LoadItems
 * handler. ReLoadItems raises LoadItems with the current ParentItem. It then rebuilds the list as
 * a blank first entry followed by the returned key/text pairs, and reselects the previous key if
 * it is still there, so setting ParentItem from another control reloads the list. WhereAtom turns
 * the selected key into an Equal condition, or into an Invalid one when nothing usable is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using System.Runtime.CompilerServices;

namespace TorsaRen.Framework.Criterion
{
	/// <summary>
	/// Event data for loading drop-down entries: the handler fills the inherited list of key/text
	/// pairs, and Parent carries the object the list depends on.
	/// </summary>
	public class WhereCtlLoadItemsEventArgs<T> : TorsaRen.Extend.EventArgs<List<TorsaRen.Extend.KeyText<T>>>
	{

		object ma;
		public System.Object Parent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ma;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ma = value;
			}
		}
	}
	public class WhereCtlLoadItemsEventArgs_Guid : WhereCtlLoadItemsEventArgs<Guid>
	{
	}
	public class WhereCtlLoadItemsEventArgs_String : WhereCtlLoadItemsEventArgs<string>
	{
	}
	public class WhereCtlLoadItemsEventArgs_Int64 : WhereCtlLoadItemsEventArgs<long>
	{
	}

	/// <summary>
	/// 下拉框形式查询条件（Int64字段用）
	/// </summary>
	[DefaultEvent("LoadItems"), ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
	public class WhereCtlIntComboBox :	WhereCtlBase,
		TorsaRen.Extend.ControlEx.IItemsParentInt,
		ICanRemWhereControl,
		IWhereControl
	{
		protected CollectionIntItems _Items;
		private object _ParentItem;
		private System.ComponentModel.IContainer components;
		public event EventHandler<WhereCtlLoadItemsEventArgs_Int64> LoadItems;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.ListControlIntegerCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof( UITypeEditor ))]
		[MergableProperty(false)]
		[Localizable(true)]
		public CollectionIntItems Items
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _Items;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WhereNodeInt WhereAtom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Builds a fresh node on each read; only a selected entry with a non-null key
				// gives Equal, while no selection, the blank entry or a plain string entry gives
				// Invalid.
				WhereNodeInt v = new WhereNodeInt();
				v.Bind = this.BindProperty;
				long? j = this.GetSelectedValue();
				if ( j.HasValue ) {
					v.Compare = ValueCompare.Equal;
					v.CompareValue = j.Value;
				}
				else
					v.Compare = ValueCompare.Invalid;
				return v;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ( value == null ) {
					this.CompareCb.SelectedIndex = -1;
				}
				else
				{
					// The value is appended and selected so that ReLoadItems, which reads the
					// selection before rebuilding, can reselect the matching loaded entry; with no
					// LoadItems handler the appended entry stays in the list.
					long v = (long)value.CompareValue;
					this.CompareCb.SelectedIndex = this.CompareCb.Items.Add(new TorsaRen.Extend.KeyText<long?>(v, v.ToString()));
					this.ReLoadItems();
				}
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
				{
					if ( value is WhereNodeInt )
						WhereAtom = value as WhereNodeInt;
					else
						WhereAtom = null;
				}
			}
		}
		public object ParentItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ParentItem;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Only a change of reference reloads, so assigning the same object again does not
				// raise LoadItems.
				if ( !DesignMode ) {
					if ( value != _ParentItem ) {
						_ParentItem = value;
						ReLoadItems();
					}
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WhereCtlIntComboBox()
		{
			_Items = new CollectionIntItems(this);
			InitializeComponent();
			// Position 0 is kept as a blank entry, and the Item* methods below shift every index
			// by one to skip it.
			CompareCb.Items.Add("");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void _Resize()
		{
			base._Resize();
			if ( CompareCb != null ) CompareCb.Width = this.Width - CompareCb.Left - 10;
		}

		#region ITextBoxItems 成员

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ItemClear()
		{
			CompareCb.Items.Clear();
			CompareCb.Items.Add("");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ItemInsert(int index, object value)
		{
			// Offset by one past the blank entry, so item index 0 goes to drop-down position 1.
			CompareCb.Items.Insert(index + 1, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ItemRemove(int index, object value)
		{
			CompareCb.Items.RemoveAt(index + 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ItemSet(int index, object oldValue, object newValue)
		{
			CompareCb.Items[index + 1] = newValue;
		}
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
		private void WhereCtlIntCb_Load(object sender, EventArgs e)
		{
			// Outside the designer, sizes the drop-down and performs the first load when the
			// control loads.
			if ( !DesignMode ) {
				_Resize();
				ReLoadItems();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Int64? GetSelectedValue()
		{
			TorsaRen.Extend.KeyText<Int64?> k = CompareCb.SelectedItem as TorsaRen.Extend.KeyText<Int64?>;
			return k == null ? (long?)null : k.Key;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReLoadItems()
		{
			// Without a handler nothing happens, leaving the current entries and selection as they
			// are.
			if ( LoadItems != null ) {
				WhereCtlLoadItemsEventArgs_Int64 e = new WhereCtlLoadItemsEventArgs_Int64();
				e.Parent = ParentItem;
				e.Value = new List<TorsaRen.Extend.KeyText<long>>();
				LoadItems(this, e);

				// Read after the handler runs but before Clear, because clearing removes the
				// selected entry and the old value would be lost.
				long? oldSelectedValue = GetSelectedValue();

				int selectedIndex = -1;
				CompareCb.Items.Clear();
				CompareCb.Items.Add(new TorsaRen.Extend.KeyText<Int64?>(null, ""));
				foreach ( TorsaRen.Extend.KeyText<long> j in e.Value ) {
					// An entry with empty text aborts the reload with an exception, leaving only
					// the blank entry and the entries added before it.
					if ( string.IsNullOrEmpty(j.Text) )
						throw new Exception("联动下拉框时 加载项 文字不能为空");
					int ai = CompareCb.Items.Add(new TorsaRen.Extend.KeyText<Int64?>(j.Key, j.Text));
					// Only the first entry with the old key is selected; e.g. old value 5 and
					// loaded keys 3 then 5 land at positions 1 and 2, so position 2 is selected,
					// and if 5 is absent the index stays -1.
					if ( selectedIndex < 0 && oldSelectedValue.HasValue && oldSelectedValue == j.Key ) selectedIndex = ai;
				}
				CompareCb.SelectedIndex = selectedIndex;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WhereCtlIntCb
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "WhereCtlIntCb";
			this.Size = new System.Drawing.Size(180, 25);
			this.Load += new System.EventHandler(this.WhereCtlIntCb_Load);
			this.ResumeLayout(false);
		}
	}
}
