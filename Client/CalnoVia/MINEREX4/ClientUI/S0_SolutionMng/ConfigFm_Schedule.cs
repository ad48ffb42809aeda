/*
 * A modal dialog for editing the current solution's schedule view settings: the personalize flags,
 * and separate UI, print and export configs, each with one row per data kind. Load copies the
 * stored values into the controls and binds three grids to ViewConfigItem rows that wrap clones of
 * the per-kind entries. FormClosing writes anything back only when the result is OK. It commits
 * pending grid edits, fills fresh clones from the controls and grid rows, and then assigns whole
 * configs to SolutionCfg. The all-like-UI checkbox only hides or shows the Print and Export tabs,
 * and the three reset buttons share one handler that edits the bound rows in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.GridBind.WinForm;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.ControlEx;
using TorsaRen.Framework;

namespace CalnoVia.MINEREX4.ClientUI.S0_SolutionMng
{
	/// <summary>
	/// The three binders are created in InitGridBind during Load and read again in FormClosing and
	/// the reset handler, so those paths rely on Load having run first.
	/// </summary>
	class ConfigFm_Schedule : Form
	{
		/// <summary>
		/// The DataSource of each binder is the list built in InitGridBind: one ViewConfigItem each
		/// for Squad, Teacher and Classroom.
		/// </summary>
		GridViewBind<ViewConfigItem> gridViewBind_UI;
		GridViewBind<ViewConfigItem> gridViewBind_Print;
		GridViewBind<ViewConfigItem> gridViewBind_Export;

		/// <summary>
		/// Nothing in the shown code assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox AllLikeUICfgCb;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TabControl ConfigTc;
		private System.Windows.Forms.TabPage UITp;
		private System.Windows.Forms.ComboBox UI_SplitOfProperty;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.CheckBox UI_IsColumnAtSectionsOrder;
		private System.Windows.Forms.TabPage PrintTp;
		private System.Windows.Forms.ComboBox Print_SplitOfProperty;
		private System.Windows.Forms.Label label13;
		/// <summary>
		/// Like UI_FontSizeCfg, this spinner has a designer Maximum of 8 and the default Minimum,
		/// which bound the stored font sizes that Load will accept.
		/// </summary>
		private System.Windows.Forms.NumericUpDown Print_FontSizeCfg;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.CheckBox Print_IsColumnAtSectionsOrder;
		private System.Windows.Forms.TabPage ExportTp;
		/// <summary>
		/// Unlike the UI and Print combos, this one gets no designer items; its only items are the
		/// ones added in Load.
		/// </summary>
		private System.Windows.Forms.ComboBox Export_SplitOfProperty;
		/// <summary>
		/// This checkbox is hidden in the designer, yet Load sets it and OK saves it, so the stored
		/// export flag passes through unchanged.
		/// </summary>
		private System.Windows.Forms.CheckBox Export_IsColumnAtProperty;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.CheckBox NewScheduleFmIsActivateCb;
		private System.Windows.Forms.TabPage PersonalizeTp;
		private System.Windows.Forms.GroupBox ReferenceGridGb;
		/// <summary>
		/// Both radio buttons share ReferenceGridGb, so only one is checked; only this one's state
		/// is saved, as IsRefAtLeftAndCut.
		/// </summary>
		private System.Windows.Forms.RadioButton RefAtLeftAndCutCb;
		private System.Windows.Forms.RadioButton RefAtCenterAndWordWrapCb;
		private System.Windows.Forms.Button ToDefaultBtnUI;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DataGridView ViewGridUI;
		private System.Windows.Forms.Button ToDefaultBtnPrint;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridView ViewGridPrint;
		private System.Windows.Forms.Button ToDefaultBtnExport;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGridView ViewGridExport;
		private System.Windows.Forms.CheckBox IsShowScheduleFloatInfoCb;
		private System.Windows.Forms.CheckBox UI_IsSundayToEndCb;
		private System.Windows.Forms.CheckBox Print_IsSundayToEndCb;
		private System.Windows.Forms.NumericUpDown UI_FontSizeCfg;

		public ConfigFm_Schedule()
		{
			// InitializeComponent also wires the Load and FormClosing handlers, which hold all of
			// the dialog's reading and saving.
			InitializeComponent();
		}

		private void ConfigFm_Schedule_Load(object sender, EventArgs e)
		{
			// Replaces the designer title with a localized caption, a colon and the solution name.
			this.Text = LanK.LVC.VCFm_Config + ":" + VC4WinFmApp.SolutionEngine.Solution.Name;

			NewScheduleFmIsActivateCb.Checked = VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsActivateAtNewScheduleFm;
			IsShowScheduleFloatInfoCb.Checked = VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsShowScheduleFloatInfo;
			RefAtLeftAndCutCb.Checked = VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsRefAtLeftAndCut;
			// The centre option is set as the inverse, so the single stored flag decides which of
			// the two buttons is checked.
			RefAtCenterAndWordWrapCb.Checked = !RefAtLeftAndCutCb.Checked;

			this.UI_SplitOfProperty.Items.Clear();
			this.Print_SplitOfProperty.Items.Clear();
			this.Export_SplitOfProperty.Items.Clear();
			// The designer's placeholder items are cleared and replaced by enum descriptions, so
			// each item is a KeyText whose Key is the ViewTextSplit value read back on OK.
			this.UI_SplitOfProperty.Items.AddRange(ExEnum.ListDescription(new ViewTextSplit[] { ViewTextSplit.Invalid }).ToArray());
			this.Print_SplitOfProperty.Items.AddRange(ExEnum.ListDescription(new ViewTextSplit[] { ViewTextSplit.Invalid }).ToArray());
			this.Export_SplitOfProperty.Items.AddRange(ExEnum.ListDescription(new ViewTextSplit[] { ViewTextSplit.Invalid }).ToArray());

			// The UI tab is filled from UICfg: two checkboxes, the split combo matched by key, and
			// the font size when in range.
			this.UI_IsColumnAtSectionsOrder.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsColumnAtSectionsOrder;
			this.UI_IsSundayToEndCb.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.IsSundayToEnd;
			// Matching is done on the enum key of each KeyText item; if no item matches,
			// FirstOrDefault gives null and the combo is left with no selection.
			this.UI_SplitOfProperty.SelectedItem = this.UI_SplitOfProperty.Items.FirstOrDefault(item => ((KeyText<ViewTextSplit>)item).Key == VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.SplitOfProperty);
			// The stored font size is applied only inside the spinner's range, since setting
			// NumericUpDown.Value outside Minimum..Maximum throws; an out-of-range value leaves
			// the spinner at its default.
			if ((decimal)VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.FontSizeCfg >= this.UI_FontSizeCfg.Minimum && (decimal)VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.FontSizeCfg <= this.UI_FontSizeCfg.Maximum)
				this.UI_FontSizeCfg.Value = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.FontSizeCfg;

			// The Print tab follows the same pattern as the UI tab, reading from PrintCfg.
			this.Print_IsColumnAtSectionsOrder.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.IsColumnAtSectionsOrder;
			this.Print_IsSundayToEndCb.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.IsSundayToEnd;
			this.Print_SplitOfProperty.SelectedItem = this.Print_SplitOfProperty.Items.FirstOrDefault(item => ((KeyText<ViewTextSplit>)item).Key == VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.SplitOfProperty);
			// Example: a stored size of 10 exceeds Maximum 8 and is skipped. The spinner keeps its
			// designer value, and that value is what OK saves in place of 10.
			if ((decimal)VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.FontSizeCfg >= this.Print_FontSizeCfg.Minimum && (decimal)VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.FontSizeCfg <= this.Print_FontSizeCfg.Maximum)
				this.Print_FontSizeCfg.Value = VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.FontSizeCfg;

			// The export config has no Sunday or font size control here; only the column flag and
			// the split are loaded.
			this.Export_IsColumnAtProperty.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.ExportCfg.IsColumnAtProperty;
			this.Export_SplitOfProperty.SelectedItem = this.Export_SplitOfProperty.Items.FirstOrDefault(item => ((KeyText<ViewTextSplit>)item).Key == VC4WinFmApp.SolutionEngine.SolutionCfg.ExportCfg.SplitOfProperty);

			// The grids are bound during Load, so they show SolutionCfg as it stands when the
			// dialog opens rather than when it was constructed.
			this.InitGridBind();

			this.AllLikeUICfgCb.Checked = VC4WinFmApp.SolutionEngine.SolutionCfg.AllLikeUICfg;
			// The handler is called directly because CheckedChanged does not fire when the value
			// equals the designer default, and the Print and Export tabs must still be shown or
			// hidden to match.
			this.AllLikeUICfgCb_CheckedChanged(null, null);

            // Set up last, after every control holds its loaded value.
            new FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig, "ConfigFm_Schedule");
		}

		/// <summary>
		/// Creates the three binders, gives them the shared lookup source, and binds each to a list
		/// of ViewConfigItem rows over cloned per-kind configs. The stored AllLikeUICfg flag is
		/// restored before binding.
		/// </summary>
		void InitGridBind()
		{
			gridViewBind_UI = new GridViewBind<ViewConfigItem>(this.ViewGridUI);
			gridViewBind_Print = new GridViewBind<ViewConfigItem>( this.ViewGridPrint);
			gridViewBind_Export = new GridViewBind<ViewConfigItem>(this.ViewGridExport);
			// With sorting off, the rows keep the order they are added below: Squad, Teacher,
			// Classroom.
			this.gridViewBind_UI.AllowSort = false;
			this.gridViewBind_Print.AllowSort = false;
			this.gridViewBind_Export.AllowSort = false;
			// All three binders share one lookup handler, which chooses the choice list from the
			// lookup column's property name.
			gridViewBind_UI.GetLookupColumnDataSource += this.LookupColumnSource;
			gridViewBind_Print.GetLookupColumnDataSource += this.LookupColumnSource;
			gridViewBind_Export.GetLookupColumnDataSource += this.LookupColumnSource;

			List<ViewConfigItem> list_UIStyle = new List<ViewConfigItem>();
			List<ViewConfigItem> list_PrintStyle = new List<ViewConfigItem>();
			List<ViewConfigItem> list_ExportStyle = new List<ViewConfigItem>();
			List<ViewConfigItem> list_PublicTimeStyle = new List<ViewConfigItem>();

			//取出默认值
			var AllLikeUICfg = VC4WinFmApp.SolutionEngine.SolutionCfg.AllLikeUICfg;
			// AllLikeUICfg is switched off while the three configs are cloned, so each clone holds
			// that kind's own stored values rather than the UI values it would mirror when the
			// flag is on; the caller's flag is put back right after, and the dialog writes the
			// checkbox value on OK.
			VC4WinFmApp.SolutionEngine.SolutionCfg.AllLikeUICfg = false;
			// The grids edit clones, so nothing reaches SolutionCfg until OK is confirmed in
			// FormClosing; Cancel leaves the stored configuration untouched.
			var UICfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.Clone();
			var PrintCfg = VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.Clone();
			var ExportCfg = VC4WinFmApp.SolutionEngine.SolutionCfg.ExportCfg.Clone();
			// The publish config is cloned and listed like the others but never bound to a grid,
			// so it is not shown or saved here.
			var PublicTimeCfg = VC4WinFmApp.SolutionEngine.SolutionCfg.PublishCfg.Clone();
			
			//s
			list_UIStyle.Add(new ViewConfigItem( UICfg[ViewDataKind.Squad] ));
			// Each row wraps the entry for one kind. FormClosing and the reset handler later find
			// rows by the wrapped value's ConfigTo, not by position.
			list_UIStyle.Add(new ViewConfigItem( UICfg[ViewDataKind.Teacher] ));
			list_UIStyle.Add(new ViewConfigItem( UICfg[ViewDataKind.Classroom] ));


			//p
			list_PrintStyle.Add(new ViewConfigItem(PrintCfg[ViewDataKind.Squad]));
			list_PrintStyle.Add(new ViewConfigItem(PrintCfg[ViewDataKind.Teacher]));
			list_PrintStyle.Add(new ViewConfigItem(PrintCfg[ViewDataKind.Classroom]));

			//e
			list_ExportStyle.Add(new ViewConfigItem(ExportCfg[ViewDataKind.Squad]));
			list_ExportStyle.Add(new ViewConfigItem(ExportCfg[ViewDataKind.Teacher]));
			list_ExportStyle.Add(new ViewConfigItem(ExportCfg[ViewDataKind.Classroom]));

			//t
			list_PublicTimeStyle.Add(new ViewConfigItem(PublicTimeCfg[ViewDataKind.Squad]));
			list_PublicTimeStyle.Add(new ViewConfigItem(PublicTimeCfg[ViewDataKind.Teacher]));
			list_PublicTimeStyle.Add(new ViewConfigItem(PublicTimeCfg[ViewDataKind.Classroom]));

			//恢复方式设置
			VC4WinFmApp.SolutionEngine.SolutionCfg.AllLikeUICfg = AllLikeUICfg;

			// The grids edit the wrapped values of these list items. FormClosing reads the same
			// items back through each binder's DataSource.
			this.gridViewBind_UI.Binding(list_UIStyle);
			this.gridViewBind_Print.Binding(list_PrintStyle);
			this.gridViewBind_Export.Binding(list_ExportStyle);
		}

		/// <summary>
		/// Called by a binder when it builds a lookup column. The attribute's PropertyName is
		/// compared with two localized names taken from StringTable.
		/// </summary>
		public Object LookupColumnSource(GridBindColumnLookupAttribute gridBindColumnLookupAttribute)
		{
			// Only the two named properties get the full ViewPropertyKind list for their lookup
			// column; any other lookup column gets the descriptions built from an empty array.
			if (gridBindColumnLookupAttribute.PropertyName == StringTable.StringTable.Get(14054) || gridBindColumnLookupAttribute.PropertyName == StringTable.StringTable.Get(14076))
				return ExEnum.ListDescription(ViewPropertyKind.ShortName);
			else
				return ExEnum.ListDescription(new ViewPropertyKind[0]);
		}

		/// <summary>
		/// btnOK sets DialogResult to OK through its designer DialogResult property. Cancel or
		/// closing the window by other means skips the whole block, so neither SolutionCfg nor the
		/// personalize object is changed.
		/// </summary>
		private void ConfigFm_Schedule_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				// EndEdit commits any cell still in edit mode; without it a value typed into a
				// grid cell right before pressing OK would be lost.
				this.ViewGridUI.EndEdit();
				this.ViewGridPrint.EndEdit();
				this.ViewGridExport.EndEdit();

				// The personalize flags go straight onto the object from GetSolutionPersonalize,
				// not through a clone, and before any config is replaced.
				VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsActivateAtNewScheduleFm = NewScheduleFmIsActivateCb.Checked;
				VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsShowScheduleFloatInfo = IsShowScheduleFloatInfoCb.Checked;
				VC4WinFmApp.SolutionEngine.GetSolutionPersonalize().IsRefAtLeftAndCut = RefAtLeftAndCutCb.Checked;

				// Fresh clones are taken here and fields not on this dialog keep their stored
				// values; the grids' own items are then copied in per data kind.
				var UICfg = VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg.Clone();
				var PrintCfg = VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg.Clone();
				var ExportCfg = VC4WinFmApp.SolutionEngine.SolutionCfg.ExportCfg.Clone();

				// The flag is saved as checked even while the Print and Export tabs are hidden.
				// The values on those tabs are still written below.
				VC4WinFmApp.SolutionEngine.SolutionCfg.AllLikeUICfg = this.AllLikeUICfgCb.Checked;
				UICfg.IsColumnAtSectionsOrder = this.UI_IsColumnAtSectionsOrder.Checked;
				UICfg.IsSundayToEnd = this.UI_IsSundayToEndCb.Checked;
				// The cast assumes a selection exists; the combo is a drop-down list, filled at
				// load and selected from the stored value, so it is set whenever the stored value
				// is one of the listed items.
				UICfg.SplitOfProperty = ((KeyText<ViewTextSplit>)this.UI_SplitOfProperty.SelectedItem).Key;
				// The spinners hold whole numbers from Minimum to a designer Maximum of 8, so the
				// cast to int drops nothing.
				UICfg.FontSizeCfg = (int)this.UI_FontSizeCfg.Value;

				// The print settings are copied from the Print tab controls in the same way as the
				// UI ones.
				PrintCfg.IsColumnAtSectionsOrder = this.Print_IsColumnAtSectionsOrder.Checked;
				PrintCfg.IsSundayToEnd = this.Print_IsSundayToEndCb.Checked;
				PrintCfg.SplitOfProperty = ((KeyText<ViewTextSplit>)this.Print_SplitOfProperty.SelectedItem).Key;
				PrintCfg.FontSizeCfg = (int)this.Print_FontSizeCfg.Value;
				
				// Export takes only the hidden column flag and the split here; its per-kind rows
				// come from the export grid below.
				ExportCfg.IsColumnAtProperty = this.Export_IsColumnAtProperty.Checked;
				ExportCfg.SplitOfProperty = ((KeyText<ViewTextSplit>)this.Export_SplitOfProperty.SelectedItem).Key;

				//s
				var uiCfgItems = this.gridViewBind_UI.DataSource;
				// Each grid row is looked up by its ConfigTo kind rather than by position, because
				// the grid may be reordered. First throws if a kind's row is missing, so every
				// grid must keep one row each for Section, Day and Period.
				UICfg[ViewDataKind.Squad] = uiCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Squad).Value;
				UICfg[ViewDataKind.Teacher] = uiCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Teacher).Value;
				UICfg[ViewDataKind.Classroom] = uiCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Classroom).Value;

				//p
				var printCfgItems = this.gridViewBind_Print.DataSource;
				// The print grid's rows are matched by ConfigTo, as for the UI grid.
				PrintCfg[ViewDataKind.Squad] = printCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Squad).Value;
				PrintCfg[ViewDataKind.Teacher] = printCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Teacher).Value;
				PrintCfg[ViewDataKind.Classroom] = printCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Classroom).Value;
				
				//e
				var exportCfgItems = this.gridViewBind_Export.DataSource;
				// The export grid's rows are matched the same way, so each of the three kinds must
				// still have a row.
				ExportCfg[ViewDataKind.Squad] = exportCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Squad).Value;
				ExportCfg[ViewDataKind.Teacher] = exportCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Teacher).Value;
				ExportCfg[ViewDataKind.Classroom] = exportCfgItems.First(item => item.Value.ConfigTo == ViewDataKind.Classroom).Value;
				
				// The edited clones replace the stored configs as whole objects, after every field
				// is filled in, so other readers never see a half-updated config.
				VC4WinFmApp.SolutionEngine.SolutionCfg.UICfg = UICfg;
				// The three configs are assigned only after every field and row is copied in, and
				// only after AllLikeUICfg is already set.
				VC4WinFmApp.SolutionEngine.SolutionCfg.PrintCfg = PrintCfg;
				VC4WinFmApp.SolutionEngine.SolutionCfg.ExportCfg = ExportCfg;

			}
		}
	
		#region StyleConfig

		/// <summary>
		/// When all outputs follow the UI config, the Print and Export tabs are taken off the tab
		/// control; unchecking puts them back. The Try calls make repeated toggling harmless.
		/// </summary>
		void EnableView()
		{
			if (AllLikeUICfgCb.Checked)
			{
				// Removed pages are kept alive, not disposed, so their controls keep their values
				// and FormClosing still reads and saves them.
				ConfigTc.TryRemove(PrintTp);
				ConfigTc.TryRemove(ExportTp);
			}
			else
			{
				ConfigTc.TryAdd(PrintTp);
				ConfigTc.TryAdd(ExportTp);
			}
		}

		
		#endregion

		/// <summary>
		/// Raised by CheckedChanged and called directly from Load with null arguments; neither
		/// argument is used.
		/// </summary>
		private void AllLikeUICfgCb_CheckedChanged(object sender, EventArgs e)
		{
			this.EnableView();
		}
		
		/// <summary>
		/// Shared handler for all three reset buttons; the sender picks the grid. Any other sender
		/// leaves dgv null and the next line throws.
		/// </summary>
		private void ToDefaultBtnExport_Click(object sender, EventArgs e)
		{
			// The grid is chosen by comparing the sender with each of the three reset buttons.
			DataGridView dgv = null;
			if (sender == this.ToDefaultBtnUI) dgv = this.ViewGridUI;
			else if (sender == this.ToDefaultBtnPrint) dgv = this.ViewGridPrint;
			else if (sender == this.ToDefaultBtnExport) dgv = this.ViewGridExport;


			// The reset edits the bound items in place, so the grid only needs a repaint, not a
			// rebind.
			var cfgs = dgv.DataSource as IList<ViewConfigItem>;
			// The three row values are found by ConfigTo. First throws if any of the three kinds
			// has no row in this grid.
			var SectionCfg = cfgs.First(item=>item.Value.ConfigTo== ViewDataKind.Squad).Value;
			var DayCfg = cfgs.First(item => item.Value.ConfigTo == ViewDataKind.Teacher).Value;
			var PeriodCfg = cfgs.First(item => item.Value.ConfigTo == ViewDataKind.Classroom).Value;
			
			// Each data kind's own row is forced to SectionInRow. Where another kind is also
			// SectionInRow it is moved to SectionInColumn, and other values stay as they are. For
			// example, on the Section row a Day value of SectionInRow becomes SectionInColumn.
			SectionCfg[ViewDataKind.Squad] = ViewPropertyKind.Invalid;
			// On the Squad row, the Squad and Classroom entries are cleared to Invalid. Subject
			// and Teacher become Name only where they are Invalid. Example: Subject set to
			// ShortName stays ShortName, while an Invalid Teacher becomes Name.
			if (SectionCfg[ViewDataKind.Subject] == ViewPropertyKind.Invalid)	SectionCfg[ViewDataKind.Subject] = ViewPropertyKind.Name;
			if (SectionCfg[ViewDataKind.Teacher] == ViewPropertyKind.Invalid)	SectionCfg[ViewDataKind.Teacher] = ViewPropertyKind.Name;
			SectionCfg[ViewDataKind.Classroom] = ViewPropertyKind.Invalid;

			// On the Teacher row, Squad and Subject are filled with Name only where Invalid, and
			// the Teacher and Classroom entries are cleared.
			if (DayCfg[ViewDataKind.Squad] == ViewPropertyKind.Invalid) DayCfg[ViewDataKind.Squad] = ViewPropertyKind.Name;
			if (DayCfg[ViewDataKind.Subject] == ViewPropertyKind.Invalid) DayCfg[ViewDataKind.Subject] = ViewPropertyKind.Name;
			DayCfg[ViewDataKind.Teacher] = ViewPropertyKind.Invalid;
			// On the Day row both Day and Period are placed in the row section.
			DayCfg[ViewDataKind.Classroom] = ViewPropertyKind.Invalid;
			
			// On the Classroom row, the other three kinds are filled with Name only where Invalid,
			// and Classroom is cleared. After the reset, every row has its own kind set to
			// Invalid.
			if (PeriodCfg[ViewDataKind.Squad] == ViewPropertyKind.Invalid) PeriodCfg[ViewDataKind.Squad] = ViewPropertyKind.Name;
			if (PeriodCfg[ViewDataKind.Subject] == ViewPropertyKind.Invalid) PeriodCfg[ViewDataKind.Subject] = ViewPropertyKind.Name;
			if (PeriodCfg[ViewDataKind.Teacher] == ViewPropertyKind.Invalid) PeriodCfg[ViewDataKind.Teacher] = ViewPropertyKind.Name;
			PeriodCfg[ViewDataKind.Classroom] = ViewPropertyKind.Invalid;
			
			// Refresh repaints the cells so they show the changed item values.
			dgv.Refresh();			
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Follows the designer disposal pattern: the container is disposed only when disposing and
		/// non-null, then the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the layout and takes each control's name and text from StringTable. It wires all
		/// event handlers: Load, FormClosing, the all-like-UI CheckedChanged, and one shared Click
		/// handler for the three reset buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.AllLikeUICfgCb = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.NewScheduleFmIsActivateCb = new System.Windows.Forms.CheckBox();
			this.ConfigTc = new System.Windows.Forms.TabControl();
			this.PersonalizeTp = new System.Windows.Forms.TabPage();
			this.IsShowScheduleFloatInfoCb = new System.Windows.Forms.CheckBox();
			this.ReferenceGridGb = new System.Windows.Forms.GroupBox();
			this.RefAtLeftAndCutCb = new System.Windows.Forms.RadioButton();
			this.RefAtCenterAndWordWrapCb = new System.Windows.Forms.RadioButton();
			this.UITp = new System.Windows.Forms.TabPage();
			this.UI_FontSizeCfg = new System.Windows.Forms.NumericUpDown();
			this.UI_IsSundayToEndCb = new System.Windows.Forms.CheckBox();
			this.ToDefaultBtnUI = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.ViewGridUI = new System.Windows.Forms.DataGridView();
			this.UI_SplitOfProperty = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.UI_IsColumnAtSectionsOrder = new System.Windows.Forms.CheckBox();
			this.PrintTp = new System.Windows.Forms.TabPage();
			this.Print_IsSundayToEndCb = new System.Windows.Forms.CheckBox();
			this.ToDefaultBtnPrint = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.ViewGridPrint = new System.Windows.Forms.DataGridView();
			this.Print_SplitOfProperty = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.Print_FontSizeCfg = new System.Windows.Forms.NumericUpDown();
			this.label17 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.Print_IsColumnAtSectionsOrder = new System.Windows.Forms.CheckBox();
			this.ExportTp = new System.Windows.Forms.TabPage();
			this.ToDefaultBtnExport = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.ViewGridExport = new System.Windows.Forms.DataGridView();
			this.Export_SplitOfProperty = new System.Windows.Forms.ComboBox();
			this.Export_IsColumnAtProperty = new System.Windows.Forms.CheckBox();
			this.label20 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.ConfigTc.SuspendLayout();
			this.PersonalizeTp.SuspendLayout();
			this.ReferenceGridGb.SuspendLayout();
			this.UITp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.UI_FontSizeCfg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridUI)).BeginInit();
			this.PrintTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridPrint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Print_FontSizeCfg)).BeginInit();
			this.ExportTp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridExport)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(503, 17);
			this.btnOK.Name = StringTable.StringTable.Get(12704);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = StringTable.StringTable.Get(3102);
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(599, 17);
			this.btnCancel.Name = StringTable.StringTable.Get(12718);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = StringTable.StringTable.Get(1752);
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 406);
			this.panel1.Name = StringTable.StringTable.Get(296);
			this.panel1.Size = new System.Drawing.Size(713, 61);
			this.panel1.TabIndex = 27;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// AllLikeUICfgCb
			// 
			this.AllLikeUICfgCb.AutoSize = true;
			this.AllLikeUICfgCb.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.AllLikeUICfgCb.Location = new System.Drawing.Point(48, 23);
			this.AllLikeUICfgCb.Name = StringTable.StringTable.Get(14096);
			this.AllLikeUICfgCb.Size = new System.Drawing.Size(258, 16);
			this.AllLikeUICfgCb.TabIndex = 1;
			this.AllLikeUICfgCb.Text = StringTable.StringTable.Get(14128);
			this.AllLikeUICfgCb.UseVisualStyleBackColor = true;
			this.AllLikeUICfgCb.CheckedChanged += new System.EventHandler(this.AllLikeUICfgCb_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.AllLikeUICfgCb);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = StringTable.StringTable.Get(556);
			this.panel2.Size = new System.Drawing.Size(713, 60);
			this.panel2.TabIndex = 32;
			// 
			// NewScheduleFmIsActivateCb
			// 
			this.NewScheduleFmIsActivateCb.AutoSize = true;
			this.NewScheduleFmIsActivateCb.Checked = true;
			this.NewScheduleFmIsActivateCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.NewScheduleFmIsActivateCb.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.NewScheduleFmIsActivateCb.Location = new System.Drawing.Point(44, 50);
			this.NewScheduleFmIsActivateCb.Name = StringTable.StringTable.Get(14168);
			this.NewScheduleFmIsActivateCb.Size = new System.Drawing.Size(204, 16);
			this.NewScheduleFmIsActivateCb.TabIndex = 2;
			this.NewScheduleFmIsActivateCb.Text = StringTable.StringTable.Get(14222);
			this.NewScheduleFmIsActivateCb.UseVisualStyleBackColor = true;
			// 
			// ConfigTc
			// 
			this.ConfigTc.Controls.Add(this.PersonalizeTp);
			this.ConfigTc.Controls.Add(this.UITp);
			this.ConfigTc.Controls.Add(this.PrintTp);
			this.ConfigTc.Controls.Add(this.ExportTp);
			this.ConfigTc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ConfigTc.Location = new System.Drawing.Point(0, 60);
			this.ConfigTc.Name = StringTable.StringTable.Get(14256);
			this.ConfigTc.SelectedIndex = 0;
			this.ConfigTc.Size = new System.Drawing.Size(713, 346);
			this.ConfigTc.TabIndex = 33;
			this.ConfigTc.TabStop = false;
			// 
			// PersonalizeTp
			// 
			this.PersonalizeTp.Controls.Add(this.IsShowScheduleFloatInfoCb);
			this.PersonalizeTp.Controls.Add(this.ReferenceGridGb);
			this.PersonalizeTp.Controls.Add(this.NewScheduleFmIsActivateCb);
			this.PersonalizeTp.Location = new System.Drawing.Point(4, 22);
			this.PersonalizeTp.Name = StringTable.StringTable.Get(14276);
			this.PersonalizeTp.Padding = new System.Windows.Forms.Padding(3);
			this.PersonalizeTp.Size = new System.Drawing.Size(705, 320);
			this.PersonalizeTp.TabIndex = 3;
			this.PersonalizeTp.Text = StringTable.StringTable.Get(14306);
			this.PersonalizeTp.UseVisualStyleBackColor = true;
			// 
			// IsShowScheduleFloatInfoCb
			// 
			this.IsShowScheduleFloatInfoCb.AutoSize = true;
			this.IsShowScheduleFloatInfoCb.Checked = true;
			this.IsShowScheduleFloatInfoCb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.IsShowScheduleFloatInfoCb.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.IsShowScheduleFloatInfoCb.Location = new System.Drawing.Point(318, 50);
			this.IsShowScheduleFloatInfoCb.Name = StringTable.StringTable.Get(14316);
			this.IsShowScheduleFloatInfoCb.Size = new System.Drawing.Size(180, 16);
			this.IsShowScheduleFloatInfoCb.TabIndex = 7;
			this.IsShowScheduleFloatInfoCb.Text = StringTable.StringTable.Get(14370);
			this.IsShowScheduleFloatInfoCb.UseVisualStyleBackColor = true;
			// 
			// ReferenceGridGb
			// 
			this.ReferenceGridGb.Controls.Add(this.RefAtLeftAndCutCb);
			this.ReferenceGridGb.Controls.Add(this.RefAtCenterAndWordWrapCb);
			this.ReferenceGridGb.Location = new System.Drawing.Point(44, 99);
			this.ReferenceGridGb.Name = StringTable.StringTable.Get(14400);
			this.ReferenceGridGb.Size = new System.Drawing.Size(192, 83);
			this.ReferenceGridGb.TabIndex = 6;
			this.ReferenceGridGb.TabStop = false;
			this.ReferenceGridGb.Text = StringTable.StringTable.Get(14434);
			// 
			// RefAtLeftAndCutCb
			// 
			this.RefAtLeftAndCutCb.AutoSize = true;
			this.RefAtLeftAndCutCb.Location = new System.Drawing.Point(45, 48);
			this.RefAtLeftAndCutCb.Name = StringTable.StringTable.Get(14452);
			this.RefAtLeftAndCutCb.Size = new System.Drawing.Size(143, 16);
			this.RefAtLeftAndCutCb.TabIndex = 1;
			this.RefAtLeftAndCutCb.Text = StringTable.StringTable.Get(14490);
			this.RefAtLeftAndCutCb.UseVisualStyleBackColor = true;
			// 
			// RefAtCenterAndWordWrapCb
			// 
			this.RefAtCenterAndWordWrapCb.AutoSize = true;
			this.RefAtCenterAndWordWrapCb.Checked = true;
			this.RefAtCenterAndWordWrapCb.Location = new System.Drawing.Point(45, 26);
			this.RefAtCenterAndWordWrapCb.Name = StringTable.StringTable.Get(14514);
			this.RefAtCenterAndWordWrapCb.Size = new System.Drawing.Size(107, 16);
			this.RefAtCenterAndWordWrapCb.TabIndex = 0;
			this.RefAtCenterAndWordWrapCb.TabStop = true;
			this.RefAtCenterAndWordWrapCb.Text = StringTable.StringTable.Get(14566);
			this.RefAtCenterAndWordWrapCb.UseVisualStyleBackColor = true;
			// 
			// UITp
			// 
			this.UITp.Controls.Add(this.UI_FontSizeCfg);
			this.UITp.Controls.Add(this.UI_IsSundayToEndCb);
			this.UITp.Controls.Add(this.ToDefaultBtnUI);
			this.UITp.Controls.Add(this.label4);
			this.UITp.Controls.Add(this.ViewGridUI);
			this.UITp.Controls.Add(this.UI_SplitOfProperty);
			this.UITp.Controls.Add(this.label26);
			this.UITp.Controls.Add(this.label16);
			this.UITp.Controls.Add(this.label14);
			this.UITp.Controls.Add(this.UI_IsColumnAtSectionsOrder);
			this.UITp.Location = new System.Drawing.Point(4, 22);
			this.UITp.Name = StringTable.StringTable.Get(14584);
			this.UITp.Padding = new System.Windows.Forms.Padding(3);
			this.UITp.Size = new System.Drawing.Size(705, 320);
			this.UITp.TabIndex = 0;
			this.UITp.Text = StringTable.StringTable.Get(14596);
			this.UITp.UseVisualStyleBackColor = true;
			// 
			// UI_FontSizeCfg
			// 
			this.UI_FontSizeCfg.Location = new System.Drawing.Point(277, 95);
			this.UI_FontSizeCfg.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.UI_FontSizeCfg.Name = StringTable.StringTable.Get(14608);
			this.UI_FontSizeCfg.Size = new System.Drawing.Size(120, 21);
			this.UI_FontSizeCfg.TabIndex = 71;
			// 
			// UI_IsSundayToEndCb
			// 
			this.UI_IsSundayToEndCb.AutoSize = true;
			this.UI_IsSundayToEndCb.Location = new System.Drawing.Point(20, 37);
			this.UI_IsSundayToEndCb.Name = StringTable.StringTable.Get(14640);
			this.UI_IsSundayToEndCb.Size = new System.Drawing.Size(72, 16);
			this.UI_IsSundayToEndCb.TabIndex = 70;
			this.UI_IsSundayToEndCb.TabStop = false;
			this.UI_IsSundayToEndCb.Text = StringTable.StringTable.Get(14680);
			this.UI_IsSundayToEndCb.UseVisualStyleBackColor = true;
			// 
			// ToDefaultBtnUI
			// 
			this.ToDefaultBtnUI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ToDefaultBtnUI.Location = new System.Drawing.Point(595, 128);
			this.ToDefaultBtnUI.Name = StringTable.StringTable.Get(14692);
			this.ToDefaultBtnUI.Size = new System.Drawing.Size(75, 23);
			this.ToDefaultBtnUI.TabIndex = 69;
			this.ToDefaultBtnUI.Text = StringTable.StringTable.Get(14724);
			this.ToDefaultBtnUI.UseVisualStyleBackColor = true;
			this.ToDefaultBtnUI.Click += new System.EventHandler(this.ToDefaultBtnExport_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label4.Location = new System.Drawing.Point(20, 132);
			this.label4.Name = StringTable.StringTable.Get(3540);
			this.label4.Size = new System.Drawing.Size(82, 14);
			this.label4.TabIndex = 68;
			this.label4.Text = StringTable.StringTable.Get(14738);
			// 
			// ViewGridUI
			// 
			this.ViewGridUI.AllowUserToDeleteRows = false;
			this.ViewGridUI.AllowUserToOrderColumns = true;
			this.ViewGridUI.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ViewGridUI.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ViewGridUI.Location = new System.Drawing.Point(20, 159);
			this.ViewGridUI.Name = StringTable.StringTable.Get(14752);
			this.ViewGridUI.RowTemplate.Height = 23;
			this.ViewGridUI.Size = new System.Drawing.Size(649, 136);
			this.ViewGridUI.TabIndex = 67;
			// 
			// UI_SplitOfProperty
			// 
			this.UI_SplitOfProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.UI_SplitOfProperty.FormattingEnabled = true;
			this.UI_SplitOfProperty.Items.AddRange(new object[] {
            StringTable.StringTable.Get(14776),
            StringTable.StringTable.Get(14784),
            StringTable.StringTable.Get(14792),
            StringTable.StringTable.Get(14800),
            StringTable.StringTable.Get(8946)});
			this.UI_SplitOfProperty.Location = new System.Drawing.Point(94, 96);
			this.UI_SplitOfProperty.Name = StringTable.StringTable.Get(14808);
			this.UI_SplitOfProperty.Size = new System.Drawing.Size(121, 20);
			this.UI_SplitOfProperty.TabIndex = 55;
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label26.Location = new System.Drawing.Point(275, 75);
			this.label26.Name = StringTable.StringTable.Get(14848);
			this.label26.Size = new System.Drawing.Size(70, 12);
			this.label26.TabIndex = 58;
			this.label26.Text = StringTable.StringTable.Get(14866);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(20, 100);
			this.label16.Name = StringTable.StringTable.Get(14880);
			this.label16.Size = new System.Drawing.Size(77, 12);
			this.label16.TabIndex = 56;
			this.label16.Text = StringTable.StringTable.Get(14898);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label14.Location = new System.Drawing.Point(20, 75);
			this.label14.Name = StringTable.StringTable.Get(2698);
			this.label14.Size = new System.Drawing.Size(37, 14);
			this.label14.TabIndex = 52;
			this.label14.Text = StringTable.StringTable.Get(14914);
			// 
			// UI_IsColumnAtSectionsOrder
			// 
			this.UI_IsColumnAtSectionsOrder.AutoSize = true;
			this.UI_IsColumnAtSectionsOrder.Location = new System.Drawing.Point(20, 15);
			this.UI_IsColumnAtSectionsOrder.Name = StringTable.StringTable.Get(14922);
			this.UI_IsColumnAtSectionsOrder.Size = new System.Drawing.Size(72, 16);
			this.UI_IsColumnAtSectionsOrder.TabIndex = 43;
			this.UI_IsColumnAtSectionsOrder.TabStop = false;
			this.UI_IsColumnAtSectionsOrder.Text = StringTable.StringTable.Get(14978);
			this.UI_IsColumnAtSectionsOrder.UseVisualStyleBackColor = true;
			// 
			// PrintTp
			// 
			this.PrintTp.Controls.Add(this.Print_IsSundayToEndCb);
			this.PrintTp.Controls.Add(this.ToDefaultBtnPrint);
			this.PrintTp.Controls.Add(this.label3);
			this.PrintTp.Controls.Add(this.ViewGridPrint);
			this.PrintTp.Controls.Add(this.Print_SplitOfProperty);
			this.PrintTp.Controls.Add(this.label13);
			this.PrintTp.Controls.Add(this.Print_FontSizeCfg);
			this.PrintTp.Controls.Add(this.label17);
			this.PrintTp.Controls.Add(this.label19);
			this.PrintTp.Controls.Add(this.Print_IsColumnAtSectionsOrder);
			this.PrintTp.Location = new System.Drawing.Point(4, 22);
			this.PrintTp.Name = StringTable.StringTable.Get(14990);
			this.PrintTp.Padding = new System.Windows.Forms.Padding(3);
			this.PrintTp.Size = new System.Drawing.Size(705, 320);
			this.PrintTp.TabIndex = 1;
			this.PrintTp.Text = StringTable.StringTable.Get(15008);
			this.PrintTp.UseVisualStyleBackColor = true;
			// 
			// Print_IsSundayToEndCb
			// 
			this.Print_IsSundayToEndCb.AutoSize = true;
			this.Print_IsSundayToEndCb.Location = new System.Drawing.Point(20, 37);
			this.Print_IsSundayToEndCb.Name = StringTable.StringTable.Get(15020);
			this.Print_IsSundayToEndCb.Size = new System.Drawing.Size(72, 16);
			this.Print_IsSundayToEndCb.TabIndex = 71;
			this.Print_IsSundayToEndCb.TabStop = false;
			this.Print_IsSundayToEndCb.Text = StringTable.StringTable.Get(14680);
			this.Print_IsSundayToEndCb.UseVisualStyleBackColor = true;
			// 
			// ToDefaultBtnPrint
			// 
			this.ToDefaultBtnPrint.Location = new System.Drawing.Point(594, 128);
			this.ToDefaultBtnPrint.Name = StringTable.StringTable.Get(15066);
			this.ToDefaultBtnPrint.Size = new System.Drawing.Size(75, 23);
			this.ToDefaultBtnPrint.TabIndex = 70;
			this.ToDefaultBtnPrint.Text = StringTable.StringTable.Get(14724);
			this.ToDefaultBtnPrint.UseVisualStyleBackColor = true;
			this.ToDefaultBtnPrint.Click += new System.EventHandler(this.ToDefaultBtnExport_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label3.Location = new System.Drawing.Point(20, 132);
			this.label3.Name = StringTable.StringTable.Get(3608);
			this.label3.Size = new System.Drawing.Size(82, 14);
			this.label3.TabIndex = 69;
			this.label3.Text = StringTable.StringTable.Get(14738);
			// 
			// ViewGridPrint
			// 
			this.ViewGridPrint.AllowUserToAddRows = false;
			this.ViewGridPrint.AllowUserToDeleteRows = false;
			this.ViewGridPrint.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ViewGridPrint.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ViewGridPrint.Location = new System.Drawing.Point(20, 159);
			this.ViewGridPrint.Name = StringTable.StringTable.Get(15104);
			this.ViewGridPrint.RowTemplate.Height = 23;
			this.ViewGridPrint.Size = new System.Drawing.Size(649, 136);
			this.ViewGridPrint.TabIndex = 68;
			// 
			// Print_SplitOfProperty
			// 
			this.Print_SplitOfProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Print_SplitOfProperty.FormattingEnabled = true;
			this.Print_SplitOfProperty.Items.AddRange(new object[] {
            StringTable.StringTable.Get(14776),
            StringTable.StringTable.Get(14784),
            StringTable.StringTable.Get(14792),
            StringTable.StringTable.Get(14800),
            StringTable.StringTable.Get(8946)});
			this.Print_SplitOfProperty.Location = new System.Drawing.Point(94, 96);
			this.Print_SplitOfProperty.Name = StringTable.StringTable.Get(15134);
			this.Print_SplitOfProperty.Size = new System.Drawing.Size(121, 20);
			this.Print_SplitOfProperty.TabIndex = 60;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label13.Location = new System.Drawing.Point(275, 75);
			this.label13.Name = StringTable.StringTable.Get(15180);
			this.label13.Size = new System.Drawing.Size(70, 12);
			this.label13.TabIndex = 63;
			this.label13.Text = StringTable.StringTable.Get(14866);
			// 
			// Print_FontSizeCfg
			// 
			this.Print_FontSizeCfg.Location = new System.Drawing.Point(275, 96);
			this.Print_FontSizeCfg.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.Print_FontSizeCfg.Name = StringTable.StringTable.Get(15198);
			this.Print_FontSizeCfg.Size = new System.Drawing.Size(120, 21);
			this.Print_FontSizeCfg.TabIndex = 62;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(20, 100);
			this.label17.Name = StringTable.StringTable.Get(15236);
			this.label17.Size = new System.Drawing.Size(77, 12);
			this.label17.TabIndex = 61;
			this.label17.Text = StringTable.StringTable.Get(14898);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label19.Location = new System.Drawing.Point(20, 75);
			this.label19.Name = StringTable.StringTable.Get(15254);
			this.label19.Size = new System.Drawing.Size(37, 14);
			this.label19.TabIndex = 57;
			this.label19.Text = StringTable.StringTable.Get(14914);
			// 
			// Print_IsColumnAtSectionsOrder
			// 
			this.Print_IsColumnAtSectionsOrder.AutoSize = true;
			this.Print_IsColumnAtSectionsOrder.Location = new System.Drawing.Point(20, 15);
			this.Print_IsColumnAtSectionsOrder.Name = StringTable.StringTable.Get(15272);
			this.Print_IsColumnAtSectionsOrder.Size = new System.Drawing.Size(72, 16);
			this.Print_IsColumnAtSectionsOrder.TabIndex = 43;
			this.Print_IsColumnAtSectionsOrder.TabStop = false;
			this.Print_IsColumnAtSectionsOrder.Text = StringTable.StringTable.Get(14978);
			this.Print_IsColumnAtSectionsOrder.UseVisualStyleBackColor = true;
			// 
			// ExportTp
			// 
			this.ExportTp.Controls.Add(this.ToDefaultBtnExport);
			this.ExportTp.Controls.Add(this.label2);
			this.ExportTp.Controls.Add(this.ViewGridExport);
			this.ExportTp.Controls.Add(this.Export_SplitOfProperty);
			this.ExportTp.Controls.Add(this.Export_IsColumnAtProperty);
			this.ExportTp.Controls.Add(this.label20);
			this.ExportTp.Controls.Add(this.label22);
			this.ExportTp.Location = new System.Drawing.Point(4, 22);
			this.ExportTp.Name = StringTable.StringTable.Get(15334);
			this.ExportTp.Padding = new System.Windows.Forms.Padding(3);
			this.ExportTp.Size = new System.Drawing.Size(705, 320);
			this.ExportTp.TabIndex = 2;
			this.ExportTp.Text = StringTable.StringTable.Get(15354);
			this.ExportTp.UseVisualStyleBackColor = true;
			// 
			// ToDefaultBtnExport
			// 
			this.ToDefaultBtnExport.Location = new System.Drawing.Point(594, 128);
			this.ToDefaultBtnExport.Name = StringTable.StringTable.Get(15366);
			this.ToDefaultBtnExport.Size = new System.Drawing.Size(75, 23);
			this.ToDefaultBtnExport.TabIndex = 79;
			this.ToDefaultBtnExport.Text = StringTable.StringTable.Get(14724);
			this.ToDefaultBtnExport.UseVisualStyleBackColor = true;
			this.ToDefaultBtnExport.Click += new System.EventHandler(this.ToDefaultBtnExport_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label2.Location = new System.Drawing.Point(20, 132);
			this.label2.Name = StringTable.StringTable.Get(1792);
			this.label2.Size = new System.Drawing.Size(82, 14);
			this.label2.TabIndex = 78;
			this.label2.Text = StringTable.StringTable.Get(14738);
			// 
			// ViewGridExport
			// 
			this.ViewGridExport.AllowUserToAddRows = false;
			this.ViewGridExport.AllowUserToDeleteRows = false;
			this.ViewGridExport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ViewGridExport.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.ViewGridExport.Location = new System.Drawing.Point(20, 159);
			this.ViewGridExport.Name = StringTable.StringTable.Get(15406);
			this.ViewGridExport.RowTemplate.Height = 23;
			this.ViewGridExport.Size = new System.Drawing.Size(649, 136);
			this.ViewGridExport.TabIndex = 77;
			// 
			// Export_SplitOfProperty
			// 
			this.Export_SplitOfProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Export_SplitOfProperty.FormattingEnabled = true;
			this.Export_SplitOfProperty.Location = new System.Drawing.Point(94, 96);
			this.Export_SplitOfProperty.Name = StringTable.StringTable.Get(15438);
			this.Export_SplitOfProperty.Size = new System.Drawing.Size(121, 20);
			this.Export_SplitOfProperty.TabIndex = 60;
			// 
			// Export_IsColumnAtProperty
			// 
			this.Export_IsColumnAtProperty.AutoSize = true;
			this.Export_IsColumnAtProperty.Location = new System.Drawing.Point(20, 15);
			this.Export_IsColumnAtProperty.Name = StringTable.StringTable.Get(15486);
			this.Export_IsColumnAtProperty.Size = new System.Drawing.Size(108, 16);
			this.Export_IsColumnAtProperty.TabIndex = 73;
			this.Export_IsColumnAtProperty.TabStop = false;
			this.Export_IsColumnAtProperty.Text = StringTable.StringTable.Get(15540);
			this.Export_IsColumnAtProperty.UseVisualStyleBackColor = true;
			this.Export_IsColumnAtProperty.Visible = false;
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(20, 100);
			this.label20.Name = StringTable.StringTable.Get(15558);
			this.label20.Size = new System.Drawing.Size(77, 12);
			this.label20.TabIndex = 61;
			this.label20.Text = StringTable.StringTable.Get(14898);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Font = new System.Drawing.Font(StringTable.StringTable.Get(638), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label22.Location = new System.Drawing.Point(20, 75);
			this.label22.Name = StringTable.StringTable.Get(15576);
			this.label22.Size = new System.Drawing.Size(37, 14);
			this.label22.TabIndex = 57;
			this.label22.Text = StringTable.StringTable.Get(14914);
			// 
			// ConfigFm_Schedule
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(713, 467);
			this.Controls.Add(this.ConfigTc);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigFm_Schedule";
			this.Text = StringTable.StringTable.Get(15594);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigFm_Schedule_FormClosing);
			this.Load += new System.EventHandler(this.ConfigFm_Schedule_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ConfigTc.ResumeLayout(false);
			this.PersonalizeTp.ResumeLayout(false);
			this.PersonalizeTp.PerformLayout();
			this.ReferenceGridGb.ResumeLayout(false);
			this.ReferenceGridGb.PerformLayout();
			this.UITp.ResumeLayout(false);
			this.UITp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.UI_FontSizeCfg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridUI)).EndInit();
			this.PrintTp.ResumeLayout(false);
			this.PrintTp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridPrint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Print_FontSizeCfg)).EndInit();
			this.ExportTp.ResumeLayout(false);
			this.ExportTp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewGridExport)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
