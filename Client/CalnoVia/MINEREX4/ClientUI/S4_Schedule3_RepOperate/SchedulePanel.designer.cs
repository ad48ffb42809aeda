using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	using StringTable;

	public class SchedulePanel: UserControl, ISchedulePanel
	{
		private IContainer components;
		private ScheduleEditPanel editPanel;
		private ScheduleViewPanel_Shared sharedPanel;
		private ISchedulePanel current;
		private bool isTodoListView;
		internal ScheduleEditPanel EditPanel
		{
			get
			{
				return this.editPanel;
			}
			set
			{
				this.editPanel = value;
			}
		}
		private ScheduleViewPanel_Shared SharedPanel
		{
			get
			{
				return this.sharedPanel;
			}
			set
			{
				this.sharedPanel = value;
			}
		}
		private ISchedulePanel Current
		{
			get
			{
				return this.current;
			}
			set
			{
				this.current = value;
			}
		}
		public bool IsTodoListView
		{
			get
			{
				return this.isTodoListView;
			}
			set
			{
				this.isTodoListView = value;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRootEntity Entity
		{
			get
			{
				IRootEntity result;
				if (this.Current != null)
				{
					result = this.Current.Entity;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				bool flag = value != null;
				if (flag)
				{
					flag = (value is EnVCClassroom);
					bool flag2 = flag;
					if (flag2)
					{
						value = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetClassroom(value.AutoId);
					}
					flag = (value is EnVCResource);
					flag2 = flag;
					if (flag2)
					{
						value = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetResource(value.AutoId);
					}
				}
				this.SharedPanel.Visible = false;
				this.EditPanel.BindEntity(value);
				this.EditPanel.Visible = true;
				this.Current = this.EditPanel;
				this.RebuildScheduleAndLoadData();
			}
		}
		public string EntityText
		{
			get
			{
				string result;
				if (this.Current != null)
				{
					result = this.Current.EntityText;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchedulePanel()
		{
			this.InitializeComponent();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SchedulePanel_Load(object sender, EventArgs e)
		{
			if (!(base.DesignMode || ExComponentModel.DesignMode))
			{
				this.EditPanel = new ScheduleEditPanel();
				this.EditPanel.SetTodoListVisible(this.IsTodoListView);
				this.EditPanel.Visible = false;
				this.EditPanel.Parent = this;
				this.EditPanel.Dock = DockStyle.Fill;
				ScheduleDragHandler.scheduleEditPanel_main = this.EditPanel;
				this.SharedPanel = new ScheduleViewPanel_Shared();
				this.SharedPanel.Visible = false;
				this.SharedPanel.Parent = this;
				this.SharedPanel.Dock = DockStyle.Fill;
				this.Entity = null;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RebuildScheduleAndLoadData()
		{
			bool flag = this.Current != null;
			if (flag)
			{
				this.Current.RebuildScheduleAndLoadData();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReLoadScheduleData()
		{
			bool flag = this.Current != null;
			if (flag)
			{
				this.Current.ReLoadScheduleData();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UIEventHandler(object sender, UIEventArgs e)
		{
			bool flag = this.Current != null;
			if (flag)
			{
				this.Current.UIEventHandler(sender, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FocusedCellEventHandler(object sender, FocusedCellEventArgs e)
		{
			bool flag = this.Current != null;
			if (flag)
			{
				this.Current.FocusedCellEventHandler(sender, e);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReferenceActEventHandler(object sender, ReferenceActEventArgs e)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = StringTable.Get(47578);
			base.Size = new Size(488, 355);
			this.Load += this.SchedulePanel_Load;
			this.ResumeLayout(false);
		}
	}
}
