/*
 * A text-box cell in a scheduling grid that shows the acts placed in one time slot, along with
 * that slot's rule. Refresh builds the cell text from Act and an optional Act2, shaped by the grid
 * entity's type. It stores the same text in Tag as a fixed prefix and picks the back color from
 * focus and parent-act state. The TextChanged handler restores that prefix if it is edited, so
 * only text after it can change, and GetTimeAbsRule strips it off again to read the remark.
 * Setting Act, Act2 or IsFocused triggers Refresh, and the shared tooltip is found through
 * reflection on the parent form.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule1_Pre
{
	using StringTable;

	public class PreScheduleEditCell: TextBox, ITimedItem
	{
		private bool isDrop;
		private VcViewConfig vcViewConfig;
		private VcTime vcTime;
		private VcViewColorConfig vcViewColorConfig;
		private ToolTip toolTip;
		private bool _IsFocused;
		/// <summary>
		/// Held only for callers through its getter and setter; GetTimeAbsRule builds a new rule
		/// instead of reading this one.
		/// </summary>
		private VcTimeAbsRule vcTimeAbsRule;
		private AbsRule absRule;
		private ScheduleActLabels act;
		private ScheduleActLabels act2;
		public bool IsDrop
		{
			get
			{
				return this.isDrop;
			}
			set
			{
				this.isDrop = value;
			}
		}
		private VcViewConfig ViewCfg
		{
			get
			{
				return this.vcViewConfig;
			}
			set
			{
				this.vcViewConfig = value;
			}
		}
		/// <summary>
		/// Takes the first public field of type ToolTip on the parent form and caches it. When no
		/// such field exists, null stays cached, so the reflection lookup runs again on the next
		/// access.
		/// </summary>
		private ToolTip FmToolTip
		{
			get
			{
				bool flag = this.toolTip != null;
				ToolTip result;
				if (flag)
				{
					result = this.toolTip;
				}
				else
				{
					Form controlParentForm = this.GetControlParentForm();
					FieldInfo[] fields = controlParentForm.GetType().GetFields();
					FieldInfo fieldInfo = fields.FirstOrDefault((FieldInfo item) => item.FieldType == typeof(ToolTip));
					bool flag2 = fieldInfo != null;
					ToolTip fmToolTip;
					if (flag2)
					{
						object value = fieldInfo.GetValue(controlParentForm);
						fmToolTip = (((value is ToolTip) ? value : null) as ToolTip);
					}
					else
					{
						fmToolTip = null;
					}
					this.toolTip = fmToolTip;
					result = fmToolTip;
				}
				return result;
			}
		}
		public VcTime Time
		{
			get
			{
				return this.vcTime;
			}
			private set
			{
				this.vcTime = value;
			}
		}
		public bool IsFocused
		{
			get
			{
				return this._IsFocused;
			}
			set
			{
				this._IsFocused = value;
				this.Refresh();
			}
		}
		internal ScheduleActLabels Act
		{
			get
			{
				return this.act;
			}
			set
			{
				this.act = value;
				// The tooltip text is shown only when the current act is a parent act, and cleared
				// otherwise.
				ToolTip fmToolTip = this.FmToolTip;
				bool flag = fmToolTip != null;
				if (flag)
				{
					bool flag2 = this.act != null && this.act.GetCurrentAct().IsParentAct;
					if (flag2)
					{
						fmToolTip.SetToolTip(this, StringTable.Get(47662));
					}
					else
					{
						fmToolTip.SetToolTip(this, null);
					}
				}
				this.Refresh();
			}
		}
		internal ScheduleActLabels Act2
		{
			get
			{
				return this.act2;
			}
			set
			{
				this.act2 = value;
				// Act2 uses the same tooltip as Act, so whichever of the two is set last decides
				// the tooltip text.
				ToolTip fmToolTip = this.FmToolTip;
				bool flag = fmToolTip != null;
				if (flag)
				{
					bool flag2 = this.act2 != null && this.act2.GetCurrentAct().IsParentAct;
					if (flag2)
					{
						fmToolTip.SetToolTip(this, StringTable.Get(47662));
					}
					else
					{
						fmToolTip.SetToolTip(this, null);
					}
				}
				this.Refresh();
			}
		}
		/// <summary>
		/// SetAbsRule recolors only when its value differs from the stored absRule, which starts at
		/// the enum's default value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PreScheduleEditCell(VcViewColorConfig vcViewColorConfig, VcViewConfig viewCfg, VcTime time)
		{
			this.ViewCfg = viewCfg;
			this.vcViewColorConfig = vcViewColorConfig;
			this.Time = time;
			this.AutoSize = false;
			this.TextAlign = HorizontalAlignment.Center;
			this.ShortcutsEnabled = false;
			this.Multiline = true;
			this.BorderStyle = BorderStyle.None;
			this.BorderStyle = BorderStyle.Fixed3D;
			this.BackColor = this.vcViewColorConfig.RuleToColor(AbsRule.Common);
			this.TextChanged += this.PreScheduleEditCell_TextChanged;
			this.WordWrap = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PreScheduleEditCell_TextChanged(object sender, EventArgs e)
		{
			// Tag holds the text that Refresh generated. If an edit breaks that prefix while an
			// act is shown, the whole text reverts to Tag. For example, with Tag "Math", deleting
			// the "M" restores "Math". The reassignment raises TextChanged again, but the prefix
			// then matches, so it does not loop.
			bool flag = this.Tag != null && this.Tag.ToString().Length > 0 && this.Act != null && !this.Text.StartsWith(this.Tag.ToString());
			if (flag)
			{
				this.Text = this.Tag.ToString();
			}
			this.ReSizeFont();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VcTimeAbsRule GetVcTimeAbsRule()
		{
			return this.vcTimeAbsRule;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetVcTimeAbsRule(VcTimeAbsRule rule)
		{
			this.vcTimeAbsRule = rule;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private AbsRule GetAbsRule()
		{
			return this.absRule;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAbsRule(AbsRule absRule)
		{
			// Skipping an unchanged rule avoids a needless recolor.
			bool flag = this.GetAbsRule() != absRule;
			if (flag)
			{
				this.absRule = absRule;
				this.BackColor = this.vcViewColorConfig.RuleToColor(this.GetAbsRule());
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRemark(string str)
		{
			bool flag = this.Tag != null && this.Tag.ToString().Length > 0;
			if (flag)
			{
				// The Tag prefix is kept and the remark is appended after a separator, so the
				// prefix check in TextChanged still passes.
				this.Text = this.Tag + StringTable.Get(8938) + str;
			}
			else
			{
				this.Text = str;
			}
			this.ReSizeFont();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VcTimeAbsRule GetTimeAbsRule()
		{
			string remark = "";
			bool flag = this.Tag != null && this.Tag.ToString().Length > 0;
			if (flag)
			{
				// Replace removes every occurrence of the Tag text, including any inside the
				// remark. Leading and trailing CR characters are trimmed first, then LF. For
				// example, Text "Math\r\nnote" with Tag "Math" becomes "\r\nnote", then "\nnote",
				// then "note".
				remark = this.Text.Replace(this.Tag.ToString(), "").Trim(new char[]
				{
					'\r'
				}).Trim(new char[]
				{
					'\n'
				});
			}
			else
			{
				remark = this.Text;
			}
			// Time must be set, since its Value becomes TimeValue.
			return new VcTimeAbsRule
			{
				TimeValue = this.Time.Value,
				RuleValue = this.GetAbsRule(),
				Remark = remark
			};
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// All four sides are drawn by default. A double act leaves open the edge between its
			// two cells so they read as one block.
			BorderLocationEnum borderLocationEnum = BorderLocationEnum.Left | BorderLocationEnum.Top | BorderLocationEnum.Right | BorderLocationEnum.Bottom;
			bool flag = this.Act != null && this.Act.GetCurrentAct().IsDblAct;
			if (flag)
			{
				VcTime time = this.Act.GetCurrentAct().Time;
				// The first half is the cell whose Time equals the act's start time.
				bool isFirst = time == this.Time;
				bool flag2 = VC4WinFmApp.SolutionEngine.Solution.Style == 1;
				// With Style 1 the halves sit side by side: both keep Top and Bottom, and only the
				// outer side is drawn. Otherwise they are stacked: the first cell lacks Bottom and
				// the second lacks Top.
				if (flag2)
				{
					borderLocationEnum = BorderLocationEnum.Top;
					if (isFirst)
					{
						borderLocationEnum |= BorderLocationEnum.Left;
						borderLocationEnum |= BorderLocationEnum.Bottom;
					}
					else
					{
						borderLocationEnum |= BorderLocationEnum.Right;
						borderLocationEnum |= BorderLocationEnum.Bottom;
					}
				}
				else
				{
					borderLocationEnum = BorderLocationEnum.Left;
					if (isFirst)
					{
						borderLocationEnum |= BorderLocationEnum.Top;
						borderLocationEnum |= BorderLocationEnum.Right;
					}
					else
					{
						borderLocationEnum |= BorderLocationEnum.Right;
						borderLocationEnum |= BorderLocationEnum.Bottom;
					}
				}
			}
			GridPaint.DrawBorder(this, pevent.Graphics, borderLocationEnum);
			base.OnPaint(pevent);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Refresh()
		{
			bool flag = this.Act == null;
			string str = "";
			if (flag)
			{
				// Both are then overwritten with the empty str below, so an empty cell ends with
				// empty Tag and Text.
				this.Text = null;
				this.Tag = null;
			}
			else
			{
				// Requires this cell's grandparent to be a PreScheduleEditGrid whenever Act is
				// set.
				EntityIdf entity = (this.Parent.Parent as PreScheduleEditGrid).Entity;
				bool flag2 = entity.EntityType == typeof(EnVCGrade);
				// Grade view shows notes with their odd-week marks, with two acts joined by a
				// separator.
				if (flag2)
				{
					bool flag3 = this.Act2 != null;
					if (flag3)
					{
						str = string.Concat(new string[]
						{
							this.Act.GetNote(),
							this.Act.OddWeekStr1,
							StringTable.Get(2502),
							this.Act2.GetNote(),
							this.Act2.OddWeekStr1
						});
					}
					else
					{
						str = this.Act.GetNote() + this.Act.OddWeekStr1;
					}
				}
				else
				{
					bool flag4 = entity.EntityType == typeof(EnVCSquad);
					if (flag4)
					{
						// Squad view adds the remarks after a second separator.
						bool flag5 = this.Act2 == null;
						if (flag5)
						{
							str = string.Concat(new string[]
							{
								this.Act.GetNote(),
								this.Act.OddWeekStr1,
								StringTable.Get(8938),
								this.Act.GetRemark()
							});
						}
						else
						{
							str = string.Concat(new string[]
							{
								this.Act.GetNote(),
								this.Act.OddWeekStr1,
								StringTable.Get(2502),
								this.Act2.GetNote(),
								this.Act2.OddWeekStr1,
								StringTable.Get(8938),
								this.Act.GetRemark(),
								StringTable.Get(2502),
								this.Act2.GetRemark()
							});
						}
					}
					else
					{
						bool flag6 = entity.EntityType == typeof(EnVCTeacher);
						// Teacher view shows subtitles first, then notes with odd-week marks.
						if (flag6)
						{
							bool flag7 = this.Act2 == null;
							if (flag7)
							{
								str = string.Concat(new string[]
								{
									this.Act.GetSubtitle(),
									StringTable.Get(8938),
									this.Act.GetNote(),
									this.Act.OddWeekStr1
								});
							}
							else
							{
								str = string.Concat(new string[]
								{
									this.Act.GetSubtitle(),
									StringTable.Get(2502),
									this.Act2.GetSubtitle(),
									StringTable.Get(8938),
									this.Act.GetNote(),
									this.Act.OddWeekStr1,
									StringTable.Get(2502),
									this.Act2.GetNote(),
									this.Act2.OddWeekStr1
								});
							}
						}
						else
						{
							// Any other entity shows subtitle, then remark, then note, for each
							// act.
							bool flag8 = this.Act2 == null;
							if (flag8)
							{
								str = string.Concat(new string[]
								{
									this.Act.GetSubtitle(),
									StringTable.Get(8938),
									this.Act.GetRemark(),
									StringTable.Get(4468),
									this.Act.GetNote() + this.Act.OddWeekStr1
								});
							}
							else
							{
								str = string.Concat(new string[]
								{
									this.Act.GetSubtitle(),
									StringTable.Get(2502),
									this.Act2.GetSubtitle(),
									StringTable.Get(8938),
									this.Act.GetRemark(),
									StringTable.Get(4468),
									this.Act.GetNote(),
									this.Act.OddWeekStr1,
									StringTable.Get(2502),
									this.Act2.GetRemark(),
									StringTable.Get(4468),
									this.Act2.GetNote(),
									this.Act2.OddWeekStr1
								});
							}
						}
					}
				}
			}
			// Tag and Text get the same value, so the whole generated text becomes the fixed
			// prefix that TextChanged protects.
			this.Tag = str;
			this.Text = str;
			// Focus takes precedence over parent-act highlighting, and either choice replaces any
			// color set by SetAbsRule.
			bool isFocused = this.IsFocused;
			if (isFocused)
			{
				this.BackColor = VC4WinFmApp.ColorCfg.FocusedBackColor;
			}
			else
			{
				bool flag9 = this.Act != null && this.Act.GetCurrentAct().IsParentAct;
				if (flag9)
				{
					this.BackColor = VC4WinFmApp.ColorCfg.LikeFocusedBackColor;
				}
				else
				{
					this.BackColor = VcViewColorConfig.DefaultBackColor;
				}
			}
			base.Refresh();
			this.ReSizeFont();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSizeChanged(EventArgs eventArgs)
		{
			base.OnSizeChanged(eventArgs);
			this.ReSizeFont();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReSizeFont()
		{
			// A new Font is created on each call, always 11 pt bold in the current family,
			// whatever the cell size.
			this.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
		}

		/// <summary>
		/// These explicit ITimedItem members pass straight through to the Control's own Location,
		/// Size and Visible.
		/// </summary>
		Point ITimedItem.Location
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.Location;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.Location = value;
			}
		}

		Size ITimedItem.Size
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.Size;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.Size = value;
			}
		}

		bool ITimedItem.Visible
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.Visible;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.Visible = value;
			}
		}
	}
}
