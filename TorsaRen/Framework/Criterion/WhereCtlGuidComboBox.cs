/*
 * Shows a combo box of Guid-keyed items supplied by LoadItems handlers and turns the selected item
 * into a WhereNodeGuid filter that uses the Equal comparison. ReLoadItems builds the list on Load
 * and again whenever ParentItem is set to a different object, and it keeps the selected Guid
 * across each rebuild. WhereAtom builds a fresh node from the selection every time it is read. Its
 * setter first adds a temporary item holding the Guid, then reloads, so the handler's item with
 * that key ends up selected.
 */
namespace TorsaRen.Framework.Criterion
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	using TorsaRen.Extend;

	[DefaultEvent("LoadItems"), ToolboxItem(typeof(System.Drawing.Design.ToolboxItem))]
	public partial class WhereCtlGuidComboBox : WhereCtlBase, ICanRemWhereControl
	{
		/// <summary>
		/// Handed to LoadItems handlers as args.Parent and changed only through the ParentItem
		/// setter.
		/// </summary>
		object _ParentItem;
		public event EventHandler<WhereCtlLoadItemsEventArgs_Guid> LoadItems;
		private void CompareCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Passes a newly built node, so picking the blank item reports Compare Invalid.
			OnWhereChanged(this.Value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WhereCtlGuidComboBox()
		{
			InitializeComponent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void _Resize()
		{
			base._Resize();
			// Stretches the combo box to stop 12 px short of the right edge; with width 180 and
			// left 88 this gives 80.
			if (this.CompareCb != null)
				this.CompareCb.Width = this.Width - this.CompareCb.Left - 12;
		}
		private void WhereCtlCodeGuidCb_Load(object sender, EventArgs e)
		{
			if (!this.DesignMode)
			{
				this._Resize();
				this.ReLoadItems();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void ReLoadItems()
		{
			// With no handler attached, the current items and selection are left as they are.
			if (this.LoadItems != null)
			{
				WhereCtlLoadItemsEventArgs_Guid args = new WhereCtlLoadItemsEventArgs_Guid();
				args.Parent = this.ParentItem;

				args.Value = new List<KeyText<Guid>>();
				this.LoadItems(this, args);

				// The selection is read before Clear, which would drop it. The first rebuilt item
				// whose Key matches is selected again; if none matches, index -1 leaves nothing
				// selected.
				Guid? selGuid = this.GetSelectedValue();
				int selIdx = -1;

				this.CompareCb.Items.Clear();
				// The leading blank item has a null key, so selecting it makes GetSelectedValue
				// return null and the filter Invalid.
				this.CompareCb.Items.Add(new KeyText<Guid?>(null, ""));
				foreach (KeyText<Guid> item in args.Value)
				{
					if ((string.IsNullOrEmpty(item.Text)))
						throw (new Exception("加载项目的时候,项目显示文字[Text]不能为空"));

					int idx = this.CompareCb.Items.Add(new KeyText<Guid?>(item.Key, item.Text));
					if ((selIdx < 0) && (selGuid != null))
					{
						if (selGuid == item.Key)
							selIdx = idx;
					}
				}
				this.CompareCb.SelectedIndex = selIdx;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected Guid? GetSelectedValue()
		{
			KeyText<Guid?> kt = this.CompareCb.SelectedItem as KeyText<Guid?>;
			return ((kt == null) ? null : kt.Key);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IWhereNode GetRemWhereNode()
		{
			IWhereNode node = this.Value;
			// WhereAtom always returns a new WhereNodeGuid, so the cast is never null. Returns
			// null when no item or only the blank item is selected.
			if (((node as WhereNodeGuid).Compare != GuidCompare.Invalid))
				return node;
			else
				return null;
		}
		public object ParentItem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ParentItem; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (!this.DesignMode)
				{
					// This is a reference comparison, so a reload happens only for a different
					// object. In design mode the value is not stored at all.
					if (value != _ParentItem)
					{
						_ParentItem = value;
						this.ReLoadItems();
					}
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public IWhereNode Value
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.WhereAtom; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value is WhereNodeGuid)
					this.WhereAtom = (value as WhereNodeGuid);
				else
					this.WhereAtom = null;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public WhereNodeGuid WhereAtom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				WhereNodeGuid result = new WhereNodeGuid();
				result.Bind = this.BindProperty;

				Guid? selVal = this.GetSelectedValue();
				if (selVal != null)
				{
					result.Compare = GuidCompare.Equal;
					result.CompareValue = selVal.Value;
				}
				else
					result.Compare = GuidCompare.Invalid;

				return result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value == null)
				{
					this.CompareCb.SelectedIndex = -1;
					return;
				}
				Guid val = value.CompareValue;
				// For example, with Guid G an item (G, G.ToString()) is added and selected, so
				// ReLoadItems captures G and reselects the supplied item keyed G. Without a
				// handler, the temporary item stays in the list.
				this.CompareCb.SelectedIndex = this.CompareCb.Items.Add(new KeyText<Guid?>(val, val.ToString()));
				this.ReLoadItems();
			}
		}
	}
}
